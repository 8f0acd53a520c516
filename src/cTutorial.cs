using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DarkTonic.MasterAudio;
using DG.Tweening;

/// <summary>
/// Drives the new-player tutorial as a numbered step machine; tutorialStep runs 1 to 8 and
/// TutorialComplete pushes it to 9, after which no case in ExecuteTutorial matches.
/// </summary>
public class cTutorial : Singleton<cTutorial> {

    //Boolean to check if tutorial has been completed or not
    public bool isTutorialCompleted;
    //Indicates the current tutorial step
    public int tutorialStep = 1;
    //Indicates whether the tutorial is started or not i.e. tutorial UI is instantiated or not
    private bool tutorialStarted;
    //The name of the player in the tutorial
    public string tutorialPlayerName = "Player";
    //To store the player weapon upgrade item
    public int weaponItemId;
    //Boolean to check if scout is selected so pop up should not appear in tutorial battle
    private bool isScoutSelected;
    //To store the player name in different languages before entering his own name
    public Dictionary<string, object> opponentLocalizedNameDict;
    //To check if Player is in planting crop step or not
    private bool isPlantingCrop;
    //To check if Battle is submitteed
    private bool isBattleSubmitted;
    //To check if rename popup is open, as Battle complete message is played each time is is opened
    private bool isRenamePopupOpen;

    //Open the tutorial
    public void Open() {
        //Check if tutorialCompleted is true or false from PlayerPrefs
        isTutorialCompleted = Singleton<cPlayerPrefs>.Instance.IsTutorialCompleted;

        //If tutorial is not completed then start the tutorial
        if(isTutorialCompleted == false) {
            //If Tutorial step is Intro Then start execute the tutorial otherwise start after camera animation is executed
            if(tutorialStep == 1) {
                // Step 1 plays the intro story first; the camera animation and tutorial UI come
                // later, so ExecuteTutorial is not called from this branch.
                StartIntroStory();
            }
            else {
                // For any later step the tutorial UI is only built once the camera animation ends,
                // through the ExecuteTutorial callback.
                gState.world.gestureController.CameraScaleAnimation(ExecuteTutorial);
            }
        }
        else {
            //Tutorial is already completed hence blue screen loading is completed and moved out
            gState.world.gestureController.CameraScaleAnimation(Singleton<cLoadingView>.Instance.DestoryLoading);
            //Open daily bonus after loading is done for non-first time users
            Singleton<cDailyBonus>.Instance.Open();

            //Update Email Quest Status
            if(Singleton<cData>.Instance.PlayerData.EmailQuestStatus.Equals("2")) {
                // EmailQuestStatus "2" is moved to "3" after the goal update, so the goal is
                // updated only once per status change.
                Singleton<cGoalsUpdate>.Instance.Update_GOAL_EMAIL();
                Singleton<cData>.Instance.PlayerData.EmailQuestStatus = "3";
            }
        }
    }

    //Instantiates tutorial prefab and starts execution based on step
    public void ExecuteTutorial() {
        //After camera animation is completed the tutorial UI is instantiated and saved
        Singleton<cLoadingView>.Instance.DestoryLoading();
        // Set before the UI is built so IsTutorialStarted reports true from this point on.
        tutorialStarted = true;
        Singleton<cTutorialView>.Instance.InstantiateTutorial();
        // Saves the HUD depths before any step raises buttons above the menu blocker, so they can
        // be restored later.
        Singleton<cTutorialView>.Instance.SaveHudDefaultDepth();
        //Reset the tutorial player name to the default
        tutorialPlayerName = "Player";

        //Manage the step count based on DragToFarm, CollectIncome, PurchaseSoldier, PurchaseWeapon, CompleteQuest,
        //AssignHero, Battle, and RenameUser
        switch(tutorialStep) {
            // Each case resumes the tutorial at the step stored in tutorialStep; a value outside 1
            // to 8 starts nothing.
            case 1:
                AssistantIntroduction();
                break;
            case 2:
                InitializeCollectIncomeStep();
                break;
            case 3:
                SelectMarketToPurchaseSoldier();
                break;
            case 4:
                SelectMarketToPurchaseWeapon();
                break;
            case 5:
                SelectQuest();
                break;
            case 6:
                SelectMarketToAssignHero();
                break;
            case 7:
                SelectAttack();
                break;
            case 8:
                RegisterPlayer();
                break;
        }

    }

    /// <summary>
    /// True while the tutorial is not completed, even before the tutorial UI exists.
    /// </summary>
    public bool IsTutorialMode() {
        return !isTutorialCompleted;
    }

    public bool IsTutorialStarted() {
        return tutorialStarted;
    }

    private void EnableAssistant() {
        Singleton<cTutorialView>.Instance.refTutorial.assistant.SetActive(true);
    }

    /// <summary>
    /// Guarded because the tutorial view reference may not exist, for example after Close; the
    /// assistant voice line is stopped with it.
    /// </summary>
    private void DisableAssistant() {
        if(Singleton<cTutorialView>.Instance.refTutorial != null) {
            Singleton<cTutorialView>.Instance.refTutorial.assistant.SetActive(false);
            Singleton<cAudio>.Instance.StopSfxTutorial();
        }
    }

    private void EnableFlippedAssistant() {
        Singleton<cTutorialView>.Instance.refTutorial.assistantFlipped.SetActive(true);
    }

    private void DisableFlippedAssistant() {
        Singleton<cTutorialView>.Instance.refTutorial.assistantFlipped.SetActive(false);
        Singleton<cAudio>.Instance.StopSfxTutorial();
    }

    //Opens the market depending on the Step count
    public void OpenMarket() {
        //Analytics: Tap Market Button
        Singleton<cAnalytics>.Instance.LogEvent("Tut:3 Tap Market");

        //Manage the step count based on PurchaseSoldier, PurchaseWeapon and AssignHero
        switch(tutorialStep) {
            
            // The same market button serves steps 3, 4 and 6; any other step only logs the tap.
            case 3:
                OpenArmyMarket();
                SelectSoldier();
                break;
            case 4:
                OpenArmyMarket();
                SelectWeaponTab();
                break;
            case 6:
                // true tells the altar it was opened from the market tent rather than the HUD
                // altar icon.
                OpenAlterOfHeroes(true);
                break;
        }
    }

    private void OpenArmyMarket() {
        //Disable Select Market Arrow from the HUD
        Singleton<cTutorialView>.Instance.refTutorial.selectMarketArrow.SetActive(false);
        //Open the market
        Singleton<cMarket>.Instance.Open(cMarket.MarketType.armyMarket);
    }

    #region StepIntro
    /// <summary>
    /// Music drops to 0.08 over one second so the story narration can be heard;
    /// AssistantIntroduction raises it back to 1.
    /// </summary>
    private void StartIntroStory() {
        //Fade the background music volume down to 0.08f
        Singleton<cAudio>.Instance.FadeBgmToVolume(0.08f, 1f);
        //Disable Main Hud
        Singleton<cHUD>.Instance.DisableHud(false);
        //Enable Menu blocker
        Singleton<cHUD>.Instance.hudRefs.menuBlocker.SetActive(true);
        //Start the introduction story by instantiating the prefab and starting the text
        Singleton<cTutorialView>.Instance.StartIntroStory();
    }

    /// <summary>
    /// The loading screen is removed only after the story, so the map stays hidden until then.
    /// </summary>
    public void IntroStoryCompleted() {
        //Destory Blue Screen Loading if Intro Story is Completed
        Singleton<cLoadingView>.Instance.DestoryLoading();
    }
    #endregion


    #region StepAssistantIntroduction

    //Assistant Introduction
    private void AssistantIntroduction() {
        //Fade the background music volume to 1f
        Singleton<cAudio>.Instance.FadeBgmToVolume(1f, 1f);
        //Enable Assistant
        EnableAssistant();
        //Show Recover Account in the HUD
        Singleton<cTutorialView>.Instance.refTutorial.recoverAccount.SetActive(true);
        //Move the recover account to ZERO position i.e. default position
        Singleton<cTutorialView>.Instance.refTutorial.recoverAccount.transform.DOLocalMove(Vector3.zero, 2.0f).SetEase(Ease.OutBounce);
        //Fill the list with messages and start coroutine
        Singleton<cTutorialView>.Instance.SetMessageList(Singleton<cTutorialView>.Instance.step1MessagesList);
        // The message list must be set before the coroutine starts, because the coroutine reads
        // it.
        Singleton<cTutorialView>.Instance.StartMessageCoroutine();
        //Disable Hud Instead of setting icons off
        Singleton<cTutorialView>.Instance.SetHudEnableOrDisable(false);
    }
    #endregion

    #region StepDragToFarm
    //Initialize Drag to farm step
    public void InitializeFarmingStep() {
        //Diable Menu Blocker after assistant is introduced
        Singleton<cHUD>.Instance.hudRefs.menuBlocker.SetActive(false);
        //A for loop to separate farm plots from objs list
        for(int farmObjNum = 0; farmObjNum < Singleton<cIso>.Instance.updateObjectsArray.Count; farmObjNum++) {
            //if type of data is farm plot, then add it as child to random farm plot
            if((Singleton<cIso>.Instance.updateObjectsArray[farmObjNum] as mIsoObjectExt).ItemType == 19) {
                //if type if farm plot then get the sprite data
                CCSprite tempSprite = ((Singleton<cIso>.Instance.updateObjectsArray[farmObjNum] as mIsoObjectExt).IsoUserData as IsoObject).sprite;
                //Set the Position of the iso ui based on the sprite plot width and height and add to the confirm delete view
                Vector3 posV3 = new Vector3(tempSprite.transform.position.x - (tempSprite.contentSize.width / 1.2f), tempSprite.transform.position.y + (tempSprite.contentSize.height / 1.8f), tempSprite.transform.position.z);
                // Places the arrow up and to the left of the first farm plot found, ItemType 19;
                // offsets are width / 1.2 and height / 1.8 of the sprite. Example: a sprite 120 by
                // 90 at (0,0) gives (-100, 50).
                Singleton<cTutorialView>.Instance.IsoArrow = Singleton<cIsoUI>.Instance.AddPrefabToIsoUI("IsoArrow", posV3);
                // Only one arrow is wanted; if no object has ItemType 19, no arrow is made.
                break; //Break the loop so that extra arrows equal to number of farm plots are not generated
            }
        }
    }

    /// <summary>
    /// Plants the first crop in the dictionary whose unlock level is within the player's level; if
    /// none qualifies, nothing is planted but isPlantingCrop is still set.
    /// </summary>
    public void PlantCrop(mIsoObjectExt farmPlot) {
        //Disable Assistant Blocker
        DisableAssistant();
        //Destory Arrow
        GameObject.Destroy(Singleton<cTutorialView>.Instance.IsoArrow);

        //Analytics: Tap first farm to plant crop
        Singleton<cAnalytics>.Instance.LogEvent("Tut:1 Tap Farm");

        //For Loop to get Crop Item level==1 using foreach loop and passing it to cCrop Market Plant seeds
        foreach(KeyValuePair<string, object> cropItem in Singleton<cData>.Instance.GameData.CropItems) {
            // Entries are assumed to be mIsoObjectExt; any other type gives null and the next line
            // throws.
            mIsoObjectExt tempCropItem = cropItem.Value as mIsoObjectExt;
            if(tempCropItem.UnlockLevel <= Singleton<cData>.Instance.PlayerData.Level) {
                Singleton<cCropMarket>.Instance.PlantSeedsFromTutorial(farmPlot, tempCropItem);
                break;
            }
        }
        //Set the isPlantingCrop bool to true
        isPlantingCrop = true;
    }

    /// <summary>
    /// Stays true once set; nothing in this class clears it.
    /// </summary>
    public bool IsPlantingCrop() {
        return isPlantingCrop;
    }

    /// <summary>
    /// Advances 1 to 2 before building the collect-income step, which reads tutorialStep in its
    /// camera callback.
    /// </summary>
    public void CropPlanted() {
        //Crop is planted and go to next step
        TutorialStepComplete();
        InitializeCollectIncomeStep();
    }

    /// <summary>
    /// Step 1 is the farming step.
    /// </summary>
    public bool IsTutorialFarmingStep() {
        if(tutorialStep == 1) {
            return true;
        }
        else {
            return false;
        }
    }
    #endregion


    #region StepCollectIncome

    /// <summary>
    /// The HUD stays off during this step so only the barn can be tapped.
    /// </summary>
    private void InitializeCollectIncomeStep() {
        //Disable HUD
        Singleton<cHUD>.Instance.DisableHud(false);
        // Hides the assistant strip on the HUD as well as the HUD itself.
        Singleton<cTutorialView>.Instance.SetHudEnableOrDisable(false);

        //Enable Assistant
        EnableAssistant();
        //Show Recover Account in the HUD
        Singleton<cTutorialView>.Instance.refTutorial.recoverAccount.SetActive(true);
        //Move the recover account to ZERO position i.e. default position
        Singleton<cTutorialView>.Instance.refTutorial.recoverAccount.transform.DOLocalMove(Vector3.zero, 2.0f).SetEase(Ease.OutBounce);
        //Fill the list with messages and start coroutine
        Singleton<cTutorialView>.Instance.SetMessageList(Singleton<cTutorialView>.Instance.step2MessagesList);
        // The message coroutine runs while the camera moves to the barn area.
        Singleton<cTutorialView>.Instance.StartMessageCoroutine();

        //Animate camera towards the farm value
        gState.world.gestureController.MoveTo(new Vector2(-30, -200), 1f, CameraAnimationCompleted);
    }

    //Called after camera animation is completed
    public void CameraAnimationCompleted() {
        //If Collect income step, then add arrow over barn
        if(tutorialStep == 2) {
            //A for loop to separate barn from objs list
            for(int barnObjNum = 0; barnObjNum < Singleton<cIso>.Instance.updateObjectsArray.Count; barnObjNum++) {
                //if type of data is barn, then add it as child to random barn
                if((Singleton<cIso>.Instance.updateObjectsArray[barnObjNum] as mIsoObjectExt).ItemType == 5 && (Singleton<cIso>.Instance.updateObjectsArray[barnObjNum] as mIsoObjectExt).Income > 0) {
                    //if type if barn then get the sprite data
                    CCSprite tempSprite = ((Singleton<cIso>.Instance.updateObjectsArray[barnObjNum] as mIsoObjectExt).IsoUserData as IsoObject).sprite;
                    //Set the Position of the iso ui based on the sprite barn width and height and add to the confirm delete view
                    Vector3 posV3 = new Vector3(tempSprite.transform.position.x - (tempSprite.contentSize.width / 1.2f), tempSprite.transform.position.y + (tempSprite.contentSize.height / 1.2f), tempSprite.transform.position.z);
                    // Arrow goes over the first barn, ItemType 5, that has income above 0; both
                    // offsets are width / 1.2 and height / 1.2. Without such a barn no arrow is
                    // shown.
                    Singleton<cTutorialView>.Instance.IsoArrow = Singleton<cIsoUI>.Instance.AddPrefabToIsoUI("IsoArrow", posV3);
                    // Stops after the first match so only one arrow is made.
                    break; //Break the loop so that extra arrows equal to number of barn are not generated
                }
            }
        }
        //Clear camera moving complete callback
        gState.world.gestureController.animEndCallback = null;
    }

    /// <summary>
    /// Called when the barn is tapped; the step advances only in CollectIncomeComplete.
    /// </summary>
    public void CollectIncome() {
        //Destory Arrow
        GameObject.Destroy(Singleton<cTutorialView>.Instance.IsoArrow);
        //Disable Assistant Blocker
        DisableAssistant();

        //Analytics: Tap barn to collect income
        Singleton<cAnalytics>.Instance.LogEvent("Tut:2 Collect Income");
    }

    /// <summary>
    /// Destroying the arrow again is harmless if CollectIncome already did so; this moves the step
    /// from 2 to 3.
    /// </summary>
    public void CollectIncomeComplete() {
        //Destory Arrow
        GameObject.Destroy(Singleton<cTutorialView>.Instance.IsoArrow);
        //Disable Assistant Blocker
        DisableAssistant();

        //Collect income from barn is completed
        TutorialStepComplete();
        SelectMarketToPurchaseSoldier();
    }

    /// <summary>
    /// Step 2 is the collect-income step.
    /// </summary>
    public bool IsTutorialCollectIncomeStep() {
        if(tutorialStep == 2) {
            return true;
        }
        else {
            return false;
        }
    }

    #endregion


    #region StepPurchaseSoldier
    /// <summary>
    /// The HUD comes back here with the default player name, since the real name is only chosen at
    /// the end.
    /// </summary>
    private void SelectMarketToPurchaseSoldier() {
        //Enable HUD
        Singleton<cHUD>.Instance.EnableHud(false);
        Singleton<cHUD>.Instance.SetName(tutorialPlayerName);
        //Move assistance to the defaul Y position on the HUD
        Singleton<cTutorialView>.Instance.refTutorial.recoverAccount.transform.DOLocalMoveY(Singleton<cTutorialView>.Instance.recoverAccountDefaultY, 2.0f).SetEase(Ease.Linear);
        //Enable assistance on the HUD
        Singleton<cTutorialView>.Instance.SetHudEnableOrDisable(true);
        //Enable Select Market Arrow from the HUD
        Singleton<cTutorialView>.Instance.refTutorial.selectMarketArrow.SetActive(true);
        //Enable HUD blocker so that HUD is temporarily disabled
        Singleton<cHUD>.Instance.hudRefs.menuBlocker.SetActive(true);
        // The menu button is drawn one depth above the blocker so it is the only control the
        // player can tap, and its label one above the button.
        Singleton<cHUD>.Instance.hudRefs.menu.depth = Singleton<cHUD>.Instance.hudRefs.menuBlocker.GetComponent<UISprite>().depth + 1;
        Singleton<cHUD>.Instance.hudRefs.menuBtnLabel.depth = Singleton<cHUD>.Instance.hudRefs.menu.depth + 1;
        //Enable Assistant
        EnableAssistant();
        //Change message and audio according to selection
        Singleton<cTutorialView>.Instance.SetMessage("KEY_TUTORIAL_SELECT_SOLDIER", "TutorialSelectSoldier");
        // null means no action runs when the clip ends.
        Singleton<cAudio>.Instance.PlaySfxTutorialSelectSoldier(null);
    }

    /// <summary>
    /// The market blocker leaves only the soldier icon usable.
    /// </summary>
    private void SelectSoldier() {
        //Disable Assistant Blocker
        DisableAssistant();
        //Enable Army Tutorial Blocker
        Singleton<cMarket>.Instance.marketRef.tutorialBlocker.SetActive(true);
        //Enable Select Market Arrow on Army Icon
        Singleton<cTutorialView>.Instance.refTutorial.selectSoldierArrow.SetActive(true);
    }

    /// <summary>
    /// Selecting the soldier does not advance the step; buying it does.
    /// </summary>
    public void SoldierSelected() {
        //Disable Select Army Icon Arrow
        Singleton<cTutorialView>.Instance.refTutorial.selectSoldierArrow.SetActive(false);

        //Analytics: Select Soldier icon in tutorial
        Singleton<cAnalytics>.Instance.LogEvent("Tut:4 Tap Soldier");
    }

    /// <summary>
    /// Moves step 3 to 4 and keeps the market open on the weapon tab.
    /// </summary>
    public void SoldierPurchased() {
        //Soldier purchase completed
        TutorialStepComplete();
        //Disable Soldier Icon Arrow
        Singleton<cTutorialView>.Instance.refTutorial.selectSoldierArrow.SetActive(false);
        // Goes straight to the weapon tab, skipping SelectMarketToPurchaseWeapon, which only runs
        // when step 4 is resumed at load.
        SelectWeaponTab();
    }
    #endregion
    
    
    #region StepPurchaseWeapon
    /// <summary>
    /// Used only when step 4 is resumed from a saved state; the market button reopens the market at
    /// the weapon tab.
    /// </summary>
    private void SelectMarketToPurchaseWeapon() {
        //Enable Select Market Arrow from the HUD
        Singleton<cTutorialView>.Instance.refTutorial.selectMarketArrow.SetActive(true);
        //Enable HUD blocker so that HUD is temporarily disabled
        Singleton<cHUD>.Instance.hudRefs.menuBlocker.SetActive(true);
        // Same depth order as the soldier step: the menu button sits above the blocker, with its
        // label on top.
        Singleton<cHUD>.Instance.hudRefs.menu.depth = Singleton<cHUD>.Instance.hudRefs.menuBlocker.GetComponent<UISprite>().depth + 1;
        Singleton<cHUD>.Instance.hudRefs.menuBtnLabel.depth = Singleton<cHUD>.Instance.hudRefs.menu.depth + 1;
    }

    /// <summary>
    /// Raises the market blocker to depth 20 and the weapons tab above it, so only the tab can be
    /// tapped.
    /// </summary>
    private void SelectWeaponTab() {
        //Enable Assistant
        EnableAssistant();

        
        //Army Market blocker is set at depth above market to select weapon tab
        UISprite tutorialBlockerSprite = Singleton<cMarket>.Instance.marketRef.tutorialBlocker.GetComponent<UISprite>();
        //Enable Army Tutorial Blocker
        Singleton<cMarket>.Instance.marketRef.tutorialBlocker.SetActive(true);
        // WeaponTabSelected puts the blocker back to depth 10.
        tutorialBlockerSprite.depth = 20;
        // Tab at 21 and its label at 22 for a blocker at 20.
        Singleton<cArmyMarket>.Instance.armyMarketRef.weaponsTab.gameObject.GetComponent<UISprite>().depth = tutorialBlockerSprite.depth + 1;
        // The label must sit above its tab sprite or it would be hidden.
        Singleton<cArmyMarket>.Instance.armyMarketRef.weaponsTabLabel.depth = tutorialBlockerSprite.depth + 2;
        //Change message and audio according to selection
        Singleton<cTutorialView>.Instance.SetMessage("KEY_TUTORIAL_SELECT_WEAPON", "TutorialSelectWeapon");
        Singleton<cAudio>.Instance.PlaySfxTutorialSelectWeapon(null);

        // Turned off in WeaponTabSelected.
        Singleton<cTutorialView>.Instance.refTutorial.selectWeaponTabArrow.SetActive(true);
    }

    /// <summary>
    /// The weapons tab keeps its raised depth; only the blocker is lowered.
    /// </summary>
    public void WeaponTabSelected() {
        //Disable Assistant Blocker
        DisableAssistant();
        //Army Market blocker sprite
        UISprite tutorialBlockerSprite = Singleton<cMarket>.Instance.marketRef.tutorialBlocker.GetComponent<UISprite>();
        //Army Market Blocker is back to default depth
        tutorialBlockerSprite.depth = 10;
        Singleton<cTutorialView>.Instance.refTutorial.selectWeaponTabArrow.SetActive(false);
    }

    /// <summary>
    /// Moves the arrow under the given weapon item and shifts it 260 units right of its current
    /// local x.
    /// </summary>
    public void SelectWeapon(Transform parent) {
        // Reparenting keeps the world scale, so local scale is reset to 1 on the next line.
        Singleton<cTutorialView>.Instance.refTutorial.selectWeaponArrow.transform.parent = parent;
        Singleton<cTutorialView>.Instance.refTutorial.selectWeaponArrow.transform.localScale = Vector3.one;
        // The shift is added to the existing local position, so each call moves the arrow another
        // 260 to the right.
        Singleton<cTutorialView>.Instance.refTutorial.selectWeaponArrow.transform.localPosition = new Vector3(Singleton<cTutorialView>.Instance.refTutorial.selectWeaponArrow.transform.localPosition.x + 260, Singleton<cTutorialView>.Instance.refTutorial.selectWeaponArrow.transform.localPosition.y, Singleton<cTutorialView>.Instance.refTutorial.selectWeaponArrow.transform.localPosition.z);
        Singleton<cTutorialView>.Instance.refTutorial.selectWeaponArrow.SetActive(true);
    }

    /// <summary>
    /// Picking a weapon does not advance the step; buying it does.
    /// </summary>
    public void WeaponSelected() {
        //Analytics: Select Weapon from shop
        Singleton<cAnalytics>.Instance.LogEvent("Tut:5 Tap Weapon");

        Singleton<cTutorialView>.Instance.refTutorial.selectWeaponArrow.SetActive(false);
    }

    /// <summary>
    /// The weapon panel closes before the market dialog, and step 4 moves to 5.
    /// </summary>
    public void WeaponPurchased() {
        //Close the weapon panel and market
        Singleton<cWeapons>.Instance.Close();
        Singleton<cMarket>.Instance.CloseMarketMainDialog();

        //Weapon purchase completed
        TutorialStepComplete();
        // The quest step begins with the market closed.
        SelectQuest();
    }
    #endregion


    #region StepQuests
    /// <summary>
    /// Only the quest (job) button is raised above the blocker.
    /// </summary>
    private void SelectQuest() {
        //Enable Assistant
        EnableAssistant();

        //Enable assistance on the HUD
        Singleton<cTutorialView>.Instance.SetHudEnableOrDisable(true);
        //Store HUD's default depth on HUDView
        Singleton<cTutorialView>.Instance.SetHudDefaultDepth();
        //Enable HUD blocker so that HUD is temporarily disabled
        Singleton<cHUD>.Instance.hudRefs.menuBlocker.SetActive(true);
        // Job button one above the blocker and its label above the button.
        Singleton<cHUD>.Instance.hudRefs.job.depth = Singleton<cHUD>.Instance.hudRefs.menuBlocker.GetComponent<UISprite>().depth + 1;
        Singleton<cHUD>.Instance.hudRefs.QuestsBtnLbl.depth = Singleton<cHUD>.Instance.hudRefs.job.depth + 1;
        //Change message and audio according to selection
        Singleton<cTutorialView>.Instance.SetMessage("KEY_TUTORIAL_SELECT_QUEST", "TutorialSelectQuest");
        // null means no action runs when the clip ends.
        Singleton<cAudio>.Instance.PlaySfxTutorialSelectQuest(null);

        //Enable Select Quest Arrow
        Singleton<cHUD>.Instance.hudRefs.selectJobArrow.SetActive(true);
        // The arrow is moved under the tutorial object so it shows over the blocker and goes away
        // with the tutorial UI.
        Singleton<cHUD>.Instance.hudRefs.selectJobArrow.transform.parent = Singleton<cTutorialView>.Instance.tutorial.transform;
    }

    /// <summary>
    /// HUD depths are restored once the quest button has been used.
    /// </summary>
    public void QuestSelected() {
        //Disable Assistant Blocker
        DisableAssistant();

        Singleton<cTutorialView>.Instance.SetHudDefaultDepth();
        Singleton<cHUD>.Instance.hudRefs.selectJobArrow.SetActive(false);
    }

    /// <summary>
    /// Close and Back are disabled so the player cannot leave the quest before doing it.
    /// </summary>
    public void QuestLoaded(rHubHUD hubHUDRef) {
        //Make Close and Go Back non clickable
        hubHUDRef.closeButton.enabled = false;
        hubHUDRef.backButton.enabled = false;
        //Enable Do Job Arrow
        hubHUDRef.doJobArrow.SetActive(true);
    }

    /// <summary>
    /// Moves step 5 to 6 after asking the player to go to the altar with the named hero.
    /// </summary>
    public void QuestComplete(string heroName) {
        //Enable Assistant
        EnableAssistant();

        //Format the message with the hero name and enable Go To Altar Arrow
        Dictionary<string,string> tempFMTHash = new Dictionary<string, string>();
        // FMT_HERO_NAME is the placeholder filled in the localized text.
        tempFMTHash.Add("FMT_HERO_NAME", heroName);
        // The arrow is turned off in OpenAlterOfHeroes.
        Singleton<cTutorialView>.Instance.refTutorial.SelectGoToAltarArrow.SetActive(true);
        // The formatted string is shown in the assistant message label with its matching voice
        // clip.
        Singleton<cTutorialView>.Instance.SetFormatedMessage(Singleton<cLocale>.Instance.GetStringWithFormat("KEY_TUTORIAL_GO_TO_ALTAR", tempFMTHash), Singleton<cTutorialView>.Instance.refTutorial.assistantMessage, "TutorialGoToAltar");
        // null means no action runs when the clip ends.
        Singleton<cAudio>.Instance.PlaySfxTutorialGoToAltar(null);

        //Update Tutorial Step
        TutorialStepComplete();
    }



    #endregion


    #region StepAssignHero
    /// <summary>
    /// Used when step 6 is resumed at load; the market button then opens the altar.
    /// </summary>
    private void SelectMarketToAssignHero() {
        //Store HUD's default depth on HUDView
        Singleton<cTutorialView>.Instance.SetHudDefaultDepth();
        //Enable Select Market Arrow from the HUD
        Singleton<cTutorialView>.Instance.refTutorial.selectMarketArrow.SetActive(true);
        //Enable HUD blocker so that HUD is temporarily disabled
        Singleton<cHUD>.Instance.hudRefs.menuBlocker.SetActive(true);
        // Same depth order as the other market steps: menu above the blocker, label above the
        // menu.
        Singleton<cHUD>.Instance.hudRefs.menu.depth = Singleton<cHUD>.Instance.hudRefs.menuBlocker.GetComponent<UISprite>().depth + 1;
        Singleton<cHUD>.Instance.hudRefs.menuBtnLabel.depth = Singleton<cHUD>.Instance.hudRefs.menu.depth + 1;
    }

    /// <summary>
    /// Opens the altar from either the market or the HUD icon, and prompts the player to assign the
    /// first hero.
    /// </summary>
    public void OpenAlterOfHeroes(bool isFromMarket) {
        //Disable Select Go to Alter Arrow
        Singleton<cTutorialView>.Instance.refTutorial.SelectGoToAltarArrow.SetActive(false);
        

        //Decide whether altar is opened from market tent or altar icon from HUD to open champion's panel by default
        Singleton<cAltarMainPanel>.Instance.OpenAltarOfHeroes(isFromMarket);

        //Enable Assistant
        EnableAssistant();
        // The hero name comes from the first value in HeroDictionary; an empty dictionary throws
        // here.
        Dictionary<string,string> tempFMTHash = new Dictionary<string, string>();
        // Which hero is first depends on the dictionary's enumeration order.
        tempFMTHash.Add("FMT_HERO_NAME", new List<mHero>(Singleton<cData>.Instance.PlayerData.HeroDictionary.Values)[0].GetHeroName());
        // The localized text gets the hero name through FMT_HERO_NAME.
        Singleton<cTutorialView>.Instance.SetFormatedMessage(Singleton<cLocale>.Instance.GetStringWithFormat("KEY_TUTORIAL_ASSIGN_HERO", tempFMTHash), Singleton<cTutorialView>.Instance.refTutorial.assistantMessage, "TutorialAssignChampion");
        // null means no action runs when the clip ends.
        Singleton<cAudio>.Instance.PlaySfxTutorialAssignChampion(null);

        //Store HUD's default depth on HUDView
        Singleton<cTutorialView>.Instance.SetHudDefaultDepth();
        //Disable Select Market Arrow from the HUD
        Singleton<cTutorialView>.Instance.refTutorial.selectMarketArrow.SetActive(false);

        //Enable Altar hero selection blocker so that Player has to select own champions tab first
        //Changing Depth is handled by the Blocker script in start method depending on panel opened
        Singleton<rAltarMainPanel>.Instance.tutorialBlocker.SetActive(true);
        // Points at the assign tab; HeroAssignTabSelected turns it off.
        Singleton<cChampionsPanelView>.Instance.ChampionsPanelRef.tutorialArrow.SetActive(true);

        //Analytics: Open Altar in tutorial
        Singleton<cAnalytics>.Instance.LogEvent("Tut:8 Open Altar");
    }

    /// <summary>
    /// Called when the assign tab inside the altar is picked.
    /// </summary>
    public void HeroAssignTabSelected() {
        //Analytics: Switch to assign tab inside Alter
        Singleton<cAnalytics>.Instance.LogEvent("Tut:9 Tap Assign Slot");

        //Disable Assistant Blocker
        DisableAssistant();

        // Clears the tab arrow before the hero-list arrow appears.
        Singleton<cChampionsPanelView>.Instance.ChampionsPanelRef.tutorialArrow.SetActive(false);

        //Select Hero from list
        SelectHeroToAssign();
    }

    /// <summary>
    /// Public so the hero selector can show its own blocker and arrow.
    /// </summary>
    public void SelectHeroToAssign() {
        //Enable Altar hero selection blocker so that Player has to select own champions tab first
        //Changing Depth is handled by the Blocker script in start method depending on panel opened
        Singleton<cHeroSelectorScreenView>.Instance.heroSelectorRef.tutorialBlocker.SetActive(true);
        // HeroAssigned turns this arrow off.
        Singleton<cTutorialView>.Instance.refTutorial.selectHeroArrow.SetActive(true);
    }

    /// <summary>
    /// Moves step 6 to 7 and points at the altar close button.
    /// </summary>
    public void HeroAssigned() {
        //Enable Assistant
        EnableAssistant();
        // The message changes to closing the altar.
        Singleton<cTutorialView>.Instance.SetMessage("KEY_TUTORIAL_CLOSE_ALTAR", "TutorialCloseAltar");
        // null means no action runs when the clip ends.
        Singleton<cAudio>.Instance.PlaySfxTutorialCloseAltar(null);

        // Swaps the hero arrow for the close-button arrow.
        Singleton<cTutorialView>.Instance.refTutorial.selectHeroArrow.SetActive(false);
        // AltarOfHeroClose turns this arrow off.
        Singleton<cTutorialView>.Instance.refTutorial.selectCloseHeroDialogArrow.SetActive(true);
        //Altar blocker is set at depth above altar to select close button
        Singleton<rAltarMainPanel>.Instance.tutorialBlocker.GetComponent<UISprite>().depth = 30;
        // The close button sits at 31, one above the blocker at 30, so it is the only control
        // left.
        Singleton<rAltarMainPanel>.Instance.closeButton.GetComponent<UISprite>().depth = Singleton<rAltarMainPanel>.Instance.tutorialBlocker.GetComponent<UISprite>().depth + 1;

        // The step advances here, before the altar closes.
        TutorialStepComplete();
    }

    /// <summary>
    /// Closing the altar starts the attack prompt directly.
    /// </summary>
    public void AltarOfHeroClose() {
        //Analytics: Back to base
        Singleton<cAnalytics>.Instance.LogEvent("Tut:11 Back to base");

        // Clears the close arrow before the attack step.
        Singleton<cTutorialView>.Instance.refTutorial.selectCloseHeroDialogArrow.SetActive(false);
        // Stops the current voice line before SelectAttack plays the next one.
        DisableAssistant();
        //Assist player with attacking
        SelectAttack();
    }

    /// <summary>
    /// True once step 6 is passed, so from step 7 on.
    /// </summary>
    public bool IsHeroAssigned() {
        if(tutorialStep > 6) {
            return true;
        }
        else {
            return false;
        }
    }
    #endregion


    #region StepAttack
    /// <summary>
    /// Only the attack button is raised above the HUD blocker.
    /// </summary>
    private void SelectAttack() {
        //Enable Assistant
        EnableAssistant();
        //Change message and audio according to selection
        Singleton<cTutorialView>.Instance.SetMessage("KEY_TUTORIAL_ATTACK", "TutorialAttack");
        // null means no action runs when the clip ends.
        Singleton<cAudio>.Instance.PlaySfxTutorialAttack(null);

        //Enable assistance on the HUD
        Singleton<cTutorialView>.Instance.SetHudEnableOrDisable(true);
        //Enable HUD blocker so that HUD is temporarily disabled
        Singleton<cHUD>.Instance.hudRefs.menuBlocker.SetActive(true);
        // Attack button one above the blocker, its label one above that.
        Singleton<cHUD>.Instance.hudRefs.attack.depth = Singleton<cHUD>.Instance.hudRefs.menuBlocker.GetComponent<UISprite>().depth + 1;
        // Label above the button so it can still be seen.
        Singleton<cHUD>.Instance.hudRefs.attackBtnLbl.depth = Singleton<cHUD>.Instance.hudRefs.attack.depth + 1;

        //Enable Select Attack Arrow
        Singleton<cTutorialView>.Instance.refTutorial.selectAttackArrow.SetActive(true);
    }

    /// <summary>
    /// Tapping attack does not advance the step.
    /// </summary>
    public void AttackSelected() {
        //Disable Assistant Blocker
        DisableAssistant();

        //Disable Attack Arrow
        Singleton<cTutorialView>.Instance.refTutorial.selectAttackArrow.SetActive(false);

        //Analytics: Tap attack button on HUD
        Singleton<cAnalytics>.Instance.LogEvent("Tut:12 Tap Attack HUD button");
    }

    /// <summary>
    /// Called once the raid list is shown.
    /// </summary>
    public void RaidListLoaded() {
        //Enable Assistant
        EnableAssistant();

        //Enable Select Scout Arrow
        Singleton<cTutorialView>.Instance.refTutorial.selectScoutArrow.SetActive(true);
        //Change message and audio according to selection
        Singleton<cTutorialView>.Instance.SetMessage("KEY_TUTORIAL_SCOUT", "TutorialScout");
        // null means no action runs when the clip ends.
        Singleton<cAudio>.Instance.PlaySfxTutorialScout(null);
    }

    /// <summary>
    /// The playerName argument is not used; the scout target is the english entry of
    /// opponentLocalizedNameDict.
    /// </summary>
    public void ScoutSelected(string playerName) {
        //Open popup because first time tutorial player agrees to attack without checking
        Singleton<cRaids>.Instance.ScoutBtnClicked(GenericHelper.GetStringFromDictionary(Singleton<cTutorial>.Instance.opponentLocalizedNameDict, "lang_english"));

        //Disable Assistant Blocker
        DisableAssistant();
        //Disable Scount Arrow
        isScoutSelected = true;
        // isScoutSelected is set before this, so the tutorial battle does not show its pop-up.
        Singleton<cTutorialView>.Instance.refTutorial.selectScoutArrow.SetActive(false);

        //Analytics: Tap scout button
        Singleton<cAnalytics>.Instance.LogEvent("Tut:13 Tap scout button");
    }

    /// <summary>
    /// Stays true once set; nothing in this class clears it.
    /// </summary>
    public bool IsScoutSelected() {
        return isScoutSelected;
    }

    /// <summary>
    /// The flipped assistant is used on the enemy map.
    /// </summary>
    public void EnemyIsoLoaded() {
        //Enable Assistant
        EnableFlippedAssistant();
        // Flipped message text with its voice clip.
        Singleton<cTutorialView>.Instance.SetFlippedMessage("KEY_TUTORIAL_BATTLE", "TutorialBattle");
        // null means no action runs when the clip ends.
        Singleton<cAudio>.Instance.PlaySfxTutorialBattle(null);

        //Activate Arrow to guide the user towards choosing Battle button
        Singleton<cTutorialView>.Instance.refTutorial.selectBattleArrow.SetActive(true);
    }

    /// <summary>
    /// Closes the flipped assistant and its voice line.
    /// </summary>
    public void BattleClicked() {
        //Disable Assistant Blocker
        DisableFlippedAssistant();

        // Clears the battle arrow once Battle is tapped.
        Singleton<cTutorialView>.Instance.refTutorial.selectBattleArrow.SetActive(false);

        //Analytics: Tap attack button on scout UI
        Singleton<cAnalytics>.Instance.LogEvent("Tut:14 Tap attack scout UI");
    }

    /// <summary>
    /// Points at submit while the battle is running.
    /// </summary>
    public void BattleStart() {
        //Activate Arrow to guide the user towards clicking on submit while battle is happening
        Singleton<cTutorialView>.Instance.refTutorial.doAttackArrow.SetActive(true);
    }

    /// <summary>
    /// Hides the submit arrow.
    /// </summary>
    public void DisableAttackArrow() {
        Singleton<cTutorialView>.Instance.refTutorial.doAttackArrow.SetActive(false);
    }

    /// <summary>
    /// Shows the submit arrow again.
    /// </summary>
    public void EnableAttackArrow() {
        Singleton<cTutorialView>.Instance.refTutorial.doAttackArrow.SetActive(true);
    }

    /// <summary>
    /// Once set, tapping the assistant starts registration instead of the next message.
    /// </summary>
    public void BattleSubmitted() {
        // Stays true; nothing in this class clears it.
        isBattleSubmitted = true;
        //Deactivate Arrow
        DisableAttackArrow();
    }

    /// <summary>
    /// Read by eTutorial.AssistantClicked.
    /// </summary>
    public bool IsBattleSubmitted() {
        return isBattleSubmitted;
    }

    /// <summary>
    /// Moves step 7 to 8 and shows the arrow again to lead the player out of the result.
    /// </summary>
    public void BattleComplete() {
        // Turned off again in BattleClosed.
        EnableAttackArrow();

        // Step 8 is the rename step.
        TutorialStepComplete();
    }

    /// <summary>
    /// Registration is started two ways: by the end of the voice clip and by a 5 second fallback.
    /// </summary>
    public void BattleClosed() {
        //Analytics: Tap on ok button after completing raid
        Singleton<cAnalytics>.Instance.LogEvent("Tut:18 Tap OK button");

        //Deactivate Arrow
        DisableAttackArrow();

        //Enable Assistant
        EnableFlippedAssistant();
        // The larger flipped message style is used for this longer text.
        Singleton<cTutorialView>.Instance.SetFlippedMessageMax("KEY_TUTORIAL_BATTLE_COMPLETE", "TutorialBattleComplete");
        //Play sound of tutorial battle complete dialogue and start register coroutine after 5 seconds in case audio callback fails
        Singleton<cAudio>.Instance.PlaySfxTutorialBattleComplete(RegisterPlayer);
        // Fallback in case the audio callback never runs; RegisterPlayer ignores the second call.
        StartCoroutine(RegisterPlayerByCoroutine());
    }

    /// <summary>
    /// Waits 5 seconds and then calls RegisterPlayer, whose guard stops a second open.
    /// </summary>
    public IEnumerator RegisterPlayerByCoroutine() {
        // 5 seconds of game time, so it is paused while timeScale is 0.
        yield return new WaitForSeconds(5f);

        // Stops here if the popup has already opened.
        RegisterPlayer();
    }

    /// <summary>
    /// Reached from the clip callback, the coroutine, the assistant tap and the continue button;
    /// the flag keeps it to one open.
    /// </summary>
    public void RegisterPlayer() {
        //RegisterPlayer is called from Dialogue callback as well as 5 seconds coroutine hence just open once
        if(!isRenamePopupOpen) {
            // Set before opening so repeated calls do nothing; it is never reset here.
            isRenamePopupOpen = true;
            // Silences the voice line so it does not play over the dialog.
            Singleton<cAudio>.Instance.StopSfxTutorial();

            // Slides the flipped assistant off to the right, x = 1000, over 2 seconds.
            Singleton<cTutorialView>.Instance.refTutorial.assistantFlipped.transform.DOLocalMoveX(1000f, 2f).SetEase(Ease.InOutElastic);
            // Hides continue so it cannot trigger another call.
            Singleton<cTutorialView>.Instance.refTutorial.continueButton.SetActive(false);
            // Completion comes back in RenameUserCompleted.
            Singleton<cRegisterNameDialog>.Instance.Open();
        }
    }

    /// <summary>
    /// Called when the name dialog finishes.
    /// </summary>
    public void RenameUserCompleted() {
        // Ends the whole tutorial.
        TutorialComplete();
    }

    //On completing every step of the tutorial, increment the tutorial step to next one
    private void TutorialStepComplete() {
        // No upper limit is checked; the value is only changed by these calls.
        tutorialStep++;
    }

    /// <summary>
    /// Moves step 8 to 9 and saves completion to PlayerPrefs, so Open skips the tutorial next time.
    /// </summary>
    private void TutorialComplete() {
        TutorialStepComplete();

        // Saved to prefs together with the field so both agree.
        isTutorialCompleted = true;
        // Open reads this same pref at start.
        Singleton<cPlayerPrefs>.Instance.IsTutorialCompleted = isTutorialCompleted;
        // The view is closed before depths and HUD are restored.
        Singleton<cTutorialView>.Instance.Close();
        // Puts back the HUD depths that the steps raised.
        Singleton<cTutorialView>.Instance.SetHudDefaultDepth();
        // Shows the HUD assistant strip again.
        Singleton<cTutorialView>.Instance.SetHudEnableOrDisable(true);
        // Level-up checks wait until the tutorial is done.
        Singleton<cLevelUp>.Instance.CheckForLevelUp();
		// The blocker is lifted last so the full HUD can be used.
		Singleton<cHUD>.Instance.hudRefs.menuBlocker.SetActive(false);
    }

    /// <summary>
    /// Stops the voice line before the recover dialog opens.
    /// </summary>
    public void RecoverAccount() {
        // Stops the assistant voice line.
        Singleton<cAudio>.Instance.StopSfxTutorial();
        // Opens the recover-account dialog.
        Singleton<cRecoverAccountDialog>.Instance.Open();
    }
    #endregion
}
