using UnityEngine;

/// <summary>
/// NGUI's CSV reader under the name the localisation loader uses.
/// </summary>
public class SNSByteReader : ByteReader
{
	public SNSByteReader(TextAsset asset) : base(asset)
	{
	}
}
