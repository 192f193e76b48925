/*
 * Holds references to the widgets of one guild member row and controls which of three grade marker
 * objects is visible. Code outside this class fills the labels, slider and buttons. Each of the
 * three Set methods activates one marker and hides the other two, skipping any marker that is
 * unassigned.
 */
using UnityEngine;
using System;
using System.Xml.Serialization ;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;

public class Guild_MemberListItemView : MonoBehaviour {

	public WD_GuildStruct.GuildUserInfo _GuildUserInfo = null;

	public UISprite Spr_BG = null;
	public UILabel Label_MemberName=null;
	public UILabel Label_MemberLevel=null;
	public UILabel Label_GP=null;
	
	public UISprite Spr_LeaderHero=null;
	public UILabel Label_LeaderHeroLevel=null;
	public UILabel Label_LeaderHeroClass=null;

	public UILabel Label_LoginTime=null;
	public UILabel Label_BP=null;	
	
	/// <summary>
	/// Hidden from the Inspector and excluded from Unity serialization, so this value exists only
	/// at runtime and starts at zero on every instance.
	/// </summary>
	[HideInInspector]
	[NonSerialized]
	public long FriendSeq ;
	/// <summary>
	/// Like FriendSeq, this is set only at runtime and starts at zero.
	/// </summary>
	[HideInInspector]
	[NonSerialized]
	public byte FriendServerSeq ;

	public UIButtonMessage Msg_MemberMenu=null;
	public UIButtonMessage Msg_AddFriend=null;
	public UIButtonMessage Msg_Visit=null;
	public UIButtonMessage Msg_Refuse=null;

	public UISlider Slider_Contribution=null;
	public UILabel  Label_Contribution=null;

	// 길마, 길드장, 길드원 차이
	public GameObject Obj_GuildMaster=null;  
	public GameObject Obj_GuildElder=null;  
	public GameObject Obj_GuildMember=null;  

	public Color MyListColor;

	/// <summary>
	/// The null checks let a row prefab leave out any marker. Each setter writes all three states,
	/// so the last call wins regardless of earlier ones.
	/// </summary>
	public void SetGuildMaster()		
	{		
		if (Obj_GuildMaster != null) {
			Obj_GuildMaster.SetActive(true);		
		}
		if (Obj_GuildElder != null) {
			Obj_GuildElder.SetActive(false);		
		}
		if (Obj_GuildMember != null) {
			Obj_GuildMember.SetActive(false);		
		}

	}
	
	
	/// <summary>
	/// Shows only the elder marker.
	/// </summary>
	public void SetGuildElder()		
	{		
		if (Obj_GuildMaster != null) {
			Obj_GuildMaster.SetActive(false);		
		}
		if (Obj_GuildElder != null) {
			Obj_GuildElder.SetActive(true);		
		}
		if (Obj_GuildMember != null) {
			Obj_GuildMember.SetActive(false);		
		}	
		
	}
	
	/// <summary>
	/// Shows only the plain member marker.
	/// </summary>
	public void SetGuildMember()		
	{		
		if (Obj_GuildMaster != null) {
			Obj_GuildMaster.SetActive(false);		
		}
		if (Obj_GuildElder != null) {
			Obj_GuildElder.SetActive(false);		
		}
		if (Obj_GuildMember != null) {
			Obj_GuildMember.SetActive(true);		
		}	

	}		


	
}
