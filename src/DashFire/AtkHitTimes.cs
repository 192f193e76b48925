/*
 * Value-type record of the skill in use, its current hit index and its hit times; Initialize and
 * Disable both clear all three fields to the same empty state.
 */
using UnityEngine;
using DevelopLogSystem;
using DashFire;
using GameDefine;
using TemplateData;
using GameCore;
using GameCore.Unity;
using EntitySystem;
using GameCore.BT;

namespace DashFire
{
    public struct AtkHitTimes
    {
        public Skill UsedSkill;
        public int CurrentHitTime;
        public GameCore.FixedFloat[] HitTimes;

        public void Initialize()
        {
            UsedSkill = null;
            CurrentHitTime = 0;
            HitTimes = null;
        }

        public void Disable()
        {
            UsedSkill = null;
            CurrentHitTime = 0;
            HitTimes = null;
        }
    }
}
