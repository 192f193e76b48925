/*
 * Tooltip panel for a skill: SettingSkillInfo fills the name and both description labels from the
 * skill table for an index, and OnUI and OffUI show or hide the panel.
 */
using UnityEngine;

public class BlackSmithSkillUpWindowView : MonoBehaviour
{
	private int ToolTipskillIndex;

	public UILabel Label_Name;

	public UILabel Label_Name2;

	public UILabel Label_Desc;

	public void OnUI()
	{
		base.gameObject.SetActive(true);
	}

	public void OffUI()
	{
		base.gameObject.SetActive(false);
	}

	public void SettingSkillInfo(int _skillIndex)
	{
		this.ToolTipskillIndex = _skillIndex;
		// An index of -1 leaves the labels with their previous text.
		if (this.ToolTipskillIndex != -1)
		{
			this.Label_Name.text = TableManager.GetSkillName(this.ToolTipskillIndex);
			this.Label_Name2.text = TableManager.GetSkillDesc2(this.ToolTipskillIndex);
			this.Label_Desc.text = TableManager.GetSkillDesc(this.ToolTipskillIndex);
		}
	}
}
