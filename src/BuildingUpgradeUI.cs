/*
 * Drives the building level-up window: it opens and closes the window, fills the shared header
 * (name, current and next level, build time, experience, gold cost and a 3D preview of the
 * building) and decides what the OK button does. Subclasses fill stat rows such as hit points or
 * defense through the SettingUI_* helpers. Every section reads the table row of the building's
 * TableIndex and that row's NextBuilding_Index, where -1 marks the top level and makes the current
 * values fill both the now and next columns. CanUpgrade returns a status code and, unless IsLogic
 * is true, recolors the gold label and writes warnings; SettingUI_Base maps that code onto
 * UpgradeOK, UpgradeNONeedCityHall or UpgradeNO. UpgradeUI_BaseBuilding shows the expected call
 * order: SettingUIBase first, then the stat rows.
 */
using UnityEngine;

public class BuildingUpgradeUI
{
    /// <summary>
    /// Root of the window; while it is null, OpenUI and CloseUI do nothing at all, including the
    /// menu-state updates on TownMaster.
    /// </summary>
    public GameObject		BuildingUpgradeWindowObj = null;

    /// <summary>
    /// Its UIButtonMessage functionName decides what a click does; UpgradeOK, UpgradeNO,
    /// UpgradeNONeedCityHall and NoMoreUpgrade each rewrite that name together with isEnabled.
    /// </summary>
    public UIImageButton	BuildingUpgrade_OKBtn = null;

    /// <summary>
    /// Shows the cost; CanUpgrade turns it red when the user's gold is below the cost and back to
    /// the normal gold color otherwise.
    /// </summary>
    public UILabel			BuildingUpgrade_NeedGold = null;
    public UILabel			BuildingUpgrade_NeedCrystal = null;
    public UISprite			BuildingUpgrade_BtnImage = null;

    public UILabel			BuildingUpgrade_NameLabel = null;
    public UILabel			BuildingUpgrade_NowLevelLabel = null;
    public UILabel			BuildingUpgrade_NextLevelLabel = null;

    /// <summary>
    /// Time-and-experience row, shown when the buffed build time for the next level is above zero;
    /// Obj_LevelUpTimeSet2 with its single experience label replaces it when that time is zero or
    /// less.
    /// </summary>
    public GameObject		Obj_LevelUpTimeSet1 = null;
    public UILabel			BuildingUpgrade_NeedTimeLabel = null;
    public UILabel			BuildingUpgrade_GetExpLabel = null;

    public GameObject		Obj_LevelUpTimeSet2 = null;
    public UILabel			BuildingUpgrade_GetExpLabel2 = null;

    /// <summary>
    /// Warning text: cleared by each CanUpgrade call made with IsLogic false, then filled with the
    /// missing-building message or, from NoMoreUpgrade, the max-level string.
    /// </summary>
    public UILabel			BuildingUpgrade_Wanning= null;

    public GameObject		Obj_NotUpgradeBtn = null;
    public UILabel			Label_NotUpgradeBtn = null;

    public GameObject		MsgTargetObj = null;

    public Transform	BuildingPrefab_Parent = null;
    /// <summary>
    /// Preview instance created by SettingUI_Base under BuildingPrefab_Parent; earlier previews are
    /// removed by destroying the parent's children, not through this field.
    /// </summary>
    GameObject			BuildingPrefab_Inst = null;

    /// <summary>
    /// Status line in NGUI color markup: white text from UpgradeOK and NoMoreUpgrade, red text with
    /// the reason when CanUpgrade finds a failed city hall or prerequisite condition.
    /// </summary>
    public UILabel	Label_CanUpgrade = null;

    // 건물 업그레이드 창을 Open
    public void OpenUI()
    {
        if( BuildingUpgradeWindowObj != null )
        {
            BuildingUpgradeWindowObj.SetActive( true );
            // Marks a menu as open on the town view and records BuildingLevelUp as the current
            // base menu type, after the window itself is activated.
            TownMaster.Instance.TownMainView.IsOpenMenu = true;
            TownMaster.Instance.SetNowBaseMenuType( TownMainViewController.BaseMenuType.BuildingLevelUp );
        }
    }

    // 건물 업그레이드 창을 Close
    public void CloseUI()
    {
        if( BuildingUpgradeWindowObj != null )
        {
            BuildingUpgradeWindowObj.SetActive( false );
            TownMaster.Instance.TownMainView.IsOpenMenu = false;
            // Falls back to the town menu type on close, except when the hero lobby is the current
            // type, which is then left as it is.
            if( TownMaster.Instance.TownMainView.NowBaseMenuType != TownMainViewController.BaseMenuType.HeroLobby )
            {
                TownMaster.Instance.SetNowBaseMenuType( TownMainViewController.BaseMenuType.TownMenu );
            }
        }
    }

    // 바탕 정보 갱신
    public void UpdateUIBase( DefaultBuilding  thisDefaultBuilding )
    {
        // Only forwards to SettingUIBase, so a refresh redraws the header and button state but not
        // the stat rows a subclass filled.
        SettingUIBase( thisDefaultBuilding );
    }





    // 기본 UI설정
    public void SettingUIBase( DefaultBuilding  thisDefaultBuilding )
    {
        // A null building leaves the window unchanged; SettingUI_Base itself dereferences its
        // argument without any check, so this is the guarded entry point.
        if( thisDefaultBuilding != null )
        {
            SettingUI_Base( thisDefaultBuilding );
        }
    }

    // 업그레이드 OK
    public void UpgradeOK()
    {
        // NGUI's UIButtonMessage sends a message named by functionName on click, so this routes
        // the OK button to InvokeUpgradeBuilding; SettingUI_Base also calls this for result 1
        // (gold short), so the button stays live in that case too.
        BuildingUpgrade_OKBtn.gameObject.GetComponent<UIButtonMessage>().functionName = "InvokeUpgradeBuilding";
        BuildingUpgrade_OKBtn.isEnabled = true;
        // Sets the status line to a white table string, replacing whatever an earlier refresh left
        // there.
        Label_CanUpgrade.text = "[FFFFFF]" + TableManager.GetETCString(350000013) + "[-]"; // 건설이 가능합니다.
    }
    // 업그레이드 NO
    public void UpgradeNO()
    {
        // An empty functionName plus isEnabled false makes a click do nothing; the status line is
        // left unchanged.
        BuildingUpgrade_OKBtn.gameObject.GetComponent<UIButtonMessage>().functionName = string.Empty;
        BuildingUpgrade_OKBtn.isEnabled = false;
    }
    public void UpgradeNONeedCityHall()
    {
        // Keeps the button clickable but routes it to OpenNeedCityHallLevelup instead of the
        // upgrade; SettingUI_Base uses this for a missing prerequisite building (result 2).
        BuildingUpgrade_OKBtn.gameObject.GetComponent<UIButtonMessage>().functionName = "OpenNeedCityHallLevelup";
        BuildingUpgrade_OKBtn.isEnabled = true;
    }
    // 더이상 업그레이드 불가
    public void NoMoreUpgrade()
    {
        // Used when no further level exists: shows the max-level warning and the white status
        // string, then clears the click target and disables the button.
        BuildingUpgrade_Wanning.text = TableManager.GetETCString( 350001212 );
        Label_CanUpgrade.text = "[FFFFFF]" + TableManager.GetETCString(350000013) + "[-]";
        if( BuildingUpgrade_OKBtn != null )
        {
            BuildingUpgrade_OKBtn.gameObject.GetComponent<UIButtonMessage>().functionName = string.Empty;
        }
        BuildingUpgrade_OKBtn.isEnabled = false;
    }
    // 리스트 그리드 Clear
    public void DeleteList( UIGrid ListGrid )
    {
        if( ListGrid != null )
        {
            // GameObject.Destroy only takes effect after the current frame's update, so childCount
            // stays fixed during the loop and GetChild(i) reaches every child in turn; a null grid
            // is ignored.
            Transform[] ChildTr = new Transform[ListGrid.transform.childCount];
            for( int i = 0;i < ListGrid.transform.childCount;i++)
            {
                ChildTr[i] = ListGrid.transform.GetChild(i);
                GameObject.Destroy( ChildTr[i].gameObject );
            }
        }
    }
    /// <summary>
    /// Checks whether the user owns at least NeedCount buildings of the same base type as
    /// BuildingIndex at that row's level or higher. A null building list returns false before the
    /// shortcut below, even when nothing is required.
    /// </summary>
    public bool IsBuildingHave( int BuildingIndex , int NeedCount )
    {
        if( UserDataManager.Instance.MyBuildingList == null ) { return false; }
        // Index -1 or a count of 0 means no requirement and returns true without scanning.
        if( (BuildingIndex == -1)||(NeedCount == 0) ) { return true; }

        int Count = 0;

        foreach( WD_Struct.BuildingInfo  thisBuilding in UserDataManager.Instance.MyBuildingList.elementVector )
        {
            // Compares table rows, not the owned struct itself: the owned building's row must
            // share BaseBuilding_Index with the required row and have a BuildingLevel at least as
            // high. Example: required row is base type B at level 3 with NeedCount 2; owned B
            // buildings at levels 2, 3 and 5 give Count 2, so the result is true.
            if( (TBL.WD_Building.BuildingInfo.map[thisBuilding.m_nBuildingIndex].BaseBuilding_Index == TBL.WD_Building.BuildingInfo.map[BuildingIndex].BaseBuilding_Index) &&
                (TBL.WD_Building.BuildingInfo.map[thisBuilding.m_nBuildingIndex].BuildingLevel >= TBL.WD_Building.BuildingInfo.map[BuildingIndex].BuildingLevel) )
            {
                Count++;
            }
        }

        if( Count >= NeedCount ) { return true; }
        return false;
	}


    // 업그레이드 가능 유무 체크
    // 0 : 업그레이드 가능, 1 : 골드 부족, -1 : 불가, 2 : 조건 미충족, 3: 수도건물 레벨조건 미충족, IsLogic : 컴포넌트 설정 유무 체크
    public int CanUpgrade( int BuildingIndex , bool IsLogic )
    {
        // TEST CHECK
        if( TableManager.GetBuildingInfo( BuildingIndex ) == null ) { return -1; }


		// Later checks overwrite earlier codes, so the result reports the last failing check: with
		// too little gold and a missing prerequisite, Return_Value goes 0, then 1, then 2, and 2
		// is returned. A missing table row for BuildingIndex returns -1 before any label is
		// touched.
		int Return_Value = 0;

        // With IsLogic false the call also drives the labels; clearing the warning first keeps a
        // message from an earlier refresh from staying on screen when every check passes.
        if( IsLogic == false ) { BuildingUpgrade_Wanning.text = string.Empty; }

		// 골드 체크
		WD_Struct.UserDataInfo thisUserData = UserDataManager.Instance.GetUserData();

        int NeedGold = TableManager.GetBuildingInfo( BuildingIndex ).ProduceGold;
        // During the tutorial the cost is treated as 0, so the gold check passes for any
        // non-negative balance.
        if( GlobalData.Instance.IsTutorialPlaying )
        {
            NeedGold = 0;
        }

        // Strictly greater: gold exactly equal to the cost passes, e.g. a cost of 500 with 500
        // gold keeps code 0.
        if( NeedGold > thisUserData.m_nGold )
        {
            // 골드 빨간색
            if( IsLogic == false )
            {
                // 골드 빨간색
                BuildingUpgrade_NeedGold.color = Color.red;
            }
            Return_Value = 1;
		}
        else
        {
            // Restores the normal gold color, the same value SettingUI_Base uses for the zero-cost
            // labels at the top level.
            if( IsLogic == false ) { BuildingUpgrade_NeedGold.color = new Color32( 246 , 191 , 40 , 255 ); }
        }



        // 선행 건물 조건 충족 유무 체크
        if( ( TBL.WD_Building.BuildingTechTree.map.ContainsKey( BuildingIndex ) == true ) && ( TableManager.GetBuildingBaseByTableIndex( BuildingIndex ) != null ) )
        {
            // 예외 수도 건물 체크 예외 처리
            if( TableManager.GetBuildingBaseByTableIndex( BuildingIndex ).BuildingType == WD_Define.BUILDING_TYPE.BT_CITYHALL.ToString() )
            {
                // 수도 건물
                int NeedLevel = TableManager.GetCityHallLevelUpNeedUserLevel( TableManager.GetBuildingInfo( BuildingIndex ).BuildingLevel );
                // Reached only when the row has both a tech-tree entry and a base-building entry;
                // otherwise only the gold result stands. City hall rows are gated by the user's
                // own level from the BuildingLevel of the row being checked, and the red status
                // line here is written even when IsLogic is true.
                if( UserDataManager.Instance.GetLevel() < NeedLevel )
                {
                    string Wanning = TableManager.GetETCString(350002635); // 마을회관의 레벨이 낮은 레벨제한 : 
                    Label_CanUpgrade.text = "[FF0000]" + Wanning + " : " + NeedLevel.ToString() + "[-]";
                    Return_Value = 3;
                }
            }
            else
            {
                // 건물 조건 : 기술트리에서 선행건물 + 필요건물 갯수 + 건물 레벨 체크함
                if( IsBuildingHave( TBL.WD_Building.BuildingTechTree.map[BuildingIndex].Needbuilding1_Index , TBL.WD_Building.BuildingTechTree.map[BuildingIndex].Needbuilding1Count ) == false )
                {
                    // The prerequisite check itself runs regardless of IsLogic; only the message
                    // building below is skipped when IsLogic is true. Only Needbuilding1 of the
                    // tech-tree row is checked.
                    if( IsLogic == false )
                    {
                        int NeedTextIndex = TBL.WD_Building.BuildingTechTree.map[BuildingIndex].Needbuilding1_Index;
                        // The level shown in the message defaults to 1 when the prerequisite index
                        // has no BuildingInfo row.
                        int NeedLevel = 1;
                        TBL.WD_Building.BuildingInfo.Values thisValue = TableManager.GetBuildingInfo( NeedTextIndex );
                        if( thisValue != null )
                        {
                            NeedLevel = thisValue.BuildingLevel;
                        }


                        // 건물이 필요합니다,
                        string Wanning = TableManager.GetETCString(350001042);
                        // Fills the placeholders [#BUILDINGNAME] and %1 in the table text with the
                        // prerequisite's name and level; the same text goes to the warning label
                        // and, in red markup, to the status line.
                        Wanning = Wanning.Replace( "[#BUILDINGNAME]" , TableManager.GetBuildingNameForTableIndex( TableManager.GetBuildingTechInfo( BuildingIndex ).Needbuilding1_Index ) );
                        Wanning = Wanning.Replace( "%1" , NeedLevel.ToString() );

                        BuildingUpgrade_Wanning.text = Wanning;
                        Label_CanUpgrade.text = "[FF0000]" + Wanning+ "[-]";
                    }
                    Return_Value = 2;
                }
            }
        }

		return Return_Value;
	}

    /// <summary>
    /// Renames an object, re-parents it under Parent at zero local position and unit scale, and
    /// removes any UIPanel on it so its widgets fall under a parent panel instead of their own.
    /// </summary>
    void SettingListDefault( GameObject Obj , Transform Parent , string Name )
    {
        Obj.name = Name;
        Obj.transform.parent = Parent;
        Obj.transform.localPosition = new Vector3( 0.0f , 0.0f , 0.0f );
        Obj.transform.localScale = new Vector3( 1.0f , 1.0f , 1.0f );
        if( Obj.GetComponent<UIPanel>() != null )
        {
            GameObject.Destroy( Obj.GetComponent<UIPanel>() );
        }
	}



    // 기본 정보
    public void SettingUI_Base( DefaultBuilding thisDefaultBuilding )
    {
        // 다음 건물이 있는지 체크
        int NextBuildingIndex = TableManager.GetBuildingInfo( thisDefaultBuilding.TableIndex ).NextBuilding_Index;
        // -1 as NextBuilding_Index marks the top level: both level labels show the current level,
        // time, experience and costs read zero, and the button is disabled through UpgradeNO.
        if( NextBuildingIndex == -1)
        {
            BuildingUpgrade_NameLabel.text		= TableManager.GetBuildingNameForTableIndex( thisDefaultBuilding.TableIndex , GlobalData.Instance.mRegionCode );
            BuildingUpgrade_NowLevelLabel.text	= TownMaster.Instance.ChangeForBuildingLevel( TableManager.GetBuildingInfo( thisDefaultBuilding.TableIndex ).BuildingLevel );
            BuildingUpgrade_NextLevelLabel.text	= TownMaster.Instance.ChangeForBuildingLevel(( TableManager.GetBuildingInfo( thisDefaultBuilding.TableIndex ).BuildingLevel ) );

            BuildingUpgrade_NeedTimeLabel.text	= TownMaster.Instance.SecondToViewTime( 0.0f );
            BuildingUpgrade_GetExpLabel.text	= "0";
            BuildingUpgrade_GetExpLabel2.text   = "0";
            BuildingUpgrade_NeedGold.text		= "0";
            BuildingUpgrade_NeedGold.color		= new Color32( 246 , 191 , 40 , 255 );
            BuildingUpgrade_NeedCrystal.text	= "0";
            BuildingUpgrade_NeedCrystal.color	= new Color32( 246 , 191 , 40 , 255 );

            // 기존 건물 삭제
            if( BuildingPrefab_Parent != null )
            {
                // Destruction of the previous preview is deferred until the end of the frame, so
                // childCount stays stable while this loop runs and every old child is reached.
                Transform[] ChildTr = new Transform[ BuildingPrefab_Parent.transform.childCount];
                for( int i = 0;i < BuildingPrefab_Parent.transform.childCount;i++)
                {
                    ChildTr[i] = BuildingPrefab_Parent.transform.GetChild(i);
                    GameObject.Destroy( ChildTr[i].gameObject );
                }
            }
            // 건물 프리팹 그리기
            BuildingPrefab_Inst = BuildingManager.Instance.InstantiateBuildingForUI( thisDefaultBuilding.TableIndex , false );
            // Setting transform.parent keeps the world transform, which would change localScale
            // under the new parent; saving the prefab's localScale here and writing it back after
            // re-parenting keeps its own scale.
            Vector3 Scale = BuildingPrefab_Inst.transform.localScale;
            // NGUITools.SetLayer applies the GUI layer to the instance and all of its children, so
            // the whole model sits on that layer.
            NGUITools.SetLayer( BuildingPrefab_Inst , LayerMask.NameToLayer( "GUI" ) );
            BuildingPrefab_Inst.transform.parent = BuildingPrefab_Parent;
            BuildingPrefab_Inst.transform.localPosition = new Vector3( 0.0f , 0.0f , 0.0f );
            // Fixed preview angle taken from TownMaster, the same for every building.
            BuildingPrefab_Inst.transform.localEulerAngles = TownMaster.Instance.BuildingUIAngleTypeB;
            BuildingPrefab_Inst.transform.localScale	= Scale;


            UpgradeNO();
        }
        else
        {
            BuildingUpgrade_NameLabel.text		= TableManager.GetBuildingNameForTableIndex( thisDefaultBuilding.TableIndex , GlobalData.Instance.mRegionCode );
            BuildingUpgrade_NowLevelLabel.text	= TownMaster.Instance.ChangeForBuildingLevel( TableManager.GetBuildingInfo( thisDefaultBuilding.TableIndex ).BuildingLevel );
            // The next level is shown as the current level plus one rather than read from the next
            // row, e.g. a level 4 building shows 5.
            BuildingUpgrade_NextLevelLabel.text	= TownMaster.Instance.ChangeForBuildingLevel(( TableManager.GetBuildingInfo( thisDefaultBuilding.TableIndex ).BuildingLevel + 1 ) );


            // Time and gold come from TownMenuView's buff-adjusted values for the next row, not
            // raw table costs; experience is the next row's CompleteExp, written to both
            // experience labels since only one row is visible at a time.
            BuildingUpgrade_NeedTimeLabel.text	= TownMaster.Instance.SecondToViewTime( TownMaster.Instance.TownMenuView.NowBuff_GetBuildingShop_BuildTime( NextBuildingIndex ) );
            BuildingUpgrade_GetExpLabel.text	= TownMaster.Instance.NumberFormatConverter( TableManager.GetBuildingInfo( NextBuildingIndex ).CompleteExp );
            BuildingUpgrade_GetExpLabel2.text	= TownMaster.Instance.NumberFormatConverter( TableManager.GetBuildingInfo( NextBuildingIndex ).CompleteExp );

            if( GlobalData.Instance.IsTutorialPlaying )
            {
                // In the tutorial the cost label shows a fixed table string instead of a number,
                // matching CanUpgrade treating the cost as 0.
                BuildingUpgrade_NeedGold.text = TableManager.GetETCString( 350003024 );
            }
            else
            {
                BuildingUpgrade_NeedGold.text = TownMaster.Instance.NumberFormatConverter(TownMaster.Instance.TownMenuView.NowBuff_GetBuildingShop_Gold(NextBuildingIndex));
            }



            // 기존 건물 삭제
            if( BuildingPrefab_Parent != null )
            {
                Transform[] ChildTr = new Transform[ BuildingPrefab_Parent.transform.childCount];
                for( int i = 0;i < BuildingPrefab_Parent.transform.childCount;i++)
                {
                    ChildTr[i] = BuildingPrefab_Parent.transform.GetChild(i);
                    GameObject.Destroy( ChildTr[i].gameObject );
                }
            }
            // 건물 프리팹 그리기
            BuildingPrefab_Inst = BuildingManager.Instance.InstantiateBuildingForUI( thisDefaultBuilding.TableIndex , false );
            Vector3 Scale = BuildingPrefab_Inst.transform.localScale;
            NGUITools.SetLayer( BuildingPrefab_Inst , LayerMask.NameToLayer( "GUI" ) );
            BuildingPrefab_Inst.transform.parent = BuildingPrefab_Parent;
            BuildingPrefab_Inst.transform.localPosition = new Vector3( 0.0f , 0.0f , 0.0f );
            BuildingPrefab_Inst.transform.localEulerAngles = TownMaster.Instance.BuildingUIAngleTypeB;
            BuildingPrefab_Inst.transform.localScale	= Scale;

            // 업그레이드 가능 유무 체크
            if( CanUpgrade( NextBuildingIndex , false ) == 0 ) { UpgradeOK(); } // 업그레이드가 가능할 경우
            else if( CanUpgrade( NextBuildingIndex , false ) == 1 ) { UpgradeOK(); } // 골드 부족인경우
            // 선행 건물 레벨이 부족하면 조건만 빨간색으로 보이고 그래도 레벨업 버튼은 눌리게끔한다. 단,레벨업을 막아야함.
            else if( CanUpgrade( NextBuildingIndex , false ) == 2 ) { UpgradeNONeedCityHall(); } // 선행 건물 조건이 부족한 경우
            else if( CanUpgrade( NextBuildingIndex , false ) == 3 ) { UpgradeNO(); } // 마을회관 조건에 부족할 경우
            else if( CanUpgrade( NextBuildingIndex , false ) == -1 ) { UpgradeNO(); } // 테스트 체크 건물 로직 내에 없느경우


            // 프리미엄 패키지 구입 유무 체크
            if( TownMaster.Instance.TownMenuView.NowBuff_GetBuildingShop_BuildTime( NextBuildingIndex ) <= 0 )
            {
                // A zero or negative buffed build time hides the time row and shows the
                // experience-only row; any positive time shows the time row instead. The build
                // time is queried again here rather than reused from above.
                Obj_LevelUpTimeSet1.SetActive( false );
                Obj_LevelUpTimeSet2.SetActive( true );
            }
            else
            {
                Obj_LevelUpTimeSet1.SetActive( true );
                Obj_LevelUpTimeSet2.SetActive( false );
            }
        }
    }

    // HP 정보 업그레이드
    public void SettingUI_HP( DefaultBuilding thisDefaultBuilding , ref UILabel NowHp , ref UILabel NextHp )
    {
        // Unlike the other stat helpers this one has no null guard, so thisDefaultBuilding must be
        // non-null.
        int NextBuildingIndex = TableManager.GetBuildingInfo( thisDefaultBuilding.TableIndex ).NextBuilding_Index;
        if( NextBuildingIndex == -1 )
        {
            // 다음 건물이 없음
            NowHp.text = TableManager.GetBuildingUpgradeStateInfo( thisDefaultBuilding.TableIndex ).HitPoint.ToString();
            NextHp.text = TableManager.GetBuildingUpgradeStateInfo( thisDefaultBuilding.TableIndex ).HitPoint.ToString();
        }
        else
        {
            int Now_Hp = TableManager.GetBuildingUpgradeStateInfo( thisDefaultBuilding.TableIndex ).HitPoint;
            int Next_Hp = TableManager.GetBuildingUpgradeStateInfo( NextBuildingIndex ).HitPoint;
            NowHp.text = Now_Hp.ToString();
            // The next value in white is followed by the gain under a second NGUI color tag, e.g.
            // 1200 now and 1500 next gives 1500 then (+300). The labels are passed by ref but only
            // their text is written.
            NextHp.text = "[FFFFFF]" + Next_Hp.ToString() + "[DB5A14](+" + ( Next_Hp - Now_Hp ).ToString() + ")";
        }
    }

    // DP 정보 업그레이드
    public void SettingUI_DP( DefaultBuilding thisDefaultBuilding , ref UILabel NowDp , ref UILabel NextDp )
    {
        if( thisDefaultBuilding != null )
        {
            int NextBuildingIndex = TableManager.GetBuildingInfo( thisDefaultBuilding.TableIndex ).NextBuilding_Index;
            if( NextBuildingIndex == -1 )
            {
                // 다음 건물이 없음
                NowDp.text		= Mathf.Round( TableManager.GetBuildingUpgradeStateInfo( thisDefaultBuilding.TableIndex ).DefPoint ).ToString();
                NextDp.text	= Mathf.Round( TableManager.GetBuildingUpgradeStateInfo( thisDefaultBuilding.TableIndex ).DefPoint ).ToString();
            }
            else
            {
                // DefPoint is rounded to the nearest whole number before both display and
                // differencing, so 10.4 and 12.6 show 10 and 13 with (+3).
                int Now_Hp = (int)Mathf.Round( TableManager.GetBuildingUpgradeStateInfo( thisDefaultBuilding.TableIndex ).DefPoint );
                int Next_Hp = (int)Mathf.Round( TableManager.GetBuildingUpgradeStateInfo( NextBuildingIndex ).DefPoint );
                NowDp.text		= Now_Hp.ToString();
                NextDp.text	= "[FFFFFF]" + Next_Hp.ToString() + "[DB5A14](+" + ( Next_Hp - Now_Hp ).ToString() + ")";
            }
        }
    }

    // 공격력 정보 업그레이드
    public void SettingUI_AP( DefaultBuilding thisDefaultBuilding , ref UILabel NowAp , ref UILabel NextAp )
    {
        if( thisDefaultBuilding != null )
        {
            int NextBuildingIndex = TableManager.GetBuildingInfo( thisDefaultBuilding.TableIndex ).NextBuilding_Index;
            if( NextBuildingIndex == -1 )
            {
                // 다음 건물이 없음
                NowAp.text		= Mathf.Round( TableManager.GetBuildingUpgradeStateInfo( thisDefaultBuilding.TableIndex ).AtkPoint ).ToString();
                NextAp.text	= Mathf.Round( TableManager.GetBuildingUpgradeStateInfo( thisDefaultBuilding.TableIndex ).AtkPoint ).ToString();
            }
            else
            {
                // Same rounding as the defense row, applied to AtkPoint; the top level shows the
                // rounded current value in both columns.
                int Now_Hp = (int)Mathf.Round( TableManager.GetBuildingUpgradeStateInfo( thisDefaultBuilding.TableIndex ).AtkPoint );
                int Next_Hp = (int)Mathf.Round( TableManager.GetBuildingUpgradeStateInfo( NextBuildingIndex ).AtkPoint );
                NowAp.text = Now_Hp.ToString();
                NextAp.text = "[FFFFFF]" + Next_Hp.ToString() + "[DB5A14](+" + ( Next_Hp - Now_Hp ).ToString() + ")";
            }
        }
    }

    // 공격 범위 정보 업그레이드
    public void SettingUI_ARange( DefaultBuilding thisDefaultBuilding , ref UILabel NowARange , ref UILabel NextARange )
    {
        if( thisDefaultBuilding != null )
        {
            int NextBuildingIndex = TableManager.GetBuildingInfo( thisDefaultBuilding.TableIndex ).NextBuilding_Index;
            if( NextBuildingIndex == -1 )
            {
                // 다음 건물이 없음
                NowARange.text	= Mathf.Round( TableManager.GetBuildingUpgradeStateInfo( thisDefaultBuilding.TableIndex ).DetectRange ).ToString();
                NextARange.text	= Mathf.Round( TableManager.GetBuildingUpgradeStateInfo( thisDefaultBuilding.TableIndex ).DetectRange ).ToString();
            }
            else
            {
                // Values are rounded to whole numbers, then held as float; when they are equal no
                // gain is shown, otherwise the gain prints with two decimals, e.g. 5.4 and 6.6
                // become 5 and 7 and show 7 with (+2.00).
                float Now_Hp  = (int)Mathf.Round( TableManager.GetBuildingUpgradeStateInfo( thisDefaultBuilding.TableIndex ).DetectRange );
                float Next_Hp = (int)Mathf.Round( TableManager.GetBuildingUpgradeStateInfo( NextBuildingIndex ).DetectRange );
                NowARange.text = Now_Hp.ToString();

                if( ( Next_Hp - Now_Hp ) == 0.0f)
                {
                    NextARange.text = "[FFFFFF]" + Next_Hp.ToString();
                }
                else
                {
                    NextARange.text = "[FFFFFF]" + Next_Hp.ToString() + "[DB5A14](+" + ( Next_Hp - Now_Hp ).ToString( "F2" ) + ")";
                }
            }
        }
    }

    // 공격 속도 정보 업그레이드
    public void SettingUI_ASpeed( DefaultBuilding thisDefaultBuilding , ref UILabel NowASpeed , ref UILabel NextASpeed )
    {
        if( thisDefaultBuilding != null )
        {
            int NextBuildingIndex = TableManager.GetBuildingInfo( thisDefaultBuilding.TableIndex ).NextBuilding_Index;
            if( NextBuildingIndex == -1 )
            {
                // 다음 건물이 없음
                NowASpeed.text	= TableManager.GetBuildingUpgradeStateInfo( thisDefaultBuilding.TableIndex ).AtkDelay.ToString( "F1" );
                NextASpeed.text	= TableManager.GetBuildingUpgradeStateInfo( thisDefaultBuilding.TableIndex ).AtkDelay.ToString( "F1" );
            }
            else
            {
                // AtkDelay is shown unrounded to one decimal; the gain is the raw next-minus-now
                // difference after a literal plus sign, and an exact float match of the two values
                // suppresses it.
                float Now_Hp  = TableManager.GetBuildingUpgradeStateInfo( thisDefaultBuilding.TableIndex ).AtkDelay;
                float Next_Hp = TableManager.GetBuildingUpgradeStateInfo( NextBuildingIndex ).AtkDelay;
                NowASpeed.text = Now_Hp.ToString( "F1" );

                if( ( Next_Hp - Now_Hp ) == 0.0f)
                {
                    NextASpeed.text = "[FFFFFF]" + Next_Hp.ToString( "F1" );
                }
                else
                {
                    NextASpeed.text = "[FFFFFF]" + Next_Hp.ToString( "F1" ) + "[DB5A14](+" + ( Next_Hp - Now_Hp ).ToString( "F1" ) + ")";
                }
            }
        }
    }


    // 비축 가능 골드량 업그레이드
    public void SettingUI_SaveGold( DefaultBuilding thisDefaultBuilding , ref UILabel NowOp , ref UILabel NextOp )
    {
        if( thisDefaultBuilding != null )
        {
            int NextBuildingIndex = TableManager.GetBuildingInfo( thisDefaultBuilding.TableIndex ).NextBuilding_Index;
            if( NextBuildingIndex == -1 )
            {
                // 다음 건물이 없음
                NowOp.text		= TableManager.GetBuildingFunctionInfo( thisDefaultBuilding.TableIndex ).MaxGold.ToString();
                NextOp.text		= TableManager.GetBuildingFunctionInfo( thisDefaultBuilding.TableIndex ).MaxGold.ToString();
            }
            else
            {
                // Capacity comes from the building's function row rather than its state row; the
                // top level shows MaxGold in both columns.
                int Now_Hp = TableManager.GetBuildingFunctionInfo( thisDefaultBuilding.TableIndex ).MaxGold;
                int Next_Hp = TableManager.GetBuildingFunctionInfo( NextBuildingIndex ).MaxGold;
                NowOp.text		= Now_Hp.ToString();
                NextOp.text		= "[FFFFFF]" + Next_Hp.ToString() + "[DB5A14](+" + ( Next_Hp - Now_Hp ).ToString() + ")";
            }
        }
    }
	
	// 비축 가능 영기석량 업그레이드
	public void SettingUI_SaveManaStone( DefaultBuilding thisDefaultBuilding , ref UILabel NowOp , ref UILabel NextOp )
	{
		if( thisDefaultBuilding != null )
		{
			int NextBuildingIndex = TableManager.GetBuildingInfo( thisDefaultBuilding.TableIndex ).NextBuilding_Index;
			if( NextBuildingIndex == -1 )
			{
				// 다음 건물이 없음
				NowOp.text		= TableManager.GetBuildingFunctionInfo( thisDefaultBuilding.TableIndex ).MaxManaStone.ToString();
				NextOp.text		= TableManager.GetBuildingFunctionInfo( thisDefaultBuilding.TableIndex ).MaxManaStone.ToString();
			}
			else
			{
				// Same pattern as the gold capacity row, reading MaxManaStone from the function
				// rows of the current and next buildings.
				int Now_Hp = TableManager.GetBuildingFunctionInfo( thisDefaultBuilding.TableIndex ).MaxManaStone;
				int Next_Hp = TableManager.GetBuildingFunctionInfo( NextBuildingIndex ).MaxManaStone;
				NowOp.text		= Now_Hp.ToString();
				NextOp.text		= "[FFFFFF]" + Next_Hp.ToString() + "[DB5A14](+" + ( Next_Hp - Now_Hp ).ToString() + ")";
			}
		}
	}
	
	// 비축 가능 병력訓 업그레이드 
	public void SettingUI_SaveSoul( DefaultBuilding thisDefaultBuilding , ref UILabel NowOp , ref UILabel NextOp )
	{
		if( thisDefaultBuilding != null )
		{
			int NextBuildingIndex = TableManager.GetBuildingInfo( thisDefaultBuilding.TableIndex ).NextBuilding_Index;
			if( NextBuildingIndex == -1 )
			{
				// 다음 건물이 없음
				NowOp.text		= TableManager.GetBuildingFunctionInfo( thisDefaultBuilding.TableIndex ).MaxSoul.ToString();
				NextOp.text		= TableManager.GetBuildingFunctionInfo( thisDefaultBuilding.TableIndex ).MaxSoul.ToString();
			}
			else
			{
				// Same pattern again for MaxSoul; the gain is the plain integer difference of the
				// two rows.
				int Now_Hp = TableManager.GetBuildingFunctionInfo( thisDefaultBuilding.TableIndex ).MaxSoul;
				int Next_Hp = TableManager.GetBuildingFunctionInfo( NextBuildingIndex ).MaxSoul;
				NowOp.text		= Now_Hp.ToString();
				NextOp.text		= "[FFFFFF]" + Next_Hp.ToString() + "[DB5A14](+" + ( Next_Hp - Now_Hp ).ToString() + ")";
			}
		}
	}

    // 분당 골드 생산 업그레이드
    public void SettingUI_MakeGold( DefaultBuilding thisDefaultBuilding , ref UILabel NowOp , ref UILabel NextOp )
    {
        if( thisDefaultBuilding != null )
        {
            int NextBuildingIndex = TableManager.GetBuildingInfo( thisDefaultBuilding.TableIndex ).NextBuilding_Index;
            if( NextBuildingIndex == -1 )
            {
                // 다음 건물이 없음
                NowOp.text		= ( (int)Mathf.Round( TableManager.GetBuildingFunctionInfo( thisDefaultBuilding.TableIndex ).GoldTickSec * 3600.0f ) ).ToString();
                NextOp.text	= ( (int)Mathf.Round( TableManager.GetBuildingFunctionInfo( thisDefaultBuilding.TableIndex ).GoldTickSec * 3600.0f ) ).ToString();
            }
            else
            {
                // The tick value is multiplied by 3600 and rounded, e.g. GoldTickSec 0.25 shows
                // 900; both columns use the same scaling, so the gain is the difference of the
                // rounded values.
                int Now_Hp = (int)Mathf.Round( TableManager.GetBuildingFunctionInfo( thisDefaultBuilding.TableIndex ).GoldTickSec * 3600.0f );
                int Next_Hp = (int)Mathf.Round( TableManager.GetBuildingFunctionInfo( NextBuildingIndex ).GoldTickSec * 3600.0f );
                NowOp.text		= Now_Hp.ToString();
                NextOp.text	= "[FFFFFF]" + Next_Hp.ToString() + "[DB5A14](+" + ( Next_Hp - Now_Hp ).ToString() + ")";
            }
        }
    }
	
	// 분당 영기석 생산 업그레이드 
	public void SettingUI_MakeManaStone( DefaultBuilding thisDefaultBuilding , ref UILabel NowOp , ref UILabel NextOp )
	{
		if( thisDefaultBuilding != null )
		{
			int NextBuildingIndex = TableManager.GetBuildingInfo( thisDefaultBuilding.TableIndex ).NextBuilding_Index;
			if( NextBuildingIndex == -1 )
			{
				// 다음 건물이 없음
				NowOp.text		= ( (int)Mathf.Round( TableManager.GetBuildingFunctionInfo( thisDefaultBuilding.TableIndex ).ManaStoneTicSec * 3600.0f ) ).ToString();
				NextOp.text	= ( (int)Mathf.Round( TableManager.GetBuildingFunctionInfo( thisDefaultBuilding.TableIndex ).ManaStoneTicSec * 3600.0f ) ).ToString();
			}
			else
			{
				// ManaStoneTicSec gets the same 3600 scaling and rounding as the gold production
				// row.
				int Now_Hp = (int)Mathf.Round( TableManager.GetBuildingFunctionInfo( thisDefaultBuilding.TableIndex ).ManaStoneTicSec * 3600.0f );
				int Next_Hp = (int)Mathf.Round( TableManager.GetBuildingFunctionInfo( NextBuildingIndex ).ManaStoneTicSec * 3600.0f );
				NowOp.text		= Now_Hp.ToString();
				NextOp.text	= "[FFFFFF]" + Next_Hp.ToString() + "[DB5A14](+" + ( Next_Hp - Now_Hp ).ToString() + ")";
			}
		}
	}
	
	// 분당 병력訓 생산 업그레이드
	public void SettingUI_MakeSoul( DefaultBuilding thisDefaultBuilding , ref UILabel NowOp , ref UILabel NextOp )
	{
		if( thisDefaultBuilding != null )
		{
			int NextBuildingIndex = TableManager.GetBuildingInfo( thisDefaultBuilding.TableIndex ).NextBuilding_Index;
			if( NextBuildingIndex == -1 )
			{
				// 다음 건물이 없음
				NowOp.text		= ( (int)Mathf.Round( TableManager.GetBuildingFunctionInfo( thisDefaultBuilding.TableIndex ).SoulTicSec * 3600.0f ) ).ToString();
				NextOp.text	= ( (int)Mathf.Round( TableManager.GetBuildingFunctionInfo( thisDefaultBuilding.TableIndex ).SoulTicSec * 3600.0f ) ).ToString();
			}
			else
			{
				// SoulTicSec gets the same 3600 scaling and rounding as the gold production row.
				int Now_Hp = (int)Mathf.Round( TableManager.GetBuildingFunctionInfo( thisDefaultBuilding.TableIndex ).SoulTicSec * 3600.0f );
				int Next_Hp = (int)Mathf.Round( TableManager.GetBuildingFunctionInfo( NextBuildingIndex ).SoulTicSec * 3600.0f );
				NowOp.text		= Now_Hp.ToString();
				NextOp.text	= "[FFFFFF]" + Next_Hp.ToString() + "[DB5A14](+" + ( Next_Hp - Now_Hp ).ToString() + ")";
			}
		}
	}
	

    // 인구수 업그레이드
    public void SettingUI_SoldierPop( DefaultBuilding thisDefaultBuilding , ref UILabel NowPop , ref UILabel NextPop )
    {
        if( thisDefaultBuilding != null )
        {
            int NextBuildingIndex = TableManager.GetBuildingInfo( thisDefaultBuilding.TableIndex ).NextBuilding_Index;
            if( NextBuildingIndex == -1 )
            {
                // 다음 건물이 없음
                NowPop.text		= TableManager.GetBuildingFunctionInfo( thisDefaultBuilding.TableIndex ).MaxResident.ToString();
                NextPop.text	= TableManager.GetBuildingFunctionInfo( thisDefaultBuilding.TableIndex ).MaxResident.ToString();
            }
            else
            {
                // MaxResident is read from the function rows without rounding, since it is already
                // an integer.
                int Now_Hp = TableManager.GetBuildingFunctionInfo( thisDefaultBuilding.TableIndex ).MaxResident;
                int Next_Hp = TableManager.GetBuildingFunctionInfo( NextBuildingIndex ).MaxResident;
                NowPop.text		= Now_Hp.ToString();
                NextPop.text	= "[FFFFFF]" + Next_Hp.ToString() + "[DB5A14](+" + ( Next_Hp - Now_Hp ).ToString() + ")";
            }
        }
    }

    // 건물별 특수 설명 정보
    public void SettingUI_SpecialDesc( DefaultBuilding thisDefaultBuilding , ref GameObject NotNext , ref GameObject ExistNext , ref UILabel NowDesc , ref UILabel NextDesc )
    {
        if( thisDefaultBuilding != null )
        {
            int NextBuildingIndex = TableManager.GetBuildingInfo( thisDefaultBuilding.TableIndex ).NextBuilding_Index;
            // At the top level only NotNext is shown and the description labels are left
            // untouched; otherwise ExistNext shows the current and next rows' special descriptions
            // side by side. Either object may be null and is then skipped, but both labels must be
            // set for the next-level path.
            if( NextBuildingIndex == -1 )
            {
                // 현재 건물이 최대 레벨
                if( NotNext != null ) { NotNext.SetActive( true ); }
                if( ExistNext != null ) { ExistNext.SetActive( false ); }
            }
            else
            {
                // 심화건물 설명 존재
                if( NotNext != null ) { NotNext.SetActive( false ); }
                if( ExistNext != null ) { ExistNext.SetActive( true ); }
                NowDesc.text = TableManager.GetBuildingSpecialDescForTableIndex( thisDefaultBuilding.TableIndex );
                NextDesc.text = TableManager.GetBuildingSpecialDescForTableIndex( NextBuildingIndex );
            }
        }
    }






}//end of class BuildingUpgradeUI



/// <summary>
/// Serializable lets Unity show and save these fields when an instance is a field of a serialized
/// MonoBehaviour, since this class is not a component itself.
/// </summary>
[System.Serializable]
public class UpgradeUI_BaseBuilding : BuildingUpgradeUI
{
    public UILabel Label_BuildingLevelUp_Now_HP = null;
    public UILabel Label_BuildingLevelUp_Next_HP = null;
    public UILabel Label_BuildingLevelUp_Now_DP = null;
    public UILabel Label_BuildingLevelUp_Next_DP = null;
    /// <summary>
    /// Full setup: header and button state first, then the hit point and defense rows for this
    /// building type.
    /// </summary>
    public void SettingUI( DefaultBuilding thisDefaultBuilding )
	{
		SettingUIBase( thisDefaultBuilding );
		SettingUI_HP( thisDefaultBuilding , ref Label_BuildingLevelUp_Now_HP , ref Label_BuildingLevelUp_Next_HP );
		SettingUI_DP( thisDefaultBuilding , ref Label_BuildingLevelUp_Now_DP , ref Label_BuildingLevelUp_Next_DP );
	}

	public void UpdateUI( DefaultBuilding thisDefaultBuilding )
	{
		// A refresh redraws only the header and button; the HP and DP labels keep the values from
		// the last SettingUI call.
		UpdateUIBase( thisDefaultBuilding );
	}
}
