// Stand-in for 2D Toolkit 2.x (headless): text mesh, sprite animator, progress bar, camera and UI holders.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
	[SerializeField] string _text = "";
	[SerializeField] Color _color = Color.white;
	[SerializeField] TextAnchor _anchor = TextAnchor.LowerLeft;
	[SerializeField] tk2dFontData _font;
	[SerializeField] Vector3 _scale = Vector3.one;

	public string text { get => _text; set => _text = value ?? ""; }
	public Color color { get => _color; set => _color = value; }
	public TextAnchor anchor { get => _anchor; set => _anchor = value; }

	/// <summary>Font and scale, as a label is made with (GenericHelper.createLabel(text, font, scale)).</summary>
	public tk2dFontData font { get => _font; set => _font = value; }
	public Vector3 scale { get => _scale; set => _scale = value; }

	/// <summary>Builds the text mesh: nothing to draw headless.</summary>
	public void Commit() { }

	/// <summary>What a user would see: the text.</summary>
	public string Describe() => _text;
}

/// <summary>A library of animation clips (an asset).</summary>
public class tk2dSpriteAnimation : MonoBehaviour
{
}

/// <summary>Plays clips of its library by name; headless it records which clip plays.</summary>
public class tk2dSpriteAnimator : MonoBehaviour
{
	[SerializeField] tk2dSpriteAnimation library;
	[SerializeField] string playingClip;

	public tk2dSpriteAnimation Library { get => library; set => library = value; }

	public void Play(string name) => playingClip = name;

	public bool IsPlaying(string name) => playingClip != null && playingClip == name;
}

/// <summary>Value 0..1 clips the bar sprite to that fraction of its width.</summary>
public class tk2dUIProgressBar : MonoBehaviour
{
	public tk2dClippedSprite clippedSpriteBar;
	[SerializeField] float percent;

	public float Value
	{
		get => percent;
		set
		{
			percent = Mathf.Clamp01(value);
			if (clippedSpriteBar != null)
				clippedSpriteBar.clipTopRight = new Vector2(percent, clippedSpriteBar.clipTopRight.y);
		}
	}
}

public class tk2dCamera : MonoBehaviour
{
	/// <summary>The Unity camera this tk2d camera drives (on the same object).</summary>
	public Camera ScreenCamera => GetComponent<Camera>() ?? gameObject.AddComponent<Camera>();
}

public class tk2dCameraAnchor : MonoBehaviour
{
	[SerializeField] Vector2 anchorOffsetPixels;

	public Vector2 AnchorOffsetPixels { get => anchorOffsetPixels; set => anchorOffsetPixels = value; }
}

public class tk2dFontData : MonoBehaviour
{
}

public class tk2dUIItem : MonoBehaviour
{
}

public class tk2dUIManager : MonoBehaviour
{
}
