/// <summary>
/// Holds compile-time constants for the quest screens. The integers cover the quest count per hub,
/// a character speed, character, tile and off-screen chest offsets, and frame rates for each
/// character and chest animation. The strings are animation keys, two single-letter prefixes "M"
/// and "F", and frame-name prefixes for the character states and chest frames. The class has no
/// state or methods, so each value is fixed at compile time and copied into any code that uses it,
/// which then needs recompiling after a change.
/// </summary>
public class kQuests {
	public const int TOTAL_QUEST_COUNT_PER_HUB = 10;

	public const int CHARACTER_SPEED = 120;

	public const int CHARACTER_OFFSET_X = 4;

	public const int CHARACTER_OFFSET_Y = 28;

	public const int TILE_OFFSET = 15;

	public const int CHEST_OUT_OF_SCREEN_OFFSET = 400;

	public const string CHARACTER_WALKING_ANIMATION = "CHARACTER_WALKING_ANIMATION";

	public const string LOWER_HUD_ANIMATION = "LOWER_HUD_ANIMATION";

	public const string GOLD_DROP_ANIMATION = "GOLD_DROP_ANIMATION";

	public const string EXP_DROP_ANIMATION = "EXP_DROP_ANIMATION";

	public const string HUB_COMPLETION_CHEST_ANIMATION = "HUB_COMPLETION_CHEST_ANIMATION";

	public const string MALE_CHARACTER_PREFIX = "M";

	public const string FEMALE_CHARACTER_PREFIX = "F";

	public const string CHARACTER_STILL_BREATHING_PREFIX = "_Still_Breathing_";

	public const string CHARACTER_STILL_SCRATCHING_PREFIX = "_Still_Scratching_";

	public const string CHARACTER_FRONT_RUN_PREFIX = "_Front_Run_";

	public const string CHARACTER_BACK_RUN_PREFIX = "_Back_Run_";

	public const string CHARACTER_QUEST_ATTEMPT_PREFIX = "_Quest_Attempt_";

	public const string CHARACTER_POST_QUEST_ATTEMPT_PREFIX = "_Job_1_";

	public const string CHARACTER_QUEST_ATTEMPT_2_PREFIX = "_Job_2_";

	public const string CHARACTER_QUEST_CELEBRATION_PREFIX = "_Celebration_";

	public const string REWARD_CHEST_DROP_FRONT_PREFIX = "chestFrontFrame_";

	public const string REWARD_CHEST_DROP_BACK_PREFIX = "chestBackFrame_";

	public const string HUB_COMPLETION_CHEST_PREFIX = "ChestFrame_";

	public const int CHARACTER_STILL_BREATHING_FRAME_RATE = 5;

	public const int CHARACTER_STILL_SCRATCHING_FRAME_RATE = 5;

	public const int CHARACTER_FRONT_RUN_FRAME_RATE = 12;

	public const int CHARACTER_BACK_RUN_FRAME_RATE = 12;

	public const int CHARACTER_POST_QUEST_ATTEMPT_FRAME_RATE = 7;

	public const int CHARACTER_QUEST_ATTEMPT_FRAME_RATE = 12;

	public const int CHARACTER_QUEST_ATTEMPT_2_FRAME_RATE = 7;

	public const int CHARACTER_QUEST_CELEBRATION_FRAME_RATE = 7;

	public const int REWARD_CHEST_DROP_FRAME_RATE = 10;

	public const int HUB_COMPLETION_CHEST_FRAME_RATE = 6;
}
