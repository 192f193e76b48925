using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Battle test switches for the single-test battle and the stage editor. Every battle asks it
/// (damage, cooltime and gauge go through it, and which side the player controls), so one always
/// exists; with UseDebug off it changes nothing: the Calculate* methods return their input and all
/// detection and control is allowed.
/// </summary>
public class BattleDebugger : MonoBehaviour
{
    static BattleDebugger mInstance;
    public static BattleDebugger Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = FindObjectOfType(typeof(BattleDebugger)) as BattleDebugger;
                if (mInstance == null)
                {
                    GameObject kObj = new GameObject("BattleDebugger");
                    mInstance = kObj.AddComponent<BattleDebugger>();
                    DontDestroyOnLoad(kObj);
                }
            }
            return mInstance;
        }
    }

    public bool UseDebug = false;
    public bool IsUsableDetectAttacker = true;     // false: attacker units never detect
    public bool IsUsableDetectDefender = true;     // false: defender units and buildings never detect
    public bool IsEnableToSupportControl = false;  // supporting units ignore their protect target
    public bool ShowEntityStat = false;            // HP bars stay up and show the entity's stats
    public bool ObserverMode = false;              // no HP bars at all
    public bool EnemySingleTest = false;

    [System.NonSerialized]
    public bool IsDefenderCtrlMode = false;        // single test: the player controls the defender side

    public eRegionCode SndDebugRegion = eRegionCode.NONE;

    // Single test armies.
    public List<int> DebugSoldierLists = new List<int>();
    public int DebugSoldierCount = 1;
    public int DebugSoldierLevel = 1;
    public List<DebugBattleHero> DebugHeroes = new List<DebugBattleHero>();
    public List<RuntimeSoldierInfo> DebugRuntimeSoldierInfo = new List<RuntimeSoldierInfo>();
    public BattleAcquireItem DebugAcquireItems = new BattleAcquireItem();
    public float DebugStartHPRate = 100.0f;

    // Skill buttons of the three attacker heroes, for test scripts.
    [System.NonSerialized] public GameObject Obj_Hero1_Skill1;
    [System.NonSerialized] public GameObject Obj_Hero1_Skill2;
    [System.NonSerialized] public GameObject Obj_Hero2_Skill1;
    [System.NonSerialized] public GameObject Obj_Hero2_Skill2;
    [System.NonSerialized] public GameObject Obj_Hero3_Skill1;
    [System.NonSerialized] public GameObject Obj_Hero3_Skill2;

    void Awake()
    {
        if (mInstance == null || mInstance == this)
            mInstance = this;
    }

    public float CalculateDamage(float fDamage)
    {
        return fDamage;
    }

    public float CalculateCooltime(float fCooltime)
    {
        return fCooltime;
    }

    public float CalculateGageAmount(float fAmount)
    {
        return fAmount;
    }

    /// <summary>
    /// The side the player commands: in a single test the attacker unless defender control is
    /// switched on, otherwise the side the battle data gives.
    /// </summary>
    public bool IsAttacker()
    {
        if (NetBattleData.Instance.IsSingleTest())
            return IsDefenderCtrlMode == false;
        return NetBattleData.Instance.IsAttacker;
    }

    /// <summary>
    /// Whether the entity belongs to the side opposite the one the player commands (in a single
    /// test that side can be switched). Touch targeting keeps only such entities, and their marks
    /// are not cleared with the player's own selection.
    /// </summary>
    public bool IsEnemySingleTestMode(EntitySystem.Entity kEntity)
    {
        if (kEntity == null)
            return false;
        TeamType eMyTeam = IsAttacker() ? TeamType.Attacker : TeamType.Defender;
        return kEntity.Team != eMyTeam;
    }

    public bool IsObserverMode()
    {
        return UseDebug && ObserverMode;
    }

    public bool IsHeroControllable(bool bTutorialMode)
    {
        return true;
    }

    /// <summary>
    /// In a single test only the heroes of the commanded side take orders.
    /// </summary>
    public bool IsHeroControllable(HeroUnit kHero)
    {
        if (kHero == null)
            return false;
        if (UseDebug == false || NetBattleData.Instance.IsSingleTest() == false)
            return true;
        return IsEnemySingleTestMode(kHero) == false;
    }

    public bool IsEnableToDefenceBuildingDetect()
    {
        return UseDebug == false || IsUsableDetectDefender;
    }

    public DebugBattleHero GetDebugHero(int iDBKey)
    {
        DebugBattleHero kHero = DebugHeroes.Find(x => x.HeroDBKey == iDBKey);
        // The tutorial battles use MainTutorial's fixed team (DB keys 1 to 3).
        if (kHero == null && MainTutorial.Instance != null)
            kHero = MainTutorial.Instance.GetTutorialAttackHero(iDBKey);
        return kHero;
    }

    public void ConfigureRuntimeSoldierInfo()
    {
        NetBattleData.Instance.mRuntimeSoldierInfo.Clear();
        for (int i = 0; i < DebugRuntimeSoldierInfo.Count; i++)
            NetBattleData.Instance.mRuntimeSoldierInfo.Add(DebugRuntimeSoldierInfo[i]);
    }

    /// <summary>
    /// Test drop steps for the buildings' plunder items; without debug the buildings keep none.
    /// </summary>
    public void SetPlunderableItem()
    {
        if (UseDebug == false)
            return;
        BetterList<DefaultBuilding> kBuildings = EntityMaster.Instance.UpdateBuildings;
        for (int i = 0; i < kBuildings.size; i++)
        {
            kBuildings[i].AcquireItems.fDestroyRate1 = DebugAcquireItems.fDestroyRate1;
            kBuildings[i].AcquireItems.fDestroyRate2 = DebugAcquireItems.fDestroyRate2;
            kBuildings[i].AcquireItems.fDestroyRate3 = DebugAcquireItems.fDestroyRate3;
            kBuildings[i].AcquireItems.fDestroyRate4 = DebugAcquireItems.fDestroyRate4;
            kBuildings[i].AcquireItems.fDestroyRate5 = DebugAcquireItems.fDestroyRate5;
        }
    }

    /// <summary>
    /// Test start: the buildings begin the battle at DebugStartHPRate percent.
    /// </summary>
    public void SetStartHPRate()
    {
        if (UseDebug == false || DebugStartHPRate >= 100.0f)
            return;
        BetterList<DefaultBuilding> kBuildings = EntityMaster.Instance.UpdateBuildings;
        for (int i = 0; i < kBuildings.size; i++)
            kBuildings[i].SetCurHP((int)(kBuildings[i].GetMaxHP() * DebugStartHPRate * 0.01f));
    }

    // The battle reports each building it places; nothing here keeps them.
    public void AddBDTaker(DefaultBuilding kBuilding)
    {
    }

    public void CalculateMapObjects()
    {
        if (UseDebug)
            Debug.Log("[BattleDebugger] buildings: " + NetBattleData.Instance.BattleBuildingList.Count);
    }

    public void AddDamage(Vector3 kPos, int iDamage, bool bBaseSkill, int iType = 0)
    {
        if (UseDebug && ShowEntityStat)
            Debug.Log("[BattleDebugger] damage " + iDamage + (bBaseSkill ? "" : " (skill)") + " at " + kPos);
    }

    public void AddImmunity(Vector3 kPos, DebuffType eType)
    {
        if (UseDebug && ShowEntityStat)
            Debug.Log("[BattleDebugger] immune to " + eType + " at " + kPos);
    }

    public void AddGainCrystalEnergy(Vector3 kPos, float fAmount)
    {
        if (UseDebug && ShowEntityStat)
            Debug.Log("[BattleDebugger] crystal energy +" + fAmount + " at " + kPos);
    }

    public void ShowEntityStats(EntitySystem.Entity kEntity, UILabel kLabel)
    {
        if (kLabel == null)
            return;
        if (UseDebug == false || ShowEntityStat == false)
        {
            kLabel.text = string.Empty;
            return;
        }
        kLabel.text = "HP " + kEntity.GetCurHP() + "/" + kEntity.GetMaxHP() + "\nDP " + kEntity.GetDefPoint();
    }

    public void Test_InitRentHero()
    {
    }
}
