/*
 * Drives the on-screen side of the tutorial: the voiced intro story screens, timed assistant
 * messages, and HUD button depth and enable state. The intro story advances either when the
 * voice-over finishes (through a 0.5 s Invoke) or on a user tap, and after each automatic advance
 * enableNextArrow and the arrow collider block taps for one second. Assistant messages come from a
 * list given to SetMessageList. The ChangeMessage coroutine shows one message every messageDelay
 * seconds and restarts itself by name until the list runs out or a single-message setter clears
 * it. InstantiateTutorial has to run before the message methods, since they read refTutorial.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DarkTonic.MasterAudio;

public class cTutorialView : Singleton<cTutorialView>
{
	//Intro Story
	public rIntroStory refIntoStory;
	/// <summary>
	/// Index into refIntoStory.introStoryList of the screen being shown; reaching Length - 1 ends
	/// the story.
	/// </summary>
	private int introStoryStep = 0;
	private GameObject introStory;
	
	//Tutorial Pannel
	public GameObject tutorial;
	public rTutorial refTutorial;
	/// <summary>
	/// Index of the next messageList entry DisplayMessage will show; set to 0 whenever a list is
	/// installed or cleared.
	/// </summary>
	public int messageCount = 0;
	/// <summary>
	/// While true the ChangeMessage chain keeps showing messages; DisplayMessage clears it once
	/// messageCount passes the last index, and ResetMessageList clears it when a single message
	/// replaces the list.
	/// </summary>
	public bool changeMessage = false;
	/// <summary>
	/// Seconds ChangeMessage waits between two assistant messages.
	/// </summary>
	private int messageDelay = 5;
	public GameObject IsoArrow;
	
	//Message List
	private List<mTutorialMessageObj> messageList;
	
	/// <summary>
	/// Signature of the audio methods stored in each message; DisplayMessage calls them with a null
	/// finished handler.
	/// </summary>
	public delegate void CallBackMessageCompleteDelegate(SoundGroupVariation.SoundFinishedEventHandler action);

	/// <summary>
	/// Pairs a localization key for the assistant label with the audio method that voices it and a
	/// variation key.
	/// </summary>
	public class mTutorialMessageObj
	{
		private string _localizationKey;
		private CallBackMessageCompleteDelegate _CallBack;
		private string _variationKey;

		public mTutorialMessageObj(string localizationKey, CallBackMessageCompleteDelegate callback, string variationKey)
		{
			LocalizationKey = localizationKey;
			CallBack = callback;
			VariationKey = variationKey;
		}

		public string LocalizationKey {
			get {
				return _localizationKey;
			}
			set {
				_localizationKey = value;
			}
		}

		public CallBackMessageCompleteDelegate CallBack {
			get {
				return _CallBack;
			}
			set {
				_CallBack = value;
			}
		}

		public string VariationKey {
			get {
				return _variationKey;
			}
			set {
				_variationKey = value;
			}
		}
	}
	
	public List<mTutorialMessageObj> step1MessagesList;		//Tut 1 Assistant messages
	public List<mTutorialMessageObj> step2MessagesList;		//Tut 2 Assistant messages
	
	//Hud icon z-index (Depth)
	private int menuBtnDepth;
	private int attackBtnDepth;
	private int jobBtnDepth;

	private string animatedMessage;
	private UILabel animatedMessageLable;
	private int animatedIndex;
	private float animationDelay;
	private bool animationStarted;

	/// <summary>
	/// Local y of the recover-account object as laid out in the prefab, recorded when the panel is
	/// instantiated.
	/// </summary>
	public float recoverAccountDefaultY;
	
	#region Instantiate Prefab

	public void InstantiateTutorial()
	{
		tutorial	= Instantiate(Resources.Load("Tutorial")) as GameObject;
		
		//Set Tutorial Parent
		tutorial.transform.parent		= Singleton<cHUD>.Instance.hudRefs.camera.gameObject.transform; //To use when in top down view (Hud Camera)
		// Assigning a parent keeps the world transform, so local scale and position are reset to
		// sit the panel at the camera origin at unit scale.
		tutorial.transform.localScale	= Vector3.one;
		tutorial.transform.localPosition= Vector3.zero;
		
		refTutorial = tutorial.GetComponent<rTutorial>();
		
		// The message lists are built only here, after refTutorial exists, and hold method
		// references bound to the cAudio instance of this moment.
		InitializeMessageDict();
		
		//Init Recover account
		Singleton<cLocale>.Instance.SetLabelString("KEY_RECOVER_ACCOUNT", refTutorial.recoverLabel);
		recoverAccountDefaultY = refTutorial.recoverAccount.transform.localPosition.y;
	}
	
	/// <summary>
	/// InitializeMessageDict - Initialize assistant messages
	/// </summary>
	private void InitializeMessageDict()
	{
		//First Tut Assistant messages
		step1MessagesList = new List<mTutorialMessageObj>()
		{
			new mTutorialMessageObj("KEY_ASSISTANT_INTRO", Singleton<cAudio>.Instance.PlaySfxTutorialAssistantIntro, "TutorialAssistantIntro"),
			new mTutorialMessageObj("KEY_TUTORIAL_WAR_IS_COMMING", Singleton<cAudio>.Instance.PlaySfxTutorialWarIsComing, "TutorialWarIsComing"),
			new mTutorialMessageObj("KEY_TUTORIAL_PLANT_CROP", Singleton<cAudio>.Instance.PlaySfxTutorialPlantCrop, "TutorialPlantCrop")
		};
		
		//Second Tut Assistant messages
		step2MessagesList = new List<mTutorialMessageObj>()
		{
			new mTutorialMessageObj("KEY_TUTORIAL_CROP_PLANTED", Singleton<cAudio>.Instance.PlaySfxTutorialCropPlanted, "TutorialCropPlanted"),
			new mTutorialMessageObj("KEY_TUTORIAL_COLLECT_COINS", Singleton<cAudio>.Instance.PlaySfxTutorialCollectCoins, "TutorialCollectCoins")
		};
	}
	
	public void InstantiateIntroStory()
	{
		introStory	= Instantiate(Resources.Load("IntroStory")) as GameObject;
		
		//Set Story Parent
		introStory.transform.parent		= Singleton<cLoadingView>.Instance.refLoading.camera.gameObject.transform;
		// Same local reset as the tutorial panel, this time under the loading view's camera.
		introStory.transform.localScale	= Vector3.one;
		introStory.transform.localPosition= Vector3.zero;
		
		refIntoStory = introStory.GetComponent<rIntroStory>();
	}

	#endregion Instantiate Prefab

	#region Story

	private void InitializeIntroStoryLocalization()
	{
		// Label i of introStoryLableList gets KEY_INTRO_STORY_(i+1), so the list needs at least
		// six entries.
		Singleton<cLocale>.Instance.SetLabelString("KEY_INTRO_STORY_1", refIntoStory.introStoryLableList[0]);
		Singleton<cLocale>.Instance.SetLabelString("KEY_INTRO_STORY_2", refIntoStory.introStoryLableList[1]);
		Singleton<cLocale>.Instance.SetLabelString("KEY_INTRO_STORY_3", refIntoStory.introStoryLableList[2]);
		Singleton<cLocale>.Instance.SetLabelString("KEY_INTRO_STORY_4", refIntoStory.introStoryLableList[3]);
		Singleton<cLocale>.Instance.SetLabelString("KEY_INTRO_STORY_5", refIntoStory.introStoryLableList[4]);
		Singleton<cLocale>.Instance.SetLabelString("KEY_INTRO_STORY_6", refIntoStory.introStoryLableList[5]);
	}
	
	/// <summary>
	/// StartIntroStory
	/// </summary>
	public void StartIntroStory()
	{
		InstantiateIntroStory();
		
		InitializeIntroStoryLocalization();
		
		refIntoStory.introStoryList[introStoryStep].SetActive(true);
		// VoiceOverFinished is the completion callback, and it is what schedules the automatic
		// advance.
		Singleton<cAudio>.Instance.PlaySfxIntroStory(introStoryStep, VoiceOverFinished);
		// Analytics numbers screens from 1, so step 0 logs "Tut:IntroStory:Screen 1".
		Singleton<cAnalytics>.Instance.LogEvent("Tut:IntroStory:Screen "+(introStoryStep+1)+"");
	}
	
	/// <summary>
	/// VoiceOverFinished
	/// </summary>
	public void VoiceOverFinished()
	{
		// Half-second pause after the voice-over before advancing; it is a named Invoke so a user
		// tap can cancel it.
		Invoke("MoveToNextStoryBySystem", 0.5f);
	}
	
	/// <summary>
	/// MoveToNextStoryByUser
	/// </summary>
	public void MoveToNextStoryByUser()
	{
		// Taps are ignored during the one-second lock after an automatic advance.
		if(!enableNextArrow)
		{
			// Cancelling the pending automatic advance keeps a tap during the 0.5 s wait from
			// skipping two screens.
			CancelInvoke("MoveToNextStoryBySystem");
			NextStory();
		}
	}
	
	/// <summary>
	/// MoveToNextStoryBySystem
	/// </summary>
	public void MoveToNextStoryBySystem()
	{
		// The coroutine runs only up to its one-second wait when started, so this assignment comes
		// before the coroutine clears the flag.
		StartCoroutine(EnableNextArrow());
		enableNextArrow = true;
		
		//To stop firing in case arrow is clicked and continue button hidden
		refIntoStory.nextArrow.collider.enabled = false;
		
		NextStory();
	}
	
	/// <summary>
	/// NextStory
	/// </summary>
	public void NextStory()
	{
		// Stops the current voice-over whether the advance came from a tap or from the timer.
		Singleton<cAudio>.Instance.StopSfxIntroStory();
		
		//Check if last screen reached
		if(introStoryStep == (refIntoStory.introStoryList.Length - 1))
		{
			//Fade out
			TweenColor fadeOut = refIntoStory.introStoryList[introStoryStep].GetComponent<TweenColor>();
			// On the last screen introStoryStep is not advanced: that screen fades over 0.5 s, the
			// continue controls are destroyed, and the camera zoom hands control to
			// cTutorial.ExecuteTutorial.
			fadeOut.duration = 0.5f;
			fadeOut.enabled = true;
			
			//Destory continue and arrow button
			Destroy(refIntoStory.nextStoryButtonHolder);
			
			//Zoom Out view to show whole ground - Show Intro
			gState.world.gestureController.CameraScaleAnimation(Singleton<cTutorial>.Instance.ExecuteTutorial);
		}
		else
		{
			// Otherwise the step moves on, e.g. from 2 to 3, and screen 3 is logged, shown and
			// voiced.
			introStoryStep++;
			
			Singleton<cAnalytics>.Instance.LogEvent("Tut:IntroStory:Screen "+(introStoryStep+1)+"");
			
			refIntoStory.introStoryList[introStoryStep].SetActive(true);
			Singleton<cAudio>.Instance.PlaySfxIntroStory(introStoryStep, VoiceOverFinished);
			
			//Fade out
			TweenColor fadeOut = refIntoStory.introStoryList[introStoryStep - 1].GetComponent<TweenColor>();
			// The previous screen starts fading only after the new one is active, so the two
			// overlap for the 0.5 s tween.
			fadeOut.duration = 0.5f;
			fadeOut.enabled = true;
		}
	}
	
	/// <summary>
	/// IntroStoryCompleted
	/// </summary>
	public void IntroStoryCompleted()
	{
		// Destroys the story object before notifying cTutorial; a destroyed refIntoStory compares
		// equal to null in Unity, which EnableNextArrow checks.
		Destroy(introStory);
		Singleton<cTutorial>.Instance.IntroStoryCompleted();
	}
	
	/// <summary>
	/// Tap lock: true for one second after each automatic advance, then cleared by EnableNextArrow.
	/// </summary>
	private bool enableNextArrow = false;
	
	public IEnumerator EnableNextArrow()
	{
		// After this wait the arrow collider, turned off in MoveToNextStoryBySystem, comes back if
		// the story objects still exist.
		yield return new WaitForSeconds(1);
		enableNextArrow = false;
		
		if(refIntoStory != null && refIntoStory.nextArrow != null)
		{
			refIntoStory.nextArrow.collider.enabled = true;
		}
	}

	#endregion Story

	#region Tutorial Message

	public void SetMessageList(List<mTutorialMessageObj> messageList)
	{
		// Installing a list restarts from its first message and stops any running chain; nothing
		// is shown until StartMessageCoroutine is called.
		messageCount	= 0;
		this.messageList= messageList;
		changeMessage	= true;
		
		StopMessageCoroutine();
	}
	
	/// <summary>
	/// ResetMessageList - To ensure no Assistant messages when new pop up message opens
	/// </summary>
	private void ResetMessageList()
	{
		messageCount	= 0;
		// messageList may be null here because DisplayMessage touches the list only while
		// changeMessage is true.
		messageList		= null;
		changeMessage	= false;
	}
	
	/// <summary>
	/// StartMessageCoroutine
	/// </summary>
	public void StartMessageCoroutine()
	{
		// Started by name so StopCoroutine("ChangeMessage") can stop it.
		StartCoroutine("ChangeMessage");
	}
	
	/// <summary>
	/// StopAndStartMessageCoroutine
	/// </summary>
	public void StopAndStartMessageCoroutine()
	{
		StopMessageCoroutine();
		
		StartMessageCoroutine();
	}
	
	/// <summary>
	/// StopMessageCoroutine
	/// </summary>
	public void StopMessageCoroutine()
	{
		StopCoroutine("ChangeMessage");
	}
	
	/// <summary>
	/// ChangeMessage
	/// </summary>
	public IEnumerator ChangeMessage()
	{
		if(changeMessage)
		{
			DisplayMessage();
	        // Each run shows one message and then starts a fresh ChangeMessage instead of looping.
	        // With a three-message list, messages show at 0, 5 and 10 s, DisplayMessage clears
	        // changeMessage at 15 s, and the run started at 20 s exits at once.
	        yield return new WaitForSeconds(messageDelay);
			StartMessageCoroutine();
		}
	}
	
	/// <summary>
	/// DisplayMessage
	/// </summary>
	public void DisplayMessage()
	{
		if(changeMessage)
		{
			// An unshown entry remains while messageCount <= Count - 1; an empty list goes
			// straight to the else branch.
			if(messageCount <= messageList.Count - 1)
			{
				// Stops the previous line before playing this one so voice-overs don't overlap.
				Singleton<cAudio>.Instance.StopSfxTutorial();
				
				// Plays this message's voice-over with no finished handler attached.
				messageList[messageCount].CallBack(null);
				
				Singleton<cLocale>.Instance.SetLabelString(messageList[messageCount].LocalizationKey, Singleton<cTutorialView>.Instance.refTutorial.assistantMessage);
				
				//If last assistant is displayed than open the isometry
				if(messageCount == (messageList.Count - 1) && Singleton<cTutorial>.Instance.tutorialStep == 1)
				{
					// Reaching the last message of a list while cTutorial is on step 1 opens the
					// farming step; with step1MessagesList this happens on its third message.
					Singleton<cTutorial>.Instance.InitializeFarmingStep();
				}
				
				messageCount++;
			}
			else
			{
				// Once this runs, the next ChangeMessage does nothing, which ends the chain.
				changeMessage	= false;
			}
		}
	}
	
	/// <summary>
	/// SetMessage
	/// </summary>
	public void SetMessage(string key, string variationKey)
	{
		// A single message replaces any running list so the timed chain cannot overwrite it.
		ResetMessageList();
		
		Singleton<cLocale>.Instance.SetLabelString(key, Singleton<cTutorialView>.Instance.refTutorial.assistantMessage);
	}
	
	/// <summary>
	/// SetFormatedMessage
	/// </summary>
	public void SetFormatedMessage(string key, UILabel label, string variationKey)
	{
		ResetMessageList();
		
		// Writes key verbatim with no localization lookup, so callers pass the final text.
		label.text = key;
	}
	
	/// <summary>
	/// SetFlippedMessage - Place assistant message horizontaly
	/// </summary>
	public void SetFlippedMessage(string key, string variationKey)
	{
		ResetMessageList();
		
        // Only one strip/label pair is active at a time; this variant hides the Max pair and shows
        // the normal one.
        refTutorial.textStripMax.SetActive(false);
        refTutorial.assistantFlippedMessageMax.SetActive(false);

		refTutorial.textStrip.SetActive(true);
		refTutorial.assistantFlippedMessage.SetActive(true);

		Singleton<cLocale>.Instance.SetLabelString(key, Singleton<cTutorialView>.Instance.refTutorial.assistantFlippedMessage.GetComponent<UILabel>());
	}
	
    /// <summary>
    /// SetFlippedMessageMax - Place assistant message horizontaly
    /// </summary>
    public void SetFlippedMessageMax(string key, string variationKey)
    {
        ResetMessageList();

        // Mirror of SetFlippedMessage: hides the normal pair and shows the Max pair.
        refTutorial.textStrip.SetActive(false);
        refTutorial.assistantFlippedMessage.SetActive(false);
        
        refTutorial.textStripMax.SetActive(true);
        refTutorial.assistantFlippedMessageMax.SetActive(true);
        
        Singleton<cLocale>.Instance.SetLabelString(key, Singleton<cTutorialView>.Instance.refTutorial.assistantFlippedMessageMax.GetComponent<UILabel>());
    }

    #endregion Tutorial Message

	#region Hud

	public void SaveHudDefaultDepth()
	{
		// Has to run before tutorial code changes these depths, or SetHudDefaultDepth restores the
		// fields' initial 0.
		menuBtnDepth	= Singleton<cHUD>.Instance.hudRefs.menu.depth;
		attackBtnDepth	= Singleton<cHUD>.Instance.hudRefs.attack.depth;
		jobBtnDepth		= Singleton<cHUD>.Instance.hudRefs.job.depth;
	}
	
	public void SetHudDefaultDepth()
	{
		Singleton<cHUD>.Instance.hudRefs.menu.depth		= menuBtnDepth;
		Singleton<cHUD>.Instance.hudRefs.attack.depth	= attackBtnDepth;
		Singleton<cHUD>.Instance.hudRefs.job.depth		= jobBtnDepth;
		
		// Each label is put one above its button so it draws on top, e.g. a menu depth of 10 gives
		// the label 11; the quests label follows the job button.
		Singleton<cHUD>.Instance.hudRefs.menuBtnLabel.depth = menuBtnDepth + 1;
		Singleton<cHUD>.Instance.hudRefs.attackBtnLbl.depth = attackBtnDepth + 1;
		Singleton<cHUD>.Instance.hudRefs.QuestsBtnLbl.depth	= jobBtnDepth + 1;
	}
	
	public void SetHudEnableOrDisable(bool isEnable)
	{
		// GetComponentsInChildren without includeInactive skips buttons on inactive objects, so
		// those keep their current state.
		UIButton[] buttons = Singleton<cHUD>.Instance.hudRefs.hudContainer.GetComponentsInChildren<UIButton>();
		for (int i = 0; i < buttons.Length; i++) 
		{
			buttons[i].enabled = isEnable;
		}		
	}
	
	public void SetSpyHudDisable(rSpyHUD refSpyHud)
	{
		UIButton[] buttons = refSpyHud.GetComponentsInChildren<UIButton>();
		for (int i = 0; i < buttons.Length; i++) 
		{
			buttons[i].enabled = false;
		}
		// Runs after the loop so the attack button stays enabled even if it is one of the children
		// just disabled.
		refSpyHud.attackBtn.enabled = true;
	}

	#endregion Hud
	
	/// <summary>
	/// Close
	/// </summary>
	public void Close()
	{
		// Destroys only the tutorial panel; the intro story object is destroyed in
		// IntroStoryCompleted.
		Destroy(tutorial);
	}
}
