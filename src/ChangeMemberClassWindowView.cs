/*
 * Popup that shows a guild member's grade before and after a change. Open and Close only toggle
 * the window. SettingView activates one of three grade markers in each of the two columns.
 */
using UnityEngine;

public class ChangeMemberClassWindowView : MonoBehaviour {

    public GameObject OriginalClass_Master;
    public GameObject OriginalClass_Elder;
    public GameObject OriginalClass_Member;

    public GameObject NextClass_Master;
    public GameObject NextClass_Elder;
    public GameObject NextClass_Member;

    /// <summary>
    /// Only toggles visibility; the markers come from SettingView, called before or after opening.
    /// </summary>
    public void Open()
    {
        gameObject.SetActive(true);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// In each case the code sets all three markers of its column, so for the listed grades the
    /// result does not depend on earlier calls.
    /// </summary>
    public void SettingView(WD_Define.GUILDER_GRADE_TYPE OriginalClass, WD_Define.GUILDER_GRADE_TYPE NextClass)
    {
        switch (OriginalClass)
        {
            case WD_Define.GUILDER_GRADE_TYPE.GGT_MASTER:
                {
                    OriginalClass_Master.SetActive(true);
                    OriginalClass_Elder.SetActive(false);
                    OriginalClass_Member.SetActive(false);

                }
                break;
            case WD_Define.GUILDER_GRADE_TYPE.GGT_ELDER:
                {
                    OriginalClass_Master.SetActive(false);
                    OriginalClass_Elder.SetActive(true);
                    OriginalClass_Member.SetActive(false);
                }
                break;
            case WD_Define.GUILDER_GRADE_TYPE.GGT_GUILDER:
                {
                    OriginalClass_Master.SetActive(false);
                    OriginalClass_Elder.SetActive(false);
                    OriginalClass_Member.SetActive(true);
                }
                break;
            // Any grade not listed above is shown as a regular member in the current-grade column.
            default:
                {
                    
                    OriginalClass_Master.SetActive(false);
                    OriginalClass_Elder.SetActive(false);
                    OriginalClass_Member.SetActive(true);
                }
                break;
        }

        // This switch has no default case, so an unlisted next grade leaves the next-column
        // markers as the previous call set them.
        switch (NextClass)
        {
            case WD_Define.GUILDER_GRADE_TYPE.GGT_MASTER:
                {
                    NextClass_Master.SetActive(true);
                    NextClass_Elder.SetActive(false);
                    NextClass_Member.SetActive(false);

                }
                break;
            case WD_Define.GUILDER_GRADE_TYPE.GGT_ELDER:
                {
                    NextClass_Master.SetActive(false);
                    NextClass_Elder.SetActive(true);
                    NextClass_Member.SetActive(false);
                }
                break;
            case WD_Define.GUILDER_GRADE_TYPE.GGT_GUILDER:
                {
                    NextClass_Master.SetActive(false);
                    NextClass_Elder.SetActive(false);
                    NextClass_Member.SetActive(true);
                }
                break;
        }
    }
}
