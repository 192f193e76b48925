/*
 * Shows a guide tip that fades in on OpenUI. Once WaitLimitSecond of real time has passed, it
 * fades out by playing the same alpha tweens backwards. LateUpdate polls the countdown only while
 * IsOpen is set, and the countdown clears IsOpen, so the fade-out plays once per open. CloseUI
 * hides the object at once, with no fade.
 */
using UnityEngine;

public class TipGuideView : MonoBehaviour {
    public UISprite Spr_GuideHero;
    public UISprite Spr_GuideBG;
    public UILabel Label_Guidetext;
    public float WaitLimitSecond = 3.0f;
    public bool IsOpen = false;
    public float NowRemainTime;
    public float _startTime;

    public void OpenUI()
    {
        gameObject.SetActive(true);
        Spr_GuideHero.GetComponent<TweenAlpha>().Play(true);
        Spr_GuideBG.GetComponent<TweenAlpha>().Play(true);
        Label_Guidetext.GetComponent<TweenAlpha>().Play(true);

        // Time.realtimeSinceStartup is used, so the countdown ignores Time.timeScale and keeps
        // running while the game is paused.
        _startTime = Time.realtimeSinceStartup;
        NowRemainTime = 0.0f;
        IsOpen = true;
    }

    public void CloseUI()
    {
        gameObject.SetActive(false);
    }

    public void SettingView()
    {

    }

    private void LateUpdate()
    {
        if (IsOpen == true)
        {
            CheckRemainTime();
        }
    }

    public void CheckRemainTime()
    {
        // For example, with the 3 second limit and 1.2 seconds gone, NowRemainTime is 1.8; from 3
        // seconds on it is zero or less.
        NowRemainTime = WaitLimitSecond - (Time.realtimeSinceStartup - _startTime);

        if (NowRemainTime <= 0.0f)
        {
            IsOpen = false;
            // After expiry the remaining time is set back to the full limit, not left negative.
            NowRemainTime = WaitLimitSecond;

            UIAlphaDown();
        }
    }

    public void UIAlphaDown()
    {
        Spr_GuideHero.GetComponent<TweenAlpha>().Play(false);
        Spr_GuideBG.GetComponent<TweenAlpha>().Play(false);
        Label_Guidetext.GetComponent<TweenAlpha>().Play(false);
    }
}
