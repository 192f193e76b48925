using UnityEngine;

/// <summary>
/// The town's guild war result window (TownMaster._GuildWarResultWindowView).
/// </summary>
public class GuildWarResultWindowView : MonoBehaviour
{
}
