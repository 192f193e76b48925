/*
 * Shows the memory book panel and its hero menu, first fetching the hero achievement list from the
 * server when the cached list is empty. UIOn loads the panel prefab once through InitFirstLoading,
 * registers the close button with the back button manager, and then either opens the hero menu at
 * once or calls ReqHeroAchievementList. When that request is answered with an ACK, the handler
 * stores the list in UserDataManager and opens the menu. UIOff hides the panel, clears the hero
 * list and turns off the camera and the base menu.
 */
using UnityEngine;
using System;
using ReaL;

public class MemoryBookViewController : GameViewController
{
	public UICamera MenuCamera = null;
	public GameObject TopParent = null;
	public MemoryBookControlView _MemoryBookControlView = null;
	
	public GameObject menuRootObject;
	
	
	//-------------------------------

	private bool FirstLoading = false;


    public override void UIOn() 
    { 
		// Must run first, because it may create TopParent and it sets _MemoryBookControlView,
		// which the steps below check for null.
		InitFirstLoading();
		if (TopParent != null) {
			TopParent.SetActive(true);
		}
		
		BaseInitUSerDataSetting();
		
		if (_MemoryBookControlView != null) {
			// The close button's UIButtonMessage function name becomes the message sent to the
			// town main view object when back is pressed.
			BackButtonManager.Instance.AddBackMessage(TownMaster.Instance.TownMainView.gameObject, _MemoryBookControlView.CloseButton.GetComponent<UIButtonMessage>().functionName, _MemoryBookControlView.CloseButton);
		}
		
		// An empty cached list triggers a server request, and the menu then opens from the ACK
		// handler instead of here; a NAK only reports the error, so the menu stays closed.
		if (UserDataManager.Instance.MyHeroAchievementList.elementVector.Count <= 0) {
			ReqHeroAchievementList();
		} else {
			OpenHeroMenu();
		}

		SetCameraActive(true);
	}
	
	
	
	private void InitFirstLoading()
    {
		// The flag makes the prefab load and the component lookup happen once per controller, and
		// later calls reuse TopParent even after UIOff has hidden it.
		if (FirstLoading) {
			return;
		}
		if (TopParent == null) {
			TopParent = Instantiate(BundleResources.Load("Prefab/Panel/MenuMemoryBook")) as GameObject;
			TopParent.transform.parent = menuRootObject.transform;
			
			TopParent.transform.localPosition = new Vector3(0, 0, 0);
			TopParent.transform.localScale = new Vector3(1, 1, 1);
			
			TopParent.SetActive(true);
			
		}
		_MemoryBookControlView = TopParent.GetComponent<MemoryBookControlView>();
		FirstLoading = true;
		
	}
	
	
	protected override GameObject GetUICamera()
	{
		if (MenuCamera == null) {
			return null;
		}
		return MenuCamera.gameObject;
		
	}
		
	public override void UIOff() 
    { 
		if (TopParent != null)
		{
			TopParent.SetActive(false);
		}	

		if (_MemoryBookControlView != null && _MemoryBookControlView._MemoryBookHeroMenuView != null) 
		{
			_MemoryBookControlView._MemoryBookHeroMenuView.ClearHeroList();
		}

		SetCameraActive(false);
		OffBaseMenu(true);
		
	}
	
	//======================================================
	
	
	
	private void ViewInit() 
	{             
	}	
	
	public void OpenHeroMenu()
	{
		if (Debug.isDebugBuild) 
		{
			LogSystem.Log("--- OpenHeroMenu ---");
		}

		if (_MemoryBookControlView != null && _MemoryBookControlView._MemoryBookHeroMenuView != null)
		{
			_MemoryBookControlView._MemoryBookHeroMenuView.Init();
			_MemoryBookControlView._MemoryBookHeroMenuView.Open();
		}
	}

	public void CloseHeroMenu()
	{
		if (Debug.isDebugBuild) 
		{
			LogSystem.Log("--- CloseHeroMenu ---");
		}

		if (_MemoryBookControlView != null && _MemoryBookControlView._MemoryBookHeroMenuView != null)
		{
			_MemoryBookControlView._MemoryBookHeroMenuView.Close();
		}
	}

	public void ReqHeroAchievementList()
	{
		AsyncSocketBase.Send_Process sendProcess = delegate (AsyncSocketBase.Recv_Process recv_proc) {
			WD_ProtocolTown.CGS_HERO_ACHIEVEMENT_LIST_REQ request = WD_ProtocolTown.CGS_HERO_ACHIEVEMENT_LIST_REQ.CreateInstance();

			if (Debug.isDebugBuild) 
			{
				LogSystem.Log("--- ReqHeroAchievementList ---");
			}

			AsyncSocket.Instance.Send(request, recv_proc);
		};
		
		AsyncSocketBase.Recv_Process recvProcess = delegate (object protocol) {
			ReaL.Protocol proto = (ReaL.Protocol)protocol;

			// Each response is matched by its repository id string; an ACK replaces the cached
			// list as a whole, and a NAK passes its error code to the town error handler.
			if (proto.repository_id() == "WD_ProtocolTown.GSC_HERO_ACHIEVEMENT_LIST_ACK")
			{
				WD_ProtocolTown.GSC_HERO_ACHIEVEMENT_LIST_ACK acceptProto = proto as WD_ProtocolTown.GSC_HERO_ACHIEVEMENT_LIST_ACK;

				if (Debug.isDebugBuild) 
				{
					LogSystem.Log("UserDataManager :: GSC_HERO_ACHIEVEMENT_LIST_ACK");
				}

				UserDataManager.Instance.MyHeroAchievementList = acceptProto.kList;

				OpenHeroMenu();
			}

			if (proto.repository_id() == "WD_ProtocolTown.GSC_HERO_ACHIEVEMENT_LIST_NAK")
			{
				WD_ProtocolTown.GSC_HERO_ACHIEVEMENT_LIST_NAK rejectProto = proto as WD_ProtocolTown.GSC_HERO_ACHIEVEMENT_LIST_NAK;

				if (Debug.isDebugBuild) 
				{
					LogSystem.Log("UserDataManager :: GSC_HERO_ACHIEVEMENT_LIST_NAK");
				}

				if (TownMaster.Instance != null) 
				{
					TownMaster.Instance.DetectTownError(rejectProto.m_wErrorCode, "WD_ProtocolTown");
				}
			}
		};

		AsyncSocketBase.Error_Process errorProcess = delegate (Exception error) {
		};

		AsyncSocket.Instance.AsyncProcess(sendProcess, recvProcess, errorProcess);
	}
}
