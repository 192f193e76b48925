using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The buffs a hero team gives together, one icon slot per buff (with its tooltip data), the first
/// buff's name beside them. Shown in the hero lobby per team and in battle.
/// </summary>
public class HeroTeamBuffView : MonoBehaviour
{
    public UISprite[] Spr_BuffIcons;
    public ToolTipDataView[] View_BuffTips;
    public UILabel Label_BuffName;

    public void SettingView(List<int> BuffList)
    {
        int SlotCount = Spr_BuffIcons != null ? Spr_BuffIcons.Length : 0;
        for (int i = 0; i < SlotCount; ++i)
        {
            UISprite kIcon = Spr_BuffIcons[i];
            if (kIcon == null) continue;

            TBL.WD_Buff.BuffBase.Values kBuff = i < BuffList.Count ? TableManager.GetBuffBase(BuffList[i]) : null;
            if (kBuff == null)
            {
                kIcon.gameObject.SetActive(false);
                continue;
            }

            kIcon.gameObject.SetActive(true);
            if (kIcon.atlas == null || kIcon.atlas.name != kBuff.AtlasName)
                kIcon.atlas = BundleResources.Load("Atlases/" + kBuff.AtlasName, typeof(UIAtlas)) as UIAtlas;
            kIcon.spriteName = kBuff.SpriteName;

            if (View_BuffTips != null && i < View_BuffTips.Length && View_BuffTips[i] != null)
                View_BuffTips[i].SettingBuffIndex(BuffList[i]);
        }

        if (Label_BuffName != null)
            Label_BuffName.text = BuffList.Count > 0 ? TableManager.GetBuffName(BuffList[0]) : string.Empty;
    }
}
