using UnityEngine;

/// <summary>
/// A building keeper's countdown: the seconds left of the keeper's stay, counted down each frame
/// and stopping at zero. VisitBuildingKeeperIconView shows it.
/// </summary>
public class KeeperController : MonoBehaviour
{
    public float Seconds = 0.0f;

    void Update()
    {
        if (Seconds > 0.0f)
        {
            Seconds = Mathf.Max(0.0f, Seconds - Time.deltaTime);
        }
    }
}
