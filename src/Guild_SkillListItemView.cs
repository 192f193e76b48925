using UnityEngine;

/// <summary>
/// A guild skill icon in a guild class row.
/// </summary>
public class Guild_SkillListItemView : MonoBehaviour
{
    public int SkillIndex;
}
