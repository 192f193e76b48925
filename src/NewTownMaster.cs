using UnityEngine;

/// <summary>
/// Scene component with empty Start and Update; it only needs to exist in the scene.
/// </summary>
public class NewTownMaster : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	}

	
	// Update is called once per frame
	void Update () 
	{
	}
}
