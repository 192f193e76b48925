/*
 * Drives several town and battle building types on top of shared building base classes. The shop
 * and statue buildings float a notice icon over themselves. The statue building holds a defender
 * hero: it shows the hero as a scaled model, builds a hidden HeroUnit with the hero's stats and
 * gems, and turns it into a live battle unit when the building is destroyed. The storehouse plays
 * a hit effect and reports damage to the plunder UI, and can show a full-capacity icon. The
 * training building runs a queue of production items and grants one item each time a countdown
 * ends. Prefabs are loaded in Awake2, before Start2 or any battle call uses them.
 */
using System.Collections.Generic;
using UnityEngine;

public class ProductionItemBuilding : ProductionBuilding
{                
}

public class ProductionSoldierBuilding : ProductionBuilding
{
}

/// <summary>
/// Shows a single floating notice with the item-shop look once the building exists, outside the
/// build state and the tutorial.
/// </summary>
public class Shopbuilding : DefaultBuilding
{
    public GameObject BuildingNoticePrefab;

    public string BuildingNoticePrefab_path = "UI/MainUI/BuildingNotice";

    /// <summary>
    /// Holds the one spawned notice. MakeBuildingNotice creates a new one only while this is null,
    /// so repeat calls do not stack icons.
    /// </summary>
    public GameObject BuildingNoticeInst;

    public string BuildingNoticeInst_path = "UI/MainUI/BuildingNotice_1";

    protected override void Awake2()
    {
        base.Awake2();

        // A prefab assigned in the inspector takes priority, and the path load runs only when
        // nothing was assigned.
        if (BuildingNoticePrefab == null)
            BuildingNoticePrefab = BundleResources.Load(BuildingNoticePrefab_path) as GameObject;

        // If the first path loads nothing, the second path is tried. If both fail, the prefab
        // stays null and MakeBuildingNotice does nothing.
        if (BuildingNoticePrefab == null)
            BuildingNoticePrefab = BundleResources.Load(BuildingNoticeInst_path) as GameObject;
    }

    protected override void Start2()
    {
        base.Start2();

        // No notice is made while the building is being built or during the tutorial.
        if (BuildingState != WD_Define.BUILDING_STATE.BS_BUILD && !GlobalData.Instance.IsTutorialPlaying)
        {
            OnBuildingNotice();
        }
    }

    public void OnBuildingNotice()
    {
        MakeBuildingNotice();
    }

    public void MakeBuildingNotice()
    {
        // Both checks must pass, which limits each building to at most one notice and skips the
        // work when no prefab could be loaded.
        if (BuildingNoticePrefab != null && BuildingNoticeInst == null)
        {
            // The spawn position is the origin. The FollowTarget set up below is then handed this
            // building's transform, and the build controller's camera as both source and
            // destination camera.
            GameObject objNotice = GameObject.Instantiate(BuildingNoticePrefab, new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity) as GameObject;

            // The prefab must carry a FollowTarget, because its fields are written right away
            // without a null check.
            FollowTarget followTarget = objNotice.GetComponent<FollowTarget>();

            followTarget.TargetTransform = this.transform;
            followTarget.FromCamera = TownMaster.Instance._BuildController.CameraController.TargetCamera;
            followTarget.ToCamera = TownMaster.Instance._BuildController.CameraController.TargetCamera;

            BuildingNoticeIconView noticeIconView = objNotice.GetComponent<BuildingNoticeIconView>();
            // Returning here leaves BuildingNoticeInst null, so a later call instantiates again.
            if (noticeIconView == null)
                return;

            noticeIconView.SetItemShop();

            // The instance is stored only after the icon view is configured, then parented under
            // the town's BuildingIcons node.
            BuildingNoticeInst = objNotice;
            BuildingNoticeInst.transform.parent = TownMaster.Instance.BuildingIcons;
        }
    }
}


//---------------------------------------------------------------------------------------

public class StatueBuilding : BunkerBuilding
{
    /// <summary>
    /// Prefab instantiated under each released hero's NodeBottom in
    /// MakeBunkerUnitForStatueBuilding.
    /// </summary>
    public GameObject Prefab_StatueHeroCreateEffect;
    public string Prefab_StatueHeroCreateEffect_path = "Effect/GUI/UI_UnitCreate";

    //돌상건물안에 배치된 영웅 인덱스
    [HideInInspector]
    [System.NonSerialized]
    public int HeroIndex = 0;
    //돌상건물안에 배치된 영웅이 출전했는지
    public bool IsActive;

    //돌상건물안에 배치된 영웅 정보
    [HideInInspector]
    [System.NonSerialized]
    public WD_Struct.HeroPlacementInfo DefenceHeroInfo;

    /// <summary>
    /// Anchor that receives both the statue model and the break effect played when the statue is
    /// released.
    /// </summary>
    public Transform Node_StatueHero;
    /// <summary>
    /// Prefab spawned at Node_StatueHero when the statue model is removed on release.
    /// </summary>
    public GameObject Destroy_StatueHeroEffect;
    public string Destroy_StatueHeroEffect_path = "Effect/GUI/UI_EgSmash";
    [HideInInspector]
    [System.NonSerialized]
    public GameObject Made_StatueHero;

    /// <summary>
    /// Table index of the statue hero. A value of 0 or below means no hero, so Birth, ResetHP and
    /// RemakeStatueHero skip model creation and stat lookup.
    /// </summary>
    public int StatueUnitIndex;
    public int StatueUnitGrade;
    public int StatueUnitTranscendence;
    public int StatueUnitLevel;
    /// <summary>
    /// Hero key used for the built unit unless battle data supplies one for this building.
    /// </summary>
    [HideInInspector]
    [System.NonSerialized]
    public long StatueUnitDBKey;

    public Transform Node_StatueEffect;
    public GameObject Prefab_StatueEffect;
    public string Prefab_StatueEffect_path = "Effect/Unit/EF_StatueEffect";
    [HideInInspector]    
    public GameObject Inst_StatueEffect;

    /// <summary>
    /// Skill buff added to every released unit. Set it to 0 or below to skip the buff.
    /// </summary>
    public int StatueHeroSpawnBuffIndex = 89200001;

    /// <summary>
    /// Filled by SettingStatueSkill with up to two defence skills from the hero skill table.
    /// </summary>
    public List<TBL.WD_Skill.SkillBase.Values> SkillList = new List<TBL.WD_Skill.SkillBase.Values>();

    /// <summary>
    /// When positive, these hero values replace the building's own max HP and defence in GetMaxHP
    /// and GetDefPoint. Birth and ResetHP set them from tables, and PreInitializeUnits adds gem
    /// bonuses on top.
    /// </summary>
    private int mStatueHeroHP;
    private float mStatueHeroDP;

    protected override void Awake2()
    {
        base.Awake2();

        // Each prefab is loaded from its path only when the inspector left it empty. A failed load
        // leaves it null, and every use below checks for null first.
        if (Prefab_StatueHeroCreateEffect == null)
            Prefab_StatueHeroCreateEffect = BundleResources.Load(Prefab_StatueHeroCreateEffect_path) as GameObject;

        if (Destroy_StatueHeroEffect == null)
            this.Destroy_StatueHeroEffect = BundleResources.Load(Destroy_StatueHeroEffect_path) as GameObject;

        if (Prefab_StatueEffect == null)
            Prefab_StatueEffect = BundleResources.Load(Prefab_StatueEffect_path) as GameObject;
    }

    protected override void Start2()
    {
        base.Start2();

        // The altar notice appears only in the town scene, outside the tutorial, and when the
        // building is not being built. SettingStatueSkill still runs in every scene.
        if (GlobalData.Instance.mSceneType == eSceneType.TOWN && this is StatueBuilding && GlobalData.Instance.IsTownScene && BuildingState != WD_Define.BUILDING_STATE.BS_BUILD && !GlobalData.Instance.IsTutorialPlaying )
        {
            OnBuildingNotice();
        }

        // Runs in every scene, unlike the notice above, so battle scenes also get the skill list.
        SettingStatueSkill();
    }

    /// <summary>
    /// Reads the user's saved building record. A zero altar hero identity means no hero is placed,
    /// so the altar notice is shown; otherwise any existing notice is removed. If no record matches
    /// DBKey, nothing changes.
    /// </summary>
    public override void OnBuildingNotice()
    {
        WD_Struct.BuildingInfo getBD = UserDataManager.Instance.GetBuildingInfoByDBKey(DBKey);

        if (getBD == null) return;

        if (getBD.m_nAltarHeroIdentity == 0) MakeBuildingNotice();
        else
        {
            // After a Unity Destroy the reference compares equal to null, so MakeBuildingNotice
            // can spawn a notice again later.
            if (BuildingNoticeInst != null)
                Destroy(BuildingNoticeInst);
        }
    }

    /// <summary>
    /// Returning false keeps the statue out of any logic gated on normal-building or
    /// defence-building checks.
    /// </summary>
    public override bool IsNormalBuilding()
    {
        return false;
    }

    public override bool IsDefenceBuilding()
    {
        return false;
    }

    /// <summary>
    /// Same flow as the shop notice, except the icon view is given the altar look.
    /// </summary>
    public override void MakeBuildingNotice()
    {
        if (BuildingNoticePrefab != null && BuildingNoticeInst == null)
        {
            GameObject objNotice = GameObject.Instantiate(BuildingNoticePrefab, new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity) as GameObject;

            FollowTarget followTarget = objNotice.GetComponent<FollowTarget>();

            followTarget.TargetTransform = this.transform;
            followTarget.FromCamera = TownMaster.Instance._BuildController.CameraController.TargetCamera;
            followTarget.ToCamera = TownMaster.Instance._BuildController.CameraController.TargetCamera;

            BuildingNoticeIconView noticeIconView = objNotice.GetComponent<BuildingNoticeIconView>();
            if (noticeIconView == null)
                return;

            noticeIconView.SetAltar();

            BuildingNoticeInst = objNotice;
            BuildingNoticeInst.transform.parent = TownMaster.Instance.BuildingIcons;
        }
    }

    public override void Initialize()
    {
        base.Initialize();

        // Removes any statue model left from a previous setup, after the base initialization runs.
        if (Made_StatueHero != null)
            GameObject.Destroy(Made_StatueHero);
    }

    public void SpawnStatueHeros()
    {
        MakeBunkerUnitForStatueBuilding();
    }

    /// <summary>
    /// Rebuilds the model first, then sets HP and defence from the hero tables using level,
    /// transcendence and class. If either table row is missing, both stay 0, so GetMaxHP and
    /// GetDefPoint fall back to the building's values.
    /// </summary>
    public override void Birth()
    {
        base.Birth();

        RemakeStatueHero();

        mStatueHeroDP = 0.0f;
        mStatueHeroHP = 0;
                
        if (StatueUnitIndex > 0)
        {
            TBL.WD_Hero.HeroStat.Values heroStat = TableManager.GetHeroStat(StatueUnitIndex);
            TBL.WD_Hero.HeroBase.Values heroBase = TableManager.GetHeroBase(StatueUnitIndex);

            if (heroBase != null && heroStat != null)
            {
                mStatueHeroDP = TableManager.GetHeroTotalState_DEF(StatueUnitIndex, StatueUnitLevel, StatueUnitTranscendence, heroBase.Class, heroStat.DefPoint);
                mStatueHeroHP = TableManager.GetHeroTotalState_HP(StatueUnitIndex, StatueUnitLevel, StatueUnitTranscendence, heroBase.Class, heroStat.HitPoint);
            }
        }
    }

    /// <summary>
    /// Destroys and forgets units from an earlier call, then works out which hero this building
    /// holds. It builds that hero as an inactive HeroUnit parented to the building and queues it in
    /// MadeUnitList for release on destruction.
    /// </summary>
    public override void PreInitializeUnits()
    {
        foreach (SoldierUnit u in MadeUnitList)
        {
            Destroy(u);
        }

        MadeUnitList.Clear();

        // Collects gem slots from the matching battle entries, later copied into the hero's
        // GemList.
        WD_Struct.LongList m_kGemList = new WD_Struct.LongList();
        // Starts as the locally stored key and is replaced when battle data has an entry for this
        // building.
        long HeroUnitDBKey = StatueUnitDBKey;

        //PvP, TrainingDefSet, PvDefense은 custom Defence 데이터를사용 한다.
        if (NetBattleData.Instance.IsNetPvPType())
        {
            // In net PvP, entries are matched against DBKeyForServer. If none match, the stat
            // fields keep their current values and no gems are added. If several match, the last
            // one's stats win and the gems of all of them are gathered.
            for (int index = 0; index < NetBattleData.Instance.m_DefenderHeroList.elementVector.Count; ++index)
            {
                if (NetBattleData.Instance.m_DefenderHeroList.elementVector[index].m_nBuildingIdentity !=  DBKeyForServer)
                    continue;

                StatueUnitTranscendence = NetBattleData.Instance.m_DefenderHeroList.elementVector[index].m_nTranscendenceLevel;
                StatueUnitGrade = NetBattleData.Instance.m_DefenderHeroList.elementVector[index].m_nHeroGrade;
                StatueUnitLevel = NetBattleData.Instance.m_DefenderHeroList.elementVector[index].m_nHeroLevel;
                StatueUnitIndex = NetBattleData.Instance.m_DefenderHeroList.elementVector[index].m_nHeroIndex;
                HeroUnitDBKey = NetBattleData.Instance.m_DefenderHeroList.elementVector[index].m_nHeroUniqueKey;

                for (int int_gem = 0; int_gem < NetBattleData.Instance.m_DefenderHeroList.elementVector[index].m_kGemSlotList.elementVector.Count; ++int_gem)
                { 
                    m_kGemList.elementVector.Add(NetBattleData.Instance.m_DefenderHeroList.elementVector[index].m_kGemSlotList.elementVector[int_gem]);

                    // Gem HP and defence are added to whatever Birth or ResetHP last set, so those
                    // must run first for the total to be base plus gems.
                    mStatueHeroHP += TableManager.GetGemHP(NetBattleData.Instance.m_DefenderHeroList.elementVector[index].m_kGemSlotList.elementVector[int_gem]);
                    mStatueHeroDP += TableManager.GetGemDefPoint(NetBattleData.Instance.m_DefenderHeroList.elementVector[index].m_kGemSlotList.elementVector[int_gem]);
                }
            }
        }
        else if (NetBattleData.Instance.IsNetDefencePvEType()) //pve는 소지 정보 그대로 사용
        {
            for (int index = 0; index < NetBattleData.Instance.m_DefenderHeroList.elementVector.Count; ++index)
            {
                // Defence PvE matches entries by UniqueKey rather than DBKeyForServer; otherwise
                // it follows the same steps as the PvP branch.
                if (NetBattleData.Instance.m_DefenderHeroList.elementVector[index].m_nBuildingIdentity !=  UniqueKey)
                    continue;

                StatueUnitTranscendence = NetBattleData.Instance.m_DefenderHeroList.elementVector[index].m_nTranscendenceLevel;
                StatueUnitGrade = NetBattleData.Instance.m_DefenderHeroList.elementVector[index].m_nHeroGrade;
                StatueUnitLevel = NetBattleData.Instance.m_DefenderHeroList.elementVector[index].m_nHeroLevel;
                StatueUnitIndex = NetBattleData.Instance.m_DefenderHeroList.elementVector[index].m_nHeroIndex;
                HeroUnitDBKey = NetBattleData.Instance.m_DefenderHeroList.elementVector[index].m_nHeroUniqueKey;

                for (int int_gem = 0; int_gem < NetBattleData.Instance.m_DefenderHeroList.elementVector[index].m_kGemSlotList.elementVector.Count; ++int_gem)
                {
                    m_kGemList.elementVector.Add(NetBattleData.Instance.m_DefenderHeroList.elementVector[index].m_kGemSlotList.elementVector[int_gem]);

                    mStatueHeroHP += TableManager.GetGemHP(NetBattleData.Instance.m_DefenderHeroList.elementVector[index].m_kGemSlotList.elementVector[int_gem]);
                    mStatueHeroDP += TableManager.GetGemDefPoint(NetBattleData.Instance.m_DefenderHeroList.elementVector[index].m_kGemSlotList.elementVector[int_gem]);
                }
            }
        }

        // If the instantiated unit is not a HeroUnit, nothing is queued and no statue model is
        // made here.
        HeroUnit tempHero = UnitManager.Instance.InstantiateUnit(StatueUnitIndex, 1) as HeroUnit;

        if (tempHero != null)
        {
            tempHero.Transcendence = StatueUnitTranscendence;
            tempHero.Grade = StatueUnitGrade;
            tempHero.Level = StatueUnitLevel;
            tempHero.IsLeaderHero = true;
            // The hero stays inactive and unregistered until MakeBunkerUnitForStatueBuilding hands
            // it to the battle.
            tempHero.AutoRegisterToManager = false;
            tempHero.gameObject.SetActive(false);
            tempHero.ProtectEntity = this;
            tempHero.DBKey = HeroUnitDBKey;

            // The hero's gem list is cleared first, so it ends up holding exactly the gathered
            // gems.
            tempHero.GemList.elementVector.Clear();
            for (int int_gem = 0; int_gem < m_kGemList.elementVector.Count; ++int_gem)
            {
                tempHero.GemList.elementVector.Add(m_kGemList.elementVector[int_gem]);
            }

            tempHero.transform.parent = this.transform;
            this.MadeUnitList.Add(tempHero);

            // MakeStatueHero returns the existing model if there is one, so an earlier model from
            // Birth is kept rather than duplicated.
            Made_StatueHero = MakeStatueHero(tempHero.TableIndex);
        }
    }

    /// <summary>
    /// Creates the model only when none exists, at a default scale of 1.2 to match
    /// RemakeStatueHero. It then returns the current model, which may be null if instantiation
    /// failed.
    /// </summary>
    public GameObject MakeStatueHero(int iIndex, float fScale = 1.2f)
    {
        if (Made_StatueHero == null)
        {
            Made_StatueHero = UnitManager.Instance.InstantiateUnitForStatue(iIndex, fScale);
            if (Made_StatueHero != null)
            {
                Made_StatueHero.transform.parent = this.Node_StatueHero;
                Made_StatueHero.transform.localPosition = Vector3.zero;
                Made_StatueHero.transform.localEulerAngles = Vector3.zero;

                Renderer[] Renderers = Made_StatueHero.GetComponentsInChildren<Renderer>(true);

                if (Renderers != null)
                {
                    for (int i = 0; i < Renderers.Length; ++i)
                    {
                        // Records each renderer object's current layer once. A renderer already in
                        // Dic_Layers keeps its first recorded layer.
                        if (!Dic_Layers.ContainsKey(Renderers[i].gameObject))
                        {
                            Dic_Layers.Add(Renderers[i].gameObject, Renderers[i].gameObject.layer);
                        }
                    }
                }
            }

            
        }

        return Made_StatueHero;
    }

    /// <summary>
    /// DestroyImmediate removes the model and effect at once, whereas RemakeStatueHero uses a
    /// Destroy that is deferred to the end of the frame.
    /// </summary>
    public void ClearStatueHero()
    {
        GameObject.DestroyImmediate(Made_StatueHero);
        GameObject.DestroyImmediate(Inst_StatueEffect);
    }

    /// <summary>
    /// Old objects are queued for deferred destruction while the new model is assigned right away,
    /// so for the rest of the frame both exist.
    /// </summary>
    public void RemakeStatueHero()
    {
        GameObject.Destroy(Made_StatueHero);
        GameObject.Destroy(Inst_StatueEffect);

        if (StatueUnitIndex > 0)
        {
            Made_StatueHero = UnitManager.Instance.InstantiateUnitForStatue(StatueUnitIndex, 1.2f);
            if (Made_StatueHero != null)
            {
                Made_StatueHero.transform.parent = this.Node_StatueHero;
                Made_StatueHero.transform.localPosition = Vector3.zero;
                Made_StatueHero.transform.localEulerAngles = Vector3.zero;

                if (Prefab_StatueEffect != null)
                {
                    Inst_StatueEffect = GameObject.Instantiate(Prefab_StatueEffect) as GameObject;
                    Inst_StatueEffect.transform.parent = this.Node_StatueEffect;
                    Inst_StatueEffect.transform.localPosition = Vector3.zero;
                    Inst_StatueEffect.transform.localEulerAngles = Vector3.zero;

                    // The effect and all its children are moved to the Default layer after being
                    // parented.
                    NGUITools.SetLayer(Inst_StatueEffect, LayerMask.NameToLayer("Default"));
                }

                Renderer[] Renderers = Made_StatueHero.GetComponentsInChildren<Renderer>(true);

                if (Renderers != null)
                {
                    for (int i = 0; i < Renderers.Length; ++i)
                    {
                        if (!Dic_Layers.ContainsKey(Renderers[i].gameObject))
                        {
                            Dic_Layers.Add(Renderers[i].gameObject, Renderers[i].gameObject.layer);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Looks up skills by HeroIndex, a runtime field that starts at 0. A missing table row adds
    /// nothing, and only skill ids above 0 are added.
    /// </summary>
    private void SettingStatueSkill()
    {
        TBL.WD_Hero.HeroSkill.Values iSkill = TableManager.GetHeroSkill(HeroIndex);

        if( iSkill == null )
            return;

        if (iSkill.DefenceSkill_1 > 0)
        {
            SkillList.Add(TableManager.GetSkillBase(iSkill.DefenceSkill_1));
        }

        if (iSkill.DefenceSkill_2 > 0)
        {
            SkillList.Add(TableManager.GetSkillBase(iSkill.DefenceSkill_2));
        }
    }

    /// <summary>
    /// The battle UI is told first, then the held hero is released, and the base ruin and obstacle
    /// handling runs last.
    /// </summary>
    public override void CreateRuinAndDelObstacles()
    {
        NewBattleUI_InBattle.Instance.StatueDestroy(this);

		SpawnStatueHeros();
        base.CreateRuinAndDelObstacles();
    }

    protected override void Update2(int CurFrame, float DeltaTime)
    {
        base.Update2(CurFrame, DeltaTime);

    }

    private void CheckAutoUseDefenceSkill()
    {
        if (GlobalData.Instance.mSceneType == eSceneType.TOWN)
            return;

        if (!NetBattleData.Instance.IsNetPvEType())
            return;

        if (!NetBattleData.Instance.IsPlaying)
            return;
    }

    /// <summary>
    /// Hero values are recomputed before base.ResetHP runs, so any GetMaxHP or GetDefPoint call
    /// made inside it sees the hero stats.
    /// </summary>
    public override void ResetHP()
    {
        mStatueHeroDP = 0.0f;
        mStatueHeroHP = 0;

        if (StatueUnitIndex > 0)
        {
            TBL.WD_Hero.HeroStat.Values heroStat = TableManager.GetHeroStat(StatueUnitIndex);
            TBL.WD_Hero.HeroBase.Values heroBase = TableManager.GetHeroBase(StatueUnitIndex);

            if (heroBase != null && heroStat != null)
            {
                mStatueHeroDP = TableManager.GetHeroTotalState_DEF(StatueUnitIndex, StatueUnitLevel, StatueUnitTranscendence, heroBase.Class, heroStat.DefPoint);
                mStatueHeroHP = TableManager.GetHeroTotalState_HP(StatueUnitIndex, StatueUnitLevel, StatueUnitTranscendence, heroBase.Class, heroStat.HitPoint);
            }
        }

        base.ResetHP();
    }

    /// <summary>
    /// Flat buff HP is added before the multiplier. For example, hero HP 1000, buff +200 and
    /// multiplier 0.1 gives (1000+200)*1.1 = 1320; the int cast truncates fractions. With no hero
    /// HP, the building's own max HP is used.
    /// </summary>
    public override int GetMaxHP()
    {
        if (mStatueHeroHP > 0)
        {
            if (BuffList != null)
            {
                int iAddHp = mStatueHeroHP + (int)BuffList.GetAddHP();
                iAddHp = (int)(iAddHp * (1 + BuffList.GetMulHP()));

                return iAddHp;
            }
            else
            {
                return mStatueHeroHP;
            }
        }
        else
        {
            return base.GetMaxHP();
        }
    }

    /// <summary>
    /// The buff is a fraction of the hero defence. For example, 50 with buff 0.2 gives 60, and 50
    /// with buff -0.99 gives 0.5, which is raised to the floor of 1. The result passes through
    /// FixedFloat before being returned.
    /// </summary>
    public override float GetDefPoint()
    {
        float fDP = 0.0f;

        if (mStatueHeroDP > 0.0f)
        {
            if (BuffList != null)
            {
                fDP = mStatueHeroDP;

                fDP += fDP * BuffList.GetDefencePoint();
            }
            else
            {
                fDP = mStatueHeroDP;
            }

            if (fDP < 1.0f) fDP = 1.0f;
            return GameCore.FixedFloat.Create(fDP).ToFloat();
        }
        else
        {
            return base.GetDefPoint();
        }
    }

    /// <summary>
    /// Left empty so the base bunker spawn does not run; statue units are released only through
    /// MakeBunkerUnitForStatueBuilding.
    /// </summary>
    public override void MakeBunkerUnit()
    {
    }

    public void MakeBunkerUnitForStatueBuilding()
    {
        // The flag is set before any unit is processed, so only the first call releases units,
        // even if destruction is triggered again.
        if (SendMakeBunkerUnit)
            return;

        SendMakeBunkerUnit = true;

        foreach (SoldierUnit u in MadeUnitList)
        {
            // Each unit gets its own free tile position near the building.
            Vector3 EmptySpot = TileLayerHelper.Instance.GetNearEmptyPos(this.transform.position, 1.0f);
            NewBattleMaster.Instance.SetBunkerUnit(u, NetBattleData.Instance.IncrementedUniqueKey(), EmptySpot);

            HeroUnit heroUnit = u as HeroUnit;
            if (heroUnit != null && NewBattleMaster.Instance != null)
            {
                // Each hero takes the battle's current defender count, and the counter is then
                // incremented, giving successive heroes increasing numbers.
                heroUnit.GenerateCount = NewBattleMaster.Instance.GenerateCountForDefender;
                ++NewBattleMaster.Instance.GenerateCountForDefender;
            }

            EntityMaster.Instance.AddEntity(u);

            if (heroUnit != null)
            {
                heroUnit.RecalculateHPBarScale();
            }

            if (ShadowRenderer.Instance != null)
            {
                ShadowRenderer.Instance.AddShadow(u);
            }

            if (u.UnitResources.Effect_Spawn != null)
            {
                u.UnitResources.Effect_Spawn.MaxSoundInstance = 0;

            }

            EffectManager.Instance.CreateEffect(u.UnitResources.Effect_Spawn, null);

            // Adds the spawn buff, then applies passive skills and recalculates buffs so the buff
            // takes effect on release.
            if (StatueHeroSpawnBuffIndex > 0)
            {
                u.BuffList.AddSkillBuff(u.UniqueKey, StatueHeroSpawnBuffIndex, 0);
            }

            ApplyBuffForStatueHero(u);

            if (Prefab_StatueHeroCreateEffect != null)
            {
                GameObject NewEffect = Instantiate(Prefab_StatueHeroCreateEffect) as GameObject;
                if (NewEffect != null)
                {
                    NewEffect.transform.parent = u.NodeBottom;
                    NewEffect.transform.localPosition = Vector3.zero;
                }
            }
        }

        // Clearing the list hands ownership to the battle, so a later PreInitializeUnits does not
        // destroy units that are now fighting.
        MadeUnitList.Clear();

        // The model is removed at once so it does not stand next to the live hero, and the break
        // effect is placed where it was.
        if (Made_StatueHero != null)
        {
            DestroyImmediate(Made_StatueHero);

            if (Destroy_StatueHeroEffect != null)
            {
                GameObject obj_Destroy_StatueHeroEffect = Instantiate(Destroy_StatueHeroEffect) as GameObject;
                obj_Destroy_StatueHeroEffect.transform.parent = Node_StatueHero;
                obj_Destroy_StatueHeroEffect.transform.localPosition = Vector3.zero;
            }
        }
    }

    private void ApplyBuffForStatueHero(EntitySystem.Entity entity)
    {
        // Passive skills are registered before ApplyBuffs so the recalculation includes them.
        GlobalBuffManager.Instance.SetEntityPassiveSkill(entity, true);
        entity.ApplyBuffs();
    }
}



//---------------------------------------------------------------------------------------

public class StoreHouseBuilding : DefaultBuilding
{
    /// <summary>
    /// Full-capacity icon prefab. Obj_FullEffectInst holds the one instance MakeFullEffect keeps
    /// alive.
    /// </summary>
    public GameObject Obj_FullEffect;
    public string Obj_FullEffect_path = "UI/MainUI/ZeroCapacity_1";
    public GameObject Obj_FullEffectInst;
    public string Obj_FullEffectInst_path = "UI/MainUI/ZeroCapacity";

    public GameObject ZenDamageObj;
    public string ZenDamageObj_path = "Effect/Unit/FX_Hit_zeni_01";

	public List<ProductItemAtomInfo> ProductItemDoneList = new List<ProductItemAtomInfo>();

    protected override void Awake2()
    {
        base.Awake2();

        if (Obj_FullEffect == null)
            Obj_FullEffect = BundleResources.Load(Obj_FullEffect_path) as GameObject;

        // Falls back to the second path when the first loads nothing, leaving the prefab null if
        // both fail.
        if (Obj_FullEffect == null)
            Obj_FullEffect = BundleResources.Load(Obj_FullEffectInst_path) as GameObject;

        if (ZenDamageObj == null)
            ZenDamageObj = BundleResources.Load(ZenDamageObj_path) as GameObject;
    }

    public override bool IsResourceBuilding()
    {
        return true;
    }

    protected override void OnPostHit(EntitySystem.HitableBehavior behavior, EntitySystem.HitableBehavior.HitMessage msg)
    {
        base.OnPostHit(behavior, msg);        
    }

    public override void OnDamage(EntitySystem.HitableBehavior behavior, EntitySystem.HitableBehavior.HitMessage msg)
    {
        // The base damage handling always runs first. Hits with zero or negative damage then skip
        // the effect and the UI report.
        base.OnDamage(behavior, msg);

        if (msg.Damage <= 0)
            return;

        if (ZenDamageObj != null)
        {
            // The static pool flag is switched off only for this Spawn call and set back to true
            // right after, so other spawns see the default.
            MasterPool.NEW_CREATE = false;
            GameObject go = ZenDamageObj.Spawn();
            MasterPool.NEW_CREATE = true;

            if (go != null)
            {
                go.transform.parent = this.gameObject.transform;
                // Setting localPosition last leaves the effect at the storehouse's own origin.
                go.transform.position = Vector3.zero;
                go.transform.localPosition = Vector3.zero;
            }
        }

        // Passes this storehouse's server key and HP rate to the plunder gain panel after every
        // damaging hit.
        NewBattleUI_Plunder.Instance.Ctrl_PvPGain.CheckDamageStorehouse(this.DBKeyForServer, GetHPRate());
    }

    /// <summary>
    /// Any previous icon is destroyed first, so only one full-capacity icon exists per storehouse.
    /// </summary>
    public void MakeFullEffect()
    {
        if (Obj_FullEffectInst != null)
            Destroy(Obj_FullEffectInst);


        if (Obj_FullEffect != null)
        {
            Obj_FullEffectInst = GameObject.Instantiate(Obj_FullEffect) as GameObject;
            // The prefab must carry a UIButtonMessage. Its target is the town main view, so clicks
            // on the icon are sent there.
            Obj_FullEffectInst.GetComponent<UIButtonMessage>().target = TownMaster.Instance.TownMainView.gameObject;

            if (TownMaster.Instance.BuildingIcons != null)
                Obj_FullEffectInst.transform.parent = TownMaster.Instance.BuildingIcons;

            FollowTarget followtarget = Obj_FullEffectInst.GetComponent<FollowTarget>();
            if (followtarget != null)
            {
                followtarget.TargetTransform = this.gameObject.transform;
                // Uses the main camera for both sides, unlike the shop and altar notices, which
                // use the build controller's camera.
                followtarget.FromCamera = Camera.main;
                followtarget.ToCamera = Camera.main;
            }
        }
    }


}



//---------------------------------------------------------------------------------------
public class TownObstacleBuilding : DefaultBuilding
{

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}

/// <summary>
/// Produces queued items one unit at a time: a countdown runs for the front item, and each time it
/// ends one unit is granted and the queue advances.
/// </summary>
public class TrainingBuilding : DefaultBuilding
{   
    /// <summary>
    /// Must be assigned before Awake2, which registers it as a behavior; the progress bar calls
    /// skip it when it is null.
    /// </summary>
    public EntitySystem.ProductBehavior ProductBehavior;

	/// <summary>
	/// Production queue. Index 0 is the item in progress, and its Count is how many units of it
	/// remain.
	/// </summary>
	public List<ProductItemAtomInfo> ProductItemReadyList = new List<ProductItemAtomInfo>();
	
	/// <summary>
	/// True while a unit of the front item is counting down. CheckProductList sets it, and
	/// TimeCountProcess clears it when the countdown ends.
	/// </summary>
	public bool IsStart = false;

	public float Seconds = 0.0f;

	/// <summary>
	/// Whole minutes left. Only TimeCountProcess changes it, by decrementing it.
	/// </summary>
	public float Minutes = 0.0f;

	/// <summary>
	/// Seconds for the whole queue, computed when a unit starts; SliderCountNow covers only the
	/// current unit.
	/// </summary>
	public float SliderCountTotal = 0;

    public float SliderCountNow = 0;

    protected override void Awake2()
    {
        base.Awake2();

        AddBehavior(ProductBehavior);
    }


    /// <summary>
    /// The countdown runs before the queue check, so on the frame a unit finishes, the next one
    /// starts right away.
    /// </summary>
    protected override void Update2(int CurFrame, float DeltaTime)
    {        		
		base.Update2(CurFrame,DeltaTime);
		
		TimeCountProcess(CurFrame, DeltaTime);
		CheckProductList ();
    }

	public void OnRewardProgressBar(ProductItemAtomInfo item)
    {
        if (ProductBehavior != null)
        {
            ProductBehavior.InitReward();
            ProductBehavior.SettingReward(item.ImageName, item.ProductTimeSecond);
            ProductBehavior.StartReward();
        }
    }

    /// <summary>
    /// Sums time per unit times count over the queue. For example, 30s×2 plus 10s×3 gives 90.
    /// totalTimeMin stays 0, so it adds nothing.
    /// </summary>
    public float TotalMakeTimeSetting()
    {
        float totalTime;
        float totalTimeMin = 0;
        float totalTimeSec = 0;
        foreach (ProductItemAtomInfo item in ProductItemReadyList)
        {
            totalTimeSec += item.ProductTimeSecond * item.Count;
        }

        totalTime = totalTimeSec + totalTimeMin * 60;
        return totalTime;
    }

    public void CheckProductList()
    {
        // Starts the front item only when idle, setting Seconds to one unit's time and restarting
        // the progress bar.
        if (!IsStart && ProductItemReadyList.Count > 0)
        {
            Seconds = ProductItemReadyList[0].ProductTimeSecond;
            SliderCountTotal = TotalMakeTimeSetting();
            OnRewardProgressBar(ProductItemReadyList[0]);
            IsStart = true;
        }
    }

    public void TimeCountProcess(int CurFrame, float DeltaTime)
    {
        if (IsStart)
        {
            // The unit ends on the first frame Seconds is at or below 0, so Seconds can dip
            // slightly below zero on the frame before.
            if (Seconds <= 0)
            {
                // A minute is turned into 59 seconds only while more than one minute remains; at a
                // Minutes value of 1 or less, the unit finishes instead.
                if (Minutes > 1)
                {
                    --Minutes;
                    Seconds = 59;                                    
                }
                else
                {                    
                    IsStart = false;
                    // With Count 3, Count drops to 2 and one unit is granted; the entry stays at
                    // the front, so CheckProductList restarts it. With Count 1, the unit is
                    // granted and the entry is removed.
                    if (ProductItemReadyList[0].Count > 1)
                    {
                        ProductItemReadyList[0].Count--;
                        CompleteProductItem(ProductItemReadyList[0]);
                    }
                    else
                    {
                        CompleteProductItem(ProductItemReadyList[0]);
                        ProductItemReadyList.RemoveAt(0);
                    }

                }
            }
            else
            {   
                Seconds -= DeltaTime;
            }

            // Remaining time for the current unit only, including any leftover minutes.
            SliderCountNow = Seconds + Minutes * 60;
        }
    }

    public void CompleteProductItem(ProductItemAtomInfo item)
    {
        // Grants exactly one of the item per completed unit, whatever the item's Count.
        AppData.Instance.UserData.AddItem(item.Index, item.Name, item.ImageName, item.BuildingIndex, item.BuildingSubIndex, 1);
    }
}
