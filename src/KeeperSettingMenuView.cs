/*
 * Drives the keeper assignment panel for one building. SettingView shows the building model and
 * its current keeper, then builds the candidate hero list, and the sort tabs reorder that list by
 * rewriting each item's object name before repositioning the grid. NowKeeperInfo and
 * NowBuildingBaseIndex are the shared state read by the list refreshes and by the register and
 * cancel requests. Those requests go through AsyncSocket.AsyncProcess with send and receive
 * delegates. On an acknowledgement they update UserDataManager first, then redraw the keeper panel
 * through SettingNowKeeper and re-mark every list item through UpdateReadyKeeperList; a refusal
 * only raises a town warning.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class KeeperSettingMenuView : MonoBehaviour
{
    public KeeperViewController _KeeperViewController = null;

    /// <summary>
    /// Base index of the building on show; -1 means none, and CallReqKeeperRequest sends nothing
    /// while it is -1.
    /// </summary>
    public int NowBuildingBaseIndex = -1;
    /// <summary>
    /// Hero now keeping the building, or null; list items are compared with it by m_nUnitDBKey to
    /// decide which one shows the release state.
    /// </summary>
    public WD_Struct.HeroInfo NowKeeperInfo = null;

    public Transform BuildingPrefab_Parent = null;
    /// <summary>
    /// Model instance owned by this view; SettingView destroys it before creating the next one.
    /// </summary>
    GameObject BuildingPrefab_Inst = null;

    public UISprite Spr_KeeperImg = null;
    public UILabel Label_KeeperTypeName = null;
    public UILabel Label_KeeperName = null;
    public UILabel Label_KeeperGrade = null;
    public UILabel Label_KeeperLevel = null;
    public UILabel Label_KeeperClass = null;

    public UISprite Spr_KeeperSkillImg = null;

    public UIButtonMessage Msg_ReleaseBtn = null;

    public GameObject Prefab_KeeperListItem = null;

    public UIDraggablePanel DPanel_KeeperList = null;
    public UIGrid Grid_KeeperList = null;

    public GameObject Obj_Empty = null;

    public GameObject Obj_NowKeeper = null;
    public GameObject Obj_BaseHeroImg = null;

    public LongTouchDelegator Msg_SkillHelpBtn = null;
    public ToolTipDataView View_SkillData = null;

    public UIButtonMessage Msg_SelectSkillBtn = null;

    /// <summary>
    /// Items created by the SettingKeeperView overloads; the sort and refresh methods walk this
    /// list rather than the grid's children.
    /// </summary>
    List<KeeperSelectListItemView> ReadyKeeperList = new List<KeeperSelectListItemView>();

    public UILabel Label_CanHeroCount = null;

    public UICheckbox Tap_SortClass = null;
    public UICheckbox Tap_SortLevel = null;

    public UISprite SortClassArrow = null;
    public UISprite SortLevelArrow = null;

    /// <summary>
    /// True when the class tab was the last one sorted. Pressing the same tab again flips its
    /// direction, while switching tabs keeps the stored direction of the tab being switched to.
    /// </summary>
    bool isButtonClass = true;

    bool isSortClassDes = false;
    bool isSortLevelDes = true;

	/// <summary>
	/// Repositions the grid every frame while the controller reports the view as shown, so items
	/// added or renamed since the last frame are laid out again.
	/// </summary>
	void LateUpdate()
	{
		if( !_KeeperViewController.IsViewing )
		{
			return;
		}

		if( Grid_KeeperList != null )
		{
			Grid_KeeperList.Reposition();					
		}
	}

	/// <summary>
	/// Resets to the class tab. isSortClassDes is set to false here because SortClass flips it
	/// while isButtonClass is true, so the list ends up sorted by class descending with the class
	/// arrow at 270 degrees.
	/// </summary>
	public void InitTap()
	{
		if( Tap_SortClass != null )
		{
			Tap_SortClass.isChecked = true;
		}

		isButtonClass = true;

		isSortClassDes = false;
		isSortLevelDes = true;

		SortClassArrow.transform.localRotation = Quaternion.Euler( 0, 0, 270 );
		SortLevelArrow.transform.localRotation = Quaternion.Euler( 0, 0, 270 );

		SortClass();
	}

	/// <summary>
	/// Re-marks every item after the keeper changes. With a keeper set, the item whose DB key
	/// matches gets OnRelease, the others get OnSet, and an item with no hero info gets CanNotSet;
	/// with no keeper, every item gets OnSet.
	/// </summary>
	public void UpdateReadyKeeperList()
	{
		if( ReadyKeeperList != null )
		{
			foreach( KeeperSelectListItemView SelectHero in ReadyKeeperList )
			{
				//점령시킬뺴고
				if( NowKeeperInfo != null )
				{
					if( SelectHero.SelectHeroInfo != null )
					{
						if( NowKeeperInfo.m_nUnitDBKey == SelectHero.SelectHeroInfo.m_nUnitDBKey )
						{
							SelectHero.OnRelease();
						}
						else
						{
							SelectHero.OnSet();
						}
					}
					else
					{
						SelectHero.CanNotSet();
					}
				}
				else
				{
					SelectHero.OnSet();
				}
			}
		}
	}

	/// <summary>
	/// Zero is shown in gray, any other count in a fixed highlight colour.
	/// </summary>
	public void SettingCanHeroCount( int Count )
	{
		if( Label_CanHeroCount != null )
		{
			Label_CanHeroCount.text = Count.ToString();
		
			if( Count == 0 )
			{
				Label_CanHeroCount.color = Color.gray;
			}
			else
			{
				Label_CanHeroCount.color = new Color32( 246, 191, 40, 255 );
			}
		}
	}

	public void OnSkillHelp( GameObject Btn )
	{
		if( Debug.isDebugBuild ) Debug.Log( "m_nKeeperBuff :: " + NowKeeperInfo.m_nUnitIndex );
	}

	/// <summary>
	/// Replaces the building model and, only if the new model was created, records the building's
	/// base index and rebuilds the keeper panel and list. If creation returns null, the previous
	/// index and keeper stay in place.
	/// </summary>
	public void SettingView( KeeperListItemView View )
	{
		if( BuildingPrefab_Inst != null )
		{
			Destroy( BuildingPrefab_Inst );
		}
		BuildingPrefab_Inst = BuildingManager.Instance.InstantiateBuildingForUI( View.BuildingTableIndex, false );

		if( BuildingPrefab_Inst != null )
		{
			NowBuildingBaseIndex = View.BuildingBaseIndex;

			// Reparenting in Unity keeps the world transform and so changes localScale; the scale
			// is read first and restored after the move.
			Vector3 OrigSize = BuildingPrefab_Inst.transform.localScale;

			// Moves the model onto the GUI layer so it is drawn with the interface.
			NGUITools.SetLayer( BuildingPrefab_Inst, LayerMask.NameToLayer( "GUI" ) );
			BuildingPrefab_Inst.transform.parent = BuildingPrefab_Parent;
			BuildingPrefab_Inst.transform.localPosition = new Vector3( 0, 0, 0 );
			BuildingPrefab_Inst.transform.localScale = OrigSize;
			BuildingPrefab_Inst.transform.localEulerAngles = new Vector3( 14, 228, 15 );

			// Cleared first so a building without a keeper leaves no earlier hero behind when
			// SettingNowKeeper gets null.
			NowKeeperInfo = null;
			SettingNowKeeper( View.KeeperInfo );
			SettingKeeperList( View.BuildingBaseIndex );
		}
	}

	/// <summary>
	/// A null hero hides the keeper details and the release button and shows the placeholder image;
	/// otherwise the hero is stored as NowKeeperInfo and its picture, names, grade, level and class
	/// stars are filled in from the hero tables.
	/// </summary>
	public void SettingNowKeeper( WD_Struct.HeroInfo HeroInfo )
	{
		if( HeroInfo == null )
		{
			if( Obj_NowKeeper != null )
			{
				Obj_NowKeeper.SetActive( false );
			}
			if( Obj_BaseHeroImg != null )
			{
				Obj_BaseHeroImg.SetActive( true );
			}
			
			//해제시킬 HeroInfo가 없으면 해제버튼 꺼준다
			if( Msg_ReleaseBtn != null )
			{
				Msg_ReleaseBtn.gameObject.SetActive( false );
			}
			return;
		}
		if( Obj_NowKeeper != null )
		{
			Obj_NowKeeper.SetActive( true );
		}
		if( Obj_BaseHeroImg != null )
		{
			Obj_BaseHeroImg.SetActive( false );
		}
		if( Msg_ReleaseBtn != null )
		{
			Msg_ReleaseBtn.gameObject.SetActive( true );
		}
		NowKeeperInfo = HeroInfo;
		
		TownMaster.Instance.SetSpriteImage( ref Spr_KeeperImg, TableManager.GetHeroResource( HeroInfo.m_nUnitIndex ).SpriteName1, 
			TableManager.GetHeroResource( HeroInfo.m_nUnitIndex ).AtlasName );
		
		Label_KeeperTypeName.text = TableManager.GetHeroTypeName( HeroInfo.m_nUnitIndex );
		Label_KeeperName.text = TableManager.GetHeroName( HeroInfo.m_nUnitIndex );
		
		Label_KeeperGrade.text = "+" + HeroInfo.m_byGrade.ToString();
		
		Label_KeeperLevel.text = HeroInfo.m_byLevel.ToString();
		Label_KeeperClass.text =  TownMaster.Instance.ChangeGradeToStarNoBlank( TableManager.GetHeroBase( HeroInfo.m_nUnitIndex ).Class, TableManager.GetHeroBase( HeroInfo.m_nUnitIndex ).MaxClass );
		
		// Buff index 0 or -1 is treated as no keeper buff, which hides the skill icon; any other
		// index loads its icon and tooltip and points both skill buttons at the town main view.
		int BuffIndex = TableManager.GetHeroSkill( HeroInfo.m_nUnitIndex ).KeeperBuff;
		
		if( BuffIndex != 0 && BuffIndex != -1 )
		{
			Spr_KeeperSkillImg.gameObject.SetActive( true );
			TownMaster.Instance.SetSpriteImage( ref Spr_KeeperSkillImg, TableManager.GetBuffBase( BuffIndex ).SpriteName,
				TableManager.GetBuffBase( BuffIndex ).AtlasName );
			View_SkillData.SettingBuffIndex( BuffIndex );
			Msg_SelectSkillBtn.target = TownMaster.Instance.TownMainView.gameObject;
			Msg_SkillHelpBtn.EventReceiver = TownMaster.Instance.TownMainView.gameObject;
		}
		else
		{
			Spr_KeeperSkillImg.gameObject.SetActive( false );
		}
	}

	/// <summary>
	/// Resets the drag panel, empties the grid and ReadyKeeperList, and writes a count of zero. The
	/// empty marker is shown whenever ReadyKeeperList holds no items.
	/// </summary>
	public void SettingKeeperList( int BuildingBaseIndex )
	{
		TownMaster.Instance.InitDragPanel( ref DPanel_KeeperList );

		TownMaster.Instance.DeleteGridList( Grid_KeeperList );

		ReadyKeeperList.Clear();

		int CanHeroCount = 0;

		SettingCanHeroCount( CanHeroCount );

		if( ReadyKeeperList.Count > 0 )
		{
			if( Obj_Empty != null )
			{
				Obj_Empty.SetActive( false );
			}
		}
		else
		{
			if( Obj_Empty != null )
			{
				Obj_Empty.SetActive( true );
			}
		}
	}

	/// <summary>
	/// Builds a list item from a hero table index alone. The DB key is set to -1, and the object
	/// name starts with "0_" when usable or "1_" when not, followed by the hero's Kind.
	/// </summary>
	public void SettingKeeperView( int HeroIndex, bool IsOk )
	{
		GameObject instObj = Instantiate( Prefab_KeeperListItem, new Vector3( 0, 0, 0 ), Quaternion.identity ) as GameObject;
		KeeperSelectListItemView KS_View = instObj.GetComponent<KeeperSelectListItemView>();

		// Writes into the HeroInfo the prefab already holds, so the prefab must come with one.
		KS_View.SelectHeroInfo.m_nUnitIndex = HeroIndex;
		KS_View.SelectHeroInfo.m_nUnitDBKey = -1;

		KS_View.SettingView( HeroIndex, gameObject );

		if( KS_View.View_SkillData != null )
		{
			KS_View.View_SkillData.SettingBuffIndex( TableManager.GetHeroSkill( HeroIndex ).KeeperBuff );
		}

		if( IsOk == true )
		{
			KS_View.CanSet();
			instObj.transform.name = "0_";
		}
		else
		{
			KS_View.CanNotSet();
			instObj.transform.name = "1_";		
		}

		//점령시킬뺴고
		if( NowKeeperInfo != null )
		{
			if( KS_View.SelectHeroInfo != null )
			{
				if( NowKeeperInfo.m_nUnitDBKey == KS_View.SelectHeroInfo.m_nUnitDBKey )
				{
					KS_View.OnRelease();
				}
				else
				{
					KS_View.OnSet();
				}
			}
			else
			{
				KS_View.CanNotSet();
			}
		}
		else
		{
			KS_View.OnSet();
		}		

		instObj.transform.name = instObj.transform.name + TableManager.GetHeroBase( HeroIndex ).Kind;

		instObj.transform.parent = Grid_KeeperList.transform;
		instObj.transform.localPosition = new Vector3( 0, 0, 0 );
		instObj.transform.localScale = new Vector3( 1, 1, 1 );

		ReadyKeeperList.Add( KS_View );

		// Removes a UIPanel on the copy so its widgets come under the list's own panel.
		if( instObj.GetComponent<UIPanel>() != null )
		{
			Destroy( instObj.GetComponent<UIPanel>() );
		}
	}

	/// <summary>
	/// Builds a list item for an owned hero. SelectHeroInfo refers to the same HeroInfo object that
	/// was passed in, and the name only gains the Kind suffix after the instantiated name until a
	/// sort rewrites it.
	/// </summary>
	public void SettingKeeperView( WD_Struct.HeroInfo Hero, bool IsOk )
	{
		GameObject instObj = Instantiate( Prefab_KeeperListItem, new Vector3( 0, 0, 0 ), Quaternion.identity ) as GameObject;
		KeeperSelectListItemView KS_View = instObj.GetComponent<KeeperSelectListItemView>();

		KS_View.SelectHeroInfo = Hero;

		KS_View.SettingView( Hero, gameObject );

		if( KS_View.View_SkillData != null )
		{
			KS_View.View_SkillData.SettingBuffIndex( TableManager.GetHeroSkill( Hero.m_nUnitIndex ).KeeperBuff );
		}

		if( IsOk == true )
		{
			KS_View.CanSet();
		}
		else
		{
			KS_View.CanNotSet();
		}

		//점령시킬뺴고
		if( NowKeeperInfo != null )
		{
			if( NowKeeperInfo.m_nUnitDBKey == KS_View.SelectHeroInfo.m_nUnitDBKey )
			{
				KS_View.OnRelease();
			}
			else
			{
				KS_View.OnSet();
			}
		}
		else
		{
			KS_View.OnSet();
		}

		instObj.transform.name = instObj.transform.name + TableManager.GetHeroBase( Hero.m_nUnitIndex ).Kind;

		instObj.transform.parent = Grid_KeeperList.transform;
		instObj.transform.localPosition = new Vector3( 0, 0, 0 );
		instObj.transform.localScale = new Vector3( 1, 1, 1 );

		ReadyKeeperList.Add( KS_View );

		if( instObj.GetComponent<UIPanel>() != null )
		{
			Destroy( instObj.GetComponent<UIPanel>() );
		}
	}

	/// <summary>
	/// Sorts by class. Each item is renamed as a key, and the grid is then repositioned. With a
	/// usable hero of class 5 and level 30 in descending order, the name becomes "0__994_969_"
	/// followed by the hero name: usable items first, then class, then level descending, then name.
	/// </summary>
	public void SortClass()
	{
		if( isButtonClass == true )
		{
			isSortClassDes = isSortClassDes ? false : true;
		}

		if( isSortClassDes == true )
		{
			SortClassArrow.transform.localRotation = Quaternion.Euler( 0, 0, 270 );
		}
		else
		{
			SortClassArrow.transform.localRotation = Quaternion.Euler( 0, 0, 90 );
		}

		isButtonClass = true;

		if( Debug.isDebugBuild ) Debug.Log( isSortClassDes );

		foreach( KeeperSelectListItemView ChildTransform in ReadyKeeperList )
		{
			ChildTransform.transform.name = string.Empty;

			if( ChildTransform.IsOk == true )
			{
				ChildTransform.transform.name = "0_";
			}
			else
			{
				ChildTransform.transform.name = "1_";
			}

			int Temp = 0;
			if( isSortClassDes == true )
			{
				// Subtracting from 999 makes higher values give smaller keys, which gives the
				// descending order.
				Temp = 999 - ChildTransform.Hero_Class;
			}
			else
			{
				Temp = ChildTransform.Hero_Class;
			}
			ChildTransform.transform.name += "_" + Temp.ToString();

			Temp = 999 - ChildTransform.Hero_Level;
			ChildTransform.transform.name += "_" + Temp.ToString();
			ChildTransform.transform.name += "_" + ChildTransform.Hero_Name;
		}

		Grid_KeeperList.Reposition();
	}

	/// <summary>
	/// Sorts by level with the same key layout, but level comes before class. The level part is
	/// padded to three digits, so level 7 ascending gives "007" and level 30 descending gives
	/// "969".
	/// </summary>
	public void SortLevel()
	{
		if( isButtonClass == false )
		{
			isSortLevelDes = isSortLevelDes ? false : true;
		}

		if( isSortLevelDes == true )
		{
			SortLevelArrow.transform.localRotation = Quaternion.Euler( 0, 0, 270 );
		}
		else
		{
			SortLevelArrow.transform.localRotation = Quaternion.Euler( 0, 0, 90 );
		}

		isButtonClass = false;

		if( Debug.isDebugBuild ) Debug.Log( isSortLevelDes );

		foreach( KeeperSelectListItemView ChildTransform in ReadyKeeperList )
		{
			ChildTransform.transform.name = string.Empty;

			if( ChildTransform.IsOk == true )
			{
				ChildTransform.transform.name = "0_";
			}
			else
			{
				ChildTransform.transform.name = "1_";
			}

			int Temp = 0;
			if( isSortLevelDes == true )
			{
				Temp = 999 - ChildTransform.Hero_Level;
			}
			else
			{
				Temp = ChildTransform.Hero_Level;
			}
			ChildTransform.transform.name += "_" + Temp.ToString( "D3" );

			Temp = 999 - ChildTransform.Hero_Class;
			ChildTransform.transform.name += "_" + Temp.ToString();
			ChildTransform.transform.name += "_" + ChildTransform.Hero_Name;
		}

		Grid_KeeperList.Reposition();
	}

	/// <summary>
	/// The button sits two levels below the list item, so the item view is found on its
	/// grandparent. The request is sent only when that item exists, a building is chosen and the
	/// item carries hero info.
	/// </summary>
	public void CallReqKeeperRequest( GameObject Btn )
	{
		KeeperSelectListItemView instView = Btn.transform.parent.parent.GetComponent<KeeperSelectListItemView>();

		if( instView != null && NowBuildingBaseIndex != -1 && instView.SelectHeroInfo != null )
		{
			ReqKeeperRequest( NowBuildingBaseIndex, instView.SelectHeroInfo );
		}
	}

	/// <summary>
	/// Asks to remove the current keeper; nothing is sent while there is none.
	/// </summary>
	public void ReqKeeperCancelRequest( GameObject Btn )
	{
		if( NowKeeperInfo != null )
		{
			ReqKeeperCancelRequest( NowKeeperInfo );
		}
	}

	/// <summary>
	/// Clears the keeper state and redraws the panel and the list marks.
	/// </summary>
	public void OnCompleteAllOutKeeper()
	{
		NowKeeperInfo = null;

		SettingNowKeeper( NowKeeperInfo );
		UpdateReadyKeeperList();
	}

	//시설 점령하기
	public void ReqKeeperRequest( int BuildingBaseIdx, WD_Struct.HeroInfo HeroInfo )
	{
		AsyncSocketBase.Send_Process send_proc = null;
		AsyncSocketBase.Recv_Process recv_proc = null;
		AsyncSocketBase.Error_Process error_proc = null;
		
		// The request carries the building base index and the hero's DB key; the receive delegate
		// is passed along with it so the reply reaches recv_proc.
		send_proc = delegate ( AsyncSocketBase.Recv_Process recv_proc__ ) {
			if( Debug.isDebugBuild ) Debug.Log( "ReqKeeperRequest" );

			WD_ProtocolHero.CGS_REGISTER_KEEPER_REQ req = WD_ProtocolHero.CGS_REGISTER_KEEPER_REQ.CreateInstance();
			
			req.m_nBDBaseIndex = BuildingBaseIdx;
			req.m_nHeroIdentity = HeroInfo.m_nUnitDBKey;
			
			if( Debug.isDebugBuild ) Debug.Log( "BDBaseIndex : " + req.m_nBDBaseIndex + "_____HeroIdentity : " + req.m_nHeroIdentity );

			if( Debug.isDebugBuild ) Debug.Log( " this Kepper info " + KeeperSettingMenuView.DTInfoString( HeroInfo ) + "_____ Hero table index "  + HeroInfo.m_nUnitIndex );

			AsyncSocket.Instance.Send( req, recv_proc__ );
		};
		recv_proc = delegate ( object protocol ) {
			ReaL.Protocol buf = (ReaL.Protocol)protocol;
			if( buf.repository_id().Equals( "WD_ProtocolHero.GSC_REGISTER_KEEPER_ACK" ) )
			{
				WD_ProtocolHero.GSC_REGISTER_KEEPER_ACK ack = buf as WD_ProtocolHero.GSC_REGISTER_KEEPER_ACK;
				
				// Runs before SetKeeperBuilding, so whatever it releases for this building cannot
				// undo the registration that follows.
				UserDataManager.Instance.ReleaseAllKeeperBuilding( BuildingBaseIdx );	//점령하려하면 원래 점령하고 있던 사람은 내쫓는다

				NowKeeperInfo = null;
				NowKeeperInfo = HeroInfo;

				if( Debug.isDebugBuild ) Debug.Log( "Register OK : " + KeeperSettingMenuView.DTInfoString( ack.m_KeeperInfo ) +  "___Base" + ack.m_nBDBaseIndex );

				UserDataManager.Instance.SetKeeperBuilding( NowKeeperInfo, BuildingBaseIdx );

				SettingNowKeeper( NowKeeperInfo );
				UpdateReadyKeeperList();
			}
			else if( buf.repository_id().Equals( "WD_ProtocolHero.GSC_REGISTER_KEEPER_NAK" ) )
			{
				WD_ProtocolHero.GSC_REGISTER_KEEPER_NAK nak = buf as WD_ProtocolHero.GSC_REGISTER_KEEPER_NAK;
				if( Debug.isDebugBuild ) Debug.Log( "building So Far" );
				TownMaster.Instance.DetectTownWarnning( nak.m_wErrorCode, "WD_ProtocolHero" );
			}
		};
		error_proc = delegate ( System.Exception error ) {
			System.Exception buf = error as System.Exception;
		};
		AsyncSocket.Instance.AsyncProcess( send_proc, recv_proc, error_proc );
	}

	//시설 점령 취소하기
	public void ReqKeeperCancelRequest( WD_Struct.HeroInfo HeroInfo )
	{
		AsyncSocketBase.Send_Process send_proc = null;
		AsyncSocketBase.Recv_Process recv_proc = null;
		AsyncSocketBase.Error_Process error_proc = null;
		
		send_proc = delegate ( AsyncSocketBase.Recv_Process recv_proc__ ) {
			if( Debug.isDebugBuild ) Debug.Log( "ReqKeeperCancelRequest" );

			WD_ProtocolHero.CGS_CANCEL_KEEPER_REQ req = WD_ProtocolHero.CGS_CANCEL_KEEPER_REQ.CreateInstance();
			
			req.m_nHeroIdentity = HeroInfo.m_nUnitDBKey;
			
			if( Debug.isDebugBuild ) Debug.Log( "HeroIdentity : " + req.m_nHeroIdentity );
			
			AsyncSocket.Instance.Send( req, recv_proc__ );
		};
		recv_proc = delegate ( object protocol ) {
			ReaL.Protocol buf = (ReaL.Protocol)protocol;
			if( buf.repository_id().Equals( "WD_ProtocolHero.GSC_CANCEL_KEEPER_ACK" ) )
			{
				WD_ProtocolHero.GSC_CANCEL_KEEPER_ACK ack = buf as WD_ProtocolHero.GSC_CANCEL_KEEPER_ACK;
				
				if( Debug.isDebugBuild ) Debug.Log( "CANCEL_KEEPER OK " + KeeperSettingMenuView.DTInfoString( ack.m_KeeperInfo ) + "______" + "Base" + ack.m_nBDBaseIndex );

				NowKeeperInfo = null;
				UserDataManager.Instance.ReleaseKeeperBuilding( HeroInfo );

				SettingNowKeeper( NowKeeperInfo );
				UpdateReadyKeeperList();
			}
			else if( buf.repository_id().Equals( "WD_ProtocolHero.GSC_CANCEL_KEEPER_NAK" ) )
			{
				WD_ProtocolHero.GSC_CANCEL_KEEPER_NAK nak = buf as WD_ProtocolHero.GSC_CANCEL_KEEPER_NAK;
				TownMaster.Instance.DetectTownWarnning( nak.m_wErrorCode, "WD_ProtocolHero" );
			}
		};
		error_proc = delegate ( System.Exception error ) {
			System.Exception buf = error as System.Exception;
		};
		AsyncSocket.Instance.AsyncProcess( send_proc, recv_proc, error_proc );
	}

	// One line for the logs: the hero's key, table index, level and grade ("null" for none).
	public static string DTInfoString( WD_Struct.HeroInfo HeroInfo )
	{
		if( HeroInfo == null )
			return "null";
		return "DBKey[" + HeroInfo.m_nUnitDBKey + "] Index[" + HeroInfo.m_nUnitIndex + "] Lv[" + HeroInfo.m_byLevel + "] Grade[" + HeroInfo.m_byGrade + "]";
	}
}
