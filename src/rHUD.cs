/*
 * Holds the inspector references to the HUD elements that cHUD and cHudInfo read and write: corner
 * groups, the More button and its subset, stat labels with fill bars, notification badges, button
 * labels and the offer icon. Its own code turns a given object off after two end-of-frame waits,
 * unless the tutorial is running.
 */
using UnityEngine;
using System.Collections;

public class rHUD : MonoBehaviour
{
    public Transform topLeftItems;
    public Transform bottomLeftItems;
    public Transform topRightItems;
    public Transform bottomRightItems;
    public Transform leftItems;

    public GameObject moreBtn;

    public UILabel moreBtnLabel;
    public UISprite moreBtnArrow;

    public GameObject botomLeft;
    public GameObject moreBtnSubset;

    public GameObject inventoryBtn;

    public GameObject leaderboardsBtn;

    public GameObject weChatBtn;

    public GameObject statBtn;
    public GameObject statsNotification;
    public UILabel statsNotificationLabel;
    public GameObject vaultBtn;
    public GameObject settingBtn;
    public GameObject hudContainer;
    public UILabel menuBtnLabel;
    public GameObject menuBlocker;
    public GameObject camera;

    public UILabel coins;
    public UILabel diamonds;
    public UILabel level;
    public UISprite levelFillBar;
	public UILabel reputation;
    public UISprite reputationFillBar;
    public UILabel energy;
    public UISprite energyFillBar;
    public UILabel stamina;	
    public UISprite staminaFillBar;
	public UILabel honour;
    public UILabel playerNameLbl;

	public GameObject goalsNotification;
	public UILabel goalsNotificationCount;

	public GameObject newsNotification;
	public UILabel newsNotificationCount;

    public UILabel attackBtnLbl;
    public UILabel QuestsBtnLbl;
    public UILabel dominionLbl;
    public UILabel feedbackLbl;
    public GameObject offerIcon;

    public GameObject isoDlgPrePurchase;
    public GameObject isoDlgObjTapped;

    public UISprite menu;
    public UISprite attack;
    public UISprite job;
    public GameObject selectJobArrow;

    public void DisableMenuBlockerNextFrame()
    {
        // Applies the delayed disable to menuBlocker.
        DisableNextFrame(menuBlocker);
    }

    public void DisableNextFrame(GameObject go)
    {
        // In tutorial mode nothing is disabled, so the object stays active.
        if (!Singleton<cTutorial>.Instance.IsTutorialMode())
        {
            StartCoroutine(DisableNextFrameCoroutine(go));
        }
    }

    IEnumerator DisableNextFrameCoroutine(GameObject go)
    {
        // Two end-of-frame waits delay the disable by one more frame than a single wait would.
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        NGUITools.SetActive(go, false);
    }
}
