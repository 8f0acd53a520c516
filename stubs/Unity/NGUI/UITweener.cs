// Stand-in for NGUI's tweens and sprite animation (headless): they advance on the virtual clock, set their end values and fire onFinished.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public float delay;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	[SerializeField] bool mCaptured;
	bool mStarted;
	float mStartTime;
	float mFactor;

	void Awake()
	{
		if (mCaptured) return;
		CaptureCurrent(); // a tween made in the editor starts out from and to the current value
		mCaptured = true;
	}

	void Update()
	{
		if (!mStarted)
		{
			mStarted = true;
			mStartTime = Time.time + delay;
		}
		if (Time.time < mStartTime) return;
		mFactor += duration > 0f ? Time.deltaTime / duration : 1f;
		if (mFactor < 1f)
		{
			Sample(mFactor);
			return;
		}
		mFactor = 1f;
		Sample(1f);
		enabled = false;
		EventDelegate.Execute(onFinished);
	}

	/// <summary>Plays forward from where the tween is.</summary>
	public void Play() => enabled = true;

	/// <summary>Back to the start value; the delay counts again.</summary>
	public void ResetToBeginning()
	{
		mStarted = false;
		mFactor = 0f;
		Sample(0f);
	}

	/// <summary>Gets or adds the tween, restarts it with the duration and enables it.</summary>
	protected static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T tween = NGUITools.Own<T>(go);
		if (tween == null) tween = go.AddComponent<T>();
		tween.mStarted = false;
		tween.mFactor = 0f;
		tween.duration = duration;
		tween.enabled = true;
		return tween;
	}

	/// <summary>With no duration the end value is set at once and the tween stays off.</summary>
	protected void FinishIfInstant()
	{
		if (duration > 0f) return;
		mFactor = 1f;
		Sample(1f);
		enabled = false;
	}

	protected abstract void CaptureCurrent();
	protected abstract void Sample(float factor);
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void CaptureCurrent() => from = to = transform.localPosition;
	protected override void Sample(float f) => transform.localPosition = Vector3.Lerp(from, to, f);

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition tween = Begin<TweenPosition>(go, duration);
		tween.from = go.transform.localPosition;
		tween.to = pos;
		tween.FinishIfInstant();
		return tween;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void CaptureCurrent() => from = to = transform.localScale;
	protected override void Sample(float f) => transform.localScale = Vector3.Lerp(from, to, f);
}

/// <summary>Tweens the alpha of the UIRect (widget or panel) on the object, or else the first one below it.</summary>
public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	UIRect Target => NGUITools.OwnOrBelow<UIRect>(gameObject);

	protected override void CaptureCurrent()
	{
		UIRect r = Target;
		from = to = r != null ? r.alpha : 1f;
	}

	protected override void Sample(float f)
	{
		UIRect r = Target;
		if (r != null) r.alpha = Mathf.Lerp(from, to, f);
	}

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha tween = Begin<TweenAlpha>(go, duration);
		UIRect r = tween.Target;
		tween.from = r != null ? r.alpha : 1f;
		tween.to = alpha;
		tween.FinishIfInstant();
		return tween;
	}
}

/// <summary>Tweens the colour of the widget on the object, or else the first one below it.</summary>
public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	UIWidget Target => NGUITools.OwnOrBelow<UIWidget>(gameObject);

	protected override void CaptureCurrent()
	{
		UIWidget w = Target;
		from = to = w != null ? w.color : Color.white;
	}

	protected override void Sample(float f)
	{
		UIWidget w = Target;
		if (w != null) w.color = Color.Lerp(from, to, f);
	}

	public static TweenColor Begin(GameObject go, float duration, Color color)
	{
		TweenColor tween = Begin<TweenColor>(go, duration);
		UIWidget w = tween.Target;
		tween.from = w != null ? w.color : Color.white;
		tween.to = color;
		tween.FinishIfInstant();
		return tween;
	}
}

/// <summary>
/// Plays the frames of a sprite animation on the virtual clock. Frames live in atlases, which are not loaded
/// headless, so an animation has one frame (frames); one that does not loop stops (isPlaying false) after them.
/// </summary>
public class UISpriteAnimation : MonoBehaviour
{
	[SerializeField] protected int mFPS = 30;
	[SerializeField] protected string mPrefix = "";
	[SerializeField] protected bool mLoop = true;

	protected bool mActive = true;
	protected float mDelta;
	protected int mIndex;

	public int framesPerSecond { get => mFPS; set => mFPS = value; }
	public string namePrefix { get => mPrefix; set { mPrefix = value ?? ""; mIndex = 0; } }
	public bool loop { get => mLoop; set => mLoop = value; }
	public bool isPlaying => mActive;

	public int frames => 1;

	public void Play() { mActive = true; enabled = true; }
	public void Pause() => mActive = false;

	public void ResetToBeginning()
	{
		mActive = true;
		mIndex = 0;
		mDelta = 0f;
	}

	protected virtual void Update()
	{
		if (!mActive || mFPS <= 0) return;
		mDelta += Time.deltaTime;
		float rate = 1f / mFPS;
		while (mActive && mDelta >= rate)
		{
			mDelta -= rate;
			if (++mIndex < frames) continue;
			mIndex = 0;
			if (!mLoop) mActive = false;
		}
	}
}
