//
//	cHouseKeeping.cs

using UnityEngine;

using STYLE_ID = System.String;
using UNLOCK_TYPE = System.Int32;
using ORDER = System.Int32;
using STAT_NAME = System.String;
using STAT_VALUE = System.Int64;
using RARE_QTY = System.Int32;
using KEY_ID = System.String;
using VALUE = System.String;
using TEXT = System.String;

using System;

public class cHouseKeeping : Singleton<cHouseKeeping> 
{
	/// <summary>
	/// Forwards to cHouseKeepingServer, which posts the player's uid to the housekeeping endpoint.
	/// </summary>
	public void HouseKeeping()
	{
		Singleton<cHouseKeepingServer>.Instance.HouseKeeping();
	}
}
