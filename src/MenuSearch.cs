/*
 * Holds the search menu's windows, buttons and lock and unlock object lists for PvP, defence
 * battle and guild war. CloseSearchMenu returns to the town menu view through TownMaster.
 */
using System.Collections.Generic;
using UnityEngine;

public class MenuSearch : MonoBehaviour
{
	public GameObject	SearchWindow;

	public	GameObject	SearchBaseMenu;
	public	GameObject	PVEMenu;

	/// <summary>
	/// Lock and unlock lists come in pairs for each mode.
	/// </summary>
	public	List< GameObject>		ObjList_PVPLock;
	public	List< GameObject>		ObjList_PVPUnLock;

	public	List< GameObject>		ObjList_DefenceBattleLock;
	public	List< GameObject>		ObjList_DefenceBattleUnLock;

	public	List< GameObject>		ObjList_GuildWarLock;
	public	List< GameObject>		ObjList_GuildWarUnLock;

	public	GameObject		PVPList;

	public	GameObject		PVEList;
	public	GameObject		PVEStageList;

	public	GameObject		Obj_PVPBtn;
	public	GameObject		Obj_PVEBtn;
	public	GameObject		Obj_PVEBtnIndicator;

	public GameObject		Obj_DefenceBtn;

	public	GameObject		Obj_GuildWarBtn;

	public GameObject		SearchingObj;

	public	GameObject		ShieldWarnningWindow;
	public	UILabel			Label_ReduceShield;

	public	UILabel			Label_FightMoney;			// 창에서 싸움에 임할 시 소모 비용

	public	UIAnchor[]		uiAnchors;

	public	GameObject		Obj_ContentsList;

	public	UIDraggablePanel	UIDraggablePanel_ContentsList;

	public void CloseSearchMenu()
	{
		// Uses Unity's object truth test, so nothing happens when TownMaster is missing or
		// destroyed.
		if( TownMaster.Instance)
		{
			TownMaster.Instance.TownMainView.ChangeView( TownMainViewController.ViewType.TownMenu, false);
		}

	}
}
