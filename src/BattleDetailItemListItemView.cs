/*
 * Inspector references for one item entry: index, image, name and count.
 */
using UnityEngine;

public class BattleDetailItemListItemView : MonoBehaviour 
{
	public int	ItemIndex		 = 0;
	public UISprite Item_Image   = null;
	public UILabel Item_Name     = null;
	public UILabel Item_Count    = null;	
}
