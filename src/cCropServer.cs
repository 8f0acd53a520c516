//
//  cCropServer.cs

using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using OBJECT_ID = System.Int64;

using System;
using ArrayList = System.Collections.ArrayList;

/*
====================================
Class that implements 
- Server request to buy crop
- Plant crops based on response from the server
====================================
*/

public class cCropServer : Singleton<cCropServer> {

    public cCropServer() { }

    // Server request to buy the crop
	public void DoPurchaseCropPlant(mIsoObjectExt isoObject, mIsoObjectExt formplot,int purchaseFromVault)
    {
		// The transaction's TransactionID is sent as tran_id; the success callback later looks it
		// up by id in GameData.TransactionDict, so it must be found there when the response
		// arrives.
		mTransaction transObj = new mTransaction();
		transObj = transObj.Init(isoObject, (int)1);
		
        // The path ends with the player's UniqueId, which is also sent again as the uid field.
        string url = "dbpc103/f/"+Singleton<cData>.Instance.GameData.UniqueId;
        Dictionary<string, string> requestDict = new Dictionary<string, string>();

        requestDict.Add("item_id", isoObject.ItemID.ToString());
        requestDict.Add("plot_instance_ids", formplot.InstanceId);
		requestDict.Add("tran_id", transObj.TransactionID.ToString());
		requestDict.Add("uid", Singleton<cData>.Instance.GameData.UniqueId);
		// The vault flag travels as the decimal string of the int argument.
		requestDict.Add("vault_purchase_flag", purchaseFromVault.ToString());
        // A success response is handled by CropPlantSuccessCallback, which plants the crop.
        Singleton<cServer>.Instance.SendPostRequest(url,requestDict, CropPlantSuccessCallback,CropPlantFailureCallback, kServer.REQUEST_TYPE.None, false);		
    }
	public void DoPurchaseCropPlantInBulk(mIsoObjectExt isoObject, String formPlotInstances,ArrayList formPlotLst,int purchaseFromVault)
    {
    
    }
    public void CropPlantSuccessCallback(Dictionary<string,object> responseDict)
	{
		mTransaction transObj = new mTransaction();
		int iTransId = cData.DEFAULT_INT;
		// The integer under response key "i55" is taken as the transaction id; the variable starts
		// at DEFAULT_INT before the read.
		iTransId = GenericHelper.GetInt("i55",responseDict);
		transObj = (mTransaction)GenericHelper.GetValue(Singleton<cData>.Instance.GameData.TransactionDict,iTransId);

		// Planting is applied locally only after the server answers, using the object stored on
		// the looked-up transaction.
		Singleton<cCropDialog>.Instance.PlantCrops(transObj.IsoObject);
	}
	
    public void CropPlantFailureCallback()
	{
		
	}
    public void CropPlantInBulkSuccessCallback(Dictionary<string, object> responseDict)
    {

	}
    public void CropPlantInBulkFailureCallback()
    {

    }	
}
