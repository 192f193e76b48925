using UnityEngine;

/// <summary>
/// Counts a number label from one value to another over a time, showing each step with comma
/// separators (the form TownMaster.NumberFormatConverter writes), and ends on the target value.
/// A new change on the same label replaces the running one.
/// </summary>
public class UILabelChanger : MonoBehaviour
{
	UILabel mLabel;
	int mFrom;
	int mTo;
	float mDuration;
	float mElapsed;

	public static void ChangeSmoothly(UILabel kLabel, int iFrom, int iTo, float fDuration = 1.0f)
	{
		if (kLabel == null) return;

		UILabelChanger kChanger = kLabel.GetComponent<UILabelChanger>();
		if (kChanger == null) kChanger = kLabel.gameObject.AddComponent<UILabelChanger>();

		kChanger.mLabel = kLabel;
		kChanger.mFrom = iFrom;
		kChanger.mTo = iTo;
		kChanger.mDuration = fDuration;
		kChanger.mElapsed = 0.0f;
		kChanger.enabled = true;
		kChanger.Show(fDuration > 0.0f ? iFrom : iTo);
	}

	void Update()
	{
		mElapsed += Time.deltaTime;
		if (mElapsed >= mDuration)
		{
			Show(mTo);
			enabled = false;
			return;
		}
		Show(mFrom + (int)((long)(mTo - mFrom) * mElapsed / mDuration));
	}

	void Show(int iValue)
	{
		if (mLabel != null) mLabel.text = string.Format("{0:#,##0}", iValue);
	}
}
