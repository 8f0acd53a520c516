/*
 * Inspector-wired references for the item info panel: picture and name, three attribute rows of
 * icon, caption and value, owned count, description and sell price, a collect box with time, gold
 * and daily income, and a time box.
 */
using UnityEngine;
using System.Collections.Generic;

public class rIsoInfo : MonoBehaviour
{
	public List<UISprite> hideSprites;
	public List<GameObject> hideObjects;
	
	public UITexture itemPic;
	public UILabel itemName;
	public UISprite attIcon1;
	public UILabel attCaption1;
	public UILabel attValue1;
	public UISprite attIcon2;
	public UILabel attCaption2;
	public UILabel attValue2;
	public UISprite attIcon3;
	public UILabel attCaption3;
	public UILabel attValue3;
	
	public UILabel ownedCaption;
	public UILabel ownedCount;
	public UILabel description;
	public UILabel sellCaption;
	public UILabel sellValue;
	
	public GameObject collectBox;
	public UILabel collectTime;
	public UILabel collectGoldCaption;
	public UILabel collectGoldValue;
	public UILabel dailyIncomeCaption;
	public UILabel dailyIncomeValue;
	public UISprite bottomValueBar;
	
	public GameObject timeBox;
	public UILabel timeCaption;
	public UILabel timeValue;
}
