/*
 * Holds battle lookup tables parsed from text assets and queried by prefab and animation clip
 * name. Hit times and invincibility windows come from lines of the form Prefab^Clip=... and are
 * stored in dictionaries keyed Prefab^Clip. The getters load these tables lazily on first use
 * while they are empty. The bundle and texture name maps and a 0–359 degree sine/cosine table are
 * each loaded once behind a flag, and the shared instance is owned by GlobalData.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;


[System.Serializable]
public sealed class BattleDataManager
{

    public int BattleSkillList1_HeroIndex;
    public float BattleSkillList1_ReduceCoolTime;
    public int BattleSkillList2_HeroIndex;
    public float BattleSkillList2_ReduceCoolTime;
    public int BattleSkillList3_HeroIndex;
    public float BattleSkillList3_ReduceCoolTime;

    public float PatternAutoDistance = 10.0f;
    public float RuntimeSoldierSpawnTime = 0.5f;
    public float RuntimeSoldierSpawnInterval = 0.1f;
    public static List<float> SinValues = new List<float>();
    public static List<float> CosValues = new List<float>();
    [NonSerialized, HideInInspector]
    public static bool IsLoadSinCosValues = false;
    /// <summary>
    /// The lists are static, so every instance shares them. The flag is set before filling, so any
    /// later call returns at once. Valid indices are 0..359; for example, SinValues[90] is about 1
    /// and CosValues[180] is about -1.
    /// </summary>
    public static void LoadSinCosValues()
    {
        if (IsLoadSinCosValues == true)
            return;

        IsLoadSinCosValues = true;

        // Mathf.Sin and Mathf.Cos take radians, so each index is converted and entry i holds the
        // value at i degrees.
        for (int i = 0; i < 360; ++i)
        {
            SinValues.Add(Mathf.Sin(i * Mathf.Deg2Rad));
            CosValues.Add(Mathf.Cos(i * Mathf.Deg2Rad));
        }
    }
    public Dictionary<string, HitTimeInfo> HitTimeList = new Dictionary<string, HitTimeInfo>();
    /// <summary>
    /// Rebuilds HitTimeList from GameData/HitTimes, with one Prefab^Clip=t1,t2,... entry per line.
    /// The asset must exist, and every line must contain both '=' and '^', or indexing the split
    /// parts throws.
    /// </summary>
    public void LoadAtkHitTimes()
    {
        HitTimeList.Clear();

		TextAsset asset = BundleResources.Load("GameData/HitTimes") as TextAsset;
		using (MemoryStream ms = new MemoryStream(asset.bytes))
		{

			StreamReader stream = new StreamReader(ms);
			while (stream.EndOfStream == false)
			{
				string strData = stream.ReadLine();
				string[] strParsing = strData.Split('=');

				HitTimeInfo Info = new HitTimeInfo();
				Info.szPrefabName = strParsing[0].Split('^')[0];
				Info.szClipName = strParsing[0].Split('^')[1];

				string[] szHitTime = strParsing[1].Split(',');
				Info.HitTimes = new float[szHitTime.Length];

				int nIndex = 0;
				foreach (string szTime in szHitTime)
				{
					try
					{
						Info.HitTimes[nIndex++] = (float)Convert.ToDouble(szTime);
					}
					catch (Exception)
					{
						Debug.LogError("Hero[" + Info.szPrefabName + "] Clip[" + Info.szClipName + "] HitTime Error");
					}
				}
				// For duplicate keys the first line wins and later ones are dropped.
				if (!HitTimeList.ContainsKey(Info.szPrefabName + "^" + Info.szClipName))
					HitTimeList.Add(Info.szPrefabName + "^" + Info.szClipName, Info);
			}
			stream.Close();
		}
    }

    private bool IsLoadBundleMap;
    public Dictionary<string, string> BundleNameList = new Dictionary<string, string>();
    public Dictionary<string, string> MappedTextureList = new Dictionary<string, string>();
    public Dictionary<string, string> MappedTextureLocalizedList = new Dictionary<string, string>();
    /// <summary>
    /// Loads three optional key,value maps at most once per instance, then calls
    /// BundleResources.DefalutLoad, keeping the process dialog up throughout. A missing asset just
    /// leaves its map empty. Only the first two comma-separated columns are read.
    /// </summary>
    public void LoadBundleMap()
    {
        if (IsLoadBundleMap == true)
            return;

        NFreeDialog.ShowProcess(true);

        IsLoadBundleMap = true;
        BundleNameList.Clear();

        TextAsset asset = BundleResources.Load("GameData/BundleData") as TextAsset;
        if (asset != null)
        {
            using (MemoryStream ms = new MemoryStream(asset.bytes))
            {

                StreamReader stream = new StreamReader(ms);
                while (stream.EndOfStream == false)
                {
                    string strData = stream.ReadLine();
                    string[] strParsing = strData.Split(',');

                    string szKey = strParsing[0];
                    string szValue = strParsing[1];
                    // Duplicate bundle keys keep their first value.
                    if (BundleNameList.ContainsKey(szKey))
                        continue;
                    BundleNameList.Add(szKey, szValue);
                }
                stream.Close();
            }
        }

        TextAsset asset2 = BundleResources.Load("GameData/MappedTexture") as TextAsset;
        if (asset2 != null)
        {
            using (MemoryStream ms = new MemoryStream(asset2.bytes))
            {
                StreamReader stream = new StreamReader(ms);
                while (stream.EndOfStream == false)
                {
                    string strData = stream.ReadLine();
                    string[] strParsing = strData.Split(',');

                    string szKey = strParsing[0];
                    string szValue = strParsing[1];
                    // There is no ContainsKey check here, so each key must appear only once in
                    // this file, and the same holds for the localized map below.
                    MappedTextureList.Add(szKey, szValue);
                }
                stream.Close();
            }
        }

        TextAsset asset3 = BundleResources.Load("GameData/MappedTextureLocalized") as TextAsset;
        if (asset3 != null)
        {
            using (MemoryStream ms = new MemoryStream(asset3.bytes))
            {
                StreamReader stream = new StreamReader(ms);
                while (stream.EndOfStream == false)
                {
                    string strData = stream.ReadLine();
                    string[] strParsing = strData.Split(',');

                    string szKey = strParsing[0];
                    string szValue = strParsing[1];
                    MappedTextureLocalizedList.Add(szKey, szValue);
                }
                stream.Close();
            }
        }
        
        
        BundleResources.DefalutLoad();
        
        NFreeDialog.ShowProcess(false);
    }
    public static BattleDataManager Instance
    {
        get
        {
            // Only forwards to the instance held by GlobalData; it never creates one.
            return GlobalData.Instance.mBattleDataManager;
        }
    }
    public WD_Struct.FriendList RentFriendList;
    public WD_Struct.FriendList RentSuggestList;
    public List<TBL.WD_Skill.SkillBase.Values> BattleSkillList1 = new List<TBL.WD_Skill.SkillBase.Values>();
    public List<TBL.WD_Skill.SkillBase.Values> BattleSkillList2 = new List<TBL.WD_Skill.SkillBase.Values>();
    public List<TBL.WD_Skill.SkillBase.Values> BattleSkillList3 = new List<TBL.WD_Skill.SkillBase.Values>();
    /// <summary>
    /// Scans the defender list linearly for the first non-null placement whose m_nBuildingIdentity
    /// equals DBKey, and returns null when none matches.
    /// </summary>
    public WD_Struct.HeroPlacementInfo GetAlterBuildingHeroInfoByDBKey(long DBKey)
    {
        for (int i = 0; i < NetBattleData.Instance.m_DefenderHeroList.elementVector.Count; ++i)
        {
            WD_Struct.HeroPlacementInfo kInfo = NetBattleData.Instance.m_DefenderHeroList.elementVector[i];
            if ( kInfo == null || kInfo.m_nBuildingIdentity != DBKey)
                continue;
            return kInfo;
        }
        return null;
    }
    public Dictionary<string, AtkInvincibleTimeInfo> AtkInvincibleTimeList = new Dictionary<string, AtkInvincibleTimeInfo>();
    /// <summary>
    /// Rebuilds AtkInvincibleTimeList from GameData/InvincibleTimes, using lines of the form
    /// Prefab^Clip=start,end and the same line preconditions as LoadAtkHitTimes.
    /// </summary>
    public void LoadAtkInvincibleTimes()
    {
        AtkInvincibleTimeList.Clear();

		TextAsset asset = BundleResources.Load("GameData/InvincibleTimes") as TextAsset;
		using (MemoryStream ms = new MemoryStream(asset.bytes))
		{

			StreamReader stream = new StreamReader(ms);
			while (stream.EndOfStream == false)
			{
				string strData = stream.ReadLine();
				string[] strParsing = strData.Split('=');

				AtkInvincibleTimeInfo Info = new AtkInvincibleTimeInfo();
				Info.szPrefabName = strParsing[0].Split('^')[0];
				Info.szClipName = strParsing[0].Split('^')[1];

				// Without a comma, both times are stored as -1, the same value the getter reports
				// for unknown keys. With more than two values, only the first two are used. Unlike
				// hit times, a bad number here throws out of the method.
				if (strParsing[1].Contains(","))
				{
					string[] szInvincibleTime = strParsing[1].Split(',');
					Info.fStartTime = (float)Convert.ToDouble(szInvincibleTime[0]);
					Info.fEndTime = (float)Convert.ToDouble(szInvincibleTime[1]);
				}
				else
				{
					Info.fStartTime = -1.0f;
					Info.fEndTime = -1.0f;
				}

				if (!AtkInvincibleTimeList.ContainsKey(Info.szPrefabName + "^" + Info.szClipName))
					AtkInvincibleTimeList.Add(Info.szPrefabName + "^" + Info.szClipName, Info);
			}
			stream.Close();
		}
    }

    /// <summary>
    /// Unity adds a (Clone) suffix to instantiated object names, and removing it lets runtime names
    /// match the table keys. While the table is empty it is reloaded on each call. Returns null for
    /// an unknown pair; otherwise it returns the stored array itself, not a copy.
    /// </summary>
    public float[] GetAtkHitTime(string szPrefab, string szClip)
    {
        string szPfb = szPrefab;
        if (szPfb.Contains("(Clone)"))
            szPfb = szPfb.Replace("(Clone)", string.Empty);

        if (HitTimeList.Count == 0)
            LoadAtkHitTimes();

        if (!HitTimeList.ContainsKey(szPfb + "^" + szClip))
            return null;

        HitTimeInfo kInfo = HitTimeList[szPfb + "^" + szClip];
        return kInfo.HitTimes;
    }
    /// <summary>
    /// Both outputs start at -1, so an unknown pair reports no window. Otherwise they receive the
    /// stored values, which can also be -1 for entries written without a comma.
    /// </summary>
    public void GetAtkInvincibleTime(string szPrefab, string szClip, ref float fStart, ref float fEnd)
    {
        fStart = fEnd = -1.0f;

        string szPfb = szPrefab;
        if (szPfb.Contains("(Clone)"))
            szPfb = szPfb.Replace("(Clone)", string.Empty);

        if (AtkInvincibleTimeList.Count == 0)
            LoadAtkInvincibleTimes();

        if (!AtkInvincibleTimeList.ContainsKey(szPfb + "^" + szClip))
            return;

        AtkInvincibleTimeInfo kInfo = AtkInvincibleTimeList[szPfb + "^" + szClip];

        fStart = kInfo.fStartTime;
        fEnd = kInfo.fEndTime;
    }
}
