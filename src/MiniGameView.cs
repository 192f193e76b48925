using UnityEngine;
using TBL;
using System;
using PjwdLog;

/// <summary>
/// Inspector-bound labels for one minigame's cost, name and description.
/// </summary>
[Serializable]
public class MiniGameInfo
{
	public UILabel Label_NeedPoint;
	public UILabel Label_GameName;
	public UILabel Label_Desc;
}

/// <summary>
/// Inspector-bound parts of one minigame's timer entry, keyed by type.
/// </summary>
[Serializable]
public class MiniGameTimeLabel
{
	public GameObject		Obj_GamePoint;
	public GameObject		Obj_FreePlay;
	public GameObject		Obj_Icon;

	public UILabel 			Label_Time;

	public WD_Define.MINIGAME_TYPE type;
}
