using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A cocos2d-style sprite node on top of a tk2d sprite: made from a named sprite collection
/// ("CollectionData/Name Data/Name") or from a texture, placed by a cocos position, z-order,
/// rotation and scale on its transform, and parent of other nodes by addChild. A node made by
/// asANode has no image and only groups its children.
/// </summary>
public class CCSprite : tk2dSprite
{
	/// <summary>
	/// Runtime collections made from textures, one per texture and anchor; Clear drops them.
	/// </summary>
	private static Dictionary<string, tk2dSpriteCollectionData> textureCollections = new Dictionary<string, tk2dSpriteCollectionData>();

	/// <summary>
	/// How far one step of z-order moves a node toward the camera.
	/// </summary>
	private const float Z_ORDER_STEP = 0.01f;

	private float zOrder;
	private int nodeTag = -1;

	/// <summary>
	/// The named sprite of the named collection; null when the collection has no such sprite. The
	/// flag is passed as false by every caller and changes nothing.
	/// </summary>
	public static CCSprite spriteWithCollectionData(string collectionName, string spriteName, bool flag = false)
	{
		tk2dSpriteCollectionData data = Resources.Load("CollectionData/" + collectionName + " Data/" + collectionName, typeof(tk2dSpriteCollectionData)) as tk2dSpriteCollectionData;
		if (data == null || data.GetSpriteIdByName(spriteName, -1) < 0)
		{
			return null;
		}
		CCSprite sprite = new GameObject(spriteName).AddComponent<CCSprite>();
		sprite.SetSprite(data, spriteName);
		return sprite;
	}

	public static CCSprite spriteWithTexture(string resourcePath)
	{
		return spriteWithTexture(resourcePath, tk2dBaseSprite.Anchor.MiddleCenter);
	}

	public static CCSprite spriteWithTexture(string resourcePath, tk2dBaseSprite.Anchor anchor)
	{
		return spriteWithTexture(Resources.Load(resourcePath, typeof(Texture2D)) as Texture2D, anchor);
	}

	public static CCSprite spriteWithTexture(Texture2D texture)
	{
		return spriteWithTexture(texture, tk2dBaseSprite.Anchor.MiddleCenter);
	}

	/// <summary>
	/// A sprite showing the whole texture, one pixel to a unit; null for no texture.
	/// </summary>
	private static CCSprite spriteWithTexture(Texture2D texture, tk2dBaseSprite.Anchor anchor)
	{
		if (texture == null)
		{
			return null;
		}
		string key = texture.name + "/" + anchor + "/" + texture.GetHashCode();
		tk2dSpriteCollectionData data;
		if (!textureCollections.TryGetValue(key, out data) || data == null)
		{
			Vector2 anchorPixels = anchor == tk2dBaseSprite.Anchor.LowerLeft
				? new Vector2(0, texture.height)
				: new Vector2(texture.width / 2f, texture.height / 2f);
			data = SpriteCollectionMultiAtlas.CreateFromTexture(texture, tk2dSpriteCollectionSize.ForTk2dCamera(),
				new Rect(0, 0, texture.width, texture.height), anchorPixels);
			data.spriteDefinitions[0].name = texture.name;
			textureCollections[key] = data;
		}
		CCSprite sprite = new GameObject(texture.name).AddComponent<CCSprite>();
		sprite.SetSprite(data, 0);
		return sprite;
	}

	/// <summary>
	/// An empty node that only holds children.
	/// </summary>
	public static CCSprite asANode(string name)
	{
		return new GameObject(name).AddComponent<CCSprite>();
	}

	/// <summary>
	/// A sprite on a cocos sprite sheet, with no frame chosen yet; SetSprite picks one.
	/// </summary>
	public static CCSprite spriteWithPlist(string plistName)
	{
		string collectionName = plistName.Replace(".plist", "");
		CCSprite sprite = asANode(collectionName);
		sprite.Collection = Resources.Load(collectionName, typeof(tk2dSpriteCollectionData)) as tk2dSpriteCollectionData;
		return sprite;
	}

	/// <summary>
	/// Drops the collections made from textures, as when a region's art is no longer needed.
	/// </summary>
	public static void Clear()
	{
		foreach (tk2dSpriteCollectionData data in textureCollections.Values)
		{
			if (data != null)
			{
				UnityEngine.Object.Destroy(data.gameObject);
			}
		}
		textureCollections.Clear();
	}

	public Geometry.CGPoint position
	{
		get { return Geometry.ccp(transform.localPosition.x, transform.localPosition.y); }
		set { transform.localPosition = new Vector3(value.x, value.y, transform.localPosition.z); }
	}

	public void setPosition(Geometry.CGPoint point)
	{
		position = point;
	}

	public void setPosition(float x, float y)
	{
		position = Geometry.ccp(x, y);
	}

	public void setX(float x)
	{
		position = Geometry.ccp(x, transform.localPosition.y);
	}

	public void setY(float y)
	{
		position = Geometry.ccp(transform.localPosition.x, y);
	}

	/// <summary>
	/// Higher z-order draws in front: it moves the node toward the camera (smaller local z).
	/// </summary>
	public void setZOrder(float z)
	{
		zOrder = z;
		transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, -z * Z_ORDER_STEP);
	}

	public void addChild(CCSprite child, float z = 0, int tag = -1)
	{
		child.transform.SetParent(transform, false);
		child.nodeTag = tag;
		child.setZOrder(z);
	}

	public CCSprite getChildByTag(int childTag)
	{
		foreach (Transform child in transform)
		{
			CCSprite sprite = child.GetComponent<CCSprite>();
			if (sprite != null && sprite.nodeTag == childTag)
			{
				return sprite;
			}
		}
		return null;
	}

	/// <summary>
	/// Takes the node out of its parent; the caller destroys it.
	/// </summary>
	public void removeSelf()
	{
		transform.parent = null;
	}

	public void removeAndDestroyAllChildren()
	{
		foreach (Transform child in transform)
		{
			child.parent = null;
			UnityEngine.Object.Destroy(child.gameObject);
		}
	}

	/// <summary>
	/// Cocos angles turn clockwise, Unity's counter-clockwise.
	/// </summary>
	public void setRotation(float degrees)
	{
		transform.localRotation = Quaternion.Euler(0, 0, -degrees);
	}

	public float Scale
	{
		get { return transform.localScale.x; }
		set { setScale(value); }
	}

	public void setScale(float value)
	{
		transform.localScale = new Vector3(value, value, 1);
	}

	public void setScaleX(float value)
	{
		transform.localScale = new Vector3(value, transform.localScale.y, 1);
	}

	public void setScaleY(float value)
	{
		transform.localScale = new Vector3(transform.localScale.x, value, 1);
	}

	public float getScaleY()
	{
		return transform.localScale.y;
	}

	public bool flipX
	{
		get { return FlipX; }
		set { FlipX = value; }
	}

	/// <summary>
	/// Cocos opacity, 0 to 255, kept in the colour's alpha.
	/// </summary>
	public int opacity
	{
		get { return Mathf.RoundToInt(color.a * 255); }
		set { color = new Color(color.r, color.g, color.b, value / 255f); }
	}

	public void setOpacity(int value)
	{
		opacity = value;
	}

	public void ApplyChanges()
	{
		Build();
	}

	/// <summary>
	/// The image's size, unscaled by the node.
	/// </summary>
	public Geometry.CGSize contentSize
	{
		get
		{
			Vector3 size = GetBounds().size;
			return new Geometry.CGSize(size.x, size.y);
		}
	}

	/// <summary>
	/// The image's rectangle in the parent node's space.
	/// </summary>
	public Rect boundingBox()
	{
		Bounds bounds = GetBounds();
		Vector3 scale = transform.localScale;
		float width = bounds.size.x * Mathf.Abs(scale.x);
		float height = bounds.size.y * Mathf.Abs(scale.y);
		float centerX = transform.localPosition.x + bounds.center.x * scale.x;
		float centerY = transform.localPosition.y + bounds.center.y * scale.y;
		return new Rect(centerX - width / 2, centerY - height / 2, width, height);
	}

	public Geometry.CGRect boundingBoxRect()
	{
		Rect box = boundingBox();
		return new Geometry.CGRect(box.x, box.y, box.width, box.height);
	}

	public Mesh mesh
	{
		get
		{
			MeshFilter filter = GetComponent<MeshFilter>();
			return filter != null ? filter.mesh : null;
		}
	}

	/// <summary>
	/// Plays the frames (sprite names of this collection), delay seconds each; a clip that does not
	/// loop ends by calling callbackMethod on caller, when it has one by that name.
	/// </summary>
	public void addAnimation(string name, string[] frames, float delay, bool loop, object caller = null, string callbackMethod = null)
	{
		StopAllCoroutines();
		StartCoroutine(PlayFrames(frames, delay, loop, caller, callbackMethod));
	}

	private IEnumerator PlayFrames(string[] frames, float delay, bool loop, object caller, string callbackMethod)
	{
		do
		{
			foreach (string frame in frames)
			{
				SetSprite(frame);
				yield return new WaitForSeconds(delay);
			}
		}
		while (loop);
		if (caller != null && callbackMethod != null)
		{
			System.Reflection.MethodInfo method = caller.GetType().GetMethod(callbackMethod);
			if (method != null)
			{
				method.Invoke(caller, null);
			}
		}
	}
}
