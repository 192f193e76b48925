/*
 * Returns the player to the login scene after clearing town state and both socket managers, and
 * can also quit the app. Instance is a lazy singleton that finds an existing OverlapLogin in the
 * scene or instantiates the prefab, keeping it across scene loads.
 */
using UnityEngine;
using ReaL;


public class OverlapLogin : MonoBehaviour {
	
	private static OverlapLogin mInstance;
	
	public static OverlapLogin Instance {
		get {
			if( mInstance == null ) {
				mInstance = FindObjectOfType( typeof( OverlapLogin ) ) as OverlapLogin;
				if( mInstance == null ) {
					GameObject go = Instantiate( BundleResources.Load("Prefab/Global/OverlapLogin") ) as GameObject;
					go.name = "OverlapLogin";
					mInstance = go.GetComponent<OverlapLogin>();
					
					DontDestroyOnLoad( go );
				}
			}
			return mInstance;
		}
	}
	
	void Start()
	{
	}

	void Update() 
	{
	}
	
	public void MoveToLoginScene()
	{
		if( NFreeSDKManager.Instance.IsEnableNFreeSession() )
		{			
		}
				
		GlobalData.Instance.IsReceiveCommunityPacket = false;
		GlobalData.Instance.IsBoobooCalculateStart = false;

		if( SceneChangeMaster.Instance != null ) 
		{
			SceneChangeMaster.Instance.InitTownScene();
		}

		if( TownMaster.Instance != null && TownMaster.Instance.TownMainView != null )
		{
			TownMaster.Instance.TownMainView.ClearResident( true );
		}

		// Residents and both socket managers are reset before NewLogin loads; this object then
		// deactivates itself, and Instance keeps returning the cached inactive object.
		AsyncSocket.Instance.ClearConnections( true );
		GuildSocket.Instance.ClearConnections( true );
		
		GlobalData.Instance.SetLoadingImageType( LoadingImageType.LOADING_QUICK) ;

		LevelLoadManager.LoadLevel( "NewLogin" ) ;
		gameObject.SetActive( false ) ;
	}

	public void QuitGame()
	{
		NFreeUtils.QuitApp () ;
	}
	
}
