/*
 * Builds the view of another user's town. On Start it hides the message box and works out whether
 * the visited user is a friend. It then places each building from the visited user's building list
 * under _Buildings, reloads tile obstacles and restores every building's collider. Instance finds
 * the scene's VisitTownMaster on first use and caches it. Warnings and notices share one tweened
 * box and differ only in text color.
 */
using UnityEngine;
using System.Collections.Generic;
using BASE_DEFINE;
using TUTORIAL;
using WD_Define;
using TBL;

/// <summary>
/// @VisitTownMaster 
/// 타운 씬에서 MainTownViewController를 대신해서 메인루틴 처리
/// </summary>
public class VisitTownMaster : MonoBehaviour
{
     public enum VisitTOWN_MODE
     {
        LOOKMODE = 0,
        KEEPERMODE,
       
        Max
     };

     public enum VisitUSER_STATE
     {
         VISITOR = 0,
         FRIEND,


         MAX
     }

    #region System

    private static VisitTownMaster s_instance;

    public VisitTOWN_MODE NowMode;
    public VisitUSER_STATE NowUserState;

    public VisitMainViewController _VisitMainViewController;
    public VisitGameViewController _VisitGameViewController;
	public GameObject _Buildings;

    public List<DefaultBuilding> UserDefaultBuildingScripts = new List<DefaultBuilding>();

    public static VisitTownMaster Instance
    {
        get
        {
            // If the scene has no VisitTownMaster, this returns null and the search runs again on
            // the next access.
            if (null == s_instance)
            {
                s_instance = FindObjectOfType(typeof(VisitTownMaster)) as VisitTownMaster;
            }

            return s_instance;
        }
    }
        #endregion

    public GameObject WarnningMessageBox;
    public UILabel WarnningMessage;

    void Start()
    {

        OffWarnningMessageBox();
        // The list is cleared before loading, so it holds only the buildings placed by this load.
        UserDefaultBuildingScripts.Clear();

		// 상태 설정
		SettingUserState();
        // 로컬 타운 데이터 로드하여 배치
        LoadingBuildingFromData();
        // Plays the AudioSource on this object if there is one.
        if (audio != null)
        {
            audio.Play();
        }
    }

    // <summary> 상태 값 설정 </ summary>
    void SettingUserState()
    {
		// NowUserState switches to FRIEND only when the visited nickname matches a friend whose
		// state is FRIEND_MADE. With no match it keeps the value it already had. The loop does not
		// break, so later entries are still scanned.
		foreach(WD_Struct.FriendInfo Info in UserDataManager.Instance.MyFriendList.elementVector)
		{
			if(UserDataManager.Instance.VisitUser.VisitUserNickName == Info.m_UserNick
				&& Info.m_eState == WD_Define.FRIEND_STATE.FRIEND_MADE)
			{
				NowUserState = VisitUSER_STATE.FRIEND;
			}
		}
    }

	/// <summary>
	/// 타운레벨에 의존하는 데이터의 경우 순서에 대해 불안요소가 있으므로 미리 레벨을 얻는다.
	/// </summary>
	/// <returns></returns>
	int GetTownLevel()
	{
		// Returns the level of the first city hall found, so a city hall at level 3 gives 3. With
		// no building list or no city hall it returns 1.
		if ( UserDataManager.Instance.VisitUser.VisitUserBuildingList != null )
		{
			foreach ( WD_Struct.VisitBuildingInfo Info in UserDataManager.Instance.VisitUser.VisitUserBuildingList.elementVector)
			{
				if( TableManager.GetBuildingBase((int)(TableManager.GetBuildingInfo(Info.m_nBuildingIndex).BaseBuilding_Index)).BuildingType == WD_Define.BUILDING_TYPE.BT_CITYHALL.ToString() )
				{
					return TableManager.GetBuildingInfo(Info.m_nBuildingIndex).BuildingLevel;
				}
			}
		}
		return 1;
	}

	void LoadingBuildingFromData()
	{
		foreach ( WD_Struct.VisitBuildingInfo Info in UserDataManager.Instance.VisitUser.VisitUserBuildingList.elementVector)
		{
			SettingLoadBuilding(Info);
		}

		// 비용 보여줄 놈들은 이제 다 로딩되었으님까 
		TileLayerHelper.Instance.ReloadObstacles(false,true);
		// Obstacles are reloaded only after every building is placed, and then each collider is
		// set back to its original size.
		for(int i = 0; i < UserDefaultBuildingScripts.Count ; ++i)
		{
			UserDefaultBuildingScripts[i].ChangeColliderToOriginSize();
		}
	}
    
    // <summary> 명시되어지는 건물 상태 값에 맞게 배치 </ summary>
    public void SettingLoadBuilding(WD_Struct.VisitBuildingInfo _building)
    {
		 // 1. 빌딩오브젝트 받아오고
		GameObject tempt = BuildingManager.Instance.GetPrefabByIndex(_building.m_nBuildingIndex);
        //Unity Editor 상으로 Scene View에 건물 그대로 배치
        GameObject tempObj = Instantiate(tempt, TileLayerHelper.Instance.WorldNormalize(_building.m_stPos), tempt.transform.rotation) as GameObject;

        // A prefab without DefaultBuilding is still placed, renamed and parented. It gets no
        // setup, though, and is not added to UserDefaultBuildingScripts.
        DefaultBuilding Script = tempObj.GetComponent<DefaultBuilding>();
        if (Script != null)
        {
            Script.TableIndex = _building.m_nBuildingIndex;
            Script.ChangeState(_building.m_eBuildingState);

			// MirrorType is set before CheckMirrorRotate runs below.
			Script.MirrorType = _building.m_eMirror;

			// A building index missing from the table is only logged, and setup continues.
			if(false == TBL.WD_Building.BuildingInfo.map.ContainsKey( _building.m_nBuildingIndex ))
			{
				ReaLDebug.Log("Error: Not Find " + _building.m_nBuildingIndex);
			}

			// base로 부터 mirror 타입 및 회전 시작
            Script.CheckMirrorRotate();
            Script.AlreadyBuildOn = true;   // 이미 지어져있는 정보 저장

            // Collect Building Control
            if (tempObj.GetComponent<CollectBuilding>() != null)
            {
                tempObj.GetComponent<CollectBuilding>().IsStart = false;
            }
			//  Birth 함수가 임의로 추가되어 문제가 생기는 부분이므로 호출
			Script.Birth();
        }
        //생성된 오브젝트 이름 바꾸기
        tempObj.name = tempt.name;
		//건물 오브젝트 아래 자식으로 설정하기
		tempObj.transform.parent = _Buildings.transform;
		// 각 오브젝트별 스크립트 가지고 있는것들 
        if (Script != null)
            UserDefaultBuildingScripts.Add(Script);
    }

    /// <summary>
	///  경고메시지
    /// </summary>
    public void OffWarnningMessageBox()
    {
        WarnningMessageBox.SetActive(false);
    }
    public void OnWarnningMessage(string Message)
    {
        if (WarnningMessageBox != null)
        {
            WarnningMessage.color = Color.red;
            WarnningMessage.text = Message;
            // The tweens are reset before the box is activated and played. A new message therefore
            // restarts the fade and slide from the beginning, even while an earlier one is still
            // showing.
            WarnningMessageBox.GetComponent<TweenAlpha>().Reset();
			WarnningMessageBox.GetComponent<TweenPosition>().Reset();
			
			WarnningMessageBox.SetActive(true);
            WarnningMessageBox.GetComponent<TweenAlpha>().Play(true);
			WarnningMessageBox.GetComponent<TweenPosition>().Play(true);
        }
    }

	public void OnNoticeMessage(string Message)
	{
		if (WarnningMessageBox != null)
		{
			// This uses the same box as warnings: white text marks a notice, where warnings use
			// red.
			WarnningMessage.color = Color.white;
			WarnningMessage.text = Message;
			WarnningMessageBox.GetComponent<TweenAlpha>().Reset();
			WarnningMessageBox.GetComponent<TweenPosition>().Reset();
			
			WarnningMessageBox.SetActive(true);
			WarnningMessageBox.GetComponent<TweenAlpha>().Play(true);
			WarnningMessageBox.GetComponent<TweenPosition>().Play(true);
		}
	}
}
