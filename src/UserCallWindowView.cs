/*
 * Alert window that closes the main tutorial when opened. Each of its three setups picks a table
 * string for the description and sets the button's function name: "GoodBye" for abnormal data and
 * for a kick, and "IamHere" for the wait timeout. Only the function name changes; the button's
 * target is not set here.
 */
using UnityEngine;

public class UserCallWindowView : MonoBehaviour {
    public UILabel Label_Desc;
    public UIButtonMessage Msg_Btn;

    public void Open()
    {
        MainTutorial.Instance.CloseTutorial();
        gameObject.SetActive(true);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 서버에서 데이터 이상이 올경우
    /// </summary>
    public void SetAbnormalDataOut()
    {
        if (Label_Desc != null)
        {
            Label_Desc.text = TableManager.GetETCString(350002502);
        }

        if (Msg_Btn != null)
        {
            Msg_Btn.functionName = "GoodBye";
        }
    }

    /// <summary>
    /// 유저입력 대기제한시간이 지난경우
    /// </summary>
    public void SetWaitTimeout()
    {
        if (Label_Desc != null)
        {
            Label_Desc.text = TableManager.GetETCString(350001705);
        }

        if (Msg_Btn != null)
        {
            Msg_Btn.functionName = "IamHere";
        }
    }

    /// <summary>
    /// 강제퇴장을 당한경우
    /// </summary>
    public void SetUserKick()
    {
        if (Label_Desc != null)
        {
            Label_Desc.text = TableManager.GetETCString(350002451);
        }

        if (Msg_Btn != null)
        {
            Msg_Btn.functionName = "GoodBye";
        }
    }
}
