/*
 * Routes each scene change through an intermediate "Loading" scene. LoadLevel records the target
 * in NextLevelName and sets the global town and friend-town flags from it; for "NewLogin" it
 * instead disconnects the socket and tears down leftover singletons. It then loads "Loading"
 * synchronously. The loading view controller later reads NextLevelName to start the real
 * asynchronous load, so NextLevelName must be set before "Loading" starts.
 */
using System;
using UnityEngine;

public static class LevelLoadManager
{
	/// <summary>
	/// Destroys the game objects of several singletons that would otherwise survive a return to
	/// login, and empties the player's stage, star and theme-reward lists. Does nothing while the
	/// current scene is "Splash".
	/// </summary>
	static void RemoveRemainObjects()
	{
		if(Application.loadedLevelName == "Splash")
		{
			return;
		}

		GameObject instance = MainTutorial.Instance.gameObject;
		
		if (instance != null)
		{
			// The tutorial is closed before its object is destroyed, just as guild connections are
			// cleared below before the guild socket object goes.
			MainTutorial.Instance.CloseTutorial();

			UnityEngine.Object.Destroy(instance);
			
			instance = null;
		}

		instance = DefencePvEController.Instance.gameObject;
		
		if (instance != null)
		{
			UnityEngine.Object.Destroy(instance);
			
			instance = null;
		}

		instance = GuildSocket.Instance.gameObject;
		
		if (instance != null)
		{
			GuildSocket.Instance.ClearConnections(true);
			
			UnityEngine.Object.Destroy(instance);
			
			instance = null;
		}

		instance = DefenceBattleBoard.Instance.gameObject;
		
		if (instance != null)
		{
			UnityEngine.Object.Destroy(instance);
			
			instance = null;
		}

		instance = StageTriggerController.Instance.gameObject;
		
		if (instance != null)
		{
			UnityEngine.Object.Destroy(instance);
			
			instance = null;
		}

		instance = ContentsManager.Instance.gameObject;
		
		if (instance != null)
		{
			UnityEngine.Object.Destroy(instance);

			instance = null;
		}

		if (UserDataManager.Instance.MyStageAchieveStarList != null)
		{
			UserDataManager.Instance.MyStageAchieveStarList.elementVector.Clear();
		}
		
		if (UserDataManager.Instance.MyStageList != null)
		{
			UserDataManager.Instance.MyStageList.elementVector.Clear();
		}
		
		if (UserDataManager.Instance.MyThemeRewardedList != null)
		{
			UserDataManager.Instance.MyThemeRewardedList.elementVector.Clear();
		}

		TalkBoxManager.Instance.Release(false, 0);
	}	

	public static void LoadLevel(string levelName)
	{
		SoundEffectModule.StopBGM();

		// Stored before any branch runs, since the loading controller reads it to choose which
		// level to load asynchronously.
		NextLevelName = levelName;
		
		if (levelName == "NewLogin")
		{
			// The socket is shut down only when connected; the object cleanup below runs either
			// way.
			if (AsyncSocket.Instance.IsConnected())
			{
				ObjectManager.Instance.SetServerWarnning(true);
				
				AsyncSocket.Instance.mUseInternetAccessable = false;
				
				AsyncSocket.Instance.Shutdown(true, AsyncNetwork.DisconnectReason.Client_Disconnect, false);
			}

			RemoveRemainObjects();
		}
		else if (levelName == "NewBattle")
		{
			GlobalData.Instance.IsTownScene = false;
			GlobalData.Instance.IsFriendTownScene = false;
		}
		else if (levelName == "FriendTown")
		{
			GlobalData.Instance.IsTownScene = false;
			GlobalData.Instance.IsFriendTownScene = true;
		}
		else
		{
			GlobalData.Instance.IsTownScene = true;
			GlobalData.Instance.IsFriendTownScene = false;
		}
		
		Application.LoadLevel("Loading");
	}

	static public LoadingSceneType SceneType;
	
	public static string NextLevelName = null;
}
