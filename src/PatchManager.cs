/*
 * Runs the client's startup patch sequence as a persistent singleton component. It makes a strict
 * chain of server requests: zone list, then configuration, then localized messages, then
 * whitelist, then SDK login, then bundle patch list, then table hash list. Each request goes
 * through the shared WWWHelper and comes back through OnHttpRequest, whose handler then starts the
 * next step. Downloaded manifests are compared with local state kept in version.txt,
 * patchlist_v2.txt and the hashes of the Table folder, and the mismatches are collected in
 * PatchList. DoPatch then downloads that list file by file, rewrites the local manifest after each
 * bundle, and reports through the four callbacks given to StartPatch.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;

public class PatchManager : MonoBehaviour
{
    /// <summary>
    /// Values are parsed by name from version.txt, zone.conf and the configuration file with
    /// Enum.Parse, so member names must match that text exactly, including case.
    /// </summary>
    public enum ZoneType
    {
        REAL,
        FUNCTION_QA,
        PERFORMANCE_QA,
        APPROVAL,
        BALANCE_QA
    }

    /// <summary>
    /// Names serve twice: Enum.Parse reads them from the "market" field of zone.conf, and ToString
    /// puts them into every server URL path, so renaming a member changes both.
    /// </summary>
    public enum MarketType
    {
        googleplay, 
        appstore, 
        ollehmarket,
        ollehappfree,
        nstore,
        uplusstore,
        tstore,
        window,
        osx
    }
    /// <summary>
    /// Seconds a download may go without progress before DoPatch gives up on it; only the
    /// WindowsPlayer branch of DoPatch ever raises mTimeOut toward this limit.
    /// </summary>
    private const float DOWNLOAD_TIMEOUT = 30f;
    /// <summary>
    /// Request IDs passed to WWWHelper.get and matched in OnHttpRequest to decide which handler
    /// receives the response; each must stay distinct.
    /// </summary>
    private const int WEBID_FOR_CONFIGURATION = 101;
    private const int WEBID_FOR_ZONEFILE = 102;
    private const int WEBID_FOR_CDNSTRING = 103;
    private const int WEBID_FOR_PATCHLIST = 104;
    private const int WEBID_FOR_WHITELIST = 105;
    private const int WEBID_FOR_TABLELIST = 106;
    private const int WEBID_FOR_STAGELIST = 107;
    /// <summary>
    /// When false, SettingWhiteList reports completion with zero files right after the whitelist
    /// arrives, so login and every patch download are skipped.
    /// </summary>
    public bool UsePatch = false;
    /// <summary>
    /// Selects the "_qa" configuration file in MakeConfigurationFileURL and appends " QA" in
    /// GetVersionString.
    /// </summary>
    public bool IsQABuild = true;
    /// <summary>
    /// Turns on the one-time wipe in CheckBuildHashKey; when false that method returns at once.
    /// </summary>
    public bool ClearPatchDirectory;
    public bool ClearLogDBWithPatchDirectory = true;
    /// <summary>
    /// Used as the file name of the marker file temp/&lt;BuildHashKey&gt;.txt; a value not yet seen
    /// on the device triggers the wipe in CheckBuildHashKey.
    /// </summary>
    public string BuildHashKey = string.Empty;
    public MarketType Market;
    public int MajorVersion;
    public int MinorVersion;
    /// <summary>
    /// Awake copies the URL of the first PatchURLList entry with this type into PatchURL.
    /// </summary>
    public PatchURLType TargetPatchURLType;
    /// <summary>
    /// When true, LoadLocalTableInfo marks every local table whose name contains "_" plus the
    /// current region code as outdated, so it is downloaded again on every run.
    /// </summary>
    public bool UseAlwaysGetCurLanguage;
    [NonSerialized]
    [HideInInspector]
    public ZoneType Zone = ZoneType.FUNCTION_QA;
    public string NotUsePatchVersionText = "[Test]";
    public string VersionPrefix = "v ";
    public bool ShowBuildVersion = true;
    public string BuildDate = string.Empty;
    [NonSerialized]
    [HideInInspector]
    public string VersionString = string.Empty;
    /// <summary>
    /// Read from the second line of version.txt and passed unchanged to the completion callback;
    /// nothing shown here raises it.
    /// </summary>
    private int LocalVersion;

    public List<PatchURLInfo> PatchURLList = new List<PatchURLInfo>();
    /// <summary>
    /// Root of every server URL built below; it keeps its inspector value if no PatchURLList entry
    /// matches TargetPatchURLType.
    /// </summary>
    public string PatchURL = string.Empty;
    /// <summary>
    /// When true, local table hashes are read and TableHashData.txt is fetched after the patch
    /// list; when false, the flow starts at the configuration request and stops after the bundle
    /// list.
    /// </summary>
    public bool UseWebTableLoad = true;
    VersionConfig kConfig = new VersionConfig();
    /// <summary>
    /// Entries from patchlist_v2.txt (name, path, size, hash) describing bundle files already on
    /// disk; it is rewritten to that file after each downloaded bundle.
    /// </summary>
    public List<ManagedFileInfo> LocalList = new List<ManagedFileInfo>();
    /// <summary>
    /// Files still to download, plus a lookup keyed by file name used to skip duplicates; DoPatch
    /// removes each entry from both once its file is written.
    /// </summary>
    public List<ManagedFileInfo> PatchList = new List<ManagedFileInfo>();
    public Dictionary<string, ManagedFileInfo> PatchListDic = new Dictionary<string, ManagedFileInfo>();
    public List<Material> MappedMaterials = new List<Material>();

    /// <summary>
    /// Number of files DoPatch has finished so far; it is not reset between RestartDoPatch calls,
    /// so progress keeps counting across retries.
    /// </summary>
    private int GetPatchCount;
    /// <summary>
    /// Total number of files planned for this run; it is reported to the start, progress and
    /// completion callbacks.
    /// </summary>
    private int PatchFileCount;
    /// <summary>
    /// Seconds the current download has shown no progress change.
    /// </summary>
    private float mTimeOut;
    /// <summary>
    /// All zone entries from zone.conf; GetZoneInfo searches it by market and zone.
    /// </summary>
    List<ZoneInfo> ZoneList = new List<ZoneInfo>();
    [NonSerialized]
    public List<string> WhiteList = new List<string>();
    [NonSerialized]
    public Dictionary<string, TableInfo> LocalTableInfoList = new Dictionary<string, TableInfo>();
    [NonSerialized]
    public List<TableInfo> TablePatchList = new List<TableInfo>();
    /// <summary>
    /// Makes PatchStart get logged only once per component lifetime, even when DoPatch is restarted
    /// after a failure.
    /// </summary>
    private bool IsWritePatchLog = false;

    /// <summary>
    /// Set by the first Awake; later copies of the component destroy themselves.
    /// </summary>
    public static PatchManager Instance = null;


    void Awake()
    {
        // The first instance becomes the singleton and survives scene loads; any later instance
        // destroys its whole GameObject.
        if (PatchManager.Instance == null)
        {
            PatchManager.Instance = this;
            DontDestroyOnLoad(gameObject);
            // Only the first matching entry counts; with no match PatchURL keeps whatever was set
            // in the inspector.
            for (int i = 0; i < PatchURLList.Count; ++i)
            {
                if (PatchURLList[i].eType == TargetPatchURLType) { 
                    PatchURL = PatchURLList[i].URL;
                    break;
                }
            }
        }
        else
        {
            Destroy(gameObject);
        }
    }
    //----------------------------------------------------------------
    public delegate void OnStartPatch(int iPatchCount, float iTotalSize);
    public delegate void OnPatching(float fProgress, int iCurCount, int iMaxCount);
    public delegate void OnCompletePatch(int iPatchedCount, int iCurSubVersion);
    public delegate void OnFailedPatch(bool bIsMaintenance, string szError);
    /// <summary>
    /// Callbacks for the current run, replaced on each StartPatch; onPatching is called from
    /// DoPatch on every polled frame.
    /// </summary>
    OnStartPatch onStartPatch = null;
    OnCompletePatch onCompletePatch = null;
    OnPatching onPatching = null;
    OnFailedPatch onFailedPatch = null;

    /// <summary>
    /// Limits the build-hash check to once per component lifetime, even if StartPatch runs again.
    /// </summary>
    private bool IsCheckedBuildHashKey = false;

    public void StartPatch(OnStartPatch CallbackStart, OnPatching CallbackPatching, OnCompletePatch CallbackComplete, OnFailedPatch CallbackFailed)
    {
        // Clears all per-run state so a repeated StartPatch rebuilds the lists from disk and
        // server instead of adding to old entries.
        LocalTableInfoList.Clear();
        TablePatchList.Clear();
        LocalList.Clear();
        PatchList.Clear();
        PatchListDic.Clear();

        PatchFileCount = 0;
        GetPatchCount = 0;

        WhiteList.Clear();

        // Runs before LoadLocalVersion because it may delete version.txt and patchlist_v2.txt,
        // which that method reads next.
        CheckBuildHashKey();
        
        // Clearing before += leaves exactly one subscriber per callback, rather than stacking
        // handlers from earlier runs.
        onStartPatch = null;
        onPatching = null;
        onCompletePatch = null;
        onFailedPatch = null;

        onStartPatch += CallbackStart;
        onPatching += CallbackPatching;
        onCompletePatch += CallbackComplete;
        onFailedPatch += CallbackFailed;

        // Starts the asynchronous chain; everything after this runs from HTTP callbacks.
        LoadLocalVersion();
    }
    private string MakeZoneFileURL()
    {
        // The timestamp query makes each request URL unique, so caches do not return an older copy
        // of the file.
        string szURL = PatchURL + "/zone.conf?p=" + GameCore.Utility.GetNowTimestamp();
        return szURL;
    }
    private string MakeCDNStringFileURL()
    {
        string szURL = PatchURL + "/message.conf?p=" + GameCore.Utility.GetNowTimestamp();
        return szURL;
    }

    private string MakeWhiteListFileURL()
    {
        string szURL = PatchURL + "/whitelist.txt?p=" + GameCore.Utility.GetNowTimestamp();
        return szURL;
    }
    private string MakeURLListFileURL()
    {
        string szURL = PatchURL + "/url.conf?p=" + GameCore.Utility.GetNowTimestamp();
        return szURL;
    }

    string GetCDNType()
    {
        return string.Empty;
    }

    /// <summary>
    /// True only when the SDK provisioning string is exactly "appstore".
    /// </summary>
    private bool IsAppleReal()
    {
        if (SolriTroUtils.GetProvisioning() == "appstore")
        {
            return true;
        }
        return false;
    }

    private string MakePatchFileURL()
    {
        // Builds PatchURL/<market>/<patch_folder>/<major>.<minor>/patchlist.txt; patch_folder
        // comes from the configuration response, so this must run after SettingConfiguration.
        string szURL = PatchURL + "/" + Market.ToString() + "/" + SolriTroSDKManager.Instance.Conf.patch_folder + "/" + MajorVersion.ToString() + "." + MinorVersion.ToString() + "/patchlist.txt?p=" + GameCore.Utility.GetNowTimestamp();
        return szURL;
    }

    private string MakeTableFileURL()
    {
        string szURL = PatchURL + "/" + Market.ToString() + "/" + SolriTroSDKManager.Instance.Conf.patch_folder + "/" + MajorVersion.ToString() + "." + MinorVersion.ToString();
        szURL += "/TableHashData.txt?p=" + GameCore.Utility.GetNowTimestamp();
        return szURL;
    }

    private string MakeStageFileURL()
    {
        // Stage hash list sits under the stage folder, e.g. .../1.2/stage/StageHashData.txt.
        string szURL = GetWebStageURL() + "/StageHashData.txt?p=" + GameCore.Utility.GetNowTimestamp();
        return szURL;
    }


    /// <summary>
    /// With VersionPrefix "v ", version 1.2 and IsQABuild true, this gives "v 1.2 QA"; in the macOS
    /// editor with non-appstore provisioning it gives "v 1.2 [&lt;provisioning&gt;] QA".
    /// </summary>
    public string GetVersionString()
    {
        string szString = string.Empty;

        if (Application.platform == RuntimePlatform.OSXEditor && !IsAppleReal())
        {
            szString = string.Format("{0}{1}.{2} [{3}]", VersionPrefix, MajorVersion, MinorVersion, SolriTroUtils.GetProvisioning());
        }
        else
        {
            szString = string.Format("{0}{1}.{2}", VersionPrefix, MajorVersion, MinorVersion);
        }

        if (IsQABuild)
        {
            szString += " QA";
        }
        return szString;
    }

    public int GetLocalVersion()
    {
        return LocalVersion;
    }

    /// <summary>
    /// For market googleplay, version 1.2 and a QA build the URL is
    /// PatchURL/googleplay/configure_v1.2_qa.conf?p=&lt;timestamp&gt;; release builds drop "_qa".
    /// </summary>
    private string MakeConfigurationFileURL()
    {
        string szURL = string.Empty;
        if (IsQABuild)
        {
            szURL = PatchURL + "/" + Market.ToString() + "/configure_v" + MajorVersion.ToString() + "." + MinorVersion.ToString() + "_qa.conf?p=" + GameCore.Utility.GetNowTimestamp();
        }
        else
        {
            szURL = PatchURL + "/" + Market.ToString() + "/configure_v" + MajorVersion.ToString() + "." + MinorVersion.ToString() + ".conf?p=" + GameCore.Utility.GetNowTimestamp();
        }
        return szURL;
    }

    private void LoadLocalTableInfo()
    {
        if (Directory.Exists(GetBundleTargetPath() + "/Table") == true)
        {
            eRegionCode language = GlobalData.Instance.mRegionCode;
            // NONE and MAX are not real languages, so ENG is used for the forced-patch name test.
            if (language == eRegionCode.NONE || language == eRegionCode.MAX)
            {
                language = eRegionCode.ENG;
            }

            string[] szFilePath = Directory.GetFiles(GetBundleTargetPath() + "/Table", "*.bytes");
            for (int i = 0; i < szFilePath.Length; ++i)
            {
                string szFileName = Path.GetFileNameWithoutExtension(szFilePath[i]);
                string szHash = GameCore.Utility.GetHashKey(szFilePath[i]);

                // The placeholder can never equal a server hash, so this table always shows as
                // changed; for region ENG a file named X_ENG would match.
                if (szFileName.Contains("_" + language.ToString()) && UseAlwaysGetCurLanguage==true)
                {
                    szHash = "HAVE_TO_PATCH";
                }

                FileInfo sFileInfo = new FileInfo(szFilePath[i]);
                // Sizes of 2 GB and above do not fit the int cast.
                int szFileSize = (int)sFileInfo.Length;
                TableInfo tableInfo = new TableInfo();
                tableInfo.szFileName = szFileName;
                tableInfo.szHashCode = szHash;
                tableInfo.iSize = System.Convert.ToInt32(szFileSize);

                LocalTableInfoList.Add(tableInfo.szFileName, tableInfo);
            }
        }

        // Next step of the chain: the zone list, whose handler then asks for the configuration.
        LoadZoneFileFromURL();
    }

    /// <summary>
    /// Requests the market/version configuration; its response goes to SettingConfiguration through
    /// OnHttpRequest.
    /// </summary>
    void LoadConfigurationFromURL()
    {
        GlobalData.Instance.ScreenLog("Start LoadConfigurationFromURL");
        WWWHelper www = WWWHelper.Instance;
        // Subscribing just before each request pairs with the unsubscribe at the top of
        // OnHttpRequest, so the handler fires once per request.
        www.OnHttpRequest += OnHttpRequest;
        www.get(WEBID_FOR_CONFIGURATION, MakeConfigurationFileURL());
    }

    /// <summary>
    /// Case-insensitive: "y", "Y", "true" and "TRUE" give true; anything else, including "yes" or
    /// "1", gives false.
    /// </summary>
    private bool IsTrue(string szBuf)
    {
        szBuf = szBuf.ToUpper();
        if (szBuf.CompareTo("Y") == 0 || szBuf.CompareTo("TRUE") == 0)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Copies server feature switches into the SDK configuration, picks the game server for the
    /// Market and Zone pair, and continues with the message request.
    /// </summary>
    private void SettingConfiguration(string szJson)
    {
        bool bIsParsing = true;

        // With an empty response nothing is parsed and the Zone read from version.txt (or its
        // default) is used for the lookup below.
        if (szJson == null || szJson.Length == 0)
        {
            bIsParsing = false;
        }

        if (bIsParsing == true)
        {
            LitJson.JsonData data = LitJson.JsonMapper.ToObject(szJson);

            if (data != null)
            {
                // The server's zone overrides the one read from version.txt.
                Zone = (ZoneType)Enum.Parse(typeof(PatchManager.ZoneType), data["gameZone"].ToString());
                SolriTroSDKManager.Instance.Conf.zone = data["zone"].ToString();
                SolriTroSDKManager.Instance.Conf.coupon_yn = IsTrue(data["coupon_yn"].ToString());
                SolriTroSDKManager.Instance.Conf.gift_yn = IsTrue(data["gift_yn"].ToString());
                SolriTroSDKManager.Instance.Conf.promotion_yn = IsTrue(data["promotion_yn"].ToString());
                SolriTroSDKManager.Instance.Conf.notice_yn = IsTrue(data["notice_yn"].ToString());
                SolriTroSDKManager.Instance.Conf.review_yn = IsTrue(data["review_yn"].ToString());
                SolriTroSDKManager.Instance.Conf.booboo_yn = IsTrue(data["booboo_yn"].ToString());
                SolriTroSDKManager.Instance.Conf.fixed_prize_yn = IsTrue(data["fixed_prize_yn"].ToString());
                SolriTroSDKManager.Instance.Conf.package_goods_yn = IsTrue(data["package_goods_yn"].ToString());
                SolriTroSDKManager.Instance.Conf.chatsystem_yn = IsTrue(data["chatsystem_yn"].ToString());
                SolriTroSDKManager.Instance.Conf.guildwar_yn = IsTrue(data["guildwar_yn"].ToString());
                // patch_folder is a path segment in every later patch, table and bundle URL.
                SolriTroSDKManager.Instance.Conf.patch_folder = data["patch_folder"].ToString();
                SolriTroSDKManager.Instance.Conf.pvehardopen_yn = IsTrue(data["pvehardopen_yn"].ToString()); 
                SolriTroSDKManager.Instance.Conf.defencestage11open_yn = IsTrue(data["defencestage11open_yn"].ToString());
                SolriTroSDKManager.Instance.Conf.defencestage21open_yn = IsTrue(data["defencestage21open_yn"].ToString());
                SolriTroSDKManager.Instance.Conf.newusereventon_yn = IsTrue(data["newusereventon_yn"].ToString());
                SolriTroSDKManager.Instance.Conf.soldierguardian_yn = IsTrue(data["soldierguardian_yn"].ToString());
                SolriTroSDKManager.Instance.Conf.facebookpost_yn = IsTrue(data["facebookpost_yn"].ToString());
                SolriTroSDKManager.Instance.Conf.unityads_test_yn = IsTrue(data["unityads_test_yn"].ToString());
            }
        }

        // If no zone.conf entry matches, the method returns and no later step of the chain is
        // started.
        ZoneInfo zoneInfo = GetZoneInfo(Market, Zone);
        if (zoneInfo == null)
        {
            // 존재하지 않는 market or zone 타입이다.
            return;
        }

        // The socket endpoint comes from the zone entry picked for this market and zone.
        AsyncSocket.Instance.mServerIP = zoneInfo.IPAddress;
        AsyncSocket.Instance.mServerPort = zoneInfo.Port;

        LoadCDNStringFromURL();
    }

    /// <summary>
    /// Linear search returning the first entry whose market and zone both match, or null.
    /// </summary>
    private ZoneInfo GetZoneInfo(MarketType eMarket, ZoneType eZone)
    {
        for (int i = 0; i < ZoneList.Count; ++i)
        {
            ZoneInfo kZone = ZoneList[i];
            if (kZone.Market == eMarket && kZone.Zone == eZone)
            {
                return kZone;
            }
        }

        return null;
    }
    /// <summary>
    /// Serializes the current SDK configuration to configure.conf under the bundle target path, the
    /// same file CheckBuildHashKey deletes.
    /// </summary>
    void WriteConfigurationData()
    {
        string szPath = GetBundleTargetPath() + "/configure.conf";
        string szBuffer = LitJson.JsonMapper.ToJson(SolriTroSDKManager.Instance.Conf);
        File.WriteAllText(szPath, szBuffer);
    }
    /// <summary>
    /// Each of these request helpers subscribes OnHttpRequest and sends one GET tagged with its ID;
    /// the response chooses the next step.
    /// </summary>
    void LoadZoneFileFromURL()
    {
        WWWHelper www = WWWHelper.Instance;
        www.OnHttpRequest += OnHttpRequest;
        www.get(WEBID_FOR_ZONEFILE, MakeZoneFileURL());
    }
    void LoadCDNStringFromURL()
    {
        WWWHelper www = WWWHelper.Instance;
        www.OnHttpRequest += OnHttpRequest;
        www.get(WEBID_FOR_CDNSTRING, MakeCDNStringFileURL());
    }
    void LoadWhiteListFromURL()
    {
        WWWHelper www = WWWHelper.Instance;
        www.OnHttpRequest += OnHttpRequest;
        www.get(WEBID_FOR_WHITELIST, MakeWhiteListFileURL());
    }
    /// <summary>
    /// Expects {"zone":[...]} and rebuilds ZoneList from scratch; an unknown market or gameZone
    /// name makes Enum.Parse throw.
    /// </summary>
    private void SettingZoneFile(string szText)
    {
        ZoneList.Clear();

        LitJson.JsonData data = LitJson.JsonMapper.ToObject(szText);
        LitJson.JsonData zoneData = data["zone"];

        for (int i = 0; i < zoneData.Count; ++i)
        {
            LitJson.JsonData kDataZone = zoneData[i];
            ZoneInfo mZoneInfo = new ZoneInfo();

            mZoneInfo.Market = (MarketType)Enum.Parse(typeof(PatchManager.MarketType), kDataZone["market"].ToString());
            mZoneInfo.Zone = (ZoneType)Enum.Parse(typeof(PatchManager.ZoneType), kDataZone["gameZone"].ToString());
            // Versions are "major.minor"; "1.3" gives major 1 and minor 3, and a value without a
            // dot makes index 1 fail.
            string[] szClientMinVerBuf = kDataZone["clientMinVer"].ToString().Split('.');
            mZoneInfo.ServerMinMajorVersion = System.Convert.ToInt32(szClientMinVerBuf[0]);
            mZoneInfo.ServerMinMinorVersion = System.Convert.ToInt32(szClientMinVerBuf[1]);
            string[] szClientMaxVerBuf = kDataZone["clientMaxVer"].ToString().Split('.');
            mZoneInfo.ServerMaxMajorVersion = System.Convert.ToInt32(szClientMaxVerBuf[0]);
            mZoneInfo.ServerMaxMinorVersion = System.Convert.ToInt32(szClientMaxVerBuf[1]);
            mZoneInfo.IPAddress = kDataZone["ip_address"].ToString();
            // Convert.ToInt16 accepts port values only up to 32767.
            mZoneInfo.Port = System.Convert.ToInt16(kDataZone["port"].ToString());
            // Only an exact lowercase "y" marks the zone as under maintenance, unlike IsTrue,
            // which ignores case.
            mZoneInfo.IsServerChecking = kDataZone["server_check_yn"].ToString().CompareTo("y") == 0 ? true : false;
            mZoneInfo.MarketURL = kDataZone["market_url"].ToString();
            mZoneInfo.SDKURL = kDataZone["sdk_url"].ToString();

            ZoneList.Add(mZoneInfo);
        }

        // Configuration is requested only after ZoneList is filled, since SettingConfiguration
        // looks up the zone in it.
        LoadConfigurationFromURL();
    }

    /// <summary>
    /// Fills the localized message table from {"message":[...]}; each entry's language picks its
    /// slot by enum value.
    /// </summary>
    private void SettingCDNString(string szText)
    {
        // Pads the list to six slots so indexes from region codes below 6 are valid before any
        // assignment.
        if (CDNString.Instance.List_String.Count < 6)
        {
            for (int i = CDNString.Instance.List_String.Count; i < 6; ++i)
            {
                CDNString.Instance.List_String.Add(new SystemString()); 
            }
        }
        LitJson.JsonData data = LitJson.JsonMapper.ToObject(szText);
        LitJson.JsonData messageData = data["message"];

        for (int i = 0; i < messageData.Count; ++i)
        {
            LitJson.JsonData kData = messageData[i];
            eRegionCode language = eRegionCode.MAX;
            // Any failure in one entry, such as an unknown language name, a missing key or an
            // index past the list, is swallowed; fields set before the failure stay set and the
            // loop moves on.
            try
            {
                language = (eRegionCode)Enum.Parse(typeof(eRegionCode), kData["language"].ToString());
                if (language == eRegionCode.MAX)
                {
                    continue;
                }
                // The enum value is the list index, so region code 2 writes slot 2.
                byte Index = (byte)language;
                CDNString.Instance.List_String[Index].server_check_msg = kData["server_check_msg"].ToString();
                CDNString.Instance.List_String[Index].server_check_ok = kData["server_check_ok"].ToString();
                CDNString.Instance.List_String[Index].market_down_msg = kData["market_down_msg"].ToString();
                CDNString.Instance.List_String[Index].market_down_ok = kData["market_down_ok"].ToString();
                CDNString.Instance.List_String[Index].market_down_quit = kData["market_down_quit"].ToString();
                CDNString.Instance.List_String[Index].market_down_cancel = kData["market_down_cancel"].ToString();
                CDNString.Instance.List_String[Index].invade_msg = kData["invade_msg"].ToString();
                CDNString.Instance.List_String[Index].url_terms_of_service = kData["url_terms_of_service"].ToString();
                CDNString.Instance.List_String[Index].url_privacy_policy = kData["url_privacy_policy"].ToString();
                CDNString.Instance.List_String[Index].url_community = kData["url_community"].ToString();
                CDNString.Instance.List_String[Index].url_help = kData["url_help"].ToString();
                CDNString.Instance.List_String[Index].url_copyright = kData["url_copyright"].ToString();
                CDNString.Instance.List_String[Index].help_title = kData["help_title"].ToString();
                CDNString.Instance.List_String[Index].notice_title = kData["notice_title"].ToString();
                CDNString.Instance.List_String[Index].agreement_title = kData["agreement_title"].ToString();
                CDNString.Instance.List_String[Index].coupon_title = kData["coupon_title"].ToString();
                CDNString.Instance.List_String[Index].inquiry_title = kData["inquiry_title"].ToString();
                CDNString.Instance.List_String[Index].patch_msg = kData["patch_msg"].ToString();
                CDNString.Instance.List_String[Index].patch_ok = kData["patch_ok"].ToString();
                CDNString.Instance.List_String[Index].patch_cancel = kData["patch_cancel"].ToString();
                CDNString.Instance.List_String[Index].subscription_withdraw_text = kData["subscription_withdraw_text"].ToString();
            }
            catch (System.Exception)
            {
            }

        }

        // The whitelist is fetched only after messages are loaded, since maintenance dialogs later
        // read them.
        LoadWhiteListFromURL();
    }

    /// <summary>
    /// Desktop player and macOS editor take the ID from the session object; all other platforms use
    /// the login ID stored in GlobalData.
    /// </summary>
    private string GetPlayerID()
    {
        if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.OSXEditor)
        {
            return SolriTroSession.GetInstance().GetPlayerID();
        }
        else
        {
            return GlobalData.Instance.LoginID;
        }
    }

    /// <summary>
    /// Returns false when no zone entry matches the current market and zone.
    /// </summary>
    public bool IsServerChecking()
    {
        ZoneInfo kZone = GetZoneInfo(Market, Zone);
        if (kZone == null)
        {
            return false;
        }
        
        return kZone.IsServerChecking;
    }

    /// <summary>
    /// Reads one player ID per non-empty line, then either ends the run (patching off), stops it
    /// for maintenance, or starts the SDK login.
    /// </summary>
    private void SettingWhiteList(byte[] szData)
    {
        using(MemoryStream stream = new MemoryStream(szData))
        {
            using(StreamReader reader = new StreamReader(stream))
            {
                string szStr;
                while((szStr = reader.ReadLine()) != null)
                {
                    if (szStr.Length > 0)
                    {
                        WhiteList.Add(szStr);
                    }
                }
            }
        }

        // Patching disabled: reports completion with zero files before any login or version check.
        if (UsePatch == false)
        {
            if (onCompletePatch != null)
            {
                onCompletePatch(0, LocalVersion);
            }
            return;
        }

        ZoneInfo kZone = GetZoneInfo(Market, Zone);
        // During maintenance only whitelisted players continue; others get the failure callback
        // with the maintenance flag set to true.
        if (WhiteList.Contains(GetPlayerID()) == false && kZone.IsServerChecking == true)
        {
            onFailedPatch(true, "Error");
            return;
        }

        // The zone's SDK URL is set both on the stored configuration and on the manager before
        // login begins.
        SolriTroSDKManager.Instance.Conf.sdk_url = kZone.SDKURL;
        SolriTroSDKManager.Instance.SetSDKURL(kZone.SDKURL);

        // Login finishes asynchronously in OnCompleteLogin, which continues the chain.
        SolriTroSDKManager.Instance.StartLogin(new SolriTroSDKManager.OnSignFinished(OnCompleteLogin), true);
    }

    /// <summary>
    /// Checks the client version against the zone minimum before fetching the patch list.
    /// </summary>
    void OnCompleteLogin(bool bResult)
    {
        ZoneInfo kZone = GetZoneInfo(Market, Zone);

        // Major is compared first, then minor: client 1.2 against minimum 1.3 is too old, while
        // client 2.0 against minimum 1.9 passes.
        if (MajorVersion < kZone.ServerMinMajorVersion || (MajorVersion == kZone.ServerMinMajorVersion && MinorVersion < kZone.ServerMinMinorVersion))
        {
            SolriTroDialog.SetLabel(CDNString.Instance.GetMarketDownOK(), CDNString.Instance.GetMarketDownCancel(), CDNString.Instance.GetMarketDownOK());
            // Any answer in the dialog opens the market page and quits, so an outdated client
            // never reaches the patch step.
            SolriTroDialog.ShowSubmitDialog(GlobalData.Instance.ProjectName, CDNString.Instance.GetMarketDownMsg(), false, (bool result) =>
                    {
                        Application.OpenURL(kZone.MarketURL);
                        Application.Quit();
                    });
        }
        else
        {
            LoadPatchListFromURL();
        }
    }

    /// <summary>
    /// Folder holding table files:
    /// PatchURL/&lt;market&gt;/&lt;patch_folder&gt;/&lt;major&gt;.&lt;minor&gt;/Table.
    /// </summary>
    private string GetWebTableURL()
    {
        string szURL = PatchURL + "/" + Market.ToString() + "/" + SolriTroSDKManager.Instance.Conf.patch_folder + "/" + MajorVersion.ToString() + "." + MinorVersion.ToString() + "/Table";
        return szURL;
    }

    /// <summary>
    /// Folder holding stage data:
    /// PatchURL/&lt;market&gt;/&lt;patch_folder&gt;/&lt;major&gt;.&lt;minor&gt;/stage.
    /// </summary>
    private string GetWebStageURL()
    {
        string szURL = PatchURL + "/" + Market.ToString() + "/" + SolriTroSDKManager.Instance.Conf.patch_folder + "/" + MajorVersion.ToString() + "." + MinorVersion.ToString() + "/stage";
        return szURL;
    }
    
    /// <summary>
    /// Reads TableHashData.txt lines of the form name,hash,size and queues each table whose hash
    /// differs from the local one or that has no local copy.
    /// </summary>
    void ConfigureTableList(byte[] szData)
    {
        using(MemoryStream stream = new MemoryStream(szData))
        {
            using(StreamReader reader = new StreamReader(stream))
            {
                string szStr;
                while((szStr = reader.ReadLine()) != null)
                {
                    if (szStr.Length > 0)
                    {
                        string[] szBuf = szStr.Split(',');
                        // Lines without exactly three comma-separated fields are skipped.
                        if (szBuf.Length != 3)
                            continue;

                        TableInfo info;
                        // A table found locally with a differing hash, including the forced
                        // "HAVE_TO_PATCH" marker, is queued with the server hash and size.
                        if (LocalTableInfoList.TryGetValue(szBuf[0], out info) == true)
                        {
                            if (info.szHashCode != szBuf[1])
                            {
                                // 다르다 패치 받아야한다.
                                TableInfo kSame = new TableInfo();
                                kSame.szFileName = szBuf[0];
                                kSame.szHashCode = szBuf[1];
                                kSame.iSize = System.Convert.ToInt32(szBuf[2]);
                                TablePatchList.Add(kSame);
                            }                           
                        }
                        else
                        {
                            info = new TableInfo();
                            info.szFileName = szBuf[0];
                            info.szHashCode = szBuf[1];
                            info.iSize = System.Convert.ToInt32(szBuf[2]);
                            TablePatchList.Add(info);
                        }
                    }
                }
            }
        }

        // Turns queued tables into download entries alongside the bundle files already in
        // PatchList.
        for(int i = 0; i < TablePatchList.Count; ++i)
        {
            ManagedFileInfo kFileInfo = new ManagedFileInfo();
            kFileInfo.szFileName = TablePatchList[i].szFileName;
            kFileInfo.iSize = TablePatchList[i].iSize;
            kFileInfo.szHash = TablePatchList[i].szHashCode;
            // For table X the source is .../<major>.<minor>/Table/X.bytes; MakePathFileURL later
            // adds the timestamp query.
            kFileInfo.szPath = GetWebTableURL()+ "/" +  kFileInfo.szFileName + ".bytes" ;
            kFileInfo.IsTableType = true;
            
            PatchFileCount++;
            PatchList.Add(kFileInfo);
            PatchListDic.Add(kFileInfo.szFileName, kFileInfo);
        }

        // Nothing to download: removed bundle files are deleted and the manifest rewritten before
        // the completion callback.
        if (PatchList.Count == 0)
        {
            DoProcessRemovedFile();
            if (onCompletePatch != null)
            {
                onCompletePatch(PatchFileCount, LocalVersion);
            }
        }
        else
        {
            // With a start callback set, downloading waits for RestartDoPatch; without one it
            // starts at once.
            if (onStartPatch != null)
            {
                onStartPatch(PatchFileCount, GetTotalSize());
            }
            else
            {
                StartCoroutine(DoPatch());
            }
        }
    }
    /// <summary>
    /// Same comparison as ConfigureTableList, for stage files listed as name,hash,size against
    /// LocalTableInfoList.
    /// </summary>
    void ConfigureStageList(byte[] szData)
    {
        using (MemoryStream stream = new MemoryStream(szData))
        {
            using (StreamReader reader = new StreamReader(stream))
            {
                string szStr;
                while ((szStr = reader.ReadLine()) != null)
                {
                    if (szStr.Length > 0)
                    {
                        string[] szBuf = szStr.Split(',');
                        if (szBuf.Length != 3)
                            continue;

                        TableInfo info;
                        if (LocalTableInfoList.TryGetValue(szBuf[0], out info) == true)
                        {
                            if (info.szHashCode != szBuf[1])
                            {
                                // 다르다 패치 받아야한다.
                                TableInfo kSame = new TableInfo();
                                kSame.szFileName = szBuf[0];
                                kSame.szHashCode = szBuf[1];
                                kSame.iSize = System.Convert.ToInt32(szBuf[2]);
                                TablePatchList.Add(kSame);
                            }
                        }
                        else
                        {
                            info = new TableInfo();
                            info.szFileName = szBuf[0];
                            info.szHashCode = szBuf[1];
                            info.iSize = System.Convert.ToInt32(szBuf[2]);
                            TablePatchList.Add(info);
                        }
                    }
                }
            }
        }

        for (int i = 0; i < TablePatchList.Count; ++i)
        {
            ManagedFileInfo kFileInfo = new ManagedFileInfo();
            // TablePatchList may still hold table entries already turned into downloads, so names
            // already in PatchListDic are skipped.
            if (PatchListDic.ContainsKey(TablePatchList[i].szFileName) == true) continue;
            kFileInfo.szFileName = TablePatchList[i].szFileName;
            kFileInfo.iSize = TablePatchList[i].iSize;
            kFileInfo.szHash = TablePatchList[i].szHashCode;
            // The URL adds another "/stage/", so stage X comes from .../stage/stage/X.xml and is
            // saved under Stage/X.xml.
            kFileInfo.szPath = GetWebStageURL() + "/stage/" + kFileInfo.szFileName+ ".xml";
            kFileInfo.IsStageType = true;

            PatchFileCount++;
            PatchList.Add(kFileInfo);
            PatchListDic.Add(kFileInfo.szFileName, kFileInfo);
        }

        if (PatchList.Count == 0)
        {
            if (onCompletePatch != null)
            {
                onCompletePatch(PatchFileCount, LocalVersion);
            }
        }
        else
        {
            if (onStartPatch != null)
            {
                onStartPatch(PatchFileCount, GetTotalSize());
            }
            else
            {
                StartCoroutine(DoPatch());
            }
        }
    }

    /// <summary>
    /// Once per build key, wipes downloaded bundles, tables, manifests and the log DB, so a new
    /// build does not reuse data patched by an earlier one.
    /// </summary>
    public void CheckBuildHashKey()
    {
        if (!ClearPatchDirectory)
        {
            return;
        }

        if (IsCheckedBuildHashKey)
        {
            return;
        }
        IsCheckedBuildHashKey = true;

        // Marker file that records the current build key as already handled.
        string bildHashKeyFilePath = GetBundleTargetPath() + "/temp/" + BuildHashKey + ".txt";
        // A missing marker means this build key has not run here yet; all patch state on disk is
        // removed.
        if (!File.Exists(bildHashKeyFilePath))
        {
            // BundleResource 폴더를 날린다.
            DirectoryInfo sDirectory = new DirectoryInfo(GetBundleTargetPath() + "/BundleResources");
            if (Directory.Exists(sDirectory.ToString()))
            {
                sDirectory.Delete(true);
            }

            // The temp folder that holds older markers is deleted too, so only the current key's
            // marker will exist.
            DirectoryInfo tempDirectory = new DirectoryInfo(GetBundleTargetPath() + "/temp");
            if (Directory.Exists(tempDirectory.ToString()))
            {
                tempDirectory.Delete(true);
            }

            DirectoryInfo tableDirectory = new DirectoryInfo(GetBundleTargetPath() + "/Table");
            if (Directory.Exists(tableDirectory.ToString()))
            {
                tableDirectory.Delete(true);
            }

            // version.txt 파일이 존재하면 날린다.
            string szVersionInfoPath = GetBundleTargetPath() + "/version.txt";
            if (File.Exists(szVersionInfoPath))
            {
                File.Delete(szVersionInfoPath);
            }

            // configure.conf 파일이 존재하면 날린다.
            string szConfPath = GetBundleTargetPath() + "/configure.conf";
            if (File.Exists(szConfPath))
            {
                File.Delete(szConfPath);
            }

            // patchlist.conf 파일이 존재하면 날린다.
            string szPatchListConfPath = GetBundleTargetPath() + "/patchlist.conf";
            if (File.Exists(szPatchListConfPath))
            {
                File.Delete(szPatchListConfPath);
            }

            string szPatchListV2Path = GetBundleTargetPath() + "/patchlist_v2.txt";
            if (File.Exists(szPatchListV2Path))
            {
                File.Delete(szPatchListV2Path);
            }

            // 해당 경로에 폴더가 존재하는지 체크하여 생성
            string szDirPath = Path.GetDirectoryName(bildHashKeyFilePath);
            if (Directory.Exists(szDirPath) == false)
            {
                Directory.CreateDirectory(szDirPath);
            }

            SolriTroLog.ClearLogDB();

            // Written last, so an exception in the deletions above leaves no marker and the wipe
            // is tried again on the next run.
            File.Create(bildHashKeyFilePath);
        }
    }

    /// <summary>
    /// Reads zone and local version, loads the local bundle manifest, then starts the server chain.
    /// </summary>
    private void LoadLocalVersion()
    {
        string szVersionPath = GetBundleTargetPath() + "/version.txt";
        // On first run a version.txt holding the current Zone and LocalVersion is written and no
        // manifest is read.
        if (!File.Exists(szVersionPath))
        {
            // 로컬 버전이 없다면 기본 사항 생
            WriteLocalVersion(GetBundleTargetPath() + "/version.txt");
        }
        else
        {
            StringReader reader = new StringReader(File.ReadAllText(szVersionPath));

            string szBuf = reader.ReadLine();
            if (szBuf != null)
            {
                // First line is the zone name; an unknown name makes Enum.Parse throw.
                Zone = (ZoneType)Enum.Parse(typeof(PatchManager.ZoneType), szBuf);

                szBuf = reader.ReadLine();
                // Second line is the integer local version; if it is missing or not a number the
                // method returns before any server request.
                if (szBuf == null || GameCore.Utility.ConverToInt(szBuf, out LocalVersion) == false)
                {
                    return;
                }

                // The local manifest is loaded only when version.txt is valid, so LocalList stays
                // empty otherwise.
                DoConfigureLocalFileList();
            }
        }

        // Table mode begins with local table hashes and then the zone file; otherwise the chain
        // begins directly at the configuration request.
        if (UseWebTableLoad)
        {
            LoadLocalTableInfo();
        }
        else
        {
            LoadConfigurationFromURL();
        }
    }

    /// <summary>
    /// Two lines: zone name, then local version, e.g. "FUNCTION_QA" and "0".
    /// </summary>
    private void WriteLocalVersion(string szPath)
    {
        string[] szLines = new string[2];
        szLines[0] = Zone.ToString();
        szLines[1] = LocalVersion.ToString();

        System.IO.File.WriteAllLines(szPath, szLines);
    }

    /// <summary>
    /// LocalList is filled from patchlist_v2.txt, the manifest DoPatch rewrites after each bundle
    /// download.
    /// </summary>
    private void DoConfigureLocalFileList()
    {
        string szPath = GetBundleTargetPath() + "/patchlist_v2.txt";

        ParseLocalPatchListData(szPath);
    }

    /// <summary>
    /// Chooses the save path and download URL for one entry: tables and stages use their stored
    /// URL, bundles are built from their relative path.
    /// </summary>
    private void MakePathFileURL(ManagedFileInfo kFileInfo, out string szLocal, out string szDest)
    {        
        if (kFileInfo.IsTableType)
        {
            szDest = kFileInfo.szPath + "?p=" + GameCore.Utility.GetNowTimestamp();
            szLocal = GetBundleTargetPath() + "/Table/" + kFileInfo.szFileName + ".bytes";
        }
        else if(kFileInfo.IsStageType)
        {
            szDest = kFileInfo.szPath + "?p=" + GameCore.Utility.GetNowTimestamp();
            szLocal = GetBundleTargetPath() + "/Stage/" + kFileInfo.szFileName + ".xml";
        }
        else
        {
            szLocal = string.Empty;
            szDest = string.Empty;

            szLocal = kFileInfo.szPatchDirectory + kFileInfo.szPath.Replace("\\", "/") + "/" + kFileInfo.szFileName;
            // The bundle source mirrors the local layout under
            // .../<major>.<minor>/BundleResources, with the same path and file name.
            szDest = PatchURL + "/" + Market.ToString() + "/" + SolriTroSDKManager.Instance.Conf.patch_folder + "/" + MajorVersion.ToString() + "." + MinorVersion.ToString() + "/BundleResources";
            string folderPath = szDest;
            szDest = folderPath + kFileInfo.szPath.Replace("\\", "/") + "/" + kFileInfo.szFileName + "?p=" + GameCore.Utility.GetNowTimestamp();
        }
    }
    
    private void LoadPatchListFromURL()
    {
        WWWHelper www = WWWHelper.Instance;
        www.OnHttpRequest += OnHttpRequest;
        www.get(WEBID_FOR_PATCHLIST, MakePatchFileURL());
    }

    private void LoadTableListFromURL()
    {
        WWWHelper www = WWWHelper.Instance;
        www.OnHttpRequest += OnHttpRequest;
        www.get(WEBID_FOR_TABLELIST, MakeTableFileURL());
    }

    private void LoadStageListFromURL()
    {
        WWWHelper www = WWWHelper.Instance;
        www.OnHttpRequest += OnHttpRequest;
        www.get(WEBID_FOR_STAGELIST, MakeStageFileURL());
    }
    /// <summary>
    /// Builds the bundle download list from the patch list JSON, then either fetches the table list
    /// or decides whether downloading is needed.
    /// </summary>
    private void ConfigurePatchList(string szJasonFile)
    {
        if (szJasonFile != null)
        {
            ParsePatchListData(szJasonFile);
        }

        // In table mode the start or completion decision is made later in ConfigureTableList, once
        // table files are added.
        if (UseWebTableLoad)
        {
            LoadTableListFromURL();
        }
        else
        {
            if (PatchList.Count == 0)
            {
                DoProcessRemovedFile();
                if (onCompletePatch != null)
                {
                    onCompletePatch(PatchFileCount, LocalVersion);
                }
            }
            else
            {
                if (onStartPatch != null)
                {
                    onStartPatch(PatchFileCount, GetTotalSize());
                }
                else
                {
                    StartCoroutine(DoPatch());
                }
            }
        }
    }

    /// <summary>
    /// Bytes are summed and scaled by 1e-6, so 2,500,000 bytes gives 2.5 (decimal megabytes).
    /// </summary>
    private float GetTotalSize()
    {
        int szTotalByte = 0;
        for (int i = 0; i < PatchList.Count; ++i)
        {
            szTotalByte += PatchList[i].iSize;
        }
        return szTotalByte * 0.000001f; // 메가 바이트
    }

    /// <summary>
    /// Starts or resumes downloading; since finished files are already removed from PatchList, a
    /// retry after failure downloads only the rest.
    /// </summary>
    public void RestartDoPatch()
    {
        StartCoroutine(DoPatch());
    }

    /// <summary>
    /// Marks one downloaded bundle as present in LocalList and saves the manifest through a temp
    /// file, so an interrupted run keeps progress up to that file.
    /// </summary>
    private void WriteVersionFile(ManagedFileInfo kInfo, string szLocalPath)
    {
        // 버전 파일 쓰기
        string szRefVersionFile = GetBundleTargetPath() + "/patchlist_v2.txt";
        string szRefVersionFileOld = GetBundleTargetPath() + "/patchlist_v2_bak.txt";

        // 기존의 오래된 파일 업데이트
        RemoveOldFilePath(kInfo);
        // After that removal, the new entry is added unless LocalList still has an entry with the
        // same name and hash.
        ManagedFileInfo localFileInfo = GetLocalFileInfo(kInfo);
        if (localFileInfo == null)
        {
            kInfo.IsRemoved = false;
            LocalList.Add(kInfo);
        }

        // The manifest is first written to the cache folder and then swapped in, so a crash
        // mid-write does not damage the existing patchlist_v2.txt.
        string szTempFilePath = UnityEngine.Application.temporaryCachePath + "/temp_patchlist_v2.txt";

        // Sized for all entries; slots left by removed entries stay null and are written as blank
        // lines, which ParseLocalPatchListData skips.
        string[] szLines = new string[LocalList.Count];
        int sli = 0;
        string szAllLine = string.Empty;

        for (int i = 0; i < LocalList.Count; ++i)
        {
            ManagedFileInfo sInfo = LocalList[i];
            if (sInfo.IsRemoved)
            {
                continue;
            }
            // 파일이름,경로,사이즈,해쉬키
            szLines[sli] = sInfo.szFileName + "," + sInfo.szPath + "," + sInfo.iSize.ToString() + ",";
            szLines[sli] += sInfo.szHash;
            ++sli;
        }

        // Removes any leftover temp file from an earlier interrupted write.
        System.IO.File.Delete(szTempFilePath);
        System.IO.File.WriteAllLines(szTempFilePath, szLines);

        // File.Replace swaps the new content in and keeps the old copy as a backup, which is
        // deleted right after.
        if (System.IO.File.Exists(szRefVersionFile))
        {
            System.IO.File.Replace(szTempFilePath, szRefVersionFile, szRefVersionFileOld);
            System.IO.File.Delete(szRefVersionFileOld);
        }
        else
        {
            System.IO.File.Copy(szTempFilePath, szRefVersionFile);
        }

        System.IO.File.Delete(szTempFilePath);
    }

    /// <summary>
    /// Writes the whole of LocalList to the manifest the same way as WriteVersionFile, without
    /// changing any entry first.
    /// </summary>
    private void WriteAllVersionFile()
    {
        // 버전 파일 쓰기
        string szRefVersionFile = GetBundleTargetPath() + "/patchlist_v2.txt";
        string szRefVersionFileOld = GetBundleTargetPath() + "/patchlist_v2_bak.txt";
        

        string szTempFilePath = UnityEngine.Application.temporaryCachePath + "/temp_patchlist_v2.txt";

        string[] szLines = new string[LocalList.Count];
        int sli = 0;
        string szAllLine = string.Empty;

        for (int i = 0; i < LocalList.Count; ++i)
        {
            ManagedFileInfo sInfo = LocalList[i];
            if (sInfo.IsRemoved)
            {
                continue;
            }
            // 파일이름,경로,사이즈,해쉬키
            szLines[sli] = sInfo.szFileName + "," + sInfo.szPath + "," + sInfo.iSize.ToString() + ",";
            szLines[sli] += sInfo.szHash;
            ++sli;
        }

        System.IO.File.Delete(szTempFilePath);
        System.IO.File.WriteAllLines(szTempFilePath, szLines);

        if (System.IO.File.Exists(szRefVersionFile))
        {
            System.IO.File.Replace(szTempFilePath, szRefVersionFile, szRefVersionFileOld);
            System.IO.File.Delete(szRefVersionFileOld);
        }
        else
        {
            System.IO.File.Copy(szTempFilePath, szRefVersionFile);
        }

        System.IO.File.Delete(szTempFilePath);
    }

    /// <summary>
    /// Each non-empty line is name,path,size,hash; a line with fewer than four fields makes the
    /// index access throw.
    /// </summary>
    private void ParseLocalPatchListData(string szPath)
    {
        if (File.Exists(szPath) == false)
        {
            return;
        }
        string[] szPatchList = System.IO.File.ReadAllLines(szPath);
        for (int i = 0; i < szPatchList.Length; ++i)
        {
            string szLine = szPatchList[i];
            if (szLine.Length == 0)
            {
                continue;
            }
            string[] szDatas = szLine.Split(',');
            if (szDatas.Length == 0)
            {
                continue;
            }

            // 파일이름,경로,사이즈,해쉬키
            ManagedFileInfo info = new ManagedFileInfo();
            info.szFileName = szDatas[0];
            info.szPath = szDatas[1];
            info.iSize = System.Convert.ToInt32(szDatas[2]);
            info.szHash = szDatas[3];
            LocalList.Add(info);
        }
    }

    /// <summary>
    /// The patch list is a JSON array of objects with filename, path, size and hashKey; each
    /// becomes a download unless the same name and hash is already installed.
    /// </summary>
    private void ParsePatchListData(string szJsonData)
    {
        GameCore.Utility.BeginCheckElapsedTime();
        LitJson.JsonData data = LitJson.JsonMapper.ToObject(szJsonData);
        for (int i = 0; i < data.Count; ++i)
        {
            // Each element is reparsed from its own JSON text so it can be read by key on its own.
            LitJson.JsonData kSingleData = LitJson.JsonMapper.ToObject(data[i].ToJson());
            IDictionary dict = kSingleData;

            ManagedFileInfo parsedInfo = new ManagedFileInfo();
            parsedInfo.szPatchDirectory = GetBundleTargetPath() + "/BundleResources";
            parsedInfo.szFileName = kSingleData["filename"].ToString();
            parsedInfo.szPath = kSingleData["path"].ToString();
            parsedInfo.iSize = System.Convert.ToInt32(kSingleData["size"].ToString());
            parsedInfo.szHash = kSingleData["hashKey"].ToString();
            parsedInfo.szJsonData = data[i].ToJson();

            // Every listed file clears the removal flag of its local entry, even when it needs no
            // download.
            CheckLocalFileRemove(parsedInfo);

            // Same name and hash already installed: nothing to download.
            if (CheckLocalFileHash(parsedInfo))
            {
                continue;
            }

            // Only the first entry with a given file name is queued; later duplicates are ignored.
            if (!PatchListDic.ContainsKey(parsedInfo.szFileName))
            {
                PatchList.Add(parsedInfo);
                PatchListDic.Add(parsedInfo.szFileName, parsedInfo);
            }
        }
        float fElapsedTime = 0.0f;
        GameCore.Utility.EndCheckElapsedTime(ref fElapsedTime);

        // Before table mode adds its entries, the planned count equals the bundle downloads.
        PatchFileCount = PatchList.Count;
    }

    /// <summary>
    /// Clears IsRemoved on the local entry with the same path and name; only entries left flagged
    /// are deleted by DoProcessRemovedFile.
    /// </summary>
    private void CheckLocalFileRemove(ManagedFileInfo kParam)
    {
        for (int i = 0; i < LocalList.Count; ++i)
        {
            ManagedFileInfo sInfo = LocalList[i];
            if (sInfo == null)
            {
                continue;
            }

            if (sInfo.szPath == kParam.szPath && sInfo.szFileName == kParam.szFileName)
            {
                sInfo.IsRemoved = false;
                return;
            }
        }
    }
    /// <summary>
    /// True when LocalList already has an entry with the same file name and hash.
    /// </summary>
    private bool CheckLocalFileHash(ManagedFileInfo kFileInfo)
    {
        // 만약 존재하는 해시키일 경우 패치를 할 필요가 없다.
        if (GetLocalFileInfo(kFileInfo) != null)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Removes at most one entry, the first with matching path and name, and returns right away, so
    /// removal during the loop does not skip any element.
    /// </summary>
    private void RemoveOldFilePath(ManagedFileInfo kParam)
    {
        for (int i = 0; i < LocalList.Count; ++i)
        {
            ManagedFileInfo sInfo = LocalList[i];
            if (sInfo == null)
            {
                continue;
            }

            if (sInfo.szPath == kParam.szPath && sInfo.szFileName == kParam.szFileName)
            {
                LocalList.Remove(sInfo);
                return;
            }
        }
    }

    /// <summary>
    /// Matches on hash and file name but not path, so the same content at another path also counts
    /// as installed.
    /// </summary>
    private ManagedFileInfo GetLocalFileInfo(ManagedFileInfo kParam)
    {
        for (int i = 0; i < LocalList.Count; ++i)
        {
            ManagedFileInfo sInfo = LocalList[i];
            if (sInfo == null)
            {
                continue;
            }

            if (sInfo.szHash == kParam.szHash && sInfo.szFileName == kParam.szFileName)
            {
                return sInfo;
            }
        }
        return null;
    }

    /// <summary>
    /// Deletes every local bundle file still flagged as removed, then rewrites the manifest without
    /// those entries.
    /// </summary>
    private void DoProcessRemovedFile()
    {
        for (int i = 0; i < LocalList.Count; ++i)
        {
            ManagedFileInfo kFileInfo = LocalList[i];
            if (kFileInfo == null || kFileInfo.IsRemoved == false)
            {
                continue;
            }

            // Paths are rebuilt under BundleResources from the manifest's relative path and name.
            string szPath = GetBundleTargetPath() + "/BundleResources" +
                kFileInfo.szPath + "/" + kFileInfo.szFileName;

            // Entries that resolve outside the bundle target folder are left untouched on disk.
            if (!IsInsideBundleTargetPath(szPath))
            {
                continue;
            }

            System.IO.File.Delete(szPath);
        }

        WriteAllVersionFile();
    }

    /// <summary>
    /// Resolves both paths to absolute form and tests whether the file lies strictly under the
    /// root; an empty root means the current directory.
    /// </summary>
    private static bool IsInsideBundleTargetPath(string szPath)
    {
        string szRoot = GetBundleTargetPath();
        if (string.IsNullOrEmpty(szRoot))
        {
            szRoot = ".";
        }
        // The root gets one trailing separator so "/data/app" does not match "/data/app2/x";
        // "/data/app/../x" resolves to "/data/x" and fails.
        string szBase = Path.GetFullPath(szRoot).TrimEnd('/', '\\') + Path.DirectorySeparatorChar;
        string szFull = Path.GetFullPath(szPath);
        return szFull.StartsWith(szBase, StringComparison.Ordinal);
    }

    /// <summary>
    /// Downloads PatchList one file at a time, writes each file, updates tables and the manifest,
    /// then reports completion or failure.
    /// </summary>
    IEnumerator DoPatch()
    {
        // An empty list still calls the completion callback, e.g. when RestartDoPatch follows a
        // run that finished.
        if (PatchList.Count == 0)
        {
            if (onCompletePatch != null)
            {
                onCompletePatch(PatchFileCount, LocalVersion);
            }
        }
        else
        {
            System.DateTime patchDateStart = System.DateTime.Now;
            // Start is logged once; PatchFileCount and GetTotalSize describe whatever remains on
            // the first call.
            if (IsWritePatchLog == false)
            {
                IsWritePatchLog = true;
                PjwdLogUtility.PatchStart(PatchFileCount, GetTotalSize());
            }

            string szLocalPath = string.Empty;
            string szDestURL = string.Empty;
            bool bIsTimeout = false;
            bool bIsError = false;
            // Iterating from the end lets RemoveAt(i) drop finished entries without shifting the
            // ones not yet visited.
            for (int i = PatchList.Count - 1; i >= 0; --i)
            {
                bIsError = false;
                MakePathFileURL(PatchList[i], out szLocalPath, out szDestURL);
                // A save path outside the bundle folder stops the whole loop as an error, leaving
                // this and the remaining files queued.
                if (!IsInsideBundleTargetPath(szLocalPath))
                {
                    bIsError = true;
                    break;
                }

                WWW www = new WWW(szDestURL);
                if (www == null)
                {
                    continue;
                }
                mTimeOut = 0;
                float fPrevProgress = 0;
                // Polled once per frame; progress is reported as 0–100 with a 1-based file number.
                while (!www.isDone)
                {
                    if (www.error != null)
                    {
                        bIsError = true;
                        break;
                    }
                    onPatching(www.progress * 100.0f, GetPatchCount + 1, PatchFileCount);
                    yield return new WaitForEndOfFrame();

                    // Stall time grows only while progress stays unchanged on the Windows player;
                    // on other platforms it stays 0 and the timeout never triggers.
                    if (Application.platform == RuntimePlatform.WindowsPlayer)
                    {
                        if (fPrevProgress == www.progress)
                        {
                            mTimeOut += Time.deltaTime;
                        }
                        else
                        {
                            mTimeOut = 0;
                        }                        
                    }
                    fPrevProgress = www.progress;
                    if (mTimeOut >= DOWNLOAD_TIMEOUT)
                    {
                        bIsTimeout = true;
                        break;
                    }
                }

                // An error or timeout ends the loop; files already written stay removed from
                // PatchList, so a retry resumes with the rest.
                if (www.error != null)
                {
                    bIsError = true;

                    // 강제로 루프를 빠져나간다.
                    www.Dispose();
                    www = null;
                    break;
                }
                if(bIsTimeout)
                {
                    bIsError = true;

                    // 강제로 루프를 빠져나간다.
                    www.Dispose();
                    www = null;
                    break;
                }

                string szDir = Path.GetDirectoryName(szLocalPath);
                // Creates any missing parent folders; CreateDirectory does nothing for folders
                // that already exist.
                Directory.CreateDirectory(szDir);
                File.WriteAllBytes(szLocalPath, www.bytes);

                onPatching(www.progress * 100.0f, GetPatchCount + 1, PatchFileCount);

                //////// 패치 쓰기
                if (PatchList[i].IsTableType || szLocalPath.Contains("Table") == true)
                {
                    string szFile = Path.GetFileNameWithoutExtension(szLocalPath);
                    if (szFile.Contains("WD_") == true)
                    {
                        TableManager.ReloadTable(szFile);
                    }
                }

                // Only bundle files go into patchlist_v2.txt; tables and stages are checked by
                // hash against the files themselves.
                if (!PatchList[i].IsTableType && PatchList[i].IsStageType == false)
                {
                    // 빠르게 계속 강제로 뒤에서부터 쓰기 연산을 진행한다.
                    WriteVersionFile(PatchList[i], szLocalPath);
                }
                string FileName = PatchList[i].szFileName;
                // Removing a finished entry from both collections is what lets RestartDoPatch
                // resume.
                PatchList.RemoveAt(i);

                if (PatchListDic.ContainsKey(FileName))
                {
                    PatchListDic.Remove(FileName);
                }

                www.Dispose();
                www = null;
                GetPatchCount++;
            }

            // Success: unused assets are unloaded, completion is reported with the count of files
            // written, then removed files are cleared and the end is logged.
            if (bIsError == false && bIsTimeout == false)
            {
                Resources.UnloadUnusedAssets();

                if (onCompletePatch != null)
                {
                    onCompletePatch(GetPatchCount, LocalVersion);
                }

                // Remoed File 지우기
                System.TimeSpan DiffTime  = System.DateTime.Now - patchDateStart;
                // Runs after the completion callback, so deletions of obsolete bundles happen
                // after the caller has been told patching succeeded.
                DoProcessRemovedFile();
                PjwdLogUtility.PatchEnd(DiffTime.Seconds, PatchFileCount);
            }
            else
            {
                // Any failure, network or path check, is reported as a non-maintenance failure
                // with the text "NETWORK".
                Resources.UnloadUnusedAssets();
                if (onFailedPatch != null)
                {
                    onFailedPatch(false, "NETWORK");
                }
            }
        }
    }

    /// <summary>
    /// Returns the key under which kData is stored in kOriginData by reference match, or an empty
    /// string when not found or not an object.
    /// </summary>
    private string GetJsonDataProperty(int iIndex, LitJson.JsonData kData, LitJson.JsonData kOriginData)
    {
        IDictionary dict = kOriginData;
        if (dict == null)
        {
            return string.Empty;
        }

        foreach (string szKey in dict.Keys)
        {
            if (dict[szKey] == kData)
            {
                return szKey;
            }
        }

        return string.Empty;
    }

    /// <summary>
    /// Single entry point for all patch HTTP responses; the ID picks the handler, and each handler
    /// starts the next request itself.
    /// </summary>
    void OnHttpRequest(int iID, WWW www)
    {
        // Unsubscribed first so this instance handles only the response to the request it just
        // made; each Load helper subscribes again.
        WWWHelper.Instance.OnHttpRequest -= this.OnHttpRequest;
        // A transport error ends the chain with the failure callback; the maintenance flag is
        // false and the text is the WWW error.
        if (www.error != null)
        {
            if (onFailedPatch != null)
            {
                onFailedPatch(false, www.error);
            }
        }
        else
        {
            if (iID == WEBID_FOR_CONFIGURATION)
            {
                SettingConfiguration(www.text);
                return;
            }
            if (iID == WEBID_FOR_ZONEFILE)
            {
                SettingZoneFile(www.text);
                return;
            }
            if (iID == WEBID_FOR_CDNSTRING)
            {
                SettingCDNString(www.text);
                return;
            }
            if (iID == WEBID_FOR_WHITELIST)
            {
                SettingWhiteList(www.bytes);
                return;
            }
            if (iID == WEBID_FOR_PATCHLIST)
            {
                ConfigurePatchList(www.text);
                return;
            }
            if (iID == WEBID_FOR_TABLELIST)
            {
                ConfigureTableList(www.bytes);
                return;
            }
            if (iID == WEBID_FOR_STAGELIST)
            {
                ConfigureStageList(www.bytes);
                return;
            }
        }
    }

    /// <summary>
    /// Root for all patched files: the temporary cache in the macOS editor, persistent data
    /// everywhere else.
    /// </summary>
    public static string GetBundleTargetPath()
    {
        if (Application.platform == RuntimePlatform.OSXEditor)
        {
            return Application.temporaryCachePath;
        }
        return Application.persistentDataPath;
    }
}
