/*
 * Fills one buff row from the buff table. The sprite and atlas come from the buff base entry, and
 * the name and description come from their own lookups, all keyed by the same BuffIndex.
 */
using UnityEngine;

public class TeamBuffListItemView : MonoBehaviour {
    public UISprite Spr_BuffImg;
    public UILabel Label_BuffName;
    public UILabel Label_BuffDesc;

    public void SettingView(int BuffIndex)
    {
        TownMaster.Instance.SetSpriteImage(ref Spr_BuffImg, TableManager.GetBuffBase(BuffIndex).SpriteName, TableManager.GetBuffBase(BuffIndex).AtlasName);
        Label_BuffName.text = TableManager.GetBuffName(BuffIndex);
        Label_BuffDesc.text = TableManager.GetBuffDesc(BuffIndex);
    }
}
