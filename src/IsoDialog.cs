/*
 * Shows and hides the dialogs for the object selected in the isometric view. The edit bar's
 * buttons live on the rIsoDialog singleton: they are switched on or off per mode and the bar is
 * slid with position tweens. Info panels are built from sprites and text meshes and added to
 * isoLib's popup layer. A caller assigns isoLib, runs Init, picks a mode with setDialogMode, then
 * calls Show, UpdateProgress and Hide, which branch on dlgType and on the selected object's type
 * and flags. The panel references, the progress-bar parts, progressBarAdded and selectedObject are
 * shared state that each Show method fills and the matching Clean method tears down.
 */
using UnityEngine;
using static Geometry;
using System.Collections.Generic;
using System.Collections;
using System;
using DG.Tweening;

public class IsoDialog : MonoBehaviour
{

	#region PROPS
	/// <summary>
	/// Init sets this to null, so the owner must assign it after Init and before Show,
	/// UpdateProgress or any panel builder, since they all ask it for object states, positions and
	/// the popup layer.
	/// </summary>
	public IsoLib isoLib {
		get;
		set;
	}

	public int MenuXPos{ get; set; }

	public int MenuYPos{ get; set; }

	/// <summary>
	/// Holds the integer form of a kIso.ISO_DLG_TYPES value written by setDialogMode; Show and Hide
	/// branch on it, and the NONE value makes both return at once.
	/// </summary>
	public int dlgType{ get; set; }

	public object callerDelegate{ get; set; }
	
	public int tagCount{ get; set;}
	
	public int cropProcessingCount{ get; set; }
	
	public int cropWiltedCount{ get; set; }
	
	public int objectPiratedCount{ get; set; }
	
	/// <summary>
	/// Set true by ShowProgressInfo and ShowCropProcessingMenu, and cleared by Init, CleanInfoMenu
	/// and CleanCropProcessingMenu; UpdateProgress takes its progress branch only while it is true.
	/// </summary>
	public bool progressBarAdded{ get; set; }

	/// <summary>
	/// Background of the progress bar; it must be assigned before CreateProgressBar runs, because
	/// the fill is parented to it and offset from its bounds.
	/// </summary>
	public CCSprite barEmpty{ get; set; }

	public tk2dClippedSprite barFill{ get; set; }

	public tk2dTextMesh progress{ get; set; }

	public IsoSprite objectMenuBgTopAdd{ get; set; }

	public IsoSprite objectMenuBgTopEdit{ get; set; }

	public CCSprite objectMenuBgTopInfo { get; set; }

	public CCSprite cropProcessingInfo { get; set; }

	public CCSprite objectPiratedInfo { get; set; }

	public CCSprite harvestableCropInfo { get; set; }

	public CCSprite cropWiltedInfo { get; set; }

	public GameObject objectMenuContainer{ get; set; }

	public GameObject objectAddMenu { get; set; }

	public GameObject objectEditMenu { get; set; }

	public GameObject harvestMenu { get; set; }

	public GameObject cropProcessingMenu { get; set; }

	public GameObject cropWiltedMenu { get; set; }

	public GameObject objectPiratedMenu { get; set; }

	public tk2dTextMesh objectInfoMenu { get; set; }

	private List<UISprite> buttonsList {	get;	set;	}

	public tk2dUIItemSprite cleanBtn { get; set; }

	public tk2dUIItemSprite useReGrowthBtn { get; set; }

	public tk2dUIItemSprite buyReGrwothBtn { get; set; }

	public tk2dUIItemSprite cleanPiratedBtn { get; set; }

	public tk2dUIItemSprite takeRevengeBtn { get; set; }

	public tk2dUIItemSprite harvestThisCropButton{ get; set; }

	public tk2dUIItemSprite harvestAllButton{ get; set; }


	public tk2dUIProgressBar progressBar{	get;	set;	}

	private Vector3 hiddenPosition;

	private Vector3 visiblePosition;

	public cLocale localization;

	/// <summary>
	/// The IsoObject behind the object picked up in Show; ShowGeneralInfo, the punch tween and both
	/// reset callbacks read its sprite, so it must be set before any of them run.
	/// </summary>
	private IsoObject selectedObject;

	/// <summary>
	/// Kept so a new punch can kill the running one before it starts.
	/// </summary>
	private Tweener punchScaleTween;

	/// <summary>
	/// Kept so a new glow loop can replace one that is still playing.
	/// </summary>
	private Sequence fadeInOutSequence;
	#endregion

	public IsoDialog ()
	{


	}

	/// <summary>
	/// Must run before Show and the panel builders, because it fetches the cLocale instance they
	/// use for every label. The active and greyed copies of the rotate, store and sell buttons get
	/// the same key, so both copies of a button show the same text.
	/// </summary>
	public void Init ()
	{
		this.dlgType = 0;
		this.progressBarAdded = false;
		isoLib = null;
		buttonsList = new List<UISprite>();
		buttonsList.Clear();
		localization = Singleton<cLocale>.Instance;
		this.progressBarAdded = false;


		localization.SetLabelString("KEY_ROTATE", Singleton<rIsoDialog>.Instance.rotateEditBtnLbl);
		localization.SetLabelString("KEY_ROTATE", Singleton<rIsoDialog>.Instance.rotateAddBtnLbl);
		localization.SetLabelString("KEY_STORE", Singleton<rIsoDialog>.Instance.storageBtnLbl);
		localization.SetLabelString("KEY_SELL", Singleton<rIsoDialog>.Instance.sellBtnLbl);
		localization.SetLabelString("KEY_ROTATE", Singleton<rIsoDialog>.Instance.rotateEditDisableBtnLbl);
		localization.SetLabelString("KEY_ROTATE", Singleton<rIsoDialog>.Instance.rotateAddDisableBtnLbl);
		localization.SetLabelString("KEY_STORE", Singleton<rIsoDialog>.Instance.storageDisableBtnLbl);
		localization.SetLabelString("KEY_SELL", Singleton<rIsoDialog>.Instance.sellDisableBtnLbl);
	}

	public void CleanBtnClicked (tk2dUIItem item)
	{

	}

	public void UseReGrowthClicked (tk2dUIItem item)
	{

	}

	public void BuyReGrwothBtnClicked (tk2dUIItem item)
	{

	}

	

	/// <summary>
	/// Resets the X scale, destroys the children and then the panel itself at once, and drops the
	/// reference. It also clears progressBarAdded so UpdateProgress stops treating a progress panel
	/// as shown. Nothing happens when no info panel exists.
	/// </summary>
	void CleanInfoMenu ()
	{

		if (objectMenuBgTopInfo != null) {
			objectMenuBgTopInfo.setScaleX (1);
			objectMenuBgTopInfo.removeAndDestroyAllChildren ();

			if (objectMenuBgTopInfo != null) {
				objectMenuBgTopInfo.removeSelf ();
				DestroyImmediate (objectMenuBgTopInfo.gameObject);
				objectMenuBgTopInfo = null;
			}
			this.progressBarAdded = false;
		}
	}

	/// <summary>
	/// Unlike the other clean methods, this keeps the sprite for reuse. It fades it to opacity 0,
	/// moves it to y = -MenuYPos squared (MenuYPos 20 gives -400) and destroys only its children,
	/// so ShowHarvestTypeDialogWithObject can bring it back by setting opacity 255.
	/// </summary>
	public void CleanHarvestableCropMenu ()
	{

		if (harvestableCropInfo != null) {
			harvestableCropInfo.setOpacity (0);
			harvestableCropInfo.transform.localPosition = new Vector3 (0, -MenuYPos * MenuYPos, 0);
			harvestableCropInfo.removeAndDestroyAllChildren ();
		}
	}

	/// <summary>
	/// Places bgMenu above the object: x is the object's location x, and y is location y plus the
	/// object's bounding height plus a quarter of the panel's height. For example, location y 100,
	/// object height 80 and panel height 120 give y = 100 + 80 + 30 = 210.
	/// </summary>
	void SetInfoPositionWithBg (mIsoObjectExt mfObject, CCSprite bgMenu)
	{
		CGRect bgMenuRect = bgMenu.boundingBoxRect ();
		CGPoint p = isoLib.getLocationOfUserDataWithLocalPosition (mfObject.IsoUserData);
		CGRect rect = isoLib.getBoundingRectOfUserData (mfObject.IsoUserData);
		bgMenu.setPosition (ccp (p.x, p.y + rect.size.height + bgMenuRect.size.height / 4));
		int objectMenuXPos = 768;
		int objectMenuYPos = 0;
		objectMenuYPos = 480;
	}

	/// <summary>
	/// Builds a fresh info panel with the object's image, name, an empty bar with a fill and, for
	/// money properties, a countdown and daily income. The panel is added to the popup layer and
	/// progressBarAdded is set, so UpdateProgress treats it as a live progress panel.
	/// </summary>
	void ShowProgressInfo (mIsoObjectExt mfObject)
	{
		objectMenuBgTopInfo = CCSprite.spriteWithCollectionData ("IsoDialog", "object_info.png", false);
		objectMenuBgTopInfo.setScale (1.1f);
		objectMenuBgTopInfo.setScaleY (objectMenuBgTopInfo.getScaleY () * 1.3f);
		int z_order = -1;
		IsoObjectDefinition state = isoLib.getObjectCurrentState (mfObject.IsoUserData);
		CGRect rect = objectMenuBgTopInfo.boundingBoxRect ();
		float unitSize = 8;

		objectMenuBgTopInfo.removeAndDestroyAllChildren ();
		CCSprite sprite = null;

		sprite = Singleton<cCatalog>.Instance.GetWorldImage (mfObject);
		tk2dTextMesh objText = GenericHelper.createLabel(mfObject.ItemName, gState.world.hud18, 1.0f);
		barEmpty = CCSprite.spriteWithCollectionData ("IsoDialog", "bar_empty.png", false);
			
		// Elapsed game time over maturity time as a percentage. GameTimer 5000, TimeStamp 2000 and
		// MaturityTime 6000 give 3000 / 6000 * 100 = 50, which becomes a bar value of 0.5; the
		// clamp below keeps early or overdue objects in 0..100.
		float progressPercent = ((Singleton<cData>.Instance.GameData.GameTimer - mfObject.TimeStamp) / (mfObject.MaturityTime * 1.0f)) * 100.0f;

		if (progressPercent > 100.0f) {
			progressPercent = 100.0f;
		} else if (progressPercent < 0.0f) {
			progressPercent = 0.0f;
		}
			
		// barEmpty was assigned just above; CreateProgressBar parents the fill to it, so this
		// order is required.
		CreateProgressBar();
		progressBar.Value = progressPercent / 100.0f;
		int income = 24 * 3600;
		tk2dTextMesh el_2 = GenericHelper.createLabel("incomeDesc",gState.world.hud18, 1.0f);
		// Only money properties get the scaled image, title, countdown and income layout; other
		// types get their image and bar added without these positions.
		if(mfObject.ItemType == (int)kIso.ISO_OBJECT_TYPES.ITEM_MONEY_PROPERTY){
			
			sprite.Scale = Math.Min (75f / sprite.contentSize.width, 75f / sprite.contentSize.height);
			sprite.setPosition (ccp (-rect.size.width / 3, -rect.size.height / 22));
			sprite.FlipX = state.flipped;
			objText.transform.parent = objectMenuBgTopInfo.transform;
			objText.transform.localPosition = new Vector3(0, rect.size.height / 5, z_order--);
			objText.text = localization.GetLocalizedDynamicString(mfObject.MultiLingualItemName, mfObject.ItemName);
			objText.gameObject.layer = kIso.ISO_LAYER_ID;
			objText.Commit();
			barEmpty.setPosition(ccp(rect.origin.x + rect.size.width / 2, rect.origin.y + 10 * rect.size.height / 24));
			// Remaining seconds split by integer division into hours, minutes and seconds. 3000
			// seconds left give minutes 50, seconds 0, hours 0, shown as "00 : 50 : 00".
			int seconds = mfObject.MaturityTime -(Singleton<cData>.Instance.GameData.GameTimer - mfObject.TimeStamp) ;
			int minutes = seconds / 60;
			seconds = seconds % 60;
			int hours = minutes / 60;
			minutes = minutes % 60;
			progress = GenericHelper.createLabel("progress",gState.world.hud18, 1.0f);
			progress.text = localization.GetString("KEY_COLLECT") + " " + mfObject.Income + " " + localization.GetString("KEY_COINS_IN") + string.Format(" {0:00} : {1:00} : {2:00}", hours, minutes, seconds);
			progress.color = Color.white;
			progress.transform.parent = objectMenuBgTopInfo.transform;
			progress.transform.localPosition = new Vector3(-rect.size.width / 2.6f, -rect.size.height / 5f, z_order--);
			progress.gameObject.layer = kIso.ISO_LAYER_ID;
			progress.anchor = TextAnchor.MiddleLeft;
			progress.Commit();

			el_2.text = localization.GetString("KEY_DAILY_INCOME") + " " + mfObject.Income + " " + localization.GetString("KEY_GOLD");
			el_2.color = Color.white;
			el_2.transform.parent = objectMenuBgTopInfo.transform;
			el_2.transform.localPosition = new Vector3(0, rect.size.height / 30, z_order--);
			el_2.gameObject.layer = kIso.ISO_LAYER_ID;
			el_2.Commit();

		}
		// z_order starts at -1 and drops by one for each child, so every element gets its own
		// depth in creation order.
		objectMenuBgTopInfo.addChild(sprite,z_order--);
		objectMenuBgTopInfo.addChild(barEmpty,z_order--);
		isoLib.theIsoView.isoPopupLayer.addChild(objectMenuBgTopInfo);
		progressBarAdded = true;
	}

	/// <summary>
	/// Builds the general info panel at the selected object's sprite: image, localized title, an
	/// owned count, and up to two stat rows with icons. It reads selectedObject, so Show must have
	/// run first.
	/// </summary>
	void ShowGeneralInfo (mIsoObjectExt mfObject)
	{
		objectMenuBgTopInfo = CCSprite.spriteWithCollectionData ("IsoDialog", "object_info.png", false);
		int z_order = -1;
		IsoObjectDefinition state = Singleton<cIso>.Instance.isoLib.getObjectCurrentState (mfObject.IsoUserData);
		// rect is measured on the first instance, which is then destroyed and replaced by a new
		// sprite of the same image; all later offsets use that rect.
		CGRect rect = objectMenuBgTopInfo.boundingBoxRect ();
		objectMenuBgTopInfo.removeAndDestroyAllChildren ();
		if (objectMenuBgTopInfo != null) {
			objectMenuBgTopInfo.removeSelf ();
			DestroyImmediate(objectMenuBgTopInfo.gameObject);
			objectMenuBgTopInfo = null;
		}
		objectMenuBgTopInfo = CCSprite.spriteWithCollectionData ("IsoDialog", "object_info.png", false);
		CCSprite sprite;
		string itemName = localization.GetLocalizedDynamicString(mfObject.MultiLingualItemName, mfObject.ItemName);
		
		sprite = Singleton<cCatalog>.Instance.GetWorldImage (mfObject);
		sprite.Scale = Math.Min (60f / sprite.contentSize.width, 60f / sprite.contentSize.height);
		sprite.FlipX = state.flipped;
		sprite.setPosition (ccp (-rect.size.width / 2.7f, -rect.size.height / 12 ));

		objectMenuBgTopInfo.addChild (sprite, z_order--);
		tk2dTextMesh textField = GenericHelper.createLabel(itemName,gState.world.hud18, 1.0f);
		textField.name = "Title";
		textField.color = Color.white;
		textField.transform.localScale = new Vector3(0.9f, 0.9f, 1);
		textField.gameObject.layer = kIso.ISO_LAYER_ID;
		textField.transform.localPosition = new Vector3(0, rect.size.height / 3.3f, z_order--);
		textField.text = itemName;
		textField.transform.parent = objectMenuBgTopInfo.transform;
		textField.Commit();
		// Money properties show the player's counter for this item ID, money decorations show how
		// many objects stand on the object's tile, and every other type shows an empty string.
		string ownedCount;
		mItemCounter itemCounterDic = Singleton <cData>.Instance.PlayerData.ItemCounterDic;
		if (mfObject.ItemType == ((int)kIso.ISO_OBJECT_TYPES.ITEM_MONEY_PROPERTY))
			ownedCount = itemCounterDic.GetValue(mfObject.ItemID).ToString();
		else if(mfObject.ItemType == ((int)kIso.ISO_OBJECT_TYPES.ITEM_MONEY_DECORATION))
		{
			int tileCount = isoLib.getObjectCountAtTile(mfObject.IsoUserData);
			ownedCount = tileCount.ToString();
		}
		else
			ownedCount = string.Empty;
		tk2dTextMesh ownedCountLbl = GenericHelper.createLabel(ownedCount,gState.world.hud18, 1.0f);
		ownedCountLbl.name = "OwnedCount";
		ownedCountLbl.color = Color.white;
		ownedCountLbl.transform.parent = objectMenuBgTopInfo.transform;
		ownedCountLbl.transform.localScale = new Vector3(0.9f, 0.9f, 1f);
		ownedCountLbl.gameObject.layer = kIso.ISO_LAYER_ID;
		ownedCountLbl.anchor = TextAnchor.MiddleLeft;
		// The count sits one image width to the right of the image, or one width to the left when
		// the image is flipped.
		ownedCountLbl.transform.localPosition = new Vector3(sprite.position.x + sprite.boundingBoxRect().size.width * (sprite.FlipX ? -1 : 1), sprite.position.y, z_order--);
		ownedCountLbl.text = ownedCount;
		ownedCountLbl.Commit();

		// Stats fill two slots in a fixed order (army, energy, stamina, attack, then defense, or
		// else the spy coin or reputation branches). The first positive stat goes to slot one and
		// the second to slot two; any further ones are dropped. For example, energy 5 and defense
		// 3 with no army give slot one energy 5 and slot two defense 3.
		int ownedPower = 0;
		int ownedMoney = 0;
		
		string sprite1Name = null;
		string sprite2Name = null;
		
		if(mfObject.ArmyCapacity > 0){
			sprite1Name = "army_icon.png";
			ownedPower = mfObject.ArmyCapacity;
		}
		if(mfObject.BuildingEnergy > 0){
			if(sprite1Name == null){
				sprite1Name = "energy_icon.png";
				ownedPower = mfObject.BuildingEnergy;
			} else if (sprite2Name == null) {
				sprite2Name = "energy_icon.png";
				ownedMoney = mfObject.BuildingEnergy;
			}
		}
		if(mfObject.BuildingStamina > 0){
			if(sprite1Name == null){
				sprite1Name = "Stamina_Icon.png";
				ownedPower = mfObject.BuildingStamina;
			} else if (sprite2Name == null) {
				sprite2Name = "Stamina_Icon.png";
				ownedMoney = mfObject.BuildingStamina;
			}
		}
		// Attack is left out entirely while spy mode is on.
		if(mfObject.Attack > 0 && !Singleton<cData>.Instance.GameData.IsSpyMode){
			if(sprite1Name == null){
				sprite1Name = "att_icon.png";
				ownedPower = mfObject.Attack;
			} else if (sprite2Name == null) {
				sprite2Name = "att_icon.png";
				ownedMoney = mfObject.Attack;
			}
		}
		// The spy coin branch and the reputation branch below are reached only when Defense is
		// zero or less, and they are exclusive: the coin branch wins for money properties with
		// income in spy mode.
		if(mfObject.Defense > 0){
			if(sprite1Name == null){
				sprite1Name = "def_icon.png";
				ownedPower = mfObject.Defense;
			} else if (sprite2Name == null) {
				sprite2Name = "def_icon.png";
				ownedMoney = mfObject.Defense;
			}
		}
		else if(mfObject.ItemType == (int)kIso.ISO_OBJECT_TYPES.ITEM_MONEY_PROPERTY 
		   && Singleton<cData>.Instance.GameData.IsSpyMode
		   && mfObject.Income > 0){
			// Elapsed time is clamped between 1 second and Max_cash_property_days days; this
			// branch sets only the icon name, and the row below is drawn only when ownedPower is
			// positive.
			var sinceBuild = Singleton<cData>.Instance.GameData.GameTimer - mfObject.TimeStamp;
			sinceBuild = Math.Max(1, sinceBuild);
			sinceBuild = Math.Min(Singleton<cData>.Instance.GameData.Max_cash_property_days * (int)kIso.ISO_CONSTANTS.SECONDS_PER_DAY, sinceBuild);
			var incomeSpeed = mfObject.Income / (float)mfObject.MaturityTime;
			if(sprite1Name == null){
				sprite1Name = "newCoin_icon.png";
			}
		}
		else if(mfObject.Reputation > 0){
			if(sprite1Name == null){
				sprite1Name = "rep_icon.png";
				ownedPower = mfObject.Reputation;
			} else if (sprite2Name == null) {
				sprite2Name = "rep_icon.png";
				ownedMoney = mfObject.Reputation;
			}
		}
		// With two stats, slot one sits left of centre at -width/20 and slot two at width/4; each
		// value label sits 1.2 icon widths to the right of its icon.
		if(ownedPower > 0){
			CCSprite sprite1 = CCSprite.spriteWithCollectionData ("IsoDialog", sprite1Name, false);
			sprite1.setScale(1.4f);
			objectMenuBgTopInfo.addChild(sprite1,z_order--);
			tk2dTextMesh tf1 = GenericHelper.createLabel(ownedPower + string.Empty,gState.world.hud18, 1.0f);
			tf1.color = Color.white;
			sprite1.setPosition(ccp(-rect.size.width / 20, -rect.size.height / 10));
			tf1.transform.localPosition = new Vector3(sprite1.position.x + sprite1.boundingBoxRect().size.width + sprite1.boundingBoxRect().size.width / 5, sprite1.position.y, z_order--);
			tf1.transform.parent = objectMenuBgTopInfo.transform;
			tf1.transform.localScale = new Vector3(0.9f, 0.9f, 1f);
			tf1.text = ownedPower + string.Empty;
			tf1.gameObject.layer = kIso.ISO_LAYER_ID;
			tf1.Commit();
			// In spy mode, for ItemType 39 with a positive level, a level label is placed 50 units
			// to the right of the first value.
			if (Singleton<cData>.Instance.GameData.IsSpyMode && mfObject.ItemType == 39 && mfObject.Level > 0) {
				tk2dTextMesh tfLevel = GenericHelper.createLabel("Level " + mfObject.Level, gState.world.hud18, 1.0f);
				tfLevel.color = Color.white;

				tfLevel.transform.localPosition = new Vector3 (tf1.transform.localPosition.x + 50f, tf1.transform.localPosition.y, z_order--);
				tfLevel.transform.localScale = new Vector3 (0.9f, 0.9f, 1f);
				tfLevel.gameObject.layer = kIso.ISO_LAYER_ID;
				tfLevel.text = "Level " + mfObject.Level;
				tfLevel.transform.parent = objectMenuBgTopInfo.transform;
				tfLevel.Commit ();
			}
			if(ownedMoney > 0){
				CCSprite sprite2 = CCSprite.spriteWithCollectionData ("IsoDialog", sprite2Name, false);
				sprite2.Scale = 1.4f;
				objectMenuBgTopInfo.addChild(sprite2,z_order--);
				tk2dTextMesh tf2 = GenericHelper.createLabel(ownedMoney + string.Empty,gState.world.hud18, 1.0f);
				tf2.color = Color.white;
				sprite2.setPosition(ccp(rect.size.width / 4, -rect.size.height / 10));
				tf2.transform.localPosition = new Vector3(sprite2.position.x + sprite2.boundingBoxRect().size.width + sprite2.boundingBoxRect().size.width / 5, sprite2.position.y, z_order--);
				tf2.transform.localScale = new Vector3 (0.9f, 0.9f, 1f);
				tf2.gameObject.layer = kIso.ISO_LAYER_ID;
				tf2.text = ownedMoney + string.Empty;
				tf2.transform.parent = objectMenuBgTopInfo.transform;
				tf2.Commit();
			} else {
				// With only one stat, the first row is moved right to width/8 so it sits where the
				// pair would be centred.
				sprite1.setPosition(ccp(rect.size.width / 8, -rect.size.height / 10));
				tf1.transform.localPosition = new Vector3(sprite1.position.x + sprite1.boundingBoxRect().size.width + sprite1.boundingBoxRect().size.width / 5, sprite1.position.y, z_order--);
			}
		}
		// The panel is anchored at the selected object's sprite; UpdateProgress later moves it
		// with SetInfoPositionWithBg.
		objectMenuBgTopInfo.setPosition(selectedObject.sprite.position);
		isoLib.theIsoView.isoPopupLayer.addChild(objectMenuBgTopInfo);
	}

	/// <summary>
	/// Keeps the z of the existing local position so that drawing order is unchanged while x and y
	/// move.
	/// </summary>
	Vector3 ConvertCCPToVector3(CGPoint point, Vector3 localPosition){
		return new Vector3(point.x, point.y, localPosition.z);
	}

	/// <summary>
	/// Destroys the pirated panel's children and then the panel itself at once, and drops the
	/// reference; does nothing when there is no panel.
	/// </summary>
	void CleanPiratedMenu ()
	{
		if (objectPiratedInfo != null) {

			objectPiratedInfo.removeAndDestroyAllChildren ();

			if (objectPiratedInfo != null) {
				objectPiratedInfo.removeSelf ();
			    DestroyImmediate(objectPiratedInfo.gameObject);
				objectPiratedInfo = null;
			}

		}
	}

	/// <summary>
	/// Builds the pirated panel, resets the menu container to x = 0 and y = 0 while keeping its z,
	/// and places the panel at (240, 160), or above the object on iPad. It needs objectPiratedMenu,
	/// cleanPiratedBtn and takeRevengeBtn to exist already.
	/// </summary>
	void ShowPiratedMenu (mIsoObjectExt mfObject)
	{
		objectPiratedInfo = CCSprite.spriteWithCollectionData ("IsoDialog", "dialog_crop_pirated.png", false);
		objectPiratedMenu.transform.localPosition = new Vector3 (0, 0, objectPiratedMenu.transform.localPosition.z);
		objectPiratedInfo.transform.localPosition = new Vector3 (240, 160, objectPiratedInfo.transform.localPosition.z);

		if(Singleton<cData>.Instance.GameData.IsIPad){
			this.SetInfoPositionWithBg(mfObject, objectPiratedInfo);
		}
		CGRect objectCropInfoRect = objectPiratedInfo.boundingBoxRect ();
		string progressBarText = null;
		string spriteName = "cleancrop.png";
		// Picks the frame image and title in order: growable crops get the clean image and the
		// localized name, collected money properties the coin image, repaired VIP items the repair
		// image, and other money properties the default image with the localized name.
		if(mfObject.CropItemID != GenericHelper.IntValue(GameConstants.NOTGROWABLECROP)){
			string cropIdText = mfObject.ItemName;
			string cropNameText = mfObject.ItemName;
			progressBarText = localization.GetLocalizedDynamicString(mfObject.MultiLingualItemName, mfObject.ItemName);
		}
		else if(mfObject.OpsAppliedType == (int)kGFTypes.OpsApplied.COLLECT && mfObject.ItemType == (int)kGFTypes.ISO_OBJECT_TYPES.ITEM_MONEY_PROPERTY){
			spriteName = "collectCoins.png";
		}
		else if(mfObject.OpsAppliedType == (int)kGFTypes.OpsApplied.REPAIR && mfObject.ItemType == (int)kGFTypes.ISO_OBJECT_TYPES.ITEM_VIP){
			spriteName = "repair_Btn.png";
		}
		else if(mfObject.ItemType == (int)kGFTypes.ISO_OBJECT_TYPES.ITEM_MONEY_PROPERTY){
			progressBarText = localization.GetLocalizedDynamicString(mfObject.MultiLingualItemName, mfObject.ItemName);
		}
		// The frame is added with no explicit z, unlike the other panels, which pass a falling
		// z_order.
		CCSprite pirateInfoFrame = CCSprite.spriteWithTexture(spriteName);
		objectPiratedInfo.addChild(pirateInfoFrame);
		tk2dTextMesh textField;
		// Crop titles sit 10 units right of centre and 48 below the top; all others sit 5 right
		// and 50 below.
		if(mfObject.CropItemID != GenericHelper.IntValue(GameConstants.NOTGROWABLECROP)){
			textField = GenericHelper.createLabel(progressBarText,gState.world.hud18, 2);
			textField.transform.parent = objectPiratedInfo.transform;
			textField.transform.localPosition = this.ConvertCCPToVector3(ccp (objectCropInfoRect.origin.x + objectCropInfoRect.size.width / 2 + 10, objectCropInfoRect.origin.y + objectCropInfoRect.size.height - 48), textField.transform.localPosition);
		}
		else{
			textField = GenericHelper.createLabel(progressBarText,gState.world.hud18, 2);
			textField.transform.parent = objectPiratedInfo.transform;
			textField.transform.localPosition = this.ConvertCCPToVector3(ccp (objectCropInfoRect.origin.x + objectCropInfoRect.size.width / 2 + 5, objectCropInfoRect.origin.y + objectCropInfoRect.size.height - 50), textField.transform.localPosition);
		}
		textField.Commit();
		
		// The clean button goes at 17.6/24 of the panel height for collect or repair cases and
		// 17/24 otherwise. A 240-high panel gives 176 versus 170 above the origin.
		if(mfObject.OpsAppliedType == (int)kGFTypes.OpsApplied.COLLECT && mfObject.ItemType == (int)kGFTypes.ISO_OBJECT_TYPES.ITEM_MONEY_PROPERTY)
			cleanPiratedBtn.transform.localPosition = this.ConvertCCPToVector3(ccp (objectCropInfoRect.origin.x + objectCropInfoRect.size.width/2  + 4, objectCropInfoRect.origin.y + 17.6f * objectCropInfoRect.size.height / 24), cleanPiratedBtn.transform.localPosition);
		else if(mfObject.OpsAppliedType == (int)kGFTypes.OpsApplied.REPAIR && mfObject.ItemType == (int)kGFTypes.ISO_OBJECT_TYPES.ITEM_VIP)
			cleanPiratedBtn.transform.localPosition =  this.ConvertCCPToVector3(ccp (objectCropInfoRect.origin.x + objectCropInfoRect.size.width/2  + 4, objectCropInfoRect.origin.y + 17.6f * objectCropInfoRect.size.height / 24), cleanPiratedBtn.transform.localPosition);
		else
			cleanPiratedBtn.transform.localPosition =  this.ConvertCCPToVector3(ccp (objectCropInfoRect.origin.x + objectCropInfoRect.size.width/2  + 4, objectCropInfoRect.origin.y + 17f * objectCropInfoRect.size.height / 24), cleanPiratedBtn.transform.localPosition);
		// The revenge button is centred at one seventh of the height minus 8; a 240-high panel
		// gives about 26.3.
		takeRevengeBtn.transform.localPosition = this.ConvertCCPToVector3(ccp (objectCropInfoRect.origin.x + objectCropInfoRect.size.width / 2, objectCropInfoRect.origin.y + 1 * objectCropInfoRect.size.height / 7 - 8), takeRevengeBtn.transform.localPosition);
			
		string revengeInfo = null;

		string pirateInfo = mfObject.PirateName + "\n" + revengeInfo;
	}

	/// <summary>
	/// Unity's Destroy removes the object at the end of the frame, not at once as DestroyImmediate
	/// does in the other clean methods.
	/// </summary>
	void CleanCropWiltedMenu ()
	{
		if (cropWiltedMenu != null) {
			Destroy (cropWiltedMenu);
		}
	}

	/// <summary>
	/// Loads the CropWilted prefab from Resources, parents it to the HUD camera and resets its
	/// scale to 1 so the parent does not rescale it.
	/// </summary>
	void ShowCropWiltedMenu (mIsoObjectExt mfObject)
	{
		cropWiltedMenu = Instantiate (UnityEngine.Resources.Load ("CropWilted")) as GameObject;
		cropWiltedMenu.transform.parent = Singleton<cHUD>.Instance.camera.transform;
		cropWiltedMenu.transform.localScale = new Vector3 (1f, 1f, 1f);
	}

	/// <summary>
	/// Destroys the crop panel's children, then the panel, and clears progressBarAdded so
	/// UpdateProgress stops refreshing it.
	/// </summary>
	void CleanCropProcessingMenu ()
	{

		if (cropProcessingInfo != null) {
			
			cropProcessingInfo.removeAndDestroyAllChildren ();

			if (cropProcessingInfo != null) {
				cropProcessingInfo.removeSelf ();
				DestroyImmediate(cropProcessingInfo.gameObject);
				cropProcessingInfo = null;
			}
			this.progressBarAdded = false;
		}
	}

	/// <summary>
	/// Builds the growing-crop panel with a title, a bar centred on the panel and a countdown.
	/// Maturity comes from the crop's own catalog entry, not from the object it grows on.
	/// </summary>
	void ShowCropProcessingMenu (mIsoObjectExt mfObject)
	{
		int z_order = -1;

		cropProcessingInfo = CCSprite.spriteWithCollectionData ("IsoDialog", "dialog_crop_processing.png", false);
		
		cropProcessingInfo.setOpacity (255);
		SetInfoPositionWithBg (mfObject, cropProcessingInfo);
		IsoObjectDefinition state = isoLib.getObjectCurrentState (mfObject.IsoUserData);
		CGRect rect = cropProcessingInfo.boundingBoxRect ();

		string cropItemIDStr = mfObject.CropItemID + string.Empty;
		// The live catalog is keyed by the crop ID as a string, so the int ID is turned into text
		// before lookup.
		Dictionary<string,object> cropDictionary = GenericHelper.GetValue(Singleton<cData>.Instance.GameData.LiveCatalogDictionary, cropItemIDStr) as Dictionary<string,object>;
		mIsoObjectExt cropMfObject = new mIsoObjectExt (cropDictionary, mfObject.CropItemID);
		string itemName = localization.GetLocalizedDynamicString(mfObject.MultiLingualItemName, mfObject.ItemName);
		tk2dTextMesh growingCropTitle = GenericHelper.createLabel("Growing" + itemName,gState.world.hud18, 1.0f);				
		growingCropTitle.text = "Growing " + itemName;
		growingCropTitle.transform.parent = cropProcessingInfo.transform;
		growingCropTitle.transform.localPosition = new Vector3(0, rect.size.height / 3.7f, z_order--);
		growingCropTitle.gameObject.layer = kIso.ISO_LAYER_ID;
		growingCropTitle.Commit();
		
		int maturity = GenericHelper.IntValue(GenericHelper.GetValue(cropDictionary, "maturityTime"));

		// Unlike ShowProgressInfo, this value is truncated to an int and not clamped. 90 seconds
		// elapsed of 3600 gives 2.5, which truncates to 2, for a bar value of 0.02.
		int percent = (int)(((Singleton<cData>.Instance.GameData.GameTimer - mfObject.TimeStamp) / (maturity * 1.0f)) * 100);
		barEmpty = CCSprite.spriteWithCollectionData ("IsoDialog", "bar_empty.png", false);
		CreateProgressBar();
		progressBar.Value = percent / 100.0f;
		cropProcessingInfo.addChild(barEmpty,z_order--);
		// Position (0, 0) centres the bar on the panel.
		barEmpty.setPosition(ccp(0,0));
		progress = GenericHelper.createLabel("",gState.world.hud18, 1.0f);
		// The countdown uses the same integer split as ShowProgressInfo; 3725 seconds left give
		// "01 : 02 : 05".
		int seconds = maturity -(Singleton<cData>.Instance.GameData.GameTimer - mfObject.TimeStamp) ;
		int minutes = seconds / 60;
		seconds = seconds % 60;
		int hours = minutes / 60;
		minutes = minutes % 60;

		string countDown = localization.GetString("KEY_COLLECT_IN")+string.Format(" {0:00} : {1:00} : {2:00}", hours, minutes, seconds);
		progress.text = countDown;
		progress.color = Color.white;
		progress.transform.parent = cropProcessingInfo.transform;
		progress.transform.localPosition = new Vector3(-rect.size.width/3.8f, -rect.size.height / 3.7f, z_order--);
		progress.gameObject.layer = kIso.ISO_LAYER_ID;
		progress.anchor = TextAnchor.MiddleLeft;
		progress.Commit();
		progressBarAdded = true;
		isoLib.theIsoView.isoPopupLayer.addChild(cropProcessingInfo);
			
	}

	/// <summary>
	/// Loads the IsoDialog sprite collection, makes a clipped fill sprite, and attaches a
	/// tk2dUIProgressBar that clips that sprite by its Value. The bar is parented to barEmpty, so
	/// barEmpty must already be set.
	/// </summary>
	void CreateProgressBar ()
	{
		
	    string uiPath = "CollectionData/IsoDialog Data/IsoDialog" ;
		tk2dSpriteCollectionData collection = UnityEngine.Resources.Load (uiPath, typeof(tk2dSpriteCollectionData)) as tk2dSpriteCollectionData;
		barFill = GenericHelper.createClippedSprite ("lsprite", "bar_fill", collection);
		
		progressBar = barFill.gameObject.AddComponent<tk2dUIProgressBar>();
		progressBar.clippedSpriteBar = barFill;
		

		progressBar.gameObject.transform.parent = barEmpty.transform;
		// The vertical offset is extents minus extents / 0.94, slightly below the middle.
		// Extents.y 10 gives 10 - 10.64, about -0.64, and the y scale of 0.7 makes the fill
		// thinner than the frame.
		progressBar.gameObject.transform.localPosition = new Vector3(3 , barEmpty.GetBounds().extents.y - barEmpty.GetBounds().extents.y / 0.94f, -3);
		progressBar.gameObject.transform.localScale = new Vector3(1, 0.7f, 1);
		progressBar.gameObject.layer = kIso.ISO_LAYER_ID;
	}

	/// <summary>
	/// Reuses harvestableCropInfo, which must already exist; it is made visible again at opacity
	/// 255 and moved above the object.
	/// </summary>
	void ShowHarvestTypeDialogWithObject (mIsoObjectExt mfObject)
	{
		int z_order = -1;
		harvestableCropInfo.setOpacity (255);
		SetInfoPositionWithBg (mfObject, harvestableCropInfo);
		CGRect rect = harvestableCropInfo.boundingBoxRect ();
		
		tk2dTextMesh textField1 = GenericHelper.createLabel("Harvest",gState.world.hud18, 1.0f);				
		textField1.text = localization.GetString("KEY_HARVEST");
		textField1.transform.parent = harvestableCropInfo.transform;
		// The label sits at the horizontal middle and three quarters up the panel, plus 5 units.
		textField1.transform.localPosition = new Vector3(rect.origin.x + rect.size.width / 2, rect.origin.y + 3 * rect.size.height / 4 + 5, z_order--);
		textField1.Commit();
	}


	#region ISO_DIALOG

	/// <summary>
	/// 애니메이트 수정 다이얼로그 windows up
	/// </summary>
	public void AnimateEditDialogUp ()
	{
		// Slides the edit bar over 0.13 seconds to y = -2 × its sprite height; a 100-high sprite
		// ends at -200.
		var dialogScript = Singleton<rIsoDialog>.Instance;
		var spriteSize = dialogScript.editDialog.GetComponent<UISprite> ().localSize;
		TweenPosition.Begin (dialogScript.editDialog,
             0.13f, new Vector3 (0, spriteSize.y * -2, 0));
	}

	/// <summary>
	/// 수정 다이얼로그 ani..
	/// </summary>
	public IEnumerator AnimateEditDialogDownAndUp ()
	{
		// Used by Show for both ADD and EDIT so the bar drops away before rising again with the
		// new button set.
		var dialogScript = Singleton<rIsoDialog>.Instance;
		var spriteSize = dialogScript.editDialog.GetComponent<UISprite> ().localSize;
		TweenPosition.Begin (dialogScript.editDialog, 
             0.13f, new Vector3 (0, Screen.height * -0.5f + spriteSize.y * -0.5f, 0));
		// The wait matches the tween length, so the rise starts only after the drop has finished.
		yield return new WaitForSeconds (0.13f);
		AnimateEditDialogUp ();
	}

	/// <summary>
	/// 애니메이트 수정 다이얼로그 Down
	/// </summary>
	public void AnimateEditDialogDown ()
	{
		// The target is half the screen height plus half the bar height below the origin; a
		// 768-high screen and a 100-high sprite give -434.
		var dialogScript = Singleton<rIsoDialog>.Instance;
		var spriteSize = dialogScript.editDialog.GetComponent<UISprite> ().localSize;
		TweenPosition.Begin (dialogScript.editDialog,
           0.13f, new Vector3 (0, Screen.height * -0.5f + spriteSize.y * -0.5f, 0));
	}
	#endregion
	
	//ISO_DLG_TYPES.ISO_DLG_ADD 셀 선택하면 보여지는
	//ISO_DLG_TYPES.ISO_DLG_EDIT 셀을 터치하면 보여지는
	public void Show ()
	{
		// Shows the dialog for the current mode. NONE returns at once; ADD and EDIT restyle the
		// edit bar; INFO picks a panel; any other value returns.
		if (dlgType == GenericHelper.IntValue (kIso.ISO_DLG_TYPES.ISO_DLG_NONE)) {
			return;
		}
		// selectedObject is updated only when the selection casts to mIsoObjectExt; otherwise the
		// previous one stays. The EDIT and INFO branches read mfObject directly.
		mIsoObjectExt mfObject = isoLib.getSelectedObject() as mIsoObjectExt;
		if(mfObject != null){
			selectedObject = (IsoObject)mfObject.IsoUserData;
		}
		//ISO_DLG_ADD 의 경우 버튼 클릭했을때 보여진다
		if (dlgType == GenericHelper.IntValue (kIso.ISO_DLG_TYPES.ISO_DLG_ADD)) {				
			// Placing a new object shows only rotate, confirm and cancel, and hides every edit and
			// greyed button.
			StartCoroutine(AnimateEditDialogDownAndUp());
			//회전, 확인, 취소만 활성화
			Singleton<rIsoDialog>.Instance.rotateAddBtn.SetActive(true);
			Singleton<rIsoDialog>.Instance.confirmBtn.SetActive(true);
			Singleton<rIsoDialog>.Instance.cancelBtn.SetActive(true);

			Singleton<rIsoDialog>.Instance.sellBtn.SetActive(false);
			Singleton<rIsoDialog>.Instance.storageBtn.SetActive(false);
			Singleton<rIsoDialog>.Instance.rotateEditBtn.SetActive(false);
			//회색 버튼 비활성화
			Singleton<rIsoDialog>.Instance.storageDisableBtn.SetActive(false);
			Singleton<rIsoDialog>.Instance.sellDisableBtn.SetActive(false);
			 Singleton<rIsoDialog>.Instance.rotateEditDisableBtn.SetActive(false);
			return;
		}

				//ISO_DLG_EDIT 셀 한번 터치한 경우에 보여짐.
		if (dlgType == GenericHelper.IntValue (kIso.ISO_DLG_TYPES.ISO_DLG_EDIT)) {
			// Start from sell, store and rotate active, then grey out buttons by object kind
			// below.
			StartCoroutine(AnimateEditDialogDownAndUp());
			Singleton<rIsoDialog>.Instance.sellBtn.SetActive(true);
			Singleton<rIsoDialog>.Instance.storageBtn.SetActive(true);
			Singleton<rIsoDialog>.Instance.rotateEditBtn.SetActive(true);
			//회색 버튼 비활성화
			Singleton<rIsoDialog>.Instance.sellDisableBtn.SetActive(false);
			Singleton<rIsoDialog>.Instance.storageDisableBtn.SetActive(false);
			 Singleton<rIsoDialog>.Instance.rotateEditDisableBtn.SetActive(false);
			Singleton<rIsoDialog>.Instance.rotateAddBtn.SetActive(false);
			Singleton<rIsoDialog>.Instance.confirmBtn.SetActive(false);
			Singleton<rIsoDialog>.Instance.cancelBtn.SetActive(false);
		
			// Growable crops swap store and sell for their greyed copies and return before the
			// type checks.
			if(mfObject.CropItemID != GenericHelper.IntValue(GameConstants.NOTGROWABLECROP)){
				Singleton<rIsoDialog>.Instance.storageBtn.SetActive(false);
				Singleton<rIsoDialog>.Instance.sellBtn.SetActive(false);
				Singleton<rIsoDialog>.Instance.storageDisableBtn.SetActive(true);
				Singleton<rIsoDialog>.Instance.sellDisableBtn.SetActive(true);
				return;
			}

			// The checks are exclusive and run in order. VIP items, then objects with an applied
			// operation, grey only storage. Army defence dependencies and buildings grey storage,
			// rotate and sell. Attack bases and defence towers grey storage and rotate.
			if (mfObject.ItemType == (int)kIso.ISO_OBJECT_TYPES.ITEM_VIP) {
				Singleton<rIsoDialog>.Instance.storageBtn.SetActive(false);
				Singleton<rIsoDialog>.Instance.storageDisableBtn.SetActive(true);
			} else if (mfObject.OpsAppliedType > 0) {
				Singleton<rIsoDialog>.Instance.storageBtn.SetActive(false);
				Singleton<rIsoDialog>.Instance.storageDisableBtn.SetActive(true);
			} else if (mfObject.ItemType == (int)kIso.ISO_OBJECT_TYPES.ITEM_FOR_ARMY_DEFENCE_DEPENDENCY || mfObject.ItemType == (int)kIso.ISO_OBJECT_TYPES.ITEM_BUILDING) {
				Singleton<rIsoDialog>.Instance.storageBtn.SetActive(false);
				Singleton<rIsoDialog>.Instance.rotateEditBtn.SetActive(false);
				Singleton<rIsoDialog>.Instance.sellBtn.SetActive(false);
				Singleton<rIsoDialog>.Instance.storageDisableBtn.SetActive(true);
				Singleton<rIsoDialog>.Instance.rotateEditDisableBtn.SetActive(true);
				Singleton<rIsoDialog>.Instance.sellDisableBtn.SetActive(true);
			} else if (mfObject.ItemType == (int)kIso.ISO_OBJECT_TYPES.ITEM_ATTACK_BASE || mfObject.ItemType == (int)kIso.ISO_OBJECT_TYPES.ITEM_DEFENCE_TOWER ){
				Singleton<rIsoDialog>.Instance.storageBtn.SetActive(false);
				Singleton<rIsoDialog>.Instance.rotateEditBtn.SetActive(false);
				Singleton<rIsoDialog>.Instance.storageDisableBtn.SetActive(true);
				Singleton<rIsoDialog>.Instance.rotateEditDisableBtn.SetActive(true);
			} 
		}	else if (dlgType == GenericHelper.IntValue (kIso.ISO_DLG_TYPES.ISO_DLG_INFO)) {

			// The old info panel is always cleared before a new one is chosen.
			CleanInfoMenu ();
			// Spy mode wins first. Then objects with an applied operation or pirated objects get
			// the pirated panel. Growable-crop VIP items and maturing money properties get no
			// panel. Everything else gets the general info animation.
			if (Singleton<cData>.Instance.GameData.IsSpyMode) {
				SetGeneralInfoMenu(mfObject);
				return;
			}
			if (mfObject.OpsAppliedType > 0) {
				ShowPiratedMenu (mfObject);
				return;
			}
			if(mfObject.IsPirated){
				ShowPiratedMenu (mfObject);
				return;
			}
			if(Singleton<cData>.Instance.GameData.IsSpyMode){
				SetGeneralInfoMenu(mfObject);
				return;
			}
			if(mfObject.CropItemID != GenericHelper.IntValue(GameConstants.NOTGROWABLECROP) && mfObject.ItemType == (int)kIso.ISO_OBJECT_TYPES.ITEM_VIP){
				return;
			}
			if (mfObject.ItemType == (int)kIso.ISO_OBJECT_TYPES.ITEM_MONEY_PROPERTY && mfObject.MaturityTime > 0) {
				return;
			} else {	
				SetGeneralInfoMenu (mfObject);
				return;
			}
		} else {
			return;
		}
	}

	/// <summary>
	/// Only plays the punch animation on the selected object; it does not build a panel.
	/// </summary>
	void SetGeneralInfoMenu (mIsoObjectExt mfObject)
	{
		AnimateObjectGeneralInfo();
	}

	/// <summary>
	/// Callback on kill that puts the sprite back at unit scale, so a stopped punch never leaves it
	/// stretched.
	/// </summary>
	void ResetScaleTween(){
		selectedObject.sprite.gameObject.transform.localScale = Vector3.one;
	}

	void AnimateObjectGeneralInfo ()
	{
		// Killing the old punch fires its OnKill reset before the new punch reads the scale.
		if(punchScaleTween != null){
			punchScaleTween.Kill();
		}
		
		// Punches x and y by 0.2 for 0.5 seconds with vibrato 10 and elasticity 1. The id is the
		// same one the glow loop uses, so a DOTween kill by that id stops both.
		punchScaleTween = DOTween.Punch(() => selectedObject.sprite.gameObject.transform.localScale, x => selectedObject.sprite.gameObject.transform.localScale = x, new Vector3(0.2f, 0.2f), 0.5f, 10, 1f).SetId("GlowSequence").OnKill(ResetScaleTween);
	}

	#region GLOW_TWEEN_ANIMATION

	/// <summary>
	/// Restores the selected object's sprite to full white.
	/// </summary>
	void ResetGlowSequence(){
		selectedObject.sprite.color = Vector4.one;
	}

	/// <summary>
	/// 
	///  색 변경 시작
	/// </summary>
	public void GlowTweenAnimation(CCSprite sprite){

		// Only a sequence that is still playing is killed before the new one replaces the
		// reference.
		if((fadeInOutSequence != null) && fadeInOutSequence.IsPlaying()){
			fadeInOutSequence.Kill();
		}
			

		// Loops of -1 make the sequence repeat until it is killed.
		fadeInOutSequence = DOTween.Sequence().SetLoops(-1).SetId("GlowSequence");
		
		var fadeOut = DOTween.To(() => (Vector4)sprite.color, x => sprite.color = x, new Vector4(0.5f, 0.5f, 0.5f, 1), 0.5f).SetEase(Ease.Linear);
		var fadeIn = DOTween.To(() => (Vector4)sprite.color, x => sprite.color = x, new Vector4(1, 1, 1, 1), 0.5f).SetEase(Ease.Linear);
		
		fadeInOutSequence.Append(fadeOut);
		fadeInOutSequence.Append(fadeIn);
		// Each cycle lasts 1.5 seconds: 0.5 s to half grey, 0.5 s back to white, then a 0.5 s
		// pause.
		fadeInOutSequence.AppendInterval(0.5f);
		
		fadeInOutSequence.Play();
	}

	/// <summary>
	/// 색상 원복.
	/// </summary>
	public void glowOutAnimateSprite(CCSprite sprite){
		
	}


	#endregion

	/// <summary>
	/// Updates the progress.
	/// </summary>
	/// <param name="mfObject">M f object.</param>
	public void UpdateProgress (mIsoObjectExt mfObject)
	{
		// With a progress panel up, maturity comes from the crop's catalog entry for growable
		// crops and from the object itself otherwise, and the elapsed percentage is floored at 0.
		if (progressBarAdded) {
			string cropItemIDStr = mfObject.CropItemID + string.Empty;
			int maturity = 0;
			
			if (mfObject.CropItemID != GenericHelper.IntValue(GameConstants.NOTGROWABLECROP)) {
				Dictionary<string,object> cropDictionary = GenericHelper.GetValue(Singleton<cData>.Instance.GameData.LiveCatalogDictionary, cropItemIDStr) as Dictionary<string,object>;
				maturity = GenericHelper.IntValue(GenericHelper.GetValue(cropDictionary, "maturityTime"));
			}
			if (mfObject.CropItemID == GenericHelper.IntValue(GameConstants.NOTGROWABLECROP)) {
				maturity = mfObject.MaturityTime;
			}
			int diff = (Singleton<cData>.Instance.GameData.GameTimer - mfObject.TimeStamp);
			// Elapsed 1800 of a 3600-second maturity gives 50; a negative elapsed time gives a
			// negative value that the check below turns into 0.
			int percent = (int)(((float)diff / (float)(maturity * 1)) * 100f);
			
			if (percent < 0) {
				percent = 0;
			}
		} else if (mfObject.ItemType == (int)kIso.ISO_OBJECT_TYPES.ITEM_BUILDING
				|| mfObject.ItemType == (int)kIso.ISO_OBJECT_TYPES.ITEM_FOR_ARMY_DEFENCE_DEPENDENCY
				|| mfObject.ItemType == (int)kIso.ISO_OBJECT_TYPES.ITEM_ATTACK_BASE
				|| mfObject.ItemType == (int)kIso.ISO_OBJECT_TYPES.ITEM_DEFENCE_TOWER) {
				
			// With no progress panel, buildings, army defence dependencies, attack bases and
			// defence towers get their general panel rebuilt and moved above the object.
			CleanInfoMenu ();
			ShowGeneralInfo (mfObject);
			SetInfoPositionWithBg (mfObject, objectMenuBgTopInfo);
		}
	}
	
	/// <summary>
	/// ADD and EDIT leave the edit bar as it is; only INFO tears down every panel it may have
	/// built.
	/// </summary>
	public void Hide ()
	{
		if (dlgType == GenericHelper.IntValue (kIso.ISO_DLG_TYPES.ISO_DLG_NONE)) {
			return;
		}

		if (dlgType == GenericHelper.IntValue (kIso.ISO_DLG_TYPES.ISO_DLG_ADD)) {
			return;
		}
		if (dlgType == GenericHelper.IntValue (kIso.ISO_DLG_TYPES.ISO_DLG_EDIT)) {
			return;
		} else if (dlgType == GenericHelper.IntValue (kIso.ISO_DLG_TYPES.ISO_DLG_INFO)) {
			// Each clean method checks its own reference, so calling all five is harmless when
			// only one panel was shown.
			CleanInfoMenu ();
			CleanHarvestableCropMenu ();
			CleanCropWiltedMenu ();
			CleanCropProcessingMenu ();
			CleanPiratedMenu ();
		}
	}
	
	/// <summary>
	/// Stores the mode as an int; ADD, EDIT and INFO keep it as given.
	/// </summary>
	public void setDialogMode (kIso.ISO_DLG_TYPES type)
	{
		dlgType = GenericHelper.IntValue (type);

		switch (type) {
		case kIso.ISO_DLG_TYPES.ISO_DLG_ADD:
			break;
		case kIso.ISO_DLG_TYPES.ISO_DLG_EDIT:
			break;
		case kIso.ISO_DLG_TYPES.ISO_DLG_INFO:
			break;
		default:
			// Any other type collapses to NONE, which makes Show and Hide do nothing.
			dlgType = GenericHelper.IntValue (kIso.ISO_DLG_TYPES.ISO_DLG_NONE);
			break;	
		}

	}
}
