/*
 * Controls the battle emoticon UI: the open button for the local player's side, the selection
 * popup, and the attacker and defender speech views. Choosing an emoticon hides both open buttons
 * and either sends a user-control request or, in single test mode, shows the emoticon locally.
 * When an emoticon from the local side arrives through OnReceiveEmoticon, a coroutine started by
 * name re-shows that side's button after three seconds. A block flag drops emoticons from the
 * opposing side.
 */
using UnityEngine;
using System.Collections;
using ReaL.AdvancePvP;
using System.Collections.Generic;
using TBL;

public class BattleEmoticonUIViewController : MonoBehaviour
{
    public bool IsOpen;

    public GameObject Btn_OpenEmoticonAttacker;
    public GameObject Btn_OpenEmoticonDefender;
	public GameObject Popup_SelectEmoticon;	// 이모티콘 선택창.
	
    public GameObject Grid_Sprite;
    public GameObject Grid_Talk;

    public UIAnchor[] Obj_UIAnchors;

    public BattleEmoticonView View_Attacker;
    public BattleEmoticonView View_Defender;

    private bool mBlockMessage = false;

    /// <summary>
    /// Resolves through the battle master on every access, so it is null whenever no battle master
    /// exists.
    /// </summary>
    public static BattleEmoticonUIViewController Instance
    {
        get
        {
            if (NewBattleMaster.Instance == null)
                return null;

            return NewBattleMaster.Instance.Inst_Emoticon;
        }
    }

    public void Show(bool bFlag)
    {
        gameObject.SetActive(bFlag);
    }

    /// <summary>
    /// Hides both speech views and the popup, then shows only the open button matching whether the
    /// local player is the attacker.
    /// </summary>
    public void Initialize()
    {
        View_Attacker.Hide();
        View_Defender.Hide();
        
        Popup_SelectEmoticon.SetActive(false);

        if (NetBattleData.Instance.IsAttacker)
        {
            Btn_OpenEmoticonAttacker.SetActive(true);
            Btn_OpenEmoticonDefender.SetActive(false);
        }
        else
        {
            Btn_OpenEmoticonAttacker.SetActive(false);
            Btn_OpenEmoticonDefender.SetActive(true);
        }
    }

    /// <summary>
    /// Restores the local side's open button; the speech views are hidden only on the defender
    /// branch.
    /// </summary>
    public void ChangeToNormalMode()
    {
        if (NetBattleData.Instance.IsAttacker)
        {
            Btn_OpenEmoticonAttacker.SetActive(true);
            Btn_OpenEmoticonDefender.SetActive(false);
        }
        else
        {
            Btn_OpenEmoticonAttacker.SetActive(false);
            Btn_OpenEmoticonDefender.SetActive(true);

            View_Attacker.Hide();
            View_Defender.Hide();
        }
    }

    /// <summary>
    /// Replay mode shows neither button, so no emoticon can be sent.
    /// </summary>
    public void ChangeToReplayMode()
    {
        Btn_OpenEmoticonAttacker.gameObject.SetActive(false);
        Btn_OpenEmoticonDefender.gameObject.SetActive(false);
    }

    /// <summary>
    /// Points every assigned anchor at the given camera; null entries are skipped.
    /// </summary>
    public void SettingCamera(Camera kCamera)
    {
        for (int i = 0; i < Obj_UIAnchors.Length; ++i)
        {
            if (Obj_UIAnchors[i] != null)
            {
                Obj_UIAnchors[i].uiCamera = kCamera;
            }
        }
    }

    public void OnClickOpenEmoticon(GameObject kObject)
    {
        Popup_SelectEmoticon.gameObject.SetActive(true);

        IsOpen = true;
    }

    /// <summary>
    /// Copies the checkbox state into mBlockMessage, which OnReceiveEmoticon consults.
    /// </summary>
    private void OnClickBtnBlockMessage(GameObject kObject)
    {
        mBlockMessage = kObject.GetComponent<UICheckbox>().isChecked;
    }

    public void OnClickClosePopup(GameObject kObject)
    {
        Popup_SelectEmoticon.gameObject.SetActive(false);

        IsOpen = false;
    }

    private void OnChangeEmoticon_Sprite(GameObject kObject)
    {
        // Switches tabs by moving each grid, with its children, to the GUI or Hide layer instead
        // of toggling its active state.
        NGUITools.SetLayer(Grid_Sprite, LayerMask.NameToLayer("GUI"));
        NGUITools.SetLayer(Grid_Talk, LayerMask.NameToLayer("Hide"));
    }

    private void OnChangeEmoticon_Text(GameObject kObject)
    {
        NGUITools.SetLayer(Grid_Sprite, LayerMask.NameToLayer("Hide"));
        NGUITools.SetLayer(Grid_Talk, LayerMask.NameToLayer("GUI"));
    }

    private void OnClickSendEmoticon(GameObject kObject)
    {
        Popup_SelectEmoticon.gameObject.SetActive(false);

        IsOpen = false;

        EmoticonTabInfo kInfo = kObject.GetComponent<EmoticonTabInfo>();

        if (kInfo == null)
            return;

        // Single test mode handles the emoticon locally and schedules CallShowOpenEmoticon;
        // otherwise the button returns when OnReceiveEmoticon handles an emoticon from the local
        // side.
        if (NetBattleData.Instance.IsSingleTest())
        {
            OnReceiveEmoticon(Random.Range(0, 1) == 0 ? true : false, kInfo.EmoticonIndex);

            // Coroutines are started by name here and below, so each string must match its method
            // name exactly.
            StartCoroutine("CallShowOpenEmoticon");
        }
        else
        {
            ReqSendEmoticon(kInfo.EmoticonIndex);
        }

        // Both buttons stay hidden until a coroutine re-shows one, so nothing else can be sent
        // meanwhile.
        Btn_OpenEmoticonAttacker.gameObject.SetActive(false);
        Btn_OpenEmoticonDefender.gameObject.SetActive(false);
    }

    private void ShowOpenEmoticon()
    {
        if (NetBattleData.Instance.IsAttacker)
        {
            Btn_OpenEmoticonAttacker.SetActive(true);
        }
        else
        {
            Btn_OpenEmoticonDefender.SetActive(true);
        }
    }

    private void ShowOpenEmoticon_Attacker()
    {
        Btn_OpenEmoticonAttacker.SetActive(true);
    }

    private void ShowOpenEmoticon_Defender()
    {
        Btn_OpenEmoticonDefender.SetActive(true);
    }

    public void OnReceiveEmoticon(bool bAttacker, int iIndex)
    {
        // With blocking on, emoticons whose side differs from the local player's are dropped; the
        // local player's own always show.
        if (mBlockMessage == true)
        {
            if (bAttacker != NetBattleData.Instance.IsAttacker)
                return;
        }

        BattleEmoticonView kView = View_Attacker;

        if (bAttacker == false)
            kView = View_Defender;

        WD_Emoticon.EmoticonBase.Values kEmoticon = TableManager.GetEmoticon(iIndex);

        // Type strings must match exactly; a row of any other type shows nothing but still reaches
        // the button coroutine below.
        if (kEmoticon.Type.CompareTo("Type_Sprite") == 0)
        {
            kView.ShowEmoticon_Sprite(kEmoticon.AtlasName, kEmoticon.SpriteName);
        }
        else if (kEmoticon.Type.CompareTo("Type_Text") == 0)
        {
            // TextIndex holds comma-separated text ids, and one is chosen at random with an
            // exclusive upper bound. For "5,8", text 5 or 8 is shown; a non-numeric entry makes
            // Convert.ToInt32 throw.
            string[] aStr = kEmoticon.TextIndex.Split(',');

            if (aStr != null)
            {
                if (aStr.Length > 0)
                {
                    string sText = aStr[Random.Range(0, aStr.Length)];

                    kView.ShowEmoticon_Text(System.Convert.ToInt32(sText));
                }
            }
        }

        // Only the local player's side gets its button back, three seconds after its own emoticon
        // arrives.
        if (bAttacker == true)
        {
            if (NetBattleData.Instance.IsAttacker)
            {
                StartCoroutine("CallShowOpenEmoticon_Attacker");
            }
        }
        else
        {
            if (!NetBattleData.Instance.IsAttacker)
            {
                StartCoroutine("CallShowOpenEmoticon_Defender");
            }
        }
    }

    private IEnumerator CallShowOpenEmoticon()
    {
        yield return new WaitForSeconds(3f);
        ShowOpenEmoticon();
    }

    private IEnumerator CallShowOpenEmoticon_Attacker()
    {
        yield return new WaitForSeconds(3f);
        ShowOpenEmoticon_Attacker();
    }

    private IEnumerator CallShowOpenEmoticon_Defender()
    {
        yield return new WaitForSeconds(3f);
        ShowOpenEmoticon_Defender();
    }

    /// <summary>
    /// Serializes a use-emoticon turn event for the local team into the request and stamps it with
    /// the next control tick. It then records the request with the PvP data layer and sends it on
    /// the socket.
    /// </summary>
    public void ReqSendEmoticon(int iIndex)
    {
        WD_ProtocolBattle.CBS_PVP_USER_CONTROL_REQ kRequest = WD_ProtocolBattle.CBS_PVP_USER_CONTROL_REQ.CreateInstance();

        new TurnEvent_UseEmoticon() 
        { 
            Team = NetBattleData.Instance.GetMyTeamType(),
            EmoticonIndex = iIndex
        }.ToByteArray(ref kRequest.m_TurnUserData.m_kTurnInfo);

        kRequest.m_nTickTime = EntityMaster.Instance.GetNextCtrlTickTime();
        AdvancePvPData.Instance.Do_CBS_PVP_USER_CONTROL_REQ(kRequest);

        AsyncSocket.Instance.Send(kRequest);
    }
}
