/*
 * Plays a turn-based card battle on screen and reports its result. loadBattleView builds the
 * battle prefab, wires its component references into helper singletons and starts a once-a-second
 * Tick that drives the countdown. Each press of the attack button asks the shared battle data for
 * the next step and runs a chain of DOTween callbacks: cards move forward, each side's skill
 * plays, the hero or army attack hits, health bars and labels animate, and the skirmish ends.
 * AttackCompleted then either re-enables the button or submits the result and shows the end
 * dialog. All step data (CurrentStep, both players, BattleTime) lives in cBattle's battleData, and
 * this class only reads and adjusts it. Open must run before loadBattleView, because Open turns
 * DOTween auto-play off and every tween here depends on an explicit Play call; Close turns
 * auto-play back on.
 */
using System;
using UnityEngine;
using BazaarBattle.UnityClient;
using System.Collections;
using DG.Tweening;

/// <summary>
/// Singleton controller for the battle screen. It holds no step data of its own; the AttackerCard
/// and DefenderCard properties are rebuilt from CurrentStep.AttackingSlot on every access, so they
/// always follow whichever step is current.
/// </summary>
public class cBattleView : Singleton<cBattleView> {
	/// <summary>
	/// Component on the root of the instantiated battle prefab that holds every label, sprite and
	/// texture used here; Close destroys its GameObject, which removes the whole battle instance,
	/// and then sets this field to null.
	/// </summary>
	public rBattle rBattle;
	public rSkillAnimations rSkillAnimations;
	/// <summary>
	/// True from an attack button press until AttackCompleted finishes waiting; it blocks new
	/// attacks, fleeing and result submission while a step animates.
	/// </summary>
	public bool attackInProgress = false;
	/// <summary>
	/// Set once the last turn has played; together with attackInProgress it makes AttackBtnClicked
	/// and FleeBtnClicked ignore input.
	/// </summary>
	public bool battleCompleted = false;
	/// <summary>
	/// Makes SubmitBattleResults run only once per battle, whether it is reached from the timer,
	/// fleeing or the last attack.
	/// </summary>
	public bool battleSubmitInProgress = false;
	private GameObject battlePrefab;
	/// <summary>
	/// Interval last computed by UpdateHealthLblCaller; InvokeRepeating receives the value at call
	/// time, so a later overwrite for the other side does not change a counter that is already
	/// running.
	/// </summary>
	private float intervalTime;
	/// <summary>
	/// Skill types typed in through the debug panel; overrideStep writes them into the current step
	/// and updateSkillsLbls shows them.
	/// </summary>
	public int attackerSkill = 0;
	public int defenderSkill = 0;
	/// <summary>
	/// Looping "submitting" dot animation, kept so ShowBattleEndDialogComplete can kill it once the
	/// server has answered.
	/// </summary>
	private Sequence loadingAnimation;
	/// <summary>
	/// Static prefix for the InstanceID strings that overrideStep builds for debug skills.
	/// </summary>
	private static int num = 0;
		
	/// <summary>
	/// Resets the per-battle flags and must be called before loadBattleView. With
	/// DOTween.defaultAutoPlay set to None, newly created tweens and sequences stay idle until Play
	/// is called, so each tween below that has to run ends in .Play() and tweens nested into
	/// sequences do not also run on their own.
	/// </summary>
	public void Open() {
		Singleton<cIso>.Instance.isUIOpen = true;
		DOTween.defaultAutoPlay = AutoPlay.None;	
		attackInProgress = false;
		battleCompleted = false;
		battleSubmitInProgress = false;	
	}
	
	/// <summary>
	/// Builds the battle scene: loads the prefab from Resources, attaches it to the HUD camera at
	/// zero offset and unit scale, and passes each of its components to the helper view that owns
	/// that part. The view is pushed on the back-button stack with FleeBtnClicked as its handler,
	/// so the device back button asks to flee. InitializeElements and localize read rBattle, so
	/// they must come after it is assigned. Tick starts at once and then repeats every second until
	/// SetBattleTimeToLable or SubmitBattleResults cancels it.
	/// </summary>
	public void loadBattleView () {
		battlePrefab = Instantiate(Resources.Load("BattlePrefab")) as GameObject;
		PushBattleViewInBackButtonStack();
		battlePrefab.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
		battlePrefab.transform.localPosition = Vector3.zero;
		battlePrefab.transform.localScale = Vector3.one;
		rBattle = battlePrefab.GetComponent<rBattle>();
		rArmyInfo _rArmyInfo = battlePrefab.GetComponent<rArmyInfo>();
		Singleton<cBattleArmyInfoView>.Instance.Open(_rArmyInfo);
		rSkillAnimations = battlePrefab.GetComponent<rSkillAnimations>();
		rBuffPositions _rBuffPositions = battlePrefab.GetComponent<rBuffPositions>();
		Singleton<cBuffsHelper>.Instance.Open(_rBuffPositions);
		setBackground();
		rArmyLevels _rArmyLevels = battlePrefab.GetComponent<rArmyLevels>();
		Singleton<cArmyView>.Instance.Open(_rArmyLevels);
		Singleton<cArmyView>.Instance.DisplayArmies();
		rFrames _rFrames = battlePrefab.GetComponent<rFrames>();
		Singleton<cFramesView>.Instance.Open(_rFrames);
		Singleton<cFramesView>.Instance.AddMaskHeroInFrames(rBattle.mask,rBattle.shader);
		InitializeElements();
		localize();
		InvokeRepeating("Tick", 0f, 1f);
		Singleton<cAnalytics>.Instance.LogEvent("Battle", Singleton<cData>.Instance.PlayerData.Level);
		checkForDebug();
	}
	
	/// <summary>
	/// Coroutine form of the one-second tick; loadBattleView uses InvokeRepeating("Tick") instead,
	/// and CancelInvoke calls do not stop this coroutine.
	/// </summary>
	IEnumerator TickCoroutine() {
		while(true) {
			Tick();
			yield return new WaitForSeconds(1f);
		}
	}
	
	/// <summary>
	/// Coroutine that refreshes the defender's health label every intervalTime seconds; the active
	/// label counters are started with InvokeRepeating in UpdateHealthLblCaller.
	/// </summary>
	IEnumerator UpdateDefenderHealthCoroutine() {
		while(true) {
			yield return new WaitForSeconds(intervalTime);
			UpdateDefenderHealthLbl();
			DebugUtility.Debug.Log("UpdateDefenderHealthCoroutine");
		}
	}
		
	IEnumerator UpdateAttackerHealthCoroutine() {
		while(true) {
			yield return new WaitForSeconds(intervalTime);
			UpdateAttackerHealthLbl();
		}
	}
	
	/// <summary>
	/// The battle view's back handler is FleeBtnClicked; CloseFleeBtnClicked calls this again after
	/// a flee dialog closes so the back button routes to fleeing once more.
	/// </summary>
	public void PushBattleViewInBackButtonStack () {
		Singleton<cViewStack>.Instance.PushView(battlePrefab,FleeBtnClicked);
	}
	
	/// <summary>
	/// In debug mode, shows the debug panel on the prefab and fills in the skill labels that
	/// overrideStep will apply.
	/// </summary>
	private void checkForDebug() {
		if(Singleton<cDevFunctionalityPanel>.Instance.debugMode) {
			rBattle.debugMode.SetActive(true);
			updateSkillsLbls();
		}
	}
	
	/// <summary>
	/// Fills the static labels from battle data. Both health labels start at HealthCap/HealthCap;
	/// later updates come from the health label counters.
	/// </summary>
	public void InitializeElements () {
		
		rBattle.attackerNameLbl.text = AttackerPlayer.Name;
		rBattle.defenderNameLbl.text = DefenderPlayer.Name;
		rBattle.attackerHealthLbl.text = (AttackerPlayer.HealthCap + "/" + AttackerPlayer.HealthCap);
		rBattle.defenderHealthLbl.text = (DefenderPlayer.HealthCap + "/" + DefenderPlayer.HealthCap);
		// Flee cost shows 0 until the first attack, when AttackBtnClicked replaces it with the
		// stamina cost; this matches FleeBtnClicked, which only checks stamina after a step has
		// run.
		rBattle.fleeCostLbl.text = "0";
		rBattle.coinsLbl.text = Singleton<cBattle>.Instance.battleData.Battle_Win_Coins.ToString();
		rBattle.xpLbl.text = Singleton<cBattle>.Instance.battleData.Battle_Win_XP.ToString();
		rBattle.honorPointsGainLbl.text = "+" + Singleton<cBattle>.Instance.battleData.HonourPtsGain.ToString();
		rBattle.honorPointsLoseLbl.text = "-" + Singleton<cBattle>.Instance.battleData.HonourPtsLoss.ToString();
		rBattle.timerLbl.text = Singleton<cBattle>.Instance.battleData.BattleTime.ToString();
		rBattle.fleeDialogAfterFirstAttack_HPLose_Text.text = Singleton<cBattle>.Instance.battleData.HonourPtsLossOnFlee.ToString();
		rBattle.battleEndHero.mainTexture = Singleton<cBattle>.Instance.battleData.AttackerPlayer.LeaderSlot.BattleHero.GetImageNameAccToEvolution();
	}
	
	/// <summary>
	/// Fills fixed captions through cLocale by key; the same KEY_FLEE and KEY_CONTINUE keys serve
	/// both flee dialogs and several buttons.
	/// </summary>
	public void localize() {
		// Labels
		Singleton<cLocale>.Instance.SetLabelString("KEY_WIN", rBattle.honorPointsGainTitleLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_LOSE", rBattle.honorPointsLoseTitleLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_FLEE", rBattle.fleeBtnLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_ARMY_INFO", rBattle.armyInfoBtnLbl);
		
		Singleton<cLocale>.Instance.SetLabelString("KEY_FLEE", rBattle.fleeDialogBeforeFirstAttack_Title);
		Singleton<cLocale>.Instance.SetLabelString("KEY_FLEE_CONFIRMATION", rBattle.fleeDialogBeforeFirstAttack_Text);
		Singleton<cLocale>.Instance.SetLabelString("KEY_CONTINUE", rBattle.fleeDialogBeforeFirstAttack_Continue);
		
		Singleton<cLocale>.Instance.SetLabelString("KEY_FLEE", rBattle.fleeDialogAfterFirstAttack_Title);
		Singleton<cLocale>.Instance.SetLabelString("KEY_YOU_WILL_LOSE", rBattle.fleeDialogAfterFirstAttack_Text1);
		Singleton<cLocale>.Instance.SetLabelString("KEY_ON_FLEEING", rBattle.fleeDialogAfterFirstAttack_Text2);
		Singleton<cLocale>.Instance.SetLabelString("KEY_CONTINUE", rBattle.fleeDialogAfterFirstAttack_Continue);		
		
		Singleton<cLocale>.Instance.SetLabelString("KEY_GOLD", rBattle.battleEndCoinsTextLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_EXP", rBattle.battleEndExpTextLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_HONOR_POINTS", rBattle.battleEndHonorPointsTextLbl);
		
		Singleton<cLocale>.Instance.SetLabelString("KEY_ATTACK", rBattle.attackBtnLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_CONTINUE", rBattle.battleEndDoneBtnLbl);
	}
	
	/// <summary>
	/// Runs once a second while the battle is open. The timer update also counts BattleTime down by
	/// one, so it drives the battle clock as well as its display.
	/// </summary>
	public void Tick () {
		
		// Update the battle timer label
		UpdateBattleTimer();		
		
		// Update Current attacking/defending armies
		Singleton<cArmyView>.Instance.Tick();
	}
	
	/// <summary>
	/// Above 10 seconds the label is set directly. At 10 or below it pulses to 1.3x scale and back
	/// over 0.5 s, and the text changes at the midpoint, 0.25 s in. When BattleTime is already 0 or
	/// less on entry, the pulse ends by starting the battle-end process. Trace: a tick at
	/// BattleTime 1 shows "0:01" and leaves 0; the next tick enters the &lt;= 0 branch, shows
	/// "0:00", leaves -1 and cancels Tick, and after the pulse asks for submission.
	/// </summary>
	public void UpdateBattleTimer () {
		if ( Singleton<cBattle>.Instance.battleData.BattleTime <= 10 ) {
			float delay = 0.5f;
			if (Singleton<cBattle>.Instance.battleData.BattleTime <= 0) {	
				DOTween.Sequence().Append(rBattle.timerLbl.transform.DOScale(new Vector2(1.3f,1.3f),delay/2))
						.AppendCallback(SetBattleTimeToLable)
						.Append(rBattle.timerLbl.transform.DOScale(new Vector2(1f,1f),delay/2))
						.AppendCallback(StartBattleEndProcess)
						.Play();
			} else {
				DOTween.Sequence().Append(rBattle.timerLbl.transform.DOScale(new Vector2(1.3f,1.3f),delay/2))
						.AppendCallback(SetBattleTimeToLable)
						.Append(rBattle.timerLbl.transform.DOScale(new Vector2(1f,1f),delay/2))
						.Play();
			}
		} else {
			SetBattleTimeToLable();
		}
	}
	
	/// <summary>
	/// Formats BattleTime as minutes:seconds, then counts it down by one. The decrement is placed
	/// here and not in Tick, so on the pulsed path the clock moves 0.25 s after the tick fires.
	/// </summary>
	private void SetBattleTimeToLable () {
		
		// Once the countdown reaches 10 seconds the label stays red; nothing here resets the
		// color.
		if ( Singleton<cBattle>.Instance.battleData.BattleTime <= 10 ) {
			rBattle.timerLbl.color = Color.red;
		}
		
		// Make sure the time is 0 not negative
		Singleton<cBattle>.Instance.battleData.BattleTime = Mathf.Max( 0, Singleton<cBattle>.Instance.battleData.BattleTime);
		
		// Trace: BattleTime 125 gives minutes 2 and seconds 5, which pads to "2:05"; 600 gives
		// "10:00". Minutes are never padded.
		int minutes = Singleton<cBattle>.Instance.battleData.BattleTime/(60);
		int seconds = Singleton<cBattle>.Instance.battleData.BattleTime%(60);
		string stringTestSeconds = "00:00";
		
		if ( seconds < 10 ) {
			stringTestSeconds = "" + minutes + ":0" + seconds;
		} else {
			stringTestSeconds = "" + minutes + ":" + seconds;
		}
		
		rBattle.timerLbl.text = stringTestSeconds;
				
		// Decrement the battle time by one second
		Singleton<cBattle>.Instance.battleData.BattleTime--;
		// The tick stops after the label has shown 0:00, so BattleTime rests at -1. HasMoreTurns
		// then reports false for any step that is still animating.
		if ( Singleton<cBattle>.Instance.battleData.BattleTime < 0 ) {
			// Cancel the ticks after the battle timer has completed
			CancelInvoke ("Tick");
		}
	}
		
	/// <summary>
	/// Random.Range with int bounds excludes the upper bound, so value is 1 to 4 and one of the
	/// four backgrounds always loads; the default case is never reached.
	/// </summary>
	private void setBackground() {

		string bgName = string.Empty;
		int value = UnityEngine.Random.Range(1,5);
	
		switch(value) {
        case 1 : 
			bgName = "bg_1";
			break;
		case 2 :
			bgName = "bg_2";
			break;
		case 3 : 
			bgName = "bg_3";
			break;
		case 4 : 
			bgName = "bg_4";
			break;	
		default:
			break;
		}
		
		Texture tex = Resources.Load(bgName) as Texture;
		rBattle.bg.mainTexture = tex;
	}
	
	/// <summary>
	/// Starts one battle step. The flags are checked and set first, so taps made while a step
	/// animates are dropped, and attackInProgress stays true until AttackCompleted clears it.
	/// executeNextStep advances the shared battle data and reports whether a step exists to
	/// animate; only then does the animation chain start.
	/// </summary>
	public void AttackBtnClicked() {
	
		if ( attackInProgress || battleCompleted ) {
			return;
		}
	
		// Toggle buttons
		attackInProgress = true;
		ButtonToggle(rBattle.attackBtn, rBattle.attackBtnLbl, false);
		
		// Simulate the step
		if ( Singleton<cBattle>.Instance.battleData.executeNextStep() ) { 
			simulateStep();
	    }
		
		// From the first attack on, the flee button shows the stamina cost that FleeBtnClicked
		// enforces.
		rBattle.fleeCostLbl.text = Singleton<cData>.Instance.GameData.FleeStaminaCost.ToString();
		if ( Singleton<cTutorial>.Instance.IsTutorialMode() ) {
			Singleton<cTutorial>.Instance.DisableAttackArrow();
			Singleton<cAnalytics>.Instance.LogEvent ("Tut:15 Tap battle attack button " + Singleton<cBattle>.Instance.battleData.BattleStepsCounter);
		}
	}
	
	/// <summary>
	/// Enabling and disabling both change the UIButton state immediately (second argument true) and
	/// tint the label white or grey, so the button and its caption always match.
	/// </summary>
	private void ButtonToggle ( UIButton btn, UILabel lbl, bool enable ) {

		if ( enable ) {
			btn.enabled = true;
			btn.SetState(UIButtonColor.State.Normal, true);
			lbl.color = Color.white;
		} else {
			btn.enabled = false;
			btn.SetState(UIButtonColor.State.Disabled, true);
			lbl.color = Color.grey;
		}
	}
	
	/// <summary>
	/// Copies the debug skill values into the debug panel labels.
	/// </summary>
	public void updateSkillsLbls() {
		
		rBattle.attackerSkill.text = attackerSkill.ToString();
		rBattle.defenderSkill.text = defenderSkill.ToString();
	}
	
	// Debug mode only -- overrides the skills of the current step
	private void overrideStep() {

		if ( !Singleton<cDevFunctionalityPanel>.Instance.debugMode ) { return; }
		updateSkillsLbls();
		
		CurrentStep.AttackerBuffsAndDebuffs.Clear ();
		CurrentStep.DefenderBuffsAndDebuffs.Clear ();
		
		CurrentStep.AttackerWon = true;
		CurrentStep.AttackerSkill = new mHeroSkill();
		CurrentStep.AttackerSkill.SkillType = attackerSkill;
		CurrentStep.AttackerSkill.InstanceID = num + "1";
		
		CurrentStep.DefenderSkill = new mHeroSkill();
		CurrentStep.DefenderSkill.SkillType = defenderSkill;
		CurrentStep.DefenderSkill.InstanceID = num + "2";
		
		CurrentStep.AttackingSlot = 6;
		CurrentStep.AttackingSlot = 2;
	}
	
	/// <summary>
	/// Entry point of a step's animation. Slot 6 is the army step, which has no cards: after the
	/// optional last-attack zoom it plays the army slash and shake. Any other slot is a hero duel
	/// that starts by moving the two cards forward. Buff glows are started right away for both
	/// paths.
	/// </summary>
	private void simulateStep() {

		overrideStep();
				
		if (CurrentStep.AttackingSlot == 6) { // 6 Is for Army's Attack
			float lastAttackDelay = CheckAndShowLastAttack();
	    	DOTween.Sequence().AppendInterval(lastAttackDelay)
					.AppendCallback(simulateArmyAttack)
					.Play();
				
		} else { // Normal Hero Attack
			translateCards(); // Attacker/Defender Forward
		}

		Singleton<cBuffsHelper>.Instance.GlowIfExistingBuffIsAppliedInCurrentAttack();
	}
	
	/// <summary>
	/// Army step: the army slash then, 0.1 s later, either a hit or a block, based on AttackerWon.
	/// </summary>
	void simulateArmyAttack() {
		RunArmySlash();
		ArmyTintAndShake(false);
	}
	
	/// <summary>
	/// Sends both cards forward and decides which side continues the skill chain. If the attacker
	/// card exists, its move ends in applyAttackerSkill, which goes on to the defender's skill, so
	/// the flag is flipped to false for the defender. The defender's move only calls
	/// applyDefenderSkill when there is no attacker card. Trace: both present gives true then
	/// false; only defender present gives false then true. Either way the defender skill is applied
	/// once.
	/// </summary>
	private void translateCards() {
		
		Singleton<cAudio>.Instance.PlaySfxBattleCardSwoosh();
		
		bool checkSkillProc = false;
		if (AttackerCard != null) {
			checkSkillProc = true;
			
			moveAttacker ();
			Singleton<cFramesView>.Instance.GrayScaleFrame(true);
			Singleton<cFramesView>.Instance.MoveFrames (true, true);

		}
		if (DefenderCard != null) {
			checkSkillProc = !checkSkillProc;
			
			moveDefender ( checkSkillProc);
			Singleton<cFramesView>.Instance.GrayScaleFrame(false);
			Singleton<cFramesView>.Instance.MoveFrames (false, true);
		}
	}
	
	/// <summary>
	/// The attacker's card holder snaps to 0.3 scale, then grows to full size over 0.5 s while
	/// moving left by half the card texture width. The card scale tween plus a 0.1 s pause makes
	/// the skill phase start about 0.6 s after the move begins.
	/// </summary>
	private void moveAttacker () {
		float moveXFactor = -AttackerCard.tex.localSize.x/2;
		
		AttackerCard.parent.DOScale(new Vector3(0.3f,0.3f,1f), 0).Play();
		AttackerCard.parent.DOLocalMove(new Vector3(moveXFactor,0f,1f), 0.5f).Play();
		AttackerCard.parent.DOScale(new Vector3(1f,1f,1f), 0.5f).Play();	
		
		Sequence sequence = DOTween.Sequence();
		sequence.Append(AttackerCard.card.DOScale(new Vector3(1f,1f,1f), 0.5f));
		sequence.AppendInterval(0.1f);
		sequence.AppendCallback(applyAttackerSkill);
		sequence.Play();
	}
	
	/// <summary>
	/// Mirror of moveAttacker, moving right by half the card width. All three holder tweens start
	/// at time 0 in one sequence. There is no extra pause before the callback.
	/// </summary>
	private void moveDefender (bool checkSkillProc) {
		float moveXFactor = DefenderCard.tex.localSize.x/2;
		
		DOTween.Sequence()
		.Insert (0f, DefenderCard.parent.DOScale(new Vector3(0.3f,0.3f,1f), 0))
		.Insert (0f, DefenderCard.parent.DOLocalMove(new Vector3(moveXFactor,0f,1f), 0.5f))
		.Insert (0f, DefenderCard.parent.DOScale(new Vector3(1f,1f,1f), 0.5f))
		.Play();
		
		Sequence sequence = DOTween.Sequence();
		sequence.Append(DefenderCard.card.DOScale(new Vector3(1f,1f,1f), 0.5f));
		if (checkSkillProc) {
			sequence.AppendCallback(applyDefenderSkill);
		}
		sequence.Play();
	}
	
	/// <summary>
	/// Only skill types above 0 count as a triggered skill; null or 0 skips directly to the
	/// defender's skill, so the chain continues either way.
	/// </summary>
	private void applyAttackerSkill () {
		
		if ( CurrentStep.AttackerSkill != null && CurrentStep.AttackerSkill.SkillType > 0 ) {
			animateSkill_Proc(CurrentStep.AttackerSkill.SkillType, true);
		} else {
			applyDefenderSkill();
		}
	}
	
	/// <summary>
	/// Last link before the attack. If the defender has no skill, the attack follows after the
	/// last-attack delay, which is 1 s when the step is final and 0 otherwise. If it has one,
	/// animateSkill_Effect schedules doHeroAttack itself.
	/// </summary>
	private void applyDefenderSkill () {
		
		if (CurrentStep.DefenderSkill != null && CurrentStep.DefenderSkill.SkillType > 0) {
			animateSkill_Proc(CurrentStep.DefenderSkill.SkillType, false);
		} else {
			float lastAttackDelay = CheckAndShowLastAttack();
			DOTween.Sequence().AppendInterval(lastAttackDelay)
						.AppendCallback(doHeroAttack)
						.Play();
		}
	}
	
	//--------- SKILLS CALL ----------
	public void animateSkill_Proc (int skillID, bool isAttacker) {
		// Preparations
		float animDuration = 1f;
		mAnimatedCard myCard = isAttacker? AttackerCard : DefenderCard;
		
		UITexture glowCard = Instantiate(myCard.tex) as UITexture;
		glowCard.depth = 16;
		DOTween.Sequence().Append(DOTween.ToAlpha(() => glowCard.color, x => glowCard.color = x, 0.2f, 0f)).Play();
		glowCard.shader = Shader.Find("Unlit/BRIVAVIKGlow");
		glowCard.transform.parent = myCard.parent;
		glowCard.transform.localPosition = myCard.card.localPosition;
		glowCard.transform.localScale = myCard.card.localScale;
		glowCard.name = "heroGlow";
		
		rBattle.glowOverlayCard.transform.parent = myCard.parent;
		rBattle.glowOverlayCard.transform.localPosition = myCard.card.localPosition;
		NGUITools.SetActive(rBattle.glowOverlayCard.gameObject, true);
		
		DOTween.Sequence().Append(DOTween.ToAlpha(() => rBattle.glowOverlayCard.color, 
						       					x => rBattle.glowOverlayCard.color = x, 1f, animDuration/2))
			 				.Append(DOTween.ToAlpha(() => rBattle.glowOverlayCard.color, 
						       					x => rBattle.glowOverlayCard.color = x, 0f, animDuration/2)).Play();
		DOTween.Sequence().Append(myCard.card.DOScale(new Vector2(1.1f,1.1f),animDuration/2))
						  .Append(myCard.card.DOScale(new Vector2(1f,1f),animDuration/2)).Play();
		DOTween.Sequence().Append(rBattle.glowOverlayCard.transform.DOScale(new Vector2(1.1f,1.1f),animDuration/2))
						  .Append(rBattle.glowOverlayCard.transform.DOScale(new Vector2(1,1),animDuration/2)).Play();
		DOTween.Sequence().Append(DOTween.ToAlpha(() => glowCard.color, x => glowCard.color = x, 0f, 0f))
						  .Append(DOTween.ToAlpha(() => glowCard.color, x => glowCard.color = x, 0f, animDuration/2))
						  .Append(DOTween.ToAlpha(() => glowCard.color, x => glowCard.color = x, 0f, animDuration/2)).Play();

		DOTween.Sequence().AppendInterval(animDuration)
						.AppendCallback(() => animateSkill_Effect(isAttacker))
						.Play();
	}
	
	/// <summary>
	/// Plays the skill's effect from the acting card (myCardForSkill) toward the opposing card
	/// (held in the local named defenderCard even when the defender is the one acting).
	/// animDuration is each case's total effect time. The code after the switch waits that long
	/// before going on: after the attacker's skill it runs the defender's skill, and after the
	/// defender's skill it runs the attack, plus the last-attack delay. A new skill case should set
	/// animDuration to its full effect length.
	/// </summary>
	public void animateSkill_Effect (bool isAttacker) {
		// Preparations
		mAnimatedCard myCardForSkill =  isAttacker? AttackerCard : DefenderCard;
		mAnimatedCard defenderCard = isAttacker? DefenderCard : AttackerCard;
		int skillID = isAttacker? CurrentStep.AttackerSkill.SkillType : CurrentStep.DefenderSkill.SkillType;
		float animDuration = 1f;
		switch(skillID) {
			// Buff based handling
		case 2: case 3: case 7: case 8: case 13: case 14: case 20: case 22:
			Singleton<cAudio>.Instance.PlaySfxBattleSkillBuffProc();
			Singleton<cBuffsHelper>.Instance.CreateBuffIcon(skillID, isAttacker);
			break;
		// Only a visual effect on the card (blacksmith rage - fire strike)
		case 1: case 9: case 19:
			Singleton<cAudio>.Instance.PlaySfxBattleSkillHeroicStrike();
			animDuration = 2f;
			GameObject fx = null;
			// Skills 1, 9 and 19 share a sound and a 2 s timing but pick their own effect prefab;
			// any other ID reaching this branch uses the heroicStrike prefab. The same three IDs
			// trigger the exploding-orb effect when their owner wins the hit.
			if (skillID == 1) {
				fx = Instantiate(rSkillAnimations.fireStrike) as GameObject;
			} else if(skillID == 9) {
				fx = Instantiate(rSkillAnimations.frostFrenzy) as GameObject;
			} else {
				fx = Instantiate(rSkillAnimations.heroicStrike) as GameObject;
			}
			fx.transform.parent = myCardForSkill.card;
			fx.transform.localPosition = new Vector3(-82f, -5, 0f);
			fx.transform.localScale = new Vector3(1f, 1, 0f);
			break;
		// The cripple projectile starts on the caster's holder and moves along X to twice the
		// opponent holder's local X over 1 s with an exponential ease-in. The impact shake,
		// explosion and mark are added exactly when it arrives.
		case 15://Cripple
			Singleton<cAudio>.Instance.PlaySfxBattleSkillCripple();
			animDuration = 3f;
			float fxDuration = 1f;
			float timePerStep = 2f;
			GameObject disease = Instantiate(rSkillAnimations.crippleEffect) as GameObject;
			disease.transform.parent = myCardForSkill.parent;
			disease.transform.localPosition = new Vector3(0,0,0);
			disease.transform.localScale = new Vector3(1,1,0);
			disease.transform.DOLocalMoveX(defenderCard.parent.localPosition.x * 2, fxDuration).SetEase(Ease.InExpo).Play();
			DOTween.Sequence().InsertCallback (fxDuration, () => {AddLightningExplosionForCrippleOn(defenderCard, timePerStep);}).Play();
			break;
		// Same projectile timing as cripple, with the frost prefab and the frost explosion on
		// arrival.
		case 11://FrostBite
			Singleton<cAudio>.Instance.PlaySfxBattleSkillFrostBite();
			animDuration = 3f;
			float timeDuration = 1f;
			float timeStep = 2f;
			GameObject fire = Instantiate(rSkillAnimations.frostBite) as GameObject;
			fire.transform.parent = myCardForSkill.parent;
			fire.transform.localPosition = new Vector3(0,0,0);
			fire.transform.localScale = new Vector3(1,1,0);
			fire.transform.DOLocalMoveX(defenderCard.parent.localPosition.x * 2, timeDuration).SetEase(Ease.InExpo).Play();
			DOTween.Sequence().InsertCallback (timeDuration, () => {AddExplosionForFrostBiteOn(defenderCard, timeStep);}).Play();
			break;
		// The flying ball and the absorb ball use the opposite side's prefabs depending on who
		// casts, so they face the right direction. The trail and absorb land on the opponent and
		// the strike appears on the caster's own card.
		case 4: // FireLust
			Singleton<cAudio>.Instance.PlaySfxBattleSkillFireLust();
			animDuration = 2.15f;
			GameObject fireLustFlyFire = isAttacker?
									 	rSkillAnimations.fireLustBall_Attacker :
									 	rSkillAnimations.fireLustBall_Defender;
			GameObject fireLustAbsorbFire = isAttacker?
										rSkillAnimations.fireLustBall_Defender :
										rSkillAnimations.fireLustBall_Attacker;
			GameObject fireLastTrail = isAttacker?
									   rSkillAnimations.fireLustTrail_Attacker :
									   rSkillAnimations.fireLustTrail_Defender;
			
			GameObject fireLustFly = Instantiate(fireLustFlyFire) as GameObject;
			fireLustFly.transform.parent = myCardForSkill.parent;
			fireLustFly.transform.localPosition = new Vector3(0,0,0);
			fireLustFly.transform.localScale = new Vector3(1,1,0);
			
			GameObject fireLustAbsorb = Instantiate(fireLustAbsorbFire) as GameObject;
			fireLustAbsorb.transform.parent = defenderCard.parent;
			fireLustAbsorb.transform.localPosition = new Vector3(0,0,0);
			fireLustAbsorb.transform.localScale = new Vector3(1,1,0);
			
			GameObject fireLustFireStrike = Instantiate(fireLastTrail) as GameObject;
			fireLustFireStrike.transform.parent = defenderCard.parent;
			fireLustFireStrike.transform.localPosition = new Vector3(0,0,0);
			fireLustFireStrike.transform.localScale = new Vector3(1,1,0);
			
			GameObject fireLustAbsorbOnHero = Instantiate(rSkillAnimations.fireLust_Absorb) as GameObject;
			fireLustAbsorbOnHero.transform.parent = myCardForSkill.parent;
			fireLustAbsorbOnHero.transform.localPosition = new Vector3(0,0,0);
			fireLustAbsorbOnHero.transform.localScale = new Vector3(1,1,0);
			
			GameObject fireLustFireStrikeOnSelf = Instantiate(rSkillAnimations.fireLust_FireStrike) as GameObject;
			fireLustFireStrikeOnSelf.transform.parent = myCardForSkill.card;
			fireLustFireStrikeOnSelf.transform.localPosition = new Vector3(-82f, -5, 0f);
			fireLustFireStrikeOnSelf.transform.localScale = new Vector3(1f, 1, 0f);
			break;
		// Life steal effects are placed on the opponent's holder. If the opponent slot is empty,
		// they sit at ±268 units from the caster instead.
		case 16://Life Steal
			Singleton<cAudio>.Instance.PlaySfxBattleSkillLifeSteal();
			animDuration = 2.15f;
			GameObject leachAttackerFire = isAttacker?
									 	rSkillAnimations.lifeSteal_Attacker :
									 	rSkillAnimations.lifeSteal_Defender;
			GameObject leachDefenderFire = isAttacker?
										rSkillAnimations.lifeSteal_Defender :
										rSkillAnimations.lifeSteal_Attacker;
			GameObject leachTrailFire = isAttacker?
									   rSkillAnimations.lifeStealTrail_Attacker :
									   rSkillAnimations.lifeStealTrail_Defender;
			
			GameObject leachSelf = Instantiate(leachAttackerFire) as GameObject;
			leachSelf.transform.parent = myCardForSkill.parent;
			leachSelf.transform.localPosition = new Vector3(0,0,0);
			leachSelf.transform.localScale = new Vector3(1,1,0);
			
			GameObject leachAttacker = Instantiate(leachDefenderFire) as GameObject;
			GameObject leachTrail = Instantiate(leachTrailFire) as GameObject;
			
			if (defenderCard != null && defenderCard.parent != null) {
				leachAttacker.transform.parent = defenderCard.parent;
				leachAttacker.transform.localPosition = new Vector3(0,0,0);
				leachAttacker.transform.localScale = new Vector3(1,1,0);
				
				leachTrail.transform.parent = defenderCard.parent;
				leachTrail.transform.localPosition = new Vector3(0,0,0);
				leachTrail.transform.localScale = new Vector3(1,1,0);
			} else {
				float factorForLeech = isAttacker? 268 : -268;
				
				leachAttacker.transform.parent = myCardForSkill.parent;
				leachAttacker.transform.localPosition = new Vector3(factorForLeech,0,0);
				leachAttacker.transform.localScale = new Vector3(1,1,0);
				
				leachTrail.transform.parent = myCardForSkill.parent;
				leachTrail.transform.localPosition = new Vector3(factorForLeech,0,0);
				leachTrail.transform.localScale = new Vector3(1,1,0);
			}
			
			GameObject leechAbsorb = Instantiate(rSkillAnimations.lifeSteal_Absorb) as GameObject;
			leechAbsorb.transform.parent = myCardForSkill.parent;
			leechAbsorb.transform.localPosition = new Vector3(0,0,0);
			leechAbsorb.transform.localScale = new Vector3(1,1,0);
			
			float switchColorTime = 0.35f;
			
			// The opponent card flashes pink and back twice (2 loops of 0.35 s + 0.35 s).
			// tweenToRed is created but never added to the sequence, and with auto-play off it
			// never runs.
			if (defenderCard != null && defenderCard.tex != null) {
				Tweener tweenToRed = DOTween.To(() => defenderCard.tex.color,
							      x => defenderCard.tex.color = x, Color.red, switchColorTime);
				Tweener tweenToWhite = DOTween.To(() => defenderCard.tex.color,
							      x => defenderCard.tex.color = x, Color.white, switchColorTime);
				Tweener tweenToPink = DOTween.To(() => defenderCard.tex.color,
							      x => defenderCard.tex.color = x, new Color(1f,0.4f,0.4f), switchColorTime);
				DOTween.Sequence().Append(tweenToPink)
								  .Append(tweenToWhite)
								  .SetLoops(2).Play();
			}
			
			// The amount drained is capped so the caster's HP does not exceed the cap: the
			// attacker is capped at PlayerData.HealthCap and the defender at its InitialHp. Trace:
			// attacker Hp 90, Modifier 20, cap 100 gives totalHP 110 and extraHealth 10. The
			// attacker gets -10 (a heal of 10) and the defender loses 10. Both calls run in delta
			// mode, so ShowResultStats later subtracts these amounts from the step damage.
			if(isAttacker) {
				int totalHP = AttackerPlayer.Hp + CurrentStep.AttackerSkill.Modifier;
				int extraHealth = 0;
				if ( totalHP > Singleton<cData>.Instance.PlayerData.HealthCap) {
					extraHealth = (totalHP - Singleton<cData>.Instance.PlayerData.HealthCap);
				}
				ApplyHPDamageToAttacker(-(CurrentStep.AttackerSkill.Modifier - extraHealth), animDuration, 0, true);
				
				ApplyHPDamageToDefender((CurrentStep.AttackerSkill.Modifier - extraHealth),
							animDuration, 0, true);
				
				
			} else {
				int totalHP = DefenderPlayer.Hp + CurrentStep.DefenderSkill.Modifier;
				int extraHealth = 0;
				if ( totalHP > DefenderPlayer.InitialHp) {
					extraHealth = (totalHP - DefenderPlayer.InitialHp);
				}
				
				ApplyHPDamageToDefender(-(CurrentStep.DefenderSkill.Modifier - extraHealth),
							animDuration, 0, true);
				
				ApplyHPDamageToAttacker((CurrentStep.DefenderSkill.Modifier - extraHealth),
							animDuration, 0, true);
			}
			break;

		// Hellfire is placed on the opponent's holder, offset 260 units toward the caster's side,
		// or at ±520 from the caster when the opponent slot is empty.
		case 5://HellFire
			Singleton<cAudio>.Instance.PlaySfxBattleSkillHellFire();
			animDuration = 2f;
			GameObject hellFire = Instantiate(rSkillAnimations.hellFire) as GameObject;

			if (defenderCard != null && defenderCard.tex != null) {
				hellFire.transform.parent = defenderCard.parent;
				hellFire.transform.localPosition = new Vector3((260)*(isAttacker ? 1 : -1),0,0);
				hellFire.transform.localScale = new Vector3(1,1,0);
			} else {
				float factorForHellFire = isAttacker? 520 : -520;
				
				hellFire.transform.parent = myCardForSkill.parent;
				hellFire.transform.localPosition = new Vector3(factorForHellFire, 0, 0);
				hellFire.transform.localScale = new Vector3(1, 1, 0);
			}
			
			// The background flashes red and white 4 times at 0.25 s each way, 2 s in all, which
			// matches this skill's animDuration.
			float hellSwitchColorTime = 0.25f;
			Tweener tweenAToR = DOTween.To(() => rBattle.bg.color, x => rBattle.bg.color = x, Color.red, hellSwitchColorTime);
			Tweener tweenRToO = DOTween.To(() => rBattle.bg.color, x => rBattle.bg.color = x, Color.white, hellSwitchColorTime);
			DOTween.Sequence().Append(tweenAToR)
							  .Append(tweenRToO)
							  .SetLoops(4).Play();
			
			
			hellSwitchColorTime = 0.75f;
			if (defenderCard != null && defenderCard.tex != null) {
				
				tweenRToO = DOTween.To(() => defenderCard.tex.color,
							      x => defenderCard.tex.color = x, Color.white, hellSwitchColorTime);
				tweenAToR = DOTween.To(() => defenderCard.tex.color,
							      x => defenderCard.tex.color = x, new Color(1f,0.4f,0.4f), hellSwitchColorTime);
				DOTween.Sequence().Append(tweenAToR)
								  .Append(tweenRToO).Play();
			}

			break;
		// The healing wave copy takes the template's parent and is mirrored on X for the defender.
		// The heal uses the same cap rule as life steal but heals only the caster.
		case 21:// Healing Wave
			Singleton<cAudio>.Instance.PlaySfxBattleSkillHealingWave();
			animDuration = 2f;
			GameObject healingWave = Instantiate(rSkillAnimations.healingWave) as GameObject;
			NGUITools.SetActive(healingWave, true);
			
			int factorHealingWave = 1;
			if (!isAttacker) {
				factorHealingWave = -1;
			}
			
			healingWave.transform.parent = rSkillAnimations.healingWave.transform.parent;
			healingWave.transform.localPosition = new Vector3((-685*factorHealingWave), 822, 0f);
			healingWave.transform.localScale = new Vector3(1f, 1, 0f);
			if(isAttacker) {
				int totalHP = AttackerPlayer.Hp + CurrentStep.AttackerSkill.Modifier;
				int extraHealth = 0;
				if ( totalHP > Singleton<cData>.Instance.PlayerData.HealthCap) {
					extraHealth = (totalHP - Singleton<cData>.Instance.PlayerData.HealthCap);
				}
				
				ApplyHPDamageToAttacker(-(CurrentStep.AttackerSkill.Modifier - extraHealth), animDuration, 0, true);
			} else {
				int totalHP = DefenderPlayer.Hp + CurrentStep.DefenderSkill.Modifier;
				int extraHealth = 0;
				if ( totalHP > DefenderPlayer.InitialHp) {
					extraHealth = (totalHP - DefenderPlayer.InitialHp);
				}
				
				ApplyHPDamageToDefender(-(CurrentStep.DefenderSkill.Modifier - extraHealth),
							animDuration, 0, true);
			}
			break;
		// Ice storm shows a side-specific effect already in the prefab and flashes the background
		// blue and white in 4 loops of 1 s each.
		case 10: //IceStorm
			Singleton<cAudio>.Instance.PlaySfxBattleSkillIceStorm();
			animDuration = 3f;
			float iceStormTime = 0.5f;
			
			NGUITools.SetActive(isAttacker? rSkillAnimations.iceStorm_attacker :
							    rSkillAnimations.iceStorm_defender, true);
			
			Tweener tweenIceStrom1 = DOTween.To(() => rBattle.bg.color, x => rBattle.bg.color = x, Color.blue, iceStormTime);
			Tweener tweenIceStrom2 = DOTween.To(() => rBattle.bg.color, x => rBattle.bg.color = x, Color.white, iceStormTime);
			DOTween.Sequence().Append(tweenIceStrom1)
							  .Append(tweenIceStrom2)
							  .SetLoops(4).Play();
			break;

		// The caster's card flips on X every 0.1 s: (int)(3 / 0.2) gives 15 loops of two 0.1 s
		// turns, 3 s in all. Its depth and the blade sprites' depth are raised (17 for the
		// attacker, 18 for the defender) so the blades draw over the cards while the holder
		// circles.
		case 23: //Blade Fury
			Singleton<cAudio>.Instance.PlaySfxBattleSkillBladeFury();
			animDuration = 3f;
			int depthForBlades_m = isAttacker? 17 : 18;
			float animForCardRotation = 0.1f;
			
			Tweener leftTurn_m = myCardForSkill.card.DOScaleX(-1,animForCardRotation);
			Tweener rightTurn_m = myCardForSkill.card.DOScaleX(1,animForCardRotation);
			int rotationRepetitions = (int)(animDuration/(animForCardRotation*2));
			DOTween.Sequence().Append(leftTurn_m)
								.Append(rightTurn_m)
								.SetLoops(rotationRepetitions).Play();
			
			myCardForSkill.tex.depth = depthForBlades_m; // SO that cards depth is not changed till everything is setup
			
			GameObject blades_m = Instantiate(rSkillAnimations.blades) as GameObject;
			blades_m.transform.parent = myCardForSkill.card;
			blades_m.transform.localPosition = new Vector3(0,0,0);
			blades_m.transform.localScale = new Vector3(1,1,0);
			
			rSkillAnimations.bladeL.depth = depthForBlades_m;
			rSkillAnimations.bladeR.depth = depthForBlades_m;
			
			DrawCircleForBladeFury(isAttacker, animDuration);
			
			float switchColorTime_m = 0.5f;
			Tweener tweenAToR_m = DOTween.To(() => rBattle.bg.color,
						      				 x => rBattle.bg.color = x, Color.red, switchColorTime_m);
			Tweener tweenRToO_m = DOTween.To(() => rBattle.bg.color,
						      				 x => rBattle.bg.color = x, Color.white, switchColorTime_m);
			DOTween.Sequence().Append(tweenAToR_m)
								  .Append(tweenRToO_m)
								  .SetLoops(4).Play();
			
			// Blade fury applies the full skill Modifier to the opponent as delta damage, with no
			// cap.
			if (isAttacker) {
				ApplyHPDamageToDefender(CurrentStep.AttackerSkill.Modifier,
							animDuration, 0, true);
			} else {
				ApplyHPDamageToAttacker(CurrentStep.DefenderSkill.Modifier, animDuration, 0, true);
			}
			break;
		// Fatal wind throws the opponent card off screen: the holder moves to (750 away from the
		// caster's side, 300 up) while it fades out and flips 8 times over 3 s. When the defender
		// casts it, the wind object's mover is aimed at the attacker with a 3 s time.
		case 17: //Fatal Wind
			Singleton<cAudio>.Instance.PlaySfxBattleSkillFatalWind();
			animDuration = 3f;
			GameObject fatalWind = Instantiate(rSkillAnimations.fatalWind) as GameObject;
			if (!(isAttacker)) {
				MoveThis windMover = fatalWind.GetComponent<MoveThis>();
				windMover.OnAttacker = true;
				windMover.animTime = 3;
			}
			fatalWind.SetActive(true);
			fatalWind.transform.parent = defenderCard.parent;
			fatalWind.transform.localPosition = new Vector3(0,0,0);
			fatalWind.transform.localScale = new Vector3(1,1,0);
			
			int xMoveFactor = isAttacker ? -1 : 1;
			defenderCard.parent.DOLocalMove(new Vector3(-750 * xMoveFactor,300,0),animDuration).Play();
			DOTween.ToAlpha(() => defenderCard.tex.color,
						     x => defenderCard.tex.color = x, 0, animDuration).Play();
			
			int repeatCount = 8;
			DOTween.Sequence().Append(defenderCard.card.DOScaleX(-1,animDuration/(repeatCount*2)))
							  .Append(defenderCard.card.DOScaleX(1,animDuration/(repeatCount*2)))
							  .SetLoops(repeatCount).Play();
			// Force Battle Skirmish End Because of Fatal
			ShowResultStats(0.5f);
			break;
		default:
			break;
		}
		
		// Continues the chain once this skill's effect is over. After the attacker's skill comes
		// the defender's skill, and after the defender's skill comes the attack, delayed further
		// by the last-attack zoom if this is the final step.
		if(isAttacker) {
			DOTween.Sequence().AppendInterval(animDuration)
							.AppendCallback(applyDefenderSkill)
							.Play();
		} else {
			float lastAttackDelay = CheckAndShowLastAttack();
			DOTween.Sequence().AppendInterval(animDuration + lastAttackDelay)
							.AppendCallback(doHeroAttack)
							.Play();
		}
	}
	
	/// <summary>
	/// Starts the blade fury orbit at angle π for the attacker and 0 for the defender. These are
	/// the points on the circle that match each card's resting X position of ∓134.
	/// </summary>
	private void DrawCircleForBladeFury(bool isAttacker, float animTime) {

		float angle = isAttacker ? Mathf.PI : 0;
		float lastStepTime = 0.05f;
		movePointsForBladeFury(isAttacker, animTime, lastStepTime, angle);
	}
	
	/// <summary>
	/// Recursive orbit: each call moves the holder 36° (2π/10) around a 200-unit circle centered at
	/// ±66 on X, taking (animTime - 0.05) / 10 seconds; for animTime 3 that is 0.295 s. The next
	/// call comes from the move's callback. Both sides stop one full turn past their start (3π for
	/// the attacker, 2π for the defender) and then snap back to centerDest in 0.05 s. Trace for the
	/// attacker: at angle π, x = -200 + 66 = -134, which equals centerDest.
	/// </summary>
	private void movePointsForBladeFury(bool isAttacker, float animTime, float lastStepTime, float angle) {
		
		mAnimatedCard myCard = isAttacker ? AttackerCard : DefenderCard;
		
		float radius = 200;
		float factor = isAttacker ? 1 : -1;
		Vector3 centerDest = new Vector3(-134 * factor,0f,0f);
		Vector3 circleCenter = new Vector3((radius - 134) * factor,0f,0f);
		float noOfSteps = 10f;
		float angleStep = ((2 * Mathf.PI) / noOfSteps);
		
		angle += angleStep;
		float x = (Mathf.Cos(angle)* radius)+circleCenter.x;
		float y = (Mathf.Sin(angle)* radius)+circleCenter.y;
		Vector3 newPos = new Vector3(x,y,0f);
		
		float endAngle = isAttacker ? (3/2f)*(Mathf.PI * 2) : (Mathf.PI * 2);
		if (angle < endAngle) {
			DOTween.Sequence().Append(myCard.parent.DOLocalMove(newPos,((animTime-lastStepTime)/noOfSteps)))
					.AppendCallback( 
								()=>{movePointsForBladeFury(isAttacker, animTime, lastStepTime, angle);}
								)
					.Play();
		} else {
			myCard.parent.DOLocalMove(centerDest, lastStepTime).Play();
		}
	}
	
	/// <summary>
	/// Impact on the opposing card: a 0.1 s jolt (rotate -5°, shrink to 0.95, move +15 relative)
	/// and a 0.1 s return that undoes each part, so the card ends where it started. An explosion
	/// goes on the holder and an ice sprite on the card, faded to 0.25 alpha over 1 s starting 0.1
	/// s in. animTime is not used.
	/// </summary>
	private void AddExplosionForFrostBiteOn (mAnimatedCard opponentCard, float animTime) {
		
		float explosionTime = 0.1f;
		Tweener shake1 = opponentCard.card.DORotate(new Vector3(0,0,-5),explosionTime,RotateMode.LocalAxisAdd);
		Tweener shake2 = opponentCard.card.DOScale(new Vector3(0.95f,0.95f,0.95f), explosionTime);
		Tweener shake3 = opponentCard.card.DOLocalMoveX(15, explosionTime).SetRelative();
		
		Tweener shake4 = opponentCard.card.DORotate(new Vector3(0,0,5),explosionTime,RotateMode.LocalAxisAdd);
		Tweener shake5 = opponentCard.card.DOScale(new Vector3(1f,1f,1f), explosionTime);
		Tweener shake6 = opponentCard.card.DOLocalMoveX(-15, explosionTime).SetRelative();
		
		DOTween.Sequence().Insert(0, shake1)
						.Insert(0, shake2)
						.Insert(0, shake3)
						.Insert(explosionTime, shake4)
						.Insert(explosionTime, shake5)
						.Insert(explosionTime, shake6)
						.Play();
		
		GameObject firebite = Instantiate(rSkillAnimations.frostBite_explosion) as GameObject;
		firebite.transform.parent = opponentCard.parent;
		firebite.transform.localPosition = new Vector3(0,0,0);
		firebite.transform.localScale = new Vector3(1,1,0);
		
		UISprite burn = Instantiate(rSkillAnimations.frostBite_IceSprite) as UISprite;
		burn.transform.parent = opponentCard.card;
		burn.transform.localPosition = new Vector3(0,0,0);
		burn.transform.localScale = new Vector3(1,1,0);
		
		DOTween.Sequence().Insert(0.1f, DOTween.ToAlpha(() => burn.color, x => burn.color = x, 0.25f, 1))
						  .Play();
	}
	
	/// <summary>
	/// Same jolt and return as the frost bite impact, with the cripple explosion and a mark sprite
	/// that ends fully opaque.
	/// </summary>
	private void AddLightningExplosionForCrippleOn(mAnimatedCard opponentCard, float animTime) {
		float explosionTime = 0.1f;
		Tweener shake1 = opponentCard.card.DORotate(new Vector3(0,0,-5),explosionTime,RotateMode.LocalAxisAdd);
		Tweener shake2 = opponentCard.card.DOScale(new Vector3(0.95f,0.95f,0.95f),explosionTime);
		Tweener shake3 = opponentCard.card.DOLocalMoveX(15,explosionTime).SetRelative();
		
		Tweener shake4 = opponentCard.card.DORotate(new Vector3(0,0,5),explosionTime,RotateMode.LocalAxisAdd);
		Tweener shake5 = opponentCard.card.DOScale(new Vector3(1,1,1),explosionTime);
		Tweener shake6 = opponentCard.card.DOLocalMoveX(-15,explosionTime).SetRelative();
		
		DOTween.Sequence().Insert(0, shake1)
						.Insert(0, shake2)
						.Insert(0, shake3)
						.Insert(explosionTime, shake4)
						.Insert(explosionTime, shake5)
						.Insert(explosionTime, shake6)
						.Play();
		
		GameObject cripple = Instantiate(rSkillAnimations.cripple_explosion) as GameObject;
		cripple.transform.parent = opponentCard.parent;
		cripple.transform.localPosition = new Vector3(0,0,0);
		cripple.transform.localScale = new Vector3(1,1,0);
		
		UISprite mark = Instantiate(rSkillAnimations.cripple_sprite) as UISprite;
		mark.transform.parent = opponentCard.card;
		mark.transform.localPosition = new Vector3(0,0,0);
		mark.transform.localScale = new Vector3(1,1,0);
		
		DOTween.Sequence().Insert(0.1f, DOTween.ToAlpha(() => mark.color, x => mark.color = x, 1, 1)).Play();
	}
	
	// Outer fire on top of orb
	private void CheckForExplodingOrb(bool isAttacker) {

		if ( isAttacker ) {
			if ( CurrentStep.AttackerWon ) {
				return;
			}

			switch ( CurrentStep.DefenderSkill.SkillType ) {
		    case 1:
	        case 9:
			case 19:
				break;
			default:
				return;
			}
		} else {
			if ( !(CurrentStep.AttackerWon) ) {
				return;
			}

			switch ( CurrentStep.AttackerSkill.SkillType ) {
		    case 1:
	        case 9:
			case 19:
				break;
			default:
				return;
			}
		}

		float timeDelay = 0;
		if (CurrentStep.AttackerSkill != null && CurrentStep.DefenderSkill == null
			|| CurrentStep.AttackerSkill == null && CurrentStep.DefenderSkill != null) {
			timeDelay = isAttacker? 1.5f : 2.5f;
		} else {
			float newTimeDelay = 0.5f;
			switch(CurrentStep.DefenderSkill.SkillType) {
				// Buff based handling
			case 2: case 3: case 7: case 8: case 13: case 14: case 20: case 22:
				newTimeDelay += 1; // 2f in Total
				break;
			// Only a visual effect on the card
			case 1: case 9: case 19:
				newTimeDelay += 2;
				break;
			case 11: case 15:
				newTimeDelay += 2.5f;
				break;
			case 4: case 16:
				newTimeDelay += 3.5f;
				break;
			case 5: // Blood Rage - break theme
				newTimeDelay += 1.5f;
				break;
			case 21: // Holy Heal - Healing Wave
				newTimeDelay += 2;
				break;
			case 10: //Lightning - IceStorm
				newTimeDelay += 3;
				break;
			case 23: //Blade Fury
				newTimeDelay += 3;
				break;
			case 17: //Fatal Wind
				break;
			default:
				break;
			}

			timeDelay  = isAttacker? newTimeDelay : 2.5f;
			DOTween.Sequence().InsertCallback(0.1f, () => {AddExplodingFireTo(isAttacker);})
							  .Play();
		}
	}

	/// <summary>
	/// Chooses the explosion prefab from the winning side's skill and places it on the card of the
	/// side that was hit.
	/// </summary>
	private void AddExplodingFireTo(bool isAttacker) {
		int skillID = isAttacker? CurrentStep.DefenderSkill.SkillType : CurrentStep.AttackerSkill.SkillType;
		mAnimatedCard myCardForSkill =  isAttacker? AttackerCard : DefenderCard;
		
		GameObject explode_fire = null;
		if (skillID == 1) {
			explode_fire = Instantiate(rSkillAnimations.fireStrike_exploding) as GameObject;
		} else if(skillID == 9) {
			explode_fire = Instantiate(rSkillAnimations.frostFrenzy_exploding) as GameObject;
		} else {
			explode_fire = Instantiate(rSkillAnimations.heroicStrike_exploding) as GameObject;
		}
		explode_fire.transform.parent = myCardForSkill.card;
		explode_fire.transform.localPosition = new Vector3(0f, 0f, 0f);
		explode_fire.transform.localScale = new Vector3(1f, 1, 0f);
	}
	
	/// <summary>
	/// The attack itself. A fatal wind on either side skips the swing and ends the skirmish
	/// directly. Otherwise the attacker card rotates +5.6°, -20° and +14.4° (net 0°) over 0.42 s,
	/// with the slash starting at 0.18 s, while defenderCardReaction runs at the same time. With no
	/// attacker card, the defender card attacks the opposing army instead.
	/// </summary>
	private void doHeroAttack() {
		if ( (CurrentStep.AttackerSkill != null && CurrentStep.AttackerSkill.SkillType == 17) || 
			(CurrentStep.DefenderSkill != null && CurrentStep.DefenderSkill.SkillType == 17)) {
			SkirmishAnimEndsInCaseOfFatalWind();
			return;
		}
		
		if(AttackerCard != null) {
			DOTween.Sequence()
				.Insert (0, AttackerCard.card.DORotate (new Vector3 (0f, 0f, 5.6f), 0.18f, RotateMode.LocalAxisAdd))
				.Insert (0.18f, AttackerCard.card.DORotate (new Vector3 (0f, 0f, -20f), 0.15f, RotateMode.LocalAxisAdd))
				.InsertCallback (0.18f, RunHeroSlash)
				.Insert (0.33f, AttackerCard.card.DORotate (new Vector3 (0f, 0f, 14.4f), 0.09f, RotateMode.LocalAxisAdd))
				.Play ();
			defenderCardReaction ();
		} else {
			//Defender Card Attack to Army
			DefenderCardAttackToArmy();
		}		
	}
	
	/// <summary>
	/// Defender's response, timed from the swing's start. If the attacker won: hit at 0.40 s, jolt
	/// and red tint at 0.43 s, jolt back and SkirmishEnds at 0.57 s (0.43 + 0.04 + 0.1), fade-out
	/// from 0.87 s over 0.7 s, and health bars updated at 0.43 s. If the defender won: block
	/// animation at 0.40 s, the same jolt, then a counterattack at 0.67 s. With no defender card,
	/// the defender army takes the hit.
	/// </summary>
	private void defenderCardReaction() {

		if (DefenderCard != null) {
			float startTime = 0f;

			float preAttackTime = startTime + 0.43f;
			float attackTime = 0.04f;
			float retreatTime = 0.3f;
			float pauseTime = 0.7f;
			float tintTime = 0.1f;
			if (CurrentStep.AttackerWon) {
				Tweener fadeTweener = DOTween.ToAlpha(() => DefenderCard.tex.color,
					      							x => DefenderCard.tex.color = x, 0, pauseTime);
				
				Tweener redTint = DOTween.To(() => DefenderCard.tex.color,
						      				x => DefenderCard.tex.color = x, Color.red, tintTime);
				Tweener whiteTint = DOTween.To(() => DefenderCard.tex.color,
						      				x => DefenderCard.tex.color = x, Color.white, tintTime);
				
				DOTween.Sequence()
					.InsertCallback (preAttackTime - 0.03f, RunHit)
					.Insert (preAttackTime, DefenderCard.card.DORotate(new Vector3(0,0,-5),tintTime,RotateMode.LocalAxisAdd))
					.Insert (preAttackTime, DefenderCard.card.DOScale(new Vector3(0.95f,0.95f,0.95f), tintTime))
					.Insert (preAttackTime, DefenderCard.card.DOLocalMoveX(15, tintTime)).SetRelative()
					.Insert (preAttackTime, redTint)
					
					.Insert (preAttackTime + attackTime + tintTime, DefenderCard.card.DORotate(new Vector3(0,0,5),tintTime,RotateMode.LocalAxisAdd))
					.Insert (preAttackTime + attackTime + tintTime, DefenderCard.card.DOScale(new Vector3(1f,1f,1f), tintTime))
					.Insert (preAttackTime + attackTime + tintTime, DefenderCard.card.DOLocalMoveX(-15, tintTime)).SetRelative()
					
					.Insert (preAttackTime + attackTime + retreatTime + tintTime, fadeTweener)
					.InsertCallback (preAttackTime + attackTime + tintTime, SkirmishEnds)
					.Play ();
				
				// Show end result stats
				DOTween.Sequence().InsertCallback(preAttackTime, () => { ShowResultStats(0f);})
								  .Play();
			} else {

				Tweener rotateLeft = DefenderCard.card.DORotate(new Vector3(0,0,-5),tintTime,RotateMode.LocalAxisAdd);
				Tweener scaleDown = DefenderCard.card.DOScale(new Vector3(0.95f,0.95f,0.95f), tintTime);
				Tweener moveBack = DefenderCard.card.DOLocalMoveX(15, tintTime).SetRelative();
				
				Tweener rotateRight = DefenderCard.card.DORotate(new Vector3(0,0,5),tintTime,RotateMode.LocalAxisAdd);
				Tweener scaleUp = DefenderCard.card.DOScale(new Vector3(1f,1f,1f), tintTime);
				Tweener moveForward = DefenderCard.card.DOLocalMoveX(-15, tintTime).SetRelative();
				
				DOTween.Sequence().InsertCallback(preAttackTime - 0.03f, runDefendAnim)
						.Insert(preAttackTime, rotateLeft)
						.Insert(preAttackTime, scaleDown)
						.Insert(preAttackTime, moveBack)
						
						.Insert (preAttackTime + attackTime + tintTime, rotateRight)
						.Insert (preAttackTime + attackTime + tintTime, scaleUp)
						.Insert (preAttackTime + attackTime + tintTime, moveForward)
						
						.InsertCallback (preAttackTime + attackTime + tintTime + tintTime, DefenderAttackBack)
						.Play ();
			}
		} else {
			DefenderArmyHit();
		}
	}
	
	/// <summary>
	/// Hero attack against an empty defender slot: at 0.43 s the defender army shakes, the hit
	/// plays and the skirmish ends, all together.
	/// </summary>
	private void DefenderArmyHit () {
		float preAttackTime = 0.43f;
		float tintTime = 0.1f;
		
		DOTween.Sequence()
			.InsertCallback (preAttackTime, () => {ArmyTintAndShake(false);})
			.InsertCallback (preAttackTime, RunHit)
			.InsertCallback (preAttackTime, SkirmishEnds)
			.Play ();
	}
	
	/// <summary>
	/// The defender card swings at the attacker's army (-5.6°, +20°, -14.4°, net 0°). The slash
	/// starts at 0.18 s and the skirmish ends at 0.42 s. At 0.28 s the attacker army shakes, which
	/// also updates health, and the hit on the attacker side plays.
	/// </summary>
	private void DefenderCardAttackToArmy () {
		float preAttackTime = 0.18f;
		float attackTime = 0.15f;
		float retreatTime = 0.09f;
		
		Tweener rotateRight = DefenderCard.card.DORotate(new Vector3(0,0,-5.6f),preAttackTime,RotateMode.LocalAxisAdd);

		Tweener rotateUp_m = DefenderCard.card.DORotate(new Vector3(0,0,(20)),attackTime,RotateMode.LocalAxisAdd);
		Tweener rotateDown_m = DefenderCard.card.DORotate(new Vector3(0,0,(-14.4f)),retreatTime,RotateMode.LocalAxisAdd);
		DOTween.Sequence().Insert(0, rotateRight)
						.Insert(preAttackTime, rotateUp_m)
						.InsertCallback(preAttackTime, RunDefenderSlash)
						.Insert(preAttackTime+attackTime, rotateDown_m)
						.InsertCallback (preAttackTime + attackTime + retreatTime, SkirmishEnds)
						.Play();
		DOTween.Sequence().InsertCallback(preAttackTime + 0.1f, () => { ArmyTintAndShake(true); })
						.InsertCallback(preAttackTime + 0.1f, RunHitOnAttacker)
						.Play();
	}
	
	/// <summary>
	/// The army's counterattack after it has blocked: the attacker army shakes and shows results,
	/// the defender army slash plays, and the hit lands on the attacker side 0.2 s later.
	/// endRunDefendAnim calls it only for army steps.
	/// </summary>
	private void ArmyAttackBack () {
		ArmyTintAndShake(true);
		
		UISprite attackerArmyEffect = rBattle.defenderArmySlash;
    	NGUITools.SetActive (attackerArmyEffect.gameObject, true);
    	SNSUISpriteAnimation anim = attackerArmyEffect.GetComponent<SNSUISpriteAnimation>();
    	anim.enabled = true;
    	anim.onComplete (hideGameObject, attackerArmyEffect.gameObject);
    	anim.Play();
		
		DOTween.Sequence().InsertCallback(0.2f, RunHitOnAttacker).Play();
	}
	
	/// <summary>
	/// The defender's counterattack after blocking: mirror of the hero swing, then the attacker
	/// card takes the jolt and red tint at 0.43 s, SkirmishEnds runs at 0.57 s, and the attacker
	/// card fades from 0.87 s. Health is updated at 0.43 s.
	/// </summary>
	private void DefenderAttackBack () {
		float preAttackTime = 0;
		float preAttackTime1 = preAttackTime + 0.43f;
		float attackTime = 0.04f;
		float retreatTime = 0.3f;
		float pauseTime = 0.7f;
		float tintTime = 0.1f;
		
		Tweener fadeTweener = DOTween.ToAlpha(() => AttackerCard.tex.color,
					      						x => AttackerCard.tex.color = x, 0, pauseTime);
		
		DOTween.Sequence()
			.Insert (0, DefenderCard.card.DORotate (new Vector3 (0f, 0f, -5.6f), 0.18f, RotateMode.LocalAxisAdd))
			.Insert (0.18f, DefenderCard.card.DORotate (new Vector3 (0f, 0f, 20f), 0.15f, RotateMode.LocalAxisAdd))
			.InsertCallback (0.18f, RunDefenderSlash)
			.Insert (0.33f, DefenderCard.card.DORotate (new Vector3 (0f, 0f, -14.4f), 0.09f, RotateMode.LocalAxisAdd))
			.Play ();
		
		Tweener redTint = DOTween.To(() => AttackerCard.tex.color,
						      				x => AttackerCard.tex.color = x, Color.red, tintTime);
		Tweener whiteTint = DOTween.To(() => AttackerCard.tex.color,
						      				x => AttackerCard.tex.color = x, Color.white, tintTime);
		DOTween.Sequence()
				.InsertCallback (preAttackTime1 - 0.03f, RunHitOnAttacker)
				.Insert (preAttackTime1, AttackerCard.card.DORotate(new Vector3(0,0,5),tintTime,RotateMode.LocalAxisAdd))
				.Insert (preAttackTime1, AttackerCard.card.DOScale(new Vector3(0.95f,0.95f,0.95f), tintTime))
				.Insert (preAttackTime1, AttackerCard.card.DOLocalMoveX(-15, tintTime)).SetRelative()
				.Insert (preAttackTime1, redTint)
			
				.Insert (preAttackTime1 + attackTime + tintTime, AttackerCard.card.DORotate(new Vector3(0,0,-5),tintTime,RotateMode.LocalAxisAdd))
				.Insert (preAttackTime1 + attackTime + tintTime, AttackerCard.card.DOScale(new Vector3(1f,1f,1f), tintTime))
				.Insert (preAttackTime1 + attackTime + tintTime, AttackerCard.card.DOLocalMoveX(15, tintTime)).SetRelative()
				
				.Insert (preAttackTime1 + attackTime + retreatTime + tintTime, fadeTweener)
				.InsertCallback (preAttackTime1 + attackTime + tintTime, SkirmishEnds)
				.Play ();
				
		// Show end result stats
		DOTween.Sequence()
						  .InsertCallback(preAttackTime1, () => { ShowResultStats(0f);})
						  .Play();
	}
	
	/// <summary>
	/// On the final step the whole battle prefab zooms to 1.25x over 1 s and the method returns 1
	/// so callers wait for the zoom. On other steps it returns 0 and nothing moves.
	/// CheckAndEndLastAttack undoes the zoom.
	/// </summary>
	private float CheckAndShowLastAttack() {
		if ( HasMoreTurns() ) {
			return 0.0f;
		}
		float delayTimeIndex = 1f;
		
		battlePrefab.transform.DOScale(new Vector2(1.25f, 1.25f), delayTimeIndex).Play();
		return delayTimeIndex;
	}
	/// <summary>
	/// After the final hit, the background returns to white over 0.5 s and the prefab scales back
	/// to 1 over 1 s; it does nothing while turns remain.
	/// </summary>
	private void CheckAndEndLastAttack() {
		if ( HasMoreTurns() ) {
			return;
		}
		
		Tweener tweenAToR = DOTween.To(() => rBattle.bg.color,
				      				x => rBattle.bg.color = x, Color.white, 0.5f);
		DOTween.Sequence().Append(tweenAToR).Play();
		
		battlePrefab.transform.DOScale(new Vector2(1,1), 1).Play();
	}
		
	/// <summary>
	/// Plays the defender's slash sprite chosen by the defending hero's Order in the current slot.
	/// The sprite is shared and hidden again by hideGameObject when its frame animation completes.
	/// </summary>
	private void RunDefenderSlash () {
    	UISprite defenderSlash = getOrderSpecificSlash(getHeroDataBySlotType(CurrentStep.AttackingSlot,false), false);
    	NGUITools.SetActive (defenderSlash.gameObject, true);
    	SNSUISpriteAnimation anim = defenderSlash.GetComponent<SNSUISpriteAnimation>();
    	anim.enabled = true;
    	anim.onComplete (hideGameObject, defenderSlash.gameObject);
    	anim.Play();
	}

	private void RunHeroSlash () {
    	UISprite attackerSlash = getOrderSpecificSlash(getHeroDataBySlotType(CurrentStep.AttackingSlot,true), true);
    	NGUITools.SetActive (attackerSlash.gameObject, true);
    	SNSUISpriteAnimation anim = attackerSlash.GetComponent<SNSUISpriteAnimation>();
    	anim.enabled = true;
    	anim.onComplete (hideGameObject, attackerSlash.gameObject);
    	anim.Play();
	}

	/// <summary>
	/// Army slash, then after 0.1 s either RunHit (attacker won) or the block animation (defender
	/// won); the army path goes on from those.
	/// </summary>
	private void RunArmySlash () {
    	UISprite attackerArmyEffect = rBattle.attackerArmySlash;
    	NGUITools.SetActive (attackerArmyEffect.gameObject, true);
    	SNSUISpriteAnimation anim = attackerArmyEffect.GetComponent<SNSUISpriteAnimation>();
    	anim.enabled = true;
    	anim.onComplete (hideGameObject, attackerArmyEffect.gameObject);
    	anim.Play();
		
		// Project Hit based on defenderWon
		TweenCallback HitCallback;
		if (CurrentStep.AttackerWon) {
			HitCallback = RunHit;
		} else {
			HitCallback = runDefendAnim;
		}
		DOTween.Sequence().InsertCallback(0.1f, HitCallback).Play();
	}

	
	/// <summary>
	/// For army steps the battle-end check comes from endRunHit through this method, since
	/// SkirmishEnds is not reached there.
	/// </summary>
	private void ArmySkirmishEnds () {
		CheckForBattleEnd();
	}
	
	/// <summary>
	/// Clears the cards 1.13 s after being called and checks for the battle end 0.3 s later. A
	/// winning attacker's card also fades and shrinks. The defender's sequence is replaced by a
	/// hide-only one when the attacker won, because defenderCardReaction has already faded it out;
	/// with auto-play off, the replaced sequence never starts. CheckForBattleEnd is added to the
	/// defender sequence only when there is no attacker card, so it runs once per skirmish.
	/// </summary>
	private void SkirmishEnds () {
		float delayTimeIndex = 1.13f;
		float tweenTimeIndex = 0.3f;
		
		// Animations
		if (AttackerCard != null) {
			Sequence sequence = DOTween.Sequence();
			if ( CurrentStep.AttackerWon ) {
				sequence.Insert(delayTimeIndex, DOTween.ToAlpha(() => AttackerCard.tex.color,
						      							x => AttackerCard.tex.color = x, 0, tweenTimeIndex))
				.Insert(delayTimeIndex, AttackerCard.card.DOScale(new Vector2(0,0),tweenTimeIndex));
			}
			sequence.InsertCallback(delayTimeIndex+tweenTimeIndex, HideAttackerHero)
						.InsertCallback(delayTimeIndex+tweenTimeIndex, CheckForBattleEnd)
						.Play();
		}
		if (DefenderCard != null) {
			
			Sequence sequenceForDefenderHide = DOTween.Sequence().Insert(delayTimeIndex, DOTween.ToAlpha(() => DefenderCard.tex.color,
						      							x => DefenderCard.tex.color = x, 0, tweenTimeIndex)).Insert(delayTimeIndex, DefenderCard.card.DOScale(new Vector2(0,0),tweenTimeIndex)).InsertCallback(delayTimeIndex+tweenTimeIndex, HideDefenderHero);
			
			// End effects
			if ( CurrentStep.AttackerWon ) {
				sequenceForDefenderHide = DOTween.Sequence().InsertCallback(delayTimeIndex+tweenTimeIndex, HideDefenderHero);
			}
			if (AttackerCard != null) {
				sequenceForDefenderHide.Play();
			} else {
				sequenceForDefenderHide.InsertCallback(delayTimeIndex+tweenTimeIndex, CheckForBattleEnd).Play();
			}
		}
	}
	
	/// <summary>
	/// Fatal wind ending: the card on the winning side fades and shrinks over 0.3 s, both heroes
	/// are hidden, and the battle-end check follows 0.01 s later so it runs after the hides. Buff
	/// counts and damage-over-time glows are then refreshed, as endRunHit does on other paths.
	/// </summary>
	private void SkirmishAnimEndsInCaseOfFatalWind() {
		
		float delayTimeIndex = 0f;
		float tweenTimeIndex = 0.3f;
		
		mAnimatedCard targetAnimCard = CurrentStep.AttackerWon ? AttackerCard : DefenderCard;
		DOTween.Sequence().Insert(delayTimeIndex, DOTween.ToAlpha(() => targetAnimCard.tex.color,
					      							x => targetAnimCard.tex.color = x, 0, tweenTimeIndex))
						.Insert(delayTimeIndex, targetAnimCard.card.DOScale(new Vector2(0,0),tweenTimeIndex))
						.InsertCallback(delayTimeIndex + tweenTimeIndex, HideAttackerHero)
						.InsertCallback(delayTimeIndex + tweenTimeIndex, HideDefenderHero)
						.InsertCallback(delayTimeIndex+tweenTimeIndex + 0.01f, CheckForBattleEnd)
						.Play();
			
		Singleton<cBuffsHelper>.Instance.AdjustBuffCountIfRequired();
		Singleton<cBuffsHelper>.Instance.AddGlowForDOT();
	}
	
	/// <summary>
	/// onComplete callback for the sprite animations; it receives the GameObject registered with it
	/// and deactivates it.
	/// </summary>
	private void hideGameObject(object obj) {
    	GameObject go = obj as GameObject;
    	NGUITools.SetActive (go, false);
	}
	
	/// <summary>
	/// Hides the attacker card and returns its frame to its rest position; HideDefenderHero does
	/// the same for the defender.
	/// </summary>
	private void HideAttackerHero () {
		NGUITools.SetActive(AttackerCard.card.gameObject, false);
		Singleton<cFramesView>.Instance.MoveFrames (true, false);
	}

	private void HideDefenderHero () {
		NGUITools.SetActive(DefenderCard.card.gameObject, false);
		Singleton<cFramesView>.Instance.MoveFrames (false, false);
	}

	/// <summary>
	/// Shakes an army: it moves to local Y 5 and then -5 over 0.2 s each. When it was really hit,
	/// its sprites tint red after 0.1 s, the health bars update at 0.1 s, and the color returns at
	/// 0.2 s. A defender army that blocked (AttackerWon false) only jolts diagonally for 0.08 s
	/// each way, with no tint or health change.
	/// </summary>
	private void ArmyTintAndShake (bool isAttacker) {
		Tweener shakeTop, shakeBottom;
		if(isAttacker) {
			shakeTop = rBattle.attackerArmy.transform.DOLocalMoveY(5, 0.2f);
			shakeBottom  = rBattle.attackerArmy.transform.DOLocalMoveY(-5, 0.2f);
		
		UISprite[] spritesArray = rBattle.attackerArmy.GetComponentsInChildren<UISprite>();
		foreach(UISprite sprit in spritesArray) {
			TweenColor.Begin(sprit.gameObject,0.1f,Color.red).delay = 0.1f;
		}
		
		DOTween.Sequence().InsertCallback(0.1f,() => { ShowResultStats(0f); })
						.InsertCallback(0.2f, () => {armyTinBack(spritesArray);}).Play();
		DOTween.Sequence().Append(shakeTop).Append(shakeBottom).Play();
		} else {
			if(CurrentStep.AttackerWon) {
				shakeTop = rBattle.defenderArmy.transform.DOLocalMoveY(5, 0.2f);
				shakeBottom  = rBattle.defenderArmy.transform.DOLocalMoveY(-5, 0.2f);
				UISprite[] spritesArray = rBattle.defenderArmy.GetComponentsInChildren<UISprite>();
				foreach(UISprite sprit in spritesArray) {
					TweenColor.Begin(sprit.gameObject,0.1f,Color.red).delay = 0.1f;
				}
				DOTween.Sequence().InsertCallback(0.1f,() => { ShowResultStats(0f); })
								.InsertCallback(0.2f, () => {armyTinBack(spritesArray);}).Play();
			} else {
				shakeTop = rBattle.defenderArmy.transform.DOLocalMove(new Vector2(8,-5), 0.08f);
				shakeBottom  = rBattle.defenderArmy.transform.DOLocalMove(new Vector2(-8,5), 0.08f);
			}
			DOTween.Sequence().Append(shakeTop).Append(shakeBottom).Play();
		}
	}

	/// <summary>
	/// Returns each sprite to white over 0.1 s after the red hit tint.
	/// </summary>
	private void armyTinBack(UISprite[] array) {
		foreach(UISprite sprit in array) {
			TweenColor.Begin(sprit.gameObject,0.1f,Color.white);
		}
	}
	
	/// <summary>
	/// On the final step each hit turns the background red; CheckAndEndLastAttack returns it to
	/// white.
	/// </summary>
	private void TintBackGroundInLastAttack () {

		if ( !(HasMoreTurns()) ) {
			Tweener tweenAToR = DOTween.To(() => rBattle.bg.color,
				      				x => rBattle.bg.color = x, Color.red, 0.5f);
			DOTween.Sequence().Append(tweenAToR).Play();
		}
	}
	
	/// <summary>
	/// Hit landing on the defender side, with the echo sound on the final step. If the attack is an
	/// army step or the defender slot is empty, the shared fire hit plays at a fixed army position.
	/// Otherwise a new hit sprite matching the attacking hero's Order is attached to the defender
	/// card. Both paths show the HP loss 8 units left of the hit and call endRunHit after 0.9 s.
	/// </summary>
	private void RunHit () {
		
		if(HasMoreTurns()) {
			PlayHitAudio(true, false);
		} else {
			PlayHitAudio(true, true);
		}
		
		TintBackGroundInLastAttack();
		
		Vector3 hitPos;
		GameObject hit;
		if (CurrentStep.AttackingSlot == 6 || DefenderCard == null) { //Attacking player is army
			hitPos = new Vector3(89f, -48.5f, 0);
			rBattle.hitFire.transform.localPosition = hitPos;
			rBattle.hitFire.transform.localScale = Vector3.one;
			
			// Check for exploding orb
			CheckForExplodingOrb(false);
			
			ShowHpLoss (new Vector3 (hitPos.x - 8f, hitPos.y, hitPos.z));
	
			NGUITools.SetActive (rBattle.hitFire.gameObject, true);
			SNSUISpriteAnimation anim = rBattle.hitFire.GetComponent<SNSUISpriteAnimation>();
			anim.enabled = true;
			anim.onComplete (hideGameObject, rBattle.hitFire.gameObject);
			anim.Play();
			
			DOTween.Sequence().InsertCallback(0.9f, endRunHit).Play();
			return;
		} else {
			// Defender attacks
			hitPos = new Vector3(134f, 0, 0);
			
			// getOrderSpecificHit returns a new instance each time, and it is attached under the
			// defender card so it moves with it.
			hit = getOrderSpecificHit(getHeroDataBySlotType(CurrentStep.AttackingSlot,true));
			hit.transform.parent = DefenderCard.card.transform;
			hit.transform.localPosition = Vector3.zero;
			hit.transform.localScale = Vector3.one;
		}
		// Check for exploding orb
		CheckForExplodingOrb(false);
		
		ShowHpLoss (new Vector3 (hitPos.x - 8f, hitPos.y, hitPos.z));

		NGUITools.SetActive (hit, true);
		SNSUISpriteAnimation newAnim = hit.GetComponent<SNSUISpriteAnimation>();
		newAnim.enabled = true;
		newAnim.onComplete (hideGameObject, hit);
		newAnim.Play();
		
		DOTween.Sequence().InsertCallback(0.9f, endRunHit).Play();
	}

	/// <summary>
	/// Common end of a hit. Army steps check for the battle end here. Buff counts and
	/// damage-over-time glows are refreshed, and the final-step zoom and tint are undone.
	/// </summary>
	private void endRunHit () {
		if(CurrentStep.AttackingSlot == 6) {// In Case army is fighting 
		
			ArmySkirmishEnds();
		}
		Singleton<cBuffsHelper>.Instance.AdjustBuffCountIfRequired();
		Singleton<cBuffsHelper>.Instance.AddGlowForDOT();
		
		CheckAndEndLastAttack();
	}
	
	/// <summary>
	/// Mirror of RunHit for hits on the attacker side. Here the shared fire hit is used when there
	/// is no attacker card or the step is an army step, and the hero-hit path calls endRunHit at
	/// once instead of after 0.9 s.
	/// </summary>
	private void RunHitOnAttacker() {
		
		if(HasMoreTurns()) {
			PlayHitAudio(false, false);
		} else {
			PlayHitAudio(false, true);
		}
		
		TintBackGroundInLastAttack();
		
		Vector3 hitPos;
		GameObject hit;
		if (AttackerCard != null && CurrentStep.AttackingSlot != 6) {
			 hitPos = new Vector3(-134f, 5, 0);
			 hit = getOrderSpecificHit(getHeroDataBySlotType(CurrentStep.AttackingSlot,false));
			 hit.transform.parent = AttackerCard.card.transform;
			 hit.transform.localPosition = Vector3.zero;
			 hit.transform.localScale = Vector3.one;
		} else {
			hitPos = new Vector3(-113, 69, 0);
			rBattle.hitFire.transform.localPosition = hitPos;
			rBattle.hitFire.transform.localScale = Vector3.one;
			
			// Check for exploding orb
			CheckForExplodingOrb(false);
			
			ShowHpLoss (new Vector3 (hitPos.x - 8f, hitPos.y, hitPos.z));
	
			NGUITools.SetActive (rBattle.hitFire.gameObject, true);
			SNSUISpriteAnimation anim = rBattle.hitFire.GetComponent<SNSUISpriteAnimation>();
			anim.enabled = true;
			anim.onComplete (hideGameObject, rBattle.hitFire.gameObject);
			anim.Play();
			
			DOTween.Sequence().InsertCallback(0.9f, endRunHit).Play();
			return;
			
		}
		
		// Check for exploding orb
		CheckForExplodingOrb(true);
		
		ShowHpLoss (new Vector3 (hitPos.x + 8f, hitPos.y, hitPos.z));
		
		NGUITools.SetActive (hit, true);
		SNSUISpriteAnimation anim1 = hit.GetComponent<SNSUISpriteAnimation>();
		anim1.enabled = true;
		anim1.onComplete (hideGameObject, hit);
		anim1.Play();
		
		DOTween.Sequence().AppendCallback(endRunHit).Play();
	}

    /// <summary>
    /// Shows the loser's total loss on a floating label: the step damage plus the frost shield
    /// damage of whichever side lost. Trace: AttackerWon, DefenderDamage 30,
    /// DefenderFrostShieldDamage 5 shows "-35". The label grows to 2x over 0.66 s, holds 0.1 s,
    /// shrinks to 0.4x and is hidden.
    /// </summary>
    private void ShowHpLoss (Vector3 pos) {
    	rBattle.hpLossLbl.gameObject.SetActive(true);
    	rBattle.hpLossLbl.transform.localPosition = new Vector3 (pos.x, pos.y, pos.z);
        int hpLoss = CurrentStep.AttackerWon?
					CurrentStep.DefenderDamage: CurrentStep.AttackerDamage;
		hpLoss += (CurrentStep.AttackerWon?
				   CurrentStep.DefenderFrostShieldDamage: CurrentStep.AttackerFrostShieldDamage);
    	rBattle.hpLossLbl.text = "-"+ hpLoss;
    	
    	Tweener moveUpTween = rBattle.hpLossLbl.transform.DOScale(new Vector3(2,2,2),0.66f);
    	Tweener moveDownTween = rBattle.hpLossLbl.transform.DOScale(new Vector3(0.4f,0.4f,0.4f),0.66f);
    	DOTween.Sequence().Append(moveUpTween)
						.AppendInterval(0.1f)
						.Append(moveDownTween)
						.AppendCallback(HideHpLoss)
						.Play();
    }

    private void HideHpLoss () {
		rBattle.hpLossLbl.gameObject.SetActive(false);
    }

    /// <summary>
    /// Block animation on the defender side. Army steps reuse the shared defend sprite at a fixed
    /// position; hero steps clone it under the defender card at 0.7 scale. Alpha is set back to 1
    /// first, since FadeDefendAnim fades the sprite to 0 after 0.25 s. endRunDefendAnim follows at
    /// 0.5 s.
    /// </summary>
    void runDefendAnim () {
		if(HasMoreTurns()) {
			Singleton<cAudio>.Instance.PlaySfxBattleDefend();
		} else {
			Singleton<cAudio>.Instance.PlaySfxBattleDefendEcho();
		}
		
		UISprite defendSprite;
		if (CurrentStep.AttackingSlot == 6) {
			defendSprite = rBattle.defend;
			defendSprite.transform.localPosition = new Vector3(89f, -68f, 0);
		} else {
			defendSprite = Instantiate(rBattle.defend) as UISprite;
			defendSprite.transform.parent = DefenderCard.card.transform;
			defendSprite.transform.localPosition = new Vector3(0, 0, 0);
			defendSprite.transform.localScale = new Vector3(0.7f, 0.7f, 0);
		}
		NGUITools.SetActive (defendSprite.gameObject, true);
		DOTween.Sequence().Append(DOTween.ToAlpha(() => defendSprite.color,
						       			x => defendSprite.color = x, 1, 0)).Play();

		SNSUISpriteAnimation anim = defendSprite.GetComponent<SNSUISpriteAnimation>();
    	anim.enabled = true;
    	anim.onComplete (hideGameObject, defendSprite.gameObject);
    	anim.Play();
		DOTween.Sequence().InsertCallback(0.25f, () => { FadeDefendAnim(defendSprite); }).Play();
		DOTween.Sequence().InsertCallback(0.5f, endRunDefendAnim).Play();
    }
	
	void FadeDefendAnim(UISprite defendAnim) {
		DOTween.Sequence().Append(DOTween.ToAlpha(() => defendAnim.color,
						      			x => defendAnim.color = x, 0, 0.25f)).Play();
	}

	
	/// <summary>
	/// Only army steps counterattack from here; for heroes, defenderCardReaction schedules
	/// DefenderAttackBack itself.
	/// </summary>
	void endRunDefendAnim () {
		if(CurrentStep.AttackingSlot == 6) { // In Case army is being attacked
			ArmyAttackBack();
		}
	}
	
	/// <summary>
	/// Maps a slot index to the hero placed in it on the chosen side: 0 left guard, 1 left hand, 2
	/// leader, 3 right hand, 4 right guard. Any other value, including the army slot 6, returns
	/// null.
	/// </summary>
	public mHero getHeroDataBySlotType (int slotType, bool isAttacker) {
		
		mBattlePlayer currentPlayer = isAttacker ? AttackerPlayer : DefenderPlayer;
		
		mHero currentHero = null;
		switch ( slotType ) {
	        case 2: // Leader
					currentHero = currentPlayer.LeaderSlot.BattleHero;
			break;
        	case 1: // Left hand
					currentHero = currentPlayer.LHandSlot.BattleHero;
			break;
		case 0: // Left guard
					currentHero = currentPlayer.LGuardSlot.BattleHero;
			break;
		case 4: // Right guard
					currentHero = currentPlayer.RGuardSlot.BattleHero;
			break;
		case 3: // Right hand
					currentHero = currentPlayer.RHandSlot.BattleHero;
			break;
      	default:
			break;
		}
		
		return currentHero;
	}
	
	/// <summary>
	/// Chooses the side's slash sprite by hero Order (1 fire, 2 ice, 3 arcane, 4 strength). A
	/// missing hero falls back to fire; an unlisted Order returns null.
	/// </summary>
	private UISprite getOrderSpecificSlash(mHero hero, bool isAttacker) {
		UISprite returnSprite = null;
		if (hero == null) {
			return isAttacker? rBattle.attackerSlashFire : rBattle.defenderSlashFire;
		}
		switch(hero.Order) {
        case 1:
			returnSprite = isAttacker? rBattle.attackerSlashFire : rBattle.defenderSlashFire;
			break;
        case 2:
			returnSprite = isAttacker? rBattle.attackerSlashIce : rBattle.defenderSlashIce;
			break;
		case 4:
			returnSprite = isAttacker? rBattle.attackerSlashStrength : rBattle.defenderSlashStrength;
			break;
		case 3:
			returnSprite = isAttacker? rBattle.attackerSlashArcane : rBattle.defenderSlashArcane;
			break;
      	default:
			break;
		}
		
		return returnSprite;
	}
	
	/// <summary>
	/// Returns a new copy of the hit sprite for the hero's Order, so hits on different cards can
	/// play at the same time; the copy is hidden by hideGameObject when its animation ends.
	/// </summary>
	private GameObject getOrderSpecificHit(mHero hero) { // Returns copy for hit animation
		UISprite returnSprite = null;
		if (hero == null) {
			return Instantiate(rBattle.hitFire) as GameObject;
		}
		
		switch(hero.Order) {
        case 1:
			returnSprite = rBattle.hitFire;
			break;
        case 2:
			returnSprite = rBattle.hitIce;
			break;
		case 4:
			returnSprite = rBattle.hitStrength;
			break;
		case 3:
			returnSprite = rBattle.hitArcane;
			break;
      	default:
			break;
		}
		
		return Instantiate(returnSprite.gameObject) as GameObject;
	}
	
	/// <summary>
	/// Picks the slash sound by army or hero Order, with an echo variant on the final step.
	/// isAttacker chooses whose hero in the current slot decides the sound.
	/// </summary>
	private void PlayHitAudio(bool isAttacker, bool lastAttack) {
		
		if (CurrentStep.AttackingSlot == 6) {
			if (!lastAttack) {
				Singleton<cAudio>.Instance.PlaySfxBattleArmySlash();
			} else {
				Singleton<cAudio>.Instance.PlaySfxBattleArmySlashEcho();
			}
		} else {
			mHero hero = getHeroDataBySlotType(CurrentStep.AttackingSlot,isAttacker);
			switch(hero.Order) {
				case 1:
					if (!lastAttack) {
						Singleton<cAudio>.Instance.PlaySfxBattleFireSlash();
					} else {
						Singleton<cAudio>.Instance.PlaySfxBattleFireSlashEcho();
					}
					break;
				case 2:
					if (!lastAttack) {
						Singleton<cAudio>.Instance.PlaySfxBattleIceSlash();
					} else {
						Singleton<cAudio>.Instance.PlaySfxBattleIceSlashEcho();
					}
					break;
				case 4:
					if (!lastAttack) {
						Singleton<cAudio>.Instance.PlaySfxBattleStrengthSlash();
					} else {
						Singleton<cAudio>.Instance.PlaySfxBattleStrengthSlashEcho();
					}
					break;
				case 3:
					if (!lastAttack) {
						Singleton<cAudio>.Instance.PlaySfxBattleArcaneSlash();
					} else {
						Singleton<cAudio>.Instance.PlaySfxBattleArcaneSlashEcho();
					}
					break;
				default:
				break;
			}
		}
	}
	
	///////////////////////////////////////////////////////////////////////
	//property CurrentStep
	///Property Info: The current battle step animation
	///
	//---------------------------------------------------------------------
	public mBattleStep CurrentStep {
		// Always reads the live step from cBattle, so it reflects the step that executeNextStep
		// last moved to.
		get { return Singleton<cBattle>.Instance.battleData.CurrentStep; }
	}
	
	///////////////////////////////////////////////////////////////////////
	//property AttackerCard
	///Property Info: The attacking player's Hero card
	///
	//---------------------------------------------------------------------
	public mAnimatedCard AttackerCard {
		// Builds a new descriptor on each access for the attacker card in the current slot: tex is
		// the card texture, card is its transform and parent is the holder that moves. It returns
		// null for the army slot, an empty slot or an unknown index, and callers check for null to
		// choose the army paths.
		get {
			switch ( CurrentStep.AttackingSlot ) {
			case 2: // Leader
				if ( AttackerPlayer.LeaderSlot.BattleHero != null ) {
					mAnimatedCard card = new mAnimatedCard();
					card.tex = rBattle.attackerLeader;
					card.card = card.tex.gameObject.transform;
					card.parent = card.card.transform.parent.gameObject.transform;
					return card;
				}
				break;
			case 1: // Left hand
				
				if(AttackerPlayer.LHandSlot.BattleHero != null) {
					mAnimatedCard card = new mAnimatedCard();
					card.tex = rBattle.attackerLHand;
					card.card = card.tex.gameObject.transform;
					card.parent = card.card.transform.parent.gameObject.transform;
					return card;
				}
				
				break;
			case 0: // Left guard
				if(AttackerPlayer.LGuardSlot.BattleHero != null) {
					mAnimatedCard card = new mAnimatedCard();
					card.tex = rBattle.attackerLGuard;
					card.card = card.tex.gameObject.transform;
					card.parent = card.card.transform.parent.gameObject.transform;
					return card;
				}
				
				break;
			case 4: // Right guard
				if(AttackerPlayer.RGuardSlot.BattleHero != null) {
					mAnimatedCard card = new mAnimatedCard();
					card.tex = rBattle.attackerRGuard;
					card.card = card.tex.gameObject.transform;
					card.parent = card.card.transform.parent.gameObject.transform;
					return card;
				}
				
				break;
			case 3: // Right hand
				if(AttackerPlayer.RHandSlot.BattleHero != null) {
					mAnimatedCard card = new mAnimatedCard();
					card.tex = rBattle.attackerRHand;
					card.card = card.tex.gameObject.transform;
					card.parent = card.card.transform.parent.gameObject.transform;
					return card;
				}
				
				break;
			case 6: // Army
					return null;
			default:
					break;
			}
			return null;
		}
	}
	
	///////////////////////////////////////////////////////////////////////
	//property AttackerPlayer
	///Property Info: The attacking player's information
	///
	//---------------------------------------------------------------------
	public mBattlePlayer AttackerPlayer {
		get { return Singleton<cBattle>.Instance.battleData.AttackerPlayer; }
	}
	
	///////////////////////////////////////////////////////////////////////
	//property DefenderPlayer
	///Property Info: The defending player's information
	///
	//---------------------------------------------------------------------
	public mBattlePlayer DefenderPlayer {
		get { return Singleton<cBattle>.Instance.battleData.DefenderPlayer; }
	}
	
	///////////////////////////////////////////////////////////////////////
	//property DefenderCard
	///Property Info: The defending player's Hero card
	///
	//---------------------------------------------------------------------
	public mAnimatedCard DefenderCard {
		// Same as AttackerCard for the defender side. Both use the same slot index, so the two
		// cards fighting in a step always face each other from matching slots.
		get {
			switch ( CurrentStep.AttackingSlot ) {
			case 2: // Leader
				if ( DefenderPlayer.LeaderSlot.BattleHero != null ) {
					mAnimatedCard card = new mAnimatedCard();
					card.tex = rBattle.defenderLeader;
					card.card = card.tex.gameObject.transform;
					card.parent = card.card.transform.parent.gameObject.transform;
					return card;
				}
				break;
			case 1: // Left hand
				if(DefenderPlayer.LHandSlot.BattleHero != null) {
					mAnimatedCard card = new mAnimatedCard();
					card.tex = rBattle.defenderLHand;
					card.card = card.tex.gameObject.transform;
					card.parent = card.card.transform.parent.gameObject.transform;
					return card;
				}
				
				break;
			case 0: // Left guard
				if(DefenderPlayer.LGuardSlot.BattleHero != null) {
					mAnimatedCard card = new mAnimatedCard();
					card.tex = rBattle.defenderLGuard;
					card.card = card.tex.gameObject.transform;
					card.parent = card.card.transform.parent.gameObject.transform;
					return card;
				}
				
				break;
			case 4: // Right guard
				if(DefenderPlayer.RGuardSlot.BattleHero != null) {
					mAnimatedCard card = new mAnimatedCard();
					card.tex = rBattle.defenderRGuard;
					card.card = card.tex.gameObject.transform;
					card.parent = card.card.transform.parent.gameObject.transform;
					return card;
				}
				
				break;
			case 3: // Right hand
				if(DefenderPlayer.RHandSlot.BattleHero != null) {
					mAnimatedCard card = new mAnimatedCard();
					card.tex = rBattle.defenderRHand;
					card.card = card.tex.gameObject.transform;
					card.parent = card.card.transform.parent.gameObject.transform;
					return card;
				}
				
				break;
			case 6: // Army
					return null;
			default:
					break;
			}
			return null;
		}
	}
	
	/// <summary>
	/// Flashes the eye sprite for 0.1 s, then applies the step's final damage to both sides in
	/// non-delta mode with a 1 s animation after delayTime. The skill amounts already applied this
	/// step are subtracted there.
	/// </summary>
	private void ShowResultStats (float delayTime ) {

		TweenAlpha tween = TweenAlpha.Begin(rBattle.tigerEyes.gameObject, 0.1f, 1f);
		DOTween.Sequence().AppendInterval(0.1f)
						.AppendCallback(TigerEyesCallback)
						.Play();
		ApplyHPDamageToAttacker (CurrentStep.AttackerDamage, 1, delayTime, false);
		ApplyHPDamageToDefender (CurrentStep.DefenderDamage, 1, delayTime, false);
	}
	
	private void TigerEyesCallback () {
		TweenAlpha tween = TweenAlpha.Begin(rBattle.tigerEyes.gameObject, 0.1f, 0f);
	}

	/// <summary>
	/// Changes the attacker's Hp and animates its bar. In delta mode (skills) the amount is applied
	/// and added to DeltaHealthAmount. In final mode the recorded delta is subtracted first, so
	/// amounts already shown by skills are not applied twice. Trace: after a skill delta of 10, a
	/// step damage of 40 removes 30. A negative amount heals.
	/// </summary>
	public void ApplyHPDamageToAttacker ( int amount, float animTime, float delayTime, bool isDeltaAmount ) {
		
		if ( isDeltaAmount ) {
			AttackerPlayer.DeltaHealthAmount += amount;
		} else {
			amount = amount - AttackerPlayer.DeltaHealthAmount;
		}
		AttackerPlayer.Hp = AttackerPlayer.Hp - amount;
		
		float hpPercent = (float)AttackerPlayer.Hp/(float)AttackerPlayer.InitialHp;
		
		//Updating Health Bar
		float healthBarRedXPos = (rBattle.attackerhealthBarRed.transform.localPosition.x) + (rBattle.attackerhealthBarRed.localSize.x * hpPercent);
		float healthBarGlowXSize = rBattle.attackerhealthBarRed.transform.localScale.x - hpPercent;
		
		GenericHelper.SetLocalPositionX(rBattle.attackerHealthBarGlow.transform, healthBarRedXPos);
		
		DOTween.Sequence()
			.Insert(delayTime, rBattle.attackerHealthBarGlow.transform.DOScaleX(healthBarGlowXSize, 0))
			.Insert(delayTime, DOTween.ToAlpha(() => rBattle.attackerHealthBarGlow.color, 
						    			x => rBattle.attackerHealthBarGlow.color = x, 1, 0))
			.Insert(delayTime + 0.01f, rBattle.attackerHealthBarGlow.transform.DOScaleX(0, animTime))
			.Insert(delayTime + 0.01f, DOTween.ToAlpha(() => rBattle.attackerHealthBarGlow.color, 
						       			x => rBattle.attackerHealthBarGlow.color = x, 0, animTime)).Play();
		
		DOTween.Sequence().Append(rBattle.attackerhealthBarRed.transform.DOScaleX(hpPercent, 0))
					.AppendCallback(() => { UpdateHealthLblCaller(true, animTime); }).Play();
	}
	
	
	/// <summary>
	/// Mirror of ApplyHPDamageToAttacker. The defender bar empties toward the other side, so the
	/// glow is placed at the bar's X minus width times the fraction.
	/// </summary>
	public void ApplyHPDamageToDefender ( int amount, float animTime, float delayTime, bool isDeltaAmount ) {
		
		if ( isDeltaAmount ) {
			DefenderPlayer.DeltaHealthAmount += amount;
		} else {
			amount = amount - DefenderPlayer.DeltaHealthAmount;
		}
		DefenderPlayer.Hp = DefenderPlayer.Hp - amount;
		
		float hpPercent = (float)DefenderPlayer.Hp/(float)DefenderPlayer.InitialHp;
		
		//Updating Health Bar
		float healthBarRedXPos = (rBattle.defenderhealthBarRed.transform.localPosition.x) - (rBattle.defenderhealthBarRed.localSize.x * hpPercent);
		float healthBarGlowXSize = rBattle.defenderhealthBarRed.transform.localScale.x - hpPercent;
		
		GenericHelper.SetLocalPositionX(rBattle.defenderHealthBarGlow.transform, healthBarRedXPos);
		
		DOTween.Sequence()
			.Insert(delayTime, rBattle.defenderHealthBarGlow.transform.DOScaleX(healthBarGlowXSize, 0))
			.Insert(delayTime, DOTween.ToAlpha(() => rBattle.defenderHealthBarGlow.color, 
						    			x => rBattle.defenderHealthBarGlow.color = x, 1, 0))
			.Insert(delayTime + 0.01f, rBattle.defenderHealthBarGlow.transform.DOScaleX(0, animTime))
			.Insert(delayTime + 0.01f, DOTween.ToAlpha(() => rBattle.defenderHealthBarGlow.color, 
						       			x => rBattle.defenderHealthBarGlow.color = x, 0, animTime)).Play();
		
		DOTween.Sequence().Append(rBattle.defenderhealthBarRed.transform.DOScaleX(hpPercent, 0))
					.AppendCallback(() => { UpdateHealthLblCaller(false, animTime); }).Play();
	}
	
	/// <summary>
	/// Counts the health label from PreviousHealth to the new Hp in steps no closer than 0.15 s.
	/// Trace: animTime 1 and a difference of 20 give maxSteps ceil(6.67) = 7 and 7 steps. The
	/// interval is 1/7 = 0.143, raised to 0.15; the increment is 2 with remainder 6. A difference
	/// of 3 gives 3 steps of 0.333 s. Heals give negative values: -20 / 7 = -2 and -20 % 7 = -6
	/// under C# truncation. No animation time or no change writes the label directly.
	/// </summary>
	private void UpdateHealthLblCaller(bool isAttacker, float animTime) {
		mBattlePlayer player = (isAttacker ? AttackerPlayer : DefenderPlayer);
		float interval = 0.15f;
		int healthDifference = player.PreviousHealth - player.Hp;
		
		if(animTime == 0 || healthDifference == 0) {
			if( isAttacker ) {
				UnscheduleUpdateAttackerHealthLbl();
			} else {
				UnscheduleUpdateDefenderHealthLbl();
			}
			return;
		}
		
		int maxSteps = (int)Mathf.Ceil(animTime/interval);
		int actualSteps = Mathf.Min(Mathf.Abs(healthDifference),maxSteps);
		intervalTime = animTime/actualSteps;
		intervalTime = Mathf.Max(intervalTime,interval);
		
		player.HealthIncrement = healthDifference/actualSteps;
		player.RemainingAdjustmentHealth = healthDifference%actualSteps;
		string methodString = (isAttacker ? "UpdateAttackerHealthLbl" : "UpdateDefenderHealthLbl");
		InvokeRepeating(methodString, 0.0001f, intervalTime);
	}
	
	/// <summary>
	/// One counter tick for the attacker label; getAdjustedHealthIncrement decides each step's
	/// size. For damage it shows PreviousHealth while it is still above Hp; for a heal it shows it
	/// while it has not passed Hp. Once the target is reached or passed, the label shows the real
	/// Hp and the repeat stops, so the label always ends on the true value.
	/// </summary>
	private void UpdateAttackerHealthLbl () {

		if(AttackerPlayer.HealthIncrement == 0) {
			rBattle.attackerHealthLbl.text = AttackerPlayer.Hp +"/"+AttackerPlayer.HealthCap;
			CancelInvoke("UpdateAttackerHealthLbl");
			return;
		}
		
		AttackerPlayer.PreviousHealth -= AttackerPlayer.getAdjustedHealthIncrement();
		
		if(AttackerPlayer.HealthIncrement > 0) {
			if(AttackerPlayer.PreviousHealth > AttackerPlayer.Hp) {
				rBattle.attackerHealthLbl.text = AttackerPlayer.PreviousHealth +"/"+AttackerPlayer.HealthCap;
			} else {
				rBattle.attackerHealthLbl.text = AttackerPlayer.Hp +"/"+AttackerPlayer.HealthCap;
				CancelInvoke("UpdateAttackerHealthLbl");
			}
		} else if (AttackerPlayer.HealthIncrement < 0) {
			if(AttackerPlayer.PreviousHealth <= AttackerPlayer.Hp) {
				rBattle.attackerHealthLbl.text = AttackerPlayer.PreviousHealth +"/"+AttackerPlayer.HealthCap;
			} else {
				rBattle.attackerHealthLbl.text = AttackerPlayer.Hp +"/"+AttackerPlayer.HealthCap;
				CancelInvoke("UpdateAttackerHealthLbl");
			}
		}
	}
	
	/// <summary>
	/// Mirror of UpdateAttackerHealthLbl for the defender label.
	/// </summary>
	private void UpdateDefenderHealthLbl () {
		
		if(DefenderPlayer.HealthIncrement == 0) {
			rBattle.defenderHealthLbl.text = DefenderPlayer.Hp +"/"+DefenderPlayer.HealthCap;
			CancelInvoke("UpdateDefenderHealthLbl");
			return;
		}
		
		DefenderPlayer.PreviousHealth -= DefenderPlayer.getAdjustedHealthIncrement();
		
		if(DefenderPlayer.HealthIncrement > 0) {
			if(DefenderPlayer.PreviousHealth > DefenderPlayer.Hp) {
				rBattle.defenderHealthLbl.text = DefenderPlayer.PreviousHealth +"/"+DefenderPlayer.HealthCap;
			} else {
				rBattle.defenderHealthLbl.text = DefenderPlayer.Hp +"/"+DefenderPlayer.HealthCap;
				CancelInvoke("UpdateDefenderHealthLbl");
			}
		} else if(DefenderPlayer.HealthIncrement < 0) {
			if(DefenderPlayer.PreviousHealth <= DefenderPlayer.Hp) {
				rBattle.defenderHealthLbl.text = DefenderPlayer.PreviousHealth +"/"+DefenderPlayer.HealthCap;
			} else {
				rBattle.defenderHealthLbl.text = DefenderPlayer.Hp +"/"+DefenderPlayer.HealthCap;
				CancelInvoke("UpdateDefenderHealthLbl");
			}
		}
	}
	
	/// <summary>
	/// Stops the counter and syncs PreviousHealth to Hp so the next change counts from the shown
	/// value.
	/// </summary>
	private void UnscheduleUpdateAttackerHealthLbl() {
		CancelInvoke("UpdateAttackerHealthLbl");
		AttackerPlayer.PreviousHealth = AttackerPlayer.Hp;
		rBattle.attackerHealthLbl.text = AttackerPlayer.Hp +"/"+AttackerPlayer.HealthCap;
	}
	
	private void UnscheduleUpdateDefenderHealthLbl() {
		CancelInvoke("UpdateDefenderHealthLbl");
		DefenderPlayer.PreviousHealth = DefenderPlayer.Hp;
		rBattle.defenderHealthLbl.text = DefenderPlayer.Hp +"/"+DefenderPlayer.HealthCap;
	}
	
	/// <summary>
	/// Started by name, so StopCoroutine("AttackCompleted") would be able to stop it.
	/// </summary>
	private void CheckForBattleEnd () {
    	StartCoroutine("AttackCompleted");
    }
		
	/// <summary>
	/// Ends a step after a pause of 1 s, or 3 s after the final army step. attackInProgress is
	/// cleared before StartBattleEndProcess because SubmitBattleResults does nothing while an
	/// attack is in progress. This is also how a battle ends when the timer ran out in the middle
	/// of a step: HasMoreTurns is false once BattleTime drops below 1.
	/// </summary>
	IEnumerator AttackCompleted() {
		float delayTime = 1f;
	    if ( CurrentStep.AttackingSlot == 6 && !(HasMoreTurns()) ) {
	        delayTime = 3f;
	    }
	
		yield return new WaitForSeconds(delayTime);
		
		// End the attack process
		attackInProgress = false;
		
		// Toggle the attack button
		ButtonToggle(rBattle.attackBtn, rBattle.attackBtnLbl, true);
		if ( !HasMoreTurns() ) {
			// Tutorial related code
			if ( Singleton<cTutorial>.Instance.IsTutorialMode() ) {
				Singleton<cTutorial>.Instance.BattleSubmitted();
			}
			battleCompleted = true;
			// Show the results
			StartBattleEndProcess();
		} else {
			if ( Singleton<cTutorial>.Instance.IsTutorialMode() ) {
				Singleton<cTutorial>.Instance.EnableAttackArrow();
			}
		}
	}
	
	/// <summary>
	/// Called from the timer, the last attack and fleeing; SubmitBattleResults prevents a second
	/// submission.
	/// </summary>
	private void StartBattleEndProcess () {
		SubmitBattleResults();
	}
	
	///////////////////////////////////////////////////////////////////////
	// ContinueFleeBtnClicked
	// Fleeing was confirmed in the flee dialog
	//---------------------------------------------------------------------
	public void ContinueFleeBtnClicked () {
		ShowFleeDialog(false);
		
		Singleton<cBattle>.Instance.battleData.AttackerWon = false;
		if ( Singleton<cBattle>.Instance.battleData.BattleStepsCounter > 0 ) {
			Singleton<cBattle>.Instance.battleData.AttackerFlees = true;
		}
	
		// Show the results
		StartBattleEndProcess();
	}
	
	///////////////////////////////////////////////////////////////////////
	// 
	// Close the flee dialogs
	//---------------------------------------------------------------------
	public void CloseFleeBtnClicked () {
		NGUITools.SetActive(rBattle.fleeDialogBeforeFirstAttack.gameObject,false);
		NGUITools.SetActive(rBattle.fleeDialogAfterFirstAttack.gameObject,false);
		PushBattleViewInBackButtonStack();
	}

	///////////////////////////////////////////////////////////////////////
	// 
	// Handle Flee btn click
	//---------------------------------------------------------------------
	public void FleeBtnClicked () {
	
		// If an attack is playing currently or the battle is completed, disable fleeing
		if ( attackInProgress || battleCompleted || Singleton<cTutorial>.Instance.IsTutorialMode() ) {
			return;
		}
		
		// Player can flee only with stamina
		if ( Singleton<cBattle>.Instance.battleData.BattleStepsCounter > 0 && Singleton<cData>.Instance.PlayerData.Stamina <= 0 ) {
			Singleton<cRefillDialogView>.Instance.Open();
			Singleton<cRefillDialogView>.Instance.ShowStaminaRefill(true);
			return;		
		} else if ( Singleton<cBattle>.Instance.battleData.BattleStepsCounter > 0 ) {
			NGUITools.SetActive(rBattle.fleeDialogAfterFirstAttack.gameObject, true);
			Singleton<cViewStack>.Instance.PushView(rBattle.fleeDialogAfterFirstAttack.gameObject, Singleton<cBattle>.Instance.CloseFleeBtnClicked);
		} else {
			NGUITools.SetActive(rBattle.fleeDialogBeforeFirstAttack.gameObject, true);
			Singleton<cViewStack>.Instance.PushView(rBattle.fleeDialogBeforeFirstAttack.gameObject, Singleton<cBattle>.Instance.CloseFleeBtnClicked);
		}
	}
	
	/// <summary>
	/// Submits once, and only when no attack is animating: stops the tick, closes overlays, sends
	/// the battle UID and step count to the server, and opens the end dialog at once, without
	/// waiting for the reply.
	/// </summary>
	private void SubmitBattleResults() {	
		if ( !battleSubmitInProgress && !attackInProgress ) {
			battleSubmitInProgress = true;
			CancelInvoke ("Tick");	// Stop the ticks
			
			// Close all the guis
			CloseAllGUIs();
			
			// Send the battle results to server
			Singleton<cBattleServer>.Instance.SubmitBattleResults (
				Singleton<cBattle>.Instance.battleData.BattleUID,
				Singleton<cBattle>.Instance.battleData.BattleStepsCounter);
			ShowBattleEndDialog();
		}
	}

	private void ShowFleeDialog ( bool showFlag ) {
    	NGUITools.SetActive(rBattle.fleeDialogBeforeFirstAttack.gameObject, showFlag);
    	NGUITools.SetActive(rBattle.fleeDialogAfterFirstAttack.gameObject, showFlag);
    }

    private void CloseAllGUIs () {
    	ShowFleeDialog(false);
		Singleton<cBattleArmyInfoView>.Instance.Close();
		Singleton<cHeroBookPanel>.Instance.Close();
    }
	
	/// <summary>
	/// Shows the waiting state: three dots fade over 1 s, the second and third starting 0.4 s
	/// later, looping forever (-1) until ShowBattleEndDialogComplete kills the sequence. The done
	/// button stays disabled until then.
	/// </summary>
	public void SubmittingResultsAnim () {
		
		float time = 1.0f;
		float delayTime = 0.4f;
	
		loadingAnimation = DOTween.Sequence();
		
		loadingAnimation.Append(DOTween.ToAlpha(() => rBattle.dot1.color, x => rBattle.dot1.color = x, 0, time))
						.Join(DOTween.ToAlpha(() => rBattle.dot2.color, x => rBattle.dot2.color = x, 0, time).SetDelay(delayTime))
						.Join(DOTween.ToAlpha(() => rBattle.dot3.color, x => rBattle.dot3.color = x, 0, time).SetDelay(delayTime))
						.SetLoops(-1)// Loop Infinite
						.Play();
		
		ButtonToggle(rBattle.battleEndDoneBtn, rBattle.battleEndDoneBtnLbl, false);
	}
	
	/// <summary>
	/// Ends the waiting state: enables the done button, kills the dot loop without running its
	/// completion, and hides the dots.
	/// </summary>
	public void ShowBattleEndDialogComplete () {
		
		ButtonToggle(rBattle.battleEndDoneBtn, rBattle.battleEndDoneBtnLbl, true);
		loadingAnimation.Kill(false);
		rBattle.dot1.gameObject.SetActive(false);
		rBattle.dot2.gameObject.SetActive(false);
		rBattle.dot3.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Opens the end dialog and registers DoneBtnClicked from cBattle for the back button. The
	/// dialog drops from 2x to 1x scale over 0.17 s, then shakes four times by 6 units, 0.055 s
	/// each; the relative moves cancel out, so it ends where it started. A win shows the rewards
	/// and a +honor gain; a loss shows zeros and the flee or normal honor loss, and each case hides
	/// the other case's frame.
	/// </summary>
	public void ShowBattleEndDialog () {
		SubmittingResultsAnim();
		NGUITools.SetActive (rBattle.battleEndDialogParent, true);
		Singleton<cViewStack>.Instance.PushView (rBattle.battleEndDialogParent, Singleton<cBattle>.Instance.DoneBtnClicked);
		
		rBattle.battleEndDialog.transform.localScale = new Vector3(2,2,2);
		
		float time = 0.055f;
		float scaleTime = 0.17f;
		float moveupdown = 6;
		DOTween.Sequence().Append(rBattle.battleEndDialog.transform.DOScale(Vector3.one,scaleTime).SetEase(Ease.InSine))
						.Append(rBattle.battleEndDialog.transform.DOLocalMove(new Vector2(-moveupdown, -moveupdown), time).SetRelative())
						.Append(rBattle.battleEndDialog.transform.DOLocalMove(new Vector2(moveupdown, moveupdown), time).SetRelative())
						.Append(rBattle.battleEndDialog.transform.DOLocalMove(new Vector2(-moveupdown, -moveupdown), time).SetRelative())
						.Append(rBattle.battleEndDialog.transform.DOLocalMove(new Vector2(moveupdown, moveupdown), time).SetRelative())
						.Play();
		
		int winesAmount = Singleton<cBattle>.Instance.battleData.Battle_Win_Coins;
    	int xpAmount = Singleton<cBattle>.Instance.battleData.Battle_Win_XP;
    	int gain = Singleton<cBattle>.Instance.battleData.HonourPtsGain;
		int lose = Singleton<cBattle>.Instance.battleData.AttackerFlees ?
						Singleton<cBattle>.Instance.battleData.HonourPtsLossOnFlee : 
							Singleton<cBattle>.Instance.battleData.HonourPtsLoss;
		
		// Update labels with default values
		if ( Singleton<cBattle>.Instance.battleData.AttackerWon ) {
			Singleton<cAudio>.Instance.PlaySfxBattleWin();
			rBattle.battleEndCoinsLbl.text = "" + winesAmount + "";
			rBattle.battleEndXpLbl.text = "" + xpAmount + "";
			rBattle.battleEndHonorPointsLbl.text = "+" + gain;
			Singleton<cLocale>.Instance.SetLocalTexture("KEY_IMG_BATTLE_WON", rBattle.battleEndWonTitleText, true);
			NGUITools.SetActive (rBattle.battleEndLossFrame.gameObject, false);
		} else {
			Singleton<cAudio>.Instance.PlaySfxBattleLoss();
			rBattle.battleEndCoinsLbl.text = "0";
			rBattle.battleEndXpLbl.text = "0";
			rBattle.battleEndHonorPointsLbl.text = "-" + lose;
			Singleton<cLocale>.Instance.SetLocalTexture("KEY_IMG_BATTLE_LOSS", rBattle.battleEndWonTitleText, false);
			NGUITools.SetActive (rBattle.battleEndWonFrame.gameObject, false);
		}
		if (Singleton<cTutorial>.Instance.IsTutorialMode()) {
			Singleton<cTutorial>.Instance.BattleComplete();
		}
	}
	
	/// <summary>
	/// BattleTime below 1 ends the battle regardless of the steps left, so once the timer runs out
	/// every step in play is handled as the final one.
	/// </summary>
	private bool HasMoreTurns() {
		if(Singleton<cBattle>.Instance.battleData.BattleTime < 1) {
			return false;
		}
		return Singleton<cBattle>.Instance.battleData.HasMoreTurns();
	}
	
	///////////////////////////////////////////////////////////////////////
	// 
	// Handle Done button clicked
	//---------------------------------------------------------------------
	public void DoneBtnClicked () {

		if (Singleton<cTutorial>.Instance.IsTutorialMode()) {
			Singleton<cTutorial>.Instance.BattleClosed();
		}
		
		Close();
		
		OpenRespectiveModule();
	
		CheckGoals();
		if (Singleton<cTutorial>.Instance.IsTutorialMode()) {
			Singleton<cAnalytics>.Instance.LogEvent ("Tut:19 Welldone Dialog");
		}	
	}	
	
	private void CheckGoals () {
		if(Singleton<cBattle>.Instance.battleData.AttackerWon) {
			Singleton<cGoalsUpdate>.Instance.Update_GOAL_RAID();
		}
		
		Singleton<cGoalsUpdate>.Instance.Update_GOAL_BATLE_MASTER_CARD();
	}
	
	/// <summary>
	/// uiState holds the Type of the screen the battle was started from; it is compared with each
	/// candidate singleton's runtime type. No match opens no screen.
	/// </summary>
	private void OpenRespectiveModule() {
		if( Singleton<cBattle>.Instance.uiState == Singleton<cRaids>.Instance.GetType()) {
			Singleton<cRaids>.Instance.Open();	
		} else if(Singleton<cBattle>.Instance.uiState == Singleton<cSpyHUD>.Instance.GetType()) {
			Singleton<cSpyHUD>.Instance.BackClicked();
		} else if(Singleton<cBattle>.Instance.uiState == Singleton<cInbox>.Instance.GetType()) {
			Singleton<cInbox>.Instance.OpenView();
		}			
	}
	
	///////////////////////////////////////////////////////////////////////
	// Close
	// Close the battle view.
	//---------------------------------------------------------------------
	public void Close () {
		Singleton<cIso>.Instance.isUIOpen = false;
		Singleton<cBuffsHelper>.Instance.Close();
		CancelInvoke ("Tick");
		attackInProgress = false;
		battleCompleted = false;
		Destroy(rBattle.gameObject);
		rBattle = null;
		GenericHelper.FreeMemory();
		Singleton<cHUD>.Instance.EnableHud(false);
		DOTween.defaultAutoPlay = AutoPlay.All;
	}	
}
