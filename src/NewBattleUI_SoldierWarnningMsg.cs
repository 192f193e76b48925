using UnityEngine;

/// <summary>
/// The battle start warnings (no soldiers placed, soldiers cannot be taken back, guild war) with a
/// "do not show again" check. The OK and cancel callbacks get the state of that check.
/// </summary>
public class NewBattleUI_SoldierWarnningMsg : MonoBehaviour
{
    public delegate void OnClickButton(bool bChecked);

    public static NewBattleUI_SoldierWarnningMsg Instance;

    public GameObject Obj_Window;
    public UILabel Label_Message;
    public GameObject Btn_OK;
    public GameObject Btn_Cancel;
    public UICheckbox Check_DontShow;

    [System.NonSerialized]
    public bool IsOpen = false;

    OnClickButton mOnOK;
    OnClickButton mOnCancel;

    void Awake()
    {
        Instance = this;
        Hide();
    }

    void OnDestroy()
    {
        if (Instance == this)
            Instance = null;
    }

    /// <summary>
    /// bShowCancel gives the window a cancel button as well as OK.
    /// </summary>
    public void ShowMessage(bool bShowCancel, string szMessage, OnClickButton onOK, OnClickButton onCancel)
    {
        mOnOK = onOK;
        mOnCancel = onCancel;

        if (Label_Message != null)
            Label_Message.text = szMessage;
        if (Btn_Cancel != null)
            Btn_Cancel.SetActive(bShowCancel);
        if (Check_DontShow != null)
            Check_DontShow.isChecked = false;

        SetOpen(true);
    }

    public void Hide()
    {
        mOnOK = null;
        mOnCancel = null;
        SetOpen(false);
    }

    public void OnClickBtnOK(GameObject kObject)
    {
        OnClickButton kCallback = mOnOK;
        bool bChecked = IsChecked();
        Hide();
        if (kCallback != null)
            kCallback(bChecked);
    }

    public void OnClickBtnCancel(GameObject kObject)
    {
        OnClickButton kCallback = mOnCancel;
        bool bChecked = IsChecked();
        Hide();
        if (kCallback != null)
            kCallback(bChecked);
    }

    bool IsChecked()
    {
        return Check_DontShow != null && Check_DontShow.isChecked;
    }

    void SetOpen(bool bOpen)
    {
        IsOpen = bOpen;
        GameObject kWindow = Obj_Window != null ? Obj_Window : gameObject;
        kWindow.SetActive(bOpen);
    }
}
