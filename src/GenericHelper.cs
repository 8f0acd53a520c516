using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;

/// <summary>
/// Shared helpers: readers for the keyed dictionaries that server replies and the catalogue are
/// parsed into, sorting of catalogue and inbox lists, time and grade texts, and small UI setters.
/// 
/// Numbers reach the readers as long or double (fastJSON), as int or double (PlistCS) or as text,
/// so they are converted with System.Convert rather than cast; decimals in text use a point
/// whatever the device's culture, hence the invariant culture.
/// </summary>
public static class GenericHelper
{
	#region Dictionary readers

	/// <summary>
	/// The value stored under key, or the type's default (null for classes, 0 for numbers) when the
	/// key is missing. Also called as an extension: dict.GetValue(key).
	/// </summary>
	public static TValue GetValue<TKey, TValue>(this Dictionary<TKey, TValue> dict, TKey key)
	{
		TValue value;
		if (dict.TryGetValue(key, out value))
		{
			return value;
		}
		return default(TValue);
	}

	/// <summary>
	/// Same as GetValue, with the key first like the other readers; null when missing.
	/// </summary>
	public static object GetObject(string key, Dictionary<string, object> dict)
	{
		return GetValue(dict, key);
	}

	/// <summary>
	/// Returns -1 when the key is missing; callers treat -1 as "not sent" (see cData.DEFAULT_INT).
	/// </summary>
	public static int GetInt(string key, Dictionary<string, object> dict)
	{
		object val = GetValue(dict, key);
		if (val != null)
		{
			return Convert.ToInt32(val);
		}
		return -1;
	}

	/// <summary>
	/// Returns -1 when the key is missing, like GetInt; no caller tells a missing float apart, so
	/// the value is chosen to match GetInt.
	/// </summary>
	public static float GetFloat(string key, Dictionary<string, object> dict)
	{
		object val = GetValue(dict, key);
		if (val != null)
		{
			return Convert.ToSingle(val, CultureInfo.InvariantCulture);
		}
		return -1f;
	}

	/// <summary>
	/// Returns false when the key is missing. Accepts bools, numbers (non-zero is true) and the
	/// strings "true"/"false".
	/// </summary>
	public static bool GetBool(string key, Dictionary<string, object> dict)
	{
		object val = GetValue(dict, key);
		if (val != null)
		{
			return Convert.ToBoolean(val);
		}
		return false;
	}

	/// <summary>
	/// Returns null when the key is missing. Numbers are turned into text, since some keys (level
	/// "i28", army size "i15") are read with GetInt in one place and GetString in another.
	/// </summary>
	public static string GetString(string key, Dictionary<string, object> dict)
	{
		object val = GetValue(dict, key);
		if (val != null)
		{
			return Convert.ToString(val, CultureInfo.InvariantCulture);
		}
		return null;
	}

	/// <summary>
	/// GetString with the dictionary first; null when the key is missing.
	/// </summary>
	public static string GetStringFromDictionary(Dictionary<string, object> dict, string key)
	{
		return GetString(key, dict);
	}

	/// <summary>
	/// Returns null when the key is missing or does not hold a dictionary.
	/// </summary>
	public static Dictionary<string, object> GetDictionary(string key, Dictionary<string, object> dict)
	{
		return GetValue(dict, key) as Dictionary<string, object>;
	}

	/// <summary>
	/// Returns null when the key is missing or does not hold a list.
	/// </summary>
	public static List<object> GetList(string key, Dictionary<string, object> dict)
	{
		return GetValue(dict, key) as List<object>;
	}

	/// <summary>
	/// Numbers, numeric text ("5010") and enum values as int. Fractions are rounded, not cut, so a
	/// price of 4.99 * 100 gives 499 (cAnalytics); null, and text that is no number (an empty
	/// price label, which the market views read as "no price"), give 0.
	/// </summary>
	public static int IntValue(object value)
	{
		string text = value as string;
		if (text != null)
		{
			double number;
			return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number) ? Convert.ToInt32(number) : 0;
		}
		return Convert.ToInt32(value);
	}

	public static float FloatValue(object value)
	{
		return Convert.ToSingle(value, CultureInfo.InvariantCulture);
	}

	#endregion

	#region Catalogue and game data

	/// <summary>
	/// Weapons (6), armour (7), boosts (12) and soldiers (21) are held as one counted stack per
	/// item rather than as placed instances: these are the types cMarketServer handles in its
	/// stackable branch.
	/// </summary>
	public static bool IsStackableobject(mIsoObjectExt item)
	{
		return item.ItemType == 6 || item.ItemType == 7 || item.ItemType == 12 || item.ItemType == 21;
	}

	/// <summary>
	/// The skill type of a catalogue skill, looked up by its id ("i3100") in SkillsDictionary.
	/// </summary>
	public static int GetSkillType(int skillId)
	{
		mHeroSkill skill = GetValue(Singleton<cData>.Instance.GameData.SkillsDictionary, skillId.ToString());
		return skill.SkillType;
	}

	public static string DirectoryPath(string directory, string fileName)
	{
		return Path.Combine(directory, fileName);
	}

	/// <summary>
	/// Called after a dialog closes, to drop the assets it loaded.
	/// </summary>
	public static void FreeMemory()
	{
		Resources.UnloadUnusedAssets();
		GC.Collect();
	}

	#endregion

	#region Sorting

	/// <summary>
	/// Market items (mIsoObjectExt values) by unlock level, then coins, then diamonds, lowest first.
	/// </summary>
	public static List<mIsoObjectExt> SortOnLevelsCoinsDiamonds(Dictionary<string, object> items)
	{
		return SortOnLevels(items, delegate(mIsoObjectExt a, mIsoObjectExt b)
		{
			int byCoins = a.Coins.CompareTo(b.Coins);
			return byCoins != 0 ? byCoins : a.Diamonds.CompareTo(b.Diamonds);
		});
	}

	/// <summary>
	/// Market items by unlock level, then diamonds, then coins, lowest first.
	/// </summary>
	public static List<mIsoObjectExt> SortOnLevelsDiamondsCoins(Dictionary<string, object> items)
	{
		return SortOnLevels(items, delegate(mIsoObjectExt a, mIsoObjectExt b)
		{
			int byDiamonds = a.Diamonds.CompareTo(b.Diamonds);
			return byDiamonds != 0 ? byDiamonds : a.Coins.CompareTo(b.Coins);
		});
	}

	/// <summary>
	/// Market items by unlock level, then coins, lowest first.
	/// </summary>
	public static List<mIsoObjectExt> SortOnLevelsCoins(Dictionary<string, object> items)
	{
		return SortOnLevels(items, delegate(mIsoObjectExt a, mIsoObjectExt b)
		{
			return a.Coins.CompareTo(b.Coins);
		});
	}

	static List<mIsoObjectExt> SortOnLevels(Dictionary<string, object> items, Comparison<mIsoObjectExt> samePriceOrder)
	{
		List<mIsoObjectExt> list = new List<mIsoObjectExt>();
		foreach (object item in items.Values)
		{
			list.Add((mIsoObjectExt)item);
		}
		list.Sort(delegate(mIsoObjectExt a, mIsoObjectExt b)
		{
			int byLevel = a.UnlockLevel.CompareTo(b.UnlockLevel);
			return byLevel != 0 ? byLevel : samePriceOrder(a, b);
		});
		return list;
	}

	/// <summary>
	/// Special crates (mCrate values) cheapest first, the order cSummonPanel uses for its crates.
	/// </summary>
	public static List<mCrate> SortCratesOnDiamonds(Dictionary<string, object> crates)
	{
		List<mCrate> list = new List<mCrate>();
		foreach (object crate in crates.Values)
		{
			list.Add((mCrate)crate);
		}
		list.Sort(delegate(mCrate a, mCrate b) { return a.Gems.CompareTo(b.Gems); });
		return list;
	}

	/// <summary>
	/// Inbox messages (mMessage values) newest id first, with cInbox's own comparer.
	/// </summary>
	public static List<mMessage> SortOnMessageId(Dictionary<string, object> messages)
	{
		ArrayList sorted = new ArrayList(messages.Values);
		sorted.Sort(new cInbox.SortBasedOnMsgId());
		List<mMessage> list = new List<mMessage>();
		foreach (mMessage message in sorted)
		{
			list.Add(message);
		}
		return list;
	}

	/// <summary>
	/// News newest timestamp first, with cInbox's own comparer. Returns a new list.
	/// </summary>
	public static List<mNews> SortOnTimestamp(List<mNews> news)
	{
		ArrayList sorted = new ArrayList(news);
		sorted.Sort(new cInbox.SortBasedOnTimestamp());
		List<mNews> list = new List<mNews>();
		foreach (mNews item in sorted)
		{
			list.Add(item);
		}
		return list;
	}

	/// <summary>
	/// Gifts and supplies (mGiftSupply values) best quality first, then soonest expiry. The
	/// directions are chosen: nothing in the code shows them. Expiry is compared as text, as
	/// cGifts.CheckGiftSupplyExpiry compares it.
	/// </summary>
	public static List<mGiftSupply> SortOnQualityExpiry(Dictionary<string, object> gifts)
	{
		List<mGiftSupply> list = GiftList(gifts);
		list.Sort(delegate(mGiftSupply a, mGiftSupply b)
		{
			int byQuality = IntValue(b.Quality).CompareTo(IntValue(a.Quality));
			return byQuality != 0 ? byQuality : a.Expiry.CompareTo(b.Expiry);
		});
		return list;
	}

	/// <summary>
	/// VIP gift packages lowest tier first (the direction is chosen).
	/// </summary>
	public static List<mGiftSupply> SortOnVipTier(Dictionary<string, object> gifts)
	{
		List<mGiftSupply> list = GiftList(gifts);
		list.Sort(delegate(mGiftSupply a, mGiftSupply b) { return IntValue(a.VipTier).CompareTo(IntValue(b.VipTier)); });
		return list;
	}

	static List<mGiftSupply> GiftList(Dictionary<string, object> gifts)
	{
		List<mGiftSupply> list = new List<mGiftSupply>();
		foreach (object gift in gifts.Values)
		{
			list.Add((mGiftSupply)gift);
		}
		return list;
	}

	#endregion

	#region Time and text

	/// <summary>
	/// A regeneration countdown as minutes and seconds, "04:05" for 245; the raids view shows
	/// "00:00" in the same label when nothing is pending.
	/// </summary>
	public static string getTimerStringValue(int seconds)
	{
		return string.Format("{0:00}:{1:00}", seconds / 60, seconds % 60);
	}

	/// <summary>
	/// A duration in localized units with the parts that are not zero, e.g. 5400 gives
	/// "1" + KEY_HOUR + " 30" + KEY_MINS. As in cOffers.GetRemainingTime the number is followed
	/// directly by its label, and the plural label is used above 1.
	/// </summary>
	public static string GetTimeFormat(int seconds)
	{
		string text = string.Empty;
		text = AddTimePart(text, seconds / 86400, "KEY_DAY", "KEY_DAYS");
		text = AddTimePart(text, seconds / 3600 % 24, "KEY_HOUR", "KEY_HOURS");
		text = AddTimePart(text, seconds / 60 % 60, "KEY_MIN", "KEY_MINS");
		return AddTimePart(text, seconds % 60, "KEY_SECOND", "KEY_SECONDS");
	}

	static string AddTimePart(string text, int count, string singularKey, string pluralKey)
	{
		if (count == 0)
		{
			return text;
		}
		string part = count + Singleton<cLocale>.Instance.GetString(count > 1 ? pluralKey : singularKey);
		return text.Length == 0 ? part : text + " " + part;
	}

	/// <summary>
	/// Whole minutes with the localized KEY_MINUTE label, e.g. 300 gives "5" + KEY_MINUTE.
	/// </summary>
	public static string ConvertAndLocalizedSecondsToMinute(int seconds)
	{
		return (seconds / 60) + Singleton<cLocale>.Instance.GetString("KEY_MINUTE");
	}

	/// <summary>
	/// How long ago a server timestamp was, by the game timer, in the largest whole unit: months of
	/// 30 days, days, hours, minutes. Under a minute it reads KEY_JUST_NOW when justNow is set,
	/// else KEY_SECONDS_AGO (seconds have no singular key). The count goes into the FMT_ key of
	/// its unit; which placeholders the texts hold is not in the code, so the keys are chosen from
	/// the FMT_ list in gLocale.
	/// </summary>
	public static string GetTimeString(int timestamp, bool justNow)
	{
		int seconds = Singleton<cData>.Instance.GameData.GameTimer - timestamp;
		int minutes = seconds / 60;
		int hours = minutes / 60;
		int days = hours / 24;
		int months = days / 30;

		if (months > 0)
		{
			return AgoString(months, "KEY_MONTH_AGO", "KEY_MONTHS_AGO", "FMT_MONTH");
		}
		if (days > 0)
		{
			return AgoString(days, "KEY_DAY_AGO", "KEY_DAYS_AGO", "FMT_DAYS");
		}
		if (hours > 0)
		{
			return AgoString(hours, "KEY_HOUR_AGO", "KEY_HOURS_AGO", hours > 1 ? "FMT_HOURS" : "FMT_HOUR");
		}
		if (minutes > 0)
		{
			return AgoString(minutes, "KEY_MINUTE_AGO", "KEY_MINUTES_AGO", "FMT_MINUTES");
		}
		if (justNow)
		{
			return Singleton<cLocale>.Instance.GetString("KEY_JUST_NOW");
		}
		return AgoString(seconds, "KEY_SECONDS_AGO", "KEY_SECONDS_AGO", "FMT_SECONDS");
	}

	static string AgoString(int count, string singularKey, string pluralKey, string fmtKey)
	{
		Dictionary<string, string> fmt = new Dictionary<string, string>();
		fmt.Add(fmtKey, count.ToString());
		return Singleton<cLocale>.Instance.GetStringWithFormat(count > 1 ? pluralKey : singularKey, fmt);
	}

	/// <summary>
	/// The question asked before ignoring a player, naming the player and how long the ignore
	/// lasts (GameData.ChatIgnoreTime, in minutes): in hours when it is whole hours, else in
	/// minutes. The FMT_NAME, FMT_HOURS and FMT_MINUTES placeholders are chosen from gLocale's list.
	/// </summary>
	public static string FormatIgnoreConfirmationString(string userName)
	{
		int minutes = Singleton<cData>.Instance.GameData.ChatIgnoreTime;
		Dictionary<string, string> fmt = new Dictionary<string, string>();
		fmt.Add("FMT_NAME", userName);
		if (minutes >= 60 && minutes % 60 == 0)
		{
			fmt.Add("FMT_HOURS", (minutes / 60).ToString());
			return Singleton<cLocale>.Instance.GetStringWithFormat("KEY_IGNORE_COMFIRM_HOURS", fmt);
		}
		fmt.Add("FMT_MINUTES", minutes.ToString());
		return Singleton<cLocale>.Instance.GetStringWithFormat("KEY_IGNORE_COMFIRM_MINUTES", fmt);
	}

	/// <summary>
	/// The localized grade of the player's reputation as a percentage of its cap.
	/// </summary>
	public static string GetUserReputationGrade()
	{
		mPlayer player = Singleton<cData>.Instance.PlayerData;
		return GetReputationGradeForPercentage(100f * player.Reputation / player.ReputationCap);
	}

	/// <summary>
	/// Grade keys in gLocale's order, highest first.
	/// </summary>
	static readonly string[] reputationGrades =
	{
		gLocale.KEY_GRADE_A_PLUS, gLocale.KEY_GRADE_A, gLocale.KEY_GRADE_A_MINUS,
		gLocale.KEY_GRADE_B_PLUS, gLocale.KEY_GRADE_B, gLocale.KEY_GRADE_B_MINUS,
		gLocale.KEY_GRADE_C_PLUS, gLocale.KEY_GRADE_C, gLocale.KEY_GRADE_C_MINUS,
		gLocale.KEY_GRADE_D_PLUS, gLocale.KEY_GRADE_D, gLocale.KEY_GRADE_D_MINUS
	};

	/// <summary>
	/// The localized grade for a reputation percentage (0 to 100). The bands are chosen: the twelve
	/// grades split 0-100 evenly, so 100 is A+ and under 8.33 is D- (the default minimum raid
	/// reputation of 1 reads D-).
	/// </summary>
	public static string GetReputationGradeForPercentage(float percent)
	{
		int index = reputationGrades.Length - 1 - (int)(percent * reputationGrades.Length / 100f);
		index = Mathf.Clamp(index, 0, reputationGrades.Length - 1);
		return Singleton<cLocale>.Instance.GetString(reputationGrades[index]);
	}

	/// <summary>
	/// Characters refused while a player name is typed. The set is chosen: punctuation and symbols,
	/// among them '/', which would split the name's segment in request URLs.
	/// </summary>
	public static string GetSpecialCharacters()
	{
		return "!@#$%^&*()+=[]{}|\\/:;\"'<>,.?~`";
	}

	/// <summary>
	/// Checked before a recovery email is sent: one '@', something before it, and a dot in the part
	/// after it, no spaces. The pattern is chosen.
	/// </summary>
	public static bool IsEmailAddressValid(string email)
	{
		return Regex.IsMatch(email, @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
	}

	#endregion

	#region NGUI

	/// <summary>
	/// Text colour of a selected tab: the brown cChatView gives a selected tab's button.
	/// </summary>
	public static Color GetSelectedTabTextColor()
	{
		return new Color(0.46f, 0.404f, 0.212f, 1f);
	}

	public static void SetSelectedTabTextColor(UILabel label)
	{
		label.color = GetSelectedTabTextColor();
	}

	/// <summary>
	/// White, the colour cInbox and cChatView reset unselected tab labels to.
	/// </summary>
	public static void SetUnselectedTabTextColor(UILabel label)
	{
		label.color = Color.white;
	}

	/// <summary>
	/// "selectedTab" and "normalTab" are the tab sprites the markets use (cArmyMarket, cBase).
	/// </summary>
	public static void SelectTab(UIButton tab, UILabel label)
	{
		tab.normalSprite = "selectedTab";
		SetSelectedTabTextColor(label);
	}

	public static void UnSelectTab(UIButton tab, UILabel label)
	{
		tab.normalSprite = "normalTab";
		SetUnselectedTabTextColor(label);
	}

	/// <summary>
	/// Marks a price the player cannot pay. Red, as cRequiredItemView marks a score that is short;
	/// callers set the label back to white when the price can be paid.
	/// </summary>
	public static void SetLessCurrencyTextColor(UILabel label)
	{
		label.color = Color.red;
	}

	/// <summary>
	/// The factor that fits an image of width by height inside a box, keeping its proportions;
	/// callers multiply the image's localScale by it. With shrinkOnly an image already inside the
	/// box keeps its size. What the flag means is inferred: the callers that pass false include
	/// cIsoInfoView, which fits an image into a box larger than its slot.
	/// </summary>
	public static float GetImageScale(float boxWidth, float boxHeight, float width, float height, bool shrinkOnly = false)
	{
		float scale = Mathf.Min(boxWidth / width, boxHeight / height);
		if (shrinkOnly && scale > 1f)
		{
			return 1f;
		}
		return scale;
	}

	/// <summary>
	/// Draws a hero portrait through a mask: the target is given the masking shader. The mask
	/// widget and the portrait offset are what that shader samples; the stand-in widgets carry no
	/// material to hand them to, so here they stay with the caller's widgets.
	/// </summary>
	public static void MaskTexture(UITexture target, UITexture mask, Vector2 offset, Shader shader)
	{
		target.shader = shader;
	}

	public static void SetLocalPositionX(Transform transform, float x)
	{
		Vector3 position = transform.localPosition;
		position.x = x;
		transform.localPosition = position;
	}

	public static void SetLocalPositionY(Transform transform, float y)
	{
		Vector3 position = transform.localPosition;
		position.y = y;
		transform.localPosition = position;
	}

	#endregion

	#region Iso (tk2d)

	/// <summary>
	/// A text mesh on a new object named after the text; callers place it, set its layer and
	/// Commit it.
	/// </summary>
	public static tk2dTextMesh createLabel(string text, tk2dFontData font, float scale)
	{
		tk2dTextMesh label = new GameObject(text).AddComponent<tk2dTextMesh>();
		label.font = font;
		label.text = text;
		label.scale = new Vector3(scale, scale, scale);
		return label;
	}

	public static tk2dClippedSprite createClippedSprite(string name, string spriteName, tk2dSpriteCollectionData collection)
	{
		tk2dClippedSprite sprite = new GameObject(name).AddComponent<tk2dClippedSprite>();
		sprite.SetSprite(collection, spriteName);
		return sprite;
	}

	/// <summary>
	/// Turns on every renderer under the object, for effects whose renderers were switched off.
	/// </summary>
	public static void SetVisible(GameObject go)
	{
		foreach (Renderer renderer in go.GetComponentsInChildren<Renderer>(true))
		{
			renderer.enabled = true;
		}
	}

	public static float RadianToDegree(float radian)
	{
		return radian * Mathf.Rad2Deg;
	}

	#endregion
}
