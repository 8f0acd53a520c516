/*
 * Holds the offer the offer screen displays, read through AvailableOffer, together with two
 * server-supplied dictionaries that are only stored and returned here.
 */
using System.Collections.Generic;

public class mOffersData
{


	public mOffersData ()
	{
		
	}

	private mOffer availableOffer;
	
	private Dictionary<string,object> enableOfferServerDict;
	public mOffer AvailableOffer {
		get {
			return this.availableOffer;
		}
		set {
			availableOffer = value;
		}
	}

	public Dictionary<string, object> EnableOfferServerDict {
		get {
			return this.enableOfferServerDict;
		}
		set {
			enableOfferServerDict = value;
		}
	}
	
	private Dictionary<string, object> inAppOfferProductDictionary;
	public Dictionary<string, object> InAppOfferProductDictionary {
		get {
			return this.inAppOfferProductDictionary;
		}
		set {
			inAppOfferProductDictionary = value;
		}
	}
}
