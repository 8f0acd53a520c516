// Stand-in for NGUI's widgets (headless): UIRect, UIWidget, UISprite, UITexture and UILabel keep what they would show; nothing is drawn.
using System.Text.RegularExpressions;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public abstract float alpha { get; set; }

	/// <summary>The alpha after the panels above have multiplied it in.</summary>
	internal float finalAlpha
	{
		get
		{
			float a = alpha;
			for (Transform t = transform.parent; t != null; t = t.parent)
				foreach (UIPanel p in t.gameObject.GetComponents<UIPanel>()) a *= p.alpha;
			return a;
		}
	}
}

public class UIWidget : UIRect
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	[SerializeField] Color mColor = Color.white;
	[SerializeField] int mDepth;
	[SerializeField] int mWidth = 100;
	[SerializeField] int mHeight = 100;
	[SerializeField] Shader mShader;

	public Color color { get => mColor; set => mColor = value; }
	public override float alpha { get => mColor.a; set => mColor.a = value; }
	public int depth { get => mDepth; set => mDepth = value; }
	public int width { get => mWidth; set => mWidth = Mathf.Max(2, value); }
	public int height { get => mHeight; set => mHeight = Mathf.Max(2, value); }
	public Vector2 localSize => new Vector2(mWidth, mHeight);
	public virtual Shader shader { get => mShader; set => mShader = value; }
	public virtual Texture mainTexture { get => null; set { } }

	/// <summary>Shown: enabled, on an active object, not fully transparent.</summary>
	public bool isVisible => enabled && gameObject != null && gameObject.activeInHierarchy && finalAlpha > 0.001f;

	/// <summary>Snaps the widget to whole pixels (and, for textures, to the image size).</summary>
	public virtual void MakePixelPerfect()
	{
		if (transform == null) return;
		Vector3 p = transform.localPosition;
		transform.localPosition = new Vector3(Mathf.Round(p.x), Mathf.Round(p.y), p.z);
	}

	/// <summary>What a user would see of this widget, or null for none.</summary>
	public virtual string Describe() => null;
}

public abstract class UIBasicSprite : UIWidget
{
	public enum Flip { Nothing, Horizontally, Vertically, Both }

	[SerializeField] float mFillAmount = 1f;
	[SerializeField] Flip mFlip = Flip.Nothing;

	public float fillAmount { get => mFillAmount; set => mFillAmount = Mathf.Clamp01(value); }
	public Flip flip { get => mFlip; set => mFlip = value; }
}

public class UISprite : UIBasicSprite
{
	[SerializeField] string mSpriteName;
	UIAtlas mAtlas;

	public UIAtlas atlas { get => mAtlas; set => mAtlas = value; }
	public string spriteName { get => mSpriteName; set => mSpriteName = value; }

	/// <summary>The sprite's name, and how full it is when it is a bar drawn partly.</summary>
	public override string Describe()
	{
		string fill = fillAmount < 1f ? "fill " + fillAmount.ToString("0.###", System.Globalization.CultureInfo.InvariantCulture) : null;
		return string.IsNullOrEmpty(mSpriteName) ? fill : fill == null ? mSpriteName : mSpriteName + " " + fill;
	}
}

public class UITexture : UIBasicSprite
{
	[SerializeField] Texture mTexture;
	[SerializeField] Rect mRect = new Rect(0f, 0f, 1f, 1f);

	public override Texture mainTexture { get => mTexture; set => mTexture = value; }
	public Rect uvRect { get => mRect; set => mRect = value; }

	/// <summary>Sizes the widget to its texture.</summary>
	public override void MakePixelPerfect()
	{
		base.MakePixelPerfect();
		if (mTexture == null) return;
		width = mTexture.width;
		height = mTexture.height;
	}

	public override string Describe() => mTexture != null ? mTexture.name : null;
}

public static class NGUIText
{
	public enum Alignment { Automatic, Left, Center, Right, Justified }
}

public class UILabel : UIWidget
{
	public enum Overflow { ShrinkContent, ClampContent, ResizeFreely, ResizeHeight }

	/// <summary>The game's own addition to NGUI's label.</summary>
	public bool snsForceStyle;

	[SerializeField] string mText = "";
	[SerializeField] Object mFont;
	[SerializeField] int mFontSize = 16;
	[SerializeField] bool mEncoding = true;
	[SerializeField] NGUIText.Alignment mAlignment = NGUIText.Alignment.Automatic;
	[SerializeField] Overflow mOverflow = Overflow.ShrinkContent;

	public string text { get => mText; set => mText = value ?? ""; }
	public Object ambigiousFont { get => mFont; set => mFont = value; }
	public int fontSize { get => mFontSize; set => mFontSize = value; }
	public bool supportEncoding { get => mEncoding; set => mEncoding = value; }
	public NGUIText.Alignment alignment { get => mAlignment; set => mAlignment = value; }
	public Overflow overflowMethod { get => mOverflow; set => mOverflow = value; }

	// colour codes ([ff0000], [-]) and style tags ([b], [/url]) that a label with encoding does not print
	static readonly Regex Markup = new Regex(@"\[(?:[0-9a-fA-F]{6}(?:[0-9a-fA-F]{2})?|-|/?[bisuc]|/?su[bp]|/?url(?:=[^\]]*)?)\]");

	public override string Describe()
	{
		string shown = mEncoding ? Markup.Replace(mText, "") : mText;
		return shown.Length == 0 ? null : shown;
	}
}
