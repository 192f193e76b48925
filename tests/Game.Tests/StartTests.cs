using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using LitJson;
using ReaL;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class StartTests
    {
        static T Sent<T>() where T : Protocol
        {
            lock (Start.Program.Server.Sent)
                return Start.Program.Server.Sent.OfType<T>().Single();
        }

        // Headless, against the stand-in servers on free loopback ports, typing what a player would.
        [Fact]
        public void StartPassesPatchAndLoginAndLoadsTheTownWithTheServersAccount()
        {
            string dir = Directory.CreateTempSubdirectory("start-test").FullName;
            JsonData settings = JsonMapper.ToObject(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "settings.json")));
            settings["GameServerPort"] = 0;
            settings["PatchServerPort"] = 0;
            string settingsFile = Path.Combine(dir, "settings.json");
            File.WriteAllText(settingsFile, settings.ToJson());

            PlayerLoopHost.Reset();
            Start.Program.Boot(settingsFile, Path.Combine(dir, "persistent"));
            List<string> scenes = new List<string> { Application.loadedLevelName };
            bool typed = false;
            try
            {
                for (int frame = 0; frame < 20000 && !(Application.loadedLevelName == "Town" && TownMaster.Instance != null && frame > 1000); frame++)
                {
                    Start.Program.Step();
                    Thread.Sleep(1);
                    if (scenes.Last() != Application.loadedLevelName)
                        scenes.Add(Application.loadedLevelName);
                    if (CommonPopupView.Instance != null && CommonPopupView.Instance.IsOpen)
                        Start.Program.Command("CommonPopupView OnClickOKButton");
                    if (!typed && GameObject.Find("Obj_Login") != null)
                    {
                        typed = true;
                        Start.Program.Command("Input_UserID OnSelect true");
                        Start.Program.Command("Input_UserID OnInput player1");
                        Start.Program.Command("NewLoginViewController OnClickReqLogin");
                    }
                }

                Assert.Equal(new[] { "Splash", "NewLogin", "Loading", "Town" }, scenes);
                Assert.True(File.Exists(Path.Combine(dir, "persistent", "Table", "WD_UserDefault.bytes")));
                Assert.NotNull(TownMaster.Instance);

                WD_ProtocolAuth.GSC_USER_LOGIN_ACK login = Sent<WD_ProtocolAuth.GSC_USER_LOGIN_ACK>();
                Assert.True(UserDataManager.Instance.MyBaseInfo.Compare(login.m_UserBase));
                Assert.True(UserDataManager.Instance.GetUserData().Compare(login.m_UserData));
                Assert.True(UserDataManager.Instance.MyBuildingList.Compare(Sent<WD_ProtocolTown.GSC_BUILDING_LIST_NTF>().m_UserBuildingList));
                Assert.True(UserDataManager.Instance.MyHeroList.Compare(Sent<WD_ProtocolTown.GSC_HERO_LIST_NTF>().m_UserHeroList));
                Assert.True(UserDataManager.Instance.MySoldierList.Compare(Sent<WD_ProtocolTown.GSC_SOLDIER_LIST_NTF>().m_kSoldierList));
            }
            finally
            {
                Start.Program.Shutdown();
                PlayerLoopHost.Reset();
                Directory.Delete(dir, true);
            }
        }
    }
}
