/*
 * Fills the soldier level-up panel by comparing the current level's stats with the next level's,
 * along with the costs and the time, and decides whether the level-up button is enabled.
 * SettingView compares the next level with the table MaxLevel. Past the cap it hands off to the
 * max-level view. Otherwise it builds colour-tagged stat text, checks gold, mana stone and
 * blacksmith level, and prepares a lock message. A final branch on IsMaxLevel sets the lock label
 * and the button for both paths. OnUpgradingLock and OffUpgradingLock swap the level-up button
 * with an in-progress one.
 */
using UnityEngine;

public class SoldierLevelUpDataView : MonoBehaviour {

    public UILabel Label_NowLV;
    public UILabel Label_NextLV;

    public UILabel Label_BeforeHP;
    public UILabel Label_BeforeAP;
    public UILabel Label_BeforeDP;
    public UILabel Label_BeforeNeedMana;

    public UILabel Label_NowHP;
    public UILabel Label_NowAP;
    public UILabel Label_NowDP;
    public UILabel Label_NowNeedMana;

    public UILabel Label_Time;
    public UIImageButton Btn_LevelUp;
    public UIImageButton Btn_LevelUp_NowUpgrading;
    public UILabel Label_NeedGold;
    public UILabel Label_NeedManaStone;

    public UILabel Label_LockCondition;
    /// <summary>
    /// True after SettingView when gold or mana stone is below the next level's cost.
    /// </summary>
    public bool IsNeedResource;
    public GameObject Obj_NormalData;
    /// <summary>
    /// Alternate panel shown in place of Obj_NormalData once the soldier has reached its level cap.
    /// </summary>
    public SoldierLevelUpMaxDataView _SoldierLevelUpMaxDataView;

    public void SettingView(WD_Struct.SoldierInfo SoldierInfo)
    {
        int BeforeLVData = SoldierInfo.m_byLevel;
        int ChangeLVData = SoldierInfo.m_byLevel + 1;
        // MaxLevel is read from the base row of the current level.
        int MaxLevel = TableManager.GetSoldierBase(SoldierInfo.m_nUnitIndex, BeforeLVData).MaxLevel;

        string ResrouceLockCondition = string.Empty;
        bool IsMaxLevel = false;

        // Past the cap, for example MaxLevel 10 at level 10 gives a next level of 11. In that case
        // the max-level view is filled and opened and the normal data is hidden, but only when the
        // max view is assigned.
        if (ChangeLVData > MaxLevel)
        {
            IsMaxLevel = true;

            if (_SoldierLevelUpMaxDataView != null)
            {
                _SoldierLevelUpMaxDataView.SettingView(SoldierInfo);
                _SoldierLevelUpMaxDataView.Open();
                if (Obj_NormalData != null)
                {
                    Obj_NormalData.SetActive(false);
                }

            }
        }
        else
        {
            if (Debug.isDebugBuild)
                Debug.Log("");

            if (_SoldierLevelUpMaxDataView != null)
            {
                _SoldierLevelUpMaxDataView.Close();
                if (Obj_NormalData != null)
                {
                    Obj_NormalData.SetActive(true);
                }
            }


            Label_NowLV.text = BeforeLVData.ToString();
            Label_NextLV.text = ChangeLVData.ToString();

            int BeforeSoldierData_HP = TableManager.GetSoldierStat(SoldierInfo.m_nUnitIndex, BeforeLVData).HitPoint;
            float BeforeSoldierData_AP = TableManager.GetSoldierStat(SoldierInfo.m_nUnitIndex, BeforeLVData).AtkPoint;
            float BeforeSoldierData_DP= TableManager.GetSoldierStat(SoldierInfo.m_nUnitIndex, BeforeLVData).DefPoint;
            int BeforeSoldierData_NeedMana = TableManager.GetSoldierProduction(SoldierInfo.m_nUnitIndex, BeforeLVData).ProduceManaStone;

            int BeforeSoldierData_HP2 = BeforeSoldierData_HP;
            // Attack and defence are floats in the table and are truncated for display. The gains
            // below use the truncated values, so 12.7 to 15.2 shows as 15 (+3).
            int BeforeSoldierData_AP2 = (int)BeforeSoldierData_AP;
            int BeforeSoldierData_DP2 = (int)BeforeSoldierData_DP;
            int BeforeSoldierData_NeedMana2 = BeforeSoldierData_NeedMana;

            int ChangeSoldierData_HP = TableManager.GetSoldierStat(SoldierInfo.m_nUnitIndex, ChangeLVData).HitPoint;
            int ChangeSoldierData_AP = (int)TableManager.GetSoldierStat(SoldierInfo.m_nUnitIndex, ChangeLVData).AtkPoint;
            int ChangeSoldierData_DP = (int)TableManager.GetSoldierStat(SoldierInfo.m_nUnitIndex, ChangeLVData).DefPoint;
            int ChangeSoldierData_NeedMana = TableManager.GetSoldierProduction(SoldierInfo.m_nUnitIndex, ChangeLVData).ProduceManaStone;

            // The bracketed hex prefixes are NGUI colour tags; current values are drawn in white.
            System.Text.StringBuilder NowNumberUIForamt_HP1 = new System.Text.StringBuilder("[FFFFFF]");
            NowNumberUIForamt_HP1.Append(BeforeSoldierData_HP2.ToString());
            Label_BeforeHP.text = NowNumberUIForamt_HP1.ToString();

            System.Text.StringBuilder NowNumberUIForamt_AP1 = new System.Text.StringBuilder("[FFFFFF]");
            NowNumberUIForamt_AP1.Append(BeforeSoldierData_AP2.ToString());
            Label_BeforeAP.text = NowNumberUIForamt_AP1.ToString();

            System.Text.StringBuilder NowNumberUIForamt_DP1 = new System.Text.StringBuilder("[FFFFFF]");
            NowNumberUIForamt_DP1.Append(BeforeSoldierData_DP2.ToString());
            Label_BeforeDP.text = NowNumberUIForamt_DP1.ToString();

            System.Text.StringBuilder NowNumberUIForamt_Mana1 = new System.Text.StringBuilder("[FFFFFF]");
            NowNumberUIForamt_Mana1.Append(BeforeSoldierData_NeedMana2.ToString());
            Label_BeforeNeedMana.text = NowNumberUIForamt_Mana1.ToString();


            // Each next-level value is drawn in white and followed by its gain in gold. For
            // example, HP 120 to 150 gives "[FFFFFF]150[F6BF28](+30)".
            System.Text.StringBuilder NowNumberUIForamt_HP2 = new System.Text.StringBuilder("[FFFFFF]");
            NowNumberUIForamt_HP2.Append(ChangeSoldierData_HP.ToString());
            NowNumberUIForamt_HP2.Append("[F6BF28](+");
            NowNumberUIForamt_HP2.Append((ChangeSoldierData_HP - BeforeSoldierData_HP2).ToString());
            NowNumberUIForamt_HP2.Append(")");
            Label_NowHP.text = NowNumberUIForamt_HP2.ToString();

            System.Text.StringBuilder NowNumberUIForamt_AP2 = new System.Text.StringBuilder("[FFFFFF]");
            NowNumberUIForamt_AP2.Append(ChangeSoldierData_AP.ToString());
            NowNumberUIForamt_AP2.Append("[F6BF28](+");
            NowNumberUIForamt_AP2.Append((ChangeSoldierData_AP - BeforeSoldierData_AP2).ToString());
            NowNumberUIForamt_AP2.Append(")");
            Label_NowAP.text = NowNumberUIForamt_AP2.ToString();

            System.Text.StringBuilder NowNumberUIForamt_DP2 = new System.Text.StringBuilder("[FFFFFF]");
            NowNumberUIForamt_DP2.Append(ChangeSoldierData_DP.ToString());
            NowNumberUIForamt_DP2.Append("[F6BF28](+");
            NowNumberUIForamt_DP2.Append((ChangeSoldierData_DP - BeforeSoldierData_DP2).ToString());
            NowNumberUIForamt_DP2.Append(")");
            Label_NowDP.text = NowNumberUIForamt_DP2.ToString();
            
            System.Text.StringBuilder NowNumberUIForamt_Mana2 = new System.Text.StringBuilder("[FFFFFF]");
            NowNumberUIForamt_Mana2.Append(ChangeSoldierData_NeedMana.ToString());
            NowNumberUIForamt_Mana2.Append("[F6BF28](+");
            NowNumberUIForamt_Mana2.Append((ChangeSoldierData_NeedMana - BeforeSoldierData_NeedMana).ToString());
            NowNumberUIForamt_Mana2.Append(")");
            Label_NowNeedMana.text = NowNumberUIForamt_Mana2.ToString();


            // Costs come from the growth row of the next level. The tutorial sets them to zero, so
            // the shortfall checks below compare against zero.
            int NeedGold = (int)TableManager.GetSoldierLevelGrowth(SoldierInfo.m_nUnitIndex, ChangeLVData).LevelUp_Gold;
            int NeedManaStone = (int)TableManager.GetSoldierLevelGrowth(SoldierInfo.m_nUnitIndex, ChangeLVData).LevelUp_ManaStone;

            if (GlobalData.Instance.IsTutorialPlaying)
            {
                NeedGold = 0;
                NeedManaStone = 0;
            }

            // Colours and the flag are reset first so that a shortfall from an earlier call does
            // not persist.
            Label_NeedGold.color = new Color32(246, 191, 40, 255);
            Label_NeedManaStone.color = new Color32(246, 191, 40, 255);
            IsNeedResource = false;
            // Both shortfalls write the same table message. If both fall short, the mana stone
            // check writes it a second time.
            if (UserDataManager.Instance.GetGold() < NeedGold)
            {
                Label_NeedGold.color = Color.red;
                IsNeedResource = true;

                ResrouceLockCondition = TableManager.GetETCString(350000013);
            }

            if (UserDataManager.Instance.GetManaStone() < NeedManaStone)
            {
                Label_NeedManaStone.color = Color.red;
                IsNeedResource = true;

                ResrouceLockCondition = TableManager.GetETCString(350000013);
            }


            //대장간 잠금조건
            if (TableManager.GetSoldierBase(SoldierInfo.m_nUnitIndex, ChangeLVData).SoldierLevelUp_NeedBlackSmithLevel > UserDataManager.Instance.GetMyBlackSmithLevel())
            {
                // The next level needs a higher blacksmith level than the player has. The button
                // is disabled, and IsMaxLevel is set so the final branch takes the lock path.
                Label_LockCondition.gameObject.SetActive(true);
                Btn_LevelUp.isEnabled = false;

                IsMaxLevel = true;
                // The building name and the required level are filled into the table string's
                // placeholders. For example, %1 becomes 5 for a level 5 requirement.
                System.Text.StringBuilder LockConditionMessage = new System.Text.StringBuilder(TableManager.GetETCString(350001042) + "\n");
                LockConditionMessage.Replace("[#BUILDINGNAME]", TownMaster.Instance.GetSelectBuildingName());
                LockConditionMessage.Replace("%1", TableManager.GetSoldierBase(SoldierInfo.m_nUnitIndex, ChangeLVData).SoldierLevelUp_NeedBlackSmithLevel.ToString());


                ResrouceLockCondition = LockConditionMessage.ToString();
            }
            else
            {
                // Shows the default table string and enables the button; the final branch below
                // sets both again.
                Label_LockCondition.gameObject.SetActive(true);
                Label_LockCondition.text = TableManager.GetETCString(350000013);
                Btn_LevelUp.isEnabled = true;
            }

            // In the tutorial a fixed table string replaces the cost numbers.
            if(GlobalData.Instance.IsTutorialPlaying)
            {
                Label_NeedGold.text = TableManager.GetETCString(350003024);
                Label_NeedManaStone.text = TableManager.GetETCString(350003024);
            }
            else
            {
                Label_NeedGold.text = TownMaster.Instance.NumberFormatConverter(NeedGold); ;
                Label_NeedManaStone.text = TownMaster.Instance.NumberFormatConverter(NeedManaStone);
            }

            
            // The time shown is the next level's LevelUp_Time, formatted by the town.
            Label_Time.text = TownMaster.Instance.SecondToViewTime(TableManager.GetSoldierLevelGrowth(SoldierInfo.m_nUnitIndex, ChangeLVData).LevelUp_Time);
           
        }

        // IsMaxLevel is true at the level cap and under the blacksmith lock. The label then shows
        // ResrouceLockCondition, which is empty at the cap and holds the blacksmith message
        // otherwise, and the button is disabled. A gold or mana shortfall alone leaves the button
        // enabled.
        if (IsMaxLevel)
        {
            Label_LockCondition.gameObject.SetActive(true);
            Label_LockCondition.text = ResrouceLockCondition;
            Btn_LevelUp.isEnabled = false;


        }
        else
        {
            Label_LockCondition.gameObject.SetActive(true);
            Label_LockCondition.text = TableManager.GetETCString(350000013);
            Btn_LevelUp.isEnabled = true;
        }
    }

    /// <summary>
    /// Shows the in-progress button in place of the level-up button. Either button may be
    /// unassigned.
    /// </summary>
    public void OnUpgradingLock()
    {
        if(Btn_LevelUp_NowUpgrading != null)
        {
            Btn_LevelUp_NowUpgrading.gameObject.SetActive(true);
        }

        if(Btn_LevelUp != null)
        {
            Btn_LevelUp.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Restores the level-up button and hides the in-progress one.
    /// </summary>
    public void OffUpgradingLock()
    {
        if (Btn_LevelUp_NowUpgrading != null)
        {
            Btn_LevelUp_NowUpgrading.gameObject.SetActive(false);
        }

        if (Btn_LevelUp != null)
        {
            Btn_LevelUp.gameObject.SetActive(true);
        }
    }
}
