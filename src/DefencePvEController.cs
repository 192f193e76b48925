using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Runs a defence PvE battle (eBattle_NetDefencePvE): the stage's attacking waves come in by
/// themselves, the start units at once and the others when the battle has run their ElapsedSec,
/// each at its stage position; the story talk boxes play when a unit of their group spawns or dies,
/// at their time or at their destroy rate. The battle ends when every wave has come and no attacker
/// is left, or when the defender's town is destroyed. TerrainManager fills the lists from the
/// stage files.
/// </summary>
public class DefencePvEController : MonoBehaviour
{
    static DefencePvEController mInstance;
    public static DefencePvEController Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = FindObjectOfType(typeof(DefencePvEController)) as DefencePvEController;
                if (mInstance == null)
                {
                    GameObject kObj = new GameObject("DefencePvEController");
                    mInstance = kObj.AddComponent<DefencePvEController>();
                    DontDestroyOnLoad(kObj);
                }
            }
            return mInstance;
        }
    }

    public List<DefencePvEUnitInfo> DefenceStartUnitPlaceList = new List<DefencePvEUnitInfo>();
    public List<DefencePvEUnitInfo> DefenceRuntimeUnitPlaceList = new List<DefencePvEUnitInfo>();
    public List<DefencePvETalkBoxInfo> DefenceTalkBoxList = new List<DefencePvETalkBoxInfo>();
    public int StartScriptIndex = 0;

    List<DefencePvEUnitInfo> mWaitingUnits = new List<DefencePvEUnitInfo>();
    List<DefencePvETalkBoxInfo> mWaitingTalks = new List<DefencePvETalkBoxInfo>();
    int mTotalUnitCount = 0;
    int mKillUnitCount = 0;
    float mElapsedTime = 0.0f;
    bool mIsStarted = false;
    bool mIsScriptRead = false;

    void Awake()
    {
        if (mInstance == null)
            mInstance = this;
    }

    void OnDestroy()
    {
        if (mInstance == this)
            mInstance = null;
    }

    public void Release()
    {
        DefenceStartUnitPlaceList.Clear();
        DefenceRuntimeUnitPlaceList.Clear();
        DefenceTalkBoxList.Clear();
        mWaitingUnits.Clear();
        mWaitingTalks.Clear();
        mTotalUnitCount = 0;
        mKillUnitCount = 0;
        mElapsedTime = 0.0f;
        mIsStarted = false;
        mIsScriptRead = false;
    }

    /// <summary>
    /// Called when the arrangement starts, in every kind of battle; only a defence PvE battle
    /// places its start units and plays the opening script, and the battle starts once the script
    /// has been read (at once without one): the defender has no start button.
    /// </summary>
    public void DoStart()
    {
        if (NetBattleData.Instance.IsNetDefencePvEType() == false || mIsStarted)
            return;

        mIsStarted = true;
        mElapsedTime = 0.0f;
        mKillUnitCount = 0;
        mTotalUnitCount = 0;
        mWaitingTalks.Clear();
        mWaitingTalks.AddRange(DefenceTalkBoxList);
        mWaitingUnits.Clear();
        mWaitingUnits.AddRange(DefenceRuntimeUnitPlaceList);
        mWaitingUnits.Sort((a, b) => a.m_ElapsedSec.CompareTo(b.m_ElapsedSec));

        foreach (DefencePvEUnitInfo kInfo in DefenceStartUnitPlaceList)
            mTotalUnitCount += kInfo.m_UnitCount;
        foreach (DefencePvEUnitInfo kInfo in DefenceRuntimeUnitPlaceList)
            mTotalUnitCount += kInfo.m_UnitCount;

        foreach (DefencePvEUnitInfo kInfo in DefenceStartUnitPlaceList)
            MakeUnits(kInfo);

        TalkBoxManager.Instance.ShowScript(StartScriptIndex, delegate { mIsScriptRead = true; });
    }

    void Update()
    {
        if (mIsStarted == false || NewBattleMaster.Instance == null)
            return;

        if (mIsScriptRead && NewBattleMaster.Instance.GetBattleState() == NewBattleMaster.BattleState.Arrange)
        {
            mIsScriptRead = false;
            NewBattleUI_BattleSetting.Instance.OnBattleStart(Time.time);
        }

        if (NewBattleMaster.Instance.GetBattleState() != NewBattleMaster.BattleState.Battle)
            return;

        mElapsedTime += Time.deltaTime;

        while (mWaitingUnits.Count > 0 && mWaitingUnits[0].m_ElapsedSec <= mElapsedTime)
        {
            MakeUnits(mWaitingUnits[0]);
            mWaitingUnits.RemoveAt(0);
        }

        CheckTalk(x => x.m_ElapsedTime > 0.0f && x.m_IsSpawn == false && x.m_IsDeath == false && x.m_ElapsedTime <= mElapsedTime);
    }

    public void AddKillUnitCount()
    {
        ++mKillUnitCount;
    }

    /// <summary>
    /// Percent (0 to 100) of all the stage's attackers that have been killed.
    /// </summary>
    public float GetDefencePvEDestroyRate()
    {
        if (mTotalUnitCount <= 0)
            return 0.0f;
        return Mathf.Min(100.0f, mKillUnitCount * 100.0f / mTotalUnitCount);
    }

    public bool IsFinishGame()
    {
        if (NetBattleData.Instance.BattleDestroyRate.get() >= 100)
            return true;
        return mIsStarted && mWaitingUnits.Count == 0
            && EntityMaster.Instance.GetTeamUnitCountForGameEnd(TeamType.Attacker) == 0;
    }

    public void UpdateTrigger_Spawn(SoldierUnit kUnit)
    {
        if (kUnit != null)
            CheckTalk(x => x.m_IsSpawn && x.m_Group == kUnit.Group);
    }

    public void UpdateTrigger_Death(SoldierUnit kUnit)
    {
        if (kUnit != null)
            CheckTalk(x => x.m_IsDeath && x.m_Group == kUnit.Group);
    }

    public void UpdateTrigger_DestroyRate(float fPercent)
    {
        CheckTalk(x => x.m_DestoryRate > 0.0f && x.m_IsSpawn == false && x.m_IsDeath == false && x.m_DestoryRate <= fPercent);
    }

    /// <summary>
    /// Plays the first waiting talk box that matches; each one plays once.
    /// </summary>
    void CheckTalk(System.Predicate<DefencePvETalkBoxInfo> kMatch)
    {
        int iIndex = mWaitingTalks.FindIndex(kMatch);
        if (iIndex < 0)
            return;

        DefencePvETalkBoxInfo kTalk = mWaitingTalks[iIndex];
        mWaitingTalks.RemoveAt(iIndex);
        TalkBoxManager.Instance.ShowScript(kTalk.m_StringIndex);
    }

    void MakeUnits(DefencePvEUnitInfo kInfo)
    {
        Vector3 kBasePos = GetPlacePosition(kInfo.m_PosType);
        bool bHero = TableManager.GetHeroBase(kInfo.m_UnitIndex) != null;
        List<Vector3> kTakenPos = new List<Vector3>();

        for (int i = 0; i < kInfo.m_UnitCount; i++)
        {
            Vector3 kPos = TileLayerHelper.Instance.GetNearEmptyPos(kBasePos, 1.0f, false);
            if (Pathfinder.Instance.SetArrangable(kPos, false) == true)
                kTakenPos.Add(kPos);

            if (bHero)
            {
                WD_Struct.HeroPlacementInfo kPlace = new WD_Struct.HeroPlacementInfo();
                kPlace.m_nHeroUniqueKey = NetBattleData.Instance.IncrementedUniqueKey(false);
                kPlace.m_nHeroIndex = kInfo.m_UnitIndex;
                kPlace.m_nHeroLevel = (byte)kInfo.m_UnitLevel;
                kPlace.m_nHeroGrade = kInfo.m_UnitGrade;
                TileLayerHelper.Instance.MakeNetPos(kPos, ref kPlace.m_kPos, true);
                NewBattleUI_BattleSetting.Instance.OnHeroGeneration(kPlace, 0, true, kInfo.m_Group);
            }
            else
            {
                SoldierPlaceInfo kPlace = new SoldierPlaceInfo();
                kPlace.m_nSoldierUniqueKey = NetBattleData.Instance.IncrementedUniqueKey(false);
                kPlace.m_nSoldierIndex = kInfo.m_UnitIndex;
                kPlace.m_nSoldierLevel = (byte)kInfo.m_UnitLevel;
                TileLayerHelper.Instance.MakeNetPos(kPos, ref kPlace.m_kPos, true);
                NewBattleUI_BattleSetting.Instance.OnSoldierGeneration(kPlace, true, true, false, false, kInfo.m_Group);
            }
        }

        // The tiles are only held while the group is placed, so its units spread out.
        for (int i = 0; i < kTakenPos.Count; i++)
            Pathfinder.Instance.SetArrangable(kTakenPos[i], true);
    }

    /// <summary>
    /// The stage terrain marks its entry points with children named after the position
    /// ("Pos_1" to "Pos_15"); the terrain root itself is never named so.
    /// </summary>
    Vector3 GetPlacePosition(PosType ePos)
    {
        Transform kTerrain = TileLayerHelper.Instance.transform;
        Transform kNode = GameCore.Utility.FindTransform(kTerrain, ePos.ToString());
        return kNode != null ? kNode.position : kTerrain.position;
    }
}
