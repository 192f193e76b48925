/*
 * Reward popup that starts hidden. It opens in one of two button layouts: OK-or-cancel with a
 * table description, or OK-only with an empty description. Both layouts open the popup and then
 * register ClosePopup as the back button action. The two Setting methods change only the message
 * text, looked up by description index.
 */
using UnityEngine;

public class ThemeRewardPopupView : MonoBehaviour 
{
    public UILabel PopUp_Title;//보물
    public UILabel PopUp_Msg;//보물 획득 메시지
    
    public UILabel Label_Desc;
    public UISprite Spr_ThemeReward;
    public GameObject OKorCancelObj;
    public GameObject OKOnlyObj;
    public UIButtonMessage ExeBtnMsg;
    public GameObject CancelButton;

	private void Start () 
    {
	    // Hides the popup once, on its first active frame.
	    ClosePopup();
	}
	
	private void Update () 
    {
	}



    public void SettingThemeRewardInfoResource(int iItemIndex, int iAmount, int iDesc)
    {
        // Only the message label changes; the title, sprite and button layout keep whatever they
        // showed before.
        PopUp_Msg.text = TableManager.GetItemDescByDescIndex(iDesc);
    }


    /// <summary>
    /// 유닛 해금, 건물 해금
    /// </summary>
    /// <param name="iItemIndex"></param>
    /// <param name="iDesc">긴 설명</param>
    public void SettingThemeRewardInfoItem(int iItemIndex, int iDesc)
    {
        // Same lookup as the resource version, so both kinds of reward show text from the same
        // description table.
        PopUp_Msg.text = TableManager.GetItemDescByDescIndex(iDesc);
    }



    public void OnOKorCancelObj()
    {
        OKorCancelObj.SetActive(true);
        OKOnlyObj.SetActive(false);

        Label_Desc.text = TableManager.GetETCString(350002863);

        OpenPopup();

        // A back press then sends ClosePopup to this object by name, so renaming that method
        // breaks the back button.
        BackButtonManager.Instance.AddBackMessage(gameObject, "ClosePopup");
    }

    public void OnOKOnlylObj()
    {
        OKorCancelObj.SetActive(false);
        OKOnlyObj.SetActive(true);
        
        // The OK-only layout clears the description so no text is left from an earlier
        // OK-or-cancel open.
        Label_Desc.text = "";

        OpenPopup();

        BackButtonManager.Instance.AddBackMessage(gameObject, "ClosePopup");
    }

    public void OpenPopup()
    {
        gameObject.SetActive(true);
    }

    public void ClosePopup()
    {
        gameObject.SetActive(false);

    }
}
