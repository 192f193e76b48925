/*
 * Shows a battle summary panel with the player's nickname, a battle count and gold, mana stone,
 * soul and item amounts. OnUI shows the panel and raises a notice in the town message box. OffUI
 * hides it, sets a global flag and asks the town popup controller for its next popup.
 */
using UnityEngine;
using TBLDefine;

public class BattleInfoView : MonoBehaviour {

    public UILabel Label_BattleInfo;

    public UILabel Label_Gold;

    public UILabel Label_ManaStone;

	public UILabel Label_Soul;
	
	public UISprite Spr_Soul;

    public UILabel Label_Item;

    public bool IsOpen;

    /// <summary>
    /// Registers OffUI by name with the back-button handler, so the back key can close the panel
    /// while it is open.
    /// </summary>
    public void OnUI()
    {
        gameObject.SetActive(true);
        IsOpen = true;
        BackButtonManager.Instance.AddBackMessage(gameObject, "OffUI");

        if (null != TownMaster.Instance)
        {
            TownMaster.Instance.TownMenuView._MessageBoxViewController.OnNewNotice();
        }
    }

    /// <summary>
    /// The town calls are skipped when TownMaster.Instance is null, so the panel can also open and
    /// close outside the town.
    /// </summary>
    public void OffUI()
    {
        GlobalData.Instance.bOpenBattleInfoView = true;
        gameObject.SetActive(false);
        IsOpen = false;
        
        if (null != TownMaster.Instance)
        {
            TownMaster.Instance._PopupViewController.CheckNextPopup();
        }
    }

    public void SettingBattleInfo(int battleCnt, int gold, int manaStone, int soul, int item)
    {
        string BattleInfo = TableManager.GetETCString(350001872);

        // The table text's %1 and %2 are each replaced with a value in its own colour tag. Each
        // insert ends with [413922], so the text after it goes back to that colour.
        BattleInfo = BattleInfo.Replace("%1", "[00834F]" + UserDataManager.Instance.GetMyNick() + "[413922]"); //주인공 닉
        BattleInfo = BattleInfo.Replace("%2", "[A4290F]" + battleCnt.ToString() + "[413922]"); //연승

        Label_BattleInfo.text = BattleInfo;
        Label_Gold.text = gold.ToString();
        Label_ManaStone.text = manaStone.ToString();
		Label_Soul.text = soul.ToString();
        Label_Item.text = item.ToString();

        // 타일랜드 빌드가 아닐경우 Soul은 Hide처리 한다.
        if (GlobalData.Instance.mBuildType != BuildType.Thailand)
        {
            Label_Soul.gameObject.SetActive(false);
			Spr_Soul.gameObject.SetActive(false);
        }
    }
}
