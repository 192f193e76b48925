/*
 * Serializable settings for a battle object: attack delay and maximum attack count, activation
 * time, lifetime, and screen-shake types with durations for spawn, death and attacks.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class BattleObjectControl
{
    public float AttackDelay; 
    public float ActiveStartTime;
    public float LifeTime;       
    public int MaxAttackCount;

    public ScreenShakeType SpawnScreenShake;    
    public float SpawnScreenShakeTime;

    public ScreenShakeType DeathScreenShake;    
    public float DeathScreenShakeTime;

    public List<ScreenShakeType> AttackScreenShakes = new List<ScreenShakeType>();	
}
