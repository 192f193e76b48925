using System;
using System.Collections;
using System.Collections.Generic;
using ReaL;
using GameCore;
using UnityEngine;

public class BuildController : MonoBehaviour
{
	public static BuildController Instance = null;
	public LandCamera CameraController;

	public TownMainViewController _TownMainViewController;
	public BuildViewController _BuildViewController;

	public List<DefaultBuilding> MyDefaultBuildingScripts = new List<DefaultBuilding>(); //내 마을의 모든 Building dbKey List
	public List<DefaultBuilding> MyBarrackBuildingScripts = new List<DefaultBuilding>(); //내 마을의 배럭들의 dbKey List
	public WD_Struct.ProductResourceInfoList UserResourceBuildingList = new WD_Struct.ProductResourceInfoList(); //내 마을의 광산 리스트. 리소스 확인
	protected long BeforeRequestBuildingDBKey = -1;
	protected float BeforeRequestTime;
	
	private WD_Define.BUILDING_STATE PreBuildingState = WD_Define.BUILDING_STATE.BS_IDLE;

	public int MyStartBuildingCount = 0;
	
	private GameCore.TouchDispatcher _touchDispatcher = new GameCore.TouchDispatcher();
	private int BeginNodeIndex = -1;
	[NonSerialized][HideInInspector] public Vector3 BeginPos = Vector3.zero;
	[NonSerialized][HideInInspector] public Vector3 kStartPos = Vector3.zero;
	private Vector3 GuidePanelOriginPos = default(Vector3);

	public GameObject _selectedObstacle;
	public DefaultBuilding _SelectDefaultScript;

	public GameObject _selectedObstacle_Old;
	public DefaultBuilding _SelectDefaultScript_Old;
	
	private List<Vector3> tempPosList = new List<Vector3>();
	private List<float> tempSizeList = new List<float>();

	public GameObject _BuildBtnGroup;
	private bool MovedBuilding = false;
	private Vector3 _noZFightOffset = new Vector3(0.0f, 0.001f, 0.0f);
	[NonSerialized][HideInInspector] public bool mIsSent;
	private bool mStartClickBuildingMove = false;
	public BuildingAtomInfo OriginalBuildInfo = null;

	public GameObject _BuildGuidePanel;
	private bool _beginPhaseUI = false;
	
	private bool _obstacleCollideOn = false;
	public GameObject _obstacleGroup;

	public GameObject SelectedObstacle
	{
		get
		{
			return _selectedObstacle;
		}
		set
		{
			if (_selectedObstacle == value)
			{
				TileLayerHelper.Instance.ShowDisableArea(true, -1);
				return;
			}
		
			BeginNodeIndex = -1;
			kStartPos = Vector3.zero;
			BeginPos = Vector3.zero;

			_selectedObstacle = value;
			if (value != null)
			{ 
				_SelectDefaultScript = _selectedObstacle.GetComponent<DefaultBuilding>();
				_SelectDefaultScript.ShowDisableArea(true);
				TileLayerHelper.Instance.ShowDisableArea(true, -1);
			}
			else
			{
				_SelectDefaultScript = null;
				OriginalBuildInfo.Position = Vector3.zero;
			}

			if (value == null)
			{
				_TownMainViewController._GamePlayViewController.OffTowerAttackArea();
			}

			if (_selectedObstacle != null)
			{
				OriginalBuildInfo.PrefabName = _selectedObstacle.name;
				OriginalBuildInfo.Position = _tileLayerHelper.WorldNormalize(_selectedObstacle.transform.position);
				kStartPos = OriginalBuildInfo.Position;
				OriginalBuildInfo.Scale = _selectedObstacle.transform.localScale;
				OriginalBuildInfo.Rotation = _selectedObstacle.transform.localRotation;
				if (_selectedObstacle.GetComponent<DefaultBuilding>() != null)
				{
					OriginalBuildInfo.MirrorType = _selectedObstacle.GetComponent<DefaultBuilding>().MirrorType;
					OriginalBuildInfo.IsMirror = _selectedObstacle.GetComponent<DefaultBuilding>().IsMirror;
				}
			}
			else
			{
				BeginNodeIndex = -1;
				BeginPos = Vector3.zero;
			}
		}
	}

	private TileLayerHelper _tileLayerHelper
	{
		get
		{
			return TileLayerHelper.Instance;
		}
	}
	
	// Unity Messages


	void Awake()
	{
		Instance = this;
		
		fMoveDelegateRunnableTime = Time.time;
		_BuildGuidePanel.gameObject.SetActive(false);
		
		_touchDispatcher.BeganDelegate = new TouchDispatcher.TouchDelegate(OnTouchBegan);
		_touchDispatcher.MovedDelegate = new TouchDispatcher.TouchDelegate(OnTouchMoved);
		_touchDispatcher.EndedDelegate = new TouchDispatcher.TouchDelegate(OnTouchEnded);
		
		GuidePanelOriginPos = new Vector3(_BuildGuidePanel.transform.position.x, 0.05f, _BuildGuidePanel.transform.position.z);

		TableManager.LoadTable();

		if(UserDataManager.Instance.MyBuildingList == null)
		{
			ReqBuildingList(UserDataManager.Instance.GetUserDBKey(), false);
		}
		else
		{
			MyStartBuildingCount = UserDataManager.Instance.MyBuildingList.elementVector.Count;
			QuestManager.Instance.CheckAllQuestCondition(WD_Define.QUEST_CONDITION.QT_MAX, 0, 0);
			
			LoadingBuildingFromGlobalData();
			ReqResourceBuildingList(UserDataManager.Instance.GetUserDBKey());
			TileLayerHelper.Instance.ReloadObstacles(false, true);
			LoadingNPCFromGlobalData(false);
		}
	}

	void OnDestroy()
	{
		Instance = null;
	}

	public void ReloadObstacle()
	{
		if (SelectedObstacle == null)
		{
			TownMaster.Instance.SelectBuildingRecover();
		}
		_tileLayerHelper.AddObstacle(SelectedObstacle.GetComponent<DefaultBuilding>());
	}
	
	void LateUpdate()
	{
		_touchDispatcher.Update();
		_touchDispatcher.LateUpdate();
		
		if (SelectedObstacle != null)
		{
			Vector3 pos = SelectedObstacle.transform.position;
			pos.y = GuidePanelOriginPos.y;
			_BuildGuidePanel.transform.position = pos;
		}
	}
	
	public void LoadingBuildingFromGlobalData()
	{
		if (UserDataManager.Instance.MyBuildingList == null)
			return;

		for (int i = 0; i < MyDefaultBuildingScripts.Count; i++)
		{
			DefaultBuilding script = MyDefaultBuildingScripts[i];
			if (script == null)
				continue;
			if (BuildingManager.Instance != null)
			{
				BuildingManager.Instance.UnloadBuilding(script.gameObject, true);
			}
		}
		
		MyDefaultBuildingScripts.Clear();
		MyBarrackBuildingScripts.Clear();
		tempSizeList.Clear();
		UserDataManager.Instance.MyBuildObstacleList.elementVector.Clear();

		if (BuilderController.Instance != null)
			BuilderController.Instance.WorkingBuilderCount = 0;

		for (int i = 0; i < UserDataManager.Instance.MyBuildingList.elementVector.Count; i++)
		{
			WD_Struct.BuildingInfo kBDInfo = (WD_Struct.BuildingInfo)UserDataManager.Instance.MyBuildingList.elementVector[i];
			if (kBDInfo != null)
			{
				if (TableManager.GetBuildingBaseByTableIndex(kBDInfo.m_nBuildingIndex).BuildingCategory == WD_Define.BUILDING_CATEGORY.BC_ELIMINATION.ToString())
				{
					if (kBDInfo.m_eBuildingState == WD_Define.BUILDING_STATE.BS_DELETE && kBDInfo.m_nRemainBuildSec == 0) //빌딩타입이 BT_ELIMINATION 이고 상태가 BS_DELETE 이면 멋대로 이동 시키기 : 장애물
					{
						UserDataManager.Instance.MyBuildObstacleList.elementVector.Add(kBDInfo);
						float sizeTmp = (float)TableManager.GetBuildingResource(kBDInfo.m_nBuildingIndex).Building_Size;
						tempSizeList.Add(sizeTmp);
					}
					else
					{
						SettingLoadBuilding(kBDInfo, false);
					}
				}
				else
				{
					SettingLoadBuilding(kBDInfo, false);
				}
			}
		}

		int statueCount = 0;
		for (int i = 0; i < EntityMaster.Instance.UpdateEntities.size; i++)
		{
			StatueBuilding statue = EntityMaster.Instance.UpdateEntities[i] as StatueBuilding;
			if (statue ==  null)
				continue;
			if (statueCount < 3)
				statue.IsActive = true;

			statueCount++;
		}

		if (_BuildViewController != null)
			_BuildViewController.UpdateViewList();

		// 빌드메뉴에서 new마크도 갱신해줌
		if (TownMaster.Instance != null && TownMaster.Instance._BuildController != null && TownMaster.Instance._BuildController._BuildViewController != null)
			TownMaster.Instance._BuildController._BuildViewController.CheckNewBuildingIcon();

		if (TownMaster.Instance._BuffController != null)
			TownMaster.Instance._BuffController.CheckActiveBuff();
	}

	public void LoadingNPCFromGlobalData(bool bClearResidentWithDabi = false)
	{
		if (_TownMainViewController != null)
		{
			_TownMainViewController.ClearResident(bClearResidentWithDabi);
			_TownMainViewController.MakeResident();
			_TownMainViewController.UserDataSetting();
		}
	}

	public void RequestEliminationBuilding(List<float> SizeList)
	{
		List<Vector3> tempPosList2 = new List<Vector3>();
		var isSuccess = TileLayerHelper.Instance.GetRandomEmptyPos(SizeList, ref tempPosList2);
		if(isSuccess)
		{
			for (var i = 0; i < tempPosList2.Count; i++)
			{
				var INPos = tempPosList2[i];

				WD_Struct.NetFloatPos netPos = new WD_Struct.NetFloatPos();
				netPos.m_fPosX = INPos.x;
				netPos.m_fPosY = INPos.z;
				_TownMainViewController.ReqMoveObstacleBuilding(UserDataManager.Instance.GetUserDBKey(), UserDataManager.Instance.MyBuildObstacleList.elementVector[i].m_nBuildingDBKey, netPos);
			}
		}
	}
	
	public void OnCityHallClearChallenge()
	{
		if (MyDefaultBuildingScripts == null) 
			return;

		foreach (DefaultBuilding script in MyDefaultBuildingScripts)
		{
			if (script == null)
				continue;

			if (script.Type != WD_Define.BUILDING_TYPE.BT_CITYHALL)
				continue;
				
			if ((script is CityHallBuilding) == false)
				continue;

			(script as CityHallBuilding).MakeChallengeClearEffect();
		}
	}

	public void RemoveCityHallClearChallenge()
	{
		if (MyDefaultBuildingScripts == null)
			return;

		foreach (DefaultBuilding script in MyDefaultBuildingScripts)
		{
			if (script == null)
				continue;
		
			if (script.Type != WD_Define.BUILDING_TYPE.BT_CITYHALL)
				continue;
			
			if ((script is CityHallBuilding) == false)
				continue;

			(script as CityHallBuilding).RemoveChallengeClearEffect();
		}
	}

	public void OnWareHouseFull()
	{
		foreach (DefaultBuilding script in MyDefaultBuildingScripts)
		{
			if (script == null)
				continue;

			if (script.Type != WD_Define.BUILDING_TYPE.BT_STOREHOUSE)
				continue;

			if (script is StoreHouseBuilding == false)
				continue;

			if (script.gameObject == null)
				continue;

			(script as StoreHouseBuilding).MakeFullEffect();
		}
	}

	public bool IsExistBlackSmith()
	{
		foreach (DefaultBuilding script in MyDefaultBuildingScripts)
		{
			if (script.Type != WD_Define.BUILDING_TYPE.BT_BLACKSMITH)
				continue;

			return true;
		}
		return false;
	}

	public DefaultBuilding GetBlackSmithBuildingScript()
	{
		foreach (DefaultBuilding script in MyDefaultBuildingScripts)
		{
			if (script.Type != WD_Define.BUILDING_TYPE.BT_BLACKSMITH)
				continue;

			return script;
		}
		return null;
	}
	
	public bool IsExistGemMix()
	{
		foreach (DefaultBuilding script in MyDefaultBuildingScripts)
		{
			if (script.Type != WD_Define.BUILDING_TYPE.BT_GEMSTONEMIXSHOP)
				continue;

			return true;
		}
		return false;
	}
	
	public DefaultBuilding GetGemMixBuildingScript()
	{
		foreach (DefaultBuilding script in MyDefaultBuildingScripts)
		{
			if (script.Type != WD_Define.BUILDING_TYPE.BT_GEMSTONEMIXSHOP)
				continue;

			return script;
		}
		return null;
	}
	
	public DefaultBuilding GetNextBarrackBuildingScript(long DBKey)
	{
		for (int i = 0; i < MyBarrackBuildingScripts.Count; i++ )
		{
			if (MyBarrackBuildingScripts[i].DBKey == DBKey)
			{
				if (i + 1 == MyBarrackBuildingScripts.Count)
				{
					return MyBarrackBuildingScripts[0];
				}
				else
				{
					return MyBarrackBuildingScripts[i + 1];
				}
			}
		}
		return null;
	}
	
	public DefaultBuilding GetBarrackBuildingScript(int index) //index = 1부터 시작
	{
		if (index < 1 || index > MyBarrackBuildingScripts.Count)
			return null;

		return MyBarrackBuildingScripts[index - 1];
	}

	public int GetBarrackIndexForDBKey(long DBKey)
	{
		for (int i = 0; i < MyBarrackBuildingScripts.Count; i++)
		{
			if (MyBarrackBuildingScripts[i].DBKey == DBKey)
			{
				return i + 1;
			}
		}
		return 0;
	}

	public void SettingLoadBuilding(WD_Struct.BuildingInfo kBDInfo, bool bReloadObstacle)
	{
		var tableData = TableManager.GetBuildingBaseByTableIndex(kBDInfo.m_nBuildingIndex);
		if (tableData == null)
			return;

		if (kBDInfo.m_eBuildingState == WD_Define.BUILDING_STATE.BS_DELETE) //Delete 상태는 불러오면 안된다.
		{
			return;
		}

		var scriptOfBuilding = BuildingManager.Instance.InstantiateBuilding(kBDInfo.m_nBuildingIndex, kBDInfo.m_nBuildingDBKey, true);
		if (scriptOfBuilding != null)
		{
			scriptOfBuilding.SetPosition(TileLayerHelper.Instance.WorldNormalize(kBDInfo.m_stPos));
			scriptOfBuilding.TableIndex = kBDInfo.m_nBuildingIndex;
			scriptOfBuilding.UniqueKey = (int)kBDInfo.m_nBuildingDBKey;
			scriptOfBuilding.ChangeState(kBDInfo.m_eBuildingState);
			scriptOfBuilding.MirrorType = kBDInfo.m_eMirror;
			scriptOfBuilding.AlreadyBuildOn = false;
			scriptOfBuilding.Type = (WD_Define.BUILDING_TYPE)Enum.Parse(typeof(WD_Define.BUILDING_TYPE), tableData.BuildingType);
			scriptOfBuilding.Category = (WD_Define.BUILDING_CATEGORY)Enum.Parse(typeof(WD_Define.BUILDING_CATEGORY), tableData.BuildingCategory);
			scriptOfBuilding.CheckMirrorRotate();

			if (bReloadObstacle)
			{
				TileLayerHelper.Instance.ReloadObstacle(scriptOfBuilding, Vector3.zero);
			}
			
			if (kBDInfo.m_nRemainBuildSec == 0) //건설 중이 아님
			{
				if (kBDInfo.m_eBuildingState == WD_Define.BUILDING_STATE.BS_BUILD || kBDInfo.m_eBuildingState == WD_Define.BUILDING_STATE.BS_UPGRADE)
				{
					scriptOfBuilding.AlreadyBuildOn = false;
				}
				else if (kBDInfo.m_eBuildingState == WD_Define.BUILDING_STATE.BS_DESTROY)
				{
					var trapScript = scriptOfBuilding as GimmickBuilding;
					if (trapScript != null)
						trapScript.SetStateDestroy(kBDInfo.m_eBuildingState == WD_Define.BUILDING_STATE.BS_DESTROY);
				}
				else if (kBDInfo.m_eBuildingState == WD_Define.BUILDING_STATE.BS_REPAIR)
				{
					// 공격받고 있던 상태는 서버가 체력이 0인 상태로만 알기 때문에
					// 수리 요청을 보낸다.
					ReqBuildStateChange(GlobalData.Instance.m_MyDBKey, scriptOfBuilding.DBKey, scriptOfBuilding.gameObject);
				}
				else
				{
					scriptOfBuilding.AlreadyBuildOn = true;
				}
			}

			if (scriptOfBuilding.AlreadyBuildOn == false)
			{
				if (kBDInfo.m_eBuildingState == WD_Define.BUILDING_STATE.BS_BUILD)
					scriptOfBuilding.AlreadyConstruction(kBDInfo.m_nBuildingIndex, kBDInfo.m_nRemainBuildSec, kBDInfo.m_nTotalBuildSec);
				else if (kBDInfo.m_eBuildingState == WD_Define.BUILDING_STATE.BS_UPGRADE)
					scriptOfBuilding.AlreadyUpgrade(kBDInfo.m_nBuildingIndex, kBDInfo.m_nRemainBuildSec, kBDInfo.m_nTotalBuildSec);
			}

			//대장간 (DBKey를 받지 못하므로 캐릭터 인덱스로 대장간 작업중인지 확인)
			if (scriptOfBuilding is BlacksmithBuilding && scriptOfBuilding.BuildingState == WD_Define.BUILDING_STATE.BS_DEVELOP)
			{
#if UNITY_EDITOR
				if (Debug.isDebugBuild)
					Debug.Log("WD_Define.BUILDING_STATE.BS_DEVELOP 로딩");
#endif
				(scriptOfBuilding as BlacksmithBuilding).UpgradingSoldierIndex = kBDInfo.m_nObjectIndex;
				(scriptOfBuilding as BlacksmithBuilding).SettingLevelUpSoldier(kBDInfo.m_nRemainBuildSec, kBDInfo.m_nObjectIndex);
			}

			if (scriptOfBuilding is CollectBuilding) //자원
			{
				(scriptOfBuilding as CollectBuilding).IsStart = true;
			}
			
			if (scriptOfBuilding is ProductionBuilding) //생산 건물
			{
				(scriptOfBuilding as ProductionBuilding).ProductingStart(kBDInfo);
			}

			// MIRACLE CRYSTAL PRODUCE BUILDING .
			if (scriptOfBuilding is CrystalTempleBuilding)
			{
				(scriptOfBuilding as CrystalTempleBuilding).DevelopStart(kBDInfo);
			}

			scriptOfBuilding.Birth();
			MyDefaultBuildingScripts.Add(scriptOfBuilding);
			if (scriptOfBuilding.Type == WD_Define.BUILDING_TYPE.BT_BARRACKS)
			{
				MyBarrackBuildingScripts.Add(scriptOfBuilding);
			}



			if (_obstacleGroup != null)
				scriptOfBuilding.gameObject.transform.parent = _obstacleGroup.transform;

			// 동상의 경우 지은 당시 마신 정보저장된것으로 하기위함
			var statue = scriptOfBuilding as StatueBuilding;
			if (statue != null)
			{
				WD_Struct.HeroInfo baseHero = UserDataManager.Instance.GetAlterBuildingHeroInfoByDBKey(statue.DBKey);
				if (baseHero != null)
				{
					statue.StatueUnitIndex = baseHero.m_nUnitIndex;
					statue.StatueUnitLevel = baseHero.m_byLevel;
					statue.StatueUnitTranscendence = baseHero.m_byTranscendenceLevel;
					statue.StatueUnitGrade = baseHero.m_byGrade;
				}
				statue.RemakeStatueHero();
			}
		}

		if (TownMaster.Instance != null)
		{
			TownMaster.Instance.TownMainView.UserDataSetting();
			TownMaster.Instance.TownMenuView.UserDataSetting();
			// 동상 체크는 건물이 지어진 이후에 체크해야함
			TownMaster.Instance.TownMenuView.SpecialTeamObjChecker();
		}
	}
	
	public bool IsOnGUI()
	{
		if (TownMaster.Instance == null || TownMaster.Instance.IsLobbyViewing == true)
			return true;

		return (null != UICamera.hoveredObject || true == _beginPhaseUI);
	}
	
	private void OnTouchBegan(Vector3 pos)
	{
		mIsSent = false;

		if (IsOnGUI())
			return;

		if (TownMaster.Instance.TownMenuView._LandCamera.IsControllable == false)
			return;

		if (GlobalData.Instance.IsTownScene == false)
		{
			return;
		}

		if (TouchDispatcher.GetMaxTouchCount() >= 2)
			return;
		
		if (TownMaster.Instance.GetMode() == TownMaster.TOWN_MODE.BUILD)
			BeginObstacle(pos);
	}
	
	private float fMoveDelegateRunnableTime;
	private float fTouchableTime;
	public  void OnTouchMoved(Vector3 pos)
	{
		if (mStartClickBuildingMove == true) 
			return;

		if (GlobalData.Instance.IsTutorialPlaying && ! MainTutorial.Instance.IsEnableToMoveBuilding)
			return;

		if (IsOnGUI())
			return;

		if (SelectedObstacle == null || SelectedObstacle.collider == null)
			return;
		
		if (TownMaster.Instance.TownMenuView._LandCamera.IsControllable == false)
			return;

		if (GlobalData.Instance.IsTownScene == false)
		{
			return;
		}

		if (TouchDispatcher.GetMaxTouchCount() >= 2)
			return;

		if (SelectedObstacle.GetComponent<DefaultBuilding>().Category == WD_Define.BUILDING_CATEGORY.BC_ELIMINATION)
			return;

		if (Time.time < fMoveDelegateRunnableTime)
			return;
		
		fMoveDelegateRunnableTime = Time.time + 0.1f;

		if (TownMaster.Instance.GetMode() == TownMaster.TOWN_MODE.BUILD)
			MovedObstacle(pos);
	}
	
	private void OnTouchEnded(Vector3 pos)
	{
		if (mStartClickBuildingMove == true)
		{
			mStartClickBuildingMove = false;
			return;
		}
		if (IsOnGUI())
			return;
		
		if (GlobalData.Instance.IsTownScene == false)
		{	return;
		}
		
		if (TouchDispatcher.GetMaxTouchCount() >= 2)
			return;

		if (LandCamera.Instance.PanMoved == true)
			return;
		
		EndedObstacle(pos);
	}

	public void SetStartClickMoveButton(bool bFlag)
	{
		mStartClickBuildingMove = bFlag;
	}

	private void BeginObstacle(Vector3 pos)
	{
		if (null == SelectedObstacle || null == SelectedObstacle.collider)
			return;

		RaycastHit hitInfo;
		Ray Ray = CameraController.TargetCamera.ScreenPointToRay(pos);
		
		if (SelectedObstacle.collider.Raycast(Ray, out hitInfo, 10000)) 
		{
			_obstacleCollideOn = true;
			CameraController.Panable = false;
			MovedBuilding = false;
		}
		
		PathNode node = Pathfinder.Instance.Find(SelectedObstacle.transform.position);
		BeginNodeIndex = node.Index;
		BeginPos = node.Position;
		kStartPos = node.Position;
	}

	public void MovedObstacle(Vector3 pos)
	{
		if (false == _obstacleCollideOn)
			return;
		
		RaycastHit hitInfo;
		LayerMask mask = 1 << LayerMask.NameToLayer("BuildingMovable");
		Ray ray = CameraController.TargetCamera.ScreenPointToRay(pos);
		if (Physics.Raycast(ray, out hitInfo, 10000.0f, mask))
		{
			Vector3 normalizedPoint = hitInfo.point;
			if (TownMaster.Instance.GetMode() == TownMaster.TOWN_MODE.BUILD)
			{
				Vector3 newPos = _tileLayerHelper.WorldNormalize(normalizedPoint);
				newPos = newPos + _noZFightOffset;

				if (_SelectDefaultScript.GetPosition() != newPos)
				{
					if (MovedBuilding == false)
						MovedBuilding = true;

					newPos = TileLayerHelper.Instance.GetBuildablePos(newPos, _SelectDefaultScript.Size);
					_SelectDefaultScript.OwnerTransform.position = newPos;
					_BuildGuidePanel.transform.position = newPos;
					
					Vector3 towerAreaRangePos = _TownMainViewController._GamePlayViewController.SelectTowerAttackArea.transform.position;
					_TownMainViewController._GamePlayViewController.SelectTowerAttackArea.transform.position
						= new Vector3(newPos.x, towerAreaRangePos.y, newPos.z);
					_TownMainViewController._GamePlayViewController.SelectTowerAttackAreaMin.transform.position
						= new Vector3(newPos.x, towerAreaRangePos.y, newPos.z); 
					
					bool isOK = TownMaster.Instance.TownMainView.CheckCanBuildOKTile(_SelectDefaultScript.gameObject, false);
					_SelectDefaultScript.ChangeBottomType((isOK ? BuildingBottom.BottomType.Enable : BuildingBottom.BottomType.Disable));
					TileLayerHelper.Instance.ShowDisableArea(true, -1);
				}
			}
		}
	}

	public void MovedObstacle2(Vector3 pos, bool bNormalize = false)
	{
		if (TownMaster.Instance.GetMode() != TownMaster.TOWN_MODE.BUILD)
			return;
	
		if (_SelectDefaultScript == null)
			return;
			
		if(_SelectDefaultScript.Category == WD_Define.BUILDING_CATEGORY.BC_ELIMINATION)
			return;

		Vector3 newPos = _SelectDefaultScript.GetPosition() + pos;

		if (bNormalize)
			newPos = TileLayerHelper.Instance.WorldNormalize(newPos);

		if (_SelectDefaultScript.GetPosition() != newPos)
		{	
			if (MovedBuilding == false)
				MovedBuilding = true;

			newPos = TileLayerHelper.Instance.GetBuildablePos(newPos, _SelectDefaultScript.Size);
			_SelectDefaultScript.OwnerTransform.position = newPos;
			_BuildGuidePanel.transform.position = newPos;
					
			Vector3 towerAreaRangePos = _TownMainViewController._GamePlayViewController.SelectTowerAttackArea.transform.position;
			_TownMainViewController._GamePlayViewController.SelectTowerAttackArea.transform.position
				= new Vector3(newPos.x, towerAreaRangePos.y, newPos.z);
			_TownMainViewController._GamePlayViewController.SelectTowerAttackAreaMin.transform.position
				= new Vector3(newPos.x, towerAreaRangePos.y, newPos.z); 
					
				
			bool isOK = TownMaster.Instance.TownMainView.CheckCanBuildOKTile(_SelectDefaultScript.gameObject, false);
			if (bNormalize)
				_SelectDefaultScript.ChangeBottomType((isOK ? BuildingBottom.BottomType.Normal : BuildingBottom.BottomType.Disable));
			else
				_SelectDefaultScript.ChangeBottomType((isOK ? BuildingBottom.BottomType.Enable : BuildingBottom.BottomType.Disable));
				
			TileLayerHelper.Instance.ShowDisableArea(true, -1);
		}

		if (bNormalize && kStartPos != Vector3.zero)
		{
			TileLayerHelper.Instance.RecheckObstacle(_SelectDefaultScript, kStartPos);
			kStartPos = _SelectDefaultScript.GetPosition();
		}
	}

	public void ReqSendMoveBuilding(DefaultBuilding kBuilding = null, bool bUseAck = true)
	{
		if (mIsSent == true)
			return;

		mIsSent = true;

		if (kBuilding == null)
			kBuilding = _SelectDefaultScript; 

		if (kBuilding != null)
		{
			WD_Struct.BuildingInfo kInfo = UserDataManager.Instance.GetBuildingInfoByDBKey(kBuilding.DBKey);
			if (kInfo == null)
			{
				return;
			}

			if(kInfo.m_stPos.m_fPosX != kBuilding.GetPosition().x || kInfo.m_stPos.m_fPosY != kBuilding.GetPosition().z || kInfo.m_eMirror != kBuilding.MirrorType)
			{
				if (TownMaster.Instance.TownMainView.CheckCanBuildOKTile(kBuilding.gameObject, false) == true)
				{
					WD_Struct.NetFloatPos netPos = new WD_Struct.NetFloatPos();
					TileLayerHelper.Instance.MakeNetPos(kBuilding.GetPosition(), ref netPos, true);
					_TownMainViewController.ReqMoveBuilding(UserDataManager.Instance.GetUserDBKey(), kBuilding, netPos);
				}
			}

			MovedBuilding = false;
		}
	}
	
	private void EndedObstacle(Vector3 pos)
	{
		_obstacleCollideOn = false;
		CameraController.Panable = true;
		
		if (RebuildUIViewController.Instance.m_eRebuildType == RebuildUIViewController.RebuildType.Total)
		{
			return;
		}
		
		if (SelectedObstacle != null)
		{
			PathNode node = Pathfinder.Instance.Find(SelectedObstacle.transform.position);
			if (node.Index != BeginNodeIndex && BeginNodeIndex >= 0)
			{
				// 이전에 벗어났던 영역에서 다시 Recheck 로직을 만드는 것을 방지하기 위함
				BeginNodeIndex = -1;
			}

			DefaultBuilding curBuildingScript = SelectedObstacle.GetComponent<DefaultBuilding>();
			if (curBuildingScript != null)
			{
				if (curBuildingScript.IsEnableToPlace == false && TownMaster.Instance != null) //건물 배치 불가능이면 나간다.
				{
					TownMaster.Instance.TownMainView._GamePlayViewController.OffAllBuildingMenu(false, false, false, false);
				}

				WD_Struct.BuildingInfo kInfo = UserDataManager.Instance.GetBuildingInfoByDBKey(curBuildingScript.DBKey);
				if (kInfo != null)
				{
					if (kInfo.m_stPos.m_fPosX != curBuildingScript.GetPosition().x || kInfo.m_stPos.m_fPosY != curBuildingScript.GetPosition().z || kInfo.m_eMirror != curBuildingScript.MirrorType)
					{
						WD_Struct.NetFloatPos netPos = new WD_Struct.NetFloatPos();

						if (TownMaster.Instance.TownMainView.CheckCanBuildOKTile(curBuildingScript.gameObject, false) == true)
						{
							RebuildUIViewController.Instance.NowExistBadPosBuilding = false;
							TileLayerHelper.Instance.MakeNetPos(curBuildingScript.GetPosition(), ref netPos, true);
							ReqSendMoveBuilding(curBuildingScript);
							TileLayerHelper.Instance.ShowDisableArea(true, 2);
						}
						else
						{
							RebuildUIViewController.Instance.NowExistBadPosBuilding = true;
						}
					}
				}

				if (BeginPos != Vector3.zero && BeginPos != curBuildingScript.GetPosition())
				{
					TileLayerHelper.Instance.Recheck(null, BeginPos, curBuildingScript.Size);
				}
			}
			BeginPos = Vector3.zero;
		}
		
		if (SelectedObstacle != null)
		{
			DefaultBuilding szScript = SelectedObstacle.GetComponent<DefaultBuilding>();
			if (szScript != null)
			{
				if (OriginalBuildInfo.Position != Vector3.zero)
				{
					Pathfinder.Instance.Recheck(null, OriginalBuildInfo.Position, szScript.Size);
				}
				_tileLayerHelper.ReloadObstacle(szScript, Vector3.zero);
				szScript.ChangeColliderToOriginSize();
			}
		}
	}
	
	public void SetSelectBuilding(GameObject target, Vector3 kTouchPosition)
	{
		if (RebuildUIViewController.Instance.m_eRebuildType == RebuildUIViewController.RebuildType.Total && RebuildUIViewController.Instance.IsSelectTarget)
		{
			RebuildUIViewController.Instance.AddBuilding(target.GetComponent<DefaultBuilding>(), false);
		}
		else
		{
			bool showMovingArrows = true;
			SelectedObstacle = target;
			if (SelectedObstacle != null && SelectedObstacle.GetComponent<DefaultBuilding>().Category == WD_Define.BUILDING_CATEGORY.BC_ELIMINATION)
			{
				showMovingArrows = false;
			}
		
			TownMaster.Instance.ShowMoveBuldingArrows(showMovingArrows);
		}
	}

	public void SetBuildMode(GameObject target)
	{
		TownMaster.Instance.ChangeTownMode(TownMaster.TOWN_MODE.BUILD);
		if (TownMaster.Instance != null)
		{
			TownMaster.Instance.OffBuildingIcons();
		}

		TownMaster.Instance._SolidTimeAlretView.SetLayer_Hide();
		SelectedObstacle = target;
		Vector3 selectPoint = GetScreenCenterPosition();

		var szScript = SelectedObstacle.GetComponent<DefaultBuilding>();
		if (GlobalData.Instance.IsTutorialPlaying && MainTutorial.Instance.BuildingMakePos != Vector3.zero)
		{
			selectPoint = MainTutorial.Instance.BuildingMakePos;
		}
		selectPoint = TileLayerHelper.Instance.WorldNormalize(selectPoint);

		szScript.transform.position = TileLayerHelper.Instance.GetNearEmptyPos(selectPoint, szScript.Size, true, false, false, true, false); 
		_tileLayerHelper.ReloadObstacle(szScript, Vector3.zero);

		szScript.OffBuildGuidePanel();

		CameraController.ScrollSmooth(szScript.GetPosition(), 1.0f, false, LandCamera.ScrollRangeType.RangeNone, false);
		
		if (GlobalData.Instance.IsTutorialPlaying)
			CameraController.ChangeZoomSmooth(15f, 1f);
		
		Vector3 newPos = SelectedObstacle.transform.position;
		newPos.y += 0.03f;

		_BuildGuidePanel.transform.position = newPos;
		_BuildGuidePanel.gameObject.SetActive(true);
		

		_BuildGuidePanel.GetComponent<BuildGuidePanelController>().SettingPanelSize(szScript.Size, szScript.Size);

		if (TownMaster.Instance.GetMode() == TownMaster.TOWN_MODE.BUILD)
		{
			bool isOK = TownMaster.Instance.TownMainView.CheckCanBuildOKTile(_SelectDefaultScript.gameObject, false);
			_SelectDefaultScript.ChangeBottomType((isOK ? BuildingBottom.BottomType.Enable : BuildingBottom.BottomType.Disable));
		}
	}

	public void SetRemodelingMode(GameObject target)
	{
		TownMaster.Instance.ChangeTownMode(TownMaster.TOWN_MODE.REMODELING);
		if (TownMaster.Instance != null)
		{
			TownMaster.Instance.OffBuildingIcons();
		}
		SelectedObstacle = target;
		
		Vector3 newPos = SelectedObstacle.transform.position;
		newPos.y += 0.03f;

		_BuildGuidePanel.transform.position = newPos;
	}
	
	public void SetViewMode()
	{
		TownMaster.Instance.ChangeTownMode(TownMaster.TOWN_MODE.VIEW);
		if (TownMaster.Instance != null)
		{
			TownMaster.Instance.OnBuildingIcons();
		}
		TownMaster.Instance._SolidTimeAlretView.SetLayer_GUI();
		
		CameraController.Panable = true;
		
		_BuildGuidePanel.gameObject.SetActive(false);

		SelectedObstacle = null;
		_obstacleCollideOn = false;
	}
	
	public Vector3 GetScreenCenterPosition()
	{
		RaycastHit hitInfo;
		Ray ray = CameraController.TargetCamera.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0));
		LayerMask mask = 1 << LayerMask.NameToLayer("Field");
		
		if (Physics.Raycast(ray, out hitInfo, 10000.0f, mask))
		{
			return hitInfo.point + _noZFightOffset;
		}
		return Vector3.zero;
	}

	public Vector3 GetScreenCenterPositionWithTileLayerNormalize()
	{
		Vector3 pos = GetScreenCenterPosition();
		pos.y = 0;
		return _tileLayerHelper.WorldNormalize(pos + _noZFightOffset);
	}
	
	public void DestroyObstacle(GameObject TargetBuilding)
	{
		BuildingEffect meEffect = TargetBuilding.GetComponent<BuildingEffect>();
		if (meEffect != null) meEffect.OnDead();

		TargetBuilding.GetComponent<DefaultBuilding>().SetCurHP(0);
		BuildingManager.Instance.UnloadBuilding(TargetBuilding, true);

		_BuildGuidePanel.gameObject.SetActive(false);
	}

	public void DestroySelectedObstacle()
	{
		if (_selectedObstacle == null)
			return;

		if (_selectedObstacle.GetComponent<ProductionBuilding>() != null) //유닛생산용
		{
			_selectedObstacle.GetComponent<ProductionBuilding>().ProductBehavior.RemoveInst();
		}
		
		if (_selectedObstacle.GetComponent<CollectBuilding>() != null) //리소스생산용
		{
			_selectedObstacle.GetComponent<CollectBuilding>().ProductBehavior.RemoveInst();
		}

		if (_selectedObstacle.GetComponent<StatueBuilding>() != null)
		{
			TownMaster.Instance.TownMainView.EraseResidentByIndex(_selectedObstacle.GetComponent<StatueBuilding>().HeroIndex);
		}
		
		TileLayerHelper.Instance.Recheck(null, _selectedObstacle.transform.position, _selectedObstacle.GetComponent<DefaultBuilding>().Size);
		TileLayerHelper.Instance.RemoveObstacle(_selectedObstacle.GetComponent<DefaultBuilding>());
		BuildingManager.Instance.UnloadBuilding(_selectedObstacle, true);
		
		SelectedObstacle = null;

		_BuildGuidePanel.gameObject.SetActive(false);
	}
	
	public GameObject InstantiateObstacle(int indexOfObstacle)
	{
		GameObject prefab = BuildingManager.Instance.GetPrefabByIndex(indexOfObstacle);
		if(null == prefab)
			return null;

		GameObject szInstance = UnityEngine.Object.Instantiate(prefab) as GameObject;
		szInstance.name = prefab.name;
		szInstance.transform.position = GetScreenCenterPositionWithTileLayerNormalize();
		szInstance.transform.parent = _obstacleGroup.transform;

		return szInstance;
	}

	public GameObject InstantiateByIndexObstacleOriginal(int selectbuildingIndex)
	{
		GameObject prefab = BuildingManager.Instance.GetPrefabByIndex(selectbuildingIndex);
		if(null == prefab)
			return null;

		GameObject szInstance = UnityEngine.Object.Instantiate(prefab) as GameObject;
		szInstance.GetComponent<DefaultBuilding>().TableIndex = selectbuildingIndex;
		szInstance.name = prefab.name;
		szInstance.transform.position = GetScreenCenterPositionWithTileLayerNormalize();
		szInstance.transform.parent = _obstacleGroup.transform;
		szInstance.GetComponent<DefaultBuilding>().Birth();

		return szInstance;
	}
	
	public GameObject InstantiateByIndexObstacle(int selectbuildingIndex)
	{
		// 맵에 올리기
		GameObject prefab = BuildingManager.Instance.GetPrefabByIndex(selectbuildingIndex);
		if(null == prefab)
			return null;

		GameObject szInstance = UnityEngine.Object.Instantiate(prefab) as GameObject;
		szInstance.GetComponent<DefaultBuilding>().TableIndex = selectbuildingIndex;
		szInstance.name = prefab.name;
		szInstance.transform.position = GetScreenCenterPositionWithTileLayerNormalize();
		szInstance.transform.parent = _obstacleGroup.transform;
		szInstance.GetComponent<DefaultBuilding>().Birth();

		return szInstance;
	}

	public void AddMyBuildingList(WD_Struct.BuildingInfo Building)
	{
		foreach (WD_Struct.BuildingInfo info in UserDataManager.Instance.MyBuildingList.elementVector)
		{
			if (info.m_nBuildingDBKey == Building.m_nBuildingDBKey)
			{
				info.CopyFrom(Building);
				return;
			}
		
		}

		UserDataManager.Instance.MyBuildingList.elementVector.Add(Building);
	}

	public void UpdateMyBuildingList(WD_Struct.BuildingInfo Building)
	{
		bool find = false;
		WD_Struct.BuildingInfo findelement = new WD_Struct.BuildingInfo();
		foreach (WD_Struct.BuildingInfo info in UserDataManager.Instance.MyBuildingList.elementVector)
		{
			if (info.m_nBuildingDBKey == Building.m_nBuildingDBKey)
			{
				find = true;
				findelement = info;
				break;
			}

		}
		if (find)
		{
			findelement.CopyFrom(Building);
		}
	}

	public void AddMyDefaultBuildingScripts(DefaultBuilding _Building)
	{
		foreach (DefaultBuilding info in MyDefaultBuildingScripts)
		{
			if (info.DBKey == _Building.DBKey)
			{
				UpdateMyDefaultBuildingScripts(_Building);
				return;
			}

		}

		MyDefaultBuildingScripts.Add(_Building);
		if (_Building.Type == WD_Define.BUILDING_TYPE.BT_BARRACKS)
		{
			MyBarrackBuildingScripts.Add(_Building);
		}
	}

	public void UpdateMyDefaultBuildingScripts(DefaultBuilding _Building)
	{
		bool find = false;
		DefaultBuilding findelement = null;
		foreach (DefaultBuilding info in MyDefaultBuildingScripts)
		{
			if (info.DBKey == _Building.DBKey)
			{
				find = true;
				findelement = info;
				break;
			}

		}
		if (find)
		{
			findelement = _Building;
		}
		
		find = false;
		DefaultBuilding findelement2 = null;
		foreach (DefaultBuilding info in MyBarrackBuildingScripts)
		{
			if (info.DBKey == _Building.DBKey)
			{
				find = true;
				findelement2 = info;
				break;
			}

		}
		if (find)
		{
			findelement2 = _Building;
		}
	}
	
	public void DeleteMyDefaultBuildingScripts(DefaultBuilding _Buiding)
	{
		int Count = MyDefaultBuildingScripts.Count;
		for (int i = Count - 1; i >= 0; --i) 
		{
			if (MyDefaultBuildingScripts[i].DBKey == _Buiding.DBKey)
			{
				MyDefaultBuildingScripts.Remove(MyDefaultBuildingScripts[i]);
				if (_Buiding.Type == WD_Define.BUILDING_TYPE.BT_BARRACKS)
				{
					MyBarrackBuildingScripts.Remove(_Buiding);
				}
			}
		}
	}
	
	public void RemoveMyBuildingList(long BuildingDBKey)
	{
		if (MyDefaultBuildingScripts != null)
		{
			int Count = MyDefaultBuildingScripts.Count;
			for (int i = Count - 1; i >= 0; --i)
			{
				if (MyDefaultBuildingScripts[i] != null)
				{
					if (MyDefaultBuildingScripts[i].DBKey == BuildingDBKey)
					{
						MyDefaultBuildingScripts.RemoveAt(i);
					}
				}
			}
		}
		if (MyBarrackBuildingScripts != null)
		{
			int Count = MyBarrackBuildingScripts.Count;
			for (int i = Count - 1; i >= 0; --i)
			{
				if (MyBarrackBuildingScripts[i] != null)
				{
					if (MyBarrackBuildingScripts[i].DBKey == BuildingDBKey)
					{
						MyBarrackBuildingScripts.RemoveAt(i);
					}
				}
			}
		}

		if (UserDataManager.Instance.MyBuildingList != null)
		{
			WD_Struct.BuildingInfo targetInfo = UserDataManager.Instance.MyBuildingList.elementVector.Find(x => x.m_nBuildingDBKey == BuildingDBKey);
			if (targetInfo != null)
			{
				UserDataManager.Instance.MyBuildingList.elementVector.Remove(targetInfo);
			}
		}
	}
	
	
	
	public void ReqBuildingList(long UserDBKey, bool Update, bool ReRequest = false, bool ReloadObstacles = false)
	{
		AsyncSocketBase.Send_Process sendProcess = delegate (AsyncSocketBase.Recv_Process recv_proc) {
			WD_ProtocolTown.CGS_BUILDING_LIST_REQ req = WD_ProtocolTown.CGS_BUILDING_LIST_REQ.CreateInstance();

			if (ReRequest) {
				req.m_byContinue = 1;
			} else {
				req.m_byContinue = 0;
			}

			AsyncSocket.Instance.Send(req, recv_proc);
		};
		AsyncSocketBase.Recv_Process recvProcess = delegate (object protocol) {
			ReaL.Protocol rev_Protocol = (ReaL.Protocol)protocol;

			if (rev_Protocol.repository_id() == "WD_ProtocolTown.GSC_BUILDING_LIST_ACK") {
				WD_ProtocolTown.GSC_BUILDING_LIST_ACK protocol_packet = rev_Protocol as WD_ProtocolTown.GSC_BUILDING_LIST_ACK;

				if (protocol_packet != null) {
					if (protocol_packet.m_byContinue == 1) {
						if (ReRequest) {
							for (int i = 0; i < protocol_packet.m_UserBuildingList.elementVector.Count; i++) {
								UserDataManager.Instance.MyBuildingList.elementVector.Add((WD_Struct.BuildingInfo)protocol_packet.m_UserBuildingList.elementVector[i]);
							}
						} else {
							UserDataManager.Instance.MyBuildingList = null;
							UserDataManager.Instance.MyBuildingList = protocol_packet.m_UserBuildingList;
						}
						ReqBuildingList(UserDBKey, Update, true);
						return;
					} else {
						if (ReRequest) {
							for (int i = 0; i < protocol_packet.m_UserBuildingList.elementVector.Count; i++) {
								WD_Struct.BuildingInfo buildinginfo = (WD_Struct.BuildingInfo)protocol_packet.m_UserBuildingList.elementVector[i];
								UserDataManager.Instance.MyBuildingList.elementVector.Add(buildinginfo);
							}
						} else {
							UserDataManager.Instance.MyBuildingList = null;
							UserDataManager.Instance.MyBuildingList = protocol_packet.m_UserBuildingList;
						}

						if (Update) { //빌딩들 전체가 업데이트가 되면 아래 함수 콜한다. 지금처럼 빌딩 한개 짓고나서 전체 업데이트 하는 경우는 Update false
							MyStartBuildingCount = UserDataManager.Instance.MyBuildingList.elementVector.Count;
							QuestManager.Instance.CheckAllQuestCondition(WD_Define.QUEST_CONDITION.QT_MAX, 0, 0);
						} else {
							MyStartBuildingCount = UserDataManager.Instance.MyBuildingList.elementVector.Count;
							QuestManager.Instance.CheckAllQuestCondition(WD_Define.QUEST_CONDITION.QT_MAX, 0, 0);
							
							if (UserDataManager.Instance.MyBuildingList != null) {
								LoadingBuildingFromGlobalData();
								
								if (ReloadObstacles)
									TileLayerHelper.Instance.ReloadObstacles(false, true);
								
								LoadingNPCFromGlobalData();
							}

							ReqResourceBuildingList(UserDataManager.Instance.GetUserDBKey());

							if (TownMaster.Instance != null) {
								TownMaster.Instance.TownMenuView.SetBuilderCount();
								TownMaster.Instance.ReflashUserDataView();
							}
						}
					}
				}
				
				if (_TownMainViewController != null)
					_TownMainViewController.UserDataSetting();
			}

			if (rev_Protocol.repository_id() == "WD_ProtocolTown.GSC_BUILDING_LIST_NAK") {
				WD_ProtocolTown.GSC_BUILDING_LIST_NAK protocol_packet = rev_Protocol as WD_ProtocolTown.GSC_BUILDING_LIST_NAK;
				if (TownMaster.Instance != null) {
					TownMaster.Instance.DetectTownError(protocol_packet.m_wErrorCode, "WD_ProtocolTown");
				}

				if (NetBattleData.Instance != null) {
					// Pvp 배틀입장시 건물불러오기에서 팅겨서 이동하였을 경우 NetbattleData를 다시 초기화 해야함 
					NetBattleData.Instance.Release();
				}
				if(ObjectManager.Instance!=null)
					ObjectManager.Instance.ShowPopupGoToLogin (TableManager.GetETCString(350002498), TableManager.GetETCString(350002502), false);
			} 
		};
		AsyncSocketBase.Error_Process errorProcess = delegate (System.Exception error) {
		};

		AsyncSocket.Instance.AsyncProcess(sendProcess, recvProcess, errorProcess);
	}

	public void UpgradingCompleteAccept(GameObject btn) //회수 할 건물의 타운버튼
	{
		CompleteBtnView kView = btn.gameObject.transform.parent.parent.GetComponent<CompleteBtnView>();
		if (kView != null)
		{
			ReqBuildStateChange(GlobalData.Instance.m_MyDBKey, kView.BuildingDBKey, kView.BuildingOBJ);
		}
	}
	
	public void CloseBuildingMenuSelf(long SelectDBKey)
	{
		if (TownMaster.Instance != null && TownMaster.Instance._BuildController != null && TownMaster.Instance._BuildController._selectedObstacle != null)
		{
			DefaultBuilding targets = TownMaster.Instance._BuildController._selectedObstacle.GetComponent<DefaultBuilding>();
			if (targets != null)
			{
				if (targets.DBKey == SelectDBKey)
				{
					_TownMainViewController._GamePlayViewController.OffAllBuildingMenu(true, true, true, false);
				}
			}
		}
	}

	public void UserLevelSet(WD_Struct.UserLevelInfo _UserLevelInfo)
	{
		if(TownMaster.Instance == null || TownMaster.Instance._PopupViewController == null)
			return;

		UserDataManager.Instance.SetMyDataInfo(_UserLevelInfo);
		TownMaster.Instance.ReflashUserDataView();

		short resultLevel = TableManager.GetUserLevelByExp(UserDataManager.Instance.MyDataInfo.m_nExp);
		if(UserDataManager.Instance.MyDataInfo.m_wLevel < resultLevel)
		{	TownMaster.Instance._PopupViewController.IsUserLevelUpViewReady = true;
		}
	}

	public void ProcessUpgradeBuilding(DefaultBuilding SelectDefaultBuilding, long BuildingDBKey, WD_Struct.BuildingInfo _BuildingInfo, GameObject BuildingObj, WD_Struct.UserLevelInfo _UserLevelInfo, WD_Struct.UserPointInfo _UserPointInfo, bool IsDestroy = false)
	{
		int tUpResultExp = _UserLevelInfo.m_nExp - UserDataManager.Instance.GetExp();
		int tUpGold = _UserPointInfo.m_nTotalGold - UserDataManager.Instance.GetGold(true);
		int tUpMana = _UserPointInfo.m_nTotalMana - UserDataManager.Instance.GetManaStone(true);
		int tUpSoul = _UserPointInfo.m_nTotalSoul - UserDataManager.Instance.GetSoul(true);

		PjwdLogUtility.Building_LevelUp_End(BuildingDBKey, _BuildingInfo.m_nBuildingIndex, TableManager.GetBuildingLevel(_BuildingInfo.m_nBuildingIndex), tUpResultExp);

		if (TownMaster.Instance.TownMainView != null && TownMaster.Instance.TownMainView._GamePlayViewController != null && TownMaster.Instance.TownMainView._GamePlayViewController.SelectDefaultBuildingScript != null &&
			TownMaster.Instance.TownMainView._GamePlayViewController.SelectDefaultBuildingScript.DBKey == SelectDefaultBuilding.DBKey)
		{
			TownMaster.Instance.TownMainView.CloseUseCashWindow();
		}

		UserDataManager.Instance.SetMyDataInfo(_UserLevelInfo);
		TownMaster.Instance.ReflashUserDataView();

		
		if(SelectDefaultBuilding.Type == WD_Define.BUILDING_TYPE.BT_CITYHALL) //시청은 마을컨트롤러에서 동작시킨다. 
		{
			TownMaster.Instance._BuildController.RemoveCityHallClearChallenge();
			UserLevelSet(_UserLevelInfo);

			if (!GlobalData.Instance.IsTutorialPlaying && !TalkBoxManager.Instance.IsPlaying) //튜토리얼 중엔 시청 레벨업 팝업을 별도로 보여줌
			{
				if (TownMaster.Instance._PopupViewController != null)
				{
					TownMaster.Instance._PopupViewController._CityHallLevelUpView.SettingView(_BuildingInfo, _UserLevelInfo);

					TownMaster.Instance._PopupViewController.IsCityHallLevelupViewReady = true;
				}
			}
			else
			{
				CityHallLevelUpView.ReserveShowAfterTutorial = true;
			}

			TownMaster.Instance.CheckChallengeClear();
		}
		
		if (SelectDefaultBuilding.Type == WD_Define.BUILDING_TYPE.BT_GOLDMINE && tUpGold > 0)
		{
			QuestManager.Instance.CheckAllQuestCondition(
				WD_Define.QUEST_CONDITION.QT_GOLD_GETMINE_AMOUNT, 0, tUpGold);
		}

		if (SelectDefaultBuilding.Type == WD_Define.BUILDING_TYPE.BT_CRYSTALMINE && tUpMana > 0)
		{
			QuestManager.Instance.CheckAllQuestCondition(
				WD_Define.QUEST_CONDITION.QT_MANASTONE_GETMINE_AMOUNT, 0, tUpMana);
		}

		if (SelectDefaultBuilding.Type == WD_Define.BUILDING_TYPE.BT_STATUEOFEARTHGODDESS && tUpSoul > 0)
		{
			QuestManager.Instance.CheckAllQuestCondition(
				WD_Define.QUEST_CONDITION.QT_SOUL_GETMINE_AMOUNT, 0, tUpSoul);
		}

		EntityMaster.Instance.RemoveEntity(SelectDefaultBuilding, false);
		RemoveMyBuildingList(SelectDefaultBuilding.DBKey);

		SelectDefaultBuilding.ConstructionBehavior.CompleteBuildOK();
		SelectDefaultBuilding.CreateChangeEndObject();
		SelectDefaultBuilding.ChangeUpgradeBuilding(_BuildingInfo, BuildingObj, IsDestroy); //DBKey를 여기서 SelectDefaultBuilding.DBKey = _BuildingInfo.m_nBuildingDBKey;로 바꿔준다
		SelectDefaultBuilding.OnCompleteUpgrade();

		QuestManager.Instance.CheckAllQuestCondition(
			WD_Define.QUEST_CONDITION.QT_BUILDING_LEVEL_AMOUNT,
			_BuildingInfo.m_nBuildingIndex, 1);

		QuestManager.Instance.CheckAllQuestCondition(
			WD_Define.QUEST_CONDITION.QT_ALLBUILDINGLEVEL, 0, 1);
		
		TileLayerHelper.Instance.ShowPlacementArea(false, false);
	}

	public void ProcessBuildBuilding(DefaultBuilding SelectDefaultBuilding, WD_Struct.BuildingInfo _BuildingInfo, long BuildingDBKey, WD_Struct.UserLevelInfo _UserLevelInfo) 
	{
		int tUpResultExp = _UserLevelInfo.m_nExp - UserDataManager.Instance.GetExp();

		PjwdLogUtility.Building_End(BuildingDBKey, SelectDefaultBuilding.TableIndex, tUpResultExp);

		SelectDefaultBuilding.ConstructionBehavior.CompleteBuildOK();
		
		SelectDefaultBuilding.ChangeState(WD_Define.BUILDING_STATE.BS_IDLE);

		if ((SelectDefaultBuilding.Type == WD_Define.BUILDING_TYPE.BT_CRYSTALMINE ||
			 SelectDefaultBuilding.Type == WD_Define.BUILDING_TYPE.BT_GOLDMINE ||
			 SelectDefaultBuilding.Type == WD_Define.BUILDING_TYPE.BT_STATUEOFEARTHGODDESS))
		{
			CollectBuilding tCollectBuilding = SelectDefaultBuilding.gameObject.GetComponent<CollectBuilding>();
			if (tCollectBuilding != null) 
			{
				tCollectBuilding.RealMakeBuildingTime = Time.time;
				tCollectBuilding.AccumulateTime = 0;
				if (TownMaster.Instance._BuffController.IsBoosterBuffOn)
				{
					tCollectBuilding.OnBuffEffect();
				}
			}
		}
		if (SelectDefaultBuilding.Type == WD_Define.BUILDING_TYPE.BT_GIMMICK &&
		    SelectDefaultBuilding as GimmickBuilding)
		{
			(SelectDefaultBuilding as GimmickBuilding).BuildingState = WD_Define.BUILDING_STATE.BS_IDLE;
			GimmickBuilding tTrap = SelectDefaultBuilding as GimmickBuilding;
			if (tTrap != null)
			{
				tTrap.SetStateDestroy(false);
			}
		}

		AddMyBuildingList(_BuildingInfo);
		AddMyDefaultBuildingScripts(SelectDefaultBuilding);
		EntityMaster.Instance.AddEntity(SelectDefaultBuilding);
		StartCoroutine(CheckChangeBuilding(SelectDefaultBuilding));



		QuestManager.Instance.CheckAllQuestCondition(
			WD_Define.QUEST_CONDITION.QT_BUILDING_LEVEL_AMOUNT,
			_BuildingInfo.m_nBuildingIndex, 0);
	}
	
	public void CheckBarracksCanWork()
	{
		if (GlobalData.Instance.IsTutorialPlaying)
			return;
		
		for (int i = 0; i < MyBarrackBuildingScripts.Count; i++)
		{
			if (MyBarrackBuildingScripts[i].BuildingState == WD_Define.BUILDING_STATE.BS_IDLE)
			{
				if (TownMaster.Instance.IsFullSoldierPopulation() == false)
				{
					(MyBarrackBuildingScripts[i] as ProductionBuilding).MakeBuildingCanWork();
					if ((MyBarrackBuildingScripts[i] as ProductionBuilding).BuildingNoticeInst != null)
						Destroy((MyBarrackBuildingScripts[i] as ProductionBuilding).BuildingNoticeInst);
				}
				else
				{
					(MyBarrackBuildingScripts[i] as ProductionBuilding).MakeBuildingNotice();
					if ((MyBarrackBuildingScripts[i] as ProductionBuilding).BuildingCanWorkInst != null)
						Destroy((MyBarrackBuildingScripts[i] as ProductionBuilding).BuildingCanWorkInst);
				}
			}
			else
			{
				if ((MyBarrackBuildingScripts[i] as ProductionBuilding).BuildingNoticeInst != null)
					Destroy((MyBarrackBuildingScripts[i] as ProductionBuilding).BuildingNoticeInst);

				if ((MyBarrackBuildingScripts[i] as ProductionBuilding).BuildingCanWorkInst != null)
					Destroy((MyBarrackBuildingScripts[i] as ProductionBuilding).BuildingCanWorkInst);
			}
		}
	}
	
	public void ReqBuildStateChange(long UserDBKey, long BuildingDBKey, GameObject BuildingObj)
	{
		if (AsyncSocket.Instance.IsConnected() == false)
			return;

		if (GlobalData.Instance.IsConnectedServer == false)
		{
#if UNITY_EDITOR
			if (Debug.isDebugBuild)
				Debug.Log("Disconnected Server.");
#endif
			return;
		}

		if (TownMaster.Instance == null || BuildingObj == null)
		{
#if UNITY_EDITOR
			if (Debug.isDebugBuild)
				Debug.Log("TownMaster.Instance == null || BuildingObj == null");
#endif
			return;
		}

		if (BeforeRequestBuildingDBKey == BuildingDBKey && ((Time.realtimeSinceStartup - BeforeRequestTime) < 1.0f))
		{
#if UNITY_EDITOR
			if (Debug.isDebugBuild)
				Debug.Log("BuildingDBKey 같고 1초 이내. 블락.-" + (Time.realtimeSinceStartup - BeforeRequestTime));
#endif
			return;
		}
		BeforeRequestBuildingDBKey = BuildingDBKey;
		BeforeRequestTime = Time.realtimeSinceStartup;


		DefaultBuilding SelectDefaultBuilding = BuildingObj.GetComponent<DefaultBuilding>();
		if (SelectDefaultBuilding == null)
		{
#if UNITY_EDITOR
			if (Debug.isDebugBuild)
				Debug.Log("SelectDefaultBuilding == null");
#endif
			return;
		}
		
		PreBuildingState = SelectDefaultBuilding.BuildingState;
		if (PreBuildingState == WD_Define.BUILDING_STATE.BS_IDLE)
		{
#if UNITY_EDITOR
			if (Debug.isDebugBuild)
				Debug.Log("PreBuildingState == WD_Define.BUILDING_STATE.BS_IDLE");
#endif
			return;
		}

		//건물 옮기고 있던 거 있으면
		RebuildUIViewController.Instance.RestoreMovingBuilding();

		AsyncSocketBase.Send_Process sendProcess = delegate (AsyncSocketBase.Recv_Process recv_proc) {
			WD_ProtocolTown.CGS_BUILDING_STATE_CHANGE_REQ req = WD_ProtocolTown.CGS_BUILDING_STATE_CHANGE_REQ.CreateInstance();
			req.m_nBuildingDBKey = BuildingDBKey;
#if UNITY_EDITOR
			if (Debug.isDebugBuild)
				Debug.LogError(string.Format("#####################CGS_BUILDING_STATE_CHANGE_REQ ************test BuildID = {0}", BuildingDBKey) + "   " +  Time.realtimeSinceStartup);
			if(Debug.isDebugBuild)
				Debug.Log("GlobalData.Instance.m_MyDBKey) " + GlobalData.Instance.m_MyDBKey);
#endif
			TownMaster.Instance.TownMainView.CloseUseCashWindow();
			TownMaster.Instance.OnInputBlock();
			AsyncSocket.Instance.Send(req, recv_proc);
		};
		AsyncSocketBase.Recv_Process recvProcess = delegate (object protocol) {
			ReaL.Protocol rev_Protocol = (ReaL.Protocol)protocol;

			if (rev_Protocol.repository_id() == "WD_ProtocolTown.GSC_BUILDING_STATE_CHANGE_ACK") {
				WD_ProtocolTown.GSC_BUILDING_STATE_CHANGE_ACK protocol_packet = rev_Protocol as WD_ProtocolTown.GSC_BUILDING_STATE_CHANGE_ACK;
#if UNITY_EDITOR
				if (Debug.isDebugBuild)
					Debug.Log("#####################WD_ProtocolTown.GSC_BUILDING_STATE_CHANGE_ACK ********test");
#endif
				// 동시지연에 의한 롱텀현상 수정
				StartCoroutine("IEnumerator_UnLockInputBlock");

				if (BuildingObj != null) {
					var tBuildingInfo = BuildingObj.GetComponent<DefaultBuilding>();

					if (tBuildingInfo != null) {
						if (tBuildingInfo.Type == WD_Define.BUILDING_TYPE.BT_GOLDMINE ||
							tBuildingInfo.Type == WD_Define.BUILDING_TYPE.BT_CRYSTALMINE ||
							tBuildingInfo.Type == WD_Define.BUILDING_TYPE.BT_STATUEOFEARTHGODDESS) {
							int tUpResultGold = protocol_packet.m_kPointInfo.m_nTotalGold - UserDataManager.Instance.GetGold(true);
							if (tUpResultGold > 0) {
								QuestManager.Instance.CheckAllQuestCondition(WD_Define.QUEST_CONDITION.QT_GOLD_GETMINE_AMOUNT, 0, tUpResultGold);
							}

							int tUpResultManaStone = protocol_packet.m_kPointInfo.m_nTotalMana - UserDataManager.Instance.GetManaStone(true);
							if (tUpResultManaStone > 0) {
								QuestManager.Instance.CheckAllQuestCondition(WD_Define.QUEST_CONDITION.QT_MANASTONE_GETMINE_AMOUNT, 0, tUpResultManaStone);
							}

							int tUpResultSoul = protocol_packet.m_kPointInfo.m_nTotalSoul - UserDataManager.Instance.GetSoul(true);
							if (tUpResultSoul > 0) {
								QuestManager.Instance.CheckAllQuestCondition(WD_Define.QUEST_CONDITION.QT_SOUL_GETMINE_AMOUNT, 0, tUpResultSoul);
							}
						}
					}
				}

				// 건물 건설 완료 푸시 제거
				NFreeSDKManager.Instance.CancelPNSOfMine(PushManager.PushType.BuildUpgrade, BuildingDBKey);

				WD_Struct.UserDataInfo OriginalUserData = UserDataManager.Instance.GetUserData();
				UserDataManager.Instance.SetUserPoint(protocol_packet.m_kPointInfo, false);
				UserDataManager.Instance.UserLevelUpData = protocol_packet.m_kUserLevel;
				TownMaster.Instance.ReflashUserDataView();

				DefaultBuilding tDefaultBuilding = null;
				if (BuildingObj != null) {
					tDefaultBuilding = BuildingObj.GetComponent<DefaultBuilding>();
					if (tDefaultBuilding != null) {
						CloseBuildingMenuSelf(tDefaultBuilding.DBKey);
						//OnReStart 함수에서 RequestBuildingList 업데이트는 앞서서 함 그래서 그리드 뷰어는 꺼짐. 그러므로 꺼지기 전에 OnUI재생 
						tDefaultBuilding.DBKey = (long)protocol_packet.m_kBuildingInfo.m_nBuildingDBKey;
						tDefaultBuilding.RealMakeBuildingTime = Time.time;
						if (PreBuildingState == WD_Define.BUILDING_STATE.BS_UPGRADE) {
							ProcessUpgradeBuilding(tDefaultBuilding, BuildingDBKey, protocol_packet.m_kBuildingInfo, BuildingObj, protocol_packet.m_kUserLevel, protocol_packet.m_kPointInfo);
							if (GlobalData.Instance.IsTutorialPlaying) {
								MainTutorial.Instance.OnBuildingUpgradeFinished(tDefaultBuilding);
							}

							ResidentShilia.CheckDeleteEventTutorial(ResidentShilia.RemoveTrigger.BUILD, protocol_packet.m_kBuildingInfo.m_nBuildingIndex, 0);
						} else if (PreBuildingState == WD_Define.BUILDING_STATE.BS_BUILD) {
							ProcessBuildBuilding(tDefaultBuilding, protocol_packet.m_kBuildingInfo, BuildingDBKey, protocol_packet.m_kUserLevel);

							ResidentShilia.CheckDeleteEventTutorial(ResidentShilia.RemoveTrigger.BUILD, protocol_packet.m_kBuildingInfo.m_nBuildingIndex, 0);
						} 
						//튜토리얼 관련:튜토가 실행중이고 튜토가 건설하던 건물이 종료된 경우 
						if (GlobalData.Instance.IsTutorialPlaying) {
							MainTutorial.Instance.OnChangeBuildingState(tDefaultBuilding);
						}
					}
				}

				MyStartBuildingCount = UserDataManager.Instance.MyBuildingList.elementVector.Count;
				QuestManager.Instance.CheckNewQuests();


				TownMaster.Instance.TownMainView.CloseUseCashWindow();
				TownMaster.Instance.TownMenuView.SetBuilderCount();

				if (tDefaultBuilding.Type != WD_Define.BUILDING_TYPE.BT_CITYHALL) {
					UserLevelSet(protocol_packet.m_kUserLevel);
				}

				TownMaster.Instance._PopupViewController.CheckNextPopup();
			} //end of ## SGC_BUILDING_STATE_CHANGE_ACK

			if (rev_Protocol.repository_id() == "WD_ProtocolTown.GSC_BUILDING_STATE_CHANGE_NAK") {
				WD_ProtocolTown.GSC_BUILDING_STATE_CHANGE_NAK protocol_packet = rev_Protocol as WD_ProtocolTown.GSC_BUILDING_STATE_CHANGE_NAK;
#if UNITY_EDITOR
				if (Debug.isDebugBuild)
					Debug.Log("#####################WD_ProtocolTown.GSC_BUILDING_STATE_CHANGE_NAK ******test");
#endif
				// 동시지연에 의한 롱텀현상 수정
				StartCoroutine("IEnumerator_UnLockInputBlock");
				if (protocol_packet.m_wErrorCode == GlobalData.Instance.ReRequestCode) {
					StartCoroutine(ReReqBuildStateChange(UserDBKey, BuildingDBKey, BuildingObj));
					return;
				} else {
					if (TownMaster.Instance != null) {
						TownMaster.Instance.DetectTownError(protocol_packet.m_wErrorCode, "WD_ProtocolTown");
					}
				}
			} //end of ## SGC_BUILDING_STATE_CHANGE_NAK
		};
		AsyncSocketBase.Error_Process errorProcess = delegate (System.Exception error) {
			StartCoroutine("IEnumerator_UnLockInputBlock");
		};

		AsyncSocket.Instance.AsyncProcess(sendProcess, recvProcess, errorProcess);
	}

	private IEnumerator ReReqBuildStateChange(long UserDBKey, long BuildingDBKey, GameObject BuildingObj)
	{
#if UNITY_EDITOR
		if (Debug.isDebugBuild)
			Debug.Log("1초 후 재요청. 블락 풀지 않음.");
#endif
		yield return new WaitForSeconds(1.0f);
		if (AsyncSocket.Instance.IsConnected())
		{
			ReqBuildStateChange(UserDBKey, BuildingDBKey, BuildingObj);
		}
	}
	
	public void ReqResourceBuildingList(long UserDBKey)
	{
		AsyncSocketBase.Send_Process sendProcess = delegate (AsyncSocketBase.Recv_Process recv_proc) {
			WD_ProtocolTown.CGS_PRODUCT_RESOURCELIST_REQ req = WD_ProtocolTown.CGS_PRODUCT_RESOURCELIST_REQ.CreateInstance();

			AsyncSocket.Instance.Send(req, recv_proc);
		};
		AsyncSocketBase.Recv_Process recvProcess = delegate (object protocol) {
			ReaL.Protocol rev_Protocol = (ReaL.Protocol)protocol;

			if (rev_Protocol.repository_id() == "WD_ProtocolTown.GCS_PRODUCT_RESOURCELIST_ACK") {
				WD_ProtocolTown.GCS_PRODUCT_RESOURCELIST_ACK protocol_packet = rev_Protocol as WD_ProtocolTown.GCS_PRODUCT_RESOURCELIST_ACK;

				UserResourceBuildingList = protocol_packet.m_ResourceInfoList;

				for (int i = 0; i < protocol_packet.m_ResourceInfoList.elementVector.Count; i++) {
					WD_Struct.ProductResourceInfo ResourceInfo = (WD_Struct.ProductResourceInfo)protocol_packet.m_ResourceInfoList.elementVector[i];
					CollectBuilding tEntity = EntityMaster.Instance.GetEntityByDBKey(ResourceInfo.m_nBuildingDBKey) as CollectBuilding;
					if (tEntity != null) {
						if (ResourceInfo.m_eBuildingType == WD_Define.BUILDING_TYPE.BT_GOLDMINE) {
							tEntity.AlreadyHaveResourceGold = ResourceInfo.m_nResource;
						} else if (ResourceInfo.m_eBuildingType == WD_Define.BUILDING_TYPE.BT_CRYSTALMINE) {
							tEntity.AlreadyHaveResourceManaStone = ResourceInfo.m_nResource;
						} else if (ResourceInfo.m_eBuildingType == WD_Define.BUILDING_TYPE.BT_STATUEOFEARTHGODDESS) {
							tEntity.AlreadyHaveResourceSoul = ResourceInfo.m_nResource;
						}
					}
				}

				if (tempSizeList.Count > 0) {
					RequestEliminationBuilding(tempSizeList);
				}
			}

			if (rev_Protocol.repository_id() == "WD_ProtocolTown.GCS_PRODUCT_RESOURCELIST_NAK") {
				WD_ProtocolTown.GCS_PRODUCT_RESOURCELIST_NAK protocol_packet = rev_Protocol as WD_ProtocolTown.GCS_PRODUCT_RESOURCELIST_NAK;
				if (TownMaster.Instance != null) {
					TownMaster.Instance.DetectTownError(protocol_packet.m_wErrorCode, "WD_ProtocolTown");
				}
			}
		};
		AsyncSocketBase.Error_Process errorProcess = delegate (System.Exception error) {
		};

		AsyncSocket.Instance.AsyncProcess(sendProcess, recvProcess, errorProcess);
	}

	public void ReqResourceBuildingListAfterPvPBattle(long UserDBKey) // PvP에 돌아온후 마을의 자원 건물 재갱신
	{
		AsyncSocketBase.Send_Process sendProcess = delegate (AsyncSocketBase.Recv_Process recv_proc) {
			WD_ProtocolTown.CGS_PRODUCT_RESOURCELIST_REQ req = WD_ProtocolTown.CGS_PRODUCT_RESOURCELIST_REQ.CreateInstance();

			AsyncSocket.Instance.Send(req, recv_proc);
		};
		AsyncSocketBase.Recv_Process recvProcess = delegate (object protocol) {
			ReaL.Protocol rev_Protocol = (ReaL.Protocol)protocol;

			if (rev_Protocol.repository_id() == "WD_ProtocolTown.GCS_PRODUCT_RESOURCELIST_ACK") {
				WD_ProtocolTown.GCS_PRODUCT_RESOURCELIST_ACK protocol_packet = rev_Protocol as WD_ProtocolTown.GCS_PRODUCT_RESOURCELIST_ACK;

				UserResourceBuildingList = protocol_packet.m_ResourceInfoList;
				for (int i = 0; i < protocol_packet.m_ResourceInfoList.elementVector.Count; i++) {
					WD_Struct.ProductResourceInfo ResourceInfo = (WD_Struct.ProductResourceInfo)protocol_packet.m_ResourceInfoList.elementVector[i];
					CollectBuilding tEntity = EntityMaster.Instance.GetEntityByDBKey(ResourceInfo.m_nBuildingDBKey) as CollectBuilding;
					if (tEntity != null) {
						if (ResourceInfo.m_eBuildingType == WD_Define.BUILDING_TYPE.BT_GOLDMINE) {
							tEntity.AlreadyHaveResourceGold = ResourceInfo.m_nResource;
							tEntity.HaveResourceGold = ResourceInfo.m_nResource;
						} else if (ResourceInfo.m_eBuildingType == WD_Define.BUILDING_TYPE.BT_CRYSTALMINE) {
							tEntity.AlreadyHaveResourceManaStone = ResourceInfo.m_nResource;
							tEntity.HaveResourceManaStone = ResourceInfo.m_nResource;
						} else if (ResourceInfo.m_eBuildingType == WD_Define.BUILDING_TYPE.BT_STATUEOFEARTHGODDESS) {
							tEntity.AlreadyHaveResourceSoul = ResourceInfo.m_nResource;
							tEntity.HaveResourceSoul = ResourceInfo.m_nResource;
						}
					}
				}
			}

			if (rev_Protocol.repository_id() == "WD_ProtocolTown.GCS_PRODUCT_RESOURCELIST_NAK") {
				WD_ProtocolTown.GCS_PRODUCT_RESOURCELIST_NAK protocol_packet = rev_Protocol as WD_ProtocolTown.GCS_PRODUCT_RESOURCELIST_NAK;
				if (TownMaster.Instance != null) {
					TownMaster.Instance.DetectTownError(protocol_packet.m_wErrorCode, "WD_ProtocolTown");
				}
			}
		};
		AsyncSocketBase.Error_Process errorProcess = delegate (System.Exception error) {
		};

		AsyncSocket.Instance.AsyncProcess(sendProcess, recvProcess, errorProcess);
	}

	public void ReqSoldierList(long UserDBKey)
	{
		AsyncSocketBase.Send_Process sendProcess = delegate (AsyncSocketBase.Recv_Process recv_proc) {
			WD_ProtocolTown.CGS_SOLDIER_LIST_REQ req = WD_ProtocolTown.CGS_SOLDIER_LIST_REQ.CreateInstance();

			AsyncSocket.Instance.Send(req, recv_proc);
		};
		AsyncSocketBase.Recv_Process recvProcess = delegate (object protocol) {
			ReaL.Protocol rev_Protocol = (ReaL.Protocol)protocol;

			if (rev_Protocol.repository_id() == "WD_ProtocolTown.GSC_SOLDIER_LIST_ACK") {
				WD_ProtocolTown.GSC_SOLDIER_LIST_ACK protocol_packet = rev_Protocol as WD_ProtocolTown.GSC_SOLDIER_LIST_ACK;

				UserDataManager.Instance.MySoldierList = null;
				UserDataManager.Instance.MySoldierList = protocol_packet.m_kSoldierList;
				_TownMainViewController.UserDataSetting();
			}

			if (rev_Protocol.repository_id() == "WD_ProtocolTown.GSC_SOLDIER_LIST_NAK") {
				WD_ProtocolTown.GSC_SOLDIER_LIST_NAK protocol_packet = rev_Protocol as WD_ProtocolTown.GSC_SOLDIER_LIST_NAK;
				if (TownMaster.Instance != null) {
					TownMaster.Instance.DetectTownError(protocol_packet.m_wErrorCode, "WD_ProtocolTown");
				}
			}
		};
		AsyncSocketBase.Error_Process errorProcess = delegate (System.Exception error) {
		};

		AsyncSocket.Instance.AsyncProcess(sendProcess, recvProcess, errorProcess);
	}

	private IEnumerator IEnumerator_UnLockInputBlock()
	{
		yield return new WaitForSeconds(0.5f); //동시 지연문제 때문에 막은 io를 잠시 후 푼다.
#if UNITY_EDITOR
		if (Debug.isDebugBuild)
			Debug.Log("io막은거 잠시후 푼다.");
#endif
		if (TownMaster.Instance != null)
		{
			TownMaster.Instance.OffInputBlock();
		}
	}
	
	private IEnumerator CheckChangeBuilding(DefaultBuilding BuildingScript)
	{
#if UNITY_EDITOR
		if (Debug.isDebugBuild)
			Debug.Log("1초 뒤에 타운 버튼 갱신");
#endif
		yield return new WaitForSeconds(1);
		if (BuildingScript.Type == WD_Define.BUILDING_TYPE.BT_HOUSE)
		{
			TownMaster.Instance.UpdateProductSoldierDefaultBuildingScript();
			if (TownMaster.Instance.TownMainView.UserMaxPopulation != null)
				TownMaster.Instance.TownMainView.UserMaxPopulation.text = TownMaster.Instance.GetNowLimitPopulationDefaultBuilding().ToString();
		}
		TownMaster.Instance._BuildController._BuildViewController.CheckNewBuilding();
		// building 에 붙는 노티 갱신 함수 호출
		TownMaster.Instance.TownMainView.CheckBuildingNotice(BuildingScript);
	}
}
