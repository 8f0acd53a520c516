using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Darkens the margin around the map's diamond: one mesh per polygon, drawn with the world's mask
/// material on the iso layer.
/// </summary>
public class IsoShader
{
	public IsoShader(List<Vector3[]> polygons)
	{
		for (int i = 0; i < polygons.Count; i++)
		{
			GameObject shade = new GameObject("shade" + i);
			shade.transform.parent = gState.world.isoLayer.transform;
			shade.layer = kIso.ISO_LAYER_ID;
			MeshFilter filter = shade.AddComponent<MeshFilter>();
			filter.mesh = new Mesh();
			Bounds bounds = new Bounds(polygons[i][0], Vector3.zero);
			foreach (Vector3 vertex in polygons[i])
			{
				bounds.Encapsulate(vertex);
			}
			filter.mesh.bounds = bounds;
			shade.AddComponent<MeshRenderer>().material = gState.world.maskMaterial;
		}
	}
}
