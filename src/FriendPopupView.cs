/*
 * Popup view whose two button layouts are exclusive: each method turns one layout on and the other
 * off. Only the OK/Cancel layout registers a back action.
 */
using UnityEngine;

public class FriendPopupView : MonoBehaviour
{
    // 제목
    public UILabel PopUp_Title;

    // ^~~~^ 친구 정보 ^~~~^ //
    public UISprite PopUp_UserImg;
    public UILabel PopUp_UserName;
    public UILabel PopUp_UserLevel;

    // 출력 멘트
    public UILabel PopUp_Msg;
    public UILabel PopUp_Desc;

    // OK / Cancel
    public GameObject OKorCancelObj;

    // OK Only
    public GameObject OKOnlyObj;

    // Execute Message
    public UIButtonMessage ExeBtnMsg;

    // Cancel Button
    public GameObject CancelButton;

    public void OnOKorCancelObj()
    {
        OKorCancelObj.SetActive( true );
        // Registers ClosePopup on the cancel button's message target, so the back button acts like
        // Cancel.
        BackButtonManager.Instance.AddBackMessage( CancelButton.GetComponent<UIButtonMessage>( ).target , "ClosePopup" );

        OKOnlyObj.SetActive( false );
    }

    public void OnOKOnlylObj()
    {
        OKorCancelObj.SetActive( false );

        OKOnlyObj.SetActive( true );
    }
}
