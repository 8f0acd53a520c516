/*
 * Maps image keys to texture names for each language. Each key is a KEY_IMG constant joined with a
 * SystemLanguage value; in string concatenation the enum value becomes its name, so
 * KEY_IMG_SUCCESS plus English gives "KEY_IMG_SUCCESSEnglish". KEY_IMG_NOT_FOUND carries no
 * language suffix.
 */
using System.Collections.Generic;
using UnityEngine;

public static class gLocaleImages {


	/// <summary>
	/// Base keys; callers append a SystemLanguage to all of them except KEY_IMG_NOT_FOUND.
	/// </summary>
	public const string KEY_IMG_NOT_FOUND = "KEY_IMG_NOT_FOUND";
	public const string KEY_IMG_LEVELUP_TITLE = "KEY_IMG_LEVELUP_TITLE";
	public const string KEY_IMG_NO_HEROES_AVAILABLE = "KEY_IMG_NO_HEROES_AVAILABLE";
	public const string KEY_IMG_SUMMONED = "KEY_IMG_SUMMONED";
	public const string KEY_IMG_BATTLE_WON = "KEY_IMG_BATTLE_WON";
	public const string KEY_IMG_BATTLE_LOSS = "KEY_IMG_BATTLE_LOSS";
	public const string KEY_IMG_QUEST_COMPLETED = "KEY_IMG_QUEST_COMPLETED";
	public const string KEY_IMG_SUCCESS = "KEY_IMG_SUCCESS";
	public const string KEY_IMG_GAME_NAME = "KEY_IMG_GAME_NAME";

	/// <summary>
	/// Only English and Chinese entries exist, so a lookup for any other language finds no key.
	/// readonly stops the field being reassigned, but entries can still be added or changed.
	/// </summary>
	public static readonly Dictionary<string, string> textureNames = new Dictionary<string, string> () {

		{ KEY_IMG_NOT_FOUND, "LANG_IMG_NOT_FOUND"},
		{ KEY_IMG_LEVELUP_TITLE + SystemLanguage.English, "LANG_ENGLISH_IMG_LEVELUP_TITLE"},
		{ KEY_IMG_LEVELUP_TITLE + SystemLanguage.Chinese, "LANG_CHINESE_IMG_LEVELUP_TITLE"},
		{ KEY_IMG_NO_HEROES_AVAILABLE + SystemLanguage.English, "LANG_ENGLISH_IMG_NO_HEROES_AVAILABLE"},
		{ KEY_IMG_NO_HEROES_AVAILABLE + SystemLanguage.Chinese, "LANG_CHINESE_IMG_NO_HEROES_AVAILABLE"},
		{ KEY_IMG_SUMMONED + SystemLanguage.Chinese, "LANG_CHINESE_IMG_SUMMONED"},
		{ KEY_IMG_SUMMONED + SystemLanguage.English, "LANG_ENGLISH_IMG_SUMMONED"},
		{ KEY_IMG_BATTLE_WON + SystemLanguage.Chinese, "LANG_CHINESE_IMG_TITLE_WON"},
		{ KEY_IMG_BATTLE_WON + SystemLanguage.English, "LANG_ENGLISH_IMG_TITLE_WON"},
		{ KEY_IMG_BATTLE_LOSS + SystemLanguage.Chinese, "LANG_CHINESE_IMG_TITLE_LOSS"},
		{ KEY_IMG_BATTLE_LOSS + SystemLanguage.English, "LANG_ENGLISH_IMG_TITLE_LOSS"},

		{ KEY_IMG_QUEST_COMPLETED + SystemLanguage.Chinese, "LANG_CHINESE_IMG_QUEST_COMPLETED"},
		{ KEY_IMG_QUEST_COMPLETED + SystemLanguage.English, "LANG_ENGLISH_IMG_QUEST_COMPLETED"},
		{ KEY_IMG_SUCCESS + SystemLanguage.Chinese, "LANG_CHINESE_IMG_SUCCESS" },
		{ KEY_IMG_SUCCESS + SystemLanguage.English, "LANG_ENGLISH_IMG_SUCCESS" },
		{ KEY_IMG_GAME_NAME + SystemLanguage.Chinese, "LANG_CHINESE_GAME_NAME" },
		{ KEY_IMG_GAME_NAME + SystemLanguage.English, "LANG_ENGLISH_GAME_NAME" },

	};
}
