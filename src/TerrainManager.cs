/*
 * Switches which battle terrain is live and fills shared battle data from stage XML files. The PvP
 * terrain persists across scene loads and is only toggled on or off. A PvE or guild-war terrain is
 * instantiated from a prefab named in the stage tables and destroyed when it is replaced. Each
 * switch repoints the global TileLayerHelper.Instance and Pathfinder.Instance and rebuilds the
 * path map. The stage loaders read XML from a patched file when web tables are enabled, else from
 * a bundled text asset, and write buildings into NetBattleData, triggers into
 * StageTriggerController, and defence script and units into DefencePvEController.
 * LoadDefenceStage(int) chains these steps and then calls OnPlayTerrainClose to leave the scene.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System;
using System.IO;

/// <summary>
/// Plain class with no base type, held as a field of ObjectManager; Unity serializes its public
/// fields as part of that owner, while the [NonSerialized] ones start empty each run and must be
/// filled in code.
/// </summary>
[System.Serializable]
public class TerrainManager {
	
	//--- Effect UI	
    public EffectOpenClose Eff_PvP;
    [HideInInspector]
    public GameObject Inst_Open;
    [HideInInspector]
    public GameObject Inst_Close;    
    //---
   
    public List<EffectOpenClose> List_EffStage = new List<EffectOpenClose>();
    
    /// <summary>
    /// Persistent PvP terrain; Start2 keeps it across scene loads, and the switch methods only
    /// toggle it active or inactive.
    /// </summary>
    public TileLayerHelper mPvPTerrain;
    /// <summary>
    /// Current PvE or guild-war terrain; every switch destroys the previous one before assigning,
    /// so at most one exists at a time.
    /// </summary>
    public TileLayerHelper mPvETerrain;

    /// <summary>
    /// Fallback prefab instantiated when a stage lookup returns null; it must be assigned at
    /// runtime before such a lookup happens.
    /// </summary>
    [NonSerialized]
    [HideInInspector]
    public GameObject TutorialPrefab;    

    [NonSerialized]
    [HideInInspector]
    public List<WD_Struct.StageInfo> StageList = new List<WD_Struct.StageInfo>();

	/// <summary>
	/// Effect objects tied to the current terrain; SetTerrainToPvP destroys each one and empties
	/// the list, while Start2 only empties it.
	/// </summary>
	[NonSerialized]
	[HideInInspector]
	public List<GameObject> List_Effects = new List<GameObject>();

    /// <summary>
    /// Has no storage of its own: each access reads ObjectManager.Instance.mTerrainManager, so it
    /// follows whatever object ObjectManager currently holds.
    /// </summary>
    static public TerrainManager Instance
    {
        get
        {
            return ObjectManager.Instance.mTerrainManager;
        }
    }	
	
    /// <summary>
    /// Unity does not call this on its own because the class is not a component. It marks the PvP
    /// terrain DontDestroyOnLoad so the same object survives the scene loads in OnPlayTerrainClose
    /// and can be reactivated later.
    /// </summary>
    public void Start2()
    {
        if(mPvPTerrain != null)
            GameObject.DontDestroyOnLoad(mPvPTerrain.gameObject);
		
		List_Effects.Clear();
    }

    public void OnPlayTerrainOpen()
    {
        // 로딩 크롤코드 시작호출
        if(BattleLoadingTipViewController.Instance != null)
            BattleLoadingTipViewController.Instance.OnPlayTweenOpen();
    }

    /// <summary>
    /// Leaves the battle. With the merged town/battle scene, the loading panel's close tween does
    /// the transition. Otherwise a scene is loaded directly, and town wins over friend: (true,
    /// true) loads Town, and (false, false) loads NewBattle. In both branches the defence board is
    /// hidden and the BGM stopped.
    /// </summary>
    public void OnPlayTerrainClose(bool bGoToTown, bool bGoToFriend = false)
    {
        if (GlobalData.Instance.IsUseMergeTownBattleScene)
        {
            if (BattleLoadingTipViewController.Instance != null)
            {
                // The argument order is friend first, then town, the reverse of this method's
                // parameter order.
                BattleLoadingTipViewController.Instance.OnPlayTweenClose(bGoToFriend, bGoToTown);
            }
        }
        else
        {
            if (bGoToTown)
                LevelLoadManager.LoadLevel("Town");
            else if (bGoToFriend)
                LevelLoadManager.LoadLevel("FriendTown");
            else
                LevelLoadManager.LoadLevel("NewBattle");
        }

        if (DefenceBattleBoard.Instance != null)
        {
            DefenceBattleBoard.Instance.Show(false);
        }

        SoundEffectModule.StopBGM();
    }

    /// <summary>
    /// Takes the tween path whatever IsUseMergeTownBattleScene says, and neither hides the defence
    /// board nor stops the BGM.
    /// </summary>
    public void OnPlayTerrainCloseGoToShop() {
        BattleLoadingTipViewController.Instance.OnPlayTweenClose(false /*bGoToFriend = false*/ , false /*bGoToTown = false*/ , true /*bGoToShop = true*/ );
    }

    /// <summary>
    /// Of the stage table row, only the prefab name is used; the other out values are dropped. The
    /// result is cast with as, so it is null when the load fails or returns a non-GameObject, and
    /// the caller falls back to TutorialPrefab.
    /// </summary>
    public GameObject GetStage(int iStageNum)
    {
        short nValue1, nValue2;
        string Prefab_Name, szValue1, szValue2;
        TableManager.GetStageBase(iStageNum, out nValue1, out nValue2, out Prefab_Name, out szValue1, out szValue2);

        GameObject Terrain = BundleResources.Load("Prefab/" + Prefab_Name) as GameObject;

        return Terrain;
    }

    /// <summary>
    /// Same lookup for guild-war stages, with the path built as Prefab/ plus the guild-war record's
    /// Prefab_Name.
    /// </summary>
    public GameObject GetStageGuildWar(int iGuildWarStageIndex)
    {
		string Prefab_Name = TableManager.GetGuildWarStageInfo(iGuildWarStageIndex).Prefab_Name;
		GameObject Terrain = BundleResources.Load("Prefab/" + Prefab_Name) as GameObject;
		return Terrain;
		
    }

    /// <summary>
    /// Returns to the persistent PvP terrain. The PvE terrain and the effects are destroyed, the
    /// PvP object is reactivated, and both global singletons are repointed to it before its map is
    /// rebuilt.
    /// </summary>
    public void SetTerrainToPvP(LandCamera kCamera = null)
    {
        if (mPvETerrain != null)
        {
            // DestroyImmediate removes the old terrain within this call, before the singletons are
            // repointed; Unity's Destroy would defer removal to the end of the frame.
            GameObject.DestroyImmediate(mPvETerrain.gameObject);
            mPvETerrain = null;
        }

        // Only this method clears the effects; the PvE switch methods leave the list untouched.
        List_Effects.ForEach(x => GameObject.DestroyImmediate(x));
        List_Effects.Clear();

        // mPvPTerrain is dereferenced without a check here, so it must have been assigned.
        mPvPTerrain.gameObject.SetActive(true);
        TileLayerHelper.Instance = mPvPTerrain.GetComponent<TileLayerHelper>();
        Pathfinder.Instance = mPvPTerrain.GetComponent<Pathfinder>();
        // The PvP terrain may lack a Pathfinder, so CreateMap is guarded here, whereas the PvE
        // paths call it unconditionally.
        if (Pathfinder.Instance != null)
        {
            Pathfinder.Instance.CreateMap();
        }

        // For PvP, disable areas are cleared and hidden (ShowDisableArea false); the PvE switches
        // show them with true instead.
        TileLayerHelper.Instance.ClearDisableAreas();

        TileLayerHelper.Instance.SetDirty();
        TileLayerHelper.Instance.ShowDisableArea(false, 0);
        TileLayerHelper.Instance.ReloadObstacles(false, true);
        TileLayerHelper.Instance.ShowDisableAreaEffect(false);

        if (kCamera != null)
        {
            kCamera.ResetCamera();
        }
    }

    /// <summary>
    /// Adopts an already created terrain instead of loading one by stage number. kInstance must not
    /// be the current mPvETerrain, because that object is destroyed just before kInstance is
    /// assigned.
    /// </summary>
    public void ChangePvETerrain(TileLayerHelper kInstance)
    {
        if (mPvPTerrain != null)
            mPvPTerrain.gameObject.SetActive(false);

        if (mPvETerrain != null)
        {
            GameObject.DestroyImmediate(mPvETerrain.gameObject);
            mPvETerrain = null;
        }

        mPvETerrain = kInstance;
        // Both singletons come from the new terrain's GameObject, so they refer to components on
        // the same object.
        TileLayerHelper.Instance = mPvETerrain.GetComponent<TileLayerHelper>();
        Pathfinder.Instance = TileLayerHelper.Instance.gameObject.GetComponent<Pathfinder>();

        // CreateMap is called without a null check, so PvE terrains must carry a Pathfinder
        // component.
        mPvETerrain.gameObject.GetComponent<Pathfinder>().CreateMap();

        TileLayerHelper.Instance.SetDirty();
        TileLayerHelper.Instance.ShowDisableArea(true, 0);
        TileLayerHelper.Instance.ReloadObstacles(false, true);
    }

    /// <summary>
    /// Loads the prefab for StageNum, instantiates it at the world origin and makes it the live
    /// terrain, using the same singleton and map setup as the overload above. A null lookup
    /// instantiates TutorialPrefab instead.
    /// </summary>
    public void ChangePvETerrain(int StageNum, LandCamera kCamera = null, bool IsMyTerrain = false, bool IsMyTerrainUpdate = false)
    {
        if (mPvPTerrain != null)
            mPvPTerrain.gameObject.SetActive(false);

        if (mPvETerrain != null)
        {
            GameObject.DestroyImmediate(mPvETerrain.gameObject);
            mPvETerrain = null;
        }

        GameObject kInstance = GetStage(StageNum);
        if (kInstance == null)
            kInstance = TutorialPrefab;

        // The clone is renamed to the prefab's name, which drops the (Clone) suffix that Unity's
        // Instantiate adds.
        GameObject LoadStageObj = (GameObject.Instantiate(kInstance)) as GameObject;
        LoadStageObj.name = kInstance.name;
        LoadStageObj.transform.position = Vector3.zero;

        // The prefab root must carry a TileLayerHelper, because the result is used without a check
        // below.
        mPvETerrain = LoadStageObj.GetComponent<TileLayerHelper>();
        TileLayerHelper.Instance = mPvETerrain.GetComponent<TileLayerHelper>();
        Pathfinder.Instance = TileLayerHelper.Instance.gameObject.GetComponent<Pathfinder>();

        LoadStageObj.GetComponent<Pathfinder>().CreateMap();

        TileLayerHelper.Instance.SetDirty();
        TileLayerHelper.Instance.ShowDisableArea(true, 0);
        TileLayerHelper.Instance.ReloadObstacles(false, true);
        if (kCamera != null)
            kCamera.ResetCamera();
    }

    /// <summary>
    /// Same steps as ChangePvETerrain(int), but the prefab comes from GetStageGuildWar. The result
    /// is still stored in mPvETerrain, so later switches and SetTerrainToPvP destroy it the same
    /// way.
    /// </summary>
    public void ChangeGuildWarTerrain(int GuildWarStageIndex, LandCamera kCamera = null, bool IsMyTerrain = false, bool IsMyTerrainUpdate = false)
    {
        if (mPvPTerrain != null)
            mPvPTerrain.gameObject.SetActive(false);

        if (mPvETerrain != null)
        {
            GameObject.DestroyImmediate(mPvETerrain.gameObject);
            mPvETerrain = null;
        }

        GameObject kInstance = GetStageGuildWar(GuildWarStageIndex);
        if (kInstance == null)
            kInstance = TutorialPrefab;

        GameObject LoadStageObj = (GameObject.Instantiate(kInstance)) as GameObject;
        LoadStageObj.name = kInstance.name;
        LoadStageObj.transform.position = Vector3.zero;

        mPvETerrain = LoadStageObj.GetComponent<TileLayerHelper>();
        TileLayerHelper.Instance = mPvETerrain.GetComponent<TileLayerHelper>();
        Pathfinder.Instance = TileLayerHelper.Instance.gameObject.GetComponent<Pathfinder>();

        LoadStageObj.GetComponent<Pathfinder>().CreateMap();

        TileLayerHelper.Instance.SetDirty();
        TileLayerHelper.Instance.ShowDisableArea(true, 0);
        TileLayerHelper.Instance.ReloadObstacles(false, true);
        if (kCamera != null)
            kCamera.ResetCamera();
    }

    /// <summary>
    /// Replaces NetBattleData's BattleBuildingList with the Building entries of the stage XML, then
    /// loads triggers. If no XML is found it returns before clearing the list, so the previous
    /// buildings and triggers remain.
    /// </summary>
    public void LoadStage(string szXMLName, string szTriggerXMLName, bool isGuildWar = false)
    {
		    string szPath = "Stage/" + szXMLName;

            MemoryStream memStream = null;

            string bundleTargetPath = PatchManager.GetBundleTargetPath();
		// A patched copy wins when web tables are on. For example, szXMLName Stage01 reads <bundle
		// target>/Stage/Stage01.xml if that file exists, and otherwise the bundled Stage/Stage01
		// text asset.
		if (TableManager.isUseWebTable &&
			File.Exists(PatchManager.GetBundleTargetPath() + "/Stage/" + szXMLName + ".xml"))
        {
            byte[] bytes = File.ReadAllBytes(PatchManager.GetBundleTargetPath() + "/Stage/" + szXMLName + ".xml");
            memStream = new MemoryStream(bytes);
        }
        else
        {
            TextAsset Table = BundleResources.Load(szPath) as TextAsset;
            if (null == Table)
                return;

            memStream = new MemoryStream(Table.bytes);
        }

        NetBattleData.Instance.BattleBuildingList.Clear();

        XmlDocument doc = new XmlDocument();
        // With a null resolver, Load does not fetch external resources such as DTDs referenced by
        // the file.
        doc.XmlResolver = null;
        doc.Load(memStream); 

        XmlElement root = doc.DocumentElement;
        // Only Building elements directly under a Buildings root are read; a file with another
        // root yields an empty list.
        XmlNodeList nodes = doc.SelectNodes("/Buildings/Building");

        foreach (XmlNode aNode in nodes)
        {
            BattleBuildingInfo kTemp = new BattleBuildingInfo();
	        
            XmlNode UniqueKeyNode = aNode.SelectSingleNode("UniqueIndex");

            // UniqueIndex is optional; when it is absent, a fresh key comes from
            // NetBattleData.IncrementedUniqueKey.
            if (UniqueKeyNode != null)
            {
                kTemp.m_nUniqueKey = Convert.ToInt32(aNode["UniqueIndex"].InnerText);
            }
            else
            {
                kTemp.m_nUniqueKey = NetBattleData.Instance.IncrementedUniqueKey();
            }

            // Index, PositionX and PositionZ are required: for a missing element the indexer
            // returns null and InnerText throws. The Z coordinate is stored in m_fPosY.
            kTemp.m_nBuildingIdx = Convert.ToInt32(aNode["Index"].InnerText);
            kTemp.m_Pos.m_fPosX = (float)Convert.ToDouble(aNode["PositionX"].InnerText);
            kTemp.m_Pos.m_fPosY = (float)Convert.ToDouble(aNode["PositionZ"].InnerText);

            // Each BunkerUnit element stands for one unit, and repeats of the same Index are
            // merged by counting. For example, three nodes with Index 7 give one entry with
            // m_nUnitCount 3, whose level comes from the first node.
            XmlNodeList BunkerUnitXMLList = aNode.SelectNodes("BunkerUnit");

            foreach (XmlNode BunkerUnitNode in BunkerUnitXMLList)
            {
                int iUnitIndex = Convert.ToInt32(BunkerUnitNode["Index"].InnerText);

                WD_Struct.BunkerUnitInfo kBunkerUnitInfo = kTemp.m_BunkerUnits.elementVector.Find(x => x.m_nUnitIndex == iUnitIndex);

                if (kBunkerUnitInfo != null)
                {
                    kBunkerUnitInfo.m_nUnitCount++;
                    continue;
                }

                kBunkerUnitInfo = new WD_Struct.BunkerUnitInfo();
                kBunkerUnitInfo.m_nUnitIndex = Convert.ToInt32(BunkerUnitNode["Index"].InnerText);
                kBunkerUnitInfo.m_nUnitCount = 1;

                kBunkerUnitInfo.m_byLevel = (byte)Convert.ToInt32(BunkerUnitNode["Level"].InnerText);

                // The building prefab is checked for StatueBuilding once for each new unit entry.
                // For a statue, the Level element becomes the unit count and Grade is also read,
                // matching how MakeMyTownToBattleBuildingList stores a hero's level in
                // m_nUnitCount.
                GameObject kBuildingObj = BuildingManager.Instance.GetPrefabByIndex(kTemp.m_nBuildingIdx);

                if (kBuildingObj != null)
                {
                    StatueBuilding kStatue = kBuildingObj.GetComponent<StatueBuilding>();
                    if (kStatue != null)
                    {
                        kBunkerUnitInfo.m_nUnitCount = (short)Convert.ToInt32(BunkerUnitNode["Level"].InnerText);
                        kBunkerUnitInfo.m_byGrade = (byte)Convert.ToInt32(BunkerUnitNode["Grade"].InnerText);
                    }
                }

                kTemp.m_BunkerUnits.elementVector.Add(kBunkerUnitInfo);
            }

            NetBattleData.Instance.BattleBuildingList.Add(kTemp);
        }

            // Trigger loading is reached only when the stage XML was found.
            if(isGuildWar == true)
                GuildWarTriggerController.Instance.LoadGuildWarTrigger(szTriggerXMLName);
            else
                LoadStageTrigger(szTriggerXMLName);
    }

    /// <summary>
    /// Releases the existing triggers first, so an empty name or a missing file leaves the
    /// controller with none. Each Trigger node becomes one StageTriggerInfo, added in file order.
    /// </summary>
    internal void LoadStageTrigger(string szTriggerXMLName)
    {
        StageTriggerController.Instance.Release();

        // An empty name means no triggers, and the Release above has already run. A null name
        // throws at Length.
        if (szTriggerXMLName.Length == 0)
            return;

        string szPath = "Stage/" + szTriggerXMLName;

        MemoryStream memStream = null;

        string bundleTargetPath = PatchManager.GetBundleTargetPath();
        if (TableManager.isUseWebTable &&
            File.Exists(PatchManager.GetBundleTargetPath() + "/Stage/" + szTriggerXMLName + ".xml"))
        {
            byte[] bytes = File.ReadAllBytes(PatchManager.GetBundleTargetPath() + "/Stage/" + szTriggerXMLName + ".xml");
            memStream = new MemoryStream(bytes);
        }
        else
        {
            TextAsset Table = BundleResources.Load(szPath) as TextAsset;
            if (null == Table)
                return;

            memStream = new MemoryStream(Table.bytes);
        }

        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;
        doc.Load(memStream);

        XmlElement root = doc.DocumentElement;
        XmlNodeList nodes = doc.SelectNodes("/Triggers/Trigger");

        foreach (XmlNode aNode in nodes)
        {
            StageTriggerInfo kTemp = new StageTriggerInfo();
            // Every element read through the indexer is required. Only MakeEnvObjIndex may be
            // absent, in which case m_EnvObjIndex keeps its default.
            kTemp.m_Time = Convert.ToSingle(aNode["Time"].InnerText);
            kTemp.m_DestroyRate = Convert.ToSingle(aNode["DestroyRate"].InnerText);
            kTemp.m_DestroyBDUniqueKey = Convert.ToInt32(aNode["DestroyBD"].InnerText);

            XmlNode EnvObj = aNode.SelectSingleNode("MakeEnvObjIndex");
            if (EnvObj != null)
            {
                kTemp.m_EnvObjIndex = Convert.ToInt32(EnvObj.InnerText);
            }

            kTemp.m_MakeSoldierIndex = Convert.ToInt32(aNode["MakeSoldierIndex"].InnerText);
            kTemp.m_MakeSoldierLevel = Convert.ToInt32(aNode["MakeSoldierLevel"].InnerText);
            kTemp.m_MakeSoldierCount = Convert.ToInt32(aNode["MakeSoldierCount"].InnerText);
            kTemp.m_Position.x = Convert.ToSingle(aNode["PositionX"].InnerText);
            kTemp.m_Position.y = 0.02f; //표준 y 위치로 고정.
            kTemp.m_Position.z = Convert.ToSingle(aNode["PositionZ"].InnerText);
            // Defender is the default. TeamAttacker text that parses as true flips it;
            // Convert.ToBoolean accepts True or False in any case and throws FormatException for
            // any other text.
            kTemp.m_eTeamType = TeamType.Defender;

            if (Convert.ToBoolean(aNode["TeamAttacker"].InnerText) == true)
            {
                kTemp.m_eTeamType = TeamType.Attacker;
            }

            kTemp.m_nMessageIndex = Convert.ToInt32(aNode["MessageIndex"].InnerText);

            StageTriggerController.Instance.AddTriggerInfo(kTemp);
        }
    }

    /// <summary>
    /// Starts a defence PvE battle: the attacker is an NPC from the defence stage table and the
    /// defender is the local player. It returns silently if the index has no table row. The town
    /// building list is built before OnPlayTerrainClose(false) leaves the scene, because it scans
    /// the DefaultBuilding objects currently loaded.
    /// </summary>
    public void LoadDefenceStage(int iDefenceStageIndex)
    {
        TBL.WD_DefenceStage.Base.Values kStage = TableManager.GetDefencestage(iDefenceStageIndex);
        if (kStage == null)
            return;

        NetBattleData.Instance.m_AttackerInfo.m_szUserNick = TableManager.GetNPCNameString(kStage.AttackerName_Index);
        NetBattleData.Instance.m_AttackerInfo.m_wLevel = kStage.AttackerLevel;
        NetBattleData.Instance.m_AttackerInfo.m_nLeaderHeroIndex = kStage.AttackThumbHeroIndex;
        NetBattleData.Instance.m_DefenderInfo.m_szUserNick = UserDataManager.Instance.GetMyNick();
        NetBattleData.Instance.m_DefenderInfo.m_wLevel = (short)UserDataManager.Instance.GetLevel();
        NetBattleData.Instance.m_DefenderInfo.m_nLeaderHeroIndex = UserDataManager.Instance.GetLeaderHeroIndex();

        // Released before the two loaders below append to DefenceTalkBoxList and to the unit place
        // lists.
        DefencePvEController.Instance.Release();

        TerrainManager.Instance.LoadDefenceStageStory(kStage);
        TerrainManager.Instance.LoadDefenceStage(kStage);

        MakeMyTownToBattleBuildingList();

        // The local player defends here, so IsAttacker is false.
        NetBattleData.Instance.mBattleType = eBattleType.eBattle_NetDefencePvE;
        NetBattleData.Instance.IsAttacker = false;

        TerrainManager.Instance.OnPlayTerrainClose(false);
    }

    /// <summary>
    /// Reads the TalkBox lines of the story XML into DefenceTalkBoxList in file order.
    /// StartScriptIndex is set only after the file is found, so a missing story leaves the previous
    /// value.
    /// </summary>
    void LoadDefenceStageStory(TBL.WD_DefenceStage.Base.Values kStage)
    {
        string szPath = "Stage/" + kStage.Story_XML_Name;

        MemoryStream memStream = null;

        string bundleTargetPath = PatchManager.GetBundleTargetPath();
        if (TableManager.isUseWebTable &&
            File.Exists(PatchManager.GetBundleTargetPath() + "/Stage/" + kStage.Story_XML_Name + ".xml"))
        {
            byte[] bytes = File.ReadAllBytes(PatchManager.GetBundleTargetPath() + "/Stage/" + kStage.Story_XML_Name + ".xml");
            memStream = new MemoryStream(bytes);
        }
        else
        {
            TextAsset Table = BundleResources.Load(szPath) as TextAsset;
            if (null == Table)
                return;

            memStream = new MemoryStream(Table.bytes);
        }

        DefencePvEController.Instance.StartScriptIndex = kStage.StartScriptIndex;

        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;
        doc.Load(memStream);

        XmlElement root = doc.DocumentElement;

        XmlNodeList nodes = doc.SelectNodes("/Script/TalkBox");

        for (int i = 0; i < nodes.Count; ++i)
        {
            XmlNode aNode = nodes[i];
            DefencePvETalkBoxInfo kInfo = new DefencePvETalkBoxInfo();

            // Group and ScriptIndex are read directly and throw if absent; the other four fields
            // use the GameCore.Utility readers instead.
            kInfo.m_Group = Convert.ToInt32(aNode["Group"].InnerText);
            kInfo.m_StringIndex = Convert.ToInt32(aNode["ScriptIndex"].InnerText);

            kInfo.m_IsSpawn = GameCore.Utility.GetXmlNode_Boolean(aNode, "Spawn");
            kInfo.m_IsDeath = GameCore.Utility.GetXmlNode_Boolean(aNode, "Death");

            kInfo.m_ElapsedTime = GameCore.Utility.GetXmlNode_Float(aNode, "Time");
            kInfo.m_DestoryRate = GameCore.Utility.GetXmlNode_Float(aNode, "DestroyRate");

            DefencePvEController.Instance.DefenceTalkBoxList.Add(kInfo);
        }        
    }

    /// <summary>
    /// Reads unit placements from /UnitPlaceInfo/Start/Unit and splits them by IsStartUnit into the
    /// start list and the runtime list. A missing file returns with both lists untouched.
    /// </summary>
    public void LoadDefenceStage(TBL.WD_DefenceStage.Base.Values kStage)
    {
        string szPath = "Stage/" + kStage.XML_Name;

        MemoryStream memStream = null;

        string bundleTargetPath = PatchManager.GetBundleTargetPath();
        if (TableManager.isUseWebTable &&
            File.Exists(PatchManager.GetBundleTargetPath() + "/Stage/" + kStage.XML_Name + ".xml"))
        {
            byte[] bytes = File.ReadAllBytes(PatchManager.GetBundleTargetPath() + "/Stage/" + kStage.XML_Name + ".xml");
            memStream = new MemoryStream(bytes);
        }
        else
        {
            TextAsset Table = BundleResources.Load(szPath) as TextAsset;
            if (null == Table)
                return;

            memStream = new MemoryStream(Table.bytes);
        }

        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;
        doc.Load(memStream);

        XmlElement root = doc.DocumentElement;

        XmlNodeList nodes = doc.SelectNodes("/UnitPlaceInfo/Start/Unit");

        for (int i = 0; i < nodes.Count; ++i)
        {
            XmlNode aNode = nodes[i];
            DefencePvEUnitInfo kInfo = new DefencePvEUnitInfo();

            kInfo.m_Group = Convert.ToInt32(aNode["Group"].InnerText);
            kInfo.m_UnitIndex = Convert.ToInt32( aNode["Index"].InnerText);
            // Level and Count are parsed as Int16 and Grade as Byte, so a Grade of 300 throws
            // OverflowException rather than wrapping.
            kInfo.m_UnitLevel = Convert.ToInt16( aNode["Level"].InnerText);
            kInfo.m_UnitGrade = Convert.ToByte( aNode["Grade"].InnerText);
            kInfo.m_UnitCount = Convert.ToInt16( aNode["Count"].InnerText);
            // The Position value is cast to PosType without a range check, so any integer is
            // accepted.
            kInfo.m_PosType = (PosType) Convert.ToInt32(aNode["Position"].InnerText);
            kInfo.m_ElapsedSec = Convert.ToSingle(aNode["ElapsedSec"].InnerText);
            kInfo.m_IsStartUnit = Convert.ToBoolean( aNode["IsStartUnit"].InnerText);

            if (kInfo.m_IsStartUnit)
            {
                DefencePvEController.Instance.DefenceStartUnitPlaceList.Add(kInfo);
            }
            else
            {
                DefencePvEController.Instance.DefenceRuntimeUnitPlaceList.Add(kInfo);
            }            
        }        
    }

    /// <summary>
    /// Builds BattleBuildingList from every DefaultBuilding found, using scene positions. It has
    /// neither the ownership filter nor the defender hero list of MakeMyTownToBattleBuildingList.
    /// </summary>
    private void MakeMyTownToBattleBuildingList_Origin()
    {
        NetBattleData.Instance.BattleBuildingList.Clear();

        DefaultBuilding[] aBuilding = GameObject.FindObjectsOfType(typeof(DefaultBuilding)) as DefaultBuilding[];
        foreach (DefaultBuilding kBuilding in aBuilding)
        {
            if (kBuilding == null)
                continue;

            BattleBuildingInfo kInfo = new BattleBuildingInfo();
            kInfo.m_nUniqueKey = NetBattleData.Instance.IncrementedUniqueKey();
            kInfo.m_nBuildingIdx = kBuilding.TableIndex;
            kInfo.m_Pos.m_fPosX = kBuilding.GetPosition().x;
            // World Z is stored as m_fPosY, as in LoadStage.
            kInfo.m_Pos.m_fPosY = kBuilding.GetPosition().z;

            if (kBuilding is StatueBuilding)
            {
                StatueBuilding kStatue = kBuilding as StatueBuilding;
                WD_Struct.HeroInfo kBuildingHeroInfo = UserDataManager.Instance.GetAlterBuildingHeroInfoByDBKey(kStatue.DBKey);

                WD_Struct.BunkerUnitInfo kBunkerUnitInfo = new WD_Struct.BunkerUnitInfo();
                if (kBuildingHeroInfo != null)
                {
                    kBunkerUnitInfo.m_nUnitIndex = kBuildingHeroInfo.m_nUnitIndex;
                    kBunkerUnitInfo.m_byGrade = kBuildingHeroInfo.m_byGrade;
                    kBunkerUnitInfo.m_nUnitCount = kBuildingHeroInfo.m_byLevel;
                }

                kInfo.m_BunkerUnits.elementVector.Add(kBunkerUnitInfo);
            }
            else if (kBuilding is BunkerBuilding)
            {
                BunkerBuilding kBunker = kBuilding as BunkerBuilding;

                for (int iGuardIndex = 0; iGuardIndex < kBunker.GuardianHaveSoldierList.elementVector.Count; ++iGuardIndex)
                {
                    WD_Struct.SoldierInfo kSoldierInfo = kBunker.GuardianHaveSoldierList.elementVector[iGuardIndex];
                    WD_Struct.BunkerUnitInfo kBunkerUnitInfo = new WD_Struct.BunkerUnitInfo();
                    kBunkerUnitInfo.m_nUnitIndex = kSoldierInfo.m_nUnitIndex;
                    kBunkerUnitInfo.m_byLevel = (byte)UserDataManager.Instance.GetSoldierRefinementLevel(kSoldierInfo.m_nUnitIndex);
                    kBunkerUnitInfo.m_nUnitCount = kSoldierInfo.m_nCount;
                    kInfo.m_BunkerUnits.elementVector.Add(kBunkerUnitInfo);
                }

                for (int iGuardIndex = 0; iGuardIndex < kBunker.GuardianHaveGuildSoldierList.elementVector.Count; ++iGuardIndex)
                {
                    WD_Struct.SoldierInfo kSoldierInfo = kBunker.GuardianHaveGuildSoldierList.elementVector[iGuardIndex];

                    WD_Struct.BunkerUnitInfo kBunkerUnitInfo = kInfo.m_BunkerUnits.elementVector.Find(x => x.m_nUnitIndex == kSoldierInfo.m_nUnitIndex);

                    if (kBunkerUnitInfo == null)
                    {
                        kBunkerUnitInfo = new WD_Struct.BunkerUnitInfo();
                        kBunkerUnitInfo.m_nUnitIndex = kSoldierInfo.m_nUnitIndex;
                        kBunkerUnitInfo.m_byLevel = (byte)UserDataManager.Instance.GetSoldierRefinementLevel(kSoldierInfo.m_nUnitIndex);
                        kBunkerUnitInfo.m_nUnitCount = kSoldierInfo.m_nCount;
                        kInfo.m_BunkerUnits.elementVector.Add(kBunkerUnitInfo);
                    }
                    else
                    {
                        kBunkerUnitInfo.m_nUnitCount += kSoldierInfo.m_nCount;
                    }
                }                
            }
            
            NetBattleData.Instance.BattleBuildingList.Add(kInfo);
        }        
    }

    /// <summary>
    /// Rebuilds BattleBuildingList and m_DefenderHeroList from the loaded DefaultBuilding objects,
    /// keeping only those whose DBKey appears in MyBuildingList. Each kept building gets a fresh
    /// unique key. Statues add one unit entry and possibly a hero placement; bunkers add their
    /// soldiers.
    /// </summary>
    private void MakeMyTownToBattleBuildingList()
    {
        NetBattleData.Instance.BattleBuildingList.Clear();
        NetBattleData.Instance.m_DefenderHeroList.elementVector.Clear();

        // FindObjectsOfType returns only active loaded objects, in no guaranteed order, so the
        // unique keys follow that order.
        DefaultBuilding[] aBuilding = GameObject.FindObjectsOfType(typeof(DefaultBuilding)) as DefaultBuilding[];
        foreach (DefaultBuilding kBuilding in aBuilding)
        {
            if (kBuilding == null)
                continue;

            bool HaveBuilding = false;
            // The owned list is scanned linearly for each building, so n buildings against m
            // records cost up to n×m comparisons. A building whose DBKey is not listed gets no
            // entry.
            for (int i = 0; i < UserDataManager.Instance.MyBuildingList.elementVector.Count; i++)
            {
                if (kBuilding.DBKey != UserDataManager.Instance.MyBuildingList.elementVector[i].m_nBuildingDBKey)
                    continue;

                HaveBuilding = true;
                break;
            }

            if (HaveBuilding == false)
                continue; 

            BattleBuildingInfo kInfo = new BattleBuildingInfo();
            kInfo.m_nUniqueKey = NetBattleData.Instance.IncrementedUniqueKey();
            kInfo.m_nBuildingIdx = kBuilding.TableIndex;

            // The position comes from the stored record rather than the scene transform, and the
            // first record with a matching DBKey is used.
            for (int i = 0; i < UserDataManager.Instance.MyBuildingList.elementVector.Count; i++)
            {
                if (kBuilding.DBKey != UserDataManager.Instance.MyBuildingList.elementVector[i].m_nBuildingDBKey)
                    continue;

                kInfo.m_Pos.m_fPosX = UserDataManager.Instance.MyBuildingList.elementVector[i].m_stPos.m_fPosX; 
                kInfo.m_Pos.m_fPosY = UserDataManager.Instance.MyBuildingList.elementVector[i].m_stPos.m_fPosY; 
                break;
            }

            if (kBuilding is StatueBuilding)
            {
                StatueBuilding kStatue = kBuilding as StatueBuilding;
                // A statue with no assigned hero still adds a default BunkerUnitInfo, but records
                // no placement.
                WD_Struct.HeroInfo kBuildingHeroInfo = UserDataManager.Instance.GetAlterBuildingHeroInfoByDBKey(kStatue.DBKey);

                WD_Struct.BunkerUnitInfo kBunkerUnitInfo = new WD_Struct.BunkerUnitInfo();
                if (kBuildingHeroInfo != null)
                {
                    kBunkerUnitInfo.m_nUnitIndex = kBuildingHeroInfo.m_nUnitIndex;
                    kBunkerUnitInfo.m_byGrade = kBuildingHeroInfo.m_byGrade;
                    // The hero's level goes into m_nUnitCount, the same convention LoadStage uses
                    // for statues.
                    kBunkerUnitInfo.m_nUnitCount = kBuildingHeroInfo.m_byLevel;

                    WD_Struct.HeroPlacementInfo kPlacementInfo = new WD_Struct.HeroPlacementInfo();
                    // m_nBuildingIdentity links the placement to the unique key just given to this
                    // building, so both lists must be built in the same pass.
                    kPlacementInfo.m_nBuildingIdentity = kInfo.m_nUniqueKey;
                    kPlacementInfo.m_nHeroUniqueKey = kBuildingHeroInfo.m_nUnitDBKey;
                    kPlacementInfo.m_nHeroIndex = kBuildingHeroInfo.m_nUnitIndex;
                    kPlacementInfo.m_nHeroGrade = kBuildingHeroInfo.m_byGrade;
                    kPlacementInfo.m_nHeroLevel = kBuildingHeroInfo.m_byLevel;
                    kPlacementInfo.m_nTranscendenceLevel = kBuildingHeroInfo.m_byTranscendenceLevel;

                    // Only the gem indices are copied, one per slot, in slot order.
                    for (int i = 0; i < kBuildingHeroInfo.m_kGemSlotList.elementVector.Count; ++i)
                    {
                        kPlacementInfo.m_kGemSlotList.elementVector.Add(kBuildingHeroInfo.m_kGemSlotList.elementVector[i].m_nGemIndex);
                    }
                    
                    NetBattleData.Instance.m_DefenderHeroList.elementVector.Add(kPlacementInfo);
                }                

                kInfo.m_BunkerUnits.elementVector.Add(kBunkerUnitInfo);
            }
            else if (kBuilding is BunkerBuilding)
            {
                BunkerBuilding kBunker = kBuilding as BunkerBuilding;

                // Own soldiers add one entry per list element without merging. Guild soldiers
                // below merge into an existing entry with the same unit index: own unit 5 ×10 plus
                // guild unit 5 ×4 gives one entry of 14, while guild unit 9 ×4 adds a new entry.
                for(int iGuardIndex = 0;  iGuardIndex < kBunker.GuardianHaveSoldierList.elementVector.Count; ++iGuardIndex)
                {
                    WD_Struct.SoldierInfo kSoldierInfo = kBunker.GuardianHaveSoldierList.elementVector[iGuardIndex];
                    WD_Struct.BunkerUnitInfo kBunkerUnitInfo = new WD_Struct.BunkerUnitInfo();
                    kBunkerUnitInfo.m_nUnitIndex = kSoldierInfo.m_nUnitIndex;
                    // The level is the player's refinement level for the unit, cast to byte, so
                    // values above 255 wrap around.
                    kBunkerUnitInfo.m_byLevel = (byte)UserDataManager.Instance.GetSoldierRefinementLevel(kSoldierInfo.m_nUnitIndex);
                    kBunkerUnitInfo.m_nUnitCount = kSoldierInfo.m_nCount;
                    kInfo.m_BunkerUnits.elementVector.Add(kBunkerUnitInfo);
                }

                for (int iGuardIndex = 0; iGuardIndex < kBunker.GuardianHaveGuildSoldierList.elementVector.Count; ++iGuardIndex)
                {
                    WD_Struct.SoldierInfo kSoldierInfo = kBunker.GuardianHaveGuildSoldierList.elementVector[iGuardIndex];

                    WD_Struct.BunkerUnitInfo kBunkerUnitInfo = kInfo.m_BunkerUnits.elementVector.Find(x => x.m_nUnitIndex == kSoldierInfo.m_nUnitIndex);

                    if (kBunkerUnitInfo == null)
                    {
                        kBunkerUnitInfo = new WD_Struct.BunkerUnitInfo();
                        kBunkerUnitInfo.m_nUnitIndex = kSoldierInfo.m_nUnitIndex;
                        kBunkerUnitInfo.m_byLevel = (byte)UserDataManager.Instance.GetSoldierRefinementLevel(kSoldierInfo.m_nUnitIndex);
                        kBunkerUnitInfo.m_nUnitCount = kSoldierInfo.m_nCount;
                        kInfo.m_BunkerUnits.elementVector.Add(kBunkerUnitInfo);
                    }
                    else
                    {
                        kBunkerUnitInfo.m_nUnitCount += kSoldierInfo.m_nCount;
                    }
                }
            }

            // Every kept building is added, including those that are neither statues nor bunkers
            // and so carry no unit entries.
            NetBattleData.Instance.BattleBuildingList.Add(kInfo);
        }
    }
}
