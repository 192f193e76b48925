/*
 * Fills a guild battle detail log with hero and soldier entry rows built from unit info lists.
 * InitThisWindow clears both grids. Each of the two helpers only appends one prefab row per unit
 * and then repositions its grid once, so InitThisWindow has to come first or old rows stay in
 * place.
 */
using UnityEngine;

public class Guild_BattleDetailLogView : MonoBehaviour 
{
	public UILabel	UserNameLabel;
	public UILabel	UserLevelLabel;
	public UILabel	DestroyLabel;
	public UILabel	ElapseTime;


	public GameObject		WinUIObj;
	public GameObject		DefeatUIObj;

    public GameObject       Obj_GetGBP_1;
    public GameObject       Obj_GetGBP_2;
    public GameObject       Obj_GetGBP_3;

    // 용병
	public GameObject		EnterHeroListPrefab;
	public UIGrid			EnterHeroListGrid;
	
	// 투입 유닛
	public GameObject		EnterSoldierPrefab;
	public UIGrid			EnterSoldierListGrid;

	public void		InitThisWindow()
	{
		TownMaster.Instance.DeleteGridList(EnterHeroListGrid);
		TownMaster.Instance.DeleteGridList(EnterSoldierListGrid);
	}


	/// <summary>
	/// Each hero row gets its sprite from the hero resource, the level, and a star string built
	/// from the hero's Class and MaxClass.
	/// </summary>
	private void		SettingEnterHero(GameObject EnterHeroPrefab, UIGrid EnterHeroGrid, WD_Struct.UnitInfoList UnitInfoList)
	{
		foreach(WD_Struct.UnitInfo UnitInfo in UnitInfoList.elementVector)
		{
			// The created objects are parented to the grid passed in.
			GameObject Obj = (GameObject)Instantiate(EnterHeroPrefab, new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity);
			Obj.transform.parent = EnterHeroGrid.transform;
			// Scale is reset because reparenting keeps the world scale. Local position is left as
			// it results from the reparent until Reposition runs.
			Obj.transform.localScale = Vector3.one;
			BattleDetailHeroListItemView HeroInfo = Obj.GetComponent<BattleDetailHeroListItemView>();

			HeroInfo.Heroindex = UnitInfo.m_nIndex;
			TownMaster.Instance.SetSpriteImage(ref HeroInfo.Hero_Image, TableManager.GetHeroResource(UnitInfo.m_nIndex).SpriteName1, TableManager.GetHeroResource(UnitInfo.m_nIndex).AtlasName);
			HeroInfo.Hero_Level.text = UnitInfo.m_nLevel.ToString();
			HeroInfo.Hero_Grade.text = TownMaster.Instance.ChangeGradeToStarNoBlank(TableManager.GetHeroBase(UnitInfo.m_nIndex).Class,
																					TableManager.GetHeroBase(UnitInfo.m_nIndex).MaxClass);
		}
		// Lays out the rows once, after all of them have been added.
		EnterHeroGrid.Reposition();
	}

	/// <summary>
	/// Soldier resources are looked up with a second argument of 1. Count 5 shows as "*5", and the
	/// grade label shows the level.
	/// </summary>
	private void		SettingEnterSoldier(GameObject EnterSoldiePrefab, UIGrid EnterSoldieGrid, WD_Struct.UnitInfoList UnitInfoList)
	{
		foreach(WD_Struct.UnitInfo UnitInfo in UnitInfoList.elementVector)
		{
			GameObject Obj = (GameObject)Instantiate(EnterSoldiePrefab, new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity);
			Obj.transform.parent = EnterSoldieGrid.transform;
			Obj.transform.localScale = Vector3.one;
			BattleDetailSoldierListItemView SoldierInfo = Obj.GetComponent<BattleDetailSoldierListItemView>();

			SoldierInfo.UnitIndex = UnitInfo.m_nIndex;
			TownMaster.Instance.SetSpriteImage(ref SoldierInfo.Soldier_Image, TableManager.GetSoldierResource(UnitInfo.m_nIndex, 1).SpriteName1, TableManager.GetSoldierResource(UnitInfo.m_nIndex, 1).AtlasName);
			SoldierInfo.Soldier_Count.text = "*" + UnitInfo.m_nCount.ToString();
			SoldierInfo.Soldier_Grade.text = UnitInfo.m_nLevel.ToString();
		}
		EnterSoldieGrid.Reposition();
	}
}
