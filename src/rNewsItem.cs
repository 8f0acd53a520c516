/*
 * Widget references and ids for one news row. eNewsItem reads newsId and opponentName from it when
 * revenge is clicked. opponentName is hidden from the inspector.
 */
using UnityEngine;

public class rNewsItem : MonoBehaviour 
{
	public GameObject 	revengeButton;
	public UILabel 		headlineLbl;
	public UILabel 		timeLbl;
	public UILabel 		revengeBtnLbl;
	public UILabel 		YourDamageLbl;
	public UILabel 		EnemyDamageLbl;	
	public UILabel 		coinsLostLbl;
	public UILabel 		hpLostLbl;
	public UISprite 	icon;
	public UISprite	 	HealthDamageBar;
	public UISprite	 	yourDamageBar;
	public UISprite	 	enemyDamageBar;
	public string 		newsId;
	[HideInInspector]
	public string 		opponentName;

	protected rNewsItem() {
	}
}
