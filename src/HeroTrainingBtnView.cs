using UnityEngine;

/// <summary>
/// A soldier's upgrade button in the blacksmith: the soldier it upgrades (to its level + 1).
/// </summary>
public class HeroTrainingBtnView : MonoBehaviour
{
    public WD_Struct.SoldierInfo SoldierInfo = new WD_Struct.SoldierInfo();
}
