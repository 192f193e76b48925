using UnityEngine;
using System;

/// <summary>
/// 서버에서 받은 시간 이벤트 정보로 현재 시간과 비교하여 이벤트를 실행한다.
/// </summary>

public class TimeEventBase
{
    public WD_Struct.TimeEventInfo timeEventInfo;
    public DateTime eventTime;
    public DateTime endTime;
    public short interval;

    public int prioriry;//우선순위 값이 높을 수록 우선 정책

    /// <summary>
    /// Fires DoSomething on every Update between eventTime and endTime; after endTime the event
    /// does nothing.
    /// </summary>
    public void Update()
    {
        if (GlobalData.Instance.GetNowTime() > endTime)//이벤트 종료
        {
            //현재 죽은상태.
            return;
        }
        
        if (GlobalData.Instance.GetNowTime() > eventTime)
        {
            //이벤트 시간이 지나면 DoSomething이 실행된다.
            DoSomething();
        }
    }

    private void DoSomething()
    {
        //지금 시간이 시작-종료시간 사이에 있나
        if (timeEventInfo.m_byStartHour != 0 && timeEventInfo.m_byEndHour != 0)
        {
            // Both bounds are inclusive whole hours, so 9 to 18 also covers 18:59.
            if (GlobalData.Instance.GetNowTime().Hour >= timeEventInfo.m_byStartHour && GlobalData.Instance.GetNowTime().Hour <= timeEventInfo.m_byEndHour)
            {
                //이벤트 수행함. 다음으로 이동.
            }   
            else//이벤트 수행하지 않아도 되는 시간임! 시간+인터벌 1번만 계산하고 끝낸다.
            {
                // Outside the window, eventTime still moves on by one interval, so the event fires
                // no more than once per interval.
                UpdateTimeVariable();
                return;
            }      
        }
        

        switch (timeEventInfo.eEventType)
        {
            //한번이라도 실행
            case WD_Define.TIME_EVENT_TYPE.TET_PUSHREWARD_ONLY_ONCE:
                break;

            //하루마다 한번
            case WD_Define.TIME_EVENT_TYPE.TET_PUSHREWARD_EVERYDAY_ONCE:
                break;

            //일반메시지
            case WD_Define.TIME_EVENT_TYPE.TET_NORMAL_NOTICE:
                NoticeController.Instance.CheckForPriorityNotice(timeEventInfo.m_szEventString);
                break;

            //즉시메시지
            case WD_Define.TIME_EVENT_TYPE.TET_IMMEDIATE_NOTICE:
                NoticeController.Instance.OnNoticeMessageImmediatly(timeEventInfo.m_szEventString);
                break;
        }

        //이벤트 종료 이후에 다음 시간 계산
        UpdateTimeVariable();
    }

    /// <summary>
    /// interval is in minutes, e.g. 30 moves eventTime by half an hour.
    /// </summary>
    private void UpdateTimeVariable()
    {
        //이벤트와 맞았으면, 인터벌을 더해준다.
        eventTime = eventTime.AddMinutes((double)interval);
        // Intervals already past are skipped in one step, so a late start fires once, not once
        // per missed interval.
        DateTime now = GlobalData.Instance.GetNowTime();
        if (interval > 0 && eventTime < now)
        {
            long nIntervalTicks = TimeSpan.FromMinutes(interval).Ticks;
            eventTime = eventTime.AddTicks(((now - eventTime).Ticks / nIntervalTicks + 1) * nIntervalTicks);
        }

        // A zero interval makes the event one-shot by moving eventTime to endTime.
        if (interval == 0)
        {
            eventTime = endTime;
        }
    }
    
}
