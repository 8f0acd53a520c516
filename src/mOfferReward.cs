/*
 * Holds one displayed offer reward: its name, texture, amount, catalog item ID and description.
 * mOffer builds gem and gold rewards with ID -1 and an empty description, and cOffersView shows
 * the name, count and image.
 */
using UnityEngine;

public class mOfferReward
{
	public mOfferReward (string name,Texture image,int count,int itemID,string desc)
	{
		this.name = name;
		this.image = image;
		this.count = count;
		this.itemID = itemID;
		this.desc = desc;
	}

	private int itemID;
	private string name;
	private Texture image;
	private int count;
	private string desc;
	
	public int ItemID {
		get {
			return this.itemID;
		}
		set {
			itemID = value;
		}
	}

	public string Name {
		get {
			return this.name;
		}
		set {
			name = value;
		}
	}

	public Texture Image {
		get {
			return this.image;
		}
		set {
			image = value;
		}
	}

	public int Count {
		get {
			return this.count;
		}
		set {
			count = value;
		}
	}

	public string Desc {
		get {
			return this.desc;
		}
		set {
			desc = value;
		}
	}
}
