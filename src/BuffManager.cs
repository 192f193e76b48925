/*
 * Tracks the timed buffs and skill buffs on one entity and turns them into combined stats and
 * control states that the rest of the battle code queries. Table buffs live in BuffList and active
 * skill buffs in SkillBuffList. Conditional skill buffs wait in TriggerSkillBuffList until the
 * owner's HP crosses a table threshold, then move across; LogicUpdate ticks all three lists every
 * frame. Debuff states are kept in mByImmunities as 0 (none), 1 (applied) or 2 (immune), and are
 * rebuilt from SkillBuffList by the Check* methods whenever a skill buff leaves or activates. Move
 * speed, range damage reduction and the base skill area, hit area, distance and target count are
 * cached the same way; the other stats are summed fresh on each call. Every add or removal is
 * reported to the owning entity through its OnAdd/OnDel callbacks.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class BuffManager
{
    /// <summary>
    /// Entity these buffs belong to, bound by Initialize. Most paths test it for null before
    /// calling back. HP recovery, the HP trigger checks, timed death and the immunity notice use it
    /// directly, so those paths need it set.
    /// </summary>
    private EntitySystem.Entity Owner;

    /// <summary>
    /// Table buffs added by AddBuff, each with its own countdown. Without mBuffOverlap there is at
    /// most one entry per buff index, because a repeat add only resets the existing entry's time.
    /// </summary>
    public BetterList<BuffActive> BuffList = new BetterList<BuffActive>();
    /// <summary>
    /// Active skill buffs. The IsOwner flag on each entry decides whether the stat and state
    /// queries read its OwnerInfo row (a self-cast) or its TargetInfo row (received from another
    /// entity).
    /// </summary>
    public BetterList<SkillBuffActive> SkillBuffList = new BetterList<SkillBuffActive>();
    /// <summary>
    /// Conditional skill buffs parked while inactive. They give no stats from here: LogicUpdate
    /// moves one into SkillBuffList once CheckTrigger_Active passes, and Update_SkillBuffActive
    /// moves it back when CheckTrigger_Deactive passes.
    /// </summary>
    public BetterList<SkillBuffActive> TriggerSkillBuffList = new BetterList<SkillBuffActive>();

    /// <summary>
    /// When true, AddBuff and AddSkillBuff always create a new entry even if the same index is
    /// already present, and the same-group removal done on add is skipped. This lets one entity
    /// hold several copies of a buff.
    /// </summary>
    private bool mBuffOverlap = false;



    /// <summary>
    /// One slot per DebuffType up to ImmunityDebuffStat, holding 0, 1 or 2. The Is* queries treat
    /// only 1 as active. A 2 makes CheckSkillImmunity reject any incoming skill buff whose matching
    /// flag is 1.
    /// </summary>
    private byte[] mByImmunities = new byte[(int)DebuffType.ImmunityDebuffStat + 1];


    /// <summary>
    /// Cached total of Stat_Move from applied buffs and skill buffs. It is recomputed by
    /// CheckMoveSpeed on removals, but AddSkillBuff adds to it directly instead.
    /// </summary>
    private float mMoveSpeed = 0;
    /// <summary>
    /// Cached CheckRangeDmgReduce result, returned by GetRangeDmgReduce without rescanning the
    /// list.
    /// </summary>
    private float mRangeDmgReduce = 0;

    /// <summary>
    /// Cached first non-zero Distance among applied skill buffs; 0 means no override.
    /// </summary>
    private float mAtkDistance = 0;
    /// <summary>
    /// Cached first non-zero HitArea among applied skill buffs; 0 means no override.
    /// </summary>
    private float mAtkHitArea = 0;
    /// <summary>
    /// Cached first non-zero TargetCount among applied skill buffs; 0 means no override.
    /// </summary>
    private short mTargetCount = 0;

    /// <summary>
    /// Time.time of the last immunity notice. Together with mPrevImmunType it limits
    /// CheckSkillImmunity to one notice per 3 seconds for a repeated type.
    /// </summary>
    private float mPrevImmunNoticeTime;
    /// <summary>
    /// Debuff type of the last immunity notice. A different type bypasses the 3 second wait.
    /// </summary>
    private DebuffType mPrevImmunType;


    /// <summary>
    /// SA_MAX is the "no override" value that CheckBaseSkillAreaType returns when no applied skill
    /// buff names an area type.
    /// </summary>
    SKILL_AREA_TYPE mAreaType = SKILL_AREA_TYPE.SA_MAX;

    /// <summary>
    /// Forces one state on or off by hand. Stun from active skill buffs takes precedence: a stun of
    /// 2 (immunity) leaves the array untouched, and 1 turns any request into 1.
    /// </summary>
    public void SetAbsoluteBuff( DebuffType type, bool enable )
    {
        // Encodes the request in the same 0/1 form that the Is* queries test, so enable=true makes
        // the matching Is* method return true.
        byte val = ( byte )( enable ? 1 : 0 );

        //스턴 면역이면 계산하지말자.
        if ( CheckStun() == 2 ) return;

        //스턴 강제이면 계속 강제하자.
        if ( CheckStun() == 1 )
            val = ( byte )1;
        
        // Writes straight into the cached state. For the eight types that the recompute blocks
        // cover, the next rebuild from SkillBuffList replaces this value, so the override lasts
        // only until some skill buff is removed or activated.
        mByImmunities[(int)type] = val;
    }

    /// <summary>
    /// Writes CheckStun's current level into the given slot, whatever the type. For example, with
    /// an active stun of 1, resetting Fear leaves Fear at 1; with no stun, it sets Fear to 0.
    /// </summary>
    public void ResetAbsoluteBuff( DebuffType type )
    {
        mByImmunities[( int )type] = CheckStun();
    }

    /// <summary>
    /// Binds the owner and empties the two active lists. TriggerSkillBuffList, mByImmunities and
    /// the cached stats keep whatever values they already held.
    /// </summary>
    public void Initialize( EntitySystem.Entity kOwner , bool bBuffOverlap = false )
    {
        mBuffOverlap = bBuffOverlap;

        BuffList.Clear();
        SkillBuffList.Clear();

        Owner = kOwner;
    }

    /// <summary>
    /// Per-frame driver, skipped while the battle is paused or not playing. Regular buffs tick
    /// first, then active skill buffs, then parked trigger buffs are tested for activation.
    /// </summary>
    public void LogicUpdate( int CurFrame, float DeltaTime )
    {
        if ( EntityMaster.Instance.IsPauseBattle() )    return;
        if ( !NetBattleData.Instance.IsPlaying )        return;


        // An update that returns true has removed its entry from BuffList, which shifts later
        // indexes. The loop stops there, so at most one buff expires per frame and the rest carry
        // on next frame.
        for ( int i = 0; i < BuffList.Count; ++i )
        {
            BuffActive info = BuffList[i];
            if ( Update_BuffActive( info, DeltaTime ) )
            {
                break;
            }
        }

        // Same one-removal-per-frame rule as above. A true result means the skill buff either
        // expired, was force-removed, or moved to the trigger list.
        for ( int i = 0; i < SkillBuffList.Count; ++i )
        {
            SkillBuffActive info = SkillBuffList[i];
            if ( info == null )
                continue;

            if ( Update_SkillBuffActive( info, DeltaTime ) )
            {
                break;
            }
        }

        // Walks backwards because activated entries are removed from this list inside the loop.
        for ( int i = TriggerSkillBuffList.Count - 1; i >= 0; --i )
        {
            SkillBuffActive info = TriggerSkillBuffList[i];
            if ( info == null )
                continue;

            if ( CheckTrigger_Active( info ) )
            {
                // Joins the active list before the caches are rebuilt, so the Check* scans below
                // already include it.
                SkillBuffList.Add( info );
                TriggerSkillBuffList.Remove( info );

                // Restarts the duration from OwnerInfo.ContinueTime on every activation, in the
                // same way AddTriggerSkillBuff seeds it. A trigger buff therefore gets a full
                // duration each time the HP condition is met again.
                info.RemainSec.set( info.OwnerInfo.ContinueTime );

                // Every cached debuff state and derived stat is rebuilt from the lists, because
                // the newly active entry can change any of them.
                mByImmunities[(int)DebuffType.Freezing] = CheckFreezing();
                mByImmunities[(int)DebuffType.Modification] = CheckModification();
                mByImmunities[(int)DebuffType.Oppression] = CheckOppression();
                mByImmunities[(int)DebuffType.Bind] = CheckBind();
                mByImmunities[(int)DebuffType.Fear] = CheckFear();
                mByImmunities[( int )DebuffType.Stun] = CheckStun();
                mByImmunities[(int)DebuffType.BanAttack] = CheckBanAttack();
                mByImmunities[(int)DebuffType.ImmunityDebuffStat] = CheckDebuffStat();

                mMoveSpeed = CheckMoveSpeed();
                mRangeDmgReduce = CheckRangeDmgReduce();

                mAreaType = CheckBaseSkillAreaType();
                mAtkHitArea = CheckBaseSkillHitArea();
                mAtkDistance = CheckBaseSkillDistance();
                mTargetCount = CheckBaseSkillHitCount();

                if ( Owner != null )
                {
                    // Passes true as the second argument, the same value AddSkillBuff passes when
                    // no debuff was blocked by an immunity.
                    Owner.OnAddSkillBuff( info, true );
                }
            }
        }
    }

    /// <summary>
    /// Ticks one regular buff: first its HP-recovery interval, then its lifetime. Returns true only
    /// when the buff expired and was removed, which tells LogicUpdate to stop iterating BuffList
    /// for this frame.
    /// </summary>
    private bool Update_BuffActive( BuffActive kInfo, float DeltaTime )
    {
        // HP Recovery (Aura에 의한 Buff도 HPRecovery-Interval이 0 이상이면 HP Recovery를 한다.)
        if ( NetBattleData.Instance.IsPlaying && kInfo.ApplySelf && kInfo.HPRecovery_Interval.get() > 0.0f )
        {
            // Counts down by frame time. On reaching zero it heals once and reloads the interval.
            // Example: with an interval of 2 and 0.5 s frames, the heal happens on every 4th
            // frame.
            kInfo.HPRecovery_Interval.sub( DeltaTime );
            if ( kInfo.HPRecovery_Interval.get() <= 0.0f )
            {
                // Regular buffs never use poisoning mode, so a negative amount here can take HP
                // below 1.
                DoHPRecovery( (int)kInfo.BattleStat.HPRecoveryAmount, kInfo.BattleStat.HPRecoveryRate, false );
                kInfo.HPRecovery_Interval.set( kInfo.BattleStat.HPRecoveryInterval );
            }
        }

        // A buff whose RemainSec is already 0 or below is never ticked. It stays until DelBuff,
        // group removal or ClearBuff removes it.
        if ( kInfo.RemainSec.get() > 0.0f )
        {
            kInfo.RemainSec.sub( DeltaTime );
            if ( kInfo.RemainSec.get() <= 0.0f )
            {
                // Removal happens before the rebuild so the expired buff no longer counts in the
                // sums.
                BuffList.Remove( kInfo );

                // Regular buffs do not feed the debuff states, but the full cached set is still
                // refreshed, including move speed, which does read BuffList.
                mByImmunities[(int)DebuffType.Freezing] = CheckFreezing();
                mByImmunities[(int)DebuffType.Modification] = CheckModification();
                mByImmunities[(int)DebuffType.Oppression] = CheckOppression();
                mByImmunities[(int)DebuffType.Bind] = CheckBind();
                mByImmunities[(int)DebuffType.Fear] = CheckFear();
                mByImmunities[(int)DebuffType.Stun] = CheckStun();
                mByImmunities[(int)DebuffType.BanAttack] = CheckBanAttack();
                mByImmunities[(int)DebuffType.ImmunityDebuffStat] = CheckDebuffStat();

                mMoveSpeed = CheckMoveSpeed();
                mRangeDmgReduce = CheckRangeDmgReduce();

                mAreaType = CheckBaseSkillAreaType();
                mAtkHitArea = CheckBaseSkillHitArea();
                mAtkDistance = CheckBaseSkillDistance();
                mTargetCount = CheckBaseSkillHitCount();

                if ( Owner != null )
                {
                    // Tells the entity the buff is gone after the caches are rebuilt, so anything
                    // it reads back from this manager already reflects the removal.
                    Owner.OnDelBuff( kInfo );
                }

                return true;
            }
        }        
        return false;
    }
    /// <summary>
    /// Applies a flat amount plus fRate of max HP. Example: amount 50, rate 0.1 and max HP 1000
    /// give +150. A negative total is damage.
    /// </summary>
    void DoHPRecovery( int iAmount , float fRate, bool Poisonning )
    {
        int iRealAmount = 0;
        iRealAmount = iAmount;
        iRealAmount += ( int )( Owner.GetMaxHP() * fRate );
        if ( Poisonning )
        {
            // Worked case: current HP 30 and a total of -50 becomes 1 - 30 = -29, which leaves the
            // entity at exactly 1 HP.
            if ( iRealAmount < 0 && Owner.GetCurHP() + iRealAmount < 1 ) // 중독에 의해 HP가 감소할 경우, 캐릭터는 죽지 않는다.
            {
                iRealAmount = 1 - Owner.GetCurHP();
            }
            // An entity already at 0 HP takes nothing from poisoning, so no effect is shown for a
            // dead owner.
            if ( Owner.GetCurHP() < 1 ) // 시전자는 죽었는데, 시전에 의한 중독 발생은 피해도 없음.
            {
                iRealAmount = 0;
            }
        }

        // A zero net amount skips both the debugger entry and the HP bar update.
        if ( iRealAmount == 0 )
        {
            return;
        }

        // Healing is skipped at full health (GetHPRate of 100), but damage always applies.
        if ( Owner.GetHPRate() < 100f || iRealAmount < 0 )
        {
            // Passes the negated amount, so a heal of 150 is recorded as damage of -150.
            BattleDebugger.Instance.AddDamage( Owner.GetTopPosition() , -iRealAmount , false );
            Owner.AddHP( iRealAmount );
			Owner.OnHPBar();
        }
    }

    /// <summary>
    /// Only positive values reach the owner; zero or a negative value leaves cooldowns untouched.
    /// </summary>
    void DoReduceCooltime(int iTime)
    {
        if( iTime > 0 )
        {
            Owner.SetReduceCoolTime(iTime);
        }
    }

    /// <summary>
    /// Ticks one active skill buff. It picks the OwnerInfo or TargetInfo row by comparing the
    /// owner's key with the giver. It then runs aura checks and periodic HP and cooldown effects,
    /// and finally moves the buff to the trigger list, force-removes it, leaves it running, ticks
    /// it, or expires it. Returns true whenever the entry has left SkillBuffList.
    /// </summary>
    private bool Update_SkillBuffActive( SkillBuffActive kInfo, float DeltaTime )
    {
        int iAmount = 0;
        float fRate = 0;
        float fInterval = 0;
        int iPoisoning = 0;
        int iCoolTime = 0;

        // Row choice here uses the giver key directly rather than the entry's IsOwner flag.
        // Example: a self-cast that AddSkillBuff switched to the target side still reads OwnerInfo
        // here.
        if ( Owner != null && Owner.UniqueKey == kInfo.GiverIndex.get() )
        {
            // 시전자가 main에 들어온경우
            iAmount = kInfo.OwnerInfo.HPRecoveryAmount;
            fRate = kInfo.OwnerInfo.HPRecoveryRate;
            fInterval = kInfo.OwnerInfo.ActionTime;
            iPoisoning = kInfo.OwnerInfo.Poisoning;
            iCoolTime = kInfo.OwnerInfo.Buff_ReduceCooltime;
        }
        else
        {
            // 피해자가 main에 들어온경우
            iAmount = kInfo.TargetInfo.HPRecoveryAmount;
            fRate = kInfo.TargetInfo.HPRecoveryRate;
            fInterval = kInfo.TargetInfo.ActionTime;
            iPoisoning = kInfo.TargetInfo.Poisoning;
            iCoolTime = kInfo.OwnerInfo.Buff_ReduceCooltime;
        }


        // Aura에 의한 SkillBuff
        if ( NetBattleData.Instance.IsPlaying )
        {
            // Can set RemainSec to 0 for a distance-limited aura, and the expiry check further
            // down acts on that in this same call.
            Check_AuraSkillBuff( kInfo, DeltaTime );

            // Only applied entries with a positive interval heal or damage. ApplySelf false, or an
            // interval of 0, disables the periodic effect.
            if ( kInfo.ApplySelf && kInfo.HPRecovery_Interval.get() > 0.0f )
            {
                kInfo.HPRecovery_Interval.sub( DeltaTime );
                if ( kInfo.HPRecovery_Interval.get() <= 0.0f )
                {
                    // A poisoning value of exactly 1 switches DoHPRecovery into its non-lethal
                    // mode; any other value is treated as plain recovery.
                    DoHPRecovery( iAmount, fRate, iPoisoning == 1 ? true : false );
                    DoReduceCooltime(iCoolTime);

                    // Reloads from the row chosen above, so the next effect comes fInterval
                    // seconds later.
                    kInfo.HPRecovery_Interval.set( fInterval );
                }
            }
        }

        // Set only for target-side entries marked to vanish with their giver. It is acted on after
        // the trigger and permanence checks, and it overrides permanence.
        bool bForceTerminate = false;
        if ( !kInfo.IsOwner && kInfo.TargetInfo.IsEraseAtAttackerDie > 0 )  // 공격자(시전자) 소멸시 삭제
        {
            // The giver is looked up on every tick. Not finding it counts the same as finding it
            // dead.
            EntitySystem.Entity kGiver = EntityMaster.Instance.GetEntityByDBKey( kInfo.GiverIndex.get() );
            if ( kGiver == null || kGiver.IsAlive() == false )
            {
                bForceTerminate = true;
            }
        }

        // 트리거 방식
        if ( CheckTrigger_Deactive( kInfo ) )
        {
            // A deactivated trigger buff returns to the parked list. LogicUpdate's trigger loop
            // can reactivate it in a later frame once the HP condition holds again.
            SkillBuffList.Remove( kInfo );
            TriggerSkillBuffList.Add( kInfo );

            mByImmunities[(int)DebuffType.Freezing] = CheckFreezing();
            mByImmunities[(int)DebuffType.Modification] = CheckModification();
            mByImmunities[(int)DebuffType.Oppression] = CheckOppression();
            mByImmunities[(int)DebuffType.Bind] = CheckBind();
            mByImmunities[(int)DebuffType.Fear] = CheckFear();
            mByImmunities[(int)DebuffType.Stun] = CheckStun();
            mByImmunities[(int)DebuffType.BanAttack] = CheckBanAttack();
            mByImmunities[(int)DebuffType.ImmunityDebuffStat] = CheckDebuffStat();

            mMoveSpeed = CheckMoveSpeed();
            mRangeDmgReduce = CheckRangeDmgReduce();

            mAreaType = CheckBaseSkillAreaType();
            mAtkHitArea = CheckBaseSkillHitArea();
            mAtkDistance = CheckBaseSkillDistance();
            mTargetCount = CheckBaseSkillHitCount();

            if ( Owner != null )
            {
                // Reported as a deletion even though the entry still exists in
                // TriggerSkillBuffList.
                Owner.OnDelSkillBuff( kInfo );
            }
            return true;
        }


        // 일반 스킬은 RemainSec이 -1이고 패시브는 0.0f,  보스 등 상시 디버프 스킬도 -1
        if ( !bForceTerminate && kInfo.RemainSec.get() == -1.0f )
        {
            // Entries whose RemainSec is exactly -1 stay without ticking, unless the giver-death
            // flag above is set.
            return false;
        }


        //스킬수동액티브 구조로 수정할때까지 임시로 해준 조치.
        if ( kInfo.IsPassive && kInfo.OwnerInfo.ContinueTime <= 0.0f )
        {
            // Passive entries with no owner-side duration also stay untouched. This return comes
            // before the force-termination branch, so giver death never removes them.
            return false;
        }


        // Never changed below, so every entry that gets this far is ticked.
        bool bTickTime = true;

        // Force termination removes the entry at once, even if time remains.
        if ( bForceTerminate == true )
        {
            SkillBuffList.Remove( kInfo );

            mByImmunities[(int)DebuffType.Freezing] = CheckFreezing();
            mByImmunities[(int)DebuffType.Modification] = CheckModification();
            mByImmunities[(int)DebuffType.Oppression] = CheckOppression();
            mByImmunities[(int)DebuffType.Bind] = CheckBind();
            mByImmunities[(int)DebuffType.Fear] = CheckFear();
            mByImmunities[(int)DebuffType.Stun] = CheckStun();
            mByImmunities[(int)DebuffType.BanAttack] = CheckBanAttack();
            mByImmunities[(int)DebuffType.ImmunityDebuffStat] = CheckDebuffStat();

            mMoveSpeed = CheckMoveSpeed();
            mRangeDmgReduce = CheckRangeDmgReduce();

            mAreaType = CheckBaseSkillAreaType();
            mAtkHitArea = CheckBaseSkillHitArea();
            mAtkDistance = CheckBaseSkillDistance();
            mTargetCount = CheckBaseSkillHitCount();

            if ( Owner != null )
            {
                Owner.OnDelSkillBuff( kInfo );
            }

            return true;
        }
        else
        {
            // Counts the lifetime down by frame time. Example: 3 s left and 0.5 s frames expire on
            // the 6th tick.
            if(bTickTime )
                kInfo.RemainSec.sub( DeltaTime );       // tick event는 tick time 마다 일어난다.
        }


        // Reaching zero, or being set to zero by the aura check or ClearSkillDebuffs, removes the
        // entry on this pass.
        if ( kInfo.RemainSec.get() <= 0.0f )
        {
            SkillBuffList.Remove( kInfo );

            // 펫 처럼 직접 체력감소 효과만 가진 Skill 이다 (특수패시브도 같이 사용.)
            if ( ( kInfo.IsOwner && kInfo.OwnerInfo.Death == 1 )
                || ( !kInfo.IsOwner && kInfo.TargetInfo.Death == 1 ) )
            {
                // A death flag of 1 on the row in effect kills the owner outright when the buff
                // runs out, before the caches and callback are updated.
                Owner.SetCurHP( 0 );
            }

            mByImmunities[(int)DebuffType.Freezing] = CheckFreezing();
            mByImmunities[(int)DebuffType.Modification] = CheckModification();
            mByImmunities[(int)DebuffType.Oppression] = CheckOppression();
            mByImmunities[(int)DebuffType.Bind] = CheckBind();
            mByImmunities[(int)DebuffType.Fear] = CheckFear();
            mByImmunities[(int)DebuffType.Stun] = CheckStun();
            mByImmunities[(int)DebuffType.BanAttack] = CheckBanAttack();
            mByImmunities[(int)DebuffType.ImmunityDebuffStat] = CheckDebuffStat();

            mMoveSpeed = CheckMoveSpeed();
            mRangeDmgReduce = CheckRangeDmgReduce();

            mAreaType = CheckBaseSkillAreaType();
            mAtkHitArea = CheckBaseSkillHitArea();
            mAtkDistance = CheckBaseSkillDistance();
            mTargetCount = CheckBaseSkillHitCount();

            if ( Owner != null )
            {
                Owner.OnDelSkillBuff( kInfo );
            }

            return true;
        }

        return false;
    }

    /// <summary>
    /// Removes the first active skill buff with this index and rebuilds the caches. Returns false
    /// when none matches; entries in the trigger list are not searched.
    /// </summary>
    public bool DoRemoveSkillBuff( int iIndex )
    {
        SkillBuffActive kSB = GetSkillBuff( iIndex );
        if ( kSB == null )
        {
            return false;
        }

        SkillBuffList.Remove( kSB );

        mByImmunities[(int)DebuffType.Freezing] = CheckFreezing();
        mByImmunities[(int)DebuffType.Modification] = CheckModification();
        mByImmunities[(int)DebuffType.Oppression] = CheckOppression();
        mByImmunities[(int)DebuffType.Bind] = CheckBind();
        mByImmunities[(int)DebuffType.Fear] = CheckFear();
        mByImmunities[(int)DebuffType.Stun] = CheckStun();
        mByImmunities[(int)DebuffType.BanAttack] = CheckBanAttack();
        mByImmunities[(int)DebuffType.ImmunityDebuffStat] = CheckDebuffStat();

        mMoveSpeed = CheckMoveSpeed();
        mRangeDmgReduce = CheckRangeDmgReduce();

        mAreaType = CheckBaseSkillAreaType();
        mAtkHitArea = CheckBaseSkillHitArea();
        mAtkDistance = CheckBaseSkillDistance();
        mTargetCount = CheckBaseSkillHitCount();

        if ( Owner != null )
        {
            Owner.OnDelSkillBuff( kSB );
        }
        return true;
    }

    /// <summary>
    /// Does work only for buffs with a positive target-side duration. On the giver's own entry it
    /// asks EntityMaster to check the aura around the owner. On a receiver's entry marked
    /// IsEraseByDistance, it ends the buff by setting RemainSec to 0.
    /// </summary>
    void Check_AuraSkillBuff( SkillBuffActive kInfo, float DeltaTime )
    {
        if ( kInfo.TargetInfo.ContinueTime > 0.0f )
        {
            if ( kInfo.IsOwner )
            {
                EntityMaster.Instance.CheckAuraSkillBuff( Owner, kInfo );
            }
            else
            {
                // Skips entries that have already expired and permanent ones (RemainSec -1), since
                // only a positive remaining time can be cut short.
                if ( kInfo.RemainSec.get() > 0.0f && kInfo.TargetInfo.IsEraseByDistance > 0 )
                {
                    EntitySystem.Entity kGiver = EntityMaster.Instance.GetEntityByDBKey( kInfo.GiverIndex.get() );
                    if ( kGiver == null || !kGiver.IsAlive() )
                    {
                        kInfo.RemainSec.set( 0.0f );
                        return;
                    }
                    // Leaving the giver's skill buff area ends the buff in the same way as the
                    // giver's death.
                    if ( !kGiver.IsSkillBuffArea( kInfo.Index.get(), Owner ) )
                    {
                        kInfo.RemainSec.set( 0.0f );
                        return;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Linear search that returns the first match. With mBuffOverlap several entries can share an
    /// index, and only the earliest is returned.
    /// </summary>
    public BuffActive GetBuff( int iBuffIndex )
    {
        for ( int i = 0; i < BuffList.Count; ++i )
        {
            BuffActive kInfo = BuffList[i];
            if ( kInfo.Index.get() == iBuffIndex )
                return kInfo;
        }

        return null;
    }

    /// <summary>
    /// Searches only active skill buffs; use GetTriggerSkillBuff for parked entries.
    /// </summary>
    public SkillBuffActive GetSkillBuff( int iSkillBuffIndex )
    {
        for ( int i = 0; i < SkillBuffList.Count; ++i )
        {
            SkillBuffActive kInfo = SkillBuffList[i];
            if ( kInfo.Index.get() == iSkillBuffIndex )
                return kInfo;
        }

        return null;
    }

    /// <summary>
    /// Group 0 means ungrouped and is always allowed. Otherwise any active skill buff whose
    /// target-side row is in the same group with equal or higher priority blocks the add. Example:
    /// an active priority 3 blocks a new 3 or 2, but lets a new 4 through.
    /// </summary>
    public bool IsEnableToAddSkillBuff( int iGroupNumber , int iGroupPriority )
    {
        if ( iGroupNumber == 0 )
        {
            return true;
        }

        for ( int i = 0; i < SkillBuffList.Count; ++i )
        {
            SkillBuffActive kInfo = SkillBuffList[i];

            // Reads TargetInfo for every entry, including self-cast ones.
            if ( kInfo.TargetInfo.GroupNumber != iGroupNumber )
                continue;

            if ( kInfo.TargetInfo.GroupPriority >= iGroupPriority )
                return false;
        }
        return true;
    }

    /// <summary>
    /// Linear search of the parked list only; returns null when the index is not parked.
    /// </summary>
    public SkillBuffActive GetTriggerSkillBuff( int iSkillBuffIndex )
    {
        for( int i = 0; i < TriggerSkillBuffList.Count; ++i )
        {
            SkillBuffActive kInfo = TriggerSkillBuffList[i];
            if( kInfo.Index.get() == iSkillBuffIndex )
                return kInfo;
        }

        return null;
    }

    /// <summary>
    /// Adds or refreshes a table buff. A new entry loads its rows, decides whether it applies to
    /// the owner, sets its attack attribute, timers and target indexes, then refreshes the cached
    /// stats and notifies the owner. An existing entry with the same index only has its duration
    /// reset. Returns null for an index of 0 or below.
    /// </summary>
    public BuffActive AddBuff( int iGiverIndex , int iBuffIndex , int iRemainSec , int iAuraParent = 0 )
    {
        if ( iBuffIndex <= 0 )
        {
            return null;
        }

        // 동일한 Buff는 없다.
        BuffActive kInfo = GetBuff( iBuffIndex );

        // Overlap mode ignores any existing entry, so every call creates a new one.
        if ( mBuffOverlap )
            kInfo = null;

        if ( kInfo == null )
        {
            kInfo = new BuffActive();

            kInfo.GiverIndex.set( iGiverIndex );
            kInfo.Index.set( iBuffIndex );
            kInfo.AuraParentBuffIdx.set( iAuraParent );

            // Loads all four table rows for this index; BattleStat's HP-recovery interval is read
            // unconditionally further down.
            kInfo.BaseInfo = TableManager.GetBuffBase( iBuffIndex );
            kInfo.BattleStat = TableManager.GetBuffBattle( iBuffIndex );
            kInfo.TownStat = TableManager.GetBuffTown( iBuffIndex );
            kInfo.BuffRange = TableManager.GetBuffRange( iBuffIndex );
            // The AttackTarget text must name an ATTACK_TARGET member, or Enum.Parse throws.
            kInfo.AtkTarget = ( ATTACK_TARGET )System.Enum.Parse( typeof( ATTACK_TARGET ) , kInfo.BuffRange.AttackTarget );

            // A self-given buff applies only if the owner stands inside its own buff area. A buff
            // from another entity always applies.
            kInfo.ApplySelf = true;
            if ( Owner != null )
            {
                if ( iGiverIndex == Owner.UniqueKey )
                {
                    if ( !Owner.IsInsideBuffArea( kInfo, Owner ) )
                    {
                        kInfo.ApplySelf = false;
                    }
                }
            }

            // Only the exact strings Physical and Magical change the attack attribute; any other
            // value leaves None, so GetAttackAttribute skips this buff.
            if ( kInfo.BattleStat != null && kInfo.BattleStat.ChangeAttribute.CompareTo( "Physical" ) == 0 )
            {
                kInfo.Attribute = AttackAttrType.Physical;
            }
            else if ( kInfo.BattleStat != null && kInfo.BattleStat.ChangeAttribute.CompareTo( "Magical" ) == 0 )
            {
                kInfo.Attribute = AttackAttrType.Magical;
            }
            else
            {
                kInfo.Attribute = AttackAttrType.None;
            }

            // The first recovery happens one full interval after the add, not immediately.
            kInfo.HPRecovery_Interval.set( kInfo.BattleStat.HPRecoveryInterval );
            
            // Zero means "use the table duration". Example: iRemainSec 0 with BuffTime 10 gives 10
            // s, while iRemainSec 5 gives 5 s.
            if ( iRemainSec != 0 )
            {
                kInfo.RemainSec.set( iRemainSec );
            }
            else
            {
                kInfo.RemainSec.set( kInfo.BaseInfo.BuffTime );
            }

	        // mBuffOverlap의 관한 것은 MainBuffManager에 중복 오라가 있을 수 없고,
            // MonsterBuffManager에는 같은 오라에 의한 중복 버프가 있을 수 있다는 뜻입니다.
            if ( Owner != null && iGiverIndex == Owner.UniqueKey && !mBuffOverlap)
            {                
                // A self-given buff first removes every buff and skill buff in its group, with
                // priority 0 meaning any priority. The new entry is not in BuffList yet, so it
                // survives this clearing.
                DelBuffByGroupNumber( kInfo.BaseInfo.GroupNumber , 0 );
            }
   
            // Appends to the entry's list of target indexes.
            CalculateTargetIndexes(ref kInfo.TargetIndexses, kInfo.BuffRange.TargetEntityIndexes);

            // Added after the group clearing so it is counted in the sums below.
            BuffList.Add( kInfo );

            // Debuff states are not touched, because they are built only from skill buffs.
            mMoveSpeed = CheckMoveSpeed();
            mRangeDmgReduce = CheckRangeDmgReduce();

            mAreaType = CheckBaseSkillAreaType();
            mAtkHitArea = CheckBaseSkillHitArea();
            mAtkDistance = CheckBaseSkillDistance();
            mTargetCount = CheckBaseSkillHitCount();

            if ( Owner != null )
            {
                Owner.OnAddBuff( kInfo );
            }
        }
        else // 동일 Buff 중첩 없음.
        {
            // A refresh only resets the timer; the giver, rows and ApplySelf of the existing entry
            // stay unchanged.
            if ( iRemainSec != 0 )
            {
                kInfo.RemainSec.set( iRemainSec );
            }
            else
            {
                kInfo.RemainSec.set( kInfo.BaseInfo.BuffTime );
            }
        }
        
        return kInfo;
    }

    /// <summary>
    /// Parks a conditional skill buff as an owner-side entry without applying any of its effects.
    /// Repeating an index that is already parked returns the existing entry unchanged. No immunity
    /// or group checks happen here; they are skipped on activation as well.
    /// </summary>
    public SkillBuffActive AddTriggerSkillBuff( long iGiverIndex, int iSkillIndex, int iAuraParent = 0, GameObject Prefab_Modification = null )
    {
        SkillBuffActive kInfo = GetTriggerSkillBuff( iSkillIndex );
        if( kInfo == null )
        {
            kInfo = new SkillBuffActive();

            kInfo.GiverIndex.set( iGiverIndex );
            kInfo.Index.set( iSkillIndex );
            kInfo.AuraParentSkillIdx.set( iAuraParent );

            // Loads the same table rows as AddSkillBuff, so an activated entry can be read like
            // any other skill buff.
            kInfo.SkillBase = TableManager.GetSkillBase( iSkillIndex );
            kInfo.SkillDamage = TableManager.GetSkillDamage( iSkillIndex );
            kInfo.SkillRange = TableManager.GetSkillRange( iSkillIndex );

            kInfo.OwnerInfo = TableManager.GetSkillOwnerBuff( iSkillIndex );
            kInfo.TargetInfo = TableManager.GetSkillTargetBuff( iSkillIndex );
            kInfo.SkillConditionalInfo = TableManager.GetConditionalInfo( iSkillIndex );
            kInfo.AtkTarget = ( ATTACK_TARGET )System.Enum.Parse( typeof( ATTACK_TARGET ), kInfo.SkillRange.TargetType );
            kInfo.SkillAreaType = ( SKILL_AREA_TYPE )System.Enum.Parse( typeof( SKILL_AREA_TYPE ), kInfo.SkillRange.SkillAreaType );
            kInfo.Prefab_Modification = Prefab_Modification;
            kInfo.SkillType = ( WD_Define.SKILL_TYPE )System.Enum.Parse( typeof( WD_Define.SKILL_TYPE ), kInfo.SkillBase.SkillType );

            // Owner-side entries always read OwnerInfo in every query after activation.
            kInfo.ApplySelf = true;
            kInfo.IsOwner = true;
            kInfo.HPRecovery_Interval.set( kInfo.OwnerInfo.ActionTime );
            // This value is overwritten again when LogicUpdate activates the entry, so it matters
            // only for debug strings while parked.
            kInfo.RemainSec.set( kInfo.OwnerInfo.ContinueTime );

            if ( kInfo.OwnerInfo.ChangeAttribute.CompareTo( "Physical" ) == 0 )
            {
                kInfo.Attribute = AttackAttrType.Physical;
            }
            else if ( kInfo.OwnerInfo.ChangeAttribute.CompareTo( "Magical" ) == 0 )
            {
                kInfo.Attribute = AttackAttrType.Magical;
            }

            // Area type strings of length 2 or less are treated as unset and map to SA_MAX; longer
            // strings must parse as SKILL_AREA_TYPE.
            if ( kInfo.OwnerInfo.SkillAreaType.Length > 2 )
            {
                kInfo.SkillOwnerBuffAreaType = ( SKILL_AREA_TYPE )System.Enum.Parse( typeof( SKILL_AREA_TYPE ), kInfo.OwnerInfo.SkillAreaType );
            }
            else
            {
                kInfo.SkillOwnerBuffAreaType = SKILL_AREA_TYPE.SA_MAX;
            }

            if ( kInfo.TargetInfo.SkillAreaType.Length > 2 )
            {
                kInfo.SkillTargetBuffAreaType = ( SKILL_AREA_TYPE )System.Enum.Parse( typeof( SKILL_AREA_TYPE ), kInfo.TargetInfo.SkillAreaType );
            }
            else
            {
                kInfo.SkillTargetBuffAreaType = SKILL_AREA_TYPE.SA_MAX;
            }

            CalculateTargetIndexes( ref kInfo.TargetIndexses, kInfo.SkillRange.TargetEntityIndexes );

            // Stays parked until LogicUpdate's trigger loop finds its HP condition met.
            TriggerSkillBuffList.Add( kInfo );
        }

        return kInfo;
    }

    /// <summary>
    /// Removes every non-passive active skill buff whose row flags this debuff with 1. It walks
    /// backwards so removals do not skip entries. The owner is notified before the caches are
    /// rebuilt, so anything it reads back during the callback still holds the old values.
    /// </summary>
    void ClearDebuffByType( DebuffType eType )
    {
        for ( int i = SkillBuffList.Count - 1; i >= 0; --i )
        {
            SkillBuffActive kInfo = SkillBuffList[i];
            if ( kInfo == null )
                continue;
            if ( kInfo.IsPassive == true )
            {
                continue;
            }

            // Passive entries were already skipped above and IsDebuffType also rejects them, so
            // passives are never cleared here.
            bool bRes = IsDebuffType( kInfo, eType );
            if ( bRes )
            {
                SkillBuffList.Remove( kInfo );

                if ( Owner != null )
                {
                    Owner.OnDelSkillBuff( kInfo );
                }

                // Caches are rebuilt after each removal, not once at the end, so each pass sees a
                // consistent state.
                mByImmunities[(int)DebuffType.Freezing] = CheckFreezing();
                mByImmunities[(int)DebuffType.Modification] = CheckModification();
                mByImmunities[(int)DebuffType.Oppression] = CheckOppression();
                mByImmunities[(int)DebuffType.Bind] = CheckBind();
                mByImmunities[(int)DebuffType.Fear] = CheckFear();
                mByImmunities[(int)DebuffType.Stun] = CheckStun();
                mByImmunities[(int)DebuffType.BanAttack] = CheckBanAttack();
                mByImmunities[(int)DebuffType.ImmunityDebuffStat] = CheckDebuffStat();

                mMoveSpeed = CheckMoveSpeed();
                mRangeDmgReduce = CheckRangeDmgReduce();

                mAreaType = CheckBaseSkillAreaType();
                mAtkHitArea = CheckBaseSkillHitArea();
                mAtkDistance = CheckBaseSkillDistance();
                mTargetCount = CheckBaseSkillHitCount();
            }
        }
        return;
    }

    /// <summary>
    /// True only when the row in effect (OwnerInfo for owner entries, TargetInfo otherwise) has the
    /// flag for eType equal to 1. A value of 2 on that row is an immunity and does not count as the
    /// debuff.
    /// </summary>
    bool IsDebuffType( SkillBuffActive kActive, DebuffType eType )
    {
        if ( kActive.IsPassive == true ){
            return false;
        }

        // Owner-side and target-side branches check the same flags; only the row they read
        // differs.
        if ( kActive.IsOwner == true )
        {
            if ( kActive.OwnerInfo.Stun == 1
                && eType == DebuffType.Stun )
            {
                return true;
            }
            if ( kActive.OwnerInfo.Oppression == 1
                && eType == DebuffType.Oppression )
            {
                return true;
            }
            if ( kActive.OwnerInfo.Fear == 1
                && eType == DebuffType.Fear )
            {
                return true;
            }
            if ( kActive.OwnerInfo.Modification == 1
                && eType == DebuffType.Modification )
            {
                return true;
            }
            if ( kActive.OwnerInfo.BanAttack == 1
                && eType == DebuffType.BanAttack )
            {
                return true;
            }
            if ( kActive.OwnerInfo.Freezing == 1
                && eType == DebuffType.Freezing )
            {
                return true;
            }
            if ( kActive.OwnerInfo.Immunity_DebuffStat == 1
                && eType == DebuffType.ImmunityDebuffStat )
            {
                return true;
            }
        }
        else
        {
            if ( kActive.TargetInfo.Stun == 1
                && eType == DebuffType.Stun )
            {
                return true;
            }
            if ( kActive.TargetInfo.Oppression == 1
                && eType == DebuffType.Oppression )
            {
                return true;
            }
            if ( kActive.TargetInfo.Fear == 1
                && eType == DebuffType.Fear )
            {
                return true;
            }
            if ( kActive.TargetInfo.Modification == 1
                && eType == DebuffType.Modification )
            {
                return true;
            }
            if ( kActive.TargetInfo.BanAttack == 1
                && eType == DebuffType.BanAttack )
            {
                return true;
            }
            if ( kActive.TargetInfo.Freezing == 1
                && eType == DebuffType.Freezing )
            {
                return true;
            }
            if ( kActive.TargetInfo.Immunity_DebuffStat == 1
                && eType == DebuffType.ImmunityDebuffStat )
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// True when any active skill buff was marked invincible when it was added. AddSkillBuff marks
    /// an entry when both physical and magic reduction on its row are 1.0 or more.
    /// </summary>
    public bool IsInvincible()
    {
        for ( int i = SkillBuffList.Count - 1; i >= 0; --i )
        {
            SkillBuffActive kInfo = SkillBuffList[i];

            if ( kInfo == null )
            {
                continue;
            }

            if ( kInfo.IsInvincible )
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Fills a scratch array with the incoming skill's debuff flags from the row that will apply.
    /// The array is zeroed first so the slots it does not set read as 0.
    /// </summary>
    void MakeImmunityInfo( bool bIsOwner, ref byte[] byImmunities, TBL.WD_Skill.SkillOwnerBuff.Values kOwnerBuff, TBL.WD_Skill.SkillTargetBuff.Values kTargetBuff )
    {
        for ( int i = 0; i < byImmunities.Length; i++ )
            byImmunities[i] = 0;

        if ( bIsOwner )
        {
            byImmunities[(int)DebuffType.Stun] = kOwnerBuff.Stun;
            byImmunities[(int)DebuffType.Oppression] = kOwnerBuff.Oppression;
            byImmunities[(int)DebuffType.Bind] = kOwnerBuff.Bind;
            byImmunities[(int)DebuffType.Fear] = kOwnerBuff.Fear;
            byImmunities[(int)DebuffType.Modification] = kOwnerBuff.Modification;
            byImmunities[(int)DebuffType.BanAttack] = kOwnerBuff.BanAttack;
            byImmunities[(int)DebuffType.Freezing] = kOwnerBuff.Freezing;
            byImmunities[(int)DebuffType.ImmunityDebuffStat] = kOwnerBuff.Immunity_DebuffStat;
        }
        else
        {
            byImmunities[(int)DebuffType.Stun] = kTargetBuff.Stun;
            byImmunities[(int)DebuffType.Oppression] = kTargetBuff.Oppression;
            byImmunities[(int)DebuffType.Bind] = kTargetBuff.Bind;
            byImmunities[(int)DebuffType.Fear] = kTargetBuff.Fear;
            byImmunities[(int)DebuffType.Modification] = kTargetBuff.Modification;
            byImmunities[(int)DebuffType.BanAttack] = kTargetBuff.BanAttack;
            byImmunities[(int)DebuffType.Freezing] = kTargetBuff.Freezing;
            byImmunities[(int)DebuffType.ImmunityDebuffStat] = kTargetBuff.Immunity_DebuffStat;
        }
    }

    /// <summary>
    /// Compares each incoming flag with the current state. A flag of 1 against a current 2 rejects
    /// the whole skill buff and shows an immunity notice. A flag of 2, a new immunity, clears
    /// existing non-passive skill buffs of that type. Types are scanned in enum order from Stun and
    /// the scan stops at the first rejection, so clears for earlier types may already have
    /// happened.
    /// </summary>
    bool CheckSkillImmunity( bool bIsOwner, int iSkillIndex, TBL.WD_Skill.SkillOwnerBuff.Values kOwnerBuff, TBL.WD_Skill.SkillTargetBuff.Values kTargetBuff )
    {
        byte[] byImmunities = new byte[9];
        MakeImmunityInfo( bIsOwner, ref byImmunities, kOwnerBuff, kTargetBuff );

        // Covers every slot between Stun and ImmunityDebuffStat in enum order.
        for ( int i = (int)DebuffType.Stun; i <= (int)DebuffType.ImmunityDebuffStat; i++ )
        {
            if ( byImmunities[i] == 0 )
                continue;
            
            // Only a plain debuff (1) is blocked by an immunity (2). An incoming 2 against a
            // current 2 is allowed, and so is an incoming 1 against a current 1.
            if ( byImmunities[i] == 1 && mByImmunities[i] == 2 )
            {
                // Example: the same Stun immunity hit at 1.0 s and at 2.5 s shows one notice; a
                // Fear immunity at 2.5 s shows anyway because the type changed.
                if ( ( Time.time - mPrevImmunNoticeTime ) > 3.0f || mPrevImmunType != (DebuffType)i )
                {
                    BattleDebugger.Instance.AddImmunity( Owner.GetTopPosition(), (DebuffType)i );
                    mPrevImmunNoticeTime = Time.time;
                    mPrevImmunType = (DebuffType)i;
                }
                return true; // do not add skillbuff
            }
            else
            if ( byImmunities[i] == 2 )
            {
                // The removal happens before the new immunity is written into mByImmunities by
                // AddSkillBuff.
                ClearDebuffByType( (DebuffType)i );
            }
        }
        return false;
    }

    /// <summary>
    /// Adds or refreshes an active skill buff. The immunity check runs first. A new entry then
    /// loads its tables, picks the owner or target side, merges its debuff flags into mByImmunities
    /// without overriding existing immunities, adds its move speed and range reduction, and
    /// notifies the owner. An existing entry with the same index only has its duration reset.
    /// Returns null for an index of 0 or below, on an immunity rejection, or when group priority
    /// blocks a target-side add.
    /// </summary>
    public SkillBuffActive AddSkillBuff( long iGiverIndex, int iSkillIndex, int iAuraParent = 0, GameObject Prefab_Modification = null, bool bIsForGlobalBuffManager = false)
    {
        if (iSkillIndex <= 0)
        {
            return null;
        }

        // A self-cast is recognised only when the owner has a positive key equal to the giver key.
        bool bIsOwner = false;
        if ( Owner != null && Owner.UniqueKey > 0 
        && iGiverIndex == Owner.UniqueKey ) // 대상이 자신인 경우
            bIsOwner = true;

        TBL.WD_Skill.SkillOwnerBuff.Values kOwnerBuff = TableManager.GetSkillOwnerBuff( iSkillIndex );
        TBL.WD_Skill.SkillTargetBuff.Values kTargetBuff = TableManager.GetSkillTargetBuff( iSkillIndex );

        // Runs before the duplicate lookup, so refreshing an existing buff can also be rejected,
        // and can clear other debuffs.
        if ( CheckSkillImmunity( bIsOwner, iSkillIndex, kOwnerBuff, kTargetBuff ) )
            return null;

        // 동일한 SkillBuff는 없다.
        SkillBuffActive kInfo = GetSkillBuff(iSkillIndex);

        // Overlap mode always creates a new entry.
        if ( mBuffOverlap )
            kInfo = null;

        if (kInfo == null)
        {            
            kInfo = new SkillBuffActive();

            kInfo.GiverIndex.set( iGiverIndex );
            kInfo.Index.set(iSkillIndex);
            kInfo.AuraParentSkillIdx.set(iAuraParent);

            kInfo.SkillBase = TableManager.GetSkillBase(iSkillIndex);
            kInfo.SkillDamage = TableManager.GetSkillDamage(iSkillIndex);
            kInfo.SkillRange = TableManager.GetSkillRange(iSkillIndex);
            kInfo.OwnerInfo = kOwnerBuff;
            kInfo.TargetInfo = kTargetBuff;
            kInfo.SkillConditionalInfo = TableManager.GetConditionalInfo(iSkillIndex);
            kInfo.AtkTarget = (ATTACK_TARGET)System.Enum.Parse(typeof(ATTACK_TARGET), kInfo.SkillRange.TargetType);
            kInfo.SkillAreaType = (SKILL_AREA_TYPE)System.Enum.Parse(typeof(SKILL_AREA_TYPE), kInfo.SkillRange.SkillAreaType);
            kInfo.Prefab_Modification = Prefab_Modification;
            kInfo.SkillType = (WD_Define.SKILL_TYPE)System.Enum.Parse(typeof(WD_Define.SKILL_TYPE), kInfo.SkillBase.SkillType);

            // Starts as applied; only the owner-side branch below can switch it off.
            kInfo.ApplySelf = true;

            if ( kInfo.OwnerInfo.SkillAreaType.Length > 2 )
            {
                kInfo.SkillOwnerBuffAreaType = ( SKILL_AREA_TYPE )System.Enum.Parse( typeof( SKILL_AREA_TYPE ), kInfo.OwnerInfo.SkillAreaType );
            }
            else
            {
                kInfo.SkillOwnerBuffAreaType = SKILL_AREA_TYPE.SA_MAX;
            }

            if ( kInfo.TargetInfo.SkillAreaType.Length > 2 )
            {
                kInfo.SkillTargetBuffAreaType = ( SKILL_AREA_TYPE )System.Enum.Parse( typeof( SKILL_AREA_TYPE ), kInfo.TargetInfo.SkillAreaType );
            }
            else
            {
                kInfo.SkillTargetBuffAreaType = SKILL_AREA_TYPE.SA_MAX;
            }

            // Appends to the entry's list of target indexes.
            CalculateTargetIndexes(ref kInfo.TargetIndexses, kInfo.SkillRange.TargetEntityIndexes);

            // Decides which row the entry will use: true selects OwnerInfo, false selects
            // TargetInfo.
            bool bPositive = false;
            if (Owner != null && Owner.UniqueKey > 0)
            {
                if (iGiverIndex == Owner.UniqueKey)
                {
                    bPositive = true;
                }
            }

            // 버프 기반 패시브면 시전자의 버프 수치를 시전자에게 적용시키지 말자. 이 경우, Owner 효과는 드라이어드 Owner에게만 들어간다.
            if(kInfo.SkillType == WD_Define.SKILL_TYPE.ST_BATTLE_PASSIVE ) // 패시브 스킬이면 무조건 OwnerInfo 기준으로 일단 적용시키자.
            {
                // Battle passives keep the value computed above, so a self-cast passive always
                // uses OwnerInfo.
                ;
            }
            else 
            if ( bPositive )
            {
                // Example: owner duration 0 and target duration 5 make a self-cast use the
                // TargetInfo side, including its group priority check.
                if (kInfo.OwnerInfo.ContinueTime <= 0.0f 
                    && kInfo.TargetInfo.ContinueTime > 0.0f )//시전자에게 continue 시간으로는 target 속성이 적용안된다.
                {
                    bPositive = false;
                }
            }
                     


            DebuffType eAddDebuff = DebuffType.None;

            if ( bPositive )
            {   // 시전자
                if (Owner != null)
                {
                    if (iGiverIndex == Owner.UniqueKey)
                    {
                        // A self-cast applies to the caster only when the caster is inside its own
                        // skill buff area.
                        if (!Owner.IsInsideSkillBuffArea(kInfo, Owner))
                        {
                            kInfo.ApplySelf = false;
                        }
                    }
                }


                // A positive owner duration overrides the area check and always applies to the
                // caster.
                if ( kInfo.OwnerInfo.ContinueTime > 0f )
                {
                    kInfo.ApplySelf = true;
                }

                kInfo.IsOwner = true;

                // Both timers come from the owner row, so the first HP effect happens one
                // ActionTime after the add.
                kInfo.HPRecovery_Interval.set( kInfo.OwnerInfo.ActionTime );
                kInfo.RemainSec.set( kInfo.OwnerInfo.ContinueTime );

                if ( kInfo.OwnerInfo.ChangeAttribute.CompareTo( "Physical" ) == 0 )
                {
                    kInfo.Attribute = AttackAttrType.Physical;
                }
                else if ( kInfo.OwnerInfo.ChangeAttribute.CompareTo( "Magical" ) == 0 )
                {
                    kInfo.Attribute = AttackAttrType.Magical;
                }

                // Priority 0 clears the whole group regardless of priority. The new entry is not
                // in the list yet, so it survives.
                if ( !mBuffOverlap )
                	DelBuffByGroupNumber( kInfo.OwnerInfo.GroupNumber, 0 );

                // Change System Debuff
                // 이미 Debuff에 걸린 경우, 새로 추가하려는 DeBuff가 동종이면 무시한다.
                // 이종인 경우, 기존 Debuff를 Clear하고 새 Debuff를 추가한다.
                if ( mByImmunities[(int)DebuffType.Fear] != 2 )
                {
                    // Each state takes the incoming flag when it is positive, otherwise it keeps
                    // its current value, so a 0 never clears an existing 1 and an incoming 2 sets
                    // an immunity. When the slot is already 2 it stays 2, and eAddDebuff records
                    // the type that was blocked. If several are blocked, the last one checked is
                    // kept.
                    mByImmunities[(int)DebuffType.Fear] = kInfo.OwnerInfo.Fear > 0 ? kInfo.OwnerInfo.Fear : mByImmunities[(int)DebuffType.Fear];
                }
                else
                {
                    if ( kInfo.OwnerInfo.Fear > 0 )
                        eAddDebuff = DebuffType.Fear;
                }
                if ( mByImmunities[(int)DebuffType.Modification] != 2 )
                {
                    mByImmunities[(int)DebuffType.Modification] = kInfo.OwnerInfo.Modification > 0 ? kInfo.OwnerInfo.Modification : mByImmunities[(int)DebuffType.Modification];
                }
                else
                {
                    if ( kInfo.OwnerInfo.Modification > 0 )
                        eAddDebuff = DebuffType.Modification;
                }
                if ( mByImmunities[(int)DebuffType.Freezing] != 2 )
                {
                    mByImmunities[(int)DebuffType.Freezing] = kInfo.OwnerInfo.Freezing > 0 ? kInfo.OwnerInfo.Freezing : mByImmunities[(int)DebuffType.Freezing];
                }
                else
                {
                    if ( kInfo.OwnerInfo.Freezing > 0 )
                        eAddDebuff = DebuffType.Freezing;
                }
                if ( mByImmunities[(int)DebuffType.Oppression] != 2 )
                {
                    mByImmunities[(int)DebuffType.Oppression] = kInfo.OwnerInfo.Oppression > 0 ? kInfo.OwnerInfo.Oppression : mByImmunities[(int)DebuffType.Oppression];
                }
                else
                {
                    if ( kInfo.OwnerInfo.Oppression > 0 )
                        eAddDebuff = DebuffType.Oppression;
                }
                if ( mByImmunities[(int)DebuffType.Bind] != 2 )
                {
                    mByImmunities[(int)DebuffType.Bind] = kInfo.OwnerInfo.Bind > 0 ? kInfo.OwnerInfo.Bind : mByImmunities[(int)DebuffType.Bind];
                }
                else
                {
                    if ( kInfo.OwnerInfo.Bind > 0 )
                        eAddDebuff = DebuffType.Bind;
                }
                if ( mByImmunities[(int)DebuffType.Stun] != 2 )
                {
                    mByImmunities[(int)DebuffType.Stun] = kInfo.OwnerInfo.Stun > 0 ? kInfo.OwnerInfo.Stun : mByImmunities[(int)DebuffType.Stun];
                }
                else
                {
                    if ( kInfo.OwnerInfo.Stun > 0 )
                        eAddDebuff = DebuffType.Stun;
                }
                if ( mByImmunities[(int)DebuffType.BanAttack] != 2 )
                {
                    mByImmunities[(int)DebuffType.BanAttack] = kInfo.OwnerInfo.BanAttack > 0 ? kInfo.OwnerInfo.BanAttack : mByImmunities[(int)DebuffType.BanAttack];
                }
                else
                {
                    if ( kInfo.OwnerInfo.BanAttack > 0 )
                        eAddDebuff = DebuffType.BanAttack;
                }
                if ( mByImmunities[(int)DebuffType.ImmunityDebuffStat] != 2 )
                {
                    mByImmunities[(int)DebuffType.ImmunityDebuffStat] = kInfo.OwnerInfo.Immunity_DebuffStat > 0 ? kInfo.OwnerInfo.Immunity_DebuffStat : mByImmunities[(int)DebuffType.ImmunityDebuffStat];
                }
                else
                {
                    if ( kInfo.OwnerInfo.Immunity_DebuffStat > 0 )
                        eAddDebuff = DebuffType.ImmunityDebuffStat;
                }

                // Adds to the cached totals instead of recomputing them, so the -0.999 floor in
                // CheckMoveSpeed is applied only at the next recompute.
                mMoveSpeed += kInfo.OwnerInfo.Stat_Move;
                mRangeDmgReduce += kInfo.OwnerInfo.Buff_RangeDmgReduce;

                // Invincibility needs both reductions at 1.0 or more. Example: 1.0 and 0.9 leaves
                // the entry vulnerable.
                if ( kInfo.OwnerInfo.Buff_Reduce >= 1.0f && kInfo.OwnerInfo.Buff_MagicReduce >= 1.0f )
                    kInfo.IsInvincible = true;
                else
                    kInfo.IsInvincible = false;
            }
            else
            {
                // Global buff managers skip the group priority check; all others return null when
                // an equal or higher priority member of the group is active.
                if (!bIsForGlobalBuffManager && !IsEnableToAddSkillBuff( kTargetBuff.GroupNumber, kTargetBuff.GroupPriority ))
                    return null;

                // The target side uses the same invincibility rule as the owner side, but reads
                // TargetInfo.
                if ( kInfo.TargetInfo.Buff_Reduce >= 1.0f && kInfo.TargetInfo.Buff_MagicReduce >= 1.0f )
                    kInfo.IsInvincible = true;
                else
                    kInfo.IsInvincible = false;

                kInfo.IsOwner = false;

                // Both timers come from the target row.
                kInfo.HPRecovery_Interval.set( kInfo.TargetInfo.ActionTime );
                kInfo.RemainSec.set( kInfo.TargetInfo.ContinueTime );

                if ( kInfo.TargetInfo.ChangeAttribute.CompareTo( "Physical" ) == 0 )
                {
                    kInfo.Attribute = AttackAttrType.Physical;
                }
                else if ( kInfo.TargetInfo.ChangeAttribute.CompareTo( "Magical" ) == 0 )
                {
                    kInfo.Attribute = AttackAttrType.Magical;
                }

                // Removes lower-priority target-side members of the group. Owner-side members and
                // regular buffs in the same group are removed regardless of priority.
                if ( !mBuffOverlap )
                    DelBuffByGroupNumber( kInfo.TargetInfo.GroupNumber, kInfo.TargetInfo.GroupPriority );

                // Change System Debuff
                if ( mByImmunities[(int)DebuffType.Fear] != 2 )
                {
                    // Same merge rule as on the owner side, applied in a different slot order. The
                    // order only changes which blocked type ends up in eAddDebuff.
                    mByImmunities[(int)DebuffType.Fear] = kInfo.TargetInfo.Fear > 0 ? kInfo.TargetInfo.Fear : mByImmunities[(int)DebuffType.Fear];
                }
                else
                {
                    if ( kInfo.TargetInfo.Fear > 0 )
                        eAddDebuff = DebuffType.Fear;
                }
                if ( mByImmunities[(int)DebuffType.Modification] != 2 )
                {
                    mByImmunities[(int)DebuffType.Modification] = kInfo.TargetInfo.Modification > 0 ? kInfo.TargetInfo.Modification : mByImmunities[(int)DebuffType.Modification];
                }
                else
                {
                    if ( kInfo.TargetInfo.Modification > 0 )
                        eAddDebuff = DebuffType.Modification;
                }
                if ( mByImmunities[(int)DebuffType.Stun] != 2 )
                {
                    mByImmunities[(int)DebuffType.Stun] = kInfo.TargetInfo.Stun > 0 ? kInfo.TargetInfo.Stun : mByImmunities[(int)DebuffType.Stun];
                }
                else
                {
                    if ( kInfo.TargetInfo.Stun > 0 )
                        eAddDebuff = DebuffType.Stun;
                }
                if ( mByImmunities[(int)DebuffType.Bind] != 2 )
                {
                    mByImmunities[(int)DebuffType.Bind] = kInfo.TargetInfo.Bind > 0 ? kInfo.TargetInfo.Bind : mByImmunities[(int)DebuffType.Bind];
                }
                else
                {
                    if ( kInfo.TargetInfo.Bind > 0 )
                        eAddDebuff = DebuffType.Bind;
                }
                if ( mByImmunities[(int)DebuffType.BanAttack] != 2 )
                {
                    mByImmunities[(int)DebuffType.BanAttack] = kInfo.TargetInfo.BanAttack > 0 ? kInfo.TargetInfo.BanAttack : mByImmunities[(int)DebuffType.BanAttack];
                }
                else
                {
                    if ( kInfo.TargetInfo.BanAttack > 0 )
                        eAddDebuff = DebuffType.BanAttack;
                }
                if ( mByImmunities[(int)DebuffType.Freezing] != 2 )
                {
                    mByImmunities[(int)DebuffType.Freezing] = kInfo.TargetInfo.Freezing > 0 ? kInfo.TargetInfo.Freezing : mByImmunities[(int)DebuffType.Freezing];
                }
                else
                {
                    if ( kInfo.TargetInfo.Freezing > 0 )
                        eAddDebuff = DebuffType.Freezing;
                }
                if ( mByImmunities[(int)DebuffType.Oppression] != 2 )
                {
                    mByImmunities[(int)DebuffType.Oppression] = kInfo.TargetInfo.Oppression > 0 ? kInfo.TargetInfo.Oppression : mByImmunities[(int)DebuffType.Oppression];
                }
                else
                {
                    if ( kInfo.TargetInfo.Oppression > 0 )
                        eAddDebuff = DebuffType.Oppression;
                }
                if ( mByImmunities[(int)DebuffType.ImmunityDebuffStat] != 2 )
                {
                    mByImmunities[(int)DebuffType.ImmunityDebuffStat] = kInfo.TargetInfo.Immunity_DebuffStat > 0 ? kInfo.TargetInfo.Immunity_DebuffStat : mByImmunities[(int)DebuffType.ImmunityDebuffStat];
                }
                else
                {
                    if ( kInfo.TargetInfo.Immunity_DebuffStat > 0 )
                        eAddDebuff = DebuffType.ImmunityDebuffStat;
                }

                // Same incremental update as on the owner side, read from TargetInfo.
                mMoveSpeed += kInfo.TargetInfo.Stat_Move;
                mRangeDmgReduce += kInfo.TargetInfo.Buff_RangeDmgReduce;
            }


            // Appended last, so list-order lookups such as CheckBaseSkillAreaType prefer older
            // entries.
            SkillBuffList.Add( kInfo );

            // Only the base skill values are recomputed here; the debuff states and move totals
            // were updated incrementally above.
            mAreaType = CheckBaseSkillAreaType();
            mAtkHitArea = CheckBaseSkillHitArea();
            mAtkDistance = CheckBaseSkillDistance();
            mTargetCount = CheckBaseSkillHitCount();

            if ( Owner != null )
            {
                // The second argument is true only when no debuff was blocked by an immunity. The
                // blocked type is stored on the entry so the refresh path can re-check it.
                Owner.OnAddSkillBuff( kInfo , eAddDebuff == DebuffType.None );
                kInfo.mDebuffType = eAddDebuff;
            }
        }
        else // 동종 Skill Buff 갱신
        {
            // A refresh picks the duration by the giver key, which can differ from the side chosen
            // when the entry was created.
            if ( Owner != null && iGiverIndex == Owner.UniqueKey)
            {
                kInfo.RemainSec.set(kInfo.OwnerInfo.ContinueTime);
            }
            else
            {
                kInfo.RemainSec.set(kInfo.TargetInfo.ContinueTime);
            }

            if( Owner != null )
            {
                // On refresh, a stored blocked type resets to None once its slot is no longer 2.
                // Types stored on the entry that are still immune stay as they are.
                if( kInfo.mDebuffType == DebuffType.Modification && mByImmunities[(int)DebuffType.Modification] != 2 ) { kInfo.mDebuffType = DebuffType.None; }
                else
                    if( kInfo.mDebuffType == DebuffType.Stun && mByImmunities[(int)DebuffType.Stun] != 2 ) { kInfo.mDebuffType = DebuffType.None; }
                else
                    if( kInfo.mDebuffType == DebuffType.Oppression && mByImmunities[(int)DebuffType.Oppression] != 2 ) { kInfo.mDebuffType = DebuffType.None; }
                else
                    if( kInfo.mDebuffType == DebuffType.Bind && mByImmunities[(int)DebuffType.Bind] != 2 ) { kInfo.mDebuffType = DebuffType.None; }
                else
                    if( kInfo.mDebuffType == DebuffType.Fear && mByImmunities[(int)DebuffType.Fear] != 2 ) { kInfo.mDebuffType = DebuffType.None; }
                else
                    if( kInfo.mDebuffType == DebuffType.BanAttack && mByImmunities[(int)DebuffType.BanAttack] != 2 ) { kInfo.mDebuffType = DebuffType.None; }
                else
                    if( kInfo.mDebuffType == DebuffType.Freezing && mByImmunities[(int)DebuffType.Freezing] != 2 ) { kInfo.mDebuffType = DebuffType.None; }
                else
                    if( kInfo.mDebuffType == DebuffType.ImmunityDebuffStat && mByImmunities[(int)DebuffType.ImmunityDebuffStat] != 2 ) { kInfo.mDebuffType = DebuffType.None; }
                


                // A refresh always notifies with false, whether or not a block remains.
                Owner.OnAddSkillBuff( kInfo , false );

                kInfo.mDebuffType = kInfo.mDebuffType;
            }
        }
        return kInfo;
    }

    /// <summary>
    /// Removes buffs and skill buffs with a matching index from both lists and notifies the owner
    /// for each. Only skill buff removals rebuild the caches; move speed is not recomputed after a
    /// regular buff is removed.
    /// </summary>
    public void DelBuff( int iBuffIndex )
    {
        // An index of 0 or below is never used by AddBuff or AddSkillBuff, so nothing is searched.
        if (iBuffIndex <= 0)
        {
            return;
        }

        for ( int i = 0; i < BuffList.Count; ++i )
        {
            BuffActive kInfo = BuffList[i];
            if ( kInfo.Index.get() == iBuffIndex )
            {
                BuffList.Remove( kInfo );

                if ( Owner != null )
                {
                    Owner.OnDelBuff( kInfo );
                }
            }
        }

        for ( int i = 0; i < SkillBuffList.Count; ++i )
        {
            SkillBuffActive kInfo = SkillBuffList[i];
            if ( kInfo.Index.get() == iBuffIndex )
            {
                SkillBuffList.Remove( kInfo );

                if ( Owner != null )
                {
                    Owner.OnDelSkillBuff( kInfo );
                }

                mByImmunities[(int)DebuffType.Freezing] = CheckFreezing();
                mByImmunities[(int)DebuffType.Modification] = CheckModification();
                mByImmunities[(int)DebuffType.Oppression] = CheckOppression();
                mByImmunities[(int)DebuffType.Bind] = CheckBind();
                mByImmunities[(int)DebuffType.Fear] = CheckFear();
                mByImmunities[(int)DebuffType.Stun] = CheckStun();
                mByImmunities[(int)DebuffType.BanAttack] = CheckBanAttack();
                mByImmunities[(int)DebuffType.ImmunityDebuffStat] = CheckDebuffStat();

                mMoveSpeed = CheckMoveSpeed();
                mRangeDmgReduce = CheckRangeDmgReduce();

                mAreaType = CheckBaseSkillAreaType();
                mAtkHitArea = CheckBaseSkillHitArea();
                mAtkDistance = CheckBaseSkillDistance();
                mTargetCount = CheckBaseSkillHitCount();
            }
        }        
    }

    // 동일그룹 버프 제거
    public void DelBuffByGroupNumber( int iGroup , int iGroupPriority )
    {
        // A group of 0 or below means ungrouped, so nothing is removed. Regular buffs in the group
        // are always removed. Owner-side skill buffs are removed whenever the group matches;
        // target-side ones only when iGroupPriority is 0 or their priority is lower. Example: a
        // priority of 3 removes target-side entries with priority 1 and 2 and keeps 3 and 4.
        if (iGroup <= 0)
        {
            return;
        }

        // Walks backwards because entries are removed during the loop.
        for ( int i = BuffList.Count - 1; i >= 0; --i )
        {
            BuffActive kInfo = BuffList[i];
            if ( kInfo == null )
                continue;

            if ( kInfo.BaseInfo.GroupNumber == iGroup )
            {
                BuffList.Remove( kInfo );

                if ( Owner != null )
                {
                    Owner.OnDelBuff( kInfo );
                }
            }
        }

        // Also walks backwards; caches are rebuilt after each skill buff removal.
        for ( int i = SkillBuffList.Count - 1; i >= 0; --i )
        {
            SkillBuffActive kInfo = SkillBuffList[i];
            if ( kInfo == null )
                continue;

            bool bRes = false;
            if ( kInfo.IsOwner )
            {
                if ( kInfo.OwnerInfo.GroupNumber == iGroup )
                    bRes = true;
            }
            else
            {
                if ( kInfo.TargetInfo.GroupNumber == iGroup )
                {
                    if ( iGroupPriority == 0 || kInfo.TargetInfo.GroupPriority < iGroupPriority )
                        bRes = true;
                }
            }
            if ( bRes )
            {
                SkillBuffList.Remove( kInfo );

                if ( Owner != null )
                {
                    Owner.OnDelSkillBuff( kInfo );
                }

                mByImmunities[(int)DebuffType.Freezing] = CheckFreezing();
                mByImmunities[(int)DebuffType.Modification] = CheckModification();
                mByImmunities[(int)DebuffType.Oppression] = CheckOppression();
                mByImmunities[(int)DebuffType.Bind] = CheckBind();
                mByImmunities[(int)DebuffType.Fear] = CheckFear();
                mByImmunities[(int)DebuffType.Stun] = CheckStun();
                mByImmunities[(int)DebuffType.BanAttack] = CheckBanAttack();
                mByImmunities[(int)DebuffType.ImmunityDebuffStat] = CheckDebuffStat();

                mMoveSpeed = CheckMoveSpeed();
                mRangeDmgReduce = CheckRangeDmgReduce();

                mAreaType = CheckBaseSkillAreaType();
                mAtkHitArea = CheckBaseSkillHitArea();
                mAtkDistance = CheckBaseSkillDistance();
                mTargetCount = CheckBaseSkillHitCount();
            }
        }
    }

    /// <summary>
    /// Drops every regular and active skill buff with owner callbacks, then zeroes the debuff
    /// states, move speed and range reduction. Parked trigger buffs and the cached base skill
    /// values keep their current values.
    /// </summary>
    public void ClearBuff()
    {
        for ( int i = BuffList.Count-1 ; i >= 0; --i )
        {
            BuffActive kInfo = BuffList[i];
            BuffList.Remove( kInfo );

            if ( Owner != null )
            {
                Owner.OnDelBuff( kInfo );
            }
        }

        // Both lists are already empty after the loops; the Clear calls leave them empty.
        BuffList.Clear();

        for ( int i = SkillBuffList.Count-1; i >= 0; --i )
        {
            SkillBuffActive kInfo = SkillBuffList[i];
            SkillBuffList.Remove( kInfo );

            if ( Owner != null )
            {
                Owner.OnDelSkillBuff( kInfo );
            }
        }

        SkillBuffList.Clear();

        // All slots, including immunities, return to 0, so the next skill buff is checked against
        // a clean state.
        for ( int i = 0; i <= (int)DebuffType.ImmunityDebuffStat; ++i )
        {
            mByImmunities[i] = 0;
        }

        mMoveSpeed = 0;
        mRangeDmgReduce = 0;
    }

    public float GetRangeDmgReduce()
    {
        return mRangeDmgReduce;
    }

    /// <summary>
    /// Sums applied skill buffs only. A sum below -1 becomes -0.999, so -1.2 returns -0.999 while
    /// exactly -1 is returned unchanged.
    /// </summary>
    public float CheckRangeDmgReduce()
    {
        float fRate = 0f;
        for ( int i = 0; i < SkillBuffList.Count; ++i )
        {
            SkillBuffActive kInfo = SkillBuffList[i];

            if ( kInfo.ApplySelf == false )
                continue;

            fRate = fRate + ( kInfo.IsOwner ? kInfo.OwnerInfo.Buff_RangeDmgReduce : kInfo.TargetInfo.Buff_RangeDmgReduce );
        }
        if ( fRate < -1.0f )
        {
            fRate = -0.999f;
        }
        return fRate;
    }

    /// <summary>
    /// The first applied skill buff in list order that names an area type wins; later ones are
    /// ignored.
    /// </summary>
    public SKILL_AREA_TYPE CheckBaseSkillAreaType()
    {
        float fValue = 0f;
        for ( int i = 0; i < SkillBuffList.Count; ++i )
        {
            SkillBuffActive kInfo = SkillBuffList[i];

            if ( kInfo.ApplySelf == false )
                continue;

            // SA_MAX on an entry means that entry does not override the area type.
            SKILL_AREA_TYPE eSkillAreaType = kInfo.IsOwner ? kInfo.SkillOwnerBuffAreaType : kInfo.SkillTargetBuffAreaType;
            if ( eSkillAreaType != SKILL_AREA_TYPE.SA_MAX )
                return eSkillAreaType;
        }

        return SKILL_AREA_TYPE.SA_MAX;
    }

    /// <summary>
    /// First applied skill buff in list order with a non-zero hit area wins; 0 when none.
    /// </summary>
    public float CheckBaseSkillHitArea()
    {
        float fValue = 0f;
        for (int i = 0; i < SkillBuffList.Count; ++i)
        {
            SkillBuffActive kInfo = SkillBuffList[i];

            if ( kInfo.ApplySelf == false )
                continue;

            float fHitArea = kInfo.IsOwner ? kInfo.OwnerInfo.HitArea : kInfo.TargetInfo.HitArea;
            if (fHitArea != 0f)
            {
                return fHitArea;
            }
        }
        return 0f;
    }

    /// <summary>
    /// First applied skill buff in list order with a non-zero distance wins; 0 when none.
    /// </summary>
    public float CheckBaseSkillDistance()
    {
        float fValue = 0f;
        for (int i = 0; i < SkillBuffList.Count; ++i)
        {
            SkillBuffActive kInfo = SkillBuffList[i];

            if ( kInfo.ApplySelf == false )
                continue;

            float fDistance = kInfo.IsOwner ? kInfo.OwnerInfo.Distance : kInfo.TargetInfo.Distance;
            if (fDistance != 0f)
            {
                return fDistance;
            }
        }
        return 0f;
    }

    /// <summary>
    /// First applied skill buff in list order with a non-zero target count wins; 0 when none.
    /// </summary>
    public short CheckBaseSkillHitCount()
    {
        for (int i = 0; i < SkillBuffList.Count; ++i)
        {
            SkillBuffActive kInfo = SkillBuffList[i];

            if ( kInfo.ApplySelf == false )
                continue;

            short shTargetCount = kInfo.IsOwner ? kInfo.OwnerInfo.TargetCount : kInfo.TargetInfo.TargetCount;
            if (shTargetCount != 0)
            {
                return shTargetCount;
            }
        }
        return 0;
    }

    public float GetMoveSpeed()
    {
        return mMoveSpeed;
    }

    public SKILL_AREA_TYPE GetBaseSkillAreaType()
    {
        return mAreaType;
    }

    public float GetBaseSkillDistance()
    {
        return mAtkDistance;
    }

    public float GetBaseSkillHitArea()
    {
        return mAtkHitArea;
    }

    public short GetBaseSkillTargetCount()
    {
        return mTargetCount;
    }

    /// <summary>
    /// Sums Stat_Move from applied regular buffs and from the row in effect of applied skill buffs.
    /// A total below -1 is floored at -0.999.
    /// </summary>
    private float CheckMoveSpeed()
    {
        float fValue = 0;
        for ( int i = 0; i < BuffList.Count; ++i )
        {
            BuffActive kInfo = BuffList[i];

            if ( kInfo.ApplySelf == false )
                continue;

            fValue += kInfo.BattleStat.Stat_Move;
        }


        for ( int i = 0; i < SkillBuffList.Count; ++i )
        {
            SkillBuffActive kInfo = SkillBuffList[i];

            if ( kInfo.ApplySelf == false )
                continue;

            fValue += kInfo.IsOwner ? kInfo.OwnerInfo.Stat_Move : kInfo.TargetInfo.Stat_Move;
        }

        if ( fValue < -1.0f )
        {
            fValue = -0.999f;
        }
        return fValue;
    }

    /// <summary>
    /// Buffs replace the base range rather than adding to it. The summed Stat_AtkRange is used when
    /// positive, otherwise fBaseRange. Example: base 5 with buffs +3 and -1 returns 2, not 7; buffs
    /// summing to -4 are raised to 0 and return 5.
    /// </summary>
    public float GetAttackRange( float fBaseRange )
    {
        float fValue = 0;
        for ( int i = 0; i < BuffList.Count; ++i )
        {
            BuffActive kInfo = BuffList[i];

            if ( kInfo.ApplySelf == false )
                continue;

            fValue += kInfo.BattleStat.Stat_AtkRange;
        }


        for ( int i = 0; i < SkillBuffList.Count; ++i )
        {
            SkillBuffActive kInfo = SkillBuffList[i];

            if ( kInfo.ApplySelf == false )
                continue;

            fValue += kInfo.IsOwner ? kInfo.OwnerInfo.Stat_AtkRange : kInfo.TargetInfo.Stat_AtkRange;
        }

        if ( fValue < 0 )
        {
            fValue = 0;
        }

        if ( fValue > 0 )
        {
            return fValue;
        }
        return fBaseRange;
    }

    /// <summary>
    /// Summed on each call rather than cached. A total below -1 is floored at -0.999, like the
    /// other rates.
    /// </summary>
    public float GetAttackSpeed()
    {
        float fValue = 0;
        for ( int i = 0; i < BuffList.Count; ++i )
        {
            BuffActive kInfo = BuffList[i];

            if ( kInfo.ApplySelf == false )
                continue;

            fValue += kInfo.BattleStat.Stat_AtkSpeed;
        }


        for ( int i = 0; i < SkillBuffList.Count; ++i )
        {
            SkillBuffActive kInfo = SkillBuffList[i];

            if ( kInfo.ApplySelf == false )
                continue;

            fValue += kInfo.IsOwner ? kInfo.OwnerInfo.Stat_AtkSpeed : kInfo.TargetInfo.Stat_AtkSpeed;
        }

        if ( fValue < -1 )
        {
            fValue = -0.999f;
        }
        return fValue;
    }

    /// <summary>
    /// Unlike most sums here, ApplySelf is not tested, so every entry in both lists contributes.
    /// </summary>
    public float GetReflectDamageRate()
    {
        float fRate = 0;
        for ( int i = 0; i < BuffList.Count; ++i )
        {
            BuffActive kInfo = BuffList[i];

            fRate = fRate + kInfo.BattleStat.Buff_Reflect;
        }


        for ( int i = 0; i < SkillBuffList.Count; ++i )
        {
            SkillBuffActive kInfo = SkillBuffList[i];

            fRate = fRate + ( kInfo.IsOwner ? kInfo.OwnerInfo.Buff_Reflect : kInfo.TargetInfo.Buff_Reflect );
        }

        if ( fRate < -1.0f )
        {
            fRate = -0.999f;
        }
        return fRate;
    }

    /// <summary>
    /// Applies only to conditional buffs with an AboveHPRate. Returns true once current HP reaches
    /// that fraction of max. Example: rate 0.5 and max HP 1000 deactivate the buff at 500 HP or
    /// more.
    /// </summary>
    bool CheckTrigger_Deactive( SkillBuffActive kActive )
    {
        if ( kActive.SkillConditionalInfo == null || kActive.SkillConditionalInfo.IsConditionalActivation == 0 )
            return false;

        if ( kActive.SkillConditionalInfo.AboveHPRate > 0f )
        {
            if ( Owner.GetCurHP() >= Owner.GetMaxHP() * kActive.SkillConditionalInfo.AboveHPRate )
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Applies only to conditional buffs with a BelowHPRate. Example: rate 0.3 and max HP 1000
    /// activate the buff at 300 HP or less; a rate of 0 never activates it.
    /// </summary>
    bool CheckTrigger_Active( SkillBuffActive kActive )
    {
        if ( kActive.SkillConditionalInfo == null || kActive.SkillConditionalInfo.IsConditionalActivation == 0 )
            return false;
        if ( kActive.SkillConditionalInfo.BelowHPRate > 0f )
        {
            if ( Owner.GetCurHP() <= Owner.GetMaxHP() * kActive.SkillConditionalInfo.BelowHPRate )
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Sum of applied regular and skill attack bonuses, floored at -0.999.
    /// </summary>
    public float GetAttackPoint()
    {
        float fRate = 0;
        for ( int i = 0; i < BuffList.Count; ++i )
        {
            BuffActive kInfo = BuffList[i];

            if ( kInfo.ApplySelf == false )
                continue;

            fRate = fRate + kInfo.BattleStat.Stat_AP;
        }


        for ( int i = 0; i < SkillBuffList.Count; ++i )
        {
            SkillBuffActive kInfo = SkillBuffList[i];

            if ( kInfo.ApplySelf == false )
                continue;

            fRate = fRate + ( kInfo.IsOwner ? kInfo.OwnerInfo.Stat_AP : kInfo.TargetInfo.Stat_AP );
        }

        if ( fRate < -1.0f )
        {
            fRate = -0.999f;
        }
        return fRate;
    }

    /// <summary>
    /// Sum of applied regular and skill defence bonuses, floored at -0.999.
    /// </summary>
    public float GetDefencePoint()
    {
        float fRate = 0;
        for ( int i = 0; i < BuffList.Count; ++i )
        {
            BuffActive kInfo = BuffList[i];

            if ( kInfo.ApplySelf == false )
                continue;

            fRate = fRate + kInfo.BattleStat.Stat_DP;
        }
        
  
        for ( int i = 0; i < SkillBuffList.Count; ++i )
        {
            SkillBuffActive kInfo = SkillBuffList[i];

            if ( kInfo.ApplySelf == false )
                continue;

            fRate = fRate + ( kInfo.IsOwner ? kInfo.OwnerInfo.Stat_DP : kInfo.TargetInfo.Stat_DP );
        }

        if ( fRate < -1.0f )
        {
            fRate = -0.999f;
        }
        return fRate;
    }

    /// <summary>
    /// Only regular buffs contribute, and there is no floor, so large negative totals are returned
    /// as they are.
    /// </summary>
    public float GetAddHP()
    {
        float fRate = 0;
        for ( int i = 0; i < BuffList.Count; ++i )
        {
            BuffActive kInfo = BuffList[i];

            if ( kInfo.ApplySelf == false )
                continue;

            fRate = fRate + kInfo.BattleStat.Stat_AddHP;
        }
        return fRate;
    }

    /// <summary>
    /// Combines regular Stat_MulHP with the skill rows' Stat_HP, floored at -0.999.
    /// </summary>
    public float GetMulHP()
    {
        float fRate = 0;
        for ( int i = 0; i < BuffList.Count; ++i )
        {
            BuffActive kInfo = BuffList[i];

            if ( kInfo.ApplySelf == false )
                continue;

            fRate = fRate + kInfo.BattleStat.Stat_MulHP;
        }


        for ( int i = 0; i < SkillBuffList.Count; ++i )
        {
            SkillBuffActive kInfo = SkillBuffList[i];

            if ( kInfo.ApplySelf == false )
                continue;

            fRate = fRate + ( kInfo.IsOwner ? kInfo.OwnerInfo.Stat_HP : kInfo.TargetInfo.Stat_HP );
        }

        if ( fRate < -1.0f )
        {
            fRate = -0.999f;
        }
        return fRate;
    }

    /// <summary>
    /// Does not remove anything itself. It sets RemainSec to 0 on applied debuff skill buffs, and
    /// the following updates expire them one per frame. Passive entries with no owner duration
    /// return early in the update and are kept.
    /// </summary>
    public void ClearSkillDebuffs()
    {
        for ( int i = SkillBuffList.Count - 1; i >= 0; --i )
        {
            SkillBuffActive kInfo = SkillBuffList[i];

            if ( kInfo.ApplySelf == false )
                continue;

            // Reads the flag from the row in effect; any positive value marks the entry as a
            // debuff.
            byte IsDebuff = kInfo.IsOwner ? kInfo.OwnerInfo.IsDebuff : kInfo.TargetInfo.IsDebuff;
            if ( IsDebuff > 0 )
                kInfo.RemainSec.set(0);
        }
    }
    /// <summary>
    /// Only 1 counts as stunned; 2 is an immunity.
    /// </summary>
    public bool IsStun()
    {
        return ( mByImmunities[(int)DebuffType.Stun] == 1 );
    }
    /// <summary>
    /// Highest Stun value among applied skill buffs, so an immunity (2) outranks a stun (1) held by
    /// another entry.
    /// </summary>
    public byte CheckStun()
    {
        byte byRes = 0;

        for ( int i = 0; i < SkillBuffList.Count; ++i )
        {
            SkillBuffActive kInfo = SkillBuffList[i];

            if ( kInfo.ApplySelf == false )
                continue;

            byte byRes_Tmp = kInfo.IsOwner ? kInfo.OwnerInfo.Stun : kInfo.TargetInfo.Stun;
            if ( byRes_Tmp > byRes )
                byRes = byRes_Tmp;
        }
        return byRes;
    }


    /// <summary>
    /// Only 1 counts; 2 is an immunity.
    /// </summary>
    public bool IsFreezing()
    {
        return (mByImmunities[(int)DebuffType.Freezing] == 1);
    }

    /// <summary>
    /// Highest Freezing value among applied skill buffs; 0 when none.
    /// </summary>
    byte CheckFreezing()
    {
        byte byRes = 0;

        for (int i = 0; i < SkillBuffList.Count; ++i)
        {
            SkillBuffActive kInfo = SkillBuffList[i];

            if ( kInfo.ApplySelf == false )
                continue;

            byte byRes_Tmp = kInfo.IsOwner ? kInfo.OwnerInfo.Freezing : kInfo.TargetInfo.Freezing;
            if (byRes_Tmp > byRes)
                byRes = byRes_Tmp;
        }
        return byRes;
    }

    /// <summary>
    /// Only 1 counts; 2 is an immunity.
    /// </summary>
    public bool IsModification()
    {
        return ( mByImmunities[(int)DebuffType.Modification] == 1 );
    }

    /// <summary>
    /// Highest Modification value among applied skill buffs; 0 when none.
    /// </summary>
    byte CheckModification()
    {
        byte byRes = 0;

        for ( int i = 0; i < SkillBuffList.Count; ++i )
        {
            SkillBuffActive kInfo = SkillBuffList[i];

            if ( kInfo.ApplySelf == false )
                continue;

            byte byRes_Tmp = kInfo.IsOwner ? kInfo.OwnerInfo.Modification : kInfo.TargetInfo.Modification;
            if ( byRes_Tmp > byRes )
                byRes = byRes_Tmp;
        }
        return byRes;
    }

    /// <summary>
    /// Only 1 counts; 2 is an immunity.
    /// </summary>
    public bool IsOppression()
    {
        return ( mByImmunities[(int)DebuffType.Oppression] == 1 );
    }

    /// <summary>
    /// Highest Oppression value among applied skill buffs; 0 when none.
    /// </summary>
    byte CheckOppression()
    {
        byte byRes = 0;
        
        for ( int i = 0; i < SkillBuffList.Count; ++i )
        {
            SkillBuffActive kInfo = SkillBuffList[i];

            if ( kInfo.ApplySelf == false )
                continue;

            byte byRes_Tmp = kInfo.IsOwner ? kInfo.OwnerInfo.Oppression : kInfo.TargetInfo.Oppression;
            if ( byRes_Tmp > byRes )
                byRes = byRes_Tmp;
        }
        return byRes;
    }

    /// <summary>
    /// Only 1 counts; 2 is an immunity.
    /// </summary>
    public bool IsBind()
    {
        return ( mByImmunities[(int)DebuffType.Bind] == 1 );
    }

    /// <summary>
    /// Highest Bind value among applied skill buffs; 0 when none.
    /// </summary>
    byte CheckBind()
    {
        byte byRes = 0;

        for ( int i = 0; i < SkillBuffList.Count; ++i )
        {
            SkillBuffActive kInfo = SkillBuffList[i];

            if ( kInfo.ApplySelf == false )
                continue;

            byte byRes_Tmp = kInfo.IsOwner ? kInfo.OwnerInfo.Bind : kInfo.TargetInfo.Bind;
            if ( byRes_Tmp > byRes )
                byRes = byRes_Tmp;
        }
        return byRes;
    }

    /// <summary>
    /// Only 1 counts; 2 is an immunity.
    /// </summary>
    public bool IsFear()
    {
        return ( mByImmunities[(int)DebuffType.Fear] == 1 );
    }
    /// <summary>
    /// Highest Fear value among applied skill buffs; 0 when none.
    /// </summary>
    byte CheckFear()
    {
        byte byRes = 0;

        for ( int i = 0; i < SkillBuffList.Count; ++i )
        {
            SkillBuffActive kInfo = SkillBuffList[i];

            if ( kInfo.ApplySelf == false )
                continue;

            byte byRes_Tmp = kInfo.IsOwner ? kInfo.OwnerInfo.Fear : kInfo.TargetInfo.Fear;
            if ( byRes_Tmp > byRes )
                byRes = byRes_Tmp;
        }
        return byRes;
    }

    /// <summary>
    /// Only 1 counts; 2 is an immunity.
    /// </summary>
    public bool IsBanAttack()
    {
        return ( mByImmunities[(int)DebuffType.BanAttack] == 1 );
    }
    /// <summary>
    /// Highest BanAttack value among applied skill buffs; 0 when none.
    /// </summary>
    byte CheckBanAttack()
    {
        byte byRes = 0;

        for ( int i = 0; i < SkillBuffList.Count; ++i )
        {
            SkillBuffActive kInfo = SkillBuffList[i];

            if ( kInfo.ApplySelf == false )
                continue;

            byte byRes_Tmp = kInfo.IsOwner ? kInfo.OwnerInfo.BanAttack : kInfo.TargetInfo.BanAttack;
            if ( byRes_Tmp > byRes )
                byRes = byRes_Tmp;
        }
        return byRes;
    }
    



    /// <summary>
    /// Highest Immunity_DebuffStat value among applied skill buffs, stored in the
    /// ImmunityDebuffStat slot.
    /// </summary>
    byte CheckDebuffStat()
    {
        byte byRes = 0;

        for ( int i = 0; i < SkillBuffList.Count; ++i )
        {
            SkillBuffActive kInfo = SkillBuffList[i];

            if ( kInfo.ApplySelf == false )
                continue;

            byte byRes_Tmp = kInfo.IsOwner ? kInfo.OwnerInfo.Immunity_DebuffStat : kInfo.TargetInfo.Immunity_DebuffStat;
            if ( byRes_Tmp > byRes )
                byRes = byRes_Tmp;
        }
        return byRes;
    }

    /// <summary>
    /// Fear, BanAttack and Modification do not stop movement; Bind, Stun, Freezing and Oppression
    /// do.
    /// </summary>
    public bool IsMovable()
    {
        if ( IsBind() )
            return false;

        if ( IsStun() )
            return false;

        if ( IsFreezing() )
            return false;

        if ( IsOppression() )
            return false;

        return true;
    }

    /// <summary>
    /// Like IsMovable, but Fear also disables auto mode.
    /// </summary>
    public bool IsEnableAutoMode()
    {
        if ( IsBind() )
            return false;

        if ( IsStun() )
            return false;

        if ( IsFear() )
            return false;

        if ( IsFreezing() )
            return false;

        if ( IsOppression() )
            return false;

        return true;
    }

    /// <summary>
    /// Bind still allows attacking; BanAttack, Stun, Fear, Freezing and Oppression do not.
    /// </summary>
    public bool IsAttackable()
    {
        if ( IsBanAttack() )
            return false;

        if ( IsStun() )
            return false;

        if ( IsFear() )
            return false;

        if ( IsFreezing() )
            return false;

        if ( IsOppression() )
            return false;

        return true;
    }

    /// <summary>
    /// The first applied regular buff with an attribute wins over any skill buff; kType is returned
    /// when nothing overrides it.
    /// </summary>
    public AttackAttrType GetAttackAttribute( AttackAttrType kType )
    {
        for ( int i = 0; i < BuffList.Count; ++i )
        {
            BuffActive kInfo = BuffList[i];

            if ( kInfo.ApplySelf == false )
                continue;

            if ( kInfo.Attribute != AttackAttrType.None )
            {
                return kInfo.Attribute;
            }
        }


        for ( int i = 0; i < SkillBuffList.Count; ++i )
        {
            SkillBuffActive kInfo = SkillBuffList[i];

            if ( kInfo.ApplySelf == false )
                continue;

            if ( kInfo.Attribute != AttackAttrType.None )
            {
                return kInfo.Attribute;
            }
        }
        return kType;
    }

    /// <summary>
    /// Regular buffs are clamped to [-1, 1] after each addition, and skill buff values are then
    /// added without a clamp. Example: buffs 0.8 and 0.5 give 1.0, then a skill 0.3 gives 1.3.
    /// </summary>
    public float GetReduceDamageRate()
    {
        float fRate = 0;
        for ( int i = 0; i < BuffList.Count; ++i )
        {
            BuffActive kInfo = BuffList[i];

            if ( kInfo.ApplySelf == false )
                continue;

            fRate = Mathf.Clamp( fRate + kInfo.BattleStat.Buff_Reduce , -1f, 1f );
        }


        for ( int i = 0; i < SkillBuffList.Count; ++i )
        {
            SkillBuffActive kInfo = SkillBuffList[i];

            if ( kInfo.ApplySelf == false )
                continue;

            fRate = fRate + ( kInfo.IsOwner ? kInfo.OwnerInfo.Buff_Reduce : kInfo.TargetInfo.Buff_Reduce );
        }
        return fRate;
    }

    /// <summary>
    /// Same clamping order as GetReduceDamageRate, using the magic reduction fields.
    /// </summary>
    public float GetReduceMagicDamageRate()
    {
        float fRate = 0;
        for ( int i = 0; i < BuffList.Count; ++i )
        {
            BuffActive kInfo = BuffList[i];

            if ( kInfo.ApplySelf == false )
                continue;

            fRate = Mathf.Clamp( fRate + kInfo.BattleStat.Buff_MagicReduce, -1f, 1f );
        }


        for ( int i = 0; i < SkillBuffList.Count; ++i )
        {
            SkillBuffActive kInfo = SkillBuffList[i];

            if ( kInfo.ApplySelf == false )
                continue;

            fRate = fRate + ( kInfo.IsOwner ? kInfo.OwnerInfo.Buff_MagicReduce : kInfo.TargetInfo.Buff_MagicReduce );
        }
        return fRate;
    }

    /// <summary>
    /// Integer sum of extra attack targets from applied regular and skill buffs; it may be
    /// negative.
    /// </summary>
    public int GetAddTargetCount()
    {
        int iCount = 0;
        for ( int i = 0; i < BuffList.Count; ++i )
        {
            BuffActive kInfo = BuffList[i];

            if ( kInfo.ApplySelf == false )
                continue;

            iCount = iCount + kInfo.BattleStat.Buff_AtkTargetCnt;
        }


        for ( int i = 0; i < SkillBuffList.Count; ++i )
        {
            SkillBuffActive kInfo = SkillBuffList[i];

            if ( kInfo.ApplySelf == false )
                continue;

            iCount = iCount + ( kInfo.IsOwner ? kInfo.OwnerInfo.Buff_AtkTargetCnt : kInfo.TargetInfo.Buff_AtkTargetCnt );
        }
        return iCount;
    }

    /// <summary>
    /// Integer sum of cooldown reduction from applied regular and skill buffs, with no floor or
    /// cap.
    /// </summary>
    public int GetReduceCoolTime()
    {
        int iTime = 0;
        for ( int i = 0; i < BuffList.Count; ++i )
        {
            BuffActive kInfo = BuffList[i];

            if ( kInfo.ApplySelf == false )
                continue;

            iTime = iTime + kInfo.BattleStat.Buff_ReduceCooltime;
        }


        for ( int i = 0; i < SkillBuffList.Count; ++i )
        {
            SkillBuffActive kInfo = SkillBuffList[i];

            if ( kInfo.ApplySelf == false )
                continue;

            iTime = iTime + ( kInfo.IsOwner ? kInfo.OwnerInfo.Buff_ReduceCooltime : kInfo.TargetInfo.Buff_ReduceCoolTime );
        }
        return iTime;
    }

    /// <summary>
    /// Sum from applied skill buffs only; regular buffs have no such field read here.
    /// </summary>
    public float GetReduceCooltimeWhenOurHeroDeath()
    {
        float fTime = 0;

        for (int i = 0; i < SkillBuffList.Count; ++i)
        {
            SkillBuffActive kInfo = SkillBuffList[i];

            if ( kInfo.ApplySelf == false )
                continue;

            fTime = fTime + (kInfo.IsOwner ? kInfo.OwnerInfo.Buff_ReduceCooltimeWhenOurHeroDeath : kInfo.TargetInfo.Buff_ReduceCooltimeWhenOurHeroDeath);
        }
        return fTime;
    }

    /// <summary>
    /// Sums positive rates from applied skill buffs and clamps the result to [0, 1]. Example: 0.6 +
    /// 0.7 returns 1.
    /// </summary>
    public float GetRebirthHPRateWhenDeath()
    {
        float fRate = 0;

        for (int i = SkillBuffList.Count-1; i >= 0; --i)
        {
            SkillBuffActive kInfo = SkillBuffList[i];

            if ( kInfo.ApplySelf == false )
                continue;
            
            if( kInfo.IsOwner && kInfo.OwnerInfo.RebirthHPRate > 0f )
            {
                fRate += kInfo.OwnerInfo.RebirthHPRate;
            }
            else
            if ( !kInfo.IsOwner && kInfo.TargetInfo.RebirthHPRate > 0f )
            {
                fRate += kInfo.TargetInfo.RebirthHPRate;
            }
            
        }

        fRate = Mathf.Clamp(fRate, 0f, 1f);

        return fRate;
    }

    /// <summary>
    /// Removes each applied skill buff that contributed to GetRebirthHPRateWhenDeath, rebuilding
    /// the caches and notifying the owner for each one.
    /// </summary>
    public void ClearRebirthHPRate()
    {
        for( int i = SkillBuffList.Count - 1; i >= 0; --i)
        {
            SkillBuffActive kInfo = SkillBuffList[i];

            if ( kInfo.ApplySelf == false )
                continue;

            // Skips entries whose row in effect has no positive rate.
            if ( kInfo.IsOwner && kInfo.OwnerInfo.RebirthHPRate <= 0f )
                continue;
            else
                if ( !kInfo.IsOwner && kInfo.TargetInfo.RebirthHPRate <= 0f )
                    continue;

            SkillBuffList.Remove(kInfo);

            mByImmunities[(int)DebuffType.Freezing] = CheckFreezing();
            mByImmunities[(int)DebuffType.Modification] = CheckModification();
            mByImmunities[(int)DebuffType.Oppression] = CheckOppression();
            mByImmunities[(int)DebuffType.Bind] = CheckBind();
            mByImmunities[(int)DebuffType.Fear] = CheckFear();
            mByImmunities[(int)DebuffType.Stun] = CheckStun();
            mByImmunities[(int)DebuffType.BanAttack] = CheckBanAttack();
            mByImmunities[(int)DebuffType.ImmunityDebuffStat] = CheckDebuffStat();

            mMoveSpeed = CheckMoveSpeed();
            mRangeDmgReduce = CheckRangeDmgReduce();

            mAreaType = CheckBaseSkillAreaType();
            mAtkHitArea = CheckBaseSkillHitArea();
            mAtkDistance = CheckBaseSkillDistance();
            mTargetCount = CheckBaseSkillHitCount();

            if ( Owner != null )
            {
                Owner.OnDelSkillBuff(kInfo);
            }
        }
    }
    /// <summary>
    /// Only entries given by kTarget count. A removal (1) returns at once; an add (2) is remembered
    /// while the scan continues, so a removal later in the list still wins.
    /// </summary>
    public ProvocationType GetProvocationType( EntitySystem.Entity kTarget)
    {
        ProvocationType eRes = ProvocationType.Aggro_None;

        for (int i = 0; i < SkillBuffList.Count; ++i)
        {
            SkillBuffActive kInfo = SkillBuffList[i];

            if ( kInfo.TargetInfo.Provocation == 0 ) //!< 도발=> 0 : 아니다, 1 : 도발무시(타게팅 벗어나는부분), 2 : 도발처럼 타게팅시키는 부분
                continue;

            if ( kInfo.TargetInfo.Provocation == 1 && kTarget.UniqueKey == kInfo.GiverIndex.get() ) //!< 도발=> 0 : 아니다, 1 : 도발무시(타게팅 벗어나는부분), 2 : 도발처럼 타게팅시키는 부분
            {
                return ProvocationType.Aggro_Removed;
            }
            else
            if ( kInfo.TargetInfo.Provocation == 2 && kTarget.UniqueKey == kInfo.GiverIndex.get() ) //!< 도발=> 0 : 아니다, 1 : 도발무시(타게팅 벗어나는부분), 2 : 도발처럼 타게팅시키는 부분
            {
                eRes = ProvocationType.Aggro_Added;
            }
            
        }
        return eRes;
    }
    /// <summary>
    /// True when any active skill buff has a non-zero target-side provocation value, whoever gave
    /// it.
    /// </summary>
    public bool IsExistProvocationBuff()
    {
        for( int i = 0; i < SkillBuffList.Count; ++i )
        {
            SkillBuffActive kInfo = SkillBuffList[i];

            if( kInfo.TargetInfo.Provocation == 0 )
                continue;

            return true;

        }

        return false;
    }

    /// <summary>
    /// Debug text listing index and remaining seconds for both lists, for example "[101,4.5]
    /// [202,-1] ".
    /// </summary>
    public string GetSkillBuffString()
    {
        string sRes = string.Empty;

        for (int i = 0; i < BuffList.Count; ++i)
        {
            BuffActive kInfo = BuffList[i];
            sRes = sRes + "[" + kInfo.Index.get() + "," + kInfo.RemainSec.get() + "] ";
        }

        for (int i = 0; i < SkillBuffList.Count; ++i)
        {
            SkillBuffActive kInfo = SkillBuffList[i];
            sRes = sRes + "[" + kInfo.Index.get() + "," + kInfo.RemainSec.get() + "] ";
        }
        return sRes;
    }

    /// <summary>
    /// The same format for parked trigger buffs.
    /// </summary>
    public string GetTriggerSkillBuffString()
    {
        string sRes = string.Empty;
        for( int i = 0; i < TriggerSkillBuffList.Count; ++i )
        {
            SkillBuffActive kInfo = TriggerSkillBuffList[i];
            sRes = sRes + "[" + kInfo.Index.get() + "," + kInfo.RemainSec.get() + "] ";
        }
        return sRes;
    }

    /// <summary>
    /// Parses a comma list of positive integers and inclusive ranges, appending to the list without
    /// clearing it. Example: "3,5~7" appends 3, 5, 6 and 7. Non-positive singles are skipped, a
    /// range is skipped when either end is 0 or below, and Convert.ToInt32 throws on non-numeric
    /// text.
    /// </summary>
    void CalculateTargetIndexes(ref List<int> TargetIndexes, string szIndexes)
    {
        string[] strs = szIndexes.Split(',');
        for(int i = 0; i < strs.Length; ++i)
        {
            if(strs[i].Contains("~"))
            {
                string[] Range = strs[i].Split('~');
                int iStart = Convert.ToInt32(Range[0]);
                int iEnd = Convert.ToInt32(Range[1]);

                // When the start is greater than the end, the inner loop adds nothing.
                if(iStart > 0 && iEnd > 0)
                {
                    for(int j = iStart; j <= iEnd; ++j)
                    {
                        TargetIndexes.Add(j);
                    }
                }
            }
            else
            {
                int iIdx = Convert.ToInt32(strs[i]);
                if (iIdx > 0)
                {
                    TargetIndexes.Add(iIdx);
                }
            }
        }
    }

    /// <summary>
    /// Sums every regular buff without the ApplySelf test; skill buffs do not contribute.
    /// </summary>
    public float AddAttackRate_Hero()
    {
        float fAdd = 0f;
        for ( int i = 0; i < BuffList.Count; ++i )
        {
            BuffActive kInfo = BuffList[i];
            fAdd += kInfo.BattleStat.ADD_APRate_Hero;
        }
        return fAdd;
    }
    /// <summary>
    /// The same rule as AddAttackRate_Hero, using the soldier field.
    /// </summary>
    public float AddAttackRate_Soldier()
    {
        float fAdd = 0f;
        for ( int i = 0; i < BuffList.Count; ++i )
        {
            BuffActive kInfo = BuffList[i];
            fAdd += kInfo.BattleStat.ADD_APRate_Soldier;
        }
        return fAdd;
    }
    /// <summary>
    /// The same rule as AddAttackRate_Hero, using the building field.
    /// </summary>
    public float AddAttackRate_Building()
    {
        float fAdd = 0f;
        for ( int i = 0; i < BuffList.Count; ++i )
        {
            BuffActive kInfo = BuffList[i];
            fAdd += kInfo.BattleStat.ADD_APRate_Building;
        }
        return fAdd;
    }
}
