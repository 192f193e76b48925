/*
 * Shows an active buff icon with a countdown. SettingActiveBuff loads the buff data and starts a
 * real-time countdown from its remaining seconds. LateUpdate redraws the label each frame while
 * IsStart is set and hides the view when the time runs out.
 */
using UnityEngine;

public class TownActiveBuffView : MonoBehaviour {
    public WD_Struct.BuffInfo NowActiveBuffInfo;
    public ToolTipDataView _ToolTipDataView;
    public UISprite Spr_BuffImg;
    public UILabel Label_RemainTime;
    public bool IsStart = false;
    private float fPrevTime;
    public float NowRemainTime;
    public float _startTime;
    public float Duration = 1.0f;

    private void LateUpdate()
    {
        if (IsStart == true)
        {
            float fTick = Duration;
            // For example, with a Duration of 90 and 30 seconds gone, 60 remains and is formatted
            // by SecondToViewTime.
            NowRemainTime = Duration - (Time.realtimeSinceStartup - _startTime);
            SetTime(NowRemainTime);

            if (NowRemainTime <= 0.0f)
            {
                IsStart = false;
                // IsStart is cleared before hiding, so the stop runs only once.
                Duration = 0.0f;

                OffActiveBuff();
            }
        }
    }

    public void OnActiveBuff()
    {
        gameObject.SetActive(true);
    }

    public void OffActiveBuff()
    {
        gameObject.SetActive(false);
    }

    private void SetTime(float Time)
    {
        if(Label_RemainTime != null)
        {
            // A remainder below zero, which the last frame can produce, is shown as zero.
            if (Time <= 0.0f)
            {
                Label_RemainTime.text = TownMaster.Instance.SecondToViewTime(0.0f);
            }
            else
            {
                Label_RemainTime.text = TownMaster.Instance.SecondToViewTime(Time);
            }   
        }
    }

    public void SettingActiveBuff(WD_Struct.BuffInfo Buff)
    {
        // The loop walks the user's whole buff list, and each entry replaces the icon, tooltip and
        // timer, so the last entry decides what is shown. An empty list changes nothing.
        foreach (WD_Struct.BuffInfo Data in UserDataManager.Instance.MyBuffList.elementVector)
        {
            NowActiveBuffInfo = Data;

            _ToolTipDataView.SettingBuffIndex(Data.m_nBuffIndex);
            TownMaster.Instance.SetSpriteImage(ref Spr_BuffImg, TableManager.GetBuffBase(Data.m_nBuffIndex).SpriteName, TableManager.GetBuffBase(Data.m_nBuffIndex).AtlasName);
            Label_RemainTime.text = TownMaster.Instance.SecondToViewTime(Data.m_fRemainSec);

            // A buff with no time left hides the view instead of starting a countdown.
            if (Data.m_fRemainSec > 0.0f)
            {
                _startTime = Time.realtimeSinceStartup;
                Duration = Data.m_fRemainSec;
                IsStart = true;
            }
            else
            {
                OffActiveBuff();
            }
        }
    }
}
