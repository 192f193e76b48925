/*
 * Serializable set of widget references for one team slot, filled in the inspector and drawn by
 * SpecialTeamView.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

[Serializable]
public class SpecialTeam
{
    public GameObject Obj_Parent;
    public UISprite Spr_Soldier;
    public UILabel Label_Count;
    public UILabel Label_NowPop;
    public UILabel Label_MaxPop;
}
