/*
 * Tracks the gold, crystal and soul an attacker plunders during a battle and shows them on three
 * animated counters. Battle code reports events through the public CheckDamage*, SoldierDeath,
 * HeroDeath and DestroyBuilding methods. These record a building's remaining HP rate or add kill
 * and destroy rewards to shared counters, then call Calculate. Calculate rebuilds all three totals
 * from scratch each time. It uses only the storehouse HP rate, the mine dictionaries and data in
 * NetBattleData, applies the city hall level bonus, and passes the results to SetGold, SetCrystal
 * and SetSoul. Clear, run from Awake, has to reset everything before a new battle so that the
 * counters and dictionaries start empty and the storehouse rate starts at 100.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using NFreeSV;
using WD_Define;
using TBL;

public class PvPGainResourceController : MonoBehaviour
{
    /// <summary>
    /// Currently displayed plunder totals; SetX stores them, and ShowPanel and Clear reset them.
    /// Calculate overwrites them from recomputed values rather than adding to them.
    /// </summary>
    [NonSerialized]
    [HideInInspector]
    public NFreeSVInt GainGold = new NFreeSVInt();

    [NonSerialized]
    [HideInInspector]
    public NFreeSVInt GainCrystal = new NFreeSVInt();

    [NonSerialized]
    [HideInInspector]
    public NFreeSVInt GainSoul = new NFreeSVInt();

    [NonSerialized]
    [HideInInspector]
    public NFreeSVInt GainItem = new NFreeSVInt();

    /// <summary>
    /// Inspector references. The labels must be assigned, because Clear, run from Awake, writes to
    /// them unconditionally. Each effect object needs a TweenScale for OnResourceGainEffect.
    /// </summary>
    public UILabel Label_GoldAmount;
    public GameObject Obj_GoldEffect;
    public UILabel Label_CrystalAmount;
    public GameObject Obj_CrystalEffect;
    public UILabel Label_SoulAmount;
    public GameObject Obj_SoulEffect;

    /// <summary>
    /// Maps a mine's unique key to its remaining HP as a percentage (0–100, given the 100 - value
    /// formulas below). A mine at 100 yields nothing, and one at 0 or below yields its whole
    /// plunderable amount.
    /// </summary>
    [HideInInspector]
    public Dictionary<int /* buildingUniqueKey */, float /*fHPRate*/> PlunderedGoldMineList
        = new Dictionary<int, float>();

    [HideInInspector]
    public Dictionary<int /* buildingUniqueKey */, float /*fHPRate*/> PlunderedCrystalMineList
        = new Dictionary<int, float>();

    [HideInInspector]
    public Dictionary<int /* buildingUniqueKey */, float /*fHPRate*/> PlunderedSoulMineList
        = new Dictionary<int, float>();

    /// <summary>
    /// Field initializers have already created every list and counter by the time Awake runs, so
    /// Clear can reset them safely here.
    /// </summary>
    private void Awake()
    {
        Clear();
    }

    /// <summary>
    /// Resets every counter, list and label so a reused controller starts a battle with no
    /// carried-over plunder.
    /// </summary>
    public void Clear()
    {
        GainGold.set(0);
        GainCrystal.set(0);
        GainItem.set(0);
        GainSoul.set(0);

        Label_GoldAmount.text = "0";
        Label_CrystalAmount.text = "0";
        Label_SoulAmount.text = "0";

        Mission_1.set(0);
        Mission_2.set(0);
        Mission_3.set(0);
        Mission_4.set(0);

        AttackerHeroKillList.Clear();
        DefenderHeroKillList.Clear();

        AttackerSoldierKillCount.set(0);

        DefenderBDDestroyCount.set(0);

        AddedGoldForKillUnit.set(0);
        AddedGoldForKillHero.set(0);

        AddedGoldForKillUnitForDefender.set(0);
        AddedGoldForKillHeroForDefender.set(0);

        AddedGoldForDestroyBD.set(0);

        AddedCrystalForKillUnit.set(0);
        AddedCrystalForKillHero.set(0);

        AddedCrystalForKillUnitForDefender.set(0);
        AddedCrystalForKillHeroForDefender.set(0);

        AddedCrystalForDestroyBD.set(0);

        AddedSoulForKillUnit.set(0);
        AddedSoulForKillHero.set(0);

        AddedSoulForDestroyBD.set(0);

        iStorehouseUniqueKey.set(0);

        // The storehouse starts at 100 percent HP, so its share is zero until
        // CheckDamageStorehouse reports damage.
        fStorehouseHPRate.set(100.0f);

        Mission_1.set(0);
        Mission_2.set(0);
        Mission_3.set(0);
        Mission_4.set(0);

        SummonHeroUniqueKey.set(0L);

        PlunderedGoldMineList.Clear();
        PlunderedCrystalMineList.Clear();
        PlunderedSoulMineList.Clear();

        DeathAttackerHeroList.Clear();
        DeathDefenderHeroList.Clear();
    }

    /// <summary>
    /// Showing the panel zeroes the displayed totals first, so the Calculate call animates each
    /// label up from 0 and fires the gain effects. Hiding only deactivates the object and keeps all
    /// accumulated battle state.
    /// </summary>
    public void ShowPanel(bool bShow)
    {
        if (bShow)
        {
            Label_GoldAmount.text = "0";
            Label_CrystalAmount.text = "0";
            Label_SoulAmount.text = "0";
            GainGold.set(0);
            GainCrystal.set(0);
            GainSoul.set(0);
            gameObject.SetActive(true);

            // Needs NetBattleData.Instance to hold the current battle, because Calculate reads the
            // defender info and building list from it.
            Calculate();
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    [HideInInspector] public NFreeSVLong SummonHeroUniqueKey = new NFreeSVLong();

    /// <summary>
    /// Each list holds the TableIndex of every hero reported to HeroDeath on that side. Duplicates
    /// are kept, one entry per death.
    /// </summary>
    [NonSerialized][HideInInspector] public List<int/* m_unitKey */> AttackerHeroKillList = new List<int>();
    [NonSerialized][HideInInspector] public List<int/* m_unitKey */> DefenderHeroKillList = new List<int>();

    [NonSerialized][HideInInspector] public List<long/* m_unitKey */> DeathAttackerHeroList = new List<long>();
    [NonSerialized][HideInInspector] public List<long/* m_unitKey */> DeathDefenderHeroList = new List<long>();

    /// <summary>
    /// Incremented once per SoldierDeath call reported with TeamType.Attacker in a networked PvP
    /// battle.
    /// </summary>
    [NonSerialized][HideInInspector] public NFreeSVInt AttackerSoldierKillCount = new NFreeSVInt();

    /// <summary>
    /// Incremented once per DestroyBuilding call in a networked PvP battle.
    /// </summary>
    [NonSerialized][HideInInspector] public NFreeSVInt DefenderBDDestroyCount = new NFreeSVInt();

    /// <summary>
    /// Reward counters filled by SoldierDeath, HeroDeath and DestroyBuilding. Calculate never reads
    /// them; GetBaseGoldAmount sums the three non-defender gold counters.
    /// </summary>
    [NonSerialized][HideInInspector] public NFreeSVInt AddedGoldForKillUnit = new NFreeSVInt();

    [NonSerialized][HideInInspector] public NFreeSVInt AddedGoldForKillHero = new NFreeSVInt();

    [NonSerialized][HideInInspector] public NFreeSVInt AddedGoldForDestroyBD = new NFreeSVInt();

    [NonSerialized][HideInInspector] public NFreeSVInt AddedGoldForKillUnitForDefender = new NFreeSVInt();

    [NonSerialized][HideInInspector] public NFreeSVInt AddedGoldForKillHeroForDefender = new NFreeSVInt();

    [NonSerialized][HideInInspector] public NFreeSVInt AddedCrystalForKillUnitForDefender = new NFreeSVInt();

    [NonSerialized][HideInInspector] public NFreeSVInt AddedCrystalForKillHeroForDefender = new NFreeSVInt();

    [NonSerialized][HideInInspector] public NFreeSVInt AddedCrystalForKillUnit = new NFreeSVInt();

    [NonSerialized][HideInInspector] public NFreeSVInt AddedCrystalForKillHero = new NFreeSVInt();

    [NonSerialized][HideInInspector] public NFreeSVInt AddedCrystalForDestroyBD = new NFreeSVInt();

    [HideInInspector] public NFreeSVInt AddedSoulForKillUnit = new NFreeSVInt();

    [HideInInspector] public NFreeSVInt AddedSoulForKillHero = new NFreeSVInt();

    [HideInInspector] public NFreeSVInt AddedSoulForDestroyBD = new NFreeSVInt();

    /// <summary>
    /// Only one storehouse is tracked, so each CheckDamageStorehouse call replaces both key and
    /// rate.
    /// </summary>
    [HideInInspector] public NFreeSVInt iStorehouseUniqueKey = new NFreeSVInt();

    [HideInInspector] public NFreeSVFloat fStorehouseHPRate = new NFreeSVFloat();

    [HideInInspector] public NFreeSVByte Mission_1 = new NFreeSVByte();

    [HideInInspector] public NFreeSVByte Mission_2 = new NFreeSVByte();

    [HideInInspector] public NFreeSVByte Mission_3 = new NFreeSVByte();

    [HideInInspector] public NFreeSVByte Mission_4 = new NFreeSVByte();

    //////////////////////////////////////////////////////////////////////////
    // 보상에 관한 로직

    public void ShowLog()
    {
        string kLog = string.Empty;
    }

    /// <summary>
    /// Sums what each damaged gold mine yields in proportion to the HP it has lost, skipping mines
    /// missing from the battle list or with nothing to plunder. Unlike Calculate, it casts to int
    /// and applies no level bonus.
    /// </summary>
    int GetTotalPlunderedGold()
    {
        int iReturn = 0;
        foreach (var kValue in this.PlunderedGoldMineList)
        {
            BattleBuildingInfo kInfo = NetBattleData.Instance.BattleBuildingList.Find(
                (x) => { return x.m_nUniqueKey == kValue.Key; }
            );

            if (kInfo == null || (kInfo != null && kInfo.m_nPlunderableGold == 0))
            {
                continue;
            }

            // For example, 400 plunderable at 75 percent HP gives 400 * 25 * 0.01 = 100.
            iReturn += (int)(kInfo.m_nPlunderableGold * (100.0f - kValue.Value) * 0.01f);
        }

        return iReturn;
    }

    int GetTotalPlunderedCrystal()
    {
        int iReturn = 0;
        foreach (var kValue in this.PlunderedCrystalMineList)
        {
            BattleBuildingInfo kInfo = NetBattleData.Instance.BattleBuildingList.Find(
                (x) => { return x.m_nUniqueKey == kValue.Key; }
            );

            if (kInfo == null || (kInfo != null && kInfo.m_nPlunderableManaStone == 0))
            {
                continue;
            }

            iReturn += (int)(kInfo.m_nPlunderableManaStone * (100.0f - kValue.Value) * 0.01f);
        }

        return iReturn;
    }

    int GetTotalPlunderedSoul()
    {
        int iReturn = 0;
        foreach (var kValue in this.PlunderedSoulMineList)
        {
            BattleBuildingInfo kInfo = NetBattleData.Instance.BattleBuildingList.Find(
                (x) => { return x.m_nUniqueKey == kValue.Key; }
            );

            if (kInfo == null || (kInfo != null && kInfo.m_nPlunderableSoul == 0))
            {
                continue;
            }

            iReturn += (int)(kInfo.m_nPlunderableSoul * (100.0f - kValue.Value) * 0.01f);
        }

        return iReturn;
    }

    /// <summary>
    /// The effect object must carry a TweenScale. It re-enables the tween and plays it forward each
    /// time a resource rises.
    /// </summary>
    public void OnResourceGainEffect(GameObject EffectObj)
    {
        if (EffectObj != null)
        {
            EffectObj.GetComponent<TweenScale>().enabled = true;
            EffectObj.GetComponent<TweenScale>().Play(true);
        }
    }

    /// <summary>
    /// Puts the tweened object back to the tween's starting scale so the next gain effect plays
    /// from the same size.
    /// </summary>
    public void OffResourceGainEffect(UITweener Tw)
    {
        if (Tw == null)
        {
            return;
        }

        TweenScale ts = Tw.gameObject.GetComponent<TweenScale>();
        if (ts != null)
        {
            Tw.gameObject.transform.localScale = new Vector3(ts.from.x,
                ts.from.y,
                ts.from.z);
        }
    }

    /// <summary>
    /// Returns early when the value is unchanged, so repeated Calculate calls with the same total
    /// neither re-animate the label nor replay the effect.
    /// </summary>
    public void SetGold(int iGold)
    {
        if (GainGold.get() == iGold)
        {
            return;
        }

        // The old value must still be in GainGold here so the label animates from it. That is why
        // the store comes last.
        UILabelChanger.ChangeSmoothly(Label_GoldAmount, GainGold.get(), iGold);

        if (iGold > 0)
        {
            OnResourceGainEffect(Obj_GoldEffect);
        }

        // The effect plays only for a positive new total. Setting 0 still animates the label down
        // but shows no effect.
        GainGold.set(iGold);
    }

    /// <summary>
    /// Has no equality check, so every call animates. The effect fires only when the added amount
    /// is positive, and a negative amount animates the label downward.
    /// </summary>
    public void AddGold(int iGold)
    {
        UILabelChanger.ChangeSmoothly(Label_GoldAmount, GainGold.get(), GainGold.get() + iGold);

        if (iGold > 0)
        {
            OnResourceGainEffect(Obj_GoldEffect);
        }

        GainGold.add(iGold);
    }

    public void SetCrystal(int iCrystal)
    {
        if (GainCrystal.get() == iCrystal)
        {
            return;
        }

        UILabelChanger.ChangeSmoothly(Label_CrystalAmount, GainCrystal.get(), iCrystal);

        if (iCrystal > 0)
        {
            OnResourceGainEffect(Obj_CrystalEffect);
        }

        GainCrystal.set(iCrystal);
    }

    public void AddCrystal(int iCrystal)
    {
        UILabelChanger.ChangeSmoothly(Label_CrystalAmount, GainCrystal.get(), GainCrystal.get() + iCrystal);

        if (iCrystal > 0)
        {
            OnResourceGainEffect(Obj_CrystalEffect);
        }

        GainCrystal.add(iCrystal);
    }

    public void SetSoul(int iSoul)
    {
        if (GainSoul.get() == iSoul)
        {
            return;
        }

        UILabelChanger.ChangeSmoothly(Label_SoulAmount, GainSoul.get(), iSoul);

        if (iSoul > 0)
        {
            OnResourceGainEffect(Obj_SoulEffect);
        }

        GainSoul.set(iSoul);
    }

    public void AddSoul(int iSoul)
    {
        UILabelChanger.ChangeSmoothly(Label_SoulAmount, GainSoul.get(), GainSoul.get() + iSoul);

        if (iSoul > 0)
        {
            OnResourceGainEffect(Obj_SoulEffect);
        }

        GainSoul.add(iSoul);
    }

    /// <summary>
    /// Counts plundered items and asks the plunder UI to show a pickup at the given world position.
    /// No label here changes.
    /// </summary>
    public void AddItem(int iItem, Vector3 kPos)
    {
        GainItem.add(iItem);
        NewBattleUI_Plunder.Instance.OnPlunderItem(kPos);
    }

    /// <summary>
    /// Covers only the rewards credited in the TeamType.Defender branches of the kill and destroy
    /// handlers. The ForDefender counters are left out.
    /// </summary>
    public int GetBaseGoldAmount()
    {
        return AddedGoldForKillUnit.get()
            + AddedGoldForKillHero.get()
            + AddedGoldForDestroyBD.get();
    }

    /// <summary>
    /// Works out the storehouse gold share the same way as Calculate's PvP branch, but always uses
    /// the city hall plunder table and never the result-calc table value.
    /// </summary>
    public int GetPlunderedGoldStoreHouse()
    {
        int iReturn = 0;

        // The defender's gold times the storage fraction for the defender's city hall level,
        // floored. For example, 10000 * 0.2 = 2000.
        int iTotalHPGold = Mathf.FloorToInt(NetBattleData.Instance.m_DefenderInfo.m_nUserGold *
            TableManager.GetPlunderInfoFromEnemyCityHallLevel(NetBattleData.Instance.m_DefenderCityHallLevel).Storage_Gold);

        if (iTotalHPGold > 0)
        {
            // A rate of 0 or below means the storehouse is destroyed and yields the full share.
            // Otherwise the yield is proportional to lost HP: 2000 at 40 percent gives 2000 * 60 *
            // 0.01 = 1200.
            if (fStorehouseHPRate.get() <= 0.0f)
            {
                iReturn += iTotalHPGold;
            }
            else
            {
                iReturn += Mathf.FloorToInt(iTotalHPGold * (100.0f - fStorehouseHPRate.get()) * 0.01f);
            }
        }

        // The bonus table is keyed by defender level minus attacker level and returns a
        // percentage. For example, a result of 120 turns 1200 into 1440.
        int iLevelDiff = NetBattleData.Instance.m_DefenderCityHallLevel - NetBattleData.Instance.m_AttackerCityHallLevel;
        float fBonus = TableManager.GetBalancePlunderBonus(iLevelDiff) * 0.01f;
        iReturn = Mathf.FloorToInt(iReturn * fBonus);
        return iReturn;
    }

    /// <summary>
    /// Same as the gold version, using the defender's mana stone and the Storage_Mana fraction.
    /// </summary>
    public int GetPlunderedManastoneStoreHouse()
    {
        int iReturn = 0;

        int iTotalHPMana = Mathf.FloorToInt(NetBattleData.Instance.m_DefenderInfo.m_nUserManaStone *
            TableManager.GetPlunderInfoFromEnemyCityHallLevel(NetBattleData.Instance.m_DefenderCityHallLevel).Storage_Mana);

        if (iTotalHPMana > 0)
        {
            if (fStorehouseHPRate.get() <= 0.0f)
            {
                iReturn += iTotalHPMana;
            }
            else
            {
                iReturn += Mathf.FloorToInt(iTotalHPMana * (100.0f - fStorehouseHPRate.get()) * 0.01f);
            }
        }

        int iLevelDiff = NetBattleData.Instance.m_DefenderCityHallLevel - NetBattleData.Instance.m_AttackerCityHallLevel;
        float fBonus = TableManager.GetBalancePlunderBonus(iLevelDiff) * 0.01f;
        iReturn = Mathf.FloorToInt(iReturn * fBonus);
        return iReturn;
    }

    /// <summary>
    /// Same as the gold version, using the defender's soul and the Storage_Soul fraction.
    /// </summary>
    public int GetPlunderedSoulStoreHouse()
    {
        int iReturn = 0;

        int iTotalHPSoul = Mathf.FloorToInt(NetBattleData.Instance.m_DefenderInfo.m_nUserSoul *
            TableManager.GetPlunderInfoFromEnemyCityHallLevel(NetBattleData.Instance.m_DefenderCityHallLevel).Storage_Soul);

        if (iTotalHPSoul > 0)
        {
            if (fStorehouseHPRate.get() <= 0.0f)
            {
                iReturn += iTotalHPSoul;
            }
            else
            {
                iReturn += Mathf.FloorToInt(iTotalHPSoul * (100.0f - fStorehouseHPRate.get()) * 0.01f);
            }
        }

        int iLevelDiff = NetBattleData.Instance.m_DefenderCityHallLevel - NetBattleData.Instance.m_AttackerCityHallLevel;
        float fBonus = TableManager.GetBalancePlunderBonus(iLevelDiff) * 0.01f;
        iReturn = Mathf.FloorToInt(iReturn * fBonus);
        return iReturn;
    }

    /// <summary>
    /// Recomputes all three totals from current state on every call, so the order of damage events
    /// does not matter. Only the latest HP rate per building counts.
    /// </summary>
    void Calculate()
    {
        int iTotalGold = 0;

        //////////////////////////////////////////////////////////////////////////
        // StoreHouse
        {
            // Outside networked PvP, and during a tutorial attack, a single result-calc table
            // value replaces the per city hall storage fraction.
            int iTotalHPGold = Mathf.FloorToInt(
                    NetBattleData.Instance.m_DefenderInfo.m_nUserGold *
                        (NetBattleData.Instance.IsNetPvPType() == false || NetBattleData.Instance.IsTutorialAttack() == true ?
                        TableManager.GetBalanceBattleResultCalcTable(BATTLE_RESULT_CALC_TYPE.BRC_PLUNDER_RESOURCE).Value :
                        TableManager.GetPlunderInfoFromEnemyCityHallLevel(NetBattleData.Instance.m_DefenderCityHallLevel).Storage_Gold)
                );

            if (iTotalHPGold > 0)
            {
                // The same example holds here. A storehouse share of 2000 at 40 percent HP adds
                // 1200, and one at 0 percent or below adds the full 2000.
                if (fStorehouseHPRate.get() <= 0.0f)
                {
                    iTotalGold += iTotalHPGold;
                }
                else
                {
                    // FloorToInt rounds down, so 333 * 50 * 0.01 = 166.5 contributes 166.
                    iTotalGold += Mathf.FloorToInt(iTotalHPGold * (100.0f - fStorehouseHPRate.get()) * 0.01f);
                }
            }
        }

        //////////////////////////////////////////////////////////////////////////
        // Gold
        foreach (var kValue in this.PlunderedGoldMineList)
        {
            BattleBuildingInfo kInfo = NetBattleData.Instance.BattleBuildingList.Find(
                (x) => { return x.m_nUniqueKey == kValue.Key; }
            );

            if (kInfo == null || (kInfo != null && kInfo.m_nPlunderableGold == 0))
            {
                continue;
            }

            // A mine at 0 percent HP or below adds its full plunderable gold. A negative rate
            // therefore adds no more than the full amount.
            if (kValue.Value <= 0.0f)
            {
                iTotalGold += kInfo.m_nPlunderableGold;
            }
            else
            {
                iTotalGold += Mathf.FloorToInt(kInfo.m_nPlunderableGold * (100.0f - kValue.Value) * 0.01f);
            }
        }

        // The bonus is computed once and applied after storehouse and mines are summed. For
        // example, 1200 + 125 = 1325 at a bonus of 120 gives 1590. The same factor is reused for
        // crystal and soul.
        int iLevelDiff = NetBattleData.Instance.m_DefenderCityHallLevel - NetBattleData.Instance.m_AttackerCityHallLevel;
        float fBonus = TableManager.GetBalancePlunderBonus(iLevelDiff) * 0.01f;
        iTotalGold = Mathf.FloorToInt(iTotalGold * fBonus);

        // 크리스탈 최종 양
        int iTotalMana = 0;
        //////////////////////////////////////////////////////////////////////////
        // StoreHouse
        {
            int iTotalHPMana = Mathf.FloorToInt(
                NetBattleData.Instance.m_DefenderInfo.m_nUserManaStone *
                    (NetBattleData.Instance.IsNetPvPType() == false || NetBattleData.Instance.IsTutorialAttack() == true ?
                    TableManager.GetBalanceBattleResultCalcTable(BATTLE_RESULT_CALC_TYPE.BRC_PLUNDER_RESOURCE).Value :
                    TableManager.GetPlunderInfoFromEnemyCityHallLevel(NetBattleData.Instance.m_DefenderCityHallLevel).Storage_Mana)
                );

            if (iTotalHPMana > 0)
            {
                if (fStorehouseHPRate.get() <= 0.0f)
                {
                    iTotalMana += iTotalHPMana;
                }
                else
                {
                    iTotalMana += Mathf.FloorToInt(iTotalHPMana * (100.0f - fStorehouseHPRate.get()) * 0.01f);
                }
            }
        }

        //////////////////////////////////////////////////////////////////////////
        // Crystal
        foreach (var kValue in this.PlunderedCrystalMineList)
        {
            BattleBuildingInfo kInfo = NetBattleData.Instance.BattleBuildingList.Find(
                (x) => { return x.m_nUniqueKey == kValue.Key; }
            );

            if (kInfo == null || (kInfo != null && kInfo.m_nPlunderableManaStone == 0))
            {
                continue;
            }

            if (kValue.Value <= 0.0f)
            {
                iTotalMana += kInfo.m_nPlunderableManaStone;
            }
            else
            {
                iTotalMana += Mathf.FloorToInt(kInfo.m_nPlunderableManaStone * (100.0f - kValue.Value) * 0.01f);
            }
        }

        // Crystal gets the same level bonus factor as gold.
        iTotalMana = Mathf.FloorToInt(iTotalMana * fBonus);

        //==============================================================================
        // 영혼 최종 양
        int iTotalSoul = 0;
        //////////////////////////////////////////////////////////////////////////
        // StoreHouse
        {
            int iTotalHPSoul = Mathf.FloorToInt(
                NetBattleData.Instance.m_DefenderInfo.m_nUserSoul *
                    (NetBattleData.Instance.IsNetPvPType() == false || NetBattleData.Instance.IsTutorialAttack() == true ?
                    TableManager.GetBalanceBattleResultCalcTable(BATTLE_RESULT_CALC_TYPE.BRC_PLUNDER_RESOURCE).Value :
                    TableManager.GetPlunderInfoFromEnemyCityHallLevel(NetBattleData.Instance.m_DefenderCityHallLevel).Storage_Soul)
                );

            if (iTotalHPSoul > 0)
            {
                if (fStorehouseHPRate.get() <= 0.0f)
                {
                    iTotalSoul += iTotalHPSoul;
                }
                else
                {
                    iTotalSoul += Mathf.FloorToInt(iTotalHPSoul * (100.0f - fStorehouseHPRate.get()) * 0.01f);
                }
            }
        }

        //////////////////////////////////////////////////////////////////////////
        // Soul
        foreach (var kValue in this.PlunderedSoulMineList)
        {
            BattleBuildingInfo kInfo = NetBattleData.Instance.BattleBuildingList.Find(
                (x) => { return x.m_nUniqueKey == kValue.Key; }
            );

            if (kInfo == null || (kInfo != null && kInfo.m_nPlunderableSoul == 0))
            {
                continue;
            }

            if (kValue.Value <= 0.0f)
            {
                iTotalSoul += kInfo.m_nPlunderableSoul;
            }
            else
            {
                iTotalSoul += Mathf.FloorToInt(kInfo.m_nPlunderableSoul * (100.0f - kValue.Value) * 0.01f);
            }
        }

        iTotalSoul = Mathf.FloorToInt(iTotalSoul * fBonus);


        // The totals are set, not added, so a lower recomputed value animates the label downward
        // without playing the effect.
        SetGold(iTotalGold);
        SetCrystal(iTotalMana);
        SetSoul(iTotalSoul);

        // Refreshes the plunder UI after the new totals are stored in GainGold, GainCrystal and
        // GainSoul.
        NewBattleUI_Plunder.Instance.UpdateData();
    }

    //////////////////////////////////////////////////////////////////////////

    public void SoldierDeath(SoldierUnit kUnit, TeamType eTeam)
    {
        // Kill rewards are credited only in networked PvP battles. Other battle types still see
        // their totals from mine and storehouse damage.
        if (NetBattleData.Instance.IsNetPvPType() == false)
        {
            return;
        }

        if (kUnit == null || kUnit.GetSoldierProduction() == null)
        {
            return;
        }

        // Kill Soldier Count
        if (eTeam == TeamType.Attacker)
        {
            // Only the kill count depends on the team here. Both teams' deaths go on to earn gold
            // and crystal below.
            AttackerSoldierKillCount.add(1);
        }

        //==============================================================================
        int unitAddedGold = 0;
        int unitAddedCrystal = 0;

        int produceGold = kUnit.GetSoldierProduction().ProduceGold;
        int produceManaStone = kUnit.GetSoldierProduction().ProduceManaStone;
        int nUnitLevel = kUnit.Grade;
        // The refinement level comes from the local user's data and picks which production row is
        // used.
        int nRefinementLevel = UserDataManager.Instance.GetSoldierRefinementLevel(kUnit.TableIndex);

        TBL.WD_Soldier.SoldierProduction.Values produceValue = TableManager.GetSoldierProduction(kUnit.TableIndex, nRefinementLevel);

        TBL.WD_Soldier.SoldierLevelGrowth.Values growthValue = TableManager.GetSoldierLevelGrowth(kUnit.TableIndex, kUnit.Level);

        // Gold needs both the growth and production rows to exist. Crystal below needs only the
        // production row.
        if (growthValue != null && produceValue != null)
        {
            // The base is the production value divided by the first table value, cast to int, then
            // doubled. It is then scaled by unit level over the second value. For example, 300 /
            // 10 = 30, times 2 = 60, and 60 * 5 / 10 = 30.
            int nLevelAddedGold = (int)(produceValue.ProduceGold / TableManager.GetBalanceBattleResultCalcTable(BATTLE_RESULT_CALC_TYPE.BRC_SOLDIERDESTROYREWARD_GOLD1).Value) * 2;
            nLevelAddedGold = (int)((float)nLevelAddedGold * (float)kUnit.Level / TableManager.GetBalanceBattleResultCalcTable(BATTLE_RESULT_CALC_TYPE.BRC_SOLDIERDESTROYREWARD_GOLD2).Value);
            unitAddedGold = nLevelAddedGold;

            if (eTeam == TeamType.Defender)
            {
                AddedGoldForKillUnit.add(unitAddedGold);
            }
            else
            {
                AddedGoldForKillUnitForDefender.add(unitAddedGold);
            }
        }

        // The crystal reward is built the same way from ProduceManaStone and the MANA1 and MANA2
        // table values.
        if (produceValue != null)
        {
            int nLevelAddedCrystal = (int)(produceValue.ProduceManaStone / TableManager.GetBalanceBattleResultCalcTable(BATTLE_RESULT_CALC_TYPE.BRC_SOLDIERDESTROYREWARD_MANA1).Value) * 2;
            nLevelAddedCrystal = (int)((float)nLevelAddedCrystal * (float)kUnit.Level / TableManager.GetBalanceBattleResultCalcTable(BATTLE_RESULT_CALC_TYPE.BRC_SOLDIERDESTROYREWARD_MANA2).Value);
            unitAddedCrystal = nLevelAddedCrystal;

            // A unit reported as Defender credits AddedCrystalForKillUnit, and any other team
            // credits the ForDefender counter. The gold branch above splits the same way.
            if (eTeam == TeamType.Defender)
            {
                AddedCrystalForKillUnit.add(unitAddedCrystal);
            }
            else
            {
                AddedCrystalForKillUnitForDefender.add(unitAddedCrystal);
            }
        }

        // Calculate does not read the kill rewards, so this call only refreshes the totals from
        // the current mine and storehouse state.
        Calculate();
    }

    public void HeroDeath(HeroUnit kUnit, TeamType eTeam)
    {
        if (NetBattleData.Instance.IsNetPvPType() == false)
        {
            return;
        }

        if (kUnit == null)
        {
            return;
        }

        // The TableIndex is recorded before any reward is computed, so a kill is logged even
        // though reward lookups follow.
        if (eTeam == TeamType.Attacker)
        {
            AttackerHeroKillList.Add(kUnit.TableIndex);
        }
        else
        {
            DefenderHeroKillList.Add(kUnit.TableIndex);
        }

        //==============================================================================
        int addedGold = 0;
        int addedCrystal = 0;

        int heroLevel = kUnit.Level;
        int unitLevel = kUnit.Grade;

        TBL.WD_Hero.HeroBase.Values characterBaseValue = TableManager.GetHeroBase(kUnit.TableIndex);

        // Both rewards use class * level * (grade + 1) * 100 divided by a table value. For
        // example, class 2, level 10 and grade 1 give 4000, and divided by 50 that is 80.
        addedGold = (int)(characterBaseValue.Class * kUnit.Level * (kUnit.Grade + 1) * 100f /
            TableManager.GetBalanceBattleResultCalcTable(BATTLE_RESULT_CALC_TYPE.BRC_HERODESTROYREWARD_GOLD).Value);

        // A Defender hero credits AddedGoldForKillHero, which GetBaseGoldAmount counts. Any other
        // team credits the ForDefender counter.
        if (eTeam == TeamType.Defender)
        {
            AddedGoldForKillHero.add(addedGold);
        }
        else
        {
            AddedGoldForKillHeroForDefender.add(addedGold);
        }

        addedCrystal = (int)(characterBaseValue.Class * kUnit.Level * (kUnit.Grade + 1) * 100f /
            TableManager.GetBalanceBattleResultCalcTable(BATTLE_RESULT_CALC_TYPE.BRC_HERODESTROYREWARD_MANA).Value);

        if (eTeam == TeamType.Defender)
        {
            AddedCrystalForKillHero.add(addedCrystal);
        }
        else
        {
            AddedCrystalForKillHeroForDefender.add(addedCrystal);
        }
        Calculate();
    }

    /// <summary>
    /// The reward adds two parts: production divided by level * 100, and production divided by 100
    /// times a table value. A building level of 0 makes the first division throw.
    /// </summary>
    public void DestroyBuilding(DefaultBuilding kUnit)
    {
        if (NetBattleData.Instance.IsNetPvPType() == false)
        {
            return;
        }

        if (kUnit == null || kUnit.GetBuildingInfo() == null)
        {
            return;
        }

        // Destroy Building Count
        DefenderBDDestroyCount.add(1);

        //==============================================================================
        int addedGold = kUnit.GetBuildingInfo().ProduceGold / (kUnit.GetBuildingInfo().BuildingLevel * 100);

        // ProduceGold / 100 is integer division before the float multiply. For example, 5000 / 100
        // = 50, times a value of 3 gives 150, and with 5000 / 500 = 10 at level 5 the total is
        // 160.
        int levelAddedGold = (int)(kUnit.GetBuildingInfo().ProduceGold / 100 *
                            (TableManager.GetBalanceBattleResultCalcTable(BATTLE_RESULT_CALC_TYPE.BRC_BUILDINGDESTROYREWARD_GOLD).Value));

        AddedGoldForDestroyBD.add(addedGold + levelAddedGold);
        Calculate();
    }

    /**
    Building Destroy Check
    */

    public void CheckDamageGoldBuilding(int nUniqueKey, float fHPRate)
    {
        // 막사의 경우 '전체 체력'의 50%를 주기 때문에
        // '해당 자원을 생산하는 건물' + '막사'가 동일한 유니크 키를 가질 수 있다.
        // 그래서 겹쳐서 쌓이지 않도록 해줘야 함.
        if (this.PlunderedGoldMineList.ContainsKey(nUniqueKey) == true)
        {
            this.PlunderedGoldMineList[nUniqueKey] = fHPRate;
        }
        else
        {
            this.PlunderedGoldMineList.Add(nUniqueKey, fHPRate);
        }
        // Recomputes at once, so the gold label follows each new HP rate of the mine.
        Calculate();
    }

    public void CheckDamageSoulBuilding(int nUniqueKey, float fHPRate)
    {
        // 막사의 경우 '전체 체력'의 50%를 주기 때문에
        // '해당 자원을 생산하는 건물' + '막사'가 동일한 유니크 키를 가질 수 있다.
        // 그래서 겹쳐서 쌓이지 않도록 해줘야 함.
        if (this.PlunderedSoulMineList.ContainsKey(nUniqueKey) == true)
        {
            this.PlunderedSoulMineList[nUniqueKey] = fHPRate;
        }
        else
        {
            this.PlunderedSoulMineList.Add(nUniqueKey, fHPRate);
        }

        Calculate();
    }

    public void CheckDamageCrystalBuilding(int nUniqueKey, float fHPRate)
    {
        // 막사의 경우 '전체 체력'의 50%를 주기 때문에
        // '해당 자원을 생산하는 건물' + '막사'가 동일한 유니크 키를 가질 수 있다.
        // 그래서 겹쳐서 쌓이지 않도록 해줘야 함.
        if (this.PlunderedCrystalMineList.ContainsKey(nUniqueKey) == true)
        {
            this.PlunderedCrystalMineList[nUniqueKey] = fHPRate;
        }
        else
        {
            this.PlunderedCrystalMineList.Add(nUniqueKey, fHPRate);
        }
        Calculate();
    }

    /// <summary>
    /// Stores only the latest rate for the single storehouse. The storehouse share in Calculate and
    /// the Get*StoreHouse methods is derived from this rate.
    /// </summary>
    public void CheckDamageStorehouse(int nUniqueKey, float fHPRate)
    {
        iStorehouseUniqueKey.set(nUniqueKey);
        fStorehouseHPRate.set(fHPRate);
        Calculate();
    }
}
