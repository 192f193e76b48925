/*
 * In Town, sends this button's message to BackButtonManager's DeleteBackMessage.
 */
using UnityEngine;

public class UIButtonMessageBackButton : UIButtonMessage 
{
	void Start()
	{
		if (Application.loadedLevelName == "Town")
		{
			target = BackButtonManager.Instance.gameObject;
			functionName = "DeleteBackMessage";
		}
	}
	
	void Update () 
	{

	}
}
