/*
 * Drives one stage button on the world map, identified by the WorldNum and StageNum set on the
 * component. It sets the button's sprite and tint, the name colour, the star label and the "not
 * usable" marker. CheckExistStage, CheckStageAchieveStar and SetLastStage each overwrite the same
 * button sprite and tint, so whichever runs last decides the look. Only CheckExistStage shows or
 * hides Sprite_NotUse, and only SetLastStage enables the button collider. Clicks go through
 * OnClicEnterStage, which filters by tutorial state and difficulty before asking
 * WorldMapUIViewController to open the enter popup. Availability comes from the per-difficulty
 * stage tables in TableManager, and theme clearance from the user's saved stage index.
 */
using UnityEngine;

public class StageUIView : MonoBehaviour
{
    public int WorldNum;    // 테마
    public int StageNum;    // 스테이지

    public UIImageButton Btn_Stage;                   // 버튼 에디터에서 연결
    public UILabel Label_StageName;             // {스테이지 이름} 라벨 에디터에서 연결
    public UILabel Label_AchieveStar;               // {달성}    라벨 에디터에서 연결
    public UISprite Sprite_NotUse;                      // "사용 불가"  라벨 에디터에서 연결

    private bool Checked = true;

    //-----------------------
    // 버튼에 쓰일 스프라이트
    //-----------------------
    static string szNormalSprite = "Point03";    // 일반 형태
    static string szDisableSprite = "Point04";    // 사용 불가


    //---------------
    // 스테이지 입장
    //---------------
    public void OnClicEnterStage(GameObject kObject)
    {
        // While the tutorial is playing, only world 1 stage 1 may be entered; a click on any other
        // stage returns silently.
        if (GlobalData.Instance.IsTutorialPlaying)
        {
            if (WorldNum != 1 || StageNum != 1)
            {
                return;
            }
        }
        // Outside the tutorial, world 1 stage 1 on easy shows a notice from the ETC string table
        // instead of the popup. The inner if has no braces, so it is checked only when the outer
        // condition holds.
        if(!GlobalData.Instance.IsTutorialPlaying && WorldNum == 1 && StageNum == 1)
            if(WorldMapUIViewController.Instance.Difficulty == WD_Define.STAGE_LEVEL_TYPE.SLT_EASY)
            {
                TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350002769));
                return;
            }



        // Reached for every other stage and difficulty, and for world 1 stage 1 while the tutorial
        // plays.
        WorldMapUIViewController.Instance.ShowEnterPopup(WorldNum, StageNum);
    }


    // 초기화
    void Start()
    {
    }

    /// <summary>
    /// Toggles the button and both labels together; Sprite_NotUse keeps whatever state it had.
    /// </summary>
    public void SetVisible(bool bVisible)
    {
        Btn_Stage.gameObject.SetActive(bVisible);      // 버튼
        Label_StageName.gameObject.SetActive(bVisible);   // {스테이지 이름} 라벨
        Label_AchieveStar.gameObject.SetActive(bVisible); // {달성}    라벨
    }

    //-----------------
    // 스테이지 체크
    //-----------------
    public void CheckExistStage(WD_Define.STAGE_LEVEL_TYPE eType)
    {
        Checked = true;


        // Stays false unless the chosen difficulty's table has a row for this world and stage
        // whose IsCurUse is 1. A missing row, any other IsCurUse value, or an eType outside easy,
        // normal and hard all end in the disabled look. The numbers are cast to short for the
        // lookup.
        bool BFindStage = false;
        if (eType == WD_Define.STAGE_LEVEL_TYPE.SLT_EASY)
        {
            TBL.WD_Stage.Stage_Easy.Values kData = TableManager.GetEasyStageByNumber((short)WorldNum, (short)StageNum);
            if(kData != null)
            {
                if(kData.IsCurUse == 1)
                {
                    BFindStage = true;
                }
            }
        }
        else if (eType == WD_Define.STAGE_LEVEL_TYPE.SLT_NORMAL)
        {
            TBL.WD_Stage.Stage_Normal.Values kData = TableManager.GetNormalStageByNumber((short)WorldNum, (short)StageNum);
            if (kData != null)
            {
                if (kData.IsCurUse == 1)
                {
                    BFindStage = true;
                }
            }
        }
        else if (eType == WD_Define.STAGE_LEVEL_TYPE.SLT_HARD)
        {
            TBL.WD_Stage.Stage_Hard.Values kData = TableManager.GetHardStageByNumber((short)WorldNum, (short)StageNum);
            if (kData != null)
            {
                if (kData.IsCurUse == 1)
                {
                    BFindStage = true;
                }
            }
        }


        // Found: white name, normal sprite, orange tint (220, 100, 30), and the not-usable marker
        // hidden.
        if (BFindStage)
        {
            Label_StageName.color = Color.white;

            // Normal, hover and pressed get the same sprite name, and the target sprite is set
            // directly as well. This keeps the image from changing on hover or press.
            Btn_Stage.normalSprite = szNormalSprite;
            Btn_Stage.hoverSprite = szNormalSprite;
            Btn_Stage.pressedSprite = szNormalSprite;
            Btn_Stage.target.spriteName = szNormalSprite;
            Btn_Stage.target.color = new Color32(220, 100, 30, 255);
            Sprite_NotUse.gameObject.SetActive(false);
        }
        else
        {
            // Not found: grey name, disabled sprite with a plain white tint, and the not-usable
            // marker shown.
            Label_StageName.color = Color.grey;

            Btn_Stage.normalSprite = szDisableSprite;
            Btn_Stage.hoverSprite = szDisableSprite;
            Btn_Stage.pressedSprite = szDisableSprite;
            Btn_Stage.target.spriteName = szDisableSprite;
            Btn_Stage.target.color = new Color32(255, 255, 255, 255);
            Sprite_NotUse.gameObject.SetActive(true);
        }
    }


    /// <summary>
    /// Computes BFindOK by comparing the progress given in iWorldNum, iStageNum and iDifficulty
    /// against iSelectedDifficulty. A higher iDifficulty counts as true. At the same difficulty,
    /// this view's world must be earlier, or the same world with an earlier stage. Example:
    /// selected 1, difficulty 1, progress world 2 stage 5; a view at world 2 stage 3 gives true,
    /// while world 2 stage 5 gives false.
    /// </summary>
    public void CheckStageState(int iWorldNum, int iStageNum, int iDifficulty, int iSelectedDifficulty)
    {
        bool BFindOK = false;
        if(iSelectedDifficulty == 1)
        {
            if (iDifficulty > iSelectedDifficulty)
            {
                BFindOK = true;
            }
            else if (iDifficulty == iSelectedDifficulty)
            {
                if (WorldNum < iWorldNum)
                {
                    BFindOK = true;
                }
                else if (WorldNum == iWorldNum)
                {
                    if (StageNum < iStageNum)
                    {
                        BFindOK = true;
                    }
                }
            }
        }
        else if (iSelectedDifficulty == 2)
        {
            // Difficulty 2 also needs theme iWorldNum cleared on easy; otherwise the result stays
            // false.
            if(IsClearThemeDifficulty(iWorldNum, 1))
            {
                if (iDifficulty > iSelectedDifficulty)
                {
                    BFindOK = true;
                }
                else if (iDifficulty == iSelectedDifficulty)
                {
                    if (WorldNum < iWorldNum)
                    {
                        BFindOK = true;
                    }
                    else if (WorldNum == iWorldNum)
                    {
                        if (StageNum < iStageNum)
                        {
                            BFindOK = true;
                        }
                    }
                }
            }
            else
            {
                BFindOK = false;
            }
        }
        else if (iSelectedDifficulty == 3)
        {
            // Difficulty 3 also needs theme iWorldNum cleared on normal; otherwise the result
            // stays false.
            if (IsClearThemeDifficulty(iWorldNum, 2))
            {
                if (iDifficulty > iSelectedDifficulty)
                {
                    BFindOK = true;
                }
                else if (iDifficulty == iSelectedDifficulty)
                {
                    if (WorldNum < iWorldNum)
                    {
                        BFindOK = true;
                    }
                    else if (WorldNum == iWorldNum)
                    {
                        if (StageNum < iStageNum)
                        {
                            BFindOK = true;
                        }
                    }
                }
            }
            else
            {
                BFindOK = false;
            }
        }
    }

    /// <summary>
    /// Sets the look from the completion grade. No grade gives the disabled sprite, a grey name and
    /// zero stars. Normal, excellent and perfect give the normal sprite, a white name and 1, 2 or 3
    /// stars. Any other eType changes nothing, and Sprite_NotUse is never touched here.
    /// </summary>
    public void CheckStageAchieveStar(WD_Define.STAGE_COMPLETED_CLASS_TYPE eType, int iSelectedDifficulty)
    {
        if(eType == WD_Define.STAGE_COMPLETED_CLASS_TYPE.SCCT_NONE)
        {
            Label_StageName.color = Color.grey;

            Btn_Stage.normalSprite = szDisableSprite;
            Btn_Stage.hoverSprite = szDisableSprite;
            Btn_Stage.pressedSprite = szDisableSprite;
            Btn_Stage.target.spriteName = szDisableSprite;
            Btn_Stage.target.color = new Color32(255, 255, 255, 255);

            // ChangeGradeToStar receives the grade and 3, and its result becomes the star label
            // text.
            Label_AchieveStar.text = TownMaster.Instance.ChangeGradeToStar(0, 3);
        }
        else if(eType == WD_Define.STAGE_COMPLETED_CLASS_TYPE.SCCT_NORMAL)
        {
            Label_StageName.color = Color.white;

            Btn_Stage.normalSprite = szNormalSprite;
            Btn_Stage.hoverSprite = szNormalSprite;
            Btn_Stage.pressedSprite = szNormalSprite;
            Btn_Stage.target.spriteName = szNormalSprite;
            // The tint encodes the selected difficulty: green for 1, yellow for 2, red for 3. Any
            // other value keeps the previous tint.
            if(iSelectedDifficulty == 1)
            {
                Btn_Stage.target.color = new Color32(0, 255, 0, 255);
            }
            else if (iSelectedDifficulty == 2)
            {
                Btn_Stage.target.color = new Color32(255, 255, 0, 255);
            }
            else if (iSelectedDifficulty == 3)
            {
                Btn_Stage.target.color = new Color32(255, 0, 0, 255);
            }

            Label_AchieveStar.text = TownMaster.Instance.ChangeGradeToStar(1, 3);
        }
        else if (eType == WD_Define.STAGE_COMPLETED_CLASS_TYPE.SCCT_EXCELLENT)
        {
            Label_StageName.color = Color.white;

            Btn_Stage.normalSprite = szNormalSprite;
            Btn_Stage.hoverSprite = szNormalSprite;
            Btn_Stage.pressedSprite = szNormalSprite;
            Btn_Stage.target.spriteName = szNormalSprite;
            if (iSelectedDifficulty == 1)
            {
                Btn_Stage.target.color = new Color32(0, 255, 0, 255);
            }
            else if (iSelectedDifficulty == 2)
            {
                Btn_Stage.target.color = new Color32(255, 255, 0, 255);
            }
            else if (iSelectedDifficulty == 3)
            {
                Btn_Stage.target.color = new Color32(255, 0, 0, 255);
            }

            Label_AchieveStar.text = TownMaster.Instance.ChangeGradeToStar(2, 3);
        }
        else if (eType == WD_Define.STAGE_COMPLETED_CLASS_TYPE.SCCT_PERFECT)
        {
            Label_StageName.color = Color.white;

            Btn_Stage.normalSprite = szNormalSprite;
            Btn_Stage.hoverSprite = szNormalSprite;
            Btn_Stage.pressedSprite = szNormalSprite;
            Btn_Stage.target.spriteName = szNormalSprite;
            if (iSelectedDifficulty == 1)
            {
                Btn_Stage.target.color = new Color32(0, 255, 0, 255);
            }
            else if (iSelectedDifficulty == 2)
            {
                Btn_Stage.target.color = new Color32(255, 255, 0, 255);
            }
            else if (iSelectedDifficulty == 3)
            {
                Btn_Stage.target.color = new Color32(255, 0, 0, 255);
            }

            Label_AchieveStar.text = TownMaster.Instance.ChangeGradeToStar(3, 3);
        }
        else
        {

        }
    }

    /// <summary>
    /// Marks the stage reached last: normal sprite tinted by curDiff, collider enabled so it can be
    /// clicked, and a white name. Stars and Sprite_NotUse are unchanged.
    /// </summary>
    public void SetLastStage(WD_Define.STAGE_LEVEL_TYPE curDiff)
    {
        Btn_Stage.normalSprite = szNormalSprite;
        Btn_Stage.hoverSprite = szNormalSprite;
        Btn_Stage.pressedSprite = szNormalSprite;
        Btn_Stage.target.spriteName = szNormalSprite;
        if (curDiff == WD_Define.STAGE_LEVEL_TYPE.SLT_EASY)
        {
            Btn_Stage.target.color = new Color32(0, 255, 0, 255);
        }
        else if (curDiff == WD_Define.STAGE_LEVEL_TYPE.SLT_NORMAL)
        {
            Btn_Stage.target.color = new Color32(255, 255, 0, 255);
        }
        else
        {
            // Any value other than easy or normal, including hard, is tinted red.
            Btn_Stage.target.color = new Color32(255, 0, 0, 255);
        }

        Btn_Stage.collider.enabled = true;
        Label_StageName.color = Color.white;
    }

    // 해당 챕터를 해당 난이도에서 이미 클리어한 상태인지 체크
    private bool IsClearThemeDifficulty(int iTheme, int iType)
    {
        // iType 1 reads the easy table, 2 normal and 3 hard, each at the user's saved index for
        // that difficulty. A row in a later theme than iTheme means cleared. A row in the same
        // theme counts only when its IsLastStageNumOfThema is above zero. Example: iTheme 2 with
        // the saved row in theme 3 gives true; the row in theme 2 with IsLastStageNumOfThema 0
        // gives false.
        if(iType == 1)
        {
            // The saved index goes straight to GetEasyStage, unlike the world and stage lookup
            // used in CheckExistStage.
            TBL.WD_Stage.Stage_Easy.Values kStageData = TableManager.GetEasyStage(UserDataManager.Instance.GetUserData().m_nEasyStageIndex);
            if (kStageData == null)
            {
                // No row at the saved index counts as not cleared.
                return false;
            }
            if (kStageData.StageThema > iTheme)
            {
                return true;
            }
            else
            {
                if (iTheme == kStageData.StageThema && kStageData.IsLastStageNumOfThema > 0)
                {
                    return true;
                }
            }

            return false;
        }
        else if (iType == 2)
        {
            TBL.WD_Stage.Stage_Normal.Values kStageData = TableManager.GetNormalStage(UserDataManager.Instance.GetUserData().m_nNormalStageIndex);
            if (kStageData == null)
            {
                return false;
            }
            if (kStageData.StageThema > iTheme)
            {
                return true;
            }
            else
            {
                if (iTheme == kStageData.StageThema && kStageData.IsLastStageNumOfThema > 0)
                {
                    return true;
                }
            }

            return false;
        }
        else if (iType == 3)
        {
            TBL.WD_Stage.Stage_Hard.Values kStageData = TableManager.GetHardStage(UserDataManager.Instance.GetUserData().m_nHardStageIndex);
            if (kStageData == null)
            {
                return false;
            }
            if (kStageData.StageThema > iTheme)
            {
                return true;
            }
            else
            {
                if (iTheme == kStageData.StageThema && kStageData.IsLastStageNumOfThema > 0)
                {
                    return true;
                }
            }

            return false;
        }


        // Any iType other than 1, 2 or 3 returns false.
        return false;
    }
}
