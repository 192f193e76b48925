/*
 * Confirmation window for a soldier level-up. It shows the gold and mana stone cost of the next
 * level and turns whichever cost the player cannot afford red.
 */
using UnityEngine;

public class SoldierLevelUpAcceptWindowView : MonoBehaviour {

    public UILabel Label_Gold;
    public UILabel Label_ManaStone;

    public void Open()
    {
        this.gameObject.SetActive(true);

        // Registers this object with BackButtonManager under the Close message while the window is
        // open.
        BackButtonManager.Instance.AddBackMessage(this.gameObject, "Close");
    }

    public void Close()
    {
        this.gameObject.SetActive(false);
    }

    public void SettingView(WD_Struct.SoldierInfo SoldierInfo)
    {
        // The cost comes from the growth row of the next level, truncated to int. For example, a
        // level 4 soldier reads level 5's LevelUp_Gold.
        int ChangeSoldierData_Gold = (int)TableManager.GetSoldierLevelGrowth(SoldierInfo.m_nUnitIndex, SoldierInfo.m_byLevel + 1).LevelUp_Gold;
        int ChangeSoldierData_ManaStone = (int)TableManager.GetSoldierLevelGrowth(SoldierInfo.m_nUnitIndex, SoldierInfo.m_byLevel + 1).LevelUp_ManaStone;

        // During the tutorial both labels show a fixed table string instead of numbers, and the
        // red shortfall colour below is suppressed.
        if(GlobalData.Instance.IsTutorialPlaying)
        {
            Label_Gold.text = TableManager.GetETCString(350003024);
            Label_ManaStone.text = TableManager.GetETCString(350003024);
        }
        else
        {
            Label_Gold.text = TownMaster.Instance.NumberFormatConverter(ChangeSoldierData_Gold);
            Label_ManaStone.text = TownMaster.Instance.NumberFormatConverter(ChangeSoldierData_ManaStone);
        }

        if (UserDataManager.Instance.GetGold() < ChangeSoldierData_Gold && !GlobalData.Instance.IsTutorialPlaying)
        {
            Label_Gold.color = Color.red;
        }
        else
        {
            // Gold-coloured text (246, 191, 40) marks an affordable cost.
            Label_Gold.color = new Color32(246, 191, 40, 255);
        }

        if (UserDataManager.Instance.GetManaStone() < ChangeSoldierData_ManaStone && !GlobalData.Instance.IsTutorialPlaying)
        {
            Label_ManaStone.color = Color.red;
        }
        else
        {
            Label_ManaStone.color = new Color32(246, 191, 40, 255);
        }
    }
}
