/*
 * Manages the in-battle replay overlay: in replay mode it shows a progress bar and a
 * remaining-time label driven by the entity frame counter, and swaps the leave and start buttons
 * for a stop-replay button. OnEnable (in the merged town-battle scene) and Start2 apply the same
 * layout, and Start2 also loads localized minute and second suffixes. When a replay ends,
 * ShowReplayAgainBtn freezes entities, stamps the real time and starts a countdown label. Update
 * then sends ReqLeaveFromReplay once GoToTownSecond has passed, unless OnClickReplayAgain clears
 * the stamp first. mFinishedTime doubles as the countdown flag, with zero meaning no countdown is
 * running.
 */
using UnityEngine;

public class BattleReplayUIViewController : MonoBehaviour 
{
	public GameObject Btn_ShareReplay;
	public GameObject Btn_ReplayAgain;
	public GameObject ReplayMenu_Parent;
	public GameObject Btn_BattleStart;

	public UISlider ReplayProgress;
	public UILabel ProgressLabel;
	public UILabel Label_GoToTown;

	public GameObject Btn_StopReplay;
	public GameObject Btn_Leave;

	public GameObject[] HideUIs;

	/// <summary>
	/// Real time at which the replay finished; 0 means no go-to-town countdown is running.
	/// </summary>
	private float mFinishedTime = 0.0f;
	public GameObject Disable_BG;

	/// <summary>
	/// The day and hour suffixes keep these defaults, while the minute and second suffixes are
	/// replaced in Start2.
	/// </summary>
	private string szDayString = "d";
	private string szHourString = "h";
	private string szMinuteString = "m";
	private string szSecondString = "s";

	/// <summary>
	/// Resolved through NewBattleMaster on every access, so it works only while
	/// NewBattleMaster.Instance exists.
	/// </summary>
	public static BattleReplayUIViewController Instance
	{
		get
		{
			return NewBattleMaster.Instance.Inst_Replay;
		}
	}

	/// <summary>
	/// Unity does not call Awake2 or Start2 by itself, so another caller has to invoke them.
	/// </summary>
	public void Awake2()
	{
		gameObject.SetActive(false);
	}

	public void StartReplayMode()
	{
		gameObject.SetActive(true);
		// Only x is reset to 0, and y and z are kept.
		transform.position = new Vector3(0, transform.position.y, transform.position.z);
	}

	void OnEnable()
	{
		if (GlobalData.Instance.IsUseMergeTownBattleScene && !GlobalData.Instance.IsBattleTutorial)
		{
			mFinishedTime = 0.0f;
			Btn_ReplayAgain.SetActive(false);
			Label_GoToTown.gameObject.SetActive(false);

			ReplayMenu_Parent.SetActive(NetBattleData.Instance.IsReplayMode);
			ReplayProgress.gameObject.SetActive(NetBattleData.Instance.IsReplayMode);
			ProgressLabel.gameObject.SetActive(NetBattleData.Instance.IsReplayMode);
			// Unlike Start2, this resets the time scale even outside replay mode.
			EntityMaster.Instance.ChangeTimeScale(1.0f);

			Btn_Leave.SetActive(!NetBattleData.Instance.IsReplayMode);
			Btn_StopReplay.SetActive(NetBattleData.Instance.IsReplayMode);
			Btn_BattleStart.SetActive(!NetBattleData.Instance.IsReplayMode);
			Disable_BG.SetActive(false);

			// 리플레이 데이터 로딩때는 안끔 끝나고 보여줬을때 끔
			// 리플레이 시간 표시할지..
			if (NetBattleData.Instance.IsReplayMode)
			{
				// HideUIs are only ever turned off here; nothing in this class turns them back on.
				for (int ii = 0; ii < HideUIs.Length; ii++)
				{
					HideUIs[ii].gameObject.SetActive(false);
				}
			}
		}
	}

	public void Start2()
	{
		mFinishedTime = 0.0f;
		Btn_ReplayAgain.SetActive(false);
		Label_GoToTown.gameObject.SetActive(false);

		ReplayMenu_Parent.SetActive(NetBattleData.Instance.IsReplayMode);
		ReplayProgress.gameObject.SetActive(NetBattleData.Instance.IsReplayMode);
		ProgressLabel.gameObject.SetActive(NetBattleData.Instance.IsReplayMode);

		if (NetBattleData.Instance.IsReplayMode)
		{
			EntityMaster.Instance.ChangeTimeScale(1.0f);
		}

		Btn_Leave.SetActive(!NetBattleData.Instance.IsReplayMode);
		Btn_StopReplay.SetActive(NetBattleData.Instance.IsReplayMode);
		Btn_BattleStart.SetActive(!NetBattleData.Instance.IsReplayMode);
		Disable_BG.SetActive(false);

		// 리플레이 데이터 로딩때는 안끔 끝나고 보여줬을때 끔
		// 리플레이 시간 표시할지..
		if (NetBattleData.Instance.IsReplayMode)
		{
			for(int ii =0; ii < HideUIs.Length; ii++)
			{
				HideUIs[ii].gameObject.SetActive(false);
			}
		}

		szMinuteString = TableManager.GetETCString(350002908);
		szSecondString = TableManager.GetETCString(350002909);

	}

	public void OnClickBtnUnitDie(GameObject obj)
	{

	}

	public void OnClickBtnBDDie(GameObject obj)
	{

	}

	void Update()
	{
		if (NetBattleData.Instance.IsReplayMode)
		{
			// Example: FrameInterval 0.1 s, max 1200 frames and current frame 300 give an end of
			// 120 s and 90 s remaining, shown as "1m30s" with the default suffixes.
			float fMax = EntityMaster.Instance.GetMaxServerFrame();
			if (fMax > 0)
			{
				float a = Mathf.Clamp(100f * EntityMaster.Instance.CurrentFrame / fMax, 0, 100);
				ReplayProgress.sliderValue = a * 0.01f;


				float fEndSec = (EntityMaster.Instance.FrameInterval) * fMax;
				float fRemainTime = fEndSec - EntityMaster.Instance.CurrentFrame * EntityMaster.Instance.FrameInterval;
				
				if (fRemainTime < 0)
					fRemainTime = 0;

				ProgressLabel.text = SecondTimeToString(fRemainTime);
			}
		}

		if (mFinishedTime > 0)
		{
			UpdateLabelText();
			// Resetting the stamp makes the leave request fire only once.
			if ((Time.realtimeSinceStartup - mFinishedTime) > NewBattleUI_BattleSetting.Instance.SettingData.GoToTownSecond)
			{
				NewBattleUI_Base.Instance.ReqLeaveFromReplay();
				mFinishedTime = 0;
			}
		}
	}

	/// <summary>
	/// Drops the fraction and picks the largest unit: 90061 s gives days and hours ("1d1h"), 3725 s
	/// gives "1h2m", and 59 s gives "0m59s". PadLeft(1) never pads, because any integer string
	/// already has at least one character.
	/// </summary>
	private string SecondTimeToString(float Second)
	{
		string stringTime = string.Empty;
		int iSecond = (int)Second;

		if (iSecond / (86400) >= 1)	// 일
		{
			stringTime = (iSecond / (86400)).ToString().PadLeft(1, ' ') + szDayString + ((iSecond % 86400) / 3600).ToString().PadLeft(1, ' ') + szHourString;
			return stringTime;
		}
		else if ((iSecond / (3600)) >= 1)	// 시간
		{
			stringTime = (iSecond / (3600)).ToString().PadLeft(1, ' ') + szHourString + ((iSecond % 3600) / 60).ToString().PadLeft(1, ' ') + szMinuteString;
			return stringTime;
		}
		else	// 분초
		{
			stringTime = ((iSecond % 3600) / 60).ToString().PadLeft(1, ' ') + szMinuteString + (iSecond % 3600 % 60).ToString().PadLeft(1, ' ') + szSecondString;
			return stringTime; 
		}
	}

	void OnClickBtnStopReplay(GameObject btn)
	{
		if (CommonPopupView.Instance != null)
		{
			// The leave is only requested if the player confirms the popup.
			CommonPopupView.Instance.onOKMethod = onReqLeaveFromReplayPopup;
			CommonPopupView.Instance.ShowWindow(TableManager.GetETCString(350002540), TableManager.GetETCString(350002541), true);
		}
	}

	public void onReqLeaveFromReplayPopup()
	{
		if (NewBattleUI_Base.Instance != null)
		{
			NewBattleUI_Base.Instance.ReqLeaveFromReplay();
		}
	}

	public void ShowReplayAgainBtn()
	{
		// Entities are frozen and the time scale is set back to 1 before the countdown starts.
		EntityMaster.Instance.SetActiveBehavior(false, false, false);
		Btn_ReplayAgain.SetActive(true);
		Disable_BG.gameObject.SetActive(true);
		EntityMaster.Instance.ChangeTimeScale(1.0f);
		
		//리플레이에서 다시보기 할 때 슬로배틀 버튼 가림
		NewBattleUI_Base.Instance.Btn_Speed.gameObject.SetActive(false);

		// A non-zero stamp starts the countdown that Update checks.
		mFinishedTime = Time.realtimeSinceStartup;
		Label_GoToTown.gameObject.SetActive(true);
		UpdateLabelText();

		//리플레이 시에는 하단 배틀버튼 영역 날림
		NewBattleUI_InBattle.Instance.AttackerUI.gameObject.SetActive(false);
		NewBattleUI_InBattle.Instance.DefenderUI.gameObject.SetActive(false);
		NewBattleUI_InBattle.Instance.DefenderUI_SP.gameObject.SetActive(false);
	}

	private void UpdateLabelText()
	{
		float fRemainTime = NewBattleUI_BattleSetting.Instance.SettingData.GoToTownSecond;
		fRemainTime -= Time.realtimeSinceStartup - mFinishedTime;

		if (fRemainTime < 0)
			fRemainTime = 0;
		// Rounds up for display: with GoToTownSecond 10 and 3.4 s elapsed, 6.6 remain and "7" is
		// shown; at zero remaining it still shows 1.
		int iSecond = (int)fRemainTime + 1;
		string szText = TableManager.GetETCString(350002118);
		szText = szText.Replace("%1", iSecond.ToString());
		Label_GoToTown.text = szText;
	}

	void OnClickReplayAgain(GameObject btn)
	{
		// The battle is ended and the replay data played again before entities are cleared;
		// zeroing mFinishedTime stops the pending auto-leave.
		NetBattleData.Instance.BattleEnd();
		NetBattleData.Instance.PlayReplayData();
		EntityMaster.Instance.ClearEntity();
		mFinishedTime = 0.0f;
	}
	
}
