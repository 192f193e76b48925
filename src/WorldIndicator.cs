/*
 * Animates a world-space marker in one of two modes and shows HideObjects while it runs.
 * MoveByPoint jumps through a list of positions, one per interval, driven by the countdown in
 * Update. MoveByFromTo replays an iTween move from a start point to an end point a set number of
 * times with an idle gap between plays, and onCompleteTween ends each play. mFinished and
 * mElapsedTime together tell Update when the next step or replay is due.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WorldIndicator : MonoBehaviour
{
    public enum MoveType
    {
        MoveByPoint,
        MoveByFromTo,
        MoveByTime,
        None,
    }
    public List<GameObject> HideObjects = new List<GameObject>();
    List<Vector3> List_Positions = new List<Vector3>();
    int mRepeatCount = 0;
    int mPlayCount = 0;
    float mElapsedTime = 0.0f;
    float mRepeatIdleTime = 0.0f;
    bool mFinished = false;
    MoveType mType = MoveType.None;
    Vector3 mStartPos = Vector3.zero;

    iTween mTween = null;
    Hashtable mTable = new Hashtable();

    public void StartMovePoint(List<Vector3> Pos, float fMoveInterval)
    {
        Stop();
        List_Positions.Clear();
        if (Pos.Count == 0)
            return;
        for (int i = 0; i < Pos.Count; i++)
            List_Positions.Add(Pos[i]);
        HideObjects.ForEach(x => x.SetActive(true));
        mType = MoveType.MoveByPoint;
        mRepeatCount = 1;
        mFinished = false;
        mRepeatIdleTime = fMoveInterval;
        StartMovePoint();
    }

    public void StartMoveFromTo(Vector3 kStart, Vector3 kEnd, float fTime, int iRepeatCount, float fRepeatIdleTime)
    {
        Stop();
        mTable.Clear();
        mTable.Add("position", kEnd);
        mTable.Add("time", fTime);
        mTable.Add("looptype", iTween.LoopType.none);
        // iTween calls onCompleteTween on this GameObject by name when the move ends.
        mTable.Add("easetype", "easeOutQuad");
        mTable.Add("oncomplete", "onCompleteTween");

        mStartPos = kStart;
        mRepeatIdleTime = fRepeatIdleTime;
        mType = MoveType.MoveByFromTo;

        // Number of plays: with 3 the move runs three times, and with 0 it plays once, because
        // onCompleteTween also stops on 0.
        mRepeatCount = iRepeatCount;
        mPlayCount = 0;
        mFinished = false;
        StartMoveFromTo();
    }

    void Update()
    {
        mElapsedTime -= Time.deltaTime;
        // Both modes wait for mFinished and for the idle countdown to run out before taking the
        // next step or replay.
        if (mType != MoveType.None && mElapsedTime <= 0.0f && mFinished)
        {
            if (mType == MoveType.MoveByFromTo)
                StartMoveFromTo();
            else if (mType == MoveType.MoveByPoint)
                StartMovePoint();
        }
    }

    void onCompleteTween()
    {
        if (mTween != null)
        {
            DestroyImmediate(mTween);
            mTween = null;
        }
        HideObjects.ForEach(x => x.SetActive(false));

        mFinished = true;
        mElapsedTime = mRepeatIdleTime;

        // Stops once the play count reaches the repeat count. Otherwise Update restarts the move
        // after mRepeatIdleTime.
        if (mRepeatCount == mPlayCount || mRepeatCount == 0)
        {
            mRepeatCount = mPlayCount = 0;
            mFinished = false;
            mType = MoveType.None;
        }
    }

    void StartMovePoint()
    {
        if (List_Positions.Count != 0)
        {
            // Each step consumes the first remaining point. When the list is empty, the mode falls
            // back to None.
            transform.position = List_Positions[0];
            List_Positions.RemoveAt(0);

            mElapsedTime = mRepeatIdleTime;
            mFinished = true;
            HideObjects.ForEach(x => x.SetActive(true));
        }
        else
        {
            mRepeatCount = mPlayCount = 0;
            mFinished = false;
            mType = MoveType.None;
        }
    }

    void StartMoveFromTo()
    {
        transform.position = mStartPos;
        iTween.MoveTo(gameObject, mTable);

        // Keeps the iTween component that MoveTo added, so Stop and onCompleteTween can destroy
        // it.
        mTween = GetComponent<iTween>();
        mPlayCount++;

        HideObjects.ForEach(x => x.SetActive(true));
        mElapsedTime = mRepeatIdleTime;
        mFinished = false;
    }

    public void StartMoveByTime(Vector3 kStart, float fTime, int iRepeatCount)
    {
    }
    public void Stop()
    {
        if (mTween != null)
        {
            DestroyImmediate(mTween);
            mTween = null;
        }
        HideObjects.ForEach(x => x.SetActive(false));
        mType = MoveType.None;
    }
}
