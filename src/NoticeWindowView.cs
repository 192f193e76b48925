using UnityEngine;

/// <summary>
/// The town's notice window: a title and a message, closed by its button
/// (TownMaster.CloseNoticeWindow).
/// </summary>
public class NoticeWindowView : MonoBehaviour
{
    public UILabel Label_Title;
    public UILabel Label_Msg;

    public void UIOn(string Title, string Msg)
    {
        if (Label_Title != null) Label_Title.text = Title;
        if (Label_Msg != null) Label_Msg.text = Msg;
        gameObject.SetActive(true);
    }

    public void UIOff()
    {
        gameObject.SetActive(false);
    }
}
