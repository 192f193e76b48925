/*
 * Warning window that shows or hides its own GameObject and sets title and description text,
 * skipping any unassigned label.
 */
using UnityEngine;

public class RemainWarningWindowView : MonoBehaviour
{
	public UILabel						Label_Title;
	public UILabel						Label_Desc;

    public void OnUI()
	{
		gameObject.SetActive(true);
	}

	public void OffUI()
	{
		gameObject.SetActive(false);
	}
	
	public void SettingView(string Title, string Desc)
	{
		if ( Label_Title != null )
		{
			Label_Title.text = Title;
		}
		
		if ( Label_Desc != null )
		{
			Label_Desc.text = Desc;
		}
	}
}
