//
//  eHallOfLegendsHonorPointsCell.cs

using UnityEngine;

public class eHallOfLegendsHonorPointsCell : MonoBehaviour {
	
	public void ScoutClicked()
	{
		// Both handlers pass the text currently shown in the sibling PlayerName label;
		// ViewChampionsClicked sends that same text as its userID.
		Singleton<cHallOfLegends>.Instance.ScoutBtnClicked(GetComponent<rHallOfLegendsCellHonor>().PlayerName.text);
	}
	
	public void ViewChampionsClicked()
	{
		string userID = GetComponent<rHallOfLegendsCellHonor>().PlayerName.text;
		
		Singleton<cHallOfLegends>.Instance.ViewChampionsClicked(userID);
	}
}
