/*
 * A confirmation popup that shows a base hero, a hero to be used up and a price, and hands the OK
 * press to a handler chosen by the caller. SettingAcceptWindow stores both heroes in public fields
 * and fills each panel from table lookups keyed by unit index. It then points the OK button's
 * message at the caller's object and function name, so confirming runs the caller's code rather
 * than anything in this class.
 */
using UnityEngine;
using WD_Struct;

public class HeroManageAcceptView : MonoBehaviour {
	public UILabel Label_Title;
	public UILabel Label_Desc;
	
	public UIButtonMessage Msg_OK;
	public UIButtonMessage Msg_Cancel;
	
	//비용
	public UILabel Label_Price;
	
	public UISprite Spr_BaseHeroImg;
	public UISprite Spr_BaseHeroTypeImg;
	public UILabel Label_BaseHeroClass;
	public UILabel Label_BaseHeroGrade;
	public UILabel Label_BaseHeroLV;
	public UILabel Label_BaseHeroTypeName;
	public UILabel Label_BaseHeroName;
	
	public UISprite Spr_FoodHeroImg;
	public UISprite Spr_FoodHeroTypeImg;
	public UILabel Label_FoodHeroClass;
	public UILabel Label_FoodHeroGrade;
	public UILabel Label_FoodHeroLV;
	public UILabel Label_FoodHeroTypeName;
	public UILabel Label_FoodHeroName;
	
	/// <summary>
	/// These hold the last heroes shown; the parameters of the same names shadow them inside
	/// SettingAcceptWindow, so the assignments there need this.
	/// </summary>
	public HeroInfo TargetHeroInfo = new HeroInfo();
	public HeroInfo FoodHeroInfo = new HeroInfo();
	
	public void Open()
	{
		gameObject.SetActive (true);
	}
	
	public void Close()
	{
		gameObject.SetActive (false);
	}
	
	public void SettingAcceptWindow(string Title, string Desc, GameObject TargetObj, string FunctionName, HeroInfo TargetHeroInfo, HeroInfo FoodHeroInfo, int NeedPrice)
	{
		this.TargetHeroInfo = TargetHeroInfo;
		// The portrait changes only when a resource row exists; otherwise the sprite keeps
		// whatever image it showed before.
		if( TableManager.GetHeroResource( TargetHeroInfo.m_nUnitIndex ) != null )
		{
			TownMaster.Instance.SetSpriteImage (ref Spr_BaseHeroImg, TableManager.GetHeroResource (TargetHeroInfo.m_nUnitIndex).SpriteName1, TableManager.GetHeroResource (TargetHeroInfo.m_nUnitIndex).AtlasName);
		}
		Label_BaseHeroName.text = TableManager.GetHeroName (TargetHeroInfo.m_nUnitIndex);
		Label_BaseHeroTypeName.text = TableManager.GetHeroTypeName (TargetHeroInfo.m_nUnitIndex);
		Label_BaseHeroLV.text = TargetHeroInfo.m_byLevel.ToString ();
		Label_BaseHeroGrade.text = "+" + TargetHeroInfo.m_byGrade.ToString ();
		// The base hero's type icon is refreshed here, like the consumed hero's icon.
		TownMaster.Instance.SetHeroTypeImg (ref Spr_BaseHeroTypeImg, TargetHeroInfo);
		Label_BaseHeroClass.text = TownMaster.Instance.ChangeGradeToStarNoBlank (TableManager.GetHeroBase (TargetHeroInfo.m_nUnitIndex).Class, TableManager.GetHeroBase (TargetHeroInfo.m_nUnitIndex).MaxClass);

		this.FoodHeroInfo = FoodHeroInfo;
		if( TableManager.GetHeroResource( FoodHeroInfo.m_nUnitIndex ) != null )
		{
			TownMaster.Instance.SetSpriteImage (ref Spr_FoodHeroImg, TableManager.GetHeroResource (FoodHeroInfo.m_nUnitIndex).SpriteName1, TableManager.GetHeroResource (FoodHeroInfo.m_nUnitIndex).AtlasName);
		}
		TownMaster.Instance.SetHeroTypeImg (ref Spr_FoodHeroTypeImg, FoodHeroInfo);
		Label_FoodHeroName.text = TableManager.GetHeroName (FoodHeroInfo.m_nUnitIndex);
		Label_FoodHeroTypeName.text = TableManager.GetHeroTypeName (FoodHeroInfo.m_nUnitIndex);
		Label_FoodHeroLV.text = FoodHeroInfo.m_byLevel.ToString ();
		Label_FoodHeroGrade.text = "+" + FoodHeroInfo.m_byGrade.ToString ();
		Label_FoodHeroClass.text = TownMaster.Instance.ChangeGradeToStarNoBlank (TableManager.GetHeroBase (FoodHeroInfo.m_nUnitIndex).Class, TableManager.GetHeroBase (FoodHeroInfo.m_nUnitIndex).MaxClass);
		
		// The price is shown as given, and this view does not compare it with the player's funds.
		Label_Price.text = NeedPrice.ToString ();
		
		Label_Title.text = Title;
		Label_Desc.text = Desc;
		
		// When pressed, the NGUI UIButtonMessage sends the named function to the target object;
		// the cancel button is not set up here.
		Msg_OK.target = TargetObj;
		Msg_OK.functionName = FunctionName;
	}
}
