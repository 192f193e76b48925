using UnityEngine;

/// <summary>
/// The town's tooltip for skills, buffs, items, gems, soldiers, hero types and resource rewards:
/// the name and description from the tables at the touch point (see BattleTooltipController for
/// anchor and offset).
/// </summary>
public class NewSkillTooltipController : BattleTooltipController
{
    static NewSkillTooltipController mSkillInstance;

    protected override void Awake()
    {
        mSkillInstance = this;
        Hide();
    }

    public static new void HideTooltip()
    {
        if (mSkillInstance != null)
            mSkillInstance.Hide();
    }

    static void ShowText(string szName, string szDesc, Vector3 kPos, Anchor eAnchor, float fOffset)
    {
        if (mSkillInstance != null)
            mSkillInstance.Show(string.IsNullOrEmpty(szDesc) ? szName : szName + "\n" + szDesc, kPos, eAnchor, fOffset);
    }

    public static void ShowSkillTooltip(int iSkillIndex, Vector3 kPos, Anchor eAnchor, float fOffset)
    {
        ShowText(TableManager.GetSkillName(iSkillIndex), TableManager.GetSkillDesc(iSkillIndex), kPos, eAnchor, fOffset);
    }

    public static void ShowBuffTooltip(int iBuffIndex, Vector3 kPos, Anchor eAnchor, float fOffset)
    {
        ShowText(TableManager.GetBuffName(iBuffIndex), TableManager.GetBuffDesc(iBuffIndex), kPos, eAnchor, fOffset);
    }

    public static void ShowItemTooltip(int iItemIndex, Vector3 kPos, Anchor eAnchor, float fOffset)
    {
        ShowText(TableManager.GetItemName(iItemIndex), TableManager.GetItemDesc(iItemIndex), kPos, eAnchor, fOffset);
    }

    public static void ShowGemTooltip(int iGemIndex, Vector3 kPos, Anchor eAnchor, float fOffset)
    {
        ShowText(TableManager.GetItemName(iGemIndex), TableManager.GetGemDesc(iGemIndex), kPos, eAnchor, fOffset);
    }

    public static void ShowSoldierTooltip(int iSoldierIndex, Vector3 kPos, Anchor eAnchor, float fOffset)
    {
        ShowText(TableManager.GetSoldierName(iSoldierIndex), TableManager.GetSoldierDesc(iSoldierIndex), kPos, eAnchor, fOffset);
    }

    /// <summary>
    /// The hero's type (the index is a hero index).
    /// </summary>
    public static void ShowHeroTypeTooltip(int iHeroIndex, Vector3 kPos, Anchor eAnchor, float fOffset)
    {
        ShowText(TableManager.GetHeroTypeName(iHeroIndex), TableManager.GetHeroDesc(iHeroIndex), kPos, eAnchor, fOffset);
    }

    /// <summary>
    /// A resource reward: the resource item and the amount.
    /// </summary>
    public static void ShowResourceTooltip(int iItemIndex, int iCount, Vector3 kPos, Anchor eAnchor, float fOffset)
    {
        ShowText(TableManager.GetItemName(iItemIndex) + " x" + iCount, TableManager.GetItemDesc(iItemIndex), kPos, eAnchor, fOffset);
    }
}
