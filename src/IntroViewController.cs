/*
 * Intro screen that waits Time seconds after Start, then loads either the Town scene or, when
 * IsServerTest is set, a server-test town scene.
 */
using UnityEngine;

public class IntroViewController : GameViewController {

	public bool IsServerTest = false;
	public float Time = 0;

	float _currentTime = 0;

	void Start()
	{
		_currentTime = UnityEngine.Time.time;
	}

	void Update()
	{
		if (UnityEngine.Time.time - _currentTime > Time)
		{
			if(IsServerTest)
			{
				LevelLoadManager.LoadLevel("Town_ServerTest");
			}
			else
			{
				// Before Town loads, stores the real startup time on the rebuild UI controller if
				// one exists, and marks the game as in town rather than in the battle tutorial.
				if (RebuildUIViewController.Instance != null)
					RebuildUIViewController.Instance._startTime = UnityEngine.Time.realtimeSinceStartup;

                GlobalData.Instance.IsBattleTutorial = false;
				GlobalData.Instance.IsTownScene = true;
				LevelLoadManager.LoadLevel("Town");

            }    
		}
	}
}
