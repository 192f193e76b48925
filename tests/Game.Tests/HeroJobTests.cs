using System.Linq;
using UnityEngine;
using WD_Define;
using Xunit;

namespace Game.Tests
{
    /// The hero jobs run from the start as player1 (heroes 2001 leader of team 1, 2003, the guards
    /// 2004/2005 at their top level 5, the sages 2006-2008, the tired guard 2009 and the sage 2010),
    /// the stand-in server answering from account.json.
    public class HeroJobTests
    {
        const string HeroList = "TownMaster/_HeroManageViewController/menuRootObject/TopParent/Grid_HeroList/";

        static string Notice()
        {
            return TownMaster.Instance.WarnningMessage.text;
        }

        static void Tap(TownSession s, int x, int y)
        {
            s.Command("tap " + x + " " + y);
            s.Frames(3);
        }

        // In the lobby team 2's leader arrow (the screen's middle) opens the list of the heroes
        // not in a team (2001 is team 1's); the locked supporter slot (city hall 2) opens nothing.
        // The chosen row goes to the server as team 2's leader; its ACK puts the hero in the team
        // and the lobby. The hero tapped in the lobby leaves the team through the release window,
        // and the leader of team 1 leaves all its posts.
        [Fact]
        public void TeamSlotsTakeTheHeroTappedInTheListAndReleaseIt()
        {
            using (TownSession s = TownSession.InTown())
            {
                HeroLobbyViewController lobby = TownMaster.Instance.HeroLobby;
                HeroManageViewController manage = TownMaster.Instance._HeroManageViewController;
                s.Command("TownMaster ChangeToLobbyView");
                s.Command("HeroLobby SelectRobbyTeam2");
                Tap(s, 328, 360);
                Assert.False(manage.IsHeroListView);
                Tap(s, 640, 360);
                Assert.True(manage.IsHeroListView);
                Assert.Equal(7, manage.List_HallOfHeroView.Count);
                Assert.DoesNotContain(manage.List_HallOfHeroView, v => v.HeroInfo.m_nUnitDBKey == 2001);

                s.Command("_HeroManageViewController SelectHero " + HeroList + "9_998_998_999_1002/Frame/Msg_SelectHero");
                Assert.True(s.Until(() => UserDataManager.Instance.FindHeroTeam(2003) == 2, 3000));
                WD_ProtocolHero.CGS_REGISTER_TEAM_SLOT_REQ enter = TownSession.Received<WD_ProtocolHero.CGS_REGISTER_TEAM_SLOT_REQ>().Single();
                Assert.Equal(2003, enter.m_nHeroIdentity);
                Assert.Equal(2, enter.m_byTeamIndex);
                Assert.Equal(TEAM_SLOT_TYPE.TST_LEADER, enter.m_eSlotType);
                Assert.Equal("1002", lobby.Label_LeaderName.text);
                Assert.False(manage.IsHeroListView);

                Tap(s, 640, 360);
                s.Command("_HeroManageViewController OpenTeamOutWindow");
                Assert.True(manage.menuHeroManageView.Obj_TeamOutNoticeWindow.activeSelf);
                s.Command("_HeroManageViewController CallDoTeamOut");
                Assert.True(s.Until(() => UserDataManager.Instance.FindHeroTeam(2003) == 0, 3000));
                Assert.Equal(2003, TownSession.Received<WD_ProtocolHero.CGS_CLEAR_TEAM_SLOT_REQ>().Single().m_nHeroIdentity);
                Assert.Equal("The hero has left the team.", Notice());
                Assert.False(manage.menuHeroManageView.Obj_TeamOutNoticeWindow.activeSelf);
                Assert.Equal("", lobby.Label_LeaderName.text);

                s.Command("HeroLobby SelectRobbyTeam1");
                Tap(s, 640, 360);
                s.Command("_HeroManageViewController CallDoAllOut");
                Assert.True(s.Until(() => UserDataManager.Instance.FindHeroTeam(2001) == 0, 3000));
                Assert.Equal("The hero is released from its team and posts.", Notice());
            }
        }
    }
}
