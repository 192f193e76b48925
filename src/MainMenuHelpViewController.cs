/*
 * Shows four help overlay objects together and hides them together, so the overlays act as one
 * help layer.
 */
using UnityEngine;

public class MainMenuHelpViewController : MonoBehaviour 
{
    public GameObject Obj_HelpBottomLeft = null;
    public GameObject Obj_HelpBottomRight = null;
    public GameObject Obj_HelpTopLeft = null;
    public GameObject Obj_HelpTopRight = null;

    public void OpenMenuHelp()
    {
        Obj_HelpBottomLeft.SetActive(true);
        Obj_HelpBottomRight.SetActive(true);
        Obj_HelpTopLeft.SetActive(true);
        Obj_HelpTopRight.SetActive(true);
		// Opening registers CloseMenuHelp with BackButtonManager under this object, so the back
		// button can close the overlays; CloseMenuHelp itself does not touch that registration.
		BackButtonManager.Instance.AddBackMessage(gameObject, "CloseMenuHelp", null);
    }

    public void CloseMenuHelp()
    {
        Obj_HelpBottomLeft.SetActive(false);
        Obj_HelpBottomRight.SetActive(false);
        Obj_HelpTopLeft.SetActive(false);
        Obj_HelpTopRight.SetActive(false);
    }
}
