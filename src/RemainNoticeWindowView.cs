/*
 * Notice window that shows or hides its own GameObject and fills in its title, description and
 * button message.
 */
using UnityEngine;

public class RemainNoticeWindowView : MonoBehaviour
{
	public UILabel						Label_Title;
	public UILabel						Label_Desc;
	public UIButtonMessage				Btn_Msg;

    public void OnUI()
	{
		gameObject.SetActive(true);
	}

	public void OffUI()
	{
		gameObject.SetActive(false);
	}
	
	public void SettingView(string Title, string Desc, GameObject Target, string FuncName)
	{
		if ( Label_Title != null )
		{
			Label_Title.text = Title;
		}
		
		if ( Label_Desc != null )
		{
			Label_Desc.text = Desc;
		}
		
		// The button is wired to send FuncName to Target; each widget is null-checked, so an
		// unassigned one is just skipped.
		if ( Btn_Msg != null )
		{
			Btn_Msg.target		= Target;
			Btn_Msg.functionName = FuncName;
		}
	}
}
