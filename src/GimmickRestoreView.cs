/*
 * Builds the gold cost dialog for restoring destroyed buildings, either for one building
 * (SettingView) or for every destroyed one (SetAllRestore). Each building costs ceil(ProduceGold ×
 * the gimmick-time factor) plus the gimmick price, both taken from the balance table. The total is
 * compared with the player's gold. When gold is short, the label turns red and the button is
 * routed to the cash-use handler name; otherwise the label gets the normal colour and the plain
 * restore handler. Only the matching one-or-all group is made visible.
 */
using UnityEngine;

public class GimmickRestoreView : MonoBehaviour
{
   
    public UILabel Label_Title;
    public UILabel Label_Desc;

    public GameObject Obj_OneRestore;
    public GameObject Obj_AllRestore;

    public UILabel Label_NeedGold;
    public UILabel Label_NeedManaStone;

    public UILabel Label_NeedGold_All;
    public UILabel Label_NeedManaStone_All;

    public UIImageButton Btn_DoBtn;
    public UIImageButton Btn_DoBtn_All;

    public UIButtonMessage Msg_DoOne;
    public UIButtonMessage Msg_DoAll;

    public int TotalNeedGold;
    public int TotalNeedManaStone;


    public void OpenUI()
    {
        gameObject.SetActive(true);
    }

    public void CloseUI()
    {
        gameObject.SetActive(false);
    }

    public void SetAllRestore()
    {
        if (Debug.isDebugBuild)
        {
            Debug.Log("GimmickRestoreView::SetAllRestore()");
        }

        bool IsEnoughResource = true;

        Obj_OneRestore.SetActive(false);
        Obj_AllRestore.SetActive(true);

        TotalNeedGold = 0;
        // Only buildings in the BS_DESTROY state count. If none are destroyed, the total stays 0
        // and the normal handler is chosen.
        foreach (DefaultBuilding defaultBuilding in TownMaster.Instance._BuildController.MyDefaultBuildingScripts)
        {
            if (defaultBuilding.BuildingState == WD_Define.BUILDING_STATE.BS_DESTROY)
            {                
                // Worked example with ProduceGold 7, a time factor of 1.5 and a price of 20:
                // ceil(10.5) = 11, and 11 + 20 = 31 is added. The cast to int happens after adding
                // the price.
                TotalNeedGold += (int)(Mathf.Ceil(TableManager.GetBuildingInfo(defaultBuilding.TableIndex).ProduceGold * TableManager.GetBalanceEtcCalcTable(WD_Define.ETC_CALC_TYPE.ECT_GIMMICK_TIME).Value)
                                       + TableManager.GetBalanceEtcCalcTable(WD_Define.ETC_CALC_TYPE.ECT_GIMMICK_PRICE).Value);
            }
        }

        Label_NeedGold_All.text = TownMaster.Instance.NumberFormatConverter(TotalNeedGold);
        // A strict comparison, so gold exactly equal to the cost counts as enough.
        if (TotalNeedGold > UserDataManager.Instance.GetGold(false))
        {
            Label_NeedGold_All.color = Color.red;
            IsEnoughResource = false;
        }
        else
        {
            Label_NeedGold_All.color = new Color32(246, 191, 40, 255);
        }
        if (IsEnoughResource)
        {
            // UIButtonMessage calls the method with this name when the button is pressed, so the
            // choice here decides between a gold restore and a cash restore.
            Msg_DoAll.functionName = "RestoreAllBuilding";
        }
        else
        { 
            Msg_DoAll.functionName = "CashUseRestoreBuildingAll";
        }
              
    }
    /// <summary>
    /// Single-building version of SetAllRestore. GimmickIndex is used as the building table index
    /// for the same cost formula.
    /// </summary>
    public void SettingView(int GimmickIndex)
    {
        if (Debug.isDebugBuild)
        {
            Debug.Log("GimmickRestoreView::SettingView(" + GimmickIndex.ToString() + ")");
        }

        Obj_OneRestore.SetActive(true);
        Obj_AllRestore.SetActive(false);

        bool IsEnoughResource = true;

        // Overwritten on the next line. The total is a single building's cost, not a sum.
        TotalNeedGold = 0;         
        TotalNeedGold = (int)(Mathf.Ceil(TableManager.GetBuildingInfo(GimmickIndex).ProduceGold*TableManager.GetBalanceEtcCalcTable(WD_Define.ETC_CALC_TYPE.ECT_GIMMICK_TIME).Value)
                              + TableManager.GetBalanceEtcCalcTable(WD_Define.ETC_CALC_TYPE.ECT_GIMMICK_PRICE).Value);
        Label_NeedGold.text = TownMaster.Instance.NumberFormatConverter(TotalNeedGold);
        // As in SetAllRestore, exactly enough gold takes the normal path.
        if (TotalNeedGold > UserDataManager.Instance.GetGold(false))
        {
            Label_NeedGold.color = Color.red;
            IsEnoughResource = false;
        }
        else
        {
            Label_NeedGold.color = new Color32(246, 191, 40, 255);
        }

        if (IsEnoughResource)
        {
            Msg_DoOne.functionName = "RestoreBuilding";
        }
        else
        {
            Msg_DoOne.functionName = "CashUseRestoreBuilding";
        }
    }
}
