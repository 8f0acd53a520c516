/*
 * Shows a popup saying the player's attack or defense score is below what is required. Open
 * instantiates the panel under the HUD camera, registers Close with the view stack and calls Init
 * to fill it. Hub map 2D camera events stay disabled while the popup is open. Close asks the hub
 * map to re-enable them and destroys the panel, and GoToMainMarket closes the popup before
 * switching to the market.
 */
using UnityEngine;

public class cRequiredItemView : Singleton <cRequiredItemView>
{
	/// <summary>
	/// Set by Open and cleared by Close; both Init and Close dereference it.
	/// </summary>
	rRequiredItemView requiredItemViewRef = null;
	
	private cRequiredItemView(){}
	
	public void Open( int requiredAttackScore, int requiredDefenseScore, int playerAttackScore, int playerDefenseScore )
	{
		GameObject requiredItemViewObject = ( GameObject )GameObject.Instantiate( Resources.Load( "RequiredItemPanel" ) );
		Singleton<cViewStack>.Instance.PushView( requiredItemViewObject, Close );
		
		requiredItemViewObject.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
		requiredItemViewObject.transform.localPosition = Vector3.zero;
		requiredItemViewObject.transform.localScale = Vector3.one;
		
		requiredItemViewRef = requiredItemViewObject.GetComponent<rRequiredItemView>();
		
		Init( requiredAttackScore, requiredDefenseScore, playerAttackScore, playerDefenseScore );
	}
	
	void Init(int requiredAttackScore, int requiredDefenseScore, int playerAttackScore, int playerDefenseScore )
	{
		// Stops the hub map reacting to 2D camera events while the popup is up; Close restores
		// them.
		Singleton<cHubMapPanel>.Instance.Enable2DCameraEventType(false);
		
		requiredItemViewRef.titleLabel.text = Singleton<cLocale>.Instance.GetString("KEY_NOT_STRONG_ENOUGH");
		
		// A positive difference is a shortfall. Required attack 120 against player 100, with
		// required defense 80 against 90, gives 20 and -10, so only the attack branch runs and
		// only its label turns red. With no shortfall the message label keeps its prefab text.
		if(requiredAttackScore - playerAttackScore > 0 && requiredDefenseScore - playerDefenseScore > 0)
		{
			requiredItemViewRef.messageTextLabel.text = Singleton<cLocale>.Instance.GetString("KEY_NEED_MORE_ATTACK_DEFENSE");
			requiredItemViewRef.requiredAttackScoreLabel.gameObject.GetComponent<UILabel>().color = Color.red;
			requiredItemViewRef.requiredDefenseScoreLabel.gameObject.GetComponent<UILabel>().color = Color.red;
		}
		else if(requiredAttackScore - playerAttackScore > 0)
		{
			requiredItemViewRef.messageTextLabel.text = Singleton<cLocale>.Instance.GetString("KEY_NEED_MORE_ATTACK");
			requiredItemViewRef.requiredAttackScoreLabel.gameObject.GetComponent<UILabel>().color = Color.red;
		}
		else if(requiredDefenseScore - playerDefenseScore > 0)
		{
			requiredItemViewRef.messageTextLabel.text = Singleton<cLocale>.Instance.GetString("KEY_NEED_MORE_DEFENSE");
			requiredItemViewRef.requiredDefenseScoreLabel.gameObject.GetComponent<UILabel>().color = Color.red;
		}
		
		requiredItemViewRef.requiredAttackScoreLabel.text = Singleton<cLocale>.Instance.GetString("KEY_REQUIRED") + "!";
		
		// Each requirement shows as 'x ' plus the number, e.g. 'x 120'.
		requiredItemViewRef.requiredAttackScoreLabel.text = "x " + requiredAttackScore.ToString();
		requiredItemViewRef.requiredDefenseScoreLabel.text = "x " + requiredDefenseScore.ToString();
		requiredItemViewRef.buyButtonLabel.text = Singleton<cLocale>.Instance.GetString("KEY_GO_TO_MARKET");
	}
	
	public void Close()
	{
		Singleton<cHubMapPanel>.Instance.CheckForHubMapOpenedAndEnable2DCameraEventType(true);
		UnityEngine.Object.Destroy( requiredItemViewRef.gameObject );
		requiredItemViewRef = null;
	}
	
	
	public void GoToMainMarket()
	{
		// The popup is destroyed and hub map events are restored before the hub HUD closes and the
		// market opens.
		Close();
		
		Singleton<cHubHUD>.Instance.Close();
		Singleton<cMarket>.Instance.Open( cMarket.MarketType.mainDialog );
	}
}
