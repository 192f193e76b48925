/*
 * Drives the defence battle menu. UIOn builds the panel on first use, shows it, opens its view and
 * camera, then stamps a start time and a remaining-time value. LateUpdate turns those two values
 * into a days/hours countdown label each frame. UIOff hides the panel and camera.
 * DefenceBattleResult only forwards its two button clicks to the DefenceBattleBoard singleton.
 */
using UnityEngine;

/// <summary>
/// Passes each clicked object unchanged to the shared DefenceBattleBoard instance.
/// </summary>
public class DefenceBattleResult : MonoBehaviour {
	private void OnClickCloseButton(GameObject kObject) {
		DefenceBattleBoard.Instance.OnClickCloseButton(kObject);
	}
	
	public void OnClickShowBattleHistory(GameObject kObject) {
		DefenceBattleBoard.Instance.OnClickShowBattleHistory(kObject);
	}
}

public class DefenceBattleViewController : GameViewController
{
    public UICamera					ViewCamera;
    public GameObject               TopParent;
    public GameObject				menuRootObject;

	public DefenceBatttleUIView		_DefenceBatttleUIView;

	/// <summary>
	/// Set once InitFirstLoading has run, so the prefab is instantiated and the view component
	/// looked up at most once per controller.
	/// </summary>
	bool							FirstLoading = false;

	float mNowDefenceStageRemainTime = 0f;

	public override void UIOff() {
		UIState( false );
		
		CameraState( false );
		OffBaseMenu( true );
	}
	
	public override void UIOn() {
		// Must run before UIState so that TopParent exists when it is shown.
		InitFirstLoading();
		UIState( true );
		
		BaseInitUSerDataSetting();
		
		if( _DefenceBatttleUIView != null ) {
			_DefenceBatttleUIView.OpenUI( );
		}
		
		CameraState( true );

		// These two values are written together because LateUpdate subtracts the seconds elapsed
		// since this start time from this remaining value; resetting only one of them skews the
		// countdown.
		UserDataManager.Instance.DefenceStageRemainTime = 10000f;
		GlobalData.Instance.DefenceStageStartTime = UnityEngine.Time.realtimeSinceStartup;
	}
	
		
	void InitFirstLoading() {
		if( FirstLoading == true ) {
			return ;
		}
		
		if( TopParent == null )
		{
			TopParent = Instantiate (BundleResources.Load("Prefab/Panel/MenuDefenceBattle")) as GameObject;
			TopParent.transform.parent = menuRootObject.transform;
			TopParent.transform.localPosition = new Vector3 (0, 0, 0);
			TopParent.transform.localScale = new Vector3 (1, 1, 1);
			TopParent.SetActive( true );
		}
		
		_DefenceBatttleUIView = TopParent.GetComponent<DefenceBatttleUIView>();
		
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
		// A negative stored value turns the countdown off; the stored value itself is not
		// decremented here, only the local copy.
		if( UserDataManager.Instance.DefenceStageRemainTime < 0f ) {
			return ;
		}
		
		mNowDefenceStageRemainTime = UserDataManager.Instance.DefenceStageRemainTime - ( UnityEngine.Time.realtimeSinceStartup - GlobalData.Instance.DefenceStageStartTime );
		
		// Example: with 10000 stored and 1000 seconds elapsed, FromSeconds(9000) gives Days 0 and
		// Hours 2, which fill %1 and %2; minutes and seconds are not shown.
		System.TimeSpan ts2 = System.TimeSpan.FromSeconds( mNowDefenceStageRemainTime );

		string txt1 = TableManager.GetETCString(350002030, eRegionCode.NONE);
		txt1 = txt1.Replace("%1", ts2.Days.ToString() );
		txt1 = txt1.Replace("%2", ts2.Hours.ToString() );

		if( _DefenceBatttleUIView != null ) {
			_DefenceBatttleUIView.Label_RemainTime.text = txt1;
		}
	}
}
