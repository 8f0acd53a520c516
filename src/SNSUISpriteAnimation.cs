using UnityEngine;

/// <summary>
/// NGUI's sprite animation with a completion callback: the callback runs once, with its argument,
/// when the animation has played through its frames.
/// </summary>
public class SNSUISpriteAnimation : UISpriteAnimation
{
	public delegate void OnComplete(object arg);

	private OnComplete completeCallback;
	private object completeArg;

	public void onComplete(OnComplete callback, object arg)
	{
		completeCallback = callback;
		completeArg = arg;
	}

	protected override void Update()
	{
		if (!mActive || mFPS <= 0)
			return;

		mDelta += Time.deltaTime;
		float rate = 1f / mFPS;
		while (mActive && mDelta >= rate)
		{
			mDelta -= rate;
			if (++mIndex < frames)
				continue;

			mIndex = 0;
			if (!mLoop)
				mActive = false;

			if (completeCallback != null)
			{
				OnComplete callback = completeCallback;
				completeCallback = null;
				callback(completeArg);
			}
		}
	}
}
