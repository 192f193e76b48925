using System;
using System.Collections.Generic;
using UnityEngine;
using NFreeSV;

/// <summary>
/// A table buff on one entity, as BuffManager.AddBuff makes it: who gave it, its table rows, the
/// seconds it has left and the interval of its healing. The counters are secure values.
/// ApplySelf tells whether its stats count for the entity that holds it.
/// </summary>
public class BuffActive
{
    public NFreeSVInt GiverIndex = new NFreeSVInt();
    public NFreeSVInt Index = new NFreeSVInt();
    public NFreeSVInt AuraParentBuffIdx = new NFreeSVInt();
    public NFreeSVFloat RemainSec = new NFreeSVFloat();
    public NFreeSVFloat HPRecovery_Interval = new NFreeSVFloat();

    public TBL.WD_Buff.BuffBase.Values BaseInfo;
    public TBL.WD_Buff.BuffBattleStat.Values BattleStat;
    public TBL.WD_Buff.BuffTownStat.Values TownStat;
    public TBL.WD_Buff.BuffRange.Values BuffRange;

    public ATTACK_TARGET AtkTarget = ATTACK_TARGET.ATT_OUR_ALL;
    public AttackAttrType Attribute = AttackAttrType.None;
    public List<int> TargetIndexses = new List<int>();

    public bool ApplySelf = true;
    public bool IsPassive = false;

    public GameObject ActiveParticle;
}

/// <summary>
/// A skill buff on one entity, as BuffManager.AddSkillBuff makes it. IsOwner tells whether the
/// entity holds it as the caster (OwnerInfo applies) or as a target (TargetInfo applies).
/// </summary>
public class SkillBuffActive
{
    public NFreeSVLong GiverIndex = new NFreeSVLong();
    public NFreeSVInt Index = new NFreeSVInt();
    public NFreeSVInt AuraParentSkillIdx = new NFreeSVInt();
    public NFreeSVFloat RemainSec = new NFreeSVFloat();
    public NFreeSVFloat HPRecovery_Interval = new NFreeSVFloat();

    public TBL.WD_Skill.SkillBase.Values SkillBase;
    public TBL.WD_Skill.SkillDamage.Values SkillDamage;
    public TBL.WD_Skill.SkillRange.Values SkillRange;
    public TBL.WD_Skill.SkillOwnerBuff.Values OwnerInfo;
    public TBL.WD_Skill.SkillTargetBuff.Values TargetInfo;
    public TBL.WD_Skill.SkillConditionalActivation.Values SkillConditionalInfo;

    public ATTACK_TARGET AtkTarget = ATTACK_TARGET.ATT_OUR_ALL;
    public SKILL_AREA_TYPE SkillAreaType = SKILL_AREA_TYPE.SA_MAX;
    public SKILL_AREA_TYPE SkillOwnerBuffAreaType = SKILL_AREA_TYPE.SA_MAX;
    public SKILL_AREA_TYPE SkillTargetBuffAreaType = SKILL_AREA_TYPE.SA_MAX;
    public WD_Define.SKILL_TYPE SkillType;
    public AttackAttrType Attribute = AttackAttrType.None;
    public DebuffType mDebuffType = DebuffType.None;
    public List<int> TargetIndexses = new List<int>();

    public bool IsOwner = false;
    public bool ApplySelf = true;
    public bool IsPassive = false;
    public bool IsInvincible = false;

    public GameObject ActiveParticle;
    public GameObject Prefab_Modification;
}
