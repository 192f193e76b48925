using UnityEngine;

/// <summary>
/// Chatty resident: after TalkIdleTime seconds without talking, starts a scripted talk with the
/// first eligible resident within TalkableDistance.
/// </summary>
public class ResidentDoobo : Resident
{
    public ScenarioInfo[] TalkScenarios;

    float PrevTalkTime;

    public float TalkIdleTime = 20.0f;
    public float TalkableDistance = 8.0f;


    protected override void Start2()
    {
        base.Start2();

        // Start time is pushed ahead by TalkIdleTime, so the first talk needs two idle periods (40
        // s with the default 20).
        PrevTalkTime = Time.realtimeSinceStartup + TalkIdleTime;
    }

    public override void SetFinishTalk()
    {
        // The idle timer restarts from the end of each talk.
        PrevTalkTime = Time.realtimeSinceStartup;

        base.SetFinishTalk();
    }

    public override ScenarioInfo GetRandomScenario()
    {
        // Null with no scenarios, which makes Update2 skip the talk.
        if (TalkScenarios == null || TalkScenarios.Length == 0)
            return null;

        return TalkScenarios[UnityEngine.Random.Range(0, TalkScenarios.Length)];
    }

    protected override void Update2(int CurFrame, float DeltaTime)
    {
        base.Update2(CurFrame, DeltaTime);

        // Real time is used, so the wait is not scaled by Time.timeScale.
        if (Time.realtimeSinceStartup - PrevTalkTime < TalkIdleTime)
            return;

        /// 대화 가능 거리 이내에 대화 가능한 NPC 가 있는지 확인
        Resident TalkableResident = GetTalkableResident();
        if (TalkableResident == null)
            return;

        /// 해당 NPC에게 대화 시작 가능한지 확인
        if( false == TalkableResident.SetReservedTalk() )
        {
            return;
        }

        /// 시나리오를 세팅한다.
        ScenarioInfo ToInfo = TalkableResident.GetRandomScenario();
        ScenarioInfo FromInfo = this.GetRandomScenario();
        // If either side has no scenario, the talk reservation made on the partner is released.
        if (ToInfo == null || FromInfo == null)
        {
            TalkableResident.IsReserveTalk = false;
            return;
        }
        // Scenarios are crossed: the partner plays this resident's scenario and this resident
        // plays the partner's.
        TalkableResident.PlayScenario(FromInfo);
        PlayScenario(ToInfo);

        /// 테이블 ID가 존재한다면
        /// [대화 이후 대화 불가능]
        if (FromInfo.TableModelID != 0)
        {
            SetImpossibleTalk();
            TalkableResident.SetImpossibleTalk();
        }

        /// 테이블 ID가 존재한다면
        /// [대화 이후 대화 불가능]
        if (ToInfo.TableModelID != 0)
        {
            SetImpossibleTalk();
            TalkableResident.SetImpossibleTalk();
        }
    }

    Resident GetTalkableResident()
    {
        int ItemCount = EntityMaster.Instance.UpdateEntities.size;
        for (int i = 0; i < ItemCount; ++i)
        {
            // Returns the first match in update-list order, not the nearest.
            Resident Man = EntityMaster.Instance.UpdateEntities[i] as Resident;
            if (Man == null)
                continue;
            if( Man == this) 
                continue;

            if (Man.IsTalkableResident() == false)
                continue;

            // 예약된 NPC인 경우
            if( Man.IsReserveTalk )
                continue;

            // 대화 불가능 거리라면
            if (GetDistance(Man) > TalkableDistance)
                continue;

            return Man;
        }

        return null;
    }
}
