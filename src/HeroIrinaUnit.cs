/*
 * After the unit dies, it waits effect_wait_time in fixed-point steps. It then applies the
 * buffIndex buff once to every battleable ally within that skill's hit area from the range table.
 */
using EntitySystem;

public class HeroIrinaUnit : HeroUnit
{

    public int buffIndex;

    public float effect_wait_time;
    public GameCore.FixedFloat effectWaitTime;
    
    private bool _end = false;

    protected override void Awake2()
    {
        base.Awake2();
        // Converted here so the countdown in LogicUpdate uses fixed-point arithmetic.
        effectWaitTime = GameCore.FixedFloat.Create(effect_wait_time);
    }

    public override void LogicUpdate(int CurFrame, float deltaTime)
    {
		base.LogicUpdate(CurFrame, deltaTime);
		
        // A buffIndex of 0 turns the effect off, and _end makes it fire only once.
        if (IsAlive() == false && buffIndex != 0 && _end == false)
        {
            
            effectWaitTime -= GameCore.FixedFloat.Create(deltaTime);
            if (effectWaitTime <= 0)
            {
                _end = true;

                BetterList<Entity> find_entitys = new BetterList<Entity>();

                // The search is centred on the unit and sized by the HitArea of buffIndex in the
                // range table.
                EntityMaster.Instance.FindBattleableEntityInRange(
                    this, Team, ATTACK_TARGET.ATT_OUR_ALL, false, 200,
                    transform.position, TBL.WD_Skill.SkillRange.map[buffIndex].HitArea,
                    ref find_entitys);

                foreach (Entity find_entity in find_entitys)
                {
                    SkillBuffActive skillBuffActive = find_entity.BuffList.AddSkillBuff(TableIndex, buffIndex, 1);
					find_entity.OnAddSkillBuff(skillBuffActive, true);
                }
            }
        }
    }
}
