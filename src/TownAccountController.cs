/*
 * Toggles the Google and iPhone account badges. Each platform has a linked sprite and a "_Need"
 * sprite, and at most one of the pair is shown. Both are hidden when auto-login is off or a
 * tutorial is playing; otherwise the bool picks which one appears. It also opens and closes an
 * account menu that registers with the back-button manager.
 */
using UnityEngine;

public class TownAccountController : MonoBehaviour 
{
	public GameObject Obj_GoogleAccount;
	public GameObject Obj_IPhoneAccount;

	public void SetGoogleController(bool bGoogleAccount)
	{
		// The auto-login check and the tutorial check hide both sprites the same way, so their
		// order does not change the result.
		if( GlobalData.Instance.PhoneAutoLogin == false )
		{
			Spr_GoogleController.gameObject.SetActive( false );
			Spr_GoogleController_Need.gameObject.SetActive(false);
			return;
		}

		if( GlobalData.Instance.IsTutorialPlaying == true )
		{
			Spr_GoogleController.gameObject.SetActive( false );
			Spr_GoogleController_Need.gameObject.SetActive(false);
			return;
		}

		// true shows the linked sprite, and false shows the "_Need" sprite instead.
		if( bGoogleAccount == true )
		{
			Spr_GoogleController.gameObject.SetActive( true );
			Spr_GoogleController_Need.gameObject.SetActive(false);
		}
		else
		{
			Spr_GoogleController.gameObject.SetActive( false );
			Spr_GoogleController_Need.gameObject.SetActive(true);
		}
	}

	public void SetIPhoneController(bool bIPhoneAccount)
	{	
		if( GlobalData.Instance.PhoneAutoLogin == false )
		{
			Spr_IPhoneController.gameObject.SetActive( false );
			Spr_IPhoneController_Need.gameObject.SetActive(false);
			return;
		}
		
		if( GlobalData.Instance.IsTutorialPlaying == true )
		{
			Spr_IPhoneController.gameObject.SetActive( false );
			Spr_IPhoneController_Need.gameObject.SetActive(false);
			return;
		}

		if( bIPhoneAccount == true )
		{
			Spr_IPhoneController.gameObject.SetActive( true );
			Spr_IPhoneController_Need.gameObject.SetActive(false);
		}
		else
		{
			Spr_IPhoneController.gameObject.SetActive( false );
			Spr_IPhoneController_Need.gameObject.SetActive(true);
		}
	}

	public void SetFacebookController()
	{
		// Hides all four badges whatever the auto-login or tutorial flags are.
		Spr_GoogleController.gameObject.SetActive( false );
		Spr_GoogleController_Need.gameObject.SetActive(false);

		Spr_IPhoneController.gameObject.SetActive( false );
		Spr_IPhoneController_Need.gameObject.SetActive(false);
	}

	public UISprite Spr_GoogleController;
	public UISprite Spr_IPhoneController;

	public UISprite Spr_GoogleController_Need;
	public UISprite Spr_IPhoneController_Need;

	public GameObject Obj_AccountMenu;

	public void OpenAccountMenuWindow()
	{
		if( Obj_AccountMenu != null )
		{
			Obj_AccountMenu.SetActive( true );
		}

		// This registration happens even when Obj_AccountMenu is unassigned and nothing was
		// opened.
		BackButtonManager.Instance.AddBackMessage(gameObject, "CloseAccountMenuWindow");
	}

	public void CloseAccountMenuWindow()
	{
		if( Obj_AccountMenu != null )
		{
			Obj_AccountMenu.SetActive( false );
		}
	}


}
