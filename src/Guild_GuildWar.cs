/*
 * Drives the guild war screen in the town UI. It shows our guild and its matched opponent, counts
 * down the ready time, and opens the enemy camp, stage detail, battle history and matching-fail
 * reward views. It also starts a guild war battle. Most entry points first check how old
 * GuildManager's cached war info is. If it is stale, they call ReqGuildWarInfo with a
 * GUILDWAR_CLICK_TYPE, and the ACK stores the reply in GuildManager before the matching handler
 * opens the requested view. IsMatching, set by those handlers, switches the per-frame countdown
 * between the matched and not-matched display.
 */
using System;
using System.Net.Sockets;
using UnityEngine;

using ReaL;
using ReaLNetwork;
using System.Collections.Generic;

/// <summary>
/// 길드전
/// </summary>
public class Guild_GuildWar : MonoBehaviour
{
    /// <summary>
    /// Tells ReqGuildWarInfo which view to build once the info ACK arrives. BATTLE_TAB, GOTO_CAMP,
    /// STAGE_CHOICE and STATISTIC_TAB each have a handler, and GOTO_BATTLE matches a branch with no
    /// body. NONE and MAX have no branch, so passing them only refreshes the stored request time.
    /// </summary>
    public enum GUILDWAR_CLICK_TYPE
    { 
        NONE,

        BATTLE_TAB,             //전투 탭 열릴때
        GOTO_CAMP,              //전투 캠프로 갈때
        STAGE_CHOICE,           //스테이지 선택 할때
        STATISTIC_TAB,          //통계 탭 열릴때
        GOTO_BATTLE,            //전투 시작 할때

        MAX
    }

    /// <summary>
    /// Chooses what CheckGuildWarTime does each frame: true runs the countdown, false re-applies
    /// the not-matched display. The info handlers set it true for the BEGIN and DEFAULTWIN states
    /// and false for any other state, except ClickStatistics, which only sets it on BEGIN.
    /// </summary>
    public bool IsMatching = false;
	public Guild_EnemyCampView _Guild_EnemyCampView;
	public UILabel Label_Ready;
    /// <summary>
    /// Seconds the cached war info counts as fresh, measured from
    /// GuildManager.GuildWarInfoLastRequestTime. At 30, an answer received 45 seconds ago makes
    /// InitGuildWar, OpenEnemyGuildCamp and SelectEnemyCamp ask the server again. One received 10
    /// seconds ago is reused as it is.
    /// </summary>
    public int GuildWarInfoRequestDelayTime = 30;

	public UIDraggableCamera CampCameraDraggable;
    public UIViewport CampCameraViewport;
    public Transform TopLeft;
    public Transform BottomRight;
    public SpringPosition CampCameraSpringPosition;
    /// <summary>
    /// Full width of the camp map; together with ScreenPadding it limits how far the camera spring
    /// may move, see PosEndRight in Start.
    /// </summary>
    public float MapWidth = 6000.0f;
	public float ScreenWidthHalf;
	public float ScreenPadding = 88.0f;
	/// <summary>
	/// Camera x the spring moves to for the right end, and its negation for the left end; it stays
	/// 0 when Start skips its setup block.
	/// </summary>
	public float PosEndRight;

    //길드전 참가 중
    public UILabel Label_MyGBP;
    public UILabel Label_MyGuildName;
    public UILabel Label_MyGP;
    public UISprite Spr_MyEmblemBG;
    public UISprite Spr_MyEmblemFrame;
    public UISprite Spr_MyEmblemMark;
    public UISprite Spr_MyEmblemNation;
    public UIImageButton Btn_GuildBattleStart;
    public UIImageButton Btn_EnemyGuildWatch;

    public GameObject Obj_EnemyNotMatch;
    public GameObject Obj_EnemyMatched;
    public UILabel Label_EnemyGBP;
    public UILabel Label_EnemyGuildName;
    public UILabel Label_EnemyGP;
    public UISprite Spr_EnemyEmblemBG;
    public UISprite Spr_EnemyEmblemFrame;
    public UISprite Spr_EnemyEmblemMark;
    public UISprite Spr_EnemyEmblemNation;

    public GameObject Obj_GuildCamp;
    public GameObject Obj_BattleResult;
    public GameObject Obj_BattleResultNoList;
    public GameObject Obj_BattleDetail;
    public GameObject Obj_EnemyCampDetail;

    public GameObject Obj_GuildBattleResultListItem;
    public UIGrid Grid_BattleResult;
    public Color32 Color_BattleResultWin;
    public Color32 Color_BattleResultLose;
    public Color32 Color_BattleResultDraw;
    public Color32 Color_BattleResultDefaultWin;

    public GameObject Obj_GuildBattleDetailListItem;
    public UIGrid Grid_GuildBattleDetail;

    public GameObject Obj_EnemyCampDetailListItem;
    public UIGrid Grid_EnemyCampDetail;

    public Guild_BattleDetailLogView _Guild_BattleDetailLogView;

    public UILabel Label_AttackChanceCount;

    public UILabel Label_EnemyCampMyGuildMyGP;
    public UILabel Label_EnemyCampEnemyGuildMyGP;

    public DateTime StartDate = new DateTime(2017, 4, 19, 16, 10, 59);
    public DateTime EndDate = new DateTime(2017, 4, 26, 16, 10, 59);
    /// <summary>
    /// Stage index the next AttackCamp uses. SelectEnemyCamp writes it when the cache is fresh, and
    /// StageChoiceGuildWarInfo writes it after a refresh.
    /// </summary>
    public int SelectCampIndex = 0;

    //길드전 매칭 실패
    public GameObject Obj_GuildMatchingFail;
    public UIImageButton ImageButton_Reward;
    public UISprite Spr_MyEmblemBG_MatchingFail;
    public UISprite Spr_MyEmblemFrame_MatchingFail;
    public UISprite Spr_MyEmblemMark_MatchingFail;
    public UISprite Spr_MyEmblemNation_MatchingFail;
    public UILabel Label_MyGPInfo_MatchingFail;
    public UILabel Label_RewardGold_MatchingFail;
    public UILabel Label_RewardMana_MatchingFail;
    public UILabel Label_RewardSoul_MatchingFail;
    public UILabel Label_RewardHonor_MatchingFail;
    public GameObject Obj_MatchingFailRemainNoticeWindow;


    public GameObject Obj_GuildWarGuide;

    private void Awake()
    {
    }

    private void Start()
    {
        // Sizes the camp camera area from the current screen, and only when both the viewport and
        // TownMaster exist. The screen width is read once here, so a later change in width is not
        // picked up.
        if (CampCameraViewport != null && TownMaster.Instance != null)
        {
            ScreenWidthHalf = Screen.width * 0.5f;

            // TopLeft and BottomRight span the full screen width centred on zero, from the top
            // edge down to zero height.
            TopLeft.localPosition = new Vector3(-ScreenWidthHalf, Screen.height, 0);
            BottomRight.localPosition = new Vector3(ScreenWidthHalf, 0, 0);

            // The viewport renders through the camera found on the town UI view object.
            CampCameraViewport.sourceCamera = TownMaster.Instance.TownMainView.UIViewCamera.GetComponent<Camera>();

            // With MapWidth 6000, ScreenPadding 88 and a 1280 pixel wide screen, half the screen
            // is 640 and the right end is 3000 - 640 - 88 = 2272.
            PosEndRight = (MapWidth * 0.5f) - ScreenWidthHalf - ScreenPadding;
        }
        // Clears the request guard so the first ReqGuildWarInfo from this component is not
        // skipped.
        IsServerRequest = false;
    }

    private void LateUpdate()
    {
        CheckGuildWarTime();
    }

    //길드전 캠프 초기 세팅
    public void InitGuildWar()
    {
        // Own guild labels are filled from the cache first, so the tab shows values while a
        // request is still pending.
        SettingMyGuildInfo();

        // The first call on this component always asks the server. Later calls ask only once
        // GuildWarInfoRequestDelayTime seconds have passed since the last answer; otherwise the
        // cached view stays as it is.
        if (bFirstWarInfoReq == false)
        {
            ReqGuildWarInfo(GUILDWAR_CLICK_TYPE.BATTLE_TAB, -1);
            bFirstWarInfoReq = true;
        }
        else
        {
            if ((DateTime.Now - GuildManager.Instance.GuildWarInfoLastRequestTime).TotalSeconds >= GuildWarInfoRequestDelayTime)
            {
                ReqGuildWarInfo(GUILDWAR_CLICK_TYPE.BATTLE_TAB, -1);
            }
        }      
    }

    //길드전 캠프 초기 세팅
    public void InitGuildWarDirect()
    {
        // Same as InitGuildWar but never contacts the server; only the own guild labels are
        // refreshed from GuildManager.
        SettingMyGuildInfo();
    }

    private float RemainTime = 0.0f;
    private float RealRemainTime = 0.0f;
    private float StartTime = 0.0f;

    /// <summary>
    /// Per instance, so a newly created component requests on its first InitGuildWar even while
    /// GuildManager's cache is still fresh.
    /// </summary>
    private bool bFirstWarInfoReq = false;

    //전투 준비 남은시간 체크
    public void CheckGuildWarTime()
    {
        if (IsMatching)
        {
            if (GuildManager.Instance != null)
            {
                // Remaining seconds are the server's figure minus the time since that answer
                // arrived. With m_nRemainSec 3600 and the answer 100.5 seconds old, this gives
                // 3499.5. The clamp below keeps the label from showing a negative time.
                RemainTime = (float)(GuildManager.Instance.NowGuilWarInfo.m_nRemainSec - (DateTime.Now - GuildManager.Instance.GuildWarInfoLastRequestTime).TotalSeconds);

                if (RemainTime <= 0.0f)
                    RemainTime = 0.0f;

                Label_Ready.text = TownMaster.Instance.SecondToViewTime(RemainTime);
            }
        }
        else
        {
            // Runs every frame while not matched, re-disabling both buttons and resetting the
            // ready label each time.
            SetNotMatching();
        }
    }

    private void SetMatching()
    {
        // Shows the opponent panel and enables the battle start and enemy watch buttons. The label
        // is seeded with the full server time, and CheckGuildWarTime overwrites it from the next
        // LateUpdate using elapsed time.
        Obj_EnemyMatched.SetActive(true);
        Obj_EnemyNotMatch.SetActive(false);

        Btn_GuildBattleStart.isEnabled = true;
        Btn_EnemyGuildWatch.isEnabled = true;

        Label_Ready.text = TownMaster.Instance.SecondToViewTime(GuildManager.Instance.NowGuilWarInfo.m_nRemainSec);

        RemainTime = GuildManager.Instance.NowGuilWarInfo.m_nRemainSec;
    }

    private void SetNotMatching()
    {
        // Reverse of SetMatching: hides the opponent panel, disables both buttons and puts a fixed
        // table string in the ready label.
        Obj_EnemyMatched.SetActive(false);
        Obj_EnemyNotMatch.SetActive(true);

        Btn_GuildBattleStart.isEnabled = false;
        Btn_EnemyGuildWatch.isEnabled = false;

        Label_Ready.text = TableManager.GetETCString(350002975, eRegionCode.NONE);
    }

    //내 길드 정보 세팅
    public void SettingMyGuildInfo()
    {
        // The battle point total is shown only when GuildManager exists and the total is above
        // zero; a zero or negative total shows "0".
        if (GuildManager.Instance != null && GuildManager.Instance.NowGuilWarInfo.m_nTotPoint > 0)
        {
            Label_MyGBP.text = TownMaster.Instance.NumberFormatConverter(GuildManager.Instance.NowGuilWarInfo.m_nTotPoint);
        }
        else
        {
            Label_MyGBP.text = "0";
        }

        Label_MyGuildName.text = GuildManager.Instance.MyGuildDetailInfo.m_szName;

        // Guild point is written with plain ToString, while SettingEnemyGuildInfo later formats it
        // with NumberFormatConverter.
        Label_MyGP.text = GuildManager.Instance.MyGuildDetailInfo.m_nGuildPoint.ToString();

        TownMaster.Instance.SetGuildEmblemImage(ref Spr_MyEmblemBG, ref Spr_MyEmblemMark, ref Spr_MyEmblemFrame, ref Spr_MyEmblemNation, GuildManager.Instance.MyGuildDetailInfo.m_nEmblem);
    }

    //상대길드 정보 세팅
    public void SettingEnemyGuildInfo(WD_GuildStruct.GuildBattleInfo GuildWarInfo)
    {
        // A null info leaves every label as it was.
        if (GuildWarInfo == null)
        {
            return;
        }

        Label_EnemyGBP.text = TownMaster.Instance.NumberFormatConverter(GuildWarInfo.m_nTargetTotPoint);
        Label_EnemyGuildName.text = GuildWarInfo.m_szTargetGuildName;
        Label_EnemyGP.text = TownMaster.Instance.NumberFormatConverter(GuildWarInfo.m_nTargetTotalGP);
        TownMaster.Instance.SetGuildEmblemImage(ref Spr_EnemyEmblemBG, ref Spr_EnemyEmblemMark, ref Spr_EnemyEmblemFrame, ref Spr_EnemyEmblemNation, GuildWarInfo.m_nTargetEmblem);

        // Also overwrites our own battle point and guild point labels with the war totals from the
        // same info, replacing what SettingMyGuildInfo wrote.
        Label_MyGBP.text = TownMaster.Instance.NumberFormatConverter(GuildWarInfo.m_nTotPoint);
        Label_MyGP.text = TownMaster.Instance.NumberFormatConverter(GuildWarInfo.m_nTotalGP);
    }

    #region Guild_Camp_Logic

    //길드 본부 활성화
    public void OpenGuildCamp()
    {
        if (Obj_GuildCamp != null)
        {
            // The back message naming CloseGuildCamp is registered only when the camp object
            // exists and has just been activated.
            Obj_GuildCamp.SetActive(true);

            if (BackButtonManager.Instance != null)
                BackButtonManager.Instance.AddBackMessage(this.gameObject, "CloseGuildCamp");
        }
    }

    //길드 본부 비활성화
    public void CloseGuildCamp()
    {
        if (Obj_GuildCamp != null)
        {
            Obj_GuildCamp.SetActive(false);
        }

        // When chat is in the CT_MAINCHAT state, ClickChatMenu toggles it. The same check runs on
        // each path that opens the camp.
        if (ChatController.Instance.ChatState == ChatController.CHATSTATE.CT_MAINCHAT)
        {
            ChatController.Instance.ClickChatMenu();
        }
    }

    //적 길드 배틀 캠프 활성화
    public void OpenEnemyGuildCamp()
    {
        // A stale cache triggers a refresh, and GoToCampGuildWarInfo then builds and opens the
        // camp when the answer arrives. Fresh data builds the camp from GuildManager at once.
        if ((DateTime.Now - GuildManager.Instance.GuildWarInfoLastRequestTime).TotalSeconds >= GuildWarInfoRequestDelayTime)
        {
            ReqGuildWarInfo(GUILDWAR_CLICK_TYPE.GOTO_CAMP, -1);
        }
        else
        {
            SettingEnemyCamp();
            OpenGuildCamp();

            if (ChatController.Instance.ChatState == ChatController.CHATSTATE.CT_MAINCHAT)
            {
                ChatController.Instance.ClickChatMenu();
            }
        }
    }

    public void OpenEnemyGuildCampDirect()
    {
        // Opens the camp from the cache with no age check, otherwise the same steps as the fresh
        // branch of OpenEnemyGuildCamp.
        SettingEnemyCamp();
        OpenGuildCamp();

        if (ChatController.Instance.ChatState == ChatController.CHATSTATE.CT_MAINCHAT)
        {
            ChatController.Instance.ClickChatMenu();
        }
    }

    //적 길드 정보 세팅
    //배틀 캠프 정보 세팅
    public void SettingEnemyCamp()
    {
        // Without a stage list nothing is drawn; the camp view receives the current war info and
        // the stage list together.
        if (GuildManager.Instance.GuildBattleStageInfoList == null)
            return;

        if(_Guild_EnemyCampView != null)
        {
            _Guild_EnemyCampView.SettingMyEnemyCamp(GuildManager.Instance.NowGuilWarInfo, GuildManager.Instance.GuildBattleStageInfoList);
        }
    }

    //전투 결과 활성화
    public void OpenBattleResult()
    {
        BackButtonManager.Instance.AddBackMessage(this.gameObject, "CloseBattleResult");

        if (GuildManager.Instance != null)
        {
            // Reuses GuildManager's result list while it holds entries. An empty list calls
            // ReqGuildWarLogList instead, whose ACK fills the grid and shows the panel.
            if (GuildManager.Instance.GuildWarResultList.elementVector.Count > 0)
            {
                SettingBattleResultList(GuildManager.Instance.GuildWarResultList);
                Obj_BattleResult.SetActive(true);
                Obj_BattleResultNoList.SetActive(false);
            }
            else
            {
                ReqGuildWarLogList();
            }
        }
    }

    //전투 결과 비활성화
    public void CloseBattleResult()
    {
        Obj_BattleResult.SetActive(false);
    }

    public void OpenOtherGuildInfo()
    {
        // Requests the opponent's stage info by the target guild name in the current war info; the
        // ACK of ReqOtherGuildInfo then calls SettingOtherGuildInfo.
        ReqOtherGuildInfo(GuildManager.Instance.NowGuilWarInfo.m_szTargetGuildName);
    }

    private void SettingOtherGuildInfo()
    {
        // Draws the opponent's camp from OtherGuildStageInfoList and opens it; without a camp view
        // nothing opens.
        if (_Guild_EnemyCampView != null)
        {
            _Guild_EnemyCampView.SettingOtherEnemyCamp(GuildManager.Instance.NowGuilWarInfo, GuildManager.Instance.OtherGuildStageInfoList);
            OpenGuildCamp();
        }
    }

    public void ClickOtherCampDetailInfo(GameObject go)
    {
        // The clicked object is not read; the view shows the other guild detail it was last set up
        // with.
        _Guild_EnemyCampView.OpenOtherGuildDetailInfo();
    }

    //전투 결과 List Setting
    public void SettingBattleResultList(WD_GuildStruct.GuildBattleInfoList InfoList)
    {
        if (InfoList == null)
            return;

        // Rebuilds the grid from scratch: old rows are removed, one row is made per result, then
        // the grid is repositioned.
        TownMaster.Instance.DeleteGridList(Grid_BattleResult);

        for (int i = 0; i < InfoList.elementVector.Count; ++i)
        {
            GameObject Obj_BattleResult = Instantiate(Obj_GuildBattleResultListItem, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
            GuildBattleResultListItemView _Temp = Obj_BattleResult.GetComponent<GuildBattleResultListItemView>();

            // Without a GuildBattleResultListItemView the method returns at that row, keeping the
            // rows already added and skipping the reposition below.
            if (_Temp == null)
                return;

            // Both guild panels are shown and the default-win panel is hidden by default; only the
            // default-win case below flips them.
            _Temp.Obj_MyGuildInfo.SetActive(true);
            _Temp.Obj_OtherGuildInfo.SetActive(true);

            _Temp.Obj_DefaultWin.SetActive(false);

            // The label text is an NGUI color tag followed by a table string. Win and default win
            // use the same string and tag but different backgrounds. Any state other than the
            // three named ones falls into the last branch.
            if (InfoList.elementVector[i].m_eBattleResult == WD_Define.GUILD_BATTLE_RESULT_STATE.GBRS_WIN)
            {
                _Temp.Label_Result.text = "[FF0000]" + TableManager.GetETCString(350002979);
                _Temp.Spr_BG.color = Color_BattleResultWin;
            }
            else if (InfoList.elementVector[i].m_eBattleResult == WD_Define.GUILD_BATTLE_RESULT_STATE.GBRS_DEFEAT)
            {
                _Temp.Label_Result.text = "[353535]" + TableManager.GetETCString(350002981);
                _Temp.Spr_BG.color = Color_BattleResultLose;
            }
            else if (InfoList.elementVector[i].m_eBattleResult == WD_Define.GUILD_BATTLE_RESULT_STATE.GBRS_DEFAULTWIN)
            {
                _Temp.Label_Result.text = "[FF0000]" + TableManager.GetETCString(350002979);
                _Temp.Spr_BG.color = Color_BattleResultDefaultWin;

                _Temp.Obj_MyGuildInfo.SetActive(false);
                _Temp.Obj_OtherGuildInfo.SetActive(false);
                _Temp.Obj_DefaultWin.SetActive(true);
            }
            else
            {
                _Temp.Label_Result.text = "[47C83E]" + TableManager.GetETCString(350002980);
                _Temp.Spr_BG.color = Color_BattleResultDraw;
            }

            _Temp.Label_GP.text = TownMaster.Instance.NumberFormatConverter(InfoList.elementVector[i].m_nTotalGP);
            // Our guild name comes from the current guild detail, not the result entry, so every
            // row shows the same name.
            _Temp.Label_MyGuildName.text = GuildManager.Instance.GetMyGuildDetailInfo().m_szName;
            _Temp.Label_MyGuildBattlePoint.text = TownMaster.Instance.NumberFormatConverter(InfoList.elementVector[i].m_nTotPoint);
            _Temp.Label_EnemyGuildName.text = InfoList.elementVector[i].m_szTargetGuildName;
            _Temp.Label_EnemyGuildBattlePoint.text = TownMaster.Instance.NumberFormatConverter(InfoList.elementVector[i].m_nTargetTotPoint);

            // Whole days by integer division: 200000 seconds gives 2, and anything under 86400
            // gives 0. The count then replaces %1 in the table string.
            int m_Day = InfoList.elementVector[i].m_nElapsedSec / 86400;
            string strDay = TableManager.GetETCString(350002982);
            strDay = strDay.Replace("%1", m_Day.ToString());

            _Temp.Label_ElapsedTime.text = strDay;

            //Name
            Obj_BattleResult.name = string.Format("{0:D20}", InfoList.elementVector[i].m_nElapsedSec);

            // The parent is set first, so the position and scale below are applied in the grid's
            // local space.
            Obj_BattleResult.transform.parent = Grid_BattleResult.transform;
            Obj_BattleResult.transform.localPosition = new Vector3(0, 0, 0);
            Obj_BattleResult.transform.localScale = new Vector3(1, 1, 1);

            // A UIPanel carried by the prefab is removed so the row's widgets are handled by the
            // grid's panel; Destroy takes effect at the end of the frame.
            if (Obj_BattleResult.GetComponent<UIPanel>() != null)
            {
                Destroy(Obj_BattleResult.GetComponent<UIPanel>());
            }
        }

        // Reposition is called directly as well as flagged, so the layout is updated in this call.
        Grid_BattleResult.repositionNow = true;
        Grid_BattleResult.Reposition();
    }
    #endregion Guild_Camp_Logic
    #region GuildWar_Move_Camp_Logic

    //카메라 오른쪽으로
    public void CampCameraRightEndMove()
    {
        // The spring is disabled while its target changes and enabled again afterwards, so it
        // starts a new move toward the new x. Only x is changed; y and z keep the earlier target.
        CampCameraSpringPosition.enabled = false;

        CampCameraSpringPosition.target.x = PosEndRight;
        CampCameraSpringPosition.enabled = true;
    }

    //카메라 중앙으로
    public void CampCameraCenterMove()
    {
        // Dragging is off while the spring target is replaced and is switched back on once the
        // spring is running again.
        CampCameraDraggable.enabled = false;
        CampCameraSpringPosition.enabled = false;

        CampCameraSpringPosition.target.x = 0;
        CampCameraSpringPosition.enabled = true;
        CampCameraDraggable.enabled = true;
    }

    //카메라 왼쪽으로
    public void CampCameraLeftEndMove()
    {
        CampCameraDraggable.enabled = false;
        CampCameraSpringPosition.enabled = false;

        // Mirror of the right end: with PosEndRight 2272 the target x is -2272.
        CampCameraSpringPosition.target.x = -PosEndRight;
        CampCameraSpringPosition.enabled = true;
        CampCameraDraggable.enabled = true;
    }

    #endregion GuildWar_Move_Camp_Logic

    #region Battle_Detail_Logic

    //상세전투 정보 활성화
    public void OpenBattleDetail(GameObject Btn)
    {
        // The rows are built before the panel is shown and its back message registered.
        SettingBattleDetailList();

        Obj_BattleDetail.SetActive(true);
        BackButtonManager.Instance.AddBackMessage(this.gameObject, "CloseBattleDetail");
    }

    //상세전투 정보 비활성화
    public void CloseBattleDetail()
    {
        Obj_BattleDetail.SetActive(false);
    }

    //상세전투 정보 List Setting
    public void SettingBattleDetailList()
    {
        TownMaster.Instance.DeleteGridList(Grid_GuildBattleDetail);

        // Always five rows, built without any server data; each row's Msg_SelectDetail targets
        // this object.
        for (int i = 0; i < 5; i++)
        {
            GameObject Obj_BattleDetail = Instantiate(Obj_GuildBattleDetailListItem, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
            GuildBattleDetailListItemView _Temp = Obj_BattleDetail.GetComponent<GuildBattleDetailListItemView>();
            _Temp.Msg_SelectDetail.target = this.gameObject;

            string strSetName;

            strSetName = "0000";
            // The custom format "0000" pads the index to four digits, so 3 becomes "0003" and rows
            // keep index order by name.
            strSetName = i.ToString(strSetName);

            Obj_BattleDetail.name = strSetName;

            Obj_BattleDetail.transform.parent = Grid_GuildBattleDetail.transform;
            Obj_BattleDetail.transform.localPosition = new Vector3(0, 0, 0);
            Obj_BattleDetail.transform.localScale = new Vector3(1, 1, 1);

            if (Obj_BattleDetail.GetComponent<UIPanel>() != null)
            {
                Destroy(Obj_BattleDetail.GetComponent<UIPanel>());
            }
        }

        Grid_GuildBattleDetail.repositionNow = true;
        Grid_GuildBattleDetail.Reposition();
    }

    //상세 전투 결과(차트) 활성화
    public void SelectBattleDetailResult(GameObject Btn)
    {
        // Shows the chart view; CloseBattleDetailWindow hides it again.
        _Guild_BattleDetailLogView.gameObject.SetActive(true);
    }

    //상세 전투 결과(차트) 비활성화
    public void CloseBattleDetailWindow()
    {
        _Guild_BattleDetailLogView.gameObject.SetActive(false);
    }
    #endregion Battle_Detail_Logic

    #region EnemyCampDetail_Logic

    //상세 정보 활성화
    public void SelectEnemyCamp(GameObject Btn)
    {
        // Chat is closed first, even when the clicked object has no ButtonObjectController and
        // nothing else happens.
        ChatController.Instance.CloseChat();

        var BtnObjCtrl = Btn.GetComponent<ButtonObjectController>();

        if (BtnObjCtrl != null)
        {
            if ((DateTime.Now - GuildManager.Instance.GuildWarInfoLastRequestTime).TotalSeconds >= GuildWarInfoRequestDelayTime)
            {
                // A stale cache sends the button index along with the request, so
                // StageChoiceGuildWarInfo opens the same stage after the refresh.
                ReqGuildWarInfo(GUILDWAR_CLICK_TYPE.STAGE_CHOICE, BtnObjCtrl.BtnIndex);
            }
            else
            {
                // Fresh data opens the detail at once from the cached stage list and records the
                // index for AttackCamp.
                SelectCampIndex = BtnObjCtrl.BtnIndex;
                SettingEnemyCampDetail(BtnObjCtrl.BtnIndex);

                if (Obj_EnemyCampDetail != null)
                {
                    Obj_EnemyCampDetail.SetActive(true);
                    BackButtonManager.Instance.AddBackMessage(this.gameObject, "CloseEnemyCampDetail");
                }
            }
        }
    }

    //상세 정보 세팅
    public void SettingEnemyCampDetail(int Number)
    {
        if (_Guild_EnemyCampView != null)
        {
            // Number is the clicked button's BtnIndex and reaches the view together with the
            // cached stage list.
            _Guild_EnemyCampView.SettingEnemyCampDetail(Number, GuildManager.Instance.GuildBattleStageInfoList);
        }
    }

    //상세 정보 비활성화
    public void CloseEnemyCampDetail()
    {
        if (Obj_EnemyCampDetail != null)
        {
            Obj_EnemyCampDetail.SetActive(false);
        }
    }

    public void AttackCamp()
    {
        // Stage layout and trigger file names are looked up by SelectCampIndex. Both names travel
        // with the join request to its ACK, where the stage is loaded from them.
        string szTestXML = TableManager.GetGuildWarStageInfo(SelectCampIndex).Xml_Name;
        string szTestTriggerXML = TableManager.GetGuildWarStageInfo(SelectCampIndex).TriggerXml_Name;

        // The join request is sent only when the layout name is non-empty.
        if (szTestXML.Length > 0)
        {
            ReqGuildWarJoin(SelectCampIndex, szTestXML, szTestTriggerXML);
        }
    }

    #endregion EnemyCampDetail_Logic

    #region Game_Guide

    public void OpenGuildWarGuide()
    {
        Obj_GuildWarGuide.SetActive(true);
        BackButtonManager.Instance.AddBackMessage(this.gameObject, "CloseGuildWarGuide");
    }

    public void CloseGuildWarGuide()
    {
        Obj_GuildWarGuide.SetActive(false);
    }
    #endregion Game_Guide

    #region GuildWar_MatchingFail
    public void OpenMatchingFailPopup()
    {
        // The notice window is hidden each time the popup opens, so a notice from an earlier claim
        // attempt is cleared.
        Obj_GuildMatchingFail.SetActive(true);
        Obj_MatchingFailRemainNoticeWindow.SetActive(false);

        int gold, mana, soul, honor;
        int getGP = 0;
        // Reward amounts and the guild point gain come from the table, not from the server.
        TableManager.GetGuildMatchingFailReward(out gold, out mana, out soul, out honor, out getGP);

        TownMaster.Instance.SetGuildEmblemImage(ref Spr_MyEmblemBG_MatchingFail, ref Spr_MyEmblemMark_MatchingFail, ref Spr_MyEmblemFrame_MatchingFail, ref Spr_MyEmblemNation_MatchingFail, GuildManager.Instance.MyGuildDetailInfo.m_nEmblem);
        // Shows the current guild point followed by the gain: 1200 points and a gain of 30 show
        // the formatted 1200 then " (+30)".
        Label_MyGPInfo_MatchingFail.text = TownMaster.Instance.NumberFormatConverter(GuildManager.Instance.MyGuildDetailInfo.m_nGuildPoint) + " (+"+getGP.ToString()+")";
        Label_RewardGold_MatchingFail.text = TownMaster.Instance.NumberFormatConverter(gold);
        Label_RewardMana_MatchingFail.text = TownMaster.Instance.NumberFormatConverter(mana);
        Label_RewardSoul_MatchingFail.text = TownMaster.Instance.NumberFormatConverter(soul);
        Label_RewardHonor_MatchingFail.text = TownMaster.Instance.NumberFormatConverter(honor);                                
    }

    public void ClickGuildWarMatchingFailReward()
    {
        int gold, mana, soul, honor;
        int getGP = 0;
        // Reads the same table amounts the popup shows, so the checks below compare against what
        // the player saw.
        TableManager.GetGuildMatchingFailReward(out gold, out mana, out soul, out honor, out getGP);
        
        // Each of gold, mana stone and soul is compared with its GetRemain value, and the first
        // one smaller than its reward opens the notice window and stops. A gold reward of 500 with
        // GetRemainGold at 400 stops here. Honor is not compared.
        if (UserDataManager.Instance.GetRemainGold() < gold)
        {
            Obj_MatchingFailRemainNoticeWindow.SetActive(true);
            return;
        }

        if (UserDataManager.Instance.GetRemainManaStone() < mana)
        {
            Obj_MatchingFailRemainNoticeWindow.SetActive(true);
            return;
        }

        if (UserDataManager.Instance.GetRemainSoul() < soul)
        {
            Obj_MatchingFailRemainNoticeWindow.SetActive(true);
            return;
        }

        // Reached only when all three checks pass.
        ReqGuildWarMatchingFailReward();
    }

    public void ClickGuildWarMatchingFailRewardClose()
    {
        // Closes the notice window without sending any request.
        Obj_MatchingFailRemainNoticeWindow.SetActive(false);
    }

    public void ClickGuildWarMatchingFailRewardForce()
    {
        // Path from the notice window: closes it and sends the reward request without the checks
        // above.
        Obj_MatchingFailRemainNoticeWindow.SetActive(false);
        ReqGuildWarMatchingFailReward();
    }
    #endregion GuildWar_MatchingFail
    #region ServerRequest

    /// <summary>
    /// Guards only ReqGuildWarInfo: set when its request is sent and cleared by its ACK, NAK and
    /// error handlers. A second call while one is pending therefore returns without sending.
    /// </summary>
    private bool IsServerRequest = false;

    public void ReqGuildWarInfo(GUILDWAR_CLICK_TYPE clickType, int selectIndex)
    {
        if (IsServerRequest)
        {
            return;
        }

        AsyncSocket.Send_Process req = delegate(AsyncSocket.Recv_Process recv_proc)
        {
            WD_ProtocolGuild.CGS_GUILD_BATTLEINFO_REQ req_proto = WD_ProtocolGuild.CGS_GUILD_BATTLEINFO_REQ.CreateInstance();

            if (Debug.isDebugBuild)
            {
            }

            // The request carries our own guild name; the indicator is shown and the guard set
            // just before sending.
            req_proto.szGuildName = GuildManager.Instance.GetMyGuildDetailInfo().m_szName;

            if (TownMaster.Instance != null)
            {
                TownMaster.Instance.ShowProcessing(true);
            }

            IsServerRequest = true;
            AsyncSocket.Instance.Send(req_proto, recv_proc);
        };

        AsyncSocket.Recv_Process success = delegate(object protocol)
        {
            // The processing indicator is hidden before the type check, so it goes away for any
            // reply.
            ReaL.Protocol respond = (ReaL.Protocol)protocol;

            if (TownMaster.Instance != null)
            {
                TownMaster.Instance.ShowProcessing(false);
            }

            if (respond.repository_id() == "WD_ProtocolGuild.GSC_GUILD_BATTLEINFO_ACK")
            {
                WD_ProtocolGuild.GSC_GUILD_BATTLEINFO_ACK _receive = respond as WD_ProtocolGuild.GSC_GUILD_BATTLEINFO_ACK;

                if (Debug.isDebugBuild)
                {
                }

                IsServerRequest = false;

                // Stamps the answer time; the freshness checks and the countdown both measure from
                // it.
                GuildManager.Instance.GuildWarInfoLastRequestTime = DateTime.Now;

                // clickType and selectIndex are captured from the call, so the reply builds the
                // view that was asked for.
                if (clickType == GUILDWAR_CLICK_TYPE.BATTLE_TAB)
                {
                    BattleTabGuildWarInfo(_receive);
                }
                else if (clickType == GUILDWAR_CLICK_TYPE.GOTO_CAMP)
                {
                    GoToCampGuildWarInfo(_receive);
                }
                else if (clickType == GUILDWAR_CLICK_TYPE.STAGE_CHOICE)
                {
                    StageChoiceGuildWarInfo(_receive, selectIndex);
                }
                else if (clickType == GUILDWAR_CLICK_TYPE.STATISTIC_TAB)
                {
                    ClickStatistics(_receive);
                }
                else if (clickType == GUILDWAR_CLICK_TYPE.GOTO_BATTLE)
                {

                }
            }

            if (respond.repository_id() == "WD_ProtocolGuild.GSC_GUILD_BATTLEINFO_NAK")
            {
                WD_ProtocolGuild.GSC_GUILD_BATTLEINFO_NAK _receive = respond as WD_ProtocolGuild.GSC_GUILD_BATTLEINFO_NAK;
                if (Debug.isDebugBuild)
                {
                }
                // A NAK clears the guard but leaves the previous request time, so the next
                // freshness check still sees old data and asks again.
                IsServerRequest = false;
                TownMaster.Instance.DetectTownWarnning(_receive.m_wErrorCode, "WD_ProtocolGuild");
            }
        };

        // A network error releases the guard and the indicator and logs the exception.
        AsyncSocket.Error_Process fail = delegate(System.Exception error)
        {
            System.Exception exception = error;
            IsServerRequest = false;

            if (TownMaster.Instance != null)
            {
                TownMaster.Instance.ShowProcessing(false);
            }

            Debug.LogException(exception);
        };

        AsyncSocket.Instance.AsyncProcess(req, success, fail);
    }

    private void CheckmIsBattle()
    {
        for (int i = 0; i < GuildManager.Instance.GuildBattleStageInfoList.elementVector.Count; i++)
        {
        }
    }

    private void BattleTabGuildWarInfo(WD_ProtocolGuild.GSC_GUILD_BATTLEINFO_ACK respond)
    {
        // In the BEGIN state, the handler saves our join count and stores the war info and stage
        // list in GuildManager. It then shows the opponent and the countdown.
        if (respond.kBattleInfo.m_eGuildBattleState == WD_Define.GUILD_BATTLE_STATE.GBS_BEGIN)
        {
            IsMatching = true;

            UserDataManager.Instance.GuildWarMyBattleJoinCount = (int)respond.m_byBattleJoinCount;

            if (GuildManager.Instance != null)
            {
                // Destroy rates are cleared before refilling, so each key is added once. Keys
                // start at 1: three stages give 1, 2 and 3.
                GuildManager.Instance.GuildWarDestroyRates.Clear();

                GuildManager.Instance.NowGuilWarInfo = respond.kBattleInfo;
                GuildManager.Instance.GuildBattleStageInfoList = respond.kList;

                for (int i = 0; i < respond.kList.elementVector.Count; i++)
                {
                    GuildManager.Instance.GuildWarDestroyRates.Add((i + 1), respond.kList.elementVector[i].m_fDestroyRate);
                }

                CheckmIsBattle();
            }
            else
            {
            }

            // Runs outside the GuildManager null check, so the opponent labels are filled from the
            // response itself.
            SettingEnemyGuildInfo(respond.kBattleInfo);
            SetMatching();
        }
        else if (respond.kBattleInfo.m_eGuildBattleState == WD_Define.GUILD_BATTLE_STATE.GBS_DEFAULTWIN)
        {
            IsMatching = true;
            // DEFAULTWIN opens the matching-fail popup, and the reward button is set from
            // m_bDefaultWinRewardFlag.
            OpenMatchingFailPopup();

            // Flag 1 enables the reward button with one sprite for all four states; any other
            // value disables it with the other sprite.
            if (respond.m_bDefaultWinRewardFlag == 1)
            {
                ImageButton_Reward.isEnabled = true;
                ImageButton_Reward.hoverSprite = "Button00";
                ImageButton_Reward.normalSprite = "Button00";
                ImageButton_Reward.pressedSprite = "Button00";
                ImageButton_Reward.disabledSprite = "Button00";
            }
            else
            {
                ImageButton_Reward.isEnabled = false;
                ImageButton_Reward.hoverSprite = "Button03";
                ImageButton_Reward.normalSprite = "Button03";
                ImageButton_Reward.pressedSprite = "Button03";
                ImageButton_Reward.disabledSprite = "Button03";
            }
        }
        else
        {
            // Any other state shows the not-matched display.
            IsMatching = false;
            SetNotMatching();
        }
    }

    private void GoToCampGuildWarInfo(WD_ProtocolGuild.GSC_GUILD_BATTLEINFO_ACK respond)
    {
        // Same state handling as BattleTabGuildWarInfo. In the BEGIN state it then builds and
        // opens the enemy camp and toggles the main chat, as OpenEnemyGuildCamp does with fresh
        // data.
        if (respond.kBattleInfo.m_eGuildBattleState == WD_Define.GUILD_BATTLE_STATE.GBS_BEGIN)
        {
            IsMatching = true;

            UserDataManager.Instance.GuildWarMyBattleJoinCount = (int)respond.m_byBattleJoinCount;

            if (GuildManager.Instance != null)
            {
                GuildManager.Instance.GuildWarDestroyRates.Clear();

                GuildManager.Instance.NowGuilWarInfo = respond.kBattleInfo;
                GuildManager.Instance.GuildBattleStageInfoList = respond.kList;

                for (int i = 0; i < respond.kList.elementVector.Count; i++)
                {
                    GuildManager.Instance.GuildWarDestroyRates.Add((i + 1), respond.kList.elementVector[i].m_fDestroyRate);
                }

                CheckmIsBattle();
            }
            else
            {
            }

            SettingEnemyGuildInfo(respond.kBattleInfo);
            SetMatching();

            SettingEnemyCamp();
            OpenGuildCamp();

            if (ChatController.Instance.ChatState == ChatController.CHATSTATE.CT_MAINCHAT)
            {
                ChatController.Instance.ClickChatMenu();
            }
        }
        else if (respond.kBattleInfo.m_eGuildBattleState == WD_Define.GUILD_BATTLE_STATE.GBS_DEFAULTWIN)
        {
            IsMatching = true;
            OpenMatchingFailPopup();

            if (respond.m_bDefaultWinRewardFlag == 1)
            {
                ImageButton_Reward.isEnabled = true;
                ImageButton_Reward.hoverSprite = "Button00";
                ImageButton_Reward.normalSprite = "Button00";
                ImageButton_Reward.pressedSprite = "Button00";
                ImageButton_Reward.disabledSprite = "Button00";
            }
            else
            {
                ImageButton_Reward.isEnabled = false;
                ImageButton_Reward.hoverSprite = "Button03";
                ImageButton_Reward.normalSprite = "Button03";
                ImageButton_Reward.pressedSprite = "Button03";
                ImageButton_Reward.disabledSprite = "Button03";
            }
        }
        else
        {
            IsMatching = false;
            SetNotMatching();
        }
    }

    private void StageChoiceGuildWarInfo(WD_ProtocolGuild.GSC_GUILD_BATTLEINFO_ACK respond, int selectIndex)
    {
        // Same state handling as BattleTabGuildWarInfo. In the BEGIN state it then records the
        // chosen stage and opens its detail with the back message, as SelectEnemyCamp does with
        // fresh data.
        if (respond.kBattleInfo.m_eGuildBattleState == WD_Define.GUILD_BATTLE_STATE.GBS_BEGIN)
        {
            IsMatching = true;

            UserDataManager.Instance.GuildWarMyBattleJoinCount = (int)respond.m_byBattleJoinCount;

            if (GuildManager.Instance != null)
            {
                GuildManager.Instance.GuildWarDestroyRates.Clear();

                GuildManager.Instance.NowGuilWarInfo = respond.kBattleInfo;
                GuildManager.Instance.GuildBattleStageInfoList = respond.kList;

                for (int i = 0; i < respond.kList.elementVector.Count; i++)
                {
                    GuildManager.Instance.GuildWarDestroyRates.Add((i + 1), respond.kList.elementVector[i].m_fDestroyRate);
                }

                CheckmIsBattle();
            }
            else
            {
            }

            SettingEnemyGuildInfo(respond.kBattleInfo);
            SetMatching();

            // selectIndex is the BtnIndex passed into ReqGuildWarInfo by SelectEnemyCamp.
            SelectCampIndex = selectIndex;
            SettingEnemyCampDetail(selectIndex);

            if (Obj_EnemyCampDetail != null)
            {
                Obj_EnemyCampDetail.SetActive(true);
                BackButtonManager.Instance.AddBackMessage(this.gameObject, "CloseEnemyCampDetail");
            }
        }
        else if (respond.kBattleInfo.m_eGuildBattleState == WD_Define.GUILD_BATTLE_STATE.GBS_DEFAULTWIN)
        {
            IsMatching = true;
            OpenMatchingFailPopup();

            if (respond.m_bDefaultWinRewardFlag == 1)
            {
                ImageButton_Reward.isEnabled = true;
                ImageButton_Reward.hoverSprite = "Button00";
                ImageButton_Reward.normalSprite = "Button00";
                ImageButton_Reward.pressedSprite = "Button00";
                ImageButton_Reward.disabledSprite = "Button00";
            }
            else
            {
                ImageButton_Reward.isEnabled = false;
                ImageButton_Reward.hoverSprite = "Button03";
                ImageButton_Reward.normalSprite = "Button03";
                ImageButton_Reward.pressedSprite = "Button03";
                ImageButton_Reward.disabledSprite = "Button03";
            }
        }
        else
        {
            IsMatching = false;
            SetNotMatching();
        }
    }

    private void ClickStatistics(WD_ProtocolGuild.GSC_GUILD_BATTLEINFO_ACK respond)
    {
        // Same BEGIN handling followed by opening the statistics menu. DEFAULTWIN and other states
        // change nothing here, and IsMatching keeps its previous value.
        if (respond.kBattleInfo.m_eGuildBattleState == WD_Define.GUILD_BATTLE_STATE.GBS_BEGIN)
        {
            IsMatching = true;

            UserDataManager.Instance.GuildWarMyBattleJoinCount = (int)respond.m_byBattleJoinCount;

            if (GuildManager.Instance != null)
            {
                GuildManager.Instance.GuildWarDestroyRates.Clear();

                GuildManager.Instance.NowGuilWarInfo = respond.kBattleInfo;
                GuildManager.Instance.GuildBattleStageInfoList = respond.kList;

                for (int i = 0; i < respond.kList.elementVector.Count; i++)
                {
                    GuildManager.Instance.GuildWarDestroyRates.Add((i + 1), respond.kList.elementVector[i].m_fDestroyRate);
                }

                CheckmIsBattle();
            }
            else
            {
            }

            SettingEnemyGuildInfo(respond.kBattleInfo);
            SetMatching();

            _Guild_EnemyCampView.OpenStatisticsMenu();
        }
    }

    public void ReqGuildWarLogList()
    {
        // Fetches the battle result history. This request has no guard flag and shows no
        // processing indicator.
        AsyncSocket.Send_Process req = delegate(AsyncSocket.Recv_Process recv_proc)
        {
            WD_ProtocolGuild.CGS_GUILD_BATTLEINFO_LIST_REQ req_proto = WD_ProtocolGuild.CGS_GUILD_BATTLEINFO_LIST_REQ.CreateInstance();

            if (Debug.isDebugBuild)
            {
            }

            AsyncSocket.Instance.Send(req_proto, recv_proc);
        };

        AsyncSocket.Recv_Process success = delegate(object protocol)
        {
            ReaL.Protocol respond = (ReaL.Protocol)protocol;

            if (respond.repository_id() == "WD_ProtocolGuild.GSC_GUILD_BATTLEINFO_LIST_ACK")
            {
                WD_ProtocolGuild.GSC_GUILD_BATTLEINFO_LIST_ACK _receive = respond as WD_ProtocolGuild.GSC_GUILD_BATTLEINFO_LIST_ACK;
                if (Debug.isDebugBuild)
                {
                }
                if (GuildManager.Instance != null)
                {
                    // Stored before the grid is built, so OpenBattleResult reuses it on later
                    // opens while it has entries.
                    GuildManager.Instance.GuildWarResultList = _receive.kList;
                    SettingBattleResultList(GuildManager.Instance.GuildWarResultList);
                    Obj_BattleResult.SetActive(true);
                    BackButtonManager.Instance.AddBackMessage(this.gameObject, "CloseBattleResult");

                    // An empty list still opens the result panel, with the no-list marker shown
                    // over the empty grid.
                    if (_receive.kList.elementVector.Count <= 0)
                    {
                        Obj_BattleResultNoList.SetActive(true);
                    }
                    else
                    {
                        Obj_BattleResultNoList.SetActive(false);
                    }
                }
            }

            if (respond.repository_id() == "WD_ProtocolGuild.GSC_GUILD_BATTLEINFO_LIST_NAK")
            {
                WD_ProtocolGuild.GSC_GUILD_BATTLEINFO_LIST_NAK _receive = respond as WD_ProtocolGuild.GSC_GUILD_BATTLEINFO_LIST_NAK;
                if (Debug.isDebugBuild)
                {
                }
                TownMaster.Instance.DetectTownWarnning(_receive.m_wErrorCode, "WD_ProtocolGuild");
            }
        };

        AsyncSocket.Error_Process fail = delegate(System.Exception error)
        {
            System.Exception exception = error;
        };

        AsyncSocket.Instance.AsyncProcess(req, success, fail);
    }

    //길드전 참가 요청
    public void ReqGuildWarJoin(int StageType, string szXMLFile, string szTriggerXML)
    {
        AsyncSocket.Send_Process req = delegate(AsyncSocket.Recv_Process recv_proc)
        {
            WD_ProtocolGuild.CGS_GUILDBATTLE_JOIN_REQ req_proto = WD_ProtocolGuild.CGS_GUILDBATTLE_JOIN_REQ.CreateInstance();

            if (Debug.isDebugBuild)
            {
            }

            // The stage index is narrowed to short for the request field.
            req_proto.m_nStageIndex = (short)StageType;

            AsyncSocket.Instance.Send(req_proto, recv_proc);
        };

        AsyncSocket.Recv_Process success = delegate(object protocol)
        {
            ReaL.Protocol respond = (ReaL.Protocol)protocol;

            if (respond.repository_id() == "WD_ProtocolGuild.GSC_GUILDBATTLE_JOIN_ACK")
            {
                WD_ProtocolGuild.GSC_GUILDBATTLE_JOIN_ACK _receive = respond as WD_ProtocolGuild.GSC_GUILDBATTLE_JOIN_ACK;

                if (Debug.isDebugBuild)
                {
                }

                // Battle setup happens only after the join ACK: the server's building list is kept
                // and the other building list cleared before the stage loads.
                NetBattleData.Instance.BattleGuildBuildingList = _receive.kBDList;

                if (NetBattleData.Instance.BattleBuildingList != null)
                    NetBattleData.Instance.BattleBuildingList.Clear();

                //statck에 쌓이지 않게 현재 있는 stack을 clear
                TerrainManager.Instance.LoadStage(szXMLFile, szTriggerXML, true);

                // Battle type, stage index and attacker flag are set before the scene load below,
                // so the battle scene finds them in NetBattleData.
                NetBattleData.Instance.mBattleType = eBattleType.eBattle_GuildWar;
                EntityMaster.Instance.ArrangeStartedFrame = 0;
                EntityMaster.Instance.WaitArrangeStartFrame = 0;

                NetBattleData.Instance.GuildWarStageIndex = StageType;
                NetBattleData.Instance.IsAttacker = true;

                NetBattleData.Instance.m_AttackerInfo.m_szUserNick = UserDataManager.Instance.GetMyNick();
                NetBattleData.Instance.m_AttackerInfo.m_wLevel = (short)UserDataManager.Instance.GetLevel();
                NetBattleData.Instance.m_AttackerInfo.m_nBattlePoint = UserDataManager.Instance.GetBP();

                // The defender shows the current stage's name, with fixed level, battle point and
                // leader hero values.
                NetBattleData.Instance.m_DefenderInfo.m_szUserNick = TableManager.GetStageName(NetBattleData.Instance.CurrentStage);
                NetBattleData.Instance.m_DefenderInfo.m_wLevel = 1;
                NetBattleData.Instance.m_DefenderInfo.m_nBattlePoint = 0;
                NetBattleData.Instance.m_DefenderInfo.m_nLeaderHeroIndex = 10100001;

                // The scene is loaded last, after every value above is in place.
                LevelLoadManager.SceneType = LoadingSceneType.Loading_BattleStage;
                LevelLoadManager.LoadLevel("NewBattle");
            }

            if (respond.repository_id() == "WD_ProtocolGuild.GSC_GUILDBATTLE_JOIN_NAK")
            {
                WD_ProtocolGuild.GSC_GUILDBATTLE_JOIN_NAK _receive = respond as WD_ProtocolGuild.GSC_GUILDBATTLE_JOIN_NAK;

                if (Debug.isDebugBuild)
                {
                }

                TownMaster.Instance.DetectTownWarnning(_receive.m_wErrorCode, "WD_ProtocolGuild");
            }
        };

        AsyncSocket.Error_Process fail = delegate(System.Exception error)
        {
            System.Exception exception = error;
        };

        AsyncSocket.Instance.AsyncProcess(req, success, fail);
    }

    public void ReqGuildWarMatchingFailReward()
    {
        // Claims the matching-fail reward. The ACK updates user points and honor, logs the change
        // and disables the reward button.
        AsyncSocket.Send_Process req = delegate(AsyncSocket.Recv_Process recv_proc)
        {
            WD_ProtocolGuild.CGS_GUILDBATTLE_DEFAULT_WIN_REQ req_proto = WD_ProtocolGuild.CGS_GUILDBATTLE_DEFAULT_WIN_REQ.CreateInstance();

            if (Debug.isDebugBuild)
            {
            }

            AsyncSocket.Instance.Send(req_proto, recv_proc);
        };

        AsyncSocket.Recv_Process success = delegate(object protocol)
        {
            ReaL.Protocol respond = (ReaL.Protocol)protocol;

            if (respond.repository_id() == "WD_ProtocolGuild.GSC_GUILDBATTLE_DEFAULT_WIN_ACK")
            {
                WD_ProtocolGuild.GSC_GUILDBATTLE_DEFAULT_WIN_ACK _receive = respond as WD_ProtocolGuild.GSC_GUILDBATTLE_DEFAULT_WIN_ACK;

                if (Debug.isDebugBuild)
                {
                }
                WD_Struct.UserDataInfo _prev = UserDataManager.Instance.GetUserData();
                // Honor is read into an int before SetHonor, so the logged gain is new total minus
                // old: 500 before and 650 after logs 150.
                int prevHonor = UserDataManager.Instance.GetUserData().m_nHonorPoint;

                // Server totals replace the local values rather than adding to them.
                UserDataManager.Instance.SetUserPoint(_receive.kTotalPoint, false);
                UserDataManager.Instance.SetHonor((int)_receive.m_nTotalHonorPoint);

                string reason = string.Empty;
                PjwdLogUtility.AssetVariance(_prev, NFreeLogAsset.AssetVarianceType.GuildWar_NotMatchingDefaultWin, reason);
                PjwdLogUtility.GetGuildHonorPoint((int)_receive.m_nTotalHonorPoint, (int)(_receive.m_nTotalHonorPoint - prevHonor));

                TownMaster.Instance.ReflashUserDataView();
                
                ImageButton_Reward.isEnabled = false;
                ImageButton_Reward.hoverSprite = "Button03";
                ImageButton_Reward.normalSprite = "Button03";
                ImageButton_Reward.pressedSprite = "Button03";
                ImageButton_Reward.disabledSprite = "Button03";
				// The child sprite is set directly as well, so the shown image changes along with
				// the state sprites.
				ImageButton_Reward.GetComponentInChildren<UISprite>().spriteName = "Button03";
            }

            if (respond.repository_id() == "WD_ProtocolGuild.GSC_GUILDBATTLE_DEFAULT_WIN_NAK")
            {
                WD_ProtocolGuild.GSC_GUILDBATTLE_DEFAULT_WIN_NAK _receive = respond as WD_ProtocolGuild.GSC_GUILDBATTLE_DEFAULT_WIN_NAK;

                if (Debug.isDebugBuild)
                {
                }

                TownMaster.Instance.DetectTownWarnning(_receive.m_wErrorCode, "WD_ProtocolGuild");
            }
        };

        AsyncSocket.Error_Process fail = delegate(System.Exception error)
        {
            System.Exception exception = error;
        };

        AsyncSocket.Instance.AsyncProcess(req, success, fail);
    }

    //다른 길드의 길드전 정보
    public void ReqOtherGuildInfo(string szOtherGuildName)
    {
        AsyncSocket.Send_Process req = delegate(AsyncSocket.Recv_Process recv_proc)
        {
            WD_ProtocolGuild.CGS_OTHER_GUILD_BATTLEINFO_REQ req_proto = WD_ProtocolGuild.CGS_OTHER_GUILD_BATTLEINFO_REQ.CreateInstance();

            if (Debug.isDebugBuild)
            {
            }

            // Asks by guild name; OpenOtherGuildInfo passes the current opponent's name.
            req_proto.szGuildName = szOtherGuildName;

            AsyncSocket.Instance.Send(req_proto, recv_proc);
        };

        AsyncSocket.Recv_Process success = delegate(object protocol)
        {
            ReaL.Protocol respond = (ReaL.Protocol)protocol;

            if (respond.repository_id() == "WD_ProtocolGuild.GSC_OTHER_GUILD_BATTLEINFO_ACK")
            {
                WD_ProtocolGuild.GSC_OTHER_GUILD_BATTLEINFO_ACK _receive = respond as WD_ProtocolGuild.GSC_OTHER_GUILD_BATTLEINFO_ACK;

                if (Debug.isDebugBuild)
                {
                }

                if (GuildManager.Instance != null)
                {
                    // The other guild's stage list and destroy rates are kept apart from our own
                    // war data. Rates are keyed from 1 like GuildWarDestroyRates, and the camp is
                    // then drawn from them.
                    GuildManager.Instance.OtherGuildStageInfoList = _receive.kList;
                    GuildManager.Instance.OtherGuildDestroyRates.Clear();
                    for (int i = 0; i < _receive.kList.elementVector.Count; i++)
                    {
                        GuildManager.Instance.OtherGuildDestroyRates.Add((i + 1), _receive.kList.elementVector[i].m_fDestroyRate);
                    }
                    SettingOtherGuildInfo();
                }
                else
                {
                }
            }

            if (respond.repository_id() == "WD_ProtocolGuild.GSC_OTHER_GUILD_BATTLEINFO_NAK")
            {
                WD_ProtocolGuild.GSC_OTHER_GUILD_BATTLEINFO_NAK _receive = respond as WD_ProtocolGuild.GSC_OTHER_GUILD_BATTLEINFO_NAK;
                if (Debug.isDebugBuild)
                {
                }
                TownMaster.Instance.DetectTownWarnning(_receive.m_wErrorCode, "WD_ProtocolGuild");
            }
        };

        AsyncSocket.Error_Process fail = delegate(System.Exception error)
        {
            System.Exception exception = error;
        };

        AsyncSocket.Instance.AsyncProcess(req, success, fail);
    }
    #endregion ServerRequest
}
