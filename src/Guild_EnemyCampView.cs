/*
 * Draws a guild war camp map from a list of stage infos and keeps it updated. Both entry points
 * fill the per-stage widgets through SettingCamp, which maps stage index n to array slot n - 1.
 * The own-war entry clears IsOtherGuildCamp and the other-camp entry sets it, and
 * SettingEnemyCampDetail reads that flag to keep the attack button off. Later calls change one
 * stage's battle marker or the totals without rebuilding the map. Destroy rates are printed with
 * at most one decimal and averaged with equal weight per stage.
 */
using UnityEngine;
using WD_GuildStruct;

/// <summary>
/// The guild war camp map: one button per stage (ButtonObjectController.BtnIndex = stage index),
/// each showing its destroy rate, rank and whether a battle is running on it, plus the stage detail
/// panel with the attack button. The same view shows the other guild's camp, read-only.
/// </summary>
public class Guild_EnemyCampView : MonoBehaviour
{
    // Per stage, index = stage index - 1.
    public ButtonObjectController[] Btn_Camps;
    public UILabel[] Label_CampDestroyRates;
    public UILabel[] Label_CampRanks;
    public GameObject[] Obj_CampBattleIngs;

    public UILabel Label_GuildName;
    public UILabel Label_TotalBattlePoint;
    public UILabel Label_TotalDestroyRate;

    // Stage detail.
    public UILabel Label_DetailStageName;
    public UILabel Label_DetailSubStageName;
    public UILabel Label_DetailDestroyRate;
    public UILabel Label_DetailRank;
    public UILabel Label_DetailHonor;
    public UILabel Label_DetailGold;
    public UILabel Label_DetailMana;
    public UILabel Label_DetailSoul;
    public GameObject Obj_DetailBattleIng;
    public UIImageButton Btn_DetailAttack;

    public GameObject Obj_OtherGuildDetail;
    public GameObject Obj_Statistics;
    public UILabel Label_StatisticsBattlePoint;
    public UILabel Label_StatisticsDestroyRate;

    // True while the other guild's camp is shown: its stages are not attackable.
    public bool IsOtherGuildCamp = false;
    /// <summary>
    /// This is the stage shown in the detail panel. ChangeGuildBattleIngIcon compares against it to
    /// update the detail marker as well.
    /// </summary>
    public int DetailStageIndex = 0;

    public void SettingMyEnemyCamp(GuildBattleInfo _Info, GuildBattleStageInfoList _StageList)
    {
        IsOtherGuildCamp = false;
        // The own-war view names the target guild and shows the total from _Info.m_nTotPoint. Its
        // averaged rate comes from GuildManager's stage list rather than from _StageList.
        if (Label_GuildName != null) Label_GuildName.text = _Info.m_szTargetGuildName;
        SettingCamp(_StageList);
        ChangeGuildBattlePointAndDestroyRate(_Info.m_nTotPoint);
        if (Obj_OtherGuildDetail != null) Obj_OtherGuildDetail.SetActive(false);
    }

    public void SettingOtherEnemyCamp(GuildBattleInfo _Info, GuildBattleStageInfoList _StageList)
    {
        IsOtherGuildCamp = true;
        // The other-camp view shows the own guild's name and the target total, and it averages the
        // passed list itself.
        if (Label_GuildName != null) Label_GuildName.text = GuildManager.Instance.MyGuildDetailInfo.m_szName;
        SettingCamp(_StageList);
        if (Label_TotalBattlePoint != null) Label_TotalBattlePoint.text = TownMaster.Instance.NumberFormatConverter(_Info.m_nTargetTotPoint);
        if (Label_TotalDestroyRate != null) Label_TotalDestroyRate.text = string.Format("{0:0.#}%", AverageDestroyRate(_StageList));
    }

    private void SettingCamp(GuildBattleStageInfoList _StageList)
    {
        // A null list leaves every stage widget as it was.
        if (_StageList == null) return;

        foreach (GuildBattleStageInfo kStage in _StageList.elementVector)
        {
            // Stage index 1 goes in slot 0. A stage whose slot falls outside an array, or hits a
            // null entry, is skipped for that array only, so shorter arrays don't throw.
            int Slot = kStage.m_nStageIndex - 1;

            if (Btn_Camps != null && Slot >= 0 && Slot < Btn_Camps.Length && Btn_Camps[Slot] != null)
                Btn_Camps[Slot].BtnIndex = kStage.m_nStageIndex;
            SetLabel(Label_CampDestroyRates, Slot, string.Format("{0:0.#}%", kStage.m_fDestroyRate));
            SetLabel(Label_CampRanks, Slot, kStage.m_szRankString);
            SetBattleIng(Slot, kStage.m_bIsBattle != 0);
        }
    }

    public void SettingEnemyCampDetail(int StageIndex, GuildBattleStageInfoList _StageList)
    {
        DetailStageIndex = StageIndex;

        // Names and drop rewards come from the stage table. With no row, those labels keep their
        // earlier text.
        TBL.WD_GuildBattle.GuildStage.Values kTable = TableManager.GetGuildWarStageInfo(StageIndex);
        if (kTable != null)
        {
            if (Label_DetailStageName != null) Label_DetailStageName.text = TableManager.GetETCString(kTable.StageName);
            if (Label_DetailSubStageName != null) Label_DetailSubStageName.text = TableManager.GetETCString(kTable.SubStageName);
            if (Label_DetailHonor != null) Label_DetailHonor.text = TownMaster.Instance.NumberFormatConverter(kTable.Drop_Honor);
            if (Label_DetailGold != null) Label_DetailGold.text = TownMaster.Instance.NumberFormatConverter(kTable.Drop_Gold);
            if (Label_DetailMana != null) Label_DetailMana.text = TownMaster.Instance.NumberFormatConverter(kTable.Drop_Manastone);
            if (Label_DetailSoul != null) Label_DetailSoul.text = TownMaster.Instance.NumberFormatConverter(kTable.Drop_Soul);
        }

        bool IsBattle = false;
        if (_StageList != null)
        {
            // Live state comes from the stage list. A missing stage leaves IsBattle false, and the
            // destroy rate and rank labels keep their old text.
            GuildBattleStageInfo kStage = _StageList.elementVector.Find(x => x.m_nStageIndex == StageIndex);
            if (kStage != null)
            {
                IsBattle = kStage.m_bIsBattle != 0;
                if (Label_DetailDestroyRate != null) Label_DetailDestroyRate.text = string.Format("{0:0.#}%", kStage.m_fDestroyRate);
                if (Label_DetailRank != null) Label_DetailRank.text = kStage.m_szRankString;
                // The whole map is redrawn from the same list so that it agrees with the detail
                // panel.
                SettingCamp(_StageList);
            }
        }

        if (Obj_DetailBattleIng != null) Obj_DetailBattleIng.SetActive(IsBattle);
        // Attack is allowed only on an own-war stage with no battle running. For example, an idle
        // stage on the other guild's camp still gets a disabled button.
        ControlCampDetailAttackBtn(!IsBattle && !IsOtherGuildCamp);
    }

    public void ControlCampDetailAttackBtn(bool IsEnable)
    {
        if (Btn_DetailAttack != null) Btn_DetailAttack.isEnabled = IsEnable;
    }

    public void ChangeGuildBattleIngIcon(int StageIndex, bool IsBattle)
    {
        // This takes a stage index, not a slot; SetBattleIng ignores indices that have no slot.
        SetBattleIng(StageIndex - 1, IsBattle);

        if (DetailStageIndex == StageIndex && Obj_DetailBattleIng != null)
            Obj_DetailBattleIng.SetActive(IsBattle);
    }

    /// <summary>
    /// Shows the guild's battle point and its destroy rate averaged over the stages it knows.
    /// </summary>
    public void ChangeGuildBattlePointAndDestroyRate(int TotalBattlePoint)
    {
        if (Label_TotalBattlePoint != null) Label_TotalBattlePoint.text = TownMaster.Instance.NumberFormatConverter(TotalBattlePoint);
        // Example: stage rates 40, 60 and 0 average to 33.333…, which is shown as 33.3%.
        if (Label_TotalDestroyRate != null) Label_TotalDestroyRate.text = string.Format("{0:0.#}%", AverageDestroyRate(GuildManager.Instance.GuildBattleStageInfoList));
        // The statistics panel reuses the formatted total when that label exists, and otherwise
        // shows the raw number.
        if (Label_StatisticsBattlePoint != null) Label_StatisticsBattlePoint.text = Label_TotalBattlePoint != null ? Label_TotalBattlePoint.text : TotalBattlePoint.ToString();
    }

    public void OpenOtherGuildDetailInfo()
    {
        if (Obj_OtherGuildDetail != null) Obj_OtherGuildDetail.SetActive(true);
    }

    public void CloseOtherGuildDetailInfo()
    {
        if (Obj_OtherGuildDetail != null) Obj_OtherGuildDetail.SetActive(false);
    }

    public void OpenStatisticsMenu()
    {
        if (Obj_Statistics == null) return;

        Obj_Statistics.SetActive(true);
        // Opening reads the current war info and stage list again, so the panel shows fresh values
        // every time it opens.
        if (Label_StatisticsBattlePoint != null) Label_StatisticsBattlePoint.text = TownMaster.Instance.NumberFormatConverter(GuildManager.Instance.NowGuilWarInfo.m_nTotPoint);
        if (Label_StatisticsDestroyRate != null) Label_StatisticsDestroyRate.text = string.Format("{0:0.#}%", AverageDestroyRate(GuildManager.Instance.GuildBattleStageInfoList));
    }

    public void CloseStatisticsMenu()
    {
        if (Obj_Statistics != null) Obj_Statistics.SetActive(false);
    }

    private static float AverageDestroyRate(GuildBattleStageInfoList _StageList)
    {
        // An empty or null list yields 0, so the division below never runs with a zero count.
        if (_StageList == null || _StageList.elementVector.Count == 0) return 0f;

        float Sum = 0f;
        foreach (GuildBattleStageInfo kStage in _StageList.elementVector)
            Sum += kStage.m_fDestroyRate;
        return Sum / _StageList.elementVector.Count;
    }

    private void SetBattleIng(int Slot, bool IsBattle)
    {
        // These are the same bounds and null checks as in SetLabel, so a stage without its marker
        // is ignored.
        if (Obj_CampBattleIngs != null && Slot >= 0 && Slot < Obj_CampBattleIngs.Length && Obj_CampBattleIngs[Slot] != null)
            Obj_CampBattleIngs[Slot].SetActive(IsBattle);
    }

    private static void SetLabel(UILabel[] Labels, int Slot, string Text)
    {
        if (Labels != null && Slot >= 0 && Slot < Labels.Length && Labels[Slot] != null)
            Labels[Slot].text = Text;
    }
}
