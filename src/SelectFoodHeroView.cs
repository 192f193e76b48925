/*
 * Holds one hero slot's data and widgets, with no logic of its own.
 */
using UnityEngine;


public class SelectFoodHeroView : MonoBehaviour
{
	/// <summary>
	/// Slot position in its list, 0 by default.
	/// </summary>
	public int										ListNumber 						= 0;
	
	public WD_Struct.HeroInfo						HeroInfo;	

	public UISprite									Spr_HeroImg;
	public UILabel									Label_HeroName;		
	public UILabel									Label_HeroSubName;	
	public UILabel									Label_HeroLevel;
	public UILabel									Label_HeroClass;
	public UILabel									Label_HeroLimitBreak;
	/// <summary>
	/// Empty-slot and filled-slot state objects, plus an effect object.
	/// </summary>
	public GameObject								Obj_NoSelectHero;
	public GameObject								Obj_SelectHero;
	public GameObject								Obj_Effect;
}
