/*
 * One skill row in the skill-upgrade menu that exposes its icon, labels, cost slots and buttons,
 * and switches between a locked look and an unlocked look. Locking greys every label in
 * ControlLabelList, shows each object in OnLockGameObjectList and hides each one in
 * OffLockGameObjectList. Unlocking reverses all three lists.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoldierSkillUpSkillItemView : MonoBehaviour {


    public int SkillIndex;

    public UISprite Spr_SkillImg;
    public UILabel Label_SkillName;
    public UIImageButton Btn_SkillUp;
    public UILabel Label_SuccessRate;
    public UILabel Label_NeedItemTitle;
    public GameObject Obj_NeedItem1;
    public UISprite Spr_NeedItem1;
    public UILabel Label_NeedItem1;
    public UISprite Spr_CloseItem1;

    public GameObject Obj_NeedItem2;
    public UISprite Spr_NeedItem2;
    public UILabel Label_NeedItem2;
    public UILabel Label_NeedItem2_Have;
    public UILabel Label_SlashItem2;
    public UISprite Spr_CloseItem2;

    public ToolTipDataView ToolTipDataView_NeedItem2;

    public UIButtonMessage Msg_NeedItem2;
    public UIButtonMessage Msg_OpenSkillUpWindow;
    public UIImageButton Btn_SkillUpBtn;        //스킬 상세에서의 스킬업 버튼

    public UIButtonMessage Msg_SelectSkillBtn;
    public LongTouchDelegator Msg_SkillHelpBtn;
    public ToolTipDataView View_SkillData;

    public GameObject LockObj;
    public UILabel Label_LockCondition;


    public List<UILabel> ControlLabelList = new List<UILabel>();
    public List<GameObject> OnLockGameObjectList = new List<GameObject>();
    public List<GameObject> OffLockGameObjectList = new List<GameObject>();




    /// <summary>
    /// Shows the lock overlay with the given reason and disables the detail view's skill-up button.
    /// LockObj, Label_LockCondition and Btn_SkillUpBtn are used without null checks.
    /// </summary>
    public void OnLock(string LockCondition)
    {
        LockObj.SetActive(true);
        Label_LockCondition.text = LockCondition;
        Btn_SkillUpBtn.isEnabled = false;

        foreach (UILabel View in ControlLabelList)
        {
            View.color = new Color(0.5f, 0.5f, 0.5f);
        }

        foreach (GameObject View in OnLockGameObjectList)
        {
            View.SetActive(true);
        }

        foreach (GameObject View in OffLockGameObjectList)
        {
            View.SetActive(false);
        }

    }
    /// <summary>
    /// Hides the overlay and re-enables the button, but leaves the text in Label_LockCondition as
    /// it was.
    /// </summary>
    public void OffLock()
    {
        LockObj.SetActive(false);
        Btn_SkillUpBtn.isEnabled = true;
        foreach (UILabel View in ControlLabelList)
        {
            View.color = new Color(1.0f, 1.0f, 1.0f);
        }

        foreach (GameObject View in OnLockGameObjectList)
        {
            View.SetActive(false);
        }

        foreach (GameObject View in OffLockGameObjectList)
        {
            View.SetActive(true);
        }
    }


}
