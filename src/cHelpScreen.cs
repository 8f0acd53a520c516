/*
 * Shows the game's help page in a web view laid over a panel. Open instantiates the panel under
 * the HUD camera, registers Close on the view stack and then opens the web view on
 * GameData.GameHelpURL. Close shuts the web view before destroying the panel.
 */
using System.Collections.Generic;
using UnityEngine;
using rStorage;

public class cHelpScreen : Singleton<cHelpScreen>
{
    // Reference to the HelpScreen.
    private rHelpScreen helpScreenRef;

    protected cHelpScreen()
    {
    }

    public void Open()
    {
        //Load the HelpScreen
        GameObject helpScreenDialog = Instantiate(Resources.Load("HelpScreen")) as GameObject;

        // Add to View Stack
        Singleton<cViewStack>.Instance.PushView(helpScreenDialog, Close);

        helpScreenDialog.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
        helpScreenDialog.transform.localPosition = Vector3.zero;
        helpScreenDialog.transform.localScale = Vector3.one;

        this.helpScreenRef = helpScreenDialog.GetComponent<rHelpScreen>();

        // The panel's three corner references and the HUD's UICamera are passed to WebView along
        // with the URL.
        WebView.ShowWebView(Singleton<cData>.Instance.GameData.GameHelpURL,
            this.helpScreenRef.topLeft,
            this.helpScreenRef.topRight,
            this.helpScreenRef.botLeft,
            Singleton<cHUD>.Instance.hudRefs.camera.GetComponent<UICamera>());                  
    }

    public void Close()
    {
        WebView.CloseWebView();
        Destroy(helpScreenRef.gameObject);
    }
}
