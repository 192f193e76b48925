/*
 * Drives the defender's side of a real-time PvP invasion of the player's town, from the
 * wait-arrange and arrange phases through play to the final result panel. Server state changes
 * come in through OnStateChange, which records mBattleState, shows the matching search button and
 * notice (through TownMaster when it exists, directly otherwise) and resets mRealBattleTime so
 * that Update can redraw a countdown once per real second. Protocols that arrive before the player
 * joins are buffered in List_Protocols, with their sequence numbers kept in Dic_Sequences. On
 * joining, the first join asks the server for a load-complete, and any later join replays the
 * buffer into NetBattleData. Initialize resets all of this, and the resource helpers subtract the
 * PvP-reserved amounts whenever UserDataManager.Existed is nonzero.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// One board survives scene loads through the static mInstance; a second copy removes its own
/// hierarchy in Awake.
/// </summary>
public class DefenceBattleBoard : MonoBehaviour {
    /// <summary>
    /// Root object destroyed when a duplicate board awakes, so the duplicate's whole prefab goes
    /// rather than just this component.
    /// </summary>
    public GameObject TopParent;
    
    /// <summary>
    /// Starts at eState_Max until Initialize sets eState_WaitArrange; Update treats any state other
    /// than Arrange and Playing as the wait-arrange countdown.
    /// </summary>
    public eBattleState	mBattleState = eBattleState.eState_Max;
	[System.NonSerialized][HideInInspector] public int		mBattleTime;
	
	public Camera Camera_DefenceBattle;
	
    public AudioClip				Clip_Invasion;
	public GameObject				Obj_Loading;
	
	public GameObject				Obj_BattleResult;
	public GameObject				Obj_BattleResultWin;
	public GameObject				Obj_BattleResultDefeat;
	public UILabel					Label_ResultTime;
	public UILabel					Label_ResultRate;
	public UILabel					Label_ResultGold;
	public UILabel					Label_ResultMana;
	public UILabel					Label_ResultSoul;
	public UISprite					Spr_ResultSoul;

    /// <summary>
    /// Zeroed on every call to Show, whether showing or hiding.
    /// </summary>
    [System.NonSerialized][HideInInspector] public int    StartArrangeTime;

	/// <summary>
	/// Mirrors the flag passed to the most recent Show call.
	/// </summary>
	[System.NonSerialized][HideInInspector] public bool	IsShowDefenceBatleBoard;
	/// <summary>
	/// Buffered server protocols in arrival order, replayed by LoadFromSavedData; Initialize,
	/// ClearProtocols and SettingForReconnect all empty it.
	/// </summary>
	[HideInInspector] public List<ReaL.Protocol>	List_Protocols = new List<ReaL.Protocol>();
	/// <summary>
	/// Used as a set of seen sequence numbers (key and value are equal); AddProtocol fills it and
	/// IsExistTurnData queries it.
	/// </summary>
	[HideInInspector] public Dictionary<int,int>	Dic_Sequences = new Dictionary<int, int>();

	/// <summary>
	/// Toggled by the folding button and forced false whenever the board is hidden or initialized.
	/// </summary>
	private bool	bIsShow;
	/// <summary>
	/// True once the player has chosen to enter the battle; Show(true) and Initialize clear it, and
	/// IsJoin returns true immediately while it is set.
	/// </summary>
	private bool	bIsJoin;
	
	/// <summary>
	/// Makes the invasion clip play once per Initialize cycle, even if Show(true) is called
	/// repeatedly.
	/// </summary>
	private bool	bPlayAudioClip;
	/// <summary>
	/// Guards LoadBattleState so the state request goes out once until Initialize clears it.
	/// </summary>
	private bool	IsLoadBattleState;
	
	/// <summary>
	/// Realtime value treated as the start of the current phase; OnStateChange shifts it back by
	/// the server tick difference, and Update measures elapsed time from it.
	/// </summary>
	private float	mRealBattleTime;
	/// <summary>
	/// Time of the last label refresh, used to throttle Update to one pass per real second.
	/// </summary>
	private float	mPrevUpdateTime;
	
	private bool	bIsStartMessage = false;
	
	/// <summary>
	/// Chooses between asking the server for load-complete (true) and replaying List_Protocols
	/// (false) on the next join.
	/// </summary>
	[System.NonSerialized][HideInInspector] public bool	IsFirstJoin = true;
    public Vector3  OriginPosForObjBoard = new Vector3(0, 410f, 0f);

	/// <summary>
	/// Plundered amounts shown on the info board when Show(true) runs; Initialize resets them to
	/// zero.
	/// </summary>
	[System.NonSerialized][HideInInspector] public int     PlunderedGold;
    [System.NonSerialized][HideInInspector] public int     PlunderedMana;
    [System.NonSerialized][HideInInspector] public int     PlunderedSoul;
    [System.NonSerialized][HideInInspector] public bool    IsAttacker;

    private List<DefenceBattleChatMessage>  List_ChatMessage = new List<DefenceBattleChatMessage>();

    public GameObject   WarnningMessageBox;
    public UILabel      WarnningMessage;

    public AudioClip    Clip_StartShow;

    public GameObject   Obj_DefenceSearchBtn_WaitArrange;
	public TweenPosition TweenPos_DefenceSearchBtn_WaitArrange;
    public GameObject   Obj_DefenceSearchBtn_Arrange;
	public TweenPosition TweenPos_DefenceSearchBtn_Arrange;
	public GameObject   Obj_DefenceSearchBtn_Playing;
	public TweenPosition TweenPos_DefenceSearchBtn_Playing;

	public GameObject Obj_DefenceWaitArrangeNotice;
	public TweenAlpha[]   TweenAlpha_DefenceWaitArrangeNotice;
	public bool isPlayArrangeNotice = false;

    public GameObject Obj_DefenceArrangeNotice;
    public UILabel Label_ArrangeNotice;

    /// <summary>
    /// Delay in seconds that each Off...Search coroutine waits before reversing its button's slide
    /// tween.
    /// </summary>
    public float    fTimeBattleSearchBtnShow = 0.5f;

	public GameObject Obj_BattleInfoBoard;
	public UILabel Label_MyLevel;
	public UILabel Label_MyNickName;
	public UILabel Label_AttackerLevel;
	public UILabel Label_AttackerNick;

	public UILabel Label_Time;
	public UILabel Label_DestroyRate; // 파괴율
	public GameObject Obj_Gold;
	public UILabel Label_Gold; // 획득한 자원 - 골드
	public GameObject Obj_Mana;
	public UILabel Label_Mana; // 획득한 자원 - 마나
	public GameObject Obj_Soul;
	public UILabel Label_Soul; // 획득한 자원 - 소울

    /// <summary>
    /// BaseLayer includes the DefenceBattle layer and ChangeLayer leaves it out, so switching masks
    /// shows or hides that layer on Camera_DefenceBattle.
    /// </summary>
    string[] BaseLayer = new string[] { "GUI", "UI", "DefenceBattle" };
    string[] ChangeLayer = new string[] { "GUI", "UI" };

    /// <summary>
    /// Localized words cached from the ETC string table and loaded in both Awake and Start;
    /// GetTimeString appends the minute and second words.
    /// </summary>
    string m_szRemainText = string.Empty;
    string m_szMinute = string.Empty;
    string m_szSecond = string.Empty;

    private static DefenceBattleBoard mInstance = null;
    
    /// <summary>
    /// Keeps the first board awake (or a re-awake of the same one) and marks it DontDestroyOnLoad;
    /// any other copy destroys its TopParent, which Unity carries out at the end of the frame.
    /// </summary>
    private void Awake() {
        if(null == mInstance || mInstance == this) {
            mInstance = this;
            DontDestroyOnLoad(gameObject);
        } else {
            GameObject.Destroy(TopParent);
        }

        m_szRemainText = TableManager.GetETCString(350000099);
        m_szMinute = TableManager.GetETCString(350000119);
        m_szSecond = TableManager.GetETCString(350000120);
    }
    
    /// <summary>
    /// Reloads the cached strings and hides the warning box, both notices and the info board, so a
    /// fresh board starts with none of them visible.
    /// </summary>
    private void Start() {
        m_szRemainText = TableManager.GetETCString(350000099);
        m_szMinute = TableManager.GetETCString(350000119);
        m_szSecond = TableManager.GetETCString(350000120);

	    OffWarnningMessageBox();
        Obj_DefenceWaitArrangeNotice.SetActive(false);
        Obj_DefenceArrangeNotice.SetActive(false);
        Obj_BattleInfoBoard.SetActive(false);

		isPlayArrangeNotice = false;
    }   
    
	public void SetJoinFlag(bool bFlag)
	{
		bIsJoin = bFlag;
	}
	
	// 배틀 보드 초기화
	// 필드 데이터, 토탈 배틀 타임, 배틀 진입 여부 초기화
	public void Initialize(bool Exist = true)
	{		
       	// The state returns to WaitArrange rather than eState_Max, so Update afterwards runs the
       	// wait-arrange countdown branch.
       	mBattleState = eBattleState.eState_WaitArrange;
		bPlayAudioClip = false;
		bIsStartMessage = false;
		
		Obj_BattleResult.SetActive(false);
		Obj_Loading.SetActive(false);

		bIsJoin = false;
		IsLoadBattleState = false;
		mRealBattleTime = 0;
		IsFirstJoin = true;
        List_Protocols.Clear();
        Dic_Sequences.Clear();
		mBattleTime = 0;

		Label_Time.text = string.Empty;
						
		PlunderedGold = 0; 	        
		PlunderedMana = 0;  	    
		PlunderedSoul = 0;

		// Non-null chat entries are detached from their parent and destroyed at once; null entries
		// are skipped.
		for(int i=0; i<List_ChatMessage.Count;i++)
		{
			if(null != List_ChatMessage[i])
			{
                List_ChatMessage[i].transform.parent = null;
				DestroyImmediate(List_ChatMessage[i].gameObject);
			}
		}		

		// Show(false) restores the normal land camera, hides the notices, switches the town BGM
		// when in the town scene and tells TownMaster the invasion ended.
		Show(false);
		// Clearing Existed makes every IsUsable and GetUsable helper below ignore the reserved
		// amounts.
		if (Exist == true)
		{
			UserDataManager.Instance.Existed = 0;
			UserDataManager.Instance.PvPUnusableGold = 0;
			UserDataManager.Instance.PvPUnusableMana = 0;
			UserDataManager.Instance.PvPUnusableSoul = 0;
		}

		bIsShow = false;		
        
        // Resets TownMaster's own defence battle state only when a town is loaded.
        if(null != TownMaster.Instance)
            TownMaster.Instance.InitDefenceBattleState();

        Obj_DefenceSearchBtn_WaitArrange.SetActive(false);
        Obj_DefenceSearchBtn_Arrange.SetActive(false);
        Obj_DefenceSearchBtn_Playing.SetActive(false);

        isPlayArrangeNotice = false;
        Obj_DefenceWaitArrangeNotice.SetActive(false);
        Obj_DefenceArrangeNotice.SetActive(false);
        Obj_BattleInfoBoard.SetActive(false);
    }

    /// <summary>
    /// Returns early when the base mask is already set, so the arrange notice below is reconsidered
    /// only on an actual switch back to BaseLayer.
    /// </summary>
    public void BaseDefenceCameraCullingMask() {
        if(Camera_DefenceBattle.cullingMask == LayerMask.GetMask(BaseLayer))
            return;

        Camera_DefenceBattle.cullingMask = LayerMask.GetMask(BaseLayer);

        // The notice reopens only after wait-arrange, when the player has not dismissed it
        // (isPlayArrangeNotice), no tutorial is running and Existed is exactly 1.
        if(eBattleState.eState_WaitArrange < mBattleState && 
            false == isPlayArrangeNotice && 
            false == GlobalData.Instance.IsTutorialPlaying &&
            1 == UserDataManager.Instance.Existed) {
			string strMessage = TableManager.GetETCString(350001704);
			// Replaces %1 with the attacker's nickname wrapped in NGUI red colour tags.
			strMessage = strMessage.Replace("%1", "[ff0000]" + UserDataManager.Instance.PvPUserNick + "[-]");
            Label_ArrangeNotice.text = strMessage;

            // Deactivating and then activating forces the notice through a fresh enable, so
            // components that react to enabling run again.
            Obj_DefenceArrangeNotice.SetActive(false);
            Obj_DefenceArrangeNotice.SetActive(true);
        }
    }

    /// <summary>
    /// Drops the DefenceBattle layer from the camera; BaseDefenceCameraCullingMask restores it.
    /// </summary>
    public void ChangeDefenceCameraCullingMask() {
        Camera_DefenceBattle.cullingMask = LayerMask.GetMask(ChangeLayer);
    }
	
	/// <summary>
	/// Unlike SettingForReconnect, this clears the sequence set as well as the buffered protocols.
	/// </summary>
	public void ClearProtocols()
	{
        List_Protocols.Clear();
        Dic_Sequences.Clear();
	}

    public void HideBattleResult()
    {
        Obj_BattleResult.SetActive(false);
    }
   
	// (DefenceBattle) 공격자 퇴장 결과 노티
    // 메인 타워 방어
	public void ShowBattleResult(int iTick, WD_Struct.PVPDefenderResultInfo kInfo)
    {        
        if(null != LandCamera.Instance) 
        {
            LandCamera.Instance.ChangeNormalCamera();
        }

		// BGM 재생
		BGMManager.ChangeBGM(BGMType.Town);

		// 서버 전투 상태를 초기화
		if(null != TownMaster.Instance)
			TownMaster.Instance.InitDefenceBattleState();

        Obj_DefenceWaitArrangeNotice.SetActive(false);
        Obj_DefenceArrangeNotice.SetActive(false);
        Obj_BattleInfoBoard.SetActive(false);

		Obj_BattleResult.SetActive(true);
        GlobalData.Instance.IsAfterBattle = true;
        if(kInfo.m_nDestroyRate < 50)
        {
            Obj_BattleResultWin.SetActive(true);
            Obj_BattleResultDefeat.SetActive(false);
            
            // Each tween under the chosen panel is reset before playing, so the animation restarts
            // from its beginning on every result.
            var tweens = Obj_BattleResultWin.GetComponentsInChildren<UITweener>();
            foreach (var t in tweens)
            {
                if (null != t)
                {
                    t.Reset();
                    t.Play();
                }
            }
        }
		else
        {
            Obj_BattleResultWin.SetActive(false);
            Obj_BattleResultDefeat.SetActive(true);

			var tweens = Obj_BattleResultDefeat.GetComponentsInChildren<UITweener>();
            foreach (var t in tweens)
            {
                if (null != t)
                {
                    t.Reset();
                    t.Play();
                }
            }
        }

		string strMessage = TableManager.GetETCString(350003089);
		// Replaces %1 in the localized template with the integer destroy rate.
		strMessage = strMessage.Replace("%1", string.Format("{0}",kInfo.m_nDestroyRate.ToString()));
        Label_ResultRate.text = strMessage;

        Label_ResultGold.text = GameCore.Utility.ConvertToMoneyString(kInfo.m_kAcquireResourceInfo.m_nAcquireGold);
        Label_ResultMana.text = GameCore.Utility.ConvertToMoneyString(kInfo.m_kAcquireResourceInfo.m_nAcquireManaStone);
        Label_ResultSoul.text = GameCore.Utility.ConvertToMoneyString(kInfo.m_kAcquireResourceInfo.m_nAcquireSoul);

        // Elapsed ticks times frame interval gives seconds; for example, 1200 ticks at an interval
        // of 0.05 gives 60 seconds, which GetTimeString renders as 1 minute 0 seconds.
        float fDisTime = (iTick - NetBattleData.Instance.mBattleStartTick) * EntityMaster.Instance.FrameInterval;
		Label_ResultTime.text = "Battle Time : " + GetTimeString(fDisTime);

        // The soul amount and icon stay visible only in the Thailand build.
        if(GlobalData.Instance.mBuildType != BuildType.Thailand) {
            Label_ResultSoul.gameObject.SetActive(false);
            Spr_ResultSoul.gameObject.SetActive(false);
        }
	}
		
	// (DefenceBattle) 버튼 클릭 이벤트들
	public void OnClickCloseButton(GameObject kObject)
	{
        Show(false);
		Initialize();        
		
		Obj_BattleResult.SetActive(false);

        EntityMaster.Instance.ChangeTimeScale(1.0f);
	}

    /// <summary>
    /// Same reset as the close button, followed by opening the TownMainView message box view when a
    /// town is loaded.
    /// </summary>
    public void OnClickShowBattleHistory(GameObject kObject)
    {        
        Show(false);
        Initialize(); 
        Obj_BattleResult.SetActive(false);

        if(null != TownMaster.Instance) {
            TownMaster.Instance.TownMainView.InvokeOpenView(TownMainViewController.ViewType.BT_MessageBox);
        }

        EntityMaster.Instance.ChangeTimeScale(1.0f);
    }

    public void CloseBattleResult()
    {
        Obj_BattleResult.SetActive(false);
    }

    void OnCompleteTween()
	{
    }

    /// <summary>
    /// Returns until at least one real second has passed since the last refresh, so the labels
    /// update about once per second and unscaled by timeScale.
    /// </summary>
    void Update() {
		if(1f > Time.realtimeSinceStartup - mPrevUpdateTime) 
			return;

		mPrevUpdateTime = Time.realtimeSinceStartup;
		float fSecondTime = Time.realtimeSinceStartup - mRealBattleTime;

		// Each branch shows phase length minus time since mRealBattleTime; for example, an arrange
		// phase of 60 seconds entered 15.4 seconds ago shows 44.6, rendered as 44 seconds.
		if(mBattleState == eBattleState.eState_Arrange) {
            fSecondTime = NetBattleData.Instance.BattleArrangableSec - fSecondTime;

            Label_Time.text = TableManager.GetETCString(350000098) + " : [CBFE00]" + GetTimeString(fSecondTime);
		} else if(mBattleState == eBattleState.eStare_Playing) {
			// During a tutorial the playing countdown is blanked instead of shown.
			if(!GlobalData.Instance.IsTutorialPlaying) {
				fSecondTime = NetBattleData.Instance.BattlePlayableSec - fSecondTime;
				Label_Time.text = TableManager.GetETCString(350000099) + " : [CBFE00]" + GetTimeString(fSecondTime);
			} else {
				Label_Time.text = string.Empty;
			}
		}
		else {
			fSecondTime = NetBattleData.Instance.BattleWaitArrangeSec - fSecondTime;			
			
			Label_Time.text = TableManager.GetETCString(350000097) + " : [CBFE00]" + GetTimeString(fSecondTime);
		}
    }

    /// <summary>
    /// Converts seconds to a short localized string: it truncates toward zero and treats zero or
    /// negative input as 0.
    /// </summary>
    string GetTimeString(float Second)
    {
        string strTime = string.Empty;

        int iSec = (int)Second;

        if(Second <= 0) {
            iSec = 0;
        }

		// Under 60 seconds only seconds are shown; otherwise it shows minutes within the hour and
		// the remaining seconds, so 125.7 gives 2 minutes 5 and 3725 gives 2 minutes 5 as well,
		// because whole hours are dropped.
		if(iSec/60 >= 1)
		{
            // PadLeft with width 1 leaves any digit string unchanged, so no padding appears.
            strTime = ((int)iSec % 3600 / 60).ToString().PadLeft(1, ' ') + m_szMinute + " " + ((int)iSec % 3600 % 60).ToString().PadLeft(1, ' ') + m_szSecond;
		}
		else
		{
            strTime = iSec.ToString() + m_szSecond;
		}            

        return strTime;
    }

	/// <summary>
	/// Single entry point for showing and hiding the board; both paths reset the loading overlay
	/// and StartArrangeTime and then notify TownMaster that the invasion started or ended.
	/// </summary>
	public void Show(bool bFlag)
	{
        if(false == bFlag) {
            if(null != LandCamera.Instance) {
                LandCamera.Instance.ChangeNormalCamera();
            }
        }
		
		if(bFlag && null != Clip_StartShow)
            SoundEffectModule.PlayEffect(Clip_StartShow, 0.0f);

		StartArrangeTime = 0;
		Obj_Loading.SetActive(false);		
		
		IsShowDefenceBatleBoard = bFlag;
		
		if(bFlag)
		{
			// Showing the board clears any earlier join, so IsJoin depends again on the player
			// pressing join.
			bIsJoin = false;	// 마을 화면 액션을 취하도록 플래그를 정비 한다
			SetPositionToOriginal();
			
			gameObject.SetActive(true);

			// 배틀 진입을 외면할 경우, 재생 되면 안된다(튜토리얼!!)
			if(!bPlayAudioClip)
			{
                SoundEffectModule.PlayEffect(Clip_Invasion, 0.0f, 1);
				bPlayAudioClip = true;
			}

            Label_MyNickName.text = UserDataManager.Instance.GetMyNick();
			Label_MyLevel.text = UserDataManager.Instance.GetLevel().ToString();
            Label_AttackerNick.text = UserDataManager.Instance.PvPUserNick;
			Label_AttackerLevel.text = UserDataManager.Instance.PVPUserLevel.ToString();

            Label_Gold.text = GameCore.Utility.ConvertToMoneyString(PlunderedGold);
            Label_Mana.text = GameCore.Utility.ConvertToMoneyString(PlunderedMana);
            Label_Soul.text = GameCore.Utility.ConvertToMoneyString(PlunderedSoul);

            // Outside the Thailand build the soul slot is hidden, and gold and mana are moved to
            // fixed local positions to close the gap.
            if(GlobalData.Instance.mBuildType != BuildType.Thailand) {
                Obj_Soul.SetActive(false);
                Obj_Gold.transform.localPosition = new Vector3(-185, 0, 0);
                Obj_Mana.transform.localPosition = new Vector3(-10, 0, 0);
            }

			Label_DestroyRate.text = "0%";
			
			// With a town loaded, the wait-arrange UI appears only when the state is still
			// WaitArrange; without a town it appears unconditionally.
			if(null != TownMaster.Instance) 
			{
				// 마을에서의 상태 변화
				DoWaitArrangeMergeBattleScene();
			}
			else
			{
				// 타운이 아닌 상태 변화
				DoWaitArrangeNotMergeBattleScene();
            }

            // For any state ordered after eState_Arrange in the enum, the camera and music switch
            // straight to battle mode.
            if(eBattleState.eState_Arrange < mBattleState)
            {
                if(null != LandCamera.Instance) 
                {
                    LandCamera.Instance.ChangePvPCamera ();
                }
	            BGMManager.ChangeBGM(BGMType.BattlePlaying_RealtimePvP);
            }

			if(null != TownMaster.Instance) TownMaster.Instance.InvasionStateStart();
		}
		else
		{
			bIsShow = false;
						
			Obj_DefenceWaitArrangeNotice.SetActive(false);
            Obj_DefenceArrangeNotice.SetActive(false);

			// 배틀 진입을 포기할 경우, 배틀 보드 재생 중에 방어 성공을 해버린 경우			
			if(GlobalData.Instance.IsTownScene) {
                if(false == GlobalData.Instance.IsTutorialPlaying)
				    BGMManager.ChangeBGM(BGMType.Town);
                else
                    BGMManager.ChangeBGM(BGMType.TutorialTown);
            }
		    
			if(null != TownMaster.Instance) TownMaster.Instance.InvasionStateEnd();
		}
	}		

	// 마을에서 방어전 대기 상태 UI
	void DoWaitArrangeMergeBattleScene()
	{
		if(eBattleState.eState_WaitArrange == mBattleState)
		{
			TownMaster.Instance.OnDefenceBattleStateChange(mBattleState);

			if(null != TownMaster.Instance.TownMainView)
			{
				if(TownMaster.Instance.TownMainView.NowViewType != TownMainViewController.ViewType.TownMenu ||
					TownMaster.Instance.IsLobbyViewing)
				{
					Obj_DefenceSearchBtn_WaitArrange.SetActive(true);
					TweenPos_DefenceSearchBtn_WaitArrange.Reset();
					TweenPos_DefenceSearchBtn_WaitArrange.Play();
				}
			}

            Obj_DefenceWaitArrangeNotice.SetActive(true);
            for (int i = 0; i < TweenAlpha_DefenceWaitArrangeNotice.Length; i++ )
            {
                TweenAlpha_DefenceWaitArrangeNotice[i].Reset();
                TweenAlpha_DefenceWaitArrangeNotice[i].Play();
            }
		}
    }
	
	// 타운 이 아닌 상태에서 방어전 대기 상태 UI
	void DoWaitArrangeNotMergeBattleScene()
	{
		Obj_DefenceSearchBtn_WaitArrange.SetActive(true);
		TweenPos_DefenceSearchBtn_WaitArrange.Reset();
		TweenPos_DefenceSearchBtn_WaitArrange.Play();

        Obj_DefenceWaitArrangeNotice.SetActive(true);
        for (int i = 0; i < TweenAlpha_DefenceWaitArrangeNotice.Length; i++ )
        {
            TweenAlpha_DefenceWaitArrangeNotice[i].Reset();
            TweenAlpha_DefenceWaitArrangeNotice[i].Play();
        }
    }

	/// <summary>
	/// Every protocol is appended even if its sequence is already known; the sequence is recorded
	/// once, so callers that want to skip duplicates must check IsExistTurnData first.
	/// </summary>
	public void AddProtocol(ReaL.Protocol kProtocol, int iSeq)
	{
        List_Protocols.Add(kProtocol);
        if (!Dic_Sequences.ContainsKey(iSeq))
        {
            Dic_Sequences.Add(iSeq, iSeq);
        }
	}
	
	/// <summary>
	/// Flips bIsShow and passes the new value to ChangeFoldingFlag.
	/// </summary>
	public void OnClickBtnFolding(GameObject kObject)
	{
		bIsShow = !bIsShow;
		ChangeFoldingFlag(bIsShow);
	}
	
	void ChangeFoldingFlag(bool bShow)
	{
	}
	
	void SetPositionToOriginal()
	{
	}

	/// <summary>
	/// Prepares a reconnect: the next join asks the server for load-complete, and the battle-start
	/// flags and frame counters go back to zero; Dic_Sequences is left as it is.
	/// </summary>
	public void SettingForReconnect()
	{
		IsFirstJoin = true;
		List_Protocols.Clear();
		GlobalData.Instance.IsBattleStarted = false;
		GlobalData.Instance.ElaspedTime = 0;
		EntityMaster.Instance.GameStartedFrame = 0;
		EntityMaster.Instance.SetMaxServerFrame(0);
	}


    /// <summary>
    /// The guards run in order: a lost login or network disconnects and stops; the tutorial may
    /// veto; outside the Town scene a popup appears; a non-menu town view, an open lobby or a busy
    /// fishing unit shows a warning and stops.
    /// </summary>
    public void OnClickBtnJoinBattle(GameObject kObject)
    {
		if (!GlobalData.Instance.IsLogin || !AsyncSocket.Instance.IsConnected() || !AsyncSocket.Instance.IsInternetUsable ())
		{
			AsyncSocket.Instance.DoDisconnect ();
			return;
		}

		// The tower attack area is turned off before the tutorial and scene checks, so it goes
		// even when a later guard rejects the join.
		if(null != TownMaster.Instance && null != TownMaster.Instance.TownMainView) 
			TownMaster.Instance.TownMainView._GamePlayViewController.OffTowerAttackArea();

		if(GlobalData.Instance.IsTutorialPlaying && false == MainTutorial.Instance.IsEnableToClickDefenceBattleEnter()) return;

        if(Application.loadedLevelName != "Town")
        {
            CommonPopupView.Instance.ShowWindow(TableManager.GetETCString(350002498), TableManager.GetETCString(350002144), false);
            return;
        }

		if(null != TownMaster.Instance) {
			if(TownMaster.Instance.TownMainView.NowViewType != TownMainViewController.ViewType.TownMenu ||
				TownMaster.Instance.IsLobbyViewing) {
				OnNoticeMessage(TableManager.GetETCString(350002144));
				return;
			}
		}

        if (null != TownMaster.Instance)
        {
            if (ObjectManager.Instance.fishingUnitController.CurrentState != FishingUnitController.eState.FISHING_UNIT_IDLE)
            {
                OnNoticeMessage(TableManager.GetETCString(350002144));
                return;
            }
        }

        // Past the guards the player has committed to entering: net battle data is set for live
        // re-entry, and pending events, turn data and the max server frame are cleared before
        // loading.
        GlobalData.Instance.IsTownScene = false;
        Obj_BattleResult.SetActive(false);
    	
    	bIsJoin = true;	// 마을 화면 액션을 취하도록 플래그를 정비 한다

        NetBattleData.Instance.IsReplayMode = false;
        NetBattleData.Instance.IsReEnterBattle = true;
       

        NetBattleData.Instance.EnableToProcessTurn = false;
        NetBattleData.Instance.StartArrange = false;
        NetBattleData.Instance.NetEventList.Clear();
        NetBattleData.Instance.ClearTurnDataList();
		EntityMaster.Instance.SetMaxServerFrame(0);

        
		// DefenceBattle에서의 마지막 프로토콜 시퀀스 번호보다 1이 큰 시퀀스 번호를 서버에 요구(ReqLoadComplete() 함수와 혼합해서 보자)
		if(IsFirstJoin)
        {
			ReqLoadComplete ();
		}
		else
		{
			LoadFromSavedData();
		}
		
		// Set false after the first join, so every later join replays List_Protocols instead of
		// asking the server again.
		IsFirstJoin = false;
        	
		// 공격 응답 이전 상태로 돌아감, 로딩 화면 출력
		gameObject.SetActive(false);
		Obj_Loading.SetActive(true);
		
		if(null != TownMaster.Instance)
		    TownMaster.Instance.ChangeToTownView();
    }

	// (DefenceBattle) 안드로이드 백키 or 재접속 시 전투 진입
	public void EnterFromLogin(NewLoginViewController kController)
	{

		Obj_DefenceArrangeNotice.SetActive (false);
		Obj_BattleInfoBoard.SetActive (false);

		GlobalData.Instance.IsTownScene = false;
		Obj_BattleResult.SetActive(false);
		
		bIsJoin = true;	// 마을 화면 액션을 취하도록 플래그를 정비 한다
		
		NetBattleData.Instance.IsReplayMode = false;
		NetBattleData.Instance.IsReEnterBattle = true;
		
		NetBattleData.Instance.EnableToProcessTurn = false;
		NetBattleData.Instance.StartArrange = false;
		NetBattleData.Instance.NetEventList.Clear();
		NetBattleData.Instance.ClearTurnDataList();
		EntityMaster.Instance.SetMaxServerFrame(0);
		
		ReqLoadCompleteFromLoginScene (kController);
		
		IsFirstJoin = false;
		
		// 공격 응답 이전 상태로 돌아감, 로딩 화면 출력
		gameObject.SetActive(false);
		Obj_Loading.SetActive(true);

		Obj_DefenceSearchBtn_WaitArrange.SetActive(false);
		Obj_DefenceSearchBtn_Arrange.SetActive(false);
		Obj_DefenceSearchBtn_Playing.SetActive(false);
	}
	
	// (DefenceBattle)
	void LoadFromSavedData()
	{
		EntityMaster.Instance.InitializeTime();
		NetBattleData.Instance.Initialize();
		NetBattleData.Instance.Release();
		
		for(int i=0; i<List_Protocols.Count; i++)
		{
			WD_ProtocolBattle.SBC_INVASION_NTF ntf = List_Protocols[i] as WD_ProtocolBattle.SBC_INVASION_NTF;
			if(null != ntf)
			{
				NetBattleData.Instance.Process_SBC_INVASION_NTF(ntf);
				continue;
			}
			
			
			WD_ProtocolBattle.SBC_PVP_STATE_WAIT_NTF ntfWait = List_Protocols[i] as WD_ProtocolBattle.SBC_PVP_STATE_WAIT_NTF;
			if(null != ntfWait)
			{
				// State protocols raise the max server frame to their tick before registering, so
				// the replayed event list never points past the known frame.
				NetBattleData.Instance.CheckMaxServerFrame(ntfWait.m_nTickTime);
				NetBattleData.Instance.RegisterEvent(ntfWait);
				continue;
			}
					
			WD_ProtocolBattle.SBC_PVP_STATE_ARRANGE_NTF ntfArrange = List_Protocols[i] as WD_ProtocolBattle.SBC_PVP_STATE_ARRANGE_NTF;
			if(null != ntfArrange)
			{
				NetBattleData.Instance.CheckMaxServerFrame(ntfArrange.m_nTickTime);
                NetBattleData.Instance.RegisterEvent(ntfArrange);
				continue;
			}

			// 스타 트 이펙트 후의 전투 씬에서의 변경
			WD_ProtocolBattle.SBC_PVP_STATE_START_EFFECT_NTF ntfStartEffect = List_Protocols[i] as WD_ProtocolBattle.SBC_PVP_STATE_START_EFFECT_NTF;
			if(null != ntfStartEffect)
			{

				NetBattleData.Instance.CheckMaxServerFrame(ntfStartEffect.m_nTickTime);
				NetBattleData.Instance.RegisterEvent(ntfStartEffect);
			
				continue;
			}
					
			// 배틀로의 변경
			WD_ProtocolBattle.SBC_PVP_STATE_BATTLE_NTF ntfBattle = List_Protocols[i] as WD_ProtocolBattle.SBC_PVP_STATE_BATTLE_NTF;
			if(null != ntfBattle)
			{
				// The battle-start notice also fixes GameStartedFrame to its tick and restarts the
				// elapsed-time clock from the current realtime.
				EntityMaster.Instance.GameStartedFrame = ntfBattle.m_nTickTime;
                GlobalData.Instance.IsBattleStarted = true;
                GlobalData.Instance.ElaspedTime = 0f;
                GlobalData.Instance.CheckElapsedTime = Time.realtimeSinceStartup;
				NetBattleData.Instance.CheckMaxServerFrame(ntfBattle.m_nTickTime);
				NetBattleData.Instance.RegisterEvent(ntfBattle);
               
				continue;
			}

			// 배틀 중
			WD_ProtocolBattle.SBC_PVP_TURN_DATA_NTF ntfTurn = List_Protocols[i] as WD_ProtocolBattle.SBC_PVP_TURN_DATA_NTF;
			if(null != ntfTurn)
			{
                // Turn data goes straight into TurnDataList without a frame check or event
                // registration.
                NetBattleData.Instance.TurnDataList.Add(ntfTurn);
                continue;
			}
			
			
			// 공격자(방문자)의 명시적인 게임 나감(방어 성공 이 아니다)
			WD_ProtocolBattle.SBC_PVP_USER_OUT_NTF ntfOut = List_Protocols[i] as WD_ProtocolBattle.SBC_PVP_USER_OUT_NTF;
			if(null != ntfOut)
			{
				NetBattleData.Instance.CheckMaxServerFrame(ntfOut.m_nTickTime);
				NetBattleData.Instance.RegisterEvent(ntfOut);
				continue;
			}
				
			// 디펜스 결과
			WD_ProtocolBattle.SBC_PVP_BATTLE_RESULT_ACK ack = List_Protocols[i] as WD_ProtocolBattle.SBC_PVP_BATTLE_RESULT_ACK;
			if(null != ack)
			{
				// Both result protocols take their tick from kBattleResultInfo rather than a
				// top-level tick field.
				NetBattleData.Instance.CheckMaxServerFrame(ack.kBattleResultInfo.m_nTickTime);
				NetBattleData.Instance.RegisterEvent(ack);
				continue;
			}
			
			// 디펜스 결과(Result NTF)
			WD_ProtocolBattle.SBC_PVP_BATTLE_RESULT_NTF ntf_pvpresult = List_Protocols[i] as WD_ProtocolBattle.SBC_PVP_BATTLE_RESULT_NTF;
			if(null != ntf_pvpresult)
			{
				NetBattleData.Instance.CheckMaxServerFrame(ntf_pvpresult.kBattleResultInfo.m_nTickTime);
				NetBattleData.Instance.RegisterEvent(ntf_pvpresult);
				continue;
			}
			
		}
		
	}	
	
	// 배틀이 선공 도중일 경우 중복 프로토콜 체크
	public bool IsExistTurnData(int iSeq)
	{
        return Dic_Sequences.ContainsKey(iSeq);
	}
	
	/// <summary>
	/// Returns true when bIsJoin is set or the local side attacks in a PvP match; PvE and replay
	/// return false. On the last line bIsJoin is already false, so a defender counts as joined only
	/// through the first check.
	/// </summary>
	public bool IsJoin()
	{
		if(bIsJoin) return true;

		// 입장하지 않는 조건
        if(NetBattleData.Instance.IsNetPvEType() || NetBattleData.Instance.IsReplayMode) return false; // PvE이거나, 리플레이 일 경우

		// 입장하는 조건
		// 플레이어끼리의 배틀이고, 공격자일 경우
	    if(NetBattleData.Instance.IsNetPvPType() && NetBattleData.Instance.IsAttacker) return true;

		return bIsJoin; // PvP이고, 방어자일 경우	
    }	
	
	
    // 배틀 속성 설정 함수
    #region Set Interface
	public void SetAttackerNick(string szNick, int iLevel)
	{        
		Label_MyNickName.text = UserDataManager.Instance.GetMyNick();
		Label_MyLevel.text = UserDataManager.Instance.GetLevel().ToString();
        Label_AttackerNick.text = szNick;
		Label_AttackerLevel.text = iLevel.ToString();
	}
    #endregion
    
    #region Resouces
    /// <summary>
    /// With Existed nonzero, spending must leave at least the reserved amount: gold 1000, reserved
    /// 300 and cost 700 leaves exactly 300 and passes, while a cost of 701 fails.
    /// </summary>
    public bool IsUsableGold(int iGold)
    {
        if(0 == UserDataManager.Instance.Existed) return true;
        if(UserDataManager.Instance.GetGold() - iGold < UserDataManager.Instance.PvPUnusableGold) return false;
        return true;
    }
    
    /// <summary>
    /// Returns the amount minus the reserved gold when Existed is nonzero; the result is negative
    /// when the input is below the reserve.
    /// </summary>
    public int GetUsableGold(int iGold)
    {
        if(0 == UserDataManager.Instance.Existed) return iGold;
        return iGold - UserDataManager.Instance.PvPUnusableGold;
    }
	
    public int GetUsableMana(int iMana)
    {
        if(0 == UserDataManager.Instance.Existed) return iMana;
        return iMana - UserDataManager.Instance.PvPUnusableMana;
    }

    public int GetUsableSoul(int iSoul)
    {
        if(0 == UserDataManager.Instance.Existed) return iSoul;
        return iSoul - UserDataManager.Instance.PvPUnusableSoul;
    }
	
    /// <summary>
    /// Same rule as IsUsableGold, applied to mana stones and PvPUnusableMana.
    /// </summary>
    public bool IsUsableMana(int iMana)
    {
        if(0 == UserDataManager.Instance.Existed) return true;
        if(UserDataManager.Instance.GetManaStone() - iMana < UserDataManager.Instance.PvPUnusableMana) return false;
        return true;
    }

    /// <summary>
    /// Same rule as IsUsableGold, applied to soul and PvPUnusableSoul.
    /// </summary>
    public bool IsUsableSoul(int iSoul)
    {
        if(0 == UserDataManager.Instance.Existed) return true;
        if(UserDataManager.Instance.GetSoul() - iSoul < UserDataManager.Instance.PvPUnusableSoul) return false;
        return true;
    }
    #endregion

    /// <summary>
    /// Both tweens are reset before the box activates and played after, so repeated messages
    /// restart the fade and slide; the box needs both a TweenAlpha and a TweenPosition component.
    /// </summary>
    public void OnNoticeMessage(string Message) 
    {
        if(null != WarnningMessageBox) {
            WarnningMessage.color = Color.white;
            WarnningMessage.text = Message;
            WarnningMessageBox.GetComponent<TweenAlpha>().Reset();
            WarnningMessageBox.GetComponent<TweenPosition>().Reset();
            WarnningMessageBox.SetActive(true);
            WarnningMessageBox.GetComponent<TweenAlpha>().Play();
            WarnningMessageBox.GetComponent<TweenPosition>().Play();
        }
    }

    public void OffWarnningMessageBox()
    {
        WarnningMessageBox.SetActive(false);
    }

    /// <summary>
    /// True only while a tutorial runs, the current tutorial exists and its current step is 6.
    /// </summary>
    private bool isPlayTutorialSix()
    {
        if(GlobalData.Instance.IsTutorialPlaying) {
            if(null != MainTutorial.Instance.GetCurrentTutorial()) {
                if(6 == MainTutorial.Instance.GetCurrentTutorial().GetCurStep()) {
                    return true;
                }
                return false;
            }
            return false;
        }
        return false;
    }

    /// <summary>
    /// A repeated state is ignored when bCheckSame is true, except during tutorial step 6, where
    /// every call is processed again. Each state is routed to the town (Merge) or town-less
    /// (NotMerge) handler, and the phase clock is reset at the end for every state.
    /// </summary>
    public void OnStateChange(eBattleState eState, int iTickDiff = 0, bool bCheckSame = true)
	{
        if(isPlayTutorialSix())
        {
            // 놔둔다...
        }
        else if(bCheckSame && mBattleState == eState)
        {
            return;
        }

		mBattleState = eState;

		if(eBattleState.eState_WaitArrange == eState)
		{
            
            if(null != TownMaster.Instance)
            {
            	DoStateChangeWaitArrangeMerge(eState);
            }
            else
            {
            	DoStateChangeWaitArrangeNotMerge();
            }

			// Wait-arrange and arrange both put the land camera back to normal; only the playing
			// state switches to the PvP camera and battle music.
			if(null != LandCamera.Instance) 
			{
				// 카메라를 원래대로 돌려둠
				LandCamera.Instance.ChangeNormalCamera();
			}
		}
		else if(eState == eBattleState.eState_Arrange)
		{
            if(null != TownMaster.Instance)
            {
            	DoStateChangeArrangeMerge(eState);
            }
            else
            {
            	DoStateChangeArrangeNotMerge();
            }
            

			if(null != LandCamera.Instance) 
			{
				// 카메라를 원래대로 돌려둠
				LandCamera.Instance.ChangeNormalCamera();
			}
		}
		else if(eState == eBattleState.eStare_Playing)
		{
            if(null != TownMaster.Instance)
            {
				DoStateChangePlayingMerge(eState);
            }
            else
            {
            	DoStateChangePlayingNotMerge();
            }
			
			if(!bIsStartMessage)
			{
				bIsStartMessage = true;
			}
			
            if(null != LandCamera.Instance) 
			{
				// 카메라 전투 모드로
				LandCamera.Instance.ChangePvPCamera();
			}

			BGMManager.ChangeBGM(BGMType.BattlePlaying_RealtimePvP);
		}

		// The server tick difference becomes seconds already spent in the phase: 40 ticks at 0.05
		// gives 2 seconds, so mRealBattleTime is set 2 seconds in the past and Update's countdown
		// starts 2 seconds lower. Abs treats negative differences the same way.
		float fTime = EntityMaster.Instance.FrameInterval * Mathf.Abs(iTickDiff);		// 프레임 간격 * 틱 차이 (ntf받을 때 넘어온 Tick을 base로 초 계산해준다.)
		mRealBattleTime = Time.realtimeSinceStartup - fTime;		//배틀 타임을 초기화 시켜 준다.
	}
	
	/// <summary>
	/// Points TownMaster's search button at this object, with a method name string that must match
	/// ShowDefenceBattleWaitArrange below; the local button shows only outside TownMenu or while
	/// the lobby is open.
	/// </summary>
	void DoStateChangeWaitArrangeMerge(eBattleState eState)
	{
		TownMaster.Instance.OnDefenceBattleStateChange(eState);
        TownMaster.Instance.BtnMessage_SearchBtn.target = this.gameObject;
        TownMaster.Instance.BtnMessage_SearchBtn.functionName = "ShowDefenceBattleWaitArrange";

		if(TownMaster.Instance.TownMainView.NowViewType != TownMainViewController.ViewType.TownMenu ||
			TownMaster.Instance.IsLobbyViewing)
		{
			Obj_DefenceSearchBtn_WaitArrange.SetActive(true);
			TweenPos_DefenceSearchBtn_WaitArrange.Reset();
			TweenPos_DefenceSearchBtn_WaitArrange.Play();
		}

        Obj_DefenceWaitArrangeNotice.SetActive(true);
        for (int i = 0; i < TweenAlpha_DefenceWaitArrangeNotice.Length; i++)
        {
            TweenAlpha_DefenceWaitArrangeNotice[i].Reset();
            TweenAlpha_DefenceWaitArrangeNotice[i].Play();
        }
	}
	
	// 타운이 아닌 상태에서 방어전 시작 대기 이벤트 왔을 때
	void DoStateChangeWaitArrangeNotMerge()
	{
		Obj_DefenceSearchBtn_WaitArrange.SetActive(true);
		TweenPos_DefenceSearchBtn_WaitArrange.Reset();
		TweenPos_DefenceSearchBtn_WaitArrange.Play();

        Obj_DefenceWaitArrangeNotice.SetActive(true);
        for (int i = 0; i < TweenAlpha_DefenceWaitArrangeNotice.Length; i++)
        {
            TweenAlpha_DefenceWaitArrangeNotice[i].Reset();
            TweenAlpha_DefenceWaitArrangeNotice[i].Play();
        }
	}

    /// <summary>
    /// Swaps the wait-arrange UI for the arrange button and notice, naming the attacker in red, and
    /// rebinds the town search button to ShowDefenceBattlePlayingInfo; tutorial step 6 replaces the
    /// notice text.
    /// </summary>
    void DoStateChangeArrangeMerge(eBattleState eState)
    {
		TownMaster.Instance.OnDefenceBattleStateChange(eState);
        
		if(TownMaster.Instance.TownMainView.NowViewType != TownMainViewController.ViewType.TownMenu ||
			TownMaster.Instance.IsLobbyViewing)
		{
			Obj_DefenceSearchBtn_Arrange.SetActive(true);
			TweenPos_DefenceSearchBtn_Arrange.Reset();
			TweenPos_DefenceSearchBtn_Arrange.Play();
		}
		
        Obj_DefenceSearchBtn_WaitArrange.SetActive(false);

        Obj_DefenceWaitArrangeNotice.SetActive(false);

		string strMessage = TableManager.GetETCString(350001704);
		strMessage = strMessage.Replace("%1", "[ff0000]" + UserDataManager.Instance.PvPUserNick + "[-]");
        Label_ArrangeNotice.text = strMessage;

        Obj_DefenceArrangeNotice.SetActive(true);
        
        TownMaster.Instance.BtnMessage_SearchBtn.target = this.gameObject;
        TownMaster.Instance.BtnMessage_SearchBtn.functionName = "ShowDefenceBattlePlayingInfo";

        if(isPlayTutorialSix())
        {
            Label_ArrangeNotice.text = TableManager.GetETCString(350002380);
        }
    }
	
	/// <summary>
	/// Town-less arrange: always shows the arrange button and notice, with no button rebinding and
	/// no tutorial text.
	/// </summary>
	void DoStateChangeArrangeNotMerge()
	{
		Obj_DefenceSearchBtn_Arrange.SetActive(true);
		TweenPos_DefenceSearchBtn_Arrange.Reset();
		TweenPos_DefenceSearchBtn_Arrange.Play();

        Obj_DefenceSearchBtn_WaitArrange.SetActive(false);
        Obj_DefenceWaitArrangeNotice.SetActive(false);

		string strMessage = TableManager.GetETCString(350001704);
		strMessage = strMessage.Replace("%1", "[ff0000]" + UserDataManager.Instance.PvPUserNick + "[-]");
        Label_ArrangeNotice.text = strMessage;
        Obj_DefenceArrangeNotice.SetActive(true);
	}

	/// <summary>
	/// Shows the playing search button under the same view condition and keeps the town search
	/// button bound to the playing info board.
	/// </summary>
	void DoStateChangePlayingMerge(eBattleState eState)
	{
        TownMaster.Instance.OnDefenceBattleStateChange(eState);
        
		if(TownMaster.Instance.TownMainView.NowViewType != TownMainViewController.ViewType.TownMenu ||
			TownMaster.Instance.IsLobbyViewing)
		{
			Obj_DefenceSearchBtn_Playing.SetActive(true);
			TweenPos_DefenceSearchBtn_Playing.Reset();
			TweenPos_DefenceSearchBtn_Playing.Play();
		}

        TownMaster.Instance.BtnMessage_SearchBtn.target = this.gameObject;
        TownMaster.Instance.BtnMessage_SearchBtn.functionName = "ShowDefenceBattlePlayingInfo";
    }

	void DoStateChangePlayingNotMerge()
	{
		Obj_DefenceSearchBtn_Playing.SetActive(true);
		TweenPos_DefenceSearchBtn_Playing.Reset();
		TweenPos_DefenceSearchBtn_Playing.Play();
	}

    /// <summary>
    /// Starts a coroutine by its name string, so the name has to match a coroutine method on this
    /// component.
    /// </summary>
    public void OffBattleSearchBtn()
    {
        StartCoroutine("OffBattleSearchBtnCo");
    }

	/// <summary>
	/// Each of these coroutines waits fTimeBattleSearchBtnShow seconds and then plays its button's
	/// position tween in reverse.
	/// </summary>
	IEnumerator OffDefenceSearchBtnWaitArrange()
	{
		yield return new WaitForSeconds(fTimeBattleSearchBtnShow);

		TweenPos_DefenceSearchBtn_WaitArrange.Play(false);
	}

	IEnumerator OffDefenceSearchBtnArrange()
	{
		yield return new WaitForSeconds(fTimeBattleSearchBtnShow);

		TweenPos_DefenceSearchBtn_Arrange.Play(false);
	}

	IEnumerator OffDefenceSearchBtnPlaying()
	{
		yield return new WaitForSeconds(fTimeBattleSearchBtnShow);

		TweenPos_DefenceSearchBtn_Playing.Play(false);
	}

    /// <summary>
    /// Marks the notice as dismissed so BaseDefenceCameraCullingMask does not reopen it until Start
    /// or Initialize clears the flag.
    /// </summary>
    public void ClickOutDefenceArrangeNotice() {
        Obj_DefenceArrangeNotice.SetActive(false);
		isPlayArrangeNotice = true;
    }
    
    /// <summary>
    /// The buttons and boards are hidden after the join attempt, even when OnClickBtnJoinBattle
    /// returned early on one of its guards.
    /// </summary>
    public void ClickGoToDefenceBattle() {
        Obj_DefenceArrangeNotice.SetActive(false);
        Obj_BattleInfoBoard.SetActive(false);

        OnClickBtnJoinBattle(null);
        
		Obj_DefenceSearchBtn_WaitArrange.SetActive(false);
		Obj_DefenceSearchBtn_Arrange.SetActive(false);
		Obj_DefenceSearchBtn_Playing.SetActive(false);
    }

    // 버튼 다룰때 쓰일 함수
    public void ShowDefenceBattleWaitArrange()
    {
        TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001748), Color.red);
    }

    public void ShowDefenceBattlePlayingInfo()
    {
        Obj_BattleInfoBoard.SetActive(true);
    }

    public void OffDefenceBattlePlayingInfo()
    {
        Obj_BattleInfoBoard.SetActive(false);
    }

    /// <summary>
    /// The town's destroy-rate label changes only during play, while the board's labels always
    /// change; the rate uses the float's default text form followed by %.
    /// </summary>
    public void UpdateBattleDestroyRate(float fRate, int iGold, int iMana, int iSoul)
    {
        if(null != TownMaster.Instance && mBattleState == eBattleState.eStare_Playing) {
            TownMaster.Instance.Label_DestroyRateTown.text = fRate + "%";
        }

        Label_DestroyRate.text = fRate + "%";
        Label_Gold.text = GameCore.Utility.ConvertToMoneyString(iGold);
        Label_Mana.text = GameCore.Utility.ConvertToMoneyString(iMana);
        Label_Soul.text = GameCore.Utility.ConvertToMoneyString(iSoul);
    }

	/// <summary>
	/// Only the defender sends the state request, and only once until Initialize resets
	/// IsLoadBattleState.
	/// </summary>
	public void LoadBattleState()
	{
        if(true == NetBattleData.Instance.IsAttacker) return;
		if(true == IsLoadBattleState) return;

		IsLoadBattleState = true;

        
        WD_ProtocolBattle.CBC_PVP_BATTLE_STATE_REQ req = WD_ProtocolBattle.CBC_PVP_BATTLE_STATE_REQ.CreateInstance();
        AsyncSocket.Instance.Send(req);
	}

	// (DefenceBattle) 배틀씬에서의 데이터 로드 완료 요청
	public void ReqLoadComplete()
	{
		AsyncSocketBase.Send_Process send_process = null;
		AsyncSocketBase.Recv_Process recv_process = null;
		AsyncSocketBase.Error_Process error_process = null;

		send_process = delegate(AsyncSocketBase.Recv_Process recv_proc) {
			AsyncSocket.Instance.StopProcedure = false;
			WD_ProtocolBattle.CBS_BATTLE_LOAD_COMPLETE_REQ req = WD_ProtocolBattle.CBS_BATTLE_LOAD_COMPLETE_REQ.CreateInstance ();
			AsyncSocket.Instance.Send(req, recv_proc);
		};

		recv_process = delegate(object protocol) {
			ReaL.Protocol _protocol = protocol as ReaL.Protocol;
			if(_protocol.repository_id() == "WD_ProtocolBattle.SBC_BATTLE_LOAD_COMPLETE_NAK")
			{
                NetBattleData.Instance.Initialize();
                NetBattleData.Instance.Release();

                NetBattleData.Instance.IsPvPEnded = true;
                GlobalData.Instance.IsAfterBattle = true;

                GlobalData.Instance.IsTownScene = true;

                // 방어 초기화
                if(null != Instance) {
                    // Instance is this class's singleton, and its Initialize already calls
                    // Show(false), so the following calls hide the board again.
                    Instance.Initialize();
                    Instance.Show(false);
                }

                // 매치 실패 상황
                WD_ProtocolBattle.SBC_BATTLE_LOAD_COMPLETE_NAK nak = _protocol as WD_ProtocolBattle.SBC_BATTLE_LOAD_COMPLETE_NAK;

				Show (false);
            }
        };
        error_process = delegate(System.Exception error) {
            var e = error;
		};
		
		AsyncSocket.Instance.AsyncProcess(send_process, recv_process, error_process);
	}
	
	/// <summary>
	/// Same request as ReqLoadComplete, but on a NAK the login controller is told through
	/// OnBattleLoadCompleteNAK instead of a final Show(false).
	/// </summary>
	public void ReqLoadCompleteFromLoginScene(NewLoginViewController kController)
	{
		AsyncSocketBase.Send_Process send_process = null;
		AsyncSocketBase.Recv_Process recv_process = null;
		AsyncSocketBase.Error_Process error_process = null;
		
		send_process = delegate(AsyncSocketBase.Recv_Process recv_proc) {
			AsyncSocket.Instance.StopProcedure = false;
			WD_ProtocolBattle.CBS_BATTLE_LOAD_COMPLETE_REQ req = WD_ProtocolBattle.CBS_BATTLE_LOAD_COMPLETE_REQ.CreateInstance ();
			AsyncSocket.Instance.Send(req, recv_proc);
		};
		
		recv_process = delegate(object protocol) {
			ReaL.Protocol _protocol = protocol as ReaL.Protocol;
			if(_protocol.repository_id() == "WD_ProtocolBattle.SBC_BATTLE_LOAD_COMPLETE_NAK")
			{
                NetBattleData.Instance.Initialize();
                NetBattleData.Instance.Release();
                
                NetBattleData.Instance.IsPvPEnded = true;
                GlobalData.Instance.IsAfterBattle = true;

                GlobalData.Instance.IsTownScene = true;

                // 방어 초기화
                if(null != Instance) {
                    Instance.Initialize();
                    Instance.Show(false);
                }

                // 매치 실패 상황
                WD_ProtocolBattle.SBC_BATTLE_LOAD_COMPLETE_NAK nak = _protocol as WD_ProtocolBattle.SBC_BATTLE_LOAD_COMPLETE_NAK;
				
                if(null != kController)
                    kController.OnBattleLoadCompleteNAK();

            }
        };
        error_process = delegate(System.Exception error) {
            var e = error;
		};
		
		AsyncSocket.Instance.AsyncProcess(send_process, recv_process, error_process);
	}
    

    /// <summary>
    /// For each of the five listed message types, forwards the same arguments to the friend town's
    /// situation notices in a friend town scene, or to the own town's notices otherwise; other
    /// types and a missing master are ignored.
    /// </summary>
    public void OnRecvPvPBattleMsg(WD_Define.BATTLE_MSG_TYPE eType, int iIndexOrDestroyRate, byte byLevel) {
        if(eType == WD_Define.BATTLE_MSG_TYPE.BMT_START) {
            // 배틀 참여
            if(GlobalData.Instance.IsFriendTownScene) {
                if(null != FriendTownMaster.Instance) {
                    FriendTownMaster.Instance._BattleSituationNoticeController.AddSituationMsg(eType, iIndexOrDestroyRate, byLevel);
                }
            } else {
                if(null != TownMaster.Instance) {
	                TownMaster.Instance._BattleSituationNoticeController.AddSituationMsg(eType, iIndexOrDestroyRate, byLevel);
                }
            }
        } else if(eType == WD_Define.BATTLE_MSG_TYPE.BMT_DESTROY_RATE) {
            // 파괴율 달성
            if(GlobalData.Instance.IsFriendTownScene) {
                if(null != FriendTownMaster.Instance) {
                    FriendTownMaster.Instance._BattleSituationNoticeController.AddSituationMsg(eType, iIndexOrDestroyRate, byLevel);
                }
            } else {
                if(null != TownMaster.Instance) {
	                TownMaster.Instance._BattleSituationNoticeController.AddSituationMsg(eType, iIndexOrDestroyRate, byLevel);
                }
            }
        } else if(eType == WD_Define.BATTLE_MSG_TYPE.BMT_ATK_HERO_DEATH) {
            // 공격자 Hero 사망
            if(GlobalData.Instance.IsFriendTownScene) {
                if(null != FriendTownMaster.Instance) {
                    FriendTownMaster.Instance._BattleSituationNoticeController.AddSituationMsg(eType, iIndexOrDestroyRate, byLevel);
                }
            } else {
                if(null != TownMaster.Instance) {
	                TownMaster.Instance._BattleSituationNoticeController.AddSituationMsg(eType, iIndexOrDestroyRate, byLevel);
                }
            }
        } else if(eType == WD_Define.BATTLE_MSG_TYPE.BMT_DEF_HERO_DEATH) {
            // 방어자 Hero 사망
            if(GlobalData.Instance.IsFriendTownScene) {
                if(null != FriendTownMaster.Instance) {
                    FriendTownMaster.Instance._BattleSituationNoticeController.AddSituationMsg(eType, iIndexOrDestroyRate, byLevel);
                }
            } else {
                if(null != TownMaster.Instance) {
	                TownMaster.Instance._BattleSituationNoticeController.AddSituationMsg(eType, iIndexOrDestroyRate, byLevel);
                }
            }
        } else if(eType == WD_Define.BATTLE_MSG_TYPE.BMT_BD_DESTROY) {
            // 건물 파괴
            if(GlobalData.Instance.IsFriendTownScene) {
                if(null != FriendTownMaster.Instance) {
                    FriendTownMaster.Instance._BattleSituationNoticeController.AddSituationMsg(eType, iIndexOrDestroyRate, byLevel);
                }
            } else {
                if(null != TownMaster.Instance) {
	                TownMaster.Instance._BattleSituationNoticeController.AddSituationMsg(eType, iIndexOrDestroyRate, byLevel);
                }
            }
        }
    }

    // instance of singleton pattern
    public static DefenceBattleBoard Instance
    {
        // Resolves the board lazily: the cached instance, then one found in the scene, then a new
        // copy from the DefenceBattle prefab in Resources, renamed and kept across loads. When
        // that prefab is active, its Awake already sets mInstance during Instantiate, and
        // GetComponent returns the same board.
        get 
        {
            if(mInstance == null)
            {
                mInstance = GameObject.FindObjectOfType(typeof(DefenceBattleBoard)) as DefenceBattleBoard;
                
                if(mInstance == null)
                {
                    GameObject Board = (GameObject.Instantiate(Resources.Load("Prefab/Global/DefenceBattle")) as GameObject);
                    Board.name = "DefenceBattle";
                    DontDestroyOnLoad(Board);
                    
                    mInstance = Board.GetComponent<DefenceBattleBoard>();
                }
            
            }
            
            return mInstance;
        }
    }
}
