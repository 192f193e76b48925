/*
 * Drives the PvE stage map screen. On each enable it picks a world and a difficulty from the stage
 * just returned from, the locally saved last stage or the player's progress indexes, then repaints
 * the chapter slots, stage stars, roads, titles and the next-stage indicator from the stage tables
 * and user data. The state shared by most methods is CurrentWorld (a 1-based world number clamped
 * by StageIndexCorrection), Difficulty, IndicatorWorldNum and List_OpenDifficulty, so a caller
 * must set Difficulty and CurrentWorld before running CheckStageState, CheckStageAchieveStar,
 * CheckCurrentDifficulty and ShowIndicator. The world arrows, chapter buttons and the three
 * difficulty buttons each change one of these values and rerun that refresh chain. ShowEnterPopup
 * gates a stage through CheckEnterableStage, and ReqStageJoin sends the join request and, on the
 * ACK, fills the battle data and loads the battle scene.
 */
using UnityEngine;
using UI_analytics_Define;

using System.Collections.Generic;
using System;
using System.Runtime.CompilerServices;
using System.Linq;
using WD_Define;
using WD_Data;
using WD_Struct;
using TBL;
using TBL.WD_Stage;
using ReaL;
using WD_ProtocolBattle;

/// <summary>
/// Nearly all fields are references wired in the Inspector. Many methods index the parallel lists
/// below directly, without bounds checks, so the scene setup must keep their lengths in step with
/// each other and with the number of worlds.
/// </summary>
public class WorldMapUIViewController : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake to the component that woke most recently. OnEnable reads it back when
    /// reopening the last chapter, so with two instances in a scene that call would go to whichever
    /// woke last.
    /// </summary>
    public static WorldMapUIViewController Instance;

    public GameObject WorldMap;

    public Transform Btn_Left;
    public Transform Btn_Right;
    public Transform Obj_Progress;

    public UILabel Label_Title;
    public UILabel Label_MapName;

    public UILabel Label_MapName2;

    public UILabel Label_Message;

    /// <summary>
    /// List_StageEnter, List_StageEnterDifficult, List_StageEnterLock and
    /// List_StageEnterClearStarObject are parallel per-chapter slots indexed from 0.
    /// ChangeStageEnterColor loops over List_StageEnter.Count and indexes the other lists with the
    /// same i. It also writes fixed slots 0 to 3, so every one of these lists needs at least four
    /// entries and no fewer than List_StageEnter.
    /// </summary>
    public List<UISprite> List_StageEnter         = new List<UISprite>();
    /// <summary>
    /// Each label gets the same difficulty name for the selected difficulty. It is enabled or
    /// disabled together with its slot's lock state.
    /// </summary>
    public List<UILabel>  List_StageEnterDifficult= new List<UILabel>();
    /// <summary>
    /// In ChangeStageEnterColor a lock sprite is enabled exactly when its slot is painted with
    /// Color_Limit, and disabled whenever the slot gets a difficulty color.
    /// </summary>
    public List<UISprite> List_StageEnterLock     = new List<UISprite>();

    public List<GameObject> List_StageEnterClearStarObject = new List<GameObject> ();
    /// <summary>
    /// Slot n shows the star total of theme n + 1 for the selected difficulty, as summed by
    /// getTotalStarCount.
    /// </summary>
    public List<UILabel> List_StageEnterClearStarLabel = new List<UILabel>();

    public List<Vector3> WorldMapPos = new List<Vector3>();
    /// <summary>
    /// 1-based world number. List_Worlds[CurrentWorld - 1] is the world's view.
    /// StageIndexCorrection clamps it to 1..List_Worlds.Count, but it applies the lower bound
    /// first, so with an empty List_Worlds the value ends at 0 and every method that indexes by
    /// CurrentWorld - 1 would throw.
    /// </summary>
    public int  CurrentWorld = 1;

    public GameObject WorldMapEffect;

    /// <summary>
    /// Marker placed 90 local units above the next stage or the last battle stage. Many paths hide
    /// it. Its TweenPosition is cached in kTweenPosForIndicator on each enable.
    /// </summary>
    public UIPanel Panel_Indicator;
    /// <summary>
    /// Needs a TweenAlpha component, which ShowMessage resets and replays each time a message is
    /// shown.
    /// </summary>
    public UIPanel Panel_Message;

    /// <summary>
    /// The enter popup filled by ShowEnterPopup. ReqStageJoin clears its IsRequestEnter flag after
    /// a NAK or a transport failure.
    /// </summary>
    public StageEnterUIViewController Popup_Enter;

    /// <summary>
    /// Closed on enable when it is assigned, and closed without a null check by OnClick_ClosePopup.
    /// </summary>
    public StageKeyBuyView Popup_StageKeyBuyView;

    public UISprite Spr_TitleBG;

    /// <summary>
    /// The selected difficulty. The refresh methods use it to pick the Stage_Easy, Stage_Normal or
    /// Stage_Hard table and the matching progress index. A value other than the three levels falls
    /// to the Hard branch in some methods and to the Easy table in others.
    /// </summary>
    public WD_Define.STAGE_LEVEL_TYPE Difficulty = WD_Define.STAGE_LEVEL_TYPE.SLT_EASY;
    public Color Color_Easy;
    public Color Color_Normal;
    public Color Color_Hard;
    /// <summary>
    /// Color_Limit marks locked chapter slots and unselected difficulty sprites. The other three
    /// colors mark unlocked slots and the selected difficulty.
    /// </summary>
    public Color Color_Limit;

    public UILabel Label_StageKeyRemainSec;
    /// <summary>
    /// CheckStageKey writes the key count, a slash, and then the cap from the global table inside
    /// an NGUI color tag.
    /// </summary>
    public UILabel Label_StageKeyCount;
    /// <summary>
    /// OnEnable points this button's target at the town main view, so the click message goes to
    /// that object.
    /// </summary>
    public UIButtonMessage Msg_GoToShop;

    public GameObject Obj_CurrentDifficulty;

    public GameObject Obj_Easy;
    public GameObject Obj_Normal;
    public GameObject Obj_Hard;

    public List<TweenPosition> TweenPos_List_Difficulty = new List<TweenPosition>();

    /// <summary>
    /// True while the difficulty dropdown is open. OnClickDifficultyButton flips it, and
    /// CheckCurrentDifficulty forces it back to false without using the toggle.
    /// </summary>
    public bool isOpenDifficultyList;
    /// <summary>
    /// The dropdown labels stay disabled until FinishDifficultyBGTween runs while the list is open.
    /// Spr_Difficulty holds one sprite per difficulty at indexes 0, 1 and 2, and only the selected
    /// one is enabled then.
    /// </summary>
    public List<UILabel> Label_Difficulty = new List<UILabel>();
    public List<UISprite> Spr_Difficulty = new List<UISprite>();

    public UILabel Label_CurrentDifficulty;

    public UISprite Spr_Arrow;
    /// <summary>
    /// Played forward or backward by PlayDifficultyTween together with every entry of
    /// TweenPos_List_Difficulty.
    /// </summary>
    public TweenScale TweenScale_Background;

    /// <summary>
    /// One view per world in world order, so index i is world i + 1. Each view keeps its stage
    /// views in List_Stages, indexed by stage number minus one, which CheckStageAchieveStar relies
    /// on.
    /// </summary>
    public List<WorldUIView> List_Worlds = new List<WorldUIView>();
    /// <summary>
    /// Road views per world, indexed like List_Worlds. CheckStageRoad, AllRoad_Pass and
    /// AllRoad_UnPass recolor their List_Road sprites, and OpenChapterWindow activates only the
    /// selected chapter's view.
    /// </summary>
    public StageRoadView[] ObjectsOfWorldDependent;

    /// <summary>
    /// Highest difficulty opened per theme. CheckThemeDifficultyOpen fills it with Theme_Max
    /// entries indexed by theme value, so ChangeWorldName reads it with the 1-based CurrentWorld.
    /// </summary>
    private List<WD_Define.STAGE_LEVEL_TYPE> List_OpenDifficulty = new List<WD_Define.STAGE_LEVEL_TYPE>();

    // 스테이지 지도 보는 화면 UI
    public GameObject Obj_ChapterPopupWindow;               // 챕터 보는 Pop-UP Window
    public GameObject Obj_GoToWorldMap;                     // 월드 맵으로 이동하기
    public GameObject Obj_BackBattleMode;                   // 이전 메뉴로 돌아가기
    public GameObject Obj_StageData;                        // 스테이지 난이도에 관한 UI
    public GameObject Obj_StageDifficult;                   // 스테이지 챕터에 관한 UI

    // 스테이지 보상
    public ThemeRewardUIView ThemeReward;                   // 챕터 보상 UI

    // 스테이지 챕터 정보
    public UISprite Spr_ChapterBG;
    /// <summary>
    /// Filled with the ThemeSkillNameIndex string of the first table row for the world.
    /// Label_ChapterDesc gets that row's ThemeSkillIndex string, and Spr_ChapterBG gets its loading
    /// sprite.
    /// </summary>
    public UILabel Label_ChapterDescTitle;
    public UILabel Label_ChapterDesc;
    public GameObject Obj_ChapterDesc;
    /// <summary>
    /// ChangeChapterSet hides this button for chapter 1 and any chapter outside 1 to 4, and swaps
    /// its sprite for chapters 2 to 4.
    /// </summary>
    public UISprite Spr_ChapterDescBtn;                     // 챕터 개선 설명 하는데 크기랑 이미지 다르고 버튼 위치를 옮길 때 있어서 따로 취급함.
    /// <summary>
    /// Tracks whether Obj_ChapterDesc is open, which lets OpenChapterInfo act as a toggle. It only
    /// changes when Obj_ChapterDesc is assigned.
    /// </summary>
    private bool IsOpenChapterDesc;

    /// <summary>
    /// The world that holds the indicator's stage. It starts at -1, so until OnEnable or a stage
    /// lookup sets it, every world differs from it. ShowIndicator compares CurrentWorld with it to
    /// choose between the all-passed, all-unpassed and in-world branches.
    /// </summary>
    private int IndicatorWorldNum = -1;

    /// <summary>
    /// Cleared the first time OnEnable runs while PvEStageIndex is 0, so the choice from the saved
    /// stage or from progress happens once per component life. Later enables with PvEStageIndex 0
    /// keep the world and difficulty they had.
    /// </summary>
    private bool mIsFirst = true;

    private bool mIsCheckShowFirst = true;

    private string strRemainTime = string.Empty;

    TweenPosition kTweenPosition;
    TweenPosition kTweenPosForIndicator;

    public PvENewNoticeView _PvENewNoticeView;

    //Leader - Hero

    public Transform HeroPrefab_Parent;
    
    /// <summary>
    /// The current leader model. SetLeaderHero destroys every child of HeroPrefab_Parent before it
    /// creates a new one.
    /// </summary>
    private GameObject HeroPrefab_Inst;

    /// <summary>
    /// Applied as local Euler angles to the leader model after it has been parented.
    /// </summary>
    public Vector3 HeroAngles = new Vector3(5f, 12f, 0f);

    /// <summary>
    /// Passed through as the size argument of UnitManager.InstantiateUnitForUI.
    /// </summary>
    public float Unit3DSizeFix = 1f;

    // 튜토리얼 라벨
    public GameObject Obj_TutorialLabel;

    public ThemeRewardPopupView _ThemeRewardPopupView;

    public GameObject Obj_HardLock;
    /// <summary>
    /// Start disables this collider and shows Obj_HardLock when the config flag pvehardopen_yn is
    /// false, and does the reverse when it is true.
    /// </summary>
    public BoxCollider Collider_HardBtn;

    /// <summary>
    /// Indexes 0, 1 and 2 are the Easy, Normal and Hard highlights. ChangeWorldNameDifficulty gives
    /// exactly one of them its difficulty color and the other two Color_Limit.
    /// </summary>
    public List<UISprite> List_SelectDifficult = new List<UISprite>();

    void Awake()
    {
        // Unity calls Awake before OnEnable on the same object, so Instance is already set when
        // the first OnEnable checks it.
        Instance = this;
    }

    static int MaxWorldNumber = 4;
    static int MaxStageNum = 12;

    /// <summary>
    /// Rebuilds the map each time the object is enabled; while the battle tutorial is running
    /// nothing is touched. The steps run in a fixed order: hide everything, compute the opened
    /// difficulties, choose the world and difficulty, then repaint states, stars, title, entry
    /// slots and indicator. Each repaint reads the CurrentWorld and Difficulty chosen before it.
    /// </summary>
    public void OnEnable()
    {
        if (!GlobalData.Instance.IsBattleTutorial)
        {
            // Starts from a blank map. Every world, road view and stage panel is hidden before the
            // chosen world is shown again.
            AllStageOff();

            // 기본 창 닫기
            CloseChapterWindow();

            if (this.Popup_Enter != null)
                Popup_Enter.gameObject.SetActive(false);

            if (Popup_StageKeyBuyView != null)
                Popup_StageKeyBuyView.Close();

            // Assigned on every enable, so TownMaster.Instance and its TownMainView must already
            // exist at that point.
            Msg_GoToShop.target = TownMaster.Instance.TownMainView.gameObject;

            // Must run before SetWorld, because ChangeWorldName reads
            // List_OpenDifficulty[CurrentWorld] to color the title background.
            CheckThemeDifficultyOpen();

            Popup_Enter.gameObject.SetActive(false);

            StageIndexCorrection();

            // Cached here and used by every indicator placement. If the panel has no
            // TweenPosition, the placement still happens but no tween plays.
            kTweenPosForIndicator = this.Panel_Indicator.GetComponent<TweenPosition>();

            // 처음 접속
            if (NetBattleData.Instance.PvEStageIndex == 0 && mIsFirst)
            {
                mIsFirst = false;

                if (GlobalData.Instance.m_PlayerPrefs_FinalStageIndex > 0 && !GlobalData.Instance.IsTutorialPlaying)
                {
                    short wThemaIndex, wMapIndex;
                    string szMapName, szXML_Name, szCutSceneXmlName;

                    // Only the theme returned by GetStageBase is used here, to select the world.
                    // The other outputs are discarded.
                    TableManager.GetStageBase(GlobalData.Instance.m_PlayerPrefs_FinalStageIndex, out wThemaIndex, out wMapIndex, out szMapName, out szXML_Name, out szCutSceneXmlName);

                    IndicatorWorldNum = wThemaIndex;

                    SetWorld(wThemaIndex, true);

                    // The difficulty is found by table membership, checking Hard, then Normal,
                    // then Easy. If the index is in none of the tables, Difficulty keeps its
                    // previous value.
                    Stage_Hard.Values HardStage = TableManager.GetHardStage(GlobalData.Instance.m_PlayerPrefs_FinalStageIndex);
                    if (HardStage != null)
                    {
                        Difficulty = WD_Define.STAGE_LEVEL_TYPE.SLT_HARD;
                    }
                    else
                    {
                        Stage_Normal.Values NormalStage = TableManager.GetNormalStage(GlobalData.Instance.m_PlayerPrefs_FinalStageIndex);
                        if (NormalStage != null)
                        {
                            Difficulty = WD_Define.STAGE_LEVEL_TYPE.SLT_NORMAL;
                        }
                        else
                        {
                            Stage_Easy.Values EasyStage = TableManager.GetEasyStage(GlobalData.Instance.m_PlayerPrefs_FinalStageIndex);
                            if (EasyStage != null)
                            {
                                Difficulty = WD_Define.STAGE_LEVEL_TYPE.SLT_EASY;
                            }
                        }
                    }
                }
                else
                {
                    // No saved stage, so the highest difficulty with any progress wins. Each
                    // branch asks for the next stage after the progress index, bounded by Theme_4,
                    // and moves to that stage's world. When there is no next stage the world stays
                    // where it was, but the difficulty is still set. Example: a hard index of 0
                    // with a normal index above 0 selects Normal and the world of the next normal
                    // stage.
                    if (UserDataManager.Instance.GetUserData().m_nHardStageIndex > 0)
                    {
                        Stage_Hard.Values HardStage = TableManager.GetNextHardStage(UserDataManager.Instance.GetUserData().m_nHardStageIndex, (int)StageTheme.Theme_4);
                        if (HardStage != null) {
                            IndicatorWorldNum = HardStage.StageThema;
                            SetWorld(HardStage.StageThema, true);
                        }
                        
                        Difficulty = WD_Define.STAGE_LEVEL_TYPE.SLT_HARD;
                    }
                    else if (UserDataManager.Instance.GetUserData().m_nNormalStageIndex > 0)
                    {
                        Stage_Normal.Values NormalStage = TableManager.GetNextNormalStage(UserDataManager.Instance.GetUserData().m_nNormalStageIndex, (int)StageTheme.Theme_4);
                        if (NormalStage != null) {
                            IndicatorWorldNum = NormalStage.StageThema;
                            SetWorld(NormalStage.StageThema, true);
                        }
                        
                        Difficulty = WD_Define.STAGE_LEVEL_TYPE.SLT_NORMAL;
                    }
                    else
                    {
                        Stage_Easy.Values EasyStage = TableManager.GetNextEasyStage(UserDataManager.Instance.GetUserData().m_nEasyStageIndex, (int)StageTheme.Theme_4);
                        if (EasyStage != null) {
                            IndicatorWorldNum = EasyStage.StageThema;
                            SetWorld(EasyStage.StageThema, true);
                        }
                        
                        Difficulty = WD_Define.STAGE_LEVEL_TYPE.SLT_EASY;
                    }
                }
            }
            else if (NetBattleData.Instance.PvEStageIndex > 0)
            {
                short wThemaIndex, wMapIndex;
                string szMapName, szXML_Name, szCutSceneXmlName;

                TableManager.GetStageBase(NetBattleData.Instance.PvEStageIndex, out wThemaIndex, out wMapIndex, out szMapName, out szXML_Name, out szCutSceneXmlName);

                IndicatorWorldNum = wThemaIndex;

                SetWorld(wThemaIndex, true);

                Stage_Hard.Values HardStage = TableManager.GetHardStage(NetBattleData.Instance.PvEStageIndex);
                if (HardStage != null)
                {
                    Difficulty = WD_Define.STAGE_LEVEL_TYPE.SLT_HARD;
                }
                else
                {
                    Stage_Normal.Values NormalStage = TableManager.GetNormalStage(NetBattleData.Instance.PvEStageIndex);
                    if (NormalStage != null)
                    {
                        Difficulty = WD_Define.STAGE_LEVEL_TYPE.SLT_NORMAL;
                    }
                    else
                    {
                        Stage_Easy.Values EasyStage = TableManager.GetEasyStage(NetBattleData.Instance.PvEStageIndex);
                        if (EasyStage != null)
                        {
                            Difficulty = WD_Define.STAGE_LEVEL_TYPE.SLT_EASY;
                        }
                    }
                }
            }

            // Repaint order: stage existence and indicator, star marks, title and dropdown,
            // chapter slots, then the indicator again, which also repaints the slots once more.
            CheckStageState();

            CheckStageAchieveStar();

            CheckCurrentDifficulty();

            ChangeStageEnterColor(Difficulty);

            ShowIndicator();

            // The indicator panel is hidden after ShowIndicator has positioned it, so an enable
            // always ends with it hidden, whatever ShowIndicator decided.
            Panel_Indicator.gameObject.SetActive(false);

            this.SetLeaderHero();

            // During the tutorial the first chapter's window opens at once. OpenChapterWindow
            // takes a 0-based chapter number.
            if(GlobalData.Instance.IsTutorialPlaying)
            {
                this.OpenChapterWindow(0);
            }

            // Reopens the chapter saved by SelectChapter. This runs after the tutorial call, so
            // when both flags hold, the saved chapter's window is the one left open.
            if (GlobalData.Instance.IsWantPVEMode && Instance != null)
            {
                Instance.OpenChapterWindow(GlobalData.Instance.LastPVEChapter);
            }

            // A stored flag value of 1 shows the new-notice view for the stored notice index.
            if (GlobalData.Instance.m_PlayerPrefs_NewNotice == 1)
            {
                _PvENewNoticeView.OnNewNoticeView(GlobalData.Instance.m_PlayerPrefs_NewNotice_Index);
            }
        }
    }

    /// <summary>
    /// Runs once, after the first OnEnable, and sets the Hard button lock from the config flag.
    /// Each reference is null-checked, so either one may be left unassigned.
    /// </summary>
    public void Start()
    {
        if(false == SolriTroSDKManager.Instance.Conf.pvehardopen_yn)
        {
            if(null != this.Collider_HardBtn)
            {
                this.Collider_HardBtn.enabled = false;
            }

            if( null != this.Obj_HardLock )
            {
                this.Obj_HardLock.SetActive( true );
            }
        }
        else
        {
            if (null != this.Collider_HardBtn)
            {
                this.Collider_HardBtn.enabled = true;
            }

            if (null != this.Obj_HardLock)
            {
                this.Obj_HardLock.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Repaints the chapter entry slots for a difficulty: difficulty labels, star totals, the
    /// chapter background and skill text, the tutorial label, and each slot's unlocked or locked
    /// look. The lock state comes from the last cleared stage's theme, last-of-theme flag and
    /// level, combined with the user's progress index for Diff.
    /// </summary>
    private void ChangeStageEnterColor(WD_Define.STAGE_LEVEL_TYPE Diff)
    {
        // All three values describe UserDataManager.Instance.LastClearStageIndex, whichever table
        // it belongs to. StageLevel is compared with 1, 2 and 3 below to pick the branch inside
        // each difficulty.
        short nTheme = TableManager.GetStageThema(UserDataManager.Instance.LastClearStageIndex);
        short StageLast = TableManager.GetStageLast(UserDataManager.Instance.LastClearStageIndex);
        short StageLevel = TableManager.GetStageLevel(UserDataManager.Instance.LastClearStageIndex);

        for (int n = 0; n < List_StageEnterDifficult.Count; n++)
        {
            if (Diff == WD_Define.STAGE_LEVEL_TYPE.SLT_EASY)
            {
                List_StageEnterDifficult[n].text = TableManager.GetETCString(350001546);
            }
            else if (Diff == WD_Define.STAGE_LEVEL_TYPE.SLT_NORMAL)
            {
                List_StageEnterDifficult[n].text = TableManager.GetETCString(350001547);
            }
            else
            {
                List_StageEnterDifficult[n].text = TableManager.GetETCString(350001548);
            }
        }

        for (int n = 0; n < List_StageEnterClearStarLabel.Count; n++)
        {
            // Example: 14 stars in theme 1 for Diff gives the text 14/[00FF00]36, where the
            // bracket is an NGUI color tag.
            List_StageEnterClearStarLabel[n].text = getTotalStarCount(n+1, Diff).ToString() + "/[00FF00]36";
        }

        if (Spr_ChapterBG != null && Label_ChapterDesc != null && Label_ChapterDescTitle != null)
        {
            // This switch reads the Difficulty field, not Diff; both calls in this class pass
            // Difficulty, so the two agree. The first table row whose theme equals CurrentWorld
            // supplies the sprite and strings. The inner break leaves only the for loop, and if no
            // row matches, the previous contents stay.
            switch (Difficulty)
            {
                case WD_Define.STAGE_LEVEL_TYPE.SLT_EASY:
                    {
                        for (int i = 0; i < Stage_Easy.list.Count; i++)
                        {
                            Stage_Easy.Values values = Stage_Easy.list[i];
                            if (CurrentWorld == values.StageThema)
                            {
                                TownMaster.Instance.SetSpriteImage(ref Spr_ChapterBG, values.Loading_SpriteName, values.Loading_AtlasName);
                                Label_ChapterDesc.text = TableManager.GetETCString(values.ThemeSkillIndex);
                                Label_ChapterDescTitle.text = TableManager.GetETCString(values.ThemeSkillNameIndex);
                                break;
                            }
                        }
                    }
                    break;
                case WD_Define.STAGE_LEVEL_TYPE.SLT_NORMAL:
                    {
                        for (int i = 0; i < Stage_Normal.list.Count; i++)
                        {
                            Stage_Normal.Values values = Stage_Normal.list[i];
                            if (CurrentWorld == values.StageThema)
                            {
                                TownMaster.Instance.SetSpriteImage(ref Spr_ChapterBG, values.Loading_SpriteName, values.Loading_AtlasName);
                                Label_ChapterDesc.text = TableManager.GetETCString(values.ThemeSkillIndex);
                                Label_ChapterDescTitle.text = TableManager.GetETCString(values.ThemeSkillNameIndex);
                                break;
                            }
                        }
                    }
                    break;
                case WD_Define.STAGE_LEVEL_TYPE.SLT_HARD:
                    {
                        for (int i = 0; i < Stage_Hard.list.Count; i++)
                        {
                            Stage_Hard.Values values = Stage_Hard.list[i];
                            if (CurrentWorld == values.StageThema)
                            {
                                TownMaster.Instance.SetSpriteImage(ref Spr_ChapterBG, values.Loading_SpriteName, values.Loading_AtlasName);
                                Label_ChapterDesc.text = TableManager.GetETCString(values.ThemeSkillIndex);
                                Label_ChapterDescTitle.text = TableManager.GetETCString(values.ThemeSkillNameIndex);
                                break;
                            }
                        }
                    }
                    break;
                default:
                    {
                        for (int i = 0; i < Stage_Easy.list.Count; i++)
                        {
                            Stage_Easy.Values values = Stage_Easy.list[i];
                            if (CurrentWorld == values.StageThema)
                            {
                                TownMaster.Instance.SetSpriteImage(ref Spr_ChapterBG, values.Loading_SpriteName, values.Loading_AtlasName);
                                Label_ChapterDesc.text = TableManager.GetETCString(values.ThemeSkillIndex);
                                Label_ChapterDescTitle.text = TableManager.GetETCString(values.ThemeSkillNameIndex);
                                break;
                            }
                        }
                    }
                    break;
            }
        }

        Color selectedColor = this.Color_Easy;

        // 튜토리얼 라벨

        if (Obj_TutorialLabel != null)
        {
            // The tutorial label appears only for Easy in world 1 and is hidden in every other
            // case.
            if (Diff == WD_Define.STAGE_LEVEL_TYPE.SLT_EASY && CurrentWorld == 1)
                Obj_TutorialLabel.SetActive(true);
            else
                Obj_TutorialLabel.SetActive(false);
        }

        switch (Diff)
        {
            case WD_Define.STAGE_LEVEL_TYPE.SLT_EASY:
                // If the last cleared stage closes its theme and is not past the easy progress
                // index, the following theme counts as reached as well. Example: a last clear that
                // closes theme 2 within easy progress raises nTheme from 2 to 3, so the loop below
                // unlocks slots 0 to 2.
                if (StageLast == 1 && UserDataManager.Instance.LastClearStageIndex <= UserDataManager.Instance.GetUserData().m_nEasyStageIndex)
                {
                    nTheme++;
                }

                // When the last clear's level is above 1, slot 0 is always unlocked and slots 1 to
                // 3 each unlock independently by comparing the easy progress index with a fixed
                // threshold. Otherwise every slot below nTheme unlocks and the rest lock.
                if (StageLevel > 1)
                {
                    List_StageEnter[0].color = Color_Easy;
                    List_StageEnterClearStarObject[0].SetActive(true);
                    List_StageEnterDifficult[0].enabled = true;
                    List_StageEnterLock[0].enabled = false;

                    if (UserDataManager.Instance.GetUserData().m_nEasyStageIndex >= 1112)
                    {
                        List_StageEnter[1].color = Color_Easy;
                        List_StageEnterClearStarObject[1].SetActive(true);
                        List_StageEnterDifficult[1].enabled = true;
                        List_StageEnterLock[1].enabled = false;
                    }
                    else
                    {
                        List_StageEnter[1].color = Color_Limit;
                        List_StageEnterClearStarObject[1].SetActive(false);
                        List_StageEnterDifficult[1].enabled = false;
                        List_StageEnterLock[1].enabled = true;
                    }

                    if (UserDataManager.Instance.GetUserData().m_nEasyStageIndex >= 1212)
                    {
                        List_StageEnter[2].color = Color_Easy;
                        List_StageEnterClearStarObject[2].SetActive(true);
                        List_StageEnterDifficult[2].enabled = true;
                        List_StageEnterLock[2].enabled = false;
                    }
                    else
                    {
                        List_StageEnter[2].color = Color_Limit;
                        List_StageEnterClearStarObject[2].SetActive(false);
                        List_StageEnterDifficult[2].enabled = false;
                        List_StageEnterLock[2].enabled = true;
                    }

                    if (UserDataManager.Instance.GetUserData().m_nEasyStageIndex >= 1312)
                    {
                        List_StageEnter[3].color = Color_Easy;
                        List_StageEnterClearStarObject[3].SetActive(true);
                        List_StageEnterDifficult[3].enabled = true;
                        List_StageEnterLock[3].enabled = false;
                    }
                    else
                    {
                        List_StageEnter[3].color = Color_Limit;
                        List_StageEnterClearStarObject[3].SetActive(false);
                        List_StageEnterDifficult[3].enabled = false;
                        List_StageEnterLock[3].enabled = true;
                    }
                }
                else
                {
                    // Slot i unlocks when i is at most nTheme - 1. Example: nTheme 1 unlocks slot
                    // 0 only, and nTheme 4 unlocks all four.
                    for (int i = 0; i < List_StageEnter.Count; i++)
                    {
                        if (i > nTheme - 1)
                        {
                            List_StageEnter[i].color = Color_Limit;
                            List_StageEnterClearStarObject[i].SetActive(false);
                            List_StageEnterDifficult[i].enabled = false;
                            List_StageEnterLock[i].enabled = true;
                        }
                        else
                        {
                            List_StageEnter[i].color = Color_Easy;
                            List_StageEnterClearStarObject[i].SetActive(true);
                            List_StageEnterDifficult[i].enabled = true;
                            List_StageEnterLock[i].enabled = false;
                        }
                    }
                }
                break;
            case WD_Define.STAGE_LEVEL_TYPE.SLT_NORMAL:
                // Same theme bump as Easy, but measured against the normal progress index.
                if (StageLast == 1 && UserDataManager.Instance.LastClearStageIndex <= UserDataManager.Instance.GetUserData().m_nNormalStageIndex)
                {
                    nTheme++;
                }

                // Above level 2, slots 1 to 3 follow fixed normal-index thresholds and slot 0
                // keeps whatever it had. At level 2, slots below nTheme unlock. At lower levels,
                // each slot is decided by the theme-clear table checks in the last branch.
                if (StageLevel > 2)
                {
                    if (UserDataManager.Instance.GetUserData().m_nNormalStageIndex >= 2112)
                    {
                        List_StageEnter[1].color = Color_Normal;
                        List_StageEnterClearStarObject[1].SetActive(true);
                        List_StageEnterDifficult[1].enabled = true;
                        List_StageEnterLock[1].enabled = false;
                    }
                    else
                    {
                        List_StageEnter[1].color = Color_Limit;
                        List_StageEnterClearStarObject[1].SetActive(false);
                        List_StageEnterDifficult[1].enabled = false;
                        List_StageEnterLock[1].enabled = true;
                    }

                    if (UserDataManager.Instance.GetUserData().m_nNormalStageIndex >= 2212)
                    {
                        List_StageEnter[2].color = Color_Normal;
                        List_StageEnterClearStarObject[2].SetActive(true);
                        List_StageEnterDifficult[2].enabled = true;
                        List_StageEnterLock[2].enabled = false;
                    }
                    else
                    {
                        List_StageEnter[2].color = Color_Limit;
                        List_StageEnterClearStarObject[2].SetActive(false);
                        List_StageEnterDifficult[2].enabled = false;
                        List_StageEnterLock[2].enabled = true;
                    }

                    if (UserDataManager.Instance.GetUserData().m_nNormalStageIndex >= 2312)
                    {
                        List_StageEnter[3].color = Color_Normal;
                        List_StageEnterClearStarObject[3].SetActive(true);
                        List_StageEnterDifficult[3].enabled = true;
                        List_StageEnterLock[3].enabled = false;
                    }
                    else
                    {
                        List_StageEnter[3].color = Color_Limit;
                        List_StageEnterClearStarObject[3].SetActive(false);
                        List_StageEnterDifficult[3].enabled = false;
                        List_StageEnterLock[3].enabled = true;
                    }
                }
                else if (StageLevel == 2)
                {
                    for (int i = 0; i < List_StageEnter.Count; i++)
                    {
                        if (i > nTheme - 1)
                        {
                            List_StageEnter[i].color = Color_Limit;
                            List_StageEnterClearStarObject[i].SetActive(false);
                            List_StageEnterDifficult[i].enabled = false;
                            List_StageEnterLock[i].enabled = true;
                        }
                        else
                        {
                            List_StageEnter[i].color = Color_Normal;
                            List_StageEnterClearStarObject[i].SetActive(true);
                            List_StageEnterDifficult[i].enabled = true;
                            List_StageEnterLock[i].enabled = false;
                        }
                    }
                }
                else
                {
                    //1-1은 스테이지 클리어시 표시, 2-1 부터 각각 테마를 클리어하였는지 확인
                    for (int i = 0; i < List_StageEnter.Count; i++)
                    {
                        // The slot of the theme just closed (nTheme equals i + 1 and StageLast is
                        // 1) unlocks when TableManager.IsThemaClear with level 2 and index i
                        // returns true.
                        if (nTheme == i + 1 && StageLast == 1)
                        {
                            if (TableManager.IsThemaClear(2, i, UserDataManager.Instance.LastClearStageIndex))
                            {
                                List_StageEnter[i].color = Color_Normal;
                                List_StageEnterClearStarObject[i].SetActive(true);
                                List_StageEnterDifficult[i].enabled = true;
                                List_StageEnterLock[i].enabled = false;
                            }
                            else
                            {
                                List_StageEnter[i].color = Color_Limit;
                                List_StageEnterClearStarObject[i].SetActive(false);
                                List_StageEnterDifficult[i].enabled = false;
                                List_StageEnterLock[i].enabled = true;
                            }
                        }
                        else if (nTheme > i + 1)
                        {
                            // Earlier themes stay locked until the level-1 check for Theme_4
                            // passes. After that, slot 0 unlocks directly and every other slot
                            // needs the level-2 check for its own index.
                            if (TableManager.IsThemaClear(1, (int)StageTheme.Theme_4, UserDataManager.Instance.LastClearStageIndex))
                            {
                                if (i != 0)
                                {
                                    if (TableManager.IsThemaClear(2, i, UserDataManager.Instance.LastClearStageIndex))
                                    {
                                        List_StageEnter[i].color = Color_Normal;
                                        List_StageEnterClearStarObject[i].SetActive(true);
                                        List_StageEnterDifficult[i].enabled = true;
                                        List_StageEnterLock[i].enabled = false;
                                    }
                                    else
                                    {
                                        List_StageEnter[i].color = Color_Limit;
                                        List_StageEnterClearStarObject[i].SetActive(false);
                                        List_StageEnterDifficult[i].enabled = false;
                                        List_StageEnterLock[i].enabled = true;
                                    }
                                }
                                else
                                {
                                    List_StageEnter[i].color = Color_Normal;
                                    List_StageEnterClearStarObject[i].SetActive(true);
                                    List_StageEnterDifficult[i].enabled = true;
                                    List_StageEnterLock[i].enabled = false;
                                }
                            }
                            else
                            {
                                List_StageEnter[i].color = Color_Limit;
                                List_StageEnterClearStarObject[i].SetActive(false);
                                List_StageEnterDifficult[i].enabled = false;
                                List_StageEnterLock[i].enabled = true;
                            }
                        }
                        else
                        {
                            // Themes beyond nTheme stay locked.
                            List_StageEnter[i].color = Color_Limit;
                            List_StageEnterClearStarObject[i].SetActive(false);
                            List_StageEnterDifficult[i].enabled = false;
                            List_StageEnterLock[i].enabled = true;
                        }
                    }
                }
                break;
            case WD_Define.STAGE_LEVEL_TYPE.SLT_HARD:
                // Hard repeats the Normal layout one level up. The theme bump uses the hard
                // progress index, fixed thresholds apply above level 3, the nTheme rule applies at
                // level 3, and per-slot clear checks apply below.
                if (StageLast == 1 && UserDataManager.Instance.LastClearStageIndex <= UserDataManager.Instance.GetUserData().m_nHardStageIndex)
                {
                    nTheme++;
                }
                if (StageLevel > 3)
                {
                    if (UserDataManager.Instance.GetUserData().m_nHardStageIndex >= 3112)
                    {
                        List_StageEnter[1].color = Color_Hard;
                        List_StageEnterClearStarObject[1].SetActive(true);
                        List_StageEnterDifficult[1].enabled = true;
                        List_StageEnterLock[1].enabled = false;
                    }
                    else
                    {
                        List_StageEnter[1].color = Color_Limit;
                        List_StageEnterClearStarObject[1].SetActive(false);
                        List_StageEnterDifficult[1].enabled = false;
                        List_StageEnterLock[1].enabled = true;
                    }

                    if (UserDataManager.Instance.GetUserData().m_nHardStageIndex >= 3212)
                    {
                        List_StageEnter[2].color = Color_Hard;
                        List_StageEnterClearStarObject[2].SetActive(true);
                        List_StageEnterDifficult[2].enabled = true;
                        List_StageEnterLock[2].enabled = false;
                    }
                    else
                    {
                        List_StageEnter[2].color = Color_Limit;
                        List_StageEnterClearStarObject[2].SetActive(false);
                        List_StageEnterDifficult[2].enabled = false;
                        List_StageEnterLock[2].enabled = true;
                    }

                    if (UserDataManager.Instance.GetUserData().m_nHardStageIndex >= 3312)
                    {
                        List_StageEnter[3].color = Color_Hard;
                        List_StageEnterClearStarObject[3].SetActive(true);
                        List_StageEnterDifficult[3].enabled = true;
                        List_StageEnterLock[3].enabled = false;
                    }
                    else
                    {
                        List_StageEnter[3].color = Color_Limit;
                        List_StageEnterClearStarObject[3].SetActive(false);
                        List_StageEnterDifficult[3].enabled = false;
                        List_StageEnterLock[3].enabled = true;
                    }
                }
                else if (StageLevel == 3)
                {
                    for (int i = 0; i < List_StageEnter.Count; i++)
                    {
                        if (i > nTheme - 1)
                        {
                            List_StageEnter[i].color = Color_Limit;
                            List_StageEnterClearStarObject[i].SetActive(false);
                            List_StageEnterDifficult[i].enabled = false;
                            List_StageEnterLock[i].enabled = true;
                        }
                        else
                        {
                            List_StageEnter[i].color = Color_Hard;
                            List_StageEnterClearStarObject[i].SetActive(true);
                            List_StageEnterDifficult[i].enabled = true;
                            List_StageEnterLock[i].enabled = false;
                        }
                    }
                }
                else
                {
                    // Unlike Normal, earlier themes here need only their own hard clear check,
                    // with no Theme_4 prerequisite and no special case for slot 0.
                    for (int i = 0; i < List_StageEnter.Count; i++)
                    {
                        if (nTheme == i + 1 && StageLast == 1)
                        {
                            if (TableManager.IsThemaClear((int)WD_Define.STAGE_LEVEL_TYPE.SLT_HARD , i, UserDataManager.Instance.LastClearStageIndex))
                            {
                                List_StageEnter[i].color = Color_Hard;
                                List_StageEnterClearStarObject[i].SetActive(true);
                                List_StageEnterDifficult[i].enabled = true;
                                List_StageEnterLock[i].enabled = false;
                            }
                            else
                            {
                                List_StageEnter[i].color = Color_Limit;
                                List_StageEnterClearStarObject[i].SetActive(false);
                                List_StageEnterDifficult[i].enabled = false;
                                List_StageEnterLock[i].enabled = true;
                            }
                        }
                        else if (nTheme > i + 1)
                        {
                            if (TableManager.IsThemaClear((int)WD_Define.STAGE_LEVEL_TYPE.SLT_HARD, i, UserDataManager.Instance.LastClearStageIndex))
                            {
                                List_StageEnter[i].color = Color_Hard;
                                List_StageEnterClearStarObject[i].SetActive(true);
                                List_StageEnterDifficult[i].enabled = true;
                                List_StageEnterLock[i].enabled = false;
                            }
                            else
                            {
                                List_StageEnter[i].color = Color_Limit;
                                List_StageEnterClearStarObject[i].SetActive(false);
                                List_StageEnterDifficult[i].enabled = false;
                                List_StageEnterLock[i].enabled = true;
                            }
                        }
                        else
                        {
                            List_StageEnter[i].color = Color_Limit;
                            List_StageEnterClearStarObject[i].SetActive(false);
                            List_StageEnterDifficult[i].enabled = false;
                            List_StageEnterLock[i].enabled = true;
                        }
                    }
                }

                break;
        }
    }

    /// <summary>
    /// 선택난이도에 해당하는 테마(별 획득 수)를 반환
    /// </summary>
    public int getTotalStarCount(int nTheme , WD_Define.STAGE_LEVEL_TYPE Difficulty)
    {
        int ret = 0;
        // The parameter Difficulty hides the field of the same name. An entry counts only when its
        // stage index has a row in that difficulty's table and the row's theme equals nTheme. For
        // a value outside the three levels no filter applies, and every entry counts.
        for (int n = 0; n < UserDataManager.Instance.MyStageAchieveStarList.elementVector.Count; n++ )
        {
            WD_Struct.StageInfo info = UserDataManager.Instance.MyStageAchieveStarList.elementVector[n];

            if (Difficulty == WD_Define.STAGE_LEVEL_TYPE.SLT_EASY)
            {
                Stage_Easy.Values tvalue = TableManager.GetEasyStage(info.m_nStageIndex);
                if (tvalue == null)
                    continue;
                if (nTheme != tvalue.StageThema)
                    continue;
            }
            else if (Difficulty == WD_Define.STAGE_LEVEL_TYPE.SLT_NORMAL)
            {
                Stage_Normal.Values tvalue = TableManager.GetNormalStage(info.m_nStageIndex);
                if(tvalue == null)
                    continue;
                if( nTheme != tvalue.StageThema )
                    continue;
            }
            else if (Difficulty == WD_Define.STAGE_LEVEL_TYPE.SLT_HARD)
            {
                Stage_Hard.Values tvalue = TableManager.GetHardStage(info.m_nStageIndex);
                if(tvalue == null)
                    continue;
                if(nTheme != tvalue.StageThema)
                    continue;
            }

            // The integer value of the entry's eType is what gets added. Example: two matching
            // entries whose eType values are 3 and 2 give 5.
            ret += (int)info.eType;
        }
        return ret;
    }

    #region - Leader Hero -
    /// <summary>
    /// Replaces the leader model under HeroPrefab_Parent. A leader index of 0 returns early and
    /// leaves any model already there in place.
    /// </summary>
    private void SetLeaderHero()
    {
        int leaderHeroIndex = UserDataManager.Instance.GetLeaderHeroIndex();

        if( 0 == leaderHeroIndex )
        {

            return;
        }

        // Destroy is deferred until after the current update, so the children stay in place while
        // this loop walks childCount, and every one of them is removed.
        for( int i = 0; i < HeroPrefab_Parent.childCount; ++i )
        {
            Destroy( HeroPrefab_Parent.GetChild( i ).gameObject );
        }

        HeroPrefab_Inst = UnitManager.Instance.InstantiateUnitForUI( leaderHeroIndex, Unit3DSizeFix, true, true, true, true, 1  );
        
        //애니실행
        HeroEventController eventAniController = HeroPrefab_Inst.GetComponent<HeroEventController>();
        // The idle animation event plays only when the model has a HeroEventController.
        if (eventAniController != null)
        {
            eventAniController.PlayAniEvent(HeroEventController.AniEventType.Idle);
        }

        // GetComponentsInChildren with true includes inactive objects, so every object that
        // carries a ParticleSystem is deactivated. Deactivating it also hides that object's own
        // children.
        Transform[] objs = HeroPrefab_Inst.GetComponentsInChildren<Transform>( true );
        foreach( Transform obj in objs )
        {
            ParticleSystem[] particleSystems = obj.GetComponents<ParticleSystem>();
            foreach( ParticleSystem particle in particleSystems )
            {
                particle.gameObject.SetActive( false );
            }
        }

        // Leader Sprite Layer 변경
        NGUITools.SetLayer(HeroPrefab_Inst, LayerMask.NameToLayer("GUI"));

        // The model is parented after the layer change. Its localPosition and angles are set after
        // parenting, so both are relative to HeroPrefab_Parent: the model sits at the parent's
        // origin, turned by HeroAngles.
        HeroPrefab_Inst.transform.parent = HeroPrefab_Parent;
        HeroPrefab_Inst.transform.localPosition = new Vector3( 0f, 0f, 0f );
        HeroPrefab_Inst.transform.localEulerAngles = HeroAngles;
    }    
    #endregion

    #region - Stages State -
    /// <summary>
    /// Hides every world view, every road view, the stage data and difficulty panels, and the
    /// indicator. List_Worlds, ObjectsOfWorldDependent and the two panels may be null, but
    /// Panel_Indicator must be assigned.
    /// </summary>
    private void AllStageOff()
    {
        if (List_Worlds != null)
        {
            for (int i = 0; i < List_Worlds.Count; i++)
            {
                List_Worlds[i].gameObject.SetActive(false);
            }
        }

        if (ObjectsOfWorldDependent != null)
        {
            for (int i = 0; i < ObjectsOfWorldDependent.Length; i++)
            {
                ObjectsOfWorldDependent[i].gameObject.SetActive(false);
            }
        }

        if (Obj_StageData != null)
            Obj_StageData.SetActive(false);

        if (Obj_StageDifficult != null)
            Obj_StageDifficult.SetActive(false);

        Panel_Indicator.gameObject.SetActive(false);
    }

    /// <summary>
    /// Tells whether a theme is finished at a difficulty, using only the user's progress index for
    /// that difficulty. The result is true when the progress row lies in a later theme, or in the
    /// same theme and is flagged as the theme's last stage. A missing row or an unknown difficulty
    /// gives false. Example: a progress row in theme 3 that is not flagged last gives true for
    /// theme values below 3 and false for 3.
    /// </summary>
    private bool IsClearThemeDifficulty(WD_Define.StageTheme eTheme, WD_Define.STAGE_LEVEL_TYPE eType)
    {
        if (eType == WD_Define.STAGE_LEVEL_TYPE.SLT_EASY)
        {
            Stage_Easy.Values EasyStage = TableManager.GetEasyStage(UserDataManager.Instance.GetUserData().m_nEasyStageIndex);
            if (EasyStage == null)
                return false;

            if (EasyStage.StageThema > (short)eTheme)
            {
                return true;
            }
            else if ((short)eTheme == EasyStage.StageThema && EasyStage.IsLastStageNumOfThema > 0)
            {
                return true;
            }

            return false;
        }
        else if (eType == WD_Define.STAGE_LEVEL_TYPE.SLT_NORMAL)
        {
            Stage_Normal.Values NormalStage = TableManager.GetNormalStage(UserDataManager.Instance.GetUserData().m_nNormalStageIndex);
            if (NormalStage == null)
                return false;

            if (NormalStage.StageThema > (short)eTheme)
            {
                return true;
            }
            else if ((short)eTheme == NormalStage.StageThema && NormalStage.IsLastStageNumOfThema > 0)
            {
                return true;
            }

            return false;
        }
        else if (eType == WD_Define.STAGE_LEVEL_TYPE.SLT_HARD)
        {
            Stage_Hard.Values HardStage = TableManager.GetHardStage(UserDataManager.Instance.GetUserData().m_nHardStageIndex);
            if (HardStage == null)
                return false;

            if (HardStage.StageThema > (short)eTheme)
            {
                return true;
            }
            else if ((short)eTheme == HardStage.StageThema && HardStage.IsLastStageNumOfThema > 0)
            {
                return true;
            }

            return false;
        }

        return false;
    }

    /// <summary>
    /// Rebuilds List_OpenDifficulty. Every entry starts at Easy. For each theme from Theme_1 up to,
    /// but not including, Theme_Max, an Easy clear raises the entry to Normal and a further Normal
    /// clear raises it to Hard. A Normal clear without an Easy clear leaves Easy, because the loop
    /// continues before checking Normal.
    /// </summary>
    void CheckThemeDifficultyOpen()
    {
        List_OpenDifficulty.Clear();

        for (int i = 0; i < (int)WD_Define.StageTheme.Theme_Max; i++)
        {
            List_OpenDifficulty.Add(WD_Define.STAGE_LEVEL_TYPE.SLT_EASY);
        }

        for (int i = (int)WD_Define.StageTheme.Theme_1; i < (int)WD_Define.StageTheme.Theme_Max; i++)
        {
            if (!IsClearThemeDifficulty((WD_Define.StageTheme)i, WD_Define.STAGE_LEVEL_TYPE.SLT_EASY))
                continue;

            List_OpenDifficulty[i] = WD_Define.STAGE_LEVEL_TYPE.SLT_NORMAL;

            if (!IsClearThemeDifficulty((WD_Define.StageTheme)i, WD_Define.STAGE_LEVEL_TYPE.SLT_NORMAL))
                continue;

            List_OpenDifficulty[i] = WD_Define.STAGE_LEVEL_TYPE.SLT_HARD;
        }
    }

    /// <summary>
    /// Updates the key labels. At or above the cap from GT_AUTOCREATKEY_COUNT the timer label is
    /// hidden. Below the cap, the remaining seconds, clamped at 0, are shown in parentheses through
    /// TownMaster.SecondToViewTime. Example: 3 keys with a cap of 5 show 3/ followed by the
    /// color-tagged 5, plus the timer.
    /// </summary>
    public void CheckStageKey(int remainSec)
    {
        // The cap is cast to short for the comparison. The count text is written in two steps, the
        // second appending the tagged cap.
        if (UserDataManager.Instance.MyCommunityInfo.m_nStageKeyCount >= (short)TableManager.GetGlobalBaseByType(WD_Define.GLOBALVALUE_TYPE.GT_AUTOCREATKEY_COUNT).GlobalTypeValue)
        {
            Label_StageKeyRemainSec.enabled = false;
            Label_StageKeyCount.text = UserDataManager.Instance.MyCommunityInfo.m_nStageKeyCount.ToString() + "/";
            Label_StageKeyCount.text += "[52D000]" + TableManager.GetGlobalBaseByType(WD_Define.GLOBALVALUE_TYPE.GT_AUTOCREATKEY_COUNT).GlobalTypeValue.ToString() + "[-]";
        }
        else
        {
            if (remainSec < 0)
            {
                remainSec = 0;
            }
            
            Label_StageKeyRemainSec.enabled = true;
            Label_StageKeyCount.text = UserDataManager.Instance.MyCommunityInfo.m_nStageKeyCount.ToString() + "/";
            Label_StageKeyCount.text += "[52D000]" + TableManager.GetGlobalBaseByType(WD_Define.GLOBALVALUE_TYPE.GT_AUTOCREATKEY_COUNT).GlobalTypeValue.ToString() + "[-]";
            Label_StageKeyRemainSec.text = "(" + TownMaster.Instance.SecondToViewTime(remainSec) + ")";
        }
    }

    /// <summary>
    /// Marks earned stars on the map for the selected difficulty. Every world is first reset to no
    /// stars. Then each achievement entry whose stage has a row in the current table is passed to
    /// its stage view with the entry's eType.
    /// </summary>
    private void CheckStageAchieveStar()
    {
        // 지도에 있는 stage들 초기화시킴
        List_Worlds.ForEach(x => x.InitStageAchieveStar(STAGE_COMPLETED_CLASS_TYPE.SCCT_NONE , (int)Difficulty));

        for (int i = 0; i < UserDataManager.Instance.MyStageAchieveStarList.elementVector.Count; i++)
        {
            int nStageIndex = UserDataManager.Instance.MyStageAchieveStarList.elementVector[i].m_nStageIndex;
            if (this.Difficulty == WD_Define.STAGE_LEVEL_TYPE.SLT_EASY)
            {
                Stage_Easy.Values EasyStage = TableManager.GetEasyStage(nStageIndex);
                if (EasyStage != null)
                {
                    int nTheme = EasyStage.StageThema;
                    int nNum = EasyStage.StageNumber;

                    // The theme and stage number are 1-based, so both are decremented to index
                    // List_Worlds and List_Stages. A row whose theme or number goes past those
                    // lists makes the indexer throw.
                    this.List_Worlds[nTheme - 1].List_Stages[nNum - 1].CheckStageAchieveStar(UserDataManager.Instance.MyStageAchieveStarList.elementVector[i].eType , (int)Difficulty);
                }
            }
            else if (this.Difficulty == WD_Define.STAGE_LEVEL_TYPE.SLT_NORMAL)
            {
                Stage_Normal.Values NormalStage = TableManager.GetNormalStage(nStageIndex);
                if (NormalStage != null)
                {
                    int nTheme = NormalStage.StageThema;
                    int nNum = NormalStage.StageNumber;

                    this.List_Worlds[nTheme - 1].List_Stages[nNum - 1].CheckStageAchieveStar(UserDataManager.Instance.MyStageAchieveStarList.elementVector[i].eType, (int)Difficulty);
                }
            }
            else if (this.Difficulty == WD_Define.STAGE_LEVEL_TYPE.SLT_HARD)
            {
                Stage_Hard.Values HardStage = TableManager.GetHardStage(nStageIndex);
                if (HardStage != null)
                {
                    int nTheme = HardStage.StageThema;
                    int nNum = HardStage.StageNumber;

                    this.List_Worlds[nTheme - 1].List_Stages[nNum - 1].CheckStageAchieveStar(UserDataManager.Instance.MyStageAchieveStarList.elementVector[i].eType, (int)Difficulty);
                }
            }
        }
    }

    /// <summary>
    /// Activates the message panel, sets the text, and resets its alpha tween so the tween replays
    /// from the start even if a previous message is still fading.
    /// </summary>
    public void ShowMessage(string szMessage)
    {
        Panel_Message.gameObject.SetActive(true);
        Label_Message.text = szMessage;

        TweenAlpha Tween_Alpha = Panel_Message.GetComponent<TweenAlpha>();
        Tween_Alpha.Reset();
        Tween_Alpha.Play(true);
    }

	// 테마에 표시된 화살표를 클릭했을 시 - 결국 기본 화면 자체 포커싱이 움직이는 셈 
    void OnClickWorldMap_Left(GameObject kObject)
    {
        // There is no lower-bound check here because SetWorld clamps: from world 1, the request
        // for world 0 lands back on world 1.
        StageIndexCorrection();

        SetWorld(CurrentWorld - 1, true);

        // CheckCurrentDifficulty writes a two-line title, and ChangeWorldNameDifficulty then
        // overwrites Label_MapName with the single-line world name.
        CheckCurrentDifficulty();

        ChangeWorldNameDifficulty();
    }

    void OnClickWorldMap_Right(GameObject kObject)
    {
        // At or past the last world the click returns before anything changes.
        if (CurrentWorld >= List_Worlds.Count)
            return;

        SetWorld(CurrentWorld + 1, true);

        CheckCurrentDifficulty();

        ChangeWorldNameDifficulty();
    }

    /// <summary>
    /// Switches the shown world. It stores and clamps the number, shows Btn_Left except for world 1
    /// and Btn_Right except for the last world, then lets each world view decide its visibility,
    /// renames the title and refreshes the indicator, which repaints the entry slots too.
    /// </summary>
    private void SetWorld(int iWorld, bool bUseTweenMove)
    {
        bUseTweenMove = false;
        
        this.CurrentWorld = iWorld;

        StageIndexCorrection();

        if (Btn_Left != null)
        {
            // Btn_Left depends on the iWorld argument as passed, while Btn_Right uses CurrentWorld
            // after clamping.
            Btn_Left.gameObject.SetActive(iWorld != 1);
        }

        if (Btn_Right != null)
        {
            Btn_Right.gameObject.SetActive(CurrentWorld != List_Worlds.Count);
        }

        HideOtherStages();
        CheckWorldDependentObjects();
        ChangeWorldName();
        ShowIndicator();
    }

    /// <summary>
    /// Repaints the entry slots, then places or hides the indicator. Away from IndicatorWorldNum,
    /// all roads are painted passed for an earlier world and unpassed for a later one, and the
    /// indicator returns only for a last battle stage in this world. In that world, the indicator
    /// goes to the next stage, or to the last battle stage when one is recorded.
    /// </summary>
    private void ShowIndicator()
    {
        ChangeStageEnterColor(Difficulty);

        if (CurrentWorld != IndicatorWorldNum)
        {
            Panel_Indicator.gameObject.SetActive(false);

            // Example: IndicatorWorldNum 3 with CurrentWorld 2 paints every road yellow, and
            // CurrentWorld 4 paints every road gray.
            if (CurrentWorld < IndicatorWorldNum)
            {
                AllRoad_Pass();
            }
            else if (CurrentWorld > IndicatorWorldNum)
            {
                AllRoad_UnPass();
            }

            // 2013/09/09 플레이어 정보에서 바로 튜토리얼 or PvE/PvP로 넘어갔을 때, 그 전에 했던 게 보이는 효과를 없앰 1.
            if (GlobalData.Instance.FinalBattleStageIndex > 0)
            {
                // The last battle stage's difficulty is found by checking Easy, Normal and Hard in
                // turn, with a later match overwriting an earlier one. SLT_NONE remains when no
                // table has the stage.
                STAGE_LEVEL_TYPE eStageType = STAGE_LEVEL_TYPE.SLT_NONE;

                Stage_Easy.Values EasyStage = TableManager.GetEasyStage(GlobalData.Instance.FinalBattleStageIndex);
                if (EasyStage != null)
                {
                    eStageType = STAGE_LEVEL_TYPE.SLT_EASY;
                }

                Stage_Normal.Values NormalStage = TableManager.GetNormalStage(GlobalData.Instance.FinalBattleStageIndex);
                if (NormalStage != null)
                {
                    eStageType = STAGE_LEVEL_TYPE.SLT_NORMAL;
                }

                Stage_Hard.Values HardStage = TableManager.GetHardStage(GlobalData.Instance.FinalBattleStageIndex);
                if (HardStage != null)
                {
                    eStageType = STAGE_LEVEL_TYPE.SLT_HARD;
                }

                if (Difficulty != eStageType)
                {
                    this.Panel_Indicator.gameObject.SetActive(false);
                }
                else
                {
                    short pwThemaIndex, pwMapIndex;
                    string szMapName, szXML_Name, szCutSceneXmlName;

                    TableManager.GetStageBase(GlobalData.Instance.FinalBattleStageIndex, out pwThemaIndex, out pwMapIndex, out szMapName, out szXML_Name, out szCutSceneXmlName);

                    // The stage view is searched for only when the battle stage's theme is the
                    // world on screen; otherwise the panel stays hidden.
                    if (CurrentWorld == pwThemaIndex)
                    {
                        // GetBattleFinalStage can return null, and SettingPanelIndicator turns
                        // that into a hidden panel.
                        StageUIView StageView = GetBattleFinalStage(GlobalData.Instance.FinalBattleStageIndex);
                        SettingPanelIndicator(StageView, pwThemaIndex);
                    }
                    else
                    {
                        this.Panel_Indicator.gameObject.SetActive(false);
                    }
                }
            }
            
        }
        else
        {
            // These defaults of 1 stand when there is no next stage. The theme is passed on to
            // SettingStageLoad below.
            int theme = 1;
            int number = 1;
            int level = 1;

            if (Difficulty == WD_Define.STAGE_LEVEL_TYPE.SLT_HARD)
            {
                Stage_Hard.Values HardStage = TableManager.GetNextHardStage(UserDataManager.Instance.GetUserData().m_nHardStageIndex, (int)StageTheme.Theme_4);
                if (HardStage != null)
                {
                    theme = HardStage.StageThema;
                    number = HardStage.StageNumber;
                    level = HardStage.StageLevel;
                }
            }
            else if (Difficulty == WD_Define.STAGE_LEVEL_TYPE.SLT_NORMAL)
            {
                Stage_Normal.Values NormalStage = TableManager.GetNextNormalStage(UserDataManager.Instance.GetUserData().m_nNormalStageIndex, (int)StageTheme.Theme_4);
                if (NormalStage != null)
                {
                    theme = NormalStage.StageThema;
                    number = NormalStage.StageNumber;
                    level = NormalStage.StageLevel;
                }
            }
            else if (Difficulty == WD_Define.STAGE_LEVEL_TYPE.SLT_EASY)
            {
                Stage_Easy.Values EasyStage = TableManager.GetNextEasyStage(UserDataManager.Instance.GetUserData().m_nEasyStageIndex, (int)StageTheme.Theme_4);
                if (EasyStage != null)
                {
                    theme = EasyStage.StageThema;
                    number = EasyStage.StageNumber;
                    level = EasyStage.StageLevel;
                }
            }

            // 2013/09/09 플레이어 정보에서 바로 튜토리얼 or PvE/PvP로 넘어갔을 때, 그 전에 했던 게 보이는 효과를 없앰 2.
            if (GlobalData.Instance.FinalBattleStageIndex <= 0)
            {
                // With no battle recorded, the indicator follows the next stage of the selected
                // difficulty. Without such a stage view it is hidden, and nothing else changes.
                StageUIView CurrentStage = GetCurrentStage();
                if (CurrentStage == null)
                {
                    Panel_Indicator.gameObject.SetActive(false);
                    return;
                }

                // The roads of that stage's world are colored up to the stage before the indicator
                // decision.
                CheckStageRoad(CurrentStage.WorldNum, CurrentStage.StageNum);

                if (Difficulty == WD_Define.STAGE_LEVEL_TYPE.SLT_EASY)
                {
                    // For Easy, the indicator is hidden once Easy Theme_4 counts as cleared.
                    if (IsClearThemeDifficulty(WD_Define.StageTheme.Theme_4, WD_Define.STAGE_LEVEL_TYPE.SLT_EASY))
                    {
                        Panel_Indicator.gameObject.SetActive(false);
                    }
                    else
                    {
                        // SetLastStage marks the stage view for the selected difficulty.
                        // IndicatorWorldNum is updated so that later world switches compare
                        // against this world.
                        CurrentStage.SetLastStage(Difficulty);
                        Panel_Indicator.gameObject.SetActive(true);
                        IndicatorWorldNum = CurrentStage.WorldNum;
                        Vector3 oldPanelLocalPos = Panel_Indicator.transform.localPosition;
                        // The panel goes 90 local units above the stage and keeps its own z.
                        // Example: a stage at (120, -40, 0) with the panel at z -5 puts the panel
                        // at (120, 50, -5).
                        Panel_Indicator.transform.localPosition = CurrentStage.transform.localPosition + new Vector3(0, 90, 0);
                        Panel_Indicator.transform.localPosition = new Vector3(Panel_Indicator.transform.localPosition.x, Panel_Indicator.transform.localPosition.y, oldPanelLocalPos.z);
                        if (kTweenPosForIndicator != null)
                        {
                            // from and to are the same point, so the tween restarts at the panel's
                            // new position without moving it.
                            kTweenPosForIndicator.from = Panel_Indicator.transform.localPosition - new Vector3(0, 0, 0);

                            kTweenPosForIndicator.to = Panel_Indicator.transform.localPosition - new Vector3(0, 0, 0);

                            kTweenPosForIndicator.Reset();
                            kTweenPosForIndicator.Play(true);
                        }
                    }
                }
                else if (Difficulty == WD_Define.STAGE_LEVEL_TYPE.SLT_NORMAL)
                {
                    // Normal shows the indicator only after Easy Theme_4 is cleared. Before that,
                    // every road turns gray and the panel is hidden.
                    if (IsClearThemeDifficulty(WD_Define.StageTheme.Theme_4, WD_Define.STAGE_LEVEL_TYPE.SLT_EASY))
                    {
                        CurrentStage.SetLastStage(Difficulty);
                        Panel_Indicator.gameObject.SetActive(true);
                        IndicatorWorldNum = CurrentStage.WorldNum;
                        Vector3 oldPanelLocalPos = Panel_Indicator.transform.localPosition;
                        Panel_Indicator.transform.localPosition = CurrentStage.transform.localPosition + new Vector3(0, 90, 0);
                        Panel_Indicator.transform.localPosition = new Vector3(Panel_Indicator.transform.localPosition.x, Panel_Indicator.transform.localPosition.y, oldPanelLocalPos.z);
                        if (kTweenPosForIndicator != null)
                        {
                            kTweenPosForIndicator.from = Panel_Indicator.transform.localPosition - new Vector3(0, 0, 0);

                            kTweenPosForIndicator.to = Panel_Indicator.transform.localPosition - new Vector3(0, 0, 0);

                            kTweenPosForIndicator.Reset();
                            kTweenPosForIndicator.Play(true);
                        }
                    }
                    else
                    {
                        AllRoad_UnPass();
                        Panel_Indicator.gameObject.SetActive(false);
                    }
                }
                else if (Difficulty == WD_Define.STAGE_LEVEL_TYPE.SLT_HARD)
                {
                    // Hard needs Normal Theme_4 cleared in the same way, and otherwise hides the
                    // panel and grays every road.
                    if (IsClearThemeDifficulty(WD_Define.StageTheme.Theme_4, WD_Define.STAGE_LEVEL_TYPE.SLT_NORMAL))
                    {
                        CurrentStage.SetLastStage(Difficulty);
                        Panel_Indicator.gameObject.SetActive(true);
                        IndicatorWorldNum = CurrentStage.WorldNum;
                        Vector3 oldPanelLocalPos = Panel_Indicator.transform.localPosition;
                        Panel_Indicator.transform.localPosition = CurrentStage.transform.localPosition + new Vector3(0, 90, 0);
                        Panel_Indicator.transform.localPosition = new Vector3(Panel_Indicator.transform.localPosition.x, Panel_Indicator.transform.localPosition.y, oldPanelLocalPos.z);
                        if (kTweenPosForIndicator != null)
                        {
                            kTweenPosForIndicator.from = Panel_Indicator.transform.localPosition - new Vector3(0, 0, 0);

                            kTweenPosForIndicator.to = Panel_Indicator.transform.localPosition - new Vector3(0, 0, 0);

                            kTweenPosForIndicator.Reset();
                            kTweenPosForIndicator.Play(true);
                        }
                    }
                    else
                    {
                        this.Panel_Indicator.gameObject.SetActive(false);
                        AllRoad_UnPass();
                    }
                }
            }
            else
            {
                // 인디고우 켜는 현재 스테이지 선정
                SettingStageLoad(theme);

                // With a battle recorded, SettingStageLoad has just marked the next stage and
                // updated IndicatorWorldNum. The indicator then moves to the last battle stage
                // only if its difficulty matches and it lies in CurrentWorld.
                STAGE_LEVEL_TYPE eStageType = STAGE_LEVEL_TYPE.SLT_NONE;

                Stage_Easy.Values EasyStage = TableManager.GetEasyStage(GlobalData.Instance.FinalBattleStageIndex);
                if (EasyStage != null)
                {
                    eStageType = STAGE_LEVEL_TYPE.SLT_EASY;
                }

                Stage_Normal.Values NormalStage = TableManager.GetNormalStage(GlobalData.Instance.FinalBattleStageIndex);
                if (NormalStage != null)
                {
                    eStageType = STAGE_LEVEL_TYPE.SLT_NORMAL;
                }

                Stage_Hard.Values HardStage = TableManager.GetHardStage(GlobalData.Instance.FinalBattleStageIndex);
                if (HardStage != null)
                {
                    eStageType = STAGE_LEVEL_TYPE.SLT_HARD;
                }

                if (Difficulty != eStageType)
                {
                    this.Panel_Indicator.gameObject.SetActive(false);
                }
                else
                {
                    short pwThemaIndex, pwMapIndex;
                    string szMapName, szXML_Name, szCutSceneXmlName;

                    TableManager.GetStageBase(GlobalData.Instance.FinalBattleStageIndex, out pwThemaIndex, out pwMapIndex, out szMapName, out szXML_Name, out szCutSceneXmlName);

                    if (CurrentWorld == pwThemaIndex)
                    {
                        StageUIView StageView = GetBattleFinalStage(GlobalData.Instance.FinalBattleStageIndex);
                        SettingPanelIndicator(StageView, pwThemaIndex);
                    }
                    else
                    {
                        this.Panel_Indicator.gameObject.SetActive(false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Marks the next stage of the selected difficulty as the last one and records its world in
    /// IndicatorWorldNum, without moving the panel. Normal and Hard require Easy or Normal Theme_4
    /// cleared; otherwise the roads go gray and the panel is hidden. A missing stage view hides the
    /// panel and returns.
    /// </summary>
    private void SettingStageLoad(int iTheme)
    {
        StageUIView CurrentStage = GetCurrentStage();
        if (CurrentStage == null)
        {
            Panel_Indicator.gameObject.SetActive(false);
            return;
        }

        CheckStageRoad(CurrentStage.WorldNum, CurrentStage.StageNum);

        if (Difficulty == WD_Define.STAGE_LEVEL_TYPE.SLT_EASY)
        {
            CurrentStage.SetLastStage(Difficulty);
            IndicatorWorldNum = CurrentStage.WorldNum;
        }
        else if (Difficulty == WD_Define.STAGE_LEVEL_TYPE.SLT_NORMAL)
        {
            if (IsClearThemeDifficulty(WD_Define.StageTheme.Theme_4, WD_Define.STAGE_LEVEL_TYPE.SLT_EASY))
            {
                CurrentStage.SetLastStage(Difficulty);
                IndicatorWorldNum = CurrentStage.WorldNum;
            }
            else
            {
                AllRoad_UnPass();
                Panel_Indicator.gameObject.SetActive(false);
            }
        }
        else if (Difficulty == WD_Define.STAGE_LEVEL_TYPE.SLT_HARD)
        {
            if (IsClearThemeDifficulty(WD_Define.StageTheme.Theme_4, WD_Define.STAGE_LEVEL_TYPE.SLT_NORMAL))
            {
                CurrentStage.SetLastStage(Difficulty);
                IndicatorWorldNum = CurrentStage.WorldNum;
            }
            else
            {
                AllRoad_UnPass();
                Panel_Indicator.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Places the indicator above View when the last battle stage belongs to the selected
    /// difficulty, with the same Theme_4 prerequisites for Normal and Hard as the rest of the
    /// indicator code. A null View hides the panel. IndicatorWorldNum is left unchanged here.
    /// </summary>
    private void SettingPanelIndicator(StageUIView View, int iTheme)
    {
        if (View == null)
        {
            this.Panel_Indicator.gameObject.SetActive(false);
            return;
        }

        {
            WD_Define.STAGE_LEVEL_TYPE eStageType = STAGE_LEVEL_TYPE.SLT_NONE;

            Stage_Easy.Values EasyStage = TableManager.GetEasyStage(GlobalData.Instance.FinalBattleStageIndex);
            if (EasyStage != null)
            {
                eStageType = STAGE_LEVEL_TYPE.SLT_EASY;
            }

            Stage_Normal.Values NormalStage = TableManager.GetNormalStage(GlobalData.Instance.FinalBattleStageIndex);
            if (NormalStage != null)
            {
                eStageType = STAGE_LEVEL_TYPE.SLT_NORMAL;
            }

            Stage_Hard.Values HardStage = TableManager.GetHardStage(GlobalData.Instance.FinalBattleStageIndex);
            if (HardStage != null)
            {
                eStageType = STAGE_LEVEL_TYPE.SLT_HARD;
            }

            if (Difficulty != eStageType)
            {
                this.Panel_Indicator.gameObject.SetActive(false);
            }
            else if (Difficulty == WD_Define.STAGE_LEVEL_TYPE.SLT_EASY)
            {
                this.Panel_Indicator.gameObject.SetActive(true);
                Vector3 oldPanelLocalPos = Panel_Indicator.transform.localPosition;
                Panel_Indicator.transform.localPosition = View.transform.localPosition + new Vector3(0, 90, 0);
                Panel_Indicator.transform.localPosition = new Vector3(Panel_Indicator.transform.localPosition.x, Panel_Indicator.transform.localPosition.y, oldPanelLocalPos.z);
                if (kTweenPosForIndicator != null)
                {
                    kTweenPosForIndicator.from = Panel_Indicator.transform.localPosition - new Vector3(0, 0, 0);

                    kTweenPosForIndicator.to = Panel_Indicator.transform.localPosition - new Vector3(0, 0, 0);

                    kTweenPosForIndicator.Reset();
                    kTweenPosForIndicator.Play(true);
                }
            }
            else if (Difficulty == WD_Define.STAGE_LEVEL_TYPE.SLT_NORMAL)
            {
                if (IsClearThemeDifficulty(WD_Define.StageTheme.Theme_4, WD_Define.STAGE_LEVEL_TYPE.SLT_EASY))
                {
                    this.Panel_Indicator.gameObject.SetActive(true);
                    Vector3 oldPanelLocalPos = Panel_Indicator.transform.localPosition;
                    Panel_Indicator.transform.localPosition = View.transform.localPosition + new Vector3(0, 90, 0);
                    Panel_Indicator.transform.localPosition = new Vector3(Panel_Indicator.transform.localPosition.x, Panel_Indicator.transform.localPosition.y, oldPanelLocalPos.z);
                    if (kTweenPosForIndicator != null)
                    {
                        kTweenPosForIndicator.from = Panel_Indicator.transform.localPosition - new Vector3(0, 0, 0);

                        kTweenPosForIndicator.to = Panel_Indicator.transform.localPosition - new Vector3(0, 0, 0);

                        kTweenPosForIndicator.Reset();
                        kTweenPosForIndicator.Play(true);
                    }
                }
                else
                {
                    this.Panel_Indicator.gameObject.SetActive(false);
                }
            }
            else if (Difficulty == WD_Define.STAGE_LEVEL_TYPE.SLT_HARD)
            {
                if (IsClearThemeDifficulty(WD_Define.StageTheme.Theme_4, WD_Define.STAGE_LEVEL_TYPE.SLT_NORMAL))
                {
                    this.Panel_Indicator.gameObject.SetActive(true);
                    Vector3 oldPanelLocalPos = Panel_Indicator.transform.localPosition;
                    Panel_Indicator.transform.localPosition = View.transform.localPosition + new Vector3(0, 90, 0);
                    Panel_Indicator.transform.localPosition = new Vector3(Panel_Indicator.transform.localPosition.x, Panel_Indicator.transform.localPosition.y, oldPanelLocalPos.z);
                    if (kTweenPosForIndicator != null)
                    {
                        kTweenPosForIndicator.from = Panel_Indicator.transform.localPosition - new Vector3(0, 0, 0);

                        kTweenPosForIndicator.to = Panel_Indicator.transform.localPosition - new Vector3(0, 0, 0);

                        kTweenPosForIndicator.Reset();
                        kTweenPosForIndicator.Play(true);
                    }
                }
                else
                {
                    this.Panel_Indicator.gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Activates the world map effect object.
    /// </summary>
    void OnCompleteTween()
    {
        WorldMapEffect.gameObject.SetActive(true);
    }

    private void HideOtherStages()
    {
        StageIndexCorrection();

        // Each world view is given CurrentWorld and decides for itself whether to show or hide.
        List_Worlds.ForEach(x => x.CheckShowAndHideWorld(CurrentWorld));
    }

    private void CheckWorldDependentObjects()
    {
        // Does nothing beyond clamping CurrentWorld.
        StageIndexCorrection();
    }

    /// <summary>
    /// Writes the title as the world number, a dot and the world name. Spr_TitleBG is colored by
    /// the highest difficulty opened for that world, not by the selected one. Example: world 2 with
    /// Easy and Normal both cleared uses Color_Hard even while Easy is selected.
    /// </summary>
    private void ChangeWorldName()
    {
        StageIndexCorrection();

        Label_MapName.text = CurrentWorld.ToString() + "." + TableManager.GetETCString(List_Worlds[CurrentWorld - 1].WorldStringIndex);

        // List_OpenDifficulty must be longer than CurrentWorld. CheckThemeDifficultyOpen gives it
        // Theme_Max entries, and it must run before this.
        WD_Define.STAGE_LEVEL_TYPE eDifficultType = List_OpenDifficulty[CurrentWorld];

        if (eDifficultType == WD_Define.STAGE_LEVEL_TYPE.SLT_EASY)
        {
            if (Spr_TitleBG != null)
            {
                Spr_TitleBG.color = Color_Easy;
            }
        }
        else if (eDifficultType == WD_Define.STAGE_LEVEL_TYPE.SLT_NORMAL)
        {
            if (Spr_TitleBG != null)
            {
                Spr_TitleBG.color = Color_Normal;
            }
        }
        else if (eDifficultType == WD_Define.STAGE_LEVEL_TYPE.SLT_HARD)
        {
            if (Spr_TitleBG != null)
            {
                Spr_TitleBG.color = Color_Hard;
            }
        }
    }

    /// <summary>
    /// Like ChangeWorldName, except that the title color, the second label and the three selection
    /// sprites follow the selected Difficulty. For any other value only Label_MapName changes.
    /// </summary>
    private void ChangeWorldNameDifficulty()
    {
        StageIndexCorrection();

        Label_MapName.text = CurrentWorld.ToString() + "." + TableManager.GetETCString(List_Worlds[CurrentWorld - 1].WorldStringIndex);

        if (Difficulty == WD_Define.STAGE_LEVEL_TYPE.SLT_EASY)
        {
            Label_MapName2.text = TableManager.GetETCString(350002164);
            if (Spr_TitleBG != null)
            {
                Spr_TitleBG.color = Color_Easy;
            }

            List_SelectDifficult[0].color = Color_Easy;
            List_SelectDifficult[1].color = Color_Limit;
            List_SelectDifficult[2].color = Color_Limit; 
        }
        else if (Difficulty == WD_Define.STAGE_LEVEL_TYPE.SLT_NORMAL)
        {
            Label_MapName2.text = TableManager.GetETCString(350002165);
            if (Spr_TitleBG != null)
            {
                Spr_TitleBG.color = Color_Normal;
            }

            List_SelectDifficult[0].color = Color_Limit;
            List_SelectDifficult[1].color = Color_Normal;
            List_SelectDifficult[2].color = Color_Limit; 
        }
        else if (Difficulty == WD_Define.STAGE_LEVEL_TYPE.SLT_HARD)
        {
            Label_MapName2.text = TableManager.GetETCString(350002166);
            if (Spr_TitleBG != null)
            {
                Spr_TitleBG.color = Color_Hard;
            }

            List_SelectDifficult[0].color = Color_Limit;
            List_SelectDifficult[1].color = Color_Limit;
            List_SelectDifficult[2].color = Color_Hard; 
        }
    }

    public string GetWorldName(int iWorld)
    {
        // World numbers here are 1-based and are not clamped. A number outside
        // 1..List_Worlds.Count makes the List indexer throw ArgumentOutOfRangeException, and
        // GetWorldDesc below behaves the same.
        return TableManager.GetETCString(List_Worlds[iWorld - 1].WorldStringIndex);
    }

    public string GetWorldDesc(int iWorld)
    {
        return TableManager.GetETCString(List_Worlds[iWorld - 1].WorldDescStringIndex);
    }

    /// <summary>
    /// Refreshes which stages exist for the selected difficulty and places the indicator. With no
    /// last battle stage it mirrors the in-world branch of ShowIndicator, except that Easy always
    /// shows the indicator. With one, the indicator goes to that stage whenever its difficulty
    /// matches, whatever world is on screen.
    /// </summary>
    public void CheckStageState()
    {
        // 스테이지 클리어 여부
        List_Worlds.ForEach(x => x.CheckExistStage(Difficulty));

        // nTheme starts at 1 and takes the next stage's theme when there is one, then goes to
        // SettingStageLoad.
        int nTheme = 1;
        int nNum = 1;
        int nLast = 1;

        if (Difficulty == WD_Define.STAGE_LEVEL_TYPE.SLT_HARD)
        {
            Stage_Hard.Values HardStage = TableManager.GetNextHardStage(UserDataManager.Instance.GetUserData().m_nHardStageIndex, (int)StageTheme.Theme_4);

            if (HardStage != null)
            {
                nTheme = HardStage.StageThema;
                nNum = HardStage.StageNumber;
                nLast = HardStage.StageLevel;
            }
        }
        else if (Difficulty == WD_Define.STAGE_LEVEL_TYPE.SLT_NORMAL)
        {
            Stage_Normal.Values NormalStage = TableManager.GetNextNormalStage(UserDataManager.Instance.GetUserData().m_nNormalStageIndex, (int)StageTheme.Theme_4);
            if (NormalStage != null)
            {
                nTheme = NormalStage.StageThema;
                nNum = NormalStage.StageNumber;
                nLast = NormalStage.StageLevel;
            }
        }
        else if (Difficulty == WD_Define.STAGE_LEVEL_TYPE.SLT_EASY)
        {
            Stage_Easy.Values EasyStage = TableManager.GetNextEasyStage(UserDataManager.Instance.GetUserData().m_nEasyStageIndex, (int)StageTheme.Theme_4);
            if (EasyStage != null)
            {
                nTheme = EasyStage.StageThema;
                nNum = EasyStage.StageNumber;
                nLast = EasyStage.StageLevel;
            }
        }
        
        // 2013/09/09 플레이어 정보에서 바로 튜토리얼 or PvE/PvP로 넘어갔을 때, 그 전에 했던 게 보이는 효과를 없앰 3.
        if (GlobalData.Instance.FinalBattleStageIndex <= 0)
        {
            StageUIView CurrentStage = GetCurrentStage();
            if (CurrentStage == null)
            {
                Panel_Indicator.gameObject.SetActive(false);
                return;
            }

            CheckStageRoad(CurrentStage.WorldNum, CurrentStage.StageNum);

            // Unlike ShowIndicator, Easy shows the indicator here without checking whether Easy
            // Theme_4 is cleared.
            if (Difficulty == WD_Define.STAGE_LEVEL_TYPE.SLT_EASY)
            {
                CurrentStage.SetLastStage(Difficulty);
                Panel_Indicator.gameObject.SetActive(true);
                IndicatorWorldNum = CurrentStage.WorldNum;
                Vector3 oldPanelLocalPos = Panel_Indicator.transform.localPosition;
                Panel_Indicator.transform.localPosition = CurrentStage.transform.localPosition + new Vector3(0, 90, 0);
                Panel_Indicator.transform.localPosition = new Vector3(Panel_Indicator.transform.localPosition.x, Panel_Indicator.transform.localPosition.y, oldPanelLocalPos.z);
                if (kTweenPosForIndicator != null)
                {
                    kTweenPosForIndicator.from = Panel_Indicator.transform.localPosition - new Vector3(0, 0, 0);

                    kTweenPosForIndicator.to = Panel_Indicator.transform.localPosition - new Vector3(0, 0, 0);

                    kTweenPosForIndicator.Reset();
                    kTweenPosForIndicator.Play(true);
                }
            }
            else if (Difficulty == WD_Define.STAGE_LEVEL_TYPE.SLT_NORMAL)
            {
                if (IsClearThemeDifficulty(WD_Define.StageTheme.Theme_4, WD_Define.STAGE_LEVEL_TYPE.SLT_EASY))
                {
                    CurrentStage.SetLastStage(Difficulty);
                    Panel_Indicator.gameObject.SetActive(true);
                    IndicatorWorldNum = CurrentStage.WorldNum;
                    Vector3 oldPanelLocalPos = Panel_Indicator.transform.localPosition;
                    Panel_Indicator.transform.localPosition = CurrentStage.transform.localPosition + new Vector3(0, 90, 0);
                    Panel_Indicator.transform.localPosition = new Vector3(Panel_Indicator.transform.localPosition.x, Panel_Indicator.transform.localPosition.y, oldPanelLocalPos.z);
                    if (kTweenPosForIndicator != null)
                    {
                        kTweenPosForIndicator.from = Panel_Indicator.transform.localPosition - new Vector3(0, 0, 0);

                        kTweenPosForIndicator.to = Panel_Indicator.transform.localPosition - new Vector3(0, 0, 0);

                        kTweenPosForIndicator.Reset();
                        kTweenPosForIndicator.Play(true);
                    }
                }
                else
                {
                    AllRoad_UnPass();
                    Panel_Indicator.gameObject.SetActive(false);
                }
            }
            else if (Difficulty == WD_Define.STAGE_LEVEL_TYPE.SLT_HARD)
            {
                if (IsClearThemeDifficulty(WD_Define.StageTheme.Theme_4, WD_Define.STAGE_LEVEL_TYPE.SLT_NORMAL))
                {
                    CurrentStage.SetLastStage(Difficulty);
                    Panel_Indicator.gameObject.SetActive(true);
                    IndicatorWorldNum = CurrentStage.WorldNum;
                    Vector3 oldPanelLocalPos = Panel_Indicator.transform.localPosition;
                    Panel_Indicator.transform.localPosition = CurrentStage.transform.localPosition + new Vector3(0, 90, 0);
                    Panel_Indicator.transform.localPosition = new Vector3(Panel_Indicator.transform.localPosition.x, Panel_Indicator.transform.localPosition.y, oldPanelLocalPos.z);
                    if (kTweenPosForIndicator != null)
                    {
                        kTweenPosForIndicator.from = Panel_Indicator.transform.localPosition - new Vector3(0, 0, 0);

                        kTweenPosForIndicator.to = Panel_Indicator.transform.localPosition - new Vector3(0, 0, 0);

                        kTweenPosForIndicator.Reset();
                        kTweenPosForIndicator.Play(true);
                    }
                }
                else
                {
                    AllRoad_UnPass();
                    Panel_Indicator.gameObject.SetActive(false);
                }
            }
        }
        else
        {
            // 인디고우 켜는 현재 스테이지 선정
            SettingStageLoad(nTheme);

            STAGE_LEVEL_TYPE eStageType = STAGE_LEVEL_TYPE.SLT_NONE;

            Stage_Easy.Values EasyStage = TableManager.GetEasyStage(GlobalData.Instance.FinalBattleStageIndex);
            if (EasyStage != null)
            {
                eStageType = STAGE_LEVEL_TYPE.SLT_EASY;
            }

            Stage_Normal.Values NormalStage = TableManager.GetNormalStage(GlobalData.Instance.FinalBattleStageIndex);
            if (NormalStage != null)
            {
                eStageType = STAGE_LEVEL_TYPE.SLT_NORMAL;
            }

            Stage_Hard.Values HardStage = TableManager.GetHardStage(GlobalData.Instance.FinalBattleStageIndex);
            if (HardStage != null)
            {
                eStageType = STAGE_LEVEL_TYPE.SLT_HARD;
            }

            // A mismatch hides the indicator and returns, so SettingPanelIndicator runs only for a
            // matching difficulty, where it compares the difficulty again.
            if (Difficulty != eStageType)
            {
                this.Panel_Indicator.gameObject.SetActive(false);
                return;
            }

            // This view may belong to a world other than CurrentWorld; the panel is placed at its
            // local position either way.
            StageUIView FinalBattleStage = GetBattleFinalStage(GlobalData.Instance.FinalBattleStageIndex);
            SettingPanelIndicator(FinalBattleStage, nTheme);
        }
    }

    /// <summary>
    /// Performs the same stage marking as SettingStageLoad but touches no roads or panel, and does
    /// nothing when the stage view is missing.
    /// </summary>
    private void ShowLastStage(int iTheme)
    {
        StageUIView CurrentStage = GetCurrentStage();
        if (CurrentStage != null)
        {
            if (Difficulty == WD_Define.STAGE_LEVEL_TYPE.SLT_EASY)
            {
                CurrentStage.SetLastStage(Difficulty);
                IndicatorWorldNum = CurrentStage.WorldNum;
            }
            else if (Difficulty == WD_Define.STAGE_LEVEL_TYPE.SLT_NORMAL)
            {
                if (IsClearThemeDifficulty(WD_Define.StageTheme.Theme_4, WD_Define.STAGE_LEVEL_TYPE.SLT_EASY))
                {
                    CurrentStage.SetLastStage(Difficulty);
                    IndicatorWorldNum = CurrentStage.WorldNum;
                }
            }
            else if (Difficulty == WD_Define.STAGE_LEVEL_TYPE.SLT_HARD)
            {
                if (IsClearThemeDifficulty(WD_Define.StageTheme.Theme_4, WD_Define.STAGE_LEVEL_TYPE.SLT_NORMAL))
                {
                    CurrentStage.SetLastStage(Difficulty);
                    IndicatorWorldNum = CurrentStage.WorldNum;
                }
            }
        }
    }

    /// <summary>
    /// Paints every road of every world yellow, the passed look that ShowIndicator uses for worlds
    /// before IndicatorWorldNum.
    /// </summary>
    public void AllRoad_Pass()
    {
        if (ObjectsOfWorldDependent != null)
        {
            for (int i = 0; i < ObjectsOfWorldDependent.Length; i++)
            {
                for (int n = 0; n < ObjectsOfWorldDependent[i].List_Road.Count; n++)
                {
                    ObjectsOfWorldDependent[i].List_Road[n].color = Color.yellow;
                }
            }
        }
    }

    /// <summary>
    /// Paints every road of every world gray. This is also the look used when a difficulty's
    /// prerequisite is not cleared.
    /// </summary>
    public void AllRoad_UnPass()
    {
        if (ObjectsOfWorldDependent != null)
        {
            for (int i = 0; i < ObjectsOfWorldDependent.Length; i++)
            {
                for (int n = 0; n < ObjectsOfWorldDependent[i].List_Road.Count; n++)
                {
                    ObjectsOfWorldDependent[i].List_Road[n].color = Color.gray;
                }
            }
        }
    }

    /// <summary>
    /// Colors the roads of one world up to a stage. Road i (counted from 0) is lit when (i + 1) / 3
    /// is at most StageNum - 1, so three roads light for each stage past the first. Example:
    /// StageNum 3 lights roads 0 to 5 and grays the rest, and StageNum 1 lights none.
    /// </summary>
    public void CheckStageRoad(int WorldNum, int StageNum)
    {
        // WorldNum must be within 1..ObjectsOfWorldDependent.Length. The null check only guards an
        // unassigned or destroyed entry.
        if (ObjectsOfWorldDependent[WorldNum - 1] != null)
        {
            int StageNumtoRoad = 1;
            for (int i = 0; i < ObjectsOfWorldDependent[WorldNum - 1].List_Road.Count; i++)
            {
                if (((float)StageNumtoRoad / 3) <= StageNum - 1)
                {
                    ObjectsOfWorldDependent[WorldNum - 1].List_Road[i].color = new Color32(218, 134, 15, 255);
                }
                else
                {
                    ObjectsOfWorldDependent[WorldNum - 1].List_Road[i].color = Color.gray;
                }
                StageNumtoRoad++;
            }
        }
    }

    /// <summary>
    /// Result of CheckEnterableDifficult, ordered from no entry up to Hard.
    /// </summary>
    public enum CanEnter
    {
        CE_None,
        CE_Easy,
        CE_Normal,
        CE_Hard,
    }

    /// <summary>
    /// Decides whether a stage of the selected difficulty can be entered, and reports the next
    /// stage's IsCurUse flag through IsCurUse. Easy compares the requested stage with the next easy
    /// stage. Normal and Hard gate each world's first stage on a clear and compare other stages
    /// with the next stage of their own difficulty.
    /// </summary>
    public bool CheckEnterableStage(int iWorldNum, int iStageNum, ref bool IsCurUse)
    {
        IsCurUse = false;
        // When there is no next stage, these defaults leave only world 1 stage 1 passing the
        // comparison, and IsCurUse stays false.
        int theme = 1;
        int number = 1;

        if (Difficulty == WD_Define.STAGE_LEVEL_TYPE.SLT_EASY)
        {
            Stage_Easy.Values EasyStage = TableManager.GetNextEasyStage(UserDataManager.Instance.GetUserData().m_nEasyStageIndex, (int)StageTheme.Theme_4);
            if (EasyStage != null)
            {
                theme = EasyStage.StageThema;
                number = EasyStage.StageNumber;
                IsCurUse = EasyStage.IsCurUse > 0 ? true : false;
            }

            // Example: a next easy stage at theme 2, number 5 allows (1, 12) and (2, 5) but not
            // (2, 6) or (3, 1). An equal theme with a higher stage falls through to the final
            // false.
            if (theme > iWorldNum)
            {
                return true;
            }
            else if (theme < iWorldNum)
            {
                return false;
            }
            else if (number >= iStageNum)
            {
                return true;
            }
        }
        else if (Difficulty == WD_Define.STAGE_LEVEL_TYPE.SLT_NORMAL)
        {
            Stage_Normal.Values NormalStage = TableManager.GetNextNormalStage(UserDataManager.Instance.GetUserData().m_nNormalStageIndex, (int)StageTheme.Theme_4);
            if (NormalStage != null)
            {
                theme = NormalStage.StageThema;
                number = NormalStage.StageNumber;
                IsCurUse = NormalStage.IsCurUse > 0 ? true : false;
            }

            // First stages on Normal: world 1 needs Easy Theme_4 cleared, and world N needs Normal
            // cleared in the theme before it.
            if (iWorldNum == 1 && iStageNum == 1)
            {
                if (IsClearThemeDifficulty(WD_Define.StageTheme.Theme_4, WD_Define.STAGE_LEVEL_TYPE.SLT_EASY))
                {
                    return true;
                }
                return false;
            }

            if (iWorldNum == 2 && iStageNum == 1)
            {
                if (IsClearThemeDifficulty(WD_Define.StageTheme.Theme_1, WD_Define.STAGE_LEVEL_TYPE.SLT_NORMAL))
                {
                    return true;
                }
                return false;
            }

            if (iWorldNum == 3 && iStageNum == 1)
            {
                if (IsClearThemeDifficulty(WD_Define.StageTheme.Theme_2, WD_Define.STAGE_LEVEL_TYPE.SLT_NORMAL))
                {
                    return true;
                }
                return false;
            }

            if (iWorldNum == 4 && iStageNum == 1)
            {
                if (IsClearThemeDifficulty(WD_Define.StageTheme.Theme_3, WD_Define.STAGE_LEVEL_TYPE.SLT_NORMAL))
                {
                    return true;
                }
                return false;
            }

            if (theme > iWorldNum)
            {
                return true;
            }
            else if (theme < iWorldNum)
            {
                return false;
            }
            else if (number >= iStageNum)
            {
                return true;
            }
        }
        else if (Difficulty == WD_Define.STAGE_LEVEL_TYPE.SLT_HARD)
        {
            Stage_Hard.Values HardStage = TableManager.GetNextHardStage(UserDataManager.Instance.GetUserData().m_nHardStageIndex, (int)StageTheme.Theme_4);
            if (HardStage != null)
            {
                theme = HardStage.StageThema;
                number = HardStage.StageNumber;
                IsCurUse = HardStage.IsCurUse > 0 ? true : false;
            }

            // First stages on Hard: world 1 needs Normal Theme_4 cleared, and world N needs Hard
            // cleared in the theme before it.
            if (iWorldNum == 1 && iStageNum == 1)
            {
                if (IsClearThemeDifficulty(WD_Define.StageTheme.Theme_4, WD_Define.STAGE_LEVEL_TYPE.SLT_NORMAL))
                {
                    return true;
                }
                return false;
            }

            if (iWorldNum == 2 && iStageNum == 1)
            {
                if (IsClearThemeDifficulty(WD_Define.StageTheme.Theme_1, WD_Define.STAGE_LEVEL_TYPE.SLT_HARD))
                {
                    return true;
                }
                return false;
            }

            if (iWorldNum == 3 && iStageNum == 1)
            {
                if (IsClearThemeDifficulty(WD_Define.StageTheme.Theme_2, WD_Define.STAGE_LEVEL_TYPE.SLT_HARD))
                {
                    return true;
                }
                return false;
            }

            if (iWorldNum == 4 && iStageNum == 1)
            {
                if (IsClearThemeDifficulty(WD_Define.StageTheme.Theme_3, WD_Define.STAGE_LEVEL_TYPE.SLT_HARD))
                {
                    return true;
                }
                return false;
            }

            if (theme > iWorldNum)
            {
                return true;
            }
            else if (theme < iWorldNum)
            {
                return false;
            }
            else if (number >= iStageNum)
            {
                return true;
            }
        }
        // Also reached for a Difficulty outside the three levels and for an equal theme with a
        // higher stage number.
        return false;
    }

    /// <summary>
    /// Finds the scene view for the next stage of the current difficulty by searching every
    /// chapter. It returns null when no chapter holds a matching view, and also when no next stage
    /// is found.
    /// </summary>
    public StageUIView GetCurrentStage()
    {
        // Starting at 0 means that a Difficulty outside the three levels searches for theme 0,
        // stage 0.
        int theme = 0;
        int number = 0;

        if (Difficulty == WD_Define.STAGE_LEVEL_TYPE.SLT_EASY)
        {
            Stage_Easy.Values EasyStage = TableManager.GetNextEasyStage(UserDataManager.Instance.GetUserData().m_nEasyStageIndex, (int)StageTheme.Theme_4);
            if (EasyStage == null)
                return null;
            theme = EasyStage.StageThema;
            number = EasyStage.StageNumber;
        }
        else if (Difficulty == WD_Define.STAGE_LEVEL_TYPE.SLT_NORMAL)
        {
            Stage_Normal.Values NormalStage = TableManager.GetNextNormalStage(UserDataManager.Instance.GetUserData().m_nNormalStageIndex, (int)StageTheme.Theme_4);
            if (NormalStage == null)
                return null;
            theme = NormalStage.StageThema;
            number = NormalStage.StageNumber;
        }
        else if (Difficulty == WD_Define.STAGE_LEVEL_TYPE.SLT_HARD)
        {
            Stage_Hard.Values HardStage = TableManager.GetNextHardStage(UserDataManager.Instance.GetUserData().m_nHardStageIndex, (int)StageTheme.Theme_4);
            if (HardStage == null)
                return null;
            theme = HardStage.StageThema;
            number = HardStage.StageNumber;
        }

        for (int i = 0; i < List_Worlds.Count; i++)
        {
            WorldUIView World = List_Worlds[i];

            // Worlds are searched in list order, and the first view that recognizes the theme and
            // number is returned.
            StageUIView stage = World.FindStage(theme, number);
            if (stage != null)
            {
                return stage;
            }
        }

        return null;
    }

    /// <summary>
    /// 2013/09/09 마지막 배틀 스테이지 인디크에이터활용
    /// </summary>
    public StageUIView GetBattleFinalStage(int stageIndex)
    {
        short wThemaIndex, wMapIndex;
        string szMapName, szXML_Name, szCutSceneXmlName;

        // The theme and map index from GetStageBase serve as the theme and stage number to look
        // for. The first world view that finds them is returned, or null when none does.
        TableManager.GetStageBase(stageIndex, out wThemaIndex, out wMapIndex, out szMapName, out szXML_Name, out szCutSceneXmlName);
        int nTheme = wThemaIndex;
        int nNum = wMapIndex;

        for (int i = 0; i < List_Worlds.Count; i++)
        {
            WorldUIView World = List_Worlds[i];

            StageUIView stage = World.FindStage(nTheme, nNum);
            if (stage != null)
            {
                return stage;
            }
        }

        return null;
    }

    #endregion

    #region - Difficulty -
    /// <summary>
    /// Toggles the dropdown. Closing plays the tweens backward and hides the labels and sprites at
    /// once. Opening only plays the tweens forward, and FinishDifficultyBGTween shows the contents.
    /// The flag flips after the branch, so the branch sees the state from before the click.
    /// </summary>
    private void OnClickDifficultyButton()
    {
        if (isOpenDifficultyList)
        {
            PlayDifficultyTween(false);
            for (int i = 0; i < Label_Difficulty.Count; i++)
            {
                Label_Difficulty[i].enabled = false;
            }

            for (int i = 0; i < Spr_Difficulty.Count; i++)
            {
                Spr_Difficulty[i].enabled = false;
            }
        }
        else
        {
            PlayDifficultyTween(true);
        }
        isOpenDifficultyList = !isOpenDifficultyList;
    }

    /// <summary>
    /// Turns the arrow to 90 degrees when opening and -90 when closing, then plays the background
    /// scale and every item position tween in the same direction.
    /// </summary>
    private void PlayDifficultyTween(bool bForward)
    {
        if (bForward)
        {
            Spr_Arrow.transform.localRotation = Quaternion.Euler(0f, 0f, 90f);
        }
        else
        {
            Spr_Arrow.transform.localRotation = Quaternion.Euler(0f, 0f, -90f);
        }

        TweenScale_Background.Play(bForward);
        for (int i = 0; i < TweenPos_List_Difficulty.Count; i++)
        {
            TweenPos_List_Difficulty[i].Play(bForward);
        }
    }

    /// <summary>
    /// Shows the dropdown labels and the sprite of the selected difficulty, but only while the list
    /// is open, so a call after closing leaves them hidden. Any value other than Easy or Normal
    /// enables the Hard sprite at index 2.
    /// </summary>
    public void FinishDifficultyBGTween()
    {
        if (isOpenDifficultyList)
        {
            for (int i = 0; i < Label_Difficulty.Count; i++)
            {
                Label_Difficulty[i].enabled = true;
            }

            if (Difficulty == WD_Define.STAGE_LEVEL_TYPE.SLT_EASY)
            {
                Spr_Difficulty[0].enabled = true;
            }
            else if (Difficulty == WD_Define.STAGE_LEVEL_TYPE.SLT_NORMAL)
            {
                Spr_Difficulty[1].enabled = true;
            }
            else
            {
                Spr_Difficulty[2].enabled = true;
            }

            StageIndexCorrection();
        }
    }

    /// <summary>
    /// Returns the tier of the last passing check for the first stage of the given theme, using the
    /// int overload. Later checks overwrite earlier ones, so Hard wins over Normal and Easy. A
    /// theme outside 1 to 4 gives CE_None.
    /// </summary>
    private CanEnter CheckEnterableDifficult(int thema)
    {
        CanEnter eCanEnter = CanEnter.CE_None;
        switch (thema)
        {
            case 1:
                {
                    // The arguments are world, stage and difficulty, as in the int overload below,
                    // where 1, 2 and 3 pick the Easy, Normal and Hard tables.
                    if (CheckEnterableStage(1, 1, 1))
                    {
                        eCanEnter = CanEnter.CE_Easy;
                    }

                    if (CheckEnterableStage(1, 1, 2))
                    {
                        eCanEnter = CanEnter.CE_Normal;
                    }

                    if (CheckEnterableStage(1, 1, 3))
                    {
                        eCanEnter = CanEnter.CE_Hard;
                    }
                }
                break;
            case 2:
                {
                    if (CheckEnterableStage(2, 1, 1))
                    {
                        eCanEnter = CanEnter.CE_Easy;
                    }

                    if (CheckEnterableStage(2, 1, 2))
                    {
                        eCanEnter = CanEnter.CE_Normal;
                    }

                    if (CheckEnterableStage(2, 1, 3))
                    {
                        eCanEnter = CanEnter.CE_Hard;
                    }
                }
                break;
            case 3:
                {
                    if (CheckEnterableStage(3, 1, 1))
                    {
                        eCanEnter = CanEnter.CE_Easy;
                    }

                    if (CheckEnterableStage(3, 1, 2))
                    {
                        eCanEnter = CanEnter.CE_Normal;
                    }

                    if (CheckEnterableStage(3, 1, 3))
                    {
                        eCanEnter = CanEnter.CE_Hard;
                    }
                }
                break;
            case 4:
                {
                    if (CheckEnterableStage(4, 1, 1))
                    {
                        eCanEnter = CanEnter.CE_Easy;
                    }

                    if (CheckEnterableStage(4, 1, 2))
                    {
                        eCanEnter = CanEnter.CE_Normal;
                    }

                    if (CheckEnterableStage(4, 1, 3))
                    {
                        eCanEnter = CanEnter.CE_Hard;
                    }
                }
                break;
        }
        return eCanEnter;
    }

    /// <summary>
    /// Uses the same comparison as the ref overload, with the difficulty given as 1, 2 or 3 and no
    /// IsCurUse output. Its first-stage gates differ: on Normal, world 1 needs Easy Theme_1
    /// cleared, and world N needs Easy cleared in theme N plus Normal in the theme before. Hard
    /// follows the same pattern one level up. Any other iDifficulty returns false.
    /// </summary>
    public bool CheckEnterableStage(int iWorldNum, int iStageNum, int iDifficulty)
    {
        int theme = 1;
        int number = 1;

        if (iDifficulty == 1)
        {
            Stage_Easy.Values EasyStage = TableManager.GetNextEasyStage(UserDataManager.Instance.GetUserData().m_nEasyStageIndex, (int)StageTheme.Theme_4);
            if (EasyStage != null)
            {
                theme = EasyStage.StageThema;
                number = EasyStage.StageNumber;
            }

            if (theme > iWorldNum) {
                return true;
            }
            else if (theme < iWorldNum) {
                return false;
            }
            else if (number >= iStageNum) {
                return true;
            }
        }
        else if (iDifficulty == 2)
        {
            Stage_Normal.Values NormalStage = TableManager.GetNextNormalStage(UserDataManager.Instance.GetUserData().m_nNormalStageIndex, (int)StageTheme.Theme_4);
            if (NormalStage != null)
            {
                theme = NormalStage.StageThema;
                number = NormalStage.StageNumber;
            }

            if (iWorldNum == 1 && iStageNum == 1)
            {
                if (IsClearThemeDifficulty(WD_Define.StageTheme.Theme_1, WD_Define.STAGE_LEVEL_TYPE.SLT_EASY))
                {
                    return true;
                }
                return false;
            }

            if (iWorldNum == 2 && iStageNum == 1)
            {
                // Example: world 2 stage 1 on Normal opens only when Easy Theme_2 and Normal
                // Theme_1 are both cleared.
                if (IsClearThemeDifficulty(WD_Define.StageTheme.Theme_2, WD_Define.STAGE_LEVEL_TYPE.SLT_EASY) && IsClearThemeDifficulty(WD_Define.StageTheme.Theme_1, WD_Define.STAGE_LEVEL_TYPE.SLT_NORMAL))
                {
                    return true;
                }
                return false;
            }

            if (iWorldNum == 3 && iStageNum == 1)
            {
                if (IsClearThemeDifficulty(WD_Define.StageTheme.Theme_3, WD_Define.STAGE_LEVEL_TYPE.SLT_EASY) && IsClearThemeDifficulty(WD_Define.StageTheme.Theme_2, WD_Define.STAGE_LEVEL_TYPE.SLT_NORMAL))
                {
                    return true;
                }
                return false;
            }

            if (iWorldNum == 4 && iStageNum == 1)
            {
                if (IsClearThemeDifficulty(WD_Define.StageTheme.Theme_4, WD_Define.STAGE_LEVEL_TYPE.SLT_EASY) && IsClearThemeDifficulty(WD_Define.StageTheme.Theme_3, WD_Define.STAGE_LEVEL_TYPE.SLT_NORMAL))
                {
                    return true;
                }
                return false;
            }

            if (theme > iWorldNum) {
                return true;
            }
            else if (theme < iWorldNum) {
                return false;
            }
            else if (number >= iStageNum) {
                return true;
            }
        }
        else if (iDifficulty == 3)
        {
            Stage_Hard.Values HardStage = TableManager.GetNextHardStage(UserDataManager.Instance.GetUserData().m_nHardStageIndex, (int)StageTheme.Theme_4);
            if (HardStage != null)
            {
                theme = HardStage.StageThema;
                number = HardStage.StageNumber;
            }

            if (iWorldNum == 1 && iStageNum == 1)
            {
                if (IsClearThemeDifficulty(WD_Define.StageTheme.Theme_1, WD_Define.STAGE_LEVEL_TYPE.SLT_NORMAL))
                {
                    return true;
                }
                return false;
            }

            if (iWorldNum == 2 && iStageNum == 1)
            {
                if (IsClearThemeDifficulty(WD_Define.StageTheme.Theme_2, WD_Define.STAGE_LEVEL_TYPE.SLT_NORMAL) && IsClearThemeDifficulty(WD_Define.StageTheme.Theme_1, WD_Define.STAGE_LEVEL_TYPE.SLT_HARD))
                {
                    return true;
                }
                return false;
            }

            if (iWorldNum == 3 && iStageNum == 1)
            {
                if (IsClearThemeDifficulty(WD_Define.StageTheme.Theme_3, WD_Define.STAGE_LEVEL_TYPE.SLT_NORMAL) && IsClearThemeDifficulty(WD_Define.StageTheme.Theme_2, WD_Define.STAGE_LEVEL_TYPE.SLT_HARD))
                {
                    return true;
                }
                return false;
            }

            if (iWorldNum == 4 && iStageNum == 1)
            {
                if (IsClearThemeDifficulty(WD_Define.StageTheme.Theme_4, WD_Define.STAGE_LEVEL_TYPE.SLT_NORMAL) && IsClearThemeDifficulty(WD_Define.StageTheme.Theme_3, WD_Define.STAGE_LEVEL_TYPE.SLT_HARD))
                {
                    return true;
                }
                return false;
            }

            if (theme > iWorldNum) {
                return true;
            }
            else if (theme < iWorldNum) {
                return false;
            }
            else if (number >= iStageNum) {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Writes the difficulty button label and a two-line title holding the world name and the
    /// difficulty name, and colors the title background. It closes the dropdown without toggling:
    /// the flag goes false, the tweens play backward, and every label and sprite is hidden.
    /// </summary>
    private void CheckCurrentDifficulty()
    {
        StageIndexCorrection();

        // Relies on the clamp just above for a valid index, so List_Worlds must not be empty.
        string szStageName = TableManager.GetETCString(List_Worlds[CurrentWorld - 1].WorldStringIndex);
        Label_CurrentDifficulty.text = TableManager.GetETCString(350002752) + "." + CurrentWorld.ToString();

        if (Difficulty == WD_Define.STAGE_LEVEL_TYPE.SLT_EASY)
        {
            szStageName += "\n" + TableManager.GetETCString(350002164);
            if (Spr_TitleBG != null)
            {
                Spr_TitleBG.color = Color_Easy;
            }
        }
        else if (Difficulty == WD_Define.STAGE_LEVEL_TYPE.SLT_NORMAL)
        {
            szStageName += "\n" + TableManager.GetETCString(350002165);
            if (Spr_TitleBG != null)
            {
                Spr_TitleBG.color = Color_Normal;
            }
        }
        else
        {
            szStageName += "\n" + TableManager.GetETCString(350002166);
            if (Spr_TitleBG != null)
            {
                Spr_TitleBG.color = Color_Hard;
            }
        }

        // Example: world 2 on Normal gives 2., the world name, a newline and the Normal string.
        Label_MapName.text = CurrentWorld.ToString() + "." + szStageName;

        isOpenDifficultyList = false;
        PlayDifficultyTween(false);

        for (int i = 0; i < Label_Difficulty.Count; i++)
        {
            Label_Difficulty[i].enabled = false;
        }

        for (int i = 0; i < Spr_Difficulty.Count; i++)
        {
            Spr_Difficulty[i].enabled = false;
        }
    }

    /// <summary>
    /// Each difficulty button sets Difficulty first and then reruns the refresh chain in this
    /// order, because every step reads the new value. The reward view, when assigned, gets the
    /// current world and the chosen level.
    /// </summary>
    void OnClick_Easy(GameObject kObject)
    {
        Difficulty = WD_Define.STAGE_LEVEL_TYPE.SLT_EASY;
        if (Spr_TitleBG != null)
        {
            Spr_TitleBG.color = Color_Easy;
        }

        CheckStageState();

        CheckStageAchieveStar();

        CheckCurrentDifficulty();

        ShowIndicator();

        ChangeWorldNameDifficulty();

        if (ThemeReward != null)
            ThemeReward.SettingRewardInfo(CurrentWorld, WD_Define.STAGE_LEVEL_TYPE.SLT_EASY);
    }

    /// <summary>
    /// Same sequence as OnClick_Easy, with Normal as the chosen difficulty.
    /// </summary>
    void OnClick_Normal(GameObject kObject)
    {
        Difficulty = WD_Define.STAGE_LEVEL_TYPE.SLT_NORMAL;

        if (Spr_TitleBG != null)
        {
            Spr_TitleBG.color = Color_Normal;
        }

        CheckStageState();

        CheckStageAchieveStar();

        CheckCurrentDifficulty();

        ShowIndicator();

        ChangeWorldNameDifficulty();

        if (ThemeReward != null)
            ThemeReward.SettingRewardInfo(CurrentWorld, WD_Define.STAGE_LEVEL_TYPE.SLT_NORMAL);
    }

    /// <summary>
    /// Same sequence as OnClick_Easy, with Hard as the chosen difficulty.
    /// </summary>
    void OnClick_Hard(GameObject kObject)
    {
        Difficulty = WD_Define.STAGE_LEVEL_TYPE.SLT_HARD;

        if (Spr_TitleBG != null)
        {
            Spr_TitleBG.color = Color_Hard;
        }

        CheckStageState();

        CheckStageAchieveStar();

        CheckCurrentDifficulty();

        ShowIndicator();

        ChangeWorldNameDifficulty();

        if (ThemeReward != null)
            ThemeReward.SettingRewardInfo(CurrentWorld, WD_Define.STAGE_LEVEL_TYPE.SLT_HARD);
    }
    #endregion

    #region - EnterStage -
    /// <summary>
    /// Close and back handler for the enter popup. It hides the popup and the key purchase view,
    /// hides the skill tooltip, and during the tutorial forwards the click to MainTutorial.
    /// </summary>
    void OnClick_ClosePopup(GameObject kObject)
    {
        Popup_Enter.gameObject.SetActive(false);
        Popup_StageKeyBuyView.Close();

        NewSkillTooltipController.HideTooltip();

        if (GlobalData.Instance.IsTutorialPlaying)
        {
            MainTutorial.Instance.OnClickBackButton(kObject);
        }
    }

    /// <summary>
    /// Shows the progress cover before sending the request. The cover is hidden on an ACK, a NAK or
    /// a transport failure.
    /// </summary>
    public void ReqEnterStage(int iStageIndex, WD_Define.STAGE_LEVEL_TYPE eType, string szXMLName, string szTriggerXML)
    {
        ShowProgress(true);
        ReqStageJoin(iStageIndex, eType, szXMLName, szTriggerXML);
    }

    /// <summary>
    /// Shows or hides the progress cover object, which must be assigned.
    /// </summary>
    private void ShowProgress(bool bFlag)
    {
        Obj_Progress.gameObject.SetActive(bFlag);
    }

    /// <summary>
    /// Shows a fixed red notice through ShowMessage.
    /// </summary>
    public void OnClickNotUse(GameObject kObject)
    {
        ShowMessage("[FF0000]업데이트 준비 중입니다.");
    }

    /// <summary>
    /// Opens the enter popup for a world and stage of the selected difficulty. A stage that fails
    /// the entry check still opens, with its enter button disabled, when the next stage's IsCurUse
    /// flag is set. Otherwise a notice is shown and nothing opens.
    /// </summary>
    public void ShowEnterPopup(int iWorldNum, int iStageNum)
    {
        bool bIsCurUseStage = false;
        if (!CheckEnterableStage(iWorldNum, iStageNum, ref bIsCurUseStage) )
        {
            if (bIsCurUseStage)
            {
                Popup_Enter.ImageBtn_EnterStage.isEnabled = false;
            }
            else
            {
                ShowMessage("[FF0000]Next Update");
                return;
            }
        }
        else
        {
            Popup_Enter.ImageBtn_EnterStage.isEnabled = true;
        }

        short wThemaIndex       = 0;
        short wMapIndex         = 0;
        int iGlobalStageIndex = 0;

        string szMapName                = string.Empty;
        string szXML_Name               = string.Empty;
        string szTriggerXML_Name        = string.Empty;

        // The stage row is looked up by theme and number in the selected difficulty's table. If it
        // is missing, the method returns without opening, although the enter button state has
        // already been set.
        if (Difficulty == WD_Define.STAGE_LEVEL_TYPE.SLT_EASY)
        {
            Stage_Easy.Values EasyStage = TableManager.GetEasyStageByNumber((short)iWorldNum, (short)iStageNum);
            if (EasyStage == null)
                return;

            iGlobalStageIndex  = EasyStage.StageIndex;
            wThemaIndex         = EasyStage.StageThema;
            wMapIndex           = EasyStage.StageNumber;
            szXML_Name          = EasyStage.Xml_Name;
            szTriggerXML_Name   = EasyStage.TriggerXml_Name;
        }
        else if (Difficulty == WD_Define.STAGE_LEVEL_TYPE.SLT_NORMAL)
        {
            Stage_Normal.Values NormalStage = TableManager.GetNormalStageByNumber((short)iWorldNum, (short)iStageNum);
            if (NormalStage == null)
                return;

            iGlobalStageIndex  = NormalStage.StageIndex;
            wThemaIndex         = NormalStage.StageThema;
            wMapIndex           = NormalStage.StageNumber;
            szXML_Name          = NormalStage.Xml_Name;
            szTriggerXML_Name   = NormalStage.TriggerXml_Name;
        }
        else if (Difficulty == WD_Define.STAGE_LEVEL_TYPE.SLT_HARD)
        {
            Stage_Hard.Values HardStage = TableManager.GetHardStageByNumber((short)iWorldNum, (short)iStageNum);
            if (HardStage == null)
                return;

            iGlobalStageIndex  = HardStage.StageIndex;
            wThemaIndex         = HardStage.StageThema;
            wMapIndex           = HardStage.StageNumber;
            szXML_Name          = HardStage.Xml_Name;
            szTriggerXML_Name   = HardStage.TriggerXml_Name;
        }

        // SetData receives the table's global stage index, the theme and stage numbers, both XML
        // names and the difficulty. InitTap runs after activation.
        Popup_Enter.SetData(iGlobalStageIndex, wThemaIndex, wMapIndex, szXML_Name , szTriggerXML_Name, Difficulty);
        Popup_Enter.gameObject.SetActive(true);
        Popup_Enter.InitTap();

        // Registers OnClick_ClosePopup with the back button manager for this popup's object.
        BackButtonManager.Instance.AddBackMessage(this.gameObject, "OnClick_ClosePopup", Popup_Enter.gameObject);
    }
    #endregion

    #region - Chapter method -
    /// <summary>
    /// Clamps CurrentWorld to 1..List_Worlds.Count. The lower bound is applied first, so an empty
    /// List_Worlds leaves 0. Example: 5 with four worlds becomes 4, and 0 becomes 1.
    /// </summary>
    private void StageIndexCorrection()
    {
        if (CurrentWorld < 1)
            CurrentWorld = 1;
        if (CurrentWorld > List_Worlds.Count)
            CurrentWorld = List_Worlds.Count;
    }

	// 테마별 번호 취득
    private void SelectChapter(GameObject Btn)
    {
        // The button's BtnIndex is the 0-based chapter. It is saved in GlobalData.LastPVEChapter
        // so OnEnable can reopen it when IsWantPVEMode is set. Buttons without a
        // ButtonObjectController are ignored.
        ButtonObjectController ButtonInfo = Btn.GetComponent<ButtonObjectController>();
        if (ButtonInfo != null)
        {
            GlobalData.Instance.LastPVEChapter = ButtonInfo.BtnIndex;
            OpenChapterWindow(ButtonInfo.BtnIndex);
        }
    }
	
	// 해당테마 윈도우 호출
    public void OpenChapterWindow(int SelectChapterNumber)
    {
        // Opens a chapter by its 0-based number. The description panel closes, the world becomes
        // the chapter plus one, and only that world and its road view are activated before the
        // chapter window, reward view and stage panels appear.
        CloseChapterInfo();

        CurrentWorld = SelectChapterNumber + 1;

        // Example: chapter 4 with four worlds sets CurrentWorld to 5 and returns here without
        // clamping, so the value stays 5 until the next StageIndexCorrection.
        if (CurrentWorld > List_Worlds.Count)
            return;

        // SetWorld lets each world view choose its visibility. The loop below then sets every
        // world's active state directly from SelectChapterNumber.
        SetWorld(CurrentWorld, false);

        CheckCurrentDifficulty();

        ChangeWorldNameDifficulty();

        if (List_Worlds != null)
        {
            for (int i = 0; i < List_Worlds.Count; i++)
            {
                if (i == SelectChapterNumber)
                {
                    List_Worlds[i].gameObject.SetActive(true);
                }
                else
                {
                    List_Worlds[i].gameObject.SetActive(false);
                }
            }
        }

        if (ObjectsOfWorldDependent != null)
        {
            for (int i = 0; i < ObjectsOfWorldDependent.Length; i++)
            {
                if (i == SelectChapterNumber)
                {
                    ObjectsOfWorldDependent[i].gameObject.SetActive(true);
                }
                else
                {
                    ObjectsOfWorldDependent[i].gameObject.SetActive(false);
                }
            }
        }

        ChangeChapterSet(SelectChapterNumber);

        if (this.Obj_ChapterPopupWindow != null)
            this.Obj_ChapterPopupWindow.SetActive(true);

        if (this.Obj_GoToWorldMap != null)
            this.Obj_GoToWorldMap.SetActive(true);

        if (this.Obj_BackBattleMode != null)
            this.Obj_BackBattleMode.SetActive(false);

        if (this.ThemeReward != null)
            this.ThemeReward.gameObject.SetActive(true);

        if (this.Obj_StageData != null)
            this.Obj_StageData.SetActive(true);

        if (this.Obj_StageDifficult != null)
            this.Obj_StageDifficult.SetActive(true);

        if (this.ThemeReward != null)
            this.ThemeReward.SettingRewardInfo(SelectChapterNumber + 1, Difficulty);

        // Registers CloseChapterWindow as the back action for this screen.
        BackButtonManager.Instance.AddBackMessage(this.gameObject, "CloseChapterWindow");
    }

    /// <summary>
    /// Hides the map and the chapter panels and shows the battle mode button again. OnEnable calls
    /// it, so each enable starts outside any chapter.
    /// </summary>
    private void CloseChapterWindow()
    {
        AllStageOff();

        if (this.Obj_ChapterPopupWindow != null)
            this.Obj_ChapterPopupWindow.SetActive(false);

        if (this.Obj_GoToWorldMap != null)
            this.Obj_GoToWorldMap.SetActive(false);

        if (this.Obj_BackBattleMode != null)
            this.Obj_BackBattleMode.SetActive(true);

        if (this.ThemeReward != null)
            this.ThemeReward.gameObject.SetActive(false);
    }

    /// <summary>
    /// Sets the chapter description button art and the chapter background and skill text. The
    /// argument is 0-based and is converted to the 1-based theme number first. Chapter 1 and
    /// unknown numbers hide the button.
    /// </summary>
    private void ChangeChapterSet(int ChapterNumber)
    {
        ChapterNumber += 1;

        switch (ChapterNumber)
        {
            case 1:
                if (this.Spr_ChapterDescBtn != null)
                    this.Spr_ChapterDescBtn.gameObject.SetActive(false);
                break;
            case 2:
                if (this.Spr_ChapterDescBtn != null)
                    this.Spr_ChapterDescBtn.gameObject.SetActive(true);
                TownMaster.Instance.SetSpriteImage(ref this.Spr_ChapterDescBtn, "IconWorldEffect_01", "NewCommon_02");
                break;
            case 3:
                if (this.Spr_ChapterDescBtn != null)
                    this.Spr_ChapterDescBtn.gameObject.SetActive(true);
                TownMaster.Instance.SetSpriteImage(ref this.Spr_ChapterDescBtn, "IconWorldEffect_02", "NewCommon_02");
                break;
            case 4:
                if (this.Spr_ChapterDescBtn != null)
                    this.Spr_ChapterDescBtn.gameObject.SetActive(true);
                TownMaster.Instance.SetSpriteImage(ref this.Spr_ChapterDescBtn, "IconWorldEffect_03", "NewCommon_02");
                break;
            default:
                if (this.Spr_ChapterDescBtn != null)
                    this.Spr_ChapterDescBtn.gameObject.SetActive(false);
                break;
        }

        // Same lookup as in ChangeStageEnterColor, but keyed on the chapter number. The first
        // matching row of the selected difficulty's table wins, and the Easy table is used for any
        // other value.
        if (Spr_ChapterBG != null && Label_ChapterDesc != null && Label_ChapterDescTitle != null)
        {
            switch (Difficulty)
            {
                case WD_Define.STAGE_LEVEL_TYPE.SLT_EASY:
                    {
                        for (int i = 0; i < Stage_Easy.list.Count; i++)
                        {
                            Stage_Easy.Values values = Stage_Easy.list[i];
                            if (ChapterNumber == values.StageThema)
                            {
                                TownMaster.Instance.SetSpriteImage(ref Spr_ChapterBG, values.Loading_SpriteName, values.Loading_AtlasName);
                                Label_ChapterDesc.text = TableManager.GetETCString(values.ThemeSkillIndex);
                                Label_ChapterDescTitle.text = TableManager.GetETCString(values.ThemeSkillNameIndex);
                                break;
                            }
                        }
                    }
                    break;
                case WD_Define.STAGE_LEVEL_TYPE.SLT_NORMAL:
                    {
                        for (int i = 0; i < Stage_Normal.list.Count; i++)
                        {
                            Stage_Normal.Values values = Stage_Normal.list[i];
                            if (ChapterNumber == values.StageThema)
                            {
                                TownMaster.Instance.SetSpriteImage(ref Spr_ChapterBG, values.Loading_SpriteName, values.Loading_AtlasName);
                                Label_ChapterDesc.text = TableManager.GetETCString(values.ThemeSkillIndex);
                                Label_ChapterDescTitle.text = TableManager.GetETCString(values.ThemeSkillNameIndex);
                                break;
                            }
                        }
                    }
                    break;
                case WD_Define.STAGE_LEVEL_TYPE.SLT_HARD:
                    {
                        for (int i = 0; i < Stage_Hard.list.Count; i++)
                        {
                            Stage_Hard.Values values = Stage_Hard.list[i];
                            if (ChapterNumber == values.StageThema)
                            {
                                TownMaster.Instance.SetSpriteImage(ref Spr_ChapterBG, values.Loading_SpriteName, values.Loading_AtlasName);
                                Label_ChapterDesc.text = TableManager.GetETCString(values.ThemeSkillIndex);
                                Label_ChapterDescTitle.text = TableManager.GetETCString(values.ThemeSkillNameIndex);
                                break;
                            }
                        }
                    }
                    break;
                default:
                    {
                        for (int i = 0; i < Stage_Easy.list.Count; i++)
                        {
                            Stage_Easy.Values values = Stage_Easy.list[i];
                            if (ChapterNumber == values.StageThema)
                            {
                                TownMaster.Instance.SetSpriteImage(ref Spr_ChapterBG, values.Loading_SpriteName, values.Loading_AtlasName);
                                Label_ChapterDesc.text = TableManager.GetETCString(values.ThemeSkillIndex);
                                Label_ChapterDescTitle.text = TableManager.GetETCString(values.ThemeSkillNameIndex);
                                break;
                            }
                        }
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Toggles the chapter description, so a second call closes it.
    /// </summary>
    public void OpenChapterInfo()
    {
        if (IsOpenChapterDesc)
        {
            CloseChapterInfo();
            return;
        }

        if (this.Obj_ChapterDesc != null)
        {
            this.Obj_ChapterDesc.SetActive(true);
            IsOpenChapterDesc = true;
        }
    }

    /// <summary>
    /// Hides the description. The flag is reset only when Obj_ChapterDesc is assigned.
    /// </summary>
    public void CloseChapterInfo()
    {
        if (this.Obj_ChapterDesc != null)
        {
            this.Obj_ChapterDesc.SetActive(false);
            IsOpenChapterDesc = false;
        }
    }
    #endregion

    /// <summary>
    /// Sends the stage join request through AsyncSocket with three callbacks. One builds and sends
    /// the request, one handles the ACK or NAK, and one handles a transport failure. The send
    /// callback receives the reply handler and passes it to Send.
    /// </summary>
    public void ReqStageJoin(int iStageNum, WD_Define.STAGE_LEVEL_TYPE eType, string szXMLFile, string szTriggerXML)
    {
        AsyncSocketBase.Send_Process _fn_send_join = null;
        AsyncSocketBase.Recv_Process _fn_recv_join = null;
        AsyncSocketBase.Error_Process _fn_fail_join = null;

        _fn_send_join = (AsyncSocketBase.Recv_Process recv_proc) =>
        {
            var ask_stage_join = CBS_STAGE_JOIN_REQ.CreateInstance();

            // The stage index is cast to short. In an unchecked context, a value above 32767 would
            // wrap.
            ask_stage_join.m_nStageIndex = (short)iStageNum;
            ask_stage_join.eLevelType = eType;

            // After the send call, the population limit is fetched and the matching type is set to
            // stage battle, before any reply arrives.
            AsyncSocket.Instance.Send(ask_stage_join, recv_proc);
            TownMaster.Instance.GetNowLimitPopulationDefaultBuilding();


            GlobalData.Instance.mBattleMatchingType = BattleMatchingType.StageBattle;
        };

        _fn_recv_join = (object protocol) =>
        {
            Protocol recv_packet = (Protocol)protocol;

            // Replies are told apart by the repository id string. Any other id does nothing and
            // leaves the progress cover shown.
            if (recv_packet.repository_id() == "WD_ProtocolBattle.SBC_STAGE_JOIN_ACK")
            {

                SBC_STAGE_JOIN_ACK ack_stage_join = protocol as SBC_STAGE_JOIN_ACK;
                {
                    // On ACK, the battle building list is cleared, the stage and trigger XML are
                    // loaded, and the battle data is filled with the player as attacker before the
                    // battle scene loads.
                    if (NetBattleData.Instance.BattleBuildingList != null)
                    {
                        NetBattleData.Instance.BattleBuildingList.Clear();
                    }
                    TerrainManager.Instance.LoadStage(szXMLFile, szTriggerXML, false);
                    NetBattleData.Instance.mBattleType = eBattleType.eBattle_PvE;

                    EntityMaster.Instance.ArrangeStartedFrame = 0;
                    EntityMaster.Instance.WaitArrangeStartFrame = 0;

                    // PvEStageIndex set here is what OnEnable reads on return to pick the world
                    // and difficulty.
                    NetBattleData.Instance.PvEStageIndex = iStageNum;
                    NetBattleData.Instance.IsAttacker = true;

                    NetBattleData.Instance.CurrentStage = iStageNum;
                    NetBattleData.Instance.CurrentStageLeve = eType;

                    NetBattleData.Instance.m_AttackerInfo.m_szUserNick = UserDataManager.Instance.GetMyNick();
                    NetBattleData.Instance.m_AttackerInfo.m_wLevel = (short)UserDataManager.Instance.GetLevel();
                    NetBattleData.Instance.m_AttackerInfo.m_nBattlePoint = UserDataManager.Instance.GetBP();

                    // The defender takes the stage name, level 1 and 0 battle points.
                    NetBattleData.Instance.m_DefenderInfo.m_szUserNick = TableManager.GetStageName(NetBattleData.Instance.CurrentStage);
                    NetBattleData.Instance.m_DefenderInfo.m_wLevel = 1;
                    NetBattleData.Instance.m_DefenderInfo.m_nBattlePoint = 0;

                    LevelLoadManager.SceneType = LoadingSceneType.Loading_BattleStage;
                    LevelLoadManager.LoadLevel("NewBattle");
                    
                    // Saved as the final stage index, which the next first OnEnable uses to choose
                    // the world and difficulty when no PvE stage is pending.
                    GlobalData.Instance.m_PlayerPrefs_FinalStageIndex = iStageNum;

                    ShowProgress(false);
                }
            }
            else if (recv_packet.repository_id() == "WD_ProtocolBattle.SBC_STAGE_JOIN_NAK")
            {
                SBC_STAGE_JOIN_NAK ack_recv = protocol as SBC_STAGE_JOIN_NAK;

                // On NAK the cover hides and IsRequestEnter is reset, as in the failure path. The
                // error code goes to TownMaster when it exists.
                ShowProgress(false);
                Popup_Enter.IsRequestEnter = false;

                if (TownMaster.Instance != null)
                    TownMaster.Instance.DetectTownError(ack_recv.m_wErrorCode, "WD_ProtocolBattle");
            }
        };

        // Transport failures hide the progress cover and reset IsRequestEnter so the request can
        // be sent again.
        _fn_fail_join = (error_message) =>
        {
            System.Exception a_error = error_message;
            ShowProgress(false);
            Popup_Enter.IsRequestEnter = false;
        };
        
        AsyncSocket.Instance.AsyncProcess(_fn_send_join, _fn_recv_join, _fn_fail_join);
    }
}
