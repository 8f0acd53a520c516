/// <summary>
/// Tracks income from placed objects. IsReadyForCollection becomes true once the game timer has
/// advanced MaturityTime past the object's TimeStamp; the ratio is truncated before it is scaled,
/// so 99 of 100 elapsed gives 0. CollectIncome resets TimeStamp, sends the server request and
/// starts the UI effect. The server reply then calls CollectIncomeComplete, which finishes the
/// effect and updates the inventory.
/// </summary>
public class cIncome : Singleton<cIncome>
{
	public bool IsReadyForCollection(mIsoObjectExt obj)
	{
		int diff =  Singleton<cData>.Instance.GameData.GameTimer - obj.TimeStamp;
		int status = (int)(diff / (obj.MaturityTime * 1.0)) * 100;
		if(status >= 100)
		{
			return true;
		}
		
		return false;
	}
	
	public void CollectIncome (mIsoObjectExt isoObject ) 
	{
		isoObject.TimeStamp = Singleton<cData>.Instance.GameData.GameTimer;
		Singleton<cIncomeServer>.Instance.CollectIncome(isoObject);
		Singleton<cIsoUI>.Instance.IncomeCollectStart(isoObject);
		
		if(Singleton<cTutorial>.Instance.IsTutorialMode())
		{
			Singleton<cTutorial>.Instance.CollectIncome();
		}
		
		
	}

	public void CollectIncomeComplete (mIsoObjectExt isoObject, int coins)
	{
		isoObject.TimeStamp = Singleton<cData>.Instance.GameData.GameTimer;
		Singleton<cIsoUI>.Instance.IncomeCollectComplete(isoObject, coins);
		
		if(Singleton<cTutorial>.Instance.IsTutorialMode())
		{
			Singleton<cTutorial>.Instance.CollectIncomeComplete();
		}
		
		Singleton<cData>.Instance.UpdatePlayerInventory(isoObject);
	}
}
