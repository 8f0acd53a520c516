/*
 * Runs the hero enhancement flow for the panel's view, whose methods this class calls at each
 * step. A hero is picked as the target, then feeders are picked, and each feeder change recomputes
 * the gold cost. BeginEnhancement picks a payment path, and the feeder IDs go to
 * cEnhancePanelServer. Its reply hands back the enhanced hero and a before snapshot for the
 * post-animation and result screen. All state lives in this singleton between calls, so the steps
 * rely on this order: the target hero must be set before the feeders or the cost are touched.
 */
using UnityEngine;
using System.Collections.Generic;

public class cEnhancePanel : Singleton<cEnhancePanel> {
    protected cEnhancePanel() { }

    /// <summary>
    /// Target hero; StartPostEnhancementAnimation later overwrites it with the server's
    /// before-enhancement copy, which the result screen is given alongside the enhanced hero.
    /// </summary>
    private mHero preEnhancementHero;
    private mHero postEnhancementHero;
    private List<mHero> enhancementFeederList;
    /// <summary>
    /// Gold price for the current target and feeder count, checked against player funds in
    /// BeginEnhancement.
    /// </summary>
    private int enhancementCost;

    public void Open(){
        // Each Open starts an empty feeder list that the later steps fill and clear in place.
        enhancementFeederList = new List<mHero>();
        Singleton<cEnhancePanelView>.Instance.Open();
    }

    public void Close(){
        Singleton<cEnhancePanelView>.Instance.Close();
    }

    public void SelectHeroToBeEnhanced(){
        Singleton<cEnhancePanelView>.Instance.PauseAnimation();
        Singleton<cHeroSelectorScreen>.Instance.OpenForHeroToBeEnhanced();
    }

    public void HeroToBeEnhancedSelected(mHero hero){
        preEnhancementHero      = hero;
        
		// Choosing a new target discards feeders picked for the previous one, since the cost
		// depends on the target's level.
		if (enhancementFeederList != null){
			enhancementFeederList.Clear();
        }
        
		Singleton<cEnhancePanelView>.Instance.UpdateEnhancementViewAfterHeroSelection();
    }

    public void StartAgainPausedAnimation(){
        Singleton<cEnhancePanelView>.Instance.PlayAnimation();
    }

    public void SelectFeedersForEnhancement(){
        Singleton<cEnhancePanelView>.Instance.KillAnimation("ENHANCEMENT_FEEDER_ANIMATION");
        Singleton<cEnhancePanelView>.Instance.KillAnimation("ENHANCE_BUTTON_ANIMATION");
        Singleton<cFeederSelectorScreen>.Instance.Open(preEnhancementHero);
    }

    public void FeedersForEnhancementSelected(List<mHero> selectedFeeders){
		if (enhancementFeederList != null){
			EnhancementFeederList.Clear();
        }

        EnhancementFeederList.AddRange(selectedFeeders);
        // Cost is the i3020 setting plus i3021 times target level times feeder count; e.g. 100 +
        // 10 × level 5 × 3 feeders = 250.
        enhancementCost     = (int)Mathf.Ceil(GenericHelper.GetInt("i3020", Singleton<cData>.Instance.GameData.EnhancementSettings) + (GenericHelper.GetInt("i3021", Singleton<cData>.Instance.GameData.EnhancementSettings) * preEnhancementHero.Level * enhancementFeederList.Count));
        Singleton<cEnhancePanelView>.Instance.UpdateEnhancementViewAfterFeedersSelection();
    }

    public void FeedersForEnhancementResetOrClosed(bool isReset){
        // Reset empties the feeders while a plain close keeps them; the cost is recomputed from
        // the list either way.
        if (isReset){
            EnhancementFeederList.Clear();
        }

        enhancementCost = (int)Mathf.Ceil(GenericHelper.GetInt("i3020", Singleton<cData>.Instance.GameData.EnhancementSettings) + (GenericHelper.GetInt("i3021", Singleton<cData>.Instance.GameData.EnhancementSettings) * preEnhancementHero.Level * enhancementFeederList.Count));
        Singleton<cEnhancePanelView>.Instance.UpdateEnhancementViewAfterFeedersSelection();
    }

    public void BeginEnhancement(){
        // Gold is tried first, vault coins second, and only when both are short does the
        // need-coins dialog appear.
        if (Singleton<cData>.Instance.PlayerData.Gold >= enhancementCost){
            StartInitialEnhancementAnimation(0);
        }
        else if (Singleton<cData>.Instance.PlayerData.BankCoins >= enhancementCost){
            Singleton<cVaultDialogView>.Instance.Show(null, new cVaultDialogView.PurchaseCallback(PurchaseFromVault));
        }
        else {
            Singleton<cNeedCurrency>.Instance.ShowNeedCoinsDlg();
        }
    }

	public void PurchaseFromVault(mIsoObjectExt item){
        // Flag 1 marks a vault purchase and travels through the view and server into the request
        // URL; the gold path uses 0.
        StartInitialEnhancementAnimation(1);
    }

    public void StartInitialEnhancementAnimation(int vaultFlag){
        // Altar buttons stay disabled until OpenEnhancementResultScreen or ResetEnhancementView
        // turns them back on.
        Singleton<cAltarMainPanel>.Instance.EnableAllAltarButtons(false);
        Singleton<cEnhancePanelView>.Instance.StartInitialEnhancementAnimation(vaultFlag);
    }

    public void InitialEnhancementAnimationComplete(int vaultFlag){
        // Collects feeder instance IDs into a JSON array for the request body.
        List<string> JSONDataList   = new List<string>();

        foreach (mHero hero in enhancementFeederList) {
			if (hero.GetHeroSkillType() == (int)HeroSkill.Purity){
                // The flag is only ever set here; cEnhancePanelServer clears it after handling the
                // reply and uses it to choose the goal update.
                Singleton<cEnhancePanelServer>.Instance.isFeederWithPuritySkill = true;
            }

            JSONDataList.Add(hero.HeroInstanceID);
        }

        string rawJSONData      = fastJSON.JSON.ToJSON(JSONDataList);
        Singleton<cEnhancePanelServer>.Instance.EnhanceHero(preEnhancementHero.HeroInstanceID, rawJSONData, vaultFlag);
    }

    public void StartPostEnhancementAnimation(mHero enhancedHero, mHero heroToBeEnhanced){
        postEnhancementHero     = enhancedHero;
		// The target is replaced by the server's before-enhancement hero.
		preEnhancementHero		= heroToBeEnhanced;
        Singleton<cEnhancePanelView>.Instance.StartPostEnhancementAnimation();
    }

    public void ShowNotEnoughGoldDialog(){
		// Dismissing the dialog resets the whole panel through ResetEnhancementView.
		Singleton<cCommonDialog>.Instance.Show("KEY_OOPS",  "KEY_LOST_COINS", cCommonDialog.dialogButtonType.Ok,  new cCommonDialog.CallBackDelegate(ResetEnhancementView));
    }

    public void OpenEnhancementResultScreen(){
        Singleton<cAltarMainPanel>.Instance.UpdateResourceLabels();
        Singleton<cAltarMainPanel>.Instance.EnableAllAltarButtons(true);

        Singleton<cEnhancementResultPanel>.Instance.Open(postEnhancementHero, preEnhancementHero);
    }

    public void ResetEnhancementView(){
        preEnhancementHero      = null;
        postEnhancementHero     = null;
		if (enhancementFeederList != null){
			enhancementFeederList.Clear();
        }
        
		Singleton<cAltarMainPanel>.Instance.EnableAllAltarButtons(true);
        // Closing and reopening the view redraws it with no target, result or feeders.
        Singleton<cEnhancePanelView>.Instance.Close();
        Singleton<cEnhancePanelView>.Instance.Open();
    }

    public mHero PreEnhancementHero {
        get { return preEnhancementHero; }
    }

    public mHero PostEnhancementHero {
        get { return postEnhancementHero; }
    }

    public List<mHero> EnhancementFeederList {
        get { return enhancementFeederList; }
        set { enhancementFeederList = value; }
    }

    public int EnhancementCost {
        get { return enhancementCost; }
    }
}
