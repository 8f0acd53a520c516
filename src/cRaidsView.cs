/*
 * Builds and drives the raids popup: it loads the "Raids" prefab, fills the header and player
 * stats, switches between the raids and war tabs, and fills a fixed pool of grid cells from
 * cRaids' cached list. Opening either fills the grid from the cache or requests data from
 * cRaidsServer, which later calls LoadRaidList. Closing restores the HUD and destroys the prefab,
 * except during the tutorial before a scout target is picked.
 */
using System;
using System.Collections.Generic;
using DebugUtility;
using UnityEngine;

public class cRaidsView : Singleton<cRaidsView>
{
	public enum CurrentTab
	{
		None,
		Raids,
		War
	}

	/// <summary>
	/// Set in Open and cleared in Close. Every other method dereferences it, so they only work
	/// while the popup exists.
	/// </summary>
	private rRaidsView rRaidsView;

	/// <summary>
	/// Kept on the singleton between opens. The tab handlers skip their work when this already
	/// matches.
	/// </summary>
	public cRaidsView.CurrentTab currentTab;

	public cRaidsView()
	{
	}

	public void Initialize()
	{
		Singleton<cLocale>.Instance.SetLabelString("KEY_RAIDS", this.rRaidsView.raidsTitleLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_RAIDS", this.rRaidsView.raidsBtnLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_WAR", this.rRaidsView.warsBtnLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_WAR_COMING_SOON", this.rRaidsView.warComingSoonLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_NO_OPPONENTS", this.rRaidsView.noOpponensfoundLbl);
		this.rRaidsView.raidsBtn.normalSprite = "tab2";
		this.UpdateHud();
	}

	public void UpdateHud()
	{
		this.rRaidsView.healthLbl.text = Singleton<cData>.Instance.PlayerData.Health.ToString();
		this.rRaidsView.staminaLbl.text = Singleton<cData>.Instance.PlayerData.Stamina + "/" + Singleton<cData>.Instance.PlayerData.StaminaCap;
		this.rRaidsView.levelLbl.text = Singleton<cData>.Instance.PlayerData.Level.ToString();
		float num = Singleton<cData>.Instance.GameData.ExpToNextLevel - Singleton<cData>.Instance.GameData.ExpCurrentLevel;
		float num2 = Singleton<cData>.Instance.PlayerData.Experience - Singleton<cData>.Instance.GameData.ExpCurrentLevel;
		this.rRaidsView.armySizeLbl.text = Singleton<cData>.Instance.PlayerData.ArmyCount.ToString();
		this.UpdateStaminaTimer();
	}

	/// <summary>
	/// Called from cRaids.Open after the cache is ensured non-null.
	/// </summary>
	public void Open()
	{
		Singleton<cHUD>.Instance.DisableHud(false);
		Singleton<cIso>.Instance.isUIOpen = true;
		GameObject gameObject = UnityEngine.Object.Instantiate(Resources.Load("Raids")) as GameObject;
		// Going back through the view stack closes through cRaids with the cache cleared.
		Singleton<cViewStack>.Instance.PushView(gameObject, delegate
		{
			Singleton<cRaids>.Instance.Close(true);
		});
		gameObject.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
		gameObject.transform.localPosition = Vector3.zero;
		gameObject.transform.localScale = Vector3.one;
		this.rRaidsView = gameObject.GetComponent<rRaidsView>();
		this.raidsTabClicked();
		// The grid stays hidden until LoadRaidList runs, so no empty cells flash while the server
		// request is pending.
		NGUITools.SetActive(this.rRaidsView.grid.gameObject, false);
		Singleton<cRaidsView>.Instance.Initialize();
		// An empty cache triggers a server fetch. Otherwise the cached entries are shown without a
		// request.
		if (Singleton<cRaids>.Instance.RaidsListDict.Count < 1)
		{
			Singleton<cRaidsServer>.Instance.getRaidList();
		}
		else
		{
			this.LoadRaidList(Singleton<cRaids>.Instance.RaidsListDict);
		}
		Singleton<cLevelUp>.Instance.CheckForLevelUp();
	}

	public void LoadRaidList(Dictionary<string, mRaidsListItem> raidsList)
	{
		NGUITools.SetActive(this.rRaidsView.grid.gameObject, true);
		// Cells are reused by index. The grid must already contain at least MAX_COUNT children, or
		// childList[num] goes out of range.
		List<Transform> childList = this.rRaidsView.grid.GetChildList();
		int num = 0;
		if (raidsList.Count == 0)
		{
			NGUITools.SetActive(this.rRaidsView.emptyRaidImage.gameObject, true);
		}
		foreach (KeyValuePair<string, mRaidsListItem> current in raidsList)
		{
			// Stops after index MAX_COUNT - 1, the same cap cRaids uses.
			if (num > Singleton<cRaids>.Instance.MAX_COUNT - 1)
			{
				break;
			}
			mRaidsListItem value = current.Value;
			rRaidsCell component = childList[num].gameObject.GetComponent<rRaidsCell>();
			component.playerName = value.Name;
			component.playerNameLbl.text = value.Name;
			component.armySizeLbl.text = value.ArmySize.ToString();
			component.levelLbl.text = value.Level.ToString();
			component.honorPointsGainLbl.text = "+" + value.HonorPointsGain;
			component.honorPointsLoseLbl.text = "-" + value.HonorPointsLoss;
			// An AllianceName of null or "5010" shows no alliance: the label is blanked and the
			// icon hidden.
			if (value.AllianceName != null && !value.AllianceName.Equals("5010"))
			{
				component.allianceNameLbl.text = value.AllianceName;
			}
			else
			{
				component.allianceNameLbl.text = string.Empty;
				component.allianceIcon.gameObject.SetActive(false);
			}
			// Attacked rows gray both button labels, disable their BoxColliders so clicks no
			// longer reach the handlers, and enable their TweenColor components.
			if (value.IsAttacked)
			{
				component.attackBtnLbl.color = Color.gray;
				BoxCollider component2 = component.attackBtn.GetComponent<BoxCollider>();
				component2.enabled = false;
				TweenColor component3 = component.attackBtn.GetComponent<TweenColor>();
				component3.enabled = true;
				component.scoutBtnLbl.color = Color.gray;
				component2 = component.scoutBtn.GetComponent<BoxCollider>();
				component2.enabled = false;
				component3 = component.scoutBtn.GetComponent<TweenColor>();
				component3.enabled = true;
			}
			else
			{
				Singleton<cLocale>.Instance.SetLabelString("KEY_ATTACK", component.attackBtnLbl);
				Singleton<cLocale>.Instance.SetLabelString("KEY_SCOUT", component.scoutBtnLbl);
			}
			num++;
		}
		// Hides the unused cells. For example, 3 entries fill cells 0 to 2 and deactivate cells 3
		// to 19.
		while (num < Singleton<cRaids>.Instance.MAX_COUNT)
		{
			NGUITools.SetActive(childList[num].gameObject, false);
			num++;
		}
		if (Singleton<cTutorial>.Instance.IsTutorialMode())
		{
			Singleton<cTutorial>.Instance.RaidListLoaded();
		}
	}

	public void raidsTabClicked()
	{
		if (this.currentTab == cRaidsView.CurrentTab.Raids)
		{
			return;
		}
		this.currentTab = cRaidsView.CurrentTab.Raids;
		// Shows the list and hides the war background. It then resets the scroll position and grid
		// layout so the list starts at the top.
		NGUITools.SetActive(this.rRaidsView.scrollView.gameObject, true);
		NGUITools.SetActive(this.rRaidsView.noWarBg.gameObject, false);
		this.rRaidsView.scrollView.ResetPosition();
		this.rRaidsView.grid.Reposition();
		this.rRaidsView.raidsBtn.normalSprite = "tab2";
		this.rRaidsView.warsBtn.normalSprite = "tab1";
		GenericHelper.SetSelectedTabTextColor(this.rRaidsView.raidsBtnLbl);
		GenericHelper.SetUnselectedTabTextColor(this.rRaidsView.warsBtnLbl);
	}

	public void warTabClicked()
	{
		// The war tab is blocked during the tutorial.
		if (Singleton<cTutorial>.Instance.IsTutorialMode())
		{
			return;
		}
		if (this.currentTab == cRaidsView.CurrentTab.War)
		{
			return;
		}
		this.currentTab = cRaidsView.CurrentTab.War;
		NGUITools.SetActive(this.rRaidsView.scrollView.gameObject, false);
		NGUITools.SetActive(this.rRaidsView.noWarBg.gameObject, true);
		this.rRaidsView.raidsBtn.normalSprite = "tab1";
		this.rRaidsView.warsBtn.normalSprite = "tab2";
		GenericHelper.SetSelectedTabTextColor(this.rRaidsView.warsBtnLbl);
		GenericHelper.SetUnselectedTabTextColor(this.rRaidsView.raidsBtnLbl);
	}

	public void UpdateStaminaTimer()
	{
		// At full stamina the timer shows "00:00". Otherwise NextStaminaSec is formatted by
		// GenericHelper.getTimerStringValue.
		if (Singleton<cData>.Instance.PlayerData.Stamina == Singleton<cData>.Instance.PlayerData.StaminaCap)
		{
			this.rRaidsView.staminaTimerLbl.text = "00:00";
		}
		else
		{
			this.rRaidsView.staminaTimerLbl.text = GenericHelper.getTimerStringValue(Singleton<cData>.Instance.GameData.NextStaminaSec);
		}
	}

	public void Close()
	{
		// The HUD is re-enabled before the tutorial check, so it comes back even when the popup
		// stays open.
		Singleton<cHUD>.Instance.EnableHud(false);
		// During the tutorial, before a scout target is chosen, the popup and isUIOpen are left as
		// they are.
		if (Singleton<cTutorial>.Instance.IsTutorialMode() && !Singleton<cTutorial>.Instance.IsScoutSelected())
		{
			return;
		}
		Singleton<cIso>.Instance.isUIOpen = false;
		if (this.rRaidsView != null)
		{
			UnityEngine.Object.Destroy(this.rRaidsView.gameObject);
		}
		this.rRaidsView = null;
		GenericHelper.FreeMemory();
	}
}
