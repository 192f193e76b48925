/*
 * Builds the guild class list from the class table, one prefab row per record. Each row shows the
 * class image and its lower GP bound. Its background is colored by comparing the class with the
 * player's own guild grade. Rows are named by an inverted, zero-padded index, and the grid is
 * repositioned at the end.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using TBL;

public class Guild_ClassListView : MonoBehaviour
{
    public UIGrid Grid_ClassList;
    public GameObject Prefab_ClassListItem;
    public GameObject Prefab_SkillItem;

    public Color Color_High;
    public Color Color_Now;
    public Color Color_Low;

    public List<Guild_GuildClassListItemView> GuildClassViewList = new List<Guild_GuildClassListItemView>();

    /// <summary>
    /// Unity defers Destroy to the end of the frame, so childCount stays the same while the loop
    /// runs and every child is visited.
    /// </summary>
    public void DeleteList(UIGrid ListGrid)
    {
        if (ListGrid != null)
        {
            Transform[] child = new Transform[ListGrid.transform.childCount];

            for (int i = 0; i < ListGrid.transform.childCount; ++i)
            {
                child[i] = ListGrid.transform.GetChild(i);
                Destroy(child[i].gameObject);
            }
        }
    }

    public void SettingGuildClassList()
    {
        DeleteList(Grid_ClassList);
        // Clears the view list together with the grid so both describe the same rows.
        GuildClassViewList.Clear();

        foreach (TBL.WD_GuildClass.GuildClassInfo.Values Record in TBL.WD_GuildClass.GuildClassInfo.list)
        {
            GameObject Obj = (GameObject)Instantiate(Prefab_ClassListItem, new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity);
            Guild_GuildClassListItemView GuildClassItemView = Obj.GetComponent<Guild_GuildClassListItemView>();

            TownMaster.Instance.SetGuildClassImage(ref GuildClassItemView.Spr_ClassBase, ref GuildClassItemView.Spr_ClassTier, Record.GuildClassIndex);

            GuildClassItemView.Label_Gp.text = TableManager.GetGuildClassGP(Record.GuildClassIndex).LowerGP.ToString();

            SettingGuildSkillList(Record.GuildClassIndex, GuildClassItemView.Grid_SkillList);

            // The player's guild grade equal to this class gives Color_Now. A lower class index
            // gives Color_Low, and a higher one gives Color_High.
            if (Record.GuildClassIndex == GuildManager.Instance.MyGuildDetailInfo.m_nCurrentGrade)
            {
                GuildClassItemView.Spr_BG.color = Color_Now;
            }
            else if (Record.GuildClassIndex < GuildManager.Instance.MyGuildDetailInfo.m_nCurrentGrade)
            {
                GuildClassItemView.Spr_BG.color = Color_Low;
            }
            else
            {
                GuildClassItemView.Spr_BG.color = Color_High;
            }

            String GuildClassViewListIndex = "00000000";
            // The index is inverted and padded to eight digits. Index 3 gives 9997, named
            // "00009997". A higher class therefore gets a smaller name and comes first when sorted
            // by name.
            Int32 NameSeq = 10000 - Record.GuildClassIndex;
            NameSeq.ToString(GuildClassViewListIndex);
            Obj.name = NameSeq.ToString(GuildClassViewListIndex);
            Obj.transform.parent = Grid_ClassList.transform;
            Obj.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
            Obj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            if (Obj.GetComponent<UIPanel>() != null)
            {
                Destroy(Obj.GetComponent<UIPanel>());
            }

            GuildClassViewList.Add(GuildClassItemView);
        }
        // Sets the deferred flag and also repositions immediately.
        Grid_ClassList.repositionNow = true;
        Grid_ClassList.Reposition();
    }

    private void SettingGuildSkillList(Int16 ClassIndex, UIGrid ParentGrid)
    {
    }
}
