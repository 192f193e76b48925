/*
 * Keeps the one index a tooltip should describe. Each setter stores its own value and sets the
 * other six to -1, so after any setter only the field it names can differ from -1. That way,
 * switching a tooltip from one kind of data to another needs no separate reset call.
 */
using UnityEngine;

/// <summary>
/// 툴팁창에 필요한 정보를 인덱스별로 얻어내기위해 분류시킨다.
/// </summary>
public class ToolTipDataView : MonoBehaviour {
    /// <summary>
    /// -1 is the unset value for every index, both at start and after another setter runs.
    /// </summary>
    public int SkillIndex = -1;
    public int BuffIndex = -1;
    public int ItemIndex = -1;
    public int GemIndex = -1;
    public int SoldierIndex = -1;
    public int HeroIndex = -1;
    public int HeroTypeIndex = -1;

    /// <summary>
    /// The new value is stored as given, so passing -1 leaves all seven fields unset.
    /// </summary>
    public void SettingSkillIndex(int _SkillIndex) {
        SkillIndex = _SkillIndex;

        //초기화 목적
        BuffIndex = -1;
        ItemIndex = -1;
        GemIndex = -1;
        SoldierIndex = -1;
        HeroIndex = -1;
        HeroTypeIndex = -1;
    }

    public void SettingBuffIndex(int _BuffIndex)
    {
        SkillIndex = -1;

        BuffIndex = _BuffIndex;
        
        ItemIndex = -1;
        GemIndex = -1;
        SoldierIndex = -1;
        HeroIndex = -1;
        HeroTypeIndex = -1;
    }

    public void SettingItemIndex(int _ItemIndex)
    {
        SkillIndex = -1;
        BuffIndex = -1;
        
        ItemIndex = _ItemIndex;
        GemIndex = -1;
        SoldierIndex = -1;
        HeroIndex = -1;
        HeroTypeIndex = -1;
    }

    public void SettingGemIndex(int _GemIndex)
    {
        SkillIndex = -1;
        BuffIndex = -1;
        ItemIndex = -1;

        GemIndex = _GemIndex;
        SoldierIndex = -1;
        HeroIndex = -1;
        HeroTypeIndex = -1;
    }

    /// <summary>
    /// 디펜스전용 SoldierIndex
    /// </summary>
    public void SettingSoldierIndex(int _SoldierIndex)
    {
        SkillIndex = -1;
        BuffIndex = -1;
        ItemIndex = -1;
        GemIndex = -1;

        SoldierIndex = _SoldierIndex;
        HeroIndex = -1;
        HeroTypeIndex = -1;
    }

    public void SettingHeroIndex(int _HeroIndex)
    {
        SkillIndex = -1;
        BuffIndex = -1;
        ItemIndex = -1;
        GemIndex = -1;
        SoldierIndex = -1;

        HeroIndex = _HeroIndex;
        HeroTypeIndex = -1;
    }

    /// <summary>
    /// HeroTypeIndex and HeroIndex are separate, so setting one clears the other.
    /// </summary>
    public void SettingHeroTypeIndex(int _HeroTypeIndex)
    {
        SkillIndex = -1;
        BuffIndex = -1;
        ItemIndex = -1;
        GemIndex = -1;
        SoldierIndex = -1;
        HeroIndex = -1;
        
        
        HeroTypeIndex = _HeroTypeIndex;
    }
}
