/*
 * Singleton holding the need-currency dialog's labels and coin art, plus dlgType, which
 * cNeedCurrency.OK reads to choose the market tab.
 */
using UnityEngine;

public class rNeedCurrency : Singleton<rNeedCurrency> {

	#region Members

	public UILabel title;
	public UILabel description;
	public UILabel buttonOKText;
    public GameObject characterCoins;

	public int dlgType;

	#endregion

	#region Mono Behaviour
	protected rNeedCurrency() {}

	#endregion
}
