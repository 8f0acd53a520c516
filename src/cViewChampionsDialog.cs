/*
 * Shows another player's five champion heroes. Open only shows the loading overlay and asks the
 * server class for the champions. That class's completion handler calls OpenChampionsDialog with
 * the parsed heroes, which builds the dialog, registers Close with the view stack and fills the
 * cards. The dictionary is kept in a field so LoadChampions can read it, and PopulateChampionCard
 * fills each card.
 */
using UnityEngine;
using System.Collections.Generic;

public class cViewChampionsDialog : Singleton<cViewChampionsDialog>
{	
	///////////////// MEMBER VARIABLES	
	private rViewChampionsDialog viewChampionsDialogRef;
	/// <summary>
	/// Maps slot keys from the server response to heroes. When it is null, every card shows its
	/// default image.
	/// </summary>
	private Dictionary<string, mHero> championsDictionary;
	
	protected cViewChampionsDialog()
	{
	}
	
	///////////////// MEMBER FUNCTIONS

	public void Open(string playerName)
	{
         Singleton<SNSLoader>.Instance.Show();
		Singleton<cViewChampionsDialogServer>.Instance.GetOpponentChampions(playerName);
	}
	
	public void OpenChampionsDialog(Dictionary<string, mHero> championsDictionary)
	{
		this.championsDictionary = championsDictionary;
	
		GameObject viewChampionsDialogInstance = UnityEngine.Object.Instantiate(Resources.Load("ViewChampionsDialog")) as GameObject;
		
		Singleton<cViewStack>.Instance.PushView(viewChampionsDialogInstance, Close);
		
		viewChampionsDialogInstance.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
		viewChampionsDialogInstance.transform.localPosition = UnityEngine.Vector3.zero;
		viewChampionsDialogInstance.transform.localScale = UnityEngine.Vector3.one;
		
		viewChampionsDialogRef = viewChampionsDialogInstance.GetComponent<rViewChampionsDialog>();
		
		Singleton<cLocale>.Instance.SetLabelString("KEY_CHAMPIONS", viewChampionsDialogRef.titleLabel);
		
		LoadChampions();
	}
	
	public void LoadChampions()
	{

		// Cards are taken by index 0 to 4, so the dialog's card list must hold at least five
		// entries. Each index gets a fixed slot key and label: 0 i2003, 1 i2001, 2 i2005, 3 i2002,
		// 4 i2004.
		rViewChampionsCell championLeftGuardianCellRef = viewChampionsDialogRef.championCardList[0].GetComponent<rViewChampionsCell>();
		Singleton<cLocale>.Instance.SetLabelString("KEY_LEFT_GUARDIAN", championLeftGuardianCellRef.championTypeLabel);
		
		if(championsDictionary != null)
		{
			// If the lookup yields null, the card takes the default-image branch.
			PopulateChampionCard(championLeftGuardianCellRef, GenericHelper.GetValue<string, mHero>(championsDictionary, "i2003"));
		}
		else
		{
			PopulateChampionCard(championLeftGuardianCellRef, null);
		}


		rViewChampionsCell championLeftHandCellRef = viewChampionsDialogRef.championCardList[1].GetComponent<rViewChampionsCell>();
		Singleton<cLocale>.Instance.SetLabelString("KEY_LEFT_HAND", championLeftHandCellRef.championTypeLabel);
		
		if(championsDictionary != null)
		{
			PopulateChampionCard(championLeftHandCellRef, GenericHelper.GetValue<string, mHero>(championsDictionary, "i2001"));
		}
		else
		{
			PopulateChampionCard(championLeftHandCellRef, null);
		}

		rViewChampionsCell championLeaderCellRef = viewChampionsDialogRef.championCardList[2].GetComponent<rViewChampionsCell>();
		Singleton<cLocale>.Instance.SetLabelString("KEY_LEADER", championLeaderCellRef.championTypeLabel);
		
		if(championsDictionary != null)
		{
			PopulateChampionCard(championLeaderCellRef, GenericHelper.GetValue<string, mHero>(championsDictionary, "i2005"));
		}
		else
		{
			PopulateChampionCard(championLeaderCellRef, null);
		}
		
		rViewChampionsCell championRightHandCellRef = viewChampionsDialogRef.championCardList[3].GetComponent<rViewChampionsCell>();
		Singleton<cLocale>.Instance.SetLabelString("KEY_RIGHT_HAND", championRightHandCellRef.championTypeLabel);

		if(championsDictionary != null)
		{
			PopulateChampionCard(championRightHandCellRef, GenericHelper.GetValue<string, mHero>(championsDictionary, "i2002"));
		}
		else
		{
			PopulateChampionCard(championRightHandCellRef, null);
		}
		
		rViewChampionsCell championRightGuardianCellRef = viewChampionsDialogRef.championCardList[4].GetComponent<rViewChampionsCell>();
		Singleton<cLocale>.Instance.SetLabelString("KEY_RIGHT_GUARDIAN", championRightGuardianCellRef.championTypeLabel);
		
		if(championsDictionary != null)
		{
			PopulateChampionCard(championRightGuardianCellRef, GenericHelper.GetValue<string, mHero>(championsDictionary, "i2004"));
		}
		else
		{
			PopulateChampionCard(championRightGuardianCellRef, null);
		} 
		
	}
	
	/// <summary>
	/// With a hero, turns on the image, name and attack/defense widgets and fills them with the
	/// hero's current Attack and Defense, not the base values. Without one, only the default image
	/// is turned on. Neither branch turns the other's widgets off, so whatever else shows depends
	/// on the prefab's starting state.
	/// </summary>
	public void PopulateChampionCard(rViewChampionsCell championCellRef, mHero champion = null)
	{
		if(champion != null)
		{
			
			NGUITools.SetActive(championCellRef.heroImage.gameObject, true);
			NGUITools.SetActive(championCellRef.heroName.gameObject, true);
			NGUITools.SetActive(championCellRef.attackDefensePlaceholder.gameObject, true);
			
			championCellRef.heroName.text = champion.GetModifiedHeroName();
			championCellRef.heroImage.mainTexture = champion.GetImageNameAccToEvolution();
			championCellRef.heroAttack.text = champion.Attack.ToString();
			championCellRef.heroDefense.text = champion.Defense.ToString();
			
			// Stored on the cell so eViewChampionsCell.HeroTapped can open this hero in the hero
			// book.
			championCellRef.hero = champion;			
			championCellRef.skillLabel.text = champion.GetHeroSkillName();
			
		}
		else
		{
			NGUITools.SetActive(championCellRef.defaultHeroImage.gameObject, true);
			
		}
	}
	
	public void Close()
	{
		UnityEngine.Object.Destroy(viewChampionsDialogRef.gameObject);
	}
}
