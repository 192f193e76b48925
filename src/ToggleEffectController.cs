/*
 * AddController returns the component on an effect's object, adding one only if it is absent, and
 * calls Reset on it either way.
 */
using UnityEngine;

public class ToggleEffectController : MonoBehaviour {
	public static ToggleEffectController AddController(EffectData kTarget)
	{
		ToggleEffectController pkComp = kTarget.gameObject.GetComponent<ToggleEffectController>();
		if(null == pkComp)
		{
			pkComp = kTarget.gameObject.AddComponent<ToggleEffectController>();
		}
		pkComp.Reset();
		return pkComp;
	}
	
	void Reset()
	{
	}
}
