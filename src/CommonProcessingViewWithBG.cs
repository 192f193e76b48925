/*
 * A second shared busy indicator with its own Instance: hidden in Awake, toggled by
 * ShowProcessingView, with IsOpen tracking its visibility.
 */
using UnityEngine;


public class CommonProcessingViewWithBG : MonoBehaviour 
{
    public bool IsOpen = false;

	public static CommonProcessingViewWithBG Instance = null;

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
