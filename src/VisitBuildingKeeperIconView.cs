/*
 * Drives a keeper icon view. Update copies a KeeperController's remaining seconds into a slider
 * and a time label. The other methods show or hide the user, hero and accept parts and switch both
 * buttons between a "has unit" frame sprite and a "no unit" one. InitIcon hides everything and
 * applies the empty look. SettingNormalKeeperIcon fills in the user level and the keeper face and
 * applies the filled look.
 */
using UnityEngine;

public class VisitBuildingKeeperIconView : MonoBehaviour {
	
	public float RemainTimeValue = 0;
	
	public UIImageButton KeeperBtn;
	public UIImageButton UserBtn;
	
	public UISprite HaveUnitBtnFrameImg;
	public UISprite NoHaveUnitBtnFrameImg;
	
	/////////////////////////////////////////
	public GameObject UserObj;
	public GameObject HeroObj;
	public GameObject AcceptBtn;
	
	public UISprite UserImg;
	public UILabel UserLevel;

	public UILabel RemainTime;
	public UISlider RemainTimeSlider;
	
	public UISprite HeroImg;
	public UILabel HeroLevel;
	public UILabel HeroGrade;
	
	public KeeperController _KeeperController;

	/// <summary>
	/// Divisor for the slider, so it should hold the full duration. For example, 30 seconds left of
	/// 120 gives a slider value of 0.25.
	/// </summary>
	public float MaxTime = 1.0f;
	
	void Update()
	{
		// Nothing is refreshed once the seconds reach zero, so the label and slider keep their
		// last values.
		if(_KeeperController != null && _KeeperController.Seconds > 0.0f)
		{
			RemainTimeSlider.sliderValue = _KeeperController.Seconds / MaxTime;
			RemainTime.text = TownMaster.Instance.SecondToViewTime(_KeeperController.Seconds);
		}
	}
	
	public void InitIcon()
	{
		UserObj.SetActive(false);
		HeroObj.SetActive(false);
		AcceptBtn.SetActive(false);
		NoHaveUnitSet();
	}
	
	public void SettingNormalKeeperIcon()
	{
		UserLevel.text = UserDataManager.Instance.GetLevel().ToString();
		TownMaster.Instance.SetSpriteImage(ref HeroImg, "ui_keeper_face", "CommonNew_1");

		// The hero slot shows the keeper face rather than a hero, so level and grade are left
		// blank.
		HeroLevel.text= string.Empty;
		HeroGrade.text = string.Empty;
		
		UserObj.SetActive(true);
		HeroObj.SetActive(true);
		HaveUnitSet();
	}
	
	public void HaveUnitSet()
	{
		// All four button states and the shown target sprite use the same frame, so hover, press
		// and disabled look identical.
		KeeperBtn.hoverSprite = HaveUnitBtnFrameImg.spriteName;
		KeeperBtn.pressedSprite = HaveUnitBtnFrameImg.spriteName;
		KeeperBtn.normalSprite = HaveUnitBtnFrameImg.spriteName;
		KeeperBtn.disabledSprite = HaveUnitBtnFrameImg.spriteName;
		KeeperBtn.target.spriteName = HaveUnitBtnFrameImg.spriteName;
		
		UserBtn.hoverSprite = HaveUnitBtnFrameImg.spriteName;
		UserBtn.pressedSprite = HaveUnitBtnFrameImg.spriteName;
		UserBtn.normalSprite = HaveUnitBtnFrameImg.spriteName;
		UserBtn.disabledSprite = HaveUnitBtnFrameImg.spriteName;
		UserBtn.target.spriteName = HaveUnitBtnFrameImg.spriteName;
	}
	
	public void NoHaveUnitSet()
	{
		// Same assignments as HaveUnitSet, using the "no unit" frame for both buttons.
		KeeperBtn.hoverSprite = NoHaveUnitBtnFrameImg.spriteName;
		KeeperBtn.pressedSprite = NoHaveUnitBtnFrameImg.spriteName;
		KeeperBtn.normalSprite = NoHaveUnitBtnFrameImg.spriteName;
		KeeperBtn.disabledSprite = NoHaveUnitBtnFrameImg.spriteName;
		KeeperBtn.target.spriteName = NoHaveUnitBtnFrameImg.spriteName;
		
		UserBtn.hoverSprite = NoHaveUnitBtnFrameImg.spriteName;
		UserBtn.pressedSprite = NoHaveUnitBtnFrameImg.spriteName;
		UserBtn.normalSprite = NoHaveUnitBtnFrameImg.spriteName;
		UserBtn.disabledSprite = NoHaveUnitBtnFrameImg.spriteName;
		UserBtn.target.spriteName = NoHaveUnitBtnFrameImg.spriteName;
	}
	
	public void AcceptReady()
	{
		AcceptBtn.SetActive(true);
	}
	
	public void AcceptNotReady()
	{
		AcceptBtn.SetActive(false);
	}
	
	public void OffRemainTimer()
	{
		RemainTime.gameObject.SetActive(false);
		RemainTimeSlider.gameObject.SetActive(false);
		
	}
	
	public void OnRemainTimer()
	{
		RemainTime.gameObject.SetActive(true);
		RemainTimeSlider.gameObject.SetActive(true);
	}
}
