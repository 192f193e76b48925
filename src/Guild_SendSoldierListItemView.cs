using UnityEngine;

/// <summary>
/// One soldier kind in the send-soldier window: the soldiers the player has, or those queued to send.
/// Its button sends Guild_MyMenuView.SendSoldier (owned row) or CancelSendSoldier (queued row) with
/// the button, whose parent holds this view.
/// </summary>
public class Guild_SendSoldierListItemView : MonoBehaviour
{
    public int SoldierIndex;
    public int HaveSoldierCount;

    public UISprite Spr_Icon;
    public UILabel Label_Count;
    public UIButtonMessage Msg_Button;

    public void SettingView(int _SoldierIndex, int _Count)
    {
        SoldierIndex = _SoldierIndex;
        HaveSoldierCount = _Count;

        TBL.WD_Soldier.SoldierResource.Values kResource = TableManager.GetSoldierResource(SoldierIndex, 1);
        if (kResource != null && Spr_Icon != null)
        {
            Spr_Icon.atlas = BundleResources.Load("Atlases/" + kResource.AtlasName, typeof(UIAtlas)) as UIAtlas;
            Spr_Icon.spriteName = kResource.SpriteName1;
        }

        UpdateCount();
    }

    public void UpdateCount()
    {
        if (Label_Count != null)
            Label_Count.text = "*" + HaveSoldierCount.ToString();
    }
}
