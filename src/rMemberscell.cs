/*
 * Inspector-assigned widget references for one member cell.
 */
using UnityEngine;

public class rMemberscell : MonoBehaviour 
{
	public UILabel memberRank;
	public UILabel memberName;
	public UILabel memberLevel;
	public UILabel memberHonorPoints;	
	public GameObject greenCircle;	
}
