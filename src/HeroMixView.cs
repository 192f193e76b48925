/*
 * Drives a hero mixing screen in which the player picks five heroes of one class from the roster
 * and sends them to the game server to be combined. OpenUI builds the roster from user data,
 * leaving out heroes that are team members, total leader, placed in an altar or keepers. It then
 * sorts the roster by renaming each grid item into a sort string. Clicking a roster item copies it
 * into a second grid of chosen materials, locks roster heroes of other classes and prices the mix
 * from a table row picked by the first material's class. DoMix checks the count and resources,
 * then ReqHeroMix sends the hero keys asynchronously. The reply removes the consumed heroes
 * everywhere, adds the result hero and any item, and opens the reward windows, while
 * List_DeComHeroView, MixHeroCount, tempCompose and IsServerRequest carry the shared state between
 * these steps.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using ReaL;
using UnityEngine;
using WD_Define;
using WD_ProtocolHero;
using WD_Struct;

public class HeroMixView : MonoBehaviour
{
	/// <summary>
	/// Roster items currently shown in Grid_HeroList; heroes consumed by a mix are destroyed and
	/// removed from it in the server reply handler.
	/// </summary>
	protected List<HallOfHeroListItemView> List_HallOfHeroView = new List<HallOfHeroListItemView>();

	/// <summary>
	/// Chosen materials in selection order; the first entry's class picks the compose table row and
	/// the class sent to the server.
	/// </summary>
	protected List<DeCompositionHeroListItemView> List_DeComHeroView = new List<DeCompositionHeroListItemView>();

	/// <summary>
	/// True when the last sort was by class, false when by level; each sort flips its own direction
	/// only when it is pressed twice in a row.
	/// </summary>
	private bool isButtonClass = true;

	private bool isSortClassDes = true;

	private bool isSortLevelDes = true;

	public bool IsViewing;

	/// <summary>
	/// Number of roster items made by MakeHeroItem since the last ClearHeroList; removals in the
	/// mix reply do not lower it.
	/// </summary>
	private int HeroCount;

	/// <summary>
	/// Counts material entries as they are added and removed; it is reset to zero together with
	/// List_DeComHeroView in InitHeroMixList.
	/// </summary>
	private int MixHeroCount;

	public UILabel Label_NowHeroCount;

	public UILabel Label_MaxHeroCount;

	public UILabel Label_MaxEmpty;

	public UIDraggablePanel DPanel_HeroList;

	public UIGrid Grid_HeroList;

	public GameObject HeroListItemPrefab;

	public UIGrid Grid_MixHeroList;

	public GameObject MixHeroListItemPrefab;

	public UISprite SortClassArrow;

	public UISprite SortLevelArrow;

	public UISprite Spr_GetItem;

	public UILabel Label_GetItem;

	public UILabel Label_NeedGold;

	public UILabel Label_NeedMana;

	/// <summary>
	/// Material cap used by SelectHero, DoMix and CheckList_DeComHeroView; AddDeCompositionList,
	/// SettingMixReward and the Mix_Hero arrays use a fixed 5 instead.
	/// </summary>
	public int MaxCount = 5;

	public UIImageButton Btn_DoMix;

	public GetActionResultView GetNormalItem_1;

	public GetActionResultView GetSpecialItem_1;

	public GetItemResultView _GetItemResultView;

	public GameObject Obj_HeroMixGuide;

	/// <summary>
	/// Cost row set by SettingMixReward from the first material's class and read by ReqHeroMix and
	/// its reply handler, so a mix request relies on SettingMixReward having run with at least one
	/// material.
	/// </summary>
	private TBL.WD_HeroCombination.HeroCompose.Values tempCompose;

	public GameObject _UseCashView;

	/// <summary>
	/// Set while a compose request is in flight so that repeated presses send nothing; cleared on
	/// the ACK, the NAK and a socket error.
	/// </summary>
	private bool IsServerRequest;

	/// <summary>
	/// Keys and unit indexes of the sent materials, padded with zeros to five slots, passed by
	/// reference to the mix log after the reply.
	/// </summary>
	private long[] Mix_Hero_DBKey = new long[5];

	private int[] Mix_Hero_Index = new int[5];

	/// <summary>
	/// The material side is reset before the roster is rebuilt, and the Do Mix button state is
	/// refreshed only after both are done.
	/// </summary>
	public void OpenUI()
	{
		TownMaster.Instance.OffHeroLobbyUI();
		TownMaster.Instance.OffHeroLobbyHeroObj();
		CloseGoCashShop();
		InitHeroMixList();
		SettingView();
		CheckList_DeComHeroView();
		IsViewing = true;
		IsServerRequest = false;
		base.gameObject.SetActive(true);
	}

	/// <summary>
	/// The hero lobby is restored only when the town's base menu is the hero lobby; roster items
	/// are destroyed on every close, while the material grid stays until the next OpenUI resets it.
	/// </summary>
	public void CloseUI()
	{
		if (TownMaster.Instance.TownMainView.NowBaseMenuType == TownMainViewController.BaseMenuType.HeroLobby)
		{
			TownMaster.Instance.OnHeroLobbyUI();
			TownMaster.Instance.OnHeroLobbyHeroObj();
		}
		IsViewing = false;
		ClearHeroList();
		base.gameObject.SetActive(false);
	}

	/// <summary>
	/// Lays out the material grid again every frame while the view is open, so added or removed
	/// entries are repositioned without an explicit call.
	/// </summary>
	private void Update()
	{
		if (!IsViewing)
		{
			return;
		}
		if (Grid_MixHeroList != null)
		{
			Grid_MixHeroList.Reposition();
		}
	}

	/// <summary>
	/// Sorts the roster by level by giving each item a name that starts with a zero-padded key,
	/// followed by the class and hero name, and then repositioning the grid.
	/// </summary>
	private void SortLevel()
	{
		// Pressing level again after a level sort reverses the direction; coming from a class sort
		// keeps the last level direction.
		if (!isButtonClass)
		{
			isSortLevelDes = ((!isSortLevelDes) ? true : false);
		}
		if (isSortLevelDes)
		{
			SortLevelArrow.transform.localRotation = Quaternion.Euler(0f, 0f, 270f);
		}
		else
		{
			SortLevelArrow.transform.localRotation = Quaternion.Euler(0f, 0f, 90f);
		}
		isButtonClass = false;
		for (int i = 0; i < List_HallOfHeroView.Count; i++)
		{
			if (!(List_HallOfHeroView[i] == null))
			{
				List_HallOfHeroView[i].transform.name = string.Empty;
				StringBuilder stringBuilder = new StringBuilder();
				int sortKey = 0;
				// Descending uses 999 minus the level so higher levels get smaller keys: a class 3
				// hero at level 25 is named 974_3_ plus the hero name, and ascending gives 025_3_.
				// Because the level is a byte, the key always stays three digits.
				if (isSortLevelDes)
				{
					sortKey = 999 - List_HallOfHeroView[i].HeroInfo.m_byLevel;
				}
				else
				{
					sortKey = List_HallOfHeroView[i].HeroInfo.m_byLevel;
				}
				stringBuilder.Append(string.Format("{0:D3}", sortKey));
				int heroClass = TableManager.GetHeroBase(List_HallOfHeroView[i].HeroInfo.m_nUnitIndex).Class;
				stringBuilder.Append("_");
				stringBuilder.Append(heroClass.ToString());
				Transform itemTransform;
				(itemTransform = List_HallOfHeroView[i].transform).name = itemTransform.name + "_" + TableManager.GetHeroName(List_HallOfHeroView[i].HeroInfo.m_nUnitIndex);
				stringBuilder.Append("_");
				stringBuilder.Append(TableManager.GetHeroName(List_HallOfHeroView[i].HeroInfo.m_nUnitIndex));
				List_HallOfHeroView[i].transform.name = stringBuilder.ToString();
			}
		}
		// ResetPosition scrolls the draggable panel back to its start after the reorder.
		Grid_HeroList.repositionNow = true;
		Grid_HeroList.Reposition();
		if (DPanel_HeroList != null)
		{
			DPanel_HeroList.ResetPosition();
		}
	}

	/// <summary>
	/// Sorts the roster by class first and level second, using the same rename-and-reposition
	/// scheme as SortLevel.
	/// </summary>
	private void SortClass()
	{
		// Flips the class direction only when the previous sort was also by class.
		if (isButtonClass)
		{
			isSortClassDes = ((!isSortClassDes) ? true : false);
		}
		if (isSortClassDes)
		{
			SortClassArrow.transform.localRotation = Quaternion.Euler(0f, 0f, 270f);
		}
		else
		{
			SortClassArrow.transform.localRotation = Quaternion.Euler(0f, 0f, 90f);
		}
		isButtonClass = true;
		for (int i = 0; i < List_HallOfHeroView.Count; i++)
		{
			if (!(List_HallOfHeroView[i] == null))
			{
				List_HallOfHeroView[i].transform.name = string.Empty;
				StringBuilder stringBuilder = new StringBuilder();
				int sortKey = 0;
				// The class key is not zero-padded: a class 3 hero at level 40 becomes 996_40_
				// plus the name when descending, or 3_40_ plus the name when ascending.
				if (isSortClassDes)
				{
					sortKey = 999 - TableManager.GetHeroBase(List_HallOfHeroView[i].HeroInfo.m_nUnitIndex).Class;
				}
				else
				{
					sortKey = TableManager.GetHeroBase(List_HallOfHeroView[i].HeroInfo.m_nUnitIndex).Class;
				}
				stringBuilder.Append(sortKey.ToString());
				int byLevel = List_HallOfHeroView[i].HeroInfo.m_byLevel;
				stringBuilder.Append("_");
				stringBuilder.Append(byLevel.ToString());
				Transform itemTransform;
				(itemTransform = List_HallOfHeroView[i].transform).name = itemTransform.name + "_" + TableManager.GetHeroName(List_HallOfHeroView[i].HeroInfo.m_nUnitIndex);
				stringBuilder.Append("_");
				stringBuilder.Append(TableManager.GetHeroName(List_HallOfHeroView[i].HeroInfo.m_nUnitIndex));
				List_HallOfHeroView[i].transform.name = stringBuilder.ToString();
			}
		}
		Grid_HeroList.repositionNow = true;
		Grid_HeroList.Reposition();
		if (DPanel_HeroList != null)
		{
			DPanel_HeroList.ResetPosition();
		}
	}

	/// <summary>
	/// Resets only the material side. It destroys the material grid's children, zeroes
	/// MixHeroCount, sets both costs to 0 in the default gold colour, closes both result views and
	/// disables Do Mix. Roster selection marks and locks are left untouched.
	/// </summary>
	public void InitHeroMixList()
	{
		List_DeComHeroView.Clear();
		TownMaster.Instance.DeleteGridList(Grid_MixHeroList);
		MixHeroCount = 0;
		if (Label_NeedGold != null)
		{
			Label_NeedGold.text = "0";
			Label_NeedGold.color = new Color32(246, 191, 40, byte.MaxValue);
		}
		if (Label_NeedMana != null)
		{
			Label_NeedMana.text = "0";
			Label_NeedMana.color = new Color32(246, 191, 40, byte.MaxValue);
		}
		if (GetNormalItem_1 != null)
		{
			GetNormalItem_1.Close();
		}
		if (GetSpecialItem_1 != null)
		{
			GetSpecialItem_1.Close();
		}
		if (Spr_GetItem != null)
		{
			Spr_GetItem.gameObject.SetActive(false);
		}
		if (Label_GetItem != null)
		{
			Label_GetItem.gameObject.SetActive(false);
		}
		if (Btn_DoMix != null)
		{
			Btn_DoMix.isEnabled = false;
		}
	}

	public void SettingView()
	{
		SettingHeroList();
	}

	/// <summary>
	/// Destroys every roster item and empties the list; HeroCount is zeroed even when Grid_HeroList
	/// is missing.
	/// </summary>
	public void ClearHeroList()
	{
		if (Grid_HeroList != null)
		{
			TownMaster.Instance.DeleteGridList(Grid_HeroList);
			if (List_HallOfHeroView != null)
			{
				List_HallOfHeroView.Clear();
			}
			Grid_HeroList.repositionNow = true;
			Grid_HeroList.Reposition();
		}
		HeroCount = 0;
	}

	/// <summary>
	/// Rebuilds the roster from MyHeroList; the count and empty labels are only updated when that
	/// list exists.
	/// </summary>
	public void SettingHeroList()
	{
		ClearHeroList();
		if (UserDataManager.Instance.MyHeroList != null)
		{
			for (int i = 0; i < UserDataManager.Instance.MyHeroList.elementVector.Count; i++)
			{
				MakeHeroItem(UserDataManager.Instance.MyHeroList.elementVector[i]);
			}
			Label_NowHeroCount.text = HeroCount.ToString();
			Label_MaxHeroCount.text = TableManager.GetGlobalBaseByType(GLOBALVALUE_TYPE.GT_HEROGET_MAXCOUNT).GlobalTypeValue.ToString();
			if (HeroCount > 0)
			{
				Label_MaxEmpty.gameObject.SetActive(false);
			}
			else
			{
				Label_MaxEmpty.gameObject.SetActive(true);
			}
		}
		// Forcing true before SortClass: after a class sort, isButtonClass is true and SortClass
		// flips this to false, so the roster opens ascending. After a level sort nothing flips and
		// it opens descending.
		isSortClassDes = true;
		SortClass();
	}

	/// <summary>
	/// Builds one roster item for a hero and appends it to Grid_HeroList and List_HallOfHeroView.
	/// Heroes without a base table row, and heroes that are team members, total leader, in an altar
	/// or keepers, get no item and do not count toward HeroCount.
	/// </summary>
	public void MakeHeroItem(HeroInfo _Hero)
	{
		if (TableManager.GetHeroBase(_Hero.m_nUnitIndex) == null)
		{
			return;
		}
		if (UserDataManager.Instance.IsTeamMember(_Hero.m_nUnitDBKey) || UserDataManager.Instance.IsTotalLeaderCheck(_Hero.m_nUnitDBKey) || UserDataManager.Instance.IsPlacedHeroInAltar(_Hero.m_nUnitDBKey) || UserDataManager.Instance.IsKeeperHeroCheck(_Hero.m_nUnitDBKey))
		{
			return;
		}
		GameObject gameObject = UnityEngine.Object.Instantiate(HeroListItemPrefab, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
		HallOfHeroListItemView component = gameObject.GetComponent<HallOfHeroListItemView>();
		component.HeroInfo = _Hero;
		if (TableManager.GetHeroResource(_Hero.m_nUnitIndex) != null)
		{
			TownMaster.Instance.SetSpriteImage(ref component.Spr_HeroImg, TableManager.GetHeroResource(_Hero.m_nUnitIndex).SpriteName1, TableManager.GetHeroResource(_Hero.m_nUnitIndex).AtlasName);
		}
		TownMaster.Instance.SetHeroTypeImg(ref component.Spr_TypeImg, _Hero);
		gameObject.transform.name = string.Empty;
		StringBuilder stringBuilder = new StringBuilder();
		// The initial name is the team number or 9, then the altar number or 9, then the class,
		// for example 9_9_3. SettingHeroList renames it afterwards through SortClass, but a hero
		// added from the mix reply keeps this name.
		if (UserDataManager.Instance.FindHeroTeam(component.HeroInfo.m_nUnitDBKey) == 0)
		{
			component.SetNotTeam();
			stringBuilder.Append("9");
		}
		else
		{
			component.SetTeam(component.HeroInfo.m_nUnitDBKey);
			stringBuilder.Append(UserDataManager.Instance.FindHeroTeam(component.HeroInfo.m_nUnitDBKey).ToString());
		}
		if (UserDataManager.Instance.GetAltarNumberByHeroDBKey(component.HeroInfo.m_nUnitDBKey) != 0)
		{
			component.SetAltar(component.HeroInfo.m_nUnitDBKey);
			stringBuilder.Append("_");
			stringBuilder.Append(UserDataManager.Instance.GetAltarNumberByHeroDBKey(component.HeroInfo.m_nUnitDBKey).ToString());
		}
		else
		{
			component.SetNotAltar();
			stringBuilder.Append("_");
			stringBuilder.Append("9");
		}
		component.Label_Name.text = TableManager.GetHeroName(component.HeroInfo.m_nUnitIndex);
		component.Label_TypeName.text = TableManager.GetHeroTypeName(component.HeroInfo.m_nUnitIndex);
		component.Label_LV.text = _Hero.m_byLevel.ToString();
		// A transcendence level of 2 shows as +2; zero shows nothing.
		if (_Hero.m_byTranscendenceLevel > 0)
		{
			component.Label_Grade.text = "+" + _Hero.m_byTranscendenceLevel;
		}
		else
		{
			component.Label_Grade.text = string.Empty;
		}
		component.Label_Class.text = TownMaster.Instance.ChangeGradeToStarNoBlank(TableManager.GetHeroBase(_Hero.m_nUnitIndex).Class, TableManager.GetHeroBase(_Hero.m_nUnitIndex).MaxClass);
		if (UserDataManager.Instance.IsTotalLeaderCheck(component.HeroInfo.m_nUnitDBKey))
		{
			component.SetCommander();
		}
		else
		{
			component.SetNotCommander();
		}
		stringBuilder.Append("_");
		stringBuilder.Append(TableManager.GetHeroBase(_Hero.m_nUnitIndex).Class.ToString());
		gameObject.transform.name = stringBuilder.ToString();
		gameObject.transform.parent = Grid_HeroList.transform;
		// Usable items send their select message to this view; the others get no target and are
		// shown as not usable.
		if (!UserDataManager.Instance.IsTeamMember(_Hero.m_nUnitDBKey) && !UserDataManager.Instance.IsTotalLeaderCheck(_Hero.m_nUnitDBKey) && !UserDataManager.Instance.IsPlacedHeroInAltar(_Hero.m_nUnitDBKey) && !UserDataManager.Instance.IsKeeperHeroCheck(_Hero.m_nUnitDBKey))
		{
			component.Msg_SelectHero.target = base.gameObject;
			component.OffNotUse();
		}
		else
		{
			component.Msg_SelectHero.target = null;
			component.OnNotUse();
		}
		// The tired timer is shown only when the controller exists and the hero has time left.
		if (HeroTiredController.Instance != null)
		{
			if (HeroTiredController.Instance.GetHeroRemainTiredTime(_Hero.m_nUnitDBKey) > 0)
			{
				component.SettingTiredTime(_Hero, base.gameObject);
			}
			else
			{
				component.OffTired();
			}
		}
		gameObject.transform.localPosition = new Vector3(0f, 0f, 0f);
		gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		// A UIPanel on the prefab instance is destroyed so the item has no panel of its own inside
		// the grid.
		if (gameObject.GetComponent<UIPanel>() != null)
		{
			UnityEngine.Object.Destroy(gameObject.GetComponent<UIPanel>());
		}
		List_HallOfHeroView.Add(component);
		HeroCount++;
	}

	/// <summary>
	/// Clears the selection mark on every roster item with the same DB key.
	/// </summary>
	public void DeSelectHero(HeroInfo HeroInfo)
	{
		foreach (HallOfHeroListItemView item in List_HallOfHeroView)
		{
			if (HeroInfo.m_nUnitDBKey == item.HeroInfo.m_nUnitDBKey)
			{
				item.OffSelect();
			}
		}
	}

	/// <summary>
	/// Destroys the material entry for this hero, lowers the count, disables Do Mix and renumbers
	/// the remaining entries. Once no material is left, every roster lock is lifted and the reward
	/// preview hidden.
	/// </summary>
	private void RemoveMixList(HeroInfo HeroInfo)
	{
		if (List_DeComHeroView != null && Grid_MixHeroList != null)
		{
			for (int i = 0; i < List_DeComHeroView.Count; i++)
			{
				if (List_DeComHeroView[i].HeroInfo.m_nUnitDBKey == HeroInfo.m_nUnitDBKey)
				{
					UnityEngine.Object.Destroy(List_DeComHeroView[i].gameObject);
					List_DeComHeroView.Remove(List_DeComHeroView[i]);
					MixHeroCount--;
					if (Btn_DoMix != null)
					{
						Btn_DoMix.isEnabled = false;
					}
					RemarkHeroMixList();
				}
			}
		}
		if (MixHeroCount == 0)
		{
			AllHeroListLockRelease();
		}
		if (Grid_HeroList != null)
		{
			Grid_HeroList.repositionNow = true;
			Grid_HeroList.Reposition();
		}
		if (Grid_MixHeroList != null)
		{
			Grid_MixHeroList.repositionNow = true;
			Grid_MixHeroList.Reposition();
		}
	}

	/// <summary>
	/// Names each material by its position and offsets it in depth; the entry at index 2 is named 2
	/// and placed at z -200.
	/// </summary>
	private void RemarkHeroMixList()
	{
		for (int i = 0; i < List_DeComHeroView.Count; i++)
		{
			List_DeComHeroView[i].transform.name = i.ToString();
			List_DeComHeroView[i].transform.localPosition = new Vector3(0f, 0f, i * -100);
		}
	}

	/// <summary>
	/// Prices the mix from the first material's class. With materials, it shows the reward preview
	/// and the gold and mana cost, each in red when the player holds less, and enables Do Mix only
	/// at exactly five. With none, it hides the preview and shows zero costs. A missing hero base
	/// or compose row returns before anything is shown.
	/// </summary>
	private void SettingMixReward(List<DeCompositionHeroListItemView> DeComHeroView)
	{
		if (DeComHeroView.Count > 0)
		{
			if (TableManager.GetHeroBase(DeComHeroView[0].HeroInfo.m_nUnitIndex) == null)
			{
				return;
			}
			int heroClass = TableManager.GetHeroBase(DeComHeroView[0].HeroInfo.m_nUnitIndex).Class;
			tempCompose = TableManager.GetHeroCompose(heroClass);
			if (tempCompose == null)
			{
				return;
			}
			if (Spr_GetItem != null)
			{
				Spr_GetItem.gameObject.SetActive(true);
			}
			if (Label_GetItem != null)
			{
				Label_GetItem.gameObject.SetActive(true);
			}
			if (Label_NeedGold != null)
			{
				Label_NeedGold.text = TownMaster.Instance.NumberFormatConverter(tempCompose.NeedGold);
			}
			if (Label_NeedMana != null)
			{
				Label_NeedMana.text = TownMaster.Instance.NumberFormatConverter(tempCompose.NeedManaStone);
			}
			bool canMix = true;
			// A red cost does not disable the button; affordability is checked again in ReqHeroMix
			// before anything is sent.
			if (tempCompose.NeedGold > UserDataManager.Instance.GetGold())
			{
				Label_NeedGold.color = Color.red;
			}
			else
			{
				Label_NeedGold.color = new Color32(246, 191, 40, byte.MaxValue);
			}
			if (tempCompose.NeedManaStone > UserDataManager.Instance.GetManaStone())
			{
				Label_NeedMana.color = Color.red;
			}
			else
			{
				Label_NeedMana.color = new Color32(246, 191, 40, byte.MaxValue);
			}
			if (canMix)
			{
				if (DeComHeroView.Count == 5)
				{
					if (Btn_DoMix != null)
					{
						Btn_DoMix.isEnabled = true;
					}
				}
				else if (Btn_DoMix != null)
				{
					Btn_DoMix.isEnabled = false;
				}
			}
			else if (Btn_DoMix != null)
			{
				Btn_DoMix.isEnabled = false;
			}
		}
		else
		{
			if (Spr_GetItem != null)
			{
				Spr_GetItem.gameObject.SetActive(false);
			}
			if (Label_GetItem != null)
			{
				Label_GetItem.gameObject.SetActive(false);
			}
			if (Label_NeedGold != null)
			{
				Label_NeedGold.text = "0";
			}
			if (Label_NeedMana != null)
			{
				Label_NeedMana.text = "0";
			}
		}
	}

	/// <summary>
	/// Handles a press on a material entry, whose button sits two levels below the entry view. The
	/// hero is unmarked in the roster, removed from the materials, and the prices and button state
	/// are recomputed.
	/// </summary>
	private void SelectDeComHero(GameObject Btn)
	{
		DeCompositionHeroListItemView component = Btn.transform.parent.parent.GetComponent<DeCompositionHeroListItemView>();
		if (component != null)
		{
			DeSelectHero(component.HeroInfo);
			RemoveMixList(component.HeroInfo);
			SettingMixReward(List_DeComHeroView);
			if (Grid_HeroList != null)
			{
				Grid_HeroList.repositionNow = true;
				Grid_HeroList.Reposition();
			}
			if (Grid_MixHeroList != null)
			{
				Grid_MixHeroList.repositionNow = true;
				Grid_MixHeroList.Reposition();
			}
			CheckList_DeComHeroView();
		}
	}

	/// <summary>
	/// Creates a material entry showing the roster hero's data, parents it to Grid_MixHeroList and
	/// counts it; RemarkHeroMixList then names and stacks it by position.
	/// </summary>
	private void AddDeCompositionList(HallOfHeroListItemView ViewData)
	{
		if (ViewData == null || MixHeroListItemPrefab == null)
		{
			return;
		}
		GameObject gameObject = UnityEngine.Object.Instantiate(MixHeroListItemPrefab, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
		DeCompositionHeroListItemView component = gameObject.GetComponent<DeCompositionHeroListItemView>();
		component.HeroInfo = ViewData.HeroInfo;
		if (TableManager.GetHeroResource(ViewData.HeroInfo.m_nUnitIndex) != null)
		{
			TownMaster.Instance.SetSpriteImage(ref component.Spr_HeroImg, TableManager.GetHeroResource(ViewData.HeroInfo.m_nUnitIndex).SpriteName1, TableManager.GetHeroResource(ViewData.HeroInfo.m_nUnitIndex).AtlasName);
		}
		TownMaster.Instance.SetHeroTypeImg(ref component.Spr_TypeImg, ViewData.HeroInfo);
		component.Label_HeroName.text = TableManager.GetHeroName(ViewData.HeroInfo.m_nUnitIndex);
		component.Label_HeroTypeName.text = TableManager.GetHeroTypeName(ViewData.HeroInfo.m_nUnitIndex);
		component.Label_LV.text = ViewData.HeroInfo.m_byLevel.ToString();
		if (ViewData.HeroInfo.m_byTranscendenceLevel > 0)
		{
			component.Label_Grade.text = "+" + ViewData.HeroInfo.m_byTranscendenceLevel;
		}
		else
		{
			component.Label_Grade.text = string.Empty;
		}
		component.Label_Class.text = TownMaster.Instance.ChangeGradeToStarNoBlank(TableManager.GetHeroBase(ViewData.HeroInfo.m_nUnitIndex).Class, TableManager.GetHeroBase(ViewData.HeroInfo.m_nUnitIndex).MaxClass);
		component.Msg_SelectHero.target = base.gameObject;
		gameObject.transform.parent = Grid_MixHeroList.transform;
		gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		MixHeroCount++;
		// Enables at a fixed 5 regardless of MaxCount.
		if (MixHeroCount == 5 && Btn_DoMix != null)
		{
			Btn_DoMix.isEnabled = true;
		}
		List_DeComHeroView.Add(component);
		RemarkHeroMixList();
	}

	/// <summary>
	/// Do Mix is enabled exactly when the material list holds MaxCount entries; the button object
	/// is turned off and back on around the change.
	/// </summary>
	private void CheckList_DeComHeroView()
	{
		Btn_DoMix.gameObject.SetActive(false);
		if (List_DeComHeroView.Count == MaxCount)
		{
			if (Btn_DoMix != null)
			{
				Btn_DoMix.isEnabled = true;
			}
		}
		else if (Btn_DoMix != null)
		{
			Btn_DoMix.isEnabled = false;
		}
		Btn_DoMix.gameObject.SetActive(true);
	}

	/// <summary>
	/// Handles a roster press. A selected hero is taken back out. Otherwise, if there is room, the
	/// hero is marked, added as a material, the cost is refreshed and roster heroes of other
	/// classes are locked.
	/// </summary>
	private void SelectHero(GameObject Btn)
	{
		HallOfHeroListItemView component = Btn.transform.parent.GetComponent<HallOfHeroListItemView>();
		if (component == null)
		{
			return;
		}
		if (component.IsSelect)
		{
			DeSelectHero(component.HeroInfo);
			RemoveMixList(component.HeroInfo);
			SettingMixReward(List_DeComHeroView);
			return;
		}
		// With the list full, only the notice is shown and nothing changes.
		if (List_DeComHeroView.Count >= MaxCount)
		{
			TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350002762));
			return;
		}
		if (component != null)
		{
			component.OnSelect();
			AddDeCompositionList(component);
			SettingMixReward(List_DeComHeroView);
			// Runs after every add using the hero just picked, so the lock set always matches the
			// class of the latest pick.
			CheckSelectHeroSameClass(component);
			if (Grid_HeroList != null)
			{
				Grid_HeroList.repositionNow = true;
				Grid_HeroList.Reposition();
			}
			if (Grid_MixHeroList != null)
			{
				Grid_MixHeroList.repositionNow = true;
				Grid_MixHeroList.Reposition();
			}
			CheckList_DeComHeroView();
		}
	}

	/// <summary>
	/// Unlocks every roster item whose base class equals the picked hero's class and locks the
	/// rest; items without a base row are left as they are. With a class 3 pick, class 3 items
	/// unlock and class 2 or 4 items lock.
	/// </summary>
	protected void CheckSelectHeroSameClass(HallOfHeroListItemView SelectScript)
	{
		if (!(TableManager.GetHeroBase(SelectScript.HeroInfo.m_nUnitIndex) == null))
		{
			short heroClass = TableManager.GetHeroBase(SelectScript.HeroInfo.m_nUnitIndex).Class;
			for (int i = 0; i < List_HallOfHeroView.Count; i++)
			{
				if (!(TableManager.GetHeroBase(List_HallOfHeroView[i].HeroInfo.m_nUnitIndex) == null))
				{
					if (TableManager.GetHeroBase(List_HallOfHeroView[i].HeroInfo.m_nUnitIndex).Class == heroClass)
					{
						List_HallOfHeroView[i].OffLock();
					}
					else
					{
						List_HallOfHeroView[i].OnLock();
					}
				}
			}
		}
	}

	/// <summary>
	/// Lifts the lock on every roster item that has a base row and hides the reward preview icon
	/// and label.
	/// </summary>
	protected void AllHeroListLockRelease()
	{
		for (int i = 0; i < List_HallOfHeroView.Count; i++)
		{
			if (!(TableManager.GetHeroBase(List_HallOfHeroView[i].HeroInfo.m_nUnitIndex) == null))
			{
				List_HallOfHeroView[i].OffLock();
			}
		}
		if (Spr_GetItem != null)
		{
			Spr_GetItem.gameObject.SetActive(false);
		}
		if (Label_GetItem != null)
		{
			Label_GetItem.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Entry point of the mix button. It needs MaxCount materials and a GetRemainItem of at least
	/// one; otherwise it shows the matching notice and sends nothing.
	/// </summary>
	public void DoMix()
	{
		if (List_DeComHeroView.Count < MaxCount)
		{
			TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350002762));
		}
		else if (UserDataManager.Instance.GetRemainItem() < 1)
		{
			TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001315));
		}
		else
		{
			ReqHeroMix(List_DeComHeroView);
		}
	}

	/// <summary>
	/// Back-button target registered after a result hero is shown; closes both result views and
	/// clears the material side for the next mix.
	/// </summary>
	public void CloseGetGoodsWindow()
	{
		if (GetNormalItem_1 != null)
		{
			GetNormalItem_1.Close();
		}
		if (GetSpecialItem_1 != null)
		{
			GetSpecialItem_1.Close();
		}
		InitHeroMixList();
	}

	/// <summary>
	/// Loads and instantiates the guide prefab on first use and caches it in Obj_HeroMixGuide;
	/// later calls only show it. Back-button messages inside the guide go to BackButtonManager and
	/// its other button messages go to this view. Each show registers CloseHeroMixGuide as a back
	/// message.
	/// </summary>
	public void OpenHeroMixGuide()
	{
		if (Obj_HeroMixGuide == null)
		{
			GameObject gameObject = BundleResources.Load("Prefab/GUI/Town/Panel(MixGuide)") as GameObject;
			if (gameObject != null)
			{
				Obj_HeroMixGuide = UnityEngine.Object.Instantiate(gameObject) as GameObject;
				Obj_HeroMixGuide.transform.parent = base.transform;
				Obj_HeroMixGuide.transform.transform.localPosition = new Vector3(0f, 53f, -1310f);
				Obj_HeroMixGuide.transform.localScale = Vector3.one;
				UIButtonMessage[] componentsInChildren = Obj_HeroMixGuide.GetComponentsInChildren<UIButtonMessage>(true);
				foreach (UIButtonMessage buttonMessage in componentsInChildren)
				{
					UIButtonMessageBackButton backButton = buttonMessage as UIButtonMessageBackButton;
					if (backButton != null)
					{
						buttonMessage.target = BackButtonManager.Instance.gameObject;
					}
					else
					{
						buttonMessage.target = base.gameObject;
					}
				}
			}
		}
		if (Obj_HeroMixGuide != null)
		{
			Obj_HeroMixGuide.SetActive(true);
			BackButtonManager.Instance.AddBackMessage(base.gameObject, "CloseHeroMixGuide");
		}
	}

	public void CloseHeroMixGuide()
	{
		if (Obj_HeroMixGuide != null)
		{
			Obj_HeroMixGuide.SetActive(false);
		}
	}

	/// <summary>
	/// Shows the cash prompt that ReqHeroMix opens when gold or mana is short, and registers
	/// CloseGoCashShop with the back button.
	/// </summary>
	public void OpenGoCashShop()
	{
		if (_UseCashView != null)
		{
			_UseCashView.gameObject.SetActive(true);
			BackButtonManager.Instance.AddBackMessage(base.gameObject, "CloseGoCashShop");
		}
	}

	public void CloseGoCashShop()
	{
		if (_UseCashView != null)
		{
			_UseCashView.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Clears all pending back messages, switches to the town view and opens the shop, then
	/// registers ChangeToLobbyView on the town master as the back step.
	/// </summary>
	public void GoCashShop()
	{
		BackButtonManager.Instance.CleanArrayList();
		TownMaster.Instance.ChangeToTownView();
		GlobalData.Instance.GlobalTempValue = 4;
		TownMaster.Instance.TownMainView.ChangeView(TownMainViewController.ViewType.Shop);
		BackButtonManager.Instance.AddBackMessage(TownMaster.Instance.gameObject, "ChangeToLobbyView");
	}

	private IEnumerator ServerReqDelay(float DelayTime)
	{
		IsServerRequest = true;
		yield return new WaitForSeconds(DelayTime);
		IsServerRequest = false;
	}

	/// <summary>
	/// Sends the materials' DB keys to the server. It returns first on an in-flight request, then
	/// on the board's gold and mana usability checks (both with a notice). Last, it checks the
	/// local balances, which open the cash prompt instead of a notice.
	/// </summary>
	public void ReqHeroMix(List<DeCompositionHeroListItemView> MixHeroList)
	{
		if (IsServerRequest)
		{
			return;
		}
		if (!DefenceBattleBoard.Instance.IsUsableGold(tempCompose.NeedGold))
		{
			TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001939));
			return;
		}
		if (!DefenceBattleBoard.Instance.IsUsableMana(tempCompose.NeedManaStone))
		{
			TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001939));
			return;
		}
		if (tempCompose.NeedGold > UserDataManager.Instance.GetGold() || tempCompose.NeedManaStone > UserDataManager.Instance.GetManaStone())
		{
			OpenGoCashShop();
			return;
		}
		// Collects the keys in material order; the reply handler uses this same list to remove the
		// consumed heroes.
		LongLongList tempList = new LongLongList();
		tempList.elementVector.Clear();
		foreach (DeCompositionHeroListItemView MixHero in MixHeroList)
		{
			tempList.elementVector.Add(MixHero.HeroInfo.m_nUnitDBKey);
		}
		for (int i = 0; i < 5; i++)
		{
			if (i < MixHeroList.Count)
			{
				Mix_Hero_DBKey[i] = MixHeroList[i].HeroInfo.m_nUnitDBKey;
				Mix_Hero_Index[i] = MixHeroList[i].HeroInfo.m_nUnitIndex;
			}
			else
			{
				Mix_Hero_DBKey[i] = 0L;
				Mix_Hero_Index[i] = 0;
			}
		}
		// The send step builds the compose request from the keys and the first material's class,
		// leaving the class at its default when that hero has no base row. It raises
		// IsServerRequest before the socket send.
		AsyncSocketBase.Send_Process Send = delegate(AsyncSocketBase.Recv_Process recv_proc)
		{
			CGS_HERO_COMPOSE_REQ composeReq = CGS_HERO_COMPOSE_REQ.CreateInstance();
			composeReq.m_kHeros = tempList;
			if (TableManager.GetHeroBase(MixHeroList[0].HeroInfo.m_nUnitIndex) != null)
			{
				composeReq.m_byClass = (byte)TableManager.GetHeroBase(MixHeroList[0].HeroInfo.m_nUnitIndex).Class;
			}
			IsServerRequest = true;
			AsyncSocket.Instance.Send(composeReq, recv_proc);
		};
		AsyncSocketBase.Recv_Process AD_Complete = delegate(object protocol)
		{
			Protocol recvProtocol = (Protocol)protocol;
			// The ACK and the NAK are matched by their repository id strings, so renaming either
			// protocol type silently stops that branch from running.
			if (recvProtocol.repository_id() == "WD_ProtocolHero.GSC_HERO_COMPOSE_ACK")
			{
				// Gold and mana are replaced with the totals from the reply rather than reduced
				// locally.
				GSC_HERO_COMPOSE_ACK composeAck = recvProtocol as GSC_HERO_COMPOSE_ACK;
				UserDataInfo userData = UserDataManager.Instance.GetUserData();
				UserDataManager.Instance.SetGold(composeAck.m_nTotalGold);
				UserDataManager.Instance.SetManaStone(composeAck.m_nTotalManaStone);
				if (Btn_DoMix != null)
				{
					Btn_DoMix.gameObject.SetActive(false);
					Btn_DoMix.isEnabled = false;
					Btn_DoMix.gameObject.SetActive(true);
				}
				string logText = "HeroDBKey";
				for (int i = 0; i < tempList.elementVector.Count; i++)
				{
					logText = logText + " [" + tempList.elementVector[i] + "]";
				}
				PjwdLogUtility.AssetVariance(userData, NFreeLogAsset.AssetVarianceType.HeroManage_HeroMix, logText);
				TownMaster.Instance.TownMenuView.UserDataSetting();
				// Each consumed key is dropped from user data, from the hero manage view and from
				// this roster; the roster loop runs backwards so a removal does not skip the next
				// item.
				for (int j = 0; j < tempList.elementVector.Count; j++)
				{
					UserDataManager.Instance.RemoveHeroList(tempList.elementVector[j]);
					TownMaster.Instance._HeroManageViewController.DeleteHeroListItem(tempList.elementVector[j]);
					for (int k = List_HallOfHeroView.Count - 1; k >= 0; k--)
					{
						if (List_HallOfHeroView[k].HeroInfo.m_nUnitDBKey == tempList.elementVector[j])
						{
							UnityEngine.Object.Destroy(List_HallOfHeroView[k].gameObject);
							List_HallOfHeroView.Remove(List_HallOfHeroView[k]);
						}
					}
				}
				AllHeroListLockRelease();
				// A unit index above zero means a hero was produced. It is added to user data and
				// both views, then shown in the special result view for class 3 and above or the
				// normal one below. CloseGetGoodsWindow is registered as the back step.
				if (composeAck.m_kHeroInfo.m_nUnitIndex > 0)
				{
					UserDataManager.Instance.AddHyHeroList(composeAck.m_kHeroInfo);
					TownMaster.Instance._HeroManageViewController.MakeHeroItem(composeAck.m_kHeroInfo);
					MakeHeroItem(composeAck.m_kHeroInfo);
					if (TableManager.GetHeroBase(composeAck.m_kHeroInfo.m_nUnitIndex) != null)
					{
						if (TableManager.GetHeroBase(composeAck.m_kHeroInfo.m_nUnitIndex).Class >= 3)
						{
							if (GetSpecialItem_1 != null)
							{
								GetSpecialItem_1.SettingHeroData(composeAck.m_kHeroInfo);
								GetSpecialItem_1.Open();
								GetSpecialItem_1.PlayCustomEffect();
							}
						}
						else if (GetNormalItem_1 != null)
						{
							GetNormalItem_1.SettingHeroData(composeAck.m_kHeroInfo);
							GetNormalItem_1.Open();
							GetNormalItem_1.PlayCustomEffect();
						}
					}
					BackButtonManager.Instance.AddBackMessage(base.gameObject, "CloseGetGoodsWindow");
					QuestManager.Instance.CheckAllQuestCondition(QUEST_CONDITION.QT_HERO_GET_AMOUNT, composeAck.m_kHeroInfo.m_nUnitIndex, 1);
				}
				// An item reward is shown, stored and the material side cleared at once; when only
				// a hero was produced, the material side is cleared later by CloseGetGoodsWindow.
				if (composeAck.m_kItemInfo.m_nIndex > 0)
				{
					if (_GetItemResultView != null)
					{
						_GetItemResultView.SettingView(composeAck.m_kItemInfo);
						_GetItemResultView.Open();
					}
					UserDataManager.Instance.AddMyStoreHouseItemList(composeAck.m_kItemInfo.m_nIndex, (int)composeAck.m_kItemInfo.m_nCount);
					InitHeroMixList();
				}
				// The shown count comes from the list size, since removals in this handler do not
				// change HeroCount.
				Label_NowHeroCount.text = List_HallOfHeroView.Count.ToString();
				if (List_HallOfHeroView.Count > 0)
				{
					Label_MaxEmpty.gameObject.SetActive(false);
				}
				else
				{
					Label_MaxEmpty.gameObject.SetActive(true);
				}
				Grid_HeroList.repositionNow = true;
				Grid_HeroList.Reposition();
				CheckList_DeComHeroView();
				IsServerRequest = false;
				QuestManager.Instance.CheckAllQuestCondition(QUEST_CONDITION.QT_HERO_COMBINATION_AMOUNT, composeAck.m_kHeroInfo.m_nUnitIndex, 1);
				PjwdLogUtility.Hero_Mix(tempCompose.NeedGold, tempCompose.NeedManaStone, ref Mix_Hero_Index, ref Mix_Hero_DBKey, composeAck.m_kHeroInfo.m_nUnitIndex, composeAck.m_kItemInfo.m_nIndex, composeAck.m_kItemInfo.m_nCount);
			}
			// A NAK shows the server error code through the town warning and frees the request
			// flag; the chosen materials stay selected.
			if (recvProtocol.repository_id() == "WD_ProtocolHero.GSC_HERO_COMPOSE_NAK")
			{
				GSC_HERO_COMPOSE_NAK composeNak = recvProtocol as GSC_HERO_COMPOSE_NAK;
				TownMaster.Instance.DetectTownWarnning(composeNak.m_wErrorCode, "WD_ProtocolTown");
				IsServerRequest = false;
			}
		};
		// A socket failure only clears the request flag, so the player can press again.
		AsyncSocketBase.Error_Process AE_Error = delegate(Exception error)
		{
			IsServerRequest = false;
		};
		AsyncSocket.Instance.AsyncProcess(Send, AD_Complete, AE_Error);
	}
}
