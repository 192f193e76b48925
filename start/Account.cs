// The start's part for the account jobs: the login scene's withdrawal windows, the town's console line (GamePlayViewController's
// console window, which F9 opens on Windows; the console's "<object> <method>" lines call its
// send methods here) and the settings' account list.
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
        }
    }
}
