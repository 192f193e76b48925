// Stands in for the publisher SDK's native side: the Android class
// com.solritro.unitysdk.SolriTroUnityPlayerActivity that SolriTroUnityController calls through
// AndroidJavaClass.CallStatic. Register (called by the start's Boot, as installing the plugin would)
// hands that class name to this stand-in in the engine's AndroidJavaObject. Compiled into the game
// library (src/Game.csproj includes stubs/SDK) because its replies carry the game's SDK result codes
// and go to the game's SolriTroUnityController.
// This desktop player has no SDK account, store, social channel or push service, so: sign-in
// completes as a guest, who gets a player id ("guest1" for the device's first guest, kept in the
// device's storage until the session is reset, when the next sign-in makes the next guest), no token
// and the channels linked to that player; connecting a channel links it to the player (the device's
// account on that channel, one id kept in the device's storage), so the player is no longer a guest,
// unless another player of the device has it linked: then it is used, with the options to load that
// player (the session becomes that player's) or keep this one; disconnecting it unlinks it (the
// accounts permission, the phone's, is granted); the store is open but answers
// every purchase as not paid, and lists no products and no unfinished transactions; coupons list
// none; web views close at once; dialogs return their cancel choice; push does nothing; the network
// counts as usable. Like the SDK's UnitySendMessage, each reply reaches the controller on the next frame.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

public class SolriTroUnityPlayerActivity
{
	/// Only a test's own call sets this: the store then reports each purchase as paid, with no
	/// receipt, and keeps it as an unfinished transaction until it is consumed.
	public static bool StorePaysPurchases = false;

	static List<string[]> mReplies = new List<string[]>();
	static Dictionary<string, string> mUnconsumed = new Dictionary<string, string>();
	static ReplyPump mPump;
	static int mNextDialogID = 1;
	static int mNextTID = 1;
	static string mClipboard = string.Empty;
	static bool mUsePush = false;
	// The signed-in guest's player id and the number of guests made on this device.
	const string GuestKey = "SolriTroGuestPlayerID";
	const string GuestCountKey = "SolriTroGuestCount";
	// A linked channel's id: the key, with the channel's number and the player id after it; the
	// device's account on the channel: the key with the channel's number.
	const string ChannelKey = "SolriTroChannel";

	public const string ClassName = "com.solritro.unitysdk.SolriTroUnityPlayerActivity";

	public static void Register()
	{
		AndroidJavaObject.RegisterNative(ClassName, Call);
	}

	static object Call(string method, object[] a)
	{
		switch (method)
		{
			case "solritro_session_loginSession":
				if (!PlayerPrefs.HasKey(GuestKey))
				{
					int nGuests = PlayerPrefs.GetInt(GuestCountKey, 0) + 1;
					PlayerPrefs.SetInt(GuestCountKey, nGuests);
					PlayerPrefs.SetString(GuestKey, "guest" + nGuests);
				}
				LoginReply(a[0]);
				break;
			case "solritro_session_resetSession":
				PlayerPrefs.DeleteKey(GuestKey);
				break;
			case "solritro_session_getPlayerID":
				return PlayerPrefs.GetString(GuestKey, string.Empty);
			case "solritro_session_getGameToken":
				return string.Empty;
			case "solritro_session_getChannelID":
				return ChannelID((int)a[0]);
			case "solritro_channel_connectChannel":
				Connect(a[0], (int)a[1]);
				break;
			case "solritro_channel_selectChannel":
				Select(a[0], (int)a[1], (SolriTroChannelOptionType)(int)a[2], (string)a[3], (string)a[4]);
				break;
			case "solritro_channel_disconnectChannel":
				Disconnect(a[0], (int)a[1]);
				break;
			case "solritro_permission_account":
				Reply("solritro_permission_account_callback", a[0], true);
				break;
			case "solritro_gpgs_signin":
				Reply("solritro_gpgs_sign_in_callback", a[0], SolriTroResult.USER_CANCELED);
				break;
			case "solritro_send_game_log":
				// Taken and dropped: there is no log server.
				Reply("solritro_send_game_log_callback", a[0], SolriTroResult.SUCCESS, a[1]);
				break;
			case "solritro_setLocalNotification":
				return -1;
			case "solritro_sendPushNotification":
				Reply("solritro_send_gcm_callback", a[0], SolriTroResult.NOT_REGISTERED);
				break;
			case "solritro_setUsePushNotification":
				mUsePush = (bool)a[1];
				Reply("solritro_set_use_push_callback", a[0], SolriTroResult.SUCCESS);
				break;
			case "solritro_getUsePushNotification":
				Reply("solritro_get_use_push_callback", a[0], SolriTroResult.SUCCESS, mUsePush);
				break;
			case "solritro_show_notice":
			case "solritro_show_promotion":
			case "solritro_show_agreement":
			case "solritro_show_cs_inquiry":
			case "solritro_show_base":
				Reply(method + "_callback", a[0], NFreeUIView.NFreeUIViewState.CLOSED);
				break;
			case "solritro_show_coupon":
			case "solritro_get_coupon_remain_transaction":
				Reply(method + "_callback", a[0], SolriTroResult.SUCCESS, 0);
				break;
			case "solritro_verify_coupon":
			case "solritro_consume_coupon":
				Reply(method + "_callback", a[0], SolriTroResult.API_COUPON_INVALID_CODE, a[1], 0, false, "");
				break;
			case "solritro_copy_to_clipboard":
				mClipboard = (string)a[0];
				break;
			case "solritro_get_clipboardText":
				return mClipboard;
			case "solritro_facebook_request_my_profile":
			case "solritro_facebook_request_game_friends":
			case "solritro_facebook_request_invite_friends":
			case "solritro_facebook_request_inviters":
				Reply(method + "_callback", a[0], SolriTroResult.FACEBOOK_NOT_CONNECTED);
				break;
			case "solritro_facebook_post_status_update":
				Reply("solritro_facebook_post_status_callback", a[0], SolriTroResult.FACEBOOK_NOT_CONNECTED);
				break;
			case "solritro_iap_createIAP":
			case "solritro_iap_status":
				Reply(method + "_callback", a[0], SolriTroResult.OK);
				break;
			case "solritro_iap_get_sku_list":
				Reply("solritro_iap_get_sku_list_callback", a[0], SolriTroResult.SUCCESS, 0);
				break;
			case "solritro_iap_buy_item":
				Buy(a[0], (string)a[1], null);
				break;
			case "solritro_iap_buy_item_with_tid":
				Buy(a[0], (string)a[1], (string)a[2]);
				break;
			case "solritro_iap_consume_item":
				Reply("solritro_iap_consume_item_callback", a[0], mUnconsumed.Remove((string)a[1]) ? SolriTroResult.SUCCESS : SolriTroResult.IAP_NOT_EXIST_PURCHASE);
				break;
			case "solritro_iap_verify_item":
				Reply("solritro_iap_verify_item_callback", a[0], SolriTroResult.IAP_FAILED_VERIFY, "", "", a[1], "", "", 0, 0, "", "", "");
				break;
			case "solritro_iap_get_remain_transaction":
				RemainTransactions(a[0]);
				break;
			case "solritro_dialog_show_select_dialog":
			case "solritro_dialog_show_select_dialog_with_title":
			case "solritro_dialog_show_close_dialog":
			case "solritro_dialog_show_submit_dialog":
			case "solritro_dialog_show_submit_dialog_with_title":
				int nDialogID = mNextDialogID++;
				Reply("solritro_dialog_result_callback", nDialogID, SolriTroDialog.SolriTroDialogResult.CANCEL);
				return nDialogID;
			case "solritro_quit_app":
				Application.Quit();
				break;
			case "solritro_network_usable":
				return true;
			case "solritro_get_language_code":
				return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
			case "solritro_get_country_code":
				return RegionInfo.CurrentRegion.TwoLetterISORegionName;
			case "solritro_get_url_file_size":
				// The size of a remote file is unknown without the network.
				return 0;
		}
		return null;
	}

	/// Where the signed-in player's link to the channel is kept.
	static string LinkKey(int nChannel)
	{
		return ChannelKey + nChannel + PlayerPrefs.GetString(GuestKey, string.Empty);
	}

	/// The signed-in player's id on a channel, null when the channel is not linked to the player.
	static string ChannelID(int nChannel)
	{
		return PlayerPrefs.HasKey(LinkKey(nChannel)) ? PlayerPrefs.GetString(LinkKey(nChannel)) : null;
	}

	/// The sign-in's reply: the channels linked to the player, each its number and id.
	static void LoginReply(object nHandler)
	{
		List<object> fields = new List<object> { nHandler, SolriTroResult.SUCCESS, 0 };
		foreach (SolriTroChannel eChannel in Enum.GetValues(typeof(SolriTroChannel)))
			if (ChannelID((int)eChannel) != null)
				fields.AddRange(new object[] { (int)eChannel, ChannelID((int)eChannel) });
		fields[2] = (fields.Count - 3) / 2;
		Reply("solritro_login_session_callback", fields.ToArray());
	}

	/// Links the device's account on the channel (its id made when the channel is first connected on
	/// this device) to the player; one linked to another player of this device is used: the options are
	/// to load that player or to keep this one.
	static void Connect(object nHandler, int nChannel)
	{
		string szPlayerID = PlayerPrefs.GetString(GuestKey, string.Empty);
		string szChannelID = PlayerPrefs.GetString(ChannelKey + nChannel, ((SolriTroChannel)nChannel).ToString().ToLowerInvariant() + "-" + szPlayerID);
		string szOwner = Owner(nChannel, szChannelID, szPlayerID);
		if (szOwner != null)
		{
			Reply("solritro_connect_channel_callback", nHandler, SolriTroResult.CONNECT_CHANNEL_USED_CHANNELID, 2,
				nChannel, (int)SolriTroChannelOptionType.LoadChannelConnection, szChannelID, szOwner,
				nChannel, (int)SolriTroChannelOptionType.Cancel, szChannelID, szPlayerID);
			return;
		}
		PlayerPrefs.SetString(ChannelKey + nChannel, szChannelID);
		PlayerPrefs.SetString(LinkKey(nChannel), szChannelID);
		Reply("solritro_connect_channel_callback", nHandler, SolriTroResult.SUCCESS, 0);
	}

	/// The device's player, other than szExcept, that the channel id is linked to; null when none.
	static string Owner(int nChannel, string szChannelID, string szExcept)
	{
		for (int i = PlayerPrefs.GetInt(GuestCountKey, 0); i > 0; i--)
			if ("guest" + i != szExcept && PlayerPrefs.GetString(ChannelKey + nChannel + "guest" + i, null) == szChannelID)
				return "guest" + i;
		return null;
	}

	/// A used channel's option: loading makes the player the channel is linked to the signed-in one,
	/// keeping this one changes nothing; an option of a channel not so linked is refused.
	static void Select(object nHandler, int nChannel, SolriTroChannelOptionType eType, string szChannelID, string szPlayerID)
	{
		SolriTroResult eResult = SolriTroResult.API_NOT_CONNECTED_CHANNEL;
		if (eType == SolriTroChannelOptionType.Cancel)
			eResult = SolriTroResult.SUCCESS;
		else if (eType == SolriTroChannelOptionType.LoadChannelConnection && Owner(nChannel, szChannelID, PlayerPrefs.GetString(GuestKey, string.Empty)) == szPlayerID)
		{
			PlayerPrefs.SetString(GuestKey, szPlayerID);
			eResult = SolriTroResult.SUCCESS;
		}
		Reply("solritro_select_channel_callback", nHandler, eResult, nChannel, (int)eType, szChannelID, szPlayerID);
	}

	/// Unlinks the channel from the player; a channel not linked is refused.
	static void Disconnect(object nHandler, int nChannel)
	{
		string szChannelID = ChannelID(nChannel);
		if (szChannelID == null)
		{
			Reply("solritro_disconnect_channel_callback", nHandler, SolriTroResult.API_NOT_CONNECTED_CHANNEL, nChannel, 0, "", "");
			return;
		}
		PlayerPrefs.DeleteKey(LinkKey(nChannel));
		Reply("solritro_disconnect_channel_callback", nHandler, SolriTroResult.SUCCESS, nChannel, 0, szChannelID, PlayerPrefs.GetString(GuestKey, string.Empty));
	}

	/// A purchase: not paid, unless a test has set StorePaysPurchases.
	static void Buy(object nHandler, string szProductID, string szTID)
	{
		if (!StorePaysPurchases)
		{
			Reply("solritro_iap_buy_item_callback", nHandler, SolriTroResult.USER_CANCELED);
			return;
		}
		if (string.IsNullOrEmpty(szTID)) szTID = "T" + (mNextTID++);
		mUnconsumed[szTID] = szProductID;
		List<object> fields = new List<object> { nHandler, SolriTroResult.SUCCESS };
		AddPurchase(fields, szTID, szProductID);
		Reply("solritro_iap_buy_item_callback", fields.ToArray());
	}

	/// Paid purchases that were not consumed yet.
	static void RemainTransactions(object nHandler)
	{
		List<object> fields = new List<object> { nHandler, SolriTroResult.SUCCESS, mUnconsumed.Count };
		foreach (KeyValuePair<string, string> purchase in mUnconsumed)
			AddPurchase(fields, purchase.Key, purchase.Value);
		Reply("solritro_iap_get_remain_transaction_callback", fields.ToArray());
	}

	/// The ten fields of a purchase, in SolriTroPurchaseItem's order: player id, order id, TID,
	/// package name, product id, purchase time, purchase state, token, original JSON, signature.
	static void AddPurchase(List<object> fields, string szTID, string szProductID)
	{
		fields.AddRange(new object[] { "", "", szTID, "", szProductID, 0L, 0, "", "", "" });
	}

	static void Reply(string method, params object[] fields)
	{
		StringBuilder param = new StringBuilder();
		foreach (object field in fields)
			param.Append(SolriTroParamParser.MakeField(field));
		mReplies.Add(new string[] { method, param.ToString() });
		if (mPump == null)
		{
			GameObject go = new GameObject("SolriTroUnityPlayerActivity");
			GameObject.DontDestroyOnLoad(go);
			mPump = go.AddComponent<ReplyPump>();
		}
	}

	/// Hands the replies of the last frame to the SDK controller, as UnitySendMessage does.
	class ReplyPump : MonoBehaviour
	{
		void Update()
		{
			if (mReplies.Count == 0 || SolriTroUnityController.Instance == null) return;
			string[][] replies = mReplies.ToArray();
			mReplies.Clear();
			foreach (string[] reply in replies)
				SolriTroUnityController.Instance.gameObject.SendMessage(reply[0], reply[1], SendMessageOptions.DontRequireReceiver);
		}
	}
}
