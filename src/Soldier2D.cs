/*
 * Plain data holders for 2D units: an animation clip paired with a sound, a unit index mapped to a
 * prefab path, per-state animation clips, per-level material sets, render resources, and sprite UV
 * animation settings. The classes marked Serializable can be edited in the Unity inspector.
 * AniAndSndClip and SpriteAniInfo lack that attribute, so they are built in code.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using EntitySystem;
using GameCore;
using TemplateData;
using XmlThemeLoader;

public class AniAndSndClip
{
	public AnimationClip AniClip;
	public AudioClip SndClip;

	public AniAndSndClip(AnimationClip kAni, AudioClip kSnd)
	{
		AniClip = kAni;
		SndClip = kSnd;
	}
}

/// <summary>
/// 2D유닛의 정보
/// </summary>
[Serializable]
public class Soldier2DInfo
{
	public int UnitIndex;
	public String PrefabPath;
}

/// <summary>
/// 유닛의 방사형 스프라이트의 이미지 정보
/// </summary>
[Serializable]
public class UnitAnimation
{
	public AnimationClip Spawn;
	public AnimationClip Death;

	public AnimationClip Idle;
	/// <summary>
	/// Idle2 is still serialized but hidden from the inspector, so it keeps its stored value or is
	/// set from code.
	/// </summary>
	[HideInInspector]
	public AnimationClip Idle2;
	public AnimationClip Walk;
	public AnimationClip BattleIdle;
	public AnimationClip Stun;
}

[Serializable]
public class UnitMaterial
{
	public Material kLevelMaterial1;
	public Material kLevelMaterial2;
	public Material kEnemyMaterial1;
	public Material kEnemyMaterial2;
}

[Serializable]
public class MaterialPair
{
	public Material kMatFirst;
	public Material kMatSecond;
}

/// <summary>
/// 유닛의 리소스 정보
/// </summary>
[Serializable]
public class UnitResource
{
	public Color EnemyColor;

	public EffectInfo Effect_Enemy;
	public EffectInfo Effect_Spawn;
	public EffectInfo Effect_Death;

	public GameObject ShadowObj;
	public GameObject SelectMarkObj;

	public Material kOriginalMaterial;
	public Material kOriginalMaterial2;
	public int AtlasEnemyIndex = -1;

	public Renderer[] UnitRenderers_1 = null;
	public Renderer[] UnitRenderers_2 = null;

	[HideInInspector]
	public List<Renderer> TargetRenderers = new List<Renderer>();	///Sprite를 제외한 오브젝트들
	[HideInInspector]
	public List<Shader> TargetOriginShader = new List<Shader>();	///Sprite를 제외한 오브젝트들의 원본 쉐이더

	public UnitMaterial Level1;
	public UnitMaterial Level2;
	public UnitMaterial Level3;
	public UnitMaterial Level4;
	public UnitMaterial Level5;
}

public class SpriteAniInfo
{
	/// <summary>
	/// UVStartNum and UVEndNum bound the frame range; a new instance defaults to looping at a
	/// PlaySpeed of 1.0.
	/// </summary>
	public short UVStartNum;
	public short UVEndNum;
	public PointI SpriteSize;
	public Material SpriteMaterial;
	public bool IsLoopAni = true;
	public float PlaySpeed = 1.0f;
}
