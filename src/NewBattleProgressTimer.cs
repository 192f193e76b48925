using UnityEngine;

/// <summary>
/// The battle's time bar: full at the start, empty when the playable seconds are used up, with
/// the time left as minutes and seconds.
/// </summary>
public class NewBattleProgressTimer : MonoBehaviour
{
    public enum ProgressType
    {
        Progress_Battle,
    }

    public UISlider Slider_Progress;
    public UILabel Label_RemainTime;

    ProgressType mType = ProgressType.Progress_Battle;
    float mStartRate = 1.0f;
    int mTotalSec = 0;

    public void SetProgressBar(ProgressType eType, float fStartRate, int iTotalSec)
    {
        mType = eType;
        mStartRate = fStartRate;
        mTotalSec = iTotalSec;
        UpdateProgress();
    }

    void Update()
    {
        UpdateProgress();
    }

    void UpdateProgress()
    {
        if (mTotalSec <= 0 || mType != ProgressType.Progress_Battle || EntityMaster.Instance == null)
            return;

        float fRemain = Mathf.Max(0.0f, mTotalSec - EntityMaster.Instance.GetElapsedTimeAfterGameStart());
        if (Slider_Progress != null)
            Slider_Progress.sliderValue = mStartRate * fRemain / mTotalSec;
        if (Label_RemainTime != null)
        {
            int iRemain = Mathf.CeilToInt(fRemain);
            Label_RemainTime.text = (iRemain / 60).ToString() + ":" + (iRemain % 60).ToString("00");
        }
    }
}
