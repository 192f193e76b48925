// The start's part for the account jobs: the login scene's withdrawal windows, the town's console line (GamePlayViewController's
// console window, which F9 opens on Windows; the console's "<object> <method>" lines call its
// send methods here), the settings' account list, the linked account's window and the channel link's popup.
using System.Linq;
using UnityEngine;

namespace Start
{
    public static partial class Program
    {
        // The login scene's windows that the login opens (the phone's account window, the
        // withdrawal's cancel window and its notice, the withdrawn account's popup) start shut, as
        // the scene has them.
        private static void AccountLogin(NewLoginViewController login)
        {
            foreach (GameObject window in new[] { login._SelectAccountWindow.gameObject, login.Obj_WithDrawalCancelWindow, login.Obj_WithDrawalCancelNotice, login.Obj_AlreadyWithDrawalAccountPopup })
                window.SetActive(false);
            AuthPopup();
        }

        // The channel link's popup of the login and the town (a used channel's load or keep), which the code
        // reaches by its Instance: its OK buttons and its cancel send its handlers.
        private static void AuthPopup()
        {
            GameObject holder = new GameObject("AuthPopupView");
            Add(t => holder, new[] { typeof(AuthPopupView) });
            AuthPopupView popup = holder.GetComponent<AuthPopupView>();
            ButtonMessage(popup.Btn_OKForOne.gameObject, popup, "OnClickOKButton");
            ButtonMessage(popup.Btn_OKForTwo.gameObject, popup, "OnClickOKButton");
            ButtonMessage(popup.Btn_Cancel.gameObject, popup, "OnClickCloseButton");
        }

        // The battle scene's slots of the runtime soldiers (the special team's, in the setting and in
        // the battle), which the attack tutorial fills with its unit; the battle UI's root as the
        // tutorial finds it (the battle scene prefab's instance) with the setting panel's soldier grid,
        // which the tutorial shows and hides.
        private static void TutorialBattle()
        {
            NewBattleUI_BattleSetting setting = Object.FindObjectOfType<NewBattleUI_BattleSetting>();
            GameObject panel = new GameObject("2.BattleSetting");
            panel.transform.parent = new GameObject("BattleScene(Clone)").transform;
            setting.Grid_SoldierList.name = "Soldier Grid";
            setting.Grid_SoldierList.transform.parent = panel.transform;
            setting.Inst_RuntimeSoldiersSetting = Enumerable.Range(0, 3).Select(i => Child<NewBattle_RuntimeSoldierItem>(setting.gameObject, "RuntimeSoldierSetting" + i)).ToArray();
            NewBattleUI_InBattle inBattle = Object.FindObjectOfType<NewBattleUI_InBattle>();
            inBattle.Inst_RuntimeSoldiers = Enumerable.Range(0, 3).Select(i => Child<NewBattle_RuntimeSoldierItem>(inBattle.gameObject, "RuntimeSoldier" + i)).ToArray();
            for (int i = 0; i < 3; i++)
                inBattle.Inst_RuntimeSoldiers[i].Index = i;
        }

        private static void RegisterAccount()
        {
            // The attack tutorial's soldier (WD_Soldier SoldierResource: Prefab/Soldier/Soldier20000001).
            Loaded("Prefab/Soldier/Soldier20000001", Attack, typeof(SoldierUnit));
        }

        private static void AccountTown()
        {
            // The console line's label, whose text SendConsoleMessage and SendMsgCoupon send.
            GamePlayViewController play = Object.FindObjectOfType<GamePlayViewController>();
            GameObject label = new GameObject("Label");
            label.transform.parent = play.ConsoleMessage.transform;
            play.ConsoleMessage.label = label.AddComponent<UILabel>();

            // The settings' account list (its rows on a phone: Google, Facebook) holds its grid.
            UserSurportSetting support = Object.FindObjectOfType<SettingViewController>()._UserSurportSetting;
            support.AccountManageScrollListGrid.transform.parent = support.AccountManageScrollListObj.transform;
            // The linked account's window's buttons (disconnect, new game, close) send their handlers there.
            ButtonMessage(support._AlreadyAccountPopup.Btn_Disconnect, support, "ClickAlreadyAccountPopupDisconnectBtn");
            ButtonMessage(support._AlreadyAccountPopup.Btn_NewGame, support, "ClickAlreadyAccountPopupNewGameStartBtn");
            ButtonMessage(support._AlreadyAccountPopup.Btn_Close, support, "ClickAlreadyAccountPopupCloseBtn");
            AuthPopup();

            // The world camera is a main camera of the scene as well (the tutorial's indicators over
            // buildings project through the main camera while the view cameras are off).
            Object.FindObjectOfType<LandCamera>().gameObject.tag = "MainCamera";

            // The barracks view's finish-with-cash window starts shut (its close is a tutorial step back).
            Object.FindObjectOfType<ProductSoldierViewController>()._UseCashView.gameObject.SetActive(false);

            // The town menu's UI root (on the GUI layer, seen by its UI camera) with the buttons that the
            // tutorial finds by their names in the scene and points at.
            GameObject menu = new GameObject("UI Root (_Town Menu)");
            menu.layer = LayerMask.NameToLayer("GUI");
            menu.AddComponent<Camera>();
            menu.AddComponent<UICamera>();
            GameObject build = MenuButton("Build Button", TownMainViewController.ViewType.Build);
            GameObject troops = new GameObject("2_Troops Button");
            UIButtonMessage recruit = troops.AddComponent<UIButtonMessage>();
            recruit.target = build.GetComponent<UIButtonMessage>().target;
            recruit.functionName = "GoToBarrack";
            foreach (GameObject button in new[] { build, troops })
            {
                button.transform.parent = menu.transform;
                button.layer = menu.layer;
            }
        }
    }
}
