/*
 * Shows the town quest guide panel with a quest's start or completion talk text and a button label
 * to match. OnUI opens the panel over the main display unless another popup, the lobby, a tutorial
 * or a disabled quest button is in the way. OffUI closes it and brings the main display back.
 * SettingQuestStart and SettingQuestEnd load text from the quest script table and remember the
 * quest they were given.
 */
using UnityEngine;

public class QuestGuideView : MonoBehaviour {
    public bool IsNowOn;

    public WD_Struct.QuestInfo HaveQuestInfo;
    public UISprite Spr_GuideHelper;
    public UILabel Label_GuideText;
    public UILabel Label_BtnText; //여기가 start인지 end인지 바뀌어준다.
    public UIButtonMessage Msg_GoMenu;

    void Start() {
        if (Label_BtnText != null) {
            Label_BtnText.text = TableManager.GetETCString(350000027);  //350000027 (완료)
        }
    }

    /// <summary>
    /// The panel is not shown while an attendance, user level-up, city hall level-up or battle
    /// result popup is pending, or while a BP renew window is needed. In that case IsQuesViewReady
    /// is set instead, recording the request.
    /// </summary>
    public void OnUI() {
        if (TownMaster.Instance != null) {
            if (TownMaster.Instance._PopupViewController.IsAttendViewReady || GlobalData.Instance.isNeedBPRenewWindow ||
                TownMaster.Instance._PopupViewController.IsUserLevelUpViewReady || TownMaster.Instance._PopupViewController.IsCityHallLevelupViewReady ||
                TownMaster.Instance._PopupViewController.IsBattleResultReady) {
                TownMaster.Instance._PopupViewController.IsQuesViewReady = true;
                return;
            }
        }
        if (TownMaster.Instance.IsLobbyViewing)
            return;

        if (GlobalData.Instance.IsTutorialPlaying) {
            return;
        }
        if (GlobalData.Instance.DisableQuestBtn) {
            return;
        }
        // Only after every check passes are the challenge-complete UI and the main display hidden
        // and the pending start and end quest flags cleared.
        TownMaster.Instance.OffChallengeCompleteUI();
        IsNowOn = true;
        this.gameObject.SetActive(true);
        TownMaster.Instance.Obj_MainDisplay.SetActive(false);
        if (TownMaster.Instance._QuestViewController.IsStartQuestHave) {
            TownMaster.Instance._QuestViewController.IsStartQuestHave = false;
        }
        if (TownMaster.Instance._QuestViewController.IsEndQuestHave) {
            TownMaster.Instance._QuestViewController.IsEndQuestHave = false;
        }
    }

    /// <summary>
    /// IsNowOn is cleared before the active check, so it resets even when the panel was already
    /// hidden. The main display comes back only if this call actually hid the panel.
    /// </summary>
    public void OffUI() {
        IsNowOn = false;

        if (this.gameObject.activeSelf == false)
            return;

        this.gameObject.SetActive(false);
        TownMaster.Instance.Obj_MainDisplay.SetActive(true);
    }

    /// <summary>
    /// If the quest index has no script entry, the method returns without changing HaveQuestInfo or
    /// any label.
    /// </summary>
    public void SettingQuestStart(WD_Struct.QuestInfo _QuestInfo) {
        var data = TableManager.GetQuestScript(_QuestInfo.m_QuestIndex);

        if (data == null)
        {
            return;
        }

        HaveQuestInfo = _QuestInfo;
        Label_GuideText.text = TableManager.GetQuestDescByDescriptIndex(data.QuestStartTalkSting_Index);
        if (Label_BtnText != null) {
            Label_BtnText.text = TableManager.GetETCString(350001902);  //350001902 (수령)
        }
    }

    /// <summary>
    /// Works like SettingQuestStart, but uses the completion talk string and sets the button label
    /// back to the one Start assigns.
    /// </summary>
    public void SettingQuestEnd(WD_Struct.QuestInfo _QuestInfo) {
        var data = TableManager.GetQuestScript(_QuestInfo.m_QuestIndex);
        if (data == null)
        {
            return;
        }

        HaveQuestInfo = _QuestInfo;
        Label_GuideText.text = TableManager.GetQuestDescByDescriptIndex(data.QuestCompliteTalkSting_Index);
        if (Label_BtnText != null) {
            Label_BtnText.text = TableManager.GetETCString(350000027);  //350000027 (완료)
        }
    }
}
