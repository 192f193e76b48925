/*
 * Drives the look of one quest list entry: its background colour, the selection overlay and the
 * reward button. Each colour method sets one state. OffSelect chooses which state to return to
 * after deselection, favouring completed over new over normal.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class QuestListItemView : MonoBehaviour {
    public int QuestIndex;

    public List<UISprite> Quest_Reward_Image = new List<UISprite>();
    public List<UILabel> Quest_Reward_Count = new List<UILabel>();
    public UILabel Quest_Name;
    public UISprite Quest_Image;
    public WD_Define.QUEST_STATE Quest_State;
    public UISprite Quest_State_Img_New;
    public UISprite Quest_State_Img_Done;
    public UISprite Quest_State_Img_DoneEffect;
    public UISprite Quest_State_Img_SelectFront;

    public UIButton Quest_Btn;   //여긴 클릭했을 때 컬러 바뀐다.
    public UISprite Quest_BtnImage;

    public WD_Struct.QuestInfo Quest_QuestInfo;  //본인 인덱스를 통해 세팅된다.
    public bool bIsNew;

    public UIImageButton Btn_GetReward;
    public UIButtonMessage Msg_GetReward;

    public Color Color_Select;
    public Color Color_Normal;
    public Color Color_New;
    public Color Color_Complete;

    /// <summary>
    /// Unity does not serialize this field and the inspector hides it, so it holds only what code
    /// assigns at runtime.
    /// </summary>
    [HideInInspector]
    [NonSerialized]
    public TBL.WD_Quest.QuestCondition.Values mCondition;

    [HideInInspector]
    public TownMaster.TOWN_LINK LinkType;

    /// <summary>
    /// Selection tints the background and shows the overlay, but leaves the reward button as it
    /// was.
    /// </summary>
    public void SetSelectColor() {
        Quest_BtnImage.color = Color_Select;
        Quest_State_Img_SelectFront.gameObject.SetActive(true);
    }

    /// <summary>
    /// The Msg_GetReward null check also guards Btn_GetReward, so an entry with Msg_GetReward
    /// assigned needs Btn_GetReward too. The normal and new states both hide and disable the reward
    /// button.
    /// </summary>
    public void SetNormalColor() {
        Quest_BtnImage.color = Color_Normal;
        if (Msg_GetReward != null) {
            Msg_GetReward.gameObject.SetActive(false);
            Btn_GetReward.isEnabled = false;
        }
    }

    public void SetNewColor() {
        Quest_BtnImage.color = Color_New;
        if (Msg_GetReward != null) {
            Msg_GetReward.gameObject.SetActive(false);
            Btn_GetReward.isEnabled = false;
        }
    }

    /// <summary>
    /// Only the completed state shows and enables the reward button.
    /// </summary>
    public void SetCompleteColor() {
        Quest_BtnImage.color = Color_Complete;
        if (Msg_GetReward != null) {
            Msg_GetReward.gameObject.SetActive(true);
            Btn_GetReward.isEnabled = true;
        }
    }

    public void OnSelect() {
        SetSelectColor();
    }

    /// <summary>
    /// Quest_State is checked first, so an entry that is both completed and flagged new returns to
    /// the complete colour. Every branch hides the selection overlay.
    /// </summary>
    public void OffSelect() {
        if (Quest_State == WD_Define.QUEST_STATE.eQUESTSTATE_COMPLETED) {
            SetCompleteColor();
            Quest_State_Img_SelectFront.gameObject.SetActive(false);
        } else if (bIsNew == true) {
            SetNewColor();
            Quest_State_Img_SelectFront.gameObject.SetActive(false);
        } else {
            SetNormalColor();
            Quest_State_Img_SelectFront.gameObject.SetActive(false);
        }
    }
}
