using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The iso map's object keeper, which cIso owns: adds, moves, flips and removes objects on the
/// map, keeps each object's model (userData, an mIsoObjectExt) linked both ways, answers which
/// object a sprite belongs to, holds the selected object, and answers the popups' questions
/// about an object.
/// </summary>
public class IsoLib
{
	public IsoView theIsoView { get; private set; }

	/// <summary>
	/// The selected object; null when none is.
	/// </summary>
	public IsoObject selectedObject { get; private set; }

	private Dictionary<GameObject, IsoObject> objectsBySprite = new Dictionary<GameObject, IsoObject>();

	public IsoLib(IsoMap isoMap)
	{
		theIsoView = new IsoView(isoMap);
	}

	/// <summary>
	/// Puts model on the map at tile (x, y), with its catalogue image, and links the two; the
	/// object covers its tiles once occupy is called.
	/// </summary>
	public IsoObject addObject(mIsoObjectExt model, int x, int y, bool flipped)
	{
		IsoObject obj = new IsoObject();
		obj.initWithIsoDef(new IsoObjectDefinition(model, x, y, flipped), theIsoView);
		model.IsoUserData = obj;
		// A downloaded image whose bundle is not there yet shows the catalogue's placeholder.
		setSprite(obj, Singleton<cCatalog>.Instance.GetWorldImage(obj) ?? Singleton<cCatalog>.Instance.GetWorldImage(model));
		return obj;
	}

	/// <summary>
	/// Shows sprite for obj in place of its old one, where the object stands; the sprite's object
	/// is named after the model's instance and takes taps for the gesture controller.
	/// </summary>
	public void setSprite(IsoObject obj, CCSprite sprite)
	{
		if (obj.sprite != null)
		{
			objectsBySprite.Remove(obj.sprite.gameObject);
			obj.sprite.removeSelf();
			Object.Destroy(obj.sprite.gameObject);
		}
		obj.sprite = sprite;
		mIsoObjectExt model = obj.userData as mIsoObjectExt;
		sprite.gameObject.name = model.InstanceId ?? "new_" + model.ItemID;
		sprite.gameObject.layer = kIso.ISO_LAYER_ID;
		theIsoView.isoPropsLayer.addChild(sprite);
		Vector3 size = sprite.GetBounds().size;
		sprite.gameObject.AddComponent<BoxCollider>().size = new Vector3(size.x, size.y, 0);
		UIEventListener.Get(sprite.gameObject).onClick = gState.world.gestureController.ObjectTapped;
		objectsBySprite[sprite.gameObject] = obj;
		obj.placeAt((int)obj.locationOnMap.x, (int)obj.locationOnMap.y);
	}

	/// <summary>
	/// The object whose sprite is spriteObject; null for none.
	/// </summary>
	public IsoObject objectWithSprite(GameObject spriteObject)
	{
		IsoObject obj;
		objectsBySprite.TryGetValue(spriteObject, out obj);
		return obj;
	}

	public bool canPlace(IsoObject obj, int x, int y)
	{
		return theIsoView.theIsoMap.canPlace(obj, x, y, obj.size);
	}

	/// <summary>
	/// The first tile, row by row from the top, where obj fits; false when it fits nowhere.
	/// </summary>
	public bool findFreeTile(IsoObject obj, out int x, out int y)
	{
		IsoMap map = theIsoView.theIsoMap;
		for (x = 0; x < map.rows; x++)
		{
			for (y = 0; y < map.columns; y++)
			{
				if (canPlace(obj, x, y))
				{
					return true;
				}
			}
		}
		x = 0;
		y = 0;
		return false;
	}

	/// <summary>
	/// Records obj on its tiles, or takes it off them.
	/// </summary>
	public void occupy(IsoObject obj, bool occupy)
	{
		theIsoView.theIsoMap.occupy(obj, occupy);
	}

	/// <summary>
	/// Moves obj to tile (x, y); an object that covers its tiles moves its cover along.
	/// </summary>
	public void moveObject(IsoObject obj, int x, int y, bool occupied)
	{
		if (occupied)
		{
			occupy(obj, false);
		}
		obj.placeAt(x, y);
		if (occupied)
		{
			occupy(obj, true);
		}
	}

	public void flipObject(IsoObject obj)
	{
		obj.flipped = !obj.flipped;
		obj.sprite.FlipX = obj.flipped;
	}

	/// <summary>
	/// Takes obj off the map and unlinks its model.
	/// </summary>
	public void removeObject(IsoObject obj)
	{
		if (selectedObject == obj)
		{
			selectedObject = null;
		}
		occupy(obj, false);
		objectsBySprite.Remove(obj.sprite.gameObject);
		obj.sprite.removeSelf();
		Object.Destroy(obj.sprite.gameObject);
		(obj.userData as mIsoObjectExt).IsoUserData = null;
	}

	/// <summary>
	/// Selects obj; null selects nothing.
	/// </summary>
	public void selectObject(IsoObject obj)
	{
		selectedObject = obj;
	}

	/// <summary>
	/// The selected object's model; null when none is selected.
	/// </summary>
	public object getSelectedObject()
	{
		return selectedObject != null ? selectedObject.userData : null;
	}

	/// <summary>
	/// How the object stands now: its item, tile and flip.
	/// </summary>
	public IsoObjectDefinition getObjectCurrentState(object userData)
	{
		IsoObject obj = userData as IsoObject;
		return new IsoObjectDefinition(obj.userData as mIsoObjectExt, (int)obj.locationOnMap.x, (int)obj.locationOnMap.y, obj.flipped);
	}

	/// <summary>
	/// Where the object's sprite stands on the iso layer.
	/// </summary>
	public Geometry.CGPoint getLocationOfUserDataWithLocalPosition(object userData)
	{
		return (userData as IsoObject).sprite.position;
	}

	public Geometry.CGRect getBoundingRectOfUserData(object userData)
	{
		return (userData as IsoObject).sprite.boundingBoxRect();
	}

	/// <summary>
	/// How many objects stand on the object's tile, itself included.
	/// </summary>
	public int getObjectCountAtTile(object userData)
	{
		IsoObject obj = userData as IsoObject;
		return theIsoView.theIsoMap.getTileAt((int)obj.locationOnMap.x, (int)obj.locationOnMap.y).objects.Count;
	}
}
