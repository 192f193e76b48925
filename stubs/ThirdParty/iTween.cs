// Stands in for the iTween animation plugin: MoveTo and ValueTo driven by a Hash of arguments, run
// over time by an iTween component on the object, with onupdate/oncomplete callbacks sent by name.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum LoopType
	{
		none,
		loop,
		pingPong,
	}

	public enum EaseType
	{
		linear,
		easeInQuad,
		easeOutQuad,
		easeInOutQuad,
	}

	enum Kind
	{
		Move,
		Value,
	}

	Kind mKind;
	Hashtable mArgs;
	float mTime = 1f;
	float mDelay = 0f;
	float mElapsed = 0f;
	bool mForward = true;
	bool mStarted = false;
	LoopType mLoop = LoopType.none;
	EaseType mEase = EaseType.linear;
	Vector3 mFromPos;
	Vector3 mToPos;
	float mFromValue;
	float mToValue;

	/// Builds an argument table from name, value, name, value, ...
	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable(args.Length / 2);
		for (int i = 0; i + 1 < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	/// Moves the object's world position to args["position"] over args["time"] seconds.
	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.Move);
	}

	/// Runs a float from args["from"] to args["to"], sending each value to args["onupdate"].
	public static void ValueTo(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.Value);
	}

	static void Launch(GameObject target, Hashtable args, Kind kind)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.mKind = kind;
		tween.mArgs = args;
		if (args.Contains("time")) tween.mTime = Convert.ToSingle(args["time"]);
		if (args.Contains("delay")) tween.mDelay = Convert.ToSingle(args["delay"]);
		if (args.Contains("looptype")) tween.mLoop = Parse<LoopType>(args["looptype"]);
		if (args.Contains("easetype")) tween.mEase = Parse<EaseType>(args["easetype"]);
	}

	static T Parse<T>(object value) where T : struct
	{
		if (value is T) return (T)value;
		T parsed;
		return Enum.TryParse(value.ToString(), true, out parsed) ? parsed : default(T);
	}

	/// The start is read when the tween begins to run, not when it is made.
	void Begin()
	{
		mStarted = true;
		if (mKind == Kind.Move)
		{
			mFromPos = transform.position;
			mToPos = (Vector3)mArgs["position"];
		}
		else
		{
			mFromValue = Convert.ToSingle(mArgs["from"]);
			mToValue = Convert.ToSingle(mArgs["to"]);
		}
	}

	void Update()
	{
		if (mDelay > 0f)
		{
			mDelay -= Time.deltaTime;
			return;
		}
		if (!mStarted) Begin();

		mElapsed += Time.deltaTime;
		bool done = mElapsed >= mTime;
		float t = (mTime > 0f) ? Mathf.Clamp01(mElapsed / mTime) : 1f;
		Apply(mForward ? t : 1f - t);
		if (!done) return;

		if (mLoop == LoopType.none)
		{
			Callback("oncomplete", null);
			Destroy(this);
			return;
		}
		mElapsed = 0f;
		if (mLoop == LoopType.pingPong) mForward = !mForward;
	}

	void Apply(float t)
	{
		float e = t;
		switch (mEase)
		{
			case EaseType.easeInQuad: e = t * t; break;
			case EaseType.easeOutQuad: e = 1f - (1f - t) * (1f - t); break;
			case EaseType.easeInOutQuad: e = (t < 0.5f) ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t); break;
		}

		if (mKind == Kind.Move)
			transform.position = mFromPos + (mToPos - mFromPos) * e;
		else
			Callback("onupdate", mFromValue + (mToValue - mFromValue) * e);
	}

	/// Sends the method named by args[key] to args[key + "target"], or to this object.
	void Callback(string key, object value)
	{
		string method = mArgs[key] as string;
		if (string.IsNullOrEmpty(method)) return;
		GameObject receiver = mArgs[key + "target"] as GameObject;
		if (receiver == null) receiver = gameObject;
		receiver.SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
	}
}
