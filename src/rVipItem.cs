/*
 * Inspector references for one VIP reward item: texture, name, reward sprite and count.
 */
using UnityEngine;

public class rVipItem : MonoBehaviour 
{
	public UITexture itemImage;
	public UILabel itemName;

	public UISprite rewardImage;
	public UILabel rewardCount;

}
