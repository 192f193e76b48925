/*
 * Forwards Facebook requests from Unity to native functions on SolriTroUnityController. Each
 * request method takes an optional callback, stores it in the shared HANDLER_DIC under a fresh id
 * from IncrementHandler, logs that id and passes it with the arguments to the native call; without
 * a callback the id is 0 and nothing is stored. LogPurchase takes no callback and sends no
 * handler. The delegate types fix which result arguments each callback is declared to take.
 */
global using NFreeFacebook = SolriTroFacebook; // the SDK's older name
using UnityEngine;
using System.Collections.Generic;


public class SolriTroFacebook {
	/// <summary>
	/// Declared to receive the result and a single profile, unlike the list-based delegates below.
	/// </summary>
	public delegate void DelegateRequestMyProfile(SolriTroResult result, SolriTroFacebookProfile kProfile);
	public delegate void DelegateRequestGameFriends(SolriTroResult result, List<SolriTroFacebookProfile> kFriendsList);
	/// <summary>
	/// Invite results are declared as a list of ID strings rather than profiles.
	/// </summary>
	public delegate void DelegateRequestInviteFriends(SolriTroResult result, List<string> kInvitedIDList);
	public delegate void DelegateRequestInviters(SolriTroResult result, List<SolriTroFacebookProfile> kFriendsList);
	public delegate void DelegatePostStatusUpdate(SolriTroResult result);

	///////////////////////////////////////////////////////////////////////////
	// public function
	///////////////////////////////////////////////////////////////////////////
	#region Session
	public static void RequestMyProfile(DelegateRequestMyProfile callback) {
		// Facebook 내 프로필 얻기
		int handler = 0;
		// The callback is stored as object, so one dictionary can hold every delegate type in this
		// class under an int key.
		if (callback != null) {
			handler = SolriTroUnityController.IncrementHandler();
			SolriTroUnityController.HANDLER_DIC.Add(handler, callback as object);
		}
		SolriTroLog.Log("[SolriTroSession] RequestMyProfile : " + handler);
		SolriTroUnityController.solritro_facebook_request_my_profile(handler);
	}

	public static void RequestGameFriends(DelegateRequestGameFriends callback) {
		// Facebook 친구 리스트 얻기
		int handler = 0;
		if (callback != null) {
			handler = SolriTroUnityController.IncrementHandler();
			SolriTroUnityController.HANDLER_DIC.Add(handler, callback as object);
		}
		SolriTroLog.Log("[SolriTroSession] RequestGameFriends : " + handler);
		SolriTroUnityController.solritro_facebook_request_game_friends(handler);
	}

	public static void RequestInviteFriends(string szImageURL, string szAppLinkURL, DelegateRequestInviteFriends callback) {
		// Facebook 친구 초대 띄우기
		int handler = 0;
		if (callback != null) {
			handler = SolriTroUnityController.IncrementHandler();
			SolriTroUnityController.HANDLER_DIC.Add(handler, callback as object);
		}
		SolriTroLog.Log("[SolriTroSession] RequestGameFriends : " + handler);
		// The image and app-link URLs go through unchanged, after the handler id.
		SolriTroUnityController.solritro_facebook_request_invite_friends(handler, szImageURL, szAppLinkURL);
	}

	public static void RequestInviters(DelegateRequestInviters callback) {
		// Facebook 친구 초대 받은 사람 리스트 얻기
		int handler = 0;
		if (callback != null) {
			handler = SolriTroUnityController.IncrementHandler();
			SolriTroUnityController.HANDLER_DIC.Add(handler, callback as object);
		}
		SolriTroLog.Log("[SolriTroSession] RequestInviters : " + handler);
		SolriTroUnityController.solritro_facebook_request_inviters(handler);
	}

	public static void PostStatusUpdate(string szTitle, string szDescription, string szImgURL, string szLinkURL, DelegatePostStatusUpdate callback) {
		// Facebook Feed 쓰기
		int handler = 0;
		if (callback != null) {
			handler = SolriTroUnityController.IncrementHandler();
			SolriTroUnityController.HANDLER_DIC.Add(handler, callback as object);
		}
		SolriTroLog.Log("[SolriTroSession] PostStatusUpdate : " + handler);
		SolriTroUnityController.solritro_facebook_post_status_update(handler, szTitle, szDescription, szImgURL, szLinkURL);
	}

	/// <summary>
	/// No handler is created, so no result of the purchase log can reach the caller from here.
	/// </summary>
	public static void LogPurchase(float fAmount, string szCurrency) {
		// Facebook 결제 기록 
		SolriTroUnityController.solritro_facebook_log_purchase(fAmount, szCurrency);
	}
	#endregion
}
