/*
 * Scouts the row's opponent. In tutorial mode the click goes to cTutorial instead, which is what
 * lets cRaidsView.Close finish.
 */
using UnityEngine;

public class eScoutBtnClick : MonoBehaviour
{
	private rRaidsCell itemRef;

	public eScoutBtnClick()
	{
	}

	public void Start()
	{
		// Reads playerName from the parent rRaidsCell, which LoadRaidList sets.
		this.itemRef = base.gameObject.transform.parent.GetComponent<rRaidsCell>();
	}

	public void OnClick()
	{
		if (Singleton<cTutorial>.Instance.IsTutorialMode())
		{
			Singleton<cTutorial>.Instance.ScoutSelected(this.itemRef.playerName);
		}
		else
		{
			Singleton<cRaids>.Instance.ScoutBtnClicked(this.itemRef.playerName);
		}
	}
}
