using System;
using System.Collections.Generic;
using EntitySystem;
using GameCore;
using UnityEngine;
using Xunit;

// The entity tests build objects through the engine stand-in and fill the game's static tables;
// no other test may run beside them.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// Battles and replays are re-simulated from recorded turns, so the numbers of the simulation
    /// must be exact integers underneath and give the same bits on every run.
    /// </summary>
    public class EntityTests
    {
        [Fact]
        public void FixedFloatArithmeticIsExact()
        {
            FixedFloat a = FixedFloat.Create(3);
            FixedFloat b = FixedFloat.Create(0.5f);
            Assert.Equal(FixedFloat.ONE / 2, b.RawValue);
            Assert.Equal(FixedFloat.Create(3.5f), a + b);
            Assert.Equal(FixedFloat.Create(2.5f), a - b);
            Assert.Equal(FixedFloat.Create(1.5f), a * b);
            Assert.Equal(FixedFloat.Create(6), a / b);
            Assert.Equal(FixedFloat.Create(-3), -a);
            Assert.Equal(FixedFloat.Create(0.5f), FixedFloat.Create(3.5f) % a);
            Assert.Equal(3, (a + b).ToInt());
            Assert.Equal(3.5f, (a + b).ToFloat());

            // 1/3 * 3 is not 1 in fixed point; it is one step below, the same on every machine.
            FixedFloat third = FixedFloat.One / FixedFloat.Create(3);
            Assert.Equal(21845L, third.RawValue);
            Assert.Equal(FixedFloat.ONE - 1, (third * FixedFloat.Create(3)).RawValue);

            Assert.Equal(FixedFloat.Create(12), FixedFloat.Sqrt(FixedFloat.Create(144)));
            Assert.Equal(FixedFloat.Create(1.5f), FixedFloat.Sqrt(FixedFloat.Create(2.25f)));
            Assert.Equal(FixedFloat.Zero, FixedFloat.Sqrt(FixedFloat.Create(-4)));
            Assert.Equal(92681L, FixedFloat.Sqrt(FixedFloat.Create(2)).RawValue);

            Assert.True(FixedFloat.Create(0.1f) < FixedFloat.Create(0.2f));
            Assert.Equal(FixedFloat.Create(2), FixedFloat.Abs(FixedFloat.Create(-2)));
            Assert.Equal(FixedFloat.Create(-2), FixedFloat.Min(FixedFloat.Create(-2), FixedFloat.One));
            Assert.Equal(FixedFloat.One, FixedFloat.Max(FixedFloat.Create(-2), FixedFloat.One));

            // Large values do not overflow in the product: the 128-bit intermediate keeps them.
            FixedFloat big = FixedFloat.Create(1000000);
            Assert.Equal(FixedFloat.Create(1000000000000L), big * big);
            Assert.Equal(big, (big * big) / big);
        }

        [Fact]
        public void FixedFloatFromFloatRoundsToNearestStep()
        {
            Assert.Equal(6554L, FixedFloat.Create(0.1f).RawValue);
            Assert.Equal(-6554L, FixedFloat.Create(-0.1f).RawValue);
            Assert.Equal(FixedFloat.Create(0.1f), FixedFloat.Create(0.1f));
            FixedFloat implicitValue = 0.25f;
            Assert.Equal(FixedFloat.ONE / 4, implicitValue.RawValue);
            FixedFloat fromInt = 7;
            Assert.Equal(7L << FixedFloat.FRACTION_BITS, fromInt.RawValue);
        }

        static long[] Simulate()
        {
            // A unit walking toward a target in fixed steps, as the movable behaviour does each frame.
            FixedVector3 position = FixedVector3.Create(new Vector3(0.3f, 0f, -1.7f));
            FixedVector3 target = FixedVector3.Create(new Vector3(17.9f, 0f, 23.3f));
            FixedFloat speed = FixedFloat.Create(1.37f);
            FixedFloat dt = FixedFloat.One / FixedFloat.Create(30);
            long[] trace = new long[3 * 200];
            for (int frame = 0; frame < 200; frame++)
            {
                FixedVector3 dir = FixedVector3.Normalized(target - position);
                FixedFloat step = speed * dt;
                if (FixedVector3.Distance(position, target) <= step)
                {
                    position = target;
                }
                else
                {
                    position = position + dir * step;
                }
                trace[frame * 3] = position.x.RawValue;
                trace[frame * 3 + 1] = position.y.RawValue;
                trace[frame * 3 + 2] = position.z.RawValue;
            }
            return trace;
        }

        [Fact]
        public void FixedVector3ArithmeticIsExactAndRepeatable()
        {
            FixedVector3 a = FixedVector3.Create(FixedFloat.Create(3), FixedFloat.Zero, FixedFloat.Create(4));
            Assert.Equal(FixedFloat.Create(5), a.Magnitude());
            Assert.Equal(FixedFloat.Create(25), a.SqrMagnitude());
            Assert.Equal(FixedFloat.Create(5), FixedVector3.Distance(FixedVector3.Zero, a));
            Assert.Equal(FixedFloat.Create(25), FixedVector3.Dot(a, a));
            FixedVector3 unit = FixedVector3.Normalized(a);
            // 3/5 and 4/5 truncated to the step below: 39321.6 -> 39321, 52428.8 -> 52428
            Assert.Equal(39321L, unit.x.RawValue);
            Assert.Equal(52428L, unit.z.RawValue);
            Assert.Equal(FixedVector3.Zero, FixedVector3.Normalized(FixedVector3.Zero));
            Assert.Equal(FixedVector3.Create(FixedFloat.Create(1.5f), FixedFloat.Zero, FixedFloat.Create(2)),
                FixedVector3.Lerp(FixedVector3.Zero, a, FixedFloat.Create(0.5f)));
            Assert.Equal(a * FixedFloat.Create(2), a + a);
            Assert.Equal(FixedVector3.Zero, a - a);
            Assert.Equal(a, (a * FixedFloat.Create(3)) / FixedFloat.Create(3));

            long[] first = Simulate();
            long[] second = Simulate();
            Assert.Equal(first, second);
            // the walk makes progress and stays on the ground plane
            Assert.NotEqual(first[0], first[first.Length - 3]);
            Assert.Equal(0L, first[first.Length - 2]);
        }

        // The objects the battle scene keeps for the whole battle, as the scene holds them.
        static void MakeBattleScene()
        {
            PlayerLoopHost.Reset();
            new GameObject("EntityMaster").AddComponent<EntityMaster>();
            new GameObject("NetBattleData").AddComponent<NetBattleData>();
            new GameObject("GlobalData").AddComponent<GlobalData>();
            new GameObject("GlobalBuffManager").AddComponent<GlobalBuffManager>();
            new GameObject("BuffEffectManager").AddComponent<BuffEffectManager>();
            new GameObject("GameData").AddComponent<GameData>();
            ObjectManager kObjects = new GameObject("ObjectManager").AddComponent<ObjectManager>();
            kObjects.Prefab_HPBar_Soldier = new GameObject("HPBar");
            kObjects.Prefab_HPBar_Soldier.AddComponent<HPBarController>();
            kObjects.Prefab_HPBar_Building = kObjects.Prefab_HPBar_Soldier;
        }

        // A skill buff's stun immunity (2) keeps a forced stun off; its active stun (1) keeps the
        // unit stunned whatever is asked.
        [Fact]
        public void ForcedStateFollowsTheSkillBuffsStunImmunityAndStun()
        {
            BuffManager kBuffs = new BuffManager();
            SkillBuffActive kBuff = new SkillBuffActive { IsOwner = true, OwnerInfo = new TBL.WD_Skill.SkillOwnerBuff.Values { Stun = 2 } };
            kBuffs.SkillBuffList.Add(kBuff);
            kBuffs.SetAbsoluteBuff(DebuffType.Stun, true);
            Assert.False(kBuffs.IsStun());

            kBuff.OwnerInfo.Stun = 1;
            kBuffs.SetAbsoluteBuff(DebuffType.Stun, false);
            Assert.True(kBuffs.IsStun());
        }

        // A skill's effect kept under its unit (the second pooling mode): a timed entry with a target
        // hides that target alone and the effect plays on; the effect's reuse shows the target again.
        [Fact]
        public void TimedDestroyOfASkillsPooledEffectHidesOnlyItsTarget()
        {
            MakeBattleScene();
            GameObject kObject = new GameObject("Effect");
            kObject.SetActive(false);
            GameObject kFlash = new GameObject("Flash");
            kFlash.transform.parent = kObject.transform;
            EffectData kEffect = kObject.AddComponent<EffectData>();
            kEffect.DestroyDataList = new[] { new DestroyData { TargetObject = kFlash, fDestroyTime = 0.05f } };
            kEffect.LinkEffectDataList = new LinkEffectData[0];
            kEffect.ResetAnimationDataList = new ResetAnimationData[0];
            kEffect.ResetAnimatorDataList = new ResetAnimatorData[0];
            kEffect.PoolOwner = new GameObject("Hero").transform;
            kEffect.poolingType2 = true;
            kObject.SetActive(true);

            for (int i = 0; i < 5; ++i)
                PlayerLoopHost.Step();
            Assert.True(kObject.activeSelf);
            Assert.False(kFlash.activeSelf);

            kObject.SetActive(false);
            kObject.SetActive(true);
            Assert.True(kFlash.activeSelf);
        }

        // Karl, a defence-type (tanker) hero of three stars, adds half his defence to his attack.
        [Fact]
        public void KarlOfTheDefenceTypeAddsDefenceToAttack()
        {
            MakeBattleScene();
            TBL.WD_Hero.HeroBase.Values kBase = new TBL.WD_Hero.HeroBase.Values { HeroIndex = 9901, TypeClass = "HT_DEFENCE", Class = 3 };
            TBL.WD_Hero.HeroStat.Values kStat = new TBL.WD_Hero.HeroStat.Values { HeroIndex = 9901, AtkPoint = 40f, DefPoint = 20f };
            TBL.WD_Hero.HeroBase.Add(kBase);
            TBL.WD_Hero.HeroStat.Add(kStat);
            try
            {
                HeroKarlUnit kKarl = new GameObject("Karl").AddComponent<HeroKarlUnit>();
                kKarl.TableIndex = 9901;
                kKarl.Level = 1;
                kKarl.Karl_AtkAddtionalPoint = 0.5f;
                Assert.Equal(50f, kKarl.GetBaseAtkPoint());
            }
            finally
            {
                TBL.WD_Hero.HeroBase.list.Remove(kBase);
                TBL.WD_Hero.HeroBase.map.Remove(9901);
                TBL.WD_Hero.HeroStat.list.Remove(kStat);
                TBL.WD_Hero.HeroStat.map.Remove(9901);
            }
        }

        // A state that writes what the machine makes it do. Keep: how many Executes return true
        // before it ends; SwitchTo: instead of ending, it switches itself to that state.
        class LoggedState : FiniteStateMachineBehavior.IState
        {
            public static List<string> Log = new List<string>();
            public int Keep;
            public string SwitchTo;
            public bool RefuseEnter;
            int mRuns;

            public override bool Enter()
            {
                Log.Add(ID + ".Enter");
                mRuns = 0;
                return !RefuseEnter;
            }

            public override bool Execute(int CurFrame, float DeltaTime)
            {
                Log.Add(ID + ".Execute" + CurFrame);
                if (mRuns++ < Keep)
                    return true;
                if (SwitchTo != null)
                    _fsm.SetCurrentState(SwitchTo);
                return false;
            }

            public override void Exit(int CurFrame, float DeltaTime)
            {
                Log.Add(ID + ".Exit" + CurFrame);
            }
        }

        [Fact]
        public void StateMachineEntersExecutesAndExitsStatesInOrder()
        {
            MakeBattleScene();
            LoggedState.Log.Clear();
            Entity kUnit = new GameObject("Unit").AddComponent<Entity>();
            FiniteStateMachineBehavior kFSM = kUnit.AddBehavior<FiniteStateMachineBehavior>();
            LoggedState kIdle = kFSM.AddState<LoggedState>("Idle", null);
            LoggedState kWalk = kFSM.AddState<LoggedState>("Walk", null);
            LoggedState kAttack = kFSM.AddState<LoggedState>("Attack", null);
            LoggedState kStun = kFSM.AddState<LoggedState>("Stun", null);
            kIdle.Keep = 1;
            kIdle.SwitchTo = "Walk";
            kAttack.Keep = 100;
            kStun.RefuseEnter = true;
            kFSM.SetDefaultState(kIdle);
            Assert.Same(kWalk, kFSM.GetState("Walk"));

            // Idle runs once, then switches itself to Walk; Walk ends at once and the default
            // state is entered again.
            kUnit.LogicUpdate(1, 0.1f);
            kUnit.LogicUpdate(2, 0.1f);
            kUnit.LogicUpdate(3, 0.1f);
            Assert.Equal(new[] { "Idle.Enter", "Idle.Execute1", "Idle.Execute2", "Idle.Exit2", "Walk.Enter",
                "Walk.Execute3", "Walk.Exit3", "Idle.Enter" }, LoggedState.Log);

            // A deferred switch waits for the next logic frame; an inactive machine does not run.
            LoggedState.Log.Clear();
            Assert.Same(kAttack, kFSM.SetNextState(kAttack));
            Assert.Same(kAttack, kFSM.GetCurrentState());
            Assert.Same(kIdle, kFSM.GetCurrentRealState());
            kUnit.SetActiveBehavior(false);
            kUnit.LogicUpdate(4, 0.1f);
            Assert.Empty(LoggedState.Log);
            kUnit.SetActiveBehavior(true);
            kUnit.LogicUpdate(5, 0.1f);
            Assert.Equal(new[] { "Idle.Exit5", "Attack.Enter", "Attack.Execute5" }, LoggedState.Log);

            // A state that refuses to enter is left for the default state.
            LoggedState.Log.Clear();
            Assert.Same(kIdle, kFSM.SetCurrentState("Stun"));
            Assert.Equal(new[] { "Attack.Exit5", "Stun.Enter", "Idle.Enter" }, LoggedState.Log);
            Assert.Null(kFSM.SetCurrentState("Run"));
        }

        static Pathfinder MakeMap()
        {
            MakeBattleScene();
            Pathfinder kMap = new GameObject("Pathfinder").AddComponent<Pathfinder>();
            Pathfinder.Instance = kMap;
            kMap.MapWidth = 12;
            kMap.MapHeight = 12;
            kMap.CreateMap();
            return kMap;
        }

        // A building's obstacle collider on tile (x, y), registered as TileLayerHelper does.
        static GameObject PlaceObstacle(Pathfinder kMap, int x, int y)
        {
            GameObject kCollider = new GameObject("Obstacle");
            kCollider.AddComponent<BoxCollider>();
            kCollider.transform.position = kMap.IndexToWorld(x, y);
            kMap.Recheck(kCollider, kCollider.transform.position, 1.0f);
            return kCollider;
        }

        [Fact]
        public void PathGoesAroundABlockedCellAndNotThroughAClosedWall()
        {
            Pathfinder kMap = MakeMap();
            Vector3 kFrom = kMap.IndexToWorld(2, 5);
            Vector3 kTo = kMap.IndexToWorld(9, 5);
            BetterList<Vector3> kPath = new BetterList<Vector3>();

            Assert.True(kMap.FindPathImmediate(kFrom, kTo, ref kPath, null, false));
            Assert.Equal(7, kPath.size);    // straight along the row

            // One building in the row: the path steps around it and never onto a blocked tile
            // nor across one of its corners.
            PlaceObstacle(kMap, 5, 5);
            Assert.False(kMap.IsWalkable(kMap.IndexToWorld(5, 5)));
            Assert.True(kMap.FindPathImmediate(kFrom, kTo, ref kPath, null, false));
            Assert.Equal(kTo, kPath[kPath.size - 1]);
            Vector3 kPrev = kFrom;
            for (int i = 0; i < kPath.size; ++i)
            {
                Assert.True(kMap.IsWalkable(kPath[i]));
                Assert.True(Mathf.Abs(kPath[i].x - kPrev.x) <= 1.01f && Mathf.Abs(kPath[i].z - kPrev.z) <= 1.01f);
                if (kPath[i].x != kPrev.x && kPath[i].z != kPrev.z)
                {
                    Assert.True(kMap.IsWalkable(new Vector3(kPath[i].x, 0f, kPrev.z)));
                    Assert.True(kMap.IsWalkable(new Vector3(kPrev.x, 0f, kPath[i].z)));
                }
                kPrev = kPath[i];
            }
            // one diagonal step off the row before the building and one back after it
            Assert.Equal(7, kPath.size);
            Assert.True(Array.IndexOf(kPath.ToArray(), kMap.IndexToWorld(5, 4)) >= 0 || Array.IndexOf(kPath.ToArray(), kMap.IndexToWorld(5, 6)) >= 0);
            BetterList<Vector3> kSmooth = new BetterList<Vector3>();
            Assert.True(kMap.FindPathImmediate(kFrom, kTo, ref kSmooth, null, true));
            Assert.True(kSmooth.size < kPath.size);
            Assert.Equal(kTo, kSmooth[kSmooth.size - 1]);

            // A wall across the whole map: no path, and a unit told to walk there does not move.
            GameObject[] kWall = new GameObject[kMap.MapHeight];
            for (int y = 0; y < kMap.MapHeight; ++y)
            {
                if (y != 5)
                    kWall[y] = PlaceObstacle(kMap, 6, y);
            }
            Assert.False(kMap.FindPathImmediate(kFrom, kTo, ref kPath, null, false));
            Assert.Equal(0, kPath.size);
            Entity kUnit = new GameObject("Unit").AddComponent<Entity>();
            kUnit.SetPosition(kFrom);
            GridPathfinderBehavior kMover = kUnit.AddBehavior<GridPathfinderBehavior>();
            Assert.False(kMover.DoFirstPathfind(kTo));
            Assert.False(kMover.IsFinded());

            // The wall segment's collider switched off (it was destroyed) opens the way again.
            kWall[3].collider.enabled = false;
            kMap.Recheck(null, kWall[3].transform.position, 1.0f);
            Assert.True(kMover.DoFirstPathfind(kTo));
            Assert.True(kMover.IsFinded());
        }

        // The soldier's and the tower's table rows, as the table loaders add them.
        static void AddBattleRows()
        {
            TBL.WD_Soldier.SoldierStat.list.Clear();
            TBL.WD_Soldier.SoldierStat.Add(new TBL.WD_Soldier.SoldierStat.Values { SoldierAutoIndex = 101, SoldierIndex = 1, Level = 1,
                HitPoint = 300, AtkPoint = 50f, DefPoint = 10f, APRate_Building = 1.5f, APRate_Soldier = 1f, APRate_Hero = 1f });
            TBL.WD_Soldier.SoldierSkill.list.Clear();
            TBL.WD_Soldier.SoldierSkill.Add(new TBL.WD_Soldier.SoldierSkill.Values { SoldierAutoIndex = 101, SoldierIndex = 1, Level = 1, BaseSkill = 9001 });
            TBL.WD_Skill.SkillBase.Add(new TBL.WD_Skill.SkillBase.Values { SkillIndex = 9001, SkillType = "ST_ATTACK", AttributeType = "Physical" });
            TBL.WD_Skill.SkillNeed.Add(new TBL.WD_Skill.SkillNeed.Values { SkillIndex = 9001 });
            TBL.WD_Skill.SkillDamage.Add(new TBL.WD_Skill.SkillDamage.Values { SkillIndex = 9001, APRate = 1f });
            TBL.WD_Skill.SkillRange.Add(new TBL.WD_Skill.SkillRange.Values { SkillIndex = 9001, TargetType = "ATT_ENEMY_ALL",
                SkillAreaType = "SA_ONETARGET", Distance = 2f, TargetCount = 1, TargetEntityIndexes = "-1" });
            TBL.WD_Skill.SkillOwnerBuff.Add(new TBL.WD_Skill.SkillOwnerBuff.Values { SkillIndex = 9001 });
            TBL.WD_Skill.SkillTargetBuff.Add(new TBL.WD_Skill.SkillTargetBuff.Values { SkillIndex = 9001 });
            TBL.WD_Building.BuildingUpgrade_Stat.Add(new TBL.WD_Building.BuildingUpgrade_Stat.Values { BuildingIndex = 7001, HitPoint = 150, DefPoint = 25f });
        }

        [Fact]
        public void SoldierAttackLowersDefenceBuildingHPByTheFormulaAndKillsItAtZero()
        {
            MakeBattleScene();
            AddBattleRows();

            // The tower as its prefab holds it: with the obstacle collider and disable area of its
            // footprint.
            GameObject kTowerObject = new GameObject("Tower");
            kTowerObject.SetActive(false);
            DefenceBuilding kTower = kTowerObject.AddComponent<DefenceBuilding>();
            kTower.BuildingResources.ObstacleCollider = new GameObject("Obstacle");
            kTower.BuildingResources.ObstacleCollider.transform.parent = kTower.transform;
            kTower.BuildingResources.DisableAreaObject = new GameObject("DisableArea");
            kTowerObject.SetActive(true);
            kTower.TableIndex = 7001;
            kTower.Team = TeamType.Defender;
            kTower.Birth();

            SoldierUnit kSoldier = new GameObject("Soldier").AddComponent<SoldierUnit>();
            kSoldier.Initialize();
            kSoldier.TableIndex = 1;
            kSoldier.Level = 1;
            kSoldier.Team = TeamType.Attacker;
            kSoldier.Birth();
            PlayerLoopHost.Step();      // Start: the soldier registers its attack behaviour
            kSoldier.transform.position = new Vector3(1f, 0f, 0f);
            kSoldier.ChangeAttackTarget(kTower);

            // 50 attack, 1.5 against buildings, through 25 defence: 75 * 100 / 125 = 60 a hit.
            Assert.Equal(150, kTower.GetCurHP());
            Assert.Equal(60f, BattleFormula.GetAtkPoint(kSoldier, kTower, kSoldier.BaseSkill));
            kSoldier.AttackableBehavior.Fire(0f, kSoldier.BaseSkill, false);
            Assert.Equal(90, kTower.GetCurHP());
            Assert.Same(kSoldier, kTower.HittableBehavior.GetLastHittedEntity());
            kSoldier.AttackableBehavior.Fire(0f, kSoldier.BaseSkill, false);
            Assert.Equal(30, kTower.GetCurHP());
            Assert.True(kTower.IsAlive());

            // The third hit is more than is left: HP stops at zero and the tower is dead; a dead
            // tower takes no more damage.
            kSoldier.AttackableBehavior.Fire(0f, kSoldier.BaseSkill, false);
            Assert.Equal(0, kTower.GetCurHP());
            Assert.False(kTower.IsAlive());
            Assert.Equal(0f, BattleFormula.GetAtkPoint(kSoldier, kTower, kSoldier.BaseSkill));
            kSoldier.AttackableBehavior.Fire(0f, kSoldier.BaseSkill, false);
            Assert.Equal(0, kTower.GetCurHP());

            // A skill object without a Bullet component (an area skill's) fires without an error.
            kSoldier.BaseSkill.Bullet = new GameObject("Area");
            kSoldier.AttackableBehavior.Fire(0f, kSoldier.BaseSkill, false);
        }
    }
}
