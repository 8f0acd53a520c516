/*
 * Forwards champion panel requests to other singletons: it opens and closes the panel view, opens
 * the hero selector for a slot, shows crate details, and rebuilds the champion slots after an
 * assignment.
 */
using StateMachine;

public class cChampionsPanel : Singleton<cChampionsPanel> {

	protected cChampionsPanel(){
	
	}
	
	public void OpenChampionsPanel() {
		Singleton<cChampionsPanelView>.Instance.Open();
	}
	
	public void CloseChampionsPanel() {
		Singleton<cChampionsPanelView>.Instance.Close();
	}
	
	public void OpenAssignmentSelectionView(int championType) {
		Singleton<cHeroSelectorScreen>.Instance.OpenForChampionAssignment(championType);
	}
	
	public void OpenCrateDetails(mCrate crate) {
		Singleton<cSummonCrateInfo>.Instance.Open(crate);
	}
	
	public void ReloadChampions(int assignedChampionType) {		
		Singleton<cChampionsPanelView>.Instance.UpdateChampionSlots();		
	}
}
