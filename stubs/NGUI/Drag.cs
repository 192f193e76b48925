// Stands in for NGUI 2.x dragging and springs: UIDraggablePanel, UIDragPanelContents,
// UIDraggableCamera, UIDragCamera, UIDragObject, SpringPanel and SpringPosition. The springs move
// their transform towards `target` over time and switch themselves off on arrival.
using UnityEngine;

public class UIDragObject : MonoBehaviour
{
	public enum DragEffect
	{
		None,
		Momentum,
		MomentumAndSpring,
	}
}

/// A panel whose contents are scrolled by moving the panel and shifting its clip area the other way.
public class UIDraggablePanel : MonoBehaviour
{
	public enum DragEffect
	{
		None,
		Momentum,
		MomentumAndSpring,
	}

	public DragEffect dragEffect = DragEffect.MomentumAndSpring;
	/// Set to put the panel back at its starting position on the next LateUpdate.
	public bool repositionClipping = false;

	Vector3 mStartPos;
	Vector4 mStartClip;
	bool mInit = false;

	void Awake()
	{
		Init();
	}

	void Init()
	{
		if (mInit) return;
		mInit = true;
		mStartPos = transform.localPosition;
		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null) mStartClip = panel.clipRange;
	}

	void LateUpdate()
	{
		if (repositionClipping)
		{
			repositionClipping = false;
			ResetPosition();
		}
	}

	/// Stops any spring and shows the contents from the start again.
	public void ResetPosition()
	{
		Init();
		SpringPanel sp = GetComponent<SpringPanel>();
		if (sp != null) sp.enabled = false;
		transform.localPosition = mStartPos;
		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null) panel.clipRange = mStartClip;
	}

	/// Scrolls the contents by a local offset.
	public void MoveRelative(Vector3 relative)
	{
		Init();
		transform.localPosition += relative;
		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null)
		{
			Vector4 cr = panel.clipRange;
			cr.x -= relative.x;
			cr.y -= relative.y;
			panel.clipRange = cr;
		}
	}
}

public class UIDragPanelContents : MonoBehaviour
{
	public UIDraggablePanel draggablePanel;
}

public class UIDraggableCamera : MonoBehaviour
{
	public UIDragObject.DragEffect dragEffect = UIDragObject.DragEffect.MomentumAndSpring;
}

public class UIDragCamera : MonoBehaviour
{
	public UIDraggableCamera draggableCamera;
}

/// Moves a draggable panel to `target` (its local position), with a spring that slows on arrival.
public class SpringPanel : MonoBehaviour
{
	public Vector3 target = Vector3.zero;
	public float strength = 10f;

	void Update()
	{
		UIDraggablePanel drag = GetComponent<UIDraggablePanel>();
		Vector3 before = transform.localPosition;
		Vector3 after = SpringPosition.Step(before, target, strength, out bool arrived);
		if (drag != null) drag.MoveRelative(after - before);
		else transform.localPosition = after;
		if (arrived) enabled = false;
	}
}

/// Moves its transform to `target` with a spring that slows on arrival.
public class SpringPosition : MonoBehaviour
{
	public Vector3 target = Vector3.zero;
	public float strength = 10f;
	public bool worldSpace = false;

	void Update()
	{
		Vector3 pos = worldSpace ? transform.position : transform.localPosition;
		pos = Step(pos, target, strength, out bool arrived);
		if (worldSpace) transform.position = pos; else transform.localPosition = pos;
		if (arrived) enabled = false;
	}

	/// One frame of the spring: covers a share of the remaining way that grows with strength and
	/// frame time, and lands on the target once the rest is under a hundredth of a unit.
	internal static Vector3 Step(Vector3 from, Vector3 to, float strength, out bool arrived)
	{
		float share = 1f - (float)System.Math.Exp(-strength * Time.deltaTime);
		Vector3 next = from + (to - from) * share;
		arrived = (to - next).sqrMagnitude < 0.0001f;
		return arrived ? to : next;
	}
}
