/*
 * A row view showing one defence PvE unit entry: its face sprite, build time, level, grade, count
 * and position, plus for heroes the type icon, type name and star class. SettingUnit reads
 * _DefencePvEUnitInfo and fills the widgets from hero tables or soldier tables depending on
 * IsHero. Clear resets the widgets and sets the unit index to -1, which SettingUnit treats as an
 * empty row and skips. SetSpriteImage, SetHeroTypeImg and ChangeGradeToStarNoBlank turn table data
 * into sprites and text.
 */
using UnityEngine;
using TBL;
using WD_Define;

public class StageMakerDefenceStageListView : MonoBehaviour
{
    public long UniqueIndex;
    public bool IsHero;
    public UISprite Spr_UnitFace;
    public UILabel Label_MakeTime;
    public UILabel Label_LV;
    public UILabel Label_Grade;
    public UILabel Label_Count;
    public UILabel Label_PosIndex;
    public UILabel Label_Class;
    public UISprite Spr_UnitType;
    public UILabel Label_TypeName;
    public UILabel Label_Name;
    public UIButtonMessage Btn_Delete;
    public GameObject Obj_StartMember;
    public DefencePvEUnitInfo _DefencePvEUnitInfo;

    public StageMakerDefenceStageListView()
    {
        _DefencePvEUnitInfo = new DefencePvEUnitInfo();
    }

    /// <summary>
    /// Does nothing if any argument is null; the atlas is loaded from the bundle path Atlases/ plus
    /// its name only when the sprite has no atlas or a different one, so repeated calls with the
    /// same atlas just change the sprite name.
    /// </summary>
    public void SetSpriteImage(ref UISprite Image, string SpriteName, string AtlasName)
    {
        if (Image == null || SpriteName == null || AtlasName == null)
        {
            return;
        }

        if (Image.atlas == null || Image.atlas.name != AtlasName)
        {
            Image.atlas = BundleResources.Load("Atlases/" + AtlasName, typeof(UIAtlas)) as UIAtlas;
        }

        Image.spriteName = SpriteName;
    }

    public void SetHeroTypeImg(ref UISprite Image, HERO_TYPE Type)
    {
        if (Image == null)
        {
            if (Debug.isDebugBuild)
            {
            }

            return;
        }

        string imgName = string.Empty;
        // Only attack, support and defence map to sprites; any other type sets an empty sprite
        // name.
        switch (Type)
        {
            case HERO_TYPE.HT_ATTACK:
                imgName = "HeroType00";
                break;

            case HERO_TYPE.HT_SUPPORT:
                imgName = "HeroType02";
                break;

            case HERO_TYPE.HT_DEFENCE:
                imgName = "HeroType04";
                break;
        }

        Image.spriteName = imgName;
    }

    public string ChangeGradeToStarNoBlank(int Grade, int MaxGrade)
    {
        string returnGrade = string.Empty;

        // Both values are capped at MaxHeroGrade, and only Grade decides the output: one & per
        // grade, so Grade 7 with a cap of 5 gives &&&&&, and a Grade of zero or less gives an
        // empty string.
        if (Grade >= UnitManager.Instance.MaxHeroGrade)
        {
            Grade = UnitManager.Instance.MaxHeroGrade;
        }

        if (MaxGrade >= UnitManager.Instance.MaxHeroGrade)
        {
            MaxGrade = UnitManager.Instance.MaxHeroGrade;
        }

        for (int i = 0; i < Grade; i++)
        {
            returnGrade += "&";
        }

        return returnGrade;
    }

    public void Clear()
    {
        if (_DefencePvEUnitInfo == null)
        {
            return;
        }

        // -1 marks the row empty, so a later SettingUnit leaves every widget as cleared here.
        _DefencePvEUnitInfo.m_UnitIndex = -1;
        Spr_UnitFace.spriteName = string.Empty;
        Label_MakeTime.text = "0";
        Label_Grade.text = "0";
        // Only the level and count labels are optional here; the other widgets must be assigned.
        if (Label_LV != null)
        {
            Label_LV.text = "0";
        }
        if (Label_Count != null)
        {
            Label_Count.text = "0";
        }
        Label_PosIndex.text = "0";
        Spr_UnitType.gameObject.SetActive(false);
        Label_TypeName.gameObject.SetActive(false);
        Label_Class.gameObject.SetActive(false);
        Obj_StartMember.SetActive(false);
    }

    public void SettingUnit()
    {
        // Nothing is refreshed for an empty row, so the widgets keep whatever Clear or the last
        // call set.
        if (_DefencePvEUnitInfo.m_UnitIndex != -1)
        {
            if (IsHero)
            {
                WD_Hero.HeroBase.Values heroBase = TableManager.GetHeroBase(_DefencePvEUnitInfo.m_UnitIndex);
                // The face sprite is set only when a hero resource row exists; otherwise the
                // previous sprite stays.
                if (TableManager.GetHeroResource(_DefencePvEUnitInfo.m_UnitIndex) != null)
                {
                    SetSpriteImage(
                        ref Spr_UnitFace,
                        TableManager.GetHeroResource(_DefencePvEUnitInfo.m_UnitIndex).SpriteName1,
                        TableManager.GetHeroResource(_DefencePvEUnitInfo.m_UnitIndex).AtlasName);
                }
                Label_MakeTime.text = _DefencePvEUnitInfo.m_ElapsedSec.ToString();
                Label_LV.text = _DefencePvEUnitInfo.m_UnitLevel.ToString();
                Label_Grade.text = _DefencePvEUnitInfo.m_UnitGrade.ToString();
                Label_PosIndex.text = ((int)_DefencePvEUnitInfo.m_PosType).ToString();
                Label_Count.text = "x " + _DefencePvEUnitInfo.m_UnitCount.ToString();

                // TypeClass is a text name parsed into HERO_TYPE with Enum.Parse, which throws if
                // the text names no member.
                HERO_TYPE heroType = (HERO_TYPE)HERO_TYPE.Parse(typeof(HERO_TYPE), heroBase.TypeClass);

                if (Spr_UnitType != null)
                {
                    Spr_UnitType.gameObject.SetActive(true);
                    SetHeroTypeImg(ref Spr_UnitType, heroType);
                }
                if (Label_Name != null)
                {
                    Label_Name.text = TableManager.GetHeroName(_DefencePvEUnitInfo.m_UnitIndex);
                }
                if (Label_TypeName != null)
                {
                    Label_TypeName.gameObject.SetActive(true);
                    Label_TypeName.text = TableManager.GetHeroTypeName(_DefencePvEUnitInfo.m_UnitIndex);
                }
                if (Label_Class != null)
                {
                    Label_Class.gameObject.SetActive(true);
                    // The star row uses the hero's table Class, not the entry's m_UnitGrade.
                    Label_Class.text = ChangeGradeToStarNoBlank(heroBase.Class, heroBase.MaxClass);
                }
            }
            else
            {
                //LV1 이미지 박아넣기
                if (TableManager.GetSoldierResource(_DefencePvEUnitInfo.m_UnitIndex, _DefencePvEUnitInfo.m_UnitLevel) != null)
                {
                    // The resource check uses the unit's level, but the sprite and the name below
                    // are always taken from level 1 rows.
                    SetSpriteImage(
                        ref Spr_UnitFace,
                        TableManager.GetSoldierResource(_DefencePvEUnitInfo.m_UnitIndex, 1).SpriteName1,
                        TableManager.GetSoldierResource(_DefencePvEUnitInfo.m_UnitIndex, 1).AtlasName);
                }
                Label_MakeTime.text = _DefencePvEUnitInfo.m_ElapsedSec.ToString();
                Label_LV.text = _DefencePvEUnitInfo.m_UnitLevel.ToString();
                Label_Grade.text = _DefencePvEUnitInfo.m_UnitGrade.ToString();
                Label_PosIndex.text = ((int)_DefencePvEUnitInfo.m_PosType).ToString();
                Label_Count.text = "x " + _DefencePvEUnitInfo.m_UnitCount.ToString();
                if (Label_Name != null)
                {
                    Label_Name.text = TableManager.GetSoldierName(_DefencePvEUnitInfo.m_UnitIndex, 1);
                }
                // Soldiers have no hero type or class, so those widgets are hidden.
                if (Spr_UnitType != null)
                {
                    Spr_UnitType.gameObject.SetActive(false);
                }
                if (Label_TypeName != null)
                {
                    Label_TypeName.gameObject.SetActive(false);
                }
                if (Label_Class != null)
                {
                    Label_Class.gameObject.SetActive(false);
                }
            }

            // The start-member marker is shown only for entries flagged as starting units.
            if (_DefencePvEUnitInfo.m_IsStartUnit)
            {
                Obj_StartMember.SetActive(true);
            }
            else
            {
                Obj_StartMember.SetActive(false);

            }
        }
    }
}
