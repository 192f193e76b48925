/*
 * Forwards game requests to a native Android activity class and turns the native replies back into
 * C# callbacks. The static wrappers share one AndroidJavaClass and call its static Java methods by
 * name. The public instance methods receive each reply as a single string. A caller that wants an
 * answer stores its delegate in HANDLER_DIC under a key from IncrementHandler and passes that key
 * with the request. Each reply method reads the key first, looks up the delegate, parses the
 * remaining fields in a fixed order and invokes the delegate only if its type matches. Awake must
 * run before any wrapper is used, and the global alias lets every file in the project use this
 * class as NFreeUnityController.
 */
global using NFreeUnityController = SolriTroUnityController; // the SDK's older name
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;

//**************************************************************************************//
/// <summary>
/// SolriTroUnityController
/// 유니티에서 넘어온 SDK 요청 호출을 처리해 주는 요소를 구현하였습니다.
/// @SolriTroUnity 의 Controller 속성에 바인드 되며, SDK 라이브러리 요청 함수를 제공합니다.
/// </summary>
public class SolriTroUnityController : MonoBehaviour
{
    /// <summary>
    /// 인스턴스 참조용
    /// </summary>
    public static SolriTroUnityController Instance;

    /// <summary>
    /// Static and shared by every wrapper. It stays null until the first Awake, so calling any
    /// wrapper before then throws NullReferenceException. Each Awake replaces it with a fresh
    /// AndroidJavaClass for the same Java class.
    /// </summary>
    static AndroidJavaClass mActivityClass; //네이티브 함수 실행을 위한 java object

    #region .. Variable

    /// <summary>
    /// The field initializer runs when the component is constructed, so the object exists before
    /// Awake calls Create(true) on it and before Update starts ticking it.
    /// </summary>
    public SolriTroLog mLogInstance = new SolriTroLog();
    #endregion

    #region .. SDK APIs

    /// <summary>
    /// 타인이 로그 카운팅을 하고 콜백을 받기 위해서 함수 포인터를 받아서 처리하도록 합니다.
    /// </summary>
    /// <param name="result"></param>
    /// <param name="szLogKey"></param>
    public delegate void DelegateSendLog(SolriTroResult result, string szLogKey);

    /// <summary>
    /// Maps a handler key to the delegate waiting for a native reply. Every reply method here only
    /// reads it, with TryGetValue. A reply whose key has no entry, or whose entry is a different
    /// delegate type than that reply expects, is dropped without any call.
    /// </summary>
    public static Dictionary<int, System.Object> HANDLER_DIC = new Dictionary<int, System.Object>();
    /// <summary>
    /// The next key that IncrementHandler will hand out. It starts at 0 and only moves upward
    /// through IncrementHandler.
    /// </summary>
    public static int HANDLER_UNIQUE_KEY = 0;

    /// <summary>
    /// Returns the counter and then increments it. The first call returns 0 and leaves the counter
    /// at 1, and the next call returns 1. Keys do not repeat until the int wraps past int.MaxValue
    /// into negative values in the default unchecked context. Until then the -1 default in the
    /// reply methods is never a key this method has issued.
    /// </summary>
    public static int IncrementHandler()
    {
        return HANDLER_UNIQUE_KEY++;
    }

    #endregion

    /// <summary>
    /// Awake binds this component as SolriTroUnity's Controller and the static Instance, and it
    /// opens the native activity class. The last controller to wake takes both roles.
    /// </summary>
    void Awake()
    {
        //싱글톤 
        if (SolriTroUnity.Instance.Controller != this)
        {
            //주인 !
            SolriTroUnity.Instance.Controller = this;
        }

        // Instance is overwritten without a check, so if a second controller wakes, both Instance
        // and SolriTroUnity's Controller point at the newest one.
        Instance = this;
        // Keeps this GameObject, and with it the reply methods the native side calls, alive across
        // scene loads while requests are still pending.
        GameObject.DontDestroyOnLoad(this.gameObject);

        // Every wrapper below calls static methods on this Java class by name. A name or argument
        // list that does not match a static method on that class fails at call time, not at
        // compile time.
        mActivityClass = new AndroidJavaClass("com.solritro.unitysdk.SolriTroUnityPlayerActivity");

        // Awake runs before the first Update, so the log helper is always created before Update
        // starts ticking it.
        mLogInstance.Create(true);

    }

    /// <summary>
    /// Advances the log helper once per frame, only while this component is enabled.
    /// </summary>
    void Update()
    {
        mLogInstance.Update();
    }

    /// <summary>
    /// Clears the binding only when it still points at this component, so destroying an older
    /// duplicate leaves the newer controller bound. Instance and mActivityClass keep their values.
    /// </summary>
    void OnDestroy()
    {
        if (SolriTroUnity.Instance.Controller == this)
        {
            SolriTroUnity.Instance.Controller = null;
        }           
    }

    // ======== Custom Log

    /// <summary>
    /// 단순 로그 전송
    /// </summary>
    /// <param name="szURL">로그 서버 주소</param>
    /// <param name="kData">데이터 정보</param>
    /// <param name="callback">전송 결과 콜백</param>
    public void SendLog(string szURL, SolriTroLogData kData, DelegateSendLog callback)
    {
        // Each entry joins a field name and its value with '&', in the order Database, Collection,
        // Log. For DB "game", Table "login" and Contents "x", the first entry is "Database&game"
        // and the last is "Log&x".
        string[] postData = new string[]
        {
            "Database&" + kData.DB,
            "Collection&" + kData.Table,
            "Log&" + kData.Contents,
        };

        // The lambda ignores the string DoRequest passes back and gives the callback
        // kData.Contents as its szLogKey argument. The callback therefore receives the log
        // contents, paired with the result value from the request.
        SolriTroHttpUtl.DoRequest(szURL, postData, (param, szParam) =>
        {
            // A null callback is allowed: the request is still sent, and its outcome is simply not
            // reported.
            if(callback != null)
                callback(param, kData.Contents);
        });
    }

    // ======== SDK APIs

	//in solritro plugin
	// nHandler : callback을 받기 위한 handler 이며 unique 한 값이어야 합니다. 값중복시 정상적으로 callback 을 받을 수 없습니다.
    public static void solritro_permission_account(int nHandler, string szErrorToastMsg)
    {
        // The same key comes back as the first field of solritro_permission_account_callback,
        // which looks it up in HANDLER_DIC.
        mActivityClass.CallStatic("solritro_permission_account", nHandler, szErrorToastMsg);
    }
	
	//세션 생성.
    public static void solritro_session_createSession(string szCallbackObject)
    {
        // Unlike most requests, this takes no handler key, so no reply for it is routed through
        // HANDLER_DIC.
        mActivityClass.CallStatic("solritro_session_createSession", szCallbackObject);
    }

	//세션 리셋.
    public static void solritro_session_resetSession()
    {
        // Takes no arguments and no handler key, and returns nothing, so the caller gets no
        // completion signal here.
        mActivityClass.CallStatic("solritro_session_resetSession");
    }

	//사용자 로그인 요청.
    public static void solritro_session_loginSession(int nHandler)
    {
        // The reply arrives in solritro_login_session_callback with this key, the result and the
        // list of linked channels.
        mActivityClass.CallStatic("solritro_session_loginSession", nHandler);
    }
    
	//planet player ID
    public static string solritro_session_getPlayerID()
    {
        // CallStatic<string> blocks until the Java method returns and hands back its string
        // directly, with no handler key or reply method involved.
        return mActivityClass.CallStatic<string>("solritro_session_getPlayerID");
    }

	//서버로그인된 후에 인증을 위한 키값.
    public static string solritro_session_getGameToken()
    {
        // This is a synchronous query like solritro_session_getPlayerID, with no callback.
        return mActivityClass.CallStatic<string>("solritro_session_getGameToken");
    }
   
    //지역 값 설정.
    public static void solritro_config_set_zone(string szZone)
    {
        // A one-way JNI call with no reply and no handler key.
        mActivityClass.CallStatic("solritro_config_set_zone", szZone);
    }

    //client등에서 우리 기본 서버 대신에 사용자 서버의 api 서버 주소를 받아오기 위해서 사
    public static void solritro_config_set_custom_sdk_url(string szURL)
    {
        // Also one-way: the URL string is passed to Java unchanged, and nothing reports back.
        mActivityClass.CallStatic("solritro_config_set_custom_sdk_url", szURL);
    }

    public static string solritro_api_address_log()
    {
        // Returns a string synchronously from Java.
        return mActivityClass.CallStatic<string>("solritro_api_address_log");
    }

    public static void solritro_send_game_log(int nHandler, string szLogKey, string szDB, string szTable, string szLog)
    {
        // The reply arrives in solritro_send_game_log_callback, which passes back the log key read
        // from the reply, not the szLogKey sent here.
        mActivityClass.CallStatic("solritro_send_game_log", nHandler, szLogKey, szDB, szTable, szLog);
    }

    // 소셜 네트워크/메신저 연동 요청
    public static string solritro_session_getChannelID(int nChannelNum)
    {
        // The channel is passed as a plain int, the same number the reply methods later cast to
        // SolriTroChannel.
        return mActivityClass.CallStatic<string>("solritro_session_getChannelID", nChannelNum);
    }

	//특정채널 연동.
    public static void solritro_channel_connectChannel(int nHandler, int nChannelNum)
    {
        // The reply arrives in solritro_connect_channel_callback with the result and a list of
        // channel options.
        mActivityClass.CallStatic("solritro_channel_connectChannel", nHandler, nChannelNum);
    }
    
	//해당 채널 switch
    public static void solritro_channel_selectChannel(int nHandler, int nChannelNum, int nOptionType, string szChannelID, string szPlayerID)
    {
        // The argument order is channel number, then option type, then the two IDs.
        // solritro_select_channel_callback reads its fields back in the same order.
        mActivityClass.CallStatic("solritro_channel_selectChannel", nHandler, nChannelNum, nOptionType, szChannelID, szPlayerID);
    }

	//특정채널 연동해제
    public static void solritro_channel_disconnectChannel(int nHandler, int nChannelNum)
    {
        // The reply arrives in solritro_disconnect_channel_callback, which has the same
        // single-option layout as the select reply.
        mActivityClass.CallStatic("solritro_channel_disconnectChannel", nHandler, nChannelNum);
    }

    public static int solritro_setLocalNotification(int nSecond, int nNotificationID, string szTitle, string szMsg, string szSnd, bool bVibrate)
    {
        // Six arguments are passed, and the Java method's int is returned directly. The C# bool
        // maps to a Java boolean in the JNI signature.
        return mActivityClass.CallStatic<int>("solritro_setLocalNotification", nSecond, nNotificationID, szTitle, szMsg, szSnd, bVibrate);
    }

    public static bool solritro_cancelLocalNotification(int nPushID)
    {
        // Returns the Java boolean directly, with no handler key.
        return mActivityClass.CallStatic<bool>("solritro_cancelLocalNotification", nPushID);
    }

    public static void solritro_sendPushNotification(int nHandler, string szPlayerID, int nNotificationID, string szTitle, string szMsg, string szSnd, bool bVibrate)
    {
        // The reply arrives in solritro_send_gcm_callback, which carries only the handler key and
        // a result code.
        mActivityClass.CallStatic("solritro_sendPushNotification", nHandler, szPlayerID, nNotificationID, szTitle, szMsg, szSnd, bVibrate);
    }

    //해당 기기에 PushNotification 수신여부 설정.
    public static void solritro_setUsePushNotification(int nHandler, bool bUse)
    {
        // The reply arrives in solritro_set_use_push_callback and carries only the key and a
        // result.
        mActivityClass.CallStatic("solritro_setUsePushNotification", nHandler, bUse);
    }
    
	// 해당 기기에 수신 등록이 되어있는지 조회한다.
    public static void solritro_getUsePushNotification(int nHandler)
    {
        // The reply arrives in solritro_get_use_push_callback, which reads a result followed by a
        // bool.
        mActivityClass.CallStatic("solritro_getUsePushNotification", nHandler);
    }


    public static void solritro_show_notice(int nHandler, bool bIgnoreDontShowForToday, string szTitle)
    {
        // The reply arrives in solritro_show_notice_callback as a view-state int, with no result
        // code.
        mActivityClass.CallStatic("solritro_show_notice", nHandler, bIgnoreDontShowForToday, szTitle); 
    }


    public static void solritro_show_promotion(int nHandler, bool bIgnoreDontShowForToday)
    {
        // The reply arrives in solritro_show_promotion_callback in the same state-only layout as
        // the notice reply.
        mActivityClass.CallStatic("solritro_show_promotion", nHandler, bIgnoreDontShowForToday);
    }

    public static void solritro_show_agreement(int nHandler, string szTitle, string szTermsURL, string szPrivacyURL)
    {
        // Both URLs are passed through unchanged. The reply arrives in
        // solritro_show_agreement_callback as a view state.
        mActivityClass.CallStatic("solritro_show_agreement", nHandler, szTitle, szTermsURL, szPrivacyURL);
    }


    public static void solritro_show_cs_inquiry(int nHandler, string szTitle)
    {
        // The reply arrives in solritro_show_cs_inquiry_callback as a view state.
        mActivityClass.CallStatic("solritro_show_cs_inquiry", nHandler, szTitle);
    }

    public static void solritro_show_base(int nHandler, string szTitle, string szURL, bool bUseSpinner, bool bUseCancelable)
    {
        // The two bools are passed in the order spinner, then cancelable. The reply arrives in
        // solritro_show_base_callback.
        mActivityClass.CallStatic("solritro_show_base", nHandler, szTitle, szURL, bUseSpinner, bUseCancelable);
    }

    public static void solritro_show_coupon(int nHandler, string szTitle, bool bWithConsume)
    {
        // The reply arrives in solritro_show_coupon_callback as a result and a counted coupon
        // list.
        mActivityClass.CallStatic("solritro_show_coupon", nHandler, szTitle, bWithConsume);
    }

    public static void solritro_get_coupon_remain_transaction(int nHandler, bool bWithConsume)
    {
        // The reply arrives in solritro_get_coupon_remain_transaction_callback, which drops
        // entries whose key is not positive.
        mActivityClass.CallStatic("solritro_get_coupon_remain_transaction", nHandler, bWithConsume);
    }

    /// <summary>
    /// Verify the coupon key.
    /// </summary>
    /// <param name="nHandler"></param>
    /// <param name="nKey"></param>
    public static void solritro_verify_coupon(int nHandler, long nKey)
    {
        // The key is a C# long, so the JNI signature uses a Java long. A Java method taking int
        // would not match.
        mActivityClass.CallStatic("solritro_verify_coupon", nHandler, nKey);
    }

    /// <summary>
    /// Cousume the coupon key.
    /// </summary>
    /// <param name="nHandler"></param>
    /// <param name="nKey"></param>
    public static void solritro_consume_coupon(int nHandler, long nKey)
    {
        // The reply arrives in solritro_consume_coupon_callback in the same single-coupon layout
        // as verify.
        mActivityClass.CallStatic("solritro_consume_coupon", nHandler, nKey);
    }

    public static void solritro_show_toast_message(string szMessage, int nDuration)
    {
        // A one-way call. The duration int is passed to Java as is.
        mActivityClass.CallStatic("solritro_show_toast_message", szMessage, nDuration);
    }


    /// <summary>
    /// 클립보드에 복사하고 Toast 로 메시지를 출력한다.
    /// </summary>
    /// <param name="szData"></param>
    /// <param name="szToastMessage">설정시에만 출력</param>
    public static void solritro_copy_to_clipboard(string szData, string szToastMessage)
    {
        mActivityClass.CallStatic("solritro_copy_to_clipboard", szData, szToastMessage);
    }


    /// <summary>
    /// 클립보드에 저장되어있는 텍스트를 가져온다.
    /// </summary>
    /// <returns>텍스트 없을시 Empty String</returns>
    public static string solritro_get_clipboardText()
    {
        // A synchronous JNI query whose string is returned directly.
        return mActivityClass.CallStatic<string>("solritro_get_clipboardText");
    }
    

    public static string solritro_get_packet_name()
    {
        // This and the next two methods are synchronous queries returning the Java string
        // directly.
        return mActivityClass.CallStatic<string>("solritro_get_packet_name");
    }

    public static string solritro_get_bundle_version()
    {
        return mActivityClass.CallStatic<string>("solritro_get_bundle_version");
    }

    public static string solritro_get_sha_hash()
    {
        return mActivityClass.CallStatic<string>("solritro_get_sha_hash");
    }

    public static string solritro_get_provisioning()
    {
        return string.Empty;
    }


    #region .. GooglePlus SDK APIs

    public static void solritro_gpgs_signin(int nHandler)
    {
        // The reply arrives in solritro_gpgs_sign_in_callback with only a result code.
        mActivityClass.CallStatic("solritro_gpgs_signin", nHandler);
    }

    public static void solritro_gpgs_signout()
    {
        // The Java method called is named solritro_googleplus_signout, not the wrapper's own name,
        // so a rename on either side must keep this string.
        mActivityClass.CallStatic("solritro_googleplus_signout");
    }

    public static bool solritro_gpgs_show_achievement_ui()
    {
        // The bool comes straight back from Java. There is no handler key and no reply method.
        return mActivityClass.CallStatic<bool>("solritro_gpgs_show_achievement_ui");
    }

    public static bool solritro_gpgs_show_leaderboard_ui(string szLeaderBoardID)
    {
        // The leaderboard ID string is passed unchanged, and the Java boolean is returned.
        return mActivityClass.CallStatic<bool>("solritro_gpgs_show_leaderboard_ui", szLeaderBoardID);
    }

    public static bool solritro_gpgs_report_score(string szLeaderBoardID, int iScore)
    {
        // The score is passed as a Java int.
        return mActivityClass.CallStatic<bool>("solritro_gpgs_report_score", szLeaderBoardID, iScore);
    }

    public static bool solritro_gpgs_report_achievement(string szAchievementID, int iPercentage)
    {
        // Takes the same argument shape as solritro_gpgs_set_achievement but calls a different
        // Java method.
        return mActivityClass.CallStatic<bool>("solritro_gpgs_report_achievement", szAchievementID, iPercentage);
    }

    /// <summary>
    /// Flush the achievement percentage.
    /// </summary>
    /// <param name="szAchievementID"></param>
    /// <param name="iPercentage"></param>
    /// <returns></returns>
    public static bool solritro_gpgs_set_achievement(string szAchievementID, int iPercentage)
    {
        // Returns the Java boolean directly.
        return mActivityClass.CallStatic<bool>("solritro_gpgs_set_achievement", szAchievementID, iPercentage);
    }

    #endregion

    #region .. AppleGameCenter SDK APIs

    public static void solritro_apgc_signin(int nHandler)
    {
    }

    public static void solritro_apgc_signout()
    {
    }

    public static bool solritro_apgc_show_achievement_ui()
    {
        return false;
    }

    public static bool solritro_apgc_show_leaderboard_ui(string szLeaderBoardID)
    {
        return false;
    }

    public static bool solritro_apgc_report_score(string szLeaderBoardID, int iScore)
    {
        return false;
    }

    public static bool solritro_apgc_report_achievement(string szAchievementID, int iPercentage)
    {
        return false;
    }

    #endregion

    #region .. Facebook APIs

    public static void solritro_facebook_request_my_profile(int nHandler)
    {
        // The reply arrives in solritro_facebook_request_my_profile_callback, which reads profile
        // fields only on SUCCESS.
        mActivityClass.CallStatic("solritro_facebook_request_my_profile", nHandler);
    }

    public static void solritro_facebook_request_game_friends(int nHandler)
    {
        // The reply arrives in solritro_facebook_request_game_friends_callback as a counted
        // profile list.
        mActivityClass.CallStatic("solritro_facebook_request_game_friends", nHandler);
    }

    public static void solritro_facebook_request_invite_friends(int nHandler, string szImageURL, string szAppLinkURL)
    {
        // The reply arrives in solritro_facebook_request_invite_friends_callback as a counted list
        // of ID strings.
        mActivityClass.CallStatic("solritro_facebook_request_invite_friends", nHandler, szImageURL, szAppLinkURL);
    }

    public static void solritro_facebook_request_inviters(int nHandler)
    {
        // The reply arrives in solritro_facebook_request_inviters_callback in the same layout as
        // the game-friends reply.
        mActivityClass.CallStatic("solritro_facebook_request_inviters", nHandler);
    }

    public static void solritro_facebook_post_status_update(int nHandler, string szTitle, string szDesc, string szPicture, string szLink)
    {
        // The reply arrives in solritro_facebook_post_status_callback with only a result code.
        mActivityClass.CallStatic("solritro_facebook_post_status_update", nHandler, szTitle, szDesc, szPicture, szLink);
    }

    public static void solritro_facebook_log_purchase(float fAmount, string szCurrency)
    {
        // fAmount is a C# float, so the JNI signature uses a Java float. No handler key is passed,
        // and no reply is routed.
        mActivityClass.CallStatic("solritro_facebook_log_purchase", fAmount, szCurrency);
    }

    #endregion

    #region .. IAP APIs

    public static void solritro_iap_createIAP(int nHandler, int nStoreType, string szIAPKey)
    {
        // The store type is passed as a plain int. The reply arrives in
        // solritro_iap_createIAP_callback.
        mActivityClass.CallStatic("solritro_iap_createIAP", nHandler, nStoreType, szIAPKey);
    }

    public static void solritro_iap_status(int nHandler, int nStoreType)
    {
        // The reply arrives in solritro_iap_status_callback with only a result code.
        mActivityClass.CallStatic("solritro_iap_status", nHandler, nStoreType);
    }

    public static void solritro_iap_buy_item(int nHandler, string szProductKey)
    {
        // The reply arrives in solritro_iap_buy_item_callback, which reads ten purchase fields on
        // SUCCESS.
        mActivityClass.CallStatic("solritro_iap_buy_item", nHandler, szProductKey);
    }

    public static void solritro_iap_buy_item_with_tid(int nHandler, string szProductKey, string szTID)
    {
        // Same as solritro_iap_buy_item with an extra TID string after the product key. It is
        // routed to the same reply method.
        mActivityClass.CallStatic("solritro_iap_buy_item_with_tid", nHandler, szProductKey, szTID);
    }

    public static void solritro_iap_consume_item(int nHandler, string szTID, bool bReportToServer)
    {
        // The reply arrives in solritro_iap_consume_item_callback with only a result code.
        mActivityClass.CallStatic("solritro_iap_consume_item", nHandler, szTID, bReportToServer);
    }

    public static void solritro_iap_verify_item(int nHandler, string szTID)
    {
        // The reply arrives in solritro_iap_verify_item_callback, which reads purchase fields
        // whatever the result code.
        mActivityClass.CallStatic("solritro_iap_verify_item", nHandler, szTID);
    }

    public static void solritro_iap_get_remain_transaction(int nHandler)
    {
        // The reply arrives in solritro_iap_get_remain_transaction_callback as a counted purchase
        // list.
        mActivityClass.CallStatic("solritro_iap_get_remain_transaction", nHandler);
    }

    public static void solritro_iap_get_sku_list(int nHandler)
    {
        // The reply arrives in solritro_iap_get_sku_list_callback, which also caches the list in
        // SolriTroIAP.
        mActivityClass.CallStatic("solritro_iap_get_sku_list", nHandler);
    }

    #endregion

    #region .. etc SDK APIs

    public static void solritro_dialog_show_process(bool bShow)
    {
        // A one-way call taking only the bool.
        mActivityClass.CallStatic("solritro_dialog_show_process", bShow);
    }

    public static void solritro_dialog_set_label(string szDecide, string szCancel, string szClose)
    {
        // The three labels are passed in the order decide, cancel, close.
        mActivityClass.CallStatic("solritro_dialog_set_label", szDecide, szCancel, szClose);
    }

    /// <summary>
    /// The returned int is the dialog ID. That ID comes back in solritro_dialog_result_callback and
    /// is what solritro_dialog_dismiss_dialog takes.
    /// </summary>
    public static int solritro_dialog_show_select_dialog(string szMessage, bool bCancelable)
    {
        return mActivityClass.CallStatic<int>("solritro_dialog_show_select_dialog", szMessage, bCancelable);
    }

    public static int solritro_dialog_show_select_dialog_with_title(string szTitle, string szMessage, bool bCancelable)
    {
        // Returns the Java int unchanged.
        return mActivityClass.CallStatic<int>("solritro_dialog_show_select_dialog_with_title", szTitle, szMessage, bCancelable);
    }

    public static int solritro_dialog_show_close_dialog(string szTitle, string szMessage, bool bCancelable)
    {
        // Returns the Java int unchanged.
        return mActivityClass.CallStatic<int>("solritro_dialog_show_close_dialog", szTitle, szMessage, bCancelable);
    }

    public static int solritro_dialog_show_submit_dialog(string szMessage, bool bCancelable)
    {
        // Returns the Java int unchanged.
        return mActivityClass.CallStatic<int>("solritro_dialog_show_submit_dialog", szMessage, bCancelable);
    }

    public static int solritro_dialog_show_submit_dialog_with_title(string szTitle, string szMessage, bool bCancelable)
    {
        // Returns the Java int unchanged.
        return mActivityClass.CallStatic<int>("solritro_dialog_show_submit_dialog_with_title", szTitle, szMessage, bCancelable);
    }

    public static void solritro_dialog_dismiss_dialog(int nID)
    {
        // Takes the int that a show_*_dialog call returned.
        mActivityClass.CallStatic("solritro_dialog_dismiss_dialog", nID);
    }

    public static void solritro_quit_app()
    {
        mActivityClass.CallStatic("solritro_quit_app");
    }

    public static bool solritro_network_usable()
    {
        // A synchronous JNI query returning the Java boolean.
        return mActivityClass.CallStatic<bool>("solritro_network_usable");
    }

    public static string solritro_get_country_code()
    {
        return mActivityClass.CallStatic<string>("solritro_get_country_code");
    }

    public static string solritro_get_language_code()
    {
        return mActivityClass.CallStatic<string>("solritro_get_language_code");
    }

    public static int solritro_get_url_file_size(string szURL)
    {
        // The Java int is returned as is.
        return mActivityClass.CallStatic<int>("solritro_get_url_file_size", szURL);
    }

    #endregion
       
    #region .. Native Code Callback
    
    //in unity class
    public void solritro_permission_account_callback(string result)
    {
        // The full raw reply is logged before any field is consumed from it.
        SolriTroLog.Log("solritro_permission_account_callback : " + result);

        // -1 remains if the first field cannot be read as an int. Since IncrementHandler starts at
        // 0, that lookup then fails and the reply is ignored.
        int nHandler = -1;
        // The reply is read front to back. Each SolriTroParamParser call consumes one field from
        // result through the ref argument, so the handler key must be read first and the remaining
        // reads must follow the plugin's field order exactly.
        SolriTroParamParser.GetIntValue(ref result, ref nHandler);

        System.Object oHandler = null;
        // An unknown key makes TryGetValue return false, and the rest of the reply is left
        // unparsed.
        bool bSuccess = HANDLER_DIC.TryGetValue(nHandler, out oHandler);

        if (bSuccess == true)
        {
            bool b2ndPermitted = false;
            // This reply has no result code: the field after the key is the bool itself.
            SolriTroParamParser.GetBoolValue(ref result, ref b2ndPermitted);

            // A delegate of any other type stored under this key is skipped without any call.
            if (oHandler is SolriTroUtils.DelegatePermissionAccount)
            {
                ((SolriTroUtils.DelegatePermissionAccount)oHandler)(b2ndPermitted);
            }
        }
    }

    //in unity class
    public void solritro_login_session_callback(string result)
    {
        SolriTroLog.Log("solritro_login_session_callback : " + result);

        int nHandler = -1;
        SolriTroParamParser.GetIntValue(ref result, ref nHandler);

        System.Object oHandler = null;
        bool bSuccess = HANDLER_DIC.TryGetValue(nHandler, out oHandler);

        if (bSuccess == true)
        {
            // For this reply the result code is the second field, right after the handler key.
            SolriTroResult eResult = SolriTroParamParser.GetResultValue(ref result);

            int nChannelCount = 0;
            // The count gives the number of channel pairs that follow. A count of 2 means reading
            // int, string, int, string. A count of 0 or less leaves the list empty.
            SolriTroParamParser.GetIntValue(ref result, ref nChannelCount);
            List<SolriTroChannelInfo> channels = new List<SolriTroChannelInfo>();

            for (int i = 0; i < nChannelCount; i++)
            {
                int channel = 0;
                string szChannelID = string.Empty;

                SolriTroParamParser.GetIntValue(ref result, ref channel);
                SolriTroParamParser.GetStringValue(ref result, ref szChannelID);

                // The int is cast to SolriTroChannel without a range check, so an unknown number
                // passes through as an undefined enum value.
                SolriTroChannelInfo channelInfo = new SolriTroChannelInfo((SolriTroChannel)channel, szChannelID);
                channels.Add(channelInfo);
            }

            // The handler receives the list even when eResult is not a success, because the
            // channels are read regardless of the result code.
            if (oHandler is SolriTroSession.DelegateLoginSession)
            {
                ((SolriTroSession.DelegateLoginSession)oHandler)(eResult, channels);
            }
        }
    }

    //in unity class
    public void solritro_connect_channel_callback(string result)
    {
        SolriTroLog.Log("solritro_connect_channel_callback : " + result);

        int nHandler = -1;
        SolriTroParamParser.GetIntValue(ref result, ref nHandler);

        System.Object oHandler = null;
        bool bSuccess = HANDLER_DIC.TryGetValue(nHandler, out oHandler);

        if (bSuccess == true)
        {
            SolriTroResult eResult = SolriTroParamParser.GetResultValue(ref result);
            
            int nOptionCount = 0;
            // The count gives the number of four-field options that follow, so a count of 2
            // consumes eight fields.
            SolriTroParamParser.GetIntValue(ref result, ref nOptionCount);

            List<SolriTroChannelOption> options = new List<SolriTroChannelOption>();            
            for (int i = 0; i < nOptionCount; i++)
            {
                int channelNumber = 0;
                int nOptionType = 0;
                string szChannelID = string.Empty;
                string szPlayerID = string.Empty;

                // The read order is channel number, option type, channel ID, player ID. A
                // different order on the native side would shift every field after it.
                SolriTroParamParser.GetIntValue(ref result, ref channelNumber);
                SolriTroParamParser.GetIntValue(ref result, ref nOptionType);
                SolriTroParamParser.GetStringValue(ref result, ref szChannelID);
                SolriTroParamParser.GetStringValue(ref result, ref szPlayerID);

                // The constructor takes the option type before the channel, the reverse of the
                // read order. Both ints are cast to their enums without a range check.
                SolriTroChannelOption channelOption = new SolriTroChannelOption((SolriTroChannelOptionType)nOptionType, (SolriTroChannel)channelNumber, szChannelID, szPlayerID);
                options.Add(channelOption);
            }

            if (oHandler is SolriTroSession.DelegateConnectChannel)
            {
                ((SolriTroSession.DelegateConnectChannel)oHandler)(eResult, options);
            }
        }
    }

    //in unity class
    public void solritro_select_channel_callback(string result)
    {
        SolriTroLog.Log("solritro_select_channel_callback : " + result);

        int nHandler = -1;
        SolriTroParamParser.GetIntValue(ref result, ref nHandler);

        System.Object oHandler = null;
        bool bSuccess = HANDLER_DIC.TryGetValue(nHandler, out oHandler);

        if (bSuccess == true)
        {
            // This reply carries one option with no count, read in the same order as one entry of
            // the connect reply.
            SolriTroResult eResult = SolriTroParamParser.GetResultValue(ref result);

            int channelNumber = 0;
            int nOptionType = 0;
            string szChannelID = string.Empty;
            string szPlayerID = string.Empty;

            SolriTroParamParser.GetIntValue(ref result, ref channelNumber);
            SolriTroParamParser.GetIntValue(ref result, ref nOptionType);
            SolriTroParamParser.GetStringValue(ref result, ref szChannelID);
            SolriTroParamParser.GetStringValue(ref result, ref szPlayerID);

            // Both casts accept any int, so an unknown number becomes an undefined enum value.
            SolriTroChannelOption channelOption = new SolriTroChannelOption((SolriTroChannelOptionType)nOptionType, (SolriTroChannel)channelNumber, szChannelID, szPlayerID);

            if (oHandler is SolriTroSession.DelegateSelectChannelOption)
            {
                ((SolriTroSession.DelegateSelectChannelOption)oHandler)(eResult, channelOption);
            }
        }
    }

    //in unity class
    public void solritro_disconnect_channel_callback(string result)
    {
        SolriTroLog.Log("solritro_disconnect_channel_callback : " + result);

        int nHandler = -1;
        SolriTroParamParser.GetIntValue(ref result, ref nHandler);

        System.Object oHandler = null;
        bool bSuccess = HANDLER_DIC.TryGetValue(nHandler, out oHandler);

        if (bSuccess == true)
        {
            // The layout is the same as the select reply: result, then one four-field option.
            SolriTroResult eResult = SolriTroParamParser.GetResultValue(ref result);

            int channelNumber = 0;
            int nOptionType = 0;
            string szChannelID = string.Empty;
            string szPlayerID = string.Empty;

            SolriTroParamParser.GetIntValue(ref result, ref channelNumber);
            SolriTroParamParser.GetIntValue(ref result, ref nOptionType);
            SolriTroParamParser.GetStringValue(ref result, ref szChannelID);
            SolriTroParamParser.GetStringValue(ref result, ref szPlayerID);

            SolriTroChannelOption channelOption = new SolriTroChannelOption((SolriTroChannelOptionType)nOptionType, (SolriTroChannel)channelNumber, szChannelID, szPlayerID);

            if (oHandler is SolriTroSession.DelegateDisconnectChannel)
            {
                ((SolriTroSession.DelegateDisconnectChannel)oHandler)(eResult, channelOption);
            }
        }
    }


    //in unity class
    public void solritro_send_game_log_callback(string result)
    {
        // Only the method name is logged here, not the reply contents.
        SolriTroLog.Log("solritro_send_game_log_callback");

        int nHandler = -1;
        SolriTroParamParser.GetIntValue(ref result, ref nHandler);

        System.Object oHandler = null;
        bool bSuccess = HANDLER_DIC.TryGetValue(nHandler, out oHandler);

        if (bSuccess == true)
        {
            SolriTroResult eResult = SolriTroParamParser.GetResultValue(ref result);

            string szLogKey = string.Empty;
            // This log key comes from the reply string, after the result code.
            SolriTroParamParser.GetStringValue(ref result, ref szLogKey);

            if (oHandler is SolriTroLog.DelegateSendGameLog)
            {
                ((SolriTroLog.DelegateSendGameLog)oHandler)(eResult, szLogKey);
            }
        }
    }

    //GCM Send
    public void solritro_send_gcm_callback(string result)
    {
        SolriTroLog.Log("solritro_send_gcm_callback : " + result);

        int nHandler = -1;
        SolriTroParamParser.GetIntValue(ref result, ref nHandler);

        System.Object oHandler = null;
        bool bSuccess = HANDLER_DIC.TryGetValue(nHandler, out oHandler);

        if (bSuccess == true)
        {
            // Only a result code follows the handler key in this reply.
            SolriTroResult eResult = SolriTroParamParser.GetResultValue(ref result);
            if (oHandler is SolriTroPush.DelegateSendPushNotification)
            {
                ((SolriTroPush.DelegateSendPushNotification)oHandler)(eResult);
            }
        }
    }

    public void solritro_set_use_push_callback(string result)
    {
        SolriTroLog.Log("solritro_set_use_push_callback : " + result);

        int nHandler = -1;
        SolriTroParamParser.GetIntValue(ref result, ref nHandler);

        System.Object oHandler = null;
        bool bSuccess = HANDLER_DIC.TryGetValue(nHandler, out oHandler);

        if (bSuccess == true)
        {
            // Only a result code follows the key.
            SolriTroResult eResult = SolriTroParamParser.GetResultValue(ref result);
            if (oHandler is SolriTroPush.DeleteUsePushNotification)
            {
                ((SolriTroPush.DeleteUsePushNotification)oHandler)(eResult);
            }
        }
    }

    public void solritro_get_use_push_callback(string result)
    {
        SolriTroLog.Log("solritro_set_use_push_callback : " + result);

        int nHandler = -1;
        SolriTroParamParser.GetIntValue(ref result, ref nHandler);

        System.Object oHandler = null;
        bool bSuccess = HANDLER_DIC.TryGetValue(nHandler, out oHandler);

        if (bSuccess == true)
        {
            bool bUse = false;
            // The result is read before the bool, matching the reply's field order.
            SolriTroResult eResult = SolriTroParamParser.GetResultValue(ref result);
            
            SolriTroParamParser.GetBoolValue(ref result, ref bUse);

            if (oHandler is SolriTroPush.DeleteGetUsePushNotification)
            {
                ((SolriTroPush.DeleteGetUsePushNotification)oHandler)(eResult, bUse);
            }
        }
    }

    public void solritro_show_notice_callback(string result)
    {
        SolriTroLog.Log("solritro_show_notice_callback : " + result);

        int nHandler = -1;
        SolriTroParamParser.GetIntValue(ref result, ref nHandler);

        System.Object oHandler = null;
        bool bSuccess = HANDLER_DIC.TryGetValue(nHandler, out oHandler);

        if (bSuccess == true)
        {
            int state = 0;
            // UI view replies carry only a state int after the handler key, with no result code.
            // It is cast directly to NFreeUIViewState.
            SolriTroParamParser.GetIntValue(ref result, ref state);

            if (oHandler is SolriTroUIView.DelegateUIView)
            {
                ((SolriTroUIView.DelegateUIView)oHandler)((NFreeUIView.NFreeUIViewState)state);
            }
        }
    }

    public void solritro_show_promotion_callback(string result)
    {
        SolriTroLog.Log("solritro_show_promotion_callback : " + result);

        int nHandler = -1;
        SolriTroParamParser.GetIntValue(ref result, ref nHandler);

        System.Object oHandler = null;
        bool bSuccess = HANDLER_DIC.TryGetValue(nHandler, out oHandler);

        if (bSuccess == true)
        {
            // The layout is the same as the notice reply: a state int after the key, cast to
            // NFreeUIViewState.
            int state = 0;
            SolriTroParamParser.GetIntValue(ref result, ref state);

            if (oHandler is SolriTroUIView.DelegateUIView)
            {
                ((SolriTroUIView.DelegateUIView)oHandler)((NFreeUIView.NFreeUIViewState)state);
            }
        }
    }

    public void solritro_show_agreement_callback(string result)
    {
        SolriTroLog.Log("solritro_show_agreement_callback : " + result);

        int nHandler = -1;
        SolriTroParamParser.GetIntValue(ref result, ref nHandler);

        System.Object oHandler = null;
        bool bSuccess = HANDLER_DIC.TryGetValue(nHandler, out oHandler);

        if (bSuccess == true)
        {
            // The agreement reply uses the same state-only layout as the notice reply.
            int state = 0;
            SolriTroParamParser.GetIntValue(ref result, ref state);

            if (oHandler is SolriTroUIView.DelegateUIView)
            {
                ((SolriTroUIView.DelegateUIView)oHandler)((NFreeUIView.NFreeUIViewState)state);
            }
        }
    }

    public void solritro_show_cs_inquiry_callback(string result)
    {
        SolriTroLog.Log("solritro_show_cs_inquiry_callback : " + result);

        int nHandler = -1;
        SolriTroParamParser.GetIntValue(ref result, ref nHandler);

        System.Object oHandler = null;
        bool bSuccess = HANDLER_DIC.TryGetValue(nHandler, out oHandler);

        if (bSuccess == true)
        {
            // The CS inquiry reply uses the same state-only layout.
            int state = 0;
            SolriTroParamParser.GetIntValue(ref result, ref state);

            if (oHandler is SolriTroUIView.DelegateUIView)
            {
                ((SolriTroUIView.DelegateUIView)oHandler)((NFreeUIView.NFreeUIViewState)state);
            }
        }
    }

    public void solritro_show_base_callback(string result)
    {
        SolriTroLog.Log("solritro_show_base_callback : " + result);

        int nHandler = -1;
        SolriTroParamParser.GetIntValue(ref result, ref nHandler);

        System.Object oHandler = null;
        bool bSuccess = HANDLER_DIC.TryGetValue(nHandler, out oHandler);

        if (bSuccess == true)
        {
            // The base view reply uses the same state-only layout.
            int state = 0;
            SolriTroParamParser.GetIntValue(ref result, ref state);

            if (oHandler is SolriTroUIView.DelegateUIView)
            {
                ((SolriTroUIView.DelegateUIView)oHandler)((NFreeUIView.NFreeUIViewState)state);
            }
        }
    }

    public void solritro_show_coupon_callback(string result)
    {
        SolriTroLog.Log("solritro_show_coupon_callback : " + result);

        int nHandler = -1;
        SolriTroParamParser.GetIntValue(ref result, ref nHandler);

        System.Object oHandler = null;
        bool bSuccess = HANDLER_DIC.TryGetValue(nHandler, out oHandler);

        if (bSuccess == true)
        {
            SolriTroResult eResult = SolriTroParamParser.GetResultValue(ref result);
            int nCount = 0;

            List<SolriTroCouponInfo> coupons = new List<SolriTroCouponInfo>();

            // The coupon count follows the result code. Each coupon then takes four fields.
            SolriTroParamParser.GetIntValue(ref result, ref nCount);

            for (int i = 0; i < nCount; i++)
            {
                long nKey = 0;
                int nState = 0;
                bool bAlreadyConsumed = false;
                string szName = string.Empty;

                // Each coupon reads a 64-bit key, an int state, a bool and a name, in that order.
                // A count of 2 consumes eight fields.
                SolriTroParamParser.GetInt64Value(ref result, ref nKey);
                SolriTroParamParser.GetIntValue(ref result, ref nState);
                SolriTroParamParser.GetBoolValue(ref result, ref bAlreadyConsumed);
                SolriTroParamParser.GetStringValue(ref result, ref szName);

                SolriTroCouponInfo coupon = new SolriTroCouponInfo(nKey, nState, bAlreadyConsumed, szName);
                coupons.Add(coupon);
            }

            if (oHandler is SolriTroCoupon.DelegateCouponList)
            {
                ((SolriTroCoupon.DelegateCouponList)oHandler)(eResult, coupons);
            }
        }
    }

    public void solritro_get_coupon_remain_transaction_callback(string result)
    {
        SolriTroLog.Log("solritro_get_coupon_remain_transaction_callback : " + result);

        int nHandler = -1;
        SolriTroParamParser.GetIntValue(ref result, ref nHandler);

        System.Object oHandler = null;
        bool bSuccess = HANDLER_DIC.TryGetValue(nHandler, out oHandler);

        if (bSuccess == true)
        {
            SolriTroResult eResult = SolriTroParamParser.GetResultValue(ref result);
            // The layout matches solritro_show_coupon_callback, but some entries are filtered out
            // below.
            int nCount = 0;

            List<SolriTroCouponInfo> coupons = new List<SolriTroCouponInfo>();

            SolriTroParamParser.GetIntValue(ref result, ref nCount);

            for (int i = 0; i < nCount; i++)
            {
                long nKey = 0;
                int nState = 0;
                bool bAlreadyConsumed = false;
                string szName = string.Empty;

                SolriTroParamParser.GetInt64Value(ref result, ref nKey);
                SolriTroParamParser.GetIntValue(ref result, ref nState);
                SolriTroParamParser.GetBoolValue(ref result, ref bAlreadyConsumed);
                SolriTroParamParser.GetStringValue(ref result, ref szName);

                // Every entry is still consumed from the string, but only positive keys are kept.
                // Keys 5, 0 and 7 give a list of two coupons.
                if (nKey > 0)
                {
                    SolriTroCouponInfo coupon = new SolriTroCouponInfo(nKey, nState, bAlreadyConsumed, szName);
                    coupons.Add(coupon);
                }
            }

            if (oHandler is SolriTroCoupon.DelegateCouponList)
            {
                ((SolriTroCoupon.DelegateCouponList)oHandler)(eResult, coupons);
            }
        }
    }

    public void solritro_verify_coupon_callback(string result)
    {
        SolriTroLog.Log("solritro_verify_coupon_callback : " + result);

        int nHandler = -1;
        SolriTroParamParser.GetIntValue(ref result, ref nHandler);

        System.Object oHandler = null;
        bool bSuccess = HANDLER_DIC.TryGetValue(nHandler, out oHandler);

        if (bSuccess == true)
        {
            // A single coupon follows the result code, with no count, in the same four-field order
            // as a list entry.
            SolriTroResult eResult = SolriTroParamParser.GetResultValue(ref result);

            long nKey = 0;
            int nState = 0;
            bool bAlreadyConsumed = false;
            string szName = string.Empty;

            SolriTroParamParser.GetInt64Value(ref result, ref nKey);
            SolriTroParamParser.GetIntValue(ref result, ref nState);
            SolriTroParamParser.GetBoolValue(ref result, ref bAlreadyConsumed);
            SolriTroParamParser.GetStringValue(ref result, ref szName);

            // The coupon is built and passed even when eResult is not a success.
            SolriTroCouponInfo coupon = new SolriTroCouponInfo(nKey, nState, bAlreadyConsumed, szName);


            if (oHandler is SolriTroCoupon.DelegateCoupon)
            {
                ((SolriTroCoupon.DelegateCoupon)oHandler)(eResult, coupon);
            }
        }
    }

    public void solritro_consume_coupon_callback(string result)
    {
        SolriTroLog.Log("solritro_consume_coupon_callback : " + result);

        int nHandler = -1;
        SolriTroParamParser.GetIntValue(ref result, ref nHandler);

        System.Object oHandler = null;
        bool bSuccess = HANDLER_DIC.TryGetValue(nHandler, out oHandler);

        if (bSuccess == true)
        {
            // The layout is the same as the verify reply: result, then one four-field coupon.
            SolriTroResult eResult = SolriTroParamParser.GetResultValue(ref result);

            long nKey = 0;
            int nState = 0;
            bool bAlreadyConsumed = false;
            string szName = string.Empty;

            SolriTroParamParser.GetInt64Value(ref result, ref nKey);
            SolriTroParamParser.GetIntValue(ref result, ref nState);
            SolriTroParamParser.GetBoolValue(ref result, ref bAlreadyConsumed);
            SolriTroParamParser.GetStringValue(ref result, ref szName);

            SolriTroCouponInfo coupon = new SolriTroCouponInfo(nKey, nState, bAlreadyConsumed, szName);

            if (oHandler is SolriTroCoupon.DelegateCoupon)
            {
                ((SolriTroCoupon.DelegateCoupon)oHandler)(eResult, coupon);
            }
        }
    }

    public void solritro_gpgs_sign_in_callback(string result)
    {
        SolriTroLog.Log("solritro_gpgs_sign_in_callback : " + result);

        int nHandler = -1;
        SolriTroParamParser.GetIntValue(ref result, ref nHandler);

        System.Object oHandler = null;
        bool bSuccess = HANDLER_DIC.TryGetValue(nHandler, out oHandler);

        if (bSuccess == true)
        {
            // Only a result code follows the handler key.
            SolriTroResult eResult = SolriTroParamParser.GetResultValue(ref result);

            if (oHandler is SolriTroGooglePlus.DelegateSignIn)
            {
                ((SolriTroGooglePlus.DelegateSignIn)oHandler)(eResult);
            }
        }
    }

    public void solritro_gpgs_disconnected(string result)
    {
        // The reply string is ignored and no handler is looked up. A GooglePlus channel disconnect
        // is started with a null callback argument.
        SolriTroSession.GetInstance().DisconnectChannel(SolriTroChannel.GooglePlus, null);
    }


    public void solritro_apgc_sign_in_callback(string result)
    {
        SolriTroLog.Log("solritro_apgc_sign_in_callback : " + result);

        int nHandler = -1;
        SolriTroParamParser.GetIntValue(ref result, ref nHandler);

        System.Object oHandler = null;
        bool bSuccess = HANDLER_DIC.TryGetValue(nHandler, out oHandler);

        if (bSuccess == true)
        {
            // Only a result code follows the handler key.
            SolriTroResult eResult = SolriTroParamParser.GetResultValue(ref result);

            if (oHandler is SolriTroAppleGameCenter.DelegateSignIn)
            {
                ((SolriTroAppleGameCenter.DelegateSignIn)oHandler)(eResult);
            }
        }
    }  

    public void solritro_facebook_request_my_profile_callback(string result)
    {
        SolriTroLog.Log("solritro_facebook_request_my_profile_callback : " + result);

        int nHandler = -1;
        SolriTroParamParser.GetIntValue(ref result, ref nHandler);

        System.Object oHandler = null;
        bool bSuccess = HANDLER_DIC.TryGetValue(nHandler, out oHandler);

        if (bSuccess == true)
        {
            SolriTroResult eResult = SolriTroParamParser.GetResultValue(ref result);
            // profile stays null unless the result is SUCCESS, so the handler must accept null.
            SolriTroFacebookProfile profile = null;

            if (eResult == SolriTroResult.SUCCESS)
            {
                string szEmail = string.Empty;
                string szMobile = string.Empty;
                string szName = string.Empty;

                // Fields are read in the order mobile, email, name, which is also the
                // constructor's order.
                SolriTroParamParser.GetStringValue(ref result, ref szMobile);
                SolriTroParamParser.GetStringValue(ref result, ref szEmail);
                SolriTroParamParser.GetStringValue(ref result, ref szName);

                profile = new SolriTroFacebookProfile(szMobile, szEmail, szName);
            }

            if (oHandler is SolriTroFacebook.DelegateRequestMyProfile)
            {
                ((SolriTroFacebook.DelegateRequestMyProfile)oHandler)(eResult, profile);
            }
        }
    }
    
    public void solritro_facebook_request_game_friends_callback(string result)
    {
        SolriTroLog.Log("solritro_facebook_request_game_friends_callback : " + result);

        int nHandler = -1;
        SolriTroParamParser.GetIntValue(ref result, ref nHandler);

        System.Object oHandler = null;
        bool bSuccess = HANDLER_DIC.TryGetValue(nHandler, out oHandler);

        if (bSuccess == true)
        {
            // On a non-success result the count is not read, and the handler gets this empty list.
            List<SolriTroFacebookProfile> profiles = new List<SolriTroFacebookProfile>();
            SolriTroResult eResult = SolriTroParamParser.GetResultValue(ref result);

            if (eResult == SolriTroResult.SUCCESS)
            {
                int nCount = 0;
                // Each friend takes three strings, so a count of 3 consumes nine fields after the
                // count.
                SolriTroParamParser.GetIntValue(ref result, ref nCount);

                for (int i = 0; i < nCount; i++)
                {
                    string szEmail = string.Empty;
                    string szMobile = string.Empty;
                    string szName = string.Empty;

                    SolriTroParamParser.GetStringValue(ref result, ref szMobile);
                    SolriTroParamParser.GetStringValue(ref result, ref szEmail);
                    SolriTroParamParser.GetStringValue(ref result, ref szName);

                    SolriTroFacebookProfile profile = new SolriTroFacebookProfile(szMobile, szEmail, szName);
                    profiles.Add(profile);
                }
            }

            if (oHandler is SolriTroFacebook.DelegateRequestGameFriends)
            {
                ((SolriTroFacebook.DelegateRequestGameFriends)oHandler)(eResult, profiles);
            }
        }
    }

    public void solritro_facebook_request_invite_friends_callback(string result)
    {
        SolriTroLog.Log("solritro_facebook_request_invite_friends_callback : " + result);

        int nHandler = -1;
        SolriTroParamParser.GetIntValue(ref result, ref nHandler);

        System.Object oHandler = null;
        bool bSuccess = HANDLER_DIC.TryGetValue(nHandler, out oHandler);

        if (bSuccess == true)
        {
            SolriTroResult eResult = SolriTroParamParser.GetResultValue(ref result);
            // On failure the handler gets an empty ID list, and no count is read.
            List<string> ids = new List<string>();

            if (eResult == SolriTroResult.SUCCESS)
            {
                int nCount = 0;
                SolriTroParamParser.GetIntValue(ref result, ref nCount);

                for (int i = 0; i < nCount; i++)
                {
                    string szID = string.Empty;
                    SolriTroParamParser.GetStringValue(ref result, ref szID);
                    ids.Add(szID);
                }
            }

            if (oHandler is SolriTroFacebook.DelegateRequestInviteFriends)
            {
                ((SolriTroFacebook.DelegateRequestInviteFriends)oHandler)(eResult, ids);
            }
        }
    }

    public void solritro_facebook_request_inviters_callback(string result)
    {
        SolriTroLog.Log("solritro_facebook_request_inviters_callback : " + result);

        int nHandler = -1;
        SolriTroParamParser.GetIntValue(ref result, ref nHandler);

        System.Object oHandler = null;
        bool bSuccess = HANDLER_DIC.TryGetValue(nHandler, out oHandler);

        if (bSuccess == true)
        {
            SolriTroResult eResult = SolriTroParamParser.GetResultValue(ref result);

            // This reply is parsed the same way as the game-friends reply.
            List<SolriTroFacebookProfile> profiles = new List<SolriTroFacebookProfile>();

            if (eResult == SolriTroResult.SUCCESS)
            {
                int nCount = 0;
                SolriTroParamParser.GetIntValue(ref result, ref nCount);

                for (int i = 0; i < nCount; i++)
                {
                    string szEmail = string.Empty;
                    string szMobile = string.Empty;
                    string szName = string.Empty;

                    SolriTroParamParser.GetStringValue(ref result, ref szMobile);
                    SolriTroParamParser.GetStringValue(ref result, ref szEmail);
                    SolriTroParamParser.GetStringValue(ref result, ref szName);
                    
                    SolriTroFacebookProfile profile = new SolriTroFacebookProfile(szMobile, szEmail, szName);
                    profiles.Add(profile);
                }
            }

            if (oHandler is SolriTroFacebook.DelegateRequestInviters)
            {
                ((SolriTroFacebook.DelegateRequestInviters)oHandler)(eResult, profiles);
            }
        }
    }

    public void solritro_facebook_post_status_callback(string result)
    {
        SolriTroLog.Log("solritro_facebook_post_status_callback : " + result);

        int nHandler = -1;
        SolriTroParamParser.GetIntValue(ref result, ref nHandler);

        System.Object oHandler = null;
        bool bSuccess = HANDLER_DIC.TryGetValue(nHandler, out oHandler);

        if (bSuccess == true)
        {
            // Only a result code follows the handler key.
            SolriTroResult eResult = SolriTroParamParser.GetResultValue(ref result);
            
            if (oHandler is SolriTroFacebook.DelegatePostStatusUpdate)
            {
                ((SolriTroFacebook.DelegatePostStatusUpdate)oHandler)(eResult);
            }
        }
    }
    
    public void solritro_iap_createIAP_callback(string result)
    {
        SolriTroLog.Log("solritro_iap_createIAP_callback : " + result);

        int nHandler = -1;
        SolriTroParamParser.GetIntValue(ref result, ref nHandler);

        System.Object oHandler = null;
        bool bSuccess = HANDLER_DIC.TryGetValue(nHandler, out oHandler);

        if (bSuccess == true)
        {
            // Only a result code follows the key.
            SolriTroResult eResult = SolriTroParamParser.GetResultValue(ref result);

            if (oHandler is SolriTroIAP.DelegateCreateIAP)
            {
                ((SolriTroIAP.DelegateCreateIAP)oHandler)(eResult);
            }
        }
    }

    public void solritro_iap_status_callback(string result)
    {
        SolriTroLog.Log("solritro_iap_status_callback : " + result);

        int nHandler = -1;
        SolriTroParamParser.GetIntValue(ref result, ref nHandler);

        System.Object oHandler = null;
        bool bSuccess = HANDLER_DIC.TryGetValue(nHandler, out oHandler);

        if (bSuccess == true)
        {
            // Only a result code follows the key.
            SolriTroResult eResult = SolriTroParamParser.GetResultValue(ref result);

            if (oHandler is SolriTroIAP.DelegateStatusIAP)
            {
                ((SolriTroIAP.DelegateStatusIAP)oHandler)(eResult);
            }
        }
    }

    public void solritro_iap_buy_item_callback(string result)
    {
        SolriTroLog.Log("solritro_iap_buy_item_callback : " + result);

        int nHandler = -1;
        SolriTroParamParser.GetIntValue(ref result, ref nHandler);

        System.Object oHandler = null;
        bool bSuccess = HANDLER_DIC.TryGetValue(nHandler, out oHandler);

        if (bSuccess == true)
        {
            SolriTroResult eResult = SolriTroParamParser.GetResultValue(ref result);
            // Assigned on both branches, so the handler never receives a null item.
            SolriTroPurchaseItem purchasItem;

            if (eResult == SolriTroResult.SUCCESS)
            {
                string szTID = string.Empty;
                string szSKU = string.Empty;
                string szPID = string.Empty;
                string szCID = string.Empty;
                string szMyGameData = string.Empty;
                string szTXState = string.Empty;
                string szTXData = string.Empty;
                string szTXSign = string.Empty;
                long nPurchaseTime = 0;
                int nIsReported = 0;

                // The ten fields are TID, SKU, PID, CID and game data as strings, then a 64-bit
                // purchase time, an int reported flag, and three transaction strings.
                SolriTroParamParser.GetStringValue(ref result, ref szTID);
                SolriTroParamParser.GetStringValue(ref result, ref szSKU);
                SolriTroParamParser.GetStringValue(ref result, ref szPID);
                SolriTroParamParser.GetStringValue(ref result, ref szCID);
                SolriTroParamParser.GetStringValue(ref result, ref szMyGameData);
                SolriTroParamParser.GetLongValue(ref result, ref nPurchaseTime);
                SolriTroParamParser.GetIntValue(ref result, ref nIsReported);
                SolriTroParamParser.GetStringValue(ref result, ref szTXState);
                SolriTroParamParser.GetStringValue(ref result, ref szTXData);
                SolriTroParamParser.GetStringValue(ref result, ref szTXSign);

                purchasItem = new SolriTroPurchaseItem(szTID, szSKU, szPID, szCID, szMyGameData, nPurchaseTime, nIsReported, szTXState, szTXData, szTXSign);
            }
            else
            {
                // On failure, no purchase fields are read and a default-constructed item is
                // passed.
                purchasItem = new SolriTroPurchaseItem();
            }

            if (oHandler is SolriTroIAP.DelegateBuyItem)
            {
                ((SolriTroIAP.DelegateBuyItem)oHandler)(eResult, purchasItem);
            }
        }
    }

    public void solritro_iap_consume_item_callback(string result)
    {
        SolriTroLog.Log("solritro_iap_consume_item_callback : " + result);

        int nHandler = -1;
        SolriTroParamParser.GetIntValue(ref result, ref nHandler);

        System.Object oHandler = null;
        bool bSuccess = HANDLER_DIC.TryGetValue(nHandler, out oHandler);

        if (bSuccess == true)
        {
            // Only a result code follows the key.
            SolriTroResult eResult = SolriTroParamParser.GetResultValue(ref result);

            if (oHandler is SolriTroIAP.DelegateConsumeItem)
            {
                ((SolriTroIAP.DelegateConsumeItem)oHandler)(eResult);
            }
        }
    }

    public void solritro_iap_verify_item_callback(string result)
    {
        SolriTroLog.Log("solritro_iap_verify_item_callback : " + result);

        int nHandler = -1;
        SolriTroParamParser.GetIntValue(ref result, ref nHandler);

        System.Object oHandler = null;
        bool bSuccess = HANDLER_DIC.TryGetValue(nHandler, out oHandler);

        if (bSuccess == true)
        {
            // Unlike the buy reply, all ten purchase fields are read whatever eResult holds.
            SolriTroResult eResult = SolriTroParamParser.GetResultValue(ref result);

            string szTID = string.Empty;
            string szSKU = string.Empty;
            string szPID = string.Empty;
            string szCID = string.Empty;
            string szMyGameData = string.Empty;
            string szTXState = string.Empty;
            string szTXData = string.Empty;
            string szTXSign = string.Empty;
            long nPurchaseTime = 0;
            int nIsReported = 0;

            SolriTroParamParser.GetStringValue(ref result, ref szTID);
            SolriTroParamParser.GetStringValue(ref result, ref szSKU);
            SolriTroParamParser.GetStringValue(ref result, ref szPID);
            SolriTroParamParser.GetStringValue(ref result, ref szCID);
            SolriTroParamParser.GetStringValue(ref result, ref szMyGameData);
            SolriTroParamParser.GetLongValue(ref result, ref nPurchaseTime);
            SolriTroParamParser.GetIntValue(ref result, ref nIsReported);
            SolriTroParamParser.GetStringValue(ref result, ref szTXState);
            SolriTroParamParser.GetStringValue(ref result, ref szTXData);
            SolriTroParamParser.GetStringValue(ref result, ref szTXSign);

            SolriTroPurchaseItem purchasItem = new SolriTroPurchaseItem(szTID, szSKU, szPID, szCID, szMyGameData, nPurchaseTime, nIsReported, szTXState, szTXData, szTXSign);

            if (oHandler is SolriTroIAP.DelegateVerifyItem)
            {
                ((SolriTroIAP.DelegateVerifyItem)oHandler)(eResult, purchasItem);
            }
        }
    }

    public void solritro_iap_get_remain_transaction_callback(string result)
    {
        SolriTroLog.Log("solritro_iap_get_remain_transaction_callback : " + result);

        int nHandler = -1;
        SolriTroParamParser.GetIntValue(ref result, ref nHandler);

        System.Object oHandler = null;
        bool bSuccess = HANDLER_DIC.TryGetValue(nHandler, out oHandler);

        if (bSuccess == true)
        {
            SolriTroResult eResult = SolriTroParamParser.GetResultValue(ref result);
            // On a non-success result the count is not read, and the handler gets this empty list.
            List<SolriTroPurchaseItem> pocahse_items = new List<SolriTroPurchaseItem>();

            if (eResult == SolriTroResult.SUCCESS)
            {
                int nCount = 0;
                SolriTroParamParser.GetIntValue(ref result, ref nCount);

                // Each entry uses the same ten-field order as the buy reply, so a count of 2
                // consumes twenty fields.
                for (int i = 0; i < nCount; i++)
                {
                    string szTID = string.Empty;
                    string szSKU = string.Empty;
                    string szPID = string.Empty;
                    string szCID = string.Empty;
                    string szMyGameData = string.Empty;
                    string szTXState = string.Empty;
                    string szTXData = string.Empty;
                    string szTXSign = string.Empty;
                    long nPurchaseTime = 0;
                    int nIsReported = 0;

                    SolriTroParamParser.GetStringValue(ref result, ref szTID);
                    SolriTroParamParser.GetStringValue(ref result, ref szSKU);
                    SolriTroParamParser.GetStringValue(ref result, ref szPID);
                    SolriTroParamParser.GetStringValue(ref result, ref szCID);
                    SolriTroParamParser.GetStringValue(ref result, ref szMyGameData);
                    SolriTroParamParser.GetLongValue(ref result, ref nPurchaseTime);
                    SolriTroParamParser.GetIntValue(ref result, ref nIsReported);
                    SolriTroParamParser.GetStringValue(ref result, ref szTXState);
                    SolriTroParamParser.GetStringValue(ref result, ref szTXData);
                    SolriTroParamParser.GetStringValue(ref result, ref szTXSign);

                    SolriTroPurchaseItem purchasItem = new SolriTroPurchaseItem(szTID, szSKU, szPID, szCID, szMyGameData, nPurchaseTime, nIsReported, szTXState, szTXData, szTXSign);
                    pocahse_items.Add(purchasItem);
                }
            }

            if (oHandler is SolriTroIAP.DelegateTransactionList)
            {
                ((SolriTroIAP.DelegateTransactionList)oHandler)(eResult, pocahse_items);
            }
        }
    }

    public void solritro_iap_get_sku_list_callback(string result)
    {
        SolriTroLog.Log("solritro_iap_get_sku_list_callback : " + result);

        int nHandler = -1;
        SolriTroParamParser.GetIntValue(ref result, ref nHandler);

        System.Object oHandler = null;
        bool bSuccess = HANDLER_DIC.TryGetValue(nHandler, out oHandler);

        // The delegate type is checked before parsing. A mismatched handler therefore skips both
        // parsing and caching.
        if (bSuccess == true && oHandler is SolriTroIAP.DelegateSkuList)
        {
            SolriTroResult eResult = SolriTroParamParser.GetResultValue(ref result);
            List<SolriTroSkuItem> skuItems = new List<SolriTroSkuItem>();

            if (eResult == SolriTroResult.SUCCESS)
            {
                int nCount = 0;
                SolriTroParamParser.GetIntValue(ref result, ref nCount);

                for (int i = 0; i < nCount; i++)
                {
                    string szSKU = string.Empty;
                    string szPID = string.Empty;
                    string szCID = string.Empty;
                    string szPR_USD = string.Empty;
                    string szPR_CL = string.Empty;
                    string szISO_CUR = string.Empty;
                    string szSMBL_CUR = string.Empty;
                    string szDESC = string.Empty;

                    // Each SKU is eight strings in this order, so a count of 3 consumes
                    // twenty-four fields.
                    SolriTroParamParser.GetStringValue(ref result, ref szSKU);
                    SolriTroParamParser.GetStringValue(ref result, ref szPID);
                    SolriTroParamParser.GetStringValue(ref result, ref szCID);
                    SolriTroParamParser.GetStringValue(ref result, ref szPR_USD);
                    SolriTroParamParser.GetStringValue(ref result, ref szPR_CL);
                    SolriTroParamParser.GetStringValue(ref result, ref szISO_CUR);
                    SolriTroParamParser.GetStringValue(ref result, ref szSMBL_CUR);
                    SolriTroParamParser.GetStringValue(ref result, ref szDESC);

                    SolriTroSkuItem skuItem = new SolriTroSkuItem(szSKU, szPID, szCID, szPR_USD, szPR_CL, szISO_CUR, szSMBL_CUR, szDESC);
                    skuItems.Add(skuItem);
                }
            }

            // The SKU list is cached in SolriTroIAP before the handler runs, so the handler can
            // already query it. On failure an empty list is cached.
            SolriTroIAP.GetInstance().SetSkulList(ref skuItems);

            ((SolriTroIAP.DelegateSkuList)oHandler)(eResult, skuItems);
        }
    }

    public void solritro_dialog_result_callback(string result)
    {
        // This reply has no handler key. The first field is the dialog ID, which is routed to
        // SolriTroDialog instead of HANDLER_DIC.
        int dialogID = 0;
        int nState = 0;

        SolriTroParamParser.GetIntValue(ref result, ref dialogID);
        SolriTroParamParser.GetIntValue(ref result, ref nState);
        // The state int is cast to SolriTroDialogResult without a range check.
        SolriTroDialog.OnDialogResult(dialogID, (SolriTroDialog.SolriTroDialogResult)nState);
    }
    #endregion
}
