/*
 * Runs the production screen for one production building: it picks the building, lists the
 * soldiers or items it can make, shows the building's current queue and sends recruit, cancel and
 * pay-to-finish requests. UIOn picks the building, registers itself with SettingProductView and
 * fills both lists; UIOff undoes that registration and clears them. Each frame asks EntityMaster
 * for a tick count, and on ticks refreshes the first queue row, the total remaining time and the
 * cash cost. Soldier recruiting uses press and release handlers whose tap or held-press count
 * becomes the ProductCount passed to ReqProductSoldier. The availability checks leave their reason
 * in ProductWarnningMessage for each button's lock overlay.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Button handlers here take a GameObject because the list builders point each entry's
/// UIButtonMessage targets at this object. The casts to ProductSoldierViewController in the soldier
/// paths expect the running instance to be that subclass.
/// </summary>
public class ProductViewController : GameViewController
{
	public UICamera ViewCamera;
	public GameObject TopParent;
	public BuildController MainBuilder;
	public ProductionBuilding SelectBuildingScript;
	/// <summary>
	/// Queue slot transforms, one per child of ProductingItemList. Start sizes the array,
	/// InitProductingItemListObjects fills it, and the tap handlers rebuild it from the current
	/// children. The SettingProductingList overloads index it by queue position, so a queue must
	/// not have more entries than there are slots.
	/// </summary>
	public Transform[] ProductingItemListObjects;
	/// <summary>
	/// Row of the entry currently in production; Update2 writes the building's remaining time, tint
	/// and time label into it on each tick.
	/// </summary>
	public ProductItemParameter FirstProductingItem;
	public GameObject ProductionItemList;
	public UIGrid ProductionItemListGrid;
	/// <summary>
	/// Slots reused by MakeTempProductSoldier for the local queue preview; a slot whose IsSetting
	/// is false counts as free.
	/// </summary>
	public List<ProductItemParameter> ProductingItemListViews = new List<ProductItemParameter>();
	/// <summary>
	/// Producible buttons in build order, filled by the two Initialize methods and emptied by
	/// ClearSoldierList and UIOff.
	/// </summary>
	public List<ProductItemParameter> ProductBtnViews = new List<ProductItemParameter>();
	/// <summary>
	/// Button last pressed, tapped or opened for info; the press-and-hold loop reads it to know
	/// which soldier to add.
	/// </summary>
	private ProductItemParameter SelectProductBtnView;
	public GameObject ProductionItemPrefab;
	public GameObject ProductingItemList;
	public ProductItemInfoWindowView _ProductItemInfoWindowView;
	public UILabel TotalProductTime;
	public UILabel TotalPopulationSpace;
	public UILabel TotalLimitPopulationSpace;
	/// <summary>
	/// Seconds left on the whole queue as summed by TotalMakeTimeUpdate; zero or less disables
	/// pay-to-finish.
	/// </summary>
	public float TotalProductTimeValue;
	/// <summary>
	/// Reason text written by the availability checks and LockProducting. OnLockUI shows whatever
	/// it holds at that moment, so a check must run just before its result is shown.
	/// </summary>
	protected string ProductWarnningMessage;
	/// <summary>
	/// Blocks a second pay-to-finish request while one is pending; separate from the building's own
	/// IsServerRequest, which gates recruit requests.
	/// </summary>
	private bool IsServerRequest;
	/// <summary>
	/// Soldiers queued for the timed spawn loop in MakeSoldierNPC, read by index in order.
	/// </summary>
	protected WD_Struct.RecruitInfoList tempProductSoldierList = new WD_Struct.RecruitInfoList();
	/// <summary>
	/// Cash cost of finishing the queue, set by TotalUseCashUpdate and sent unchanged by UseCash.
	/// </summary>
	protected int NeedCashValue;
	public UseCashView _UseCashView;
	public UseCashView _NeedCashView;
	public UIImageButton Btn_UseCash;
	public UILabel UseNeedCash;
	public UIDraggableCamera DragCamera_Soldier;
	/// <summary>
	/// Drag camera x when a hold starts; Update2 measures movement against it.
	/// </summary>
	public float DragCameraFirstPos;
	public float DragCameraPos;
	/// <summary>
	/// Gate for MakeProductItem and DeleteProductItem: each clears it when it goes ahead, and UIOn
	/// sets it back to true.
	/// </summary>
	public bool IsRequestOK = true;
	/// <summary>
	/// Size passed to InstantiateUnitForUI for each soldier button's 3D model.
	/// </summary>
	public int Unit3DSizeFix = 270;
	/// <summary>
	/// Ticks counted during the current hold; reset to zero whenever a threshold fires.
	/// </summary>
	public int PressNowCount;
	/// <summary>
	/// Units collected by the current tap or hold, sent with the recruit request and reset to zero
	/// afterwards.
	/// </summary>
	public int ProductCount;
	/// <summary>
	/// True from a press that passed the checks in InvokePressProductSoldier until its release.
	/// </summary>
	private bool IsPressInputBtn;
	/// <summary>
	/// Stays true until a hold passes PressStartActiveCount ticks; while it is set, a release
	/// counts as a tap.
	/// </summary>
	private bool IsPressLock = true;
	/// <summary>
	/// Ticks a hold must exceed before units are added repeatedly; at one tick per frame that is 16
	/// frames.
	/// </summary>
	public int PressStartActiveCount = 15;
	/// <summary>
	/// Ticks between added units once repeating; the counter must exceed this, so 6 ticks per unit
	/// at the default.
	/// </summary>
	public int PressActiveCount = 5;
	/// <summary>
	/// When set, moving the soldier drag camera during a hold ends the hold as if the button were
	/// released.
	/// </summary>
	public bool DragStopPlag;
	public AudioClip AudioClip_MakeSoldier;
	public UseCashOtherEffectView _UseCashOtherEffectView;
	public UseCashMagicianEffectView _UseCashMagicianEffectView;
	public UseCashGemEffectView _UseCashGemEffectView;
	/// <summary>
	/// Leftover time that EntityMaster.GetUpdateCount carries between frames through its ref
	/// parameter.
	/// </summary>
	private float mRemainTime;
	/// <summary>
	/// TotalRepeatCount and NowRepeatCount bound the timed loop in MakeSoldierNPC.
	/// </summary>
	private int TotalRepeatCount;
	private int NowRepeatCount;
	private int MakeSoldierIndex;
	private int MakeSoldierCount;
	/// <summary>
	/// Building key stored by the pay-to-finish reply for the NPC spawn loop; -1 when no loop is
	/// pending.
	/// </summary>
	private long SelectBuildingDBKey = -1L;
	private GameObject SelectBuildingObj;
	private ProductionBuilding SelectRepeatScript;
	private WD_Struct.SoldierInfoList MakeNPCSoldierList = new WD_Struct.SoldierInfoList();
	/// <summary>
	/// Sizes the slot array to the queue's child count once; InitProductingItemListObjects fills it
	/// on every UIOn. If no grid is assigned, the UIGrid on ProductionItemList is used.
	/// </summary>
	private void Start()
	{
		this.ProductingItemListObjects = new Transform[this.ProductingItemList.transform.childCount];
		if (this.ProductionItemListGrid == null)
		{
			this.ProductionItemListGrid = this.ProductionItemList.GetComponent<UIGrid>();
		}
	}
	/// <summary>
	/// Takes the screen down in roughly the reverse order of UIOn: hides it, destroys the
	/// producible list, releases the cash lock and closes the info popup. It then detaches from the
	/// building with SettingProductView(null) before dropping the reference, so the building no
	/// longer holds this view.
	/// </summary>
	public override void UIOff()
	{
		if (this.TopParent != null)
		{
			this.TopParent.SetActive(false);
		}
		this.IsViewing = false;
		this.ClearSoldierList();
		if (this._UseCashView != null)
		{
			this._UseCashView.OffLock();
		}
		if (this._ProductItemInfoWindowView != null)
		{
			this._ProductItemInfoWindowView.Close();
		}
		if (this.SelectBuildingScript != null)
		{
			this.SelectBuildingScript.SettingProductView(null);
		}
		this.SelectBuildingScript = null;
		this.ProductBtnViews.Clear();
		this.SelectProductBtnView = null;
		base.SetCameraActive(false);
		base.OffBaseMenu(true);
	}
	/// <summary>
	/// Resets only the pay-to-finish pending flag; no other state is touched.
	/// </summary>
	public override void InitGameView()
	{
		this.IsServerRequest = false;
	}
	protected override GameObject GetUICamera()
	{
		if (this.ViewCamera == null)
		{
			return null;
		}
		return this.ViewCamera.gameObject;
	}
	/// <summary>
	/// Chooses the building. It uses MainBuilder's selection, after asking TownMaster to restore
	/// one if none is set. Failing that, it takes the first ProductionBuilding in EntityMaster's
	/// update list and selects and detects it as well. With no production building at all, the
	/// screen closes and the town menu opens.
	/// </summary>
	public override void UIOn()
	{
		if (this.MainBuilder.SelectedObstacle == null)
		{
			TownMaster.Instance.SelectBuildingRecover();
		}
		this.SelectBuildingScript = null;
		if (this.MainBuilder.SelectedObstacle != null)
		{
			this.SelectBuildingScript = this.MainBuilder.SelectedObstacle.GetComponent<ProductionBuilding>();
		}
		if (this.SelectBuildingScript == null)
		{
			// The as-cast yields null for entries that are not production buildings, so the scan
			// skips them and stops at the first match.
			for (int i = 0; i < EntityMaster.Instance.UpdateBuildings.size; i++)
			{
				ProductionBuilding productionBuilding = EntityMaster.Instance.UpdateBuildings[i] as ProductionBuilding;
				if (!(productionBuilding == null))
				{
					this.SelectBuildingScript = productionBuilding;
					TownMaster.Instance._BuildController.SelectedObstacle = productionBuilding.gameObject;
					TownMaster.Instance.TownMainView._GamePlayViewController.DetectBuilding(productionBuilding.gameObject);
					break;
				}
			}
		}
		if (this.SelectBuildingScript == null)
		{
			this.UIOff();
			TownMaster.Instance.TownMainView.ChangeView(TownMainViewController.ViewType.TownMenu, false);
			return;
		}
		if (this.TopParent != null)
		{
			this.TopParent.SetActive(true);
		}
		base.BaseInitUSerDataSetting();
		this.SetBaseBuildingName();
		this.OnBaseMenu(true);
		if (this._ProductItemInfoWindowView != null)
		{
			this._ProductItemInfoWindowView.Close();
		}
		this.CloseUseCashWindow();
		this.CloseNeedCashWindow();
		// The view is registered with the building and the slots are reset before
		// GetSelectBuildingProduct writes the queue into them.
		this.SelectBuildingScript.SettingProductView(this);
		this.InitProductingItemListObjects();
		this.GetSelectBuildingProduct(this.SelectBuildingScript);
		this.TotalMakeTimeUpdate();
		// With an empty queue the pay-to-finish button stays visible but disabled and shows 1, the
		// same minimum TotalUseCashUpdate applies outside the tutorial.
		if (this.TotalProductTimeValue <= 0f)
		{
			this.Btn_UseCash.isEnabled = false;
			this.Btn_UseCash.gameObject.SetActive(true);
			this.UseNeedCash.text = "1";
		}
		if (this.DragCamera_Soldier != null)
		{
			this.DragCamera_Soldier.gameObject.SetActive(true);
			// Records the drag position at opening so Update2 measures movement from here.
			if (this.DragStopPlag)
			{
				this.DragCameraFirstPos = this.DragCamera_Soldier.gameObject.transform.position.x;
			}
		}
		this.IsRequestOK = true;
		this.IsViewing = true;
		base.SetCameraActive(true);
	}
	/// <summary>
	/// Refreshes costs, levels and locks for soldier buildings only; other product types return
	/// unchanged.
	/// </summary>
	public override void UpdateViewList()
	{
		if (this.SelectBuildingScript == null)
		{
			return;
		}
		if (this.SelectBuildingScript._ProductType == ProductionBuilding.ProductType.Soldier)
		{
			this.UpdateProductionSoldierList();
		}
	}
	/// <summary>
	/// Rebuilds the producible list for the building's product type and, for soldiers, the queue
	/// display, then lays out the grid.
	/// </summary>
	public void GetSelectBuildingProduct(ProductionBuilding SelectBuilding)
	{
		if (this.SelectBuildingScript._ProductType == ProductionBuilding.ProductType.Soldier)
		{
			this.InitializeProductListSoldier();
			if (this.SelectBuildingScript._ProductingSoldierList != null)
			{
				this.SettingProductingList(this.SelectBuildingScript._ProductingSoldierList);
			}
		}
		else
		{
			this.InitializeProductList();
		}
		if (this.ProductionItemListGrid != null)
		{
			// Reposition lays the grid out now; repositionNow asks for another layout on the
			// grid's next update, after entries destroyed this frame are gone.
			this.ProductionItemListGrid.Reposition();
			this.ProductionItemListGrid.repositionNow = true;
		}
	}
	/// <summary>
	/// EntityMaster reports how many update ticks are due and keeps its leftover in mRemainTime,
	/// which it receives by reference so it survives between frames; all per-tick work happens in
	/// Update2.
	/// </summary>
	private void Update()
	{
		int iCount = 0;
		EntityMaster.Instance.GetUpdateCount(out iCount, ref this.mRemainTime);
		this.Update2(iCount);
	}
	/// <summary>
	/// Runs only while the view is visible, on frames with at least one tick, and with a building
	/// chosen. For soldiers it advances the press-and-hold state first, then refreshes the first
	/// queue row, the total time and the cash cost.
	/// </summary>
	private void Update2(int iCount)
	{
		if (!this.IsViewing)
		{
			return;
		}
		if (iCount == 0)
		{
			return;
		}
		if (this.SelectBuildingScript == null)
		{
			return;
		}
		if (this.ProductingItemList != null)
		{
			if (this.SelectBuildingScript._ProductType == ProductionBuilding.ProductType.Soldier)
			{
				if (this.DragStopPlag && this.DragCamera_Soldier != null)
				{
					this.DragCameraPos = this.DragCamera_Soldier.gameObject.transform.position.x;
					// A drag of more than 0.1 units in x during a hold ends the hold through
					// InvokeEndProductSoldier and restarts the measurement from the new position.
					if (Mathf.Abs(this.DragCameraPos - this.DragCameraFirstPos) > 0.1f)
					{
						this.InvokeEndProductSoldier();
						this.DragCameraFirstPos = this.DragCamera_Soldier.gameObject.transform.position.x;
					}
				}
				this.UpdateProductSoldier(iCount);
			}
			// The first row mirrors the building's live countdown: gray while the building is not
			// ready, white when it is, and a fixed table string once the time reaches zero.
			if (this.ProductingItemList.transform.childCount >= 1)
			{
				this.FirstProductingItem.NowTime = this.SelectBuildingScript.NowRemainTime;
				if (!this.SelectBuildingScript.IsReady)
				{
					this.FirstProductingItem.ItemImageSprite.color = Color.gray;
				}
				else
				{
					this.FirstProductingItem.ItemImageSprite.color = Color.white;
				}
				if (this.SelectBuildingScript.NowRemainTime > 0f)
				{
					this.FirstProductingItem.ItemNeedSecLabel.text = TownMaster.Instance.SecondToViewTime(this.SelectBuildingScript.NowRemainTime);
				}
				else
				{
					this.FirstProductingItem.ItemNeedSecLabel.text = TableManager.GetETCString(350001631, eRegionCode.NONE);
				}
				this.TotalMakeTimeUpdate();
				if (this.SelectBuildingScript._ProductType == ProductionBuilding.ProductType.Soldier)
				{
					this.TotalUseCashUpdate();
					// An empty queue locks the cash window with a value of 1; any remaining time
					// unlocks it.
					if (this.TotalProductTimeValue <= 0f)
					{
						if (this._UseCashView != null)
						{
							this._UseCashView.OnLock(1);
						}
					}
					else if (this._UseCashView != null)
					{
						this._UseCashView.OffLock();
					}
				}
			}
		}
	}
	/// <summary>
	/// Resets every queue slot to count 0 and hides it. It indexes the array built in Start, so the
	/// child count must not have grown since then.
	/// </summary>
	public void InitProductingItemListObjects()
	{
		for (int i = 0; i < this.ProductingItemList.transform.childCount; i++)
		{
			this.ProductingItemListObjects[i] = this.ProductingItemList.transform.GetChild(i);
			this.ProductingItemListObjects[i].GetComponent<ProductItemParameter>().Count = 0;
			this.ProductingItemListObjects[i].gameObject.SetActive(false);
		}
	}
	/// <summary>
	/// Locks every producible button with the same message, which also stays in
	/// ProductWarnningMessage.
	/// </summary>
	public void LockProducting(string Msg)
	{
		foreach (ProductItemParameter current in this.ProductBtnViews)
		{
			this.ProductWarnningMessage = Msg;
			current.OnLockUI(this.ProductWarnningMessage);
		}
	}
	/// <summary>
	/// Removes the lock overlay from every button without checking affordability.
	/// </summary>
	public void UnlockProducting()
	{
		foreach (ProductItemParameter current in this.ProductBtnViews)
		{
			current.OffLockUI();
		}
	}
	/// <summary>
	/// Refreshes the item buttons in place from current buffs and stock. While the default building
	/// is farming, every button is locked with a table message and nothing else changes. Otherwise
	/// each button gets its buffed time and costs, owned material counts and a lock decided by
	/// IsProductItemTest.
	/// </summary>
	public void UpdateProductionItemList()
	{
		if (this.ProductBtnViews == null)
		{
			return;
		}
		if (TownMaster.Instance.TownMainView._GamePlayViewController.SelectDefaultBuildingScript != null && TownMaster.Instance.TownMainView._GamePlayViewController.SelectDefaultBuildingScript.BuildingState == WD_Define.BUILDING_STATE.BS_FARMING)
		{
			this.LockProducting(TableManager.GetETCString(350001392, eRegionCode.NONE));
			return;
		}
		using (List<ProductItemParameter>.Enumerator enumerator = this.ProductBtnViews.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				ProductItemParameter current = enumerator.Current;
				// The default building is checked for each button, so with none selected the loop
				// leaves every button untouched.
				if (TownMaster.Instance.TownMainView._GamePlayViewController.SelectDefaultBuildingScript != null)
				{
					// Unlike InitializeProductList there is no ContainsKey check here, so each
					// button's ItemIndex is expected to be in ItemProduction.map.
					TBL.WD_Item.ItemProduction.Values values = TBL.WD_Item.ItemProduction.map[current.ItemIndex];
					int num = 0;
					int num2 = 0;
					current.MakeTime = TownMaster.Instance.TownMenuView.NowBuff_GetProductItem_Time(current.ItemIndex);
					current.ItemNeedSecLabel.text = TownMaster.Instance.SecondToViewTime(TownMaster.Instance.TownMenuView.NowBuff_GetProductItem_Time(current.ItemIndex));
					// A material slot counts only when its index is not -1 and its needed count is
					// at least 1. The owned count turns red when it is below the need, for example
					// 3 owned against 5 needed.
					if (values.Material1_Index != -1 && values.Material1Count >= 1)
					{
						current.Label_HaveItem1Count.text = UserDataManager.Instance.GetItemCountByCode(values.Material1_Index).ToString();
						if (values.Material1Count > UserDataManager.Instance.GetItemCountByCode(values.Material1_Index))
						{
							current.Label_HaveItem1Count.color = Color.red;
						}
						else
						{
							current.Label_HaveItem1Count.color = Color.white;
						}
					}
					if (values.Material2_Index != -1 && values.Material2Count >= 1)
					{
						current.Label_HaveItem2Count.text = UserDataManager.Instance.GetItemCountByCode(values.Material2_Index).ToString();
						if (values.Material2Count > UserDataManager.Instance.GetItemCountByCode(values.Material2_Index))
						{
							current.Label_HaveItem2Count.color = Color.red;
						}
						else
						{
							current.Label_HaveItem2Count.color = Color.white;
						}
					}
					num = TownMaster.Instance.TownMenuView.NowBuff_GetProductItem_Gold(current.ItemIndex);
					current.NeedGold = num;
					num2 = TownMaster.Instance.TownMenuView.NowBuff_GetProductItem_MansStone(current.ItemIndex);
					current.NeedManaStone = num2;
					// During the tutorial both cost labels show a fixed table string, in step with
					// the checks, which skip cost limits in the tutorial.
					if (GlobalData.Instance.IsTutorialPlaying)
					{
						current.ItemNeedGoldLabel.text = TableManager.GetETCString(350003024, eRegionCode.NONE);
						current.ItemNeedCrystalLabel.text = TableManager.GetETCString(350003024, eRegionCode.NONE);
					}
					else
					{
						current.ItemNeedGoldLabel.text = TownMaster.Instance.NumberFormatConverter(num);
						current.ItemNeedCrystalLabel.text = TownMaster.Instance.NumberFormatConverter(num2);
					}
					current.Label_HaveItemCount.text = UserDataManager.Instance.GetItemCountByCode(current.ItemIndex).ToString();
					// The test writes ProductWarnningMessage just before OnLockUI reads it, so
					// each locked button shows its own reason.
					if (this.IsProductItemTest(current.ItemIndex, current.NeedGold, current.NeedManaStone))
					{
						current.OffLockUI();
					}
					else
					{
						current.OnLockUI(this.ProductWarnningMessage);
					}
				}
			}
		}
	}
	/// <summary>
	/// Builds the item buttons from scratch. Existing children are destroyed first. Then every
	/// index in the building's max product list that has both an ItemInfo and an ItemProduction row
	/// gets a prefab instance with name, buffed time and costs, sell prices, sprite, population and
	/// up to two material slots. Indices missing from either table are skipped without notice.
	/// </summary>
	private void InitializeProductList()
	{
		if (this.SelectBuildingScript == null)
		{
			return;
		}
		Transform[] array = new Transform[this.ProductionItemList.transform.childCount];
		for (int i = 0; i < this.ProductionItemList.transform.childCount; i++)
		{
			array[i] = this.ProductionItemList.transform.GetChild(i);
			UnityEngine.Object.Destroy(array[i].gameObject);
		}
		// With no product list, the old entries are already destroyed and the method stops,
		// leaving the grid empty.
		if (this.SelectBuildingScript.GetMaxProductList() == null)
		{
			return;
		}
		this.ProductBtnViews.Clear();
		List<int> maxProductList = this.SelectBuildingScript.GetMaxProductList();
		foreach (int current in maxProductList)
		{
			if (TBL.WD_Item.ItemInfo.map.ContainsKey(current))
			{
				if (TBL.WD_Item.ItemProduction.map.ContainsKey(current))
				{
					TBL.WD_Item.ItemInfo.Values values = TBL.WD_Item.ItemInfo.map[current];
					TBL.WD_Item.ItemProduction.Values values2 = TBL.WD_Item.ItemProduction.map[current];
					GameObject gameObject = UnityEngine.Object.Instantiate(this.ProductionItemPrefab, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
					ProductItemParameter component = gameObject.GetComponent<ProductItemParameter>();
					component.ItemIndex = values2.ItemIndex;
					component.ItemType = values.ItemType;
					component.ItemName = TableManager.GetItemName(values.ItemIndex);
					component.ItemNameLabel.text = TableManager.GetItemName(values.ItemIndex);
					component.MakeTime = TownMaster.Instance.TownMenuView.NowBuff_GetProductItem_Time(current);
					component.ItemNeedSecLabel.text = TownMaster.Instance.SecondToViewTime(TownMaster.Instance.TownMenuView.NowBuff_GetProductItem_Time(current));
					int num = 0;
					int num2 = 0;
					num = TownMaster.Instance.TownMenuView.NowBuff_GetProductItem_Gold(current);
					component.NeedGold = num;
					num2 = TownMaster.Instance.TownMenuView.NowBuff_GetProductItem_MansStone(current);
					component.NeedManaStone = num2;
					component.ItemNeedGoldLabel.text = TownMaster.Instance.NumberFormatConverter(num);
					component.ItemNeedCrystalLabel.text = TownMaster.Instance.NumberFormatConverter(num2);
					component.Label_SellGold.text = TownMaster.Instance.NumberFormatConverter(TableManager.GetItemBase(current).SellGold);
					component.Label_SellManaStone.text = TownMaster.Instance.NumberFormatConverter(TableManager.GetItemBase(current).SellManastone);
					component.ItemImageName = values.SpriteName;
					TownMaster.Instance.SetSpriteImage(ref component.ItemImageSprite, values.SpriteName, values.AtlasName);
					component.PopulationSpace = values2.Count;
					if (component.ItemNeedResidentLabel != null)
					{
						component.ItemNeedResidentLabel.text = values2.Count.ToString();
					}
					component.Label_HaveItemCount.text = UserDataManager.Instance.GetItemCountByCode(current).ToString();
					// Material slot one is shown only for a real index with a count of at least 1;
					// otherwise its parts are hidden and the closed sprite is shown in their
					// place. Slot two below follows the same rule.
					if (values2.Material1_Index != -1 && values2.Material1Count >= 1)
					{
						TownMaster.Instance.SetSpriteImage(ref component.Spr_NeedItem1, TableManager.GetItemBase(values2.Material1_Index).SpriteName, TableManager.GetItemBase(values2.Material1_Index).AtlasName);
						component.Label_HaveItem1Count.text = UserDataManager.Instance.GetItemCountByCode(values2.Material1_Index).ToString();
						component.Label_NeedItem1Count.text = values2.Material1Count.ToString();
						if (values2.Material1Count > UserDataManager.Instance.GetItemCountByCode(values2.Material1_Index))
						{
							component.Label_HaveItem1Count.color = Color.red;
						}
						else
						{
							component.Label_HaveItem1Count.color = Color.white;
						}
						// Tooltip messages for materials go to the town main view, not to this
						// controller.
						component.Msg_NeedItem1.target = TownMaster.Instance.TownMainView.gameObject;
						component._NeedItem1ToolTipDataView.SettingItemIndex(values2.Material1_Index);
						component.Spr_NeedItem1.enabled = true;
						component.Label_HaveItem1Count.enabled = true;
						component.Label_NeedItem1Count.enabled = true;
						component.Label_SlashItem1.enabled = true;
						component.Spr_CloseItem1.enabled = false;
					}
					else
					{
						component.Spr_NeedItem1.enabled = false;
						component.Label_HaveItem1Count.enabled = false;
						component.Label_NeedItem1Count.enabled = false;
						component.Label_SlashItem1.enabled = false;
						component.Spr_CloseItem1.enabled = true;
					}
					if (values2.Material2_Index != -1 && values2.Material2Count >= 1)
					{
						TownMaster.Instance.SetSpriteImage(ref component.Spr_NeedItem2, TableManager.GetItemBase(values2.Material2_Index).SpriteName, TableManager.GetItemBase(values2.Material2_Index).AtlasName);
						component.Label_HaveItem2Count.text = UserDataManager.Instance.GetItemCountByCode(values2.Material2_Index).ToString();
						component.Label_NeedItem2Count.text = values2.Material2Count.ToString();
						if (values2.Material2Count > UserDataManager.Instance.GetItemCountByCode(values2.Material2_Index))
						{
							component.Label_HaveItem2Count.color = Color.red;
						}
						else
						{
							component.Label_HaveItem2Count.color = Color.white;
						}
						component.Msg_NeedItem2.target = TownMaster.Instance.TownMainView.gameObject;
						component._NeedItem2ToolTipDataView.SettingItemIndex(values2.Material2_Index);
						component.Spr_NeedItem2.enabled = true;
						component.Label_HaveItem2Count.enabled = true;
						component.Label_NeedItem2Count.enabled = true;
						component.Label_SlashItem2.enabled = true;
						component.Spr_CloseItem2.enabled = false;
					}
					else
					{
						component.Spr_NeedItem2.enabled = false;
						component.Label_HaveItem2Count.enabled = false;
						component.Label_NeedItem2Count.enabled = false;
						component.Label_SlashItem2.enabled = false;
						component.Spr_CloseItem2.enabled = true;
					}
					if (component != null)
					{
						component._UIButtonMessage.target = base.gameObject;
						component._UIButtonItemInfoMessage.target = base.gameObject;
					}
					// Item entries are named by item index, while soldier entries use a
					// zero-padded OrderNum.
					gameObject.name = values2.ItemIndex.ToString();
					gameObject.transform.parent = this.ProductionItemList.transform;
					gameObject.transform.localPosition = new Vector3(0f, 0f, 0f);
					gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
					this.ProductBtnViews.Add(component);
					// The lock is decided after the button joins the list, with the same test
					// UpdateProductionItemList uses.
					if (this.IsProductItemTest(current, component.NeedGold, component.NeedManaStone))
					{
						component.OffLockUI();
					}
					else
					{
						component.OnLockUI(this.ProductWarnningMessage);
					}
					if (gameObject.GetComponent<UIPanel>() != null)
					{
						UnityEngine.Object.Destroy(gameObject.GetComponent<UIPanel>());
					}
				}
			}
		}
	}
	/// <summary>
	/// Deactivates every button; ShowTutorialUnit can then bring back only the tutorial's unit.
	/// </summary>
	public void HideAll()
	{
		foreach (ProductItemParameter current in this.ProductBtnViews)
		{
			current.gameObject.SetActive(false);
		}
	}
	/// <summary>
	/// Does nothing outside the tutorial or when the tutorial names no unit (index 0). Otherwise it
	/// reactivates every button whose ItemIndex equals that unit.
	/// </summary>
	public void ShowTutorialUnit()
	{
		if (!GlobalData.Instance.IsTutorialPlaying || MainTutorial.Instance.GeneratableUnitIndex == 0)
		{
			return;
		}
		using (List<ProductItemParameter>.Enumerator enumerator = this.ProductBtnViews.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				ProductItemParameter current = enumerator.Current;
				if (current.ItemIndex == MainTutorial.Instance.GeneratableUnitIndex)
				{
					current.gameObject.SetActive(true);
				}
			}
		}
	}
	/// <summary>
	/// Refreshes soldier buttons in place: tutorial visibility and dragging, buffed gold and mana
	/// stone costs, the owned unit level, and the lock from IsProductSoldierTest(int). It neither
	/// adds nor removes buttons.
	/// </summary>
	public void UpdateProductionSoldierList()
	{
		using (List<ProductItemParameter>.Enumerator enumerator = this.ProductBtnViews.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				ProductItemParameter current = enumerator.Current;
				// In the tutorial with a named unit, dragging is off and other units are hidden;
				// the named unit's own active state is left as it is.
				if (GlobalData.Instance.IsTutorialPlaying && MainTutorial.Instance.GeneratableUnitIndex != 0)
				{
					current.DragCamera.enabled = false;
					if (MainTutorial.Instance.GeneratableUnitIndex != current.ItemIndex)
					{
						current.gameObject.SetActive(false);
					}
				}
				else
				{
					current.DragCamera.enabled = true;
					current.gameObject.SetActive(true);
				}
				int num = 0;
				int num2 = 0;
				num = TownMaster.Instance.TownMenuView.NowBuff_GetRecruitSoldier_Gold(current.ItemIndex);
				current.NeedGold = num;
				num2 = TownMaster.Instance.TownMenuView.NowBuff_GetRecruitSoldier_ManaStone(current.ItemIndex);
				current.NeedManaStone = num2;
				if (GlobalData.Instance.IsTutorialPlaying)
				{
					current.ItemNeedGoldLabel.text = TableManager.GetETCString(350003024, eRegionCode.NONE);
					current.ItemNeedCrystalLabel.text = TableManager.GetETCString(350003024, eRegionCode.NONE);
				}
				else
				{
					current.ItemNeedGoldLabel.text = TownMaster.Instance.NumberFormatConverter(num);
					current.ItemNeedCrystalLabel.text = TownMaster.Instance.NumberFormatConverter(num2);
				}
				current.UnitLevel = this.GetMySoldierLevel(current.ItemIndex);
				current.Label_Lv.text = current.UnitLevel.ToString();
				if (this.IsProductSoldierTest(current.ItemIndex))
				{
					current.OffLockUI();
				}
				else
				{
					current.OnLockUI(this.ProductWarnningMessage);
				}
			}
		}
	}
	/// <summary>
	/// Returns the first button whose ItemIndex matches, or null.
	/// </summary>
	public ProductItemParameter GetProductSoldierByIndex(int iUnitIndex)
	{
		ProductItemParameter productItemParameter = this.ProductBtnViews.Find((ProductItemParameter x) => x.ItemIndex == iUnitIndex);
		return productItemParameter;
	}
	/// <summary>
	/// Destroys the grid's entries through TownMaster and empties the button list; the queue
	/// display is not touched.
	/// </summary>
	public void ClearSoldierList()
	{
		if (this.ProductionItemListGrid != null)
		{
			TownMaster.Instance.DeleteGridList(this.ProductionItemListGrid);
		}
		this.ProductBtnViews.Clear();
	}
	/// <summary>
	/// Builds one button per soldier from the SoldierProduction list, in table order. A row is used
	/// only if its SoldierAutoIndex has a SoldierBase row, its BuildingLevel and OrderNum are not
	/// -1, and its Level equals the player's refinement level for that soldier. One soldier index
	/// is additionally gated by a configuration flag.
	/// </summary>
	private void InitializeProductListSoldier()
	{
		if (this.SelectBuildingScript == null)
		{
			return;
		}
		this.ClearSoldierList();
		foreach (TBL.WD_Soldier.SoldierProduction.Values current in TBL.WD_Soldier.SoldierProduction.list)
		{
			if (TBL.WD_Soldier.SoldierBase.map.ContainsKey(current.SoldierAutoIndex))
			{
				if (current.BuildingLevel != -1)
				{
					if (current.OrderNum != -1)
					{
						if (current.Level == UserDataManager.Instance.GetSoldierRefinementLevel(current.SoldierIndex))
						{
							if (SolriTroSDKManager.Instance.Conf.soldierguardian_yn || current.SoldierIndex != 20000901)
							{
								GameObject gameObject = UnityEngine.Object.Instantiate(this.ProductionItemPrefab, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
								ProductItemParameter component = gameObject.GetComponent<ProductItemParameter>();
								// In the tutorial with a named unit, only that unit's button is
								// active and dragging is off for every button.
								if (GlobalData.Instance.IsTutorialPlaying && MainTutorial.Instance.GeneratableUnitIndex > 0)
								{
									if (current.SoldierIndex != MainTutorial.Instance.GeneratableUnitIndex)
									{
										component.gameObject.SetActive(false);
									}
									else
									{
										component.gameObject.SetActive(true);
									}
									component.DragCamera.enabled = false;
								}
								else
								{
									component.gameObject.SetActive(true);
									component.DragCamera.enabled = true;
								}
								component.ItemIndex = current.SoldierIndex;
								component.UnitLevel = this.GetMySoldierLevel(current.SoldierIndex);
								component.Label_Lv.text = component.UnitLevel.ToString();
								component.ItemType = WD_Define.UNIT_CATEGORY.UT_SOLDIER.ToString();
								component.ItemName = TableManager.GetSoldierName(current.SoldierIndex, 1);
								component.ItemNameLabel.text = TableManager.GetSoldierName(current.SoldierIndex, 1);
								// Make time is the table CompleteSec without buffs, while the
								// costs below use buffed values.
								component.MakeTime = current.CompleteSec;
								component.ItemNeedSecLabel.text = TownMaster.Instance.SecondToViewTime(current.CompleteSec);
								if (component.Spr_SpecialTemaMark != null)
								{
									// Team number 0, 1 or 2 picks a mark sprite and -1 hides the
									// mark; any other value leaves the mark active with the
									// prefab's sprite.
									int soldierSpecialTeamNumber = UserDataManager.Instance.GetSoldierSpecialTeamNumber(current.SoldierIndex);
									if (soldierSpecialTeamNumber != -1)
									{
										component.Spr_SpecialTemaMark.gameObject.SetActive(true);
										switch (soldierSpecialTeamNumber)
										{
										case 0:
											component.Spr_SpecialTemaMark.spriteName = "DragonType01";
											break;
										case 1:
											component.Spr_SpecialTemaMark.spriteName = "DragonType02";
											break;
										case 2:
											component.Spr_SpecialTemaMark.spriteName = "DragonType00";
											break;
										}
									}
									else
									{
										component.Spr_SpecialTemaMark.gameObject.SetActive(false);
									}
								}
								int num = 0;
								int num2 = 0;
								num = TownMaster.Instance.TownMenuView.NowBuff_GetRecruitSoldier_Gold(current.SoldierIndex);
								component.NeedGold = num;
								num2 = TownMaster.Instance.TownMenuView.NowBuff_GetRecruitSoldier_ManaStone(current.SoldierIndex);
								component.NeedManaStone = num2;
								if (GlobalData.Instance.IsTutorialPlaying)
								{
									component.ItemNeedGoldLabel.text = TableManager.GetETCString(350003024, eRegionCode.NONE);
									component.ItemNeedCrystalLabel.text = TableManager.GetETCString(350003024, eRegionCode.NONE);
								}
								else
								{
									component.ItemNeedGoldLabel.text = TownMaster.Instance.NumberFormatConverter(num);
									component.ItemNeedCrystalLabel.text = TownMaster.Instance.NumberFormatConverter(num2);
								}
								component.ItemImageName = TableManager.GetSoldierResource(current.SoldierIndex, 1).SpriteName1;
								// Creates a 3D model of the unit at the player's level, moves it
								// and its children to the GUI layer, and places it under the
								// button's 3D parent with a fixed tilt and turn.
								component.Obj_3DInst = UnitManager.Instance.InstantiateUnitForUI(current.SoldierIndex, (float)this.Unit3DSizeFix, true, true, true, false, component.UnitLevel);
								if (component.Obj_3DInst != null)
								{
									NGUITools.SetLayer(component.Obj_3DInst, LayerMask.NameToLayer("GUI"));
									component.Obj_3DInst.transform.parent = component.Trans_3DParent;
									component.Obj_3DInst.transform.localPosition = new Vector3(0f, 0f, 0f);
									component.Obj_3DInst.transform.localEulerAngles = new Vector3(15f, 180f, 0f);
								}
								if (this.DragCamera_Soldier != null)
								{
									// Dragging a button scrolls the shared soldier drag camera.
									component.DragCamera.draggableCamera = this.DragCamera_Soldier;
								}
								component.ItemImageSprite.gameObject.SetActive(false);
								component.PopulationSpace = TableManager.GetSoldierBase(current.SoldierIndex, 1).Population;
								if (component.ItemNeedResidentLabel != null)
								{
									component.ItemNeedResidentLabel.text = component.PopulationSpace.ToString();
								}
								if (component != null)
								{
									component._UIButtonMessage.target = base.gameObject;
									component._UIButtonItemInfoMessage.target = base.gameObject;
									// Every UIButtonMessage on that object is retargeted, not just
									// the first, so all its press and release messages reach this
									// controller.
									UIButtonMessage[] components = component._UIButtonMessage.GetComponents<UIButtonMessage>();
									if (components != null)
									{
										for (int i = 0; i < components.Length; i++)
										{
											components[i].target = base.gameObject;
										}
									}
								}
								// OrderNum below 10 gets a leading zero: 7 becomes "07" while 12
								// stays "12", so the names compare as text in numeric order for
								// values up to 99.
								if (current.OrderNum < 10)
								{
									StringBuilder stringBuilder = new StringBuilder();
									stringBuilder.Append("0");
									stringBuilder.Append(current.OrderNum.ToString());
									gameObject.name = stringBuilder.ToString();
								}
								else
								{
									gameObject.name = current.OrderNum.ToString();
								}
								gameObject.transform.parent = this.ProductionItemList.transform;
								gameObject.transform.localPosition = new Vector3(0f, 0f, 0f);
								gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
								this.ProductBtnViews.Add(component);
								if (gameObject.GetComponent<UIPanel>() != null)
								{
									UnityEngine.Object.Destroy(gameObject.GetComponent<UIPanel>());
								}
								// Uses the row overload of IsProductSoldierTest, which reads
								// BuildingLevel and costs from this row directly.
								if (this.IsProductSoldierTest(current))
								{
									component.OffLockUI();
								}
								else
								{
									component.OnLockUI(this.ProductWarnningMessage);
								}
							}
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Searches the player's soldiers in order and returns the first matching unit's level, or 1
	/// when the unit is not owned or the list is null.
	/// </summary>
	public int GetMySoldierLevel(int UnitIndex)
	{
		if (UserDataManager.Instance.MySoldierList != null)
		{
			foreach (WD_Struct.SoldierInfo current in UserDataManager.Instance.MySoldierList.elementVector)
			{
				if ((int)current.m_nUnitIndex == UnitIndex)
				{
					return (int)current.m_byLevel;
				}
			}
		}
		return 1;
	}
	/// <summary>
	/// Decides whether one more unit of this soldier can be queued and leaves the reason in
	/// ProductWarnningMessage. Checks run in order and the first failure wins: base row, building
	/// level, population, then gold and mana stone, which the tutorial skips. Costs come from the
	/// production row for the player's refinement level, not from the buffed values shown on the
	/// button.
	/// </summary>
	public bool IsProductSoldierTest(int TableIndex)
	{
		int soldierRefinementLevel = UserDataManager.Instance.GetSoldierRefinementLevel(TableIndex);
		// The production row is used later without a null check, so it must exist for the current
		// refinement level.
		TBL.WD_Soldier.SoldierProduction.Values soldierProduction = TableManager.GetSoldierProduction(TableIndex, soldierRefinementLevel);
		if (TableManager.GetSoldierBase(TableIndex, 1) == null)
		{
			// A missing base row leaves the raw index as the message.
			this.ProductWarnningMessage = TableIndex.ToString();
			return false;
		}
		int population = TableManager.GetSoldierBase(TableIndex, 1).Population;
		// Counts units in production, units owned and one more of this soldier: 10 + 30 + 2 = 42
		// against a limit of 40 fails, while a total of exactly 40 passes.
		int num = TownMaster.Instance.GetNowProductingSoldierPop() + TownMaster.Instance.GetNowPopulation() + population;
		int num2 = TownMaster.Instance.GetNowLimitPopulationDefaultBuilding();
		// The table text's [#BUILDINGNAME] and %1 are replaced with the selected building's name
		// and the level the row requires.
		if ((int)soldierProduction.BuildingLevel > TableManager.GetBuildingInfo(this.SelectBuildingScript.TableIndex).BuildingLevel)
		{
			string value = TableManager.GetETCString(350001042, eRegionCode.NONE);
			value = value.Replace("[#BUILDINGNAME]", TownMaster.Instance.GetSelectBuildingName());
			value = value.Replace("%1", soldierProduction.BuildingLevel.ToString());
			this.ProductWarnningMessage = value;
			return false;
		}
		if (num > num2)
		{
			this.ProductWarnningMessage = TableManager.GetETCString(350001390, eRegionCode.NONE);
			return false;
		}
		if (!GlobalData.Instance.IsTutorialPlaying && (int)soldierProduction.ProduceGold > UserDataManager.Instance.GetGold(false))
		{
			string value2 = TableManager.GetETCString(350001214, eRegionCode.NONE);
			value2 = value2.Replace("%1", soldierProduction.ProduceGold.ToString());
			this.ProductWarnningMessage = value2;
			return false;
		}
		if (!GlobalData.Instance.IsTutorialPlaying && (int)soldierProduction.ProduceManaStone > UserDataManager.Instance.GetManaStone(false))
		{
			string value3 = TableManager.GetETCString(350001230, eRegionCode.NONE);
			value3 = value3.Replace("%1", soldierProduction.ProduceManaStone.ToString());
			this.ProductWarnningMessage = value3;
			return false;
		}
		this.ProductWarnningMessage = string.Empty;
		return true;
	}
	/// <summary>
	/// Same checks in the same order as the index overload, but BuildingLevel and costs come from
	/// the given row rather than a lookup by refinement level.
	/// </summary>
	public bool IsProductSoldierTest(TBL.WD_Soldier.SoldierProduction.Values SoldierItem)
	{
		if (TableManager.GetSoldierBase(SoldierItem.SoldierIndex, 1) == null)
		{
			this.ProductWarnningMessage = SoldierItem.SoldierIndex.ToString();
			return false;
		}
		int population = TableManager.GetSoldierBase(SoldierItem.SoldierIndex, 1).Population;
		int num = TownMaster.Instance.GetNowProductingSoldierPop() + TownMaster.Instance.GetNowPopulation() + population;
		int num2 = TownMaster.Instance.GetNowLimitPopulationDefaultBuilding();
		if ((int)SoldierItem.BuildingLevel > TableManager.GetBuildingInfo(this.SelectBuildingScript.TableIndex).BuildingLevel)
		{
			string value = TableManager.GetETCString(350001042, eRegionCode.NONE);
			value = value.Replace("[#BUILDINGNAME]", TownMaster.Instance.GetSelectBuildingName());
			value = value.Replace("%1", SoldierItem.BuildingLevel.ToString());
			this.ProductWarnningMessage = value;
			return false;
		}
		if (num > num2)
		{
			this.ProductWarnningMessage = TableManager.GetETCString(350001390, eRegionCode.NONE);
			return false;
		}
		if (!GlobalData.Instance.IsTutorialPlaying && (int)SoldierItem.ProduceGold > UserDataManager.Instance.GetGold(false))
		{
			string value2 = TableManager.GetETCString(350001214, eRegionCode.NONE);
			value2 = value2.Replace("%1", SoldierItem.ProduceGold.ToString());
			this.ProductWarnningMessage = value2;
			return false;
		}
		if (!GlobalData.Instance.IsTutorialPlaying && (int)SoldierItem.ProduceManaStone > UserDataManager.Instance.GetManaStone(false))
		{
			string value3 = TableManager.GetETCString(350001230, eRegionCode.NONE);
			value3 = value3.Replace("%1", SoldierItem.ProduceManaStone.ToString());
			this.ProductWarnningMessage = value3;
			return false;
		}
		this.ProductWarnningMessage = string.Empty;
		return true;
	}
	/// <summary>
	/// Index -1 or 0 means no material is needed and passes. Otherwise a single storehouse entry
	/// with that index must hold at least ItemCount; entries with the same index are not added up,
	/// so a need of 5 with entries of 3 and 4 fails.
	/// </summary>
	public bool IsItemHave(int ItemIndex, int ItemCount)
	{
		if (ItemIndex == -1 || ItemIndex == 0)
		{
			return true;
		}
		foreach (WD_Struct.ItemInfo current in UserDataManager.Instance.MyStoreHouseItemList.elementVector)
		{
			if ((int)current.m_nIndex == ItemIndex && (int)current.m_nCount >= ItemCount)
			{
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Returns whether the item appears in the produce list of the building's table row; no level
	/// is compared.
	/// </summary>
	public bool IsBuildingLevel(int ProductItem, int Buildingindex)
	{
		int[] itemProduceIndexs = TableManager.GetBuildingProduce(Buildingindex).ItemProduceIndexs;
		foreach (int current in itemProduceIndexs)
		{
			if (current == ProductItem)
			{
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Item counterpart of IsProductSoldierTest. In order: the building's row must list the item,
	/// both materials must be in stock, then the given gold and mana stone costs must be covered,
	/// which the tutorial skips. Each failure stores a filled-in table message; success stores a
	/// fixed literal.
	/// </summary>
	public bool IsProductItemTest(int ProductItem, int NeedGold, int NeedCrystal)
	{
		if (!this.IsBuildingLevel(ProductItem, this.SelectBuildingScript.TableIndex))
		{
			string value = TableManager.GetETCString(350001042, eRegionCode.NONE);
			value = value.Replace("[#BUILDINGNAME]", TableManager.GetBuildingNameForTableIndex(this.SelectBuildingScript.TableIndex));
			// %1 becomes the building level at which the building can make this item, as
			// GetProduceBuildingLevel reports it.
			value = value.Replace("%1", this.SelectBuildingScript.GetProduceBuildingLevel(ProductItem).ToString());
			this.ProductWarnningMessage = value;
			return false;
		}
		if (!this.IsItemHave(TableManager.GetItemProductionBase(ProductItem).Material1_Index, TableManager.GetItemProductionBase(ProductItem).Material1Count))
		{
			string value2 = TableManager.GetETCString(350001215, eRegionCode.NONE);
			value2 = value2.Replace("[#ITEMNAME]", TableManager.GetItemName(TableManager.GetItemProductionBase(ProductItem).Material1_Index));
			value2 = value2.Replace("%1", TableManager.GetItemProductionBase(ProductItem).Material1Count.ToString());
			this.ProductWarnningMessage = value2;
			return false;
		}
		if (!this.IsItemHave(TableManager.GetItemProductionBase(ProductItem).Material2_Index, TableManager.GetItemProductionBase(ProductItem).Material2Count))
		{
			string value3 = TableManager.GetETCString(350001215, eRegionCode.NONE);
			value3 = value3.Replace("[#ITEMNAME]", TableManager.GetItemName(TableManager.GetItemProductionBase(ProductItem).Material2_Index));
			value3 = value3.Replace("%1", TableManager.GetItemProductionBase(ProductItem).Material2Count.ToString());
			this.ProductWarnningMessage = value3;
			return false;
		}
		if (!GlobalData.Instance.IsTutorialPlaying && NeedGold > UserDataManager.Instance.GetGold(false))
		{
			string value4 = TableManager.GetETCString(350001214, eRegionCode.NONE);
			value4 = value4.Replace("%1", NeedGold.ToString());
			this.ProductWarnningMessage = value4;
			return false;
		}
		if (!GlobalData.Instance.IsTutorialPlaying && NeedCrystal > UserDataManager.Instance.GetManaStone(false))
		{
			string value5 = TableManager.GetETCString(350001230, eRegionCode.NONE);
			value5 = value5.Replace("%1", NeedCrystal.ToString());
			this.ProductWarnningMessage = value5;
			return false;
		}
		this.ProductWarnningMessage = "테스트 조건불가!!";
		return true;
	}
	/// <summary>
	/// Destroys every queue row. Unity defers Destroy to the end of the frame, so childCount does
	/// not shrink while the loop runs.
	/// </summary>
	public void ClearProductList()
	{
		if (this.ProductingItemList != null)
		{
			Transform[] array = new Transform[this.ProductingItemList.transform.childCount];
			for (int i = 0; i < this.ProductingItemList.transform.childCount; i++)
			{
				array[i] = this.ProductingItemList.transform.GetChild(i);
				UnityEngine.Object.Destroy(array[i].gameObject);
			}
		}
	}
	/// <summary>
	/// Hides every queue row without destroying it, so the slots can be filled again.
	/// </summary>
	public void OffProductList()
	{
		if (this.ProductingItemList != null)
		{
			Transform[] array = new Transform[this.ProductingItemList.transform.childCount];
			for (int i = 0; i < this.ProductingItemList.transform.childCount; i++)
			{
				array[i] = this.ProductingItemList.transform.GetChild(i);
				array[i].gameObject.SetActive(false);
			}
		}
	}
	/// <summary>
	/// Writes the building's recruit queue into the slots. All slots are first activated and marked
	/// unset; each queue entry then fills the next slot in order, and slots still unset are hidden
	/// at the end. A null element list therefore hides every slot.
	/// </summary>
	public void SettingProductingList(WD_Struct.RecruitInfoList ProductingList)
	{
		if (ProductingList != null && this.ProductingItemListObjects != null)
		{
			for (int i = 0; i < this.ProductingItemListObjects.Length; i++)
			{
				this.ProductingItemListObjects[i].gameObject.SetActive(true);
				this.ProductingItemListObjects[i].GetComponent<ProductItemParameter>().IsSetting = false;
			}
			int num = 0;
			if (ProductingList.elementVector != null)
			{
				// An empty queue returns the building to idle with its timer and remaining time
				// cleared.
				if (ProductingList.elementVector.Capacity > 0)
				{
					foreach (WD_Struct.RecruitInfo current in ProductingList.elementVector)
					{
						int soldierRefinementLevel = UserDataManager.Instance.GetSoldierRefinementLevel(current.m_nIndex);
						// num2 is how many production cycles the elapsed time reaches, and num3
						// the seconds into the current one. With CompleteSec 10 and 25 elapsed,
						// num2 = 3 and num3 = 25 - 10*2 = 5; with 20 elapsed, num2 = 2 and num3 =
						// 10.
						int num2 = (int)Mathf.Ceil((float)current.m_nElapsedSec / (float)TableManager.GetSoldierProduction(current.m_nIndex, soldierRefinementLevel).CompleteSec);
						float num3 = (float)current.m_nElapsedSec - (float)TableManager.GetSoldierProduction(current.m_nIndex, soldierRefinementLevel).CompleteSec * (float)(num2 - 1);
						this.ProductingItemListObjects[num].gameObject.SetActive(true);
						ProductItemParameter component = this.ProductingItemListObjects[num].GetComponent<ProductItemParameter>();
						component.ItemIndex = current.m_nIndex;
						component.ItemType = WD_Define.UNIT_CATEGORY.UT_SOLDIER.ToString();
						TownMaster.Instance.SetSpriteImage(ref component.ItemImageSprite, TableManager.GetSoldierResource(current.m_nIndex, 1).SpriteName1, TableManager.GetSoldierResource(current.m_nIndex, 1).AtlasName);
						component.Count = (int)current.m_wCount;
						if (component.CountText != null)
						{
							component.CountText.text = component.Count.ToString();
						}
						// Population comes from the base row at the refinement level, while the
						// sprite uses level 1.
						component.PopulationSpace = TableManager.GetSoldierBase(current.m_nIndex, soldierRefinementLevel).Population;
						component._UIButtonMessage.target = base.gameObject;
						// With 0 elapsed, num2 is 0 and the formula gives a full cycle, 0 -
						// 10*(-1) = 10, so it is set back to 0.
						if (current.m_nElapsedSec == 0)
						{
							num3 = 0f;
						}
						// MakeTime is one cycle and NowTime the seconds into it; the progress bar
						// starts after both are set.
						component.MakeTime = TableManager.GetSoldierProduction(current.m_nIndex, soldierRefinementLevel).CompleteSec;
						component.NowTime = num3;
						component.ItemNeedSecLabel.text = TownMaster.Instance.SecondToViewTime(num3);
						component.StartProgressbar();
						component.IsSetting = true;
						num++;
					}
				}
				else if (this.SelectBuildingScript != null)
				{
					this.SelectBuildingScript.ChangeState(WD_Define.BUILDING_STATE.BS_IDLE);
					this.SelectBuildingScript.IsReady = false;
					this.SelectBuildingScript.Seconds = 0f;
					this.SelectBuildingScript.NowRemainTime = 0f;
				}
			}
			for (int i = 0; i < this.ProductingItemListObjects.Length; i++)
			{
				if (!this.ProductingItemListObjects[i].GetComponent<ProductItemParameter>().IsSetting)
				{
					this.ProductingItemListObjects[i].gameObject.SetActive(false);
				}
			}
		}
	}
	/// <summary>
	/// Item version of the queue fill. It first refreshes the producible buttons, then fills slots
	/// only from entries with remaining time above zero, so finished entries take no slot. Every
	/// filled row shares the building's Seconds as its progress time.
	/// </summary>
	public void SettingProductingList(WD_Struct.RegisterItemInfoList ProductingList)
	{
		if (this.SelectBuildingScript == null)
		{
			return;
		}
		this.UpdateProductionItemList();
		if (ProductingList != null && this.ProductingItemListObjects != null)
		{
			for (int i = 0; i < this.ProductingItemListObjects.Length; i++)
			{
				this.ProductingItemListObjects[i].gameObject.SetActive(true);
				this.ProductingItemListObjects[i].GetComponent<ProductItemParameter>().IsSetting = false;
			}
			int num = 0;
			if (ProductingList.elementVector.Capacity > 0)
			{
				foreach (WD_Struct.RegisterItemInfo registerItemInfo in ProductingList.elementVector)
				{
					if ((int)registerItemInfo.m_nRemainSec > 0)
					{
						this.ProductingItemListObjects[num].gameObject.SetActive(true);
						ProductItemParameter component = this.ProductingItemListObjects[num].GetComponent<ProductItemParameter>();
						component.ItemIndex = registerItemInfo.m_nIndex;
						// The ItemInfo and ItemProduction maps are indexed directly, so each
						// queued index must be in both.
						component.ItemType = TBL.WD_Item.ItemInfo.map[registerItemInfo.m_nIndex].ItemType;
						TownMaster.Instance.SetSpriteImage(ref component.ItemImageSprite, TBL.WD_Item.ItemInfo.map[registerItemInfo.m_nIndex].SpriteName, TBL.WD_Item.ItemInfo.map[registerItemInfo.m_nIndex].AtlasName);
						component.Count = (int)registerItemInfo.m_nCount;
						if (component.CountText != null)
						{
							component.CountText.text = registerItemInfo.m_nCount.ToString();
						}
						component.MakeTime = TBL.WD_Item.ItemProduction.map[registerItemInfo.m_nIndex].CompleteSec;
						component.NowTime = this.SelectBuildingScript.Seconds;
						component.ItemNeedSecLabel.text = TownMaster.Instance.SecondToViewTime(registerItemInfo.m_nRemainSec);
						component.PopulationSpace = 0;
						component._UIButtonMessage.target = base.gameObject;
						component.IsSetting = true;
						num++;
					}
				}
			}
			else if (this.SelectBuildingScript != null)
			{
				this.SelectBuildingScript.ChangeState(WD_Define.BUILDING_STATE.BS_IDLE);
				this.SelectBuildingScript.IsReady = false;
				this.SelectBuildingScript.Seconds = 0f;
				this.SelectBuildingScript.NowRemainTime = 0f;
			}
			for (int j = 0; j < this.ProductingItemListObjects.Length; j++)
			{
				if (!this.ProductingItemListObjects[j].GetComponent<ProductItemParameter>().IsSetting)
				{
					this.ProductingItemListObjects[j].gameObject.SetActive(false);
				}
			}
		}
	}
	/// <summary>
	/// Press-and-hold loop, advanced on ticked frames. While the hold is locked, ticks add up until
	/// they exceed PressStartActiveCount; the lock then lifts and the counter restarts. After that,
	/// each time the counter exceeds PressActiveCount, the held soldier gains iCount units, a sound
	/// plays, and the preview and population update. At one tick per frame with the defaults 15 and
	/// 5, the first unit comes on frame 22: 16 frames to unlock, then 6 more.
	/// </summary>
	private void UpdateProductSoldier(int iCount)
	{
		if (this.IsPressInputBtn)
		{
			this.PressNowCount += iCount;
			if (this.IsPressLock && this.PressNowCount > this.PressStartActiveCount)
			{
				this.IsPressLock = false;
				this.PressNowCount = 0;
			}
			if (this.IsPressLock)
			{
				return;
			}
			if (this.PressNowCount > this.PressActiveCount)
			{
				this.ProductCount += iCount;
				// In the tutorial, ProductCount is capped at the tutorial's maximum unit count.
				if (GlobalData.Instance.IsTutorialPlaying && this.ProductCount >= MainTutorial.Instance.GetMaxGeneratorableUnitCount(0))
				{
					this.ProductCount = MainTutorial.Instance.GetMaxGeneratorableUnitCount(0);
				}
				if (this.AudioClip_MakeSoldier != null)
				{
					SoundEffectModule.PlayEffect(this.AudioClip_MakeSoldier, 0f, 1);
				}
				this.PressNowCount = 0;
				if (this.SelectProductBtnView != null)
				{
					this.MakeTempProductSoldier(this.SelectProductBtnView);
					// The population shown is one unit's population times ProductCount, for
					// example 3 units of population 2 show 6.
					int iTotalPop = TableManager.GetSoldierBase(this.SelectProductBtnView.ItemIndex, 1).Population * this.ProductCount;
					(this as ProductSoldierViewController).TotalPopulationSpaceSetting(iTotalPop, TableManager.GetSoldierBase(this.SelectProductBtnView.ItemIndex, 1).Population);
					// Affordability is checked for one unit beyond the current count, so a unit
					// that could not be paid for is never added. At 50 gold each, 4 held and 240
					// gold, 250 is needed and the hold ends, sending the 4 already counted.
					int num = this.SelectProductBtnView.NeedGold * (this.ProductCount + 1);
					int num2 = this.SelectProductBtnView.NeedManaStone * (this.ProductCount + 1);
					if (!GlobalData.Instance.IsTutorialPlaying && (num > UserDataManager.Instance.GetGold(false) || num2 > UserDataManager.Instance.GetManaStone(false)))
					{
						this.InvokeEndProductSoldier();
					}
				}
			}
		}
	}
	/// <summary>
	/// Press handler for a soldier button; the ProductItemParameter sits on go's grandparent. A new
	/// press is ignored while one is held. No hold starts without a building, while the building's
	/// request is pending, or on a locked button.
	/// </summary>
	public void InvokePressProductSoldier(GameObject go)
	{
		if (this.IsPressInputBtn)
		{
			return;
		}
		if (this.SelectBuildingScript == null)
		{
			this.IsPressInputBtn = false;
			return;
		}
		if (this.SelectBuildingScript.IsServerRequest)
		{
			this.IsPressInputBtn = false;
			return;
		}
		this.SelectProductBtnView = go.transform.parent.transform.parent.GetComponent<ProductItemParameter>();
		if (this.SelectProductBtnView != null && this.SelectProductBtnView.LockObj.activeInHierarchy)
		{
			this.IsPressInputBtn = false;
			return;
		}
		this.IsPressInputBtn = true;
	}
	/// <summary>
	/// Release handler, also called when a hold ends by itself. A locked button resets all press
	/// state. A release that is still locked and under PressStartActiveCount ticks counts as a tap
	/// and only clears the press. Otherwise ProductCount, at least 1, is priced with current buffs
	/// and either rejected with a notice and a list rebuild or sent through ReqProductSoldier; both
	/// paths relock and zero the count.
	/// </summary>
	public void InvokeEndProductSoldier()
	{
		if (this.SelectProductBtnView != null && this.SelectProductBtnView.LockObj.activeInHierarchy)
		{
			this.IsPressInputBtn = false;
			this.PressNowCount = 0;
			this.ProductCount = 0;
			this.IsPressLock = true;
			return;
		}
		if (this.SelectBuildingScript == null)
		{
			return;
		}
		if (this.SelectBuildingScript.IsServerRequest)
		{
			return;
		}
		if (!this.IsPressInputBtn)
		{
			return;
		}
		// At exactly PressStartActiveCount ticks the lock has not lifted yet, since lifting needs
		// more, but this check lets the release through as a request.
		if (this.IsPressLock && this.PressNowCount < this.PressStartActiveCount)
		{
			this.IsPressInputBtn = false;
			this.PressNowCount = 0;
			return;
		}
		this.IsPressInputBtn = false;
		if (this.SelectBuildingScript != null && this.SelectProductBtnView != null)
		{
			if (this.ProductCount <= 0)
			{
				this.ProductCount = 1;
			}
			int num = TownMaster.Instance.TownMenuView.NowBuff_GetRecruitSoldier_Gold(this.SelectProductBtnView.ItemIndex) * this.ProductCount;
			int num2 = TownMaster.Instance.TownMenuView.NowBuff_GetRecruitSoldier_ManaStone(this.SelectProductBtnView.ItemIndex) * this.ProductCount;
			// The tutorial skips the cost check.
			if (!GlobalData.Instance.IsTutorialPlaying && (num > UserDataManager.Instance.GetGold(false) || num2 > UserDataManager.Instance.GetManaStone(false)))
			{
				TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350002069, eRegionCode.NONE));
				this.GetSelectBuildingProduct(this.SelectBuildingScript);
				(this as ProductSoldierViewController).TotalPopulationSpaceSetting(0, 0);
				this.ProductCount = 0;
				this.IsPressLock = true;
				return;
			}
			this.SelectBuildingScript.ReqProductSoldier(this.SelectProductBtnView.ItemIndex, this.SelectBuildingScript.DBKey, this.ProductCount);
			this.ProductCount = 0;
			this.IsPressLock = true;
		}
	}
	/// <summary>
	/// Tap handler for a soldier button: it adds one unit to the local count and preview, rebuilds
	/// the slot array from the queue's current children and plays the button effect on every row of
	/// the same soldier. For other product types it only reads the component.
	/// </summary>
	public void InvokePressProduct(GameObject go)
	{
		ProductItemParameter component = go.transform.parent.transform.parent.GetComponent<ProductItemParameter>();
		if (this.SelectBuildingScript._ProductType == ProductionBuilding.ProductType.Soldier)
		{
			if (this.DragCamera_Soldier != null)
			{
				this.DragCameraPos = this.DragCamera_Soldier.gameObject.transform.position.x;
			}
			this.ProductCount++;
			this.MakeTempProductSoldier(component);
			this.ProductingItemListObjects = new Transform[this.ProductingItemList.transform.childCount];
			for (int i = 0; i < this.ProductingItemList.transform.childCount; i++)
			{
				this.ProductingItemListObjects[i] = this.ProductingItemList.transform.GetChild(i);
				if (component.ItemIndex == this.ProductingItemListObjects[i].GetComponent<ProductItemParameter>().ItemIndex)
				{
					this.ProductingItemListObjects[i].GetComponent<ProductItemParameter>().StartBtnEffect();
				}
			}
		}
	}
	/// <summary>
	/// Updates the local queue preview before the server answers. If a set slot already shows this
	/// soldier, its count rises by one. Otherwise the first unset slot is filled with the soldier,
	/// ProductCount as its count and a full make time. With no free slot, nothing changes.
	/// </summary>
	public void MakeTempProductSoldier(ProductItemParameter Soldier)
	{
		using (List<ProductItemParameter>.Enumerator enumerator = this.ProductingItemListViews.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				ProductItemParameter current = enumerator.Current;
				if (Soldier.ItemIndex == current.ItemIndex && current.IsSetting)
				{
					current.Count++;
					current.CountText.text = current.Count.ToString();
					return;
				}
			}
		}
		foreach (ProductItemParameter current2 in this.ProductingItemListViews)
		{
			if (!current2.IsSetting)
			{
				current2.gameObject.SetActive(true);
				current2.ItemIndex = Soldier.ItemIndex;
				current2.ItemType = WD_Define.UNIT_CATEGORY.UT_SOLDIER.ToString();
				TownMaster.Instance.SetSpriteImage(ref current2.ItemImageSprite, TableManager.GetSoldierResource(current2.ItemIndex, 1).SpriteName1, TableManager.GetSoldierResource(current2.ItemIndex, 1).AtlasName);
				current2.Count = this.ProductCount;
				if (current2.CountText != null)
				{
					current2.CountText.text = current2.Count.ToString();
				}
				current2.PopulationSpace = TableManager.GetSoldierBase(current2.ItemIndex, 1).Population;
				current2._UIButtonMessage.target = base.gameObject;
				int soldierRefinementLevel = UserDataManager.Instance.GetSoldierRefinementLevel(current2.ItemIndex);
				current2.MakeTime = TableManager.GetSoldierProduction(current2.ItemIndex, soldierRefinementLevel).CompleteSec;
				// A preview row starts with NowTime equal to its full make time.
				current2.NowTime = current2.MakeTime;
				current2.ItemNeedSecLabel.text = TownMaster.Instance.SecondToViewTime(current2.MakeTime);
				return;
			}
		}
	}
	/// <summary>
	/// Tap handler that sends a recruit request. A locked button resets press state and stops.
	/// Otherwise, with no building request pending and IsRequestOK set, it clears IsRequestOK and
	/// forces ProductCount to at least 1. For soldier buildings the matching queue rows play their
	/// effect, the buffed cost of ProductCount units is checked, and the request goes out through
	/// ReqProductSoldier. Among these methods, only UIOn sets IsRequestOK true again.
	/// </summary>
	public void MakeProductItem(GameObject go)
	{
		this.SelectProductBtnView = go.transform.parent.transform.parent.GetComponent<ProductItemParameter>();
		if (this.SelectProductBtnView != null && this.SelectProductBtnView.LockObj.activeInHierarchy)
		{
			this.IsPressInputBtn = false;
			this.PressNowCount = 0;
			this.ProductCount = 0;
			this.IsPressLock = true;
			return;
		}
		if (this.SelectBuildingScript == null)
		{
			return;
		}
		if (this.SelectBuildingScript.IsServerRequest)
		{
			return;
		}
		if (!this.IsRequestOK)
		{
			return;
		}
		this.IsRequestOK = false;
		if (this.ProductCount <= 0)
		{
			this.ProductCount = 1;
		}
		if (this.SelectBuildingScript._ProductType == ProductionBuilding.ProductType.Soldier)
		{
			this.ProductingItemListObjects = new Transform[this.ProductingItemList.transform.childCount];
			for (int i = 0; i < this.ProductingItemList.transform.childCount; i++)
			{
				this.ProductingItemListObjects[i] = this.ProductingItemList.transform.GetChild(i);
				if (this.SelectProductBtnView.ItemIndex == this.ProductingItemListObjects[i].GetComponent<ProductItemParameter>().ItemIndex)
				{
					this.ProductingItemListObjects[i].GetComponent<ProductItemParameter>().StartBtnEffect();
				}
			}
			int num2 = TownMaster.Instance.TownMenuView.NowBuff_GetRecruitSoldier_Gold(this.SelectProductBtnView.ItemIndex) * this.ProductCount;
			int num3 = TownMaster.Instance.TownMenuView.NowBuff_GetRecruitSoldier_ManaStone(this.SelectProductBtnView.ItemIndex) * this.ProductCount;
			if (!GlobalData.Instance.IsTutorialPlaying && (num2 > UserDataManager.Instance.GetGold(false) || num3 > UserDataManager.Instance.GetManaStone(false)))
			{
				TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350002069, eRegionCode.NONE));
				this.GetSelectBuildingProduct(this.SelectBuildingScript);
				(this as ProductSoldierViewController).TotalPopulationSpaceSetting(0, 0);
				this.ProductCount = 0;
				return;
			}
			this.SelectBuildingScript.ReqProductSoldier(this.SelectProductBtnView.ItemIndex, this.SelectBuildingScript.DBKey, this.ProductCount);
			this.ProductCount = 0;
		}
	}
	/// <summary>
	/// Cancels the soldier of the tapped queue row through ReqCancelProductSoldier. It is blocked
	/// in either tutorial mode and gated by IsRequestOK like MakeProductItem. The row component
	/// sits on go's direct parent, one level up, while producible buttons are two levels up.
	/// </summary>
	public void DeleteProductItem(GameObject go)
	{
		if (NetBattleData.Instance.IsTutorial() || GlobalData.Instance.IsTutorialPlaying)
		{
			return;
		}
		if (!this.IsRequestOK)
		{
			return;
		}
		this.IsRequestOK = false;
		ProductItemParameter component = go.gameObject.transform.parent.GetComponent<ProductItemParameter>();
		if (component != null && this.SelectBuildingScript._ProductType == ProductionBuilding.ProductType.Soldier)
		{
			this.SelectBuildingScript.ReqCancelProductSoldier(component.ItemIndex, this.SelectBuildingScript.DBKey);
		}
	}
	/// <summary>
	/// Prices finishing the queue as the ceiling of total seconds over CashPerTimeForSoldier: 125
	/// seconds at 60 gives ceil(2.08) = 3. Outside the tutorial the cost is at least 1; in the
	/// tutorial it is 0 and a fixed string is shown. The label turns red when the player's cash is
	/// below the cost, and the cash window gets the same value.
	/// </summary>
	private void TotalUseCashUpdate()
	{
		if (this.SelectBuildingScript == null)
		{
			return;
		}
		if (this.SelectBuildingScript._ProductType == ProductionBuilding.ProductType.Soldier)
		{
			this.NeedCashValue = (int)Mathf.Ceil(this.TotalProductTimeValue / GlobalData.Instance.CashPerTimeForSoldier);
		}
		if (GlobalData.Instance.IsTutorialPlaying)
		{
			this.NeedCashValue = 0;
			this.UseNeedCash.text = TableManager.GetETCString(350003024, eRegionCode.NONE);
		}
		else
		{
			if (this.NeedCashValue <= 0)
			{
				this.NeedCashValue = 1;
			}
			this.UseNeedCash.text = TownMaster.Instance.NumberFormatConverter(this.NeedCashValue);
		}
		if (UserDataManager.Instance.GetCash() < this.NeedCashValue)
		{
			this.UseNeedCash.color = Color.red;
		}
		else
		{
			this.UseNeedCash.color = new Color32(246, 191, 40, 255);
		}
		if (this._UseCashView != null)
		{
			this._UseCashView.SetCash(this.NeedCashValue);
		}
	}
	/// <summary>
	/// Sums the remaining time over the soldier queue. The first entry adds the building's live
	/// NowRemainTime, plus m_nElapsedSec minus one CompleteSec when m_nElapsedSec spans more than
	/// one cycle; each later entry adds its m_nElapsedSec. A first entry at 30 with CompleteSec 10
	/// and 4 remaining gives 4 + 20 = 24, and a second entry at 15 makes 39. Non-soldier buildings
	/// total 0 and the label is cleared.
	/// </summary>
	public void TotalMakeTimeUpdate()
	{
		if (this.SelectBuildingScript == null)
		{
			return;
		}
		this.TotalProductTimeValue = 0f;
		int num = 0;
		if (this.SelectBuildingScript._ProductType == ProductionBuilding.ProductType.Soldier)
		{
			// _ProductingSoldierList is used without a null check, so a soldier building must have
			// one when this runs.
			foreach (WD_Struct.RecruitInfo current in this.SelectBuildingScript._ProductingSoldierList.elementVector)
			{
				if (num == 0)
				{
					int soldierRefinementLevel = UserDataManager.Instance.GetSoldierRefinementLevel(current.m_nIndex);
					float num2 = (float)TableManager.GetSoldierProduction(current.m_nIndex, soldierRefinementLevel).CompleteSec;
					this.TotalProductTimeValue += (float)this.SelectBuildingScript.NowRemainTime;
					int num3 = (int)Mathf.Ceil((float)current.m_nElapsedSec / num2);
					if (num3 > 1)
					{
						float num4 = (float)current.m_nElapsedSec - num2;
						this.TotalProductTimeValue += num4;
					}
				}
				else
				{
					this.TotalProductTimeValue += (float)current.m_nElapsedSec;
				}
				num++;
			}
		}
		if (this.TotalProductTimeValue > 0f)
		{
			this.TotalProductTime.text = TownMaster.Instance.SecondToViewTime(this.TotalProductTimeValue);
		}
		else
		{
			this.TotalProductTime.text = string.Empty;
		}
	}
	/// <summary>
	/// Shows the buffed make time in the info window when one is assigned; derived views may
	/// override it.
	/// </summary>
	protected virtual void UpdateItemInfo(ProductItemParameter Item)
	{
		if (Item == null)
		{
			return;
		}
		if (this._ProductItemInfoWindowView != null)
		{
			this._ProductItemInfoWindowView.ItemMakeTime.text = TownMaster.Instance.SecondToViewTime(TownMaster.Instance.TownMenuView.NowBuff_GetProductItem_Time(Item.ItemIndex));
		}
	}
	/// <summary>
	/// Opens the shared help popup with the item's name and description, and makes this button the
	/// selected one.
	/// </summary>
	public void OpenItemInfoWindow(GameObject btn)
	{
		this.SelectProductBtnView = btn.transform.parent.transform.parent.GetComponent<ProductItemParameter>();
		if (this.SelectProductBtnView != null)
		{
			TownMaster.Instance._MenuHelpView.OnMenuHelp(TableManager.GetItemName(this.SelectProductBtnView.ItemIndex), TableManager.GetItemDesc(this.SelectProductBtnView.ItemIndex));
		}
	}
	/// <summary>
	/// Fills the cash window with two table strings, this object and the names of UseCash and
	/// CloseUseCashWindow, so those method names must stay in step with the strings. For
	/// non-soldier buildings the window is left as it was.
	/// </summary>
	public void SettingUseCashWindow()
	{
		if (this._UseCashView == null)
		{
			return;
		}
		if (this.SelectBuildingScript._ProductType == ProductionBuilding.ProductType.Soldier)
		{
			this._UseCashView.InitUseCashWindow(TableManager.GetETCString(350001040, eRegionCode.NONE), TableManager.GetETCString(350001041, eRegionCode.NONE), base.gameObject, "UseCash", "CloseUseCashWindow");
		}
	}
	/// <summary>
	/// Also registers CloseUseCashWindow by name with BackButtonManager for the back button.
	/// </summary>
	public void OpenUseCashWindow(GameObject Btn)
	{
		this.SettingUseCashWindow();
		if (this._UseCashView != null)
		{
			this._UseCashView.Open();
			BackButtonManager.Instance.AddBackMessage(base.gameObject, "CloseUseCashWindow", null);
		}
	}
	/// <summary>
	/// Closes the window. In the tutorial it reports a back press to MainTutorial only if the
	/// window had been active, so closing an already hidden window, as UIOn does, sends no report.
	/// </summary>
	public void CloseUseCashWindow()
	{
		bool flag = false;
		if (this._UseCashView != null)
		{
			if (this._UseCashView.gameObject.activeSelf)
			{
				flag = true;
			}
			this._UseCashView.Close();
		}
		if (GlobalData.Instance.IsTutorialPlaying && flag)
		{
			MainTutorial.Instance.OnClickBackButton(base.gameObject);
		}
	}
	public void OpenNeedCashWindow()
	{
		if (this._NeedCashView != null)
		{
			this._NeedCashView.Open();
		}
	}
	public void CloseNeedCashWindow()
	{
		if (this._NeedCashView != null)
		{
			this._NeedCashView.Close();
		}
	}
	/// <summary>
	/// Confirm handler of the cash window. It does nothing without a selected building, for
	/// non-soldier buildings, or when the queue is empty. With too little cash it swaps the confirm
	/// window for the need-cash window. Otherwise it sends the selected obstacle's DefaultBuilding
	/// key and the NeedCashValue from the last TotalUseCashUpdate.
	/// </summary>
	public void UseCash(GameObject Btn)
	{
		if (this.MainBuilder.SelectedObstacle == null)
		{
			return;
		}
		if (this.SelectBuildingScript == null)
		{
			return;
		}
		if (this.SelectBuildingScript._ProductType == ProductionBuilding.ProductType.Soldier)
		{
			if (this.SelectBuildingScript._ProductingSoldierList.elementVector.Count <= 0)
			{
				return;
			}
			if (this.NeedCashValue > UserDataManager.Instance.GetCash())
			{
				this.CloseUseCashWindow();
				this.OpenNeedCashWindow();
				return;
			}
			if (this.MainBuilder.SelectedObstacle.GetComponent<DefaultBuilding>() != null)
			{
				this.ReqUseCashProductSoldier(UserDataManager.Instance.MyBaseInfo.m_nUserDBKey, this.MainBuilder.SelectedObstacle.GetComponent<DefaultBuilding>().DBKey, this.NeedCashValue);
			}
		}
	}
	/// <summary>
	/// Copies the entry's index and count into the ref parameters.
	/// </summary>
	private void GetRefreshedItemInfoForQuestCheck(WD_Struct.RegisterItemInfo kInfo, WD_Struct.RegisterItemInfoList kList, ref int iIndex, ref int iCount)
	{
		iIndex = kInfo.m_nIndex;
		iCount = kInfo.m_nCount;
	}
	/// <summary>
	/// Plays the cash-use effect for an item when a building is selected, the item has a table row
	/// and the effect view is assigned; otherwise it does nothing.
	/// </summary>
	public void OnEffectUseCash(int itemIndex)
	{
		if (this.SelectBuildingScript != null)
		{
			TBL.WD_Item.ItemInfo.Values itemInfoByIndex = TableManager.GetItemInfoByIndex(itemIndex);
			if (itemInfoByIndex != null && this._UseCashOtherEffectView != null)
			{
				this._UseCashOtherEffectView.PlayUseCashEffect(itemInfoByIndex.ItemName_Index, itemInfoByIndex.AtlasName, itemInfoByIndex.SpriteName);
			}
		}
	}
	/// <summary>
	/// Same as OnEffectUseCash, with a second item's sprite for the gem effect; both rows must
	/// exist.
	/// </summary>
	public void OnEffectUseCashGemShop(int itemIndex, int productIndex)
	{
		if (this.SelectBuildingScript != null)
		{
			TBL.WD_Item.ItemInfo.Values itemInfoByIndex = TableManager.GetItemInfoByIndex(itemIndex);
			TBL.WD_Item.ItemInfo.Values itemInfoByIndex2 = TableManager.GetItemInfoByIndex(productIndex);
			if (itemInfoByIndex != null && itemInfoByIndex2 != null && this._UseCashGemEffectView != null)
			{
				this._UseCashGemEffectView.PlayUseCashEffect(itemInfoByIndex.ItemName_Index, itemInfoByIndex.AtlasName, itemInfoByIndex.SpriteName, itemInfoByIndex2.AtlasName, itemInfoByIndex2.SpriteName);
			}
		}
	}
	/// <summary>
	/// Sends the pay-to-finish request for the building's recruit queue, refusing while a previous
	/// one is pending or outside the town scene. AsyncSocket runs three delegates: send builds and
	/// sends the request and marks it pending, receive handles the ACK or NAK, and error clears the
	/// pending flag.
	/// </summary>
	public void ReqUseCashProductSoldier(long UserDBKey, long BuildingDBKey, int CashValue)
	{
		if (this.IsServerRequest)
		{
			return;
		}
		if (GlobalData.Instance.mSceneType != eSceneType.TOWN)
		{
			return;
		}
		if (!GlobalData.Instance.IsTownScene)
		{
			return;
		}
		AsyncSocketBase.Send_Process send_Process = null;
		AsyncSocketBase.Recv_Process recv_Process = null;
		AsyncSocketBase.Error_Process error_Process = null;
		send_Process = delegate(AsyncSocketBase.Recv_Process recv_proc)
		{
			WD_ProtocolShop.CGS_RECRUIT_USE_ZEN_REQ cGS_RECRUIT_USE_ZEN_REQ = WD_ProtocolShop.CGS_RECRUIT_USE_ZEN_REQ.CreateInstance();
			cGS_RECRUIT_USE_ZEN_REQ.m_nBuildingDBKey = BuildingDBKey;
			cGS_RECRUIT_USE_ZEN_REQ.m_nUseCashPoint = (long)CashValue;
			// The pending flag is set inside the send delegate; the ACK, NAK and error paths each
			// clear it.
			this.IsServerRequest = true;
			AsyncSocket.Instance.Send(cGS_RECRUIT_USE_ZEN_REQ, recv_proc);
		};
		recv_Process = delegate(object protocol)
		{
			ReaL.Protocol exports = (ReaL.Protocol)protocol;
			if (exports.repository_id() == "WD_ProtocolShop.GSC_RECRUIT_USE_ZEN_ACK")
			{
				WD_ProtocolShop.GSC_RECRUIT_USE_ZEN_ACK gSC_RECRUIT_USE_ZEN_ACK = exports as WD_ProtocolShop.GSC_RECRUIT_USE_ZEN_ACK;
				// gold holds the current cash minus the reply's new total and is passed to the
				// end-of-recruit log.
				int gold = UserDataManager.Instance.GetCash() - (int)gSC_RECRUIT_USE_ZEN_ACK.m_nTotalCashPoint;
				List<int> list = new List<int>();
				List<int> list2 = new List<int>();
				PjwdLogUtility.MakeSoldierRecruitList(gSC_RECRUIT_USE_ZEN_ACK.m_SList, ref list, ref list2);
				int num = 0;
				// Quest counts are gathered per soldier in the reply before MySoldierList is
				// replaced below, so the building compares each new entry against the list it
				// still holds.
				while (num < gSC_RECRUIT_USE_ZEN_ACK.m_SList.elementVector.Count)
				{
					WD_Struct.SoldierInfo soldierInfo = gSC_RECRUIT_USE_ZEN_ACK.m_SList.elementVector[num];
					int num2 = 0;
					int num3 = 0;
					if (this.SelectBuildingScript != null)
					{
						this.SelectBuildingScript.GetRefreshedSoldierCountForQuestCheck(soldierInfo, UserDataManager.Instance.MySoldierList, ref num2, ref num3);
					}
					// Only entries with a positive index and count reach the quest and tutorial
					// checks.
					if (num2 > 0 && num3 > 0)
					{
						QuestManager.Instance.CheckAllQuestCondition(WD_Define.QUEST_CONDITION.QT_SOLDIER_MAKE_AMOUNT, num2, num3);
						if (GlobalData.Instance.IsTutorialPlaying)
						{
							MainTutorial.Instance.OnCompleteGenerateUnit(num2, num3);
						}
					}
					num++;
				}
				if (this.SelectBuildingScript != null)
				{
					this.SelectBuildingDBKey = this.SelectBuildingScript.DBKey;
					// When the building has an item list, that list is emptied and the soldier
					// queue is replaced with the reply's m_RList; CheckProductSoldierList runs
					// either way.
					if (this.SelectBuildingScript._ProductingItemList != null)
					{
						this.SelectBuildingScript._ProductingItemList.elementVector.Clear();
						this.SelectBuildingScript._ProductingSoldierList = null;
						this.SelectBuildingScript._ProductingSoldierList = gSC_RECRUIT_USE_ZEN_ACK.m_RList;
					}
					this.SelectBuildingScript.CheckProductSoldierList(BuildingDBKey);
				}
				// The reply's soldier list becomes the player's list before the views refresh from
				// it.
				UserDataManager.Instance.MySoldierList = null;
				UserDataManager.Instance.MySoldierList = gSC_RECRUIT_USE_ZEN_ACK.m_SList;
				if (this.SelectBuildingScript != null)
				{
					this.UserDataSetting();
					this.UpdateProductionSoldierList();
				}
				if (TownMaster.Instance != null && TownMaster.Instance.TownMainView != null)
				{
					TownMaster.Instance.TownMainView.UserDataSetting();
				}
				int num4 = 0;
				if (TownMaster.Instance != null)
				{
					// Free population is the default buildings' limit minus current population;
					// the default building script is updated only when it is positive.
					num4 = TownMaster.Instance.GetNowLimitPopulationDefaultBuilding() - TownMaster.Instance.GetNowPopulation();
				}
				if (num4 > 0 && TownMaster.Instance != null)
				{
					TownMaster.Instance.UpdateProductSoldierDefaultBuildingScript(this.SelectBuildingScript);
				}
				if (this.SelectBuildingScript != null)
				{
					ProductSoldierViewController productSoldierViewController = this as ProductSoldierViewController;
					if (productSoldierViewController != null)
					{
						productSoldierViewController.TotalPopulationSpaceSetting(0, 0);
					}
				}
				TownMaster.Instance._BuildController.CheckBarracksCanWork();
				// User data is read before SetCash stores the new total, and that data goes to the
				// asset log.
				WD_Struct.UserDataInfo userData = UserDataManager.Instance.GetUserData();
				UserDataManager.Instance.SetCash((int)gSC_RECRUIT_USE_ZEN_ACK.m_nTotalCashPoint, false);
				string comment = "BuildingDBKey[" + BuildingDBKey.ToString() + "] Use Cash";
				PjwdLogUtility.AssetVariance(userData, SolriTroLogAsset.AssetVarianceType.Barrack_RecuitUnit_Start, comment);
				if (TownMaster.Instance != null && TownMaster.Instance.TownMainView != null)
				{
					TownMaster.Instance.TownMainView.UserDataSetting();
					TownMaster.Instance.TownMenuView.UserDataSetting();
				}
				this.CloseUseCashWindow();
				this.IsServerRequest = false;
				PjwdLogUtility.Soldier_Recruit_End(BuildingDBKey, gold, ref list, ref list2);
			}
			// A NAK clears the pending flag and passes the error code to TownMaster.
			if (exports.repository_id() == "WD_ProtocolShop.GSC_RECRUIT_USE_ZEN_NAK")
			{
				WD_ProtocolShop.GSC_RECRUIT_USE_ZEN_NAK gSC_RECRUIT_USE_ZEN_NAK = exports as WD_ProtocolShop.GSC_RECRUIT_USE_ZEN_NAK;
				this.IsServerRequest = false;
				if (TownMaster.Instance != null)
				{
					TownMaster.Instance.DetectTownError(gSC_RECRUIT_USE_ZEN_NAK.m_wErrorCode, "WD_ProtocolShop");
				}
			}
		};
		error_Process = delegate(Exception error)
		{
			this.IsServerRequest = false;
		};
		AsyncSocket.Instance.AsyncProcess(send_Process, recv_Process, error_Process);
	}
	/// <summary>
	/// Expands each soldier entry into m_nCount entries of count 1: A x3 and B x1 become A, A, A,
	/// B. Entries with count 0 add nothing, and the input list is not modified.
	/// </summary>
	public WD_Struct.SoldierInfoList ConvertRepeatList(WD_Struct.SoldierInfoList BaseList)
	{
		WD_Struct.SoldierInfoList soldierInfoList = new WD_Struct.SoldierInfoList();
		foreach (WD_Struct.SoldierInfo current in BaseList.elementVector)
		{
			for (int i = 0; i < (int)current.m_nCount; i++)
			{
				WD_Struct.SoldierInfo soldierInfo = new WD_Struct.SoldierInfo();
				soldierInfo.m_nUnitIndex = current.m_nUnitIndex;
				soldierInfo.m_nCount = 1;
				soldierInfoList.elementVector.Add(soldierInfo);
			}
		}
		return soldierInfoList;
	}
	/// <summary>
	/// Starts the timed NPC spawn loop over MakeNPCSoldierList for the building whose key is in
	/// SelectBuildingDBKey: first call after 0.1 seconds, then every 0.2 seconds. MakeSoldierNPC is
	/// invoked by name, so the string and the method name must match.
	/// </summary>
	private void StartMakeSoldierNPC()
	{
		this.TotalRepeatCount = this.MakeNPCSoldierList.elementVector.Count;
		this.NowRepeatCount = 0;
		this.SelectBuildingObj = UserDataManager.Instance.FindBuildingObjByDBKey(this.SelectBuildingDBKey);
		if (this.SelectBuildingObj != null)
		{
			this.SelectRepeatScript = this.SelectBuildingObj.GetComponent<ProductionBuilding>();
		}
		base.InvokeRepeating("MakeSoldierNPC", 0.1f, 0.2f);
	}
	/// <summary>
	/// Spawns one NPC per call, for the entry at NowRepeatCount. When all entries are done or the
	/// building was not found, the key returns to -1 and CancelInvoke stops every pending Invoke on
	/// this component, not only this loop.
	/// </summary>
	private void MakeSoldierNPC()
	{
		if (this.TotalRepeatCount <= this.NowRepeatCount)
		{
			this.SelectBuildingDBKey = -1L;
			base.CancelInvoke();
			return;
		}
		if (this.SelectRepeatScript != null)
		{
			TownMaster.Instance.TownMainView.MakeNPC_Soldier(this.SelectRepeatScript, this.MakeNPCSoldierList.elementVector[this.NowRepeatCount].m_nUnitIndex, (int)this.MakeNPCSoldierList.elementVector[this.NowRepeatCount].m_nCount);
		}
		else
		{
			this.SelectBuildingDBKey = -1L;
			base.CancelInvoke();
		}
		this.NowRepeatCount++;
	}
}
