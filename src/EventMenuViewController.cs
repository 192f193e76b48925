/*
 * Runs the event menu and prepares its package images. Awake sets the new-badge and event icon
 * from the user's event and attendance state. When packages are enabled, Awake also calls
 * LoadTexturesReady, which walks the event item table and starts one coroutine per needed image.
 * Each coroutine reuses a file cached in the bundle path's Event folder when its size matches the
 * server file, and otherwise downloads it and saves the bytes. Each coroutine fills one Texture2D
 * field, which the matching Load method checks to avoid repeat fetches. UIOn and UIOff build, show
 * and hide the panel, and LateUpdate refreshes the surprise countdown label.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class EventMenuViewController : GameViewController
{
    public UICamera					ViewCamera;
    public GameObject               TopParent;
	public GameObject				Obj_EventIcon;
	public GameObject				menuRootObject;
	
	public EventMenuView			_EventMenuView;
	
	/// <summary>
	/// Set once InitFirstLoading has run, so the prefab is created and the view looked up at most
	/// once.
	/// </summary>
	bool							FirstLoading = false;
	
	public GameObject				Obj_New;
	/// <summary>
	/// Remaining surprise time in seconds, recomputed every LateUpdate from the event info and the
	/// game start time.
	/// </summary>
	public float		Seconds;

	/// <summary>
	/// Guide images filled by the coroutines below; each stays null until its load succeeds, and a
	/// null field is what lets the matching Load method start a fetch.
	/// </summary>
	public Texture2D		Tex2D_MonthlyPackageImage;
	public Texture2D		Tex2D_BeginnerPackageImage;
	public Texture2D		Tex2D_SurprisePackageImage;

	/// <summary>
	/// Banner images; the monthly banner has separate unused and used variants, chosen by the
	/// IsUsed flag.
	/// </summary>
	public Texture2D		Tex2D_MonthlyPackageBannerImage;
	public Texture2D		Tex2D_MonthlyPackageBannerImage_Used;
	public Texture2D		Tex2D_BeginnerPackageBannerImage;
	public Texture2D		Tex2D_SurprisePackageBannerImage;
	public Texture2D		Tex2D_AttendEventImage;

	void Awake() {
		if( UserDataManager.Instance.MyEventInfo != null ) {
			// The badge shows only when a surprise group is assigned and surprise time remains;
			// otherwise it is hidden.
			if( UserDataManager.Instance.MyEventInfo.m_nSurpriseGroupIndex != 0 && UserDataManager.Instance.MyEventInfo.m_nRemainSurpriseTime > 0 ) {
				if( Obj_New != null ) {
					Obj_New.SetActive( true );
				}
			}
			else {
				if( Obj_New != null ) {
					Obj_New.SetActive( false );
				}
			}
		}

		// Checked after the surprise block, so an attendance type of 1 or more can only turn the
		// badge on, never off.
		if( UserDataManager.Instance.GetUserCommunity().m_byAttendanceType >= 1 ) {
			if( Obj_New != null ) {
				Obj_New.SetActive( true );
			}

			string BannerURL = TableManager.GetPromotionBannerURL( EventManager.Instance.GetEventIndexByAttendType( UserDataManager.Instance.GetUserCommunity().m_byAttendanceType ) );

			// An empty URL from the table starts no download, leaving Tex2D_AttendEventImage null.
			if( BannerURL.Length > 0 ) {
				StartCoroutine( LoadImageFromWeb_Attend( BannerURL ) );
			}
		}


		// Package images are fetched only when the SDK configuration enables package goods and the
		// icon object exists; otherwise the icon is hidden.
		bool bPackge_Goods_YN = SolriTroSDKManager.Instance.Conf.package_goods_yn;

		if( bPackge_Goods_YN == true ) {
			if( Obj_EventIcon != null ) {
				Obj_EventIcon.SetActive( true );

				LoadTexturesReady();
			}
		}
		else {
			if( Obj_EventIcon != null ) {
				Obj_EventIcon.SetActive( false );
			}
		}
	}

	void Start() {
		if( _EventMenuView != null ) {
			// Fills the list once at startup; UIOn fills it again on each opening so it reflects
			// current data.
			_EventMenuView.SettingEventList();
		}
	}
	
	public override void UIOff() {
		UIState( false );
		
		if( _EventMenuView != null ) {
			_EventMenuView.OffUI( );
			
			// Reached only when the view exists; calls ShowProcessing(false) on the town singleton
			// and is skipped when that singleton is missing.
			if( TownMaster.Instance != null ) {
				TownMaster.Instance.ShowProcessing( false );
			}
		}
		
		CameraState( false );
	}
	
	public override void UIOn() {
		// Must run before UIState so that TopParent exists when it is shown.
		InitFirstLoading();
		UIState( true );
		
		BaseInitUSerDataSetting();
		
		if( _EventMenuView != null ) {
			_EventMenuView.SettingEventList();
			_EventMenuView.OnUI( );
		}
		
		CameraState( true );
	}
	
	void InitFirstLoading() {
		if( FirstLoading == true ) {
			return ;
		}
		
		// A TopParent assigned in the scene is used as is; only a missing one is instantiated from
		// the bundle prefab, parented under menuRootObject, and given zero offset and unit scale.
		if( TopParent == null )
		{
			TopParent = Instantiate (BundleResources.Load("Prefab/Panel/MenuEventMenu")) as GameObject;
			TopParent.transform.parent = menuRootObject.transform;
			TopParent.transform.localPosition = new Vector3 (0, 0, 0);
			TopParent.transform.localScale = new Vector3 (1, 1, 1);
			TopParent.SetActive( true );
		}
		
		_EventMenuView = TopParent.GetComponent<EventMenuView>();
		
		FirstLoading = true;
	}
	
	void UIState(bool IsOn) {
		if( TopParent != null) {
			TopParent.SetActive( IsOn );
		}
	}
	
	protected override GameObject GetUICamera() {
		if ( ViewCamera == null ) {
			return null;
		}
		
		return ViewCamera.gameObject;
	}
	
	void CameraState(bool IsOn) {
		SetCameraActive( IsOn);
	}

	void LateUpdate() {
		// Returns until the view is set, which happens on the first UIOn unless it was assigned
		// beforehand.
		if( _EventMenuView == null ) {
			return ;
		}

		// Example: 3600 remaining and 600 seconds since GlobalData.GameStartTime gives 3000, which
		// SecondToViewTime formats for the label.
		Seconds = (UserDataManager.Instance.MyEventInfo.m_nRemainSurpriseTime - ( UnityEngine.Time.realtimeSinceStartup - GlobalData.Instance.GameStartTime ) );
		
		_EventMenuView.Label_SurpriseRemainTime.text = TownMaster.Instance.SecondToViewTime( Seconds );
	}

	public void LoadTexturesReady() {
		// Each table row is tested against all three categories; a row matching none of them
		// starts no load.
		for( int i = 0 ; i < TBL.WD_Publish.EventItem.list.Count ; i ++ ) {
			TBL.WD_Publish.EventItem.Values _EventItem = TBL.WD_Publish.EventItem.list[i];
			
			if( _EventItem == null ) {
				continue;
			}

			// Monthly rows load both banner variants as well as the guide image.
			if( _EventItem.Category == WD_Define.PACKAGEITEM_TYPE.PIT_PACKAGE_MONTHLY.ToString() ) {
				LoadEventBanner_Monthly_Ready( _EventItem, false );
				LoadEventBanner_Monthly_Ready( _EventItem, true );
				LoadMonthlyPackageGuide( _EventItem );
			}
			
			if( _EventItem.Category == WD_Define.PACKAGEITEM_TYPE.PIT_BEGINNER.ToString()) {

				// Beginner images load only while the builder package is not yet bought and the
				// beginner package flag is not 1.
				if ( TownMaster.Instance.IsAlreadyPackageBuilderBuy() == false && UserDataManager.Instance.MyEventInfo.m_byUseBeginnerPackage != 1 ){
					LoadEventBanner_Beginner_Ready( _EventItem );
					LoadBeginnerPackageGuide( _EventItem );
				}
			}
			
			if( _EventItem.Category == WD_Define.PACKAGEITEM_TYPE.PIT_PREMIUM_SURPRISE.ToString() ) {
				// Surprise images load only for the row whose group number equals the user's
				// assigned group; rows with -1 are skipped even when the user's index is also -1.
				if( _EventItem.Group_Number != -1 ) {
					if( _EventItem.Group_Number == UserDataManager.Instance.MyEventInfo.m_nSurpriseGroupIndex ) {
						LoadEventBanner_Surprise_Ready( _EventItem );
						LoadSurprisePackageGuide( _EventItem );
					}
				}
			}
		}
	}

	public void LoadMonthlyPackageGuide( TBL.WD_Publish.EventItem.Values _EventItem ) {
		// The field is set only when loading finishes, so a call made while a download is still
		// running starts another coroutine.
		if( Tex2D_MonthlyPackageImage != null ) {	//	한번 받아온것이면 다시 받아오지 않게.. ㅠ.ㅠ..
			return ;
		}

		StartCoroutine( LoadImageFromWeb_Monthly( _EventItem.GuideURL_ForBuy ) );
	}
	
	IEnumerator LoadImageFromWeb_Monthly( string szFileName ) {
		
		// Both paths end in the same file name, so the local cache mirrors the server's Event
		// folder by name.
		string szWWWPath			= TableManager.GetEventURLBase(eRegionCode.MAX) + szFileName;
		string szLocalPath			= PatchManager.GetBundleTargetPath() + "/Event/" + szFileName;

		//	Local 리소스 사용하기
		if( SolriTroUtils.GetURLFileSize( szWWWPath ) == GameCore.Utility.GetLocalFileSize( szLocalPath ) ) {
			// Cache hit, because the server and local sizes are equal; the 2x2 size is a
			// placeholder that LoadImage replaces with the image's own dimensions.
			Texture2D _newTexture = new Texture2D(2, 2,TextureFormat.ARGB32,false);
			_newTexture.LoadImage(File.ReadAllBytes(szLocalPath));

			Tex2D_MonthlyPackageImage = _newTexture;
		}
		//	스마트폰에 다운받기
		else {
			// Cache miss or changed size: download the file and pause here until the request
			// finishes.
			WWW www = new WWW(szWWWPath);
			yield return www;	//	part of coroutine pauses here.
			
			// On error nothing is assigned or saved, so the field stays null and a later call
			// tries again.
			if (string.IsNullOrEmpty(www.error)) {
				Tex2D_MonthlyPackageImage = www.texture;
				Tex2D_MonthlyPackageImage = new Texture2D(www.texture.width, www.texture.height, TextureFormat.RGB24, false);
				www.LoadImageIntoTexture(Tex2D_MonthlyPackageImage);

				//	재접속시 다운받지 않게 하기 위하여..
				if( !Directory.Exists( PatchManager.GetBundleTargetPath() + "/Event/" ) )
					Directory.CreateDirectory (PatchManager.GetBundleTargetPath() + "/Event" );

				// Saving the raw downloaded bytes makes the size comparison match on the next run,
				// so that run takes the cached path.
				File.WriteAllBytes( szLocalPath, www.bytes );
			}
		}
	}

	public void LoadBeginnerPackageGuide( TBL.WD_Publish.EventItem.Values _EventItem ) {
		if( Tex2D_BeginnerPackageImage != null ) {	//	한번 받아온것이면 다시 받아오지 않게.. ㅠ.ㅠ..
			return ;
		}
		
		StartCoroutine( LoadImageFromWeb_Beginner( _EventItem.GuideURL_ForBuy ) );
	}
	
	/// <summary>
	/// Same cache-or-download steps as LoadImageFromWeb_Monthly, filling Tex2D_BeginnerPackageImage
	/// instead.
	/// </summary>
	IEnumerator LoadImageFromWeb_Beginner( string szFileName ) {
		
		string szWWWPath			= TableManager.GetEventURLBase(eRegionCode.MAX) + szFileName;
		string szLocalPath			= PatchManager.GetBundleTargetPath() + "/Event/" + szFileName;
		
		//	Local 리소스 사용하기
		if( SolriTroUtils.GetURLFileSize( szWWWPath ) == GameCore.Utility.GetLocalFileSize( szLocalPath ) ) {
			Texture2D _newTexture = new Texture2D(2, 2,TextureFormat.ARGB32,false);
			_newTexture.LoadImage(File.ReadAllBytes(szLocalPath));
			
			Tex2D_BeginnerPackageImage = _newTexture;
		}
		//	스마트폰에 다운받기
		else {
			WWW www = new WWW(szWWWPath);
			yield return www;	//	part of coroutine pauses here.
			
			if (string.IsNullOrEmpty(www.error)) {
				Tex2D_BeginnerPackageImage = www.texture;
				Tex2D_BeginnerPackageImage = new Texture2D(www.texture.width, www.texture.height, TextureFormat.RGB24, false);
				www.LoadImageIntoTexture(Tex2D_BeginnerPackageImage);
				
				//	재접속시 다운받지 않게 하기 위하여..
				if( !Directory.Exists( PatchManager.GetBundleTargetPath() + "/Event/" ) )
					Directory.CreateDirectory (PatchManager.GetBundleTargetPath() + "/Event" );
				
				File.WriteAllBytes( szLocalPath, www.bytes );
			}
		}
	}

	public void LoadSurprisePackageGuide( TBL.WD_Publish.EventItem.Values _EventItem ) {
		if( Tex2D_SurprisePackageImage != null ) {	//	한번 받아온것이면 다시 받아오지 않게.. ㅠ.ㅠ..
			return ;
		}
		
		StartCoroutine( LoadImageFromWeb_Surprise( _EventItem.GuideURL_ForBuy ) );
	}
	
	/// <summary>
	/// Same cache-or-download steps as LoadImageFromWeb_Monthly, filling Tex2D_SurprisePackageImage
	/// instead.
	/// </summary>
	IEnumerator LoadImageFromWeb_Surprise( string szFileName ) {
		
		string szWWWPath			= TableManager.GetEventURLBase(eRegionCode.MAX) + szFileName;
		string szLocalPath			= PatchManager.GetBundleTargetPath() + "/Event/" + szFileName;
		
		//	Local 리소스 사용하기
		if( SolriTroUtils.GetURLFileSize( szWWWPath ) == GameCore.Utility.GetLocalFileSize( szLocalPath ) ) {
			Texture2D _newTexture = new Texture2D(2, 2,TextureFormat.ARGB32,false);
			_newTexture.LoadImage(File.ReadAllBytes(szLocalPath));
			
			Tex2D_SurprisePackageImage = _newTexture;
		}
		//	스마트폰에 다운받기
		else {
			WWW www = new WWW(szWWWPath);
			yield return www;	//	part of coroutine pauses here.
			
			if (string.IsNullOrEmpty(www.error)) {
				Tex2D_SurprisePackageImage = www.texture;
				Tex2D_SurprisePackageImage = new Texture2D(www.texture.width, www.texture.height, TextureFormat.RGB24, false);
				www.LoadImageIntoTexture(Tex2D_SurprisePackageImage);
				
				//	재접속시 다운받지 않게 하기 위하여..
				if( !Directory.Exists( PatchManager.GetBundleTargetPath() + "/Event/" ) )
					Directory.CreateDirectory (PatchManager.GetBundleTargetPath() + "/Event" );
				
				File.WriteAllBytes( szLocalPath, www.bytes );
			}
		}
	}

	/// <summary>
	/// Started from Awake rather than LoadTexturesReady, so the attendance banner loads even when
	/// package goods are disabled; nothing checks Tex2D_AttendEventImage before starting it.
	/// </summary>
	IEnumerator LoadImageFromWeb_Attend( string szFileName ) {
		
		string szWWWPath			= TableManager.GetEventURLBase(eRegionCode.MAX) + szFileName;
		string szLocalPath			= PatchManager.GetBundleTargetPath() + "/Event/" + szFileName;
		
		//	Local 리소스 사용하기
		if( SolriTroUtils.GetURLFileSize( szWWWPath ) == GameCore.Utility.GetLocalFileSize( szLocalPath ) ) {
			Texture2D _newTexture = new Texture2D(2, 2,TextureFormat.ARGB32,false);
			_newTexture.LoadImage(File.ReadAllBytes(szLocalPath));
			
			Tex2D_AttendEventImage = _newTexture;
		}
		//	스마트폰에 다운받기
		else {
			WWW www = new WWW(szWWWPath);
			yield return www;	//	part of coroutine pauses here.
			
			if (string.IsNullOrEmpty(www.error)) {
				Tex2D_AttendEventImage = www.texture;
				Tex2D_AttendEventImage = new Texture2D(www.texture.width, www.texture.height, TextureFormat.RGB24, false);
				www.LoadImageIntoTexture(Tex2D_AttendEventImage);
				
				//	재접속시 다운받지 않게 하기 위하여..
				if( !Directory.Exists( PatchManager.GetBundleTargetPath() + "/Event/" ) )
					Directory.CreateDirectory (PatchManager.GetBundleTargetPath() + "/Event" );
				
				File.WriteAllBytes( szLocalPath, www.bytes );
			}
		}
	}

	#region Banner
	public void LoadEventBanner_Monthly_Ready( TBL.WD_Publish.EventItem.Values _EventItem, bool IsUsed ) {
		// IsUsed picks both the field that guards the call and the table URL that is fetched, so
		// the two monthly variants are cached and loaded independently.
		if( ( IsUsed ? Tex2D_MonthlyPackageBannerImage_Used : Tex2D_MonthlyPackageBannerImage ) != null ) {	//	한번 받아온것이면 다시 받아오지 않게.. ㅠ.ㅠ..
			return ;
		}
		
		if( IsUsed == true ) {
			StartCoroutine( LoadImageFromWeb_Monthly_Ready( _EventItem.GuideURL_ForBuyBanner_USED, IsUsed ) );
		}
		else {
			StartCoroutine( LoadImageFromWeb_Monthly_Ready( _EventItem.GuideURL_ForBuyBanner, IsUsed ) );
		}
	}

	IEnumerator LoadImageFromWeb_Monthly_Ready( string szFileName, bool IsUsed ) {
		
		string szWWWPath			= TableManager.GetEventURLBase(eRegionCode.MAX) + szFileName;
		string szLocalPath			= PatchManager.GetBundleTargetPath() + "/Event/" + szFileName;

		//	Local 리소스 사용하기
		if( SolriTroUtils.GetURLFileSize( szWWWPath ) == GameCore.Utility.GetLocalFileSize( szLocalPath ) ) {
			Texture2D _newTexture = new Texture2D(2, 2,TextureFormat.ARGB32,false);
			_newTexture.LoadImage(File.ReadAllBytes(szLocalPath));

			// The same IsUsed flag routes the result into the matching field in both the cached
			// and downloaded branches.
			if( IsUsed ) {
				Tex2D_MonthlyPackageBannerImage_Used = _newTexture;
			}
			else {
				Tex2D_MonthlyPackageBannerImage = _newTexture;
			}
		}
		//	스마트폰에 다운받기
		else {
			WWW www = new WWW(szWWWPath);
			yield return www;	//	part of coroutine pauses here.
			
			if (string.IsNullOrEmpty(www.error)) {
				
				if( IsUsed ) {
					Tex2D_MonthlyPackageBannerImage_Used = www.texture;
					Tex2D_MonthlyPackageBannerImage_Used = new Texture2D(www.texture.width, www.texture.height, TextureFormat.RGB24, false);
					www.LoadImageIntoTexture( Tex2D_MonthlyPackageBannerImage_Used );
				}
				else {
					Tex2D_MonthlyPackageBannerImage = www.texture;
					Tex2D_MonthlyPackageBannerImage = new Texture2D(www.texture.width, www.texture.height, TextureFormat.RGB24, false);
					www.LoadImageIntoTexture(Tex2D_MonthlyPackageBannerImage);
				}

				//	재접속시 다운받지 않게 하기 위하여..
				if( !Directory.Exists( PatchManager.GetBundleTargetPath() + "/Event/" ) )
					Directory.CreateDirectory (PatchManager.GetBundleTargetPath() + "/Event" );
				
				File.WriteAllBytes( szLocalPath, www.bytes );
			}
		}
	}

	/// <summary>
	/// Guarded by Tex2D_BeginnerPackageBannerImage, so the banner is fetched only until one load
	/// has succeeded.
	/// </summary>
	public void LoadEventBanner_Beginner_Ready( TBL.WD_Publish.EventItem.Values _EventItem ) {
		if( Tex2D_BeginnerPackageBannerImage != null ) {	//	한번 받아온것이면 다시 받아오지 않게.. ㅠ.ㅠ..
			return ;
		}
		
		StartCoroutine( LoadImageFromWeb_Beginner_Ready( _EventItem.GuideURL_ForBuyBanner ) );
	}
	
	/// <summary>
	/// Same cache-or-download steps as the monthly banner, filling
	/// Tex2D_BeginnerPackageBannerImage.
	/// </summary>
	IEnumerator LoadImageFromWeb_Beginner_Ready( string szFileName ) {
		
		string szWWWPath			= TableManager.GetEventURLBase(eRegionCode.MAX) + szFileName;
		string szLocalPath			= PatchManager.GetBundleTargetPath() + "/Event/" + szFileName;
		
		//	Local 리소스 사용하기
		if( SolriTroUtils.GetURLFileSize( szWWWPath ) == GameCore.Utility.GetLocalFileSize( szLocalPath ) ) {
			Texture2D _newTexture = new Texture2D(2, 2,TextureFormat.ARGB32,false);
			_newTexture.LoadImage(File.ReadAllBytes(szLocalPath));
			
			Tex2D_BeginnerPackageBannerImage = _newTexture;
		}
		//	스마트폰에 다운받기
		else {
			WWW www = new WWW(szWWWPath);
			yield return www;	//	part of coroutine pauses here.
			
			if (string.IsNullOrEmpty(www.error)) {
				Tex2D_BeginnerPackageBannerImage = www.texture;
				Tex2D_BeginnerPackageBannerImage = new Texture2D(www.texture.width, www.texture.height, TextureFormat.RGB24, false);
				www.LoadImageIntoTexture(Tex2D_BeginnerPackageBannerImage);
				
				//	재접속시 다운받지 않게 하기 위하여..
				if( !Directory.Exists( PatchManager.GetBundleTargetPath() + "/Event/" ) )
					Directory.CreateDirectory (PatchManager.GetBundleTargetPath() + "/Event" );
				
				File.WriteAllBytes( szLocalPath, www.bytes );
			}
		}
	}

	/// <summary>
	/// Guarded by Tex2D_SurprisePackageBannerImage, so the banner is fetched only until one load
	/// has succeeded.
	/// </summary>
	public void LoadEventBanner_Surprise_Ready( TBL.WD_Publish.EventItem.Values _EventItem ) {
		if( Tex2D_SurprisePackageBannerImage != null ) {	//	한번 받아온것이면 다시 받아오지 않게.. ㅠ.ㅠ..
			return ;
		}
		
		StartCoroutine( LoadImageFromWeb_Surprise_Ready( _EventItem.GuideURL_ForBuyBanner ) );
	}
	
	/// <summary>
	/// Same cache-or-download steps as the monthly banner, filling
	/// Tex2D_SurprisePackageBannerImage.
	/// </summary>
	IEnumerator LoadImageFromWeb_Surprise_Ready( string szFileName ) {
		
		string szWWWPath			= TableManager.GetEventURLBase(eRegionCode.MAX) + szFileName;
		string szLocalPath			= PatchManager.GetBundleTargetPath() + "/Event/" + szFileName;
		
		//	Local 리소스 사용하기
		if( SolriTroUtils.GetURLFileSize( szWWWPath ) == GameCore.Utility.GetLocalFileSize( szLocalPath ) ) {
			Texture2D _newTexture = new Texture2D(2, 2,TextureFormat.ARGB32,false);
			_newTexture.LoadImage(File.ReadAllBytes(szLocalPath));
			
			Tex2D_SurprisePackageBannerImage = _newTexture;
		}
		//	스마트폰에 다운받기
		else {
			WWW www = new WWW(szWWWPath); 
			yield return www;	//	part of coroutine pauses here.
			
			if (string.IsNullOrEmpty(www.error)) {
				Tex2D_SurprisePackageBannerImage = www.texture;
				Tex2D_SurprisePackageBannerImage = new Texture2D(www.texture.width, www.texture.height, TextureFormat.RGB24, false);
				www.LoadImageIntoTexture(Tex2D_SurprisePackageBannerImage);
				
				//	재접속시 다운받지 않게 하기 위하여..
				if( !Directory.Exists( PatchManager.GetBundleTargetPath() + "/Event/" ) )
					Directory.CreateDirectory (PatchManager.GetBundleTargetPath() + "/Event" );
				
				File.WriteAllBytes( szLocalPath, www.bytes );
			}
		}
	}

	#endregion

}
