/*
 * Builds the hero list from the player's hero list and tracks which item is the base hero. Each
 * item is named with a key whose string order groups heroes by team, then altar, then class. The
 * grid is repositioned and the count label refreshed after every change. A full rebuild keeps the
 * base hero by its DB key, while single adds and deletes change only one item. Selecting an item
 * marks it and hands it to the manage window, and UIOff closes that window.
 */
using UnityEngine;
using System.Text;
using System.Collections.Generic;
using WD_Struct;

/// <summary>
/// The hall of heroes (ViewType.BT_HALLOFHERO): every hero the player has as a list item, sorted by
/// team, altar and class; choosing one makes it the base hero of the hero windows (level up, gems,
/// leader change, mixing), which keep the list in step through AddHeroListItem, DeleteHeroListItem
/// and UpdateHeroList.
/// </summary>
public class HallOfHeroViewController : GameViewController
{
    public GameObject UICamera;
    public GameObject TopParent;
    public UIGrid Grid_HeroList;
    public GameObject Prefab_HeroListItem;
    public UILabel Label_HeroCount;

    public HeroManageAcceptView _HeroManageAcceptView;
    public HeroManageWindowView _HeroManageWindowView;
    public HeroTeamView _HeroTeamView;

    [System.NonSerialized] public HallOfHeroListItemView BaseHeroView;
    /// <summary>
    /// This is the team shown by the team view. It is kept across openings, so reopening shows the
    /// last team chosen.
    /// </summary>
    [System.NonSerialized] public int SelectTeam = 1;
    public List<HallOfHeroListItemView> List_HallOfHeroView = new List<HallOfHeroListItemView>();

    protected override GameObject GetUICamera()
    {
        return UICamera;
    }

    public override void UIOn()
    {
        if (TopParent != null)
            TopParent.SetActive(true);
        BaseInitUSerDataSetting();
        OnBaseMenu(true);
        UpdateHeroList();
        if (_HeroTeamView != null)
            _HeroTeamView.SettingTeam(SelectTeam);
        IsViewing = true;
        SetCameraActive(true);
    }

    public override void UIOff()
    {
        base.UIOff();
        if (_HeroManageWindowView != null)
            _HeroManageWindowView.Close();
        if (TopParent != null)
            TopParent.SetActive(false);
        IsViewing = false;
        SetCameraActive(false);
        OffBaseMenu(true);
    }

    // The town's refresh rebuilds the list while the hall shows (opening it rebuilds it): leaving
    // the town lets the buildings go that the altar marks are read from.
    public override void UpdateViewList()
    {
        if (IsViewing)
            UpdateHeroList();
    }

    public void UpdateHeroList()
    {
        // The base hero's DB key is saved before the items are destroyed and then used to find its
        // new item. It is 0 when there is no base hero.
        long llBase = BaseHeroView != null ? BaseHeroView.HeroInfo.m_nUnitDBKey : 0;
        foreach (HallOfHeroListItemView kView in List_HallOfHeroView)
        {
            if (kView != null)
                Destroy(kView.gameObject);
        }
        List_HallOfHeroView.Clear();
        // This is cleared so the base never points at a destroyed item. If the hero is gone, it
        // stays null.
        BaseHeroView = null;

        if (UserDataManager.Instance.MyHeroList != null)
        {
            foreach (HeroInfo kHero in UserDataManager.Instance.MyHeroList.elementVector)
                MakeHeroItem(kHero);
        }
        BaseHeroView = List_HallOfHeroView.Find(x => x.HeroInfo.m_nUnitDBKey == llBase);
        RepositionList();
    }

    /// <summary>
    /// One list item; its name is the sort key team_altar_class, 9 standing for none.
    /// </summary>
    public void MakeHeroItem(HeroInfo kHero)
    {
        TBL.WD_Hero.HeroBase.Values kBase = TableManager.GetHeroBase(kHero.m_nUnitIndex);
        // A hero with no base table row, or a missing grid or prefab, gets no item and isn't
        // counted.
        if (kBase == null || Grid_HeroList == null || Prefab_HeroListItem == null)
            return;

        GameObject kObj = Instantiate(Prefab_HeroListItem) as GameObject;
        HallOfHeroListItemView kView = kObj.GetComponent<HallOfHeroListItemView>();
        kView.HeroInfo = kHero;

        TBL.WD_Hero.HeroResource.Values kResource = TableManager.GetHeroResource(kHero.m_nUnitIndex);
        if (kResource != null)
            TownMaster.Instance.SetSpriteImage(ref kView.Spr_HeroImg, kResource.SpriteName1, kResource.AtlasName);
        TownMaster.Instance.SetHeroTypeImg(ref kView.Spr_TypeImg, kHero);

        StringBuilder kName = new StringBuilder();
        int iTeam = UserDataManager.Instance.FindHeroTeam(kHero.m_nUnitDBKey);
        // A hero with no team (0) gets 9, which sorts after any single-digit team.
        if (iTeam == 0) { kView.SetNotTeam(); kName.Append("9"); }
        else { kView.SetTeam(kHero.m_nUnitDBKey); kName.Append(iTeam); }

        int iAltar = UserDataManager.Instance.GetAltarNumberByHeroDBKey(kHero.m_nUnitDBKey);
        kName.Append("_");
        if (iAltar == 0) { kView.SetNotAltar(); kName.Append("9"); }
        else { kView.SetAltar(kHero.m_nUnitDBKey); kName.Append(iAltar); }
        // Using 9 - Class puts higher classes first, and the DB key keeps names distinct. Example:
        // team 2, no altar, class 3 and key 1234 give 2_9_6_1234.
        kName.Append("_").Append(9 - kBase.Class).Append("_").Append(kHero.m_nUnitDBKey);
        kObj.name = kName.ToString();

        kView.Label_Name.text = TableManager.GetHeroName(kHero.m_nUnitIndex);
        kView.Label_TypeName.text = TableManager.GetHeroTypeName(kHero.m_nUnitIndex);
        kView.Label_LV.text = kHero.m_byLevel.ToString();
        // The grade label shows "+n" only for a transcended hero, and otherwise shows nothing.
        kView.Label_Grade.text = kHero.m_byTranscendenceLevel > 0 ? "+" + kHero.m_byTranscendenceLevel : string.Empty;
        kView.Label_Class.text = TownMaster.Instance.ChangeGradeToStarNoBlank(kBase.Class, kBase.MaxClass);
        if (UserDataManager.Instance.IsLeaderCheck(kHero.m_nUnitDBKey))
            kView.SetCommander();
        else
            kView.SetNotCommander();
        kView.SettingTiredTime(kHero, gameObject);

        // The button calls SelectHero on this controller and passes the button's object.
        kView.Msg_SelectHero.target = gameObject;
        kView.Msg_SelectHero.functionName = "SelectHero";

        kObj.transform.parent = Grid_HeroList.transform;
        kObj.transform.localPosition = Vector3.zero;
        kObj.transform.localScale = Vector3.one;
        List_HallOfHeroView.Add(kView);
    }

    public void AddHeroListItem(HeroInfo kHero)
    {
        MakeHeroItem(kHero);
        RepositionList();
    }

    public void DeleteHeroListItem(long llUnitDBKey)
    {
        // The loop walks backward so RemoveAt doesn't skip the next item. Every item with the key
        // is removed, and the base hero is cleared if it was one of them.
        for (int i = List_HallOfHeroView.Count - 1; i >= 0; --i)
        {
            if (List_HallOfHeroView[i].HeroInfo.m_nUnitDBKey != llUnitDBKey)
                continue;
            if (BaseHeroView == List_HallOfHeroView[i])
                BaseHeroView = null;
            Destroy(List_HallOfHeroView[i].gameObject);
            List_HallOfHeroView.RemoveAt(i);
        }
        RepositionList();
    }

    void RepositionList()
    {
        // The count label counts items, so heroes skipped for a missing table row aren't included.
        if (Label_HeroCount != null)
            Label_HeroCount.text = List_HallOfHeroView.Count.ToString();
        if (Grid_HeroList != null)
        {
            Grid_HeroList.repositionNow = true;
            Grid_HeroList.Reposition();
        }
    }

    /// <summary>
    /// A list item's button: the hero becomes the base hero and its window opens.
    /// </summary>
    public void SelectHero(GameObject kButton)
    {
        // The item view is looked up from the clicked button, and a button outside any item does
        // nothing.
        HallOfHeroListItemView kView = GameCore.Utility.FindInParents<HallOfHeroListItemView>(kButton);
        if (kView == null)
            return;

        // The old base item is unmarked before the new one is marked, so only one item shows as
        // selected.
        if (BaseHeroView != null)
            BaseHeroView.OffSelect();
        BaseHeroView = kView;
        kView.OnSelect();
        if (_HeroManageWindowView != null)
            _HeroManageWindowView.SettingHeroManageWindow(kView);
    }

    public void OnClickTeam(int iTeam)
    {
        SelectTeam = iTeam;
        if (_HeroTeamView != null)
            _HeroTeamView.SettingTeam(iTeam);
    }
}
