/*
 * Label references for the vault prefab; cVaultView fills the counts, fee and localized captions,
 * and cVault parses the deposit and withdraw labels as amounts.
 */
using UnityEngine;

public class rVault : MonoBehaviour
{
	public UILabel goldCountLbl;
	public UILabel goldCountVaultedLbl;
	public UILabel depositCountLbl;
	public UILabel withdrawCountLbl;
	public UILabel depositFeeLbl;
	public UILabel depositFeeTextLbl;
	public UILabel vaultTitle;
	public UILabel goldText;
	public UILabel vaultedGoldText;
	public UILabel depositText;
	public UILabel withdrawText;
	public UILabel withdrawBtnLbl;
	public UILabel depositBtnLbl;
	public UILabel bottomText;
}
