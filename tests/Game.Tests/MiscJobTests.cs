using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The mini-games, the tutorial and the settings, each driven from the town as a player would.
    public class MiscJobTests
    {
        // A new account (tutorial step 0, no nickname) sees the intro movie, then the town's first
        // tutorial: its talk, then the nickname; the nickname and the finished chapter reach the server.
        [Fact]
        public void NewAccountPlaysTheFirstTutorialChapterAndItsStepIsSaved()
        {
            using (TownSession s = TownSession.InTown("newbie"))
            {
                Assert.Equal(new[] { "Splash", "NewLogin", "Loading", "VideoScene", "Loading", "Town" }, s.Scenes);
                Assert.True(GlobalData.Instance.IsTutorialPlaying);
                Assert.Equal("Welcome to your town! Before we start give it a name.", TalkBoxManager.Instance.Info_Left.Label_NPCText.text);

                s.Command("TalkBoxManager OnClickNextStep");
                Assert.True(s.Until(() => MainTutorial.Instance.Obj_MakeNick.activeSelf, 100));
                s.Command("Input_MakeNick OnSelect true");
                s.Command("Input_MakeNick OnInput Newbie1");
                s.Command("MainTutorial OnClickMakeNick");

                Assert.True(s.Until(() => TownSession.Received<WD_ProtocolTown.CGS_TUTORIAL_COMPLETE_REQ>().Count == 1, 300));
                Assert.Equal("Newbie1", TownSession.Received<WD_ProtocolAuth.CGS_CREATE_USERNICK_REQ>().Single().m_szCreateNick);
                Assert.Equal(1, TownSession.Received<WD_ProtocolTown.CGS_TUTORIAL_COMPLETE_REQ>().Single().m_byStep);
                Assert.True(s.Until(() => UserDataManager.Instance.GetUserData().m_byTutorialStep == 1, 100));
                Assert.Equal("Newbie1", UserDataManager.Instance.GetMyNick());
                Assert.False(MainTutorial.Instance.Obj_MakeNick.activeSelf);
            }
        }
    
        // The options tab as a player uses it: a volume step and a notice toggle are kept in
        // PlayerPrefs and the notice flags reach the server; a new language is sent, kept, and its
        // strings are loaded as the game returns to the login screen.
        [Fact]
        public void OptionChangesAreKeptAndReachTheServer()
        {
            using (TownSession s = TownSession.InTown())
            {
                s.Command("Btn_Setting OnClick");
                Assert.True(s.Until(() => TownMaster.Instance.TownMainView.NowViewType == TownMainViewController.ViewType.Setting, 30));

                int volume = GlobalData.Instance.m_PlayerPrefs_BackgroundSoundVolume;
                s.Command("_GameOptionSetting BGUp");
                Assert.Equal(volume + 1, PlayerPrefs.GetInt("BackgroundSoundVolume"));

                s.Command("_SettingViewController ClickNotice");
                s.Command("1 OnClick");
                Assert.True(s.Until(() => TownSession.Received<WD_ProtocolCommunity.CGS_SET_NOTICE_NOTIFICATIONS_REQ>().Count == 2, 100));
                Assert.Equal(0, TownSession.Received<WD_ProtocolCommunity.CGS_SET_NOTICE_NOTIFICATIONS_REQ>().Last().m_byTownFlag);
                Assert.Equal(1, TownSession.Received<WD_ProtocolCommunity.CGS_SET_NOTICE_NOTIFICATIONS_REQ>().Last().m_byBattleFlag);
                Assert.Equal(0, PlayerPrefs.GetInt("OptionNoticeTown"));
                s.Command("_GameOptionSetting PopupOff");

                s.Command("_SettingViewController ClickLanguage");
                s.Command("1 OnClick");
                s.Command("_GameOptionSetting ChangeLanguageOK");
                Assert.True(s.Until(() => Application.loadedLevelName == "NewLogin", 300));
                Assert.Equal(1, TownSession.Received<WD_ProtocolCommunity.CGS_SET_LANGUAGE_TYPE_REQ>().Single().m_byLangType);
                Assert.Equal((int)eRegionCode.KOR, PlayerPrefs.GetInt("OptionLanguage"));
                Assert.Equal("영어", TableManager.GetETCString(350009002));
            }
        }
    
        // Catch the thief, started from the town's mini-game hall: the start request goes out when
        // the countdown ends; each thief tapped while up scores its table points; when the holes are
        // empty the round ends and the score is sent as the reward, then the game closes itself.
        [Fact]
        public void HammerHuntSendsItsStartAndTheScoreOfTheThievesHit()
        {
            using (TownSession s = TownSession.InTown())
            {
                s.Command("Btn_MiniGame OnClick");
                s.Frames(10);
                s.Command("MiniGameView StartCatchThief");
                HammerHunt.GameManager.HammerHuntController hunt = Object.FindObjectOfType<HammerHunt.GameManager.HammerHuntController>();
                Assert.True(s.Until(() => hunt.GameStatus == HammerHunt.GameManager.HammerGame_STATUS.PLAYING && TownSession.Received<WD_ProtocolTown.CGS_MINIGAME_START_THIEF_REQ>().Count == 1, 300));
                Assert.Equal(0, TownSession.Received<WD_ProtocolTown.CGS_MINIGAME_START_THIEF_REQ>().Single().m_byUseType);

                int score = 0;
                Assert.True(s.Until(() => TownSession.Received<WD_ProtocolTown.CGS_MINIGAME_END_THIEF_REQ>().Count == 1, 2000, delegate
                {
                    for (int h = 0; h < hunt.HoleList.Count; h++)
                    {
                        HammerHunt.Mole mole = hunt.HoleList[h].List_MoleList.FirstOrDefault();
                        if (mole != null && mole.isShow && !mole.isDead && mole.Type != HammerHunt.GameManager.MoleType.Boomber)
                        {
                            score += mole.GainValue;
                            s.Command("Hole" + h + " OnClick");
                        }
                    }
                }));
                Assert.True(score > 0);
                Assert.Equal(score, TownSession.Received<WD_ProtocolTown.CGS_MINIGAME_END_THIEF_REQ>().Single().m_nRewardPoint);
                Assert.True(s.Until(() => !hunt.gameObject.activeSelf, 600));
            }
        }
    }
}
