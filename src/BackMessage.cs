using UnityEngine;

/// <summary>
/// One entry of the back button stack: the method sent to target (with paramObj) when the player
/// presses back.
/// </summary>
public class BackMessage
{
    public GameObject target;
    public string functionName = string.Empty;
    public GameObject paramObj;
}
