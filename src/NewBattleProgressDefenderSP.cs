using UnityEngine;

/// <summary>
/// The defender's skill point gauge; NewBattleUI_InBattle fills it from GameData.
/// </summary>
public class NewBattleProgressDefenderSP : MonoBehaviour
{
    public UISprite Spr_DefenderSpForeground;
    public UILabel Label_DefenderSP;
}
