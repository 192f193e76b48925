using UnityEngine;

/// <summary>
/// Battle timing and AI settings of the battle scene (NewBattleUI_BattleSetting.SettingData).
/// </summary>
[System.Serializable]
public class NewBattleSettingData
{
    public float GoToTownSecond = 10.0f;                // replay result: seconds before going back to town
    public float WaitReinforceTime = 10.0f;             // seconds to wait for reinforcements before the battle ends
    public float AutoModeReleaseTime = 3.0f;            // seconds a manual order keeps a hero out of auto mode
    public float BattleUnitPlaceInterval = 1.0f;        // cooltime of a soldier button after placing
    public float BattleStateSendTime = 1.0f;            // interval of the battle state report
    public float BattleEndIdleTime = 3.0f;              // idle seconds after the last battle frame before the result is sent
    public float AutoDefenceSkillMinInterval = 3.0f;    // random wait between automatic defence skills
    public float AutoDefenceSkillMaxInterval = 6.0f;
    public float PatrolAIDistance = 10.0f;              // farthest a patrolling unit leaves its post
    public Color Color_EnemyDecal = Color.red;
}
