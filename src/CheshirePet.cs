using UnityEngine;

/// <summary>
/// The pet that walks with the hero Cheshire. It is created unparented and follows the hero's
/// PetFollowNode; the hero forwards its animations, scale and fade to it.
/// </summary>
public class CheshirePet : MonoBehaviour
{
    public Transform FollowTarget;
    public Animation AniParent;

    void Awake()
    {
        if (AniParent == null)
            AniParent = GetComponentInChildren<Animation>();
    }

    public void SetPosition(Vector3 kPos)
    {
        transform.position = kPos;
    }

    public void PlayAnimation(string szName, AnimationClip kClip, bool bBlending)
    {
        if (AniParent == null || kClip == null || AniParent[szName] == null)
            return;

        if (bBlending)
            AniParent.CrossFade(szName);
        else
            AniParent.Play(szName);
    }

    void LateUpdate()
    {
        if (FollowTarget != null)
        {
            transform.position = FollowTarget.position;
            transform.rotation = FollowTarget.rotation;
        }
    }
}
