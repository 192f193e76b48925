/*
 * Wraps Google Play Games calls to the native layer as static methods. SignIn registers an
 * optional callback under a fresh handler id, makes sure the session singleton exists, and then
 * starts the native sign-in with that id. Every other method first asks the session for the Google
 * Plus channel id. If that id is null or empty, the method returns false or does nothing without
 * calling native code. So these methods depend on a session already created by SignIn or
 * SolriTroSession.CreateSession.
 */
global using NFreeGooglePlus = SolriTroGooglePlus; // the SDK's older name
using UnityEngine;

public class SolriTroGooglePlus
{
	public delegate void DelegateSignIn(SolriTroResult result);

	public SolriTroGooglePlus()
	{
	}

	public static void SignIn(DelegateSignIn callback)
	{
		// Stays 0 when no callback is given; otherwise it is the key under which the callback
		// waits in HANDLER_DIC.
		int nHandler = 0;
		if (callback != null)
		{
			nHandler = SolriTroUnityController.IncrementHandler();
			SolriTroUnityController.HANDLER_DIC.Add(nHandler, callback);
		}

		// Creates the session only if it is missing; the channel-id checks in the other methods
		// read that instance through GetInstance.
		SolriTroSession.CreateSession();
		SolriTroUnityController.solritro_gpgs_signin(nHandler);
	}

	public static void SignOut()
	{
		string szChannelID = SolriTroSession.GetInstance().GetChannelID(SolriTroChannel.GooglePlus);
		if (szChannelID == null || szChannelID.Length == 0) return;

		SolriTroUnityController.solritro_gpgs_signout();
	}

	public static bool ShowAchievementUI()
	{
		string szChannelID = SolriTroSession.GetInstance().GetChannelID(SolriTroChannel.GooglePlus);
		if (szChannelID == null || szChannelID.Length == 0) return false;

		return SolriTroUnityController.solritro_gpgs_show_achievement_ui();
	}

	public static bool ShowLeaderBoardUI(string szLeaderBoardID)
	{
		string szChannelID = SolriTroSession.GetInstance().GetChannelID(SolriTroChannel.GooglePlus);
		if (szChannelID == null || szChannelID.Length == 0) return false;

		return SolriTroUnityController.solritro_gpgs_show_leaderboard_ui(szLeaderBoardID);
	}

	public static bool ReportScore(string szLeaderBoardID, int iScore)
	{
		string szChannelID = SolriTroSession.GetInstance().GetChannelID(SolriTroChannel.GooglePlus);
		if (szChannelID == null || szChannelID.Length == 0) return false;

		return SolriTroUnityController.solritro_gpgs_report_score(szLeaderBoardID, iScore);
	}

	public static bool ReportAchievement(string szAchievementID, int iPercentage)
	{
		string szChannelID = SolriTroSession.GetInstance().GetChannelID(SolriTroChannel.GooglePlus);
		if (szChannelID == null || szChannelID.Length == 0) return false;

		return SolriTroUnityController.solritro_gpgs_report_achievement(szAchievementID, iPercentage);
	}

	public static bool SetAchievement(string szAchievementID, int iPercentage)
	{
		string szChannelID = SolriTroSession.GetInstance().GetChannelID(SolriTroChannel.GooglePlus);
		if (szChannelID == null || szChannelID.Length == 0) return false;

		return SolriTroUnityController.solritro_gpgs_set_achievement(szAchievementID, iPercentage);
	}
}
