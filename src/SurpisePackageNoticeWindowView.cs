/*
 * Shows a notice popup whose description is a table string with the user level put in place of %1.
 * Closing can then ask the town popup controller to check for the next popup.
 */
using UnityEngine;

public class SurpisePackageNoticeWindowView : MonoBehaviour {
    public UILabel Label_Desc;

    public void OpenUI()
    {
        gameObject.SetActive(true);
    }

    public void CloseUI(bool bCheckNextPopup = true)
    {
        gameObject.SetActive(false);

        // Pass false to close without that check; it is also skipped when there is no TownMaster.
        if (TownMaster.Instance != null && bCheckNextPopup == true)
        {
            TownMaster.Instance._PopupViewController.CheckNextPopup();
        }
    }

    public void SettingView(int UserLevel)
    {
        if(Label_Desc != null)
        {
            string Desc = TableManager.GetETCString(350002565);
            Desc = Desc.Replace("%1", UserLevel.ToString());
            Label_Desc.text = Desc;
        }
        
    }
}
