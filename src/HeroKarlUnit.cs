/*
 * After a hit with a base skill, asks the battle UI to shorten cooldowns by a ratio from the
 * battle formula. A hero whose table class is the defence type also gains attack in proportion to
 * its defence.
 */
using EntitySystem;
using TBLDATA;

public class HeroKarlUnit : HeroUnit
{
    public float Karl_AtkAddtionalPoint = 0.0f;

    protected override void Awake2()
    {
        base.Awake2();

    }

    //--------------------------------------------------
    protected override void OnPostAttackHit2()
    {
        if (UsedSkill != null && UsedSkill.IsBaseSkill == true)
        {
            // Applied only when the ratio is positive and the battle UI exists; base hit handling
            // runs afterwards either way.
            float fReduceRatio = BattleFormula.GetCooltimeReduce_Pan(this);

            if (fReduceRatio > 0.0f && NewBattleUI_InBattle.Instance != null)
            {
                // 카를 스킬발동 시 카를 버프 종류에 상관없이 적용 마. 
                // 때문에 이펙트가 한번만 나오는데 무방하다 판단되어
                // 버프마다 해주던 기존 코드를 수정 마.
                NewBattleUI_InBattle.Instance.OnReduceCooltime(this, fReduceRatio);
            }
        }

        base.OnPostAttackHit2();
    }

    //--------------------------------------------------
    protected override void Update2(int CurFrame, float DeltaTime)
    {
        base.Update2(CurFrame, DeltaTime);
    }

	public override float GetBaseAtkPoint()
	{
		float AtkPoint = base.GetBaseAtkPoint();

		string szTypeClass = TableManager.GetHeroBase(TableIndex).TypeClass;
		// The table stores the class as text, so it is compared with the enum name; defence 50 at
		// 0.2 adds 10 attack.
		if (szTypeClass == WD_Define.HERO_TYPE.HT_DEFENCE.ToString()) //  탱커 직업
		{
			AtkPoint += GetDefPoint() * Karl_AtkAddtionalPoint;
		}
		return AtkPoint;
	}
}
