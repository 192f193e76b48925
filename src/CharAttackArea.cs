using UnityEngine;

/// <summary>
/// The attack range circle under the selected hero; it stays on the hero's ground position.
/// </summary>
public class CharAttackArea : MonoBehaviour
{
    public float GroundHeight = 0.03f;

    [System.NonSerialized]
    public Transform playerTransform;

    public void SetTargetTransform(Transform kTarget)
    {
        playerTransform = kTarget;
        LateUpdate();
    }

    void LateUpdate()
    {
        if (playerTransform == null)
            return;
        Vector3 kPos = playerTransform.position;
        kPos.y = GroundHeight;
        transform.position = kPos;
    }
}
