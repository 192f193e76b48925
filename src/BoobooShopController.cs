/*
 * Shows a shop panel in the town and tracks when an event shop opens and closes. The panel prefab
 * is loaded on the first UIOn. On each frame, Update compares the current game time with stored
 * open and close times. At an exact match it sets a user-data flag and, if one exists, updates the
 * remaining-time view. UIOn must run before InitView is usable, because _BoobooShopView is only
 * assigned during first loading.
 */
using UnityEngine;

public class BoobooShopController : GameViewController {

	public UICamera 			ViewCamera;
	public GameObject 			TopParent;
	
	public BoobooShopView 		_BoobooShopView;
	
	#region 초기화
	//	초기에 한번
	bool FirstLoading = false;
	
	#endregion
	
	public GameObject 			menuRootObject;
	
	/// <summary>
	/// Does its work once. If TopParent was not set in the inspector, it instantiates the panel
	/// prefab under menuRootObject at zero local position and unit scale. Either way, it then takes
	/// the view component from TopParent.
	/// </summary>
	void InitFirstLoading()
	{
		if(FirstLoading)
			return;

		if(TopParent == null)
		{
			TopParent = Instantiate( BundleResources.Load("Prefab/Panel/MenuBoobooShop" )) as GameObject;
			TopParent.transform.parent		= menuRootObject.transform;
			TopParent.transform.localPosition	= new Vector3( 0.0f, 0.0f, 0.0f );
			TopParent.transform.localScale	= new Vector3( 1.0f, 1.0f, 1.0f );
			TopParent.SetActive(true);
		}
		
		_BoobooShopView = TopParent.GetComponent<BoobooShopView>();
		
		FirstLoading = true;
	}
	
	void Start () {
		if(TownMaster.Instance != null)
			TownMaster.Instance.ReqBoobooMessageTownMaster();
	}

	protected override GameObject GetUICamera()
	{
		if(ViewCamera == null)
			return null;
		
		return ViewCamera.gameObject;
	}
	
	public override void UIOff()
	{
		UIState(false);
		IsViewing = false;
		SetCameraActive(false);
		OffBaseMenu(true);
	}
	
	public override void UIOn()
	{
		// In build mode the panel is not shown, and the view stays uninitialised if it has never
		// been loaded.
		if(TownMaster.Instance.Mode == TownMaster.TOWN_MODE.BUILD)
			return;
		// This must come before InitView, which relies on _BoobooShopView being set here.
		InitFirstLoading();
		UIState(true);
		
		BaseInitUSerDataSetting();
		
		SetBaseMenuBuildingName( TableManager.GetETCString(350002063, eRegionCode.NONE) );
		OnBaseMenu(true);
		InitView();
		
		SetCameraActive(true);	
		
		GlobalData.Instance.BackButtonLock = false;
	}
	
	public void InitView()
	{
		_BoobooShopView.SettingBoobooShopInitInfo();
		_BoobooShopView.CloseBuyAcceptWindow();
		_BoobooShopView.CloseItemEffect();
		
		_BoobooShopView.GetNormalItem_1.Close();
		_BoobooShopView.GetSpecialItem_1.Close();
	}
	
	void UIState(bool IsOn)
	{
		if(TopParent != null)
			TopParent.SetActive(IsOn);
	}

	void Update()
	{
		// The time check is skipped only when the SDK manager exists and its config turns booboo
		// off; with no SDK manager, the check still runs.
		if((SolriTroSDKManager.Instance != null) && (SolriTroSDKManager.Instance.Conf.booboo_yn == false))
			return;
		
		CheckNPCShopState(UserDataManager.Instance.m_kNPCShopOpenTime, UserDataManager.Instance.m_kNPCShopCloseTime);
	}
	
	/// <summary>
	/// A match needs every field equal down to the second, so the open or close step repeats on
	/// each frame within that second. For example, an open time of 12:00:00 matches every frame
	/// from 12:00:00.0 to 12:00:00.9.
	/// </summary>
	void CheckNPCShopState(WD_Struct.TimeData _OpenTime, WD_Struct.TimeData _CloseTime)
	{
		if(_OpenTime == null)
			return;
		
		if(GlobalData.Instance.GetNowTime().Year == _OpenTime.m_Year)
		{
			if(GlobalData.Instance.GetNowTime().Month == _OpenTime.m_nMonth)
			{
				if(GlobalData.Instance.GetNowTime().Day == _OpenTime.m_Day)
				{
					if(GlobalData.Instance.GetNowTime().TimeOfDay.Hours == _OpenTime.m_Hour)
					{
						if(GlobalData.Instance.GetNowTime().Minute == _OpenTime.m_Minute)
						{
							if(GlobalData.Instance.GetNowTime().Second == _OpenTime.m_Second)
							{
								OpenNPCShop();
							}
						}
					}
				}
			}
		}
		
		// A null close time returns here, after the open check has already run.
		if(_CloseTime == null)
		    return;
		
		if(GlobalData.Instance.GetNowTime().Year == _CloseTime.m_Year)
		{
			if(GlobalData.Instance.GetNowTime().Month == _CloseTime.m_nMonth)
			{
				if(GlobalData.Instance.GetNowTime().Day == _CloseTime.m_Day)
				{
					if(GlobalData.Instance.GetNowTime().TimeOfDay.Hours == _CloseTime.m_Hour)
					{
						if(GlobalData.Instance.GetNowTime().Minute == _CloseTime.m_Minute)
						{
							if(GlobalData.Instance.GetNowTime().Second == _CloseTime.m_Second)
							{
								CloseNPCShop();
							}
						}
					}
				}
			}
		}
	}
	
	void OpenNPCShop()
	{
		// A flag value of 1 marks the event shop as open; CloseNPCShop sets it back to 0.
		UserDataManager.Instance.m_byOpenEventShop = 1;
		if(TownMaster.Instance.TownMainView._GamePlayViewController._BoobooShopRemainTimeView != null)
			TownMaster.Instance.TownMainView._GamePlayViewController._BoobooShopRemainTimeView.ChangeNPCShop_Open();
	}
	
	void CloseNPCShop()
	{
		UserDataManager.Instance.m_byOpenEventShop = 0;
		if(TownMaster.Instance.TownMainView._GamePlayViewController._BoobooShopRemainTimeView != null)
			TownMaster.Instance.TownMainView._GamePlayViewController._BoobooShopRemainTimeView.ChangeNPCShop_Close();
	}
}
