// Stands in for the NGUI 2.x tweens: UITweener and TweenAlpha/Color/Position/Rotation/Scale/OrthoSize,
// plus AnimationOrTween.Direction. A tween runs in Update over `duration` seconds of game time and,
// when a one-shot run ends, disables itself and calls onFinished and eventReceiver.callWhenFinished.
using UnityEngine;

namespace AnimationOrTween
{
	public enum Direction
	{
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}
}

public abstract class UITweener : MonoBehaviour
{
	public enum Method
	{
		Linear,
		EaseIn,
		EaseOut,
		EaseInOut,
	}

	public enum Style
	{
		Once,
		Loop,
		PingPong,
	}

	public delegate void OnFinished(UITweener tween);

	public Method method = Method.Linear;
	public Style style = Style.Once;
	public float delay = 0f;
	public float duration = 1f;
	public int tweenGroup = 0;
	public GameObject eventReceiver;
	public string callWhenFinished;
	public OnFinished onFinished;
	/// The game's addition: start again from the beginning each time the tween is enabled.
	public bool ResetWhenEnabled = false;

	float mFactor = 0f;
	bool mForward = true;
	float mWait = -1f;

	/// Progress of the run, 0..1.
	public float tweenFactor { get { return mFactor; } }

	public AnimationOrTween.Direction direction
	{
		get { return mForward ? AnimationOrTween.Direction.Forward : AnimationOrTween.Direction.Reverse; }
	}

	void OnEnable()
	{
		if (ResetWhenEnabled) Reset();
		mWait = delay;
	}

	void Update()
	{
		if (mWait > 0f)
		{
			mWait -= Time.deltaTime;
			if (mWait > 0f) return;
		}

		float step = (duration > 0f) ? Time.deltaTime / duration : 1f;
		mFactor += mForward ? step : -step;

		if (style == Style.Loop)
		{
			if (mFactor > 1f) mFactor -= Mathf.Floor(mFactor);
			else if (mFactor < 0f) mFactor -= Mathf.Floor(mFactor);
		}
		else if (style == Style.PingPong)
		{
			if (mFactor > 1f) { mFactor = 2f - mFactor; mForward = !mForward; }
			else if (mFactor < 0f) { mFactor = -mFactor; mForward = !mForward; }
		}

		if (style == Style.Once && (mFactor >= 1f || mFactor <= 0f))
		{
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor, true);
			enabled = false;
			if (onFinished != null) onFinished(this);
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
				eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			Sample(mFactor, false);
		}
	}

	/// Applies the tween at the given progress, through the easing method.
	public void Sample(float factor, bool isFinished)
	{
		float f = Mathf.Clamp01(factor);
		switch (method)
		{
			case Method.EaseIn: f = f * f; break;
			case Method.EaseOut: f = 1f - (1f - f) * (1f - f); break;
			case Method.EaseInOut: f = (f < 0.5f) ? 2f * f * f : 1f - 2f * (1f - f) * (1f - f); break;
		}
		OnUpdate(f, isFinished);
	}

	public void Play()
	{
		Play(true);
	}

	/// Runs the tween towards `to` (forward) or back towards `from`, from where it stands now.
	public void Play(bool forward)
	{
		mForward = forward;
		mWait = delay;
		enabled = true;
	}

	/// Puts the tween back at the start of its current direction.
	public void Reset()
	{
		mFactor = mForward ? 0f : 1f;
		mWait = delay;
		Sample(mFactor, false);
	}

	public void Toggle()
	{
		Play(!mForward);
	}

	protected abstract void OnUpdate(float factor, bool isFinished);

	/// Adds (or reuses) a tween of type T on the object and starts it from the beginning.
	static public T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.duration = duration;
		comp.style = Style.Once;
		comp.mForward = true;
		comp.mFactor = 0f;
		comp.mWait = comp.delay;
		comp.eventReceiver = null;
		comp.callWhenFinished = null;
		comp.onFinished = null;
		comp.enabled = true;
		return comp;
	}
}

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		float a = Mathf.Lerp(from, to, factor);
		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null)
		{
			panel.alpha = a;
			return;
		}
		UIWidget w = GetComponent<UIWidget>();
		if (w == null) w = GetComponentInChildren<UIWidget>();
		if (w != null) w.alpha = a;
	}
}

public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		UIWidget w = GetComponent<UIWidget>();
		if (w != null) w.color = Color.Lerp(from, to, factor);
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;
	/// The game's addition: a base the tween's offset is laid on (see GetCurRelative).
	public Vector3 BasePostion;
	Vector3 mCurrent;

	/// BasePostion plus the offset the tween has reached.
	public Vector3 GetCurRelative()
	{
		return BasePostion + mCurrent;
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		mCurrent = from * (1f - factor) + to * factor;
		transform.localPosition = mCurrent;
	}
}

public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		transform.localRotation = Quaternion.Euler(from * (1f - factor) + to * factor);
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		transform.localScale = from * (1f - factor) + to * factor;
	}
}

public class TweenOrthoSize : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		Camera cam = camera;
		if (cam != null) cam.orthographicSize = Mathf.Lerp(from, to, factor);
	}
}
