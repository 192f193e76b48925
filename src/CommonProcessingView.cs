/*
 * Shared busy indicator: hidden on load, toggled by ShowProcessingView, with IsOpen matching its
 * visibility.
 */
using UnityEngine;

public class CommonProcessingView : MonoBehaviour {

    public bool IsOpen = false;

	public static CommonProcessingView Instance = null;

	void Awake()
	{
		Instance = this;
		gameObject.SetActive(false);
	}

	void OnDestroy()
	{
		Instance = null;
	}

    public void ShowProcessingView(bool bShow)
	{
		gameObject.SetActive(bShow);
		IsOpen = bShow;
	}
}
