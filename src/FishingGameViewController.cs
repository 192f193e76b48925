/*
 * Runs one fishing session. InitFishingGame records the catch type and opens the panel.
 * ClickFishingBtn starts the fishing unit's animation and sends one request at a time. An ack
 * updates the points, quest progress and town view, then shows the success or fail window. A nak
 * or socket error stops the unit, and a nak also shows the town warning. ClickStopFishingBtn
 * closes everything and returns control to TownMaster. IsServerRequest is the only shared state
 * and blocks a second request until an answer or error arrives.
 */
using UnityEngine;
using WD_Define;
using WD_ProtocolTown;

/// <summary>
/// The fishing mini-game at the fishing spot. InitFishingGame opens it for a normal or special
/// catch; the catch button asks the server (CGS_MINIGAME_FISHING_REQ), whose answer shows the
/// catch or the miss. Each catch counts for the mini-game quests.
/// </summary>
public class FishingGameViewController : MonoBehaviour
{
    public enum FISHING_TYPE
    {
        NORMAL,
        SPECIAL
    }

    public FISHING_TYPE currentFishingType = FISHING_TYPE.NORMAL;

    public GameObject Obj_FishingIcon;
    public GameObject Obj_GamePanel;
    public GameObject Obj_SuccessWindow;
    public GameObject Obj_FailWindow;
    public UILabel Label_RewardName;
    public UILabel Label_RewardCount;
    public UISprite Spr_RewardImg;

    /// <summary>
    /// True from the send until the ack, nak or error arrives. InitFishingGame also clears it.
    /// </summary>
    private bool IsServerRequest;

    public void OnFishingIcon()
    {
        if (Obj_FishingIcon != null)
            Obj_FishingIcon.SetActive(true);
    }

    public void OffFishingIcon()
    {
        if (Obj_FishingIcon != null)
            Obj_FishingIcon.SetActive(false);
    }

    public void InitFishingGame(FISHING_TYPE eType)
    {
        currentFishingType = eType;
        // Clearing it here re-enables the catch button even if an earlier request never got an
        // answer.
        IsServerRequest = false;

        if (Obj_GamePanel != null)
            Obj_GamePanel.SetActive(true);
        CloseResultWindows();
    }

    /// <summary>
    /// The catch button: casts the line and asks the server what bites.
    /// </summary>
    public void ClickFishingBtn()
    {
        // Presses are ignored while a request is outstanding.
        if (IsServerRequest)
            return;
        IsServerRequest = true;

        if (ObjectManager.Instance.fishingUnitController != null)
            ObjectManager.Instance.fishingUnitController.StartFishing();

        // The type is read at the click. The SPECIAL catch maps to the luxury mini-game and every
        // other type to the normal one.
        MINIGAME_TYPE eType = currentFishingType == FISHING_TYPE.SPECIAL ? MINIGAME_TYPE.MT_FISHING_LUXURY : MINIGAME_TYPE.MT_FISHING_NORMAL;

        AsyncSocketBase.Send_Process send_proc = delegate (AsyncSocketBase.Recv_Process onRecv)
        {
            // The send step gets the receive callback from AsyncProcess and passes it to Send,
            // which ties this request to recv_proc.
            CGS_MINIGAME_FISHING_REQ kReq = CGS_MINIGAME_FISHING_REQ.CreateInstance();
            kReq.eType = eType;
            AsyncSocket.Instance.Send(kReq, onRecv);
        };

        AsyncSocketBase.Recv_Process recv_proc = delegate (object protocol)
        {
            ReaL.Protocol kProtocol = (ReaL.Protocol)protocol;
            if (kProtocol.repository_id() == "WD_ProtocolTown.GSC_MINIGAME_FISHING_ACK")
            {
                GSC_MINIGAME_FISHING_ACK kAck = kProtocol as GSC_MINIGAME_FISHING_ACK;
                IsServerRequest = false;

                // Points, the quest count and the town view update on every ack. A miss therefore
                // still counts one play toward QT_MINIGAME_AMOUNT.
                UserDataManager.Instance.SetUserPoint(kAck.kTotalPoint, false);
                QuestManager.Instance.CheckAllQuestCondition(QUEST_CONDITION.QT_MINIGAME_AMOUNT, 0, 1);
                if (TownMaster.Instance != null)
                    TownMaster.Instance.ReflashUserDataView();

                // Only a result of 1 is a catch; any other value shows the miss window.
                if (kAck.bResult == 1)
                    FishingSuccess(kAck.kRewardInfo);
                else
                    FishingFail();
            }
            else if (kProtocol.repository_id() == "WD_ProtocolTown.GSC_MINIGAME_FISHING_NAK")
            {
                GSC_MINIGAME_FISHING_NAK kNak = kProtocol as GSC_MINIGAME_FISHING_NAK;
                IsServerRequest = false;
                // A refusal shows no result window, so the unit's animation is stopped here.
                EndUnitFishing();
                if (TownMaster.Instance != null)
                    TownMaster.Instance.DetectTownWarnning(kNak.m_wErrorCode, "WD_ProtocolTown");
            }
        };

        AsyncSocketBase.Error_Process error_proc = delegate (System.Exception error)
        {
            // A socket failure re-enables the button and stops the animation, but leaves the panel
            // open.
            IsServerRequest = false;
            EndUnitFishing();
        };

        AsyncSocket.Instance.AsyncProcess(send_proc, recv_proc, error_proc);
    }

    public void FishingSuccess(WD_Struct.MiniGameRewardInfo kReward)
    {
        // Both result paths stop the fishing unit before opening their window.
        EndUnitFishing();

        // The name and picture change only for a positive item index. The count takes m_nDropValue
        // whenever a reward is present.
        if (kReward != null && kReward.m_nItemIndex > 0)
        {
            var kItem = TableManager.GetItemBase(kReward.m_nItemIndex);
            if (Label_RewardName != null)
                Label_RewardName.text = TableManager.GetItemName(kReward.m_nItemIndex);
            if (Spr_RewardImg != null && kItem != null && TownMaster.Instance != null)
                TownMaster.Instance.SetSpriteImage(ref Spr_RewardImg, kItem.SpriteName, kItem.AtlasName);
        }
        if (Label_RewardCount != null && kReward != null)
            Label_RewardCount.text = kReward.m_nDropValue.ToString();

        OpenFishingSuccessWindow();
    }

    public void FishingFail()
    {
        EndUnitFishing();
        OpenFishingFailWindow();
    }

    public void OpenFishingSuccessWindow()
    {
        // Closing both windows first keeps at most one result window open.
        CloseResultWindows();
        if (Obj_SuccessWindow != null)
            Obj_SuccessWindow.SetActive(true);
    }

    public void OpenFishingFailWindow()
    {
        CloseResultWindows();
        if (Obj_FailWindow != null)
            Obj_FailWindow.SetActive(true);
    }

    public void CloseResultWindows()
    {
        if (Obj_SuccessWindow != null)
            Obj_SuccessWindow.SetActive(false);
        if (Obj_FailWindow != null)
            Obj_FailWindow.SetActive(false);
    }

    /// <summary>
    /// The stop button: ends the game and goes back to town.
    /// </summary>
    public void ClickStopFishingBtn()
    {
        // Stops the unit and hides the result windows and the panel before TownMaster closes the
        // game.
        EndUnitFishing();
        CloseResultWindows();
        if (Obj_GamePanel != null)
            Obj_GamePanel.SetActive(false);
        if (TownMaster.Instance != null)
            TownMaster.Instance.CloseFishingGame();
    }

    private void EndUnitFishing()
    {
        if (ObjectManager.Instance != null && ObjectManager.Instance.fishingUnitController != null)
            ObjectManager.Instance.fishingUnitController.EndFishing();
    }
}
