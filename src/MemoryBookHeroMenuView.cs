/*
 * Builds a grid of hero book entries for one category from the hero table. Each shown hero is
 * marked as got or at max level from the user's achievement list, and hidden heroes are drawn with
 * a covered view. Init and the category tabs both go through SettingHeroList, which clears and
 * rebuilds List_HeroView. Choosing an entry opens the select view with that entry's hero data.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The hero book list: the heroes of one book category (tab buttons carry the category in
/// ButtonObjectController.BtnIndex), got heroes in full, hidden ones covered. Picking a hero opens
/// its page in MemoryBookHeroSelectView.
/// </summary>
public class MemoryBookHeroMenuView : MonoBehaviour
{
    public GameObject Obj_HeroListPrefab;
    public UIGrid Grid_HeroList;
    public MemoryBookHeroSelectView _MemoryBookHeroSelectView;

    public WD_Define.HEROBOOK_CATEGORY SelectCategory = WD_Define.HEROBOOK_CATEGORY.HBC_ADVENTURER;
    public List<MemoryBookHeroListItemView> List_HeroView = new List<MemoryBookHeroListItemView>();

    public void Init()
    {
        // Any open hero page is closed first, so the list starts with no page over it.
        if (_MemoryBookHeroSelectView != null)
            _MemoryBookHeroSelectView.Close();

        SettingHeroList(SelectCategory);
    }

    public void Open()
    {
        gameObject.SetActive(true);
    }

    public void Close()
    {
        if (_MemoryBookHeroSelectView != null)
            _MemoryBookHeroSelectView.Close();

        gameObject.SetActive(false);
    }

    public void ClearHeroList()
    {
        foreach (MemoryBookHeroListItemView kView in List_HeroView)
        {
            // Null entries are skipped, and the list itself is always emptied so it starts
            // matching the grid again.
            if (kView != null) Destroy(kView.gameObject);
        }
        List_HeroView.Clear();
    }

    public void SelectCategoryTab(GameObject Btn)
    {
        ButtonObjectController BtnObjCtrl = Btn.GetComponent<ButtonObjectController>();
        if (BtnObjCtrl == null) return;

        // The tab's BtnIndex is cast straight to the category enum, so tab indices must match the
        // enum's values.
        WD_Define.HEROBOOK_CATEGORY Category = (WD_Define.HEROBOOK_CATEGORY)BtnObjCtrl.BtnIndex;
        // The tab already shown is not rebuilt.
        if (Category == SelectCategory && List_HeroView.Count > 0) return;

        SettingHeroList(Category);
    }

    public void SettingHeroList(WD_Define.HEROBOOK_CATEGORY Category)
    {
        // The category is stored before the rebuild so SelectCategoryTab can recognise the shown
        // tab on later clicks.
        SelectCategory = Category;
        ClearHeroList();

        foreach (TBL.WD_Hero.HeroBase.Values kHeroBase in TBL.WD_Hero.HeroBase.list)
        {
            // Table rows hold the category as text, so the enum name is compared, e.g.
            // "HBC_ADVENTURER".
            if (kHeroBase.HeroBookCategory != Category.ToString()) continue;

            GameObject tempItem = Instantiate(Obj_HeroListPrefab, Vector3.zero, Quaternion.identity) as GameObject;
            MemoryBookHeroListItemView kView = tempItem.GetComponent<MemoryBookHeroListItemView>();

            // Shown heroes sort ahead of hidden ones ("0"/"1" prefix), then by index and class.
            if (kHeroBase.HeroBookHide == 0)
            {
                kView.SettingView(kHeroBase, gameObject);
                if (UserDataManager.Instance.CheckHaveMyHeroAchievementList(kHeroBase.HeroIndex))
                    kView.SetIsGot();
                if (UserDataManager.Instance.CheckMaxLevelMyHeroAchievementList(kHeroBase.HeroIndex))
                    kView.SetMaxLevel();
                // Example: shown hero 12 of class 3 is named "012_3"; if hidden it would be
                // "112_3".
                tempItem.name = "0" + kHeroBase.HeroIndex + "_" + kHeroBase.Class;
            }
            else
            {
                kView.SettingHideView(kHeroBase, gameObject);
                tempItem.name = "1" + kHeroBase.HeroIndex + "_" + kHeroBase.Class;
            }

            tempItem.transform.parent = Grid_HeroList.transform;
            tempItem.transform.localPosition = Vector3.zero;
            tempItem.transform.localScale = Vector3.one;
            // A UIPanel on the prefab root is removed so the item is drawn by the panel above it
            // in the grid.
            if (tempItem.GetComponent<UIPanel>() != null)
                Destroy(tempItem.GetComponent<UIPanel>());

            List_HeroView.Add(kView);
        }

        // Reposition lays out the new children at once instead of waiting for the grid's next
        // update.
        Grid_HeroList.repositionNow = true;
        Grid_HeroList.Reposition();
    }

    private void SelectHero(GameObject Btn)
    {
        // The clicked button is a child of the list item, so the item view is looked up on its
        // parent.
        MemoryBookHeroListItemView kView = Btn.transform.parent.GetComponent<MemoryBookHeroListItemView>();
        if (kView == null || _MemoryBookHeroSelectView == null) return;

        _MemoryBookHeroSelectView.Open();
        _MemoryBookHeroSelectView.SettingHero(kView.HeroBaseData);
    }
}
