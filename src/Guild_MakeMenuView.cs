/*
 * Runs the guild creation screen: name entry, a server-side name check, picking an emblem from
 * four table-driven lists, a confirmation popup, and the creation request with its result screen.
 * AllViewClose resets the panels before each step. SearchGuildName filters the name locally, then
 * asks the server through ReqCheckGuildName, which flips the waiting, error and OK markers.
 * OpenSettingEmblem rebuilds the four item lists and lets AutoEmblemMake pick a random emblem, and
 * item clicks land in SelectEmblemBtn, which updates the preview sprites and the Emblem_* bytes.
 * MakeGuildComplete checks gold, packs those bytes into one int and calls ReqMakeGuild. On success
 * that stores the new guild, shows the result panel and connects the guild socket.
 */
using UnityEngine;
using System.Collections.Generic;
using WD_Define;

public class Guild_MakeMenuView : MonoBehaviour {

	public MenuGuild menuGuild;


	public GameObject EmblemSet;
	public GameObject NameSet;
	public GameObject MakeOKPopup;
	public GameObject MakeClear;

	public GameObject NameWaitingObj;
	public GameObject NameErrorObj;
	public GameObject NameOKObj;
	public UILabel InputGuildName;
	
	/// <summary>
	/// Chosen index per emblem layer. They start at 1 and are overwritten by AutoEmblemMake and
	/// SelectEmblemBtn, and MakeGuildComplete packs them for the request. A nation value of 0
	/// selects the extra empty entry that SettingEmblemNationList puts first.
	/// </summary>
	public byte Emblem_BG = 1;
	public byte Emblem_Mark = 1;
	public byte Emblem_Frame = 1;
	public byte Emblem_Nation = 1;

	/// <summary>
	/// Recomputed from the four layer bytes by GuildFunctions.EmblemDataToInt in both
	/// AutoEmblemMake and MakeGuildComplete. Only the value computed in MakeGuildComplete is passed
	/// to ReqMakeGuild.
	/// </summary>
	protected int EmblemTotalIndex;
	/// <summary>
	/// True while the index-0 empty nation entry is selected. The BG, frame and mark previews are
	/// then shown and the nation preview hidden; otherwise it is the reverse.
	/// </summary>
	public bool IsEmptyNation = false;
	/// <summary>
	/// These lists mirror the grid children of each layer, so selection loops can find items by
	/// Index. Each list is cleared and refilled whenever its grid is rebuilt.
	/// </summary>
	List<Guild_EmblemListItemView> List_Emblem_BG = new List<Guild_EmblemListItemView>();
	List<Guild_EmblemListItemView> List_Emblem_Mark = new List<Guild_EmblemListItemView>();
	List<Guild_EmblemListItemView> List_Emblem_Frame = new List<Guild_EmblemListItemView>();
	List<Guild_EmblemListItemView> List_Emblem_Nation = new List<Guild_EmblemListItemView>();
	
	/// <summary>
	/// Emblem copies shown on the confirmation popup. SelectEmblemBtn writes them when the user
	/// picks a BG, mark or frame item, and there is no nation counterpart.
	/// </summary>
	public UISprite Spr_MakeOK_Emblem_BG;
	public UISprite Spr_MakeOK_Emblem_Mark;
	public UISprite Spr_MakeOK_Emblem_Frame;
	public UILabel Label_MakeOk_GuildName;
	public UILabel Label_GuildName;

	/// <summary>
	/// Main emblem preview. Which of these four are active depends on IsEmptyNation.
	/// </summary>
	public UISprite Spr_Emblem_BG;
	public UISprite Spr_Emblem_Mark;
	public UISprite Spr_Emblem_Frame;
	public UISprite Spr_Emblem_Nation;
	
	public GameObject Emblem_Prefab;
	
	public UIGrid Grid_Emblem_BG;
	public UIGrid Grid_Emblem_Mark;
	public UIGrid Grid_Emblem_Frame;
	public UIGrid Grid_Emblem_Nation;

	public UILabel Label_ClearGuildMake_Name;
	
	public UISprite Spr_Emblem_ClearGuildMake_BG;
	public UISprite Spr_Emblem_ClearGuildMake_Mark;
	public UISprite Spr_Emblem_ClearGuildMake_Frame;
	public UISprite Spr_Emblem_ClearGuildMake_Nation;
	/// <summary>
	/// Objects hidden while the creation result panel is up and reactivated in CloseClearMakeGuild.
	/// A null list is skipped in both places.
	/// </summary>
	public List<GameObject> EffectOffObj = new List<GameObject>();

	public GameObject Obj_GuildNameCheck;

	/// <summary>
	/// Hides every panel before the first frame. All panel references and menuGuild must be
	/// assigned, or AllViewClose throws.
	/// </summary>
	void Awake() {
		ViewInit();
	}

	void ViewInit() {
		AllViewClose();
	}

	/// <summary>
	/// Runs only while the guild view controller reports it is viewing. Every frame it forces each
	/// assigned grid to lay out again, so items instantiated by the list builders are arranged. Old
	/// children destroyed by DeleteList are removed at the end of the frame, and the next pass
	/// closes the gaps they leave.
	/// </summary>
	void Update() {
		if(TownMaster.Instance._GuildViewController.IsViewing == false)
			return;

		if(Grid_Emblem_BG != null) {
			Grid_Emblem_BG.repositionNow = true;
			Grid_Emblem_BG.Reposition();
		}
		if(Grid_Emblem_Mark != null) {
			Grid_Emblem_Mark.repositionNow = true;
			Grid_Emblem_Mark.Reposition();
		}
		if(Grid_Emblem_Frame != null) {
			Grid_Emblem_Frame.repositionNow = true;
			Grid_Emblem_Frame.Reposition();
		}
		if(Grid_Emblem_Nation != null) {
			Grid_Emblem_Nation.repositionNow = true;
			Grid_Emblem_Nation.Reposition();
		}
	}

	/// <summary>
	/// Hides the name, emblem, confirmation and result panels and puts the name-check markers back
	/// to the waiting state. It also hides menuGuild's honor point object.
	/// </summary>
	void AllViewClose() {
		EmblemSet.SetActive(false);
		NameSet.SetActive(false);
		MakeOKPopup.SetActive(false);
		MakeClear.SetActive(false);

		NameWaitingObj.SetActive(true);
		NameErrorObj.SetActive(false);
		NameOKObj.SetActive(false);
		menuGuild.Obj_GuildHonorPoint.SetActive(false);

	}

	public void OpenSettingGuildName() {
		AllViewClose();
		NameSet.SetActive(true);
	}

	/// <summary>
	/// Rejects the typed name with the local bad-name table and warning 33 before leaving the name
	/// panel. Otherwise it switches to the emblem panel with freshly built lists.
	/// </summary>
	public void OpenSettingEmblem() {
		if(TableManager.IsTestMakeBadNickName(InputGuildName.text)) {
			TownMaster.Instance.DetectTownWarnning(33, "WD_ProtocolGuild");
			return;
		}

		AllViewClose();
		SettingEmblemWindow();
		EmblemSet.SetActive(true);
	}

	/// <summary>
	/// The lists must be rebuilt before AutoEmblemMake, because it picks indexes from the list
	/// counts and matches them against item Index values.
	/// </summary>
	public void SettingEmblemWindow() {
		Label_GuildName.text = InputGuildName.text;

		SettingEmblemBGList();
		SettingEmblemFrameList();
		SettingEmblemMarkList();
		SettingEmblemNationList();

		AutoEmblemMake();
	}

	/// <summary>
	/// Destroys every child of the grid, and a null grid does nothing. Object.Destroy is deferred
	/// to the end of the frame, so childCount and GetChild(i) stay stable while the loop runs.
	/// </summary>
	public void DeleteList(UIGrid ListGrid) {
		if(ListGrid != null) {
			Transform[] childrens = new Transform[ListGrid.transform.childCount];
			for(int i=0; i<ListGrid.transform.childCount; i++) {
				childrens[i] = ListGrid.transform.GetChild(i);
				GameObject.Destroy(childrens[i].gameObject);
			}
		}
	}
	/// <summary>
	/// Builds one item per BG table row, with Index taken from the row's auto index, and
	/// pre-highlights the row whose index is 1. The message target is set to this object so item
	/// clicks are delivered to this view. Each item is named by its zero-padded index, so 7 becomes
	/// "0007".
	/// </summary>
	public void SettingEmblemBGList() {
		DeleteList(Grid_Emblem_BG);
		List_Emblem_BG.Clear();
		foreach(TBL.WD_GuildEmblem.GuildEmblemBG.Values vv in TBL.WD_GuildEmblem.GuildEmblemBG.list) {
			GameObject newObj = Instantiate(Emblem_Prefab, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
			Guild_EmblemListItemView close_popup = newObj.GetComponent<Guild_EmblemListItemView>();

			close_popup.Index = vv.GuildEmblemBGAutoIndex;
			TownMaster.Instance.SetSpriteImage(ref close_popup.Spr_Img, vv.SpriteName, vv.AtlasName);
			close_popup.EmblemType = EmblemListItemType.BG;

			if(vv.GuildEmblemBGAutoIndex == 1)  close_popup.Selected();
			else close_popup.DisSelected();

			close_popup.Msg_SelectImg.target = this.gameObject;

			string fileIndex = "0000";
			vv.GuildEmblemBGAutoIndex.ToString(fileIndex);
			newObj.name = vv.GuildEmblemBGAutoIndex.ToString(fileIndex);
			// Assigning transform.parent keeps the world transform, so local position and scale
			// are reset afterwards to place the item cleanly under the grid.
			newObj.transform.parent = Grid_Emblem_BG.transform;
			newObj.transform.localPosition = new Vector3(0f, 0f, 0f);
			newObj.transform.localScale = new Vector3(1f, 1f, 1f);

			// Removing the prefab's own UIPanel lets the item be drawn by an enclosing panel.
			if(newObj.gameObject.GetComponent<UIPanel>() != null) {
				Destroy(newObj.gameObject.GetComponent<UIPanel>());
			}

			List_Emblem_BG.Add(close_popup);
		}
	}
	/// <summary>
	/// Same construction as the BG list, but from the outline table, with items typed as Frame.
	/// </summary>
	public void SettingEmblemFrameList() {
		DeleteList(Grid_Emblem_Frame);
		List_Emblem_Frame.Clear();
		foreach(TBL.WD_GuildEmblem.GuildEmblemOutline.Values vv in TBL.WD_GuildEmblem.GuildEmblemOutline.list) {
			GameObject newObj = Instantiate(Emblem_Prefab, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
			Guild_EmblemListItemView close_popup = newObj.GetComponent<Guild_EmblemListItemView>();
			
			close_popup.Index = vv.GuildEmblemOutlineAutoIndex;
			TownMaster.Instance.SetSpriteImage(ref close_popup.Spr_Img, vv.SpriteName, vv.AtlasName);
			close_popup.EmblemType = EmblemListItemType.Frame;
			
			if(vv.GuildEmblemOutlineAutoIndex == 1)  close_popup.Selected();
			else close_popup.DisSelected();
			
			close_popup.Msg_SelectImg.target = this.gameObject;
			
			string fileIndex = "0000";
			vv.GuildEmblemOutlineAutoIndex.ToString(fileIndex);
			newObj.name = vv.GuildEmblemOutlineAutoIndex.ToString(fileIndex);
			newObj.transform.parent = Grid_Emblem_Frame.transform;
			newObj.transform.localPosition = new Vector3(0f, 0f, 0f);
			newObj.transform.localScale = new Vector3(1f, 1f, 1f);
			
			if(newObj.gameObject.GetComponent<UIPanel>() != null) {
				Destroy(newObj.gameObject.GetComponent<UIPanel>());
			}
			
			List_Emblem_Frame.Add(close_popup);
		}
	}
	/// <summary>
	/// Same construction as the BG list, but from the logo table, with items typed as Mark.
	/// </summary>
	public void SettingEmblemMarkList() {
		DeleteList(Grid_Emblem_Mark);
		List_Emblem_Mark.Clear();
		foreach(TBL.WD_GuildEmblem.GuildEmblemLogo.Values vv in TBL.WD_GuildEmblem.GuildEmblemLogo.list) {
			GameObject newObj = Instantiate(Emblem_Prefab, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
			Guild_EmblemListItemView close_popup = newObj.GetComponent<Guild_EmblemListItemView>();
			
			close_popup.Index = vv.GuildEmblemLogoAutoIndex;
			TownMaster.Instance.SetSpriteImage(ref close_popup.Spr_Img, vv.SpriteName, vv.AtlasName);
			close_popup.EmblemType = EmblemListItemType.Mark;
			
			if(vv.GuildEmblemLogoAutoIndex == 1)  close_popup.Selected();
			else close_popup.DisSelected();
			
			close_popup.Msg_SelectImg.target = this.gameObject;
			
			string fileIndex = "0000";
			vv.GuildEmblemLogoAutoIndex.ToString(fileIndex);
			newObj.name = vv.GuildEmblemLogoAutoIndex.ToString(fileIndex);
			newObj.transform.parent = Grid_Emblem_Mark.transform;
			newObj.transform.localPosition = new Vector3(0f, 0f, 0f);
			newObj.transform.localScale = new Vector3(1f, 1f, 1f);
			
			if(newObj.gameObject.GetComponent<UIPanel>() != null) {
				Destroy(newObj.gameObject.GetComponent<UIPanel>());
			}
			
			List_Emblem_Mark.Add(close_popup);
		}
	}
	/// <summary>
	/// The nation list gets one more entry than the flag table. An Index 0 item flagged
	/// IsEmptyNation comes first and starts selected, and every table flag is added deselected
	/// after it.
	/// </summary>
	public void SettingEmblemNationList() {
		DeleteList(Grid_Emblem_Nation);
		List_Emblem_Nation.Clear();
		// 빈오브젝트
		TBL.WD_GuildEmblem.GuildEmblemFlag.Values cs = new TBL.WD_GuildEmblem.GuildEmblemFlag.Values();
		GameObject newObj_zero = Instantiate(Emblem_Prefab, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
		Guild_EmblemListItemView close_popup_zero = newObj_zero.GetComponent<Guild_EmblemListItemView>();
		
		close_popup_zero.Index = 0;
		close_popup_zero.IsEmptyNation = true; 
		TownMaster.Instance.SetSpriteImage(ref close_popup_zero.Spr_Img, cs.SpriteName, cs.AtlasName);
		close_popup_zero.EmblemType = EmblemListItemType.Nation; 
		close_popup_zero.Selected();
		close_popup_zero.Msg_SelectImg.target = this.gameObject;
		
		string fileIndex_zero = "0000";
		cs.GuildEmblemFlagAutoIndex.ToString(fileIndex_zero);
		newObj_zero.name = cs.GuildEmblemFlagAutoIndex.ToString(fileIndex_zero);
		newObj_zero.transform.parent = Grid_Emblem_Nation.transform;
		newObj_zero.transform.localPosition = new Vector3(0f, 0f, 0f);
		newObj_zero.transform.localScale = new Vector3(1f, 1f, 1f);
		
		if(newObj_zero.gameObject.GetComponent<UIPanel>() != null) {
			Destroy(newObj_zero.gameObject.GetComponent<UIPanel>());
		}
		
		List_Emblem_Nation.Add(close_popup_zero);


		foreach(TBL.WD_GuildEmblem.GuildEmblemFlag.Values vv in TBL.WD_GuildEmblem.GuildEmblemFlag.list) {
			GameObject newObj = Instantiate(Emblem_Prefab, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
			Guild_EmblemListItemView close_popup = newObj.GetComponent<Guild_EmblemListItemView>();
			
			close_popup.Index = vv.GuildEmblemFlagAutoIndex;
			TownMaster.Instance.SetSpriteImage(ref close_popup.Spr_Img, vv.SpriteName, vv.AtlasName);
			close_popup.EmblemType = EmblemListItemType.Nation;

			close_popup.DisSelected();
			close_popup.Msg_SelectImg.target = this.gameObject;
			
			string fileIndex = "0000";
			vv.GuildEmblemFlagAutoIndex.ToString(fileIndex);
			newObj.name = vv.GuildEmblemFlagAutoIndex.ToString(fileIndex);
			newObj.transform.parent = Grid_Emblem_Nation.transform;
			newObj.transform.localPosition = new Vector3(0f, 0f, 0f);
			newObj.transform.localScale = new Vector3(1f, 1f, 1f);
			
			if(newObj.gameObject.GetComponent<UIPanel>() != null) {
				Destroy(newObj.gameObject.GetComponent<UIPanel>());
			}
			
			List_Emblem_Nation.Add(close_popup);
		}
	}

	/// <summary>
	/// Btn is a child of the list item, so the item component is read from its parent, and a click
	/// without one is ignored. For the clicked layer, only items with the same Index are
	/// highlighted, the sprite is copied to the previews, and the index is stored. For example,
	/// clicking BG item 3 sets Emblem_BG to 3. The (byte) casts wrap for indexes above 255.
	/// </summary>
	public void SelectEmblemBtn(GameObject Btn) {
		Guild_EmblemListItemView views = Btn.transform.parent.GetComponent<Guild_EmblemListItemView>();
		if(views != null) {
			switch(views.EmblemType) {
			case(EmblemListItemType.BG):
				foreach(Guild_EmblemListItemView vv in List_Emblem_BG) {
					if(vv.Index == views.Index)
						vv.Selected();
					else vv.DisSelected();
				}

				Spr_Emblem_BG.atlas = views.Spr_Img.atlas;
				Spr_Emblem_BG.spriteName = views.Spr_Img.spriteName;

				Spr_MakeOK_Emblem_BG.atlas = views.Spr_Img.atlas;
				Spr_MakeOK_Emblem_BG.spriteName = views.Spr_Img.spriteName;

				Emblem_BG = (byte)views.Index;
				break;
			case(EmblemListItemType.Frame):
				foreach(Guild_EmblemListItemView vv in List_Emblem_Frame) {
					if(vv.Index == views.Index)
						vv.Selected();
					else vv.DisSelected();
				}

				Spr_Emblem_Frame.atlas = views.Spr_Img.atlas;
				Spr_Emblem_Frame.spriteName = views.Spr_Img.spriteName;
				
				Spr_MakeOK_Emblem_Frame.atlas = views.Spr_Img.atlas;
				Spr_MakeOK_Emblem_Frame.spriteName = views.Spr_Img.spriteName;

				Emblem_Frame = (byte)views.Index;
				break;
			case(EmblemListItemType.Mark):
				foreach(Guild_EmblemListItemView vv in List_Emblem_Mark) {
					if(vv.Index == views.Index)
						vv.Selected();
					else vv.DisSelected();
				}

				Spr_Emblem_Mark.atlas = views.Spr_Img.atlas;
				Spr_Emblem_Mark.spriteName = views.Spr_Img.spriteName;
				
				Spr_MakeOK_Emblem_Mark.atlas = views.Spr_Img.atlas;
				Spr_MakeOK_Emblem_Mark.spriteName = views.Spr_Img.spriteName;

				Emblem_Mark = (byte)views.Index;
				break;
			case(EmblemListItemType.Nation):
				foreach(Guild_EmblemListItemView vv in List_Emblem_Nation) {
					// IsEmptyNation follows the matched item. If no item has the clicked Index, it
					// keeps its previous value.
					if(vv.Index == views.Index) {
						vv.Selected();
						if(vv.IsEmptyNation) {
							IsEmptyNation = true;
						} else {
							IsEmptyNation = false;
						}
					} else {
						vv.DisSelected();
					}
				}

				Spr_Emblem_Nation.atlas = views.Spr_Img.atlas;
				Spr_Emblem_Nation.spriteName = views.Spr_Img.spriteName;
				
				Emblem_Nation = (byte)views.Index;
				

				// Shows either the layered emblem (BG, frame, mark) or the single nation sprite,
				// never both.
				if(IsEmptyNation) {
					Spr_Emblem_BG.gameObject.SetActive(true);
					Spr_Emblem_Frame.gameObject.SetActive(true);
					Spr_Emblem_Mark.gameObject.SetActive(true);
					Spr_Emblem_Nation.gameObject.SetActive(false);
				} else {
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
	/// Shown on top of the current panel without calling AllViewClose, so the emblem panel stays
	/// active behind the popup.
	/// </summary>
	public void OpenMakeOKPopup() {
		Label_MakeOk_GuildName.text = InputGuildName.text;
		MakeOKPopup.SetActive(true);
	}

	/// <summary>
	/// Copies atlas and sprite from the main previews, so the result matches the final selection
	/// whichever path set it. It mirrors the same IsEmptyNation visibility rule, shows the result
	/// panel, hides EffectOffObj, simplifies the base menu, and registers CloseClearMakeGuild with
	/// the back button.
	/// </summary>
	public void OpenClearMakeGuild() {
		MakeOKPopup.SetActive(false);

		Label_ClearGuildMake_Name.text = InputGuildName.text;
		Spr_Emblem_ClearGuildMake_BG.atlas = Spr_Emblem_BG.atlas;
		Spr_Emblem_ClearGuildMake_BG.spriteName = Spr_Emblem_BG.spriteName;		
		Spr_Emblem_ClearGuildMake_Mark.atlas = Spr_Emblem_Mark.atlas;
		Spr_Emblem_ClearGuildMake_Mark.spriteName = Spr_Emblem_Mark.spriteName;		
		Spr_Emblem_ClearGuildMake_Frame.atlas = Spr_Emblem_Frame.atlas;
		Spr_Emblem_ClearGuildMake_Frame.spriteName = Spr_Emblem_Frame.spriteName;		
		Spr_Emblem_ClearGuildMake_Nation.atlas = Spr_Emblem_Nation.atlas;
		Spr_Emblem_ClearGuildMake_Nation.spriteName = Spr_Emblem_Nation.spriteName;

		if(IsEmptyNation) {
			Spr_Emblem_ClearGuildMake_BG.gameObject.SetActive(true);
			Spr_Emblem_ClearGuildMake_Frame.gameObject.SetActive(true);
			Spr_Emblem_ClearGuildMake_Mark.gameObject.SetActive(true);
			Spr_Emblem_ClearGuildMake_Nation.gameObject.SetActive(false);
		} else {
			Spr_Emblem_ClearGuildMake_BG.gameObject.SetActive(false);
			Spr_Emblem_ClearGuildMake_Frame.gameObject.SetActive(false);
			Spr_Emblem_ClearGuildMake_Mark.gameObject.SetActive(false);
			Spr_Emblem_ClearGuildMake_Nation.gameObject.SetActive(true);
		}

		MakeClear.SetActive(true);

		if(EffectOffObj != null) {
			for(int i=0; i<EffectOffObj.Count; i++) {
				EffectOffObj[i].SetActive(false);
			}
		}

		TownMaster.Instance.TownMainView.OffBaseMenuSimple();

		BackButtonManager.Instance.AddBackMessage(this.gameObject, "CloseClearMakeGuild");
	}

	/// <summary>
	/// Undoes OpenClearMakeGuild. It resets the panels, deactivates this whole view, restores the
	/// effects and base menu, and restarts the guild view controller.
	/// </summary>
	public void CloseClearMakeGuild() {
		AllViewClose();

		this.gameObject.SetActive(false);

		if(EffectOffObj != null) {
			for(int i=0; i<EffectOffObj.Count; i++) {
				EffectOffObj[i].SetActive(true);
			}
		}

		TownMaster.Instance.TownMainView.OnBaseMenuSimple();

		TownMaster.Instance._GuildViewController.StartView();
	}



	/// <summary>
	/// A locally rejected name shows the error marker without contacting the server. Otherwise the
	/// markers are updated later, in ReqCheckGuildName's receive handler.
	/// </summary>
	public void SearchGuildName() {
		if(TableManager.IsTestMakeBadNickName(InputGuildName.text)) {
			NameWaitingObj.SetActive(false);
			NameErrorObj.SetActive(true);
			NameOKObj.SetActive(false);
			return;
		}

		ReqCheckGuildName(UserDataManager.Instance.GetUserDBKey(), InputGuildName.text);
	}
	/// <summary>
	/// Random.Range with int arguments excludes its maximum, so each pick lies in 1..Count. For
	/// example, a BG list of 12 yields 1 to 12, and an empty list yields 1. A pick highlights an
	/// item only when the table's indexes cover that range. Nation is always 0, which selects the
	/// empty entry, so IsEmptyNation becomes true and the layered preview is shown.
	/// </summary>
	public void AutoEmblemMake() {
		byte AutoBG = (byte)UnityEngine.Random.Range(1, List_Emblem_BG.Count+1);
		byte AutoMark = (byte)UnityEngine.Random.Range(1, List_Emblem_Mark.Count+1);
		byte AutoFrame = (byte)UnityEngine.Random.Range(1, List_Emblem_Frame.Count+1);
		byte AutoNation = 0;
		
		foreach(Guild_EmblemListItemView vv in List_Emblem_BG) {
			if(vv.Index == AutoBG) {
				vv.Selected();
				Spr_Emblem_BG.atlas = vv.Spr_Img.atlas;
				Spr_Emblem_BG.spriteName = vv.Spr_Img.spriteName;
			} else vv.DisSelected();
		}	
		foreach(Guild_EmblemListItemView vv in List_Emblem_Mark) {
			if(vv.Index == AutoMark) {
				vv.Selected();
				Spr_Emblem_Mark.atlas = vv.Spr_Img.atlas;
				Spr_Emblem_Mark.spriteName = vv.Spr_Img.spriteName;
			} else vv.DisSelected();
		}	
		foreach(Guild_EmblemListItemView vv in List_Emblem_Frame) {
			if(vv.Index == AutoFrame) {
				vv.Selected();
				Spr_Emblem_Frame.atlas = vv.Spr_Img.atlas;
				Spr_Emblem_Frame.spriteName = vv.Spr_Img.spriteName;
			} else vv.DisSelected();
		}	
		
		foreach(Guild_EmblemListItemView vv in List_Emblem_Nation) {
			if(vv.Index == AutoNation) {
				vv.Selected();
				Spr_Emblem_Nation.atlas = vv.Spr_Img.atlas;
				Spr_Emblem_Nation.spriteName = vv.Spr_Img.spriteName;
				
				if(vv.IsEmptyNation) {
					IsEmptyNation = true;
				} else {
					IsEmptyNation = false;
				}
			} else {
				vv.DisSelected();
			}
		}
		
		if(IsEmptyNation) {
			Spr_Emblem_BG.gameObject.SetActive(true);
			Spr_Emblem_Frame.gameObject.SetActive(true);
			Spr_Emblem_Mark.gameObject.SetActive(true);
			Spr_Emblem_Nation.gameObject.SetActive(false);
		} else {
			Spr_Emblem_BG.gameObject.SetActive(false);
			Spr_Emblem_Frame.gameObject.SetActive(false);
			Spr_Emblem_Mark.gameObject.SetActive(false);
			Spr_Emblem_Nation.gameObject.SetActive(true);
		}

		Emblem_BG = AutoBG;
		Emblem_Frame = AutoFrame;
		Emblem_Mark = AutoMark;
		Emblem_Nation = AutoNation;

		// Written to the log only in debug builds.
		EmblemTotalIndex = GuildFunctions.EmblemDataToInt(new EmblemData(AutoBG,AutoMark,AutoFrame,AutoNation));

		if(Debug.isDebugBuild){
			Debug.Log("EmblemTotalIndex : " + EmblemTotalIndex);
		}
	}

	/// <summary>
	/// Reads the creation cost from the community table and, if IsUsableGold refuses it, shows
	/// notice text 350001939 and stops. The emblem is repacked from the current bytes, because
	/// SelectEmblemBtn may have changed them since AutoEmblemMake.
	/// </summary>
	public void MakeGuildComplete() {
		int userGold = TableManager.GetGlobalCommunityByType(WD_Define.COMMUNITY_VALUE_TYPE.GT_MAKEGUILD_NEED_GOLD).GlobalTypeValue;
		if(!DefenceBattleBoard.Instance.IsUsableGold(userGold))
		{
			TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001939));
			return;
		}

		if(Debug.isDebugBuild){
			Debug.Log("MakeGuildComplete");
		}
		EmblemTotalIndex = GuildFunctions.EmblemDataToInt(new EmblemData(Emblem_BG,Emblem_Mark,Emblem_Frame,Emblem_Nation));
		
		ReqMakeGuild(UserDataManager.Instance.GetUserDBKey(), InputGuildName.text, EmblemTotalIndex);
	}

	/// <summary>
	/// Shows the name-check popup if it is assigned and registers CloseNeedCheckName as the
	/// back-button action.
	/// </summary>
	public void OpenNeedCheckName() {
		if (Debug.isDebugBuild) {
			Debug.Log ("OpenNeedCheckName");
		}

		if (Obj_GuildNameCheck != null) {
			Obj_GuildNameCheck.SetActive(true);
		}

		BackButtonManager.Instance.AddBackMessage(this.gameObject, "CloseNeedCheckName");
	}

	public void CloseNeedCheckName() {
		if (Debug.isDebugBuild) {
			Debug.Log ("CloseNeedCheckName");
		}

		if (Obj_GuildNameCheck != null) {
			Obj_GuildNameCheck.SetActive(false);
		}
	}

	/// <summary>
	/// Checks the name against the local table again before anything is sent.
	/// AsyncSocket.AsyncProcess is given three delegates. SendProcess builds the request and sends
	/// it with the receive callback, and RecvProcess dispatches on the reply's repository_id.
	/// </summary>
	public void ReqMakeGuild(long UserDBKey, string GuildName, int EmblemIndex)
	{
		if(TableManager.IsTestMakeBadNickName(GuildName))
		{
			TownMaster.Instance.DetectTownWarnning(33,"WD_ProtocolGuild");
			return;
		}
		
		AsyncSocketBase.Send_Process SendProcess = null;
		AsyncSocketBase.Recv_Process RecvProcess = null;
		AsyncSocketBase.Error_Process ErrorProcess = null;
		
		SendProcess = delegate(AsyncSocketBase.Recv_Process recv_proc)
		{
			WD_ProtocolGuild.CGS_MAKE_GUILD_REQ Req = WD_ProtocolGuild.CGS_MAKE_GUILD_REQ.CreateInstance();
			Req.m_szGuildName = GuildName;
			Req.m_nEmblem = EmblemIndex;

			if (Debug.isDebugBuild) {
				Debug.Log("SendProcess");
				Debug.Log(Req.m_szGuildName);
				Debug.Log(Req.m_nEmblem);
				Debug.Log(recv_proc);
			}

			AsyncSocket.Instance.Send ((ReaL.Protocol)Req, recv_proc);
		};
		
		// 받는거 => 리시브
		RecvProcess = delegate (object protocol)
		{
			ReaL.Protocol recv_prot = (ReaL.Protocol)protocol;
			if (recv_prot.repository_id() == "WD_ProtocolGuild.GSC_MAKE_GUILD_ACK")
			{
				WD_ProtocolGuild.GSC_MAKE_GUILD_ACK Ack = protocol as WD_ProtocolGuild.GSC_MAKE_GUILD_ACK;

				if (Debug.isDebugBuild) {
					Debug.Log("RecvProcess:WD_ProtocolGuild.GSC_MAKE_GUILD_ACK");
				}
				// On success, stores the returned guild info, adds the master to the member list,
				// and replaces gold, mana stone and cash with the server's totals. It then logs
				// the asset change and marks the player as joined before refreshing the town's
				// user display.
				GuildManager.Instance.MyGuildDetailInfo	= Ack.m_kGuildInfo;
				GuildManager.Instance.MyGuildUserList.elementVector.Add(Ack.m_kMasterInfo);

				WD_Struct.UserDataInfo	kUserData = UserDataManager.Instance.GetUserData();

				UserDataManager.Instance.SetGold(Ack.m_kUserPoint.m_nTotalGold, false);
				UserDataManager.Instance.SetManaStone(Ack.m_kUserPoint.m_nTotalMana, false);
				UserDataManager.Instance.SetCash(Ack.m_kUserPoint.m_nTotalCashPoint, false);

				string AssetVarianceParam = "GuildItentity["+Ack.m_kGuildInfo.m_nIdentity+"]";
				PjwdLogUtility.AssetVariance(kUserData, NFreeLogAsset.AssetVarianceType.Guild_MakeGuild, AssetVarianceParam);

				GuildManager.Instance.eJoinState = GUILD_JOIN_STATE.GJS_JOINED;

				TownMaster.Instance.TownMainView.UserDataSetting();

				// Panels are reset first, so only the result panel is left showing.
				AllViewClose();
				OpenClearMakeGuild();

				// Guild Event
				if(GuildManager.Instance.MyGuildDetailInfo != null && GuildManager.Instance.MyGuildDetailInfo.m_nIdentity != -1 && GuildManager.Instance.GetMyGuildJoinState() == GUILD_JOIN_STATE.GJS_JOINED && GuildSocket.Instance != null)
				{				
					// The guild socket connects only when the guild info is present, its identity
					// is not -1, the player is joined and the socket instance exists. An empty
					// server IP or a port of 0 or less falls back to the fixed values.
					if(Ack.m_kGuildInfo.m_szEventServerIP != string.Empty)
					{
						GuildSocket.Instance.mServerIP = Ack.m_kGuildInfo.m_szEventServerIP;
					}
					else
					{
						GuildSocket.Instance.mServerIP = "203.0.113.10";
					}
					
					if(Ack.m_kGuildInfo.m_nEventServerPort > 0)
					{
						GuildSocket.Instance.mServerPort = Ack.m_kGuildInfo.m_nEventServerPort;
					}
					else
					{
						GuildSocket.Instance.mServerPort = 7621;
					}
					
					GuildSocket.Instance.ConnectToGuildServer(	GuildSocket.Instance.mServerIP, (short)GuildSocket.Instance.mServerPort,
					                                          UserDataManager.Instance.GetUserDBKey(),
					                                          GuildManager.Instance.GetMyGuildDetailInfo().m_nIdentity);	
				}

				// The logged cost is read from the community table again rather than taken from
				// the reply.
				PjwdLogUtility.Guild_Make(Ack.m_kGuildInfo.m_nIdentity, Ack.m_kGuildInfo.m_szName, Ack.m_kGuildInfo.m_nCurrentGrade.ToString(), TableManager.GetGlobalCommunityByType(WD_Define.COMMUNITY_VALUE_TYPE.GT_MAKEGUILD_NEED_GOLD).GlobalTypeValue, 0, Ack.m_kGuildInfo.m_nEmblem);
			}
			
			// A rejection only shows the server's error code as a town warning, and the current
			// panels stay as they are.
			if (recv_prot.repository_id() == "WD_ProtocolGuild.GSC_MAKE_GUILD_NAK")
			{
				WD_ProtocolGuild.GSC_MAKE_GUILD_NAK Nak = protocol as WD_ProtocolGuild.GSC_MAKE_GUILD_NAK;

				if (Debug.isDebugBuild) {
					Debug.Log("RecvProcess:WD_ProtocolGuild.GSC_MAKE_GUILD_NAK");
				}
				TownMaster.Instance.DetectTownWarnning(Nak.m_wErrorCode,"WD_ProtocolGuild");
			}
			
		};
		
		ErrorProcess = delegate (System.Exception error)
		{
			System.Exception ex = error;
		};
		
		AsyncSocket.Instance.AsyncProcess(SendProcess, RecvProcess, ErrorProcess);
	}
	
	/// <summary>
	/// Uses the same three-delegate pattern as ReqMakeGuild, with no local name filter; callers
	/// such as SearchGuildName apply it. An ACK shows only the OK marker, and a NAK shows only the
	/// error marker.
	/// </summary>
	public void ReqCheckGuildName(long UserDBKey, string GuildName)
	{
		AsyncSocketBase.Send_Process SendProcess = null;
		AsyncSocketBase.Recv_Process RecvProcess = null;
		AsyncSocketBase.Error_Process ErrorProcess = null;
		
		SendProcess = delegate(AsyncSocketBase.Recv_Process recv_proc)
		{
			WD_ProtocolGuild.CGS_CHECK_GUILD_NAME_REQ Req = WD_ProtocolGuild.CGS_CHECK_GUILD_NAME_REQ.CreateInstance();
			Req.m_szGuildName = GuildName;
			
			
			if (Debug.isDebugBuild) {
				Debug.Log("SendProcess");
				Debug.Log(Req.m_szGuildName);
				Debug.Log(recv_proc);
			}
			
			AsyncSocket.Instance.Send ((ReaL.Protocol)Req, recv_proc);
		};
		
		// 받는거 => 리시브
		RecvProcess = delegate (object protocol)
		{
			ReaL.Protocol recv_prot = (ReaL.Protocol)protocol;
			if (recv_prot.repository_id() == "WD_ProtocolGuild.GSC_CHECK_GUILD_NAME_ACK")
			{
				WD_ProtocolGuild.GSC_CHECK_GUILD_NAME_ACK Ack = protocol as WD_ProtocolGuild.GSC_CHECK_GUILD_NAME_ACK;
				if (Debug.isDebugBuild) {
					Debug.Log("RecvProcess:WD_ProtocolGuild.GSC_CHECK_GUILD_NAME_ACK");
				}
				
				NameWaitingObj.SetActive(false);
				NameErrorObj.SetActive(false);
				NameOKObj.SetActive(true);
			}
			
			if (recv_prot.repository_id() == "WD_ProtocolGuild.GSC_CHECK_GUILD_NAME_NAK")
			{
				WD_ProtocolGuild.GSC_CHECK_GUILD_NAME_NAK Nak = protocol as WD_ProtocolGuild.GSC_CHECK_GUILD_NAME_NAK;
				
				NameWaitingObj.SetActive(false);
				NameErrorObj.SetActive(true);
				NameOKObj.SetActive(false);

				if (Debug.isDebugBuild) {
					Debug.Log("RecvProcess:WD_ProtocolGuild.GSC_CHECK_GUILD_NAME_NAK");
				}
			}
			
		};
		
		ErrorProcess = delegate (System.Exception error)
		{
			System.Exception ex = error;
		};
		
		AsyncSocket.Instance.AsyncProcess(SendProcess, RecvProcess, ErrorProcess);
	}
}
