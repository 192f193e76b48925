/*
 * Shows decorations and altars in the building info window, adding HP and DP labels. For an altar
 * that holds a statue hero, the DefaultBuilding path adds that hero's max HP and defense at the
 * statue's level and transcendence, plus every gem on the matching owned hero. These totals are
 * passed as hero bonuses, so they raise the white total but not the yellow buff figure. The index
 * path shows plain table values.
 */
using UnityEngine;
using WD_Struct;
using WD_Define;

[System.Serializable]
public class InfoUI_Decor : BuildingInfoUI
{
    public UILabel                  BuildingInfo_BuildingHP;
    public UILabel                  BuildingInfo_BuildingDP;

    public void SettingUI(DefaultBuilding thisDefaultBuilding)
    {
        SettingUIBase(thisDefaultBuilding);
        OnSubDesc();

        int HeroAddHP = 0;
        float HeroAddDP = 0;

        if (thisDefaultBuilding.Type == BUILDING_TYPE.BT_ALTAR)
        {
            // If an altar-typed building is not a StatueBuilding, or holds no unit index above
            // zero, both hero bonuses stay zero.
            if (((thisDefaultBuilding as StatueBuilding) != null))
            {
                if (((thisDefaultBuilding as StatueBuilding).StatueUnitIndex > 0))
                {
                    // The hero's TypeClass string is parsed into HERO_TYPE; Enum.Parse throws if
                    // the string names no member.
                    var HeroType = (HERO_TYPE)System.Enum.Parse(typeof(HERO_TYPE), TableManager.GetHeroBase(((thisDefaultBuilding as StatueBuilding).StatueUnitIndex)).TypeClass);
                    HeroAddHP = UnitManager.Instance.GetHeroMaxHP_V2(HeroType, (thisDefaultBuilding as StatueBuilding).StatueUnitIndex,
                        (thisDefaultBuilding as StatueBuilding).StatueUnitLevel,
                        (thisDefaultBuilding as StatueBuilding).StatueUnitTranscendence, true);

                    HeroAddDP = UnitManager.Instance.GetHeroDefPoint_V2(HeroType, (thisDefaultBuilding as StatueBuilding).StatueUnitIndex, 
                        (thisDefaultBuilding as StatueBuilding).StatueUnitLevel,
                        (thisDefaultBuilding as StatueBuilding).StatueUnitTranscendence, true);

                    //제단 보석 힘 추가
                    BuildingInfo MyBuildingInfo = UserDataManager.Instance.GetBuildingInfoByDBKey((thisDefaultBuilding as StatueBuilding).DBKey);

                    if(MyBuildingInfo != null)
                    {
                        // Scans the owned heroes for the DB key stored on the altar and adds every
                        // gem on each match, including zero or negative values, unlike the
                        // positive-only filter applied to building gems.
                        var MyHeriCount = UserDataManager.Instance.MyHeroList.elementVector.Count;
                        for(int i = 0; i < MyHeriCount; i++)
                        {
                            if(MyBuildingInfo.m_nAltarHeroIdentity == UserDataManager.Instance.MyHeroList.elementVector[i].m_nUnitDBKey)
                            {
                                HeroInfo MyHero = UserDataManager.Instance.MyHeroList.elementVector[i];
                                for(int j = 0; j < MyHero.m_kGemSlotList.elementVector.Count; j++)
                                {
                                    HeroAddHP += TableManager.GetGemHP(MyHero.m_kGemSlotList.elementVector[j].m_nGemIndex);
                                    HeroAddDP += TableManager.GetGemDefPoint(MyHero.m_kGemSlotList.elementVector[j].m_nGemIndex);
                                }
                            }
                        }
                    }
                }
            }
        }

        // A null BuildingInfo is passed, so building gem slots are not counted here; only town
        // buffs and the hero bonus add to the table values.
        SettingUI_HP(ref BuildingInfo_BuildingHP, thisDefaultBuilding.TableIndex, null, HeroAddHP);
        SettingUI_DP(ref BuildingInfo_BuildingDP, thisDefaultBuilding.TableIndex, null, HeroAddDP);
    }
    
    public void SettingUI(int BuildingIndex)
    {
        SettingUIBase(BuildingIndex);

        SettingUI_HP(ref BuildingInfo_BuildingHP, BuildingIndex);
        SettingUI_DP(ref BuildingInfo_BuildingDP, BuildingIndex);        
    }

    public void UpdateUI(DefaultBuilding thisDefaultBuilding)
    {
        UpdateUIBase(thisDefaultBuilding);
    }

    public void UpdateUI(int BuildingIndex)
    {
        UpdateUIBase(BuildingIndex);
    }
}
