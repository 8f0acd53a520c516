/// <summary>
/// Holds the names and timings that cAudio hands to the MasterAudio library: one playlist
/// controller and its playlists, sound group names, and variation names within the hero slash,
/// battle skill, intro story and tutorial groups. It also holds the intro and tutorial delay
/// values. Playback code looks these up by string, so each value must equal the name set up for the
/// audio objects. The constant's own name can differ from its value, as GROUP_GOAL_COMPLETION does.
/// </summary>
public static class kAudio
{
	// ==================================================================

	// Background music playlist controller
	public const string PLAYLIST_CONTROLLER_BGM 			= "PlaylistController";

	// Background music playlists
	public const string PLAYLIST_ALTAR 						= "Altar";
	/// <summary>
	/// Each playlist name, Altar above included, is switched onto the single BGM controller by one
	/// PlayBgm wrapper in cAudio.
	/// </summary>
	public const string PLAYLIST_BATTLE 					= "Battle";
	public const string PLAYLIST_ISOMAP 					= "Isomap";
	public const string PLAYLIST_LOADING 					= "Loading";
	public const string PLAYLIST_QUEST 						= "Quest";
	public const string PLAYLIST_RAID 						= "Raid";

	// ==================================================================

	// Group sound effect
	public const string GROUP_BATTLE_HIT 					= "BattleHit";
	/// <summary>
	/// Battle sound group names. BattleSkill and BattleHeroSlashes are played with one of the
	/// variation names below, while the army slash, the defend sound and their echoes are separate
	/// groups played without one.
	/// </summary>
	public const string GROUP_BATTLE_HIT_ECHO 				= "BattleHitEcho";
	public const string GROUP_BATTLE_LOSS 					= "BattleLoss";
	public const string GROUP_BATTLE_SKILL 					= "BattleSkill";
	public const string GROUP_BATTLE_WIN 					= "BattleWin";
	public const string GROUP_BATTLE_ARMY_SLASH 			= "BattleArmySlash";
	public const string GROUP_BATTLE_ARMY_SLASH_ECHO 		= "BattleArmySlashEcho";
	public const string GROUP_BATTLE_DEFEND 				= "BattleDefend";
	public const string GROUP_BATTLE_DEFEND_ECHO 			= "BattleDefendEcho";
	public const string GROUP_BATTLE_CARD_SWOOSH 			= "BattleCardSwoosh";
	public const string GROUP_BATTLE_HERO_SLASHES 			= "BattleHeroSlashes";

	/// <summary>
	/// Variations inside BattleHeroSlashes, one per element; the same element order of arcane,
	/// fire, strength and ice is repeated below for the echoes.
	/// </summary>
	public const string VARIATION_BATTLE_SLASH_ARCANE 			= "HeroArcaneSlash";
	public const string VARIATION_BATTLE_SLASH_FIRE 			= "HeroFireSlash";
	public const string VARIATION_BATTLE_SLASH_STRENGTH 		= "HeroStrengthSlash";
	public const string VARIATION_BATTLE_SLASH_ICE 				= "HeroIceSlash";

	/// <summary>
	/// Echo variations live in the same BattleHeroSlashes group as the plain slashes, so stopping
	/// that group would cut both.
	/// </summary>
	public const string VARIATION_BATTLE_SLASH_ARCANE_ECHO 		= "HeroArcaneSlashEcho";
	public const string VARIATION_BATTLE_SLASH_FIRE_ECHO 		= "HeroFireSlashEcho";
	public const string VARIATION_BATTLE_SLASH_STRENGTH_ECHO 	= "HeroStrengthSlashEcho";
	public const string VARIATION_BATTLE_SLASH_ICE_ECHO 		= "HeroIceSlashEcho";
	
	/// <summary>
	/// General sound group names. Each is played by one cAudio wrapper without a variation, except
	/// IntroStory and Tutorial, whose clips are picked by the variation names further down.
	/// </summary>
	public const string GROUP_BUTTON_PRESS 					= "ButtonPress";
	public const string GROUP_BUY_SOLDIER 					= "BuySoldier";
	public const string GROUP_CARD_SWOOSH 					= "CardSwoosh";
	public const string GROUP_CHAMPION_SELECTION 			= "ChampionSelection";
	public const string GROUP_COINS 						= "Coins";
	public const string GROUP_DAILY_BONUS 					= "DailyBonus";
	public const string GROUP_DO_QUEST 						= "DoQuest";
	public const string GROUP_ENHANCEMENT 					= "Enhancement";
	public const string GROUP_ENHANCE_STEP_1 				= "EnhanceStep1";
	public const string GROUP_ENHANCE_STEP_2 				= "EnhanceStep2";
	public const string GROUP_EVOLUTION_RESULT 				= "EvolutionResult";
	public const string GROUP_EVOLVE_STEP_1				 	= "EvolveStep1";
	public const string GROUP_EVOLVE_STEP_2 				= "EvolveStep2";
	public const string GROUP_FARMING 						= "Farming";
	/// <summary>
	/// cAudio has stop wrappers for Footsteps, PotionDrink, IntroStory and Tutorial, and it stops
	/// CardSwoosh before each replay.
	/// </summary>
	public const string GROUP_FOOTSTEPS 					= "Footsteps";
	public const string GROUP_GIFT_SENT					 	= "GiftSent";
	public const string GROUP_INTRO_STORY 					= "IntroStory";
	public const string GROUP_MAIL_SENT 					= "MailSent";
	public const string GROUP_MISSION_MASTERED 				= "MissionMastered";
	public const string GROUP_NOTIFICATION 					= "Notification";
	public const string GROUP_OPEN_GIFT 					= "OpenGift";
	public const string GROUP_POTION_DRINK 					= "PotionDrink";
	public const string GROUP_QUEST_ATTEMPT 				= "QuestAttempt";
	public const string GROUP_QUEST_CHEST_FALL 				= "QuestChestFall";
	public const string GROUP_QUEST_CHEST_DROP 				= "QuestChestDrop";
	public const string GROUP_QUEST_COIN_BAG 				= "QuestCoinBag";
	public const string GROUP_QUEST_GET_HERO 				= "QuestGetHero";
	public const string GROUP_REVIVE_FARM					= "ReviveFarm";
	public const string GROUP_SUMMMON 						= "Summon";
	public const string GROUP_TUTORIAL 						= "Tutorial";
	public const string GROUP_USER_LEVEL_UP 				= "UserLevelUp";
	public const string GROUP_VAULT_TRANSACTION 			= "VaultTransaction";
	/// <summary>
	/// The constant is named GOAL_COMPLETION, but the group name passed on is GoalComplete;
	/// likewise GROUP_SUMMMON passes Summon.
	/// </summary>
	public const string GROUP_GOAL_COMPLETION 				= "GoalComplete";
	public const string GROUP_HUB_COMPLETION 				= "HubCompletion";
	public const string GROUP_HUB_COMPLETION_REWARD_GEMS 	= "HubCompletionRewardGems";
	public const string GROUP_HUB_COMPLETION_REWARD_ITEM 	= "HubCompletionRewardItem";

	// Variation intro audio
	public const string VARIATION_INTRO_SCREEN_1 			= "IntroScreen1";
	public const string VARIATION_INTRO_SCREEN_2 			= "IntroScreen2";
	public const string VARIATION_INTRO_SCREEN_3 			= "IntroScreen3";
	public const string VARIATION_INTRO_SCREEN_4 			= "IntroScreen4";
	public const string VARIATION_INTRO_SCREEN_5 			= "IntroScreen5";
	public const string VARIATION_INTRO_SCREEN_6 			= "IntroScreen6";
	
	/// <summary>
	/// An array cannot be const, so this is a static field. PlaySfxIntroStory indexes it with
	/// screenIndex, mapping 0 to IntroScreen1 through 5 to IntroScreen6. Reordering the entries
	/// changes which clip each screen plays, and adding a seventh entry widens the valid index
	/// range to 0 to 6.
	/// </summary>
	public static string[] VARIATION_INTRO_SCREENS = new string[] { 
																		VARIATION_INTRO_SCREEN_1,
																		VARIATION_INTRO_SCREEN_2,
																		VARIATION_INTRO_SCREEN_3,
																		VARIATION_INTRO_SCREEN_4,
																		VARIATION_INTRO_SCREEN_5,
																		VARIATION_INTRO_SCREEN_6
																	};

	/// <summary>
	/// Variations of the Tutorial group. GetSfxTutorialLength expects one of these names, since it
	/// asks for that variation's length within GROUP_TUTORIAL.
	/// </summary>
	public const string VARIATION_TUTORIAL_ASSISTANT_INTRO 	= "TutorialAssistantIntro";
	public const string VARIATION_TUTORIAL_WAR_IS_COMING 	= "TutorialWarIsComing";
	public const string VARIATION_TUTORIAL_PLANT_CROP 		= "TutorialPlantCrop";
	public const string VARIATION_TUTORIAL_CROP_PLANTED 	= "TutorialCropPlanted";
	public const string VARIATION_TUTORIAL_COLLECT_COINS 	= "TutorialCollectCoins";
	public const string VARIATION_TUTORIAL_SELECT_SOLDIER 	= "TutorialSelectSoldier";
	public const string VARIATION_TUTORIAL_SELECT_WEAPON 	= "TutorialSelectWeapon";
	public const string VARIATION_TUTORIAL_SELECT_QUEST 	= "TutorialSelectQuest";
	public const string VARIATION_TUTORIAL_GO_TO_ALTAR 		= "TutorialGoToAltar";
	public const string VARIATION_TUTORIAL_ASSIGN_CHAMPION 	= "TutorialAssignChampion";
	public const string VARIATION_TUTORIAL_CLOSE_ALTAR 		= "TutorialCloseAltar";
	public const string VARIATION_TUTORIAL_ATTACK 			= "TutorialAttack";
	public const string VARIATION_TUTORIAL_SCOUT 			= "TutorialScout";
	public const string VARIATION_TUTORIAL_BATTLE 			= "TutorialBattle";
	public const string VARIATION_TUTORIAL_BATTLE_COMPLETE 	= "TutorialBattleComplete";

	/// <summary>
	/// Variations of BattleSkill, one per PlaySfxBattleSkill wrapper in cAudio.
	/// </summary>
	public const string VARIATION_BATTLE_SKILL_BLADE_FURY 	= "BattleBladeFury";
	public const string VARIATION_BATTLE_SKILL_BUFF_PROC 	= "BattleBuffProc";
	public const string VARIATION_BATTLE_SKILL_CRIPPLE 		= "BattleCripple";
	public const string VARIATION_BATTLE_SKILL_FATAL_WIND 	= "BattleFatalWind";
	public const string VARIATION_BATTLE_SKILL_FIRE_LUST 	= "BattleFireLust";
	public const string VARIATION_BATTLE_SKILL_FIRE_STRIKE 	= "BattleFireStrike";
	public const string VARIATION_BATTLE_SKILL_FROST_BITE 	= "BattleFrostBite";
	public const string VARIATION_BATTLE_SKILL_HEALING_WAVE = "BattleHealingWave";
	public const string VARIATION_BATTLE_SKILL_HELL_FIRE 	= "BattleHellFire";
	public const string VARIATION_BATTLE_SKILL_HEROIC_STRIKE= "BattleHeroicStrike";
	public const string VARIATION_BATTLE_SKILL_ICE_STORM 	= "BattleIceStorm";
	public const string VARIATION_BATTLE_SKILL_LIFE_STEAL 	= "BattleLifeSteal";

	// Audio start and stop delay
	public const float INTRO_STORY_AUDIO_START_DELAY 		= 0.5f;
	/// <summary>
	/// PlaySfxIntroStory passes the intro start delay above to PlaySfx as startDelay, so each intro
	/// screen clip is scheduled 0.5 later than the call.
	/// </summary>
	public const float INTRO_STORY_AUDIO_END_DELAY 			= 0.5f;
	public const float TUTORIAL_AUDIO_START_DELAY 			= 0.5f;
	public const float TUTORIAL_AUDIO_LENGTH 				= 5.0f;
}
