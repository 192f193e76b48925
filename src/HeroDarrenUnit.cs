/*
 * Raises or lowers an attack value by the summed buff and passive rate; positive values never drop
 * below 1.
 */
using UnityEngine;

public class HeroDarrenUnit : HeroUnit
{
	public override float GetBuffAtkPoint(float fAtkPoint)
	{
		float fRate = BuffList.GetAttackPoint() + BattleFormula.GetPassiveAtkRate_Darren(this);
		if (fAtkPoint > 0f)
		{
			fAtkPoint = Mathf.Clamp(fAtkPoint + fAtkPoint * fRate, 1f, fAtkPoint + fAtkPoint * fRate);
		}
		else
		{
			fAtkPoint += fAtkPoint * fRate;
		}

		return fAtkPoint;
	}
}
