using UnityEngine;
 
//it's for initializing at first, whereas ThirdPartyManager.cs is nothing but making instance
public class ThirdParty : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		// Goes through Instance, so the manager is found or loaded from its prefab before init
		// runs.
		ThirdPartyManager.Instance.InitThirdParty();
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
}
