/*
 * Runs the patch step against a file-tree patch server on a free loopback port, with a seeded
 * local persistent directory standing in for the player's disk. Each test writes the server tree
 * and the local state first, then builds the PatchManager component, since the manager reads the
 * URL on activation. It then calls StartPatch with four callbacks and pumps the engine through
 * RunUntil until the complete or fail callback fires. The checks read the callbacks' arguments,
 * the manager's PatchList and the files left on disk. EngineTest supplies mDir and the base
 * cleanup.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The patch before login (boot step 4): PatchManager reads its local version file and patch
    /// list, hashes the local tables, and from the patch server's zone, configuration, patch list
    /// and table hash list decides which files to download; after the download the version file
    /// lists what is on disk and files the server dropped are gone.
    /// </summary>
    public class PatchTests : EngineTest
    {
        /// <summary>
        /// mServerRoot holds the files the patch server serves. mLocal is the persistent data path
        /// that the patch reads and writes.
        /// </summary>
        readonly string mServerRoot;
        readonly string mLocal;
        /// <summary>
        /// Null until StartServer runs, so Dispose stops the server only if a test started one.
        /// </summary>
        GameServer.PatchServer mServer;

        public PatchTests() : base("patch")
        {
            mServerRoot = Path.Combine(mDir, "server");
            mLocal = PlayerLoopHost.PersistentDataPath;
            // The Network/NetworkClient prefab resolves to an AsyncSocket, whose Instance the
            // first test reads for the game server port.
            SolriTroUnityPlayerActivity.Register();
            Directory.CreateDirectory(PlayerLoopHost.TemporaryCachePath);
            PlayerLoopHost.RegisterPrefab("Network/NetworkClient", typeof(AsyncSocket));
        }

        public override void Dispose()
        {
            if (mServer != null)
                mServer.Stop();
            base.Dispose();
        }

        /// <summary>
        /// Creates the parent directories first, so nested paths such as BundleResources/ui can be
        /// written in one call.
        /// </summary>
        void Write(string szRoot, string szPath, string szText)
        {
            string szFile = Path.Combine(szRoot, szPath);
            Directory.CreateDirectory(Path.GetDirectoryName(szFile));
            File.WriteAllText(szFile, szText);
        }

        string Read(string szPath)
        {
            return File.ReadAllText(Path.Combine(mLocal, szPath));
        }

        /// <summary>
        /// Binding to port 0 lets the operating system pick an unused port. The probe stops at once
        /// so the patch server can bind that port.
        /// </summary>
        static int FreePort()
        {
            TcpListener kProbe = new TcpListener(IPAddress.Loopback, 0);
            kProbe.Start();
            int iPort = ((IPEndPoint)kProbe.LocalEndpoint).Port;
            kProbe.Stop();
            return iPort;
        }

        void StartServer(string szClientMinVer)
        {
            // The zone's minimum version comes from the caller. Its address and port 7606 are
            // checked after the patch as the game server endpoint.
            Write(mServerRoot, "zone.conf", "{\"zone\":[{\"market\":\"window\",\"gameZone\":\"FUNCTION_QA\",\"clientMinVer\":\"" + szClientMinVer
                + "\",\"clientMaxVer\":\"9.9\",\"ip_address\":\"127.0.0.1\",\"port\":\"7606\",\"server_check_yn\":\"n\","
                + "\"market_url\":\"http://127.0.0.1/market\",\"sdk_url\":\"http://127.0.0.1/sdk\"}]}");
            Write(mServerRoot, "message.conf", "{\"message\":[]}");
            Write(mServerRoot, "whitelist.txt", "player1\n");
            // Named for the window market, version 1.0 and a QA build, matching the manager set up
            // in MakePatchManager. chatsystem_yn is the only switch set to y, and both it and
            // patch_folder are asserted after the patch.
            Write(mServerRoot, "window/configure_v1.0_qa.conf", "{\"gameZone\":\"FUNCTION_QA\",\"zone\":\"FUNCTION_QA\",\"patch_folder\":\"patch\","
                + "\"coupon_yn\":\"n\",\"gift_yn\":\"n\",\"promotion_yn\":\"n\",\"notice_yn\":\"n\",\"review_yn\":\"n\",\"booboo_yn\":\"n\","
                + "\"fixed_prize_yn\":\"n\",\"package_goods_yn\":\"n\",\"chatsystem_yn\":\"y\",\"guildwar_yn\":\"n\",\"pvehardopen_yn\":\"n\","
                + "\"defencestage11open_yn\":\"n\",\"defencestage21open_yn\":\"n\",\"newusereventon_yn\":\"n\",\"soldierguardian_yn\":\"n\","
                + "\"facebookpost_yn\":\"n\",\"unityads_test_yn\":\"n\"}");

            // Bundles: a.unity3d as the player has it, b.unity3d changed, d.unity3d new; the
            // player's c.unity3d is no longer listed.
            const string szPatch = "window/patch/1.0/";
            // Server list in JSON with sizes as strings. It is compared by filename and hashKey
            // against the comma-separated local list.
            Write(mServerRoot, szPatch + "patchlist.txt", "["
                + "{\"filename\":\"a.unity3d\",\"path\":\"/ui\",\"size\":\"3\",\"hashKey\":\"HA\"},"
                + "{\"filename\":\"b.unity3d\",\"path\":\"/ui\",\"size\":\"5\",\"hashKey\":\"HB2\"},"
                + "{\"filename\":\"d.unity3d\",\"path\":\"/fx\",\"size\":\"4\",\"hashKey\":\"HD\"}]");
            Write(mServerRoot, szPatch + "BundleResources/ui/a.unity3d", "aaa");
            Write(mServerRoot, szPatch + "BundleResources/ui/b.unity3d", "bbbb2");
            Write(mServerRoot, szPatch + "BundleResources/fx/d.unity3d", "dddd");
            // Tables: WD_Same as the player has it, WD_Old changed, WD_New new.
            Write(mServerRoot, szPatch + "Table/WD_Same.bytes", "same table");
            Write(mServerRoot, szPatch + "Table/WD_Old.bytes", "table v2");
            Write(mServerRoot, szPatch + "Table/WD_New.bytes", "new table");

            mServer = new GameServer.PatchServer(mServerRoot);
            mServer.Log = TextWriter.Null;
            mServer.Start(FreePort());
        }

        void WriteLocalState()
        {
            // The zone name, then local version 7, which the no-change test expects back from the
            // complete callback.
            Write(mLocal, "version.txt", "FUNCTION_QA\n7\n");
            // One line per bundle: name, path, size and hash. b's hash HB1 differs from the
            // server's HB2, and c is missing from the server list.
            Write(mLocal, "patchlist_v2.txt", "a.unity3d,/ui,3,HA\nb.unity3d,/ui,4,HB1\nc.unity3d,/ui,3,HC\n");
            Write(mLocal, "BundleResources/ui/a.unity3d", "aaa");
            Write(mLocal, "BundleResources/ui/b.unity3d", "bbbb");
            Write(mLocal, "BundleResources/ui/c.unity3d", "ccc");
            Write(mLocal, "Table/WD_Same.bytes", "same table");
            Write(mLocal, "Table/WD_Old.bytes", "table v1");
        }

        PatchManager MakePatchManager()
        {
            // The object stays inactive while the fields are set, because Unity defers Awake and
            // OnEnable on an inactive object. The component therefore starts with the final
            // configuration.
            GameObject kObject = new GameObject("PatchManager");
            kObject.SetActive(false);
            PatchManager kPatch = kObject.AddComponent<PatchManager>();
            kPatch.UsePatch = true;
            kPatch.UseWebTableLoad = true;
            kPatch.IsQABuild = true;
            kPatch.Market = PatchManager.MarketType.window;
            kPatch.MajorVersion = 1;
            kPatch.MinorVersion = 0;
            kPatch.TargetPatchURLType = PatchURLType.QuavovoTest;
            PatchURLInfo kURL = new PatchURLInfo();
            kURL.eType = PatchURLType.QuavovoTest;
            // The only URL entry, of the target type, points the manager at the local server.
            kURL.URL = mServer.Url;
            kPatch.PatchURLList.Add(kURL);
            kObject.SetActive(true);
            // The login screen opens the platform session before it starts the patch.
            SolriTroSession.CreateSession();
            return kPatch;
        }

        [Fact]
        public void PatchDownloadsOnlyChangedFilesAndRemovesDroppedOnes()
        {
            StartServer("1.0");
            WriteLocalState();
            PatchManager kPatch = MakePatchManager();

            List<string> kToDownload = null;
            int iStartCount = -1;
            int iCompleted = -1;
            string szFailed = null;
            // Callbacks in order: start (file count, total size), progress, complete (count, local
            // version), fail (maintenance flag, error). The start callback snapshots PatchList
            // before calling RestartDoPatch, which lets the download go ahead.
            kPatch.StartPatch(
                delegate (int iCount, float fSize)
                {
                    iStartCount = iCount;
                    kToDownload = kPatch.PatchList.Select(x => x.szFileName).OrderBy(x => x, StringComparer.Ordinal).ToList();
                    kPatch.RestartDoPatch();
                },
                delegate (float fProgress, int iCur, int iMax) { },
                delegate (int iCount, int iVersion) { iCompleted = iCount; },
                delegate (bool bMaintenance, string szError) { szFailed = szError; });
            // Steps the engine until either the complete or the fail callback has fired, bounded
            // by 1000.
            RunUntil(() => iCompleted >= 0 || szFailed != null, 1000);

            Assert.Null(szFailed);
            // The configuration reached the SDK settings and the game server address.
            Assert.True(NFreeSDKManager.Instance.Conf.chatsystem_yn);
            Assert.Equal("patch", NFreeSDKManager.Instance.Conf.patch_folder);
            Assert.Equal(7606, AsyncSocket.Instance.mServerPort);

            // Unchanged hashes are skipped; changed and new bundles and tables are fetched.
            Assert.Equal(new List<string> { "WD_New", "WD_Old", "b.unity3d", "d.unity3d" }, kToDownload);
            Assert.Equal(4, iStartCount);
            Assert.Equal(4, iCompleted);
            Assert.Equal("bbbb2", Read("BundleResources/ui/b.unity3d"));
            Assert.Equal("dddd", Read("BundleResources/fx/d.unity3d"));
            Assert.Equal("table v2", Read("Table/WD_Old.bytes"));
            Assert.Equal("new table", Read("Table/WD_New.bytes"));
            Assert.Equal("aaa", Read("BundleResources/ui/a.unity3d"));

            // The bundle the server no longer lists is deleted, and the version file lists what
            // is on disk now, with the new hashes.
            Assert.False(File.Exists(Path.Combine(mLocal, "BundleResources/ui/c.unity3d")));
            // Blank lines are dropped and the rest sorted, because the order in the written file
            // is not part of the check.
            string[] szLines = File.ReadAllLines(Path.Combine(mLocal, "patchlist_v2.txt")).Where(x => x.Length > 0).OrderBy(x => x, StringComparer.Ordinal).ToArray();
            // b's line now carries the server's size 5 and hash HB2, and d comes from the server.
            // c is gone because it is off the list.
            Assert.Equal(new[] { "a.unity3d,/ui,3,HA", "b.unity3d,/ui,5,HB2", "d.unity3d,/fx,4,HD" }, szLines);
        }

        [Fact]
        public void NothingChangedCompletesWithoutDownloading()
        {
            StartServer("1.0");
            Write(mLocal, "version.txt", "FUNCTION_QA\n7\n");
            // The local list is identical to the server's. The tables are copied byte for byte, so
            // their hashes match too. Only the list is written for the bundles, and the test
            // expects no download anyway.
            Write(mLocal, "patchlist_v2.txt", "a.unity3d,/ui,3,HA\nb.unity3d,/ui,5,HB2\nd.unity3d,/fx,4,HD\n");
            foreach (string szTable in new[] { "WD_Same", "WD_Old", "WD_New" })
                File.Copy(Path.Combine(mServerRoot, "window/patch/1.0/Table/" + szTable + ".bytes"), Path.Combine(Directory.CreateDirectory(Path.Combine(mLocal, "Table")).FullName, szTable + ".bytes"));
            PatchManager kPatch = MakePatchManager();

            bool bStarted = false;
            int iCompleted = -1;
            int iVersion = -1;
            kPatch.StartPatch(
                delegate (int iCount, float fSize) { bStarted = true; },
                delegate (float fProgress, int iCur, int iMax) { },
                delegate (int iCount, int iLocalVersion) { iCompleted = iCount; iVersion = iLocalVersion; },
                delegate (bool bMaintenance, string szError) { });
            RunUntil(() => iCompleted >= 0, 1000);

            // When nothing needs fetching, the start callback never fires. Complete reports 0
            // files, the version 7 read from version.txt, and an empty PatchList.
            Assert.False(bStarted);
            Assert.Equal(0, iCompleted);
            Assert.Equal(7, iVersion);
            Assert.Empty(kPatch.PatchList);
        }
    }
}
