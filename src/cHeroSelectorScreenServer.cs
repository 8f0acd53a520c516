/*
 * Sends the champion-assignment request and applies the reply to the player's five champion slots.
 * AssignChampion records the chosen instance ID and issues a GET whose path carries the game's
 * UniqueId, the slot designation and the instance ID. On the success code, AssignChampionComplete
 * clears every slot, refills each one from the reply's slot map and notes which hero was the one
 * just chosen. It then passes that hero's ChampionType to the selector screen and to the goals
 * update.
 */
using System;
using System.Collections.Generic;

public class cHeroSelectorScreenServer : Singleton<cHeroSelectorScreenServer>
{
	protected cHeroSelectorScreenServer()
	{
	}

	public void AssignChampion(string designation, string heroInstanceID)
	{
		// Kept so the reply handler can tell which returned slot holds the hero just chosen.
		this.instanceID = heroInstanceID;
		// Path is the prefix followed by UniqueId, designation and heroInstanceID, separated by
		// slashes.
		string url = "altar_of_heroes/assign_champion/" + Singleton<cData>.Instance.GameData.UniqueId + "/" + designation + "/" + heroInstanceID;
		Singleton<cServer>.Instance.SendGetRequest(url, new cServer.CallBackSuccessDelegate(this.AssignChampionComplete), new cServer.CallBackErrorDelegate(this.AssignChampionFailed), kServer.REQUEST_TYPE.None, false);
	}

	public void AssignChampionComplete(Dictionary<string, object> responseDict)
	{
		// The loader shown by AssignHero is hidden before the result is checked, so a reply with
		// any other code still clears it but leaves the selector open.
		Singleton<BRIVAVIKLoader>.Instance.Hide();
		string @string = GenericHelper.GetString("i8", responseDict);
		if (@string != null && @string.Equals("5005"))
		{
			Dictionary<string, object> dictionary = GenericHelper.GetDictionary("i2007", responseDict);
			// Every slot is emptied first so a hero moved from one slot to another does not stay
			// in both; slots missing from the reply stay null.
			if (Singleton<cData>.Instance.PlayerData.LeftGuardian != null)
			{
				Singleton<cData>.Instance.PlayerData.LeftGuardian.RemoveChampion();
				Singleton<cData>.Instance.PlayerData.LeftGuardian = null;
			}
			if (Singleton<cData>.Instance.PlayerData.LeftHand != null)
			{
				Singleton<cData>.Instance.PlayerData.LeftHand.RemoveChampion();
				Singleton<cData>.Instance.PlayerData.LeftHand = null;
			}
			if (Singleton<cData>.Instance.PlayerData.Leader != null)
			{
				Singleton<cData>.Instance.PlayerData.Leader.RemoveChampion();
				Singleton<cData>.Instance.PlayerData.Leader = null;
			}
			if (Singleton<cData>.Instance.PlayerData.RightHand != null)
			{
				Singleton<cData>.Instance.PlayerData.RightHand.RemoveChampion();
				Singleton<cData>.Instance.PlayerData.RightHand = null;
			}
			if (Singleton<cData>.Instance.PlayerData.RightGuardian != null)
			{
				Singleton<cData>.Instance.PlayerData.RightGuardian.RemoveChampion();
				Singleton<cData>.Instance.PlayerData.RightGuardian = null;
			}
			// Each designation key fills the slot with the matching index: LeftGuardian 0,
			// LeftHand 1, Leader 2, RightHand 3, RightGuardian 4. This is the same order
			// AssignHero uses to map championType.
			string string2 = GenericHelper.GetString("i2003", dictionary);
			string string3 = GenericHelper.GetString("i2001", dictionary);
			string string4 = GenericHelper.GetString("i2005", dictionary);
			string string5 = GenericHelper.GetString("i2002", dictionary);
			string string6 = GenericHelper.GetString("i2004", dictionary);
			if (string2 != null)
			{
				Singleton<cData>.Instance.PlayerData.LeftGuardian = GenericHelper.GetValue<string, mHero>(Singleton<cData>.Instance.PlayerData.HeroDictionary, string2);
				Singleton<cData>.Instance.PlayerData.LeftGuardian.AssignChampion(0);
				if (this.instanceID.Equals(string2))
				{
					this.assignedChampion = Singleton<cData>.Instance.PlayerData.LeftGuardian;
				}
			}
			if (string3 != null)
			{
				Singleton<cData>.Instance.PlayerData.LeftHand = GenericHelper.GetValue<string, mHero>(Singleton<cData>.Instance.PlayerData.HeroDictionary, string3);
				Singleton<cData>.Instance.PlayerData.LeftHand.AssignChampion(1);
				if (this.instanceID.Equals(string3))
				{
					this.assignedChampion = Singleton<cData>.Instance.PlayerData.LeftHand;
				}
			}
			if (string4 != null)
			{
				Singleton<cData>.Instance.PlayerData.Leader = GenericHelper.GetValue<string, mHero>(Singleton<cData>.Instance.PlayerData.HeroDictionary, string4);
				Singleton<cData>.Instance.PlayerData.Leader.AssignChampion(2);
				if (this.instanceID.Equals(string4))
				{
					this.assignedChampion = Singleton<cData>.Instance.PlayerData.Leader;
				}
			}
			if (string5 != null)
			{
				Singleton<cData>.Instance.PlayerData.RightHand = GenericHelper.GetValue<string, mHero>(Singleton<cData>.Instance.PlayerData.HeroDictionary, string5);
				Singleton<cData>.Instance.PlayerData.RightHand.AssignChampion(3);
				if (this.instanceID.Equals(string5))
				{
					this.assignedChampion = Singleton<cData>.Instance.PlayerData.RightHand;
				}
			}
			if (string6 != null)
			{
				Singleton<cData>.Instance.PlayerData.RightGuardian = GenericHelper.GetValue<string, mHero>(Singleton<cData>.Instance.PlayerData.HeroDictionary, string6);
				Singleton<cData>.Instance.PlayerData.RightGuardian.AssignChampion(4);
				if (this.instanceID.Equals(string6))
				{
					this.assignedChampion = Singleton<cData>.Instance.PlayerData.RightGuardian;
				}
			}
			// Both calls receive the ChampionType of the hero just chosen, which is the slot index
			// it was placed in.
			Singleton<cAudio>.Instance.PlaySfxChampionSelection();
			Singleton<cHeroSelectorScreen>.Instance.CloseAndReloadChampions(this.assignedChampion.ChampionType);
			Singleton<cGoalsUpdate>.Instance.Update_GOAL_CHAMPION_ASSIGNMENT(this.assignedChampion.ChampionType);
		}
	}

	public void AssignChampionFailed()
	{
	}

	private const string ASSIGN_URL_STRING = "altar_of_heroes/assign_champion/";

	/// <summary>
	/// Instance ID from the latest AssignChampion call.
	/// </summary>
	private string instanceID;

	/// <summary>
	/// Hero whose slot matched instanceID in a successful reply.
	/// </summary>
	private mHero assignedChampion;
}
