using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// How one effect is shown: the prefab on the owner side (Prefab) and on the target side
/// (Prefab_Target), where (Parent, Node, Pos), how (scale, rotation, trace) and with which sound.
/// EffectManager.CreateEffect reads it. Each asset has a _path twin for bundle loading.
/// </summary>
[Serializable]
public class EffectInfo
{
    public GameObject Prefab;
    public string Prefab_path = string.Empty;
    public GameObject Prefab_Target;

    /// <summary>A pre-built instance reused instead of spawning a new one.</summary>
    [NonSerialized]
    public EffectData Instance_Target;

    public Transform Parent;
    public EffectNode Node = EffectNode.NodeBottom;
    public EffectNode TargetNode = EffectNode.NodeBottom;
    public Vector3 Pos;
    public Vector3 Rot;
    public bool UseRotation = false;
    public bool IgnoreRotation = false;
    public bool TraceParent = false;
    public bool UseTargetNodeForHitEffect = false;
    public float Delay = 0.0f;

    public float Scale = 0.0f;
    public bool ScaleWithYPos = false;

    public AudioClip Clip;
    public string Clip_path = string.Empty;
    public float SoundDelay = 0.0f;
    public int MaxSoundInstance = 1;

    // Buff effects (see BuffEffectManager).
    public bool IsBuffEffect = false;
    public BuffEffectScaleType OwnerBuffScale = BuffEffectScaleType.None;
    public BuffEffectScaleType TargetBuffScale = BuffEffectScaleType.None;
    public float OwnerBuff_OwnerSize = 0.0f;
    public float TargetBuff_OwnerSize = 0.0f;
    public bool TargetBuff_ScaleWithYPos = false;
}

/// <summary>A material swap made while a buff is on: TargetNode's renderer gets TargetMeterial.</summary>
[Serializable]
public class ChangeMatertialInfo
{
    public GameObject TargetNode;
    public Material TargetMeterial;
}

/// <summary>
/// A visual change an entity shows while one of its buffs is on: an effect (EffInfo), material
/// swaps and a scale. BuffIndex and BuffIndexMulti ("3,7~9") name the buffs.
/// </summary>
[Serializable]
public class BuffEffect
{
    public EffectInfo EffInfo = new EffectInfo();
    public ChangeMatertialInfo[] ChangeMaterials;
    public float Scale = 0.0f;
    public int BuffIndex = 0;
    public string BuffIndexMulti = string.Empty;

    [NonSerialized]
    public List<int> BuffIndexes = new List<int>();
    /// <summary>The materials replaced by ChangeMaterials, to put back when the buff ends.</summary>
    [NonSerialized]
    public List<ChangeMatertialInfo> OriginMaterial = new List<ChangeMatertialInfo>();
}

/// <summary>
/// One configured buff effect of the BuffEffectManager: the effects on the giver and on the
/// receivers, for the buffs listed in BuffIndexList.
/// </summary>
[Serializable]
public class BuffEffectData
{
    [Serializable]
    public class NodeEffect
    {
        public EffectNode Node = EffectNode.NodeBottom;
        public GameObject Prefab;
        public BuffEffectScaleType ScaleType = BuffEffectScaleType.None;
        public float BuffOwnerSize = 0.0f;
        public bool ScaleWithYPos = false;
    }

    public NodeEffect OwnerEffect = new NodeEffect();
    public NodeEffect TargetEffect = new NodeEffect();
    public string BuffIndexList = string.Empty;

    [NonSerialized]
    public List<int> BuffIndexes = new List<int>();
}

/// <summary>An effect EffectData spawns Count times, DelayTime after it starts.</summary>
[Serializable]
public class LinkEffectData
{
    public EffectInfo EffectInfo = new EffectInfo();
    public float DelayTime = 0.0f;
    public int Count = 1;

    [NonSerialized]
    public bool IsCreated = false;
    [NonSerialized]
    public float fStartTime = 0.0f;
}

/// <summary>An object EffectData removes fDestroyTime after it starts (itself when none).</summary>
[Serializable]
public class DestroyData
{
    public GameObject TargetObject;
    public float fDestroyTime = 0.0f;

    [NonSerialized]
    public bool IsProcessed = false;
    [NonSerialized]
    public float fStartTime = 0.0f;
}

/// <summary>A legacy animation EffectData rewinds when the effect is reused.</summary>
[Serializable]
public class ResetAnimationData
{
    public Animation TargetObject;
}

/// <summary>An animator EffectData restarts when the effect is reused.</summary>
[Serializable]
public class ResetAnimatorData
{
    public Animator TargetObject;
}
