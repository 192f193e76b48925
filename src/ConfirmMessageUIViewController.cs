/*
 * Shows one OK/cancel prompt at a time and runs the chosen callback once. ShowMessage stores both
 * callbacks and registers the box with BackButtonManager. That registration sends the back key
 * through CloseByBackButton to the cancel path.
 */
using UnityEngine;

/// <summary>
/// The town's OK / cancel message box. Either button closes the box and then runs its callback.
/// </summary>
public class ConfirmMessageUIViewController : MonoBehaviour
{
    public delegate void OnClickButton();

    public UILabel Label_Title;
    public UILabel Label_Message;

    OnClickButton mOnOK;
    OnClickButton mOnCancel;

    public void ShowMessage(string szMessage, string szTitle, OnClickButton callbackOK, OnClickButton callbackCancel)
    {
        mOnOK = callbackOK;
        mOnCancel = callbackCancel;
        if (Label_Message != null)
            Label_Message.text = szMessage;
        if (Label_Title != null)
            Label_Title.text = szTitle;
        gameObject.SetActive(true);
        BackButtonManager.Instance.AddBackMessage(gameObject, "CloseByBackButton", null);
    }

    public void OnClickOK(GameObject kButton)
    {
        // The callback is copied before Close clears both fields, so it still runs. A callback
        // that calls ShowMessage again keeps its new callbacks instead of having them wiped.
        OnClickButton kCallback = mOnOK;
        Close();
        if (kCallback != null)
            kCallback();
    }

    public void OnClickCancel(GameObject kButton)
    {
        OnClickButton kCallback = mOnCancel;
        Close();
        if (kCallback != null)
            kCallback();
    }

    public void CloseByBackButton()
    {
        OnClickCancel(null);
    }

    void Close()
    {
        mOnOK = null;
        mOnCancel = null;
        gameObject.SetActive(false);
    }
}
