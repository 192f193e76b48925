/*
 * Handles the server's end-of-login notification: it marks the connection as established, then
 * asks whichever owner matches GlobalData.LoginType (login screen, town or quick login) to check
 * whether a battle is still in progress. Other login types only set the connected flag.
 */
using ReaL;
using ReaL.Network;
using UnityEngine;
using TBL;
using XmlData;

public class WD_ProtocolAuthParser : ProtocolAuth_Parser<AsyncSocket>
{

    public override void ParseGSC_USER_END_LOGIN_NTF(WD_ProtocolAuth.GSC_USER_END_LOGIN_NTF protocol, AsyncSocket arg)
    {
        if(Debug.isDebugBuild == true)
        {
            Debug.LogWarning("ParseGSC_USER_END_LOGIN_NTF!!!!");
        }

		GlobalData.Instance.IsConnectedServer = true;

		if(GlobalData.Instance.LoginType == LoginArea.Login)
		{
			if(NewLoginViewController.Instance != null)
            {
                NewLoginViewController.Instance.RequestCheckPlayingField( UserDataManager.Instance.GetUserDBKey() );
			}
		}
		else if(GlobalData.Instance.LoginType == LoginArea.Town)
		{
			if(TownMaster.Instance != null)
            {
				TownMaster.Instance.RequestCheckPlayingField(UserDataManager.Instance.GetUserDBKey(), false, false);
			}
		}
		else if(GlobalData.Instance.LoginType == LoginArea.Quick)
		{
			// QuickInstance is set by QuickLogin when it sends its login request.
			if(GlobalData.Instance.QuickInstance != null)
            {
				GlobalData.Instance.QuickInstance.RequestCheckPlayingField(UserDataManager.Instance.GetUserDBKey());
			}
		}
	}
}
