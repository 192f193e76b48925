using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// The account jobs from the start: new accounts, withdrawal and its cancel, account linking,
    /// the options' texts, the console and the coupon; the phone's ones with the phone's automatic
    /// login (the SDK stand-in's guest, "guest1" on a fresh device).
    public class AccountJobTests
    {
        // The login screen, past the patch download, as the player sees it.
        static TownSession AtLogin(bool bPhone = false)
        {
            TownSession s = new TownSession();
            GlobalData.Instance.PhoneAutoLogin = bPhone;
            Assert.True(s.Until(() => bPhone ? GameObject.Find("_SelectAccountWindow") != null : GameObject.Find("Obj_Login") != null, 20000));
            return s;
        }

        // The phone's guest picked in the account window, on to the town.
        static void GuestToTown(TownSession s)
        {
            s.Command("NewLoginViewController ClickGuestAccount");
            Assert.True(s.Until(() => Application.loadedLevelName == "Town" && TownMaster.Instance != null, 20000));
            s.Frames(300);
        }

        // The phone's guest in town, in the settings' account list.
        static UserSurportSetting GuestToAccounts(TownSession s)
        {
            GuestToTown(s);
            s.Command("Btn_Setting OnClick");
            s.Command("_SettingViewController ClickAccountManage");
            return UnityEngine.Object.FindObjectOfType<SettingViewController>()._UserSurportSetting;
        }

        // The nickname typed at the login is checked (taken, holding a slang word, then free: the
        // refusals carry their codes); a login the server refuses
        // with 6 (no character) registers the typed ID, whose registration logs the new player in
        // and on to the tutorial's town.
        [Fact]
        public void NicknameCheckTellsTakenFromFreeAndALoginWithoutCharacterRegisters()
        {
            using (TownSession s = AtLogin())
            {
                UILabel warning = NewLoginViewController.Instance.Label_Warnning;
                s.Command("Input_UserNick OnSelect true");
                s.Command("Input_UserNick OnInput Player1");
                s.Command("NewLoginViewController OnClickReqCheckNick");
                Assert.True(s.Until(() => warning.text == "This nickname is already taken.", 300));
                s.Command("Input_UserNick OnInput " + new string('\b', 7) + "Jerk42");
                s.Command("NewLoginViewController OnClickReqCheckNick");
                Assert.True(s.Until(() => TownSession.Sent<WD_ProtocolAuth.GSC_CHECK_NICK_NAK>().Count == 2, 300));
                s.Command("Input_UserNick OnInput " + new string('\b', 6) + "Player12");
                s.Command("NewLoginViewController OnClickReqCheckNick");
                Assert.True(s.Until(() => warning.text == "This nickname is available.", 300));
                Assert.Equal(new[] { "Player1", "Jerk42", "Player12" }, TownSession.Received<WD_ProtocolAuth.CGS_CHECK_NICK_REQ>().Select(r => r.m_szUserNick));
                Assert.Equal(new short[] { 18, 19 }, TownSession.Sent<WD_ProtocolAuth.GSC_CHECK_NICK_NAK>().Select(n => n.m_wErrorCode));

                s.Command("Input_UserID OnSelect true");
                s.Command("Input_UserID OnInput newcomer");
                s.Command("NewLoginViewController OnClickReqLogin");
                Assert.True(s.Until(() => Application.loadedLevelName == "Town" && TownMaster.Instance != null, 20000));
                Assert.Equal(6, TownSession.Sent<WD_ProtocolAuth.GSC_USER_LOGIN_NAK>().Single().m_wErrorCode);
                Assert.Equal("newcomer", TownSession.Received<WD_ProtocolAuth.CGS_USER_REGISTER_REQ>().Single().m_szPID);
                Assert.Equal("newcomer", UserDataManager.Instance.MyBaseInfo.m_szUserID);
                Assert.Contains("VideoScene", s.Scenes);
                Assert.Equal(1801, UserDataManager.Instance.GetUserDBKey());
                Assert.Equal(5000, UserDataManager.Instance.GetUserData().m_nGold);
            }
        }

        // A login the server refuses with 17 (no account) makes the account, which logs it in.
        [Fact]
        public void LoginWithoutAccountCreatesItAndEntersTheTown()
        {
            using (TownSession s = TownSession.InTown("unregistered"))
            {
                Assert.Equal(17, TownSession.Sent<WD_ProtocolAuth.GSC_USER_LOGIN_NAK>().Single().m_wErrorCode);
                Assert.Single(TownSession.Received<WD_ProtocolAuth.CGS_CREATE_USER_REQ>());
                Assert.Equal("Town", Application.loadedLevelName);
                Assert.Equal(1802, UserDataManager.Instance.GetUserDBKey());
                Assert.Equal(3000, UserDataManager.Instance.GetUserData().m_nCrystal);
            }
        }

        // On a phone: the guest withdraws from the settings; back at the login its withdrawal is
        // pending (NAK 24), whose window cancels it for the guest's player ID; the login after the
        // cancel enters the town again.
        [Fact]
        public void WithdrawnGuestCancelsTheWithdrawalAndLogsInAgain()
        {
            using (TownSession s = AtLogin(true))
            {
                UserSurportSetting support = GuestToAccounts(s);
                s.Command("_SettingViewController OnGameWithdrawal");
                s.Command("_UserSurportSetting OnWithDrawalTwice");
                s.Command("_UserSurportSetting DoWithDrawal");
                Assert.True(s.Until(() => support.Obj_WithDrawalNotice.activeSelf, 300));
                s.Command("_UserSurportSetting GoToLogin");
                Assert.True(s.Until(() => GameObject.Find("_SelectAccountWindow") != null, 3000));

                NewLoginViewController login = NewLoginViewController.Instance;
                Assert.False(login.Obj_WithDrawalCancelWindow.activeSelf);
                s.Command("NewLoginViewController ClickGuestAccount");
                Assert.True(s.Until(() => login.Obj_WithDrawalCancelWindow.activeSelf, 300));
                Assert.Equal(24, TownSession.Sent<WD_ProtocolAuth.GSC_USER_LOGIN_NAK>().Single().m_wErrorCode);
                s.Command("NewLoginViewController DoWithDrawal");
                Assert.True(s.Until(() => login.Obj_WithDrawalCancelNotice.activeSelf, 300));
                Assert.Equal("guest1", TownSession.Received<WD_ProtocolAuth.CGS_USER_CANCEL_UNREGISTER_REQ>().Single().m_szUserID);
                Assert.False(login.Obj_WithDrawalCancelWindow.activeSelf);

                s.Command("NewLoginViewController DoLoginAfterWithDrawalCancel");
                GuestToTown(s);
                Assert.Equal(new[] { "guest1", "guest1", "guest1" }, TownSession.Received<WD_ProtocolAuth.CGS_USER_LOGIN_REQ>().Select(r => r.m_szPID));
                Assert.Equal(1803, UserDataManager.Instance.GetUserDBKey());
            }
        }

        // On a phone: the account list's Google row asks for the phone's accounts permission,
        // which is given, and the SDK's channel connect, which links the channel: the linked
        // account's window opens with its ID (its buttons are not there before), and the Account
        // button opens it again; its disconnect unlinks the channel (the guest's list again). The
        // Facebook row links that one; the window's new game resets the session: the device's next
        // guest, whose Facebook (the device's) is guest1's, is offered guest1 (its nickname and level)
        // at the login; kept, guest2 logs in, a guest; in town its Facebook row loads guest1, who logs in.
        [Fact]
        public void ConnectedChannelOpensTheLinkedWindowItsDisconnectUnlinksAndANewGameLogsInTheNextGuest()
        {
            using (TownSession s = AtLogin(true))
            {
                UserSurportSetting support = GuestToAccounts(s);
                Assert.Equal(new[] { AccountManageKind.AccountGoogle, AccountManageKind.AccountFacebook }, support.AccountManageScrollListGrid.GetComponentsInChildren<OptionAccountManageListItemView>().Select(r => r.accountManageKind));
                Assert.All(support.AccountManageScrollListGrid.GetComponentsInChildren<OptionAccountManageListItemView>(), r => Assert.Equal("Tap to connect the account", r.AccountManageDescriptionLabel.text));
                Assert.Null(GameObject.Find("Btn_Disconnect"));
                s.Command("0 OnClick");
                Assert.True(support.AccountManageProcessingObj.activeSelf);
                Assert.True(s.Until(() => support._AlreadyAccountPopup.gameObject.activeSelf, 100));
                Assert.False(support.AccountManageProcessingObj.activeSelf);
                Assert.False(support.AccountManageScrollListObj.activeSelf);
                Assert.False(NFreeSDKManager.Instance.IsGuestMode());
                Assert.Equal("googleplus-guest1", support._AlreadyAccountPopup.Label_ChannelID.text);
                s.Command("_UserSurportSetting ClickAlreadyAccountPopupCloseBtn");
                Assert.False(support._AlreadyAccountPopup.gameObject.activeSelf);
                s.Command("_SettingViewController ClickAccountManage");
                Assert.True(support._AlreadyAccountPopup.gameObject.activeSelf);

                s.Command("Btn_Disconnect OnClick");
                s.Command("_UserSurportSetting ClickDisconnectWarningPopupDisconnectBtn");
                Assert.True(s.Until(() => support.AccountManageScrollListObj.activeSelf, 100));
                Assert.True(NFreeSDKManager.Instance.IsGuestMode());
                Assert.Null(GameObject.Find("Btn_NewGame"));
                s.Command("2 OnClick");
                Assert.True(s.Until(() => support._AlreadyAccountPopup.gameObject.activeSelf, 100));
                Assert.Equal("facebook-guest1", support._AlreadyAccountPopup.Label_ChannelID.text);

                s.Command("Btn_NewGame OnClick");
                s.Command("_UserSurportSetting ClickNewGameWarningPopupNewGameStartBtn");
                Assert.True(s.Until(() => GameObject.Find("_SelectAccountWindow") != null, 3000));
                s.Command("NewLoginViewController ClickFacebookAccount");
                Assert.True(s.Until(() => AuthPopupView.Instance != null && AuthPopupView.Instance.IsOpen, 300));
                Assert.Equal("guest1", TownSession.Received<WD_ProtocolAuth.CGS_CHANGE_ACCOUNT_REQ>().Single().m_szPID);
                Assert.Contains("Linked: Guest1 (level 1)", AuthPopupView.Instance.Label_Contents.text);
                s.Command("AuthPopupView/Btn_Cancel OnClick");
                Assert.True(s.Until(() => Application.loadedLevelName == "Town" && TownMaster.Instance != null, 20000));
                s.Frames(300);
                Assert.Equal(new[] { "guest1", "guest2" }, TownSession.Received<WD_ProtocolAuth.CGS_USER_LOGIN_REQ>().Select(r => r.m_szPID));
                Assert.Equal("guest2", TownSession.Received<WD_ProtocolAuth.CGS_USER_REGISTER_REQ>().Single().m_szPID);
                Assert.Equal("guest2", UserDataManager.Instance.MyBaseInfo.m_szUserID);
                Assert.Equal(WD_Define.ACCOUNT_TYPE.AT_GUEST, TownSession.Received<WD_ProtocolAuth.CGS_USER_REGISTER_REQ>().Single().eAccountType);
                Assert.True(NFreeSDKManager.Instance.IsGuestMode());

                s.Command("Btn_Setting OnClick");
                s.Command("_SettingViewController ClickAccountManage");
                s.Command("2 OnClick");
                Assert.True(s.Until(() => AuthPopupView.Instance.IsOpen, 300));
                s.Command("AuthPopupView/Btn_OKForTwo OnClick");
                Assert.True(s.Until(() => TownSession.Received<WD_ProtocolAuth.CGS_USER_LOGIN_REQ>().Count == 3 && Application.loadedLevelName == "Town" && TownMaster.Instance != null, 20000));
                Assert.Equal(new[] { "guest1", "guest2", "guest1" }, TownSession.Received<WD_ProtocolAuth.CGS_USER_LOGIN_REQ>().Select(r => r.m_szPID));
                Assert.Equal(WD_Define.ACCOUNT_TYPE.AT_FACEBOOK, TownSession.Received<WD_ProtocolAuth.CGS_USER_LOGIN_REQ>().Last().eAccountType);
                Assert.Equal(1803, UserDataManager.Instance.GetUserDBKey());
            }
        }

        // A new account plays the main tutorial through to its battle: the nickname (one holding a
        // word of the slang list is refused and not sent); an arrow tower from the build shop; a
        // soldier from the barracks; the altar and gem chapters end at
        // once (no altar, no hero in a team); a soldier trained at the blacksmith; the first battle
        // and the defence chapters end at once (no stage key, no defence key); the attack tutorial:
        // ten soldiers placed, three barracks down, the balloon's soldiers dropped, the result and
        // back to town. Each chapter's step is saved, the replies carrying the player's totals.
        [Fact]
        public void NewAccountPlaysTheMainTutorialThroughItsBattleAndEachStepIsSaved()
        {
            using (TownSession s = TownSession.InTown("newbie"))
            {
                UILabel talk = MainTutorial.Instance.Info_Mini.Label_NPCText;
                System.Action<string, int> chapter = (line, step) =>
                {
                    s.Command(line);
                    Assert.True(s.Until(() => UserDataManager.Instance.GetUserData().m_byTutorialStep == step, 3000));
                };
                s.Command("TalkBoxManager OnClickNextStep");
                s.Command("Input_MakeNick OnSelect true");
                s.Command("Input_MakeNick OnInput NewbieIdiot");
                s.Command("MainTutorial OnClickMakeNick");
                Assert.Equal("A nickname may hold only letters and digits, and no offensive words.", MainTutorial.Instance.Label_ErrorForMakeNick.text);
                s.Command("Input_MakeNick OnInput " + new string('\b', 5) + "1");
                chapter("MainTutorial OnClickMakeNick", 1);
                Assert.Equal("Newbie1", TownSession.Received<WD_ProtocolAuth.CGS_CREATE_USERNICK_REQ>().Single().m_szCreateNick);

                s.Command("TalkBoxManager OnClickNextStep");
                s.Command("Build Button OnClick");
                s.Command("TownMainViewController InvokeSelectConstructionBuilding BuildController/_BuildViewController/menuRootObject/MenuBuild(Clone)/BuildScrollView1/Grid/004/Frame/SelectButton");
                s.Command("TownMainViewController InvokeBuildBarAcceptButton");
                Assert.True(s.Until(() => GameObject.Find("Btn_UpgradeAccept") != null, 3000));
                chapter("BuildController UpgradingCompleteAccept Btn_UpgradeAccept", 2);
                Assert.Equal(11001, TownSession.Received<WD_ProtocolTown.CGS_CREATE_BUILDING_REQ>().Single().m_nBuildingIndex);

                s.Command("TalkBoxManager OnClickNextStep");
                s.Command("GamePlayViewController DetectBuilding Barracks");
                s.Command("2_Troops Button OnClick");
                chapter("ProductSoldierViewController MakeProductItem ProductSoldierViewController/ProductionItemList/01/Frame/_UIButtonMessage", 3);
                Assert.Equal(1, UserDataManager.Instance.GetSoldierInfo(101).m_nCount);
                chapter("TalkBoxManager OnClickNextStep", 4);
                chapter("TalkBoxManager OnClickNextStep", 5);

                s.Command("TalkBoxManager OnClickNextStep");
                s.Command("GamePlayViewController DetectBuilding BlackSmith");
                s.Command("TownMainViewController GoToBlackSmith");
                s.Command("MainTutorial OnClickIndicator");
                s.Command("BlackSmithViewController DoLevelUp");
                s.Command("MainTutorial OnClickIndicator");
                s.Command("MainTutorial OnClickIndicator");
                chapter("MainTutorial OnClickIndicator", 6);
                Assert.Equal(101, TownSession.Received<WD_ProtocolTown.CGS_SOLDIER_LEVELUP_REQ>().Single().m_nSoldierIndex);
                chapter("TalkBoxManager OnClickNextStep", 7);
                chapter("TalkBoxManager OnClickNextStep", 8);

                s.Command("TalkBoxManager OnClickNextStep");
                s.Command("MainTutorial OnClickIndicator");
                s.Command("MainTutorial OnClickIndicator");
                Assert.True(s.Until(() => talk.text == "The enemy town! Pick your soldiers below and place them on the field.", 3000));
                Assert.Equal(eBattleType.eBattle_TutorialAttack, NetBattleData.Instance.mBattleType);
                s.Command("MainTutorial OnClickNextStep");
                s.Command("20000001 OnClick");
                s.Frames(60); // the camera moves to the placement area
                for (int i = 0; i < 10; i++)
                {
                    s.Command("tap " + (560 + i * 16) + " 360");
                    s.Frames(5);
                }
                Assert.Equal(10, EntityMaster.Instance.UpdateEntities.ToArray().OfType<SoldierUnit>().Count(u => u.TableIndex == 20000001));
                s.Command("MainTutorial OnClickNextStep");
                s.Command("MainTutorial OnClickNextStep");
                Assert.True(s.Until(() => talk.text == "Call it in when the going gets tough.", 300));
                s.Command("MainTutorial OnClickNextStep");
                s.Command("MainTutorial OnClickNextStep");
                s.Command("MainTutorial OnClickIndicator");
                s.Command("NewBattleUI_BattleSetting OnClickBattleStart Btn_BattleStart");
                Assert.True(s.Until(() => talk.text == "Three buildings are down! Call in the special team.", 6000));
                Assert.Equal(new[] { 10101 }, EntityMaster.Instance.UpdateBuildings.ToArray().Select(b => b.TableIndex));
                s.Command("MainTutorial OnClickNextStep");
                s.Command("MainTutorial OnClickIndicator");
                s.Frames(60);
                s.Command("tap 640 360"); // the balloon's drop point
                Assert.True(s.Until(() => talk.text == "Well done! The balloon drops its soldiers.", 600));
                s.Command("MainTutorial OnClickNextStep");
                s.Command("MainTutorial OnClickNextStep");
                Assert.True(s.Until(() => NewBattleUI_Result.Instance.Btn_GoToTown.activeSelf, 6000));
                chapter("NewBattleUI_Result OnClickGoToTown", 9);

                Assert.Equal(new[] { "Town", "Loading", "NewBattle", "Loading", "Town" }, s.Scenes.Skip(5));
                Assert.Equal(Enumerable.Range(1, 9), TownSession.Received<WD_ProtocolTown.CGS_TUTORIAL_COMPLETE_REQ>().Select(r => (int)r.m_byStep));
                Assert.False(GlobalData.Instance.IsTutorialPlaying);
                Assert.Equal(5390, UserDataManager.Instance.GetGold());
                Assert.Equal(3500, UserDataManager.Instance.GetManaStone());
                Assert.NotNull(UserDataManager.Instance.GetBuildingInfoByDBKey(3102));
            }
        }

        // The settings show their title, tab and option texts.
        [Fact]
        public void SettingsShowTheirTabAndOptionTexts()
        {
            using (TownSession s = TownSession.InTown())
            {
                s.Command("Btn_Setting OnClick");
                Assert.True(s.Until(() => TownMaster.Instance.TownMainView.NowViewType == TownMainViewController.ViewType.Setting, 30));
                SettingViewController settings = UnityEngine.Object.FindObjectOfType<SettingViewController>();
                Assert.Equal(new[] { "Game", "Support", "Terms" }, settings.TabLabels.Select(l => l.text));
                Assert.Equal("Background music", settings._GameOptionSetting.BackgroundSoundLabel.text);
                Assert.Equal("Account", settings._UserSurportSetting.AccountManageLabel.text);
                Assert.Equal("Privacy policy", settings._PolicyAndTermSetting.PrivacyLabel.text);
            }
        }

        // The console line's text goes to the server, whose answer lines come back and close the
        // console; a coupon's gifts join the presents, a wrong code's refusal adds none.
        [Fact]
        public void ConsoleLineGetsTheServersAnswerAndACouponsGiftsReachThePresents()
        {
            using (TownSession s = TownSession.InTown())
            {
                s.Command("ConsoleMessage OnSelect true");
                s.Command("ConsoleMessage OnInput SetHeroExp 999999");
                s.Command("GamePlayViewController SendConsoleMessage");
                Assert.True(s.Until(() => TownSession.Sent<WD_ProtocolSystem.STC_PROMPT_MSG_ACK>().Count == 1, 300));
                Assert.Equal("SetHeroExp 999999", TownSession.Received<WD_ProtocolSystem.CTS_PROMPT_MSG_REQ>().Single().m_szCommad);
                Assert.Equal(new[] { "SetHeroExp 999999", "hero exp 999999" }, TownSession.Sent<WD_ProtocolSystem.STC_PROMPT_MSG_ACK>().Single().m_StringList.elementVector);
            }
            using (TownSession s = TownSession.InTown())
            {
                int gifts = UserDataManager.Instance.MyGiftList.elementVector.Count;
                s.Command("ConsoleMessage OnSelect true");
                s.Command("ConsoleMessage OnInput WELCOME");
                s.Command("GamePlayViewController SendMsgCoupon");
                Assert.True(s.Until(() => UserDataManager.Instance.MyGiftList.elementVector.Count == gifts + 2, 300));
                s.Command("ConsoleMessage OnInput 2");
                s.Command("GamePlayViewController SendMsgCoupon");
                Assert.True(s.Until(() => TownSession.Sent<WD_ProtocolCommunity.GSC_USE_COUPON_NAK>().Count == 1, 300));
                Assert.Equal(new[] { "WELCOME", "WELCOME2" }, TownSession.Received<WD_ProtocolCommunity.CGS_USE_COUPON_REQ>().Select(r => r.m_szCouponCode));
                Assert.Equal(gifts + 2, UserDataManager.Instance.MyGiftList.elementVector.Count);

                s.Command("Btn_BT_PresentBox OnClick");
                Assert.True(s.Until(() => TownMaster.Instance.TownMainView.NowViewType == TownMainViewController.ViewType.BT_PresentBox, 30));
                PresentBoxViewController presents = TownMaster.Instance._PresentBoxViewController;
                Assert.Equal((gifts + 2).ToString(), presents.Label_PresentCount.text);
                Assert.Equal(new[] { "Coupon reward: 1,000 gold", "Coupon reward: 500 soul" }, presents.Grid_PresentList.GetComponentsInChildren<PresentListItemView>().Skip(gifts).Select(p => p.Label_GiftDesc.text));
            }
        }
    }
}
