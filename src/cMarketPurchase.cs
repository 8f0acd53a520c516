/*
 * Turns a market selection into a purchase. BeginPurchase routes on the numeric ItemType to a
 * starter for each category. That starter loads the item from a GameData catalog, checks ownership
 * caps against the player's Gold, BankCoins and Gems, and then does one of three things: opens a
 * confirmation or vault dialog, sends the order through cMarketServer.DoPurchase, or hands a
 * placeable item to cIso.addIsoObject. CanPurchase checks a single unit, while the bulk paths
 * repeat the same logic with the price times the count. Vault-funded purchases return through the
 * FromVault callbacks, which close the open dialogs before going on.
 */
using UnityEngine;

public class cMarketPurchase : Singleton<cMarketPurchase>
{
	/// <summary>
	/// The three values match what CanPurchase returns: 0 when Gold or Gems cover the price, 1 when
	/// only BankCoins do, 2 when nothing does.
	/// </summary>
	private const int CAN_PURCHASE = 0;

	private const int CAN_PURCHASE_VAULT = 1;

	private const int CAN_NOT_PURCHASE = 2;

	protected cMarketPurchase()
	{
	}

	/// <summary>
	/// Types 6 and 7 share one starter, which receives the type so it can pick the weapon or armor
	/// catalog; any type not listed here is ignored with no feedback.
	/// </summary>
	public void BeginPurchase(int itemId, int ItemType)
	{
		if (ItemType == 5)
		{
			PurchaseBaseBuilding(itemId);
			return;
		}
		if (ItemType == 19)
		{
			PurchaseFarmPlot(itemId);
			return;
		}
		if (ItemType == 2)
		{
			PurchaseDefenceBuilding(itemId);
			return;
		}
		if (ItemType == 1)
		{
			PurchaseDecores(itemId);
			return;
		}
		if (ItemType == 3)
		{
			PurchaseFloors(itemId);
			return;
		}
		if (ItemType == 11)
		{
			PurchaseExpansion(itemId);
			return;
		}
		if (ItemType == 12)
		{
			StartBoostPurchase(itemId);
			return;
		}
		if (ItemType == 6 || ItemType == 7)
		{
			StartWeaponPurchase(itemId, ItemType);
			return;
		}
		if (ItemType == 21)
		{
			StartSoldierPurchase(itemId);
			return;
		}
		if (ItemType == 20)
		{
			StartVehiclePurchase(itemId);
			return;
		}
		if (ItemType == 39)
		{
			StartHeroPurchase(itemId);
			return;
		}
	}

	public void StartHeroPurchase(int itemId)
	{
		mHeroBase hero = GenericHelper.GetValue<string, mHeroBase>(Singleton<cData>.Instance.GameData.HeroBaseItems, itemId.ToString());
		// Buys only while the owned count in ItemCounterDic is below the hero's MaxCount; no
		// currency check happens here, and the request goes straight to cHeroPurchaseServer.
		if (hero.MaxCount > Singleton<cData>.Instance.PlayerData.ItemCounterDic.GetValue(itemId))
		{
			Singleton<cHeroPurchaseServer>.Instance.PurchaseHero(itemId);
		}
	}

	private void PurchaseExpansion(int itemId)
	{
		mIsoObjectExt item = new mIsoObjectExt();
		item = item.Clone((mIsoObjectExt)GenericHelper.GetObject(itemId.ToString(), Singleton<cData>.Instance.GameData.ExpansionItems));
		// A MaxCount of zero or less means no cap; otherwise, for example, MaxCount 3 with 3
		// already owned stops here silently.
		if (item.MaxCount <= 0 || item.MaxCount > Singleton<cData>.Instance.PlayerData.ItemCounterDic.GetValue(item.ItemID))
		{
			// On result 2 nothing more happens, because CanPurchase has already shown the
			// need-currency dialog.
			int purchaseState = CanPurchase(item);
			if (purchaseState == 0)
			{
				Singleton<cMarket>.Instance.CloseMarketMainDialog();
				Singleton<SNSLoader>.Instance.Show();
				Singleton<cMarketServer>.Instance.DoPurchase(item, 0);
			}
			else if (purchaseState == 1)
			{
				// PurchaseFromVault recognizes this item by its ItemType of 11 and sends it to the
				// server with the vault flag set.
				Singleton<cVaultDialogView>.Instance.Show(item, PurchaseFromVault);
			}
		}
	}

	private void StartBoostPurchase(int itemId)
	{
		// The catalog object is passed on directly, not cloned. Only result 0 opens the boost
		// dialog; results 1 and 2 end the flow here.
		mIsoObjectExt item = (mIsoObjectExt)GenericHelper.GetObject(itemId.ToString(), Singleton<cData>.Instance.GameData.BoostItems);
		int purchaseState = CanPurchase(item);
		if (purchaseState == 0)
		{
			Singleton<cSellBuyDlg>.Instance.ShowBoostPurchaseDialog(item, PurchaseBoost);
		}
	}

	private void StartWeaponPurchase(int itemId, int itemType)
	{
		mIsoObjectExt item = new mIsoObjectExt();
		if (itemType == 6)
		{
			// During the tutorial only the weapon the tutorial expects can be bought, and it is
			// bought as one unit without the quantity dialog.
			if (Singleton<cTutorial>.Instance.IsTutorialMode())
			{
				if (Singleton<cTutorial>.Instance.weaponItemId != itemId)
				{
					return;
				}
				item = item.Clone((mIsoObjectExt)GenericHelper.GetObject(Singleton<cTutorial>.Instance.weaponItemId.ToString(), Singleton<cData>.Instance.GameData.WeaponItems));
				Singleton<cTutorial>.Instance.WeaponSelected();
				PurchaseWeapons(item, 1);
				return;
			}
			item = item.Clone((mIsoObjectExt)GenericHelper.GetObject(itemId.ToString(), Singleton<cData>.Instance.GameData.WeaponItems));
		}
		else
		{
			item = item.Clone((mIsoObjectExt)GenericHelper.GetObject(itemId.ToString(), Singleton<cData>.Instance.GameData.ArmorItems));
		}
		Singleton<cSellBuyDlg>.Instance.ShowWeaponPurchaseDialog(item, PurchaseWeapons, SellWeapons);
	}

	public void PurchaseWeapons(mIsoObjectExt item, int count)
	{
		// The coin price wins: diamonds are checked only when Coins is zero, and an item with
		// neither price goes straight to the server. Example: Coins 50 and count 4 give 200; with
		// Gold 150 and BankCoins 300 the bulk vault dialog opens, and with BankCoins 100 the
		// need-coins dialog opens instead.
		if (item.Coins > 0)
		{
			if (item.Coins * count > Singleton<cData>.Instance.PlayerData.Gold)
			{
				if (item.Coins * count <= Singleton<cData>.Instance.PlayerData.BankCoins)
				{
					Singleton<cVaultDialogView>.Instance.ShowBulkPurchase(item, count, PurchaseWeaponsFromVault);
				}
				else
				{
					Singleton<cNeedCurrency>.Instance.ShowNeedCoinsDlg();
				}
				return;
			}
		}
		else if (item.Diamonds > 0 && item.Diamonds * count > Singleton<cData>.Instance.PlayerData.Gems)
		{
			Singleton<cNeedCurrency>.Instance.ShowNeedDiamondsDlg();
			return;
		}
		Singleton<SNSLoader>.Instance.Show();
		Singleton<cMarketServer>.Instance.DoPurchase(item, 0, count);
	}

	public void SellWeapons(mIsoObjectExt item, int count)
	{
		// Swaps in the instance id of the matching inventory entry, found by ItemID and the
		// current InstanceId, because the sell request is built from it.
		item.InstanceId = Singleton<cInventory>.Instance.GetNonIsoItemFromInventoryObjectsDict(item.ItemID, item.InstanceId).InstanceId;
		Singleton<cMarketServer>.Instance.SellItem(item, count);
	}

	public void PurchaseWeaponsFromVault(mIsoObjectExt item, int count)
	{
		Singleton<cVaultDialogView>.Instance.Close();
		Singleton<SNSLoader>.Instance.Show();
		Singleton<cMarketServer>.Instance.DoPurchase(item, 1, count);
	}

	private void StartVehiclePurchase(int itemId)
	{
		mIsoObjectExt item = new mIsoObjectExt();
		item = item.Clone((mIsoObjectExt)GenericHelper.GetObject(itemId.ToString(), Singleton<cData>.Instance.GameData.VehicleItems));
		Singleton<cSellBuyDlg>.Instance.ShowVehiclePurchaseDialog(item, PurchaseVehicles);
	}

	public void PurchaseVehicles(mIsoObjectExt item, int count)
	{
		if (item.Coins > 0)
		{
			if (item.Coins * count > Singleton<cData>.Instance.PlayerData.Gold)
			{
				if (item.Coins * count <= Singleton<cData>.Instance.PlayerData.BankCoins)
				{
					Singleton<cVaultDialogView>.Instance.ShowBulkPurchase(item, count, PurchaseVehiclesFromVault);
				}
				else
				{
					Singleton<cNeedCurrency>.Instance.ShowNeedCoinsDlg();
				}
				return;
			}
		}
		else if (item.Diamonds > 0 && item.Diamonds * count > Singleton<cData>.Instance.PlayerData.Gems)
		{
			Singleton<cNeedCurrency>.Instance.ShowNeedDiamondsDlg();
			return;
		}
		// The currency checks match PurchaseWeapons. After them, either the VIP dialog closes, or
		// the vehicles view closes (plus the hub HUD during a quest), and then the market closes.
		if (Singleton<cVip>.Instance.isOpen)
		{
			Singleton<cVip>.Instance.CloseVipDlg();
		}
		else
		{
			if (Singleton<cHubMapPanel>.Instance.IsQuestOpen)
			{
				Singleton<cHubHUD>.Instance.Close();
			}
			Singleton<cVehicles>.Instance.Close();
		}
		Singleton<cMarket>.Instance.CloseMarketMainDialog();
		// No server call happens here: the requested count rides on OwnedCount into
		// cIso.addIsoObject.
		item.OwnedCount = count;
		BuyIsoItem(item);
	}

	public void PurchaseVehiclesFromVault(mIsoObjectExt item, int count)
	{
		// Mirrors the tail of PurchaseVehicles after a vault confirmation, also closing the vault
		// dialog.
		Singleton<cVehicles>.Instance.Close();
		Singleton<cVaultDialogView>.Instance.Close();
		Singleton<cVehicles>.Instance.Close();
		Singleton<cMarket>.Instance.CloseMarketMainDialog();
		if (Singleton<cHubMapPanel>.Instance.IsQuestOpen)
		{
			Singleton<cHubHUD>.Instance.Close();
		}
		item.OwnedCount = count;
		BuyIsoItem(item);
	}

	private void StartSoldierPurchase(int itemId)
	{
		// SoldierUnit is one shared object in PlayerData. Its Coins are reset to the current
		// SoldierPrice on every start, and both PurchaseSoldeirs and the vault path read the price
		// from it, so this assignment must come first.
		mIsoObjectExt soldierUnit = Singleton<cData>.Instance.PlayerData.SoldierUnit;
		soldierUnit.Coins = Singleton<cData>.Instance.GameData.SoldierPrice;
		if (Singleton<cTutorial>.Instance.IsTutorialMode())
		{
			Singleton<cTutorial>.Instance.SoldierSelected();
			PurchaseSoldeirs(1);
		}
		else
		{
			Singleton<cBuySoldiersDlg>.Instance.ShowArmyPurchaseDialog(PurchaseSoldeirs);
		}
	}

	public void PurchaseSoldeirs(int count)
	{
		// Soldiers are priced in coins only. Example: a price of 20 and count 10 need 200 Gold;
		// with less Gold but at least 200 BankCoins, the bulk vault dialog opens.
		if (Singleton<cData>.Instance.PlayerData.SoldierUnit.Coins * count > Singleton<cData>.Instance.PlayerData.Gold)
		{
			if (Singleton<cData>.Instance.PlayerData.SoldierUnit.Coins * count <= Singleton<cData>.Instance.PlayerData.BankCoins)
			{
				Singleton<cVaultDialogView>.Instance.ShowBulkPurchase(Singleton<cData>.Instance.PlayerData.SoldierUnit, count, PurchaseSoldeirsFromVault);
			}
			else
			{
				Singleton<cNeedCurrency>.Instance.ShowNeedCoinsDlg();
			}
		}
		else
		{
			Singleton<SNSLoader>.Instance.Show();
			Singleton<cMarketServer>.Instance.DoPurchase(Singleton<cData>.Instance.PlayerData.SoldierUnit, 0, count);
		}
	}

	/// <summary>
	/// The item argument from the vault dialog is ignored; the shared SoldierUnit is sent instead.
	/// </summary>
	public void PurchaseSoldeirsFromVault(mIsoObjectExt item, int count)
	{
		Singleton<cVaultDialogView>.Instance.Close();
		Singleton<cData>.Instance.GameData.PurchaseFromVault = 1;
		Singleton<SNSLoader>.Instance.Show();
		Singleton<cMarketServer>.Instance.DoPurchase(Singleton<cData>.Instance.PlayerData.SoldierUnit, 1, count);
	}

	public void PurchaseBoost(mIsoObjectExt item, int count)
	{
		int diamonds = item.Diamonds;
		// Boosts are checked against Gems only, using the unit diamond price times the count.
		if (diamonds * count > Singleton<cData>.Instance.PlayerData.Gems)
		{
			Singleton<cNeedCurrency>.Instance.ShowNeedDiamondsDlg();
		}
		else
		{
			Singleton<SNSLoader>.Instance.Show();
			Singleton<cMarketServer>.Instance.DoPurchase(item, 0, count);
		}
	}

	private void PurchaseBaseBuilding(int itemId)
	{
		mIsoObjectExt item = new mIsoObjectExt();
		item = item.Clone((mIsoObjectExt)GenericHelper.GetObject(itemId.ToString(), Singleton<cData>.Instance.GameData.RealEstateItems));
		BeginIsoItemPurchase(item);
	}

	private void PurchaseDefenceBuilding(int itemId)
	{
		mIsoObjectExt item = new mIsoObjectExt();
		item = item.Clone((mIsoObjectExt)GenericHelper.GetObject(itemId.ToString(), Singleton<cData>.Instance.GameData.DefenseItems));
		BeginIsoItemPurchase(item);
	}

	private void PurchaseDecores(int itemId)
	{
		mIsoObjectExt item = new mIsoObjectExt();
		item = item.Clone((mIsoObjectExt)GenericHelper.GetObject(itemId.ToString(), Singleton<cData>.Instance.GameData.DecorItems));
		BeginIsoItemPurchase(item);
	}

	private void PurchaseFloors(int itemId)
	{
		mIsoObjectExt item = new mIsoObjectExt();
		item = item.Clone((mIsoObjectExt)GenericHelper.GetObject(itemId.ToString(), Singleton<cData>.Instance.GameData.GroundsItems));
		BeginIsoItemPurchase(item);
	}

	private void PurchaseFarmPlot(int itemId)
	{
		mIsoObjectExt item = new mIsoObjectExt();
		item = item.Clone((mIsoObjectExt)GenericHelper.GetObject(itemId.ToString(), Singleton<cData>.Instance.GameData.RealEstateItems));
		// Farm plots also stop at GameData.FarmPlotLimit; for example, a limit of 4 with 4 owned
		// returns silently before any other check.
		if (Singleton<cData>.Instance.GameData.FarmPlotLimit <= Singleton<cData>.Instance.PlayerData.ItemCounterDic.GetValue(item.ItemID))
		{
			return;
		}
		BeginIsoItemPurchase(item);
	}

	private void BeginIsoItemPurchase(mIsoObjectExt item)
	{
		// A MaxCount above zero limits the owned count; zero or less means unlimited.
		if (item.MaxCount > 0 && item.MaxCount <= Singleton<cData>.Instance.PlayerData.ItemCounterDic.GetValue(item.ItemID))
		{
			return;
		}
		int purchaseState = CanPurchase(item);
		if (purchaseState == 0)
		{
			// With the VIP dialog open, it and the market close; otherwise the hub HUD (during a
			// quest) and the base dialog close. The object then goes to cIso for placement.
			if (Singleton<cVip>.Instance.isOpen)
			{
				Singleton<cVip>.Instance.CloseVipDlg();
				Singleton<cMarket>.Instance.CloseMarketMainDialog();
			}
			else
			{
				if (Singleton<cHubMapPanel>.Instance.IsQuestOpen)
				{
					Singleton<cHubHUD>.Instance.Close();
				}
				Singleton<cBase>.Instance.CloseBaseDlg();
			}
			BuyIsoItem(item);
		}
		else if (purchaseState == 1)
		{
			Singleton<cVaultDialogView>.Instance.Show(item, PurchaseFromVault);
		}
	}

	private int CanPurchase(mIsoObjectExt item)
	{
		// Checks a single unit. Coin-priced items try Gold first and then BankCoins; only items
		// with no coin price are tested against Gems, so Coins 0 and Diamonds 0 return 0. Example:
		// Coins 100, Gold 80 and BankCoins 120 give 1. Result 2 shows the matching need-currency
		// dialog here, so callers never show it themselves.
		if (item.Coins > 0)
		{
			if (item.Coins > Singleton<cData>.Instance.PlayerData.Gold)
			{
				if (item.Coins > Singleton<cData>.Instance.PlayerData.BankCoins)
				{
					Singleton<cNeedCurrency>.Instance.ShowNeedCoinsDlg();
					return 2;
				}
				return 1;
			}
			return 0;
		}
		if (item.Diamonds > Singleton<cData>.Instance.PlayerData.Gems)
		{
			Singleton<cNeedCurrency>.Instance.ShowNeedDiamondsDlg();
			return 2;
		}
		return 0;
	}

	public void PurchaseFromVault(mIsoObjectExt item)
	{
		// Types 5, 19, 2, 1 and 3 go on to placement after the market, quest HUD and vault dialog
		// close; type 11 goes to the server with the vault flag; any other type does nothing.
		if (item.ItemType == 5 || item.ItemType == 19 || item.ItemType == 2 || item.ItemType == 1 || item.ItemType == 3)
		{
			if (Singleton<cMarket>.Instance.isOpen)
			{
				Singleton<cMarket>.Instance.CloseMarketMainDialog();
			}
			if (Singleton<cHubMapPanel>.Instance.IsQuestOpen)
			{
				Singleton<cHubHUD>.Instance.Close();
			}
			Singleton<cVaultDialogView>.Instance.Close();
			BuyIsoItem(item);
		}
		else if (item.ItemType == 11)
		{
			Singleton<cMarket>.Instance.CloseMarketMainDialog();
			Singleton<cVaultDialogView>.Instance.Close();
			Singleton<SNSLoader>.Instance.Show();
			Singleton<cMarketServer>.Instance.DoPurchase(item, 1);
		}
	}

	private void BuyIsoItem(mIsoObjectExt item)
	{
		// Shared hand-off to cIso for the vehicle and placeable-item paths.
		Singleton<cIso>.Instance.addIsoObject(item);
	}
}
