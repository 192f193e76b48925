/*
 * Runs a stationary defensive gimmick through a small state machine. Idle waits, calls Detect to
 * find a target in range, and moves to Casting, which leads into Attack. Attack deals the current
 * skill's damage in timed hits that LogicUpdate counts down in HitTimes, then either casts again
 * on the same target or returns to Idle. Picking the active skill swaps CurrentSkill for one
 * attack, and the Attack state puts Normal_Skill back afterwards. SetStateDestroy swaps the model
 * for a ruin, and in town adds a restore button. On death in networked PvP, the attacking client
 * sends one destroy request to the server.
 */
using GameCore;
using System;
using System.Collections.Generic;
using UnityEngine;
using WD_Define;
using WD_Struct;
using WD_ProtocolBattle;

public class GimmickBuilding : DefaultBuilding
{
    /// <summary>
    /// Registered in Awake2 and switched on or off by SetActiveAttackBehavior. Its Active flag
    /// gates both Detect and the hit-time countdown.
    /// </summary>
    public EntitySystem.AttackableBehavior AttackableBehavior;

    /// <summary>
    /// When true, Birth hides the building's renderers, and CheckVisiable shows them again the
    /// first time Idle finds a target to attack.
    /// </summary>
    public bool StartInvisiable;
    public AnimationClip NormalSkillAnimation;
    public AnimationClip ActionSkillAnimation;

    /// <summary>
    /// Ruin prefab created by SetStateDestroy(true). If it is left unassigned, Awake2 loads it from
    /// Prefab_DestroyObject_path.
    /// </summary>
    public GameObject Prefab_DestroyObject;
    public string Prefab_DestroyObject_path;

    /// <summary>
    /// Extra range limit used by Detect. A target farther than DetectableRange plus both entities'
    /// Size is dropped. A value of zero or less turns the check off.
    /// </summary>
    public float DetectableRange = 10f;

    [HideInInspector]
    public FixedFloat[] HitTimes;

    [HideInInspector]
    public bool IsAttacking;

    // Passive, Active 중 어떤 스킬을 사용할 지
    [NonSerialized]
    [HideInInspector]
    public Skill CurrentSkill;

    /// <summary>
    /// Default skill. Birth overwrites it from master data, and the Attack state restores it as
    /// CurrentSkill after every attack.
    /// </summary>
    public Skill Normal_Skill;
    /// <summary>
    /// Used as CurrentSkill for a single attack after SetNextSkill.
    /// </summary>
    public Skill Active_Skill;

    public bool CalculateGlobalPassive = true;

    public GimmickSkillIconViewController Instance_ActiveIcon;

    /// <summary>
    /// Set by SetStateDestroy. While true, IsAttackable returns false, IsDestroy returns true, and
    /// SetActiveAttackBehavior(true) will not show the skill icon.
    /// </summary>
    bool m_bDestroy;
    
    /// <summary>
    /// IsHittable as captured in Awake2. Initialize uses it to restore hittability after
    /// SetStateDestroy(true) has cleared it.
    /// </summary>
    bool m_bHittable;
    //------------------------------------------------------------------ 파괴된 후 렌더링하기위한 모델
    private GameObject Instance_DestroyModel;

    public GameObject Obj_RestoreGimmick;       // 기물 파괴시 사용할 원본
    public string Obj_RestoreGimmick_path;

    public GameObject Obj_RestoreGimmickInst;    // 생성된 기물 파괴 표시 오브젝트
    public string Obj_RestoreGimmickInst_path;
    //------------------------------------------------------------------

    [NonSerialized]
    [HideInInspector]
    public bool mVisiable; 

    /// <summary>
    /// Created in RegisterFSM and compared by reference in PlayAnimationByFSMID.
    /// </summary>
    protected DefaultBuilding.State mStateCasting;
    protected DefaultBuilding.State mStateAttack;
    protected DefaultBuilding.State mStateStun;
    protected DefaultBuilding.State mStateEventWait;

    /// <summary>
    /// Every child renderer found once in Awake2. Renderers added to the hierarchy later are not in
    /// this list, so visibility changes do not reach them.
    /// </summary>
    List<Renderer> List_BaseRenderers = new List<Renderer>();

    /// <summary>
    /// One-based index of the next hit in the current attack. PlayAnimationByFSMID resets it to 1
    /// when the attack clip starts, and OnPostAttackHit2 advances it after each hit.
    /// </summary>
    protected int CurHitTime = 1;
    //Idle 상태 유지 시간
    [HideInInspector]
    [NonSerialized]
    public float IdleHoldingTime = 1f;

    /// <summary>
    /// Ensures ReqGimmickDestroy sends only one request. Only the error callback clears it, so a
    /// failed send can be retried.
    /// </summary>
    bool mIsSent = false;

    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);
        AttackableBehavior = null;
    }

    public override void Initialize()
    {
        base.Initialize();
        m_bDestroy = false;

        // Restores the hittable state captured in Awake2, undoing an earlier
        // SetStateDestroy(true).
        IsHittable = m_bHittable;

        // Removes a ruin left from a previous destroy, so a reinitialised building starts out
        // intact.
        if (Instance_DestroyModel != null)
        {
            Destroy(Instance_DestroyModel);
            Instance_DestroyModel = null;
        }
    }

    public override void MakeAnimationLists(ref List<AniAndSndClip> kClipLists)
    {
        base.MakeAnimationLists(ref kClipLists);
        // Both skills and their SkillCastingEffect are dereferenced without checks, so they must
        // be set before this call.
        kClipLists.Add(new AniAndSndClip(Normal_Skill.Clip, Normal_Skill.SkillCastingEffect.Clip));
        kClipLists.Add(new AniAndSndClip(Active_Skill.Clip, Active_Skill.SkillCastingEffect.Clip));
    }

    protected override void Awake2()
    {
        // Set before base.Awake2 runs, so CurrentSkill is not null during that call.
        CurrentSkill = Normal_Skill;
     
        base.Awake2();

        if(Prefab_DestroyObject == null)
        {
            // The `as` cast yields null if the loaded asset is not a GameObject. SetStateDestroy
            // then skips all ruin handling.
            Prefab_DestroyObject = (BundleResources.Load(Prefab_DestroyObject_path)) as GameObject;
        }

        if (Obj_RestoreGimmick == null)
        {
            Obj_RestoreGimmick = (BundleResources.Load(Obj_RestoreGimmick_path)) as GameObject;
        }

        m_bHittable = IsHittable;

        AddBehavior(AttackableBehavior);

        Normal_Skill.IsBaseSkill = true;

        // Attacking starts switched off. Detection, the state machine and the skill icon stay
        // inactive until SetActiveAttackBehavior(true) is called.
        SetActiveAttackBehavior(false);
        CurrentSkill = Normal_Skill;

        Renderer[] renderers = GetComponentsInChildren<Renderer>();

        if(renderers != null)
        {
            for(int i=0;i<renderers.Length;i++)
            {
                List_BaseRenderers.Add(renderers[i]);
            }
        }
    }

    protected override void Start2()
    {
        base.Start2();

        if (IdleAnimation != null)
        {
            PlayAnimation(IdleAnimation.name, IdleAnimation, true);
        }

        if (Instance_ActiveIcon != null)
        {
            // The icon is wired to this building only when the active skill has a positive index.
            // It stays hidden until SetActiveAttackBehavior(true) or EnableRenderer shows it.
            if (Active_Skill.SkillIndex > 0)
            {
                Instance_ActiveIcon.GetComponent<GimmickSkillIconViewController>().OwnerBuilding = this;
                Instance_ActiveIcon.GetComponent<GimmickSkillIconViewController>().SkillIndex = Active_Skill.SkillIndex;
            }
            Instance_ActiveIcon.gameObject.SetActive(false);
        }

        CurrentSkill = Normal_Skill;
    }

    public override float GetBaseAtkPoint()
    {
        return GetStat().AtkPoint;
    }

    public override ATTACK_TARGET GetAtkTarget()
    {
        // With no skill, the building targets all enemies.
        if (CurrentSkill == null)
        {
            return ATTACK_TARGET.ATT_ENEMY_ALL;
        }

        return CurrentSkill.SkillAtkTarget;
    }
    
    /// <summary>
    /// Turns the attack behavior and the state machine on or off together. Enabling also shows the
    /// skill icon, but only in single test or on the defending side, and never while destroyed.
    /// Disabling does not hide the icon.
    /// </summary>
    public void SetActiveAttackBehavior(bool bFlag)
    {
        if (AttackableBehavior != null)
        {
            AttackableBehavior.Active = bFlag;
        }

        if (FiniteStateMachineBehavior != null)
        {
            FiniteStateMachineBehavior.Active = bFlag;
        }

        if (bFlag)
        {
            if (NetBattleData.Instance.IsSingleTest() || !NetBattleData.Instance.IsAttacker)
            {
                if (Instance_ActiveIcon != null && m_bDestroy == false)
                {
                    Instance_ActiveIcon.gameObject.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Casting, Attack and EventWait are registered without a clip. The attack animation is chosen
    /// instead in PlayAnimationByFSMID from CurrentSkill, and Stun reuses the idle clip. Idle is
    /// both the default state and the starting state.
    /// </summary>
    protected override void RegisterFSM()
    {
        mStateIdle = FiniteStateMachineBehavior.AddState<GimmickBuilding.Idle>("Idle", IdleAnimation);
        mStateDeath = FiniteStateMachineBehavior.AddState<GimmickBuilding.Death>("Death", DeadAnimation);

        mStateCasting = FiniteStateMachineBehavior.AddState<GimmickBuilding.Casting>("Casting", null);
        mStateAttack = FiniteStateMachineBehavior.AddState<GimmickBuilding.Attack>("Attack", null);
        mStateStun = FiniteStateMachineBehavior.AddState<GimmickBuilding.Stun>("Stun", IdleAnimation);
        mStateEventWait = FiniteStateMachineBehavior.AddState<GimmickBuilding.EventWait>("EventWait", null);

        FiniteStateMachineBehavior.SetDefaultState(mStateIdle);
        FiniteStateMachineBehavior.SetCurrentState(mStateIdle);
    }

    public override void Birth()
    {
        base.Birth();

        // Fills both skills by ref from master data keyed by this object's name, replacing
        // whatever the inspector held.
        EntityMaster.SetEntitySkill(GetSkill().Skill_Gimmick_Passive, this.name, ref Normal_Skill);
        EntityMaster.SetEntitySkill(GetSkill().Skill_Gimmick_Active, this.name, ref Active_Skill);
        

        // DisableRenderer returns early for the defender and in town scenes. In those cases the
        // renderers stay on while mVisiable keeps its default of false.
        if (StartInvisiable == true)
        {
            DisableRenderer();
        }
        else
        {
            mVisiable = true;
        }
    }

    /// <summary>
    /// Returns None unless the attack behavior is active, the debugger allows defence detection,
    /// and the current skill is not a gimmick passive. Example: DetectableRange 10, own Size 2 and
    /// target Size 1 give a limit of 13. A target at distance 14 is dropped, and the stored attack
    /// target is cleared.
    /// </summary>
    public virtual DetectResult Detect()
    {
        DetectResult result = new DetectResult();

        if (AttackableBehavior.Active == true && BattleDebugger.Instance.IsEnableToDefenceBuildingDetect() == true && CurrentSkill.IsGimmickPassive == false)
        {
            result = AttackableBehavior.Detect(GetAttackTarget());

            if ( DetectableRange > 0 && result.Type == DetectResult.ResultType.AttackTarget )
            {
                float fDist = GetDistance(result.Target);

                float fAttackDist = DetectableRange + Size;

                if (result.Target != null)
                    fAttackDist += result.Target.Size;

                if ( fDist > fAttackDist )
                {
                    result.Type = DetectResult.ResultType.None;
                    result.Target = null;
                    // Clearing the stored target means a later Detect has to pick a target again.
                    ChangeAttackTarget(null);
                }
            }

            return result;
        }
        else
        {
            return DetectResult.None();
        }
    }

    public void OnPostAttackHit()
    {
    }

    protected override void OnPostHit(EntitySystem.HitableBehavior behavior, EntitySystem.HitableBehavior.HitMessage msg)
    {
        base.OnPostHit(behavior, msg);

        // Checked after every hit, so a stun buff applied by a hit moves the building into Stun
        // straight away.
        if (BuffList.IsStun() == true)
        {
            SetCurrentState(mStateStun);
        }
    }

    /// <summary>
    /// Called from Death.Exit. In networked PvP it removes the obstacle collider, and a live
    /// attacker (not a replay) also reports the destruction to the server.
    /// </summary>
    public override void CreateRuinAndDelObstacles()
    {
        base.CreateRuinAndDelObstacles();

        if (NetBattleData.Instance.IsNetPvPType())
        {
            Destroy(BuildingResources.ObstacleCollider);

            if (NetBattleData.Instance.IsAttacker && !NetBattleData.Instance.IsReplayMode)
            {
                ReqGimmickDestroy();
            }
        }
    }

    public override int GetCurrentHitTime()
    {
        return CurHitTime;
    }

    /// <summary>
    /// Each hit deals GetAtkPoint divided by HitTimeCount. Once CurHitTime has reached
    /// HitTimeCount, GetAtkPoint % HitTimeCount is added on top. Example: 100 points over 3 hits
    /// gives about 33.3 for the first two hits, and the third gets that plus 100 % 3 = 1. The
    /// points are read from the current target at each hit. Only the first hit passes true to Fire.
    /// </summary>
    public void OnPostAttackHit2()
    {
        float fAtkPoint = GetAtkPoint(GetAttackTarget()) / CurrentSkill.HitTimeCount;

        if (CurHitTime >= CurrentSkill.HitTimeCount)
        {
            fAtkPoint += GetAtkPoint(GetAttackTarget()) % CurrentSkill.HitTimeCount;
        }
        
        AttackableBehavior.Fire(fAtkPoint, CurrentSkill, (CurHitTime == 1) ? true : false);
        CurHitTime++;

        // Skills that set UseSkillStartEffectWithHitTime replay their start effect on every hit
        // rather than once in PlayAnimationByFSMID.
        if (CurrentSkill.SkillStartEffect != null && CurrentSkill.UseSkillStartEffectWithHitTime == true)
            EffectManager.Instance.CreateEffect(CurrentSkill.SkillStartEffect, null, false);
    }
    
    //----------------------------------------------------------
    // 로직 업데이트
    // --------------------------------------------------------
    public override void LogicUpdate( int CurFrame, float fDeltaTime )
    {
        base.LogicUpdate(CurFrame, fDeltaTime);
        
        // Hits are timed here, on the logic update, rather than by the animation clip.
        DoCheckHitTimes(fDeltaTime);
    }

    public override void FastUpdate(int CurFrame, float fDeltaTime)
    {
        base.FastUpdate(CurFrame, fDeltaTime);
    }

    public override float GetAtkAniRate( Skill kSkill )
    {
        if (kSkill == null || kSkill.IsBaseSkill == false)
        {
            return 1f;
        }

        return 1f;
    }

    /// <summary>
    /// Counts each pending entry down by the frame delta divided by GetAtkAniRate, which is 1 for
    /// every skill. Example: HitTimes {0.3, 0.6} with 0.1 s steps fires one hit on about the third
    /// update and another on about the sixth. A null AttackableBehavior does not stop the
    /// countdown; an inactive one does.
    /// </summary>
    void DoCheckHitTimes(float fDeltaTime)
    {
        int CheckCount = 0;

        if (AttackableBehavior != null && AttackableBehavior.Active == false)
        {
            return;
        }

        if (HitTimes == null)
        {
            return;
        }

        for ( int i=0;i<HitTimes.Length;i++ )
        {
            // The -50 threshold sits well above the -100 marker, so fired entries are skipped for
            // the rest of the attack.
            if ( HitTimes[i] <= FixedFloat.Create(-50f) )
            {
                CheckCount++;
                continue;
            }

            HitTimes[i] -= FixedFloat.Create(fDeltaTime) / GetAtkAniRate(CurrentSkill);

            if (HitTimes[i] <= FixedFloat.Zero)
            {
                OnPostAttackHit2();
                // Marking the entry keeps the same hit from firing again on later updates.
                HitTimes[i] = FixedFloat.Create(-100);
                CheckCount++;
            }
        }

        if ( CheckCount > HitTimes.Length)
        {
            HitTimes = null;
        }
    }

    /// <summary>
    /// Entering Attack resets the hit counter, loops the current skill's clip by name, and creates
    /// its start effect once unless the effect is tied to hits. Death and Idle play their own
    /// clips. Stun and any other state fall through without changing the animation.
    /// </summary>
    public override void PlayAnimationByFSMID( DefaultBuilding.State kState )
    {
        if (kState == mStateAttack && CurrentSkill.Clip != null )
        {
            CurHitTime = 1;
            PlayAnimation(CurrentSkill.ClipName, null, true);
            
            if (CurrentSkill.SkillStartEffect != null && CurrentSkill.UseSkillStartEffectWithHitTime == false)
                EffectManager.Instance.CreateEffect(CurrentSkill.SkillStartEffect, null, false);
        }
        else if (kState == mStateDeath && DeadAnimation != null)
        {
            PlayAnimation(mStateDeath.ClipName, DeadAnimation, true);
        }
        else if (kState == mStateIdle && IdleAnimation != null)
        {
            PlayAnimation(mStateIdle.ClipName, IdleAnimation, true);
        }
    }

    /// <summary>
    /// Buffs scale the stat by a fraction. Example: 50 with a buff of 0.2 gives 60, and a buff of
    /// -1 gives 0, which is raised to the minimum of 1. The result is rounded through FixedFloat.
    /// </summary>
    public override float GetDefPoint()
    {
        float DefPoint = GetStat().DefPoint;

        DefPoint += (DefPoint * BuffList.GetDefencePoint());

        if (DefPoint < 1) // 스텟 최소 1
        {
            DefPoint = 1;
        }
        return FixedFloat.Create(DefPoint).ToFloat();
    }

    // 바라보는 방향
    public override void LookDir(Vector3 kDir)
    {
    }

    // 공격 거리
    public override float GetAttackDistance()
    {
        float fDistance = 0;

        // Own-ground skills reach as far as their hit area; all other skills use their skill
        // distance. Buffs then adjust whichever value was chosen.
        SKILL_AREA_TYPE skillAreaType = GetSkillAreaType(CurrentSkill);

        if (skillAreaType == SKILL_AREA_TYPE.SA_OWNGROUND)
        {
            fDistance = GetSkillHitArea(CurrentSkill);
        }
        else
        {
            fDistance = GetSkillDistance(CurrentSkill);
        }

        fDistance = BuffList.GetAttackRange(fDistance);  // 버프 적용

        return fDistance;
    }

    /// <summary>
    /// Every branch returns the current skill's hit area, whatever the area type.
    /// </summary>
    public override float GetAttackRange()
    {
        float fRange = 0;

        SKILL_AREA_TYPE skillAreaType = GetSkillAreaType(CurrentSkill);

        if (skillAreaType == SKILL_AREA_TYPE.SA_OWNGROUND)
        {
            fRange = GetSkillHitArea(CurrentSkill);
        }
        else if (skillAreaType == SKILL_AREA_TYPE.SA_TARGETGROUND)
        {
            fRange = GetSkillHitArea(CurrentSkill);
        }
        else
        {
            fRange = GetSkillHitArea(CurrentSkill);
        }


        return fRange;
    }

    /// <summary>
    /// Does nothing, so speed changes have no effect on this building.
    /// </summary>
    protected override void ChangeMoveAndAtkSpeed()
    {
    }

    public virtual bool IsStandAttack()
    {
        // Any UseStanding value of 1 or more counts as a standing attack.
        if (CurrentSkill != null && CurrentSkill.SkillRange.UseStanding >= 1)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Triggered from the skill icon, which it hides first. Outside networked PvP the skill switch
    /// is applied locally at once; in PvP the use is sent as a request keyed by UniqueKey instead.
    /// </summary>
    public void OnUseActiveSkill(int iSkillIndex)
    {
        if (Instance_ActiveIcon != null)
        {
            Instance_ActiveIcon.gameObject.SetActive(false);
        }

        if (NetBattleData.Instance.IsNetPvPType() == false)
        {
            SetNextSkill(iSkillIndex);
        }
        else
        {
            NewBattleUI_InBattle.Instance.ReqUnitUseSkill(UniqueKey, iSkillIndex);   
        }
    }

    // 스킬을 알려준다.
    public void SetNextSkill(int iSkillIndex)
    {
        CurrentSkill = Active_Skill;

        if (Instance_ActiveIcon != null)
        {
            Instance_ActiveIcon.gameObject.SetActive(false);
        }

        AfterUseSkillBehavior();
    }

    public void CancelSkill()
    {
    }

    /// <summary>
    /// Hook for derived gimmicks, called right after the active skill is set.
    /// </summary>
    public virtual void AfterUseSkillBehavior()
    {

    }

    /// <summary>
    /// Called once from Attack.Enter. During the tutorial it reports the skill that is being used.
    /// </summary>
    public virtual void OnAttack()
    {
        if (GlobalData.Instance.IsTutorialPlaying)
            MainTutorial.Instance.OnUsedGimmickSkill(CurrentSkill.SkillIndex);
    }

    public override bool IsDestroy()
    {
        return m_bDestroy;
    }

    /// <summary>
    /// Shows every collected renderer and the skill icon, without checking the destroyed flag or
    /// the battle side. The HP bar is shown only while the building is hittable.
    /// </summary>
    public void EnableRenderer()
    {
        mVisiable = true;

        for (int i = 0; i < List_BaseRenderers.Count; i++)
        {
            if (List_BaseRenderers[i] != null)
            {
                List_BaseRenderers[i].enabled = true;
            }
        }

        if (Instance_ActiveIcon != null)
        {
            Instance_ActiveIcon.gameObject.SetActive(true);
        }

        if (IsHittable == true)
        {
            OnHPBar();
        }
    }

    /// <summary>
    /// Hides the building only for the attacker in a battle. Defenders and town scenes keep it
    /// visible, and in those cases mVisiable is left unchanged.
    /// </summary>
    public void DisableRenderer()
    {
        if (NetBattleData.Instance.IsAttacker == false)
        {
            return;
        }

        if (GlobalData.Instance.IsTownScene || GlobalData.Instance.IsFriendTownScene)
        {
            return;
        }

        mVisiable = false;

        for (int i = 0; i < List_BaseRenderers.Count; i++)
        {
            if (List_BaseRenderers[i] != null)
            {
                List_BaseRenderers[i].enabled = false;
            }
        }

        if (Instance_ActiveIcon != null)
        {
            Instance_ActiveIcon.gameObject.SetActive(false);
        }

        OffHPBar();
    }

    /// <summary>
    /// Sets the destroyed flag and the icon's visibility, and forces the icon off outside battle
    /// scenes. Hittability can only be switched off here; Initialize turns it back on. All model
    /// swapping below is skipped when Prefab_DestroyObject is null.
    /// </summary>
    public void SetStateDestroy(bool bDestroy)
    {
        m_bDestroy = bDestroy;

        if (IsHittable == true)
        {
            IsHittable = !bDestroy;
        }


        if (Instance_ActiveIcon != null)
        {
            Instance_ActiveIcon.gameObject.SetActive(!bDestroy);
        }

        if ( GlobalData.Instance.mSceneType != eSceneType.BATTLE)
        {
            if (Instance_ActiveIcon != null)
            {
                Instance_ActiveIcon.gameObject.SetActive(false);
            }

        }
        

        if (Prefab_DestroyObject != null)
        {
            if (bDestroy)
            {
                // Replaces any earlier ruin, so repeated destroy calls leave only one ruin model.
                if (Instance_DestroyModel != null)
                {
                    UnityEngine.Object.Destroy( Instance_DestroyModel );
                }
                Instance_DestroyModel = UnityEngine.Object.Instantiate(Prefab_DestroyObject) as GameObject;
                // The ruin is parented first and then placed at the building's position. It keeps
                // the prefab's own rotation, not the building's.
                Instance_DestroyModel.transform.parent = this.transform;
                Instance_DestroyModel.transform.position = GetPosition();
                Instance_DestroyModel.transform.rotation = Prefab_DestroyObject.transform.rotation;

                MakeGimmickRestore();

                for (int i = 0; i < List_BaseRenderers.Count; i++)
                {
                    if (List_BaseRenderers[i] != null)
                    {
                        List_BaseRenderers[i].enabled = false;
                    }
                }

                // In town scenes the building's footprint is shown under the ruin.
                if (GlobalData.Instance.IsTownScene || GlobalData.Instance.IsFriendTownScene)
                {
                    BuildingResources.ObstacleCollider.GetComponent<BuildingBottom>().ShowBottom();
                }
            }
            else
            {
                DestoryGimmickRestore();

                if (Instance_DestroyModel != null)
                {
                    Destroy(Instance_DestroyModel);
                    Instance_DestroyModel = null;
                }

                ///show넣을 곳이 없어서.. 여기다 넣음..
                if (GlobalData.Instance.IsTownScene == true)
                {
                    // In town the building is always shown again, so the hidden-start check below
                    // is skipped.
                    EnableRenderer();
                    return;
                }

                // Gimmicks that start hidden stay hidden from the attacker after a restore.
                if (StartInvisiable == false || NetBattleData.Instance.IsAttacker == false)
                {
                    EnableRenderer();
                }
            }
        }
    }

    public override bool IsAttackable()
    {
        // A destroyed gimmick never counts as attackable; otherwise the answer comes from the buff
        // list.
        if (m_bDestroy == true)
        {
            return false;
        }

        return BuffList.IsAttackable();
    }

    public override bool IsGimmick()
    {
        return true;
    }

    /// <summary>
    /// Applies only to gimmicks that start hidden. It reveals the building once, when it is hidden
    /// and asked to be visible, and then runs the OnEnableGimmick hook. Idle calls it just before
    /// the building starts to attack.
    /// </summary>
    public void CheckVisiable(bool bVisiable)
    {
        if (StartInvisiable == false)
        {
            return;
        }

        if (mVisiable == false && bVisiable == true)
        {
            EnableRenderer();
            OnEnableGimmick();
        }
    }

    protected virtual void OnEnableGimmick()
    {

    }

    //-----------------------------------------------------
    // 인풋으로 제어하기 위한 프로토콜
    //-----------------------------------------------------
    public void ReqStateAttack()
    {
        SetCurrentState(mStateAttack);
    }

    /// <summary>
    /// Does nothing in town scenes or when a request has already been sent. The send step builds
    /// the request with DBKeyForServer. On an ACK, a non-attacker marks its local building info as
    /// destroyed. A NAK changes nothing, and an error clears mIsSent so the request can be sent
    /// again.
    /// </summary>
    public void ReqGimmickDestroy()
    {
        if (GlobalData.Instance.IsTownScene || GlobalData.Instance.IsFriendTownScene)
        {
            return;
        }

        if (mIsSent)
        {
            return;
        }

        mIsSent = true;

        AsyncSocketBase.Send_Process send = null;
        AsyncSocketBase.Recv_Process recv = null;
        AsyncSocketBase.Error_Process error = null;

        send = (recv_proc) =>
        {
            CBS_DESTROY_GIMMICK_REQ req = CBS_DESTROY_GIMMICK_REQ.CreateInstance();

            req.m_nBuildingKey = DBKeyForServer;

            AsyncSocket.Instance.Send(req, recv_proc);
        };

        recv = (protocol) =>
        {
            ReaL.Protocol proto = (ReaL.Protocol)protocol;

            // Replies are told apart by comparing the protocol's repository id string.
            if (proto.repository_id() == "WD_ProtocolBattle.SBC_DESTROY_GIMMICK_ACK")
            {
                SBC_DESTROY_GIMMICK_ACK ack = protocol as SBC_DESTROY_GIMMICK_ACK;

                if (NetBattleData.Instance.IsAttacker == false)
                {
                    BuildingInfo BInfo = UserDataManager.Instance.GetBuildingInfoByDBKey(DBKeyForServer);

                    if (BInfo != null)
                    {
                        BInfo.m_eBuildingState = BUILDING_STATE.BS_DESTROY;
                    }
                }
            }
            else if (proto.repository_id() == "WD_ProtocolBattle.SBC_DESTROY_GIMMICK_NAK")
            {
                SBC_DESTROY_GIMMICK_NAK nak = protocol as SBC_DESTROY_GIMMICK_NAK;
            }
        };

        error = (error_param) =>
        {
            Exception exception = error_param;

            mIsSent = false;
        };

        AsyncSocket.Instance.AsyncProcess(send, recv, error);
    }

    public virtual void AfterDeathBehavior()
    {

    }

    /// <summary>
    /// Removes the town restore button; the field itself is not set to null.
    /// </summary>
    public void DestoryGimmickRestore()
    {
        if (Obj_RestoreGimmickInst != null)
        {
            Destroy(Obj_RestoreGimmickInst);
        }
    }

    /// <summary>
    /// Works only in town scenes outside the tutorial. Any existing button is replaced, and its
    /// clicks are routed to the town main view. The restore prefab must carry UIButtonMessage and
    /// FollowTarget components, because both are read without null checks.
    /// </summary>
    public void MakeGimmickRestore()
    {
        if (this.gameObject == null)
            return;

        // 마을 UI 에서만 사용됨
        if (GlobalData.Instance.IsTownScene == false)
            return;

        if (GlobalData.Instance.IsTutorialPlaying)
            return;

        if (Obj_RestoreGimmickInst != null)
        {
            Destroy(Obj_RestoreGimmickInst);
        }

        if (Obj_RestoreGimmick != null)
        {
            Obj_RestoreGimmickInst = (GameObject)UnityEngine.Object.Instantiate(Obj_RestoreGimmick);

            Obj_RestoreGimmickInst.GetComponent<UIButtonMessage>().target = TownMaster.Instance.TownMainView.gameObject;

            if (TownMaster.Instance.BuildingIcons != null)
            {
                Obj_RestoreGimmickInst.transform.parent = TownMaster.Instance.BuildingIcons;
            }
        
            FollowTarget follow = Obj_RestoreGimmickInst.GetComponent<FollowTarget>();

            follow.TargetTransform = this.gameObject.transform;
            // The main camera serves as both source and destination camera, so the button follows
            // the building on screen.
            follow.FromCamera = UnityEngine.Camera.main;
            follow.ToCamera = UnityEngine.Camera.main;
        }
    }

    public void ShowGimmickRestore(bool bShow)
    {
        if (Obj_RestoreGimmickInst == null)
            return;

        Obj_RestoreGimmickInst.SetActive(bShow);
    }

    //------------------------------------------------------

    public bool ReqUnitAttack(EntitySystem.Entity target)
    {
        // Enters Casting; the target argument is not read. Later states use GetAttackTarget, which
        // still holds the target set during detection.
        SetCurrentState(mStateCasting);
        return false;
    }

    /// <summary>
    /// Hides the icon and stores bAlreadyDestroy, which the Death state reads to skip the screen
    /// shakes and the onDead callback.
    /// </summary>
    public override bool ReqUnitDeath(bool bAlreadyDestroy = false)
    {
        if (Instance_ActiveIcon != null)
        {
            Instance_ActiveIcon.gameObject.SetActive(false);
        }

        mIsAlreadyDestroy = bAlreadyDestroy;

        SetCurrentState(mStateDeath);

        return false;
    }

    //----------------------------------------------------------


    public class Casting : DefaultBuilding.State
    {
        /// <summary>
        /// Waits out the current skill's casting time while showing its casting effect, then
        /// requests Attack.
        /// </summary>
        GimmickBuilding Owner2;
        FixedFloat ElapsedTime = FixedFloat.Zero;
        FixedFloat CastingTime = FixedFloat.Zero;

        public override bool Enter()
        {

            Owner2 = Owner as GimmickBuilding;

            ElapsedTime = FixedFloat.Zero;

            if ( Owner2.CurrentSkill != null )
            {
                // With no current skill the casting time stays zero, so Attack is requested on the
                // first Execute.
                CastingTime = FixedFloat.Create(Owner2.CurrentSkill.SkillCastingTime);

                EffectManager.Instance.CreateEffect(Owner2.CurrentSkill.SkillCastingEffect, null, true);
            }
            else
            {
                CastingTime = FixedFloat.Zero;
            }
            
            
            return true;
        }

        public override bool Execute( int CurFrame, float DeltaTime )
        {
            ElapsedTime += FixedFloat.Create( DeltaTime );

            // The death check runs before the casting check, so a building that dies mid-cast
            // never attacks.
            if ( Owner.IsAlive() == false )
            {
                Owner2.IsAttacking = false;
                return Owner.ReqUnitDeath();
            }

            if (CastingTime <= ElapsedTime)
            {
                Owner2.ReqStateAttack();
                return false;
            }

            return true;
        }
    }

    /// <summary>
    /// Waits HoldingTime between detection attempts and leaves for Casting when a target is found.
    /// </summary>
    private class Idle : DefaultBuilding.State
    {
        GimmickBuilding Owner2;

        public FixedFloat HoldingTime = FixedFloat.Zero;
        FixedFloat ElapsedTime = FixedFloat.Zero;

        public override bool Enter()
        {
            Owner2 = Owner as GimmickBuilding;
            // The hold time is read again from GetHoldingTime on every entry to Idle.
            HoldingTime = FixedFloat.Create(Owner.GetHoldingTime());

            ElapsedTime = FixedFloat.Zero;

            Owner2.PlayAnimationByFSMID( this );

            return true;
        }

        public override bool Execute( int CurFrame, float DeltaTime )
        {
            if ( Owner.IsAlive() == false )
            {
                return Owner2.ReqUnitDeath();
            }

            ElapsedTime += FixedFloat.Create(DeltaTime);

            // The comparison is strict, so an elapsed time exactly equal to HoldingTime waits one
            // more frame.
            if ( ElapsedTime > HoldingTime )
            {
                DetectResult kResult = Owner2.Detect();

                switch ( kResult.Type )
                {
                    case DetectResult.ResultType.AttackTarget:

                        if (Owner2.IsAttackable() == false)
                        {
                            // ElapsedTime is not reset here, so Detect runs again on every frame
                            // until the building becomes attackable.
                            return true;
                        }

                        Owner2.CheckVisiable(true);
                        Owner2.ReqUnitAttack(kResult.Target);
                        return false;
                }

                // When no target is found, the timer restarts and the stored target is cleared, so
                // the next attempt comes after another full HoldingTime.
                ElapsedTime = FixedFloat.Zero;

                Owner2.ChangeAttackTarget(null);
                return true;
            }
            
            return true;
        }

        public override void Exit(int CurFrame, float DeltaTime)
        {
            Owner2.IdleHoldingTime = 0;
        }
    }

    /// <summary>
    /// Stays in the idle clip until the stun buff ends, then returns to Idle.
    /// </summary>
    class Stun : DefaultBuilding.State
    {
        GimmickBuilding Owner2;

        public override bool Enter()
        {
            Owner2 = Owner as GimmickBuilding;

            // Entering fails when the owner is not a GimmickBuilding.
            if (Owner == null || Owner2 == null)
            {
                return false;
            }

            Owner2.PlayAnimationByFSMID(this);
            return true;
        }

        public override bool Execute(int CurFrame, float DeltaTime)
        {
            if (Owner.IsAlive() == false)
            {
                return Owner.ReqUnitDeath();
            }

            if (Owner2.BuffList.IsStun() == false)
            {
                Owner2.ReqUnitIdle();
                return false;
            }

            return true;
        }
    }

    /// <summary>
    /// Plays the death clip for its length, or for zero seconds when there is no clip, and runs the
    /// destruction steps on exit.
    /// </summary>
    class Death : DefaultBuilding.State
    {
        GimmickBuilding Owner2;

        public FixedFloat HoldingTime = FixedFloat.Zero;
        FixedFloat ElapsedTime = FixedFloat.Zero;

        public override bool Enter()
        {
            Owner2 = Owner as GimmickBuilding;

            if (Owner.DeadAnimation != null)
            {
                HoldingTime = FixedFloat.Create(Owner.DeadAnimation.length);
            }
            else
            {

                HoldingTime = FixedFloat.Zero;
            }

            ElapsedTime = FixedFloat.Zero;

            Owner2.PlayAnimationByFSMID(this);


            Owner2.OffHPBar();

            // The delayed shake runs only for a real death, and only when ShakeDelayTime is zero
            // or more.
            if (!Owner.mIsAlreadyDestroy)
            {
                if (Owner.ShakeDelayTime >= 0)
                {
                    BulletTime.Instance.ShakeWithDelay(Owner.ShakeScaleAtDestoryType, Owner.ShakeDelayTime);
                }
            }

            return true;
        }

        public override bool Execute(int CurFrame, float DeltaTime)
        {
            ElapsedTime += FixedFloat.Create(DeltaTime);

            if (ElapsedTime > HoldingTime)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Runs the derived-class hook first, then the onDead callback and camera shake for a real
        /// death, and last the ruin and obstacle cleanup, which in PvP may send the destroy
        /// request.
        /// </summary>
        public override void Exit(int CurFrame, float DeltaTime)
        {
            Owner2.AfterDeathBehavior();

            if (!Owner.mIsAlreadyDestroy)
            {
                if (Owner.HittableBehavior != null && Owner.HittableBehavior.onDead != null)
                    Owner.HittableBehavior.onDead.Invoke();

                CameraShaker.Instance.Shake(Owner.ShakeScaleAtDestoryType, Owner.ShakeTimeAtDestroy);
            }

            Owner.CreateRuinAndDelObstacles();
        }
    }

    /// <summary>
    /// Plays one attack while LogicUpdate fires its hits, waits the attack delay, then casts again
    /// or returns to Idle.
    /// </summary>
    class Attack : DefaultBuilding.State
    {
        public GimmickBuilding Owner2;
        public FixedFloat ElapsedTime = FixedFloat.Zero;
        public FixedFloat AnimationTime = FixedFloat.Zero;
        public FixedFloat AnimationCheckTime = FixedFloat.Zero;
        
        public override bool Enter()
        {
            ElapsedTime = FixedFloat.Zero;
            
            Owner2 = Owner as GimmickBuilding;

            // AnimationTime is how long the attack clip plays before the post-attack delay starts.
            if (Owner2.CurrentSkill.Clip != null)
            {
                AnimationTime = FixedFloat.Create(Owner.GetAnimationPlayTime(Owner2.CurrentSkill));
            }
            else
            {
                AnimationTime = FixedFloat.Zero;
            }

            AnimationCheckTime = FixedFloat.Zero;

            if (Owner2.CurrentSkill.Clip != null)
            {
                Owner2.HitTimes = new FixedFloat[Owner2.CurrentSkill.HitTimes.Length];

                for (int i = 0; i < Owner2.CurrentSkill.HitTimes.Length; i++)
                {
                    Owner2.HitTimes[i] = FixedFloat.Create(Owner2.CurrentSkill.HitTimes[i]);
                }
            }
            else
            {
                // Without a clip every hit time is zero, so all hits fire on the next logic
                // update.
                Owner2.HitTimes = new FixedFloat[Owner2.CurrentSkill.HitTimes.Length];

                for (int i = 0; i < Owner2.CurrentSkill.HitTimes.Length; i++)
                {
                    Owner2.HitTimes[i] = FixedFloat.Zero;
                }
            }

            Owner2.IsAttacking = true;

            Owner2.OnAttack();

            return true;
        }

        public override bool Execute( int CurFrame, float DeltaTime )
        {
            if ( Owner.IsAlive() == false )
            {
                Owner2.IsAttacking = false;
                return Owner2.ReqUnitDeath();
            }

            AnimationCheckTime += FixedFloat.Create(DeltaTime);

            // ElapsedTime counts only after the clip has finished. Example: a 1.2 s clip with a
            // 0.5 s attack delay leads to the next decision about 1.7 s after entering.
            if (AnimationTime <= AnimationCheckTime)
            {
                ElapsedTime += DeltaTime;
            }
            if (AnimationTime <= AnimationCheckTime && FixedFloat.Create(Owner2.GetAtkDelay()) <= ElapsedTime)
            {
                // Switching back to Normal_Skill before casting again means the active skill lasts
                // for exactly one attack.
                Owner2.CurrentSkill = Owner2.Normal_Skill;

                // The same target is attacked again only while it is alive and still in attack
                // distance; otherwise the target is cleared and the building goes idle.
                if (Owner2.GetAttackTarget() != null && Owner2.GetAttackTarget().IsAlive() == true && Owner2.AttackableBehavior.IsAttackableDistance(Owner2.GetAttackTarget(), 0) == true)
                {
                    Owner2.ReqUnitAttack(Owner2.GetAttackTarget());
                }
                else
                {
                    Owner2.IsAttacking = false;
                    Owner2.ChangeAttackTarget(null);
                    Owner2.IdleHoldingTime = 0;
                    Owner2.ReqUnitIdle();
                }
                return false;
            }

            return true;
        }
    }

    /// <summary>
    /// A holding state with no exits of its own except death.
    /// </summary>
    private class EventWait : DefaultBuilding.State
    {
        GimmickBuilding Owner2;

        public override bool Enter()
        {
            Owner2 = Owner as GimmickBuilding;

            return true;
        }

        public override bool Execute(int CurFrame, float DeltaTime)
        {
            if (Owner.IsAlive() == false)
            {
                Owner2.ReqUnitDeath();
                return false;
            }

            return true;
        }
    }
}
