using UnityEngine;
using System.Collections.Generic;
using System;
using EntitySystem;
using TemplateData;
using GameCore;
using DashFire;
using XmlThemeLoader;

/// <summary>
/// 주민들이 가지고 있는 애니메이션
/// </summary>
[Serializable]
public class ResidentAnimation 
{
	public AnimationClip Wait;
	public AnimationClip Walk;

	public AnimationClip Touch;
	public AnimationClip Talk;
	public AnimationClip Event;

	public AnimationClip UI_Idle;
	public AnimationClip UI_Rest;
	public AnimationClip UI_Work;

	/// <summary>
	/// A list of idle variants, so there can be more than one idle clip.
	/// </summary>
	public List<AnimationClip> Idle = new List<AnimationClip>();
}

[Serializable]
public class ActionInfo
{
	public GameObject Emoticon;
	public AudioClip Sound;
	/// <summary>
	/// Marks whether this talk action is a Doobos action.
	/// </summary>
	public bool IsDoobosAction;
}

[Serializable]
public class ScenarioInfo
{
	/// <summary>
	/// Talk actions for one scenario, kept in the order they are played.
	/// </summary>
	public ActionInfo[] TalkActions;

	/// <summary>
	/// Table model of the talk; when it is not 0 the two residents cannot talk again afterwards.
	/// </summary>
	public int TableModelID;
}
