/*
 * Widget references for one skill or buff entry, filled in by MemoryBookHeroSelectView when it
 * spawns the entry.
 */
using UnityEngine;

public class MemoryBookHeroSkillListView : MonoBehaviour 
{
	public LongTouchDelegator	Msg_LongTouchDelegator = null;
	public ToolTipDataView		View_ToolTipData = null;
	public UIButtonMessage		Msg_SelectBtn = null;
	
	public UISprite Spr_SkillImg = null;
}
