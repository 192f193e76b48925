/*
 * Drives one modal popup that shows a title and contents with either a single OK button or an OK
 * and Cancel pair. The three Show overloads differ only in where the button text and sprites come
 * from: fixed defaults, caller-given table indices, or indices plus sprite names. Callers assign
 * onOKMethod and onCloseMethod, and both click handlers clear them and hide the popup, while
 * IsOpen mirrors whether the object is active.
 */
using UnityEngine;

public class AuthPopupView : MonoBehaviour
{
    public UILabel Label_Title;
    public UILabel Label_Contents;
    public UILabel Label_BtnOKForOne;
    public UILabel Label_BtnOKForTwo;
    public UILabel Label_BtnCancel;

    public UIButton Btn_OKForOne;
    public UISprite Spr_OKForOne;
    public UIButton Btn_OKForTwo;
    public UISprite Spr_OKForTwo;
    public UIButton Btn_Cancel;
    public UISprite Spr_Cancel;

    public delegate void OnPopupMethod();

    public OnPopupMethod onOKMethod;
    public OnPopupMethod onCloseMethod;

    /// <summary>
    /// Awake does not touch this, so it stays false until a Show overload runs; HideWindow and both
    /// click handlers set it back to false.
    /// </summary>
    public bool IsOpen;

    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so it is null before the popup object first wakes.
    /// </summary>
    public static AuthPopupView Instance = null;

    void Awake()
    {
        Instance = this;
        // The object hides itself on first wake, so Instance can be used while the popup is not
        // shown.
        gameObject.SetActive( false );
    }

    void Start()
    {
    }

    void OnDestroy()
    {
        Instance = null;
    }

    /// <summary>
    /// Uses fixed table entries for the button labels and fixed sprite names; the other overloads
    /// let callers choose these.
    /// </summary>
    public void ShowAuthPopupWindow( string szTitle, string szContents, bool IsTwoButton )
    {
        gameObject.SetActive( true );
        IsOpen = true;

        Label_Title.text = szTitle;
        Label_Contents.text = szContents;

        Label_BtnOKForOne.text = TableManager.GetETCString( 350000008 );
        Label_BtnOKForTwo.text = TableManager.GetETCString( 350000008 );
        Label_BtnCancel.text = TableManager.GetETCString( 350000009 );

        Spr_OKForOne.spriteName = "Button02";
        Spr_OKForTwo.spriteName = "Button02";
        Spr_Cancel.spriteName = "Button01";

        SetButtons( IsTwoButton );
    }

    public void ShowAuthPopupWindow( string szTitle, string szContents, int iOKForOneLabelIndex, int iOKForTwoLabelIndex, int iCancelLabelIndex, bool IsTwoButton )
    {
        gameObject.SetActive( true );
        IsOpen = true;

        Label_Title.text = szTitle;
        Label_Contents.text = szContents;

        Label_BtnOKForOne.text = TableManager.GetETCString( iOKForOneLabelIndex );
        Label_BtnOKForTwo.text = TableManager.GetETCString( iOKForTwoLabelIndex );
        Label_BtnCancel.text = TableManager.GetETCString( iCancelLabelIndex );

        Spr_OKForOne.spriteName = "Button02";
        Spr_OKForTwo.spriteName = "Button02";
        Spr_Cancel.spriteName = "Button01";

        SetButtons( IsTwoButton );
    }

    public void ShowAuthPopupWindow( string szTitle, string szContents, int iOKForOneLabelIndex, string OKForOneSpr, int iOKForTwoLabelIndex, string OKForTwoSpr, int iCancelLabelIndex, string CancelSpr, bool IsTwoButton )
    {
        gameObject.SetActive( true );
        IsOpen = true;

        Label_Title.text = szTitle;
        Label_Contents.text = szContents;

        Label_BtnOKForOne.text = TableManager.GetETCString( iOKForOneLabelIndex );
        Label_BtnOKForTwo.text = TableManager.GetETCString( iOKForTwoLabelIndex );
        Label_BtnCancel.text = TableManager.GetETCString( iCancelLabelIndex );

        Spr_OKForOne.spriteName = OKForOneSpr;
        Spr_OKForTwo.spriteName = OKForTwoSpr;
        Spr_Cancel.spriteName = CancelSpr;

        SetButtons( IsTwoButton );
    }

    // 버튼 하나 또는 두 개 표시
    void SetButtons( bool IsTwoButton )
    {
        // Only one layout is active at a time: true shows Cancel and the two-button OK, and false
        // shows only the single OK.
        Btn_Cancel.gameObject.SetActive( IsTwoButton );
        Btn_OKForTwo.gameObject.SetActive( IsTwoButton );
        Btn_OKForOne.gameObject.SetActive( !IsTwoButton );
    }

    /// <summary>
    /// Hides without clearing onOKMethod or onCloseMethod, so they stay assigned for the next popup
    /// unless they are replaced.
    /// </summary>
    public void HideWindow()
    {
        gameObject.SetActive( false );
        IsOpen = false;
    }

    public void OnClickOKButton()
    {
        // The callbacks are cleared before firing, so each one runs at most once per Show; callers
        // must assign them again for each popup.
        OnPopupMethod okMethod = onOKMethod;

        // Clearing and hiding happen before the callback, so a callback that opens a new popup and
        // assigns new handlers keeps them.
        onOKMethod = null;
        onCloseMethod = null;

        gameObject.SetActive( false );
        IsOpen = false;

        if ( okMethod != null )
        {
            okMethod();
        }
    }

    /// <summary>
    /// Unlike OnClickOKButton, the close callback runs before the clearing and hiding below, so any
    /// handlers it assigns or any popup it shows are cleared and hidden again.
    /// </summary>
    public void OnClickCloseButton()
    {
        if ( onCloseMethod != null )
        {
            onCloseMethod();
        }

        onOKMethod = null;
        onCloseMethod = null;

        gameObject.SetActive( false );
        IsOpen = false;
    }
}
