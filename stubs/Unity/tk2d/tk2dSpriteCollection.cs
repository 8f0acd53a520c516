// Stand-in for 2D Toolkit 2.x (headless): sprite collection data, sprite definitions and collection size.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A sprite collection: plain data the game may build at runtime. A collection that holds no
/// definitions and is not runtime-built (a blank placeholder loaded from Resources) answers any
/// sprite name with a blank 64x64 definition of that name, as the real asset would have held it.
/// </summary>
public class tk2dSpriteCollectionData : MonoBehaviour
{
	public const int PlaceholderSize = 64;

	public int version;
	public Material material;
	public Material[] materials;
	public Texture[] textures;
	public tk2dSpriteDefinition[] spriteDefinitions;
	public bool premultipliedAlpha;
	public float invOrthoSize = 1f;
	public float halfTargetHeight = 1f;
	public int buildKey;

	[SerializeField] bool transient;

	/// <summary>Built at runtime (not an asset).</summary>
	public bool Transient { get => transient; set => transient = value; }

	[SerializeField] bool placeholder;

	bool IsPlaceholder => !transient && (placeholder || spriteDefinitions == null || spriteDefinitions.Length == 0);

	/// <summary>The id of the named sprite, or 0 when there is none (as tk2d answers).</summary>
	public int GetSpriteIdByName(string name) => GetSpriteIdByName(name, 0);

	public int GetSpriteIdByName(string name, int defaultValue)
	{
		if (spriteDefinitions != null)
			for (int i = 0; i < spriteDefinitions.Length; i++)
				if (spriteDefinitions[i] != null && spriteDefinitions[i].name == name) return i;
		if (name == null || !IsPlaceholder) return defaultValue;
		return AddPlaceholder(name);
	}

	public bool IsValidSpriteId(int id) =>
		spriteDefinitions != null && id >= 0 && id < spriteDefinitions.Length && spriteDefinitions[id] != null;

	int AddPlaceholder(string name)
	{
		placeholder = true;
		if (textures == null || textures.Length == 0 || textures[0] == null)
			textures = new Texture[] { new Texture2D(PlaceholderSize, PlaceholderSize) { name = this.name } };
		if (material == null)
			material = new Material(Shader.Find("tk2d/BlendVertexColor")) { mainTexture = textures[0], name = this.name };
		if (materials == null || materials.Length == 0) materials = new[] { material };

		var defs = new List<tk2dSpriteDefinition>(spriteDefinitions ?? new tk2dSpriteDefinition[0]);
		defs.Add(tk2dSpriteDefinition.Blank(name, PlaceholderSize, PlaceholderSize, material));
		spriteDefinitions = defs.ToArray();
		return defs.Count - 1;
	}
}

/// <summary>One sprite of a collection: plain data.</summary>
public class tk2dSpriteDefinition
{
	public enum ColliderType { Unset }
	public enum FlipMode { None, TPackerCW }

	public string name;
	public Vector3[] boundsData;            // [0] centre, [1] size
	public Vector3[] untrimmedBoundsData;
	public Vector2 texelSize;
	public Vector3[] positions;
	public Vector3[] normals;
	public Vector4[] tangents;
	public Vector2[] uvs;
	public int[] indices;
	public Material material;
	public FlipMode flipped;
	public bool extractRegion;
	public ColliderType colliderType;

	internal static tk2dSpriteDefinition Blank(string name, float w, float h, Material material)
	{
		float x = w / 2, y = h / 2;
		return new tk2dSpriteDefinition
		{
			name = name,
			boundsData = new[] { Vector3.zero, new Vector3(w, h, 0) },
			untrimmedBoundsData = new[] { Vector3.zero, new Vector3(w, h, 0) },
			texelSize = new Vector2(1, 1),
			positions = new[] { new Vector3(-x, -y, 0), new Vector3(x, -y, 0), new Vector3(-x, y, 0), new Vector3(x, y, 0) },
			normals = new Vector3[0],
			tangents = new Vector4[0],
			uvs = new[] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(0, 1), new Vector2(1, 1) },
			indices = new[] { 0, 3, 1, 2, 3, 0 },
			material = material,
		};
	}
}

/// <summary>How world units map to pixels when a collection is built.</summary>
public class tk2dSpriteCollectionSize
{
	float orthoSize, targetHeight;

	public float OrthoSize => orthoSize;
	public float TargetHeight => targetHeight;

	public static tk2dSpriteCollectionSize Explicit(float orthoSize, float targetHeight) =>
		new tk2dSpriteCollectionSize { orthoSize = orthoSize, targetHeight = targetHeight };

	/// <summary>One world unit a pixel, as a tk2dCamera shows it.</summary>
	public static tk2dSpriteCollectionSize ForTk2dCamera() => Explicit(0.5f, 1f);
}
