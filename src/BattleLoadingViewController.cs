/*
 * Drives the battle loading screen, where a percent label and a bar track how far the entity frame
 * counter has moved toward the server's maximum frame. Show(true) mutes audio, stops entity
 * updates and stamps the real time. Update hides the screen once MAX_SHOW_TIME passes. Hiding
 * restores the volume and, for a non-attacker with no battle-end state, asks the battle setting UI
 * to send the defender start. IsFinished counts loading as done at 100 percent on an active
 * object, or whenever the result screen is showing.
 */
using UnityEngine;

public class BattleLoadingViewController : MonoBehaviour 
{
	/// <summary>
	/// Measured against Time.realtimeSinceStartup, so the timeout still runs while the game time
	/// scale is zero.
	/// </summary>
	private const float MAX_SHOW_TIME = 15.0f;
	/// <summary>
	/// Set by SetCheckReserveLeave; true means a leave was asked for before loading had finished.
	/// </summary>
	public static bool IsReserveLeave = false;

	public UILabel LoadingPercent;
	public UISlider LoadingBar;
	public UISprite LoadingSprite;
	public string AtlasName;
	public string SpriteName;
	public bool IsLoadingFinished = false;

	/// <summary>
	/// Holds the real time at which Show(true) was called, not an elapsed amount.
	/// </summary>
	float mElapsedTime = 0;
	int iCameraCulling = 0;
	float fMax = 0;
	float fMin = 0;
	/// <summary>
	/// Highest percent shown so far, from 0 to 100; Update only raises it, so the bar never moves
	/// back if the frame counter drops.
	/// </summary>
	[System.NonSerialized]
	[HideInInspector]
	public float fCurrent = 0;

	bool bShowing = false;

	public bool IsFinished()
	{
		if(NewBattleUI_Result.Instance != null &&
			NewBattleUI_Result.Instance.IsShowing() == true)
		{
			return true;
		}
		// Both conditions are needed, so a hidden loader reports unfinished even at 100 percent.
		return (fCurrent >= 100.0f && gameObject.activeSelf);
	}

	void OnEnable()
	{
		// In the merged town-battle scene outside the tutorial, Start returns early, so this reset
		// on each enable is the only place progress goes back to zero.
		if (GlobalData.Instance.IsUseMergeTownBattleScene && !GlobalData.Instance.IsBattleTutorial)
		{
			fCurrent = 0.0f;
			LoadingPercent.text = "0%";
			LoadingBar.sliderValue = 0;
			bShowing = false;
		}
	}

    void Awake()
    {
    }

	/// <summary>
	/// Also returns true when the base UI is missing, so a leave is reserved in that case too.
	/// </summary>
	public static bool SetCheckReserveLeave()
	{
		if(NewBattleUI_Base.Instance != null && NewBattleUI_Base.Instance.BattleLoadingUI.IsLoadingFinished)
		{
			BattleLoadingViewController.IsReserveLeave = false;
			return false;
		}
		else
		{
			BattleLoadingViewController.IsReserveLeave = true;
			return true;
		}

	}

	void Start () 
	{
		// 병합은 코드 안탐
		if (GlobalData.Instance.IsUseMergeTownBattleScene && !GlobalData.Instance.IsBattleTutorial)
			return;

		fMax = EntityMaster.Instance.GetMaxServerFrame();
		fMin = EntityMaster.Instance.CurrentFrame;
		fCurrent = 0;

		// A zero maximum would divide by zero, so progress stays at 0 until the server frame count
		// arrives.
		if (fMax == 0)
			return;

		// 리피속도가 빨라서 미리 값을 넣어줌.
		float a = Mathf.Clamp(100f * EntityMaster.Instance.CurrentFrame / fMax, 0, 100);
		LoadingPercent.text = ((int)a) + "%";
		LoadingBar.sliderValue = a * 0.01f;
	}

	public void Show(bool bFlag)
	{
		bShowing = bFlag;

		NetBattleData.Instance.IsBattleLoading = bFlag;
		// Entities stop updating while the loader is shown and resume normal updating when it
		// hides.
		EntityMaster.Instance.ChangeUpdateType(bFlag ? EntityMaster.UpdateType.None : EntityMaster.UpdateType.Normal);

		if (bFlag)
		{
			AudioListener.volume = 0f;
			gameObject.SetActive(true);
			mElapsedTime = Time.realtimeSinceStartup;
		}
		else
		{
			AudioListener.volume = 1f;

			//리플레이는 서버로부터 응답을 받지 않기때문에 그냥 바로 시작함 여기서 처리해줌.
			if (!NetBattleData.Instance.IsAttacker && NewBattleUI_BattleSetting.Instance != null
				&& NetBattleData.Instance!=null && NetBattleData.Instance.IsGetBattleEndState == false)
			{
				//서버에 디펜더가 트레인트를 요청해서 배틀 스타트 요청해줌
				NewBattleUI_BattleSetting.Instance.NoticeDefenderStartBattle();
			}

			gameObject.SetActive(false);
		}
	}

	public bool IsShow()
	{
		return bShowing;
	}

    void Update()
    {
		if (NewBattleMaster.Instance == null || NewBattleMaster.Instance.IsTutorialMode)
			return;

		if (EntityMaster.Instance.GetMaxServerFrame() == 0)
			return;

		if(GlobalData.Instance.IsLogin == false)
			return;

		if (bShowing)
		{
			// Example: shown at real time 10.0; the first Update at or after 25.0 hides it.
			if (Time.realtimeSinceStartup - mElapsedTime >= MAX_SHOW_TIME)
				Show(false);
		}

		// The label truncates, so 99.7 shows "99%"; it reads "100%" only when the frame reaches
		// the maximum.
		float a = Mathf.Clamp(100f*EntityMaster.Instance.CurrentFrame / EntityMaster.Instance.GetMaxServerFrame(), 0, 100);
		if (fCurrent < a)
		{
			//이 코드 !안면 리피끝냈을 때 85프로에서 안올라감
			int percentText = (int)a;
			LoadingPercent.text = percentText.ToString() + "%";
			fCurrent = a;
			LoadingBar.sliderValue = a * 0.01f;
		}
	}
}
