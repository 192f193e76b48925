/*
 * Holds one guild board row: its message data, label and layout references, and a support request
 * button. The two Guild*SurportBtn methods toggle that button.
 */
using System;
using UnityEngine;

public class Guild_BoardListItemView : MonoBehaviour 
{
	public 		String 	UserNickName;
	public 		String 	Msg;
	public 		String 	WriteTime;
	public		int		MsgSeq;
	public		Byte	CurrentSoldierCount;
	public		Byte	MaxSoldierCount;

	public UILabel	Label_Msg;
	public GameObject MyMemberObj;
	public UILabel Label_MyMemberTime;
	public UIButtonMessage Msg_Request;

	public GameObject UnknowObj;
	public UILabel Label_UnknowTime;

	public UISprite Spr_MessgeBG;

	/// <summary>
	/// The null check lets rows without a support button be used.
	/// </summary>
	public void		OffGuildSurportBtn()
	{
		if(Msg_Request != null)
		{
			Msg_Request.gameObject.SetActive(false);
		}
	}

	public void		OnGuildSurportBtn()
	{
		if(Msg_Request != null)
		{
			Msg_Request.gameObject.SetActive(true);
		}
	}

	public void		ResizeMessageBG()
	{
	}
}
