/*
 * Holds references to one grid row's labels, icon and buttons. LoadRaidList fills them, and the
 * attack and scout handlers read playerName from here.
 */
using UnityEngine;

public class rRaidsCell : MonoBehaviour
{
	public string playerName;

	public UILabel playerNameLbl;

	public UILabel armySizeLbl;

	public UILabel levelLbl;

	public UILabel honorPointsGainLbl;

	public UILabel honorPointsLoseLbl;

	public UISprite allianceIcon;

	public UILabel allianceNameLbl;

	public GameObject scoutBtn;

	public UILabel scoutBtnLbl;

	public GameObject attackBtn;

	public UILabel attackBtnLbl;

	protected rRaidsCell()
	{
	}
}
