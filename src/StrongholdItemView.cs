/*
 * Shows one unit slot in one of three states: OnLock hides the unit button and shows the lock
 * object with an optional reason, OffLock brings the button back, and OnEmpty hides both.
 * SetHaveType and SetAlreadySetType only switch the remove mark and never touch the lock state.
 */
using UnityEngine;

public class StrongholdItemView : MonoBehaviour {
    public int UnitBaseIndex = 0;
    public int UnitCount = 0;
    public int UnitGrade = 0;
    public UILabel Label_UnitCount;

    public UIImageButton Btn_Unit;
    public UILabel Label_Grade;
    public UISprite Spr_BG;
    public UIButtonMessage Msg_BtnMsg;
    public GameObject Obj_Lock;//잠금 표시 오브젝트
    public UILabel Label_LockReason;//잠금 사유 표시 라벨
    public GameObject Obj_RemoveMark;//버프 미리보기 창에서 제외 등록된 유닛 표시 마크
    
    
    public void OnLock(string Reason)
    {
        Btn_Unit.gameObject.SetActive(false);
        Obj_Lock.SetActive(true);
        // The reason is written only when a label is assigned, but Btn_Unit and Obj_Lock are used
        // without a check and must be set.
        if(Label_LockReason != null)
        {
            Label_LockReason.text = Reason;
        }
        
    }


    public void OffLock()
    {
        Btn_Unit.gameObject.SetActive(true);
        Obj_Lock.SetActive(false);
    }

    public void OnEmpty()
    {
        Btn_Unit.gameObject.SetActive(false);
        Obj_Lock.SetActive(false);
    }

    public void SetHaveType()//타겟으로 지정되어있음
    {
        if(Obj_RemoveMark != null)
        {
            Obj_RemoveMark.SetActive(false);
        }   
    }

    public void SetAlreadySetType()//이메뉴에서 선택해서 타겟이 아님
    {
        if (Obj_RemoveMark != null)
        {
            Obj_RemoveMark.SetActive(true);
        }
    }
}
