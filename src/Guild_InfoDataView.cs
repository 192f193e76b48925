/*
 * Holds inspector references for a guild info panel: founding date, role indicators, current and
 * maximum member counts, four emblem layer sprites, class sprites, master and guild names, rank,
 * class name, GP, and a prefab and grid for a skill list. The class declares no methods.
 */
using UnityEngine;

public class Guild_InfoDataView : MonoBehaviour {
	#region Inspector members
    public UILabel Label_GuildStartDate = null;
    public GameObject Obj_MasterType = null;
    public GameObject Obj_ElderType = null;
    public GameObject Obj_MemberType = null;
	
	public UILabel Label_NowMember = null;
	public UILabel Label_MaxMember = null;

	public UISprite Spr_EmblemBG = null;
	public UISprite Spr_EmblemFrame = null;
	public UISprite Spr_EmblemMark = null;
	public UISprite Spr_EmblemNation = null;

	public UISprite Spr_GuildClassBase = null;
	public UISprite Spr_GuildClassTier = null;

	public UILabel Label_GuildMasterName = null;
	public UILabel Label_GuildName = null;
	public UILabel Label_Rank = null;	
	public UILabel Label_ClassName = null;
	public UILabel Label_NowGP = null;
	
	
	public GameObject Prefab_SkillListItem = null;
	public UIGrid Grid_GuildSkillList = null;
	#endregion
}
