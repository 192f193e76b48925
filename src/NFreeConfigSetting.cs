/*
 * Holds the SDK's per-project settings as a Unity ScriptableObject asset: zone and game identity,
 * HTTP and game-log limits, log server addresses for three environments, social login IDs, push
 * and in-app purchase options, and an ATS white list. Serialized private fields keep the values in
 * the asset. Public properties read and write them one to one, except IAPPubKey, which picks a key
 * field by the selected store. Code reaches the shared object through Instance, which loads it
 * from Resources on first use and caches it.
 */
global using SolriTroConfigSetting = NFreeConfigSetting; // the SDK's newer name
using UnityEngine;
using System.Collections.Generic;

public class NFreeConfigSetting : ScriptableObject {
    /// <summary>
    /// Unity stores enum fields as their underlying integer, so development is 0, and that is what
    /// currentProvisioning's initializer selects. Reordering the members would change which value
    /// saved assets map to.
    /// </summary>
    public enum ProvisioningType
    {
        development,
        appstore,
        adhoc,
        inhouse,
    }

    /// <summary>
    /// Public, so Unity serializes it with the asset without SerializeField. There is no property
    /// for it, so callers read and edit the list in place.
    /// </summary>
    public List<string> ATSWhiteList = new List<string>();

    [SerializeField] 
    private string zone = string.Empty;
    [SerializeField]
    private string gameTitle = string.Empty;
    [SerializeField]
    private string gameCode = string.Empty;
    [SerializeField]
    private string market = string.Empty;
    [SerializeField]
    private int httpTimeOutSec = 15;
    [SerializeField]
    private int maxGameLogDataCount = 50;
    [SerializeField]
    private int sendGameLogDataIntervalMin = 1;
    [SerializeField]
    private string logServer_Dev = string.Empty;
    [SerializeField]
    private string logServer_Test = string.Empty;
    [SerializeField]
    private string logServer_Real = string.Empty;

    /// <summary>
    /// Has no SerializeField, so Unity does not save it in the asset. Every loaded or created
    /// instance starts at 0 until IsUse is set.
    /// </summary>
    private int isUse = 0;
    [SerializeField]
    private bool useLog = false;
    [SerializeField]
    private bool useFacebookLoginViewInApp = false;

    [SerializeField]
    private ProvisioningType currentProvisioning = 0;

    [SerializeField]
    private bool facebook = false;
    [SerializeField]
    private string facebookAppID = string.Empty;

    [SerializeField]
    private bool googlePlus = false;
    [SerializeField]
    private string googlePlusClientID = string.Empty;

    [SerializeField]
    private string gmsAppID = string.Empty;

    [SerializeField]
    private string sdkPath = string.Empty;

    [SerializeField]
    private string senderID = string.Empty;

    [SerializeField]
    private string mainActivity = "com.quavovo.NFreeUnityPlayerActivity";

    /// <summary>
    /// A separate key field per store lets each store keep its own value. IAPPubKey chooses between
    /// them by IAPStore.
    /// </summary>
    [SerializeField]
    private string IAPKeyForGoogle = string.Empty;
    [SerializeField]
    private string IAPKeyForCafeBazaar = string.Empty;

    [SerializeField]
    private string pushServiceName = "com.quavovo.sample.GCMCustomIntentService";

    [SerializeField]
    private bool customPush = false;
    
    [SerializeField]
    private bool useIAP = false;

    [SerializeField]
    private NFreeIAP.StoreType IAPStore = NFreeIAP.StoreType.GooglePlay;
    
    [SerializeField]
    private bool pushNotify = false;

    [SerializeField]
    private bool useATSWhiteList = false;

    /// <summary>
    /// Cache for Instance. Because it is static, it lasts as long as the domain, and nothing in
    /// this class clears it.
    /// </summary>
    private static NFreeConfigSetting instance = null;
    
    public int IsUse{
        get{
            return isUse;
        }
        set{
            isUse = value;
        }
    }

    public string Zone{
        get{
            return zone;
        }
        set{
            zone = value;
        }
    }

    public string GameTitle{
        get{
            return gameTitle;
        }
        set{
            gameTitle = value;
        }
    }

    public string GameCode{
        get{
            return gameCode;
        }
        set{
            gameCode = value;
        }
    }
    
    public string Market{
        get{
            return market;
        }
        set{
            market = value;
        }
    }

    public bool UseLog{
        get{
            return useLog;
        }
        set{
            useLog = value;
        }
    }

    public int HttpTimeOutSec{
        get{
            return httpTimeOutSec;
        }
        set{
            httpTimeOutSec = value;
        }
    }

    public int MaxGameLogDataCount{
        get{
            return maxGameLogDataCount;
        }
        set{
            maxGameLogDataCount = value;
        }
    }

    public int SendGameLogDataIntervalMin{
        get{
            return sendGameLogDataIntervalMin;
        }
        set{
            sendGameLogDataIntervalMin = value;
        }
    }

    public bool UseFacebookLoginViewInApp{
        get{
            return useFacebookLoginViewInApp;
        }
        set{
            useFacebookLoginViewInApp = value;
        }
    }
    
    public string LogServerAddress_Dev{
        get{
            return logServer_Dev;
        }
        set{
            logServer_Dev = value;
        }
    }
    
    public string LogServerAddress_Test{
        get{
            return logServer_Test;
        }
        set{
            logServer_Test = value;
        }
    }
    
    public string LogServerAddress_Real{
        get{
            return logServer_Real;
        }
        set{
            logServer_Real = value;
        }
    }
    
    public bool Facebook{
        get{
            return facebook;
        }
        set{
            if(facebook != value){
                facebook = value;
            }
        }
    }

    public string FacebookAppID{
        get{
            return facebookAppID;
        }
        set{
            facebookAppID = value;
        }
    }

    public bool GooglePlus{
        get{
            return googlePlus;
        }
        set{
            googlePlus = value;
        }
    }

    public string GooglePlusClientID{
        get{
            return googlePlusClientID;
        }
        set{
            googlePlusClientID = value;
        }
    }

    public string GmsAppID{
        get{
            return gmsAppID;
        }
        set{
            gmsAppID = value;
        }
    }
   
    public string SdkPath {
        get{
            return sdkPath;
        }
        set{
            sdkPath = value;
        }
    }

    public string SenderID {
        get {
            return senderID;
        }
        set {
            senderID = value;
        }   
    }

    public string MainActivity {
        get {
            return mainActivity;
        }
        set {
            mainActivity = value;
        }
    }

    public bool CustomPush
    {
        get
        {
            return customPush;
        }
        set
        {
            customPush = value;
        }
    }

    public bool UseIAP
    {
        get
        {
            return useIAP;
        }
        set
        {
            useIAP = value;
        }
    }

    public NFreeIAP.StoreType Store
    {
        get
        {
            return IAPStore;
        }
        set
        {
            IAPStore = value;
        }
    }

    /// <summary>
    /// Routes to the key of the store currently in Store, so set Store before writing a key. With
    /// GooglePlay selected, writing "abc" fills IAPKeyForGoogle and leaves IAPKeyForCafeBazaar
    /// unchanged. Any other store reads as an empty string and writes change nothing.
    /// </summary>
    public string IAPPubKey
    {
        get
        {
            if (Store == NFreeIAP.StoreType.GooglePlay)
            {
                return IAPKeyForGoogle;
            }
            if (Store == NFreeIAP.StoreType.CafeBazaar)
            {
                return IAPKeyForCafeBazaar;
            }

            return string.Empty;
        }
        set
        {
            if (Store == NFreeIAP.StoreType.GooglePlay)
            {
                IAPKeyForGoogle = value;
            }
            else if (Store == NFreeIAP.StoreType.CafeBazaar)
            {
                IAPKeyForCafeBazaar = value;
            }
        }
    }

    public string PushServiceName
    {
        get
        {
            return pushServiceName;
        }
        set
        {
            pushServiceName = value;
        }
    }

    public bool PushNotify
    {
        get
        {
            return pushNotify;
        }
        set
        {
            pushNotify = value;
        }
    }

    public ProvisioningType Provisioning {
        get
        {
            return currentProvisioning;
        }
        set
        {
            currentProvisioning = value;
        }
    }
    public bool UseATSWhiteList {
        get {           
            return useATSWhiteList;
        }       set {           
            useATSWhiteList = value;
        }
    }

    /// <summary>
    /// The first read loads the asset named SDKConfiguration from a Resources folder. The `as` cast
    /// yields null both when no such asset exists and when it has another type. In either case a
    /// blank in-memory instance with the field defaults is created and cached, so later reads never
    /// retry the load. The cache has no lock, and Resources.Load belongs on Unity's main thread, so
    /// first access should happen there.
    /// </summary>
    public static NFreeConfigSetting Instance{
        get {
            if (instance == null) {
                instance = Resources.Load ("SDKConfiguration") as NFreeConfigSetting;	
                
                if (instance == null) {
					
                    instance = ScriptableObject.CreateInstance<NFreeConfigSetting> ();
                }
            }
            return instance;
        }
    }
}
