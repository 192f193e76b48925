using UnityEngine;

/// <summary>
/// The active skill icon over a gimmick building: tapping it makes the building use that skill
/// (locally, or through the battle UI in PvP).
/// </summary>
public class GimmickSkillIconViewController : MonoBehaviour
{
    public GimmickBuilding OwnerBuilding;
    public int SkillIndex;

    void OnClick()
    {
        OnClickSkillIcon(gameObject);
    }

    public void OnClickSkillIcon(GameObject kObject)
    {
        if (OwnerBuilding == null || SkillIndex <= 0)
            return;
        OwnerBuilding.OnUseActiveSkill(SkillIndex);
    }
}
