/*
 * Turns a TOWN_LINK value into a move on the town screen. GoToLink first closes building menus and
 * hides the selection effect, then switches on the link. Most cases look up the player's building
 * by type, or by group index. When a building is found, the case opens that building's view, or
 * the town menu followed by the upgrade window. When none is found, it shows a table string as a
 * notice and returns early. Menu, shop and storehouse cases write small values into GlobalData
 * before the view change. OnBuildingIcons turns the building icon object back on, but only in view
 * mode.
 */
using UnityEngine;
using UnityEngine.UI;

using WDServerCommunication;
using WD_Define;
using Define;

public partial class TownMaster : MonoBehaviour {

	/// <summary>
	/// iSubIndex is read only by the four LT_MENU_BUILDING_* cases, which copy it into
	/// GlobalTempValue2; every other link ignores it. Every case that breaks out of the switch ends
	/// with CloseMaterialItemInfo. Every failed building lookup returns before reaching it.
	/// </summary>
	public void GoToLink( TOWN_LINK Link, int iSubIndex = 0 ) {
		// Building menus are closed before the switch, so this runs for every link value,
		// including LT_CUSTOM, unknown values and links whose building lookup later fails.
		Instance.TownMainView._GamePlayViewController.OffAllBuildingMenu( true, true, false, false );

		// The selection effect is hidden for every link before any case runs, even for cases that
		// otherwise change nothing.
		RebuildUIViewController.Instance.SelectedEffect.SetActive( false );

		switch( Link ) {
		// LT_CUSTOM does no navigation of its own; only the shared steps before and after the
		// switch run for it.
		case TOWN_LINK.LT_CUSTOM: {
				break;
			}
		case TOWN_LINK.LT_MENU_BATTLE: {
				// CheckBattleNotice runs before the window test on the next line, so the test sees
				// any notice window it opened. While that window is showing, the Search view
				// change is skipped and the current view stays.
				CheckBattleNotice( );

				if( false == IsBattleNoticeWindowOn( ) ) {
					TownMainView.ChangeView( TownMainViewController.ViewType.Search, false );
				}

				break;
			}
		case TOWN_LINK.LT_MENU_BATTLE_STAGE: {
				// The PVE indicator flag is set before the battle check, so it stays true even
				// when the notice window blocks the change to the Search view.
				GlobalData.Instance.IsShowPVEIndicator = true;

				CheckBattleNotice( );

				if( false == IsBattleNoticeWindowOn( ) ) {
					TownMainView.ChangeView( TownMainViewController.ViewType.Search, false );
				}
				break;
			}
		case TOWN_LINK.LT_MENU_SHOP_HEROSHOP: {
				// GlobalTempValue is written before ChangeView, so it is already set when the Shop
				// view opens. The hero shop link writes 0 and the gem shop link writes 2; that
				// value is the only difference between the two cases.
				GlobalData.Instance.GlobalTempValue = 0;
				TownMainView.ChangeView( TownMainViewController.ViewType.Shop, false );
				break;
			}
		case TOWN_LINK.LT_MENU_SHOP_GEMSHOP: {
				GlobalData.Instance.GlobalTempValue = 2;
				TownMainView.ChangeView( TownMainViewController.ViewType.Shop, false );
				break;
			}
		case TOWN_LINK.LT_GENERALSTORE_BUY: {
				// The boolean result picks the branch: true opens the wholesale shop view, false
				// shows the notice and leaves the current view unchanged.
				if( true == UserDataManager.Instance.FindAndSetBuildingByType(
						    WD_Define.BUILDING_TYPE.BT_WHOLESALE_SHOP, true ) ) {
					TownMainView.ChangeView(
						TownMainViewController.ViewType.BT_WHOLESALE_SHOP, false );
				} else {
					// Every not-found branch in this switch uses the same table string (350001873,
					// no region code). Changing it in one case would make that case show a
					// different notice from all the others.
					Instance.OnNoticeMessage(
						TableManager.GetETCString( 350001873, eRegionCode.NONE ) );
					// Returning instead of breaking skips CloseMaterialItemInfo at the end, so a
					// material info panel that was open stays open when the building is missing.
					return;
				}
				break;
			}
		case TOWN_LINK.LT_GEMREFINERY_MIX: {
				if( true == UserDataManager.Instance.FindAndSetBuildingByType(
						    WD_Define.BUILDING_TYPE.BT_GEMSTONEMIXSHOP, true ) ) {
					TownMainView.ChangeView(
						TownMainViewController.ViewType.BT_GemMix, false );
				} else {
					Instance.OnNoticeMessage(
						TableManager.GetETCString( 350001873, eRegionCode.NONE ) );
					return;
				}
				break;
			}
		case TOWN_LINK.LT_GEMSHOP_PRODUCTION: {
				if( true == UserDataManager.Instance.FindAndSetBuildingByType(
						    WD_Define.BUILDING_TYPE.BT_GEMSTONESHOP, true ) ) {
					// The production links from the gem shop through LT_PONDOFWAVE_PRODUCTION all
					// open the same BT_ProductItem view. The building type passed to the lookup is
					// the only thing that tells these cases apart.
					TownMainView.ChangeView(
						TownMainViewController.ViewType.BT_ProductItem, false );
				} else {
					Instance.OnNoticeMessage(
						TableManager.GetETCString( 350001873, eRegionCode.NONE ) );
					return;
				}
				break;
			}
		case TOWN_LINK.LT_CHUBBYBIRDSNEST_PRODUCTION: {
				if( true == UserDataManager.Instance.FindAndSetBuildingByType(
						    WD_Define.BUILDING_TYPE.BT_FATBIRD, true ) ) {
					TownMainView.ChangeView(
						TownMainViewController.ViewType.BT_ProductItem, false );
				} else {
					Instance.OnNoticeMessage(
						TableManager.GetETCString( 350001873, eRegionCode.NONE ) );
					return;
				}
				break;
			}
		case TOWN_LINK.LT_LANTERNFACTORY_PRODUCTION: {
				if( true == UserDataManager.Instance.FindAndSetBuildingByType(
						    WD_Define.BUILDING_TYPE.BT_LANTERN, true ) ) {
					TownMainView.ChangeView(
						TownMainViewController.ViewType.BT_ProductItem, false );
				} else {
					Instance.OnNoticeMessage(
						TableManager.GetETCString( 350001873, eRegionCode.NONE ) );
					return;
				}
				break;
			}
		case TOWN_LINK.LT_TREEOFLIFE_PRODUCTION: {
				if( true == UserDataManager.Instance.FindAndSetBuildingByType(
						    WD_Define.BUILDING_TYPE.BT_TREEOFLIFE, true ) ) {
					TownMainView.ChangeView(
						TownMainViewController.ViewType.BT_ProductItem, false );
				} else {
					Instance.OnNoticeMessage(
						TableManager.GetETCString( 350001873, eRegionCode.NONE ) );
					return;
				}
				break;
			}
		case TOWN_LINK.LT_CANDLEFACTORY_PRODUCTION: {
				if( true == UserDataManager.Instance.FindAndSetBuildingByType(
						    WD_Define.BUILDING_TYPE.BT_CANDLE, true ) ) {
					TownMainView.ChangeView(
						TownMainViewController.ViewType.BT_ProductItem, false );
				} else {
					Instance.OnNoticeMessage(
						TableManager.GetETCString( 350001873, eRegionCode.NONE ) );
					return;
				}
				break;
			}
		case TOWN_LINK.LT_STARPOWDERSHOP_PRODUCTION: {
				if( true == UserDataManager.Instance.FindAndSetBuildingByType(
						    WD_Define.BUILDING_TYPE.BT_STARPOWDER, true ) ) {
					TownMainView.ChangeView(
						TownMainViewController.ViewType.BT_ProductItem, false );
				} else {
					Instance.OnNoticeMessage(
						TableManager.GetETCString( 350001873, eRegionCode.NONE ) );
					return;
				}
				break;
			}
		case TOWN_LINK.LT_SPRITESFISHERY_PRODUCTION: {
				if( true == UserDataManager.Instance.FindAndSetBuildingByType(
						    WD_Define.BUILDING_TYPE.BT_FAIRYFISHING, true ) ) {
					TownMainView.ChangeView(
						TownMainViewController.ViewType.BT_ProductItem, false );
				} else {
					Instance.OnNoticeMessage(
						TableManager.GetETCString( 350001873, eRegionCode.NONE ) );
					return;
				}
				break;
			}
		case TOWN_LINK.LT_MAGICIANSHOUSE_PRODUCTION: {
				if( true == UserDataManager.Instance.FindAndSetBuildingByType(
						    WD_Define.BUILDING_TYPE.BT_MAGICIAN, true ) ) {
					TownMainView.ChangeView(
						TownMainViewController.ViewType.BT_ProductItem, false );
				} else {
					Instance.OnNoticeMessage(
						TableManager.GetETCString( 350001873, eRegionCode.NONE ) );
					return;
				}
				break;
			}
		case TOWN_LINK.LT_PONDOFWAVE_PRODUCTION: {
				if( true == UserDataManager.Instance.FindAndSetBuildingByType(
						    WD_Define.BUILDING_TYPE.BT_PUDDLESOUND, true ) ) {
					TownMainView.ChangeView(
						TownMainViewController.ViewType.BT_ProductItem, false );
				} else {
					Instance.OnNoticeMessage(
						TableManager.GetETCString( 350001873, eRegionCode.NONE ) );
					return;
				}
				break;
			}
		case TOWN_LINK.LT_MENU_LOBBY: {
				// The lobby link hands everything to ChangeToLobbyView and does no building check,
				// so it can never reach the not-found notice.
				ChangeToLobbyView( );
				break;
			}
		case TOWN_LINK.LT_MENU_BUILDING_NORMAL: {
				// The four building-menu links differ only in GlobalTempValue: 0 normal, 1 battle,
				// 2 gimmick, 3 production. For example, LT_MENU_BUILDING_BATTLE with iSubIndex 4
				// sets GlobalTempValue to 1 and GlobalTempValue2 to 4 before the Build view opens.
				GlobalData.Instance.GlobalTempValue = 0;
				// With the default iSubIndex of 0, GlobalTempValue2 is reset to 0 instead of
				// keeping the value from an earlier call.
				GlobalData.Instance.GlobalTempValue2 = iSubIndex;
				TownMainView.ChangeView( TownMainViewController.ViewType.Build, false );
				break;
			}
		case TOWN_LINK.LT_MENU_BUILDING_BATTLE: {
				GlobalData.Instance.GlobalTempValue = 1;
				GlobalData.Instance.GlobalTempValue2 = iSubIndex;
				TownMainView.ChangeView( TownMainViewController.ViewType.Build, false );
				break;
			}
		case TOWN_LINK.LT_MENU_BUILDING_GIMMICK: {
				GlobalData.Instance.GlobalTempValue = 2;
				GlobalData.Instance.GlobalTempValue2 = iSubIndex;
				TownMainView.ChangeView( TownMainViewController.ViewType.Build, false );
				break;
			}
		case TOWN_LINK.LT_MENU_BUILDING_PRODUCTION: {
				GlobalData.Instance.GlobalTempValue = 3;
				GlobalData.Instance.GlobalTempValue2 = iSubIndex;
				TownMainView.ChangeView( TownMainViewController.ViewType.Build, false );
				break;
			}
		case TOWN_LINK.LT_STOREHOUSE_LEVELUP: {
				if( true == UserDataManager.Instance.FindAndSetBuildingByType(
						    WD_Define.BUILDING_TYPE.BT_STOREHOUSE, true ) ) {
					// Every level-up case first changes to TownMenu and then calls
					// InvokeOpenBuildUpgradeWindow, so the upgrade request comes after the menu
					// view is in place.
					TownMainView.ChangeView(
						TownMainViewController.ViewType.TownMenu, false );
					Instance.TownMainView.InvokeOpenBuildUpgradeWindow( );
				} else {
					Instance.OnNoticeMessage(
						TableManager.GetETCString( 350001873, eRegionCode.NONE ) );
					return;
				}
				break;
			}
		case TOWN_LINK.LT_BARRACK_PRODUCTION: {
				// Barrack production opens its own BT_BARRACK view rather than the shared
				// BT_ProductItem view used by the production links above.
				if( true == UserDataManager.Instance.FindAndSetBuildingByType(
						    WD_Define.BUILDING_TYPE.BT_BARRACKS, true ) ) {
					TownMainView.ChangeView(
						TownMainViewController.ViewType.BT_BARRACK, false );
				} else {
					Instance.OnNoticeMessage(
						TableManager.GetETCString( 350001873, eRegionCode.NONE ) );
					return;
				}
				break;
			}
		case TOWN_LINK.LT_BLACKSMITH_SOLDIERLV: {
				// GlobalTempValue is written before the blacksmith lookup, so it becomes 0 even
				// when no blacksmith is found and the notice is shown. The skill-level case below
				// does the same with 1.
				GlobalData.Instance.GlobalTempValue = 0;

				if( true == UserDataManager.Instance.FindAndSetBuildingByType(
						    WD_Define.BUILDING_TYPE.BT_BLACKSMITH, true ) ) {
					TownMainView.ChangeView(
						TownMainViewController.ViewType.BT_BLACKSMITH, false );
				} else {
					Instance.OnNoticeMessage(
						TableManager.GetETCString( 350001873, eRegionCode.NONE ) );
					return;
				}
				break;
			}
		case TOWN_LINK.LT_BLACKSMITH_SOLDIERSKILLLV: {
				GlobalData.Instance.GlobalTempValue = 1;

				if( true == UserDataManager.Instance.FindAndSetBuildingByType(
						    WD_Define.BUILDING_TYPE.BT_BLACKSMITH, true ) ) {
					TownMainView.ChangeView(
						TownMainViewController.ViewType.BT_BLACKSMITH, false );
				} else {
					Instance.OnNoticeMessage(
						TableManager.GetETCString( 350001873, eRegionCode.NONE ) );
					return;
				}
				break;
			}
		case TOWN_LINK.LT_MAGICCORE_LEVELUP: {
				if( true == UserDataManager.Instance.FindAndSetBuildingByType(
						    WD_Define.BUILDING_TYPE.BT_MAGICCORE, true ) ) {
					TownMainView.ChangeView(
						TownMainViewController.ViewType.TownMenu, false );
					Instance.TownMainView.InvokeOpenBuildUpgradeWindow( );
				} else {
					Instance.OnNoticeMessage(
						TableManager.GetETCString( 350001873, eRegionCode.NONE ) );
					return;
				}
				break;
			}
		case TOWN_LINK.LT_BOWTOWER_EQUI: {
				if( true == UserDataManager.Instance.FindAndSetBuildingByType(
						    WD_Define.BUILDING_TYPE.BT_BOWTOWER, true ) ) {
					// Bow tower equipment opens the BT_GemSetting view. The bow tower level-up
					// case below uses the same lookup but goes to TownMenu and the upgrade window.
					TownMainView.ChangeView(
						TownMainViewController.ViewType.BT_GemSetting, false );
				} else {
					Instance.OnNoticeMessage(
						TableManager.GetETCString( 350001873, eRegionCode.NONE ) );
					return;
				}
				break;
			}
		case TOWN_LINK.LT_BOWTOWER_LEVELUP: {
				if( true == UserDataManager.Instance.FindAndSetBuildingByType(
						    WD_Define.BUILDING_TYPE.BT_BOWTOWER, true ) ) {
					TownMainView.ChangeView(
						TownMainViewController.ViewType.TownMenu, false );
					Instance.TownMainView.InvokeOpenBuildUpgradeWindow( );
				} else {
					Instance.OnNoticeMessage(
						TableManager.GetETCString( 350001873, eRegionCode.NONE ) );
					return;
				}
				break;
			}
		case TOWN_LINK.LT_ARMYCAMP_LEVELUP: {
				if( true == UserDataManager.Instance.FindAndSetBuildingByType(
						    WD_Define.BUILDING_TYPE.BT_HOUSE, true ) ) {
					TownMainView.ChangeView(
						TownMainViewController.ViewType.TownMenu, false );
					Instance.TownMainView.InvokeOpenBuildUpgradeWindow( );
				} else {
					Instance.OnNoticeMessage(
						TableManager.GetETCString( 350001873, eRegionCode.NONE ) );
					return;
				}
				break;
			}
		case TOWN_LINK.LT_CRYSTALTEMPLE_PRODUCTION: {
				if( true == UserDataManager.Instance.FindAndSetBuildingByType(
						    WD_Define.BUILDING_TYPE.BT_CRYSTALASSOCIATION, true ) ) {
					TownMainView.ChangeView(
						TownMainViewController.ViewType.BT_CRYSTALASSOCIATION, false );
				} else {
					Instance.OnNoticeMessage(
						TableManager.GetETCString( 350001873, eRegionCode.NONE ) );
					return;
				}
				break;
			}
		case TOWN_LINK.LT_CITYHALL_LEVELUP: {
				if( true == UserDataManager.Instance.FindAndSetBuildingByType(
						    WD_Define.BUILDING_TYPE.BT_CITYHALL, true ) ) {
					// Only the city hall case calls ChangeToTownView before switching to TownMenu.
					// It is also the only case that clears the back-button list before asking for
					// the upgrade window.
					ChangeToTownView( );
					TownMainView.ChangeView(
						TownMainViewController.ViewType.TownMenu, false );
					// CleanArrayList runs after the view change and before the upgrade window is
					// requested.
					BackButtonManager.Instance.CleanArrayList( );
					Instance.TownMainView.InvokeOpenBuildUpgradeWindow( );
					// Building menus are closed a second time here, with the same arguments as at
					// the start of GoToLink. This call comes after the view change and the upgrade
					// window request.
					Instance.TownMainView._GamePlayViewController.OffAllBuildingMenu( true, true, false, false );
				} else {
					Instance.OnNoticeMessage(
						TableManager.GetETCString( 350001873, eRegionCode.NONE ) );
					return;
				}
				break;
			}
		case TOWN_LINK.LT_STOREHOUSE_INVENTORY: {
				if( true == UserDataManager.Instance.FindAndSetBuildingByType(
						    WD_Define.BUILDING_TYPE.BT_STOREHOUSE, true ) ) {
					// The inventory link does not set WareHouseCategoryValue. Whatever an earlier
					// LT_STOREHOUSE_GEM or LT_STOREHOUSE_OTHER call stored is still in place when
					// BT_STOREHOUSE opens.
					TownMainView.ChangeView(
						TownMainViewController.ViewType.BT_STOREHOUSE, false );
				} else {
					Instance.OnNoticeMessage(
						TableManager.GetETCString( 350001873, eRegionCode.NONE ) );
					return;
				}
				break;
			}
		case TOWN_LINK.LT_GOLDMINE_LEVLEUP: {
				if( true == UserDataManager.Instance.FindAndSetBuildingByType(
						    WD_Define.BUILDING_TYPE.BT_GOLDMINE, true ) ) {
					TownMainView.ChangeView(
						TownMainViewController.ViewType.TownMenu, false );
					Instance.TownMainView.InvokeOpenBuildUpgradeWindow( );
				} else {
					Instance.OnNoticeMessage(
						TableManager.GetETCString( 350001873, eRegionCode.NONE ) );
					return;
				}
				break;
			}
		case TOWN_LINK.LT_MORTARTOWER_LEVELUP: {
				if( true == UserDataManager.Instance.FindAndSetBuildingByType(
						    WD_Define.BUILDING_TYPE.BT_MOTARTOWER, true ) ) {
					TownMainView.ChangeView(
						TownMainViewController.ViewType.TownMenu, false );
					Instance.TownMainView.InvokeOpenBuildUpgradeWindow( );
				} else {
					Instance.OnNoticeMessage(
						TableManager.GetETCString( 350001873, eRegionCode.NONE ) );
					return;
				}
				break;
			}
		case TOWN_LINK.LT_CRYSTALGUARDIAN_LEVELUP: {
				if( true == UserDataManager.Instance.FindAndSetBuildingByType(
						    WD_Define.BUILDING_TYPE.BT_GUARDIAN, true ) ) {
					TownMainView.ChangeView(
						TownMainViewController.ViewType.TownMenu, false );
					Instance.TownMainView.InvokeOpenBuildUpgradeWindow( );
				} else {
					Instance.OnNoticeMessage(
						TableManager.GetETCString( 350001873, eRegionCode.NONE ) );
					return;
				}
				break;
			}
		case TOWN_LINK.LT_STATUEOFTERRARESS_LEVELUP: {
				if( true == UserDataManager.Instance.FindAndSetBuildingByType(
						    WD_Define.BUILDING_TYPE.BT_STATUEOFEARTHGODDESS, true ) ) {
					TownMainView.ChangeView(
						TownMainViewController.ViewType.TownMenu, false );
					Instance.TownMainView.InvokeOpenBuildUpgradeWindow( );
				} else {
					Instance.OnNoticeMessage(
						TableManager.GetETCString( 350001873, eRegionCode.NONE ) );
					return;
				}
				break;
			}
		case TOWN_LINK.LT_BLACKSMITH_LEVELUP: {
				if( true == UserDataManager.Instance.FindAndSetBuildingByType(
						    WD_Define.BUILDING_TYPE.BT_BLACKSMITH, true ) ) {
					TownMainView.ChangeView(
						TownMainViewController.ViewType.TownMenu, false );
					Instance.TownMainView.InvokeOpenBuildUpgradeWindow( );
				} else {
					Instance.OnNoticeMessage(
						TableManager.GetETCString( 350001873, eRegionCode.NONE ) );
					return;
				}
				break;
			}
		case TOWN_LINK.LT_STARPOWDERSHOP_LEVELUP: {
				// Buildings that have both a production link and a level-up link use the same
				// lookup in both cases; only the view opened afterwards differs.
				if( true == UserDataManager.Instance.FindAndSetBuildingByType(
						    WD_Define.BUILDING_TYPE.BT_STARPOWDER, true ) ) {
					TownMainView.ChangeView(
						TownMainViewController.ViewType.TownMenu, false );
					Instance.TownMainView.InvokeOpenBuildUpgradeWindow( );
				} else {
					Instance.OnNoticeMessage(
						TableManager.GetETCString( 350001873, eRegionCode.NONE ) );
					return;
				}
				break;
			}
		case TOWN_LINK.LT_CANNONTOWER_LEVELUP: {
				if( true == UserDataManager.Instance.FindAndSetBuildingByType(
						    WD_Define.BUILDING_TYPE.BT_CANONTOWER, true ) ) {
					TownMainView.ChangeView(
						TownMainViewController.ViewType.TownMenu, false );
					Instance.TownMainView.InvokeOpenBuildUpgradeWindow( );
				} else {
					Instance.OnNoticeMessage(
						TableManager.GetETCString( 350001873, eRegionCode.NONE ) );
					return;
				}
				break;
			}
		case TOWN_LINK.LT_SPRITESFISHERY_LEVELUP: {
				if( true == UserDataManager.Instance.FindAndSetBuildingByType(
						    WD_Define.BUILDING_TYPE.BT_FAIRYFISHING, true ) ) {
					TownMainView.ChangeView(
						TownMainViewController.ViewType.TownMenu, false );
					Instance.TownMainView.InvokeOpenBuildUpgradeWindow( );
				} else {
					Instance.OnNoticeMessage(
						TableManager.GetETCString( 350001873, eRegionCode.NONE ) );
					return;
				}
				break;
			}
		case TOWN_LINK.LT_LIGHTNINGTOWER_LEVELUP: {
				if( true == UserDataManager.Instance.FindAndSetBuildingByType(
						    WD_Define.BUILDING_TYPE.BT_LIGHTNINGTOWER, true ) ) {
					TownMainView.ChangeView(
						TownMainViewController.ViewType.TownMenu, false );
					Instance.TownMainView.InvokeOpenBuildUpgradeWindow( );
				} else {
					Instance.OnNoticeMessage(
						TableManager.GetETCString( 350001873, eRegionCode.NONE ) );
					return;
				}
				break;
			}
		case TOWN_LINK.LT_TREEOFLIFE_LEVELUP: {
				if( true == UserDataManager.Instance.FindAndSetBuildingByType(
						    WD_Define.BUILDING_TYPE.BT_TREEOFLIFE, true ) ) {
					TownMainView.ChangeView(
						TownMainViewController.ViewType.TownMenu, false );
					Instance.TownMainView.InvokeOpenBuildUpgradeWindow( );
				} else {
					Instance.OnNoticeMessage(
						TableManager.GetETCString( 350001873, eRegionCode.NONE ) );
					return;
				}
				break;
			}
		case TOWN_LINK.LT_CANDLEFACTORY_LEVELUP: {
				if( true == UserDataManager.Instance.FindAndSetBuildingByType(
						    WD_Define.BUILDING_TYPE.BT_CANDLE, true ) ) {
					TownMainView.ChangeView(
						TownMainViewController.ViewType.TownMenu, false );
					Instance.TownMainView.InvokeOpenBuildUpgradeWindow( );
				} else {
					Instance.OnNoticeMessage(
						TableManager.GetETCString( 350001873, eRegionCode.NONE ) );
					return;
				}
				break;
			}
		case TOWN_LINK.LT_MAGICIANSHOUSE_LEVELUP: {
				if( true == UserDataManager.Instance.FindAndSetBuildingByType(
						    WD_Define.BUILDING_TYPE.BT_MAGICIAN, true ) ) {
					TownMainView.ChangeView(
						TownMainViewController.ViewType.TownMenu, false );
					Instance.TownMainView.InvokeOpenBuildUpgradeWindow( );
				} else {
					Instance.OnNoticeMessage(
						TableManager.GetETCString( 350001873, eRegionCode.NONE ) );
					return;
				}
				break;
			}
		case TOWN_LINK.LT_MANASTONEMINE_LEVELUP: {
				if( true == UserDataManager.Instance.FindAndSetBuildingByType(
						    WD_Define.BUILDING_TYPE.BT_CRYSTALMINE, true ) ) {
					TownMainView.ChangeView(
						TownMainViewController.ViewType.TownMenu, false );
					Instance.TownMainView.InvokeOpenBuildUpgradeWindow( );
				} else {
					Instance.OnNoticeMessage(
						TableManager.GetETCString( 350001873, eRegionCode.NONE ) );
					return;
				}
				break;
			}
		case TOWN_LINK.LT_PONDOFWAVE_LEVELUP: {
				if( true == UserDataManager.Instance.FindAndSetBuildingByType(
						    WD_Define.BUILDING_TYPE.BT_PUDDLESOUND, true ) ) {
					TownMainView.ChangeView(
						TownMainViewController.ViewType.TownMenu, false );
					Instance.TownMainView.InvokeOpenBuildUpgradeWindow( );
				} else {
					Instance.OnNoticeMessage(
						TableManager.GetETCString( 350001873, eRegionCode.NONE ) );
					return;
				}
				break;
			}
		case TOWN_LINK.LT_CHUBBYBIRDSNEST_LEVELUP: {
				if( true == UserDataManager.Instance.FindAndSetBuildingByType(
						    WD_Define.BUILDING_TYPE.BT_FATBIRD, true ) ) {
					TownMainView.ChangeView(
						TownMainViewController.ViewType.TownMenu, false );
					Instance.TownMainView.InvokeOpenBuildUpgradeWindow( );
				} else {
					Instance.OnNoticeMessage(
						TableManager.GetETCString( 350001873, eRegionCode.NONE ) );
					return;
				}
				break;
			}
		case TOWN_LINK.LT_LANTERNFACTORY_LEVELUP: {
				if( true == UserDataManager.Instance.FindAndSetBuildingByType(
						    WD_Define.BUILDING_TYPE.BT_LANTERN, true ) ) {
					TownMainView.ChangeView(
						TownMainViewController.ViewType.TownMenu, false );
					Instance.TownMainView.InvokeOpenBuildUpgradeWindow( );
				} else {
					Instance.OnNoticeMessage(
						TableManager.GetETCString( 350001873, eRegionCode.NONE ) );
					return;
				}
				break;
			}
		case TOWN_LINK.LT_GEMSHOP_LEVELUP: {
				if( true == UserDataManager.Instance.FindAndSetBuildingByType(
						    WD_Define.BUILDING_TYPE.BT_GEMSTONESHOP, true ) ) {
					TownMainView.ChangeView(
						TownMainViewController.ViewType.TownMenu, false );
					Instance.TownMainView.InvokeOpenBuildUpgradeWindow( );
				} else {
					Instance.OnNoticeMessage(
						TableManager.GetETCString( 350001873, eRegionCode.NONE ) );
					return;
				}
				break;
			}
		case TOWN_LINK.LT_BARRACK_LEVELUP: {
				if( true == UserDataManager.Instance.FindAndSetBuildingByType(
						    WD_Define.BUILDING_TYPE.BT_BARRACKS, true ) ) {
					TownMainView.ChangeView(
						TownMainViewController.ViewType.TownMenu, false );
					Instance.TownMainView.InvokeOpenBuildUpgradeWindow( );
				} else {
					Instance.OnNoticeMessage(
						TableManager.GetETCString( 350001873, eRegionCode.NONE ) );
					return;
				}
				break;
			}
		case TOWN_LINK.LT_POOLOFSTICKNESS_LEVELUP: {
				// The links from here on look up the building by a literal group index instead of
				// a building type. The boolean result is used the same way: true opens TownMenu
				// and the upgrade window, false shows the notice and returns.
				if( true == UserDataManager.Instance.FindAndSetBuildingByGroupIndex( 1411, true ) ) {
					TownMainView.ChangeView(
						TownMainViewController.ViewType.TownMenu, false );
					Instance.TownMainView.InvokeOpenBuildUpgradeWindow( );
				} else {
					Instance.OnNoticeMessage(
						TableManager.GetETCString( 350001873, eRegionCode.NONE ) );
					return;
				}
				break;
			}
		case TOWN_LINK.LT_SPIREOFFIRE_LEVELUP: {
				if( true == UserDataManager.Instance.FindAndSetBuildingByGroupIndex( 1401, true ) ) {
					TownMainView.ChangeView(
						TownMainViewController.ViewType.TownMenu, false );
					Instance.TownMainView.InvokeOpenBuildUpgradeWindow( );
				} else {
					Instance.OnNoticeMessage(
						TableManager.GetETCString( 350001873, eRegionCode.NONE ) );
					return;
				}
				break;
			}
		case TOWN_LINK.LT_STRANGEPLANT_LEVELUP: {
				if( true == UserDataManager.Instance.FindAndSetBuildingByGroupIndex( 1405, false ) ) {
					TownMainView.ChangeView(
						TownMainViewController.ViewType.TownMenu, false );
					Instance.TownMainView.InvokeOpenBuildUpgradeWindow( );
				} else {
					Instance.OnNoticeMessage(
						TableManager.GetETCString( 350001873, eRegionCode.NONE ) );
					return;
				}
				break;
			}
		case TOWN_LINK.LT_OSSUARYOFSCARY_LEVELUP: {
				if( true == UserDataManager.Instance.FindAndSetBuildingByGroupIndex( 1410, true ) ) {
					TownMainView.ChangeView(
						TownMainViewController.ViewType.TownMenu, false );
					Instance.TownMainView.InvokeOpenBuildUpgradeWindow( );
				} else {
					Instance.OnNoticeMessage(
						TableManager.GetETCString( 350001873, eRegionCode.NONE ) );
					return;
				}
				break;
			}
		case TOWN_LINK.LT_THORNTRAP_LEVELUP: {
				if( true == UserDataManager.Instance.FindAndSetBuildingByGroupIndex( 1408, true ) ) {
					TownMainView.ChangeView(
						TownMainViewController.ViewType.TownMenu, false );
					Instance.TownMainView.InvokeOpenBuildUpgradeWindow( );
				} else {
					Instance.OnNoticeMessage(
						TableManager.GetETCString( 350001873, eRegionCode.NONE ) );
					return;
				}
				break;
			}
		case TOWN_LINK.LT_EXPLOSIONBOX_LEVELUP: {
				if( true == UserDataManager.Instance.FindAndSetBuildingByGroupIndex( 1402, true ) ) {
					TownMainView.ChangeView(
						TownMainViewController.ViewType.TownMenu, false );
					Instance.TownMainView.InvokeOpenBuildUpgradeWindow( );
				} else {
					Instance.OnNoticeMessage(
						TableManager.GetETCString( 350001873, eRegionCode.NONE ) );
					return;
				}
				break;
			}
		case TOWN_LINK.LT_STOREHOUSE_GEM: {
				if( true == UserDataManager.Instance.FindAndSetBuildingByType(
						    WD_Define.BUILDING_TYPE.BT_STOREHOUSE, true ) ) {
					// WareHouseCategoryValue is set only after the storehouse is found, so a
					// failed lookup leaves the earlier category in place. The gem link uses 1 and
					// the other-items link uses 2.
					GlobalData.Instance.WareHouseCategoryValue = 1;
					TownMainView.ChangeView(
						TownMainViewController.ViewType.BT_STOREHOUSE, false );
				} else {
					Instance.OnNoticeMessage(
						TableManager.GetETCString( 350001873, eRegionCode.NONE ) );
					return;
				}
				break;
			}
		case TOWN_LINK.LT_STOREHOUSE_OTHER: {
				if( true == UserDataManager.Instance.FindAndSetBuildingByType(
						    WD_Define.BUILDING_TYPE.BT_STOREHOUSE, true ) ) {
					GlobalData.Instance.WareHouseCategoryValue = 2;
					TownMainView.ChangeView(
						TownMainViewController.ViewType.BT_STOREHOUSE, false );
				} else {
					Instance.OnNoticeMessage(
						TableManager.GetETCString( 350001873, eRegionCode.NONE ) );
					return;
				}
				break;
			}
		case TOWN_LINK.LT_PRESENTBOX_CASH: {
				// The present box link does no building check. It always resets
				// PresentCategoryValue to 0 and opens BT_PresentBox.
				GlobalData.Instance.PresentCategoryValue = 0;
				TownMainView.ChangeView(
					TownMainViewController.ViewType.BT_PresentBox, false );
				break;
			}
		case TOWN_LINK.LT_MENU_HEROMIX: {
				// Both controllers are null-checked because this case reaches into their child
				// views directly. A missing popup controller only skips closing the material info
				// window.
				if( null != _PopupViewController ) {
					_PopupViewController._MaterialInfoWindowView.CloseUI( );
				}

				if( null != _HeroManageViewController ) {
					// The evolve window is closed first, then the hero selection view that holds
					// it.
					_HeroManageViewController.menuHeroManageView._HeroManageSelectView.
					CloseHeroEvolveWindow( );

					_HeroManageViewController.menuHeroManageView._HeroManageSelectView.Close( );
				}

				// OffHeroLobbyUI and ClearBackMessage run whether or not the controllers exist.
				// The hero lobby UI is hidden and back messages are dropped even when the mix
				// window cannot be opened.
				OffHeroLobbyUI( );
				BackButtonManager.Instance.ClearBackMessage( );

				if( null != _HeroManageViewController ) {
					// This checks the same field a second time. When the controller is null, the
					// case ends after closing UI and opens nothing.
					_HeroManageViewController.OpenHeroMixDefault( );
				}
				break;
			}
		// Link values with no case here still get the shared cleanup: menus closed, effect hidden
		// and material info closed.
		default: {
				break;
			}
		}

		// This is reached by every case that breaks, including LT_CUSTOM and default. It is not
		// reached when a building lookup fails, because those branches return above.
		TownMainView.CloseMaterialItemInfo( );
	}

	/// <summary>
	/// Building icons are shown only in view mode; in any other mode this method returns without
	/// changing anything.
	/// </summary>
	public void OnBuildingIcons() {
		if( TownMaster.TOWN_MODE.VIEW != Instance.Mode ) {
			return;
		}

		// When BuildingIcons is null, view mode leaves the icons unchanged and the method returns
		// without error.
		if( null != BuildingIcons ) {
			BuildingIcons.gameObject.SetActive( true );
		}
	}
}
