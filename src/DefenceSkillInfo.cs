/// <summary>
/// A defence skill a defender hero can cast by itself: the skill, the SP it costs and what it
/// aims at.
/// </summary>
public class DefenceSkillInfo
{
    public int SkillIndex;
    public float Need_SP;
    public ATTACK_TARGET eAttackType;
}
