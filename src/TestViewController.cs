/*
 * Loads the Town scene after setting flags for a town visit that is not a battle tutorial.
 */
using UnityEngine;

public class TestViewController : MonoBehaviour 
{
	public void LoadTownSecne()
	{
		GlobalData.Instance.IsTownScene = true;
		GlobalData.Instance.IsBattleTutorial = false;

		LevelLoadManager.LoadLevel( "Town" );
	}
}
