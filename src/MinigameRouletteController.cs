using UnityEngine;

/// <summary>
/// The roulette wheel of the spirit ring game: StartGame spins it, StopRoulette slows it down so it
/// comes to rest on the result slot, and then the game view shows the result.
/// </summary>
public class MinigameRouletteController : MonoBehaviour
{
    public Transform Wheel;
    public int SlotCount = 8;
    public float SpinSpeed = 720.0f;        // degrees per second
    public float StopTurns = 2.0f;          // whole turns made while slowing down
    public MiniGameRouletteGameView View;

    enum State { Idle, Spin, Stopping }
    State mState = State.Idle;
    int mResultSlot;
    float mAngle, mStopFrom, mStopTo, mStopTime, mStopElapsed, mTurns;

    /// <summary>
    /// Spins the wheel; it will stop on iResultSlot, after iExtraTurns more turns when stopping.
    /// </summary>
    public void StartGame(int iResultSlot, int iExtraTurns)
    {
        mResultSlot = SlotCount > 0 ? Mathf.Abs(iResultSlot) % SlotCount : 0;
        mTurns = Mathf.Max(1.0f, StopTurns + iExtraTurns);
        mState = State.Spin;
    }

    public void StopRoulette()
    {
        if (mState != State.Spin)
            return;

        float fSlotAngle = SlotCount > 0 ? 360.0f / SlotCount : 0.0f;
        float fTarget = mResultSlot * fSlotAngle;
        float fTo = mAngle - (mAngle % 360.0f) + 360.0f * mTurns + fTarget;
        if (fTo <= mAngle)
            fTo += 360.0f;

        mStopFrom = mAngle;
        mStopTo = fTo;
        // Starting at SpinSpeed and slowing evenly to rest: distance = speed * time / 2.
        mStopTime = 2.0f * (fTo - mAngle) / SpinSpeed;
        mStopElapsed = 0.0f;
        mState = State.Stopping;
    }

    void Update()
    {
        if (mState == State.Spin)
        {
            mAngle += SpinSpeed * Time.deltaTime;
        }
        else if (mState == State.Stopping)
        {
            mStopElapsed += Time.deltaTime;
            float t = Mathf.Clamp01(mStopElapsed / mStopTime);
            mAngle = mStopFrom + (mStopTo - mStopFrom) * (1.0f - (1.0f - t) * (1.0f - t));
            if (t >= 1.0f)
            {
                mState = State.Idle;
                if (View != null)
                    View.StartCoroutine(View.ShowResult());
            }
        }
        else
        {
            return;
        }

        if (Wheel != null)
            Wheel.localEulerAngles = new Vector3(0.0f, 0.0f, -mAngle);
    }
}
