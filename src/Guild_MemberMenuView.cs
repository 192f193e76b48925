/*
 * Switches the elder-change button between two sprite names and hides the menu object. The buttons
 * are used without null checks, so they must be assigned.
 */
using UnityEngine;
using System.Xml.Serialization ;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;

public class Guild_MemberMenuView : MonoBehaviour {
	
	public UIImageButton Btn_ChangeGuildMaster =null;
	public UIImageButton Btn_ChangeGuildElder =null;
	public UIImageButton Btn_ChangeGuildGuilder =null;



	/// <summary>
	/// Giving the normal, hover and pressed states the same sprite name keeps the button looking
	/// the same in every state.
	/// </summary>
	public void OnElderLimit()
	{		
		Btn_ChangeGuildElder.normalSprite = "Button09";
		Btn_ChangeGuildElder.hoverSprite = "Button09";
		Btn_ChangeGuildElder.pressedSprite = "Button09";
	}
	
	/// <summary>
	/// Reverses OnElderLimit by writing the other sprite name to all three states.
	/// </summary>
	public void OffElderLimit()
	{		
		Btn_ChangeGuildElder.normalSprite = "Button01";
		Btn_ChangeGuildElder.hoverSprite = "Button01";
		Btn_ChangeGuildElder.pressedSprite = "Button01";
	}	

	public void CloseGuildMemberMenu()
	{	
		this.gameObject.SetActive(false);
	}


}
