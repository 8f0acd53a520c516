/// <summary>
/// Values for GameData.PurchaseFromVault; cVaultDialogView writes the vault-coins value before
/// running a purchase.
/// </summary>
public class kVault
{
	public const int PURCHASE_FROM_VAULT_COINS = 1;
	public const int PURCHASE_FROM_OPEN_COINS = 0;
}
