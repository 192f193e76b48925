/*
 * Holds the mission menu's references: tab views, day, week and month grids with their panels and
 * start positions, reward and notice windows, and per-period progress counts. Its methods toggle
 * the "new" markers for the three periods and release the back-button lock.
 */
using System.Collections.Generic;
using UnityEngine;

public class MenuMission : MonoBehaviour {

	public	GameObject[]		ScrollViews;
	public	UICheckbox[]		Taps;
	public	TapObjectView[]		TapControllerViews;

	public	UILabel			Label_TotalChallengeState;



	public	List< UIGrid>		ListGridList		= new List< UIGrid>();

	public	UIGrid			DayListGrid;
	public	UIGrid			WeekListGrid;
	public	UIGrid			MonthListGrid;

	public	float			FirstListPosX_Day;
	public	float			FirstListPosY_Day;
	public	float			FirstListPosX_Week;
	public	float			FirstListPosY_Week;
	public	float			FirstListPosX_Month;
	public	float			FirstListPosY_Month;

	public	UIDraggablePanel	DayPanel;
	public	UIDraggablePanel	WeekPanel;
	public	UIDraggablePanel	MonthPanel;

	public	UISprite[]		Sprites_WinLose;

	public	GameObject		Obj_DayNew;
	public	GameObject		Obj_WeekNew;
	public	GameObject		Obj_MonthNew;

	public	bool			IsFirstLoad		= true;

	// 도전과제 창
	public	GameObject		ChallengeListItemPrefab;

	public	List< UISprite>	Challenge_Reward_Reward_Image		= new List< UISprite>();
	public	List< UILabel>	Challenge_Reward_Reward_Count		= new List< UILabel>();

	public	WD_Struct.QuestInfo		SelectMyMissionInfo;

	public	GameObject		MissionRewardWindow;
	public	UISprite		Spr_Challenge_Reward_Type;
	public	UILabel			Challenge_Reward_Name;
	public	UILabel			Challenge_Reward_CompleteMsg;

	// 도전과제 정렬
	public	UICheckbox		Tap_Progress;
	public	UICheckbox		Tap_Level;

	// 현 미션 진행도 수치
	public	int				dayProgress;
	public	int				weekProgress;
	public	int				monthProgress;

	public	MissionTotalDataView		_MissionTotalDataView;

	public	UISprite		Spr_Gold;
	public	UISprite		Spr_ManaStone;
	public	UISprite		Spr_Soul;
	public	UISprite		Spr_Crystal;

	public	GameObject		Obj_NoticeWindow;
	public	UILabel			Label_NoticeMsg;
	public	UILabel			Label_NoticeTitle;

	/// <summary>
	/// Hides all three new markers, and each missing reference is skipped, so a partly assigned
	/// menu does not throw.
	/// </summary>
	public void OffAllNew()
	{
		if( Obj_DayNew != null)
			Obj_DayNew.SetActive( false);

		if( Obj_WeekNew != null)
			Obj_WeekNew.SetActive( false);

		if( Obj_MonthNew != null)
			Obj_MonthNew.SetActive( false);
	}

	/// <summary>
	/// Shows the day marker only; week and month have matching methods, and OffAllNew clears all
	/// three.
	/// </summary>
	public void OnNew_Day()
	{
		if( Obj_DayNew != null)
			Obj_DayNew.SetActive( true);
	}

	public void OnNew_Week()
	{
		if( Obj_WeekNew != null)
			Obj_WeekNew.SetActive( true);
	}

	public void OnNew_Month()
	{
		if( Obj_MonthNew != null)
			Obj_MonthNew.SetActive( true);
	}

	/// <summary>
	/// Clears GlobalData's back-button lock once the effect ends, and does nothing when GlobalData
	/// has no instance.
	/// </summary>
	public void EndEffect()
	{
		if( GlobalData.Instance != null)
			GlobalData.Instance.BackButtonLock	= false;
	}
}
