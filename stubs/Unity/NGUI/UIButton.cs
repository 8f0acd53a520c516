// Stand-in for NGUI's interactive controls (headless): UIButtonColor, UIButton, UIToggle, UIProgressBar, UISlider and UIInput keep their state and run their event lists.
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

public class UIWidgetContainer : MonoBehaviour { }

/// <summary>Colours the widget on the same object by state (normal, hover, pressed, disabled).</summary>
public class UIButtonColor : UIWidgetContainer
{
	public enum State { Normal, Hover, Pressed, Disabled }

	public Color hover = new Color(225f / 255f, 200f / 255f, 150f / 255f, 1f);
	public Color pressed = new Color(183f / 255f, 163f / 255f, 123f / 255f, 1f);
	public Color disabledColor = Color.grey;

	[SerializeField] Color mDefaultColor = Color.white;
	[SerializeField] bool mDefaultKnown;
	[SerializeField] State mState = State.Normal;

	protected State state => mState;
	protected UIWidget tweenTargetWidget => NGUITools.Own<UIWidget>(gameObject);

	/// <summary>The colour of the normal state; it starts as the widget's own colour.</summary>
	public Color defaultColor
	{
		get { InitDefaultColor(); return mDefaultColor; }
		set
		{
			mDefaultColor = value;
			mDefaultKnown = true;
			if (mState == State.Normal) ApplyColor(value);
		}
	}

	public virtual bool isEnabled { get => enabled; set => enabled = value; }

	public void ResetDefaultColor()
	{
		InitDefaultColor();
		mState = State.Normal;
		ApplyColor(mDefaultColor);
	}

	public virtual void SetState(State state, bool instant)
	{
		InitDefaultColor();
		mState = state;
		switch (state)
		{
			case State.Hover: ApplyColor(hover); break;
			case State.Pressed: ApplyColor(pressed); break;
			case State.Disabled: ApplyColor(disabledColor); break;
			default: ApplyColor(mDefaultColor); break;
		}
	}

	void InitDefaultColor()
	{
		if (mDefaultKnown) return;
		UIWidget w = tweenTargetWidget;
		if (w != null) mDefaultColor = w.color;
		mDefaultKnown = true;
	}

	void ApplyColor(Color c)
	{
		UIWidget w = tweenTargetWidget;
		if (w != null) w.color = c;
	}
}

/// <summary>A button: a tap (UICamera.Tap) runs onClick unless the button is disabled.</summary>
public class UIButton : UIButtonColor
{
	/// <summary>The button whose onClick list is running.</summary>
	public static UIButton current;

	public List<EventDelegate> onClick = new List<EventDelegate>();

	/// <summary>The game's own addition to NGUI's button: the click sound, run with onClick.</summary>
	public List<EventDelegate> onPlayAudio = new List<EventDelegate>();

	[SerializeField] bool mButtonEnabled = true;
	[SerializeField] string mNormalSprite;

	/// <summary>Enabled: the component is enabled, not switched off, and its collider (if any) is on.</summary>
	public override bool isEnabled
	{
		get
		{
			if (!enabled || !mButtonEnabled) return false;
			foreach (Collider c in gameObject.GetComponents<Collider>())
				if (!c.enabled) return false;
			return true;
		}
		set
		{
			mButtonEnabled = value;
			foreach (Collider c in gameObject.GetComponents<Collider>()) c.enabled = value;
			SetState(value ? State.Normal : State.Disabled, false);
		}
	}

	/// <summary>The sprite shown in the normal state; setting it shows it on the button's sprite.</summary>
	public string normalSprite
	{
		get
		{
			if (mNormalSprite == null) mNormalSprite = NGUITools.Own<UISprite>(gameObject)?.spriteName;
			return mNormalSprite;
		}
		set
		{
			mNormalSprite = value;
			UISprite sprite = NGUITools.Own<UISprite>(gameObject);
			if (sprite != null) sprite.spriteName = value;
		}
	}

	public override void SetState(State state, bool instant)
	{
		base.SetState(state, instant);
		if (state == State.Normal && !string.IsNullOrEmpty(mNormalSprite))
		{
			UISprite sprite = NGUITools.Own<UISprite>(gameObject);
			if (sprite != null) sprite.spriteName = mNormalSprite;
		}
	}

	public string Describe() => isEnabled ? null : "disabled";
}

/// <summary>A check box or tab: a tap flips it (a tab in a group only turns on); onChange runs on every change.</summary>
public class UIToggle : UIWidgetContainer
{
	static readonly List<UIToggle> list = new List<UIToggle>();

	static UIToggle() => UnityEngine.Headless.Loop.OnReset(list.Clear);

	/// <summary>The toggle whose onChange list is running (during a tap: the tapped toggle).</summary>
	public static UIToggle current;

	public int group;
	public bool optionCanBeNone;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField] bool mIsActive;

	public bool value { get => mIsActive; set => Set(value); }

	void OnEnable() { if (!list.Contains(this)) list.Add(this); }
	void OnDisable() => list.Remove(this);

	void OnClick()
	{
		if (enabled) value = !value;
	}

	void Set(bool state)
	{
		if (state == mIsActive) return;
		if (!state && group != 0 && !optionCanBeNone)
		{
			bool otherOn = false;
			foreach (UIToggle t in list) if (t != this && t.group == group && t.mIsActive) otherOn = true;
			if (!otherOn) return; // the only tab on in its group stays on
		}
		mIsActive = state;
		if (state && group != 0)
			foreach (UIToggle t in list.ToArray())
				if (t != this && t.group == group && t.mIsActive) t.Set(false);
		UIToggle before = current;
		current = this;
		EventDelegate.Execute(onChange);
		current = before;
	}

	public string Describe() => mIsActive ? "on" : "off";
}

/// <summary>A bar whose value runs from 0 to 1, snapped to numberOfSteps when there are more than one.</summary>
public class UIProgressBar : UIWidgetContainer
{
	public static UIProgressBar current;

	public int numberOfSteps;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField] float mValue = 1f;
	[SerializeField] float mAlpha = 1f;

	public float value
	{
		get => numberOfSteps > 1 ? Mathf.Round(mValue * (numberOfSteps - 1)) / (numberOfSteps - 1) : mValue;
		set
		{
			float before = this.value;
			mValue = Mathf.Clamp01(value);
			if (before == this.value) return;
			UIProgressBar previous = current;
			current = this;
			EventDelegate.Execute(onChange);
			current = previous;
		}
	}

	/// <summary>The bar's transparency, applied to its widgets.</summary>
	public float alpha
	{
		get => mAlpha;
		set
		{
			mAlpha = Mathf.Clamp01(value);
			foreach (UIWidget w in gameObject.GetComponentsInChildren<UIWidget>(true)) w.alpha = mAlpha;
		}
	}

	/// <summary>As NGUI does, a bar tells its listeners its starting value once, when it starts.</summary>
	protected void Start()
	{
		if (current != null) return;
		current = this;
		EventDelegate.Execute(onChange);
		current = null;
	}

	public string Describe() => value.ToString("0.###", CultureInfo.InvariantCulture);
}

public class UISlider : UIProgressBar { }

/// <summary>A text field: its label shows the value, or defaultText when empty. Submit types text into it.</summary>
public class UIInput : MonoBehaviour
{
	public delegate char OnValidate(string text, int charIndex, char addedChar);

	/// <summary>The input whose event is running (during Submit: this one).</summary>
	public static UIInput current;

	public int characterLimit;
	public OnValidate onValidate;
	public List<EventDelegate> onSubmit = new List<EventDelegate>();

	[SerializeField] string mValue = "";
	[SerializeField] string mDefaultText = "";
	UILabel mLabel;

	/// <summary>The label that shows the text: as set, else the one on this object, else one below; made if there is none.</summary>
	public UILabel label
	{
		get
		{
			if (mLabel != null) return mLabel;
			mLabel = NGUITools.Own<UILabel>(gameObject);
			if (mLabel == null)
				foreach (UILabel l in gameObject.GetComponentsInChildren<UILabel>(true)) { mLabel = l; break; }
			if (mLabel == null) mLabel = gameObject.AddComponent<UILabel>();
			return mLabel;
		}
		set { mLabel = value; UpdateLabel(); }
	}

	public string value
	{
		get => mValue;
		set
		{
			mValue = value ?? "";
			UpdateLabel();
		}
	}

	public string text => value;

	public string defaultText
	{
		get => mDefaultText;
		set
		{
			mDefaultText = value ?? "";
			UpdateLabel();
		}
	}

	/// <summary>
	/// The player types text and presses return: each character goes through onValidate ('\0' drops it) and
	/// characterLimit, the result becomes the value, then onSubmit runs (and wiring, a handler wired in the prefab).
	/// </summary>
	public void Submit(string typed, System.Action wiring = null)
	{
		var sb = new StringBuilder();
		foreach (char c in typed ?? "")
		{
			if (characterLimit > 0 && sb.Length >= characterLimit) break;
			char ch = onValidate != null ? onValidate(sb.ToString(), sb.Length, c) : c;
			if (ch != '\0') sb.Append(ch);
		}
		value = sb.ToString();
		UIInput before = current;
		current = this;
		EventDelegate.Execute(onSubmit);
		if (wiring != null) NGUITools.Run(wiring);
		current = before;
	}

	void UpdateLabel()
	{
		UILabel l = label;
		if (l != null) l.text = string.IsNullOrEmpty(mValue) ? mDefaultText : mValue;
	}

	/// <summary>A label emptied while the value is empty shows the default text again, as NGUI redraws it.</summary>
	void LateUpdate()
	{
		if (mValue.Length == 0 && label.text.Length == 0) label.text = mDefaultText;
	}

	public string Describe() => mValue;
}
