using UnityEngine;

/// <summary>
/// The balloon that carries runtime reinforcements: it flies from its start to the drop point,
/// hangs there while the soldiers drop, then shrinks away and goes back to the pool.
/// </summary>
public class NewBattle_BalloonController : MonoBehaviour
{
    Vector3 mFrom, mTo, mScale;
    float mMoveTime, mStayTime, mLeaveTime, mElapsed;
    bool mIsPlaying;

    public void SetTween(Vector3 kFrom, Vector3 kTo, float fMoveTime, float fStayTime, float fLeaveTime)
    {
        mFrom = kFrom;
        mTo = kTo;
        mMoveTime = Mathf.Max(0.0f, fMoveTime);
        mStayTime = Mathf.Max(0.0f, fStayTime);
        mLeaveTime = Mathf.Max(0.0f, fLeaveTime);
        mElapsed = 0.0f;
        if (mIsPlaying == false)
            mScale = transform.localScale;
        transform.localScale = mScale;
        transform.position = kFrom;
        mIsPlaying = true;
    }

    void Update()
    {
        if (mIsPlaying == false)
            return;

        mElapsed += Time.deltaTime;
        if (mElapsed < mMoveTime)
        {
            transform.position = Vector3.Lerp(mFrom, mTo, mElapsed / mMoveTime);
        }
        else if (mElapsed < mMoveTime + mStayTime)
        {
            transform.position = mTo;
        }
        else if (mElapsed < mMoveTime + mStayTime + mLeaveTime)
        {
            transform.localScale = mScale * (1.0f - (mElapsed - mMoveTime - mStayTime) / mLeaveTime);
        }
        else
        {
            mIsPlaying = false;
            transform.localScale = mScale;
            gameObject.Recycle();
        }
    }
}
