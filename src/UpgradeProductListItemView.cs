/*
 * Product list row whose lock state switches the lock overlay and the production warning label
 * together: OnLock shows both and OffLock hides both. Either reference may be unassigned.
 */
using UnityEngine;
using TBL;
using RoomOfDragon.Core;

public class UpgradeProductListItemView : MonoBehaviour {
    public int ItemIndex = 0;//아이템 목록번호
    public UILabel ItemName;//스킬 이름
    public UILabel ProductWanning;//제작가능 여부
    public UISprite ItemImage;//아이템 이미지
    /// <summary>
    /// The long-touch delegator, tooltip data and select button are only held here; this class
    /// drives just the lock visuals.
    /// </summary>
    public LongTouchDelegator Msg_LongTouchDelegator;
    public ToolTipDataView View_SkillData;
    public UIButtonMessage Msg_SelectBtn;
    public GameObject Obj_Lock;//잠금UI
    

    public void OnLock()
    {
        if(Obj_Lock != null)
        {
            Obj_Lock.SetActive(true);
        }

        if (ProductWanning != null)
        {
            ProductWanning.gameObject.SetActive(true);
        }
    }

    public void OffLock()
    {
        if (Obj_Lock != null)
        {
            Obj_Lock.SetActive(false);
        }
        
        if (ProductWanning != null)
        {
            ProductWanning.gameObject.SetActive(false);
        }
    }
}
