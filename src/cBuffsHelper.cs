using UnityEngine;
using System.Collections.Generic;
using BazaarBattle.UnityClient;

/// <summary>
/// The buff icons of the battle screen. A buff skill that procs gets an icon on the side whose
/// buff list (the current step's AttackerBuffsAndDebuffs or DefenderBuffsAndDebuffs) holds the
/// buff: the caster's, or the opponent's for a debuff. The icon is found by the buff's instance id,
/// which is the id of the skill that cast it ("i3116" in both), in that player's BuffSpritesDic.
/// 
/// Icons fill the side's ten slots (rBuffPositions) in the order they were cast; a side shows at
/// most ten. Each icon shows the skill's name (hidden until the icon is tapped), the buff's
/// remaining instances and a glow while the buff takes effect in the current step.
/// </summary>
public class cBuffsHelper : Singleton<cBuffsHelper>
{
	private GameObject[] attackerSlots;
	private GameObject[] defenderSlots;
	private List<string> attackerBuffIDs = new List<string>();
	private List<string> defenderBuffIDs = new List<string>();

	protected cBuffsHelper()
	{
	}

	/// <summary>
	/// Takes the slots of a new battle screen.
	/// </summary>
	public void Open(rBuffPositions positions)
	{
		attackerSlots = new GameObject[] { positions.attacker_1, positions.attacker_2, positions.attacker_3, positions.attacker_4, positions.attacker_5,
										   positions.attacker_6, positions.attacker_7, positions.attacker_8, positions.attacker_9, positions.attacker_10 };
		defenderSlots = new GameObject[] { positions.defender_1, positions.defender_2, positions.defender_3, positions.defender_4, positions.defender_5,
										   positions.defender_6, positions.defender_7, positions.defender_8, positions.defender_9, positions.defender_10 };
		attackerBuffIDs.Clear();
		defenderBuffIDs.Clear();
	}

	/// <summary>
	/// The battle screen closes, and its icons go with it.
	/// </summary>
	public void Close()
	{
		Singleton<cBattleView>.Instance.AttackerPlayer.BuffSpritesDic.Clear();
		Singleton<cBattleView>.Instance.DefenderPlayer.BuffSpritesDic.Clear();
		attackerBuffIDs.Clear();
		defenderBuffIDs.Clear();
		attackerSlots = null;
		defenderSlots = null;
	}

	/// <summary>
	/// A buff skill of this type procced for the attacker or the defender in the current step.
	/// </summary>
	public void CreateBuffIcon(int skillType, bool isAttacker)
	{
		mBattleStep step = Singleton<cBattleView>.Instance.CurrentStep;
		mHeroSkill skill = isAttacker ? step.AttackerSkill : step.DefenderSkill;
		string buffID = skill.InstanceID;

		bool isOnAttacker = isAttacker;
		if (FindBuff(GetBuffs(isAttacker), buffID) == null && FindBuff(GetBuffs(!isAttacker), buffID) != null)
		{
			isOnAttacker = !isAttacker;
		}

		mBattlePlayer player = GetPlayer(isOnAttacker);
		List<string> buffIDs = isOnAttacker ? attackerBuffIDs : defenderBuffIDs;
		GameObject[] slots = isOnAttacker ? attackerSlots : defenderSlots;

		if (player.BuffSpritesDic.ContainsKey(buffID) || buffIDs.Count >= slots.Length)
		{
			return;
		}

		rBattle battleRef = Singleton<cBattleView>.Instance.rBattle;
		GameObject icon = Instantiate(battleRef.cachedBuffIcon) as GameObject;
		icon.SetActive(true);
		icon.transform.parent = (isOnAttacker ? battleRef.attackerbuffParent : battleRef.defenderbuffParent).transform;
		icon.transform.localScale = Vector3.one;
		icon.transform.position = slots[buffIDs.Count].transform.position;

		rBuff buffRef = icon.GetComponent<rBuff>();
		buffRef.nameLbl.text = skill.GetSkillName();
		NGUITools.SetActive(buffRef.nameImg.gameObject, false);
		NGUITools.SetActive(buffRef.nameLbl.gameObject, false);
		NGUITools.SetActive(buffRef.glowImg.gameObject, false);

		// A skill set by hand in debug mode has no buff in the step's lists: it shows one instance.
		mPlayerBuff buff = FindBuff(GetBuffs(isOnAttacker), buffID);
		buffRef.countLbl.text = (buff != null ? buff.NumberOfInstances : 1).ToString();

		player.BuffSpritesDic.Add(buffID, icon);
		buffIDs.Add(buffID);
	}

	/// <summary>
	/// At the start of a step: each icon glows if its buff takes effect in this step, and stops
	/// glowing otherwise.
	/// </summary>
	public void GlowIfExistingBuffIsAppliedInCurrentAttack()
	{
		SetGlows(true, false);
		SetGlows(false, false);
	}

	/// <summary>
	/// After the hit: the buffs that took effect in this step (damage over time included) glow,
	/// the icons cast in this step too. A glow already on stays on.
	/// </summary>
	public void AddGlowForDOT()
	{
		SetGlows(true, true);
		SetGlows(false, true);
	}

	/// <summary>
	/// After the hit: each icon shows its buff's remaining instances; a buff used up or gone from
	/// the step's list loses its icon, and the icons after it move up a slot.
	/// </summary>
	public void AdjustBuffCountIfRequired()
	{
		AdjustBuffCount(true);
		AdjustBuffCount(false);
	}

	/// <summary>
	/// A tap on an icon shows the skill's name, and a second tap hides it.
	/// </summary>
	public void BuffClicked(rBuff buff)
	{
		bool shouldShow = !buff.nameLbl.gameObject.activeSelf;
		NGUITools.SetActive(buff.nameImg.gameObject, shouldShow);
		NGUITools.SetActive(buff.nameLbl.gameObject, shouldShow);
	}

	private void SetGlows(bool isAttacker, bool onlyAdd)
	{
		List<mPlayerBuff> buffs = GetBuffs(isAttacker);
		foreach (KeyValuePair<string, GameObject> icon in GetPlayer(isAttacker).BuffSpritesDic)
		{
			mPlayerBuff buff = FindBuff(buffs, icon.Key);
			bool isApplied = buff != null && buff.AppliedInCurrentStep;
			if (isApplied || !onlyAdd)
			{
				NGUITools.SetActive(icon.Value.GetComponent<rBuff>().glowImg.gameObject, isApplied);
			}
		}
	}

	private void AdjustBuffCount(bool isAttacker)
	{
		List<mPlayerBuff> buffs = GetBuffs(isAttacker);
		Dictionary<string, GameObject> icons = GetPlayer(isAttacker).BuffSpritesDic;
		List<string> buffIDs = isAttacker ? attackerBuffIDs : defenderBuffIDs;
		GameObject[] slots = isAttacker ? attackerSlots : defenderSlots;

		for (int i = buffIDs.Count - 1; i >= 0; i--)
		{
			string buffID = buffIDs[i];
			mPlayerBuff buff = FindBuff(buffs, buffID);
			if (buff == null || buff.NumberOfInstances <= 0)
			{
				Destroy(icons[buffID]);
				icons.Remove(buffID);
				buffIDs.RemoveAt(i);
			}
			else
			{
				icons[buffID].GetComponent<rBuff>().countLbl.text = buff.NumberOfInstances.ToString();
			}
		}

		for (int i = 0; i < buffIDs.Count; i++)
		{
			icons[buffIDs[i]].transform.position = slots[i].transform.position;
		}
	}

	private List<mPlayerBuff> GetBuffs(bool isAttacker)
	{
		mBattleStep step = Singleton<cBattleView>.Instance.CurrentStep;
		return isAttacker ? step.AttackerBuffsAndDebuffs : step.DefenderBuffsAndDebuffs;
	}

	private mBattlePlayer GetPlayer(bool isAttacker)
	{
		return isAttacker ? Singleton<cBattleView>.Instance.AttackerPlayer : Singleton<cBattleView>.Instance.DefenderPlayer;
	}

	private mPlayerBuff FindBuff(List<mPlayerBuff> buffs, string buffID)
	{
		foreach (mPlayerBuff buff in buffs)
		{
			if (buff.InstanceID == buffID)
			{
				return buff;
			}
		}
		return null;
	}
}
