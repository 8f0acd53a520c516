/*
 * Fills the in-battle army info panel that compares attacker and defender. Open must follow
 * cBattle.Open, because it reads cBattle's battleData to build one equipment item per entry under
 * each grid, then writes localized labels, stats and leader portraits. ShowArmyInfoView later
 * reveals the panel and registers Close with the view stack. Close hides the panel and hands the
 * back button to the battle view, and a small help sub-panel is toggled separately.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class cBattleArmyInfoView : Singleton<cBattleArmyInfoView>
{
	/// <summary>
	/// Panel references kept from Open; every other method dereferences them, so none may run
	/// before Open.
	/// </summary>
	rArmyInfo rArmyInfo;
	
	public void Open(rArmyInfo rArmyInfo)
	{
		this.rArmyInfo = rArmyInfo;
		CreateScroll(true);
		CreateScroll(false);

		initializeElements();
	}

	void initializeElements()
	{
		Singleton<cLocale>.Instance.SetLabelString("KEY_ARMY_INFO",rArmyInfo.maintitleLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_LEVEL_COLON",rArmyInfo.attackerLevel_text);
		Singleton<cLocale>.Instance.SetLabelString("KEY_ARMY_SIZE_COLON",rArmyInfo.attackerArmySize_text);
		Singleton<cLocale>.Instance.SetLabelString("KEY_EQUIPMENT_USED",rArmyInfo.attackerEquipmentUsed_text);
		Singleton<cLocale>.Instance.SetLabelString("KEY_REPUTATION_COLON",rArmyInfo.attackerHappiness_Text);

		Singleton<cLocale>.Instance.SetLabelString("KEY_BONUS_DAMAGE",rArmyInfo.defenderBonusDamage_Text);

		Singleton<cLocale>.Instance.SetLabelString("KEY_LEVEL_COLON",rArmyInfo.defenderLevel_text);
		Singleton<cLocale>.Instance.SetLabelString("KEY_ARMY_SIZE_COLON",rArmyInfo.defenderArmySize_text);
		Singleton<cLocale>.Instance.SetLabelString("KEY_EQUIPMENT_USED",rArmyInfo.defenderEquipmentUsed_text);
		Singleton<cLocale>.Instance.SetLabelString("KEY_REPUTATION_COLON",rArmyInfo.defenderHappiness_Text);
		Singleton<cLocale>.Instance.SetLabelString("KEY_BASE_DEFENSE_COLON",rArmyInfo.defenderDefense_Text);
		Singleton<cLocale>.Instance.SetLabelString("KEY_BONUS_DEFENSE",rArmyInfo.attackerBonusDefense_Text);


		//HELP
		Singleton<cLocale>.Instance.SetLabelString("KEY_HELP",rArmyInfo.titleLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_ARMY_HELP_DESC",rArmyInfo.generalDesc);

		Singleton<cLocale>.Instance.SetLabelString("KEY_WEAPON",rArmyInfo.weaponLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_ARMOURS",rArmyInfo.armorLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_VEHICLE",rArmyInfo.vehicleLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_ARMY_HELP_SOLDIER",rArmyInfo.soldierDesc);
		Singleton<cLocale>.Instance.SetLabelString("KEY_ARMY_HELP_REP",rArmyInfo.repDesc);
		Singleton<cLocale>.Instance.SetLabelString("KEY_ARMY_HELP_DEF",rArmyInfo.defDesc);






		// Attacker level comes from the local player's data, while the defender level is read from
		// the defender's i28 entry.
		rArmyInfo.attackerArmySize_value.text = GenericHelper.GetInt("i15",Singleton<cBattle>.Instance.battleData.Attacker_data).ToString();
		rArmyInfo.attackerName.text = GenericHelper.GetString("i31",Singleton<cBattle>.Instance.battleData.Attacker_data);
		rArmyInfo.attackerLevel_value.text = Singleton<cData>.Instance.PlayerData.Level.ToString();
		rArmyInfo.attackerEquipmentUsed_value.text = Singleton<cBattle>.Instance.battleData.AttackerTotalEuipmentUsed.ToString();
		// Reputation is shown as a signed percentage, e.g. 12.5 becomes "+12.5%".
		rArmyInfo.attackerHappiness_Value.text = "+"+ GenericHelper.GetFloat("i166",Singleton<cBattle>.Instance.battleData.Attacker_data).ToString()+ "%";

		rArmyInfo.defenderArmySize_value.text = GenericHelper.GetInt("i15",Singleton<cBattle>.Instance.battleData.Defender_data).ToString();
		rArmyInfo.defenderName.text = GenericHelper.GetString("i31",Singleton<cBattle>.Instance.battleData.Defender_data);
		rArmyInfo.defenderLevel_value.text = GenericHelper.GetInt("i28",Singleton<cBattle>.Instance.battleData.Defender_data).ToString();
		rArmyInfo.defenderEquipmentUsed_value.text = Singleton<cBattle>.Instance.battleData.DefenderTotalEuipmentUsed.ToString();
		rArmyInfo.defenderHappiness_Value.text = "+"+ GenericHelper.GetFloat("i166",Singleton<cBattle>.Instance.battleData.Defender_data).ToString()+ "%";
		rArmyInfo.defenderDefense_Value.text = "+"+GenericHelper.GetInt("i169",Singleton<cBattle>.Instance.battleData.Defender_data).ToString();


		// Each leader portrait comes from its side's LeaderSlot; an empty slot leaves that texture
		// untouched.
		createHero(Singleton<cBattle>.Instance.battleData.AttackerPlayer.LeaderSlot.BattleHero,rArmyInfo.attackerHero);
		createHero(Singleton<cBattle>.Instance.battleData.DefenderPlayer.LeaderSlot.BattleHero,rArmyInfo.defenderHero);

		
	}

	void createHero(mHero hero, UITexture heroSprite)
	{
		// A null hero leaves the sprite with whatever texture and position it already had.
		if(hero == null)
		{
			return;
		}

		float width = hero.GetImageOffsetsAccToEvolution().x;
		float height = hero.GetImageOffsetsAccToEvolution().y;

		Texture text = hero.GetImageNameAccToEvolution();

		heroSprite.mainTexture = text;
		
		GenericHelper.MaskTexture(heroSprite,Singleton<cBattleView>.Instance.rBattle.maskSquare,new Vector2(width,height), Singleton<cBattleView>.Instance.rBattle.shader);

		// Shifts the portrait left and down in proportion to the image offsets; e.g. width 100 and
		// height 200 move it by -37 and -80 local units.
		heroSprite.transform.localPosition = new Vector3(heroSprite.transform.localPosition.x + (width*(-0.37f)),heroSprite.transform.localPosition.y + (height*(-0.4f)),heroSprite.transform.position.z);
	}
	
	public void ShowArmyInfoView()
	{
		// No panel is shown while an attack plays or after the battle ends.
		if(Singleton<cBattleView>.Instance.attackInProgress || Singleton<cBattleView>.Instance.battleCompleted)
		return;

		NGUITools.SetActive(Singleton<cBattleView>.Instance.rBattle.armyInfo.gameObject,true);


		// Scroll positions and grid layouts are reset each time the panel opens, so the items
		// created in Open line up from the start.
		rArmyInfo.attackerScroll.ResetPosition();
		rArmyInfo.attackerGrid.Reposition();

		rArmyInfo.defenderScroll.ResetPosition();
		rArmyInfo.defenderGrid.Reposition();

		// Close is registered as the pop callback, so the back button runs the same tutorial and
		// stack handling as the close button.
		Singleton<cViewStack>.Instance.PushView(Singleton<cBattleView>.Instance.rBattle.armyInfo.gameObject,Close);

	}

	void CreateScroll(bool isAttacker)
	{
		List<mIsoObjectExt> list = isAttacker ? Singleton<cBattle>.Instance.battleData.AttackerEquipmentArray: Singleton<cBattle>.Instance.battleData.DefenderEquipmentArray;

		// Items are parented under the grids held by the battle view's rBattle, while their drag
		// target is the matching scroll view in rArmyInfo.
		Transform parent =  isAttacker ? Singleton<cBattleView>.Instance.rBattle.attackerGrid.transform: Singleton<cBattleView>.Instance.rBattle.defenderGrid.transform;

	
		for (int i = 0; i<list.Count; i++)
		{
			GameObject obj =  Object.Instantiate(Resources.Load("itemArmyInfo")) as GameObject;
			rItemInArmyInfo info = obj.gameObject.GetComponent<rItemInArmyInfo>();
			eItemInfo eInfo =  obj.gameObject.GetComponent<eItemInfo>();

			
			obj.transform.parent = parent;
			obj.transform.localScale = new Vector3(1,1,1);
			obj.transform.localPosition = new Vector3(0,0,0);
			eInfo.item = list[i];
			// Shows the quantity prefixed by x, e.g. an OwnedCount of 3 reads "x3".
			info.itemCount.text = "x"+ list[i].OwnedCount.ToString();
			info.itemImage.mainTexture = Singleton<cCatalog>.Instance.GetUIImage(list[i],info.itemImage);

			// Rescales the image so it fits a 60 by 60 box given its current pixel size.
			info.itemImage.transform.localScale *= GenericHelper.GetImageScale(60,60,info.itemImage.width,info.itemImage.height,false);
		
			UIDragScrollView drag = info.itemImage.GetComponent<UIDragScrollView>();
			// Links dragging on the item image to that side's scroll view, so the list scrolls
			// when items are touched.
			drag.scrollView = isAttacker ?rArmyInfo.attackerScroll :rArmyInfo.defenderScroll;
			
		}
	}

	public void ShowItemInfo(mIsoObjectExt obj)
	{
		Singleton<cCrateItemInfo>.Instance.OpenForArmyInfo(obj);
	}






	public void OpenArmyInfoHelp()
	{
		rArmyInfo.armyHelp.SetActive(true);

	}

	public void CloseArmyInfoHelp()
	{
		rArmyInfo.armyHelp.SetActive(false);
		// Closing help hands the back button back to the battle view.
		Singleton<cBattleView>.Instance.PushBattleViewInBackButtonStack();
	}

	public void Close()
	{
		// In tutorial mode, the attack arrow returns only if the battle has not been submitted
		// yet.
		if(Singleton<cTutorial>.Instance.IsTutorialMode() && Singleton<cTutorial>.Instance.IsBattleSubmitted()== false)
		Singleton<cTutorial>.Instance.EnableAttackArrow();
		
		NGUITools.SetActive(Singleton<cBattleView>.Instance.rBattle.armyInfo.gameObject,false);
		Singleton<cBattleView>.Instance.PushBattleViewInBackButtonStack();
	}
}
