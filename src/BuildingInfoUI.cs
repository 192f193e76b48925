/*
 * Drives an NGUI window that describes one building. It opens and closes the window while keeping
 * the town view's menu state in step. Setup rebuilds a preview model under a parent transform and
 * fills the name, descriptions, owned and limit counts, level and build-time labels. One setup
 * overload takes a DefaultBuilding and the other a raw table index, and each ends with the
 * matching build-time routine. Separate stat helpers for HP, DP, AP, range and speed read the base
 * value from the upgrade table and, in the Town scene, add active buffs and often gem bonuses.
 */
using UnityEngine;
using System.Collections.Generic;
using WD_Struct;
using WD_Define;

/// <summary>
/// Subclasses add their own stat labels and call SettingUIBase first, then the stat helpers they
/// need.
/// </summary>
public class BuildingInfoUI
{
    public GameObject               BuildingInfoWindowObj;

    public UILabel                  BuildingInfo_BuildingName;
    public UILabel                  BuildingInfo_BuildingDesc;
    public UILabel                  BuildingInfo_BuildingDescSub;
    /// <summary>
    /// Container that OnSubDesc and OffSubDesc show and hide; the sub-description label inside it
    /// is filled during setup whether or not it is visible.
    /// </summary>
    public GameObject               Obj_BuildingDescSub;
    
    public UILabel                  BuildingInfo_BuildingLV;
    public UILabel                  BuildingInfo_BuildingLVMax;
    public UISprite                 Spr_BuildingInfo_BuildingLVIcon;

    public UILabel                  Label_BuildingHaveNow;
    public UILabel                  Label_BuildingHaveMax;
    public UILabel                  BuildingInfo_BuildingBuildingTime;

    public GameObject               MsgTargetObj;
    public Transform                BuildingPrefab_Parent;
    /// <summary>
    /// Holds the latest preview from SettingUIBase; earlier previews are removed by destroying the
    /// parent's children, not through this field.
    /// </summary>
    private GameObject              BuildingPrefab_Inst;

    public UICheckbox               CheckBox_Info;
    public UICheckbox               CheckBox_Skill;

    /// <summary>
    /// SettingUI_ASpeed picks one of these five colors from the table's UIAtkSpeed grade, from 5
    /// for VeryFast down to 1 for VerySlow.
    /// </summary>
    public Color32                  Color_VeryFast;
    public Color32                  Color_Fast;
    public Color32                  Color_Normal;
    public Color32                  Color_Slow;
    public Color32                  Color_VerySlow;
    
    /// <summary>
    /// Objects shown by SelectInfoTap and hidden by SelectSkillTap; List_SkillObj is handled the
    /// opposite way.
    /// </summary>
    public List<GameObject>         List_InfoObj = new List<GameObject>();
    public List<GameObject>         List_SkillObj = new List<GameObject>();

    /// <summary>
    /// Read by both SettingUIBase overloads to show or hide the skill checkbox, so it must be set
    /// before setup; nothing in this class assigns it.
    /// </summary>
    public bool                     IsHaveSkill = false;

    /// <summary>
    /// Does nothing, not even a menu-state change, when no window object is assigned; otherwise it
    /// marks a menu as open and records BuildingInfo as the base menu type.
    /// </summary>
    public void OpenUI()
    {       
        if (BuildingInfoWindowObj != null)
        {            
            BuildingInfoWindowObj.SetActive(true);
            TownMaster.Instance.TownMainView.IsOpenMenu = true;
            TownMaster.Instance.SetNowBaseMenuType(TownMainViewController.BaseMenuType.BuildingInfo);
        }       
    }

    /// <summary>
    /// Closing resets the base menu to TownMenu unless the current type is HeroLobby, so a window
    /// closed over the hero lobby leaves the lobby as the base menu.
    /// </summary>
    public void CloseUI()
    {
        if (BuildingInfoWindowObj != null)
        {
            BuildingInfoWindowObj.SetActive(false);

            TownMaster.Instance.TownMainView.IsOpenMenu = false;

            if (TownMaster.Instance.TownMainView.NowBaseMenuType != TownMainViewController.BaseMenuType.HeroLobby)
            {
                TownMaster.Instance.SetNowBaseMenuType(TownMainViewController.BaseMenuType.TownMenu);
            }            
        }
    }

    /// <summary>
    /// Reparents an object at local origin with unit scale and names it; removing its own UIPanel
    /// leaves its widgets to be drawn by a panel higher in the hierarchy.
    /// </summary>
    private void SettingListDefault(GameObject Obj, Transform Parent, string Name)
    {
        Obj.name = Name;
        Obj.transform.parent = Parent;
        Obj.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        Obj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

        if (Obj.GetComponent<UIPanel>() != null)
        {
            Object.Destroy(Obj.GetComponent<UIPanel>());
        }
    }

    /// <summary>
    /// The skill loop runs second, so an object placed in both lists ends up hidden.
    /// </summary>
    public void SelectInfoTap()
    {
        foreach (GameObject obj in List_InfoObj)
        {
            obj.SetActive(true);
        }
        foreach (GameObject obj in List_SkillObj)
        {
            obj.SetActive(false);
        }
    }

    /// <summary>
    /// Mirror of SelectInfoTap; here the skill loop runs last, so an object in both lists ends up
    /// shown.
    /// </summary>
    public void SelectSkillTap()
    {
        foreach (GameObject obj in List_InfoObj)
        {
            obj.SetActive(false);
        }
        foreach (GameObject obj in List_SkillObj)
        {
            obj.SetActive(true);
        }
    }

    public void SettingUIBase(DefaultBuilding thisDefaultBuilding)
    {
        if (BuildingPrefab_Parent != null)
        {
            // Object.Destroy takes effect only at the end of the frame, so childCount stays the
            // same during the loop and each existing child is reached once.
            Transform[] BuildingPrefab_Childs = new Transform[BuildingPrefab_Parent.transform.childCount];

            for (int i = 0; i < BuildingPrefab_Parent.transform.childCount; i++)
            {
                BuildingPrefab_Childs[i] = BuildingPrefab_Parent.transform.GetChild(i);
                Object.Destroy(BuildingPrefab_Childs[i].gameObject);
            }
        }

        // The preview is always created, even when no parent is assigned; in that case it is not
        // parented by the later steps.
        BuildingPrefab_Inst = BuildingManager.Instance.InstantiateBuildingForUI(thisDefaultBuilding.TableIndex, false);
        // The scale is read before reparenting because setting transform.parent keeps the world
        // scale and changes localScale; it is restored below.
        var InitScale = BuildingPrefab_Inst.transform.localScale;

        // NGUITools.SetLayer applies the GUI layer to the whole preview hierarchy, not only the
        // root.
        NGUITools.SetLayer(BuildingPrefab_Inst, LayerMask.NameToLayer("GUI"));

        BuildingPrefab_Inst.transform.parent = BuildingPrefab_Parent;        
        BuildingPrefab_Inst.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        // Every preview gets the same fixed local rotation from TownMaster rather than its prefab
        // rotation.
        BuildingPrefab_Inst.transform.localEulerAngles = TownMaster.Instance.BuildingUIAngleTypeB;
        BuildingPrefab_Inst.transform.localScale = InitScale;

        BuildingInfo_BuildingName.text = TableManager.GetBuildingNameForTableIndex(thisDefaultBuilding.TableIndex, GlobalData.Instance.mRegionCode);

        if (BuildingInfo_BuildingDesc != null)
        {
            BuildingInfo_BuildingDesc.text = TableManager.GetBuildingDescForTableIndex(thisDefaultBuilding.TableIndex, GlobalData.Instance.mRegionCode);
        }

        if (BuildingInfo_BuildingDescSub != null)
        {
            BuildingInfo_BuildingDescSub.text = TableManager.GetBuildingSubDescForTableIndex(thisDefaultBuilding.TableIndex, GlobalData.Instance.mRegionCode);
        }

        if (Label_BuildingHaveNow != null)
        {
            Label_BuildingHaveNow.text = UserDataManager.Instance.NowBuildedCount(thisDefaultBuilding.TableIndex).ToString();
        }

        if (Label_BuildingHaveMax != null)
        {
            Label_BuildingHaveMax.text = UserDataManager.Instance.LimitBuildCount(thisDefaultBuilding.TableIndex).ToString();
        }

        // The skill tab checkbox is shown only when IsHaveSkill is true; the Info tab is still
        // selected below either way.
        if (CheckBox_Skill != null)
        {
            if (IsHaveSkill == true)
            {
                CheckBox_Skill.gameObject.SetActive(true);
            }
            else
            {
                CheckBox_Skill.gameObject.SetActive(false);
            }
        }

        // Each setup resets the window to the Info tab. The tab objects are switched only when the
        // info checkbox exists.
        if (CheckBox_Info != null)
        {
            CheckBox_Info.isChecked = true;
            SelectInfoTap();            
        }

        BuildingInfo_BuildingLV.text = TownMaster.Instance.ChangeForBuildingLevel(TableManager.GetBuildingInfo(thisDefaultBuilding.TableIndex).BuildingLevel);// 건물의 레벨

        // The max-level suffix depends on type: gimmicks use MaxBuildingLvGimmick, the architect
        // house and altar are fixed at 1, and others use MaxBuildingLv, so with MaxBuildingLv 10 a
        // normal building shows "/Lv.10".
        if (thisDefaultBuilding.Type == BUILDING_TYPE.BT_GIMMICK)
        {
            BuildingInfo_BuildingLVMax.text = "/Lv." + GlobalData.Instance.MaxBuildingLvGimmick;
        }
        else if (thisDefaultBuilding.Type == BUILDING_TYPE.BT_ARCHITECTHOUSE || thisDefaultBuilding.Type == BUILDING_TYPE.BT_ALTAR)
        {
            BuildingInfo_BuildingLVMax.text = "/Lv." + 1;
        }
        else
        {
            BuildingInfo_BuildingLVMax.text = "/Lv." + GlobalData.Instance.MaxBuildingLv;
        }
        
        // A table level of zero or less hides both the icon and the level label. This happens only
        // when the icon reference is assigned; without it the label keeps its current visibility.
        if (Spr_BuildingInfo_BuildingLVIcon != null)
        {
            if (TableManager.GetBuildingInfo(thisDefaultBuilding.TableIndex).BuildingLevel <= 0)
            {
                Spr_BuildingInfo_BuildingLVIcon.gameObject.SetActive(false);
                BuildingInfo_BuildingLV.gameObject.SetActive(false);
            }
            else
            {
                Spr_BuildingInfo_BuildingLVIcon.gameObject.SetActive(true);
                BuildingInfo_BuildingLV.gameObject.SetActive(true);
            }
        }

        // Build time is filled last. The DefaultBuilding overload of SettingUI_BuildTime uses only
        // the instance's TableIndex.
        SettingUI_BuildTime(thisDefaultBuilding);
    }

    /// <summary>
    /// Does the same as the DefaultBuilding overload, but there is no max-level suffix and the name
    /// is looked up with eRegionCode.NONE instead of the current region.
    /// </summary>
    public void SettingUIBase(int BuildingIndex)
    {
        if (BuildingPrefab_Parent != null)
        {
            Transform[] BuildingPrefab_Childs = new Transform[BuildingPrefab_Parent.transform.childCount];

            for (int i = 0; i < BuildingPrefab_Parent.transform.childCount; i++)
            {
                BuildingPrefab_Childs[i] = BuildingPrefab_Parent.transform.GetChild(i);
                Object.Destroy(BuildingPrefab_Childs[i].gameObject);
            }
        }

        // As above, old previews are destroyed before this new one is attached under
        // BuildingPrefab_Parent.
        BuildingPrefab_Inst = BuildingManager.Instance.InstantiateBuildingForUI(BuildingIndex, false);
        var InitScale = BuildingPrefab_Inst.transform.localScale;

        NGUITools.SetLayer(BuildingPrefab_Inst, LayerMask.NameToLayer("GUI"));

        BuildingPrefab_Inst.transform.parent = BuildingPrefab_Parent;
        BuildingPrefab_Inst.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        BuildingPrefab_Inst.transform.localEulerAngles = TownMaster.Instance.BuildingUIAngleTypeB;
        BuildingPrefab_Inst.transform.localScale = InitScale;

        BuildingInfo_BuildingName.text = TableManager.GetBuildingNameForTableIndex(BuildingIndex, eRegionCode.NONE);

        if (BuildingInfo_BuildingDesc != null)
        {
            BuildingInfo_BuildingDesc.text = TableManager.GetBuildingDescForTableIndex(BuildingIndex, GlobalData.Instance.mRegionCode);
        }

        if (BuildingInfo_BuildingDescSub != null)
        {
            BuildingInfo_BuildingDescSub.text = TableManager.GetBuildingSubDescForTableIndex(BuildingIndex, GlobalData.Instance.mRegionCode);
        }

        if (CheckBox_Skill != null)
        {
            if (IsHaveSkill == true)
            {
                CheckBox_Skill.gameObject.SetActive(true);
            }
            else
            {
                CheckBox_Skill.gameObject.SetActive(false);
            }
        }

        if (CheckBox_Info != null)
        {
            CheckBox_Info.isChecked = true;
            SelectInfoTap();
        }

        // Owned and limit counts come from user data for this table index. Here they are set after
        // the tab reset, which changes nothing in the result.
        if (Label_BuildingHaveNow != null)
        {
            Label_BuildingHaveNow.text = UserDataManager.Instance.NowBuildedCount(BuildingIndex).ToString();
        }

        if (Label_BuildingHaveMax != null)
        {
            Label_BuildingHaveMax.text = UserDataManager.Instance.LimitBuildCount(BuildingIndex).ToString();
        }

        // The level label is set before it may be hidden, so it still holds text if a later setup
        // makes it visible.
        BuildingInfo_BuildingLV.text = TownMaster.Instance.ChangeForBuildingLevel(TableManager.GetBuildingInfo(BuildingIndex).BuildingLevel);        

        if (Spr_BuildingInfo_BuildingLVIcon != null)
        {
            if (TableManager.GetBuildingInfo(BuildingIndex).BuildingLevel <= 0)
            {
                Spr_BuildingInfo_BuildingLVIcon.gameObject.SetActive(false);
                BuildingInfo_BuildingLV.gameObject.SetActive(false);
            }
            else
            {
                Spr_BuildingInfo_BuildingLVIcon.gameObject.SetActive(true);
                BuildingInfo_BuildingLV.gameObject.SetActive(true);
            }
        }

        SettingUI_BuildTime(BuildingIndex);
    }

    /// <summary>
    /// A non-null TownMenuView is treated as the town context. Each active buff takes its
    /// percentage from the base time, so reductions add up and do not compound. With 3600 s and
    /// buffs of 10 and 5, the reduction is 360 + 180 = 540 and 3060 s is shown. The result is not
    /// clamped at zero.
    /// </summary>
    public void SettingUI_BuildTime(DefaultBuilding thisDefaultBuilding)
    {
        // town 씬에서 호출
        if (TownMaster.Instance.TownMenuView != null)
        {
            int BuildingTime = TableManager.GetBuildingInfo(thisDefaultBuilding.TableIndex).CompleteSec;
            int ReduceTotalTime = 0;

            // Even with a TownMenuView present, buff reductions apply only when the loaded level
            // is named "Town"; otherwise the unreduced time is shown.
            if (Application.loadedLevelName == "Town")
            {
                foreach (OnBuffInfo Info in TownMaster.Instance.TownMenuView._NowOnBuffList)
                {
                    float ReducePercent = TableManager.GetBuffTown(Info.m_nBuffIndex).ReduceBuildTime;
                    // Each buff's share is rounded on its own, so the total can differ by a second
                    // or so from rounding the summed percentage.
                    int ReduceTime = (int)Mathf.Round(BuildingTime * ReducePercent * 0.01f);

                    ReduceTotalTime += ReduceTime;
                }
            }

            int CalBuildingTime = BuildingTime - ReduceTotalTime;

            BuildingInfo_BuildingBuildingTime.text = TownMaster.Instance.SecondToViewTime(CalBuildingTime);
        }

        // battle 씬에서 호출
        else
        {
            // Outside the town context the raw table CompleteSec is shown with no buff lookup.
            BuildingInfo_BuildingBuildingTime.text = TownMaster.Instance.SecondToViewTime(TableManager.GetBuildingInfo(thisDefaultBuilding.TableIndex).CompleteSec);
        }
    }

    /// <summary>
    /// Same computation as the DefaultBuilding overload, keyed directly by table index.
    /// </summary>
    public void SettingUI_BuildTime(int BuildingIndex)
    {
        // town 씬에서 호출
        if (TownMaster.Instance.TownMenuView != null)
        {
            int BuildingTime = TableManager.GetBuildingInfo(BuildingIndex).CompleteSec;
            int ReduceTotalTime = 0;

            if (Application.loadedLevelName == "Town")
            {
                foreach (OnBuffInfo Info in TownMaster.Instance.TownMenuView._NowOnBuffList)
                {
                    float ReducePercent = TableManager.GetBuffTown(Info.m_nBuffIndex).ReduceBuildTime;
                    int ReduceTime = (int)Mathf.Round(BuildingTime * ReducePercent * 0.01f);

                    ReduceTotalTime += ReduceTime;
                }
            }

            int CalBuildingTime = BuildingTime - ReduceTotalTime;


            BuildingInfo_BuildingBuildingTime.text = TownMaster.Instance.SecondToViewTime(CalBuildingTime);
        }

        // battle 씬에서 호출
        else
        {
            BuildingInfo_BuildingBuildingTime.text = TownMaster.Instance.SecondToViewTime(TableManager.GetBuildingInfo(BuildingIndex).CompleteSec);
        }
    }
    
    /// <summary>
    /// Only shows the container; its text was already written during setup.
    /// </summary>
    public void OnSubDesc()
    {
        if (Obj_BuildingDescSub != null)
        {
            Obj_BuildingDescSub.SetActive(true);
        }
    }

    public void OffSubDesc()
    {
        if (Obj_BuildingDescSub != null)
        {
            Obj_BuildingDescSub.SetActive(false);
        }
    }

    /// <summary>
    /// The label is taken by ref but only its text is changed; a null label returns before any
    /// table lookup. HeroAddHP enters the white total but not the yellow bonus. Example: base 1000,
    /// one buff with +50 flat and 10 percent, and HeroAddHP 200 give OnBuffHP 150 and the text 1350
    /// with (+150).
    /// </summary>
    public void SettingUI_HP(ref UILabel BuildingInfo_BuildingHP, int BuildingIndex, BuildingInfo BuildingInfo = null, int HeroAddHP = 0)
    {
        if (BuildingInfo_BuildingHP == null)
        {
            return;
        }

        // 건물 기본 체력
        int BuildingHP = (int)Mathf.Round(TableManager.GetBuildingUpgradeStateInfo(BuildingIndex).HitPoint);

        // 버프가 상승시켜주는 체력
        int OnBuffHP = 0;
        // Buffs and gems are counted only in the Town scene; elsewhere only the table value and
        // HeroAddHP are used.
        if (Application.loadedLevelName == "Town")
        {
            foreach (OnBuffInfo Info in TownMaster.Instance.TownMenuView._NowOnBuffList)
            {
                // 버프가 플러스로 상승시켜주는 체력
                OnBuffHP += (int)TableManager.GetBuffBattle(Info.m_nBuffIndex).Stat_AddHP;

                // 버프가 %로 상승시켜주는 체력
                float AddPercentHP = TableManager.GetBuffBattle(Info.m_nBuffIndex).Stat_MulHP;
                // The percentage is taken from the rounded base HitPoint, once per buff, and added
                // without compounding.
                int PercentBuffHP = (int)Mathf.Round(BuildingHP * AddPercentHP * 0.01f);

                OnBuffHP += PercentBuffHP;
            }

            // 건축물에 박혀있는 모든 보석이 상승시켜주는 체력
            if (BuildingInfo != null)
            {
                // Gem slots are read only when a BuildingInfo is passed, and gems with zero or
                // negative HP are skipped.
                foreach (GemSlotInfo Info in BuildingInfo.m_kGemSlotList.elementVector)
                {
                    if (TableManager.GetGemHP(Info.m_nGemIndex) > 0)
                    {
                        OnBuffHP += TableManager.GetGemHP(Info.m_nGemIndex);
                    }
                }
            }
        }

        // 최종 건물 체력
        int ValueHP = BuildingHP + OnBuffHP + HeroAddHP;

        // 버프에 의해서 상승 중이면
        if (OnBuffHP > 0)
        {
            // The [rrggbb] prefixes are NGUI color tags. The yellow bonus appears only when the
            // buff and gem sum is positive.
            BuildingInfo_BuildingHP.text = "[ffffff]" + ValueHP.ToString() + "[ffff00](+" + OnBuffHP.ToString() + ")";
        }
        else
        {
            BuildingInfo_BuildingHP.text = "[ffffff]" + ValueHP.ToString();
        }
    }

    /// <summary>
    /// Follows the same pattern as SettingUI_HP, but buffs add only the percentage Stat_DP with no
    /// flat term, and AddHeroDP is truncated to int. Example: base 200 with one 25 percent buff
    /// shows 250 with (+50).
    /// </summary>
    public void SettingUI_DP(ref UILabel BuildingInfo_BuildingDP, int BuildingIndex, BuildingInfo BuildingInfo = null, float AddHeroDP = 0)
    {
        if (BuildingInfo_BuildingDP == null)
        {
            return;
        }

        // 건물 기본 방어력
        int BuildingDP = (int)Mathf.Round(TableManager.GetBuildingUpgradeStateInfo(BuildingIndex).DefPoint);

        // 버프가 상승시켜주는 방어력
        int OnBuffDP = 0;
        if (Application.loadedLevelName == "Town")
        {
            foreach (OnBuffInfo Info in TownMaster.Instance.TownMenuView._NowOnBuffList)
            {
                float AddPercentDP = TableManager.GetBuffBattle(Info.m_nBuffIndex).Stat_DP;
                int PercentBuffDP = (int)Mathf.Round(BuildingDP * AddPercentDP * 0.01f);

                OnBuffDP += PercentBuffDP;
            }

            // 건축물에 박혀있는 모든 보석이 상승시켜주는 방어력
            if (BuildingInfo != null)
            {
                foreach (GemSlotInfo Info in BuildingInfo.m_kGemSlotList.elementVector)
                {
                    // As with HP, only gems with a positive defense value add to the bonus.
                    if (TableManager.GetGemDefPoint(Info.m_nGemIndex) > 0)
                    {
                        OnBuffDP += TableManager.GetGemDefPoint(Info.m_nGemIndex);
                    }
                }
            }
        }

        // 최종 건물 방어력
        int ValueDP = BuildingDP + OnBuffDP + (int)AddHeroDP;

        // 버프에 의해서 상승 중이면
        if (OnBuffDP > 0)
        {
            BuildingInfo_BuildingDP.text = "[ffffff]" + ValueDP.ToString() + "[ffff00](+" + OnBuffDP.ToString() + ")";
        }
        else
        {
            BuildingInfo_BuildingDP.text = "[ffffff]" + ValueDP.ToString();
        }
    }

    /// <summary>
    /// Buffs add Stat_AP percent of the rounded base and gems add positive AtkPoint, but only in
    /// the Town scene. Unlike HP and DP, this method has no early return for a null label.
    /// </summary>
    public void SettingUI_AP(ref UILabel BuildingInfo_BuildingAP, int BuildingIndex, BuildingInfo BuildingInfo = null)
    {
        // 건물 기본 공격력
        int BuildingAP = (int)Mathf.Round(TableManager.GetBuildingUpgradeStateInfo(BuildingIndex).AtkPoint);
       
        // 버프가 상승시켜주는 공격력
        int OnBuffAP = 0;
        if (Application.loadedLevelName == "Town")
        {
            foreach (OnBuffInfo Info in TownMaster.Instance.TownMenuView._NowOnBuffList)
            {
                float AddPercentAP = TableManager.GetBuffBattle(Info.m_nBuffIndex).Stat_AP;
                int PercentBuffAP = (int)Mathf.Round(BuildingAP * AddPercentAP * 0.01f);

                OnBuffAP += PercentBuffAP;
            }

            // 건축물에 박혀있는 모든 보석이 상승시켜주는 공격력
            if (BuildingInfo != null)
            {
                foreach (GemSlotInfo Info in BuildingInfo.m_kGemSlotList.elementVector)
                {
                    if (TableManager.GetGemAtkPoint(Info.m_nGemIndex) > 0)
                    {
                        OnBuffAP += TableManager.GetGemAtkPoint(Info.m_nGemIndex);
                    }
                }
            }
        }

        // 최종 건물 공격력
        int ValueAP = BuildingAP + OnBuffAP;

        // 버프에 의해서 상승 중이면
        if (OnBuffAP > 0)
        {
            BuildingInfo_BuildingAP.text = "[ffffff]" + BuildingAP.ToString() + "[ffff00](+" + OnBuffAP.ToString() + ")";
        }
        else
        {
            BuildingInfo_BuildingAP.text = "[ffffff]" + BuildingAP.ToString();
        }
    }

    /// <summary>
    /// Buffs add Stat_AtkRange percent of the rounded DetectRange in the Town scene; gems are not
    /// counted. Example: base 3 with a 40 percent buff adds round(1.2) = 1, giving a total of 4.
    /// </summary>
    public void SettingUI_ARange(ref UILabel BuildingInfo_BuildingARange, int BuildingIndex, BuildingInfo BuildingInfo = null)
    {
        // 건물 기본 공격 범위
        int BuildingARange = (int)Mathf.Round(TableManager.GetBuildingUpgradeStateInfo(BuildingIndex).DetectRange);

        // 버프가 상승시켜주는 공격 범위
        int OnBuffARange = 0;
        if (Application.loadedLevelName == "Town")
        {
            foreach (OnBuffInfo Info in TownMaster.Instance.TownMenuView._NowOnBuffList)
            {
                float AddPercentARange = TableManager.GetBuffBattle(Info.m_nBuffIndex).Stat_AtkRange;
                int PercentBuffARange = (int)Mathf.Round(BuildingARange * AddPercentARange * 0.01f);

                OnBuffARange += PercentBuffARange;
            }
        }

        // 최종 건물 공격 범위
        int ValueARange = BuildingARange + OnBuffARange;

        string ValueText = string.Empty;

        // A total of 4 or more picks one ETC string and anything lower picks the other. The
        // numeric total is then shown in parentheses, with "f0" giving no decimals.
        if (ValueARange >= 4)
        {
            ValueText = TableManager.GetETCString(350002477, eRegionCode.NONE);
        }
        else
        {
            ValueText = TableManager.GetETCString(350002476, eRegionCode.NONE);
        }

        BuildingInfo_BuildingARange.text = ValueText + "(" + ValueARange.ToString("f0") + ")";
    }

    /// <summary>
    /// The label text and color come only from the table's UIAtkSpeed grade, read after the buff
    /// loop.
    /// </summary>
    public void SettingUI_ASpeed(ref UILabel BuildingInfo_BuildingASpeed, int BuildingIndex, BuildingInfo BuildingInfo = null)
    {
        // 건물 기본 공격 속도
        float BuildingASpeed = TableManager.GetBuildingUpgradeStateInfo(BuildingIndex).AtkDelay;
        
        // 버프가 상승시켜주는 공격 속도
        float OnBuffASpeed = 0.0f;
        if (Application.loadedLevelName == "Town")
        {
            foreach (OnBuffInfo Info in TownMaster.Instance.TownMenuView._NowOnBuffList)
            {
                float AddPercentUpAPSpeed = TableManager.GetBuffBattle(Info.m_nBuffIndex).ADD_APRate_Building;
                float PercentSubBuffASpeed = BuildingASpeed * AddPercentUpAPSpeed * 0.01f;

                OnBuffASpeed += PercentSubBuffASpeed;
            }
        }

        // 건물 공격 속도 UI가 상승시켜주는 공격 속도
        int OnBuffUIASpeed = TableManager.GetBuildingUpgradeStateInfo(BuildingIndex).UIAtkSpeed;

        // 최종 건물 공격 속도 UI
        string ValueText = string.Empty;

        switch (OnBuffUIASpeed)
        {
            case 1:// 매우 느림
                ValueText = TableManager.GetETCString(350002679, eRegionCode.NONE);
                BuildingInfo_BuildingASpeed.color = Color_VerySlow;
                break;

            case 2:// 느림
                ValueText = TableManager.GetETCString(350002680, eRegionCode.NONE);
                BuildingInfo_BuildingASpeed.color = Color_Slow;
                break;

            case 3:// 보통
                ValueText = TableManager.GetETCString(350002681, eRegionCode.NONE);
                BuildingInfo_BuildingASpeed.color = Color_Normal;
                break;

            case 4:// 빠름
                ValueText = TableManager.GetETCString(350002682, eRegionCode.NONE);
                BuildingInfo_BuildingASpeed.color = Color_Fast;
                break;

            case 5:// 매우 빠름
                ValueText = TableManager.GetETCString(350002683, eRegionCode.NONE);
                BuildingInfo_BuildingASpeed.color = Color_VeryFast;
                break;

            // Grades outside 1 to 5 show "-" and leave the label's previous color in place.
            default:
                ValueText = "-";
                break;
        }
        
        BuildingInfo_BuildingASpeed.text = ValueText;
    }

    public void UpdateUIBase(DefaultBuilding thisDefaultBuilding)
    {

    }

    public void UpdateUIBase(int BuildingIndex)
    {

    }
    
    /// <summary>
    /// Destroys every child of the grid's transform using the same deferred-destroy loop as the
    /// preview cleanup; the grid itself is not repositioned here.
    /// </summary>
    public void DeleteList(UIGrid ListGrid)
    {
        if (ListGrid != null)
        {
            Transform[] ListGridChilds = new Transform[ListGrid.transform.childCount];

            for (int i = 0; i < ListGrid.transform.childCount; i++)
            {
                ListGridChilds[i] = ListGrid.transform.GetChild(i);
                Object.Destroy(ListGridChilds[i].gameObject);
            }
        }
    }
}
