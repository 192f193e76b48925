/*
 * Shows one building entry in the construction shop: its build time, its price and whether it can
 * be chosen. Initialize loads the building's table row from BuildingIndex, and that row must be in
 * place before Recalculate. Update calls Recalculate about once a second, so buff-adjusted times
 * and price colours follow the player's current money. A building of the architect-house type is
 * priced in cash by how many such houses the user has, and any other type is priced in gold.
 * OnLockUI and OffLockUI switch the entry between locked and selectable, and the remaining methods
 * toggle optional objects, each skipped when unassigned.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// 건설할 건물의 UI View 관련 스크립트 
/// 건설할 건물 선택시 소모비용, 시간 정보들 갱신
/// </summary>
public class BuildShopBtnView : MonoBehaviour {
	/// <summary>
	/// 건물의 기본 건설 카테고리 셋팅 
	/// </summary>
    public int				category;
    /// <summary>
    /// Recalculate does nothing while this is 0 or below, so an entry with no building set shows no
    /// numbers.
    /// </summary>
    public int 				BuildingIndex;
    /// <summary>
    /// Set only by OnLockUI and OffLockUI; Recalculate reads it so that its once-a-second
    /// recolouring keeps a locked entry grey.
    /// </summary>
    public bool				IsLock = false;
    public GameObject 		SelectButton;
    public GameObject 		InfoButton;
    public GameObject 		LockObj;

    public UILabel 			BuildingName;
    public UILabel 			BuildingBuildTime;
    public UILabel 			NeedGold;
    public UILabel 			NeedManaStone;
    public UILabel 			NeedCash;
    public UILabel 			NowBuild;
	public UILabel			Slash;
    public UILabel 			LimitBuild;
    public UILabel 			LimitDesc;

    public UIDragCamera		DragCamera;
	public Transform		Trans_3DParent;
    public GameObject		Obj_3DInst;

    /// <summary>
    /// Table row for BuildingIndex, filled by Initialize and read by Recalculate and OffLockUI.
    /// </summary>
    TBL.WD_Building.BuildingInfo.Values BuildingItem;

    public GameObject		Obj_NeedPriceNormal;
    public GameObject		Obj_NeedPriceCash;
	public GameObject		Obj_NewIcon;
	public GameObject		Obj_SelectGuideEffect;

    /// <summary>
    /// Seconds left until the next Recalculate; it starts at 1, so the first refresh comes about a
    /// second after the object starts updating.
    /// </summary>
    private float fUpdateInterval = 1;    // check every 1 seconds

    public void Initialize() 
    {
        BuildingItem = TableManager.GetBuildingInfo(BuildingIndex);
    }


    void Start() {

    }

    void Update()
    {
        // The remainder is not carried over: at 60 frames per second the counter first drops below
        // 0 on about the 61st frame and is then reset to exactly 1, so each cycle runs slightly
        // longer than a second.
        fUpdateInterval -= Time.deltaTime;
        if (fUpdateInterval < 0)                    // if 1 sec passed...
        {
            Recalculate(); 				            // update time info;
            fUpdateInterval = 1; 		            // start another second
        }
    }
    

    /// <summary>
    /// 건물의 수치정보 표시 
    /// 연산되어지는 수치가 있다면 함수 호출로 수치 갱신 
    /// </summary>
    public void Recalculate()
    {
        if ( BuildingIndex > 0 && TownMaster.Instance != null ) {
            // Building Build Time
			BuildingBuildTime.text = TownMaster.Instance.SecondToViewTime(TownBuffManager.GetBuildTime(BuildingItem.CompleteSec));

            // Architect houses are priced in cash by tier: a count of 1, 2 or 3 picks the matching
            // global value, and any other count, including 0, leaves the price at 0.
            if(TableManager.GetBuildingBase ( BuildingItem.BaseBuilding_Index ).BuildingType == WD_Define.BUILDING_TYPE.BT_ARCHITECTHOUSE.ToString() )
            {
                int NeedCashPrice = 0;
                int ArchitectHouseCount = UserDataManager.Instance.GetArchitectHouseBuildingCount();
                SetCashPrice();
                switch(ArchitectHouseCount) {
                    case 1:
                        NeedCashPrice = TableManager.GetGlobalBaseByType( WD_Define.GLOBALVALUE_TYPE.GT_HOUSE_CASH_1 ).GlobalTypeValue ;
                        break;
                    case 2:
                        NeedCashPrice = TableManager.GetGlobalBaseByType( WD_Define.GLOBALVALUE_TYPE.GT_HOUSE_CASH_2 ).GlobalTypeValue ;
                        break;
                    case 3:
                        NeedCashPrice = TableManager.GetGlobalBaseByType( WD_Define.GLOBALVALUE_TYPE.GT_HOUSE_CASH_3 ).GlobalTypeValue ;
                        break;
                }
                NeedCash.text = TownMaster.Instance.NumberFormatConverter ( NeedCashPrice );
                 // Cash 색상 변경
                if ( NeedCashPrice > UserDataManager.Instance.GetCash() ) {
                    NeedCash.color = Color.red;
                }
                else {
                    NeedCash.color = new Color32(246, 191, 40, 255);
                }
                // Grey is applied last so it wins over the affordability colour on a locked entry.
                if ( IsLock == true ) {
                    NeedCash.color = new Color(0.5f, 0.5f, 0.5f);
                }
            }
            else
            {
                SetNormalPrice();
                int NeedGoldPrice = BuildingItem.ProduceGold ;
                // During the tutorial the price is forced to 0 and the label shows a fixed text
                // instead of a number; the colour check below still runs on the zeroed price
                // through GetBuildGold.
                if ( GlobalData.Instance.IsTutorialPlaying == true ) { NeedGoldPrice = 0; }
                if( GlobalData.Instance.IsTutorialPlaying == true ) {
                    NeedGold.text = TableManager.GetETCString(350003024);
                }
                else {
                    NeedGold.text = TownMaster.Instance.NumberFormatConverter ( TownBuffManager.GetBuildGold( NeedGoldPrice ) );
                }

                // Gold 색상 변경
                if ( TownBuffManager.GetBuildGold( NeedGoldPrice ) > UserDataManager.Instance.GetGold() ) {
                    NeedGold.color = Color.red;
                }
                else {
                   NeedGold.color = new Color32(246, 191, 40, 255);
                }
				if ( IsLock == true ) {
					NeedGold.color = new Color(0.5f, 0.5f, 0.5f);
				}
            }
        } 
    }

    public void OnLockUI ( string WanningMessage )
    {
		IsLock = true;
        if ( LockObj != null ) {
            LockObj.SetActive ( true );
        }
		BuildingName.color = new Color(0.5f, 0.5f, 0.5f);
		BuildingBuildTime.color = new Color(0.5f, 0.5f, 0.5f);
		// Clearing the message name stops the select button from calling
		// InvokeSelectConstructionBuilding; OffLockUI puts the name back.
		SelectButton.GetComponent<UIButtonMessage>().functionName = "";
        LimitDesc.text = WanningMessage;

        // OffLockUI does not reset these price colours; the next Recalculate recolours them once
        // IsLock is false.
        NeedGold.color = new Color(0.5f, 0.5f, 0.5f);
        NeedManaStone.color = new Color(0.5f, 0.5f, 0.5f);
        NeedCash.color = new Color(0.5f, 0.5f, 0.5f);
    }

    public void OffLockUI ()
    {
		IsLock = false;
        if ( LockObj != null ) {
            LockObj.SetActive ( false );
        }
        BuildingName.color = new Color(1f, 1f, 1f);
        BuildingBuildTime.color = new Color(1f, 1f, 1f);
		SelectButton.GetComponent<UIButtonMessage>().functionName = "InvokeSelectConstructionBuilding";
        LimitDesc.text = string.Empty;

        if(TableManager.GetBuildingBase ( BuildingItem.BaseBuilding_Index ).BuildingType == WD_Define.BUILDING_TYPE.BT_ARCHITECTHOUSE.ToString() ) {
        }
    }

	public void SettingLimitDesc ( string Desc )
	{
		LimitDesc.text = Desc;
	}




    public void SetNormalPrice()
    {
        if ( Obj_NeedPriceNormal != null ) {
            Obj_NeedPriceNormal.SetActive( true );
        }
        if ( Obj_NeedPriceCash != null ) {
            Obj_NeedPriceCash.SetActive( false );
        }
    }

    public void SetCashPrice()
    {
        if ( Obj_NeedPriceNormal != null ) {
            Obj_NeedPriceNormal.SetActive( false );
        }
        if ( Obj_NeedPriceCash != null ) {
            Obj_NeedPriceCash.SetActive( true );
        }
    }

   public void OnNew()
    {
		if( Obj_NewIcon != null ) {
            Obj_NewIcon.SetActive ( true );
        }
    }

	public void OffNew()
    {
		if( Obj_NewIcon != null ) {
            Obj_NewIcon.SetActive ( false );
        }
    }

    public void OnSelectGuideEffect()
	{
		if( Obj_SelectGuideEffect != null ) {
			Obj_SelectGuideEffect.SetActive ( true );
		}
	}

	public void OffSelectGuideEffect()
	{
		if( Obj_SelectGuideEffect != null ) {
			Obj_SelectGuideEffect.SetActive ( false );
		}
	}
}
