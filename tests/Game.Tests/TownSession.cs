using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using LitJson;
using ReaL;
using UnityEngine;

namespace Game.Tests
{
    /// The start, run headless against the stand-in servers on free loopback ports: boots, types
    /// what a player would at the login screen, and plays frames until a condition holds.
    public sealed class TownSession : IDisposable
    {
        public readonly List<string> Scenes = new List<string>();
        public readonly string Dir;

        /// stageMake: the stage the start's stage editor opens on, instead of the game.
        public TownSession(string stageMake = null)
        {
            Dir = Directory.CreateTempSubdirectory("start-test").FullName;
            JsonData settings = JsonMapper.ToObject(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "settings.json")));
            settings["GameServerPort"] = 0;
            settings["PatchServerPort"] = 0;
            string settingsFile = Path.Combine(Dir, "settings.json");
            File.WriteAllText(settingsFile, settings.ToJson());

            PlayerLoopHost.Reset();
            Start.Program.Boot(settingsFile, Path.Combine(Dir, "persistent"), stageMake);
            Scenes.Add(Application.loadedLevelName);
        }

        /// Boots and logs in as a player with the given id; returns once the town has run a while.
        public static TownSession InTown(string userID = "player1")
        {
            TownSession s = new TownSession();
            s.LogIn(userID, () => Application.loadedLevelName == "Town" && TownMaster.Instance != null);
            s.Frames(1000);
            return s;
        }

        /// Types the player's id at the login screen and plays frames until the condition holds.
        public bool LogIn(string userID, Func<bool> done)
        {
            bool typed = false;
            return Until(done, 20000, delegate
            {
                if (!typed && GameObject.Find("Obj_Login") != null)
                {
                    typed = true;
                    Start.Program.Command("Input_UserID OnSelect true");
                    Start.Program.Command("Input_UserID OnInput " + userID);
                    Start.Program.Command("NewLoginViewController OnClickReqLogin");
                }
            });
        }

        /// Plays frames until the condition holds (true) or maxFrames pass (false); confirms
        /// common popups as a player would.
        public bool Until(Func<bool> done, int maxFrames, Action eachFrame = null)
        {
            for (int frame = 0; frame < maxFrames; frame++)
            {
                if (done())
                    return true;
                Step();
                if (eachFrame != null)
                    eachFrame();
            }
            return done();
        }

        public void Frames(int count)
        {
            for (int i = 0; i < count; i++)
                Step();
        }

        public void Step()
        {
            Start.Program.Step();
            Thread.Sleep(1);
            if (Scenes.Last() != Application.loadedLevelName)
                Scenes.Add(Application.loadedLevelName);
            if (CommonPopupView.Instance != null && CommonPopupView.Instance.IsOpen)
                Start.Program.Command("CommonPopupView OnClickOKButton");
        }

        /// A console line of the start: "<object> <method> [arg]".
        public void Command(string line)
        {
            Start.Program.Command(line);
        }

        /// The messages the stand-in game server received or sent, of one type.
        public static List<T> Received<T>() where T : Protocol
        {
            lock (Start.Program.Server.Received)
                return Start.Program.Server.Received.OfType<T>().ToList();
        }

        public static List<T> Sent<T>() where T : Protocol
        {
            lock (Start.Program.Server.Sent)
                return Start.Program.Server.Sent.OfType<T>().ToList();
        }

        /// The town's warning line (TownMaster.OnWarnningMessage).
        public static string Warning()
        {
            return TownMaster.Instance.WarnningMessage.text;
        }

        /// The town's building of that key, if it stands.
        public static T Building<T>(long key) where T : DefaultBuilding
        {
            return (T)TownMaster.Instance._BuildController.MyDefaultBuildingScripts.FirstOrDefault(b => b.DBKey == key);
        }

        public void Dispose()
        {
            Start.Program.Shutdown();
            PlayerLoopHost.Reset();
            // The login turned frame encryption on for the whole process; later tests write plain frames.
            Packet.SetEnableEncrypt(false);
            Directory.Delete(Dir, true);
        }
    }
}
