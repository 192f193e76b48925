/*
 * Holds the call context shared by the rent-hero screens (call type, battle number, search view
 * and target nick) and shows or hides the whole UI through TopParent. UIOn stores this context and
 * moves the setting view to the GUI layer before asking the setting view to rebuild its list.
 */
using UnityEngine;

public class RentHeroViewController : MonoBehaviour
{
    public enum CallType
    {
        CallFrom_PvP,
        CallFrom_PvE,
        CallFrom_Challenge,
        CallFrom_Revenge,
    }
    public GameObject TopParent = null;
    public RentHeroSettingViewController ViewCtrl_Setting = null;
    public RentHeroRegisterViewController ViewCtrl_Register = null;

    #region local variables
    [HideInInspector]
    public CallType eCallType = CallType.CallFrom_PvP;
    [HideInInspector]
    public int BattleNumber = 0;
    [HideInInspector]
    public SearchViewController SearchView = null;
    [HideInInspector]
    public string TargetNick = string.Empty;
    #endregion

    private void Start() { }

    public void UIOff()
    {
        if (TopParent != null)
        {
            TopParent.SetActive(false);
        }
    }
    public void UIOn(CallType eType, string szTargetNick, int iBattleNum, SearchViewController kSearchView)
    {
        TargetNick = szTargetNick;
        BattleNumber = iBattleNum;
        SearchView = kSearchView;
        if (TopParent != null)
        {
            TopParent.SetActive(true);
        }
        NGUITools.SetLayer(ViewCtrl_Setting.gameObject, LayerMask.NameToLayer("GUI"));

        // eCallType is set before ViewCtrl_Setting.UIOn, so the setting view's handlers read the
        // new call type.
        eCallType = eType;
        ViewCtrl_Setting.UIOn();
    }
}
