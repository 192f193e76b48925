using UnityEngine;

public class SolriTroUnity
{
	public static SolriTroUnity _instance;
	public SolriTroUnityController _controller;

	public static string Version { get { return "0.0.1"; } }

	public static SolriTroUnity Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new SolriTroUnity();
			}
			return _instance;
		}
	}

	// Gets the singleton object automatically
	public SolriTroUnityController Controller
	{
		get
		{
			// If the instance isnt assigned, check if there is a controller in scene
			if (_controller == null)
			{
				_controller = (SolriTroUnityController)GameObject.FindObjectOfType(typeof(SolriTroUnityController));

				// If the controller didnt exist, create it
				if (_controller == null)
				{
					_controller = new GameObject("SolriTroUnityController").AddComponent<SolriTroUnityController>();
					// Keeps the created controller across scene loads.
					GameObject.DontDestroyOnLoad(_controller);
				}
			}
			return _controller;
		}
		
		// Keeps the first controller. A different one assigned later has its GameObject destroyed,
		// and assigning null clears the reference.
		set
		{
			if (_controller == value)
				return;
			
			if (_controller != null && value != null) 
			{
				GameObject.Destroy(value.gameObject);
			} 
			else 
			{
				_controller = value;
			}
		}
	}

}
