/*
 * A single battle message window reached through the static Instance. ShowMessage stores the OK
 * and cancel callbacks, sets the text and the cancel button, and opens the window. Either button
 * closes the window before running its callback.
 */
using UnityEngine;

/// <summary>
/// Guild war messages in battle (the stage is already under attack, the guild battle is over):
/// the text with OK and, when asked for, cancel.
/// </summary>
public class NewBattleUI_GuildWarWarnningMsg : MonoBehaviour
{
    public delegate void DelegateBtnOK(GameObject kObject);

    public static NewBattleUI_GuildWarWarnningMsg Instance;

    public GameObject Obj_Window;
    public UILabel Label_Message;
    public GameObject Btn_Cancel;

    [System.NonSerialized]
    public bool IsOpen = false;

    DelegateBtnOK mOnOK;
    DelegateBtnOK mOnCancel;

    void Awake()
    {
        Instance = this;
        SetOpen(false);
    }

    void OnDestroy()
    {
        // Instance is cleared only while it still points at this object, so a newer window is not
        // lost.
        if (Instance == this)
            Instance = null;
    }

    public void ShowMessage(bool bShowCancel, string szMessage, DelegateBtnOK onOK, DelegateBtnOK onCancel = null)
    {
        mOnOK = onOK;
        mOnCancel = onCancel;
        if (Label_Message != null)
            Label_Message.text = szMessage;
        if (Btn_Cancel != null)
            Btn_Cancel.SetActive(bShowCancel);
        SetOpen(true);
    }

    public void OnClickBtnOK(GameObject kObject)
    {
        // The callback is copied and the window closed before it runs, so a callback that calls
        // ShowMessage again opens a new message that is not then hidden.
        DelegateBtnOK kCallback = mOnOK;
        SetOpen(false);
        if (kCallback != null)
            kCallback(kObject);
    }

    public void OnClickBtnCancel(GameObject kObject)
    {
        DelegateBtnOK kCallback = mOnCancel;
        SetOpen(false);
        if (kCallback != null)
            kCallback(kObject);
    }

    void SetOpen(bool bOpen)
    {
        IsOpen = bOpen;
        GameObject kWindow = Obj_Window != null ? Obj_Window : gameObject;
        kWindow.SetActive(bOpen);
    }
}
