using System;
using System.IO;
using UnityEngine;

namespace Game.Tests
{
    /// <summary>
    /// A test that runs the game's code in the engine stand-in: a reset player with its own folders
    /// (a debug Windows build), prefabs that are built anew for each test, and the global data,
    /// object manager and SDK manager prefabs. Dispose puts the player back and removes the folders.
    /// </summary>
    public abstract class EngineTest : IDisposable
    {
        protected readonly string mDir;

        protected EngineTest(string szName)
        {
            PlayerLoopHost.Reset();
            mDir = Path.Combine(Path.GetTempPath(), szName + "-tests-" + Guid.NewGuid().ToString("N"));
            PlayerLoopHost.PersistentDataPath = Path.Combine(mDir, "persistent");
            PlayerLoopHost.TemporaryCachePath = Path.Combine(mDir, "cache");
            PlayerLoopHost.Platform = RuntimePlatform.WindowsPlayer;
            PlayerLoopHost.IsDebugBuild = true;
            // Each test registers its own prefabs, so none is kept from the test before.
            BundleResources.UseDictionary = false;

            PlayerLoopHost.RegisterPrefab("Prefab/Global/GlobalData", typeof(GlobalData));
            PlayerLoopHost.RegisterPrefab("Prefab/Global/ObjectManager", typeof(ObjectManager));
            PlayerLoopHost.RegisterPrefab("Manager/NFreeSDKManager", delegate (GameObject kRoot)
            {
                kRoot.AddComponent<NFreeSDKManager>().Conf = new ServerConfigure();
            });
        }

        // A test that started a server stops it first, then calls this.
        public virtual void Dispose()
        {
            PlayerLoopHost.Reset();
            PlayerLoopHost.IsDebugBuild = false;
            BundleResources.UseDictionary = true;
            try { Directory.Delete(mDir, true); } catch (IOException) { }
        }

        // Runs frames until kDone holds, at most iMaxFrames of them.
        protected static void RunUntil(Func<bool> kDone, int iMaxFrames)
        {
            for (int i = 0; i < iMaxFrames && kDone() == false; ++i)
            {
                PlayerLoopHost.Step();
                System.Threading.Thread.Sleep(5);
            }
        }
    }
}
