/*
 * Plays the battle start effect for BattleStartEffectTime seconds, then either starts the battle
 * locally or, for the attacker in other battle types, tells the server that the start animation
 * has ended. ShowBattleStartEffect arms the timer, Update counts it down, and
 * OnFinishedStartEffect chooses the path. HideBattleStartEffect cancels the timer without
 * finishing.
 */
using UnityEngine;
using WD_ProtocolBattle;

public class NewBattle_StartEffect : MonoBehaviour {
    public float        BattleStartEffectTime = 2.8f;
    public GameObject   Obj_BattleStart;

    bool                mIsStarted = false;
    float               mDeltaTime = 0.0f;

    public void ShowBattleStartEffect()
    {
        Obj_BattleStart.gameObject.SetActive(true);

        mIsStarted = true;
        mDeltaTime = 0.0f;
    }

    public void HideBattleStartEffect()
    {
        Obj_BattleStart.gameObject.SetActive(false);
        mIsStarted = false;
        mDeltaTime = 0.0f;
    }

    private void Update()
    {
        if(mIsStarted == false)
            return;

        mDeltaTime = mDeltaTime + Time.deltaTime;

        // Fires once per ShowBattleStartEffect call. With the default of 2.8 s,
        // OnFinishedStartEffect runs on the first frame at which the accumulated time reaches 2.8
        // s.
        if(mDeltaTime >= BattleStartEffectTime)
        {
            mDeltaTime = 0.0f;
            mIsStarted = false;

            OnFinishedStartEffect();
        }
    }

	public void OnFinishedStartEffect()
	{
        if (Obj_BattleStart != null)
        {
            Obj_BattleStart.SetActive(false);
        }

        // These battle types start locally, using the current time truncated to whole seconds. All
        // other types go through the server request.
        if (NetBattleData.Instance.IsSingleTest() || NetBattleData.Instance.IsNetPvEType() || NetBattleData.Instance.IsNetDefencePvEType() || NetBattleData.Instance.IsTutorial() || NetBattleData.Instance.IsNetGuildWarType())
		{
			NewBattleMaster.Instance.OnRealBattleStart((int)Time.time);
		}
		else
		{
			ReqEndBattleStartAni();
		}
	}

    // 일반 진입 배틀 시작인 경우
    // 재진입인 경우 EnterBattleManager.Execute_BattleStart() 에서 불리워진다.
    public void ShowHeroHPAndSpawnStatueHeros()
    {
        for (int i = 0; i < EntityMaster.Instance.UpdateEntities.size; i++)
        {
            // Entities that are not HeroUnit give null from the cast and are skipped.
            HeroUnit hero = EntityMaster.Instance.UpdateEntities[i] as HeroUnit;
            if (hero != null)
            {
                hero.OnHPBar();
            }
        }
    }

	public void ReqEndBattleStartAni()
	{
		// Only the attacker sends the request, and never in replay or re-entered battles.
		if(NetBattleData.Instance.IsAttacker == false)
			return;

        if(NetBattleData.Instance.IsReplayMode == true || NetBattleData.Instance.IsReEnterBattle == true)
            return;
            
        // The resend flag is raised before anything is sent.
        NetBattleData.Instance.IsNeedToResendEndBattleAni = true;

        
		AsyncSocketBase.Send_Process process = null;
        
		AsyncSocketBase.Error_Process onError = null;
        
        process = (recv_proc) =>
        {
			CBS_PVP_STATE_BATTLE_REQ packetReq = CBS_PVP_STATE_BATTLE_REQ.CreateInstance();

            // The packet carries the next tick time, and the same tick is recorded in
            // AdvancePvPData's response list after sending.
            packetReq.m_nTickTime = EntityMaster.Instance.GetNextTickTime();
            
			AsyncSocket.Instance.Send(packetReq, recv_proc);

            AdvancePvPData.Instance.AddToResponseList(packetReq.m_nTickTime);
			return;
		};
 
        onError = (error) =>
		{
			System.Exception e = error;
			return;
		};


        AsyncSocket.Instance.AsyncProcess(process, null, onError);
    }
}
