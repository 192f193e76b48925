/*
 * Controls an NPC that carries a resource, showing the sprite that matches the resource type.
 * Every logic update runs the base logic and then DoFadeOut. The overridden Stop does nothing.
 * GetUnitCountByAmount turns a resource amount into 1 to 3 units.
 */
using UnityEngine;

public class ResidentNorman : Resident
{
    public enum ResourceType
    {
        Gold,
        Manastone,
        Item,
        Soul,
        /// <summary>
        /// ChangeType has no branch for None, so passing it leaves every sprite as it was.
        /// </summary>
        None
    }

    public Transform Sprite_Item;
    public Transform Sprite_Gold;
    public Transform Sprite_Soul;
    public Transform Sprite_Manastone;

    public int Lv1ResourceBDUnitCnt = 1;
    public int Lv2ResourceBDUnitCnt = 1;
    public int Lv3ResourceBDUnitCnt = 2;
    public int Lv4ResourceBDUnitCnt = 2;
    public int Lv5ResourceBDUnitCnt = 3;

    /// <summary>
    /// The body is empty, so a Stop call does nothing for this NPC.
    /// </summary>
    public override void Stop()
    {

    }

    /// <summary>
    /// Thresholds are inclusive: 100 gives 1, 101 and 1000 give 2, and 1001 gives 3. Zero and
    /// negative amounts give 1.
    /// </summary>
    public int GetUnitCountByAmount(int iAmount)
    {
        if (iAmount <= 100)
        {
            return 1;
        }
        else if (iAmount <= 1000)
        {
            return 2;
        }
        else
        {
            return 3;
        }
    }

    public override void LogicUpdate(int iCurFrame, float DeltaTime)
    {
        base.LogicUpdate(iCurFrame, DeltaTime);
        DoFadeOut();
    }

    /// <summary>
    /// Only the sprite matching eType is enabled and the other three are disabled. Any unassigned
    /// sprite is skipped.
    /// </summary>
    public void ChangeType(ResourceType eType)
    {
        if (eType == ResourceType.Gold)
        {
            if (Sprite_Gold != null) Sprite_Gold.gameObject.SetActive(true);
            if (Sprite_Item != null) Sprite_Item.gameObject.SetActive(false);
            if (Sprite_Manastone != null) Sprite_Manastone.gameObject.SetActive(false);
            if (Sprite_Soul != null) Sprite_Soul.gameObject.SetActive(false);
        }
        else
        {
            if (eType == ResourceType.Manastone)
            {
                if (Sprite_Gold != null) Sprite_Gold.gameObject.SetActive(false);
                if (Sprite_Item != null) Sprite_Item.gameObject.SetActive(false);
                if (Sprite_Manastone != null) Sprite_Manastone.gameObject.SetActive(true);
                if (Sprite_Soul != null) Sprite_Soul.gameObject.SetActive(false);
            }
            else if (eType == ResourceType.Item)
            {
                if (Sprite_Gold != null) Sprite_Gold.gameObject.SetActive(false);
                if (Sprite_Item != null) Sprite_Item.gameObject.SetActive(true);
                if (Sprite_Manastone != null) Sprite_Manastone.gameObject.SetActive(false);
                if (Sprite_Soul != null) Sprite_Soul.gameObject.SetActive(false);
            }
            else if (eType == ResourceType.Soul)
            {
                if (Sprite_Gold != null) Sprite_Gold.gameObject.SetActive(false);
                if (Sprite_Item != null) Sprite_Item.gameObject.SetActive(false);
                if (Sprite_Manastone != null) Sprite_Manastone.gameObject.SetActive(false);
                if (Sprite_Soul != null) Sprite_Soul.gameObject.SetActive(true);
            }
        }
    }
}
