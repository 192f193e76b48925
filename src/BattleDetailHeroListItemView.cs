/*
 * Inspector references for one hero entry: portrait, level icon, level and grade labels.
 */
using UnityEngine;

public class BattleDetailHeroListItemView : MonoBehaviour 
{
	public int	Heroindex = 0;

	public UISprite Hero_Image = null;
	
	public UISprite Hero_LevelIcon = null;
	
	public UILabel Hero_Level = null;
	
	public UILabel Hero_Grade = null;
}
