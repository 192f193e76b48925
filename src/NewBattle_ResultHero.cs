/*
 * Fills one hero slot of a result screen: face icon, level, a star string for grade, a "+N"
 * refinement label and a death marker. The slot is blanked when the index is not positive or
 * either hero table lookup fails.
 */
using UnityEngine;
using TBL;
using TBL.WD_Hero;

public class NewBattle_ResultHero : MonoBehaviour {

	public UISprite	Spr_Face;
	public UISprite Spr_Level;
   
	public UILabel	Label_Level;
	public UILabel	Label_Grade;
	public UILabel	Label_Refinement;

	public GameObject Obj_Death;
	
	public void SettingInfo(int iIndex, byte iLevel, byte iRefinement, bool IsDeath)
	{
		HeroBase.Values table = null;
		HeroResource.Values resource = null;

		if(iIndex > 0)
		{
			// Both the base and the resource table must resolve. A missing entry in either one
			// takes the blank branch below.
			table = TableManager.GetHeroBase(iIndex);
			resource = TableManager.GetHeroResource(iIndex);
		}

		if(table == null || resource == null)
		{
			Spr_Face.gameObject.SetActive(false);
            Spr_Level.gameObject.SetActive(false);

            Label_Level.text = string.Empty;
			Label_Grade.text = string.Empty;
			Label_Refinement.text = string.Empty;
			Obj_Death.SetActive(false);
		}
		else
		{
			Obj_Death.SetActive(IsDeath);
			Spr_Face.gameObject.SetActive(true);
            Spr_Level.gameObject.SetActive(true);

            Spr_Face.atlas = BundleResources.Load("Atlases/" + resource.AtlasName, typeof(UIAtlas)) as UIAtlas;
			Spr_Face.spriteName = resource.SpriteName1;
			
			Label_Level.text = iLevel.ToString();
			// The stars come from the table's Class value, not from the level or refinement passed
			// in.
			Label_Grade.text = ChangeGradeToStar(table.Class, table.MaxClass);

			// Refinement 0 shows nothing, and 3 shows "+3".
			if(iRefinement > 0)
			{
				Label_Refinement.text = "+" + iRefinement.ToString();
			}
			else
			{
				Label_Refinement.text = string.Empty;
			}
		}
	}

	/// <summary>
	/// Clamps Grade to UnitManager's MaxHeroGrade and returns that many "&amp;" characters. With a
	/// maximum of 5, a grade of 7 gives "&amp;&amp;&amp;&amp;&amp;", and a grade of 0 or less gives
	/// an empty string.
	/// </summary>
	public string ChangeGradeToStar(int Grade, int MaxGrade)
	{
		string StarString = string.Empty;
		
		if (Grade >= UnitManager.Instance.MaxHeroGrade)
		{
			Grade = UnitManager.Instance.MaxHeroGrade;
		}
		
		if (MaxGrade >= UnitManager.Instance.MaxHeroGrade)
		{
			MaxGrade = UnitManager.Instance.MaxHeroGrade;
		}
		
		// Setting Grade
		for (int i = 0; i < Grade; ++i)
		{
			StarString += "&";
		}
		
		return StarString;
	}
}
