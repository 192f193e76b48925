/*
 * Keeps one persistent GameData object holding battle tuning values, defender skill gauge
 * settings, crystal energy options and three runtime soldier slots. The Instance getter or the
 * first Awake sets mInstance and keeps the object across scene loads, and any later copy destroys
 * itself. Slot data is read from per-user PlayerPrefs in the login, splash and town scenes. It is
 * edited through SetRuntimeSoldierInfo or ClearRuntimeSoldierInfo and copied into NetBattleData by
 * ConfigureRuntimeSoldierInfo. Crystal energy amounts become gauge points by dividing them by the
 * regen time of the current gauge step.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


#region MonoSingleton

public partial class GameData : MonoBehaviour
{
	/// <summary>
	/// Number of soldier slots read from PlayerPrefs; ClearRuntimeSoldierInfo writes the same three
	/// slots with a literal 3.
	/// </summary>
	private const int SLOT_COUNT = 3;

    public string HandheldMoviePath = "COW_INTRO_ForIOS_KR.mp4";
    public bool UsePlayHandheldMovie = false;

    #region CrystalEnergy
    public bool UseCrystalEnergy = true;    //태블릿용 크리스탈 에너지 사용 유무.
    public CrystalEneryInfo InfoEnergy;
    public float WeightSizeForBuilding = 3.0f;
    public float WeightSizeForUnit = 3.0f;
    public float WeightDistance = 10.0f;
    public bool TutorialBtnControl = false;
    [System.NonSerialized]
    [HideInInspector]
    public bool IsCreatedNickName;
    #endregion

	public static GameData mInstance = null;

	void Awake()
	{
		// The mInstance == this case covers an object that the Instance getter found and assigned
		// before its own Awake ran.
		if(mInstance == null || mInstance == this)
	   	{
			mInstance = this;
			DontDestroyOnLoad(this.gameObject);
            LoadFromPlayerPrefs();
		}
		else
		{
			// A second GameData, for example from reloading a scene that contains one, is removed
			// so the persistent one stays the only instance.
			Destroy(this.gameObject);
		}
	}

    void Update()
    {
        // CamShaker is created with new, and GameData advances it once per frame here.
        if (CamShaker != null)
        {
            CamShaker.Update();
        }
    }

	public static GameData Instance
	{
		get
		{
            if (mInstance != null)
                return mInstance;

            // Falls back to an existing object, then to the prefab, so callers before Awake still
            // get one instance. A found object's Awake then sees itself as mInstance and finishes setup.
            mInstance = GameObject.FindObjectOfType(typeof( GameData )) as GameData;
			if( mInstance == null )
			{
                GameObject mResource = Instantiate(Resources.Load("Prefab/Global/GameData")) as GameObject;
                mResource.name = "GameData";
				
                DontDestroyOnLoad(mResource);
                mInstance = mResource.GetComponent<GameData>();
                
                mInstance.LoadFromPlayerPrefs();
			}
			
			return mInstance;
		}
	}
}
#endregion


public partial class GameData : MonoBehaviour
{
    public enum GAUGE_STATE
    {
        NONE = 0,
        GAUGE_STEP1,
        GAUGE_STEP2,
        GAUGE_STEP3,
        GAUGE_STEP4
    };
    public List<RuntimeSoldierInfo> DebugRuntimeSoldierInfo = new List<RuntimeSoldierInfo>();
    public float RuntimeSoldierCooltime = 4.0f;
    public CameraShaker CamShaker = new CameraShaker();
    public GameData.GAUGE_STATE currentGaugeState = GameData.GAUGE_STATE.GAUGE_STEP1;
    public float MaxDefenderSkillGuage = 9;
    public float GaugeStep1Max = 6f;
    public float GaugeStep2Max = 7f;
    public float GaugeStep3Max = 8f;

    public float GaugeStep1RegenTime = 3f;
    public float GaugeStep2RegenTime = 5f;
    public float GaugeStep3RegenTime = 7f;
    public float GaugeStep4RegenTime = 9f;
    public float CurrentDefenderSkillGauge = 0.0f;
    public float DefenderHeroGoBackHPRate = 15;    
    public bool UseHeroCtrlTypeV2 = false;
    public bool UseHeroMovePath = false;

    public void LoadFromPlayerPrefs()
    {
        // Only these scenes read the saved slots; in any other scene the slots are configured by
        // BattleDebugger instead.
        if (Application.loadedLevelName == "NewLogin" || Application.loadedLevelName == "Splash" ||
            Application.loadedLevelName == "Splash_Quavovo" || Application.loadedLevelName == "Town")
        {
            for (int i = 0; i < SLOT_COUNT; i++)
            {
                // Keys combine the user's DB key and the slot number, so each user keeps separate
                // slots. Missing keys give index -1 and count 0.
                int runtimeUnitIndex = PlayerPrefs.GetInt("RuntimeUnitIndex_" + UserDataManager.Instance.GetUserDBKey() + "_" + i, -1);
                int runtimeUnitCount = PlayerPrefs.GetInt("RuntimeUnitCount_" + UserDataManager.Instance.GetUserDBKey() + "_" + i, 0);

                // Writes into existing entries rather than adding, so the list must already hold
                // SLOT_COUNT entries.
                DebugRuntimeSoldierInfo[i].UnitIndex = runtimeUnitIndex;
                DebugRuntimeSoldierInfo[i].UnitCount = runtimeUnitCount;
            }
        }
        else
        {
            BattleDebugger.Instance.ConfigureRuntimeSoldierInfo();
        }
    }

    private void SaveToPlayerPrefs(int iUnitIndex, int iUnitCount, int iIndex)
    {
        PlayerPrefs.SetInt("RuntimeUnitIndex_" + UserDataManager.Instance.GetUserDBKey() + "_" + iIndex.ToString(), iUnitIndex);
        PlayerPrefs.SetInt("RuntimeUnitCount_" + UserDataManager.Instance.GetUserDBKey() + "_" + iIndex.ToString(), iUnitCount);
    }

    public void ConfigureRuntimeSoldierInfo()
    {
        NetBattleData.Instance.mRuntimeSoldierInfo.Clear();
        for (int i = 0; i < DebugRuntimeSoldierInfo.Count; i++)
        {
            // The same RuntimeSoldierInfo objects are added, not copies, so later
            // SetRuntimeSoldierInfo edits also show in NetBattleData's list.
            NetBattleData.Instance.mRuntimeSoldierInfo.Add(DebugRuntimeSoldierInfo[i]);
        }
    }

    public void ClearRuntimeSoldierInfo( bool bSave )
    {
        // After this, SetRuntimeSoldierInfo ignores every index until the list is filled again.
        DebugRuntimeSoldierInfo.Clear();

        if (bSave == true)
        {
            for (int i = 0; i < 3; i++)
            {
                // Saves index 0 rather than the -1 that LoadFromPlayerPrefs uses for a missing
                // key.
                SaveToPlayerPrefs(0, 0, i);
            }
        }
    }

    public void SetRuntimeSoldierInfo( int iIndex, int iUnitIndex , int iUnitCount, bool bSave )
    {
        // Out-of-range indexes, including any index on an empty list, return without changing or
        // saving anything.
        if (DebugRuntimeSoldierInfo.Count <= iIndex || iIndex < 0)
        {
            return;
        }

        DebugRuntimeSoldierInfo[iIndex].UnitIndex = iUnitIndex;
        DebugRuntimeSoldierInfo[iIndex].UnitCount = iUnitCount;

        if (bSave == true)
        {
            SaveToPlayerPrefs(iUnitIndex, iUnitCount, iIndex);
        }
    }

    public float GetDefenderSkillGageRegenTime()
    {
        // Each gauge step selects its own regen time. NONE falls through to the step 4 time.
        if (currentGaugeState == GAUGE_STATE.GAUGE_STEP1)
            return BattleDebugger.Instance.CalculateGageAmount(GaugeStep1RegenTime);
        if (currentGaugeState == GAUGE_STATE.GAUGE_STEP2)
            return BattleDebugger.Instance.CalculateGageAmount(GaugeStep2RegenTime);
        if (currentGaugeState == GAUGE_STATE.GAUGE_STEP3)
            return BattleDebugger.Instance.CalculateGageAmount(GaugeStep3RegenTime);
        if (currentGaugeState == GAUGE_STATE.GAUGE_STEP4)
            return BattleDebugger.Instance.CalculateGageAmount(GaugeStep4RegenTime);

        return BattleDebugger.Instance.CalculateGageAmount(GaugeStep4RegenTime);
    }


    [System.NonSerialized]
    [HideInInspector]
    public bool IsFirstEnterTownScene = true;
    /////////////////////////////////////////////////////////
    //PvP 결과창
    //PvP 결과창(자폭 or 정상보상 둘 다 표시)
    public float fTimeResultStand = 5;
    public float fTimeAllResultStand = 30;

    //////////////////////////////////////////////
    //AdvancePvP
    public AdvancePvPData mAdvancePvPData = new AdvancePvPData();

    /// <summary>
    /// Crystal energy applies only when the flag is on, the battle is not a replay and the local
    /// team is the defender.
    /// </summary>
    public bool CheckUseCrystalEnergy()
    {
        if (UseCrystalEnergy == false)
            return false;

        if (NetBattleData.Instance.IsReplayType())
            return false;

        if (NetBattleData.Instance.GetMyTeamType() != TeamType.Defender)
            return false;

        return true;
    }

    public float GetCrystalAmountByHeroClass(int iClass)
    {
        // Classes 1 to 4 map to their own star amounts; every other value, including 0 and
        // negatives, gets the star 5 amount.
        if (iClass == 1)
            return InfoEnergy.HeroStar1_Amount;
        else if (iClass == 2)
            return InfoEnergy.HeroStar2_Amount;
        else if (iClass == 3)
            return InfoEnergy.HeroStar3_Amount;
        else if (iClass == 4)
            return InfoEnergy.HeroStar4_Amount;
        else
            return InfoEnergy.HeroStar5_Amount;
    }

    public float ConvertToGaugePointByCrystalEnergy(float fAmount)
    {
        float cycleTime = GetDefenderSkillGageRegenTime();

        // For example, an amount of 6 with a regen time of 3 gives 2 gauge points.
        float amount = fAmount / cycleTime;

        return amount;
    }

}// class GameData



[System.Serializable]
public class DebugInfo
{
    public bool IsDebugging = true;
    public bool IsSendToFTP = true;
    public string FTPIP = "203.0.113.10";
    public string FTPID = "<FTP_USER>";
    public string FTPPW = "<FTP_PASSWORD>";
    public int nFTPPort = 6666;
}

[System.Serializable]
public class MyFontInfo
{
    public BuildType mBuildType;
    public Font mFont;
}
