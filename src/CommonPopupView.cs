/*
 * A single shared modal popup with a title, a message and either one OK button or OK plus Cancel.
 * ShowWindow fills the labels and picks the button layout but leaves onOKMethod and onCloseMethod
 * alone, so callers set those themselves. Each button handler clears both callbacks and hides the
 * window before it runs the matching callback. ShowWindow sets GlobalData.isOpenPVPEndPopup, and
 * only the two button handlers reset it.
 */
using UnityEngine;

using BWLanguageTable;

public class CommonPopupView : MonoBehaviour {


	public static CommonPopupView Instance = null;

    public bool IsOpen = false;

    public GameObject Obj_TitleBG;
    public UILabel Label_Title;

    public UILabel Label_Contents;

    public UILabel Label_BtnOKForOne;
    public UILabel Label_BtnOKForTwo;
    public UILabel Label_BtnCancel;
    public UIButton Btn_OKForTwo;
    public UIButton Btn_OKForOne;
    public UIButton Btn_Cancel;

	/// <summary>
	/// The popup is hidden on load. Instance is set first, so callers can reach it while it is
	/// inactive; Start runs only when it is first activated.
	/// </summary>
	void Awake()
	{
		Instance = this;
		gameObject.SetActive(false);
        fTwoButtonXPos = transform.position.x;
    }


    // Use this for initialization
    void Start () 
    {

        fTwoButtonXPos = transform.position.x;

    }


	void OnDestroy()
	{
		Instance = null;
	}


    /// <summary>
    /// A two-button retry/exit layout with no title. Callbacks are left unchanged, so the caller
    /// supplies what retry and exit do.
    /// </summary>
    public void ShowWindowForNetRetry()
    {

		gameObject.SetActive(true);
		IsOpen = true;

        Label_Title.text = string.Empty;
        if (Obj_TitleBG != null) Obj_TitleBG.SetActive(false);
        
        Label_Contents.text = TableManager.GetETCString((int)DEFINE_ETC_STRING.NET_RETRY);

        Label_BtnOKForTwo.text = TableManager.GetETCString((int)DEFINE_ETC_STRING.BTN_STRING_RETRY);
        Label_BtnOKForOne.text = TableManager.GetETCString((int)DEFINE_ETC_STRING.BTN_STRING_RETRY);
        Label_BtnCancel.text = TableManager.GetETCString((int)DEFINE_ETC_STRING.BTN_STRING_EXIT);
        Btn_Cancel.gameObject.SetActive(true);
        Btn_OKForTwo.gameObject.SetActive(true);
        Btn_OKForOne.gameObject.SetActive(false);
    }

    /// <summary>
    /// Both OK labels get the same text, so either layout is ready. When IsTwoButton is true,
    /// Cancel and OKForTwo are shown; when it is false, only OKForOne is shown.
    /// </summary>
    public void ShowWindow(string szTitle, string szContents, string szBtnOK, string szBtnCancel, bool IsTwoButton)
    {
		gameObject.SetActive(true);
		IsOpen = true;

        if (Obj_TitleBG != null) Obj_TitleBG.SetActive(true);
        Label_Title.text = szTitle;

        Label_Contents.text = szContents;

        Label_BtnOKForTwo.text = szBtnOK;
        Label_BtnOKForOne.text = szBtnOK;
        Label_BtnCancel.text = szBtnCancel;

        if ( IsTwoButton == true )
        {
            Btn_Cancel.gameObject.SetActive(true);
            Btn_OKForTwo.gameObject.SetActive(true);
            Btn_OKForOne.gameObject.SetActive(false);
        }
        else
        {
            Btn_Cancel.gameObject.SetActive(false);
            Btn_OKForTwo.gameObject.SetActive(false);
            Btn_OKForOne.gameObject.SetActive(true);
        }

        GlobalData.Instance.isOpenPVPEndPopup = true;

    }

    /// <summary>
    /// Uses the default OK and Cancel strings from the ETC string table.
    /// </summary>
    public void ShowWindow(string szTitle, string szContents, bool IsTwoButton)
    {
        string szBtnOK = TableManager.GetETCString((int)DEFINE_ETC_STRING.BTN_STRING_OK);
        string szBtnCancel = TableManager.GetETCString((int)DEFINE_ETC_STRING.BTN_STRING_CANCEL);
        ShowWindow(szTitle, szContents, szBtnOK, szBtnCancel, IsTwoButton);
    }


    /// <summary>
    /// Hides the popup without clearing the callbacks or isOpenPVPEndPopup, so they keep their
    /// current values.
    /// </summary>
    public void HideWindow()
    {
        gameObject.SetActive(false);
        IsOpen = false;
    }


	private float fTwoButtonXPos;

    /// <summary>
    /// A callback with no arguments, used for the OK and close buttons.
    /// </summary>
    public delegate void OnPopupMethod();
    
    public OnPopupMethod onOKMethod = null;
    public OnPopupMethod onCloseMethod = null;

    public void OnClickOKButton()
    {
        // The callbacks are cleared and the window hidden before the callback runs, so a callback
        // that opens a new popup keeps it.
        OnPopupMethod okMethod = onOKMethod;

        onOKMethod = null;
        onCloseMethod = null;

        gameObject.SetActive(false);
        IsOpen = false;

        GlobalData.Instance.isOpenPVPEndPopup = false;

        if(okMethod != null)
        {
			okMethod();
		}
    }

    public void OnClickCloseButton()
    {
        // Mirrors OnClickOKButton but runs the close callback; the OK callback is dropped without
        // running.
        OnPopupMethod closeMethod = onCloseMethod;

        onOKMethod = null;
        onCloseMethod = null;

        gameObject.SetActive(false);
        IsOpen = false;

        GlobalData.Instance.isOpenPVPEndPopup = false;

        if(closeMethod != null)
        {
			closeMethod();
		}
    }
}
