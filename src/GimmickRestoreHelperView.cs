/*
 * A timed progress bar for restoring a building. SetProgressbar parents it to the building object,
 * stores the duration and sets up FollowTarget. StartProgressbar records the start time and sets
 * IsStart. After that, each LateUpdate computes the remaining time and the completed fraction, and
 * updates the slider and time label. When the fraction reaches 1, it requests a state change for
 * the building through TownMaster's BuildController and destroys itself, so the request is made
 * once per bar.
 */
using UnityEngine;

public class GimmickRestoreHelperView : MonoBehaviour
{

    public DefaultBuilding _DefaultBuilding;

    public float _startTime;
    public float Duration = 1.0f;
    public float MaxTime  = 1.0f;
    private float _progressRate;

    public bool IsStart;

    public float RemainTime;
    public float ElapsedTime;

    public float NowRemainTime;
    public UILabel LabelPercent;

    public UISlider ProgressSlider;

    public FollowTarget _FollowTarget;
    public BuildController _BuildController;
    public GameObject TargetObj;

    WD_Struct.UserPointInfo UserPoint;

    // Use this for initialization
    void Start()
    {
        _startTime = Time.time;
    }

    void LateUpdate()
    {
        if (!IsStart)
            return;

        // Worked example with Duration and MaxTime both 10, and 4 seconds since start:
        // NowRemainTime is 6, and the rate is (10 - 6) / 10 = 0.4.
        NowRemainTime = Duration - (Time.time - _startTime);
        _progressRate = (MaxTime - NowRemainTime) / MaxTime;

        SetProgressBarTime(_progressRate, NowRemainTime);

        if (_progressRate >= 1.0f)
        {
            IsStart = false;

            // The local _BuildController and _DefaultBuilding only gate the request. The call
            // itself goes through TownMaster.Instance._BuildController, using the building's
            // DBKey.
            if (_BuildController != null && _DefaultBuilding != null)
            {
                if (Debug.isDebugBuild)
                {
                    Debug.Log("---BUILDUPGRADE--- ReqBuildStateChange 1");
                }
                TownMaster.Instance._BuildController.ReqBuildStateChange(GlobalData.Instance.m_MyDBKey, _DefaultBuilding.DBKey, TargetObj);
            }

            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Zeroes the duration, rate, start time and slider. IsStart and MaxTime are left as they are.
    /// </summary>
    public void ResetProgressbar()
    {
        Duration = 0.0f;
        _progressRate = 0.0f;
        _startTime = 0f;

        if (ProgressSlider != null)
        {
            ProgressSlider.sliderValue = 0.0f;
        }
    }

    public void SetProgressbar(GameObject parent, float due, WD_Struct.UserPointInfo Point)
    {
        // Duration, RemainTime and MaxTime all take the same value, so the bar runs from 0 to 1
        // over due seconds.
        Duration = due;
        RemainTime = due;
        MaxTime = due;

        UserPoint = Point;

        // Parenting to the building keeps the bar in that building's hierarchy, and TargetObj is
        // later passed with the completion request.
        this.transform.parent = parent.transform;
        
        TargetObj = parent;
        if (_FollowTarget != null)
        {
            _FollowTarget.FromCamera = Camera.main;
            _FollowTarget.ToCamera = Camera.main;
            _FollowTarget.TargetTransform = parent.transform;
        }
    }

    public void StartProgressbar()
    {
        _progressRate = 0.0f;
        _startTime = Time.time;

        IsStart = true;
    }

    /// <summary>
    /// The parameter named Time hides UnityEngine.Time inside this method. It is the remaining
    /// seconds.
    /// </summary>
    private void SetProgressBarTime(float value, float Time)
    {
        if (ProgressSlider != null)
        {
            // On the last frame the rate can overshoot 1, for example 1.02. The slider is clamped
            // to 1 while the label logic is left alone.
            ProgressSlider.sliderValue = Mathf.Min(value, 1.0f);
        }

        if ((null != LabelPercent))
        {

            // Negative remaining time is shown as zero instead of a negative duration.
            if (Time <= 0f)
            {
                LabelPercent.text = TownMaster.Instance.SecondToViewTime(0f);
            }
            else
            {
                LabelPercent.text = TownMaster.Instance.SecondToViewTime(Time);
            }
        }
    }
}
