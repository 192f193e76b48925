/*
 * Shows a visited player's town by building its structures from the visit data, and reports server
 * result codes as error or warning popups. The static Instance keeps the first copy; later copies
 * destroy their own GameObject. When the merged town/battle scene flag is set, buildings are
 * placed in OnEnable, so each enable redraws them. Otherwise they are placed once in Start.
 * SettingFriendBuildings creates each building, and then reapplies stored hero data to every
 * StatueBuilding the EntityMaster is updating. DetectTownError and DetectTownWarnning share one
 * filter of ignored result codes before showing a message.
 */
using UnityEngine;

public class FriendTownMaster : MonoBehaviour
{
	//Scene 용
	public LandCamera		kLandCamera;
	public GameObject		BuildingsParent;

	public GameObject		ErrorMessageBox;
	public UILabel			ErrorMessage;

	public GameObject		WarnningMessageBox;
	public UILabel			WarnningMessage;

	public HeroLobbyViewController		_LobbyView;
	public BattleSituationNoticeController _BattleSituationNoticeController;

	public static FriendTownMaster Instance = null;	// 전역선언
	/////////////////////////////////////////////////////////////////////////////////////
	private void Awake()
	{
		// The first Awake claims the singleton and any later duplicate destroys itself, but the
		// scene type is still set to FRIENDTOWN in both cases.
		if( Instance == null ){
			Instance = this;
		}else {
			Destroy( gameObject );
		}

		GlobalData.Instance.mSceneType = eSceneType.FRIENDTOWN;
	}

	void OnEnable()
	{
		// In the merged scene this object is reused, so building placement and zoom run on every
		// enable rather than once in Start.
		if( !GlobalData.Instance.IsUseMergeTownBattleScene )
			return;

		SettingFriendBuildings();

		TileLayerHelper.Instance.StartZoom(kLandCamera);
	}	

	void Start()
	{
		ObjectManager.Instance.OffShield();

		//최신 씬에서 불리면 건물이 다시 못그려진다.
		if( GlobalData.Instance.IsUseMergeTownBattleScene )
			return;

		// The error box is closed before placement so a leftover message from an earlier visit is
		// not shown over the new town.
		OffErrorMessageBox();

		SettingFriendBuildings();

		TileLayerHelper.Instance.StartZoom(kLandCamera);
	}

	public void SettingFriendBuildings()
	{
		// 타워 리스트 뜨게 만들기
		for(int i=0; i < UserDataManager.Instance.VisitUser.VisitUserBuildingList.elementVector.Count; i++ )
		{
			WD_Struct.VisitBuildingInfo BuildInfo = UserDataManager.Instance.VisitUser.VisitUserBuildingList.elementVector[i];

            // The building table is looked up again for each check; a missing entry skips the
            // building before its category fields are read.
            if (TableManager.GetBuildingBaseByTableIndex(BuildInfo.m_nBuildingIndex) == null)
                continue;

            if (TableManager.GetBuildingBaseByTableIndex(BuildInfo.m_nBuildingIndex).BuildingCategory == WD_Define.BUILDING_CATEGORY.BC_ELIMINATION.ToString())
                continue;

            // A gimmick-shop building is kept only when its base building index is one of the
            // three listed values; every other gimmick is skipped.
            if (TableManager.GetBuildingBaseByTableIndex(BuildInfo.m_nBuildingIndex).BuildingShopCategory == WD_Define.BUILDINGSHOP_CATEGORY.BSC_GIMMICK.ToString())
            {
                if (TableManager.GetBuildingInfo(BuildInfo.m_nBuildingIndex).BaseBuilding_Index != 1401 &&
                    TableManager.GetBuildingInfo(BuildInfo.m_nBuildingIndex).BaseBuilding_Index != 1411 &&
                    TableManager.GetBuildingInfo(BuildInfo.m_nBuildingIndex).BaseBuilding_Index != 1408)
                    continue;
            }

            // The second argument is passed as 0. A null result skips the entry, so one failed
            // instantiation does not stop the rest of the list.
            DefaultBuilding building = BuildingManager.Instance.InstantiateBuilding(BuildInfo.m_nBuildingIndex, 0);

            if (building == null)
                continue;

            building.OwnerTransform.parent = BuildingsParent.transform;
            building.SetActiveBehavior(true);
            building.Team = TeamType.Defender;
            building.Birth();

            // The position is set after Birth. Mirroring is on only for M_360, and
            // CheckMirrorRotate applies that flag to the rotation.
            building.transform.position = TileLayerHelper.Instance.WorldNormalize(BuildInfo.m_stPos);
            building.IsMirror = (BuildInfo.m_eMirror == WD_Define.MIRROR_TYPE.M_360) ? true : false;
            building.CheckMirrorRotate();

            //대표영웅 표시 
            if (BuildInfo.m_nHeroIndex > 0)
            {
                // A hero index above zero means a representative hero is shown. The building must
                // carry a StatueBuilding component, and the hero is placed at the statue's local
                // origin with zero rotation.
                GameObject Hero = building.GetComponent<StatueBuilding>().MakeStatueHero(BuildInfo.m_nHeroIndex, 1.0f);
                Hero.transform.localPosition = Vector3.zero;
                Hero.transform.localEulerAngles = new Vector3(0, 0, 0);
            }
        }

        // 저장된 Statue 영웅 보여주기(영웅이 바뀔일만 있고, 이동, 변경 등의 건물 배치는 일어나지 않기 때문에 Statue만 예외 처리함)
        for (int i = 0; i < EntityMaster.Instance.UpdateEntities.size; ++i)
        {
            // This pass covers every updating entity that is a StatueBuilding, not only the ones
            // made above. A statue with no stored placement for its DBKey keeps its current hero.
            StatueBuilding Statue = EntityMaster.Instance.UpdateEntities[i] as StatueBuilding;

            if (Statue == null)
                continue;

            WD_Struct.HeroPlacementInfo Info = BattleDataManager.Instance.GetAlterBuildingHeroInfoByDBKey(Statue.DBKey);
            if (Info != null)
            {
                Statue.StatueUnitIndex		= Info.m_nHeroIndex;
                Statue.StatueUnitLevel		= Info.m_nHeroLevel;
                Statue.StatueUnitTranscendence = Info.m_nTranscendenceLevel;
                Statue.StatueUnitGrade		= Info.m_nHeroGrade;
                Statue.StatueUnitDBKey     = Info.m_nHeroUniqueKey;
                Statue.RemakeStatueHero();
            }
        }
	}
	
	#region Message
	public void DetectTownError( short ErrorID, string ProtocolType )
	{
		// These five codes, success included, never produce a popup. DetectTownWarnning repeats
		// the same list.
		if( ErrorID == (short)eResultcode.RES_SUCCESS ||
			ErrorID == (short)eResultcode.UNITYRES_ATTACKEND ||
			ErrorID == (short)eResultcode.UNITYRES_MYBUILDINGMOVEDIRECTLY ||
			ErrorID == (short)eResultcode.UNITYRES_MYBUILDINGMOVEDMB ||
			ErrorID == (short)eResultcode.UNITYRES_NOTYETATTACK )
			return;

		// A popup appears only while popups are allowed, and never when the looked-up message
		// equals that specific key. Region code and protocol type both feed the lookup.
		if( GlobalData.Instance.IsPopupOK && TableManager.GetErrorMessage((int)ErrorID, ProtocolType, GlobalData.Instance.mRegionCode) != "eFailure_Temp_AbnormalData"	)
		{
			OnErrorMessageBox( TableManager.GetErrorMessage((int)ErrorID, ProtocolType, GlobalData.Instance.mRegionCode) );
		}
	}

	public void DetectTownWarnning( short ErrorID, string ProtocolType )
	{
		if( ErrorID == (short)eResultcode.RES_SUCCESS ||
			ErrorID == (short)eResultcode.UNITYRES_ATTACKEND ||
			ErrorID == (short)eResultcode.UNITYRES_MYBUILDINGMOVEDIRECTLY ||
			ErrorID == (short)eResultcode.UNITYRES_MYBUILDINGMOVEDMB ||
			ErrorID == (short)eResultcode.UNITYRES_NOTYETATTACK )
			return;

		if( GlobalData.Instance.IsPopupOK && TableManager.GetErrorMessage((int)ErrorID, ProtocolType, GlobalData.Instance.mRegionCode) != "eFailure_Temp_AbnormalData"	)
		{
			OnWarnningMessage( TableManager.GetErrorMessage((int)ErrorID, ProtocolType, GlobalData.Instance.mRegionCode) );
		}
	}

	public void OnErrorMessageBox( string Message )
	{
		if( ErrorMessage != null )
		{
			ErrorMessage.color = Color.red;
			ErrorMessage.text = Message;
		}

		if( ErrorMessageBox != null )
		{
			ErrorMessageBox.SetActive( true );

			// The close handler is registered only when the box exists, so back-button handling is
			// tied to the box being shown.
			BackButtonManager.Instance.AddBackMessage( gameObject, "OffErrorMessageBox", null );
		}
	}

	public void OffErrorMessageBox( )
	{
		if( ErrorMessageBox != null )
			ErrorMessageBox.SetActive( false );
	}

	public void OnWarnningMessage( string Message )
	{
		if( WarnningMessageBox != null )
		{
			WarnningMessage.color = Color.white;
			WarnningMessage.text = Message;

			// Both tweens are reset before activation and then played forward, so a second warning
			// restarts the slide and fade from the beginning.
			WarnningMessageBox.GetComponent<TweenAlpha>().Reset();

			WarnningMessageBox.GetComponent<TweenPosition>().Reset();

			WarnningMessageBox.SetActive( true );

			WarnningMessageBox.GetComponent<TweenAlpha>().Play( true );

			WarnningMessageBox.GetComponent<TweenPosition>().Play( true );
		}
	}
	#endregion
	public string NumberFormatConverter( int number )
	{
		// The "#,###" format turns 0 into an empty string, which is why zero has its own branch.
		// For example, 1234567 gives "1,234,567", and -1500 gives "-" plus "1,500", which is
		// "-1,500".
		if( number > 0 )
		{
			return string.Format("{0:#,###}", number );
		}
		else if( number == 0 )
		{
			return "0";
		}
		else{
			return "-" + string.Format("{0:#,###}",  Mathf.Abs(number) );
		}
	}
}
