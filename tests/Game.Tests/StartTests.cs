/*
 * Boots the headless client through TownSession.InTown, from splash through patch and login to the
 * town, and checks that the account the client loaded equals what the servers sent.
 */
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
        /// <summary>
        /// Single throws unless exactly one message of that type was sent, so each check also
        /// asserts it was sent exactly once.
        /// </summary>
        static T Sent<T>() where T : Protocol
        {
            return TownSession.Sent<T>().Single();
        }

        // Headless, against the stand-in servers on free loopback ports, typing what a player would.
        [Fact]
        public void StartPassesPatchAndLoginAndLoadsTheTownWithTheServersAccount()
        {
            using (TownSession s = TownSession.InTown())
            {
                // The scenes must load in exactly this order.
                Assert.Equal(new[] { "Splash", "NewLogin", "Loading", "Town" }, s.Scenes);
                // The patch must have written the table into the session's persistent directory.
                Assert.True(File.Exists(Path.Combine(s.Dir, "persistent", "Table", "WD_UserDefault.bytes")));
                Assert.NotNull(TownMaster.Instance);

                WD_ProtocolAuth.GSC_USER_LOGIN_ACK login = Sent<WD_ProtocolAuth.GSC_USER_LOGIN_ACK>();
                Assert.True(UserDataManager.Instance.MyBaseInfo.Compare(login.m_UserBase));
                Assert.True(UserDataManager.Instance.GetUserData().Compare(login.m_UserData));
                Assert.True(UserDataManager.Instance.MyBuildingList.Compare(Sent<WD_ProtocolTown.GSC_BUILDING_LIST_NTF>().m_UserBuildingList));
                Assert.True(UserDataManager.Instance.MyHeroList.Compare(Sent<WD_ProtocolTown.GSC_HERO_LIST_NTF>().m_UserHeroList));
                Assert.True(UserDataManager.Instance.MySoldierList.Compare(Sent<WD_ProtocolTown.GSC_SOLDIER_LIST_NTF>().m_kSoldierList));
            }
        }
    }
}
