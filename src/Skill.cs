using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Slow motion and camera zoom a skill asks for when its attack starts.
/// </summary>
[Serializable]
public class BulletTimeInfo
{
    public bool Enable = false;
    public float startTime = 0.0f;
    public float ingTime = 0.0f;
    public float endTime = 0.0f;

    public float ZoomInTime = 0.0f;
    public float ZoomInValue = 0.0f;
    public float ZoomOutTime = 0.0f;
    public float ZoomOutValue = 0.0f;

    /// <summary>How long the camera follows a bullet of the skill.</summary>
    public float CameraFollowTimeForBullet = 0.0f;

    public bool IsEnable()
    {
        return Enable;
    }
}

/// <summary>
/// One skill of an entity: what the prefab sets up (clip, bullet, effects, screen shake, slow
/// motion) and what EntityMaster.SetEntitySkill fills in from the skill tables (index, type,
/// target, area, damage, range, cost and buffs, and the hit times of the clip). SkillEnableTime
/// is the cooldown left, in seconds.
/// </summary>
[Serializable]
public class Skill
{
    [HideInInspector]
    public int SkillIndex;
    public bool IsBaseSkill = false;

    [HideInInspector]
    public WD_Define.SKILL_TYPE SkillType;
    [HideInInspector]
    public SKILL_TRIGGER SkillTrigger = SKILL_TRIGGER.ST_NONE;
    [HideInInspector]
    public SKILL_AREA_TYPE SkillAreaType = SKILL_AREA_TYPE.SA_ONETARGET;
    [HideInInspector]
    public ATTACK_TARGET SkillAtkTarget = ATTACK_TARGET.ATT_ENEMY_ALL;
    [HideInInspector]
    public AttackAttrType Attribute = AttackAttrType.Physical;
    [HideInInspector]
    public bool IsAtkTargetToEnemy = true;
    public bool IsGimmickPassive = false;

    public AnimationClip Clip;
    [HideInInspector]
    public string ClipName = string.Empty;

    public GameObject Bullet;
    public string Bullet_path = string.Empty;
    public Transform BulletStartPos;
    [HideInInspector]
    public Vector3 BulletStartAddPos;
    [NonSerialized]
    public Bullet Obj_Bullet;

    public EffectInfo SkillStartEffect = new EffectInfo();
    public EffectInfo SkillCastingEffect = new EffectInfo();
    public EffectInfo HitEffect = new EffectInfo();
    public EffectInfo HitEffectToTarget = new EffectInfo();
    public EffectInfo SkillEndEffect = new EffectInfo();
    public bool UseSkillStartEffectWithHitTime = false;

    [NonSerialized]
    public GameObject Inst_SkillStart;
    [NonSerialized]
    public GameObject Inst_SkillCasting;
    [NonSerialized]
    public GameObject Inst_HitEffect;
    [NonSerialized]
    public GameObject Inst_SkillEnd;

    public GameObject Prefab_SkillObject;
    public GameObject Prefab_Modification;
    [NonSerialized]
    public BattleObject mBattleObejct;

    public ScreenShakeType HitShakeScaleType = ScreenShakeType.None;
    public float HitShakeTime = 0.0f;
    public BulletTimeInfo BulletTime = new BulletTimeInfo();

    public float SkillCastingTime = 0.0f;

    [NonSerialized]
    public TBL.WD_Skill.SkillBase.Values SkillBase;
    [NonSerialized]
    public TBL.WD_Skill.SkillDamage.Values SkillDamage;
    [NonSerialized]
    public TBL.WD_Skill.SkillRange.Values SkillRange;
    [NonSerialized]
    public TBL.WD_Skill.SkillNeed.Values SkillNeed;
    [NonSerialized]
    public TBL.WD_Skill.SkillOwnerBuff.Values SkillOwnerBuff;
    [NonSerialized]
    public TBL.WD_Skill.SkillTargetBuff.Values SkilLTargetBuff;

    /// <summary>Seconds into the clip at which each hit lands.</summary>
    [NonSerialized]
    public float[] HitTimes = new float[0];
    [HideInInspector]
    public float AtkInvincibleStartTime = -1.0f;
    [HideInInspector]
    public float AtkInvincibleEndTime = -1.0f;

    [NonSerialized]
    public float SkillEnableTime = 0.0f;

    /// <summary>Table indexes the skill is limited to; empty means any.</summary>
    [NonSerialized]
    public List<int> TargetEntityIndexes = new List<int>();

    [NonSerialized]
    public Vector3 mCommandDir = Vector3.zero;
    [NonSerialized]
    public Vector3 mCommandSkillPos = Vector3.zero;

    /// <summary>Number of hits of one attack; at least 1.</summary>
    public int HitTimeCount
    {
        get { return (HitTimes != null && HitTimes.Length > 0) ? HitTimes.Length : 1; }
    }

    public bool IsExistTargetIndexes(int iTableIndex)
    {
        return TargetEntityIndexes == null || TargetEntityIndexes.Count == 0 || TargetEntityIndexes.Contains(iTableIndex);
    }
}
