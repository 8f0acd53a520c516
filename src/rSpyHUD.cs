/*
 * Public references to the spy view's labels, sprites, VIP badge and attack button. cSpyHUD writes
 * the spied player's data into them, scales holder in when the view opens, and can disable
 * attackBtn.
 */
using UnityEngine;

public class rSpyHUD : MonoBehaviour
{
	public GameObject holder;
	public UILabel username;
	public UILabel allianceName;
	public UILabel fightWon;
	public UILabel fightLost;
	public UILabel deathByBounty;
	public UILabel bountiesClaimed;
	public UILabel level;
	public UILabel honorPoints;
	public UILabel armySize;
	public UILabel chapmions;
	public UILabel inventory;
	public UILabel attack;
	public UILabel dominion;

	public UILabel armySizeValue;
	public UILabel honorPointsValue;
	public UILabel levelValue;
	public UILabel fightWonValue;
	public UILabel fightLostvalue;
	public UILabel deathByBountyValue;
	public UILabel bountiesClaimedValue;
	public UILabel honourPointLose;
	public UILabel honourPointWin;
	public GameObject vipBadge;
	public UISprite vipBadgeImage;
	public UILabel vipLevelLbl;
	public UIButton attackBtn;
}
