/*
 * Shows a dialog that lists every hero base item from game data as a cell, and passes a purchase
 * on to the server class. Open builds the dialog under the HUD camera, registers Close with the
 * view stack and then fills the grid. LoadAllHeroes and Close both use the dialog reference that
 * Open stores, so Open must run first. BuyHero shows the loading overlay before the request, and
 * the server's completion handler hides it.
 */
using UnityEngine;
using System.Collections.Generic;

public class cHeroBuyerDialog : Singleton<cHeroBuyerDialog> {
    private rHeroBuyerDialog heroBuyerDialogRef;

    protected cHeroBuyerDialog() {
    }

    public void Open() {
        GameObject obj = UnityEngine.Object.Instantiate(Resources.Load("HeroBuyerDialog")) as GameObject;

        Singleton<cViewStack>.Instance.PushView(obj, Close);

        // Setting the parent keeps the world pose, so local position and scale are reset
        // afterwards to put the dialog at the camera's origin at unit scale.
        obj.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
        obj.transform.localPosition = UnityEngine.Vector3.zero;
        obj.transform.localScale = UnityEngine.Vector3.one;

        heroBuyerDialogRef = obj.GetComponent<rHeroBuyerDialog>();

        LoadAllHeroes();
    }

    public void LoadAllHeroes() {
        foreach (KeyValuePair<string, mHeroBase> kvp in Singleton<cData>.Instance.GameData.HeroBaseItems) {
            mHeroBase baseHero = kvp.Value;

            GameObject obj = UnityEngine.Object.Instantiate(Resources.Load("HeroBuyerCell")) as GameObject;
            obj.transform.parent = heroBuyerDialogRef.grid.transform;
            obj.transform.localPosition = UnityEngine.Vector3.zero;
            obj.transform.localScale = UnityEngine.Vector3.one;

            rHeroBuyerCell cellRef = obj.GetComponent<rHeroBuyerCell>();
            cellRef.heroName.text = baseHero.HeroName;
            cellRef.heroImage.mainTexture = baseHero.GetImage();
            cellRef.heroAttack.text = baseHero.BaseAttack.ToString();
            cellRef.heroDefense.text = baseHero.BaseDefense.ToString();
            cellRef.heroGrade.text = "Grade: " + baseHero.Grade.ToString();
            cellRef.hero = baseHero;
        }

        // Every cell is created at the grid origin; this flag has the grid lay them out.
        heroBuyerDialogRef.grid.repositionNow = true;
    }

    public void BuyHero(mHeroBase hero) {
        Singleton<SNSLoader>.Instance.Show();

        Singleton<cHeroBuyerDialogServer>.Instance.BuyHero(hero.HeroID);
    }

    public void Close() {
        UnityEngine.Object.Destroy(heroBuyerDialogRef.gameObject);
    }
}
