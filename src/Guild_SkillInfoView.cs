using UnityEngine;

/// <summary>
/// The guild skill description popup.
/// </summary>
public class Guild_SkillInfoView : MonoBehaviour
{
    public UISprite Spr_SkillImg;
    public UILabel Label_SkillName;
    public UILabel Label_SkillDesc;
}
