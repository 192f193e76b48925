/*
 * Shows a help popup with a title and description and registers OffMenuHelp as the back-button
 * handler. On close, it resumes a running tutorial and re-enables talk boxes.
 */
using UnityEngine;

public class MenuHelpView : MonoBehaviour 
{
	public UILabel Label_Title = null;	// title
	public UILabel Label_Desc = null;	// desc
	
	public void OnMenuHelp(string Title, string Desc)
	{
		if (Label_Title != null)
		{
			Label_Title.text = Title;
		}
		if (Label_Desc != null)
		{
			Label_Desc.text = Desc;
		}
		
		gameObject.SetActive(true);
		BackButtonManager.Instance.AddBackMessage(gameObject, "OffMenuHelp");
	}
	
	public void OffMenuHelp()
	{
		gameObject.SetActive(false);
		
		if(GlobalData.Instance.IsTutorialPlaying)
		{
			MainTutorial.Instance.ResumeTutorial();
		}
		TalkBoxManager.Instance.SetEnable(true);
	}
}
