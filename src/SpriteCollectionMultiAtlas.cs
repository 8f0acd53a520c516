/*
 * Builds a tk2d sprite collection at runtime from one texture. The short overloads fill in
 * defaults (one "Unnamed" region, the texture's own pixel size, no trims, no rotation, no parent)
 * and each forwards to the GameObject overload. That overload adds the collection component, gives
 * it one shared material and texture, and turns each pixel region into a sprite definition through
 * CreateDefinitionForRegionInTexture. That method computes the quad's positions, UVs and bounds in
 * world units.
 */
using UnityEngine;

internal static class SpriteCollectionMultiAtlas
{
	public static tk2dSpriteCollectionData CreateFromTexture(Texture texture, tk2dSpriteCollectionSize size, Rect region, Vector2 anchor)
	{
		return CreateFromTexture(texture, size, new string[] { "Unnamed" }, new Rect[] { region }, new Vector2[] { anchor });
	}

	public static tk2dSpriteCollectionData CreateFromTexture(Texture texture, tk2dSpriteCollectionSize size, string[] names, Rect[] regions, Vector2[] anchors)
	{
		Vector2 textureDimensions = new Vector2(texture.width, texture.height);
		// Regions are measured against the whole texture, and trims and rotation are left null.
		return CreateFromTexture(texture, size, textureDimensions, names, regions, null, anchors, null);
	}

	public static tk2dSpriteCollectionData CreateFromTexture(Texture texture, tk2dSpriteCollectionSize size, Vector2 textureDimensions, string[] names, Rect[] regions, Rect[] trimRects, Vector2[] anchors, bool[] rotated)
	{
		return CreateFromTexture(null, texture, size, textureDimensions, names, regions, trimRects, anchors, rotated);
	}

	/// <summary>
	/// names, regions and anchors are read in step by index, so each needs at least regions.Length
	/// entries, while trimRects and rotated may be null. When parentObject is given, the component
	/// is added to it instead of to a new object.
	/// </summary>
	public static tk2dSpriteCollectionData CreateFromTexture(GameObject parentObject, Texture texture, tk2dSpriteCollectionSize size,
		Vector2 textureDimensions, string[] names, Rect[] regions, Rect[] trimRects, Vector2[] anchors, bool[] rotated)
	{
		GameObject gameObject = (parentObject != null) ? parentObject : new GameObject("SpriteCollection");
		tk2dSpriteCollectionData coll = gameObject.AddComponent<tk2dSpriteCollectionData>();
		coll.Transient = true;
		
		coll.version = 3;
		coll.invOrthoSize = 1.0f / size.OrthoSize;
		coll.halfTargetHeight = size.TargetHeight * 0.5f;
		coll.premultipliedAlpha = false;

		string shaderName = "tk2d/BlendVertexColor";

		coll.material = new Material(Shader.Find(shaderName));
		coll.material.mainTexture = texture;
		coll.materials = new Material[]{coll.material};
		coll.textures = new Texture[]{texture};
		
		coll.buildKey = Random.Range(0, int.MaxValue);
		
		// World units per texel: OrthoSize 1 and TargetHeight 640 give 2/640 = 0.003125, so a
		// 64-pixel sprite spans 0.2 units.
		float worldScale = (2.0f*size.OrthoSize)/size.TargetHeight;
		
		// This rectangle is reused across iterations, and each branch below overwrites it before
		// it is used.
		Rect trimRect = new Rect(0.0f,0.0f,0.0f,0.0f);
		
		coll.spriteDefinitions = new tk2dSpriteDefinition[regions.Length];
		for (int i = 0; i < regions.Length; i++)
		{
			bool isRotated = (rotated != null) ? rotated[i] : false;
			if (trimRects != null) 
			{
				trimRect = trimRects[i];
			} 
			else if(isRotated) 
			{
				
				// Without trim data, a rotated region is stored sideways, so the untrimmed
				// rectangle swaps its width and height.
				trimRect.Set(0f,0f,regions[i].height,regions[i].width);
			} 
			else 
			{
				trimRect.Set(0f,0f,regions[i].width,regions[i].height);
			}
			coll.spriteDefinitions[i] = CreateDefinitionForRegionInTexture(names[i], textureDimensions, worldScale,
							regions[i], trimRect, anchors[i], isRotated);
		}

		// Every definition shares the collection's single material.
		foreach (tk2dSpriteDefinition def in coll.spriteDefinitions)
			def.material = coll.material;

		return coll;
	}
	
	/// <summary>
	/// uvRegion, trimRect and anchor are all in pixels, with y measured down from the texture's
	/// top; scale converts pixels to world units.
	/// </summary>
	private static tk2dSpriteDefinition CreateDefinitionForRegionInTexture(string name, Vector2 textureDimensions, float scale, Rect uvRegion, Rect trimRect, Vector2 anchor, bool rotated) {
		
		float h = uvRegion.height;
		float w = uvRegion.width;
		

		float tw = textureDimensions.x;
		float th = textureDimensions.y;
		
		tk2dSpriteDefinition def = new tk2dSpriteDefinition();

		def.flipped = rotated?tk2dSpriteDefinition.FlipMode.TPackerCW:tk2dSpriteDefinition.FlipMode.None;
		def.extractRegion = false;
		def.name = name;
		def.colliderType = tk2dSpriteDefinition.ColliderType.Unset;
		
		// This offset shifts the sampled UV edges by 0.001 pixels before they are divided by the
		// texture size.
		Vector2 polyOffset = new Vector2(0.001f, 0.001f);
		
		// Pixel rows count down from the top, so v is flipped as 1 - y/th. For example, a region
		// at x=10, y=20, w=30, h=40 in a 256x256 texture gives uvBl ≈ (10.001/256, 1 - 60.001/256)
		// and uvTr ≈ (39.999/256, 1 - 19.999/256).
		Vector2 uvBl = new Vector2((uvRegion.x + polyOffset.x) / tw, 1.0f - (uvRegion.y + uvRegion.height + polyOffset.y) / th);
		Vector2 uvTr = new Vector2((uvRegion.x + uvRegion.width - polyOffset.x) / tw, 1.0f - (uvRegion.y - polyOffset.y) / th);

		// This is the trimmed area's offset from the anchor, with y negated because pixel y grows
		// downward. Rotated regions also shift down by the region width because they are stored
		// sideways.
		Vector2 trimOffset = new Vector2(trimRect.x - anchor.x, -trimRect.y + anchor.y);
		if(rotated)	trimOffset.y -= w;
		trimOffset *= scale;
		
		// p0 and p1 are the trim rectangle's top-left and bottom-right corners relative to the
		// anchor. p2 and p3 are the region's bottom-left and top-right corners, with the origin at
		// its top-left.
		Vector3 p0 = new Vector3(-anchor.x * scale, anchor.y * scale, 0);
		Vector3 p1 = p0 + new Vector3(trimRect.width * scale, -trimRect.height * scale, 0);
		Vector3 p2 = new Vector3(0, -h * scale, 0);
		Vector3 p3 = p2 + new Vector3(w * scale, h * scale, 0);

		// Rotated regions swap the x and y of p2 and p3 and reorder the UVs so the sideways pixels
		// map back upright, matching the TPackerCW flip mode set above.
		if (rotated) {
			def.positions = new Vector3[] {
				new Vector3(-p3.y + trimOffset.x, p2.x + trimOffset.y, 0),
				new Vector3(-p2.y + trimOffset.x, p2.x + trimOffset.y, 0),
				new Vector3(-p3.y + trimOffset.x, p3.x + trimOffset.y, 0),
				new Vector3(-p2.y + trimOffset.x, p3.x + trimOffset.y, 0)
			};
			def.uvs = new Vector2[] {
				new Vector2(uvBl.x, uvTr.y),
				new Vector2(uvBl.x, uvBl.y),
				new Vector2(uvTr.x, uvTr.y),
				new Vector2(uvTr.x, uvBl.y)
			};
		} else {
			// Vertices run bottom-left, bottom-right, top-left, top-right, and the UVs below
			// follow the same order.
			def.positions = new Vector3[] {
				new Vector3(p2.x + trimOffset.x, p2.y + trimOffset.y, 0),
				new Vector3(p3.x + trimOffset.x, p2.y + trimOffset.y, 0),
				new Vector3(p2.x + trimOffset.x, p3.y + trimOffset.y, 0),
				new Vector3(p3.x + trimOffset.x, p3.y + trimOffset.y, 0)
			};
			def.uvs = new Vector2[] {
				new Vector2(uvBl.x, uvBl.y),
				new Vector2(uvTr.x, uvBl.y),
				new Vector2(uvBl.x, uvTr.y),
				new Vector2(uvTr.x, uvTr.y)
			};
		}

		def.normals = new Vector3[0];
		def.tangents = new Vector4[0];
		// These are two triangles covering the four vertices.
		def.indices = new int[] {
			0, 3, 1,
			2, 3, 0
		};
		
		// The bounds come from the trim rectangle. The first entry is the midpoint of p0 and p1,
		// and the second is their difference, which is the trim width and height times scale. The
		// untrimmed bounds reuse the same values.
		Vector3 boundsCenter = new Vector3(p0.x, p1.y, 0);
		Vector3 boundsExtents = new Vector3(p1.x, p0.y, 0);
		def.boundsData = new Vector3[] {
			(boundsExtents + boundsCenter) / 2,
			boundsExtents - boundsCenter
		};
		def.untrimmedBoundsData = new Vector3[] {
			(boundsExtents + boundsCenter) / 2,
			boundsExtents - boundsCenter
		};						
				
		def.texelSize = new Vector2(scale, scale);
		
		return def;
	}	
}
