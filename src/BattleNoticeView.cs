/*
 * Drives a scrollable notice panel with up to five reminder entries, which ResetAllNotice hides
 * and the Notice methods switch back on one by one. Three methods share one barrack check: a
 * barrack at index 1, 2 or 3 counts as usable when it exists and is neither building nor
 * upgrading. NoticeBarrackOn and NoticeSpecialTeamOn use that check to pick the button sprite of
 * their entry. GotoBARRACK uses it to pick a barrack and open its view. The Go methods close the
 * panel before moving to the hero lobby, decomposition, storehouse, barrack or search views of the
 * town.
 */
using UnityEngine;
using TBLDefine;
using WD_Define;
using WD_Struct;
using BuildingMgr = DefaultBuilding;

public class BattleNoticeView : MonoBehaviour {

	public UILabel Label_Title;
	public GameObject Item01;
	public GameObject Item02;
	public GameObject Item03;

	/// <summary>
	/// ImageButton_Item03 and Image_Item03 are the button and image of the barrack entry, which
	/// NoticeBarrackOn recolours.
	/// </summary>
	public UIImageButton ImageButton_Item03;
	public UISprite     Image_Item03;

	public GameObject Item04;

	public GameObject Item05;
	public UIImageButton ImageButton_Item05;
	public UISprite     Image_Item05;

	public UILabel Label_Desc01;
	public UILabel Label_Desc02;
	public UILabel Label_Desc03;
	
	public UILabel Lable_buttonLable01;
	public UILabel Lable_buttonLable02;
	public UILabel Lable_buttonLable03;
    public UILabel Lable_buttonAddUnit;

	public GameObject dragPanelObject;
	public UIDraggablePanel ClippedViewDraggablePanel;
	public UIGrid ClippedViewGrid;

    public UIButtonMessage Btn_Msg;

	/// <summary>
	/// The title is set once on Start, not on each OnUI.
	/// </summary>
	void Start () {
		Label_Title.text = TableManager.GetETCString(350001821);
	}
	
    /// <summary>
    /// Shows the panel and its separate drag panel, then lays out the grid at once so entries
    /// switched on since the last opening get their positions. The back button is set to call
    /// OffUI.
    /// </summary>
    public void OnUI()
    {
        this.gameObject.SetActive(true);
        dragPanelObject.SetActive(true);
        this.ClippedViewGrid.repositionNow=true;	
        this.ClippedViewGrid.Reposition();	
        BackButtonManager.Instance.AddBackMessage(this.gameObject, "OffUI");
    }
    /// <summary>
    /// Both the panel and its drag panel are hidden, since the drag panel is a separate object.
    /// </summary>
    public void OffUI()
    {
        this.gameObject.SetActive(false);
        dragPanelObject.SetActive(false);
    }

	/// <summary>
	/// Hides every entry. Call this before the Notice methods so only the current reminders show.
	/// </summary>
	public void ResetAllNotice()
	{
		Item01.SetActive(false);
		Item02.SetActive(false);
		Item03.SetActive(false);
		Item04.SetActive(false);
		Item05.SetActive(false);
	}
	/// <summary>
	/// Shows the barrack entry and gives all four button states and its image one sprite. It is
	/// Button03 when there is no barrack or none of indices 1 to 3 is usable, and Button26
	/// otherwise.
	/// </summary>
	public void NoticeBarrackOn()
	{
		Item03.SetActive(true);
		if( TownMaster.Instance._BuildController.MyBarrackBuildingScripts.Count <= 0)
		{
			ImageButton_Item03.normalSprite =	"Button03";
			ImageButton_Item03.hoverSprite =	"Button03";
			ImageButton_Item03.pressedSprite =	"Button03";
			ImageButton_Item03.disabledSprite =	"Button03";
			
			Image_Item03.spriteName				="Button03";	
		}
		else
		{
			bool	isEligible4 = false;
			bool	isEligible5 = false;
			bool	isEligible6 = false;


			// Index 3 feeds isEligible6, index 2 feeds isEligible5 and index 1 feeds isEligible4.
			// A missing barrack leaves its flag false.
			if(TownMaster.Instance.GetBarrackBuildingScriptForIndex(3) != null)
			{
				BuildingMgr	TargetScript = TownMaster.Instance.GetBarrackBuildingScriptForIndex(3);
				
				if( TargetScript.BuildingState == WD_Define.BUILDING_STATE.BS_BUILD || 
				   TargetScript.BuildingState == WD_Define.BUILDING_STATE.BS_UPGRADE)
				{
					isEligible6 = false;
				}
				else
				{
					isEligible6 = true;
				}
			}
			
			if(TownMaster.Instance.GetBarrackBuildingScriptForIndex(2) != null)
			{
				BuildingMgr	TargetScript = TownMaster.Instance.GetBarrackBuildingScriptForIndex(2);
				
				if( TargetScript.BuildingState == WD_Define.BUILDING_STATE.BS_BUILD || 
				   TargetScript.BuildingState == WD_Define.BUILDING_STATE.BS_UPGRADE)
				{
					isEligible5 = false;
				}
				else
				{
					isEligible5 = true;
				}
			}
			
			if(TownMaster.Instance.GetBarrackBuildingScriptForIndex(1) != null)
			{
				BuildingMgr	TargetScript = TownMaster.Instance.GetBarrackBuildingScriptForIndex(1);
				
				if( TargetScript.BuildingState == WD_Define.BUILDING_STATE.BS_BUILD || 
				   TargetScript.BuildingState == WD_Define.BUILDING_STATE.BS_UPGRADE)
				{
					isEligible4 = false;
				}
				else
				{
					isEligible4 = true;
				}
			}

			// For example, a single barrack at index 2 that is upgrading leaves all three flags
			// false, so the entry gets Button03.
			if(false == isEligible4 && false ==	isEligible5 && false == isEligible6)
			{
				ImageButton_Item03.normalSprite =	"Button03";
				ImageButton_Item03.hoverSprite =	"Button03";
				ImageButton_Item03.pressedSprite =	"Button03";
				ImageButton_Item03.disabledSprite =	"Button03";
				
				Image_Item03.spriteName				="Button03";	
				
			}
			else
			{
				ImageButton_Item03.normalSprite =	"Button26";
				ImageButton_Item03.hoverSprite =	"Button26";
				ImageButton_Item03.pressedSprite =	"Button26";
				ImageButton_Item03.disabledSprite =	"Button26";
				
				Image_Item03.spriteName				="Button26";	
				
			}
			
			
			
		}
	}

	/// <summary>
	/// Same sprite choice as NoticeBarrackOn but for Item05. Nothing happens when Item05 is not
	/// assigned.
	/// </summary>
	public void NoticeSpecialTeamOn ()
	{
		if(null != Item05)
		{
			Item05.SetActive(true);
			if( TownMaster.Instance._BuildController.MyBarrackBuildingScripts.Count <= 0)
			{
				ImageButton_Item05.normalSprite =	"Button03";
				ImageButton_Item05.hoverSprite =	"Button03";
				ImageButton_Item05.pressedSprite =	"Button03";
				ImageButton_Item05.disabledSprite =	"Button03";
				
				Image_Item05.spriteName				="Button03";	
			}
			else
			{
				bool	isEligible4 = false;
				bool	isEligible5 = false;
				bool	isEligible6 = false;
				
				
				if(TownMaster.Instance.GetBarrackBuildingScriptForIndex(3) != null)
				{
					BuildingMgr	TargetScript = TownMaster.Instance.GetBarrackBuildingScriptForIndex(3);
					
					if( TargetScript.BuildingState == WD_Define.BUILDING_STATE.BS_BUILD || 
					   TargetScript.BuildingState == WD_Define.BUILDING_STATE.BS_UPGRADE)
					{
						isEligible6 = false;
					}
					else
					{
						isEligible6 = true;
					}
				}
				
				if(TownMaster.Instance.GetBarrackBuildingScriptForIndex(2) != null)
				{
					BuildingMgr	TargetScript = TownMaster.Instance.GetBarrackBuildingScriptForIndex(2);
					
					if( TargetScript.BuildingState == WD_Define.BUILDING_STATE.BS_BUILD || 
					   TargetScript.BuildingState == WD_Define.BUILDING_STATE.BS_UPGRADE)
					{
						isEligible5 = false;
					}
					else
					{
						isEligible5 = true;
					}
				}
				
				if(TownMaster.Instance.GetBarrackBuildingScriptForIndex(1) != null)
				{
					BuildingMgr	TargetScript = TownMaster.Instance.GetBarrackBuildingScriptForIndex(1);
					
					if( TargetScript.BuildingState == WD_Define.BUILDING_STATE.BS_BUILD || 
					   TargetScript.BuildingState == WD_Define.BUILDING_STATE.BS_UPGRADE)
					{
						isEligible4 = false;
					}
					else
					{
						isEligible4 = true;
					}
				}
				
				if(false == isEligible4 && false ==	isEligible5 && false == isEligible6)
				{
					ImageButton_Item05.normalSprite =	"Button03";
					ImageButton_Item05.hoverSprite =	"Button03";
					ImageButton_Item05.pressedSprite =	"Button03";
					ImageButton_Item05.disabledSprite =	"Button03";
					
					Image_Item05.spriteName				="Button03";	
					
				}
				else
				{
					ImageButton_Item05.normalSprite =	"Button26";
					ImageButton_Item05.hoverSprite =	"Button26";
					ImageButton_Item05.pressedSprite =	"Button26";
					ImageButton_Item05.disabledSprite =	"Button26";
					
					Image_Item05.spriteName				="Button26";	
				}
			}
		}		
	}
	
	public void NoticeRemainHero()
	{
		Item01.SetActive(true);
	}
	public void NoticeRemainItem()
	{
		Item02.SetActive(true);
	}

	/// <summary>
	/// Item04 may be unassigned, and the check makes the call do nothing in that case.
	/// </summary>
	public void NoticeTiredHero()
	{
        if (null != Item04)
        {
            Item04.SetActive(true);
        }
    }


	public void SettingView(string Title, string Desc, string button)	
	{
		
	}
	
	/// <summary>
	/// The lobby switch is skipped when no town is loaded, but the panel still closes.
	/// </summary>
	public void GoHeroLobby()
	{
        this.OffUI();
        if (TownMaster.Instance != null)
        {        
            TownMaster.Instance.ChangeToLobbyView();
        }
    }

	/// <summary>
	/// Unlike GoHeroLobby, this method and GotoWarehouse need TownMaster.Instance to be set.
	/// </summary>
	public void	GotoDecomposition()
	{
        this.OffUI();
		TownMaster.Instance.TownMainView.InvokeOpenView(TownMainViewController.ViewType.BT_HeroDecomposition);
    }

	public void	GotoWarehouse()
	{
        this.OffUI();
        TownMaster.Instance.TownMainView.InvokeOpenView(TownMainViewController.ViewType.BT_STOREHOUSE);
    }
	
	/// <summary>
	/// Opens the barrack view only when some barrack is usable. Otherwise it shows one of two
	/// warning strings, one for having no barrack and one for every barrack being busy, and the
	/// panel stays open.
	/// </summary>
	public void GotoBARRACK()
	{
		
		if( TownMaster.Instance._BuildController.MyBarrackBuildingScripts.Count <= 0)
		{
			TownMaster.Instance.OnWarnningMessage(TableManager.GetETCString(350001900));
		}
		else
		{
			bool	isEligible4 = false;
			bool	isEligible5 = false;
			bool	isEligible6 = false;
			
			
			if(TownMaster.Instance.GetBarrackBuildingScriptForIndex(3) != null)
			{
				BuildingMgr	TargetScript = TownMaster.Instance.GetBarrackBuildingScriptForIndex(3);
				
				if( TargetScript.BuildingState == WD_Define.BUILDING_STATE.BS_BUILD || 
				   TargetScript.BuildingState == WD_Define.BUILDING_STATE.BS_UPGRADE)
				{
					isEligible6 = false;
				}
				else
				{
					isEligible6 = true;
				}
			}
			
			if(TownMaster.Instance.GetBarrackBuildingScriptForIndex(2) != null)
			{
				BuildingMgr	TargetScript = TownMaster.Instance.GetBarrackBuildingScriptForIndex(2);
				
				if( TargetScript.BuildingState == WD_Define.BUILDING_STATE.BS_BUILD || 
				   TargetScript.BuildingState == WD_Define.BUILDING_STATE.BS_UPGRADE)
				{
					isEligible5 = false;
				}
				else
				{
					isEligible5 = true;
				}
			}
			
			if(TownMaster.Instance.GetBarrackBuildingScriptForIndex(1) != null)
			{
				BuildingMgr	TargetScript = TownMaster.Instance.GetBarrackBuildingScriptForIndex(1);
				
				if( TargetScript.BuildingState == WD_Define.BUILDING_STATE.BS_BUILD || 
				   TargetScript.BuildingState == WD_Define.BUILDING_STATE.BS_UPGRADE)
				{
					isEligible4 = false;
				}
				else
				{
					isEligible4 = true;
				}
			}
			
			if(false == isEligible4 && false ==	isEligible5 && false == isEligible6)
			{
				TownMaster.Instance.OnWarnningMessage(TableManager.GetETCString(350001901));
			}
			else
			{
				// The three checks run in the order 6, 5, 4 and each overwrites SelectedObstacle,
				// so the lowest usable index wins. For example, with indices 2 and 3 usable, index
				// 2 is selected.
				if(isEligible6)
				{
					TownMaster.Instance._BuildController.SelectedObstacle	=	TownMaster.Instance.GetBarrackBuildingScriptForIndex(3).gameObject;	
				}
				if(isEligible5)
				{
					TownMaster.Instance._BuildController.SelectedObstacle	=	TownMaster.Instance.GetBarrackBuildingScriptForIndex(2).gameObject;	
				}
				if(isEligible4)
				{
					TownMaster.Instance._BuildController.SelectedObstacle	=	TownMaster.Instance.GetBarrackBuildingScriptForIndex(1).gameObject;	
				}
				// The panel closes only on this path; both warning paths keep it open.
				this.OffUI();
				TownMaster.Instance.TownMainView.InvokeOpenView(TownMainViewController.ViewType.BT_BARRACK);
			}

		}
    }

    /// <summary>
    /// Uses ChangeView rather than InvokeOpenView. It registers BackToTown on the town object as
    /// the back-button message instead of this panel's OffUI.
    /// </summary>
    public void GoSearch()
    {
		this.OffUI();
		TownMaster.Instance.TownMainView.ChangeView(TownMainViewController.ViewType.Search,false);
        BackButtonManager.Instance.AddBackMessage(TownMaster.Instance.Obj_This,"BackToTown");

    } 
}
