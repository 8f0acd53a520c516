// Stand-in for NGUI's ByteReader (headless): reads a UTF-8 text asset line by line and as CSV records.
using System.Text;
using UnityEngine;

public class ByteReader
{
	readonly string mText;
	int mOffset;

	public ByteReader(byte[] bytes)
	{
		mText = bytes == null ? "" : new UTF8Encoding(false).GetString(bytes);
		if (mText.Length > 0 && mText[0] == '\uFEFF') mOffset = 1; // byte order mark
	}

	public ByteReader(TextAsset asset) : this(asset != null ? asset.bytes : null) { }

	/// <summary>Whether anything is left to read.</summary>
	public bool canRead => mOffset < mText.Length;

	/// <summary>
	/// The fields of the next CSV record (a blank line gives one empty field), or null at the end.
	/// Quoted fields may hold commas, doubled quotes and line breaks.
	/// </summary>
	public BetterList<string> ReadCSV()
	{
		if (!canRead) return null;
		var fields = new BetterList<string>();
		var field = new StringBuilder();
		bool quoted = false;
		while (mOffset < mText.Length)
		{
			char c = mText[mOffset++];
			if (quoted)
			{
				if (c == '"')
				{
					if (mOffset < mText.Length && mText[mOffset] == '"') { field.Append('"'); mOffset++; }
					else quoted = false;
				}
				else if (c == '\r' && mOffset < mText.Length && mText[mOffset] == '\n') { }
				else field.Append(c);
			}
			else if (c == '"') quoted = true;
			else if (c == ',') { fields.Add(field.ToString()); field.Clear(); }
			else if (c == '\n') break;
			else if (c == '\r')
			{
				if (mOffset < mText.Length && mText[mOffset] == '\n') mOffset++;
				break;
			}
			else field.Append(c);
		}
		fields.Add(field.ToString());
		return fields;
	}
}
