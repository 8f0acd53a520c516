/*
 * Gives the game a Singleton<cAudio> class with a named method for each background track and sound
 * effect. Each method passes fixed playlist, sound group and variation names from kAudio to the
 * MasterAudio library. The public wrappers all funnel into the private helpers at the end of the
 * class. PlayBgm, StopBgm and FadeBgmToVolume act on the background music playlist controller,
 * while PlaySfx, StopSfx and GetSfxLength act on sound groups. Finish callbacks reach the library
 * only through PlaySfx, and StopSfx's unsubscribe call takes no group, so it is not scoped to the
 * group being stopped.
 */
using DarkTonic.MasterAudio;

public class cAudio : Singleton<cAudio>
{
	public cAudio()
	{
	}

	/// <summary>
	/// All six playlist wrappers below go through the same controller, so starting one playlist
	/// switches that controller away from whichever playlist it was playing.
	/// </summary>
	public void PlayBgmAltar()
	{
		PlayBgm(kAudio.PLAYLIST_CONTROLLER_BGM, kAudio.PLAYLIST_ALTAR);
	}

	public void PlayBgmBattle()
	{
		PlayBgm(kAudio.PLAYLIST_CONTROLLER_BGM, kAudio.PLAYLIST_BATTLE);
	}

	public void PlayBgmIsomap()
	{
		PlayBgm(kAudio.PLAYLIST_CONTROLLER_BGM, kAudio.PLAYLIST_ISOMAP);
	}

	public void PlayBgmLoading()
	{
		PlayBgm(kAudio.PLAYLIST_CONTROLLER_BGM, kAudio.PLAYLIST_LOADING);
	}

	public void PlayBgmQuest()
	{
		PlayBgm(kAudio.PLAYLIST_CONTROLLER_BGM, kAudio.PLAYLIST_QUEST);
	}

	public void PlayBgmRaid()
	{
		PlayBgm(kAudio.PLAYLIST_CONTROLLER_BGM, kAudio.PLAYLIST_RAID);
	}

	public void StopBgm()
	{
		StopBgm(kAudio.PLAYLIST_CONTROLLER_BGM);
	}

	/// <summary>
	/// Fades the whole BGM playlist controller rather than a single track; targetVolume and
	/// duration reach the library unchanged.
	/// </summary>
	public void FadeBgmToVolume(float targetVolume, float duration)
	{
		FadeBgmToVolume(kAudio.PLAYLIST_CONTROLLER_BGM, targetVolume, duration);
	}

	/// <summary>
	/// With no variation name, the library chooses which clip of the group to play, so repeated
	/// calls can differ if the group holds several variations.
	/// </summary>
	public void PlaySfxButtonPress()
	{
		PlaySfx(kAudio.GROUP_BUTTON_PRESS);
	}

	public void PlaySfxCoins()
	{
		PlaySfx(kAudio.GROUP_COINS);
	}

	public void PlaySfxPotionDrink()
	{
		PlaySfx(kAudio.GROUP_POTION_DRINK);
	}

	public void PlaySfxGiftSent()
	{
		PlaySfx(kAudio.GROUP_GIFT_SENT);
	}

	public void PlaySfxNotification()
	{
		PlaySfx(kAudio.GROUP_NOTIFICATION);
	}

	public void PlaySfxBuySoldier()
	{
		PlaySfx(kAudio.GROUP_BUY_SOLDIER);
	}

	public void PlaySfxUserLevelUp()
	{
		PlaySfx(kAudio.GROUP_USER_LEVEL_UP);
	}

	public void PlaySfxMailSent()
	{
		PlaySfx(kAudio.GROUP_MAIL_SENT);
	}

	public void PlaySfxDoQuest()
	{
		PlaySfx(kAudio.GROUP_DO_QUEST);
	}

	public void PlaySfxMissionMastered()
	{
		PlaySfx(kAudio.GROUP_MISSION_MASTERED);
	}

	public void PlaySfxFootsteps()
	{
		PlaySfx(kAudio.GROUP_FOOTSTEPS);
	}

	public void PlaySfxDailyBonus()
	{
		PlaySfx(kAudio.GROUP_DAILY_BONUS);
	}

	public void PlaySfxVaultTransaction()
	{
		PlaySfx(kAudio.GROUP_VAULT_TRANSACTION);
	}

	public void PlaySfxGoalComplete()
	{
		PlaySfx(kAudio.GROUP_GOAL_COMPLETION);
	}

	public void PlaySfxOpenGift()
	{
		PlaySfx(kAudio.GROUP_OPEN_GIFT);
	}

	public void PlaySfxQuestAttempt()
	{
		PlaySfx(kAudio.GROUP_QUEST_ATTEMPT);
	}

	public void PlaySfxQuestChestFall()
	{
		PlaySfx(kAudio.GROUP_QUEST_CHEST_FALL);
	}

	public void PlaySfxQuestChestDrop()
	{
		PlaySfx(kAudio.GROUP_QUEST_CHEST_DROP);
	}

	public void PlaySfxQuestCoinBag()
	{
		PlaySfx(kAudio.GROUP_QUEST_COIN_BAG);
	}

	public void PlaySfxQuestGetHero()
	{
		PlaySfx(kAudio.GROUP_QUEST_GET_HERO);
	}

	public void PlaySfxHubCompletion()
	{
		PlaySfx(kAudio.GROUP_HUB_COMPLETION);
	}

	public void PlaySfxHubCompletionRewardGem()
	{
		PlaySfx(kAudio.GROUP_HUB_COMPLETION_REWARD_GEMS);
	}

	public void PlaySfxHubCompletionRewardItem()
	{
		PlaySfx(kAudio.GROUP_HUB_COMPLETION_REWARD_ITEM);
	}

	public void PlaySfxFarming()
	{
		PlaySfx(kAudio.GROUP_FARMING);
	}

	public void PlaySfxReviveFarm()
	{
		PlaySfx(kAudio.GROUP_REVIVE_FARM);
	}

	public void PlaySfxChampionSelection()
	{
		PlaySfx(kAudio.GROUP_CHAMPION_SELECTION);
	}

	public void PlaySfxEnhanceStep1()
	{
		PlaySfx(kAudio.GROUP_ENHANCE_STEP_1);
	}

	public void PlaySfxEnhanceStep2()
	{
		PlaySfx(kAudio.GROUP_ENHANCE_STEP_2);
	}

	public void PlaySfxEnhancement()
	{
		PlaySfx(kAudio.GROUP_ENHANCEMENT);
	}

	/// <summary>
	/// The StopSfx call here also runs its unsubscribe step, so every swoosh affects finish
	/// subscriptions as well as stopping earlier swooshes in this group.
	/// </summary>
	public void PlaySfxCardSwoosh()
	{
		// Why do we need this? Isn't Stop/Play call because the transition animation is
		// 2 screens, so card swoosh gets played twice in such a short amount of time
		// the first one doesn't stop by itself. This is the case in EVO/ENH screens
		StopSfx( kAudio.GROUP_CARD_SWOOSH );
		PlaySfx(kAudio.GROUP_CARD_SWOOSH);
	}

	public void PlaySfxEvolveStep1()
	{
		PlaySfx(kAudio.GROUP_EVOLVE_STEP_1);
	}

	public void PlaySfxEvolveStep2()
	{
		PlaySfx(kAudio.GROUP_EVOLVE_STEP_2);
	}

	public void PlaySfxEvolutionResult()
	{
		PlaySfx(kAudio.GROUP_EVOLUTION_RESULT);
	}

	public void PlaySfxSummon()
	{
		PlaySfx(kAudio.GROUP_SUMMMON);
	}

	/// <summary>
	/// Unlike PlaySfxCardSwoosh, this battle swoosh uses its own group and does not stop earlier
	/// plays before starting a new one.
	/// </summary>
	public void PlaySfxBattleCardSwoosh()
	{
		PlaySfx(kAudio.GROUP_BATTLE_CARD_SWOOSH);
	}

	public void PlaySfxBattleLoss()
	{
		PlaySfx(kAudio.GROUP_BATTLE_LOSS);
	}

	public void PlaySfxBattleWin()
	{
		PlaySfx(kAudio.GROUP_BATTLE_WIN);
	}

	/// <summary>
	/// Army slash and defend keep their echoes in separate groups, whereas the hero slashes below
	/// keep every element and its echo as variations of one group.
	/// </summary>
	public void PlaySfxBattleArmySlash()
	{
		PlaySfx(kAudio.GROUP_BATTLE_ARMY_SLASH);
	}

	public void PlaySfxBattleArmySlashEcho()
	{
		PlaySfx(kAudio.GROUP_BATTLE_ARMY_SLASH_ECHO);
	}

	public void PlaySfxBattleDefend()
	{
		PlaySfx(kAudio.GROUP_BATTLE_DEFEND);
	}

	public void PlaySfxBattleDefendEcho()
	{
		PlaySfx(kAudio.GROUP_BATTLE_DEFEND_ECHO);
	}

	/// <summary>
	/// Each hero slash wrapper names an exact variation, so the library plays that clip instead of
	/// choosing one; the plain and echo versions of arcane, fire, strength and ice make eight
	/// wrappers on one group.
	/// </summary>
	public void PlaySfxBattleArcaneSlash()
	{
		PlaySfx(kAudio.GROUP_BATTLE_HERO_SLASHES, variation: kAudio.VARIATION_BATTLE_SLASH_ARCANE);
	}

	public void PlaySfxBattleFireSlash()
	{
		PlaySfx(kAudio.GROUP_BATTLE_HERO_SLASHES, variation: kAudio.VARIATION_BATTLE_SLASH_FIRE);
	}

	public void PlaySfxBattleStrengthSlash()
	{
		PlaySfx(kAudio.GROUP_BATTLE_HERO_SLASHES, variation: kAudio.VARIATION_BATTLE_SLASH_STRENGTH);
	}

	public void PlaySfxBattleIceSlash()
	{
		PlaySfx(kAudio.GROUP_BATTLE_HERO_SLASHES, variation: kAudio.VARIATION_BATTLE_SLASH_ICE);
	}

	public void PlaySfxBattleArcaneSlashEcho()
	{
		PlaySfx(kAudio.GROUP_BATTLE_HERO_SLASHES, variation: kAudio.VARIATION_BATTLE_SLASH_ARCANE_ECHO);
	}

	public void PlaySfxBattleFireSlashEcho()
	{
		PlaySfx(kAudio.GROUP_BATTLE_HERO_SLASHES, variation: kAudio.VARIATION_BATTLE_SLASH_FIRE_ECHO);
	}

	public void PlaySfxBattleStrengthSlashEcho()
	{
		PlaySfx(kAudio.GROUP_BATTLE_HERO_SLASHES, variation: kAudio.VARIATION_BATTLE_SLASH_STRENGTH_ECHO);
	}

	public void PlaySfxBattleIceSlashEcho()
	{
		PlaySfx(kAudio.GROUP_BATTLE_HERO_SLASHES, variation: kAudio.VARIATION_BATTLE_SLASH_ICE_ECHO);
	}

	/// <summary>
	/// The twelve skill wrappers work the same way on GROUP_BATTLE_SKILL, with one variation name
	/// per skill.
	/// </summary>
	public void PlaySfxBattleSkillBladeFury()
	{
		PlaySfx(kAudio.GROUP_BATTLE_SKILL, variation: kAudio.VARIATION_BATTLE_SKILL_BLADE_FURY);
	}

	public void PlaySfxBattleSkillBuffProc()
	{
		PlaySfx(kAudio.GROUP_BATTLE_SKILL, variation: kAudio.VARIATION_BATTLE_SKILL_BUFF_PROC);
	}

	public void PlaySfxBattleSkillCripple()
	{
		PlaySfx(kAudio.GROUP_BATTLE_SKILL, variation: kAudio.VARIATION_BATTLE_SKILL_CRIPPLE);
	}

	public void PlaySfxBattleSkillFatalWind()
	{
		PlaySfx(kAudio.GROUP_BATTLE_SKILL, variation: kAudio.VARIATION_BATTLE_SKILL_FATAL_WIND);
	}

	public void PlaySfxBattleSkillFireLust()
	{
		PlaySfx(kAudio.GROUP_BATTLE_SKILL, variation: kAudio.VARIATION_BATTLE_SKILL_FIRE_LUST);
	}

	public void PlaySfxBattleSkillFireStrike()
	{
		PlaySfx(kAudio.GROUP_BATTLE_SKILL, variation: kAudio.VARIATION_BATTLE_SKILL_FIRE_STRIKE);
	}

	public void PlaySfxBattleSkillFrostBite()
	{
		PlaySfx(kAudio.GROUP_BATTLE_SKILL, variation: kAudio.VARIATION_BATTLE_SKILL_FROST_BITE);
	}

	public void PlaySfxBattleSkillHealingWave()
	{
		PlaySfx(kAudio.GROUP_BATTLE_SKILL, variation: kAudio.VARIATION_BATTLE_SKILL_HEALING_WAVE);
	}

	public void PlaySfxBattleSkillHellFire()
	{
		PlaySfx(kAudio.GROUP_BATTLE_SKILL, variation: kAudio.VARIATION_BATTLE_SKILL_HELL_FIRE);
	}

	public void PlaySfxBattleSkillHeroicStrike()
	{
		PlaySfx(kAudio.GROUP_BATTLE_SKILL, variation: kAudio.VARIATION_BATTLE_SKILL_HEROIC_STRIKE);
	}

	public void PlaySfxBattleSkillIceStorm()
	{
		PlaySfx(kAudio.GROUP_BATTLE_SKILL, variation: kAudio.VARIATION_BATTLE_SKILL_ICE_STORM);
	}

	public void PlaySfxBattleSkillLifeSteal()
	{
		PlaySfx(kAudio.GROUP_BATTLE_SKILL, variation: kAudio.VARIATION_BATTLE_SKILL_LIFE_STEAL);
	}

	/// <summary>
	/// screenIndex is zero-based into kAudio.VARIATION_INTRO_SCREENS, so 0 plays IntroScreen1 and 5
	/// plays IntroScreen6; any value outside 0 to 5 throws IndexOutOfRangeException before anything
	/// plays. Playback starts after INTRO_STORY_AUDIO_START_DELAY (0.5). The callback is attached
	/// only when the library reports the sound as scheduled, so a caller waiting on it gets nothing
	/// if scheduling fails.
	/// </summary>
	public void PlaySfxIntroStory(int screenIndex, SoundGroupVariation.SoundFinishedEventHandler callback = null)
	{
		PlaySfx(kAudio.GROUP_INTRO_STORY, startDelay: kAudio.INTRO_STORY_AUDIO_START_DELAY, variation: kAudio.VARIATION_INTRO_SCREENS[screenIndex], callback: callback);
	}

	public void PlaySfxTutorialAssistantIntro(SoundGroupVariation.SoundFinishedEventHandler callback = null)
	{

	}

	public void PlaySfxTutorialWarIsComing(SoundGroupVariation.SoundFinishedEventHandler callback = null)
	{

	}

	public void PlaySfxTutorialPlantCrop(SoundGroupVariation.SoundFinishedEventHandler callback = null)
	{

	}

	public void PlaySfxTutorialCropPlanted(SoundGroupVariation.SoundFinishedEventHandler callback = null)
	{

	}

	public void PlaySfxTutorialCollectCoins(SoundGroupVariation.SoundFinishedEventHandler callback = null)
	{

	}

	public void PlaySfxTutorialSelectSoldier(SoundGroupVariation.SoundFinishedEventHandler callback = null)
	{

	}

	public void PlaySfxTutorialSelectWeapon(SoundGroupVariation.SoundFinishedEventHandler callback = null)
	{

	}

	public void PlaySfxTutorialSelectQuest(SoundGroupVariation.SoundFinishedEventHandler callback = null)
	{

	}

	public void PlaySfxTutorialGoToAltar(SoundGroupVariation.SoundFinishedEventHandler callback = null)
	{

	}

	public void PlaySfxTutorialAssignChampion(SoundGroupVariation.SoundFinishedEventHandler callback = null)
	{

	}

	public void PlaySfxTutorialCloseAltar(SoundGroupVariation.SoundFinishedEventHandler callback = null)
	{

	}

	public void PlaySfxTutorialAttack(SoundGroupVariation.SoundFinishedEventHandler callback = null)
	{

	}

	public void PlaySfxTutorialScout(SoundGroupVariation.SoundFinishedEventHandler callback = null)
	{

	}

	public void PlaySfxTutorialBattle(SoundGroupVariation.SoundFinishedEventHandler callback = null)
	{

	}

	public void PlaySfxTutorialBattleComplete(SoundGroupVariation.SoundFinishedEventHandler callback = null)
	{

	}

	public void PlaySfxTutorial(string variation, SoundGroupVariation.SoundFinishedEventHandler callback = null)
	{

	}

	/// <summary>
	/// These stop helpers halt every playing instance of their group, and each also runs StopSfx's
	/// unsubscribe step.
	/// </summary>
	public void StopSfxFootsteps()
	{
		StopSfx(kAudio.GROUP_FOOTSTEPS);
	}

	public void StopSfxPotionDrink()
	{
		StopSfx(kAudio.GROUP_POTION_DRINK);
	}

	public void StopSfxIntroStory()
	{
		StopSfx(kAudio.GROUP_INTRO_STORY);
	}

	public void StopSfxTutorial()
	{
		StopSfx(kAudio.GROUP_TUTORIAL);
	}

	/// <summary>
	/// Asks the library for the length of one variation of the tutorial group, given a name such as
	/// kAudio.VARIATION_TUTORIAL_ATTACK.
	/// </summary>
	public float GetSfxTutorialLength(string variation)
	{
		return GetSfxLength(kAudio.GROUP_TUTORIAL, variation);
	}

	// ==================================================================

	void PlayBgm(string playlistController, string playlist)
	{
		// The controller is looked up by name on every call, using kAudio.PLAYLIST_CONTROLLER_BGM;
		// the playlist argument chooses which playlist it switches to.
		PlaylistController plCtl = PlaylistController.InstanceByName(kAudio.PLAYLIST_CONTROLLER_BGM, true);
		plCtl.ChangePlaylist(playlist, true);
	}

	void StopBgm(string playlistController)
	{
		// Looks up the named controller again and stops its playlist; the public StopBgm passes
		// kAudio.PLAYLIST_CONTROLLER_BGM.
		PlaylistController plCtl = PlaylistController.InstanceByName(playlistController, true);
		plCtl.StopPlaylist(false);
	}

	void FadeBgmToVolume(string playlistController, float targetVolume, float duration)
	{
		MasterAudio.FadePlaylistToVolume(playlistController, targetVolume, duration);
	}

	/// <summary>
	/// All sound effects go through here. The positional arguments are full volume (1f), no pitch
	/// override (null), the start delay and the variation name, where null leaves the choice of
	/// clip to the group.
	/// </summary>
	void PlaySfx(string soundGroup, float startDelay = 0, string variation = null, SoundGroupVariation.SoundFinishedEventHandler callback = null)
	{
		// Play sound
		PlaySoundResult result = MasterAudio.PlaySound(
									soundGroup,
									1f,
									null,
									startDelay,
									variation,
									false,
									false);

		// If we have a valid sound result and a valid callback
		if( callback != null && result != null && result.SoundScheduled == true )
		{
			// Add the callback to sound variation on finish event
			result.ActingVariation.SoundFinished += callback;
		}
	}

	/// <summary>
	/// The unsubscribe runs first and takes no group, so it is not limited to soundGroup; the stop
	/// then halts every playing instance of soundGroup.
	/// </summary>
	void StopSfx(string soundGroup)
	{
		// Unsubscribe from all clips that have callback and stop playback
		MasterAudio.UnsubscribeFromAllVariations();
		MasterAudio.StopAllOfSound(soundGroup);
	}

	float GetSfxLength(string soundGroup, string variation)
	{
		return MasterAudio.GetVariationLength(soundGroup, variation);
	}
}
