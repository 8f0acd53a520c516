/*
 * Holds the raid opponent list and coordinates the raids screen. Open creates the cache if needed
 * and opens cRaidsView, which either reuses cached entries or asks cRaidsServer for a fresh list.
 * The server response comes back through LoadFreshRaidList, which rebuilds the cache and hands it
 * to the view. Close can keep the cache for the next Open.
 */
using System.Collections.Generic;
using UnityEngine;

public class cRaids : Singleton<cRaids>
{
	/// <summary>
	/// Caps the number of entries built here; cRaidsView.LoadRaidList uses the same cap, so its
	/// grid needs at least this many cells.
	/// </summary>
	public int MAX_COUNT = 20;

	public bool isOpen;

	/// <summary>
	/// Keyed by opponent name. It is null until Open runs and again after Close clears it.
	/// </summary>
	private Dictionary<string, mRaidsListItem> raidsListDict;

	public cRaids()
	{
	}

	public Dictionary<string, mRaidsListItem> RaidsListDict
	{
		get
		{
			return this.raidsListDict;
		}
		set
		{
			this.raidsListDict = value;
		}
	}

	public void Open()
	{
		this.isOpen = true;
		// cRaidsView.Open reads RaidsListDict.Count straight away, so the dictionary must exist
		// before the view opens.
		if (this.raidsListDict == null)
		{
			this.raidsListDict = new Dictionary<string, mRaidsListItem>();
		}
		Singleton<cRaidsView>.Instance.Open();
	}

	public void AttackBtnClicked(string playerName)
	{
		// Passes cRaids' runtime type to PerformBattle along with the opponent name.
		Singleton<cBattle>.Instance.PerformBattle(playerName, Singleton<cRaids>.Instance.GetType());
	}

	public void ScoutBtnClicked(string userName)
	{
		Singleton<cIso>.Instance.GetUserInventory(userName);
	}

	public void LoadFreshRaidList(List<object> raidsList)
	{
		this.GenerateList(raidsList);
		Singleton<cRaidsView>.Instance.LoadRaidList(this.raidsListDict);
	}

	private void GenerateList(List<object> raidsList)
	{
		// A null or empty response returns before Clear, so any earlier entries stay and are shown
		// again by LoadFreshRaidList.
		if (raidsList == null || raidsList.Count == 0)
		{
			return;
		}
		this.raidsListDict.Clear();
		int num = 0;
		// With 35 entries and MAX_COUNT 20, only indexes 0 to 19 are read.
		while (num < raidsList.Count && num < this.MAX_COUNT)
		{
			Dictionary<string, object> dictionary = raidsList[num] as Dictionary<string, object>;
			mRaidsListItem mRaidsListItem = new mRaidsListItem();
			// In tutorial mode "i31" holds a dictionary that is stored on cTutorial, and the name
			// is looked up in it by the user's language. Otherwise "i31" is read as a plain
			// string.
			if (Singleton<cTutorial>.Instance.IsTutorialMode())
			{
				Singleton<cTutorial>.Instance.opponentLocalizedNameDict = GenericHelper.GetDictionary("i31", dictionary);
				mRaidsListItem.Name = GenericHelper.GetStringFromDictionary(Singleton<cTutorial>.Instance.opponentLocalizedNameDict, Singleton<cLocale>.Instance.userLanguage);
			}
			else
			{
				mRaidsListItem.Name = GenericHelper.GetStringFromDictionary(dictionary, "i31");
			}
			mRaidsListItem.ArmySize = GenericHelper.GetInt("i15", dictionary);
			mRaidsListItem.Level = GenericHelper.GetInt("i28", dictionary);
			mRaidsListItem.HonorPointsGain = GenericHelper.GetInt("i3283", dictionary);
			mRaidsListItem.HonorPointsLoss = GenericHelper.GetInt("i3284", dictionary);
			mRaidsListItem.AllianceName = GenericHelper.GetStringFromDictionary(dictionary, "i452");
			mRaidsListItem.IsAttacked = false;
			// Dictionary.Add throws on a repeated name, so names must be unique within one
			// response.
			this.raidsListDict.Add(mRaidsListItem.Name, mRaidsListItem);
			num++;
		}
	}

	public void UpdateHud()
	{
		Singleton<cRaidsView>.Instance.UpdateHud();
	}

	public void Close(bool clearRaidList = true)
	{
		this.isOpen = false;
		// Tutorial mode always drops the cache, so the next Open fetches again.
		if (clearRaidList || Singleton<cTutorial>.Instance.IsTutorialMode())
		{
			this.raidsListDict = null;
		}
		Singleton<cRaidsView>.Instance.Close();
	}
}
