/*
 * Holds one guild ranking record together with inspector references for its rank, class, name and
 * GP labels, four emblem sprites and two class sprites. The class declares no methods and only
 * holds these fields.
 */
using UnityEngine;

public class Guild_JoinWindowView : MonoBehaviour {
	#region Member Variables
    public WD_GuildStruct.GuildRankInfo _GuildRankInfo = null;
	#endregion
	#region Inspector members
    public UILabel Label_Rank = null;
    public UISprite Spr_Emblem1 = null;
    public UISprite Spr_Emblem2 = null;
    public UISprite Spr_Emblem3 = null;
    public UISprite Spr_Emblem4 = null;
    public UISprite Spr_Class1 = null;
    public UISprite Spr_Class2 = null;
    public UILabel Label_Class = null;
    public UILabel Label_Name = null;
    public UILabel Label_GP = null;
	#endregion

	#region methods


	#endregion
}
