/*
 * Editor-only test hook: releasing Insert calls Enable, and releasing Delete calls Disable, on the
 * assigned media controller.
 */
using UnityEngine;

public class TestMovieMDisable : MonoBehaviour {

 
    public CustomMediaController	t;


	void Start () 
	{
    	
	}
	
	void Update () 
	{
        if (Application.isEditor)
        {
            if (Input.GetKeyUp(KeyCode.Insert))	// Play
            {
                t.Enable();        
            }
            else if (Input.GetKeyUp(KeyCode.Delete)) // Stop
            {
                t.Disable();
            }
        }
	}

    



}
