/*
 * A hero that applies buffs around itself when it enters its death state. Each TeamBuffs index
 * goes to Defender-side entities within DeathBuffRadius_TEAM, and each EnemyBuffs index goes to
 * Attacker-side entities within DeathBuffRadius_ENEMY, with this hero's UniqueKey as the buff
 * source.
 */
using UnityEngine;
using System.Collections.Generic;
using EntitySystem;
using TemplateData;
using GameDefine;
using GameCore;
using GameCore.Unity;
using DevelopLogSystem;
using PacketSystem;
using DashFire;
using DashFire.Network.Message;
using DashFire.Network.Notify;
using WD_Struct;

public class TestHero : HeroUnit
{
    public float DeathBuffRadius_TEAM;
    public float DeathBuffRadius_ENEMY;
    public List<int> TeamBuffs = new List<int>();
    public List<int> EnemyBuffs = new List<int>();

    public override void EnterDeathState()
    {
        base.EnterDeathState();

        BetterList<Entity> kResult = new BetterList<Entity>();

        // Both searches take the current skill's target kind and IncludeSelf setting and run after
        // base.EnterDeathState. The result list is cleared before the second search reuses it.
        EntityMaster.Instance.FindBattleableEntityInRange(this, TeamType.Defender, CurrentSkill.SkillAtkTarget, CurrentSkill.SkillRange.IncludeSelf > 0 ? true : false, 9999, transform.position, DeathBuffRadius_TEAM, ref kResult);
        for (int i = 0; i < kResult.Count; ++i)
        {
            foreach (var BuffIndex in TeamBuffs)
            {
                kResult[i].BuffList.AddSkillBuff(UniqueKey, BuffIndex);
            }
        }
        kResult.Clear();

        EntityMaster.Instance.FindBattleableEntityInRange(this, TeamType.Attacker, CurrentSkill.SkillAtkTarget, CurrentSkill.SkillRange.IncludeSelf > 0 ? true : false, 9999, transform.position, DeathBuffRadius_ENEMY, ref kResult);
        for (int i = 0; i < kResult.Count; ++i)
        {
            foreach (var BuffIndex in EnemyBuffs)
            {
                kResult[i].BuffList.AddSkillBuff(UniqueKey, BuffIndex);
            }
        }
    }


}
