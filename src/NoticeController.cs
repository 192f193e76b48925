using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows the server's notices in town: the time events of the user data (repeating and one-time
/// notices, run through TimeEventBase) and notices the server pushes. One notice shows at a time
/// for ShowSeconds; a normal notice waits until the one showing is done, an immediate one
/// replaces it.
/// </summary>
public class NoticeController : MonoBehaviour
{
    public static NoticeController Instance = null;

    public GameObject Obj_NoticeBar;
    public UILabel Label_Notice;
    public float ShowSeconds = 5.0f;

    private List<TimeEventBase> TimeEventList = new List<TimeEventBase>();
    private Queue<string> WaitingNotices = new Queue<string>();
    private float mShowRemainTime;

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        if (Instance == this)
            Instance = null;
    }

    /// <summary>
    /// Builds the time events anew from the user data's time event list.
    /// </summary>
    public void CreateTimeEventList()
    {
        TimeEventList.Clear();
        foreach (WD_Struct.TimeEventInfo kInfo in UserDataManager.Instance.MyTimeEventList.elementVector)
        {
            TimeEventBase kEvent = new TimeEventBase();
            kEvent.timeEventInfo = kInfo;
            kEvent.eventTime = TownBuffManager.ToDateTime(kInfo.m_kStartDate, DateTime.MinValue);
            kEvent.endTime = TownBuffManager.ToDateTime(kInfo.m_kEndDate, DateTime.MaxValue);
            kEvent.interval = kInfo.m_nInterval;
            kEvent.prioriry = kInfo.m_nOrderNum;
            TimeEventList.Add(kEvent);
        }
        // higher priority events run first when several are due together
        TimeEventList.Sort((a, b) => b.prioriry.CompareTo(a.prioriry));
    }

    /// <summary>
    /// Shows the notice when nothing is showing, otherwise after the ones waiting.
    /// </summary>
    public void CheckForPriorityNotice(string szNotice)
    {
        if (string.IsNullOrEmpty(szNotice))
            return;
        if (mShowRemainTime > 0.0f)
            WaitingNotices.Enqueue(szNotice);
        else
            ShowNotice(szNotice);
    }

    /// <summary>
    /// Shows the notice at once, in place of the one showing.
    /// </summary>
    public void OnNoticeMessageImmediatly(string szNotice)
    {
        if (string.IsNullOrEmpty(szNotice))
            return;
        ShowNotice(szNotice);
    }

    void Update()
    {
        for (int i = 0; i < TimeEventList.Count; ++i)
            TimeEventList[i].Update();

        if (mShowRemainTime <= 0.0f)
            return;

        mShowRemainTime -= Time.deltaTime;
        if (mShowRemainTime > 0.0f)
            return;

        if (WaitingNotices.Count > 0)
        {
            ShowNotice(WaitingNotices.Dequeue());
        }
        else if (Obj_NoticeBar != null)
        {
            Obj_NoticeBar.SetActive(false);
        }
    }

    private void ShowNotice(string szNotice)
    {
        mShowRemainTime = ShowSeconds;

        if (Label_Notice != null)
        {
            Label_Notice.text = szNotice;
            if (Obj_NoticeBar != null)
                Obj_NoticeBar.SetActive(true);
        }
        else if (TownMaster.Instance != null)
        {
            TownMaster.Instance.OnNoticeMessage(szNotice);
        }
    }
}
