// The start's part for the player's profile (UserMenuViewController, ViewType.UserMenu, which the
// town's Btn_UserMenu opens; its menu button is the town's, in RegisterScenes): the view's close
// button and the rows of its leader hero list.
using UnityEngine;

namespace Start
{
    public static partial class Program
    {
        private static void ProfileTown()
        {
            // The close button goes back to the town menu as the menu's buttons do (UIOn gives its
            // message to the back key).
            UserMenuViewController profile = Object.FindObjectOfType<UserMenuViewController>();
            profile.CloseButton.AddComponent<ChangeViewParameter>().ViewType = TownMainViewController.ViewType.TownMenu;
            ButtonMessage(profile.CloseButton, Object.FindObjectOfType<TownMainViewController>(), "InvokeOpenView");
            // The leader hero list's row: its button sends SelectHero to the list.
            HeroRow(profile._UserInfomationView._UserMenuLeaderHeroView.Obj_UserMenuHeroListItemPrefab);
        }
    }
}
