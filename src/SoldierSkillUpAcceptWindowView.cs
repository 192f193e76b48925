/*
 * Confirmation window for a skill upgrade. It shows the gold cost and, when the skill needs one,
 * the required item's icon and amount.
 */
using UnityEngine;

public class SoldierSkillUpAcceptWindowView : MonoBehaviour {

    public GameObject Obj_NeedItem1;
    public UISprite Spr_NeedItem1;
    public UILabel Label_NeedItem1;

    public GameObject Obj_NeedItem2;
    public UISprite Spr_NeedItem2;
    public UILabel Label_NeedItem2;

    /// <summary>
    /// Does nothing when View is null. The skill condition row is looked up again for each field. A
    /// NeedItem of 0 or -1 means no item is needed. The amount is shown as "*" followed by the
    /// count, for example "*3".
    /// </summary>
    public void SettingView(SoldierSkillUpSkillItemView View)
    {
        if (View != null)
        {
            Label_NeedItem1.text = TownMaster.Instance.NumberFormatConverter(TableManager.GetSkillCondition(View.SkillIndex).NeedGold);
            if (TableManager.GetSkillCondition(View.SkillIndex).NeedItem != 0 &&
                TableManager.GetSkillCondition(View.SkillIndex).NeedItem != -1)
            {
                TownMaster.Instance.SetSpriteImage(
                    ref Spr_NeedItem2,
                    TableManager.GetItemBase(TableManager.GetSkillCondition(View.SkillIndex).NeedItem).SpriteName,
                    TableManager.GetItemBase(TableManager.GetSkillCondition(View.SkillIndex).NeedItem).AtlasName
                    );
                Label_NeedItem2.text = "*" + TableManager.GetSkillCondition(View.SkillIndex).NeedItemAmount.ToString();
                Obj_NeedItem2.SetActive(true);
            }
            else
            {
                // Obj_NeedItem2 is shown again above for later skills that do need an item.
                Obj_NeedItem2.SetActive(false);
            }
        }
        
    }
}
