// Stands in for the NGUI 2.x buttons: UIButtonMessage (with the game's tutorial gate ListEnableBtn /
// ListEnableButtons), UIImageButton, UIButton, UIButtonTween, UIButtonOffset, UIButtonScale and
// UIButtonSound. The input events OnClick/OnPress/OnHover/OnDoubleClick arrive by SendMessage, as
// NGUI's UICamera sends them.
using System.Collections.Generic;
using AnimationOrTween;
using UnityEngine;

public class UIButtonMessage : MonoBehaviour
{
	public enum Trigger
	{
		OnClick,
		OnMouseOver,
		OnMouseOut,
		OnPress,
		OnRelease,
		OnDoubleClick,
	}

	/// While set, only the button on this object may send (the tutorial points at the one button
	/// the player is meant to press).
	public static GameObject ListEnableBtn;
	/// Buttons that may send as well while ListEnableBtn is set.
	public static List<GameObject> ListEnableButtons = new List<GameObject>();
	/// The game's tutorial hears of every press that got through the gate, after the button's own
	/// message: (button, true) when it was ListEnableBtn, the button the tutorial points at, and
	/// (button, false) when no button was singled out. NGUI is built apart from the game here, so
	/// the host joins this to MainTutorial.
	public static System.Action<GameObject, bool> OnTutorialPress;

	public GameObject target;
	public string functionName;
	public Trigger trigger = Trigger.OnClick;
	public bool includeChildren = false;

	void OnHover(bool isOver)
	{
		if (enabled && ((isOver && trigger == Trigger.OnMouseOver) || (!isOver && trigger == Trigger.OnMouseOut))) Send();
	}

	void OnPress(bool isPressed)
	{
		if (enabled && ((isPressed && trigger == Trigger.OnPress) || (!isPressed && trigger == Trigger.OnRelease))) Send();
	}

	void OnClick()
	{
		if (enabled && trigger == Trigger.OnClick) Send();
	}

	void OnDoubleClick()
	{
		if (enabled && trigger == Trigger.OnDoubleClick) Send();
	}

	bool IsAllowed()
	{
		if (ListEnableBtn == null) return true;
		return ListEnableBtn == gameObject || ListEnableButtons.Contains(gameObject);
	}

	void Send()
	{
		if (string.IsNullOrEmpty(functionName) || !IsAllowed()) return;
		if (target == null) target = gameObject;
		bool pointed = ListEnableBtn == gameObject, free = ListEnableBtn == null;

		if (includeChildren)
		{
			foreach (Transform t in target.GetComponentsInChildren<Transform>(true))
				t.gameObject.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			target.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
		}
		if (OnTutorialPress != null && (pointed || free)) OnTutorialPress(gameObject, pointed);
	}
}

/// Swaps the target sprite between its normal, hover, pressed and disabled names.
public class UIImageButton : MonoBehaviour
{
	public UISprite target;
	public string normalSprite;
	public string hoverSprite;
	public string pressedSprite;
	public string disabledSprite;

	bool mEnabled = true;

	/// A disabled button shows disabledSprite and, through its collider, takes no clicks.
	public bool isEnabled
	{
		get { return mEnabled; }
		set
		{
			mEnabled = value;
			Collider col = collider;
			if (col != null) col.enabled = value;
			UpdateImage();
		}
	}

	void Awake()
	{
		if (target == null) target = GetComponentInChildren<UISprite>();
	}

	void OnEnable()
	{
		UpdateImage();
	}

	void UpdateImage()
	{
		if (target == null) return;
		if (!mEnabled)
		{
			if (!string.IsNullOrEmpty(disabledSprite)) target.spriteName = disabledSprite;
		}
		else if (!string.IsNullOrEmpty(normalSprite))
		{
			target.spriteName = normalSprite;
		}
	}

	void OnHover(bool isOver)
	{
		if (mEnabled && target != null)
			target.spriteName = isOver ? hoverSprite : normalSprite;
	}

	void OnPress(bool pressed)
	{
		if (mEnabled && target != null)
			target.spriteName = pressed ? pressedSprite : normalSprite;
	}
}

public class UIButton : MonoBehaviour
{
	/// The object whose colour reacts to the button (the button itself when not set).
	public GameObject tweenTarget;

	void Awake()
	{
		if (tweenTarget == null) tweenTarget = gameObject;
	}
}

/// Plays the tweens on tweenTarget when clicked.
public class UIButtonTween : MonoBehaviour
{
	public GameObject tweenTarget;
	public int tweenGroup = 0;
	public Direction playDirection = Direction.Forward;
	public bool resetOnPlay = false;
	public bool includeChildren = false;

	void OnClick()
	{
		if (enabled) Play(true);
	}

	public void Play(bool forward)
	{
		GameObject go = (tweenTarget == null) ? gameObject : tweenTarget;
		UITweener[] tweens = includeChildren ? go.GetComponentsInChildren<UITweener>(true) : go.GetComponents<UITweener>();
		bool playForward = (playDirection == Direction.Reverse) ? !forward : forward;

		foreach (UITweener tw in tweens)
		{
			if (tw.tweenGroup != tweenGroup) continue;
			if (!go.activeSelf) go.SetActive(true);
			if (playDirection == Direction.Toggle)
			{
				tw.Toggle();
			}
			else
			{
				if (resetOnPlay) tw.Reset();
				tw.Play(playForward);
			}
		}
	}
}

public class UIButtonOffset : MonoBehaviour
{
}

public class UIButtonScale : MonoBehaviour
{
}

public class UIButtonSound : MonoBehaviour
{
}
