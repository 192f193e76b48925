using System;
using System.Collections.Generic;
using UnityEngine;

using WD_Define;

/// <summary>
/// The town buffs in force and the costs and times they change. Origin buffs are the buffs the
/// player holds (crystal temple, shop), rebuilt by UpdateBuff after each change; time events of
/// the server add their reductions while they run. Update2 counts the buffs' time down.
/// </summary>
public class TownBuffManager
{
    public class TownBuff
    {
        public int BuffIndex;
        public float RemainSec;
    }

    public List<TownBuff> OriginTownBuffList = new List<TownBuff>();

    public static TownBuffManager Instance
    {
        get { return ObjectManager.Instance.mTownBuffManager; }
    }

    public void ClearOriginTownBuff()
    {
        OriginTownBuffList.Clear();
    }

    /// <summary>
    /// Takes over the held buffs that have a town effect.
    /// </summary>
    public void UpdateBuff()
    {
        OriginTownBuffList.Clear();
        foreach (WD_Struct.BuffInfo kInfo in UserDataManager.Instance.MyBuffList.elementVector)
        {
            if (TableManager.GetBuffTown(kInfo.m_nBuffIndex) == null)
                continue;
            TownBuff kBuff = new TownBuff();
            kBuff.BuffIndex = kInfo.m_nBuffIndex;
            kBuff.RemainSec = kInfo.m_fRemainSec;
            OriginTownBuffList.Add(kBuff);
        }
    }

    /// <summary>
    /// fElapsedTime is in milliseconds. A buff whose time runs out ends; one without a time
    /// (0) stays until the next UpdateBuff.
    /// </summary>
    public void Update2(float fElapsedTime)
    {
        for (int i = OriginTownBuffList.Count - 1; i >= 0; --i)
        {
            TownBuff kBuff = OriginTownBuffList[i];
            if (kBuff.RemainSec <= 0.0f)
                continue;
            kBuff.RemainSec -= fElapsedTime * 0.001f;
            if (kBuff.RemainSec <= 0.0f)
                OriginTownBuffList.RemoveAt(i);
        }
    }

    /// <summary>
    /// Build gold less the running upgrade price events.
    /// </summary>
    public static int GetBuildGold(int iGold)
    {
        float fRate = GetTimeEventRate(TIME_EVENT_TYPE.TET_BUILDINGUPGRADE_PRICEDOWN);
        return iGold - (int)Mathf.Floor(iGold * fRate);
    }

    /// <summary>
    /// Build time less each town buff's ReduceBuildTime percent (rounded per buff, as the
    /// building info shows it) and the running upgrade time events.
    /// </summary>
    public static float GetBuildTime(int iSecond)
    {
        float fReduce = 0.0f;
        foreach (TownBuff kBuff in Instance.OriginTownBuffList)
        {
            var kTown = TableManager.GetBuffTown(kBuff.BuffIndex);
            if (kTown != null)
                fReduce += Mathf.Round(iSecond * kTown.ReduceBuildTime * 0.01f);
        }
        fReduce += Mathf.Floor(iSecond * GetTimeEventRate(TIME_EVENT_TYPE.TET_BUILDINGUPGRADE_TIMEDOWN));
        return Mathf.Max(0.0f, iSecond - fReduce);
    }

    public static int GetProduceGold(int iGold)
    {
        float fRate = GetTimeEventRate(TIME_EVENT_TYPE.TET_SOLDIER_RECRUIT_PRICEDOWN);
        return iGold - (int)Mathf.Floor(iGold * fRate);
    }

    public static int GetProduceManastone(int iManaStone)
    {
        float fRate = GetTimeEventRate(TIME_EVENT_TYPE.TET_SOLDIER_RECRUIT_PRICEDOWN);
        return iManaStone - (int)Mathf.Floor(iManaStone * fRate);
    }

    public static float GetProduceTime(float fSecond)
    {
        float fRate = GetTimeEventRate(TIME_EVENT_TYPE.TET_SOLDIER_RECRUIT_TIMEDOWN);
        return Mathf.Max(0.0f, fSecond - Mathf.Floor(fSecond * fRate));
    }

    /// <summary>
    /// Sum of the magnifications (0.15 is 15%) of the time events of this kind running now.
    /// </summary>
    private static float GetTimeEventRate(TIME_EVENT_TYPE eType)
    {
        float fRate = 0.0f;
        DateTime kNow = GlobalData.Instance.GetNowTime();
        foreach (WD_Struct.TimeEventInfo kInfo in UserDataManager.Instance.MyTimeEventList.elementVector)
        {
            if (kInfo.eEventType == eType && IsRunning(kInfo, kNow))
                fRate += kInfo.m_fEffectMagnification;
        }
        return fRate;
    }

    private static bool IsRunning(WD_Struct.TimeEventInfo kInfo, DateTime kNow)
    {
        if (kNow < ToDateTime(kInfo.m_kStartDate, DateTime.MinValue) || kNow > ToDateTime(kInfo.m_kEndDate, DateTime.MaxValue))
            return false;
        // with both hours set, only between them (inclusive whole hours)
        if (kInfo.m_byStartHour != 0 && kInfo.m_byEndHour != 0)
            return kNow.Hour >= kInfo.m_byStartHour && kNow.Hour <= kInfo.m_byEndHour;
        return true;
    }

    internal static DateTime ToDateTime(WD_Struct.TimeData kTime, DateTime kDefault)
    {
        if (kTime == null || kTime.m_Year <= 0 || kTime.m_nMonth == 0 || kTime.m_Day == 0)
            return kDefault;
        try
        {
            return new DateTime(kTime.m_Year, kTime.m_nMonth, kTime.m_Day, kTime.m_Hour, kTime.m_Minute, kTime.m_Second);
        }
        catch (ArgumentOutOfRangeException)
        {
            return kDefault;
        }
    }
}
