using UnityEngine;

/// <summary>
/// Counts the number on a label from one value to another over a time, written with thousands
/// separators ("1,234,567"), the way the resource labels show amounts. One changer rides on the
/// label's object; a new change restarts it from the given start value.
/// </summary>
public class UILabelChanger : MonoBehaviour
{
	private UILabel mLabel;
	private int mFrom;
	private int mTo;
	private float mDuration;
	private float mElapsed;

	public static UILabelChanger ChangeSmoothly(UILabel label, int iFrom, int iTo, float fDuration = 1.0f)
	{
		if (label == null)
			return null;

		UILabelChanger changer = label.GetComponent<UILabelChanger>();
		if (changer == null)
			changer = label.gameObject.AddComponent<UILabelChanger>();

		changer.mLabel = label;
		changer.mFrom = iFrom;
		changer.mTo = iTo;
		changer.mDuration = fDuration;
		changer.mElapsed = 0f;
		changer.enabled = true;
		changer.Apply(fDuration > 0f ? 0f : 1f);
		return changer;
	}

	void Update()
	{
		if (mLabel == null)
		{
			enabled = false;
			return;
		}

		mElapsed += Time.deltaTime;
		Apply(mDuration > 0f ? Mathf.Clamp01(mElapsed / mDuration) : 1f);
	}

	private void Apply(float fRate)
	{
		int iValue = (fRate >= 1f) ? mTo : mFrom + (int)((long)(mTo - mFrom) * fRate);
		mLabel.text = iValue == 0 ? "0" : iValue.ToString("#,###");
		if (fRate >= 1f)
			enabled = false;
	}
}
