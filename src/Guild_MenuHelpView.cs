/*
 * Chooses which guild action entry a help menu shows, based on the player's join state and grade,
 * and hides its windows at start. SettingGuildMenuHelpView reads GuildManager on each call, so it
 * must run again whenever that state changes.
 */
using UnityEngine;

public class Guild_MenuHelpView : MonoBehaviour {
		 
		public GameObject GuildDestoryObj =null;
		public GameObject GuildOutObj =null;


		public GameObject GuildDestoryWindow =null;
		public GameObject GuildOutWindow =null;

		public GameObject GuildDestoryNoticeWindow =null;		

	 

		// Use this for initialization
		void Start()
		{		
			// These two windows are used without null checks, unlike the notice window, so both
			// must be assigned before Start runs.
			GuildDestoryWindow.SetActive(false);	
			GuildOutWindow.SetActive(false);					
		
			CloseGuildDestroyNotice();

		}	
		
		public void SettingGuildMenuHelpView()
	{        		
			

			// A master sees only the destroy entry, and any other joined grade sees only the leave
			// entry. Without a joined guild, both entries stay hidden.
			if(GuildManager.Instance.GetMyGuildJoinState() == WD_Define.GUILD_JOIN_STATE.GJS_JOINED)
			{    
				if( GuildManager.Instance.GetMyGuilderGrade() == WD_Define.GUILDER_GRADE_TYPE.GGT_MASTER)
				{
					this.GuildDestoryObj.SetActive(true);
					this.GuildOutObj.SetActive(false);			
				}else
				{
					this.GuildDestoryObj.SetActive(false);
					this.GuildOutObj.SetActive(true);							
				}
				
			}else{

				this.GuildDestoryObj.SetActive(false);
				this.GuildOutObj.SetActive(false);	
			}	

	}		
	
		public void OpenGuildDestroyNotice()
		{
			if(GuildDestoryNoticeWindow != null)
			{
				GuildDestoryNoticeWindow.SetActive(true);
			}
		}
		
		public void CloseGuildDestroyNotice()
		{	
			if(GuildDestoryNoticeWindow != null)
			{	
				GuildDestoryNoticeWindow.SetActive(false);
			}	
		}

}
