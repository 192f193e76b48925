/*
 * Runs a soldier or hero combat unit on top of DefaultUnit. It caches its table rows on first use
 * and derives HP, attack, defence, speed and range from those rows plus active buffs. Behaviour
 * runs on a finite state machine whose nested states call back into the unit's ReqUnit methods to
 * move between Spawn, Idle, Walk, Casting, Attack, BattleIdle, the crowd-control states and Death.
 * Player commands enter through CommandMoveTo, CommandAttack and CommandAutoMode, which act at
 * once or park a pending command that Update2 replays once no skill attack is running. A skill
 * flows from NextSkill through MakeCurrentSkill into CurrentSkill, Casting copies it into
 * UsedSkill, and Attack loads hit and invincibility timers that FastUpdate counts down, scaled by
 * attack speed. GoalPosition and IsFoundPath are shared by movement, node reservation in
 * Pathfinder and target detection, so each path that changes one usually resets the other.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using TBL;
using EntitySystem;
using Game;
using GameCore;
using DashFire;
using WD_ProtocolBattle;
using PD_Protocol;

[System.Serializable]
public class SoldierUnit : DefaultUnit
{
    /// <summary>
    /// State instances created by RegisterFSM; code compares state references against these fields
    /// (SetCurrentState tests mStateDeath, ReqUnitMove tests mStateWalk), so they must stay the
    /// objects AddState returned.
    /// </summary>
    protected Spawn mStateSpawn;
    protected Death mStateDeath;
    protected Idle mStateIdle;
    protected Patrol mStatePatrol;
    protected BattleIdle mStateBattleIdle;
    protected EventWait mStateEventWait;
    protected Walk mStateWalk;
    protected Casting mStateCasting;
    protected Attack mStateAttack;
    protected Stun mStateStun;
    protected Oppression mStateOppression;
    protected Freezing mStateFreezing;
    protected Fear mStateFear;
    protected Modification mStateModification;

    [HideInInspector]
    public bool IsRentedUnit = false; // 임차 용병인지 확인.

    /// <summary>
    /// Set in Death.Exit when the unit died without rebirth, and cleared again by Initialize;
    /// IsEntityDie needs this together with a failed IsAlive before it reports the unit as dead.
    /// </summary>
    [NonSerialized]
    [HideInInspector]
    public bool IsRealDeath = false; // 죽은 이후 완전히 죽었는지 체크.

    /// <summary>
    /// Created by RegisterFSM during Start2 and set to null in Dispose; SetCurrentState skips the
    /// state change while it is null.
    /// </summary>
    public FiniteStateMachineBehavior FiniteStateMachineBehavior;

    /// <summary>
    /// Added to the entity in Start2; range checks, detection and the Fire call for each hit all go
    /// through this behaviour.
    /// </summary>
    [HideInInspector]    
    public AttackableBehavior AttackableBehavior;

    public Vector3 ScaleForUI = new Vector3(18f,18f,18f); //UI영역에서 모델의 사이즈를 맞추기위해 추가

    /// <summary>
    /// World goal the pathfinder walks toward. Vector3.zero stands for no goal, so arrival handlers
    /// reset it to zero and callers skip Pathfinder.LeaveNode when it is zero; a goal reserved with
    /// EnterNode is left again before it is replaced.
    /// </summary>
    [HideInInspector]
    public Vector3 GoalPosition;
    /// <summary>
    /// Set while a user-issued move or attack is under way; Walk.CheckRedetect skips periodic
    /// redetection for heroes while it is set, and Patrol arrival runs CheckHalfAutoCtrl only for
    /// such moves.
    /// </summary>
    [HideInInspector]
    public bool IsCommandMove;
    /// <summary>
    /// Target named by the last CommandAttack; CommandMoveTo clears it, and Attack.Exit clears it
    /// once an attack on that same entity has ended.
    /// </summary>
    [NonSerialized]
    [HideInInspector]
    public Entity CommandAtkTarget = null;


    /// <summary>
    /// Plain flag with no logic attached in this class.
    /// </summary>
    [HideInInspector]
    public bool IsControllable = true;

    protected List<Skill> ActiveSkillList = new List<Skill>();
    /// <summary>
    /// Read in list order by UseAutoSkill, which casts the first entry whose SP need fits the
    /// defender skill gauge.
    /// </summary>
    protected List<DefenceSkillInfo> DefenceSkillList = new List<DefenceSkillInfo>();
    
    
    /// <summary>
    /// Skill the attack cycle is currently set to cast, written through SetCurrentSkill and
    /// MakeCurrentSkill; GetFinalSkillPosition swaps it for the length of its path scan and puts it
    /// back.
    /// </summary>
    [HideInInspector]
    public Skill _CurrentSkill;
    /// <summary>
    /// Captured from CurrentSkill when Casting starts; DoCheckHitTimes and GetAttackTargetPos read
    /// it, so it keeps pointing at the skill being executed even if CurrentSkill moves on.
    /// </summary>
    [NonSerialized]
    [HideInInspector]
    public Skill UsedSkill;
    /// <summary>
    /// Skill reserved by the player, a command or SetNextSkill. MakeCurrentSkill consumes it,
    /// moving it into CurrentSkill and clearing it, and falls back to a base skill when nothing is
    /// reserved.
    /// </summary>
    [NonSerialized]
    [HideInInspector]
    public Skill NextSkill;

    [HideInInspector]
    public GridPathfinderBehavior PathFinderBehavior;

    /// <summary>
    /// Guards ReqUnitDeath so the death state is requested once per life; Birth resets it, and so
    /// does a successful rebirth in Death.Execute.
    /// </summary>
    private bool SendDeathPacket = false;

    /// <summary>
    /// Latched false as soon as the death state is requested. While false, SetCurrentState returns
    /// the current state without changing it, so no debuff or stop can pull the unit out of Death;
    /// only a rebirth in Death.Execute sets it true again.
    /// </summary>
    private bool FiniteStateChangable = true;
    /// <summary>
    /// Latch for the Fear state: CheckDeBuffState enters Fear only while this is false and then
    /// sets it, and Fear.Exit and Initialize clear it, so a continuing fear buff does not re-enter
    /// the state each check.
    /// </summary>
    [NonSerialized]
    [HideInInspector]
    public bool IsFear = false;

    /// <summary>
    /// Makes CheckCalculateTargetRenderer scan renderers once per instance, so TargetRenderers and
    /// TargetOriginShader do not receive duplicate entries.
    /// </summary>
    private bool bAlreadyCheckTargetRenderer = false;

    /// <summary>
    /// Casting sets IsAttacking for every skill; the cancel paths, BattleIdle and Attack all clear
    /// it together with IsSkillAttack.
    /// </summary>
    [HideInInspector]
    public bool IsAttacking = false;
    /// <summary>
    /// True while a non-base skill is being cast or played; commands refuse skills and Update2
    /// holds parked commands while it is set.
    /// </summary>
    [HideInInspector]
    public bool IsSkillAttack = false;
    [HideInInspector]
    public bool IsMoving = false;
    /// <summary>
    /// True between BattleIdle.Enter and BattleIdle.Exit.
    /// </summary>
    [HideInInspector]
    public bool IsBattleIdle = false;

    /// <summary>
    /// Flipped by ReqUnitAttackEnd after each attack, so GetRandomBaseSkill alternates BaseSkill2
    /// and BaseSkill when BaseSkill2 has a clip.
    /// </summary>
    protected bool IsUseBaseSkill2 = true;

    /// <summary>
    /// Snapshot of IsHittable taken in Awake2, before the Oppression and Freezing states switch
    /// IsHittable off; IsEntityDie reports a unit as dead when this snapshot is false.
    /// </summary>
    private bool IsOriginalHittable = false;

    /// <summary>
    /// Stays -1 until Birth reads AtkPoint from the stat row for non-heroes; heroes keep -1 here,
    /// and GetBaseAtkPoint returns the field as it stands.
    /// </summary>
    private float mBaseAtkPoint = -1;

    /// <summary>
    /// Grows by DeltaTime on every FastUpdate and is reset to zero by Attack.Exit;
    /// IsFinishedBattleIdle compares it with the scaled attack delay to end the pause between
    /// attacks.
    /// </summary>
    private float BattleIdleTimeElapsedTime;

    /// <summary>
    /// Kind of command parked for Update2 to replay; COMMAND_NONE means nothing is pending.
    /// </summary>
    enum COMMAND_TYPE
    {
        COMMAND_MOVE,
        COMMAND_ATTACK,
        COMMAND_AUTOMODE,
        COMMAND_NONE,        
    }

    /// <summary>
    /// Loaded with AutoModeReleaseTime by every command and reduced by DeltaTime in
    /// DoCheckAutoModeAndBattleIdleTime, going negative once it runs out.
    /// </summary>
    private float CommandTime;
    /// <summary>
    /// When true, IsDetectableTarget accepts any detected target and CheckChangeUserControlMode
    /// sends no further request.
    /// </summary>
    [NonSerialized]
    [HideInInspector]
    public bool UserControlMode = false;

    /// <summary>
    /// Ensures CheckChangeUserControlMode sends its request once; Awake2 and Initialize reset it so
    /// a new life can ask again.
    /// </summary>
    private bool mDidCheckUserControlMode = false;

    /// <summary>
    /// Auto-mode value stored by CommandAutoMode while a skill attack runs, applied later by
    /// Update2 through SetAutoMode.
    /// </summary>
    private bool CommandAutoType;

    [HideInInspector]
    private COMMAND_TYPE CommandType = COMMAND_TYPE.COMMAND_NONE;

    [HideInInspector]
    public Vector3 CommandPosition = Vector3.zero;
    [HideInInspector]
    public Entity CommandTarget;
    /// <summary>
    /// Seconds Update2 waits before replaying the parked command; CommandMoveTo staggers non-heroes
    /// by DBKey, and the value keeps dropping below zero while a replay is held back.
    /// </summary>
    [HideInInspector]
    private float CommandWaitTime = 0;

    /// <summary>
    /// Destination of the latest commanded move; arrival handlers reset it to zero.
    /// </summary>
    [HideInInspector]
    public Vector3 DestPosition = Vector3.zero;
    /// <summary>
    /// True when GoalPosition already holds a reserved attack tile; FindHittablePosition2 then
    /// returns that tile without searching. Stop, retargeting, arrival and re-detection clear it to
    /// force a fresh search.
    /// </summary>
    [HideInInspector]
    public bool IsFoundPath = false;
    [HideInInspector]
    public bool ForceAttack = false;

    /// <summary>
    /// Auto-mode flag read through IsAutoMode. SetAutoMode changes it together with target and
    /// skill cleanup, while SetAutoChangeForHalfMode changes only the flag.
    /// </summary>
    [HideInInspector]
    public bool IsAutoControl = true;

    /// <summary>
    /// Set by Patrol when it traces back to a soldier protect entity; Walk and Fear copy it into
    /// GoingBack, which turns off stand attacks and range-triggered attacks while walking.
    /// </summary>
    [NonSerialized]
    [HideInInspector]
    public bool IsGoingBackToProtectEntity = false;

    /// <summary>
    /// False tells Walk.Execute to start a path search on its next run; ReqUnitMove clears it when
    /// the unit is already walking, so the new GoalPosition is picked up without leaving the Walk
    /// state.
    /// </summary>
    [NonSerialized]
    [HideInInspector]
    public bool mIsPathfind = false;
    /// <summary>
    /// Set by states when they send the unit to another state from inside Execute.
    /// </summary>
    [HideInInspector]
    public bool FiniteStateMachineUpdate = false;

    /// <summary>
    /// Entity this unit guards. While it is alive and the unit is in auto mode, it bounds detection
    /// through IsDetectableTarget and drives Patrol and OnPatrolPosition.
    /// </summary>
    [HideInInspector]
    public Entity ProtectEntity = null;
    [NonSerialized]
    [HideInInspector]
    public bool IsSelected = false;	// 유닛이 선택된상태인지 체크

    public Skill CurrentSkill { get { return _CurrentSkill; } }

    /// <summary>
    /// Table rows cached on first use by the accessors below; the level argument matters only on
    /// the first call, and after that the cached row is returned whatever level is passed.
    /// </summary>
    private TBL.WD_Soldier.SoldierBase.Values SoldierBase_DB;
    private TBL.WD_Soldier.SoldierStat.Values SoldierStat_DB;
    private TBL.WD_Soldier.SoldierSkill.Values SoldierSkill_DB;
    private TBL.WD_Soldier.SoldierProduction.Values SoldierProduction_DB;
    private TBL.WD_Soldier.SoldierLevelGrowth.Values SoldierLevelGrowth_DB;    

    /// <summary>
    /// Built once by MakeHPBar and parented under GetHPTransform; later MakeHPBar calls only
    /// re-initialise it.
    /// </summary>
    public HPBarController InstanceOfHPBar;

    [NonSerialized]
    [HideInInspector]
    public bool IsEventMoveOrAttack = false;

    // 공격 히트 프레임 수 스텍
    public AtkHitTimes mHitTimes = new AtkHitTimes();
    /// <summary>
    /// Countdown timers in seconds loaded from the skill by Attack.Enter; -1 marks an inactive
    /// timer. DoCheckInvincibleTime runs the start and end callbacks when each one crosses zero.
    /// </summary>
    public FixedFloat AtkInvincibleStartTime = FixedFloat.Create(-1.0f);
    public FixedFloat AtkInvincibleEndTime = FixedFloat.Create(-1.0f);

    /// <summary>
    /// Remaining wait before UseAutoSkill may fire; CheckSkillCoolTime counts it down only in the
    /// battle modes it lists and clamps it at zero.
    /// </summary>
    [HideInInspector]
    public FixedFloat AutoSkillUsableTime = FixedFloat.Zero;

    /// <summary>
    /// Cached in Awake2 and used by PlayAnimation when there is no AnimationParent.
    /// </summary>
    private Animation mAnimation;

    [NonSerialized]
    [HideInInspector]
    public bool mRunAwayMode;

    /// <summary>
    /// Units whose ProtectEntity is this one; a guard removes itself in SoldierDeath, and Birth and
    /// Initialize empty the list.
    /// </summary>
    [NonSerialized]
    [HideInInspector]
    public List<SoldierUnit> GuardEntities = new List<SoldierUnit>();

	/// <summary>
	/// Raised by PlayAnimation after a clip starts, with that clip passed in; a null clip only
	/// stops animation and raises nothing.
	/// </summary>
	public delegate void OnAnimationChange(AnimationClip kClip);

	public OnAnimationChange onAnimationChange = null;

    /// <summary>
    /// Loads the base row for level 1 on the first call and returns the cached row afterwards.
    /// </summary>
    private TBL.WD_Soldier.SoldierBase.Values GetSoldierBase()
    {
        if(this.SoldierBase_DB == null)
        {
            SoldierBase_DB = TableManager.GetSoldierBase(this.TableIndex, 1);
        }

        return this.SoldierBase_DB;
    }

    /// <summary>
    /// Shares the cache with the parameterless overload, so the first call decides the stored
    /// level: GetSoldierBase() followed by GetSoldierBase(3) still returns the level 1 row.
    /// </summary>
    private TBL.WD_Soldier.SoldierBase.Values GetSoldierBase( int Level )
    {
        if (this.SoldierBase_DB == null)
        {
            SoldierBase_DB = TableManager.GetSoldierBase(this.TableIndex, Level );
        }

        return this.SoldierBase_DB;
    }

    /// <summary>
    /// Level 1 stat row, cached. GetAIRange, GetReduceRangeDmgRate and the AP rate getters use this
    /// overload, so whichever stat accessor runs first fixes the row that all of them return.
    /// </summary>
    private TBL.WD_Soldier.SoldierStat.Values GetSoldierStat()
    {      
		if( this.SoldierStat_DB == null )
        {
            SoldierStat_DB = TableManager.GetSoldierStat(this.TableIndex, 1);
        }

        return this.SoldierStat_DB;
    }


    /// <summary>
    /// Same cache as the level 1 overload: GetMaxHP and GetDefPoint pass Level, GetMoveSpeed and
    /// GetAtkDelay pass Grade, and all of them receive the row cached first.
    /// </summary>
    private TBL.WD_Soldier.SoldierStat.Values GetSoldierStat(int Level)
    {
        if (this.SoldierStat_DB == null)
        {
            SoldierStat_DB = TableManager.GetSoldierStat(this.TableIndex, Level );
        }

        return this.SoldierStat_DB;
    }

    // 몬스터 AI Range 체크
    public override float GetAIRange()
    {
        // AI range comes from the cached stat row, which is the level 1 row if this is the first
        // stat lookup.
        return GetSoldierStat().AIRange;
    }

    protected override void ChangeModelToModification(GameObject Prefab_Modification)
    {
        base.ChangeModelToModification(Prefab_Modification);
    }

    protected override void ChangeModelToOrigin()
    {
        base.ChangeModelToOrigin();
    }

    /// <summary>
    /// Cached on first call using the unit's Level at that moment.
    /// </summary>
    private TBL.WD_Soldier.SoldierLevelGrowth.Values GetSoldierLevelGrowth()
    {
        if( this.SoldierLevelGrowth_DB == null )
        {
            SoldierLevelGrowth_DB = TableManager.GetSoldierLevelGrowth(this.TableIndex, this.Level);
        }

        return this.SoldierLevelGrowth_DB;
    }

    /// <summary>
    /// Level 1 skill row, cached; SettingSkill reads the base and passive skill indices from it.
    /// </summary>
    public TBL.WD_Soldier.SoldierSkill.Values GetSoldierSkill()
    {
        if( this.SoldierSkill_DB == null )
        {
            SoldierSkill_DB = TableManager.GetSoldierSkill(this.TableIndex, 1);
        }

        return this.SoldierSkill_DB;
    }

    /// <summary>
    /// Keyed by the refinement level the user data reports for this table index at the first call;
    /// a later refinement change is not seen while the row stays cached.
    /// </summary>
    public TBL.WD_Soldier.SoldierProduction.Values GetSoldierProduction()
    {
        if( this.SoldierProduction_DB == null )
        {
            int RefinementLevel = UserDataManager.Instance.GetSoldierRefinementLevel(this.TableIndex);
            SoldierProduction_DB = TableManager.GetSoldierProduction(this.TableIndex, RefinementLevel);
        }

        return this.SoldierProduction_DB;
    }

    public float GetSoldierCrystalEnergyAmount()
    {
        // Population and crystal energy both read the cached base row, so the Level passed here
        // only counts if no base row was loaded before.
        return GetSoldierBase(this.Level).CrystalEnegyAmount;
    }

    public override int GetCurrentHitTime()
    {
        return mHitTimes.CurrentHitTime;
    }

    /// <summary>
    /// Changes only the auto flag, without the cleanup SetAutoMode performs, so half-auto detection
    /// can toggle it on each check without cancelling skills or dropping targets.
    /// </summary>
    public void SetAutoChangeForHalfMode(bool bFlag)
    {
        if (IsAutoControl == bFlag)
        {
            return;
        }
        IsAutoControl = bFlag;
    }

    public virtual void SetAutoMode(bool bFlag)
    {
        bool bChange = false;
        // An unchanged flag returns straight away, so the cleanup below runs only on a real
        // switch.
        if (IsAutoControl != bFlag)
        {
            bChange = true;
        }
        else
        {
            return;
        }
        IsAutoControl = bFlag;
        // Dropping the attack target and the record of entities that hit this unit makes the next
        // detection start from nothing under the new mode.
        ChangeAttackTarget(null);
        if (HittableBehavior != null)
        {
            HittableBehavior.HittedEntities.Clear();
        }
        // Switching to manual stops the unit only when no skill attack is running and
        // BuffList.IsEnableAutoMode() holds; a running skill attack carries on.
        if (bFlag == false && IsSkillAttack == false && BuffList.IsEnableAutoMode() )
        {
            Stop();
        }

        // Leaving auto mode discards the reserved skill, resets CurrentSkill to a base skill and
        // clears a reservation still shown on the battle UI's selected skill.
        if (bFlag == false)
        {
            CancelSkill();
            AfterSkillAttack();
            _CurrentSkill = GetRandomBaseSkill();
            NextSkill = null;
            if (NewBattleUI_InBattle.Instance != null && NewBattleUI_InBattle.Instance.SelectedSkill != null && NewBattleUI_InBattle.Instance.SelectedSkill.IsReserved)
            {
                NewBattleUI_InBattle.Instance.SelectedSkill.Reserve(false);
            }
        }
    }

    public virtual bool IsAutoMode()
    {
        return IsAutoControl;
    }

    public override void SetActiveBehavior(bool bState)
    {
        base.SetActiveBehavior(bState);
        // When behaviours are turned off in a playing battle whose state has reached BattleAni or
        // later, the unit is also stopped and both attack flags are cleared; the comparison relies
        // on the numeric order of the BattleState values.
        if ( NewBattleMaster.Instance != null && (int)NewBattleMaster.Instance.GetBattleState() >= (int)NewBattleMaster.BattleState.BattleAni && bState == false && NetBattleData.Instance.IsPlaying )
        {
            Stop();
            IsSkillAttack = false;
            IsAttacking = false;
        }
    }

    public override void StopBehavior()
    {
        Stop();
    }

    // 현재 개체가 죽었는지 의미 체크 (실제 죽은 체크가 아님) DEATH CHECK
    public override bool IsEntityDie()
    {
        // Oppression or freezing overrides every other test, so a unit in either state is not
        // reported dead here.
        if (BuffList.IsOppression() || BuffList.IsFreezing())
        {
            return false;
        }

        // Dead means either unhittable from the start, or HP gone and Death.Exit has run without
        // rebirth; a unit still playing its death animation is not yet reported dead.
        if (IsOriginalHittable == false || ( !IsAlive() && IsRealDeath ) )
        {
            return true;
        }

        return false;
    }

    protected override void Dispose(bool disposing)
    {
        // Base disposal runs first, then the two behaviour references are dropped.
        base.Dispose(disposing);
        FiniteStateMachineBehavior = null;        
        AttackableBehavior = null;
    }

    public override void Initialize()
    {
        // Per-life flags are reset before the base initialisation, and the guard list is emptied
        // so guards from a previous life are not kept.
        IsRealDeath = false;
        IsFear = false;
        ProtectEntity = null;
        mDidCheckUserControlMode = false;
        GuardEntities.Clear();
        base.Initialize();
    }

    protected override void Awake2()
    {
        // Sets up hit timers, the animation cache and the hittable snapshot before Start2
        // registers the state machine.
        base.Awake2();
        mHitTimes.Initialize();
        mRunAwayMode = false;
        mAnimation = animation;
        mDidCheckUserControlMode = false;
        // Taken here, before any crowd-control state can switch IsHittable off, so IsEntityDie
        // sees the prefab's own setting.
        IsOriginalHittable = IsHittable;
        if (IsHero)
        {
            CheckCalculateTargetRenderer();
        }

        BuffEffectList = BuffEffectManager.Instance.MakeMasterBuffEffectsToUnit(this).ToArray();

        // Bullet heights for all five skill slots are adjusted against OwnerTransform; each slot
        // goes by ref so the calculation can write into it.
        EntityMaster.Instance.CalculateBulletHeight(ref BaseSkill, OwnerTransform);
        EntityMaster.Instance.CalculateBulletHeight(ref BaseSkill2, OwnerTransform);
        EntityMaster.Instance.CalculateBulletHeight(ref Skill01, OwnerTransform);
        EntityMaster.Instance.CalculateBulletHeight(ref Skill02, OwnerTransform);
        EntityMaster.Instance.CalculateBulletHeight(ref Skill03, OwnerTransform);
    }

    protected override void Start2()
    {
        // AttackableBehavior and PathFinderBehavior are in place before RegisterFSM puts the unit
        // into Idle, so states can rely on them from their first run.
        base.Start2();
        AddBehavior(AttackableBehavior);        
        if (IsMovable)
            PathFinderBehavior = GetBehavior<GridPathfinderBehavior>();
        RegisterFSM();
        // The hit callback is wired only for hittable units, so reflection and hit-applied buffs
        // in OnPostHit do not run for others.
        if (IsHittable)        
            HittableBehavior.onPostHit = OnPostHit;
        // Starts facing the world origin; Update2 keeps doing so while the battle is not playing.
        LookDir((Vector3.zero - transform.position).normalized);

        CheckPreInitInstance();
        // A base of 0 makes the first auto-skill wait just the random interval from the battle
        // settings.
        SetAutoSkillUsableTime(0.0f);
    }


    /// <summary>
    /// Uses the direction a command stored on the skill; a null skill or a zero direction falls
    /// back to the owner's forward vector, or to zero without a transform.
    /// </summary>
    public override Vector3 GetBulletDir(Skill kSkill)
    {
        if (kSkill == null || kSkill.mCommandDir == Vector3.zero)
        {
            if (OwnerTransform != null)
            {
                return OwnerTransform.forward;
            }
            return Vector3.zero;
        }
               
        return kSkill.mCommandDir;
    }

    /// <summary>
    /// Sets the wait to a random interval between the settings' minimum and maximum plus
    /// fBaseCooltime, passed through CalculateCooltime; with minimum 2, maximum 4 and base 10 the
    /// input lies between 12 and 14. Without the settings instance the wait stays as it was.
    /// </summary>
    void SetAutoSkillUsableTime(float fBaseCooltime )
    {
        if (NewBattleUI_BattleSetting.Instance == null) { return; }
        float fInterval = GameCore.Utility.RandomRange(NewBattleUI_BattleSetting.Instance.SettingData.AutoDefenceSkillMinInterval, NewBattleUI_BattleSetting.Instance.SettingData.AutoDefenceSkillMaxInterval);
		AutoSkillUsableTime = FixedFloat.Create( BattleDebugger.Instance.CalculateCooltime(fInterval + fBaseCooltime ) );		
    }

    /// <summary>
    /// Collects the renderers, inactive ones included, whose shader name contains "3DCharacter"
    /// into TargetRenderers with their original shaders, and moves them onto the "Light" layer; the
    /// rim-light methods later work through this list.
    /// </summary>
    protected override void CheckCalculateTargetRenderer()
    {
        if (this.bAlreadyCheckTargetRenderer == true)
        {
            return;
        }

        this.bAlreadyCheckTargetRenderer = true;
        Renderer[] rendererList = GetComponentsInChildren<Renderer>(true);
        if (rendererList != null)
        {
            for (int i = 0; i < rendererList.Length; i++)
            {
                if (rendererList[i].sharedMaterial != null && rendererList[i].sharedMaterial.shader != null && rendererList[i].sharedMaterial.shader.name.Contains("3DCharacter") == true)
                {
                    UnitResources.TargetRenderers.Add(rendererList[i]);
                    UnitResources.TargetOriginShader.Add(rendererList[i].sharedMaterial.shader);
                    rendererList[i].gameObject.layer = LayerMask.NameToLayer("Light");
                }
            }
        }        
    }

    public override void ChangeMaterialByLevel(int iLevel)
    {
    }

    public virtual void MakeHPBar()
    {
        // An existing bar is only re-initialised for this unit, so repeated Birth calls do not
        // build a second bar.
        if (this.InstanceOfHPBar != null)
        {
            this.InstanceOfHPBar.Initialize(this);
            return;
        }

        bool bShowHtipForTutorial = false;
        if (NewBattleMaster.Instance != null && NewBattleMaster.Instance.IsTutorialMode)
        {
            bShowHtipForTutorial = true;
        }


        // Bars are built outside the town scene, or inside it during tutorial mode; each new bar
        // starts hidden until OnHPBar shows it.
        if (GlobalData.Instance.IsTownScene == false || bShowHtipForTutorial == true)
        {
			GameObject Inst = (GameObject)UnityEngine.Object.Instantiate(ObjectManager.Instance.Prefab_HPBar_Soldier);
			
			Vector3 vScale = Inst.transform.localScale;
			
			this.InstanceOfHPBar = Inst.GetComponent<HPBarController>();
			this.InstanceOfHPBar.transform.parent = this.GetHPTransform();
			this.InstanceOfHPBar.transform.localPosition = Vector3.zero;
			this.InstanceOfHPBar.Initialize(this);
			this.InstanceOfHPBar.gameObject.SetActive(false);
		}
	}

    protected virtual void MakeHeroControllUI()
    {
        
    }

    protected virtual void AfterSkillAttack()
    {

    }

    protected virtual void MakeSelectMark()
    {
    }

    void CheckPreInitInstance()
    {
        // Only battle scenes pre-create bullets, and only non-heroes, for both base skills through
        // BulletManager.
        if (!GlobalData.Instance.IsBattleScene)
        {
            return;
        }
        if (IsHero == false)
        {
            BulletManager.Instance.MakeBullet(BaseSkill.Bullet);
            BulletManager.Instance.MakeBullet(BaseSkill2.Bullet);
        }
    }

    protected override void Update2(int CurFrame, float DeltaTime)
    {
        base.Update2(CurFrame, DeltaTime);

        // Before play starts the unit keeps turning toward the world origin each update.
        if (NetBattleData.Instance.IsPlaying == false && OwnerTransform != null )
        {
            LookDir( Vector3.zero - OwnerTransform.position );            
        }
        
        // A parked command replays once CommandWaitTime runs out; while a skill attack is still
        // running it stays parked and is retried on the next update, with the wait time going
        // further below zero.
        if (CommandType != COMMAND_TYPE.COMMAND_NONE)
        {
            CommandWaitTime -= DeltaTime;

            if (CommandWaitTime <= 0)
            {
                if (CommandType == COMMAND_TYPE.COMMAND_MOVE)
                {
                    if (IsSkillAttack == false)
                    {
                        _CommandMoveTo();
                        CommandType = COMMAND_TYPE.COMMAND_NONE;                        
                    }

                }
                else if (CommandType == COMMAND_TYPE.COMMAND_ATTACK)
                {                    
                    if (IsSkillAttack == false)
                    {
                        // MakeCurrentSkill runs first so a skill reserved by CommandAttack becomes
                        // CurrentSkill before the attack starts.
                        MakeCurrentSkill();
                        _CommandAttack(CommandTarget);
                        CommandType = COMMAND_TYPE.COMMAND_NONE;                        
                    }
                }
                else if (CommandType == COMMAND_TYPE.COMMAND_AUTOMODE)
                {
                    if (IsSkillAttack == false)
                    {
                        SetAutoMode(CommandAutoType);
                        CommandType = COMMAND_TYPE.COMMAND_NONE;                        
                    }

                }
            }
        }
    }

    public override void FastUpdate(int CurFrame, float DeltaTime)
    {
        base.FastUpdate(CurFrame, DeltaTime);
        // Skill cooldowns tick only while the net battle is playing; the user-control request, the
        // idle timer, invincibility timers and hit timers are updated on every call.
        if (NetBattleData.Instance.IsPlaying)
        {
            CheckSkillCoolTime(DeltaTime);
        }

        CheckChangeUserControlMode();

        DoCheckAutoModeAndBattleIdleTime(DeltaTime);
        DoCheckInvincibleTime(DeltaTime);
        DoCheckHitTimes(DeltaTime);
    }

    // 유저가 컨트롤 권한이 있는지 확인
    private bool IsUserControlMode()
    {
        return UserControlMode;
    }

    private void CheckChangeUserControlMode()
    {
        // Goes on only for a live, non-illusion defender in a playing live PvP battle that has
        // neither asked nor been granted user control yet.
        if (IsIllusion || IsAlive() == false)
        {
            return;
        }
        if (NetBattleData.Instance.IsNetLivePvP() == false)
        {
            return;
        }
        if (NetBattleData.Instance.IsPlaying == false)
        {
            return;
        }
        if (Team != TeamType.Defender)
        {
            return;
        }
        if (mDidCheckUserControlMode == true)
        {
            return;
        }
        if (this.UserControlMode == true)
        {
            return;
        }

        // Asks the battle server for user control of this entity and queues a turn event marked
        // true; the local flag is set at once so the request is not sent again on later frames.
        CBS_PVP_USER_CONTROL_REQ packet = new CBS_PVP_USER_CONTROL_REQ();
        packet.m_nEntityIndex = this.Index;
        NetNodeManager.Instance.SocketSend(ServerNodeType.eSN_Node_Battle, packet);

        TurnEvent_UserControlMode Event = TurnMaster.Instance.EnqueueBeforeTurnEvent<TurnEvent_UserControlMode>();
        Event.IsUserControlMode = true;
        this.mDidCheckUserControlMode = true;
    }

    private void DoCheckAutoModeAndBattleIdleTime(float fDeltaTime)
    {
        // Both counters move by raw DeltaTime, not scaled by attack speed.
        this.BattleIdleTimeElapsedTime += fDeltaTime;
        this.CommandTime -= fDeltaTime;
    }

    private void DoCheckInvincibleTime(float fDeltaTime)
    {
        // Each timer drops by DeltaTime divided by the attack animation rate, so faster base
        // attacks open the window sooner: at rate 0.5 (attack speed +100%) a 0.3 s start time
        // elapses in 0.15 s. After firing, a timer is parked at -1 so the test above skips it.
        if (AtkInvincibleStartTime > 0)
        {
            AtkInvincibleStartTime -= FixedFloat.Create(fDeltaTime / GetAtkAniRate(CurrentSkill));
            if (AtkInvincibleStartTime <= 0)
            {
                OnPostStartInvincible2();
                AtkInvincibleStartTime = FixedFloat.Create(-1.0f);
            }
        }

        if (AtkInvincibleEndTime > 0)
        {
            AtkInvincibleEndTime -= FixedFloat.Create(fDeltaTime / GetAtkAniRate(CurrentSkill));
            if (AtkInvincibleEndTime <= 0)
            {
                OnPostEndInvincible2();
                AtkInvincibleEndTime = FixedFloat.Create(-1.0f);
            }
        }
    }

    private void DoCheckHitTimes(float fDeltaTime)
    {
        int iHittedCount = 0;



        // Each entry holds the seconds until one hit of the attack; entries at or below -50 are
        // hits already fired.
        if (mHitTimes.HitTimes == null) { return; }
        for (int i = 0; i < mHitTimes.HitTimes.Length; i++)
        {
            if (mHitTimes.HitTimes[i] <= FixedFloat.Create(-50.0f))
            {
                iHittedCount += 1;
                continue;
            }

            float fTmp = mHitTimes.HitTimes[i].ToFloat();
            float fAniRate = 1.0f;
            // Entries count down scaled by the attack animation rate when UsedSkill is a base
            // skill and at rate 1 otherwise; with entries {0.2, 0.5} at rate 1, the first hit
            // fires after 0.2 s and the second 0.3 s later.
            if (UsedSkill.IsBaseSkill)
            {
                fAniRate = GetAtkAniRate(CurrentSkill);
            }
            mHitTimes.HitTimes[i] -= FixedFloat.Create(fDeltaTime / fAniRate);
            // On reaching zero the hit is applied and the entry is set to -100, which the spent
            // test above counts on later frames.
            if (mHitTimes.HitTimes[i] <= FixedFloat.Zero)
            {
                OnPostAttackHit2();
                mHitTimes.HitTimes[i] = FixedFloat.Create(-100.0f);
                iHittedCount += 1;
            }
        }

        if (iHittedCount > mHitTimes.HitTimes.Length)
        {
            mHitTimes.HitTimes = null;
        }
    }

    public virtual string GetName()
    {
        // The transform name is what SettingSkill passes to SetEntitySkill.
        return transform.name;
    }

    public virtual string GetUnitName()
    {
        // Always looks up the level 1 name for this table index.
        return TableManager.GetSoldierName(this.TableIndex, 1);
    }

    public UnitMaterial GetUnitMaterial(int iLevel)
    {
        // Levels 1 to 5 map to their own material sets; any other level falls back to Level1.
        if (iLevel == 1)
        {
            return UnitResources.Level1;
        }
        else if (iLevel == 2)
        {
            return UnitResources.Level2;
        }
        else if (iLevel == 3)
        {
            return UnitResources.Level3;
        }
        else if (iLevel == 4)
        {
            return UnitResources.Level4;
        }
        else if (iLevel == 5)
        {
            return UnitResources.Level5;
        }
        else
        {
            return UnitResources.Level1;
        }
    }

    public virtual void ChangeEnemyColor()
    {
        // Swaps the atlas sprite when an enemy index is set, then gives both renderer groups the
        // enemy materials for the current level, each group only when its original material was
        // recorded.
        if (UnitResources.AtlasEnemyIndex != -1)
        {
            ChangeToAtlas kCompo = GetComponent<ChangeToAtlas>();
            if (kCompo != null)
            {
                kCompo.SpriteIndex = UnitResources.AtlasEnemyIndex;
                kCompo.ChangeSpriteIndex();
            }
        }

        if (UnitResources.kOriginalMaterial != null)
        {
            for (int i = 0; i < UnitResources.UnitRenderers_1.Length; i++)
            {
                UnitResources.UnitRenderers_1[i].sharedMaterial = GetUnitMaterial(Level).kEnemyMaterial1;
            }
        }

        if (UnitResources.kOriginalMaterial2 != null)
        {
            for (int i = 0; i < UnitResources.UnitRenderers_2.Length; i++)
            {
                UnitResources.UnitRenderers_2[i].sharedMaterial = GetUnitMaterial(Level).kEnemyMaterial2;
            }
        }
    }

    public virtual Skill GetRandomBaseSkill()
    {        
        // Uses BaseSkill2 when IsUseBaseSkill2 is set and BaseSkill2 has a clip, otherwise
        // BaseSkill; ReqUnitAttackEnd flips the flag after each attack, so successive attacks
        // alternate.
        if (IsUseBaseSkill2  && BaseSkill2.Clip != null)
        {
            return BaseSkill2;
        }
        return BaseSkill;
    }

    int GetSkillIndexByLevel(int iSkillIndex)
    {
        // Returns the index it was given.
        return iSkillIndex;
    }

    public override void Birth()
    {
        base.Birth();

        // Clears the death guard so this life can request the death state again.
        SendDeathPacket = false;

        this.GuardEntities.Clear();

        SettingSkill();

        bool bDidChallengeMode = false;
        // Units on the other team from the local player get the enemy colours.
        if ( Team != NetBattleData.Instance.GetMyTeamType() )
        {
            ChangeEnemyColor();            
        }

        ApplyBuffs();

        // Only hittable units get an HP bar and hero control UI; the select mark is made for every
        // unit and switched off straight away.
        if (IsHittable)
        {
            MakeHPBar();
            MakeHeroControllUI();
        }
        MakeSelectMark();
        OffSelectMark();

        if (IsHero == false)
        {
            // Only non-heroes cache their base attack here, from the stat row for the current
            // level.
            this.mBaseAtkPoint = GetSoldierStat(Level).AtkPoint;
        }
    }

    protected virtual void SettingSkill()
    {
        // MakeCurrentSkill runs before the slots are filled, clearing any reservation carried
        // over.
        MakeCurrentSkill();
        NextSkill = null;
        // Both base slots are filled from the same BaseSkill index of the skill row.
        EntityMaster.SetEntitySkill(GetSoldierSkill().BaseSkill, GetName(), ref BaseSkill);
        EntityMaster.SetEntitySkill(GetSoldierSkill().BaseSkill, GetName(), ref BaseSkill2);

        // A passive slot is filled only when its index is positive, so a zero entry leaves that
        // slot as it was.
        if (GetSoldierSkill().PassiveSkill_1 > 0 )
        {
            EntityMaster.SetEntitySkill(GetSkillIndexByLevel(GetSoldierSkill().PassiveSkill_1), GetName(), ref Skill01);
        }

        if (GetSoldierSkill().PassiveSkill_2 > 0)
        {
            EntityMaster.SetEntitySkill(GetSkillIndexByLevel(GetSoldierSkill().PassiveSkill_2), GetName(), ref Skill02);
        }

        if (GetSoldierSkill().PassiveSkill_3 > 0)
        {
            EntityMaster.SetEntitySkill(GetSkillIndexByLevel(GetSoldierSkill().PassiveSkill_3), GetName(), ref Skill03);
        }        
    }

    public override void Stop()
    {
        base.Stop();
        // Clearing the trace target, the path and IsFoundPath makes the next move run a fresh
        // search.
        if (PathFinderBehavior != null)
        {
            IsFoundPath = false;
            PathFinderBehavior.ClearTraceTarget();
            PathFinderBehavior.Stop();
        }


        // CheckDeBuffState itself switches to the active debuff's state, so Idle is set only when
        // no debuff applies.
        if (CheckDeBuffState() == false)
        {
            SetCurrentState(mStateIdle, true);

        }
    }

    public override void ChangeAttackTarget(Entity kEntity)
    {
        base.ChangeAttackTarget(kEntity);
        // Heroes also report the new target to the battle UI, which receives this unit cast to
        // HeroUnit.
        if (IsHero == false)
        {
            return;
        }
        NewBattleUI_InBattle.Instance.ChangeAttackTarget( this as HeroUnit, kEntity );
    }

    private void CheckSkillCoolTime(float fDeltaTime)
    {
        // The auto-skill timer counts down for a defender in live PvP once the defender has
        // joined, in any PvE type, or when the stage maker is the attacker; in other modes it
        // stays put.
        bool bCanCountAutoSkillTime = false;
        if ((NetBattleData.Instance.IsDefenderJoin && NetBattleData.Instance.IsNetLivePvP() && Team == TeamType.Defender ))
        {
            bCanCountAutoSkillTime = true;
        }

        if( NetBattleData.Instance.IsNetPvEType() )
        {
            bCanCountAutoSkillTime = true;
        }
        
        if (NetBattleData.Instance.mStageMakerType == StageMakerType.Attacker )
        {
            bCanCountAutoSkillTime = true;
        }

        if (bCanCountAutoSkillTime)
        {
            if (AutoSkillUsableTime > 0)
            {
                AutoSkillUsableTime = FixedFloat.Create(AutoSkillUsableTime.ToFloat() - fDeltaTime);
            }
            // A negative value after the subtraction is pulled up to zero.
            if (AutoSkillUsableTime < 0)
            {
                AutoSkillUsableTime = FixedFloat.Zero;
            }
        }

        // Every skill in SkillList that is still cooling loses DeltaTime, clamped at zero: 0.3 s
        // left with a 0.5 s step gives 0.
        for (int i = 0; i < this.SkillList.Count; i++)
        {
            if (this.SkillList[i].SkillEnableTime > 0)
            {
                this.SkillList[i].SkillEnableTime = Mathf.Clamp(this.SkillList[i].SkillEnableTime - fDeltaTime, 0, this.SkillList[i].SkillEnableTime);
            }
        }
    }

    public void AddCooltime(float fAddTime)
    {
        // Only skills already cooling are changed, so a ready skill is not put on cooldown; a
        // negative amount shortens cooldowns with a floor of zero, for example 2 s left and -3
        // gives 0.
        for (int i = 0; i < this.SkillList.Count; i++)
        {
            if (this.SkillList[i].SkillEnableTime > 0)
            {
                this.SkillList[i].SkillEnableTime = Mathf.Max(this.SkillList[i].SkillEnableTime + fAddTime, 0);
            }
        }
    }

    public bool IsExistNextSkill(short iSlotNum)
    {
        // True only when the slot's skill is the reserved one by reference; slot numbers other
        // than 1 to 3 resolve to a base skill.
        Skill kCheckSkill = GetSkillBySlot(iSlotNum);
        if (kCheckSkill == null) { return false;  }

        if (NextSkill != null && (object)NextSkill == (object)kCheckSkill)
        {
            return true;
        }
       
        return false;
    }

    public bool IsAttackableDistance(Entity foundEntity, float fRange = 0)
    {
        // A null argument falls back to the current attack target.
        if (foundEntity == null)
        {
            foundEntity = GetAttackTarget();
        }
        if (foundEntity == null)
        {
            return false;
        }

        // Both values are rounded to whole numbers before comparing, so a distance value of 16.4
        // against an attackable value of 16.0 counts as in range, while 16.6 rounds to 17 and does
        // not.
        float fForecastDistance = this.AttackableBehavior.GetBetweenSqrDistance(foundEntity);
        float fAttackableDistance = this.AttackableBehavior.GetBetweenAttackableSqrtDistance(foundEntity, fRange);

        if (Mathf.Round(fForecastDistance) <= Mathf.Round(fAttackableDistance))
        {
            return true;
        }

        return false;
    }

    public void CancelSkill()
    {
        // Clearing the reservation first makes MakeCurrentSkill fall back to a base skill before
        // the AfterSkillAttack hook runs.
        NextSkill = null;

        MakeCurrentSkill();
        AfterSkillAttack();
    }

    public bool IsUsableSkill(short iSlotNum)
    {
        Skill kCheckSkill = GetSkillBySlot(iSlotNum);
        // A skill that is already current or reserved (by reference) is not offered again, and a
        // positive remaining cooldown blocks it; a null slot skill passes both tests.
        if ((object)kCheckSkill == (object)CurrentSkill || (object)kCheckSkill == (object)NextSkill)
        {
            return false;
        }
       
        if (kCheckSkill != null && 0.0f < kCheckSkill.SkillEnableTime )
        {
            return false;
        }
        return true;
    }

    public virtual void SetNextSkill(short iSlotNum, bool bCheckCoolTime = true)
    {
        // Reserving the skill already reserved does nothing, and unless bCheckCoolTime is false a
        // skill still cooling is refused.
        if (IsExistNextSkill(iSlotNum))
        {
            return;
        }

        if (bCheckCoolTime && IsSkillCoolTime(iSlotNum))
        {
            return;
        }

        Skill kCheckSkill = GetSkillBySlot(iSlotNum);
        if (kCheckSkill != null)
        {
            NextSkill = kCheckSkill;
        }
        // A non-base reservation interrupts the current attack: MakeCurrentSkill moves it straight
        // into CurrentSkill, the unit stops and re-enters the attack cycle on its present target.
        if (!kCheckSkill.IsBaseSkill)
        {
            IsAttacking = false;
            MakeCurrentSkill();
            Stop();
            ReqUnitAttack(GetAttackTarget());
        }
    }

    public void SetCurrentSkill(Skill kSkill)
    {
        _CurrentSkill = kSkill;
    }

    public Skill MakeCurrentSkill()
    {
        // Consumes the reservation: with Skill02 reserved, CurrentSkill becomes Skill02 and
        // NextSkill becomes null; with nothing reserved, CurrentSkill becomes the alternating base
        // skill.
        Skill kSkill = NextSkill;
        NextSkill = null;
        if (kSkill == null)
        {
            kSkill = GetRandomBaseSkill();
        }

        SetCurrentSkill(kSkill);

        return CurrentSkill;
    }

    public virtual Skill GetNextSkill()
    {
        return NextSkill;
    }

    public virtual short GetCurrentSkillSlotIndex()
    {
        // Compares references against the three slots; base skills and anything else give 0.
        if ((object)CurrentSkill == (object)Skill01)
        {
            return 1;
        }
        if ((object)CurrentSkill == (object)Skill02)
        {
            return 2;
        }
        if ((object)CurrentSkill == (object)Skill03)
        {
            return 3;
        }

        return 0;
    }

    public virtual short GetSlotBySkillIndex(int iIndex)
    {
        // Matches by table index, first match wins, and 0 means no slot holds that index.
        if (iIndex == Skill01.SkillIndex)
        {
            return 1;
        }
        if (iIndex == Skill02.SkillIndex)
        {
            return 2;
        }
        if (iIndex == Skill03.SkillIndex)
        {
            return 3;
        }
        return 0;
    }

    public virtual Skill GetSkillBySlot(short iSlotNum)
    {
        Skill kSelectedSkill = null;

        // Slots 1 to 3 map to their skills; every other number, 0 included, gives a base skill.
        switch (iSlotNum)
        {
            case 1: kSelectedSkill = Skill01; break;
            case 2: kSelectedSkill = Skill02; break;
            case 3: kSelectedSkill = Skill03; break;
            default:
                {
					kSelectedSkill = this.GetRandomBaseSkill();
                    break;
                }
        }

        return kSelectedSkill;
    }

    public virtual Skill GetSkillByIndex(int index)
    {
        // Indices that match no slot, 0 included, fall back to a base skill instead of null.
        if (Skill01.SkillIndex == index)
        {
            return Skill01;
        }
        if (Skill02.SkillIndex == index)
        {
            return Skill02;
        }
        if (Skill03.SkillIndex == index)
        {
            return Skill03;
        }

        return GetRandomBaseSkill();
    }

	public virtual int GetRandomSkillIndex(int index)
	{		
		return index;
	}

    public bool IsSkillCoolTime(short iSlotNum)
    {
        // SkillEnableTime is the remaining cooldown, so any positive value means the slot is still
        // cooling.
        if (0.0f < GetSkillBySlot(iSlotNum).SkillEnableTime)
        {
            return true;
        }

        return false;
    }

    public bool IsSkillCoolTimeByIndex(int iSkillIndex)
    {
        Skill kSkill = GetSkillByIndex(iSkillIndex);
        // A null lookup is treated the same as a skill still cooling.
        if (kSkill == null || 0.0f < kSkill.SkillEnableTime)
        {
            return true;
        }
        return false;
    }

    public bool UseAutoSkill()
    {
        short iSlotNum = 0;

        // Auto skills wait for AutoSkillUsableTime to reach zero, and illusions, replays and
        // non-heroes are excluded outright.
        if (AutoSkillUsableTime > 0)
        {
            return false;
        }

        if (IsIllusion)
        {
            return false;
        }

        if (NetBattleData.Instance.IsReplayMode)
        {
            return false;
        }
        
        if (IsHero == false)
        {
            return false;
        }

        // Only defenders can cast here: in single test, PvE or attacker-made stages, or in PvP
        // against a bot once the defender has joined; tutorials are excluded in all cases.
        if (Team == TeamType.Defender)
        {
            bool bCanDoAutoSkill = false;
            if (NetBattleData.Instance.IsSingleTest() 
                || NetBattleData.Instance.IsNetPvEType() 
                || NetBattleData.Instance.mStageMakerType == StageMakerType.Attacker)
            {
                bCanDoAutoSkill = true;
            }
            if (NetBattleData.Instance.IsNetPvPType() && NetBattleData.Instance.m_IsPvPBot.@get() == 1 && NetBattleData.Instance.IsDefenderJoin)
            {
                bCanDoAutoSkill = true;
            }

            if (bCanDoAutoSkill == false)
            {
                return false;
            }

            if (NewBattleMaster.Instance.IsTutorialMode || NetBattleData.Instance.IsTutorial())
            {
                return false;
            }

            // Walks DefenceSkillList in order and casts the first entry whose SP need fits the
            // current defender gauge; outside auto mode every entry is skipped and the method
            // returns false.
            for (int iIndex = 0; iIndex < DefenceSkillList.Count; iIndex++)
            {
                DefenceSkillInfo kSkillInfo = DefenceSkillList[iIndex];
                iSlotNum++;

                if (IsAutoMode() == false)
                {
                    continue;
                }

                if (kSkillInfo.Need_SP > GameData.Instance.CurrentDefenderSkillGauge)
                {
                    continue;
                }

                DoUseAutoSkill(kSkillInfo.SkillIndex, kSkillInfo.eAttackType, WD_Define.SKILL_TYPE.ST_DEFENCE);
                // The table cooldown goes through CalculateCooltime and is then passed as the base
                // to SetAutoSkillUsableTime, which adds a random interval and adjusts the sum
                // again.
                float fInterval = BattleDebugger.Instance.CalculateCooltime(TableManager.GetSkillBase(kSkillInfo.SkillIndex).CoolTime);
                SetAutoSkillUsableTime(fInterval);
                return true;
            }
        }
        
        return false;
    }

    protected virtual void DoUseAutoSkill(int iSkillIndex, ATTACK_TARGET eAttackType, WD_Define.SKILL_TYPE eSkillType)
    {

    }

    public class State : FiniteStateMachineBehavior.IState
    {
        protected SoldierUnit Owner;

        public override void SetFSM(FiniteStateMachineBehavior fsm)
        {
            base.SetFSM(fsm);
            Owner = _fsm.Owner as SoldierUnit;
        }
    }

    private void RegisterFSM()
    {
        // Each state is registered with its animation clip, or null where the skill supplies the
        // clip or none plays; Attack is flagged IsAttack so PlayAnimationByFSMID plays the current
        // skill instead.
        FiniteStateMachineBehavior = AddBehavior<FiniteStateMachineBehavior>();
        mStateSpawn = FiniteStateMachineBehavior.AddState<Spawn>("Spawn", Animations.Idle);
        mStateDeath = FiniteStateMachineBehavior.AddState<Death>("Death", Animations.Death);

        mStateIdle = FiniteStateMachineBehavior.AddState<Idle>("Idle", Animations.Idle);
        mStatePatrol = FiniteStateMachineBehavior.AddState<Patrol>("Patrol", Animations.Walk);
        mStateBattleIdle = FiniteStateMachineBehavior.AddState<BattleIdle>("BattleIdle", Animations.BattleIdle);
        mStateEventWait = FiniteStateMachineBehavior.AddState<EventWait>("EventWait", null);
        mStateWalk = FiniteStateMachineBehavior.AddState<Walk>("Walk", Animations.Walk);
        mStateCasting = FiniteStateMachineBehavior.AddState<Casting>("Casting", null );
        mStateAttack = FiniteStateMachineBehavior.AddState<Attack>("Attack", null);
        mStateAttack.IsAttack = true;
        mStateStun = FiniteStateMachineBehavior.AddState<Stun>("Stun", Animations.Stun);
        mStateOppression = FiniteStateMachineBehavior.AddState<Oppression>("Oppression", null);
        mStateFreezing = FiniteStateMachineBehavior.AddState<Freezing>("Freezing", null);
        mStateFear = FiniteStateMachineBehavior.AddState<Fear>("Fear", Animations.Walk);
        mStateModification = FiniteStateMachineBehavior.AddState<Modification>("Modification", null);
        // Idle is both the default and the starting state.
        FiniteStateMachineBehavior.SetDefaultState(mStateIdle);
        FiniteStateMachineBehavior.SetCurrentState("Idle");

        // Movable units give the grid pathfinder the two goal callbacks below.
        if (IsMovable)
        {
            GridPathFinderBehavior.onTargetPosition = OnTargetPosition;
            GridPathFinderBehavior.onPatrolPosition = OnPatrolPosition;
        }
    }

    public Vector3 OnTargetPosition()
    {
        // Goal callback for the grid pathfinder: an attack position near the current target, else
        // the stored GoalPosition.
        if (GetAttackTarget() != null)
        {
            return FindHittablePosition(GetAttackTarget());
        }
        return GoalPosition;
    }

    public Vector3 OnPatrolPosition()
    {
        // Without a living protect entity this behaves like OnTargetPosition.
        if (ProtectEntity == null || !ProtectEntity.IsAlive())
        {
            if (GetAttackTarget() != null)
            {
                return FindHittablePosition(GetAttackTarget());
            }

            return GoalPosition;
        }

        int iX;
        int iZ;
        // From 5 or more units away it picks a random point within 5 of the protect entity on x
        // and z, truncated to whole numbers: at (12.7, 0, -3.2), x comes from RandomRange(7, 17)
        // and z from RandomRange(-8, 2). Closer than that, the unit keeps its place.
        if (GetDistance(ProtectEntity) >= 5.0f)						
        {
            Vector3 vPos = ProtectEntity.GetPosition();
            iX = EntityMaster.Instance.RandomRange( (int)vPos.x  - 5, (int)vPos.x + 5);
			iZ = EntityMaster.Instance.RandomRange((int)vPos.z - 5, (int)vPos.z + 5);
			Vector3 NewGoalPos = new Vector3(iX, vPos.y, iZ);
            return NewGoalPos;
        }
        return GetPosition();
    }

    public virtual void DoFirstPathfind()
    {        
        // Runs a normal detection, which can also change the attack target, and seeds the
        // pathfinder's first search with an attack position when the result is a target to move
        // to.
        DetectResult result = this.Detect(GetAttackTarget(), false);
        if (result.Type == DetectResult.ResultType.MoveTarget)
        {
            Vector3 vFindPos = FindHittablePosition(result.Target);
            GridPathFinderBehavior.DoFirstPathfind( vFindPos );
        }
    }



    public Vector3 FindGoBackToProtectEntityPosition()
    {
        // Needs a non-null ProtectEntity. The goal is marked found so FindHittablePosition2 reuses
        // it, and the attack target and current path are dropped so the unit heads back.
        GoalPosition = TileLayerHelper.Instance.GetNearWalkable(ProtectEntity.GetPosition(), 1.0f);
        IsFoundPath = true;
        if (PathFinderBehavior != null)
        {
            ChangeAttackTarget(null);
            PathFinderBehavior.ClearTraceTarget();
            PathFinderBehavior.Stop();
        }

        return GoalPosition;
    }



    public bool FindHittablePosition2(Entity kTarget, ref Vector3 kFoundPos, bool bOnlyFind = false)
    {
        // Normal mode (bOnlyFind false) reuses a goal already found without searching again.
        if (!bOnlyFind && IsFoundPath == true)
        {
            kFoundPos = GoalPosition;
            return true;
        }

        // The fourth argument is true only in normal mode.
        bool bFindPath = TileLayerHelper.Instance.GetNearAttackablePos(this, kTarget, AttackableBehavior.GetBetweenAttackableDistance(kTarget), !bOnlyFind, ref kFoundPos );

        // Normal mode stores a found tile as GoalPosition, marks it found and reserves it through
        // Pathfinder.EnterNode; a failed search clears IsFoundPath.
        if (!bOnlyFind)
        {
            if (bFindPath)
            {
                GoalPosition = kFoundPos;
                IsFoundPath = true;
                Pathfinder.Instance.EnterNode(GoalPosition, this);
                return true;
            }

            IsFoundPath = false;
            return false;
        }
        // Query mode returns true even when the search fails, leaving kFoundPos as the search left
        // it, and reserves nothing.
        return bOnlyFind;
    } 

    public override Vector3 FindHittablePosition(Entity _target)
    {
        // Uses normal mode, so a found tile is reserved; when the search fails the result is
        // whatever the search wrote into the zero vector.
        Vector3 kReturnPosition = Vector3.zero;
        FindHittablePosition2(_target, ref kReturnPosition);
        return kReturnPosition;
    }


    public override void PlayAnimation(string szName, AnimationClip kClip, bool bBlending)
    {
        // A null clip stops whatever is playing on the parent's animation, or on this unit's own
        // when there is no parent.
        if (kClip == null)
        {
            if (AnimationParent != null)
            {
                if (AnimationParent.animation != null)
                {
                    AnimationParent.animation.Stop();
                }
            }
            else if (mAnimation != null)
            {
                mAnimation.Stop();
            }
            return;
        }


        // With a parent, the clip plays on the parent's Animation and onAnimationChange fires only
        // when that component exists; blending uses a 0.2 s crossfade on both paths.
        if (AnimationParent != null)
        {
            if (bBlending == false)
            {
                if ( AnimationParent.animation != null )
                {
                    AnimationParent.animation.Play(szName);

                    if (onAnimationChange != null)
                    {
                        onAnimationChange(kClip);
                    }
                }
            }
            else
            {
                if ( AnimationParent.animation != null )
                {
                    AnimationParent.animation.CrossFade(szName, 0.2f);

                    if (onAnimationChange != null)
                    {
                        onAnimationChange(kClip);
                    }
                }
            }
        }
        else
        {
            if (bBlending == false)
            {
                mAnimation.Play(szName);
            }
            else
            {                
                mAnimation.CrossFade(szName, 0.2f);
            }
            
            if (onAnimationChange != null)
            {
                onAnimationChange(kClip);
            }
        }
       

    }

    protected virtual void PlayAnimationByFSMID(State kState)
    {        
        // The attack state restarts hit counting at 1, since OnPostAttackHit2 treats 1 as the
        // first hit of the new attack.
        if (kState.IsAttack)
        {
            this.mHitTimes.CurrentHitTime = 1;
            if (GetAttackTarget() != null)
            {
                Vector3 attackTargetPos = GetAttackTarget().GetPosition();
                // The target's height is replaced by the unit's own so the turn stays on the
                // horizontal plane.
                attackTargetPos.y = this.GetPosition().y;
                LookDir((attackTargetPos - this.transform.position).normalized);
            }

            Skill skill = this.CurrentSkill;
            PlayAnimation(skill.ClipName, skill.Clip, true);
            // The start effect is spawned here only when it is not tied to hit times; otherwise
            // OnPostAttackHit2 spawns it on each hit.
            if (skill.SkillStartEffect != null && !skill.UseSkillStartEffectWithHitTime)
            {
                if (skill.SkillStartEffect.Parent == null)
                {
                    skill.SkillStartEffect.Pos = GetAttackTargetPos();
                }
                if (skill.SkillStartEffect.UseRotation)
                {
                    skill.SkillStartEffect.Rot = new Vector3(this.transform.eulerAngles.z, this.transform.eulerAngles.y, this.transform.eulerAngles.z);
                }
                // A positive delay hands creation to CreateEffectCorutine, which stores the
                // instance on the skill when the delay ends.
                if ( skill.SkillStartEffect.Delay > 0.0f )
                {
                    StartCoroutine(CreateEffectCorutine(skill,skill.SkillStartEffect.Delay, skill.SkillStartEffect, null, true, true));
                }
                else
                {
                    skill.Inst_SkillStart = EffectManager.Instance.CreateEffect(skill.SkillStartEffect, null, true);
                }
            }
            // A non-base skill marks the unit as in a skill attack from the moment its clip
            // starts.
            if (this.CurrentSkill != null && !this.CurrentSkill.IsBaseSkill)
            {
                this.IsSkillAttack = true;
            }

            // Queues the idle clip so it follows the attack clip without a separate request.
            BlendIdleAnimation();

        }

        else if (!IsGetOut)
        {
            // Other states play their own clip unless the unit is getting out.
            PlayAnimation(kState.ClipName, kState.Clip, true);
        }
    }

    IEnumerator CreateEffectCorutine(Skill kSkill, float delay, EffectInfo info, Transform parent, bool bUsePool = false, bool bOwnerEffect = true)
    {
        // Waits the given seconds, then creates the start effect and stores the instance on the
        // skill.
        yield return new WaitForSeconds(delay);
        kSkill.Inst_SkillStart = EffectManager.Instance.CreateEffect(info, null, true);
    }
    
    public State SetCurrentState(State kState, bool bChangeImmediate)
    {
		State kReturnState = null;
        if (FiniteStateMachineBehavior != null)
        {
            // Once death has been requested every later call returns the current state unchanged
            // and skips the animation and invincibility steps below.
            if (this.FiniteStateChangable == false)
            {
				return FiniteStateMachineBehavior.GetCurrentState() as State;
            }

            // Immediate changes switch state now; otherwise the state is queued as the next one.
            if( bChangeImmediate == true )
            {
				kReturnState = FiniteStateMachineBehavior.SetCurrentState(kState) as State;
            }
            else
            {
				kReturnState = FiniteStateMachineBehavior.SetNextState(kState) as State;
            }
        }

        // Requesting death locks further changes after the switch itself has gone through.
        if (kState == mStateDeath)
        {
            this.FiniteStateChangable = false;
        }

		PlayAnimationByFSMID( kReturnState);
		// Running the end-of-invincibility handler on every state change brings the unit back into
		// view if an attack left its invincible window open.
		this.OnPostEndInvincible2();
		return kReturnState;
    }

    public State SetCurrentStateToDeath(bool bChangeImmediate)
    {
        return SetCurrentState(mStateDeath, bChangeImmediate);
    }

    public virtual void SoldierDeath()
    {        
        // Releases the pathfinder nodes at the goal, unless the goal is zero, and at the current
        // position.
        if (GoalPosition != Vector3.zero)
        {
            Pathfinder.Instance.LeaveNode(GoalPosition, this);
        }
        Pathfinder.Instance.LeaveNode(GetPosition(), this );

        // Leaves the protect entity's guard list when that entity is a SoldierUnit.
        SoldierUnit protectEntity = this.ProtectEntity as SoldierUnit;
        if (protectEntity != null)
        {
            if (protectEntity.GuardEntities.Contains(this))
            {
                protectEntity.GuardEntities.Remove(this);
            }
        }

        // Called from Death.Exit when no rebirth happened.
        NewBattleMaster.Instance.ReleaseObstacle(this);
    }

    public virtual void EnterDeathState()
    {
    }

    public bool IsInsideHalfAutoDistance(Entity kEntity)
    {
        if (kEntity == null)
        {
            return false;
        }

        // An entity that has already hit this unit counts as inside at once.
        if (HittableBehavior.IsExistInHittedEntity(kEntity))
        {
            return true;
        }

        Vector3 vFindPos = Vector3.zero;
        // Query mode searches without reserving the tile.
        bool bResult = FindHittablePosition2(kEntity, ref vFindPos, true);
        if (bResult == false)
        {
            return false;
        }
        float fDistance = Vector3.Distance(vFindPos, GetPosition());
        
        

        // Both distances are truncated to whole numbers: 6.9 against a limit of 6.2 compares 6
        // with 6 and passes.
        if ((int)fDistance > (int)BattleDataManager.Instance.PatternAutoDistance)
        {
            return false;
        }

        return true;
    }

    private bool IsDefenderHaveToGoBack()
    {
        return false;
    }

    public bool IsDetectableTarget(Entity kEntity)
    {
        // 검색된 대상이 없으덴 무조건 false
        if (kEntity == null)
        {
            return false;
        }

        // 마스터는 항상 TRUE
        if ( Team == TeamType.Attacker || !IsHero)
        {
            // Attackers and non-heroes are not limited by detection rules.
            return true;
        }

        // 유저조작상태 면 항상 TRUE
        if (IsUserControlMode()) { return true;  }

        // A defender in manual mode accepts any target.
        if (Team == TeamType.Defender && IsAutoMode() == false)
        {
            return true;
        }

        // 수호개체가 없거나,자동 모드가 아니거나 심플모드면 어디든 TRUE
        if (ProtectEntity == null || !ProtectEntity.IsAlive() || !IsAutoMode() || BattleDebugger.Instance.IsEnableToSupportControl )
        {
            return true;
        }

        // Reached only by an auto-mode defender hero guarding a living entity with support control
        // off: the target is refused when its attack position lies farther from the protect entity
        // than PatrolAIDistance, both truncated to whole numbers.
        Vector3 vFindPos = Vector3.zero;
        bool bResult = FindHittablePosition2(kEntity, ref vFindPos, true);
        if (bResult == false)
        {
            return false;
        }

        // 수호개체 반경이 특정 거리를 넘으면 - INVALID
        float fDistance = Vector3.Distance(vFindPos, ProtectEntity.GetPosition());

        if( (int)fDistance > (int)NewBattleUI_BattleSetting.Instance.SettingData.PatrolAIDistance)
        { 
            return false;
        }
        

        return true;
    }

    // 반자동 시 타겟 변경 조건 체크	
    public DetectResult HalfAutoModeDetect()
    {
        // In auto mode the raw detection result is returned unchanged.
        DetectResult result = new DetectResult();
        if (AttackableBehavior != null)
        {
            result = AttackableBehavior.Detect(GetAttackTarget());

            if (IsAutoMode())
            {
                return result;
            }

            // In manual mode a target within range, or within half-auto distance, switches auto on
            // without side effects and keeps the result; any other target switches it off and
            // empties the result.
            if (IsAttackableDistance(result.Target))
            {
                SetAutoChangeForHalfMode(true);
                return result;
            }

            if (IsInsideHalfAutoDistance(result.Target) == false)
            {
                SetAutoChangeForHalfMode(false);
                result.Type = DetectResult.ResultType.None;
                result.Target = null;
                return result;
            }

            SetAutoChangeForHalfMode(true);
            return result;
        }
        return DetectResult.None();        
    }

    public DetectResult Detect(Entity kAtkTarget, bool bIsRedetect = false)
    {
        // Debug settings can turn detection off for either team.
        if (Team == TeamType.Attacker && !BattleDebugger.Instance.IsUsableDetectAttacker && BattleDebugger.Instance.UseDebug)
        {
            return DetectResult.None();
        }
        else if (Team == TeamType.Defender && !BattleDebugger.Instance.IsUsableDetectDefender && BattleDebugger.Instance.UseDebug)
        {
            return DetectResult.None();
        }

        if (IsAttackable() == false) {
            return DetectResult.None();
        }

        DetectResult result = new DetectResult();

        // Manual mode prefers the given live target, marking it to attack when in range and to
        // move toward otherwise, and clears IsFoundPath; with no such target it takes an entity
        // that has hit this unit.
        if (IsAutoMode() == false)
        {
            if (kAtkTarget != null && kAtkTarget.IsAlive())
            {
                IsFoundPath = false;
                result.Target = kAtkTarget;
                if (AttackableBehavior.IsAttackableDistance(result.Target ) )
                {
                    result.Type = DetectResult.ResultType.AttackTarget;
                }
                else
                {
                    result.Type = DetectResult.ResultType.MoveTarget;
                }
            }
            else if (null != (result.Target = GetHittedEntity()))
            {
                // With bIsRedetect false the hit record is cleared and the attack target updated;
                // a re-detect leaves both alone so ReDetect can compare against the previous
                // target.
                if (!bIsRedetect)
                {
                    HittableBehavior.HittedEntities.Clear();
                }
            }
            if (result.Target != null && result.Target.IsAlive())
            {
                if (!bIsRedetect)
                {
                    ChangeAttackTarget(result.Target);
                }
                return result;
            }
            if( !bIsRedetect )
            {
                ChangeAttackTarget(null);
            }
            
        }

        // Auto mode, or manual mode without a usable target, falls through to AttackableBehavior
        // detection; a target failing IsDetectableTarget gives None.
        if (AttackableBehavior != null)
        {
            result = AttackableBehavior.Detect(kAtkTarget);
            if (IsDetectableTarget(result.Target))
            {
                // In manual mode a result that would make the unit walk to a target is turned into
                // None.
                if (IsAutoMode() == false && result.Type == DetectResult.ResultType.MoveTarget)
                {
                    result.Type = DetectResult.ResultType.None;
                    result = DetectResult.None();
                }
                return result;
            }
        }

        return DetectResult.None();
    }

    public override bool IsAtkTargetIncludeSelf()
    {
        // Reads the reserved skill, not the current one; with nothing reserved the answer is
        // false.
        if (GetNextSkill() == null) { return false; }

        return GetNextSkill().SkillRange.IncludeSelf > 0;
    }

    public override ATTACK_TARGET GetAtkTarget()
    {
        // ATT_MAX is returned when no current skill is set.
        if (CurrentSkill == null)
        {
            return ATTACK_TARGET.ATT_MAX;
        }
        return CurrentSkill.SkillAtkTarget;
    }

    public override void OnHPBar()
    {
        // Observer mode shows no HP bars.
        if (BattleDebugger.Instance.IsObserverMode())
        {
            return;
        }

        if (this.InstanceOfHPBar != null)
        {
            // With debug stats on, AutoHideTime is set to -1 before the bar is shown.
            if (BattleDebugger.Instance != null && BattleDebugger.Instance.UseDebug && BattleDebugger.Instance.ShowEntityStat)
            {
                this.InstanceOfHPBar.AutoHideTime = -1;
            }
            this.InstanceOfHPBar.Show(string.Empty);
            if (BattleDebugger.Instance != null)
            {
                BattleDebugger.Instance.ShowEntityStats(this, this.InstanceOfHPBar.DebugStat);
            }
        }
    }

    public override void OffHPBar()
    {
        if (this.InstanceOfHPBar != null)
        {            
            this.InstanceOfHPBar.Hide();
        }
    }

    void ShowSkillEndEffect()
    {
        // Nothing is spawned without a current skill or an end effect.
        if (CurrentSkill == null || CurrentSkill.SkillEndEffect == null)
        {
            return;
        }


        // An end effect with no parent is placed at the attack target position.
        if (CurrentSkill.SkillEndEffect.Parent == null)
        {
            CurrentSkill.SkillEndEffect.Pos = GetAttackTargetPos();
            CurrentSkill.SkillEndEffect.Rot = new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z);
        }
        CurrentSkill.Inst_SkillEnd = EffectManager.Instance.CreateEffect(CurrentSkill.SkillEndEffect, null, false);  
    }

    public void OnPostStartInvincible()
    {

    }

    public virtual void OnPostStartInvincible2()
    {
        // For the invincible window the whole game object is deactivated together with the select
        // mark, HP bar and shadow; OnPostEndInvincible2 reverses each step.
        this.IsAtkInvincible = true;
        this.gameObject.SetActive(false);

        if (UnitResources.SelectMarkObj != null)
        {
            UnitResources.SelectMarkObj.SetActive(false);
        }

        if (this.InstanceOfHPBar != null)
        {
            this.InstanceOfHPBar.Hide();
        }

        if (this.UnitResources.ShadowObj != null)
        {
            this.UnitResources.ShadowObj.SetActive(false);
        }

    }

    public void OnPostEndInvincible()
    {

    }

    public virtual void OnPostEndInvincible2()
    {
        // Returns early unless a window is open, so the call SetCurrentState makes on every state
        // change does nothing outside one.
        if (this.IsAtkInvincible == false)
        {
            return;
        }
        this.IsAtkInvincible = false;
        this.gameObject.SetActive(true);

        if (UnitResources.SelectMarkObj != null)
        {
            UnitResources.SelectMarkObj.SetActive(true);
        }

        if (this.InstanceOfHPBar != null)
        {
            this.InstanceOfHPBar.Show(string.Empty);
        }

        if (this.UnitResources.ShadowObj != null)
        {
            this.UnitResources.ShadowObj.SetActive(true);
        }
    }

    public override void OnSelectMark()
    {
        // Only heroes show the select mark, and IsSelected is set only for them.
        if (IsHero == false)
        {
            return;
        }
        this.IsSelected = true;
        if (UnitResources.SelectMarkObj != null)
        {            
            UnitResources.SelectMarkObj.SetActive(true);
        }

        // Frozen or oppressed heroes keep the mark but skip the rim tween, since those states run
        // their own tween on the same property.
        if ( BuffList.IsFreezing())
        {
            return;
        }

        if (BuffList.IsOppression())
        {
            return;
        }

        Renderer[] r = GetComponentsInChildren<Renderer>();
        if (r == null) { return;  }
        // Starts a looping ping-pong tween from 1 to 0 over 0.5 s that calls
        // OnRimLightValueChanged on each update.
        iTween.ValueTo(gameObject, iTween.Hash(
            "from", 1.0f,
            "to", 0.0f,
            "time", 0.5f,
            "looptype", iTween.LoopType.pingPong,
            "easetype", iTween.EaseType.linear,
            "onupdatetarget", gameObject,
            "onupdate", "OnRimLightValueChanged"
        ));
    }

    void OnRimLightValueChanged(float fValue)
    {
        if (IsHero == false) { return; }

        // Renderer.material gives each renderer its own material instance, so the value changes
        // only this unit's renderers.
        for (int i = 0; i < this.UnitResources.TargetRenderers.Count; i++)
        {
            Material kMat = this.UnitResources.TargetRenderers[i].material;
            kMat.SetFloat("_RimFixCoeff", fValue);
        }
    }
    void OnRimLightFreezing()
    {
        // Tweens once from the current _FreezingValue of the first target material that has that
        // property up to 1 over 0.5 s, feeding OnRimLightValueChanged, and stops looking after
        // that material.
        for (int i = 0; i < this.UnitResources.TargetRenderers.Count; i++)
        {
            if (this.UnitResources.TargetRenderers[i].material.HasProperty("_FreezingValue"))
            {
                Renderer[] r = GetComponentsInChildren<Renderer>();

                float fValue = this.UnitResources.TargetRenderers[i].material.GetFloat("_FreezingValue");
                iTween.ValueTo(gameObject, iTween.Hash(
                    "from", fValue,
                    "to", 1.0f,
                    "time", 0.5f,
                    "looptype", iTween.LoopType.none,
                    "easetype", iTween.EaseType.linear,
                    "onupdatetarget", gameObject,
                    "onupdate", "OnRimLightValueChanged"
                ));
                return;
            }
        }
    }


    void OnRimLightOppression()
    {
        // Runs the same one-shot tween as OnRimLightFreezing, from the first material with
        // _FreezingValue up to 1.
        for (int i = 0; i < this.UnitResources.TargetRenderers.Count; i++)
        {
            if (this.UnitResources.TargetRenderers[i].material.HasProperty("_FreezingValue"))
            {
                Renderer[] r = GetComponentsInChildren<Renderer>();

                float fValue = this.UnitResources.TargetRenderers[i].material.GetFloat("_FreezingValue");
                iTween.ValueTo(gameObject, iTween.Hash(
                    "from", fValue,
                    "to", 1.0f,
                    "time", 0.5f,
                    "looptype", iTween.LoopType.none,
                    "easetype", iTween.EaseType.linear,
                    "onupdatetarget", gameObject,
                    "onupdate", "OnRimLightValueChanged"
                ));
                return;
            }
        }
    }

    void OffRimLightFreezing()
    {
        
    }

    void OffRimLightOppression()
    {
    }

    public virtual void OnEnemySelectMark()
    {        
        // Heroes only: tints every select-mark renderer that has _TintColor with the enemy decal
        // colour from the battle settings, then shows the mark.
        if (IsHero == false)
        {
            return;
        }
        if (UnitResources.SelectMarkObj != null)
        {
            Renderer[] r = UnitResources.SelectMarkObj.GetComponentsInChildren<Renderer>();
            if (r != null)
            {
                for (int i = 0; i < r.Length; i++)
                {
                    if (r[i].material != null && r[i].material.HasProperty("_TintColor"))
                    {
                        r[i].material.SetColor("_TintColor", NewBattleUI_BattleSetting.Instance.SettingData.Color_EnemyDecal);
                    }
                }
            }
            UnitResources.SelectMarkObj.SetActive(true);

        }
    }

    public virtual void OffSelectMark()
    {
        // In enemy single test mode the mark stays as it is; otherwise IsSelected is cleared for
        // every unit and the mark object is hidden for heroes.
        if (BattleDebugger.Instance.IsEnemySingleTestMode(this) )
        {
            return;
        }
        this.IsSelected = false;

        if (IsHero == false)
        {
            return;
        }
        if (UnitResources.SelectMarkObj != null)
        {
            UnitResources.SelectMarkObj.SetActive(false);        
        }
    }

    void OnPostHit(HitableBehavior behavior, HitableBehavior.HitMessage msg)
    {
        // Hits are ignored while the unit is dead or unhittable.
        if (this.gameObject == null || !IsAlive() || !IsHittable)
        {
            return;
        }

        if (BuffList.IsFreezing() || BuffList.IsOppression())
        {
            return;
        }

        // Damage is reflected only to a living, hittable attacker and only for a hit that was not
        // itself reflected, so a reflection cannot bounce back again.
        if (msg.Attacker != null && msg.Attacker.IsHittable && msg.IsReflected == false && msg.Attacker.IsAlive())
        {
            if (BuffList.GetReflectDamageRate() > 0)
            {
                // The reflected share is taken from the damage capped at GetCurHP(): 300 damage on
                // a unit reading 200 HP with rate 0.25 sends back 50.
                float fDamage = Mathf.Clamp(msg.Damage, 0, GetCurHP());
                float fReflectDamage = fDamage * BuffList.GetReflectDamageRate();
                HitableBehavior.HitMessage reflect = new HitableBehavior.HitMessage();
                reflect.Damage = fReflectDamage;
                reflect.HitPosition = msg.Attacker.GetPosition();
                reflect.UsedSkill = null;
                reflect.Attacker = this;
                reflect.IsReflected = true;

                msg.Attacker.SendHitMessage(reflect);
            }            
        }

        // A skill carrying a timed target buff applies it; if the buff stops movement and the unit
        // is not attacking, the unit is stopped.
        if (msg.UsedSkill != null && msg.UsedSkill.SkilLTargetBuff.ContinueTime > 0)
		{
			BuffList.AddSkillBuff(msg.Attacker.UniqueKey, msg.UsedSkill.SkillIndex, 0, msg.UsedSkill.Prefab_Modification, false);
			if( this.BuffList.IsMovable() == false && !IsAttacking)
			{
				ReqUnitStop();
			}
			
		}
		// Moves the unit into whatever debuff state the new buffs call for.
		this.CheckDeBuffState();

        if (BattleDebugger.Instance != null)
        {
            // Debug damage numbers treat a hit with no skill as a base attack with skill index 0.
            if (msg.UsedSkill == null)
            {
                BattleDebugger.Instance.AddDamage(GetTopPosition(), (int)msg.Damage, true, 0);
            }
            else
            {
                BattleDebugger.Instance.AddDamage(GetTopPosition(), (int)msg.Damage, msg.UsedSkill.IsBaseSkill, msg.UsedSkill.SkillIndex);
            }
        }
        NewBattleUI_InBattle.Instance.OnDamageEffect(this as HeroUnit);
    }
	public override bool CheckIgnoreDamage(float fDamage)
	{
		// Returns false for every damage value.
		if(fDamage < 0.0f )
		{
			return false;
		}
        
        return false;
	}

    public override void OnDamage(HitableBehavior behavior, HitableBehavior.HitMessage msg)
    {
        base.OnDamage(behavior, msg);
        // Zero damage leaves the HP bar as it is.
        if (msg.Damage != 0.0f)
        {
            OnHPBar();
        }
    }

    void OnPostAttackHit()
    {
    }

    protected virtual void OnPostAttackHit2()
    {
        bool bLastHit = false;
        Skill kSkillForHit = mHitTimes.UsedSkill;
        // Splits the skill's attack point over HitTimeCount hits, and the last hit also adds the
        // remainder: an attack of 100 over 3 hits gives 33.33 per hit, with 100 % 3 = 1 added on
        // the third.
        float fForecastedAtkPoint = (GetAtkPoint(GetAttackTarget(), kSkillForHit) / kSkillForHit.HitTimeCount);
        // CurrentHitTime starts at 1 from PlayAnimationByFSMID, so with HitTimeCount 3 the third
        // hit is the last.
        if (mHitTimes.CurrentHitTime >= kSkillForHit.HitTimeCount)
        {
            fForecastedAtkPoint = fForecastedAtkPoint + (GetAtkPoint(GetAttackTarget(), kSkillForHit) % kSkillForHit.HitTimeCount);
            bLastHit = true;
        }

        // Only the first hit of the attack is flagged as the first to Fire.
        AttackableBehavior.Fire(fForecastedAtkPoint, kSkillForHit , mHitTimes.CurrentHitTime == 1 ? true : false);

        mHitTimes.CurrentHitTime++;

        if (kSkillForHit.SkillStartEffect != null && kSkillForHit.UseSkillStartEffectWithHitTime)
        {
            if (kSkillForHit.SkillStartEffect.Parent == null)
            {
                kSkillForHit.SkillStartEffect.Pos = GetAttackTargetPos();
            }
            kSkillForHit.Inst_SkillStart = EffectManager.Instance.CreateEffect(kSkillForHit.SkillStartEffect, null, true);
        }

        // CurrentHitTime has just been incremented, so the test below passes only on the first hit
        // of a hero's non-base skill, and the skill controller is notified once per cast.
        if (IsHero)
        {
            if (kSkillForHit != null && !kSkillForHit.IsBaseSkill && mHitTimes.CurrentHitTime <= 2 )
            {
                SkillController kSkillController = NewBattleUI_InBattle.Instance.GetSkillControllerBySlotNumber(this as HeroUnit, GetSlotBySkillIndex(kSkillForHit.SkillIndex));
                if (kSkillController != null && kSkillController.IsUsableSkill())
                {
                    kSkillController.ProcessAfterUsedSkill();
                }
                if (kSkillController != null)
                {
                    kSkillController.OnUsedSkillForAutoMode();
                }
            }
        }
    }

    public virtual void OnPostFadeOut(float fFadeTime)
    {
        FadeOut(fFadeTime);
    }

    public void ClearBuffs()
    {
        BuffList.ClearBuff();
    }

    public bool IsStandAttack()
    {
        // True when the reserved skill is set to be used standing; Idle, Patrol and Walk then
        // attack at once instead of moving.
        Skill kNextSkill = GetNextSkill();
        if (kNextSkill != null && kNextSkill.SkillRange.UseStanding >= 1 )
        {
            return true;
        }



        return false;
    }

    private bool IsSkillCooltimeForControl(int iSkillIndex)
    {
        // Base attacks (index 0 or less) and non-heroes do not count as cooling.
        if (iSkillIndex <= 0) { return false; }
        HeroUnit kHero = this as HeroUnit;
        if (kHero == null) { return false; }

        SkillController kSkillCtlr = NewBattleUI_InBattle.Instance.GetSkillController(kHero, iSkillIndex);
        // Either the UI controller reporting the skill unusable or the unit's own cooldown blocks
        // the command.
        if (kSkillCtlr != null && !kSkillCtlr.IsUsableSkill())
        {
            return true;
        }

        if (IsSkillCoolTimeByIndex(iSkillIndex))
        {
            return true;
        }

        return false;
    }

    public byte IsEnableToCommandMoveTo(Vector3 pos, int iSkillIndex)
    {
        // Returns 0 to refuse and 2 to accept; a position equal to zero on x and z is refused.
        if (GameCore.Math.VectorApproximatelyXZ(pos, Vector3.zero))
        {
            return 0;
        }

        // 타일이 가질수 있는 영역인지 체크
        if (TileLayerHelper.Instance.PtInRect(pos) == false)
        {
            return 0;
        }

        if (BuffList.IsMovable() == false)
        {
            return 0;
        }

        if (BuffList.IsFear() || BuffList.IsOppression())
        {
            return 0;
        }

        if (IsSkillCooltimeForControl(iSkillIndex))
        {
            return 0;
        }

        if (IsSkillAttack)
        {
            return 0;
        }

        // During an event move or attack, plain moves are still accepted but skill moves are
        // refused.
        if (IsEventMoveOrAttack && iSkillIndex > 0)
        {
            return 0;
        }
        

        return 2;           
    }

    private bool CheckEnableToCommandSkill(Skill kSkill)
    {
        if (kSkill == null) { return false;  }

        // Refused while a skill attack is already playing, or while the skill is cooling.
        if (IsAttacking && IsSkillAttack)
        {
            return false;
        }

        if (IsSkillCoolTimeByIndex(kSkill.SkillIndex)) 
        {
            return false;
        }

        return true;
    }

    public override void CommandMoveTo(Vector3 kMovePosition, Vector3 kSkillPosition, int iSkillIndex, Vector3 kDirection)
    {
        IsEventMoveOrAttack = false;
        
        // Every command restarts the auto-mode release countdown.
        CommandTime = NewBattleUI_BattleSetting.Instance.SettingData.AutoModeReleaseTime;
        CommandAtkTarget = null;

		// Non-heroes wait (DBKey mod 8) tenths of a second, so a group does not all act on the
		// same frame: DBKey 21 waits 0.5 s. Heroes act without delay.
		if( IsHero == false )
		{
			CommandWaitTime = ( ( DBKey % 8 ) * 0.1f );
		}
		else
		{
			CommandWaitTime = 0;
		}
        

        // A usable skill is reserved with the commanded direction and target point; an unusable
        // one turns the command into a plain move.
        if (iSkillIndex > 0)
        {
            Skill kSkill = GetSkillByIndex(iSkillIndex);
            if (CheckEnableToCommandSkill(kSkill))
            {
                kSkill.mCommandDir = kDirection;
                kSkill.mCommandSkillPos = kSkillPosition;
                NextSkill = kSkill;
            }
            else
            {
                iSkillIndex = 0;
            }
        }
        
        Vector3 currentPosition = GetPosition();
        Vector3 newMovePosition = kMovePosition;
        newMovePosition.y = currentPosition.y;
        
        // The destination is snapped by WorldNormalize before it is stored in CommandPosition.
        kMovePosition = TileLayerHelper.Instance.WorldNormalize(kMovePosition);
        CommandPosition = kMovePosition;

		// Skill moves run at once unless a skill attack is playing; plain moves are parked for
		// Update2 and run after CommandWaitTime.
		if ( iSkillIndex > 0 && IsSkillAttack == false )
        {
            _CommandMoveTo();
        }
        else
        {
            CommandType = COMMAND_TYPE.COMMAND_MOVE;
        }
    }

    void _CommandMoveTo()
    {
        // Clearing IsFoundPath makes the next attack-position search start fresh.
        this.IsFoundPath = false;
        this.IsCommandMove = true;
       

        // A unit that can move consumes its reservation into CurrentSkill, releases its reserved
        // goal node, drops its target and walks to CommandPosition; one that cannot only records
        // the destination.
        if (this.BuffList.IsMovable())
        {
            MakeCurrentSkill();            
            DestPosition = CommandPosition;
            IsAttacking = false;
            if (!GameCore.Math.VectorApproximatelyXZ(Vector3.zero, GoalPosition))
            {
                Pathfinder.Instance.LeaveNode(GoalPosition, this);
            }
            ChangeAttackTarget(null);
            ReqUnitMove(CommandPosition);                        
        }
        else
        {
            DestPosition = CommandPosition;
        }

        // The tutorial is told about the move whether or not the unit could move.
        if (GlobalData.Instance.IsTutorialPlaying)
        {
            MainTutorial.Instance.OnUserCtrlMove(this);
        }
    }

    public bool GetAttackablePosition(Vector3 kPos, float fRange, ref Vector3 kNewPos)
    {
        // Returns the position unchanged when it is walkable, otherwise the nearest enterable
        // position; both paths return true.
        kNewPos = kPos;
        if (Pathfinder.Instance.IsWalkable(kPos))
        {
            return true;
        }

        kNewPos = TileLayerHelper.Instance.GetNearEnterablePos(kPos);
        return true;
    }

    public override void OnAddSkillBuff(SkillBuffActive kInfo, bool bCreateEffect)
    {
        base.OnAddSkillBuff(kInfo, bCreateEffect);
    }

    public override Vector3 GetAttackTargetPos()
    {
        // Single-target skills aim at the target and own-ground skills at the unit's own position.
        SKILL_AREA_TYPE eSkillType = GetSkillAreaType(this.UsedSkill);

        if (eSkillType == SKILL_AREA_TYPE.SA_ONETARGET)
        {
            if (this.GetAttackTarget() != null)
            {
                return this.GetAttackTarget().GetPosition();
            }
        }
        else if (eSkillType == SKILL_AREA_TYPE.SA_OWNGROUND)
        {
            return this.GetPosition();
        }

        // Without a target and without a goal, the aim is a point ahead at attack distance plus
        // size: at the origin facing +x with distance 3 and size 1, that is (4, 0, 0). With a
        // goal, a commanded skill point set on UsedSkill takes priority.
        Vector3 vAttackTargetPos = Vector3.zero;
        if (this.GetAttackTarget() != null)
        {
            vAttackTargetPos = this.GetAttackTarget().GetPosition();
        }
        else
        {
            if (this.GoalPosition == Vector3.zero)
            {
                vAttackTargetPos = this.GetPosition() + (this.ForwardDir.ToVector3() * (this.GetAttackDistance() + this.Size));
            }
            else
            {
                if (this.UsedSkill.mCommandSkillPos != Vector3.zero)
                {
                    vAttackTargetPos = this.UsedSkill.mCommandSkillPos;
                }
                else
                {
                    vAttackTargetPos = this.GetPosition() + (this.ForwardDir.ToVector3() * (this.GetAttackDistance() + this.Size));
                }
            }
        }
        return vAttackTargetPos;
    }

    public bool IsReservedSkillForUse(int iSkillIndex)
    {
        // True when the index matches the current or the reserved skill.
        if (CurrentSkill != null && iSkillIndex == CurrentSkill.SkillIndex)
        {
            return true;
        }
        if (NextSkill != null && iSkillIndex == NextSkill.SkillIndex)
        {
            return true;
        }

        return false;
    }

    public bool IsUsingSkill(int iSkillIndex)
    {
        // Same test as IsReservedSkillForUse.
        if (CurrentSkill != null && iSkillIndex == CurrentSkill.SkillIndex)
        {
            return true;
        }
        if (NextSkill != null && iSkillIndex == NextSkill.SkillIndex)
        {
            return true;
        }
		
        return false;
    }

    public void ProcessBulletTime()
    {
        // Starts bullet time with the skill's three timings when it is enabled, and also zooms in
        // when both zoom-in values are positive.
        if (CurrentSkill.BulletTime.IsEnable())
        {
            BulletTime.Instance.StartBulletTime(CurrentSkill.BulletTime.startTime, CurrentSkill.BulletTime.ingTime, CurrentSkill.BulletTime.endTime);
        }

        if (CurrentSkill.BulletTime.IsEnable() && CurrentSkill.BulletTime.ZoomInTime > 0.0f && CurrentSkill.BulletTime.ZoomInValue > 0.0f)
        {
            LandCamera.Instance.ChangeZoomSmooth(CurrentSkill.BulletTime.ZoomInValue, CurrentSkill.BulletTime.ZoomInTime, OnZoomComplete);
        }
    }

    void OnZoomComplete()
    {
        // Zooms out only when both zoom-out values are positive, reading CurrentSkill as it stands
        // when the zoom-in completes.
        if (CurrentSkill.BulletTime.ZoomOutTime > 0.0f && CurrentSkill.BulletTime.ZoomOutValue > 0.0f)
        {
            LandCamera.Instance.ChangeZoomSmooth(CurrentSkill.BulletTime.ZoomOutValue, CurrentSkill.BulletTime.ZoomOutTime);
        }
    }

    public virtual void DoHeroSkillEffect(int iSkillIndex)
    {
    }

    public bool IsEnableToCommandAttack(HitableBehavior kTarget, int iSkillIndex)
    {
        // Dead or missing targets are refused.
        if (kTarget == null || kTarget.Owner == null ||  !kTarget.Owner.IsAlive())
        {
            return false;
        }

        // A unit that cannot move may only attack targets already in range.
        if (this.BuffList.IsMovable() == false)
        {
            if ( IsAttackableDistance(kTarget.Owner) == false)
            {
                return false;
            }
        }

        // Repeating a plain attack on the current target is refused, as are skills still cooling,
        // commands during a skill attack and skills during an event move.
        if (iSkillIndex <= 0 && kTarget.Owner == GetAttackTarget() )
        {
            return false;
        }
        
        if (IsSkillCooltimeForControl(iSkillIndex))
        {
            return false;
        }

        if (IsSkillAttack)
        {
            return false;
        }

        if (IsEventMoveOrAttack && iSkillIndex > 0)
        {
            return false;
        }

        return true;
    }

    public bool IsReadyForUseSkill()
    {
        // Ready means buffs allow attacking, no skill attack is playing and no event move or
        // attack is under way.
        if (!this.BuffList.IsAttackable())
        {
            return false;
        }

        if (IsSkillAttack)
        {
            return false;
        }

        if (IsEventMoveOrAttack)
        {
            return false;
        }

        return true;            
    }

    public void MakeReadyForUseSkill()
    {
        // Clears the two flags that IsReadyForUseSkill tests.
        IsSkillAttack = false;
        IsEventMoveOrAttack = false;        
    }

    public override void CommandAttack( HitableBehavior target, int iSkillIndex, Vector3 kDirection )
    {        
        IsEventMoveOrAttack = false;
        // target.Owner is read on both branches below, so a target is required.
        if ( target != null )
        {
            CommandAtkTarget = target.Owner;
        }

        CommandTime = NewBattleUI_BattleSetting.Instance.SettingData.AutoModeReleaseTime;
        
        // A usable skill is reserved with the commanded direction; an unusable one turns the
        // command into a plain attack.
        if ( iSkillIndex > 0)
        {
            Skill kSkill = GetSkillByIndex(iSkillIndex);
            if (CheckEnableToCommandSkill(kSkill))
            {
                NextSkill = kSkill;
                NextSkill.mCommandDir = kDirection;
            }
            else
            {
                iSkillIndex = 0;
            }
        }
            
        // Skill attacks start at once unless a skill attack is playing; other attacks are parked
        // for Update2.
        if (iSkillIndex > 0 && IsSkillAttack == false)
        {
            MakeCurrentSkill();
            _CommandAttack(target.Owner);
        }
        else
        {            
            CommandTarget = target.Owner;
            CommandType = COMMAND_TYPE.COMMAND_ATTACK;
        }
    }

    public void CommandAutoMode( bool bFlag )
    {        
        // A playing skill attack defers the switch to Update2; otherwise it applies at once.
        if (IsSkillAttack)
        {
            CommandType = COMMAND_TYPE.COMMAND_AUTOMODE;
            CommandAutoType = bFlag;
        }
        else
        {
            SetAutoMode(bFlag);
        }
    }

    public enum RedetectType
    {
        Fail,
        Same,
        Changed,
    }
    /// <summary>
    /// 온라인 게임에서 정상적인 공격 상태에서도 타겟이 바뀌는 경우가 나타나서 다시 검색시 
    /// 조치를 위한 목적으로 다시 타겟을 검색하는 로직
    /// </summary>
    /// <returns></returns>
    public RedetectType ReDetect()
    {
        // Re-detects with bIsRedetect so the attack target and hit record stay untouched; no
        // result stops the unit and reports Fail, and otherwise the new target is compared by
        // reference with the previous one.
        EntitySystem.Entity kPrevTaget = GetAttackTarget();
        DetectResult kResult = this.Detect(null, true);
        if (kResult.Type == DetectResult.ResultType.None)
        {
            ReqUnitStop();
            return RedetectType.Fail;
        }
        if (kResult.Target == kPrevTaget)
        {
            return RedetectType.Same;
        }

        return RedetectType.Changed;
    }


    void _CommandAttack(Entity kTarget)
    {
        // Only a living target is acted on: travel halts, the reserved goal node is released and
        // attack bookkeeping is reset, including hit timers, invincibility windows and
        // IsFoundPath.
        if (kTarget != null && kTarget.IsAlive())
        {
            if (!GridPathFinderBehavior.IsArrive())
            {
                GridPathFinderBehavior.Stop();
            }

            if (!GameCore.Math.VectorApproximatelyXZ(GoalPosition, Vector3.zero))
            {
                Pathfinder.Instance.LeaveNode(GoalPosition, this);
            }

            ChangeAttackTarget(kTarget);
            IsFoundPath = false;
            ForceAttack = true;
            IsAttacking = false;
            IsCommandMove = true;
            mHitTimes.HitTimes = null;
            AtkInvincibleStartTime = FixedFloat.Create(-1.0f);
            AtkInvincibleEndTime = FixedFloat.Create(-1.0f);

            // Out of range the unit walks to a reserved attack position; in range it starts the
            // attack cycle at once.
            if (this.AttackableBehavior.IsAttackableDistance(kTarget) == false)
            {
                ReqUnitMove(FindHittablePosition(GetAttackTarget()));
            }
            else
            {
                ReqUnitAttack(kTarget);
                
            }

            if (GlobalData.Instance.IsTutorialPlaying)
            {
                MainTutorial.Instance.OnUserCtrlAttack(this);
            }
        }
    }

    public virtual void UpdateAtkMove(int iCurFrame, float deltaTime, float animationTime) { }
    public virtual void RollbackAtkOriginPos() { }


    public void BlendIdleAnimation()
    {
        // Queues a crossfade to the battle idle clip, or to the plain idle clip when there is
        // none, to start after the current clip.
        if (Animations.BattleIdle != null)
        {
            if (this.AnimationParent == null)
            {
                this.animation.CrossFadeQueued(mStateBattleIdle.ClipName);
            }
            else
            {
                this.AnimationParent.animation.CrossFadeQueued(mStateBattleIdle.ClipName);
            }            
        }
        else
        {
            if (this.AnimationParent == null)
            {
                this.animation.CrossFadeQueued(mStateIdle.ClipName);
            }
            else
            {
                this.AnimationParent.animation.CrossFadeQueued(mStateIdle.ClipName);
            }
        }
    }
    

    public virtual int GetCurSkillIndex()
    {
        return CurrentSkill.SkillIndex;
    }

    void CheckHalfAutoCtrl()
    {
        // Runs for attacker heroes in auto mode after a commanded move arrives: auto mode is
        // switched off, with its full cleanup, when nothing detectable lies within half-auto
        // distance.
        if (IsHero == false || Team != TeamType.Attacker)
        {
            return;
        }

        if (IsAutoMode() == false) { return;  }
        var kResult = AttackableBehavior.Detect(null);
        if (kResult.Target == null || IsInsideHalfAutoDistance(kResult.Target) == false )
        {
            SetAutoMode(false);
        }
    }

    public Vector3 GetFinalSkillPosition( Vector3 kPos, int iSkillIndex )
    {
        // Index 0 returns the position unchanged.
        if (iSkillIndex == 0)
        {
            return kPos;
        }
        Skill kSkill = GetSkillByIndex(iSkillIndex);
        return GetFinalSkillPosition(kPos, kSkill);
    }

    public Vector3 GetFinalSkillPosition(Vector3 kPos, Skill kSkill )
    {
		// Base skills and own-ground skills keep the given position; other skills flatten it to y
		// = 0 first.
		if (kSkill.IsBaseSkill == true)
		{
			return kPos;
		}

		kPos.y = 0.0f;
		SKILL_AREA_TYPE eSkillType = GetSkillAreaType(kSkill);
		
		if( eSkillType == SKILL_AREA_TYPE.SA_OWNGROUND )
		{
			return kPos;
		}

        BetterList<Vector3> list = new BetterList<Vector3>();

        // Finds the path from here toward kPos and returns the first path point from which kPos is
        // attackable, else kPos itself.
        Pathfinder.Instance.FindPathImmediate(GetPosition(), kPos, ref list, null, false);

        bool bFoundPos = false;

        // CurrentSkill is set to kSkill for the scan and restored on both return paths.
        Skill kTemp = CurrentSkill;
        _CurrentSkill = kSkill;
        
        for (int i = 0; i < list.Count; i++)
        {
            if (AttackableBehavior.IsAttackableDistance(list[i], kPos ) )
            {
                _CurrentSkill = kTemp;
                return list[i];
            }

        }
        _CurrentSkill =kTemp;
        return kPos;
    }

    public void RemoveSkillEffects(Skill kSkill)
    {        
        // Destroys each effect instance, kills the skill's battle object, removes the bullet and
        // returns it to the pool, then clears the hit timers; Attack.Exit calls this when an
        // attack ends early.
        if (kSkill.Inst_HitEffect != null)
        {
            Destroy(kSkill.Inst_HitEffect);
            kSkill.Inst_HitEffect = null;
        }
        
        if (kSkill.Inst_SkillCasting != null)
        {
            Destroy(kSkill.Inst_SkillCasting);
            kSkill.Inst_SkillCasting = null;
        }
        if (kSkill.Inst_SkillStart != null)
        {
            Destroy(kSkill.Inst_SkillStart);
            kSkill.Inst_SkillStart = null;
        }
        if (kSkill.Inst_SkillEnd != null)
        {
            Destroy(kSkill.Inst_SkillEnd);
            kSkill.Inst_SkillEnd = null;
        }
        if (kSkill.mBattleObejct != null)
        {
            kSkill.mBattleObejct.SetCurrentStateToDeath();
        }
        if (kSkill.Obj_Bullet != null)
        {
            EntityMaster.Instance.RemoveEntity(kSkill.Obj_Bullet, false );
            BulletManager.Instance.FreeBullet(kSkill.Obj_Bullet);
            kSkill.Obj_Bullet = null;
        }
		mHitTimes.HitTimes = null;
    }

    public override int GetCurHP()
    {
        return CurHP;
    }

    public override void AddHP(int iValue)
    {
        // Clamped to the range 0 to max: 90 of 100 plus 30 gives 100, and 10 minus 30 gives 0.
        CurHP += iValue;
        if (CurHP <= 0)
        {
            CurHP = 0;
        }

        if (GetCurHP() >= GetMaxHP())
        {
            CurHP = GetMaxHP();
        }
    }

    public override int GetMaxHP()
    {
        // Computed as (base + flat bonus truncated) × (1 + multiplier), truncated: base 1000,
        // bonus 150.7 and multiplier 0.2 give (1000 + 150) × 1.2 = 1380.
        float fBaseHP = GetSoldierStat(Level).HitPoint;
        float fMaxHP = fBaseHP;
        fMaxHP += (int)BuffList.GetAddHP();
        fMaxHP *= 1.0f + BuffList.GetMulHP();
        return (int)fMaxHP;
    }

    public override int GetPopPoint()
    {
        // Population comes from the cached base row.
        return GetSoldierBase(Level).Population;
    }

    public override float GetBaseAtkPoint()
    {
        return mBaseAtkPoint;
    }

    public override float GetAtkPoint(Entity kTarget, Skill kUsedSkill = null)
    {
        if (kUsedSkill == null)
        {
            // A null skill means the current skill.
            kUsedSkill = CurrentSkill;
        }
        return BattleFormula.GetAtkPoint(this, kTarget, kUsedSkill);
    }

    public override float GetDefPoint()
    {
        // The percent bonus is applied, then the result is floored at 1 and rounded through
        // FixedFloat: a defence of 0.5 with no buff returns 1.
        float fDefPoint = GetSoldierStat(Level).DefPoint;
        fDefPoint += fDefPoint * BuffList.GetDefencePoint();
        if (fDefPoint < 1.0f)
        {
            fDefPoint = 1.0f;
        }
        return FixedFloat.Create(fDefPoint).ToFloat();
    }

    public override float GetReduceRangeDmgRate()
    {
        return GetSoldierStat().RangeDmg_Reduce + BuffList.GetRangeDmgReduce();
    }

    public override float GetMoveSpeed()
    {
        // The stat row is looked up by Grade; a missing row gives a speed of 1.
        if (GetSoldierStat(Grade) == null)
        {
            return 1.0f;
        }

        float fMoveSpeed = GetSoldierStat(Grade).MoveSpeed;
        fMoveSpeed = FixedFloat.Create(fMoveSpeed + fMoveSpeed * BuffList.GetMoveSpeed()).ToFloat();
        // Fear overrides the buffed speed with 1.
        if (BuffList.IsFear())
        {
            fMoveSpeed = 1.0f;
        }
        return fMoveSpeed;
    }

    public override float GetMoveAniRate()
    {
        // Returns 1 plus the move-speed buff, floored at 0.01: a buff of -1.5 gives 0.01.
        return FixedFloat.Create(Mathf.Clamp(BuffList.GetMoveSpeed() + 1.0f, 0.01f, BuffList.GetMoveSpeed() + 1.0f)).ToFloat();
    }

    public override float GetAtkAniRate(Skill kSkill)
    {
        // Only base skills scale with attack speed: +25% gives 1 / 1.25 = 0.8. Non-base skills
        // play at rate 1.
        if (kSkill == null || !kSkill.IsBaseSkill)
        {
            return 1.0f;
        }

        float fRate = 1.0f;
        float fAttackSpeed = BuffList.GetAttackSpeed();
        fRate = FixedFloat.Create(fRate / (1.0f + fAttackSpeed)).ToFloat();
        return fRate;
    }

    public override float GetAtkDelay()
    {
        // A delay of 1.5 with +50% attack speed becomes 1.5 / 1.5 = 1.0.
        float fDelay = GetSoldierStat(Grade).AtkDelay;
        float fAttackSpeed = BuffList.GetAttackSpeed();
        fDelay = FixedFloat.Create(fDelay / (1.0f + fAttackSpeed)).ToFloat();
        return fDelay;
    }

    public override float GetHPRate()
    {
        // Current HP as a percentage of max: 450 of 600 gives 75.
        float fRate = FixedFloat.Create((float)GetCurHP() / (float)GetMaxHP() * 100.0f).ToFloat();
        return fRate;
    }

    public override float GetAttackDistance()
    {
        float fDistance = 0.0f;
        Skill kSkill = CurrentSkill;
        if (kSkill == null)
        {
            kSkill = BaseSkill;
        }

        // Own-ground skills use the hit area as their distance and all others the skill distance;
        // only base skills are then widened by buffs.
        SKILL_AREA_TYPE eSkillType = GetSkillAreaType(kSkill);
        if (eSkillType == SKILL_AREA_TYPE.SA_OWNGROUND)
        {
            fDistance = GetSkillHitArea(kSkill);
        }
        else if (eSkillType == SKILL_AREA_TYPE.SA_TARGETGROUND)
        {
            fDistance = GetSkillDistance(kSkill);
        }
        else
        {
            fDistance = GetSkillDistance(kSkill);
        }

        if (!kSkill.IsBaseSkill)
        {
            return fDistance;
        }
        return BuffList.GetAttackRange(fDistance);
    }

    public override float GetAttackRange()
    {
        float fRange = 0.0f;
        Skill kSkill = CurrentSkill;
        if (kSkill == null)
        {
            kSkill = BaseSkill;
        }

        // Every area type returns the skill's hit area.
        SKILL_AREA_TYPE eSkillType = GetSkillAreaType(kSkill);
        if (eSkillType == SKILL_AREA_TYPE.SA_OWNGROUND)
        {
            fRange = GetSkillHitArea(kSkill);
        }
        else if (eSkillType == SKILL_AREA_TYPE.SA_TARGETGROUND)
        {
            fRange = GetSkillHitArea(kSkill);
        }
        else
        {
            fRange = GetSkillHitArea(kSkill);
        }
        return fRange;
    }

    public override float GetAttackSpeed()
    {
        return 1.0f + BuffList.GetAttackSpeed();
    }

    public override float GetAPRate_Building()
    {
        return GetSoldierStat().APRate_Building;
    }

    public override float GetAPRate_Soldier()
    {
        return GetSoldierStat().APRate_Soldier;
    }

    public override float GetAPRate_Hero()
    {
        return GetSoldierStat().APRate_Hero;
    }

    public bool ReqUnitPatrol()
    {
        // Returns true without switching when there is no living protect entity or auto mode is
        // off; otherwise enters Patrol unless a debuff takes over.
        if (ProtectEntity == null || !ProtectEntity.IsAlive() || !IsAutoMode())
        {
            return true;
        }

        if (CheckDeBuffState() == false)
        {
            SetCurrentState(mStatePatrol, true);
        }
        return false;
    }

    public bool ReqUnitMove(Vector3 destPos)
    {
        if (CheckDeBuffState() == false)
        {
            // The goal height is fixed at 0.2.
            destPos.y = 0.2f;
            GoalPosition = destPos;
            // Already walking, only mIsPathfind is cleared so Walk re-paths to the new goal on its
            // next run; otherwise any trace is cleared and Walk is entered.
            if (FiniteStateMachineBehavior != null && (object)FiniteStateMachineBehavior.GetCurrentRealState() == (object)mStateWalk)
            {
                mIsPathfind = false;
            }
            else
            {
                if (PathFinderBehavior != null)
                {
                    PathFinderBehavior.ClearTraceTarget();
                }
                SetCurrentState(mStateWalk, true);
            }
        }
        return false;
    }

    public bool ReqFearMove(Vector3 destPos)
    {
        // Stores the flee goal only; Fear.MoveFear starts the movement itself.
        destPos.y = 0.2f;
        GoalPosition = destPos;
        return false;
    }

    public bool ReqUnitStop()
    {
        // Acts only while a debuff is active: CheckDeBuffState has then entered that debuff's
        // state, and Stop halts pathfinding.
        if (CheckDeBuffState())
        {
            Stop();
        }
        return false;
    }

    public void SettingBattleIdleStartTime()
    {
        BattleIdleTimeElapsedTime = 0.0f;
    }

    public bool IsFinishedBattleIdle(float fAtkAniRate)
    {
        // The pause lasts the attack delay times the animation rate: a delay of 1.0 at rate 0.8
        // ends after 0.8 s of accumulated idle time.
        float fIdleTime = GetAtkDelay() * fAtkAniRate;
        return fIdleTime <= BattleIdleTimeElapsedTime;
    }

    private bool CheckDeBuffState()
    {
        // Checked in priority order oppression, fear, modification, stun, freezing; the first
        // active one cancels a playing skill attack and enters its state.
        if (BuffList.IsOppression())
        {
            if (IsSkillAttack)
            {
                CancelSkill();
                AfterSkillAttack();
            }
            IsSkillAttack = false;
            SetCurrentState(mStateOppression, true);
        }
        else if (BuffList.IsFear())
        {
            // Fear enters its state only on first detection through the IsFear latch, yet the
            // method still reports true while the fear lasts.
            if (IsFear == false)
            {
                if (IsSkillAttack)
                {
                    CancelSkill();
                    AfterSkillAttack();
                }
                IsSkillAttack = false;
                SetCurrentState(mStateFear, true);
                IsFear = true;
            }
        }
        else if (BuffList.IsModification())
        {
            if (IsSkillAttack)
            {
                CancelSkill();
                AfterSkillAttack();
            }
            IsSkillAttack = false;
            SetCurrentState(mStateModification, true);
        }
        else if (BuffList.IsStun())
        {
            if (IsSkillAttack)
            {
                CancelSkill();
                AfterSkillAttack();
            }
            IsSkillAttack = false;
            SetCurrentState(mStateStun, true);
        }
        else if (BuffList.IsFreezing())
        {
            if (IsSkillAttack)
            {
                CancelSkill();
                AfterSkillAttack();
            }
            IsSkillAttack = false;
            SetCurrentState(mStateFreezing, true);
        }
        else
        {
            return false;
        }
        return true;
    }

    public void ReqUnitWalk()
    {
        SetCurrentState(mStateWalk, true);
    }

    public void ReqUnitAttack()
    {
        SetCurrentState(mStateAttack, true);
    }

    public void ReqUnitIdle()
    {
        SetCurrentState(mStateIdle, true);
    }

    public bool ReqUnitAttack(Entity target)
    {
        if (CheckDeBuffState() == false)
        {
            // Non-base skills first turn toward the bullet direction.
            if (!CurrentSkill.IsBaseSkill)
            {
                Vector3 vDir = GetBulletDir(CurrentSkill);
                vDir.y = GetPosition().y;
                LookDir(vDir);
            }

            // A unit that cannot attack goes to Idle; otherwise Casting starts, and it hands over
            // to Attack when the casting time is up.
            if (IsAttackable() == false)
            {
                SetCurrentState(mStateIdle, true);
            }
            else
            {
                SetCurrentState(mStateCasting, true);
            }
        }
        return false;
    }

    public bool ReqUnitAttackEnd()
    {
        // Flips the base skill alternation, shows the end effect and enters BattleIdle unless a
        // debuff takes over.
        IsUseBaseSkill2 = !IsUseBaseSkill2;
        ShowSkillEndEffect();
        if (CheckDeBuffState() == false)
        {
            SetCurrentState(mStateBattleIdle, true);
        }
        return false;
    }

    public virtual void CheckSkillAttack()
    {
    }

    public override void MakeAnimationLists(ref List<AniAndSndClip> kClipLists)
    {
        base.MakeAnimationLists(ref kClipLists);
        // Adds the clip and casting sound of both base skills to the list built by the base class.
        kClipLists.Add(new AniAndSndClip(BaseSkill.Clip, BaseSkill.SkillCastingEffect.Clip));
        kClipLists.Add(new AniAndSndClip(BaseSkill2.Clip, BaseSkill2.SkillCastingEffect.Clip));
    }

    protected virtual void OnStartAttack(Skill kSkill)
    {
    }

    public bool ReqUnitDeath()
    {
        // Only the first call enters Death and returns false; later calls return true without
        // touching the state.
        if (SendDeathPacket)
        {
            return true;
        }

        SendDeathPacket = true;
        if (GlobalData.Instance.IsTutorialPlaying)
        {
            MainTutorial.Instance.OnEntityEnterDeath(this);
        }
        SetCurrentState(mStateDeath, true);
        return false;
    }
	
	public class Idle : State
	{
		/// <summary>
		/// Idle waits the owner's holding time, then tries an auto skill and otherwise acts on the
		/// detection result.
		/// </summary>
		public FixedFloat HoldingTime = FixedFloat.Zero;
		FixedFloat ElapsedTime = FixedFloat.Zero;
		private SoldierUnit Owner2;
		private GridPathfinderBehavior GridPathFinderBehavior;
		
		public override bool Enter()
		{
            Owner2 = this.Owner;
			this.HoldingTime = FixedFloat.Create(Owner.GetHoldingTime());
			this.ElapsedTime = FixedFloat.Zero;
            GridPathFinderBehavior = Owner2.GetBehavior<GridPathfinderBehavior>();
			return true;
		}

		public override bool Execute( int CurFrame, float DeltaTime )
        {
            // PureRing units play one of two extra idle clips when a roll from 1 to 99 is 3 or
            // less, picking each with roughly even odds, and restart the idle clip once nothing is
            // playing.
            if (Owner2.UnitType == eUnitType.PureRing)
            {
                int value = UnityEngine.Random.Range(1, 100);
                if (value <= 3)
                {
                    if (UnityEngine.Random.Range(1, 100) <= 50)
                        Owner2.PlayAnimation("CA_HealingcornIdle01_02",Owner2.mAnimation.GetClip("CA_HealingcornIdle01_02"), true);
                    else
                        Owner2.PlayAnimation("CA_HealingcornIdle01_03",Owner2.mAnimation.GetClip("CA_HealingcornIdle01_03"), true);
                }
                else
                {
                    if (!Owner2.mAnimation.isPlaying)
                        Owner2.PlayAnimationByFSMID(Owner2.mStateIdle);
                }
            }

            if (!this.Owner.IsAlive())
            {
                return Owner2.ReqUnitDeath();
            }

            // A stand-attack reservation skips the wait and attacks at once.
            if (Owner2.IsStandAttack())
            {
                return Owner.ReqUnitAttack(Owner.GetAttackTarget());
            }

            ElapsedTime += FixedFloat.Create(DeltaTime);

            if (ElapsedTime > HoldingTime)
            {
                // 스킬 사용 여부 체크                
                if (Owner2.UseAutoSkill() == true)
                {
                    return false;
                }

                // Detection runs only after the holding time, and a None result restarts the wait.
                DetectResult result = Owner.Detect(Owner.GetAttackTarget(), false);
                switch (result.Type)
                {
                    case DetectResult.ResultType.None:
                        {                                                
                            Owner.ChangeAttackTarget(null);                        
                            ElapsedTime = FixedFloat.Zero;
                            return true;
                        }
                    case DetectResult.ResultType.AttackTarget:
                        {
                            Owner.ReqUnitAttack(result.Target);
                        } break;
                    case DetectResult.ResultType.MoveTarget:
                        {
                            // Move and patrol results are ignored while buffs stop movement.
                            if (!Owner2.BuffList.IsMovable())
                            {
                                return true;
                            }
                            Owner.ReqUnitMove(Owner2.FindHittablePosition(Owner.GetAttackTarget()));
                        } break;
                    case DetectResult.ResultType.Patrol:
                        {
                            if (!Owner2.BuffList.IsMovable())
                            {
                                return true;
                            }
                            Owner.ReqUnitPatrol();
                        } break;
                }
                return false;
            }
            return true;
		}

		
	}
	
	public class Patrol : State
	{
		private SoldierUnit Owner2;
		private bool ForceArrived = false;
		private bool IsTracing = false;

		public override bool Enter()
		{
            Owner2 = this.Owner;
			Owner2.IsMoving = true;
            ForceArrived = false;
            IsTracing = false;
			Owner2.GridPathFinderBehavior.onArrived = Arrived;
            if (Owner2.GridPathFinderBehavior != null)
            {
                Owner2.GridPathFinderBehavior.Pause = false;
            }

            if (Owner2.PathFinderBehavior != null)
            {
                if (Owner2.ProtectEntity != null && Owner2.ProtectEntity.IsAlive())
                {				
                    
                    if (Owner2.ProtectEntity is SoldierUnit)
                    {
                        Owner2.IsGoingBackToProtectEntity = true;
                        Owner2.PathFinderBehavior.TraceToTargetPosition(Owner2.ProtectEntity, Owner2.Size);
                        IsTracing = true;
                    }								
                    else
                    {
                        Owner2.PathFinderBehavior.MoveToTargetPostion(true);
                    }
                }
                else
                {
                    this.ForceArrived = true;
                }
            }
            return true;
        }
		public override bool Execute( int CurFrame, float DeltaTime )
		{
			if (!Owner.IsAlive())
			{
				return Owner2.ReqUnitDeath();
			}

			// Arrival or missing protect entity stops the unit and flags the state change.
			if( this.ForceArrived == true )
			{
				Owner2.ReqUnitStop();
                Owner2.FiniteStateMachineUpdate = true;
				return false;
			}
			
			Owner2.PlayAnimationByFSMID( Owner2.FiniteStateMachineBehavior.GetState("Walk") as State );
            // When tracing has arrived the unit switches to Walk, unless a debuff takes over.
            if (IsTracing && Owner.GridPathFinderBehavior.IsArrive())
            {
                if (!Owner.CheckDeBuffState())
                {
                    Owner.ReqUnitWalk();
                }
                return false;
            }

            if (Owner2.IsStandAttack())
            {
                Owner2.PathFinderBehavior.Stop();
                return Owner.ReqUnitAttack(Owner.GetAttackTarget());
            }

            // Reaching attack range of the current target interrupts the patrol with an attack.
            if (Owner2.AttackableBehavior.IsAttackableDistance(Owner2.GetAttackTarget() ))
            {
                Owner2.Stop();
                Owner2.ReqUnitAttack( Owner2.GetAttackTarget() );
                Owner2.FiniteStateMachineUpdate = true;
                return false;
            }
			return true;
		}
		
		public void Arrived(MovableBehavior MovableBehavior)
		{

            // Arrival resets goal and movement flags, and runs half-auto control for commanded
            // moves before IsCommandMove is cleared.
            if (Owner2 != null)
			{
                if (Owner2.IsCommandMove)
                {
                    Owner2.CheckHalfAutoCtrl();
                }
				Owner2.GoalPosition = Vector3.zero;                
				Owner2.IsCommandMove = false;
				Owner2.IsMoving = false;
				Owner2.IsFoundPath = false;
				Owner2.DestPosition = Vector3.zero;
			}
			ForceArrived = true;
		}

        public void Refinding(MovableBehavior MovableBehavior)
        {
            // Traces a movable target; otherwise moves to the target position, and a failed move
            // ends the patrol on the next Execute.
            if (Owner2.PathFinderBehavior != null)
            {
                // 현재 타겟이 있고 타겟이 움직일수 있으면 타겟팅 이동                
                if (Owner2.GetAttackTarget() != null && Owner2.GetAttackTarget().IsEnableToMove())
                {
                    
                    Owner2.PathFinderBehavior.TraceToTargetPosition(Owner2.GetAttackTarget(), Owner2.Size);
                    IsTracing = true;
                }
                else if (Owner2.PathFinderBehavior.MoveToTargetPostion(false) == false)
                {
                    this.ForceArrived = true;
                }
            }
        }
	}
	
	public class Spawn : State
	{		
		/// <summary>
		/// Spawn plays the defender spawn effect and hides the select mark; Execute returns true
		/// once more than 1 second has passed, and Exit stops the unit.
		/// </summary>
		FixedFloat SpawnTime = FixedFloat.Create(1.0f);
		FixedFloat ElapseTime = FixedFloat.Zero;

		public override bool Enter()
		{
		    this.ElapseTime = FixedFloat.Zero;
            if (this.Owner.Team == TeamType.Defender)
            {
                EffectManager.Instance.CreateEffect(this.Owner.UnitResources.Effect_Enemy, null, false);   
            }
            
			this.Owner.OffSelectMark();

			return true;
		}

		public override bool Execute( int CurFrame, float DeltaTime )
		{
			this.ElapseTime += FixedFloat.Create(DeltaTime);			
      
            if (ElapseTime > SpawnTime)
            {
                return true;
            }

            return false;            
		}

		public override void Exit(int CurFrame, float DeltaTime)
		{ 
			this.Owner.ReqUnitStop();		
		}
	}
	
	public class Walk : State
	{
		private SoldierUnit Owner2 = null;
		private bool ForceArrived = false;
		private bool GoingBack = false;
		private bool bCheckPathfind;
        private float PrevWalkTime = 0;
        private bool IsTargetChanged = false;       
        
        private Vector3 GoalPosForCheckAtk = Vector3.zero;
        private FixedFloat RedetectTime = FixedFloat.Zero;

        private bool bReserveArrived = false;
        private bool bReserveTraceFinished = false;
        private bool bReserveRefinding = false;
		public override bool Enter()
		{
            Owner2 = this.Owner;
			Owner2.IsMoving = true;
            this.ForceArrived = false;
            this.IsTargetChanged = false;

            // Starts with a fresh path search unless the pathfinder already has one.
            Owner2.mIsPathfind = Owner2.PathFinderBehavior.IsFinded();

            if (Owner2.IsSoldier())
            {
                this.RedetectTime = FixedFloat.Create(UnitManager.Instance.RefindDetectTargetTimeForSoldier);
            }
            else
            {
                this.RedetectTime = FixedFloat.Create(UnitManager.Instance.RefindDetectTargetTime);
            }
            bReserveArrived = bReserveTraceFinished = bReserveRefinding = false;
            Owner2.GridPathFinderBehavior.onArrived = Arrived;
            Owner2.GridPathFinderBehavior.onRefinding = Refinding;
            Owner2.GridPathFinderBehavior.onTraceFinished = TraceFinished;
            
            if (Owner2.GridPathFinderBehavior != null)
            {
                Owner2.GridPathFinderBehavior.Pause = false;
            }            

            this.GoingBack = Owner2.IsGoingBackToProtectEntity;

            GoalPosForCheckAtk = Owner2.GoalPosition;
            this.PrevWalkTime = 0;

            
            return true;
		}
		
		public override bool Execute( int CurFrame, float DeltaTime )
		{
			// Death and movement-stopping buffs end the walk before anything else.
			if (!Owner.IsAlive())
			{
				return Owner2.ReqUnitDeath();
			}           
            else if (!Owner2.BuffList.IsMovable())
			{
                Owner2.Stop();
                Owner2.FiniteStateMachineUpdate = true;
				return false;
			}
            bool bIsReturn = false;
            bool bReturnValue = false;
            CheckRedetect(DeltaTime, ref bIsReturn, ref bReturnValue);
            if (bIsReturn)
            {
                return bReturnValue;
            }

			// Starts the path search when none is active, or restarts it after a target change; a
			// failed search forces an arrival stop, and reserve flags from earlier callbacks are
			// dropped.
			if (!this.Owner2.mIsPathfind)
            {

                if (!EntityMaster.Instance.IsPathfindable())
                {
                    return true;
                }

                

				if (Owner2.PathFinderBehavior != null)
				{
                    if (this.IsTargetChanged == false )
                    { 
                        if ( Owner2.PathFinderBehavior.MoveToTargetPostion(false) == false)
                        {
                            this.ForceArrived = true;
                        }
                    }
                    else
                    {
                        if (Owner2.PathFinderBehavior.ReMoveToTargetPostion(false) == false)
                        {
                            this.ForceArrived = true;
                        }
                    }
				}
				Owner2.mIsPathfind = true;

                GoalPosForCheckAtk = Owner2.GoalPosition;

                bReserveArrived = bReserveRefinding = bReserveTraceFinished = false;

                if (Owner2.IsSoldier())
                {
                    this.RedetectTime = FixedFloat.Create(UnitManager.Instance.RefindDetectTargetTimeForSoldier);
                }
                else
                {
                    this.RedetectTime = FixedFloat.Create(UnitManager.Instance.RefindDetectTargetTime);
                }
			}

            if (this.ForceArrived == true)
			{
				Owner2.ReqUnitStop();
                Owner2.FiniteStateMachineUpdate = true;
				return false;
			}



            // The walk clip is requested again every 0.5 s.
            this.PrevWalkTime += DeltaTime;
            if (this.PrevWalkTime >= 0.5f)
            {
                Owner2.PlayAnimationByFSMID(Owner2.mStateWalk);
                this.PrevWalkTime = 0;
            }
			// Debug settings that disable detection for the team also stop walking.
			if(Owner.Team == TeamType.Attacker && !BattleDebugger.Instance.IsUsableDetectAttacker && BattleDebugger.Instance.UseDebug)
			{				
				Owner2.ReqUnitStop();
                Owner2.FiniteStateMachineUpdate = true;
				return false;
			}
			else if(Owner.Team == TeamType.Defender && !BattleDebugger.Instance.IsUsableDetectDefender && BattleDebugger.Instance.UseDebug)
			{				
				Owner2.ReqUnitStop();
                Owner2.FiniteStateMachineUpdate = true;
				return false;
			}

            if (!this.GoingBack && Owner2.IsStandAttack())
            {				
                Owner2.ReqUnitStop();
                return Owner.ReqUnitAttack(Owner.GetAttackTarget());
            }

            // Range checks while walking apply to non-base skills and to soldiers; heroes using a
            // base attack keep walking until arrival or trace finish.
            bool bCheckAtk = false;
            if (!Owner.CurrentSkill.IsBaseSkill || Owner.IsSoldier() == true)
            {
                bCheckAtk = true;
            }

            Vector3 kFindPos = Vector3.zero;
            if (bCheckAtk && IsAttackableCheck(false) == true)
            {		
                Owner2.Stop();
                Owner2.ReqUnitAttack( Owner2.GetAttackTarget() );
                Owner2.FiniteStateMachineUpdate = true;
                return false;
            }

            if (bReserveArrived)
            {
                return RealArrived();
            }
            if (bReserveTraceFinished)
            {
                return RealTraceFinished();
            }
            if (bReserveRefinding)
            {
                return RealRefinding();
            }

			return true;
		}

        private bool IsAttackableCheck(bool bArrived)
        {
            // Own-ground skills count as in range only on arrival.
            bool bCheckAtk = false;

            SKILL_AREA_TYPE eSkillType = Owner2.GetSkillAreaType(Owner2.CurrentSkill);
            if (bArrived == false && eSkillType == SKILL_AREA_TYPE.SA_OWNGROUND)
            {
                return false;
            }

            // With no target and a non-base skill, range is measured to the goal captured when the
            // path started; otherwise to the target. Going back to the protect entity suppresses
            // the attack.
            if (Owner2.GetAttackTarget() == null && !Owner2.CurrentSkill.IsBaseSkill)
            {
                bCheckAtk = Owner2.AttackableBehavior.IsAttackableDistance(GoalPosForCheckAtk);
            }
            else
            {
                bCheckAtk = Owner2.AttackableBehavior.IsAttackableDistance(Owner2.GetAttackTarget());
            }

            if ( !this.GoingBack && bCheckAtk)
            {
                return true;
            }
            return false;
        }

		public void Arrived(MovableBehavior MovableBehavior)
		{
            bReserveArrived = true;
		}

        public void CheckRedetect(float fDeltaTime, ref bool bIsReturn, ref bool bReturnValue)
        {
            // Skipped before a path exists and for heroes on a commanded move.
            bIsReturn = bReturnValue = false;
            if (!Owner2.mIsPathfind)
            {
                return;
            }
            if (Owner2.IsHero && Owner2.IsCommandMove == true)
            {
                return;
            }
            // When the timer runs out: Fail makes Execute return false after ReDetect has stopped
            // the unit, Changed forces a fresh search and returns true, and Same only restarts the
            // timer.
            this.RedetectTime -= fDeltaTime;
            if (this.RedetectTime < FixedFloat.Zero)
            {
                SoldierUnit.RedetectType ret = Owner2.ReDetect();
                if (ret == RedetectType.Fail)
                {
                    bIsReturn = true;
                    bReturnValue = false;
                }
                else if (ret == RedetectType.Changed)
                {
                    Owner2.mIsPathfind = false;
                    IsTargetChanged = true;
                    Owner2.IsFoundPath = false;
                    if (Owner2.IsSoldier())
                    {
                        this.RedetectTime = FixedFloat.Create(UnitManager.Instance.RefindDetectTargetTimeForSoldier);
                    }
                    else
                    {
                        this.RedetectTime = FixedFloat.Create(UnitManager.Instance.RefindDetectTargetTime);
                    }
                    bIsReturn = true;
                    bReturnValue = true;
                }
                else if (Owner2.IsSoldier())
                {
                    this.RedetectTime = FixedFloat.Create(UnitManager.Instance.RefindDetectTargetTimeForSoldier);
                }
                else
                {
                    this.RedetectTime = FixedFloat.Create(UnitManager.Instance.RefindDetectTargetTime);
                }
            }
        }

        public bool RealArrived()
        {
            this.bReserveArrived = false;
            if (Owner2 != null)
            {
                // The goal node is released only when the unit stands exactly on it in x and z.
                bool bCheckLeave = false;
                if (Owner2.GoalPosition != Vector3.zero)
                {
                    if (Owner2.GoalPosition.x == Owner2.GetPosition().x)
                    {
                        if (Owner2.GoalPosition.z == Owner2.GetPosition().z)
                        {
                            bCheckLeave = true;
                        }
                    }
                }

                if (bCheckLeave)
                {
                    Pathfinder.Instance.LeaveNode(Owner2.GoalPosition, Owner2);
                }
                Owner2.GoalPosition = Vector3.zero;                
                Owner2.IsCommandMove = false;
                Owner2.IsMoving = false;
                Owner2.IsFoundPath = false;
                Owner2.DestPosition = Vector3.zero;
                Owner2.Stop();
            }

            // Base skills end the walk at arrival; a non-base skill casts if it can reach from
            // here.
            if (Owner2.CurrentSkill == null || Owner2.CurrentSkill.IsBaseSkill)
            {
                this.ForceArrived = true;
            }
            else if (IsAttackableCheck(true) == true)
            {
                Owner2.Stop();
                Owner2.ReqUnitAttack(Owner2.GetAttackTarget());
                Owner2.FiniteStateMachineUpdate = true;
                
            }

            return false;
        }

        public void TraceFinished(MovableBehavior MovableBehavior)
        {
            bReserveTraceFinished = true;
        }

        public bool RealTraceFinished()
        {
            // A living target in range is attacked at once; otherwise the unit is marked as on a
            // commanded move and stopped.
            this.bReserveTraceFinished = false;
            Owner2.IsFoundPath = false;
            if (Owner2.GetAttackTarget() != null && Owner2.GetAttackTarget().IsAlive() && Owner2.AttackableBehavior.IsAttackableDistance(Owner2.GetAttackTarget()))
            {
                Owner2.PathFinderBehavior.ClearTraceTarget();
                Owner2.Stop();
                Owner2.ReqUnitAttack(Owner2.GetAttackTarget());
                Owner2.FiniteStateMachineUpdate = true;
            }
            else
            {
                Owner2.IsCommandMove = true;
                Owner2.Stop();
            }

            return false;
        }

        public void Refinding(MovableBehavior MovableBehavior)
        {
            bReserveRefinding = true;
        }

        public bool RealRefinding()
        {
            // Searches again toward the target position, and a failed search forces an arrival
            // stop on the next Execute.
            this.bReserveRefinding = false;
            Owner2.IsFoundPath = false;
            if (Owner2.PathFinderBehavior != null)
            {
                if (Owner2.PathFinderBehavior.MoveToTargetPostion(false) == false)
                {
                    this.ForceArrived = true;
                }
            }

            return false;
        }
	}
	
	public class Fear : State
	{		
		private SoldierUnit Owner2;
		private bool ForceArrived = false;
		private bool IsTracing = false;
		private bool GoingBack = false;
		private bool bCheckPathfind;
        private float PrevWalkTime = 0;
        private Vector3 kGoalPosition = Vector3.zero;
		private MovableBehavior MovableBehavior;
        private bool bReserveArrived = false;
		public override bool Enter()
		{
            bReserveArrived = false;
			if (MovableBehavior == null)
			{
				MovableBehavior = Owner.GetBehavior<MovableBehavior>();
			}
			// Any movement still under way is halted before fleeing.
			if (MovableBehavior != null && !MovableBehavior.IsArrive())
			{
				MovableBehavior.Stop();
			}
            Owner2 = this.Owner;
            Owner2.GridPathFinderBehavior.onArrived = Arrived;
			MoveFear();
            
            return true;
		}

		public override bool Execute( int CurFrame, float DeltaTime )
		{   
			if (!Owner.IsAlive())
			{
				return Owner2.ReqUnitDeath();
			}
			else if (!Owner2.BuffList.IsFear())
			{
				return Owner.ReqUnitStop();
			}

			if (bReserveArrived)
			{
				RealArrived();
			}

			return true;
		}

		private void MoveFear()
		{
            Owner2.IsMoving = true;
            this.ForceArrived = false;
            this.IsTracing = false;

			// The flee point is 5 units behind the current facing, moved to the nearest empty
			// tile.
			Vector3 kGoalPos = Owner2.GetPosition() - Owner2.ForwardDir.ToVector3() * 5.0f;
            Owner2.ReqFearMove(TileLayerHelper.Instance.GetNearEmptyPos(kGoalPos));
            if (Owner2.PathFinderBehavior != null)
            {
                MovableBehavior.Stop();
                if (Owner2.PathFinderBehavior.MoveToTargetPostion(false) == false)
                {
                    this.ForceArrived = true;
                }
            } 
            
            if (Owner2.IsGoingBackToProtectEntity)
            {
                this.GoingBack = true;
            }
            else
            {
                this.GoingBack = false;
            }

            this.kGoalPosition = Owner2.GoalPosition;
            this.PrevWalkTime = 0;
		}

        public void Arrived(MovableBehavior MovableBehavior)
        {
            bReserveArrived = true;
        }

        public void RealArrived()
        {
            bReserveArrived = false;
            MoveFear();
        }

		public override void Exit(int CurFrame, float DeltaTime)
		{
            Owner2.IsFoundPath = false;
            Owner2.IsFear = false;
            Owner2.PlayAnimationByFSMID(Owner2.mStateIdle);
		}
	}
	
	public class BattleIdle : State
	{
        FixedFloat ElapsedTime = FixedFloat.Zero;
        private SoldierUnit Owner2;
		private float mAtkAniRate;
		
		public override bool Enter()
		{
            ElapsedTime = FixedFloat.Zero;
            Owner2 = this.Owner;
			if( this.Owner == null || this.Owner2 == null )
			{
				return false;
			}
			Owner2.IsBattleIdle = true;

			// Runs the CheckSkillAttack hook on entry, then computes the rate as 1 / (1 + attack
			// speed).
			Owner2.CheckSkillAttack();
			
			this.mAtkAniRate = FixedFloat.Create(1.0f / (1.0f + Owner2.BuffList.GetAttackSpeed() )).ToFloat();
            

			return true;
		}
		
		public override bool Execute( int CurFrame, float DeltaTime )
		{
             ElapsedTime += FixedFloat.Create(DeltaTime);

			// A lost target, an unattackable unit or death ends the pause at once and resets to a
			// base skill.
			if( this.Owner.GetAttackTarget() == null || this.Owner.IsAttackable() == false || this.Owner.IsAlive() == false)
            {
				this.Owner.Stop();
				Owner2.IsAttacking = false;
				Owner2.IsSkillAttack = false;
				Owner2.MakeCurrentSkill();
                return false;
            }

            if (ElapsedTime >= FixedFloat.Create(0.1f))
            {
                this.mAtkAniRate = FixedFloat.Create(1.0f / (1.0f + Owner2.BuffList.GetAttackSpeed())).ToFloat();
                ElapsedTime = FixedFloat.Zero;
            }
			
			if( Owner2.IsFinishedBattleIdle( mAtkAniRate ) )
			{				
				Owner2.IsAttacking = false;
				Owner2.IsSkillAttack = false;
				Owner2.MakeCurrentSkill();
                // Non-heroes drop their target here, so for them the attack branch below is not
                // taken.
                if (!Owner2.IsHero)
                {
                    Owner2.ChangeAttackTarget(null);
                }
				// Heroes attack again when the target is alive and in range, unless an auto skill
				// fires instead or debug settings disable detection.
				if( this.Owner.GetAttackTarget() != null 
                    && this.Owner.GetAttackTarget().IsAlive()
                    && this.Owner.AttackableBehavior.IsAttackableDistance(this.Owner.GetAttackTarget()) )
				{
                    if (Owner2.UseAutoSkill() == false)
                    {
                        if (!BattleDebugger.Instance.IsUsableDetectAttacker && BattleDebugger.Instance.UseDebug && Owner.Team == TeamType.Attacker)
                        {
                            Owner2.ReqUnitStop();
                        }
                        else if (!BattleDebugger.Instance.IsUsableDetectDefender && BattleDebugger.Instance.UseDebug && Owner.Team == TeamType.Defender)
                        {
                            Owner2.ReqUnitStop();
                        }
                        else
                        {
                            Owner2.ReqUnitAttack( Owner2.GetAttackTarget() );
                        }
                    }
				}
				else
				{
					Owner2.ReqUnitStop();
				}               
				return false;
			}			
			return true;
		}
		
		public override void Exit(int CurFrame, float DeltaTime)
		{ 
			Owner2.IsBattleIdle = false;
		}
	}
	
	public class EventWait : State
	{		
		public override bool Execute( int CurFrame, float DeltaTime )
		{
			if (this.Owner.IsAlive() == false)
			{
				this.Owner.ReqUnitDeath();
				return false;
			}
			return true;
		}		
	}

	public class Stun : State
	{
        private SoldierUnit Owner2 = null;
		private MovableBehavior MovableBehavior;

		public override bool Enter()
		{
            Owner2 = this.Owner;

			MovableBehavior = Owner.GetBehavior<MovableBehavior>();
			if (MovableBehavior != null)
			{
				MovableBehavior.Stop();
			}
			
			if( this.Owner == null || this.Owner2 == null)
			{
				return false;
			}
			return true;
		}

		public override bool Execute( int CurFrame, float DeltaTime )
		{
			if (!Owner.IsAlive())
			{
				return Owner.ReqUnitDeath();
			}
			else if (!Owner2.BuffList.IsStun())
			{
				return Owner.ReqUnitStop();
			}
			return true;
		}
	}

	public class Oppression : State
	{
        private SoldierUnit Owner2 = null;
		private MovableBehavior MovableBehavior;

		public override bool Enter()
		{
            Owner2 = this.Owner;

			MovableBehavior = Owner.GetBehavior<MovableBehavior>();
			if (MovableBehavior != null)
			{
				MovableBehavior.Stop();
			}
			
			if( this.Owner == null || this.Owner2 == null)
			{
				return false;
			}

			Owner2.IsHittable = false;
			Owner2.OnRimLightOppression();

			return true;
		}

		public override bool Execute( int CurFrame, float DeltaTime )
		{
			if (!Owner.IsAlive())
			{
				return Owner.ReqUnitDeath();
			}
			else if (!Owner2.BuffList.IsOppression())
			{
				if (Owner2.IsSelected)
				{
					Owner2.OnSelectMark();
				}
				else
				{
					Owner2.OffRimLightOppression();
				}

				Owner2.IsHittable = true;
				return Owner.ReqUnitStop();
			}
			return true;
		}
	}

	public class Freezing : State
	{
        private SoldierUnit Owner2 = null;
		private MovableBehavior MovableBehavior;

		public override bool Enter()
		{
            Owner2 = this.Owner;
			MovableBehavior = Owner.GetBehavior<MovableBehavior>();
			if (MovableBehavior != null)
			{
				MovableBehavior.Stop();
			}
			
			if( this.Owner == null || this.Owner2 == null)
			{
				return false;
			}

			Owner2.IsHittable = false;
			Owner2.OnRimLightFreezing();

			return true;
		}

		public override bool Execute( int CurFrame, float DeltaTime )
		{
			if (!Owner.IsAlive())
			{
				Owner2.OffRimLightFreezing();
				return Owner.ReqUnitDeath();
			}
			else if (!Owner2.BuffList.IsFreezing())
			{
				if (Owner2.IsSelected)
				{
					Owner2.OnSelectMark();
				}
				else
				{
					Owner2.OffRimLightFreezing();
				}

				Owner2.IsHittable = true;
				return Owner.ReqUnitStop();
			}
			return true;
		}
	}

    public class Modification : State
    {
        private HeroUnit Owner2;
        private MovableBehavior MovableBehavior;
        public FixedFloat HoldTime = FixedFloat.Zero;
        
        public override bool Enter()
        {
           
            return true;
        }

        public override bool Execute(int CurFrame, float DeltaTime)
        {
            if (!Owner.IsAlive())
            {
                return Owner.ReqUnitDeath();
            }

            HoldTime -= FixedFloat.Create(DeltaTime);
            if (HoldTime <= 0)
            {
                return Owner.ReqUnitStop();
            }

            return true;
        }
    }


	public class Casting : State
	{
        private SoldierUnit Owner2 = null;
        FixedFloat ElapsedTime = FixedFloat.Zero;
		FixedFloat CastingTime = FixedFloat.Zero;
		
		public override bool Enter()
		{
            Owner2 = this.Owner;

            ElapsedTime = FixedFloat.Zero;
			if (Owner2.CurrentSkill != null)
			{
				CastingTime = FixedFloat.Create(Owner2.CurrentSkill.SkillCastingTime);
				Owner2.CurrentSkill.Inst_SkillCasting = EffectManager.Instance.CreateEffect(Owner2.CurrentSkill.SkillCastingEffect, null, true);				

				
				// Non-base skills show the skill-use banner, except in the tutorial attack, and
				// notify the battle UI.
				if( !Owner2.CurrentSkill.IsBaseSkill )
				{
                    if (!NetBattleData.Instance.IsTutorialAttack())
                    {
                        NewBattleUI_Base.Instance.View_SkillUse.ShowSkillUse(Owner2.TableIndex, Owner2.CurrentSkill.SkillIndex);
                    }
					NewBattleUI_InBattle.Instance.ProcessAfterUsedSkill( Owner as HeroUnit, Owner2.GetCurSkillIndex() );
				}
				
				Owner2.IsSkillAttack = !Owner2.CurrentSkill.IsBaseSkill;
				Owner2.IsAttacking = true;
                Owner2.UsedSkill = Owner2.CurrentSkill;
				// Old hit timers are cleared so nothing fires during the cast.
				Owner2.mHitTimes.HitTimes = null;
			}
			else
			{
				CastingTime = FixedFloat.Zero;
			}
			Owner2.OnStartAttack(Owner2.CurrentSkill);
			return true;
		}

		public override bool Execute( int CurFrame, float DeltaTime )
		{
            ElapsedTime += FixedFloat.Create(DeltaTime);

			if (!Owner.IsAlive())
			{
				Owner2.IsAttacking = false;
				Owner2.IsSkillAttack = false;
				return Owner.ReqUnitStop();
			}
            if (CastingTime <= ElapsedTime)
			{
				if(!Owner.CheckDeBuffState())
                {
                    Owner.ReqUnitAttack();
                }
				return false;
			}
			return true;
		}
		
		
	}
	
	public class Attack : State
	{
		private SoldierUnit Owner2 = null;
        FixedFloat ElapsedTime = FixedFloat.Zero;
        FixedFloat ElapsedTime2 = FixedFloat.Zero;
		FixedFloat AnimationTime = FixedFloat.Zero;
		FixedFloat AnimationEndTime = FixedFloat.Zero;
		private int iSkillIndex;
		
		private Skill UsedSkill = null;
		private bool IsGracefulAttackEnd = false;
		public override bool Enter()
		{
            ElapsedTime = FixedFloat.Zero;
            ElapsedTime2 = FixedFloat.Zero;
            Owner2 = this.Owner;
			if( this.Owner == null || this.Owner2 == null )
			{
				return false;
			}
			
			// A missing skill or clip makes Enter fail.
			if( Owner2.CurrentSkill == null || Owner2.CurrentSkill.Clip == null )
			{
				return false;
			}

			if(!Owner2.CurrentSkill.IsBaseSkill)
			{
				iSkillIndex = Owner2.CurrentSkill.SkillIndex;
			}
			else
			{
				iSkillIndex = 0;
			}
            AnimationTime = FixedFloat.Create(Owner.GetAnimationPlayTime(Owner2.CurrentSkill));
			AnimationEndTime = FixedFloat.Create(Owner.GetAnimationPlayTime(Owner2.CurrentSkill));

			IsGracefulAttackEnd = false;

            float fLongHitTime = 0.0f;
			UsedSkill = Owner2.CurrentSkill;
			UsedSkill.Obj_Bullet = null;
            Owner2.mHitTimes.UsedSkill = UsedSkill;
			// Copies the skill's hit times into the unit's timers; fLongHitTime tracks the latest
			// one.
			Owner2.mHitTimes.HitTimes = new FixedFloat[Owner2.CurrentSkill.HitTimes.Length] ;
			for (short i = 0; i < Owner2.CurrentSkill.HitTimes.Length; i++)
			{				
				Owner2.mHitTimes.HitTimes[i] = FixedFloat.Create(Owner2.CurrentSkill.HitTimes[i]);
                fLongHitTime = Mathf.Max(fLongHitTime, Owner2.mHitTimes.HitTimes[i].ToFloat());
			}

			Owner2.AtkInvincibleStartTime = FixedFloat.Create(Owner2.CurrentSkill.AtkInvincibleStartTime );
			Owner2.AtkInvincibleEndTime = FixedFloat.Create(Owner2.CurrentSkill.AtkInvincibleEndTime );
            if (Owner2.CurrentSkill.SkillBase.CoolTime > 0)
            {
                float fCoolTime = BattleDebugger.Instance.CalculateCooltime(Owner2.CurrentSkill.SkillBase.CoolTime);
                // The cooldown goes to the slot matched by index, and an unmatched index lands on
                // a base skill.
                Owner2.GetSkillByIndex(Owner2.CurrentSkill.SkillIndex).SkillEnableTime = fCoolTime;
            }
           

            // 탄환 정지 처리
            Owner2.ProcessBulletTime();
            

            if (!Owner2.CurrentSkill.IsBaseSkill && Owner2.CurrentSkill.SkillTrigger != SKILL_TRIGGER.ST_NONE)
            {
                Owner2.DoHeroSkillEffect(Owner2.CurrentSkill.SkillIndex);
            }

            if(Owner2.IsHero && Owner2.CurrentSkill != null && NewBattleUI_InBattle.Instance != null)
            {
                NewBattleUI_InBattle.Instance.OnTrigger_ST_ATK_COUNT(1.0f, Owner2 as HeroUnit);
                if (!Owner2.CurrentSkill.IsBaseSkill)
                {
                    NewBattleUI_InBattle.Instance.OnTrigger_ST_SKILL_COUNT(1.0f, Owner2 as HeroUnit);
                }
            }
            
			return true;
		}
		public override bool Execute(int CurFrame, float DeltaTime)
		{
			ElapsedTime += FixedFloat.Create(DeltaTime);
            ElapsedTime2 += FixedFloat.Create(DeltaTime);

			if (!Owner.IsAlive())
			{
				Owner2.IsAttacking = false;
				Owner2.IsSkillAttack = false;
				return Owner.ReqUnitStop();
			}

			if (ElapsedTime2 > FixedFloat.Create(0.1f))
			{
				// The animation end is recomputed every 0.1 s because the play time depends on
				// attack speed.
				AnimationEndTime = FixedFloat.Create(Owner.GetAnimationPlayTime(Owner2.CurrentSkill));
				ElapsedTime2 = FixedFloat.Zero;
			}

			// At the end of the clip the tutorial is told about skill use, and the attack ends
			// normally.
			if (ElapsedTime >= AnimationEndTime)
			{
				// 튜토리얼 체크
				if (GlobalData.Instance.IsTutorialPlaying && iSkillIndex > 0)
				{
					MainTutorial.Instance.OnUsedAttackSkill(Owner, iSkillIndex);
				}

				IsGracefulAttackEnd = true;
				return Owner.ReqUnitAttackEnd();				
			}
			return true;
		}

		public override void Exit(int CurFrame, float DeltaTime)
		{
			// An attack left early destroys its effects; in every case timers reset, the position
			// rolls back and the idle timer restarts.
			if (!IsGracefulAttackEnd)
			{
				Owner2.RemoveSkillEffects(UsedSkill);
			}

			Owner2.mHitTimes.HitTimes = null;
			Owner2.AtkInvincibleStartTime = FixedFloat.Create(-1.0f);
			Owner2.AtkInvincibleEndTime = FixedFloat.Create(-1.0f);
			Owner2.RollbackAtkOriginPos();

            // A finished attack on the commanded target clears that command target.
            if (Owner2.GetAttackTarget() == Owner2.CommandAtkTarget)
            {
                Owner2.CommandAtkTarget = null;
            }

            Owner2.SettingBattleIdleStartTime();
			if (Owner2.IsSkillAttack)
			{
				Owner2.AfterSkillAttack();
			}
		}
	}
	
	public class Death : State
	{
		private MovableBehavior MovableBehavior;
		private bool mIsRebirth = false;
		private float mRebirthHPRate = 0.0f;

		public FixedFloat HoldingTime = FixedFloat.Zero;
		private FixedFloat ElapseTime = FixedFloat.Zero;

		public FixedFloat AnimationTime = FixedFloat.Zero;
		public FixedFloat AnimationCheckTime = FixedFloat.Zero;

		public override bool Enter()
		{
			this.MovableBehavior = Owner.GetBehavior<MovableBehavior>();
			if (MovableBehavior != null)
			{
				MovableBehavior.Stop();
			}

			this.ElapseTime = FixedFloat.Zero;
			SoldierUnit kOwner = Owner as SoldierUnit;
            if (kOwner.Animations.Death != null)
            {
                this.AnimationTime = FixedFloat.Create(kOwner.Animations.Death.length);
            }

			this.AnimationCheckTime = FixedFloat.Zero;
			mRebirthHPRate = Owner.BuffList.GetRebirthHPRateWhenDeath();

			if (!Owner.IsGetOut)
			{
                EffectManager.Instance.CreateEffect(Owner.UnitResources.Effect_Death, null, false);
                
                if (mRebirthHPRate <= 0.0f)
				{				
					Owner.FadeOut(this.AnimationTime.ToFloat());
				}
			}
            if (mRebirthHPRate <= 0.0f)
            {
                if (Owner.IsHero)
                {
                    if ((Owner as HeroUnit) != null)
                    {
                        NewBattleUI_InBattle.Instance.OnDeathHero(Owner as HeroUnit);
                    }
                }
            }

			if (mRebirthHPRate <= 0.0f)
			{
				Owner.OffHPBar();
				Owner.EnterDeathState();
			}

            // Defence PvE death triggers fire for real units, not illusions.
            if (NetBattleData.Instance.IsNetDefencePvEType() == true && Owner.IsIllusion == false)
            {
                DefencePvEController.Instance.UpdateTrigger_Death(Owner);
            }

			mIsRebirth = false;
			return true;
		}

		public override bool Execute(int CurFrame, float DeltaTime)
		{
			this.AnimationCheckTime += FixedFloat.Create(DeltaTime);
			// After the death clip, or at once when there is none, the state waits HoldingTime and
			// then tries rebirth; success unlocks the state machine and stops the unit so Exit
			// skips final cleanup.
			if (this.AnimationCheckTime >= this.AnimationTime || Owner.Animations.Death == null)
			{
				this.ElapseTime += FixedFloat.Create(DeltaTime);

				if (ElapseTime > HoldingTime)
				{
					if (Owner.DoCheckRebirth(mRebirthHPRate))
					{
						Owner.SendDeathPacket = false;
						Owner.FiniteStateChangable = true;
						mIsRebirth = true;
						Owner.Stop();
					}
					return false;
				}
			}

			return true;
		}

		public override void Exit(int CurFrame, float DeltaTime)
		{
			// Without rebirth, Exit clears buffs, releases nodes and guards, marks IsRealDeath and
			// raises onDead.
			if (!mIsRebirth)
			{
				Owner.ClearBuffs();

				Owner.SoldierDeath();
                Owner.IsRealDeath = true;
				if (Owner.HittableBehavior != null && Owner.HittableBehavior.onDead != null)
				{
					Owner.HittableBehavior.onDead();
				}
			}
		}
	}
}
