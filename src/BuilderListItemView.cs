/*
 * Shows one builder offer in the builder shop: its name, rental period, price, lock state and a 3D
 * model with an animation. SettingItem fills the entry from a table row and comes first, since
 * UpdateView, LateUpdate and the lock methods read that row; UpdateView later refreshes the state
 * without touching the price text or the select message. An item is rented while a timed offer
 * still has controller time left, bought when its Time is 0 or less and it is either not
 * purchasable or already owned, and on sale otherwise. While rented, LateUpdate shows the
 * remaining time and, once it reaches zero, drops the item back to sale and asks the shop view to
 * rebuild its list. Items on sale are checked against up to three prerequisite builders and
 * locked, with the missing names listed, if any is not owned.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;

public class BuilderListItemView : MonoBehaviour {


    /// <summary>
    /// Table row shown by this item; set by SettingItem and null until then, which UpdateView
    /// checks before doing anything.
    /// </summary>
    public TBL.WD_Builder.Builder.Values    BuilderTableItem;
    /// <summary>
    /// True while a timed offer has remaining time; LateUpdate only does work while this is set.
    /// </summary>
    public bool                             IsRent = false;
    /// <summary>
    /// Set by OnUnlimitBuy; nothing in this class sets it back to false.
    /// </summary>
    public bool                             IsAlreadyBuy = false;
    public UIButtonMessage                  Msg_SelectItem;
    public List < UIButtonMessage >         List_MsgBtns = new List <UIButtonMessage>();
    public UIImageButton                    Btn_BG;
    public UIImageButton                    Btn_Buy;

    public UILabel                          Label_ItemName;
    public UILabel                          Label_RentDesc;
    public GameObject                       Obj_NotRent;
    public GameObject                       Obj_Rent;

    public GameObject                       Obj_Lock;
    public UILabel                          Label_LockDesc;

    public GameObject                       Obj_Price;
    public GameObject                       Obj_CrystalPrice;
    public UILabel                          Label_NeedCrystalPrice;
    public GameObject                       Obj_InAppPrice;
    public UILabel                          Label_NeedInAppPrice;

    public GameObject                       Obj_RemainTime;
    public UILabel                          Label_RemainTime;
    public GameObject                       Obj_RemainTimeHave;

    public UILabel                          Label_BuilderTalk;

    public Transform                        Trans_3DParent;
    public GameObject                       Obj_3DInst;
    public Animation                        Ani_Builder;

    /// <summary>
    /// Remaining rental seconds as last read in LateUpdate.
    /// </summary>
    private int                             RemainTime = 0;

    void LateUpdate()
    {
        // The remaining time is read from BuilderController every frame, so the countdown follows
        // the controller rather than a local timer.
        if ( IsRent == true ) {
            RemainTime = BuilderController.Instance.GetBuilderRemainTime ( BuilderTableItem.BuilderType );
            if ( RemainTime > 0 ) {
                Label_RemainTime.text = TownMaster.Instance.SecondToViewTime ( RemainTime );
                Obj_RemainTimeHave.SetActive(true);
            }
            else {
                // When time has run out the label goes back to the full rental period, and OffRent
                // clears IsRent, so this branch runs only once per rental.
                if ( BuilderTableItem != null ) {
                    Label_RemainTime.text = TownMaster.Instance.SecondToViewTime ( BuilderTableItem.Time );
                    Obj_RemainTimeHave.SetActive(true);
                }
                OffRent();
                // 지배인 타이머 종료시 데이터 갱신 지연으로 인한 돈 복사 버그 해결 
                TownMaster.Instance._BuilderShopView.UpdateBuilderShopList();
            }
        }
    }

    /// <summary>
    /// Rented and bought items look the same, with the price hidden and the rented object shown;
    /// this sets IsRent, while OnUnlimitBuy sets IsAlreadyBuy instead.
    /// </summary>
    public void OnRent()
    {
        IsRent = true;
        Obj_Price.SetActive ( false );
        Obj_Rent.SetActive ( true );
        Obj_NotRent.SetActive( false );
    }

    /// <summary>
    /// Returns the item to sale and puts the model back into its idle animation and talk line.
    /// </summary>
    public void OffRent()
    {
        IsRent = false;
        Obj_Price.SetActive ( true );
        Obj_Rent.SetActive ( false );
        Obj_NotRent.SetActive( true );
        SetBuilderState_Idle();
    }

    public void OnUnlimitBuy()
    {
        IsAlreadyBuy = true;
        Obj_Price.SetActive ( false );
        Obj_Rent.SetActive ( true );
        Obj_NotRent.SetActive( false );
    }

    /// <summary>
    /// Re-derives the rented or bought state and the price colour from current controller and user
    /// data; unlike SettingItem it leaves the price text, rental description and select message
    /// unchanged.
    /// </summary>
    public void UpdateView()
    {
        if ( BuilderTableItem == null ) 
            return;

        //판매기간이 있는 경우
        if ( BuilderTableItem.Time > 0 ) {
            // Only timed offers reach here; if the controller is missing, the rent state is left
            // as it was.
            if ( BuilderController.Instance != null ) {
                int tmpTime = BuilderController.Instance.GetBuilderRemainTime ( BuilderTableItem.BuilderType );
                if ( tmpTime > 0 ) {
                    // 임대 지배인            
                    Label_RemainTime.text = TownMaster.Instance.SecondToViewTime ( tmpTime );
                    Obj_RemainTimeHave.SetActive(true);
                    OnRent ();
                }
                else {
                    Label_RemainTime.text = TownMaster.Instance.SecondToViewTime ( BuilderTableItem.Time );
                    Obj_RemainTimeHave.SetActive(true);
                    OffRent ();
                }
            }
        }
        else {              // 판매기간이 없는 경우
            Label_RemainTime.text = TableManager.GetETCString(350002436);
            Obj_RemainTimeHave.SetActive(false);
            // Purchasable 0 is treated the same as already owned, so such a builder is shown as
            // bought without a purchase.
            if ( BuilderTableItem.Purchasable == 0 ) {
                OnUnlimitBuy();   
            }
                // 구매후 
            else if ( BuilderController.Instance.GetAlreadyBuy ( BuilderTableItem.BuilderType ) ) {
                OnUnlimitBuy();   
            }
            else {
                OffRent ();
            }
        }

        // IsIAP 0 means a crystal price paid from the user's cash and coloured by affordability;
        // any other value means a store purchase, whose price label keeps the text SettingItem
        // set.
        if ( BuilderTableItem.IsIAP == 0 ) {
            Obj_CrystalPrice.SetActive(true);
            Obj_InAppPrice.SetActive(false);
            Btn_Buy.normalSprite = "Button25";
            Btn_Buy.normalSprite = "Button25";
            Btn_Buy.pressedSprite = "Button25";
            Btn_Buy.target.spriteName = "Button25";

            if ( UserDataManager.Instance.GetCash() < BuilderTableItem.NeedCrystal ) {
                Label_NeedCrystalPrice.color = Color.red;
            }
            else {
                Label_NeedCrystalPrice.color = new Color32(246, 191, 40, 255);
            }
        }
        else {
            Obj_CrystalPrice.SetActive(false);
            Obj_InAppPrice.SetActive(true);
            Btn_Buy.normalSprite = "Button00";
            Btn_Buy.normalSprite = "Button00";
            Btn_Buy.pressedSprite = "Button00";
            Btn_Buy.target.spriteName = "Button00";
        }

        // The model is only re-posed when one exists; IsAlreadyBuy or IsRent picks the working
        // animation, otherwise idle.
        if ( Obj_3DInst != null ) {
            if ( IsAlreadyBuy == true || IsRent == true ) {
                SetBuilderState_Working();
            }
            else {
				// 대기로 바꿈 
                SetBuilderState_Idle();
            }
        }

        // 구입상태가 아닌 경우 구입조건 확인 
        if ( IsAlreadyBuy == false && IsRent == false ) {
            // Only items still on sale are checked against their prerequisites.
            CheckCanBuyBuilder( BuilderTableItem );
        }
    }

    /// <summary>
    /// The row is stored first because OnLock, OffLock and the state methods called below read
    /// BuilderTableItem rather than the argument.
    /// </summary>
    public void SettingItem ( TBL.WD_Builder.Builder.Values _BuilderTable )
    {
        BuilderTableItem = _BuilderTable;
        Label_ItemName.text = TableManager.GetETCString(_BuilderTable.Name);
        
        // 구입기간 표시 추가 ,  단위 분,시간 으로 표시
        if(_BuilderTable.Time > 0 ) {
            string TempString = TableManager.GetETCString(350003112);
            // The description template gets its %1 replaced by the short form of the rental
            // period.
            TempString = TempString.Replace("%1", TownMaster.Instance.SecondToViewTimeSimple(_BuilderTable.Time));
            Label_RentDesc.text = TempString;

            // 판매기간이 있는 경우
            if ( BuilderController.Instance != null ) {
                int tmpTime = BuilderController.Instance.GetBuilderRemainTime ( _BuilderTable.BuilderType );
                if ( tmpTime > 0 ) {
                    // 임대 지배인
                    Label_RemainTime.text = TownMaster.Instance.SecondToViewTime ( tmpTime );
                    Obj_RemainTimeHave.SetActive(true);
                    OnRent ();
                }
                else {
                    Label_RemainTime.text = TownMaster.Instance.SecondToViewTime ( _BuilderTable.Time );
                    Obj_RemainTimeHave.SetActive(true);
                    OffRent ();
                }
            }
        }
        else {              // 판매기간이 없는 경우
            Label_RemainTime.text = TableManager.GetETCString(350002436);
            // Untimed offers show the same text in the remaining-time and description labels, and
            // the remaining-time box is hidden.
            Label_RentDesc.text = TableManager.GetETCString(350002436);
            Obj_RemainTimeHave.SetActive(false);
            if ( _BuilderTable.Purchasable == 0 ) {
                OnUnlimitBuy();   
            }
            else if ( BuilderController.Instance.GetAlreadyBuy ( _BuilderTable.BuilderType ) ) {
                OnUnlimitBuy();   
            }
            else {
                OffRent ();
            }
        }        

        if ( _BuilderTable.IsIAP == 0 ) {
            Obj_CrystalPrice.SetActive(true);
            Label_NeedCrystalPrice.text = TownMaster.Instance.NumberFormatConverter( _BuilderTable.NeedCrystal );
            Obj_InAppPrice.SetActive(false);
            // The select message depends on the payment type: the shop receives SelectShopItem for
            // crystal offers and SelectShopItemInApp for store offers.
            Msg_SelectItem.functionName = "SelectShopItem";
            Btn_Buy.normalSprite = "Button25";
            Btn_Buy.normalSprite = "Button25";
            Btn_Buy.pressedSprite = "Button25";
            Btn_Buy.target.spriteName = "Button25";

            if ( UserDataManager.Instance.GetCash() < _BuilderTable.NeedCrystal ) {
                Label_NeedCrystalPrice.color = Color.red;
            }
            else {
                Label_NeedCrystalPrice.color = new Color32(246, 191, 40, 255);
            }
        }
        else {
            Obj_CrystalPrice.SetActive(false);
            Obj_InAppPrice.SetActive(true);
            Btn_Buy.normalSprite = "Button00";
            Btn_Buy.normalSprite = "Button00";
            Btn_Buy.pressedSprite = "Button00";
            Btn_Buy.target.spriteName = "Button00";

            string strPrice = string.Empty;
            // The store price string is looked up by the row's cash code; it stays empty if the
            // call does not fill it.
            SolriTroIAPImplement.GetInstance().GetSkuPrice( _BuilderTable.IAP_CashCode, ref strPrice);
			Label_NeedInAppPrice.text = strPrice;
            Msg_SelectItem.functionName = "SelectShopItemInApp";
        }

        // 구입상태가 아닌 경우 구입조건 확인 
        if ( IsAlreadyBuy == false && IsRent == false ) {
            CheckCanBuyBuilder( _BuilderTable );
        }


    }

    /// <summary>
    /// The three state methods share one pattern: take the clip set from the ResidentDabi
    /// component, play the matching UI clip on the first child Animation, set the talk line and
    /// tint the background. Idle and Working also move the model onto the GUI layer under
    /// Trans_3DParent with a fixed local position, a scale of 100 on each axis and fixed angles;
    /// Rest leaves its placement alone.
    /// </summary>
    public void SetBuilderState_Idle()
    {
        if ( Obj_3DInst != null ) {
            ResidentDabi resEvent = Obj_3DInst.GetComponent < ResidentDabi >();
            if ( resEvent != null ) {
                Ani_Builder = Obj_3DInst.GetComponentInChildren < Animation > ();
                if ( Ani_Builder != null ) {
                    Ani_Builder.clip = resEvent.Animations.UI_Idle;
                    Ani_Builder.Play ();
                }
            }
            // The re-parenting and fixed transform are applied on every call, so the model always
            // ends up in the same pose inside this item.
            NGUITools.SetLayer ( Obj_3DInst, LayerMask.NameToLayer("GUI") );
            Obj_3DInst.transform.parent = Trans_3DParent;
            Obj_3DInst.transform.localPosition = new Vector3(0,0,0);
            Obj_3DInst.transform.localScale = new Vector3( 100, 100, 100 );
            Obj_3DInst.transform.localEulerAngles = new Vector3( 15,203,5 );
        }
        if ( BuilderTableItem != null ) {
            Label_BuilderTalk.text = TableManager.GetETCString(BuilderTableItem.Off);
        }
        else {
            Label_BuilderTalk.text = string.Empty;
        }

        Btn_BG.target.color = new Color32 ( 255,255,255,255 );
        
    }

    public void SetBuilderState_Working()
    {
        if ( Obj_3DInst != null ) {
			ResidentDabi resEvent = Obj_3DInst.GetComponent < ResidentDabi >();
			if ( resEvent != null ) {
				Ani_Builder = Obj_3DInst.GetComponentInChildren < Animation > ();
				if ( Ani_Builder != null ) {
					Ani_Builder.clip = resEvent.Animations.UI_Work;
					Ani_Builder.Play ();
				}
			}
            NGUITools.SetLayer ( Obj_3DInst, LayerMask.NameToLayer("GUI") );
            Obj_3DInst.transform.parent = Trans_3DParent;
            Obj_3DInst.transform.localPosition = new Vector3(0,0,0);
            Obj_3DInst.transform.localScale = new Vector3( 100, 100, 100 );
            Obj_3DInst.transform.localEulerAngles = new Vector3( 15,203,5 );
        }
        if ( BuilderTableItem != null ) {
            // Working uses the row's On talk line and a yellow-green background tint, where idle
            // uses Off and white.
            Label_BuilderTalk.text = TableManager.GetETCString(BuilderTableItem.On);
        }
        else {
            Label_BuilderTalk.text = string.Empty;
        }

        Btn_BG.target.color = new Color32 ( 218,223,136,255 );
    }
    
    public void SetBuilderState_Rest()
    {
        //휴식중임.
        if ( Obj_3DInst != null ) {
            ResidentDabi resEvent = Obj_3DInst.GetComponent < ResidentDabi >();
            if ( resEvent != null ) {
                Ani_Builder = Obj_3DInst.GetComponentInChildren < Animation > ();
                if ( Ani_Builder != null ) {
                    Ani_Builder.clip = resEvent.Animations.UI_Rest;
                    Ani_Builder.Play ();
                }
            }
        }
        if ( BuilderTableItem != null ) {
            Label_BuilderTalk.text = TableManager.GetETCString(BuilderTableItem.Off);
        }
        else {
            Label_BuilderTalk.text = string.Empty;
        }
        Btn_BG.target.color = new Color32 ( 255,255,255,255 );
    }

    /// <summary>
    /// 건설, 지배인 구입 조건에 대한 체크 
    /// </summary>
    public void CheckCanBuyBuilder(TBL.WD_Builder.Builder.Values _BuilderTable)
    {
        // Each condition is a builder index, with -1 for none; every one not yet owned sets
        // BuyCondition and adds its name. With conditions 5, -1 and 8 and neither owned the list
        // reads "name5, name8"; with only 8 missing it reads "name8", because a comma is added
        // only after existing text.
        string BuyConditionString = string.Empty;
        bool BuyCondition = false;
        // 구입 조건 체크 
        if ( _BuilderTable.BuyCondition != -1 ) {
            // If a prerequisite has no table row it still locks the item but adds no name to the
            // list.
            if ( BuilderController.Instance.GetAlreadyBuyAllType ( _BuilderTable.BuyCondition ) == false ) {
                BuyCondition = true;
                TBL.WD_Builder.Builder.Values BuilderTmp = TableManager.GetBuilderByIndex( _BuilderTable.BuyCondition );
                if(BuilderTmp != null) {
                    BuyConditionString += TableManager.GetETCString(BuilderTmp.Name);
                }
            }
        }

        if ( _BuilderTable.BuyCondition2 != -1 ) {
            if ( BuilderController.Instance.GetAlreadyBuyAllType ( _BuilderTable.BuyCondition2 ) == false ) {
                BuyCondition = true; 
                TBL.WD_Builder.Builder.Values BuilderTmp = TableManager.GetBuilderByIndex( _BuilderTable.BuyCondition2 );
                if ( BuyConditionString != string.Empty ) {
                    BuyConditionString += ", ";
                }
                if(BuilderTmp != null) {
                    BuyConditionString += TableManager.GetETCString(BuilderTmp.Name);
                }
            }
        }

        if ( _BuilderTable.BuyCondition3 != -1 ) {
            if ( BuilderController.Instance.GetAlreadyBuyAllType ( _BuilderTable.BuyCondition3 ) == false ) {
                BuyCondition = true; 
                TBL.WD_Builder.Builder.Values BuilderTmp = TableManager.GetBuilderByIndex( _BuilderTable.BuyCondition3 );
                if ( BuyConditionString != string.Empty ) {
                    BuyConditionString += ", ";
                }
                if(BuilderTmp != null) {
                    BuyConditionString += TableManager.GetETCString(BuilderTmp.Name);
                }
            }
        }

        //하나라도 구매하지 못하는 조건일 경우
        if ( BuyCondition ) {
            // The missing names replace %1 in the lock message, which OnLock shows on the item.
            string message = TableManager.GetETCString(350003107);
            message = message.Replace("%1", BuyConditionString );

            OnLock(message);
        }
        else {
            OffLock();
        }
    }

    /// <summary>
    /// Dims the labels and shows the crystal price in a darker red or darker gold, so the
    /// affordability cue stays visible while locked; the in-app price label is dimmed whatever the
    /// payment type.
    /// </summary>
    public void OnLock ( string LockDesc )
    {
        Label_ItemName.color = Color.gray;
        Label_BuilderTalk.color = Color.gray;
        Label_RentDesc.color = Color.gray;

        if ( BuilderTableItem.IsIAP == 0 ) {
            if ( UserDataManager.Instance.GetCash() < BuilderTableItem.NeedCrystal ) {
                Label_NeedCrystalPrice.color = new Color32(112,14,14,255);
            }
            else {
                Label_NeedCrystalPrice.color = new Color32(90, 70, 15, 255);
            }
        }
        Label_NeedInAppPrice.color = new Color32(90, 70, 15, 255);
        Label_LockDesc.text = LockDesc;
        Obj_Lock.SetActive ( true );
    }

    /// <summary>
    /// Restores the normal label colours and the same full-strength affordability colours that
    /// UpdateView and SettingItem use.
    /// </summary>
    public void OffLock ()
    {
        Label_ItemName.color = new Color32(236,224,211,255);
        Label_BuilderTalk.color = new Color32(236,224,211,255);
        Label_RentDesc.color = new Color32(236,224,211,255);

        if ( BuilderTableItem.IsIAP == 0 ) {
            if ( UserDataManager.Instance.GetCash() < BuilderTableItem.NeedCrystal ) {
                Label_NeedCrystalPrice.color = Color.red;
            }
            else {
                Label_NeedCrystalPrice.color = new Color32(246, 191, 40, 255);
            }
        }
        Label_NeedInAppPrice.color = new Color32(246, 191, 40, 255);
        Obj_Lock.SetActive ( false );
    }
}
