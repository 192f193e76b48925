using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The mini-games, the tutorial and the settings, each driven from the town as a player would.
    public class MiscJobTests
    {
        // A new account (tutorial step 0, no nickname) sees the intro movie, then the town's first
        // tutorial: its talk, then the nickname (a taken one and one too long refused with their
        // texts); the nickname and the finished chapter reach the server.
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
                s.Command("Input_MakeNick OnInput Player1");
                s.Command("MainTutorial OnClickMakeNick");
                Assert.True(s.Until(() => MainTutorial.Instance.Label_ErrorForMakeNick.text == "This nickname is already taken.", 300));
                s.Command("Input_MakeNick OnInput " + new string('\b', 7) + "Newbie1234567");
                s.Command("MainTutorial OnClickMakeNick");
                Assert.True(s.Until(() => MainTutorial.Instance.Label_ErrorForMakeNick.text == "The nickname is too short or too long.", 300));
                s.Command("Input_MakeNick OnInput " + new string('\b', 6));
                s.Command("MainTutorial OnClickMakeNick");

                Assert.True(s.Until(() => TownSession.Received<WD_ProtocolTown.CGS_TUTORIAL_COMPLETE_REQ>().Count == 1, 300));
                Assert.Equal(new[] { "Player1", "Newbie1234567", "Newbie1" }, TownSession.Received<WD_ProtocolAuth.CGS_CREATE_USERNICK_REQ>().Select(r => r.m_szCreateNick));
                Assert.Equal(1, TownSession.Received<WD_ProtocolTown.CGS_TUTORIAL_COMPLETE_REQ>().Single().m_byStep);
                Assert.True(s.Until(() => UserDataManager.Instance.GetUserData().m_byTutorialStep == 1, 100));
                Assert.Equal("Newbie1", UserDataManager.Instance.GetMyNick());
                Assert.False(MainTutorial.Instance.Obj_MakeNick.activeSelf);

                // An indicator that holds its target when its tweens load (as a prefab may) glides to it.
                IndicatorFollower pointer = Object.Instantiate(MainTutorial.Instance.Indicator_2D);
                pointer.TargetTransform = TalkBoxManager.Instance.transform;
                pointer.LoadTweens();
                Assert.True(pointer.GetComponents<TweenPosition>().Single(t => t.tweenGroup == 0).enabled);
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
                GameObject confirm = Object.FindObjectOfType<GameOptionSetting>().Obj_ChangeLanguageConfirm;
                Assert.False(confirm.activeSelf);
                s.Command("1 OnClick");
                Assert.True(confirm.activeSelf);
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
                Assert.Equal(5, UserDataManager.Instance.GetMiniGamePoint());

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
            // The mine, from the mini-game hall: the free play's request goes out as the chest game
        // opens; the reply's reward fills a prize slot and the reward view and restarts the free
        // timer; the chests close over their prizes and the tapped one rises to the reward, whose
        // countdown closes the game after 10 s. With the timer running and fewer points than the
        // gauge, a second play opens only the no-points window.
        [Fact]
        public void MineGameSendsTheFreePlayAndThePickedChestShowsTheReward()
        {
            using (TownSession s = TownSession.InTown())
            {
                s.Command("Btn_MiniGame OnClick");
                s.Frames(10);
                s.Command("MiniGameView StartGetCard");
                ChestGame.ChestGameController chests = Object.FindObjectOfType<ChestGame.ChestGameController>();
                Assert.True(s.Until(() => chests.isNetworkReceived, 300));
                s.Frames(2);
                Assert.Equal(0, TownSession.Received<WD_ProtocolTown.CGS_MINIGAME_MINE_REQ>().Single().m_byUseType);
                Assert.Equal(3600, UserDataManager.Instance.MyCommunityInfo.m_nMineRemainSec);
                Assert.Equal("200", chests.RewardLabel.text);
                Assert.Contains(chests.ItemUIList, prize => prize.amount_label.text == "200");

                s.Command("Btn_ChestStart OnClick");
                Assert.True(s.Until(() => chests.Chests.All(c => c.CurrentAnimation == ChestGame.ChestAnimation.CLOSE_IDLE), 300));
                s.Command("Chest2 OnClick");
                Assert.True(s.Until(() => chests.view_obj_reward.activeSelf, 300));
                Assert.False(chests.view_obj_game.activeSelf);
                Assert.Equal(ChestGame.ChestAnimation.RISE, chests.Chests[2].CurrentAnimation);
                Assert.True(s.Until(() => chests.ResultTimeoutLabel.text == "Closes in 10 s", 100));
                Assert.True(s.Until(() => chests.ResultTimeoutLabel.text == "Closes in 1 s", 400));
                Assert.True(chests.gameObject.activeSelf);
                Assert.True(s.Until(() => !chests.gameObject.activeSelf, 60));

                s.Command("MiniGameView StartGetCard");
                MiniGameView hall = Object.FindObjectOfType<MiniGameView>();
                Assert.True(hall.Obj_NoMinigamePointWindow.activeSelf);
                Assert.False(chests.gameObject.activeSelf);
                Assert.Single(TownSession.Received<WD_ProtocolTown.CGS_MINIGAME_MINE_REQ>());
            }
        }

        // The spirit ring: with the player's points at its gauge the wheel opens spinning; the stop
        // button slows it to its result, and the result window offers OK and Retry, which spins the
        // wheel again (no other game starts).
        [Fact]
        public void RouletteOpensSpinningAndStopsOnItsResult()
        {
            using (TownSession s = TownSession.InTown())
            {
                s.Command("Btn_MiniGame OnClick");
                s.Frames(10);
                s.Command("MiniGameView StartRoulette");
                MiniGameRouletteGameView roulette = Object.FindObjectOfType<MiniGameRouletteGameView>();
                Assert.NotNull(roulette);
                Assert.False(Object.FindObjectOfType<MiniGameView>().Obj_NoMinigamePointWindow.activeSelf);
                float angle = roulette.Roulette.Wheel.localEulerAngles.z;
                s.Frames(5);
                Assert.NotEqual(angle, roulette.Roulette.Wheel.localEulerAngles.z);

                s.Command("View_Roulette StopRouletteGame");
                Assert.True(s.Until(() => roulette.Obj_Result.activeSelf, 600));
                Assert.Equal(roulette.gameObject, roulette.Message_Retry.target);

                s.Command("MiniGameView/View_Roulette/Message_Retry OnClick");
                angle = roulette.Roulette.Wheel.localEulerAngles.z;
                s.Frames(5);
                Assert.NotEqual(angle, roulette.Roulette.Wheel.localEulerAngles.z);
                Assert.False(roulette.Obj_Result.activeSelf);
                Assert.Empty(TownSession.Received<WD_ProtocolTown.CGS_MINIGAME_START_THIEF_REQ>());
            }
        }

        // Fishing: the fishing spot opens the fishing menu; its Normal and Special buttons open the
        // game, whose catch button asks for that kind of catch; the reply's catch is shown and its
        // totals are the player's.
        [Fact]
        public void FishingCatchesAreAskedByKindAndShown()
        {
            using (TownSession s = TownSession.InTown())
            {
                FishingGameViewController fishing = TownMaster.Instance.FishingGameUI.GetComponent<FishingGameViewController>();
                string[] kinds = { "Normal", "Special" };
                string[] catches = { "Mana stone", "Soul" };
                for (int i = 0; i < kinds.Length; i++)
                {
                    s.Command("FishingSpot OnClick");
                    s.Command("Btn_Fishing" + kinds[i] + " OnClick");
                    Assert.True(TownMaster.Instance.IsOpenFishingGame);
                    s.Command("FishingGameUI ClickFishingBtn");
                    Assert.True(s.Until(() => fishing.Obj_SuccessWindow.activeSelf, 300));
                    Assert.Equal(catches[i], fishing.Label_RewardName.text);
                    s.Command("FishingGameUI ClickStopFishingBtn");
                    Assert.False(TownMaster.Instance.IsOpenFishingGame);
                }
                Assert.Equal(new[] { WD_Define.MINIGAME_TYPE.MT_FISHING_NORMAL, WD_Define.MINIGAME_TYPE.MT_FISHING_LUXURY },
                    TownSession.Received<WD_ProtocolTown.CGS_MINIGAME_FISHING_REQ>().Select(r => r.eType));
                Assert.Equal("50", fishing.Label_RewardCount.text);
                Assert.Equal(5000, UserDataManager.Instance.GetGold());
                Assert.Equal(3200, UserDataManager.Instance.GetManaStone());
                Assert.Equal(550, UserDataManager.Instance.GetSoul());
            }
        }

        // The loading scene after the login shows a login tip of the tooltip table and the loading
        // image of its type.
        [Fact]
        public void LoadingSceneShowsALoginTipAndItsImage()
        {
            using (TownSession s = new TownSession())
            {
                LoadingViewController loading = null;
                // The scene lasts one frame: its label and image are read once it has gone.
                Assert.True(s.LogIn("player1", delegate
                {
                    if ((object)loading == null)
                        loading = Object.FindObjectOfType<LoadingViewController>();
                    return (object)loading != null && Application.loadedLevelName == "Town";
                }));
                Assert.Contains(loading.Label_Target.text, new[] { "Collect gold from your mines before the storehouse fills.", "Upgrade the city hall to unlock new buildings." });
                Assert.Equal("Loading01", loading.SpriteBG.spriteName);
            }
        }
            // The stage editor, opened by the start's command line on a stage: a drag moves a building of
        // the stage to another tile, a tap without a drag turns it round, and the saved stage loads back
        // through the battle's stage loader with the building where it was left.
        [Fact]
        public void StageEditorMovesABuildingAndTheSavedStageLoadsBack()
        {
            using (TownSession s = new TownSession("Stage_1_2"))
            {
                DefenceBuilding tower = null;
                Assert.True(s.Until(() => (tower = Object.FindObjectOfType<DefenceBuilding>()) != null && tower.GetComponent<BoxCollider>() != null, 300));
                Vector3 start = tower.transform.position;
                Vector3 from = Camera.main.WorldToScreenPoint(start), to = Camera.main.WorldToScreenPoint(start + new Vector3(-4f, 0f, 4f));
                s.Command("drag " + from.x + " " + from.y + " " + to.x + " " + to.y);
                s.Frames(3);
                Vector3 moved = tower.transform.position;
                Assert.Equal(start.x - 4f, moved.x, 1f);
                Assert.Equal(start.z + 4f, moved.z, 1f);
                Assert.False(tower.IsMirror);
                to = Camera.main.WorldToScreenPoint(moved);
                s.Command("tap " + to.x + " " + to.y);
                s.Frames(2);
                Assert.True(tower.IsMirror);

                s.Command("Btn_SaveStage OnClick");
                // Earlier sessions of this test process may hold the stage file in the bundle cache.
                BundleResources.DefalutLoad();
                TerrainManager.Instance.LoadStage("Stage_1_2", "");
                BattleBuildingInfo saved = NetBattleData.Instance.BattleBuildingList.Single(b => b.m_nBuildingIdx == tower.TableIndex);
                Assert.Equal(moved.x, saved.m_Pos.m_fPosX, 3);
                Assert.Equal(moved.z, saved.m_Pos.m_fPosY, 3);
                Assert.Equal(2, NetBattleData.Instance.BattleBuildingList.Count);
            }
        }
    }
}
