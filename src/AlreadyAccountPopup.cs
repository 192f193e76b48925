/*
 * Shows or hides this popup by toggling its own GameObject, and fills the channel sprite and
 * channel ID label from the sign-in channel the SDK manager reports as connected.
 */
using UnityEngine;

public class AlreadyAccountPopup : MonoBehaviour {

	public UILabel			Label_Title;
	
	public UILabel			Label_TitleID;
	public UILabel 			Label_ChannelID;
	public UISprite 		Spr_ChannelImage;
	
	public GameObject 		Btn_Disconnect;
	public GameObject		Btn_NewGame;
	public GameObject 		Btn_Close;
	
	public void OpenAlreadyAccountPopup(){
		gameObject.SetActive(true);
	}
	
	public void CloseAlreadyAccountPopup(){
		gameObject.SetActive(false);
	}
	
	public void SettingAccountInfo(){
		
		
		// Facebook is checked first, then Google Play, then Game Center, so only the first
		// connected one is shown; with none connected, the sprite and label keep their old values.
		if(NFreeSDKManager.Instance.IsConnectFaceBook ()){
			Spr_ChannelImage.spriteName = "Link04_Facebook";
		 	Label_ChannelID.text = NFreeSession.GetInstance().GetChannelID(NFreeChannel.Facebook);
		}else if(NFreeSDKManager.Instance.IsConnectGooglePlay ()){
			Spr_ChannelImage.spriteName = "Link06_Google";	 
			Label_ChannelID.text = NFreeSession.GetInstance().GetChannelID(NFreeChannel.GooglePlus);	
		}else if(NFreeSDKManager.Instance.IsConnectGameCenter ()){
			Spr_ChannelImage.spriteName = "Link05_iOS";	
			Label_ChannelID.text = NFreeSession.GetInstance().GetChannelID(NFreeChannel.AppleGameCenter);	
		}
	}

}
