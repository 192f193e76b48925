/*
 * Popup for the friend town with two button layouts. Each method shows one layout and hides the
 * other. Neither method registers a back action.
 */
using UnityEngine;

public class FriendTownPopupView : MonoBehaviour
{
    // 제목
    public UILabel Popup_Title;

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

    /// <summary>
    /// Shows the OK/Cancel pair and hides the single OK layout.
    /// </summary>
    public void OnOKorCancelObj()
    {
        OKorCancelObj.SetActive( true );

        OKOnlyObj.SetActive( false );
    }

    public void OnOKOnlylObj()
    {
        OKorCancelObj.SetActive( false );

        OKOnlyObj.SetActive( true );
    }
}
