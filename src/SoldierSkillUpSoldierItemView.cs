/*
 * Soldier entry in the skill-upgrade list that carries the soldier's data and toggles its
 * selected, unusable, upgrading, not-upgrading and max-level markers. Each show or hide call acts
 * only on references that are assigned. The unusable and max-level calls also switch the
 * BoxCollider on the select button, which controls whether the entry can be clicked.
 */
using UnityEngine;

public class SoldierSkillUpSoldierItemView : MonoBehaviour {
    public WD_Struct.SoldierInfo    SoldierInfo;
    public int                      SoidierIndex;
    public int                      SoldierLV;
    public int                      SoldierSkill_1;
    public int                      SoldierSkill_2;
    public int                      SoldierSkill_3;
    public bool                     IsSelect;

    
    public UISprite                 Spr_SoldierImg;
    public UILabel                  Label_SoldierName;
    public UILabel                  Label_SoldierLV;
    public GameObject               Obj_Select;
    public UIButtonMessage          Msg_Select;
    public GameObject               Obj_NotUse; //남은 인원이 없거나 조건 미충족
    public UILabel                  Label_NotReason; //남은 인원이 없거나 조건 미충족
    public GameObject               Obj_NowUpgrading;
    public GameObject               Obj_NotUpgrading;
    public GameObject               Obj_MaxLevel;

    /// <summary>
    /// IsSelect follows the highlight so callers can read which entry is selected.
    /// </summary>
    public void OnSelect()
    {
        IsSelect = true;
        if (Obj_Select != null)
            Obj_Select.SetActive(true);
    }

    public void OffSelect()
    {
        IsSelect = false;
        if (Obj_Select != null)
            Obj_Select.SetActive(false);
    }

    /// <summary>
    /// Disables the select collider so the entry cannot be clicked, shows the reason on the not-use
    /// overlay when both are assigned, and greys the name.
    /// </summary>
    public void OnNotUse(string Desc)
    {
        if ((Msg_Select != null) && (Msg_Select.GetComponent<BoxCollider>() != null))
        {
            Msg_Select.GetComponent<BoxCollider>().enabled = false;
        }
        if (Obj_NotUse != null)
        {
            Obj_NotUse.SetActive(true);
            if(Label_NotReason != null)
            {
                Label_NotReason.text = Desc;
            }
        }
        if(Label_SoldierName != null)
        {
            Label_SoldierName.color = Color.gray;
        }
        
    }
    /// <summary>
    /// Re-enables clicks and hides the overlay. The name is set to white rather than back to the
    /// colour it had before OnNotUse.
    /// </summary>
    public void OffNotUse()
    {
        if ((Msg_Select != null) && (Msg_Select.GetComponent<BoxCollider>() != null))
        {
            Msg_Select.GetComponent<BoxCollider>().enabled = true;
        }
        if (Obj_NotUse != null)
        {
            Obj_NotUse.SetActive(false);
        }
        if (Label_SoldierName != null)
        {
            Label_SoldierName.color = Color.white;
        }
    }

    public void OnNowUpgrading()
    {
        if (Obj_NowUpgrading != null)
        {
            Obj_NowUpgrading.SetActive(true);
        }
    }

    public void OffNowUpgrading()
    {
        if (Obj_NowUpgrading != null)
        {
            Obj_NowUpgrading.SetActive(false);
        }
    }

    public void OnMaxLV()
    {
        if(Obj_MaxLevel != null)
        {
            Obj_MaxLevel.SetActive(true);
        }
    }
    /// <summary>
    /// Also re-enables the select collider that OnNotUse disables. OnMaxLV leaves the collider
    /// unchanged.
    /// </summary>
    public void OffMaxLV()
    {
        if (Obj_MaxLevel != null)
        {
            Obj_MaxLevel.SetActive(false);
        }
        if ((Msg_Select != null) && (Msg_Select.GetComponent<BoxCollider>() != null))
        {
            Msg_Select.GetComponent<BoxCollider>().enabled = true;
        }
    }

    public void OnNotUpgrading()
    {
        if (Obj_NotUpgrading != null)
        {
            Obj_NotUpgrading.SetActive(true);
        }
    }

    public void OffNotUpgrading()
    {
        if (Obj_NotUpgrading != null)
        {
            Obj_NotUpgrading.SetActive(false);
        }
    }
}
