// Stand-in for 2D Toolkit 2.x (headless): sprites keep their collection, sprite id, colour and scale; no drawing.
using System;
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
	public enum Anchor { LowerLeft, LowerCenter, LowerRight, MiddleLeft, MiddleCenter, MiddleRight, UpperLeft, UpperCenter, UpperRight }

	[SerializeField] tk2dSpriteCollectionData collection;
	[SerializeField] protected int _spriteId;
	[SerializeField] protected Color _color = Color.white;
	[SerializeField] protected Vector3 _scale = Vector3.one;

	public tk2dSpriteCollectionData Collection
	{
		get => collection;
		set { collection = value; Build(); }
	}

	public int spriteId
	{
		get => _spriteId;
		set => SetSprite(value);
	}

	public Color color
	{
		get => _color;
		set => _color = value;
	}

	public Vector3 scale
	{
		get => _scale;
		set { _scale = value; Build(); }
	}

	/// <summary>Mirrors the sprite by the sign of scale.x, as tk2d does.</summary>
	public bool FlipX
	{
		get => _scale.x < 0;
		set => scale = new Vector3(Math.Abs(_scale.x) * (value ? -1 : 1), _scale.y, _scale.z);
	}

	public void SetSprite(int newSpriteId)
	{
		_spriteId = newSpriteId;
		Build();
	}

	public void SetSprite(tk2dSpriteCollectionData newCollection, int newSpriteId)
	{
		collection = newCollection;
		SetSprite(newSpriteId);
	}

	/// <summary>Shows the named sprite of the current collection; false (and nothing changes) when it has none.</summary>
	public bool SetSprite(string spriteName)
	{
		if (collection == null) return false;
		int id = collection.GetSpriteIdByName(spriteName, -1);
		if (id < 0) return false;
		SetSprite(id);
		return true;
	}

	public bool SetSprite(tk2dSpriteCollectionData newCollection, string spriteName)
	{
		if (newCollection == null) return false;
		int id = newCollection.GetSpriteIdByName(spriteName, -1);
		if (id < 0) return false;
		SetSprite(newCollection, id);
		return true;
	}

	public tk2dSpriteDefinition GetCurrentSpriteDef() =>
		collection != null && collection.IsValidSpriteId(_spriteId) ? collection.spriteDefinitions[_spriteId] : null;

	/// <summary>Local bounds of the sprite's quad, scale included.</summary>
	public Bounds GetBounds()
	{
		tk2dSpriteDefinition def = GetCurrentSpriteDef();
		if (def == null || def.boundsData == null || def.boundsData.Length < 2) return new Bounds(Vector3.zero, Vector3.zero);
		Vector3 c = def.boundsData[0], s = def.boundsData[1];
		return new Bounds(new Vector3(c.x * _scale.x, c.y * _scale.y, c.z * _scale.z),
			new Vector3(Math.Abs(s.x * _scale.x), Math.Abs(s.y * _scale.y), Math.Abs(s.z * _scale.z)));
	}

	/// <summary>Rebuilds the mesh: headless, the MeshFilter's mesh gets the sprite's bounds.</summary>
	public virtual void Build()
	{
		if (GetCurrentSpriteDef() == null) return;
		MeshFilter filter = GetComponent<MeshFilter>() ?? gameObject.AddComponent<MeshFilter>();
		if (filter.mesh == null) filter.mesh = new Mesh();
		filter.mesh.bounds = GetBounds();
	}

	/// <summary>What a user would see: the name of the sprite shown.</summary>
	public string Describe() => GetCurrentSpriteDef()?.name ?? "";

	void Awake()
	{
		if (collection != null) Build();
	}
}

public class tk2dSprite : tk2dBaseSprite
{
}

/// <summary>A sprite shown only inside a rectangle of its own area, (0,0) to (1,1).</summary>
public class tk2dClippedSprite : tk2dBaseSprite
{
	public Vector2 clipBottomLeft = new Vector2(0, 0);
	public Vector2 clipTopRight = new Vector2(1, 1);
}
