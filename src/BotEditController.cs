/*
 * A MonoBehaviour exposing five public UIInput fields and no methods.
 */
using UnityEngine;

public class BotEditController : MonoBehaviour
{
	public UIInput Input_BotLV;
	public UIInput Input_HaveGold;
	public UIInput Input_HaveMana ;
	public UIInput Input_HaveSoul;
	public UIInput Input_BattlePoint;
}
