/*
 * Builds and drives the champion panel UI. Open instantiates the ChampionsPanel prefab under the
 * HUD camera, caches its rChampionsPanel reference and fills five champion cards from player data.
 * Each card is shown in one of three states: locked until the player reaches the slot's unlock
 * level, empty and assignable, or filled with the assigned hero's stats. Update rescales the card
 * container on every call while the panel exists. Close destroys the instance and clears the
 * reference, so LoadChampions and UpdateChampionSlots need Open to have run first.
 */
using System.Collections.Generic;
using StateMachine;
using UnityEngine;

public class cChampionsPanelView : Singleton<cChampionsPanelView> {

	/// <summary>
	/// Set by Open and cleared by Close; Update uses a non-null value as the sign that the panel is
	/// open.
	/// </summary>
	rChampionsPanel championsPanelRef;
	UnityEngine.GameObject championsPanel;
	
	protected cChampionsPanelView(){
	
	}
	
	public void Open() {
		
		championsPanel = GameObject.Instantiate(Resources.Load("ChampionsPanel")) as GameObject;	
		// Parenting to the HUD camera and then resetting local position and scale places the panel
		// at the camera's origin at unit size, whatever transform the prefab was saved with.
		championsPanel.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
		championsPanel.transform.localPosition = Vector3.zero;
		championsPanel.transform.localScale = Vector3.one;
		
		championsPanelRef = championsPanel.GetComponent<rChampionsPanel>();
		championsPanelRef.guidanceLabel.text =	"These heroes will be your champions in battle";
		
		LoadChampions();
	}
	
	
	public void Update() {
		if(championsPanelRef != null) {
				
			// The container is scaled by the reference sprite width against a 1152-unit baseline.
			// For example, a width of 576 gives 0.5 on x and y.
			float xScale = championsPanelRef.referenceSprite.width / 1152f;		
			championsPanelRef.championCardsContainer.transform.localScale = new Vector3(1 * xScale, 1 * xScale);
			
		}
	}
	
	public void LoadChampions() {
		
		// The five arrays are read in parallel. Slot i uses the i-th type, locale key, hero,
		// unlock level and entry in championCardList, so their order must match the card order in
		// the prefab.
		int[] championTypes = {
			0, 
			1, 
			2, 
			3, 
			4}; 
		
		string[] championNames = {
			"KEY_LEFT_GUARDIAN",  
			"KEY_LEFT_HAND",
			"KEY_LEADER",
			"KEY_RIGHT_HAND",
			"KEY_RIGHT_GUARDIAN"
		};
		
		mPlayer player = Singleton<cData>.Instance.PlayerData;
		mHero[] champions = {player.LeftGuardian,
							 player.LeftHand,
							 player.Leader,
							 player.RightHand,
							 player.RightGuardian };

		mGameData gameData = Singleton<cData>.Instance.GameData;	
		// The leader slot uses unlock level 0, so it is never locked for a player level of 0 or
		// more.
		int[] unlockLevels = { gameData.LeftGuardUnlockLevel,
							   gameData.LeftHandUnlockLevel,
							   0,
							   gameData.RightHandUnlockLevel,
							   gameData.RightGuardUnlockLevel};
		
		for(int i = 0; i < championTypes.Length; i++) {
			
			rChampionCard championCard = championsPanelRef.championCardList[i].GetComponent<rChampionCard>();
			championCard.championType = championTypes[i];
			Singleton<cLocale>.Instance.SetLabelString(championNames[i], championCard.championTypeLabel);
			
			// A slot is locked only while its unlock level is strictly greater than the player
			// level. For example, unlock level 10 is locked at player level 9 and unlocked at 10.
			bool isLocked = unlockLevels[i] > Singleton<cData>.Instance.PlayerData.Level ? true : false;
			PopulateChampionCard(champions[i], championCard, isLocked, unlockLevels[i]);
		}
	}
	
	/// <summary>
	/// Chooses which card children are active for one of three states. Locked takes precedence over
	/// an assigned hero, and the hero reference is stored on the card in every state.
	/// </summary>
	public void PopulateChampionCard(mHero champion, rChampionCard championCard, bool isLocked, int unlockLevel) {
		
		championCard.champion = champion;
		
		if(isLocked) {
			
			NGUITools.SetActive(championCard.questionMarkImage.gameObject, false);
			NGUITools.SetActive(championCard.championNameLabel.gameObject, false);
			NGUITools.SetActive(championCard.championImage.gameObject, false);
			NGUITools.SetActive(championCard.attackDefensePlaceholder.gameObject, false);	
			NGUITools.SetActive(championCard.defaultChampionImage.gameObject, true);
			NGUITools.SetActive(championCard.lockImage.gameObject, true);
			NGUITools.SetActive(championCard.guidanceLabel.gameObject, true);
			championCard.assignButton.enabled = false;
			// The unlock level replaces the FMT_UNLOCK_LEVEL placeholder in the localized
			// KEY_UNLOCK_AT_LEVEL text.
			Dictionary<string, string> replacements = new Dictionary<string, string>();
			replacements.Add("FMT_UNLOCK_LEVEL", unlockLevel.ToString());
			championCard.guidanceLabel.text = Singleton<cLocale>.Instance.GetStringWithFormat("KEY_UNLOCK_AT_LEVEL", replacements);
		}else
		if(champion == null) {
			
			// This is an unlocked slot with no hero. It shows the question mark and an enabled
			// assign button, and hides the info button because there is no hero to inspect.
			NGUITools.SetActive(championCard.lockImage.gameObject, false);
			NGUITools.SetActive(championCard.championNameLabel.gameObject, false);
			NGUITools.SetActive(championCard.championImage.gameObject, false);
			NGUITools.SetActive(championCard.attackDefensePlaceholder.gameObject, false);	
			NGUITools.SetActive(championCard.defaultChampionImage.gameObject, true);
			NGUITools.SetActive(championCard.questionMarkImage.gameObject, true);
			NGUITools.SetActive(championCard.guidanceLabel.gameObject, true);	
			championCard.assignButton.enabled = true;
			championCard.guidanceLabel.text = Singleton<cLocale>.Instance.GetString("KEY_ASSIGN");
			NGUITools.SetActive(championCard.infoButton.gameObject, false);
			
		}
		else {
			// This is an assigned hero. Placeholder art, lock and guidance are hidden, and the
			// hero's name, image, attack, defense and skill are written into the card.
			NGUITools.SetActive(championCard.defaultChampionImage.gameObject, false);
			NGUITools.SetActive(championCard.questionMarkImage.gameObject, false);
			NGUITools.SetActive(championCard.guidanceLabel.gameObject, false);
			NGUITools.SetActive(championCard.lockImage.gameObject, false);
			NGUITools.SetActive(championCard.championNameLabel.gameObject, true);
			NGUITools.SetActive(championCard.championImage.gameObject, true);	
			NGUITools.SetActive(championCard.attackDefensePlaceholder.gameObject, true);
			championCard.assignButton.enabled = true;
			NGUITools.SetActive(championCard.infoButton.gameObject, true);
			
			#region Populate Champion Data
			// Populate Champion Data
			championCard.championNameLabel.text = champion.GetModifiedHeroName();
			championCard.attackLabel.text = champion.Attack.ToString();
			championCard.defenseLabel.text = champion.Defense.ToString();
			championCard.attackLabel.text = champion.Attack.ToString();
			championCard.skillLabel.text = champion.GetHeroSkillName();			
			championCard.championImage.mainTexture = champion.GetImageNameAccToEvolution();	
			#endregion
			
		}
	
	}
	
	/// <summary>
	/// Rewrites all five existing cards from current player data. The cards are reused, not
	/// recreated, so each call must set every state again.
	/// </summary>
	public void UpdateChampionSlots() {
		
		LoadChampions();
		
	}
	
	/// <summary>
	/// When the panel is not open this does nothing, so a repeated Close has no effect.
	/// </summary>
	public void Close() {
		if(championsPanelRef != null) {
			championsPanel = null;
			GameObject.Destroy(championsPanelRef.gameObject);
			championsPanelRef = null;
		}		
	}
	
	/// <summary>
	/// Returns null whenever the panel is closed.
	/// </summary>
	public rChampionsPanel ChampionsPanelRef {
		get {
			return championsPanelRef;
		}
	}
	
}
