/*
 * Panel for a soldier at its level cap. It shows only the current level and that level's hit
 * points, attack and defence from the stat table.
 */
using UnityEngine;

public class SoldierLevelUpMaxDataView : MonoBehaviour {

    public UILabel Label_NowLV;

    public UILabel Label_NowHP;
    public UILabel Label_NowAP;
    public UILabel Label_NowDP;

    public void Open()
    {
        this.gameObject.SetActive(true);
    }

    public void Close()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Attack and defence are truncated from float, so 48.9 shows as 48. Each value is prefixed
    /// with a white NGUI colour tag.
    /// </summary>
    public void SettingView(WD_Struct.SoldierInfo SoldierInfo)
    {
        int BeforeLVData = SoldierInfo.m_byLevel;
        int BeforeSoldierData_HP = TableManager.GetSoldierStat(SoldierInfo.m_nUnitIndex, BeforeLVData).HitPoint;
        float BeforeSoldierData_AP = TableManager.GetSoldierStat(SoldierInfo.m_nUnitIndex, BeforeLVData).AtkPoint;
        float BeforeSoldierData_DP = TableManager.GetSoldierStat(SoldierInfo.m_nUnitIndex, BeforeLVData).DefPoint;

        int BeforeSoldierData_HP2 = BeforeSoldierData_HP;
        int BeforeSoldierData_AP2 = (int)BeforeSoldierData_AP;
        int BeforeSoldierData_DP2 = (int)BeforeSoldierData_DP;
        Label_NowLV.text = BeforeLVData.ToString();
        Label_NowHP.text = "[FFFFFF]" + BeforeSoldierData_HP2.ToString();
        Label_NowAP.text = "[FFFFFF]" + BeforeSoldierData_AP2.ToString();
        Label_NowDP.text = "[FFFFFF]" + BeforeSoldierData_DP2.ToString();
    }

}
