using UnityEngine;

/// <summary>
/// One chat line on the defence battle board.
/// </summary>
public class DefenceBattleChatMessage : MonoBehaviour
{
}
