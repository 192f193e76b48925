using UnityEngine;

/// <summary>
/// A guild class (rank) row: its emblem, the points it takes and the skills it gives.
/// </summary>
public class Guild_GuildClassListItemView : MonoBehaviour
{
    public UISprite Spr_BG;
    public UISprite Spr_ClassBase;
    public UISprite Spr_ClassTier;
    public UILabel Label_Gp;
    public UIGrid Grid_SkillList;
}
