using UnityEngine;
using UnityEngine.UI;

public class GUIObjectManager : MonoBehaviour
{
	/// <summary>
	/// Holds the last instance that woke; OnDestroy of that instance clears it, so check for null.
	/// </summary>
	public static GUIObjectManager Instance;

	public GameObject Gui3DObject;
	public Camera Gui3DCamera;

	void Awake()
	{
		Instance = this; 
	}
	void OnDestroy()
	{
		if (Instance == this)
			Instance = null;
	}
}
