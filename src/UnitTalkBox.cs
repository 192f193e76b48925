/*
 * Speech bubble shown over a unit. ShowTalkBox activates the bubble with text and replays its
 * scale tween and optional alpha tween, and HideTalkBox deactivates it and runs the close callback
 * once. IsPlaying reports whether the bubble object is active.
 */
using UnityEngine;
using System;
using DevelopLogSystem;
using DashFire;
using GameDefine;
using TemplateData;

/// <summary>
/// 유닛의 대사창
/// </summary>
public class UnitTalkBox : MonoBehaviour
{	
	public GameObject Obj_TalkBox;
	public UILabel Label_TalkBox;
	public delegate void OnClosed();

	TweenScale Tween_Scale = null;
	TweenAlpha Tween_Alpha = null;

	Billboard kBillboard = null;
    UIPanel kPanelMine = null;

    private OnClosed onClosed = null;

	//----------------------------------------------------------------------------------------------
	void Awake()
	{
		// The tweens are read from the bubble object, while the billboard and panel come from this
		// object. The tween and billboard code checks for missing components.
		Tween_Scale = Obj_TalkBox.GetComponent<TweenScale>();
		Tween_Alpha = Obj_TalkBox.GetComponent<TweenAlpha>();

		kBillboard = this.GetComponent<Billboard>();
        kPanelMine = GetComponent<UIPanel>();
	}
	//----------------------------------------------------------------------------------------------

	/// <summary>
	/// 말풍선의 빌보드 기능을 끄고 켭니다.
	/// </summary>
	/// <param name="bEnable"></param>
	public void EnableBillboard(bool bEnable)
	{
		if (kBillboard != null)
		{
			kBillboard.enabled = bEnable;
		}
	}

	/// <summary>
	/// 재생중인지 리턴
	/// </summary>
	/// <returns></returns>
	public bool IsPlaying()
	{
		return Obj_TalkBox.activeSelf;
	}

	/// <summary>
	/// 대사창을 유닛에게 보여줍니다.
	/// </summary>
	/// <param name="szText"></param>
	public void ShowTalkBox(String szText, bool bAlphaFade, OnClosed onClosed = null)
	{
		Obj_TalkBox.SetActive(true);
		Label_TalkBox.text = szText;
        // A new callback replaces any pending one, and the replaced callback is never called.
        this.onClosed = onClosed; 

		if (Tween_Scale != null)
		{
			Tween_Scale.Reset();
			Tween_Scale.Play(true);
		}

		if (Tween_Alpha != null)
		{
			if (bAlphaFade == true)
			{
				Tween_Alpha.enabled = true;
				Tween_Alpha.Reset();
				Tween_Alpha.Play(true);
			}
			else
			{
                // Without the fade, the panel is forced fully opaque and the alpha tween is
                // disabled so it cannot change that.
                kPanelMine.alpha = 1.0f;
				Tween_Alpha.enabled = false;
			}
		}
	}

	/// <summary>
	/// 대사창을 숨깁니다.
	/// </summary>
	public void HideTalkBox()
	{
		Obj_TalkBox.SetActive(false);
        if (onClosed != null)
        {
            onClosed();
            // Clearing the callback after the call means a second HideTalkBox does not run it
            // again.
            onClosed = null;
        }
	}
}
