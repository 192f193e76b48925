using UnityEngine;

/// <summary>
/// One mole of the punch-mole game: once started it pops up at random intervals and stays up for a
/// moment; hitting it while it is up counts a kill on the game view.
/// </summary>
public class MiniGameMoleController : MonoBehaviour
{
    public Transform Body;
    public float UpHeight = 1.0f;
    public float MinWait = 0.5f;
    public float MaxWait = 2.0f;
    public float UpTime = 0.8f;
    public MiniGamePunchMoleView View;

    [System.NonSerialized]
    public bool isUsed = false;

    bool mIsUp;
    float mNextTime;
    Vector3 mDownPos;

    void Awake()
    {
        if (Body == null)
            Body = transform;
        mDownPos = Body.localPosition;
        if (View == null)
            View = FindObjectOfType(typeof(MiniGamePunchMoleView)) as MiniGamePunchMoleView;
    }

    public void GameStart()
    {
        isUsed = true;
        SetUp(false);
        mNextTime = Time.time + Random.Range(MinWait, MaxWait);
    }

    public void GameStop()
    {
        isUsed = false;
        SetUp(false);
    }

    void Update()
    {
        if (isUsed == false || Time.time < mNextTime)
            return;

        SetUp(!mIsUp);
        mNextTime = Time.time + (mIsUp ? UpTime : Random.Range(MinWait, MaxWait));
    }

    void OnClick()
    {
        if (isUsed == false || mIsUp == false)
            return;
        if (View != null)
            View.killCount++;
        SetUp(false);
        mNextTime = Time.time + Random.Range(MinWait, MaxWait);
    }

    void SetUp(bool bUp)
    {
        mIsUp = bUp;
        Body.localPosition = bUp ? mDownPos + Vector3.up * UpHeight : mDownPos;
    }
}
