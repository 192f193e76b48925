/*
 * Builds a guild emblem editor and sends the chosen emblem to the server. Four selectable lists
 * (background, mark, frame, nation) are filled from table rows into UI grids, and the guild's
 * current emblem is decoded and preselected in them. Clicks or a random pick then update the
 * preview sprites, the four Emblem_* bytes and IsEmptyNation. A confirmation window leads to
 * DoEditEmblem, which packs the bytes into one int and sends it. On success the reply handler
 * stores the new emblem and currency totals, copies the preview into the guild info view, opens a
 * result view and registers back-button messages to close each window.
 */
using System.Collections.Generic;
using UnityEngine;
using TBL;
using WD_ProtocolGuild;
using WD_GuildStruct;
using ReaL;

public class Guild_EmblemEditView : MonoBehaviour
{
    /// <summary>
    /// Chosen background index. It starts at 1 and is overwritten by LoadNowEmblem, AutoEmblemMake
    /// and SelectEmblemBtn. DoEditEmblem packs it with the other three bytes, so it must hold a
    /// table auto-index that fits in a byte.
    /// </summary>
    public byte Emblem_BG = 1;
    public byte Emblem_Mark = 1;
    public byte Emblem_Frame = 1;
    /// <summary>
    /// Chosen nation index. Index 0 matches the empty-nation item that SettingEmblemNationList
    /// always adds first.
    /// </summary>
    public byte Emblem_Nation = 1;

    public UILabel Label_GuildName;

    /// <summary>
    /// Packed emblem value from GuildFunctions.EmblemDataToInt. LoadNowEmblem writes it, and
    /// DoEditEmblem recomputes it from the four bytes just before sending, so a stale value here is
    /// never sent.
    /// </summary>
    public int EmblemTotalIndex;

    /// <summary>
    /// True when the selected nation item is the empty entry. It decides which layer is visible:
    /// with no nation, background, mark and frame are shown; with a nation, only the nation sprite
    /// is shown. Only the nation-matching branches of LoadNowEmblem, AutoEmblemMake and
    /// SelectEmblemBtn change it.
    /// </summary>
    public bool IsEmptyNation;

    /// <summary>
    /// Preview sprites. They get the atlas and sprite of the selected list items, and the reply
    /// handler later copies them into the guild info view.
    /// </summary>
    public UISprite Spr_Emblem_BG;
    public UISprite Spr_Emblem_Mark;
    public UISprite Spr_Emblem_Frame;
    public UISprite Spr_Emblem_Nation;

    /// <summary>
    /// Every list item is cloned from this prefab. It must carry Guild_EmblemListItemView, because
    /// each builder uses that component right after GetComponent with no null check.
    /// </summary>
    public GameObject Emblem_Prefab;

    public UIGrid Grid_Emblem_BG;
    public UIGrid Grid_Emblem_Mark;
    public UIGrid Grid_Emblem_Frame;
    public UIGrid Grid_Emblem_Nation;

    /// <summary>
    /// Confirmation window opened by EditEmblemClear and closed by CloseEmblemOkWindow or after a
    /// successful reply.
    /// </summary>
    public GameObject Obj_EditEmblemWindow;

    /// <summary>
    /// Confirmation-window copies of the preview sprites. EditEmblemClear refreshes them each time
    /// the window opens.
    /// </summary>
    public UISprite Spr_EditEmblemWindow_BG;
    public UISprite Spr_EditEmblemWindow_Mark;
    public UISprite Spr_EditEmblemWindow_Frame;
    public UISprite Spr_EditEmblemWindow_Nation;

    /// <summary>
    /// Result view opened after the server accepts the change. CloseEmblemEditClearWindow closes
    /// it.
    /// </summary>
    public GuildEmblemEditClearView _GuildEmblemEditClearView;

    /// <summary>
    /// Each list mirrors the children of its grid, one entry per table row. Selection code matches
    /// entries by Index, not by list position.
    /// </summary>
    private List<Guild_EmblemListItemView> List_Emblem_BG = new List<Guild_EmblemListItemView>();
    private List<Guild_EmblemListItemView> List_Emblem_Mark = new List<Guild_EmblemListItemView>();
    private List<Guild_EmblemListItemView> List_Emblem_Frame = new List<Guild_EmblemListItemView>();
    private List<Guild_EmblemListItemView> List_Emblem_Nation = new List<Guild_EmblemListItemView>();

    /// <summary>
    /// Objects hidden when the server accepts the change and shown again by
    /// CloseEmblemEditClearWindow.
    /// </summary>
    public List<GameObject> EffectOffObj = new List<GameObject>();

    void Awake()
    {
        // Both popups start hidden, so the editor first appears with only the lists and preview.
        CloseEmblemOkWindow();

        if (_GuildEmblemEditClearView != null)
        {
            _GuildEmblemEditClearView.Close();
        }
    }

    void Update()
    {
        // Grids are laid out only while the guild view is showing. Repositioning every frame picks
        // up children added by the list builders and removes destroyed ones once Unity's deferred
        // Destroy has taken effect.
        if (!TownMaster.Instance._GuildViewController.IsViewing)
            return;

        if (Grid_Emblem_BG != null)
            Grid_Emblem_BG.Reposition();

        if (Grid_Emblem_Mark != null)
            Grid_Emblem_Mark.Reposition();

        if (Grid_Emblem_Frame != null)
            Grid_Emblem_Frame.Reposition();

        if (Grid_Emblem_Nation != null)
            Grid_Emblem_Nation.Reposition();
    }

    /// <summary>
    /// The four lists must be built before LoadNowEmblem, because it selects items by searching
    /// them. Each builder preselects index 1 (nation preselects the empty item), and LoadNowEmblem
    /// then replaces that selection with the guild's saved emblem.
    /// </summary>
    public void SettingEmblemWindow()
    {
        Label_GuildName.text = GuildManager.Instance.MyGuildDetailInfo.m_szName;

        SettingEmblemBGList();
        SettingEmblemFrameList();
        SettingEmblemMarkList();
        SettingEmblemNationList();

        LoadNowEmblem();
    }

    /// <summary>
    /// Decodes the guild's stored emblem int into four bytes, copies them into the Emblem_* fields
    /// and selects the matching item in each list. If no item has a matching Index, that list ends
    /// with nothing selected and its preview sprite keeps its old image.
    /// </summary>
    public void LoadNowEmblem()
    {
        EmblemData NowData = GuildFunctions.IntToEmblemData(GuildManager.Instance.MyGuildDetailInfo.m_nEmblem);

        byte _Emblem_BG = NowData.byBGIndex;
        byte _Emblem_Mark = NowData.byLogoIndex;
        byte _Emblem_Frame = NowData.byOutlineIndex;
        byte _Emblem_Nation = NowData.byNationIndex;

        Emblem_BG = _Emblem_BG;
        Emblem_Mark = _Emblem_Mark;
        Emblem_Frame = _Emblem_Frame;
        Emblem_Nation = _Emblem_Nation;

        foreach (Guild_EmblemListItemView EmblemItem in List_Emblem_BG)
        {
            if (EmblemItem.Index == _Emblem_BG)
            {
                EmblemItem.Selected();
                Spr_Emblem_BG.atlas = EmblemItem.Spr_Img.atlas;
                Spr_Emblem_BG.spriteName = EmblemItem.Spr_Img.spriteName;
            }
            else
            {
                EmblemItem.DisSelected();
            }
        }

        foreach (Guild_EmblemListItemView EmblemItem in List_Emblem_Mark)
        {
            if (EmblemItem.Index == _Emblem_Mark)
            {
                EmblemItem.Selected();
                Spr_Emblem_Mark.atlas = EmblemItem.Spr_Img.atlas;
                Spr_Emblem_Mark.spriteName = EmblemItem.Spr_Img.spriteName;
            }
            else
            {
                EmblemItem.DisSelected();
            }
        }

        foreach (Guild_EmblemListItemView EmblemItem in List_Emblem_Frame)
        {
            if (EmblemItem.Index == _Emblem_Frame)
            {
                EmblemItem.Selected();
                Spr_Emblem_Frame.atlas = EmblemItem.Spr_Img.atlas;
                Spr_Emblem_Frame.spriteName = EmblemItem.Spr_Img.spriteName;
            }
            else
            {
                EmblemItem.DisSelected();
            }
        }

        // IsEmptyNation changes only when a nation item matches. If none matches, it keeps its
        // value from the last selection.
        foreach (Guild_EmblemListItemView EmblemItem in List_Emblem_Nation)
        {
            if (EmblemItem.Index == _Emblem_Nation)
            {
                EmblemItem.Selected();
                Spr_Emblem_Nation.atlas = EmblemItem.Spr_Img.atlas;
                Spr_Emblem_Nation.spriteName = EmblemItem.Spr_Img.spriteName;

                if (EmblemItem.IsEmptyNation)
                {
                    IsEmptyNation = true;
                }
                else
                {
                    IsEmptyNation = false;
                }
            }
            else
            {
                EmblemItem.DisSelected();
            }
        }

        // Example: a stored nation byte of 0 matches the empty item, so IsEmptyNation is true and
        // the three layered sprites show while the nation sprite hides. Any matched flag row does
        // the reverse.
        if (IsEmptyNation)
        {
            Spr_Emblem_BG.gameObject.SetActive(true);
            Spr_Emblem_Frame.gameObject.SetActive(true);
            Spr_Emblem_Mark.gameObject.SetActive(true);
            Spr_Emblem_Nation.gameObject.SetActive(false);
        }
        else
        {
            Spr_Emblem_BG.gameObject.SetActive(false);
            Spr_Emblem_Frame.gameObject.SetActive(false);
            Spr_Emblem_Mark.gameObject.SetActive(false);
            Spr_Emblem_Nation.gameObject.SetActive(true);
        }

        // Re-encodes the decoded bytes, so EmblemTotalIndex reflects what was just loaded.
        EmblemTotalIndex = GuildFunctions.EmblemDataToInt(new EmblemData(_Emblem_BG, _Emblem_Mark, _Emblem_Frame, _Emblem_Nation));
    }

    /// <summary>
    /// Picks a random emblem. Unity's integer Random.Range excludes its upper bound, so Range(1,
    /// Count+1) yields 1 to Count. For example, with 6 background rows the result is 1 to 6. A pick
    /// only finds an item when the table auto-indexes cover that same range.
    /// </summary>
    public void AutoEmblemMake()
    {
        byte _Emblem_BG = (byte)Random.Range(1, List_Emblem_BG.Count+1);
        byte _Emblem_Mark = (byte)Random.Range(1, List_Emblem_Mark.Count+1);
        byte _Emblem_Frame = (byte)Random.Range(1, List_Emblem_Frame.Count+1);
        // Nation is fixed at 0, so a random emblem always selects the empty-nation item, which
        // sets IsEmptyNation and shows the layered background, mark and frame.
        byte _Emblem_Nation = 0;


        foreach (Guild_EmblemListItemView EmblemItem in List_Emblem_BG)
        {
            if (EmblemItem.Index == _Emblem_BG)
            {
                EmblemItem.Selected();
                Spr_Emblem_BG.atlas = EmblemItem.Spr_Img.atlas;
                Spr_Emblem_BG.spriteName = EmblemItem.Spr_Img.spriteName;
            }
            else
            {
                EmblemItem.DisSelected();
            }
        }

        foreach (Guild_EmblemListItemView EmblemItem in List_Emblem_Mark)
        {
            if (EmblemItem.Index == _Emblem_Mark)
            {
                EmblemItem.Selected();
                Spr_Emblem_Mark.atlas = EmblemItem.Spr_Img.atlas;
                Spr_Emblem_Mark.spriteName = EmblemItem.Spr_Img.spriteName;
            }
            else
            {
                EmblemItem.DisSelected();
            }
        }

        foreach (Guild_EmblemListItemView EmblemItem in List_Emblem_Frame)
        {
            if (EmblemItem.Index == _Emblem_Frame)
            {
                EmblemItem.Selected();
                Spr_Emblem_Frame.atlas = EmblemItem.Spr_Img.atlas;
                Spr_Emblem_Frame.spriteName = EmblemItem.Spr_Img.spriteName;
            }
            else
            {
                EmblemItem.DisSelected();
            }
        }

        foreach (Guild_EmblemListItemView EmblemItem in List_Emblem_Nation)
        {
            if (EmblemItem.Index == _Emblem_Nation)
            {
                EmblemItem.Selected();
                Spr_Emblem_Nation.atlas = EmblemItem.Spr_Img.atlas;
                Spr_Emblem_Nation.spriteName = EmblemItem.Spr_Img.spriteName;

                if (EmblemItem.IsEmptyNation)
                {
                    IsEmptyNation = true;
                }
                else
                {
                    IsEmptyNation = false;
                }
            }
            else
            {
                EmblemItem.DisSelected();
            }
        }

        if (IsEmptyNation)
        {
            Spr_Emblem_BG.gameObject.SetActive(true);
            Spr_Emblem_Frame.gameObject.SetActive(true);
            Spr_Emblem_Mark.gameObject.SetActive(true);
            Spr_Emblem_Nation.gameObject.SetActive(false);
        }
        else
        {
            Spr_Emblem_BG.gameObject.SetActive(false);
            Spr_Emblem_Frame.gameObject.SetActive(false);
            Spr_Emblem_Mark.gameObject.SetActive(false);
            Spr_Emblem_Nation.gameObject.SetActive(true);
        }

        // The fields are written after the UI update. EmblemTotalIndex is not touched here;
        // DoEditEmblem recomputes it before sending.
        Emblem_BG = _Emblem_BG;
        Emblem_Mark = _Emblem_Mark;
        Emblem_Frame = _Emblem_Frame;
        Emblem_Nation = _Emblem_Nation;
    }

    /// <summary>
    /// Destroys every child of the grid; a null grid is ignored. Unity defers Destroy to the end of
    /// the frame, so childCount stays the same during the loop and every index is still valid.
    /// </summary>
    public void DeleteList(UIGrid ListGrid)
    {
        if (ListGrid != null)
        {
            Transform[] ChildObject = new Transform[ListGrid.transform.childCount];

            for (int i = 0; i < ListGrid.transform.childCount; i++)
            {
                ChildObject[i] = ListGrid.transform.GetChild(i);
                Destroy(ChildObject[i].gameObject);
            }
        }
    }

    /// <summary>
    /// Rebuilds the background list from the GuildEmblemBG table: old children are destroyed and
    /// the list cleared, then one prefab clone is added per row. Each item's Index is the row's
    /// auto-index, and the row with index 1 starts selected.
    /// </summary>
    public void SettingEmblemBGList()
    {
        //기존값 클리어
        DeleteList(Grid_Emblem_BG);

        List_Emblem_BG.Clear();

        //배경
        foreach (TBL.WD_GuildEmblem.GuildEmblemBG.Values ValueTemp in WD_GuildEmblem.GuildEmblemBG.list)
        {
            GameObject ObjTemp = Instantiate(Emblem_Prefab, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
            Guild_EmblemListItemView ListItemTemp = ObjTemp.GetComponent<Guild_EmblemListItemView>();

            ListItemTemp.Index = ValueTemp.GuildEmblemBGAutoIndex;
            TownMaster.Instance.SetSpriteImage(ref ListItemTemp.Spr_Img, ValueTemp.SpriteName, ValueTemp.AtlasName);
            ListItemTemp.EmblemType = EmblemListItemType.BG;
            if (ValueTemp.GuildEmblemBGAutoIndex == 1)
            {
                ListItemTemp.Selected();
            }
            else
            {
                ListItemTemp.DisSelected();
            }
            // Clicks on the item are sent to this object, where SelectEmblemBtn handles them.
            ListItemTemp.Msg_SelectImg.target = this.gameObject;

            string StringKey = "0000";
            // Example: auto-index 7 becomes "0007", so sorting by name matches sorting by index
            // ("0007" comes before "0012", while "7" would come after "12").
            ObjTemp.name = ValueTemp.GuildEmblemBGAutoIndex.ToString(StringKey);
            // After parenting, local position and scale are reset so the clone sits at the grid
            // origin at unit size; the grid's Reposition then places it.
            ObjTemp.transform.parent = Grid_Emblem_BG.transform;
            ObjTemp.transform.localPosition = new Vector3(0, 0, 0);
            ObjTemp.transform.localScale = new Vector3(1, 1, 1);

            // The clone's own UIPanel is removed so the item is drawn and clipped by the grid's
            // enclosing panel.
            if (ObjTemp.GetComponent<UIPanel>() != null)
            {
                Destroy(ObjTemp.GetComponent<UIPanel>());
            }

            List_Emblem_BG.Add(ListItemTemp);
        }
    }

    /// <summary>
    /// Same steps as the background list, using the GuildEmblemOutline table and the Frame item
    /// type. Index 1 starts selected.
    /// </summary>
    public void SettingEmblemFrameList()
    {
        //기존값 클리어
        DeleteList(Grid_Emblem_Frame);

        List_Emblem_Frame.Clear();

        foreach (TBL.WD_GuildEmblem.GuildEmblemOutline.Values ValueTemp in WD_GuildEmblem.GuildEmblemOutline.list)
        {
            GameObject ObjTemp = Instantiate(Emblem_Prefab, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
            Guild_EmblemListItemView ListItemTemp = ObjTemp.GetComponent<Guild_EmblemListItemView>();

            ListItemTemp.Index = ValueTemp.GuildEmblemOutlineAutoIndex;
            TownMaster.Instance.SetSpriteImage(ref ListItemTemp.Spr_Img, ValueTemp.SpriteName, ValueTemp.AtlasName);
            ListItemTemp.EmblemType = EmblemListItemType.Frame;
            
            if (ValueTemp.GuildEmblemOutlineAutoIndex == 1)
            {
                ListItemTemp.Selected();
            }
            else
            {
                ListItemTemp.DisSelected();
            }

            ListItemTemp.Msg_SelectImg.target = this.gameObject;

            string StringKey = "0000";
            ObjTemp.name = ValueTemp.GuildEmblemOutlineAutoIndex.ToString(StringKey);
            ObjTemp.transform.parent = Grid_Emblem_Frame.transform;
            ObjTemp.transform.localPosition = new Vector3(0, 0, 0);
            ObjTemp.transform.localScale = new Vector3(1, 1, 1);

            if (ObjTemp.GetComponent<UIPanel>() != null)
            {
                Destroy(ObjTemp.GetComponent<UIPanel>());
            }

            List_Emblem_Frame.Add(ListItemTemp);
        }
    }

    /// <summary>
    /// Same steps as the background list, using the GuildEmblemLogo table and the Mark item type.
    /// Index 1 starts selected.
    /// </summary>
    public void SettingEmblemMarkList()
    {
        //기존값 클리어
        DeleteList(Grid_Emblem_Mark);

        List_Emblem_Mark.Clear();

        foreach (TBL.WD_GuildEmblem.GuildEmblemLogo.Values ValueTemp in WD_GuildEmblem.GuildEmblemLogo.list)
        {
            GameObject ObjTemp = Instantiate(Emblem_Prefab, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
            Guild_EmblemListItemView ListItemTemp = ObjTemp.GetComponent<Guild_EmblemListItemView>();

            ListItemTemp.Index = ValueTemp.GuildEmblemLogoAutoIndex;
            TownMaster.Instance.SetSpriteImage(ref ListItemTemp.Spr_Img, ValueTemp.SpriteName, ValueTemp.AtlasName);
            ListItemTemp.EmblemType = EmblemListItemType.Mark;
            if (ValueTemp.GuildEmblemLogoAutoIndex == 1)
            {
                ListItemTemp.Selected();
            }
            else
            {
                ListItemTemp.DisSelected();
            }
            ListItemTemp.Msg_SelectImg.target = this.gameObject;

            string StringKey = "0000";
            ObjTemp.name = ValueTemp.GuildEmblemLogoAutoIndex.ToString(StringKey);
            ObjTemp.transform.parent = Grid_Emblem_Mark.transform;
            ObjTemp.transform.localPosition = new Vector3(0, 0, 0);
            ObjTemp.transform.localScale = new Vector3(1, 1, 1);

            if (ObjTemp.GetComponent<UIPanel>() != null)
            {
                Destroy(ObjTemp.GetComponent<UIPanel>());
            }

            List_Emblem_Mark.Add(ListItemTemp);
        }
    }

    /// <summary>
    /// Builds the nation list. It first adds one empty-nation item with Index 0, marked with
    /// IsEmptyNation and selected, then one deselected item per GuildEmblemFlag row. By default,
    /// therefore, no nation is chosen and the layered emblem shows.
    /// </summary>
    public void SettingEmblemNationList()
    {
        //기존값 클리어
        DeleteList(Grid_Emblem_Nation);

        List_Emblem_Nation.Clear();

        // A default-constructed logo row gives the empty item its sprite, atlas and name, so those
        // come from the row type's defaults, not from a table entry.
        TBL.WD_GuildEmblem.GuildEmblemLogo.Values DefaultValue = new TBL.WD_GuildEmblem.GuildEmblemLogo.Values();

        GameObject EmptyValueObjTemp = Instantiate(Emblem_Prefab, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
        Guild_EmblemListItemView EmptyListItemTemp = EmptyValueObjTemp.GetComponent<Guild_EmblemListItemView>();

        EmptyListItemTemp.Index = 0;
        EmptyListItemTemp.IsEmptyNation = true;
        TownMaster.Instance.SetSpriteImage(ref EmptyListItemTemp.Spr_Img, DefaultValue.SpriteName, DefaultValue.AtlasName);
        EmptyListItemTemp.EmblemType = EmblemListItemType.Nation;
        EmptyListItemTemp.Selected();
        EmptyListItemTemp.Msg_SelectImg.target = this.gameObject;
        
        string StringKey = "0000";
        EmptyValueObjTemp.name = DefaultValue.GuildEmblemLogoAutoIndex.ToString(StringKey);
        EmptyValueObjTemp.transform.parent = Grid_Emblem_Nation.transform;
        EmptyValueObjTemp.transform.localPosition = new Vector3(0, 0, 0);
        EmptyValueObjTemp.transform.localScale = new Vector3(1, 1, 1);

        if (EmptyValueObjTemp.GetComponent<UIPanel>() != null)
        {
            Destroy(EmptyValueObjTemp.GetComponent<UIPanel>());
        }

        List_Emblem_Nation.Add(EmptyListItemTemp);

        // Flag items set only Index, sprite, type and selection; their IsEmptyNation stays
        // whatever the prefab holds.
        foreach (TBL.WD_GuildEmblem.GuildEmblemFlag.Values ValueTemp in WD_GuildEmblem.GuildEmblemFlag.list)
        {
            GameObject ObjTemp = Instantiate(Emblem_Prefab, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
            Guild_EmblemListItemView ListItemTemp = ObjTemp.GetComponent<Guild_EmblemListItemView>();

            ListItemTemp.Index = ValueTemp.GuildEmblemFlagAutoIndex;
            TownMaster.Instance.SetSpriteImage(ref ListItemTemp.Spr_Img, ValueTemp.SpriteName, ValueTemp.AtlasName);
            ListItemTemp.EmblemType = EmblemListItemType.Nation;
            ListItemTemp.DisSelected();
            ListItemTemp.Msg_SelectImg.target = this.gameObject;

            string StringKeyInner = "0000";
            ObjTemp.name = ValueTemp.GuildEmblemFlagAutoIndex.ToString(StringKeyInner);
            ObjTemp.transform.parent = Grid_Emblem_Nation.transform;
            ObjTemp.transform.localPosition = new Vector3(0, 0, 0);
            ObjTemp.transform.localScale = new Vector3(1, 1, 1);

            if (ObjTemp.GetComponent<UIPanel>() != null)
            {
                Destroy(ObjTemp.GetComponent<UIPanel>());
            }

            List_Emblem_Nation.Add(ListItemTemp);
        }
    }

    /// <summary>
    /// Btn is the clicked object. The item component is read from its direct parent, so a button
    /// placed anywhere else does nothing. Only the list of the clicked item's type is reselected,
    /// its preview sprite takes the clicked image, and the matching Emblem_* byte stores the Index,
    /// which must fit 0 to 255 to survive the byte cast.
    /// </summary>
    public void SelectEmblemBtn(GameObject Btn)
    {
        Guild_EmblemListItemView GetEmblemItem = Btn.transform.parent.GetComponent<Guild_EmblemListItemView>();

        if (GetEmblemItem != null)
        {
            switch (GetEmblemItem.EmblemType)
            {
                case EmblemListItemType.BG:
                    foreach (Guild_EmblemListItemView EmblemItem in List_Emblem_BG)
                    {
                        if (EmblemItem.Index == GetEmblemItem.Index)
                        {
                            EmblemItem.Selected();
                        }
                        else
                        {
                            EmblemItem.DisSelected();
                        }
                    }

                    Spr_Emblem_BG.atlas = GetEmblemItem.Spr_Img.atlas;
                    Spr_Emblem_BG.spriteName = GetEmblemItem.Spr_Img.spriteName;

                    Emblem_BG = (byte)GetEmblemItem.Index;
                    
                    break;
                case EmblemListItemType.Frame:
                    foreach (Guild_EmblemListItemView EmblemItem in List_Emblem_Frame)
                    {
                        if (EmblemItem.Index == GetEmblemItem.Index)
                        {
                            EmblemItem.Selected();
                        }
                        else
                        {
                            EmblemItem.DisSelected();
                        }
                    }

                    Spr_Emblem_Frame.atlas = GetEmblemItem.Spr_Img.atlas;
                    Spr_Emblem_Frame.spriteName = GetEmblemItem.Spr_Img.spriteName;

                    Emblem_Frame = (byte)GetEmblemItem.Index;

                    break;
                case EmblemListItemType.Mark:
                    foreach (Guild_EmblemListItemView EmblemItem in List_Emblem_Mark)
                    {
                        if (EmblemItem.Index == GetEmblemItem.Index)
                        {
                            EmblemItem.Selected();
                        }
                        else
                        {
                            EmblemItem.DisSelected();
                        }
                    }

                    Spr_Emblem_Mark.atlas = GetEmblemItem.Spr_Img.atlas;
                    Spr_Emblem_Mark.spriteName = GetEmblemItem.Spr_Img.spriteName;

                    Emblem_Mark = (byte)GetEmblemItem.Index;

                    break;
                // Only the nation case changes layer visibility, because background, mark and
                // frame choices don't affect whether a nation is shown.
                case EmblemListItemType.Nation:
                    foreach (Guild_EmblemListItemView EmblemItem in List_Emblem_Nation)
                    {
                        if (EmblemItem.Index == GetEmblemItem.Index)
                        {
                            EmblemItem.Selected();


                            if (EmblemItem.IsEmptyNation)
                            {
                                IsEmptyNation = true;
                            }
                            else
                            {
                                IsEmptyNation = false;
                            }
                        }
                        else
                        {
                            EmblemItem.DisSelected();
                        }
                    }

                    Spr_Emblem_Nation.atlas = GetEmblemItem.Spr_Img.atlas;
                    Spr_Emblem_Nation.spriteName = GetEmblemItem.Spr_Img.spriteName;

                    Emblem_Nation = (byte)GetEmblemItem.Index;

                    if (IsEmptyNation)
                    {
                        Spr_Emblem_BG.gameObject.SetActive(true);
                        Spr_Emblem_Frame.gameObject.SetActive(true);
                        Spr_Emblem_Mark.gameObject.SetActive(true);
                        Spr_Emblem_Nation.gameObject.SetActive(false);
                    }
                    else
                    {
                        Spr_Emblem_BG.gameObject.SetActive(false);
                        Spr_Emblem_Frame.gameObject.SetActive(false);
                        Spr_Emblem_Mark.gameObject.SetActive(false);
                        Spr_Emblem_Nation.gameObject.SetActive(true);
                    }

                    break;

            }            
        }
    }

    /// <summary>
    /// Copies the current preview, including its visibility rule, into the confirmation window and
    /// opens it. It then registers a back message so the back button calls CloseEmblemOkWindow.
    /// </summary>
    public void EditEmblemClear()
    {
        //인터페이스 // 정보값 설정
        Spr_EditEmblemWindow_BG.atlas = Spr_Emblem_BG.atlas;
        Spr_EditEmblemWindow_BG.spriteName = Spr_Emblem_BG.spriteName;

        Spr_EditEmblemWindow_Mark.atlas = Spr_Emblem_Mark.atlas;
        Spr_EditEmblemWindow_Mark.spriteName = Spr_Emblem_Mark.spriteName;

        Spr_EditEmblemWindow_Frame.atlas = Spr_Emblem_Frame.atlas;
        Spr_EditEmblemWindow_Frame.spriteName = Spr_Emblem_Frame.spriteName;

        Spr_EditEmblemWindow_Nation.atlas = Spr_Emblem_Nation.atlas;
        Spr_EditEmblemWindow_Nation.spriteName = Spr_Emblem_Nation.spriteName;

        if (IsEmptyNation)
        {
            Spr_EditEmblemWindow_BG.gameObject.SetActive(true);
            Spr_EditEmblemWindow_Mark.gameObject.SetActive(true);
            Spr_EditEmblemWindow_Frame.gameObject.SetActive(true);
            Spr_EditEmblemWindow_Nation.gameObject.SetActive(false);
        }
        else
        {
            Spr_EditEmblemWindow_BG.gameObject.SetActive(false);
            Spr_EditEmblemWindow_Mark.gameObject.SetActive(false);
            Spr_EditEmblemWindow_Frame.gameObject.SetActive(false);
            Spr_EditEmblemWindow_Nation.gameObject.SetActive(true);
        }

        OpenEditEmblemOkWindow();

        BackButtonManager.Instance.AddBackMessage(this.gameObject, "CloseEmblemOkWindow", null);
    }

    public void OpenEditEmblemOkWindow()
    {
        if (Obj_EditEmblemWindow != null)
        {
            Obj_EditEmblemWindow.SetActive(true);
        }
    }

    public void CloseEmblemOkWindow()
    {
        if (Obj_EditEmblemWindow != null)
        {
            Obj_EditEmblemWindow.SetActive(false);
        }
    }

    /// <summary>
    /// Checks gold before sending. Example: a cost of 1000 with 999 gold shows the notice and sends
    /// nothing, while 1000 gold passes because the test is strictly greater. The cost itself is
    /// deducted by the server and arrives in the reply's totals.
    /// </summary>
    public void DoEditEmblem()
    {
        int CostIndex = TableManager.GetGlobalCommunityByType(WD_Define.COMMUNITY_VALUE_TYPE.GT_CHANGE_EMBLEM_NEED_GOLD).GlobalTypeValue;
        long UserGold = UserDataManager.Instance.GetGold(false);

        if (CostIndex > UserGold)
        {
            TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001105, eRegionCode.NONE));
            return;
        }
        
        // Packs the current byte selections; this value is both sent and later stored as the
        // guild's emblem.
        EmblemTotalIndex = GuildFunctions.EmblemDataToInt(new EmblemData(Emblem_BG, Emblem_Mark, Emblem_Frame, Emblem_Nation));

        ReqEditEmblem(UserDataManager.Instance.GetUserDBKey(), EmblemTotalIndex);
    }

    /// <summary>
    /// Undoes what the success handler changed: closes the result view, shows the EffectOffObj
    /// objects again, and restores the honor-point object and the simple base menu.
    /// </summary>
    public void CloseEmblemEditClearWindow()
    {
        if (_GuildEmblemEditClearView != null)
        {
            _GuildEmblemEditClearView.Close();
        }

        if (EffectOffObj != null)
        {
            for (int i = 0; i < EffectOffObj.Count; i++)
            {
                EffectOffObj[i].SetActive(true);
            }
        }

        TownMaster.Instance._GuildViewController.OnHonorPointObj();

        TownMaster.Instance.TownMainView.OnBaseMenuSimple();
    }

    /// <summary>
    /// Sends the emblem change through AsyncSocket using three delegates handed to AsyncProcess.
    /// The request carries only the emblem; UserDBKey is used solely for debug logging. The receive
    /// delegate picks its branch by comparing the protocol's repository_id string with the ack and
    /// nak names.
    /// </summary>
    public void ReqEditEmblem(long UserDBKey, int EmblemIndex)
    {
        AsyncSocketBase.Send_Process AsyncSend_Proc = null;
        AsyncSocketBase.Recv_Process AsyncRecv_Proc = null;
        AsyncSocketBase.Error_Process AsyncError_Proc = null;

        AsyncSend_Proc = new AsyncSocketBase.Send_Process(recv_proc =>
        {
            CGS_CHANGE_GUILD_EMBLEM_REQ Req = CGS_CHANGE_GUILD_EMBLEM_REQ.CreateInstance();
            Req.m_nEmblem = EmblemIndex;

            if (Debug.isDebugBuild)
                Debug.Log("WD_ProtocolGuild.CGS_CHANGE_GUILD_EMBLEM_REQ");

            if (Debug.isDebugBuild)
                Debug.Log("m_nCharacterDBNO: " + UserDBKey);

            if (Debug.isDebugBuild)
                Debug.Log("m_nEmblem: " + EmblemIndex);

            AsyncSocket.Instance.Send(Req, recv_proc);
        });

        AsyncRecv_Proc = new AsyncSocketBase.Recv_Process(protocol =>
        {
            ReaL.Protocol p = (ReaL.Protocol)protocol;

            if (p.repository_id() == "WD_ProtocolGuild.GSC_CHANGE_GUILD_EMBLEM_ACK")
            {
                GSC_CHANGE_GUILD_EMBLEM_ACK Ack = p as GSC_CHANGE_GUILD_EMBLEM_ACK;

                if (Debug.isDebugBuild)
                    Debug.Log("WD_ProtocolGuild.GSC_CHANGE_GUILD_EMBLEM_ACK");

                if (EffectOffObj != null)
                {
                    for (int i = 0; i < EffectOffObj.Count; i++)
                    {
                        EffectOffObj[i].SetActive(false);
                    }
                }

                TownMaster.Instance.TownMainView.OffBaseMenuSimple();

                int oldEmblem = GuildManager.Instance.MyGuildDetailInfo.m_nEmblem;

                // 원본 데이터.
                EmblemData oldEmblemData = GuildFunctions.IntToEmblemData(oldEmblem);

                // Cost is the local gold minus the server's new total. Example: 5000 local minus
                // 4000 reported gives 1000. This must stay before SetGold at 778; after it, the
                // difference would be 0.
                int cost = UserDataManager.Instance.GetGold (false) - Ack.m_kUserPoint.m_nTotalGold;

                GuildManager.Instance.MyGuildDetailInfo.m_nEmblem = EmblemIndex;

                EmblemData newEmblemData = GuildFunctions.IntToEmblemData(GuildManager.Instance.MyGuildDetailInfo.m_nEmblem);

                // Drops a back message, paired with the one EditEmblemClear registered for the
                // confirmation window that closes below, before the result window adds its own.
                BackButtonManager.Instance.DeleteBackMessage();

                if (_GuildEmblemEditClearView != null)
                {
                    _GuildEmblemEditClearView.SettingView(GuildManager.Instance.MyGuildDetailInfo);

                    _GuildEmblemEditClearView.Open();

                    BackButtonManager.Instance.AddBackMessage(this.gameObject, "CloseEmblemEditClearWindow", null);
                }

                CloseEmblemOkWindow();

                TownMaster.Instance._GuildViewController.OffHonorPointObj();

                // The guild info view gets the preview sprites, not images decoded from
                // EmblemIndex, so the preview must still show what was sent when the reply
                // arrives.
                TownMaster.Instance._GuildViewController._Guild_MyMenuView._Guild_InfoDataView.Spr_EmblemBG.atlas = Spr_Emblem_BG.atlas;
                TownMaster.Instance._GuildViewController._Guild_MyMenuView._Guild_InfoDataView.Spr_EmblemBG.spriteName = Spr_Emblem_BG.spriteName;

                TownMaster.Instance._GuildViewController._Guild_MyMenuView._Guild_InfoDataView.Spr_EmblemMark.atlas = Spr_Emblem_Mark.atlas;
                TownMaster.Instance._GuildViewController._Guild_MyMenuView._Guild_InfoDataView.Spr_EmblemMark.spriteName = Spr_Emblem_Mark.spriteName;

                TownMaster.Instance._GuildViewController._Guild_MyMenuView._Guild_InfoDataView.Spr_EmblemFrame.atlas = Spr_Emblem_Frame.atlas;
                TownMaster.Instance._GuildViewController._Guild_MyMenuView._Guild_InfoDataView.Spr_EmblemFrame.spriteName = Spr_Emblem_Frame.spriteName;

                TownMaster.Instance._GuildViewController._Guild_MyMenuView._Guild_InfoDataView.Spr_EmblemNation.atlas = Spr_Emblem_Nation.atlas;
                TownMaster.Instance._GuildViewController._Guild_MyMenuView._Guild_InfoDataView.Spr_EmblemNation.spriteName = Spr_Emblem_Nation.spriteName;

                // Visibility here comes from the nation byte that was sent: 0 shows the layered
                // background, mark and frame. This matches the preview rule because index 0 is the
                // empty-nation item.
                byte _Emblem_Nation = GuildFunctions.IntToEmblemData(EmblemIndex).byNationIndex;

                if (_Emblem_Nation == 0)
                {
                    TownMaster.Instance._GuildViewController._Guild_MyMenuView._Guild_InfoDataView.Spr_EmblemBG.gameObject.SetActive(true);
                    TownMaster.Instance._GuildViewController._Guild_MyMenuView._Guild_InfoDataView.Spr_EmblemMark.gameObject.SetActive(true);
                    TownMaster.Instance._GuildViewController._Guild_MyMenuView._Guild_InfoDataView.Spr_EmblemFrame.gameObject.SetActive(true);
                    TownMaster.Instance._GuildViewController._Guild_MyMenuView._Guild_InfoDataView.Spr_EmblemNation.gameObject.SetActive(false);
                }
                else
                {
                    TownMaster.Instance._GuildViewController._Guild_MyMenuView._Guild_InfoDataView.Spr_EmblemBG.gameObject.SetActive(false);
                    TownMaster.Instance._GuildViewController._Guild_MyMenuView._Guild_InfoDataView.Spr_EmblemMark.gameObject.SetActive(false);
                    TownMaster.Instance._GuildViewController._Guild_MyMenuView._Guild_InfoDataView.Spr_EmblemFrame.gameObject.SetActive(false);
                    TownMaster.Instance._GuildViewController._Guild_MyMenuView._Guild_InfoDataView.Spr_EmblemNation.gameObject.SetActive(true);
                }

                // 로그용 자산 처리.
                WD_Struct.UserDataInfo userData = UserDataManager.Instance.GetUserData();
                // Server totals replace local gold, mana stone and cash, then the change is logged
                // as a guild emblem change asset variance.
                UserDataManager.Instance.SetGold ( Ack.m_kUserPoint.m_nTotalGold, false );
                UserDataManager.Instance.SetManaStone ( Ack.m_kUserPoint.m_nTotalMana, false );
                UserDataManager.Instance.SetCash ( Ack.m_kUserPoint.m_nTotalCashPoint, false );
                PjwdLogUtility.AssetVariance ( userData, NFreeLogAsset.AssetVarianceType.Guild_ChangeGuildEmblem, string.Empty );

                TownMaster.Instance.TownMainView.UserDataSetting ();

                // Both values are re-encoded from their decoded forms for the table log, together
                // with the guild identity, name and the cost computed above.
                int oldDataInt = GuildFunctions.EmblemDataToInt(oldEmblemData);
                int newDataInt = GuildFunctions.EmblemDataToInt(newEmblemData);

                GuildDetailInfo guild = GuildManager.Instance.GetMyGuildDetailInfo();
                // 테이블 로그 처리.
                PjwdLogUtility.Guild_ChangeEmblem ( guild.m_nIdentity, guild.m_szName, cost, oldDataInt, newDataInt );
            }

            // On rejection the error code goes to the town warning handler. No local emblem,
            // currency or window state changes, so the confirmation window stays open.
            if (p.repository_id() == "WD_ProtocolGuild.GSC_CHANGE_GUILD_EMBLEM_NAK")
            {
                GSC_CHANGE_GUILD_EMBLEM_NAK Nak = p as GSC_CHANGE_GUILD_EMBLEM_NAK;

                if (Debug.isDebugBuild)
                    Debug.Log("WD_ProtocolGuild.GSC_CHANGE_GUILD_EMBLEM_NAK");
                
                TownMaster.Instance.DetectTownWarnning(Nak.m_wErrorCode, "WD_ProtocolGuild");
            }
        });

        AsyncError_Proc = new AsyncSocketBase.Error_Process(error => {
        });

        // Starts the exchange: the send delegate issues the request, and replies go to the receive
        // delegate.
        AsyncSocket.Instance.AsyncProcess(AsyncSend_Proc, AsyncRecv_Proc, AsyncError_Proc);
    }
}
