/*
 * A serializable set of references for one drop box slot, so that Unity can store and edit it in a
 * component's fields. isSelectItem starts false.
 */
using UnityEngine;

#region DropBoxItemInfo Field
[System.Serializable]
public class DropBoxItemInfo
{
    public GameObject obj_Panel;                
    public int btnIndex;                        
    public UISprite itemSprite;                 
    public UISprite crystalSprite;              

    public GameObject obj_item_background;      
    public GameObject obj_item_Sprite;          
    public GameObject obj_item_Panel;           

    public UILabel label_RewardDropVal;         

    public bool isSelectItem = false;

}
#endregion
