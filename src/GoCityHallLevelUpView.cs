/*
 * A reusable confirm dialog. SettingView supplies the title, description, button caption and the
 * name of the method the OK button calls. OpenUI shows it and registers CloseUI for the back
 * button. GoCityLevelUp and GoWareStoreLevelUp are two such handlers. Each hides the rebuild
 * command bar, closes the building menus and upgrade window, follows a town link, and then closes
 * the dialog.
 */
using UnityEngine;

public class GoCityHallLevelUpView : MonoBehaviour
{
    public UILabel Label_Title;
    public UILabel Label_Desc;
    public UILabel Label_BtnTitle;

    public UIButtonMessage Msg_BtnOK;

    public void OpenUI()
    {
        gameObject.SetActive(true);
        BackButtonManager.Instance.AddBackMessage(gameObject, "CloseUI", null);
    }
    public void CloseUI()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Each null label or message component is skipped, so a partly wired dialog still applies the
    /// remaining values.
    /// </summary>
    public void SettingView(string TitleStr, string DescStr, string BtnStr, string MsgFuncName)
    { 
        if(Label_Title != null)
        {
            Label_Title.text = TitleStr;
        }
        if (Label_Desc != null)
        {
            Label_Desc.text = DescStr;
        }
        if (Label_BtnTitle != null)
        {
            Label_BtnTitle.text = BtnStr;
        }
        if (Msg_BtnOK != null)
        {
            // For example, passing "GoCityLevelUp" makes OK run that method on the UIButtonMessage
            // target.
            Msg_BtnOK.functionName = MsgFuncName;
        }
    }

    /// <summary>
    /// Clears the build UI first, then follows the city hall level-up link with argument 0, and
    /// finally hides this dialog.
    /// </summary>
    public void GoCityLevelUp()
    {
        RebuildUIViewController.Instance.RebuildCommandBar.SetActive(false);
        TownMaster.Instance.TownMainView._GamePlayViewController.OffAllBuildingMenu(true, true, false, false);
        TownMaster.Instance.TownMainView.InvokeCloseBuildUpgradeWindow();

        TownMaster.Instance.GoToLink(TownMaster.TOWN_LINK.LT_CITYHALL_LEVELUP, 0);

        CloseUI();
    }

    /// <summary>
    /// Same sequence as GoCityLevelUp, but the link leads to the storehouse level-up.
    /// </summary>
    public void GoWareStoreLevelUp()
    {
        RebuildUIViewController.Instance.RebuildCommandBar.SetActive(false);
        TownMaster.Instance.TownMainView._GamePlayViewController.OffAllBuildingMenu(true, true, false, false);
        TownMaster.Instance.TownMainView.InvokeCloseBuildUpgradeWindow();

        TownMaster.Instance.GoToLink(TownMaster.TOWN_LINK.LT_STOREHOUSE_LEVELUP, 0);

        CloseUI();
    }
}
