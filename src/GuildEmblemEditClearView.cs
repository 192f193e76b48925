using UnityEngine;

/// <summary>
/// Shown after the guild emblem was changed: the guild's name with its new emblem.
/// </summary>
public class GuildEmblemEditClearView : MonoBehaviour
{
    public UILabel Label_GuildName;
    public UISprite Spr_EmblemBG;
    public UISprite Spr_EmblemMark;
    public UISprite Spr_EmblemFrame;
    public UISprite Spr_EmblemNation;

    public void SettingView(WD_GuildStruct.GuildDetailInfo _GuildInfo)
    {
        if (Label_GuildName != null)
            Label_GuildName.text = _GuildInfo.m_szName;

        TownMaster.Instance.SetGuildEmblemImage(ref Spr_EmblemBG, ref Spr_EmblemMark, ref Spr_EmblemFrame, ref Spr_EmblemNation, _GuildInfo.m_nEmblem);
    }

    public void Open()
    {
        gameObject.SetActive(true);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }
}
