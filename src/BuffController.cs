/*
 * Shows and times the booster buff in the town screen and keeps the buff entries of the time-event
 * list in step with it. CheckActiveBuff reads the stored buff index and remaining seconds. If both
 * are set, it turns the buff panel on, starts the delayed building effect and puts a booster entry
 * into MyTimeEventList. It then calls CheckHaveBuff, which shows or hides the active-buff button
 * depending on whether any list entry carries a buff index. While IsBoosterBuffOn is set,
 * LateUpdate counts down to BoosterEndDate each frame and switches everything off once that time
 * is reached.
 */
using UnityEngine;
using System.Collections;
using System;

public class BuffController : MonoBehaviour 
{
    //강화서 사용 여부(true = 사용중)
    public bool IsBoosterBuffOn = false;

    public GameObject Obj_BuffMain;
    /// <summary>
    /// Seconds holds the remaining booster time, recomputed every LateUpdate; it reaches zero or
    /// below once BoosterEndDate has passed.
    /// </summary>
    public float _startTime,Seconds;
    public UISprite Spr_NowBuffImg;
    public UILabel Label_NowBuffName;
    public UILabel Label_NowBuffRemainTime;

    public GameObject Obj_ActiveBuffView;

    public void CheckHaveBuff()
    {
        // Counts every time-event entry with a buff index above zero, not only the booster's, so
        // the button stays visible while any timed buff is listed.
        int haveBuffCount = 0;
        //시간정보에서 버프 정보를 읽음
        for (int i = 0; i < UserDataManager.Instance.MyTimeEventList.elementVector.Count; i++)
        {
            if (UserDataManager.Instance.MyTimeEventList.elementVector[i].m_nBuffIndex > 0)
            {
                haveBuffCount++;
            }
        }
        if (haveBuffCount > 0)
        {
            OnActiveBuffBtn();
        }
        else
        {
            OffActiveBuffBtn();
            // When no buffs remain and the active-buff menu is the current view, the town falls
            // back to the town menu instead of leaving that menu open.
            if (TownMaster.Instance.TownMainView.NowViewType == TownMainViewController.ViewType.ActiveBuffMenu)
            {
                TownMaster.Instance.TownMainView.ChangeView(TownMainViewController.ViewType.TownMenu, false);
            }
        }
    }

    void LateUpdate()
    {
        if (IsBoosterBuffOn)
        {
            // The remaining seconds value is a duration from the login, which set the booster end
            // date from it, so the countdown runs to that end date, as the active buff list's does;
            // e.g. 3600 stored shows 3500 at 100 seconds after the login, also after a town reload.
            Seconds = (float)(TownBuffManager.ToDateTime(UserDataManager.Instance.BoosterEndDate, DateTime.Now) - DateTime.Now).TotalSeconds;

            // The label gets the remaining time formatted by SecondToViewTime, so it changes every
            // frame along with Seconds.
            Label_NowBuffRemainTime.text = TownMaster.Instance.SecondToViewTime(Seconds);

            // At or past the end date, OffBuff hides the panel and removes the building effects.
            // The stored remaining seconds is then zeroed, so a later CheckActiveBuff (which needs
            // a positive value) will not switch the buff back on. CheckHaveBuff then updates the
            // button.
            if (Seconds <= 0)
            {
                OffBuff();
                UserDataManager.Instance.MyDataInfo.m_nBuffRemainSec_1 = 0;
                CheckHaveBuff();
            }
        }
    }

    /// <summary>
    /// Reuses the first list entry whose table effect type equals the new buff's. That entry is
    /// overwritten in place with the new index, a start of now and an end of BoosterEndDate, and
    /// the method returns. Only if no entry matches is a new entry with the same fields appended.
    /// For example, an entry for index 3 with the same effect type as BuffIndex 5 becomes index 5
    /// and the list does not grow. Entries with no table row are skipped, and if BuffIndex itself
    /// has no row every entry is skipped, so it is always appended.
    /// </summary>
    public void AddBoosterBuff(int BuffIndex, int RemainTime)
    {
        bool IsSameEffect = false;
        //시간정보에서 버프 정보를 읽음
        for (int i = 0; i < UserDataManager.Instance.MyTimeEventList.elementVector.Count; i++)
        {
            if (TableManager.GetBuffBase(UserDataManager.Instance.MyTimeEventList.elementVector[i].m_nBuffIndex) == null)
                continue;
            if (TableManager.GetBuffBase(BuffIndex) == null)
                continue;

            string ReferenceBuffEffect = TableManager.GetBuffBase(UserDataManager.Instance.MyTimeEventList.elementVector[i].m_nBuffIndex).BuffEffectType;
            string AddingBuffEffect = TableManager.GetBuffBase(BuffIndex).BuffEffectType;

            if (ReferenceBuffEffect == AddingBuffEffect)
            {
                IsSameEffect = true;

                // The start date is built field by field from the local clock and the end date is
                // copied from BoosterEndDate, the same end date LateUpdate counts down to.
                UserDataManager.Instance.MyTimeEventList.elementVector[i].eEventType = WD_Define.TIME_EVENT_TYPE.TET_NONE;
                UserDataManager.Instance.MyTimeEventList.elementVector[i].m_kStartDate.m_Year = (short)(System.DateTime.Now.Year);
                UserDataManager.Instance.MyTimeEventList.elementVector[i].m_kStartDate.m_nMonth = (byte)(System.DateTime.Now.Month);
                UserDataManager.Instance.MyTimeEventList.elementVector[i].m_kStartDate.m_Day = (byte)(System.DateTime.Now.Day);
                UserDataManager.Instance.MyTimeEventList.elementVector[i].m_kStartDate.m_Hour = (byte)(System.DateTime.Now.TimeOfDay.Hours);
                UserDataManager.Instance.MyTimeEventList.elementVector[i].m_kStartDate.m_Minute = (byte)(System.DateTime.Now.Minute);
                UserDataManager.Instance.MyTimeEventList.elementVector[i].m_kStartDate.m_Second = (byte)(System.DateTime.Now.Second);

                UserDataManager.Instance.MyTimeEventList.elementVector[i].m_kEndDate.m_Year = UserDataManager.Instance.BoosterEndDate.m_Year;
                UserDataManager.Instance.MyTimeEventList.elementVector[i].m_kEndDate.m_nMonth = UserDataManager.Instance.BoosterEndDate.m_nMonth;
                UserDataManager.Instance.MyTimeEventList.elementVector[i].m_kEndDate.m_Day = UserDataManager.Instance.BoosterEndDate.m_Day;
                UserDataManager.Instance.MyTimeEventList.elementVector[i].m_kEndDate.m_Hour = UserDataManager.Instance.BoosterEndDate.m_Hour;
                UserDataManager.Instance.MyTimeEventList.elementVector[i].m_kEndDate.m_Minute = UserDataManager.Instance.BoosterEndDate.m_Minute;
                UserDataManager.Instance.MyTimeEventList.elementVector[i].m_kEndDate.m_Second = UserDataManager.Instance.BoosterEndDate.m_Second;

                // The start hour is taken from GlobalData's GetNowTime, not from DateTime.Now as
                // the start date is.
                UserDataManager.Instance.MyTimeEventList.elementVector[i].m_byStartHour = (byte)GlobalData.Instance.GetNowTime().TimeOfDay.Hours;

                UserDataManager.Instance.MyTimeEventList.elementVector[i].m_nBuffIndex = BuffIndex;
                return;
            }
        }
        // Reached only when no entry matched, because the matching branch returns, so this test is
        // always true here.
        if (!IsSameEffect)
        {
            //버프가 있으면 리셋, 버프가 없으면 시간추가
            WD_Struct.TimeEventInfo NewTimeInfo = new WD_Struct.TimeEventInfo();
            
            NewTimeInfo.eEventType = WD_Define.TIME_EVENT_TYPE.TET_NONE;
            NewTimeInfo.m_kStartDate.m_Year = (short)(System.DateTime.Now.Year);
            NewTimeInfo.m_kStartDate.m_nMonth = (byte)(System.DateTime.Now.Month);
            NewTimeInfo.m_kStartDate.m_Day = (byte)(System.DateTime.Now.Day);
            NewTimeInfo.m_kStartDate.m_Hour = (byte)(System.DateTime.Now.TimeOfDay.Hours);
            NewTimeInfo.m_kStartDate.m_Minute = (byte)(System.DateTime.Now.Minute);
            NewTimeInfo.m_kStartDate.m_Second = (byte)(System.DateTime.Now.Second);
            
            NewTimeInfo.m_kEndDate.m_Year = UserDataManager.Instance.BoosterEndDate.m_Year;
            NewTimeInfo.m_kEndDate.m_nMonth = UserDataManager.Instance.BoosterEndDate.m_nMonth;
            NewTimeInfo.m_kEndDate.m_Day = UserDataManager.Instance.BoosterEndDate.m_Day;
            NewTimeInfo.m_kEndDate.m_Hour = UserDataManager.Instance.BoosterEndDate.m_Hour;
            NewTimeInfo.m_kEndDate.m_Minute = UserDataManager.Instance.BoosterEndDate.m_Minute;
            NewTimeInfo.m_kEndDate.m_Second = UserDataManager.Instance.BoosterEndDate.m_Second;
            
            NewTimeInfo.m_byStartHour = (byte)GlobalData.Instance.GetNowTime().TimeOfDay.Hours;
            
            NewTimeInfo.m_nBuffIndex = BuffIndex;
            UserDataManager.Instance.MyTimeEventList.elementVector.Add(NewTimeInfo);
        }
    }

    public void CheckActiveBuff()
    {
        // Needs both a nonzero index and a positive remaining time. OnBuff runs before
        // AddBoosterBuff. CheckHaveBuff runs last on both paths, so it sees the list after the
        // booster entry was added or updated.
        if (UserDataManager.Instance.MyDataInfo.m_nBuffIndex_1 != 0 && UserDataManager.Instance.MyDataInfo.m_nBuffRemainSec_1 > 0)
        {
            OnBuff();
            AddBoosterBuff(UserDataManager.Instance.MyDataInfo.m_nBuffIndex_1, UserDataManager.Instance.MyDataInfo.m_nBuffRemainSec_1);
        }
        else
        {
            OffBuff();
        }
        CheckHaveBuff();
    }

    public void OnBuff()
    {
        // Nothing happens without the panel object, and then IsBoosterBuffOn is not set either, so
        // no countdown runs.
        if (Obj_BuffMain != null)
        {
            // Records the real-time clock at activation in GlobalData; LateUpdate computes its
            // countdown from BoosterEndDate instead.
            GlobalData.Instance.BoosterBuffStartTime = Time.realtimeSinceStartup;

            Obj_BuffMain.SetActive(true);

            // The coroutine is started by name, so the ActiveBuffEffect method must keep that
            // exact name. The building effect appears only after the coroutine's delay.
            StartCoroutine("ActiveBuffEffect");

            IsBoosterBuffOn = true;
        }
    }

    public void OffBuff()
    {
        if (Obj_BuffMain != null)
        {
            // Unlike OnBuff, the building effects are removed at once rather than after a delay.
            IsBoosterBuffOn = false;

            OffBoosterBuffEffect();
            Obj_BuffMain.SetActive(false);
        }
    }

    public void OnActiveBuffBtn()
    {
        if (Obj_ActiveBuffView != null)
        {
            Obj_ActiveBuffView.SetActive(true);
        }
    }

    public void OffActiveBuffBtn()
    {
        if (Obj_ActiveBuffView != null)
        {
            Obj_ActiveBuffView.SetActive(false);
        }
    }

    public void OnBoosterBuffEffect()
    {
        // Turns on the booster effect for every ResourceIconViewController under BuildingIcons,
        // then for each non-null BT_GOLDMINE, BT_STATUEOFEARTHGODDESS or BT_CRYSTALMINE building
        // through its CollectBuilding cast.
        ResourceIconViewController[] findResource = TownMaster.Instance.BuildingIcons.GetComponentsInChildren<ResourceIconViewController>();
        for (int i = 0; i < findResource.Length; i++)
        {
            findResource[i].OnBoosterEffect();
        }

        foreach (DefaultBuilding db in TownMaster.Instance._BuildController.MyDefaultBuildingScripts)
        {
            if (db == null)
            {
            }
            else
            {
                if (db.Type == WD_Define.BUILDING_TYPE.BT_GOLDMINE ||
                    db.Type == WD_Define.BUILDING_TYPE.BT_STATUEOFEARTHGODDESS ||
                    db.Type == WD_Define.BUILDING_TYPE.BT_CRYSTALMINE)
                {
                    (db as CollectBuilding).OnBuffEffect();
                }
            }
        }
    }

    public void OffBoosterBuffEffect()
    {
        // Mirrors OnBoosterBuffEffect over the same icons and building types, calling the Off
        // methods instead.
        ResourceIconViewController[] findResource = TownMaster.Instance.BuildingIcons.GetComponentsInChildren<ResourceIconViewController>();
        for (int i = 0; i < findResource.Length; i++)
        {
            findResource[i].OffBoosterEffect();
        }

        foreach (DefaultBuilding db in TownMaster.Instance._BuildController.MyDefaultBuildingScripts)
        {
            if (db == null)
            {
            }
            else
            {
                if (db.Type == WD_Define.BUILDING_TYPE.BT_GOLDMINE ||
                    db.Type == WD_Define.BUILDING_TYPE.BT_STATUEOFEARTHGODDESS ||
                    db.Type == WD_Define.BUILDING_TYPE.BT_CRYSTALMINE)
                {
                    (db as CollectBuilding).OffBuffEffect();
                }
            }
        }
    }

    IEnumerator ActiveBuffEffect()
    {
        // WaitForSeconds uses scaled time, so the 1.5-second delay stretches or stops with
        // Time.timeScale.
        yield return new WaitForSeconds(1.5f);
        OnBoosterBuffEffect();
    }
}
