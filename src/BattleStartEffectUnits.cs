/*
 * Serializable holder for three attacker and three defender team objects, plus a runtime MakeUnits
 * list that is kept out of serialization.
 */
using UnityEngine;
using System.Collections.Generic;


[System.Serializable]
public class BattleStartEffectUnits 
{
	public GameObject AttackerTeam_1;
	public GameObject AttackerTeam_2;
	public GameObject AttackerTeam_3;
	public GameObject DefencerTeam_1;
	public GameObject DefencerTeam_2;
	public GameObject DefencerTeam_3;

	[System.NonSerialized]
	[HideInInspector]
	public List<GameObject> MakeUnits = new List<GameObject>();

}
