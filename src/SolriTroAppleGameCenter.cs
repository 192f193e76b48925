/*
 * Forwards Apple Game Center requests from Unity to native functions on SolriTroUnityController.
 * SignIn stores its optional callback in the shared HANDLER_DIC under a fresh id from
 * IncrementHandler, recreates the session, then passes that id to the native sign-in. Every other
 * method first reads the session's Game Center channel ID and goes no further when it is null or
 * empty.
 */
using UnityEngine;


public class SolriTroAppleGameCenter {
	/// <summary>
	/// Signature of the callback SignIn registers; it is declared to receive only a SolriTroResult.
	/// </summary>
	public delegate void DelegateSignIn(SolriTroResult result);
	
	///////////////////////////////////////////////////////////////////////////
	// public function
	///////////////////////////////////////////////////////////////////////////
	public static void SignIn(DelegateSignIn callback) {
		// Apple Game Center 로그인	
		int handler = 0;
		// With no callback nothing is registered and the native sign-in gets handler 0.
		if (callback != null) {
			handler = SolriTroUnityController.IncrementHandler();
			SolriTroUnityController.HANDLER_DIC.Add(handler, callback as object);
		}

		// 세션 초기화
		SolriTroSession.CreateSession();
		
		//게임센터로 로그인한다. 
		SolriTroUnityController.solritro_apgc_signin(handler);
	}
	public static void SignOut() {
		// Apple Game Center 로그아웃	
		string channelID = SolriTroSession.GetInstance().GetChannelID(SolriTroChannel.AppleGameCenter);
		// Without a Game Center channel ID in the session, sign-out returns at once and gives no
		// signal.
		if (channelID==null || channelID.Length <=0)
			return;
		SolriTroUnityController.solritro_apgc_signout();
	}
	
	public static bool ShowAchievementUI() {
		// 게임센터 Achievement 목록 보여주기
		string channelID = SolriTroSession.GetInstance().GetChannelID(SolriTroChannel.AppleGameCenter);
		// Same channel guard as SignOut, but reported to the caller as false.
		if (channelID==null || channelID.Length <=0)
			return false;
		return SolriTroUnityController.solritro_apgc_show_achievement_ui();
	}
	public static bool ShowLeaderBoardUI(string szLeaderBoardID) {
		// 게임센터 LeaderBoard 목록 보여주기
		string channelID = SolriTroSession.GetInstance().GetChannelID(SolriTroChannel.AppleGameCenter);
		if (channelID==null || channelID.Length <=0)
			return false;
		return SolriTroUnityController.solritro_apgc_show_leaderboard_ui(szLeaderBoardID);
	}


	///////////////////////////////////////////////////////////////////////////
	// Score / Achievement
	///////////////////////////////////////////////////////////////////////////
	public static bool ReportScore(string szLeaderBoardID, int iScore) {
		// 게임센터 LeaderBoard 점수 등록
		string channelID = SolriTroSession.GetInstance().GetChannelID(SolriTroChannel.AppleGameCenter);
		if (channelID==null || channelID.Length <=0)
			return false;
		// Returns the native bool unchanged, so false may come from the native call or from the
		// channel guard above.
		return SolriTroUnityController.solritro_apgc_report_score(szLeaderBoardID, iScore);
	}
	public static bool ReportAchievement(string szAchievementID, int iPercentage) {
		// 게임센터 Achievement 항목 완료
		string channelID = SolriTroSession.GetInstance().GetChannelID(SolriTroChannel.AppleGameCenter);
		if (channelID==null || channelID.Length <=0)
			return false;
		return SolriTroUnityController.solritro_apgc_report_achievement(szAchievementID, iPercentage);
	}
}
