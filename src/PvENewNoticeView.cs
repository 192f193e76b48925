/*
 * Shows a popup that names the PvE stage opened by clearing a given stage, and hides it again.
 * OnNewNoticeView resets the panel layout and picks a case by stage index. It fills the
 * description from a table string with the cleared stage's name and, in most cases, names the next
 * stage in the one-entry slot. GetStringStageName builds every stage name from a theme number and
 * a difficulty number. OffNewNoticeView deactivates the panel and clears the new-notice value kept
 * in GlobalData.
 */
using UnityEngine;

public class PvENewNoticeView : MonoBehaviour {
    public UILabel Label_BGTitle;
    public UISprite Spr_BGTitle;
    public UISprite Spr_BG;

    public UILabel Label_Desc;
    public UILabel Label_Desc2;//1440 재난이벤트 스테이지에서 새 스테이지 많아졌을때 가릴 용도

    public GameObject Obj_OneNew;
    public UILabel Label_OneNew1;

    public GameObject Obj_TwoNew;
    public UILabel Label_TwoNew1;
    public UILabel Label_TwoNew2;

    int newCount = 0;

    /// <summary>
    /// Each case value lines up with the GetStringStageName arguments of the stage named in the
    /// description: the first digit is the difficulty and the second digit is the theme, as in 2312
    /// giving theme 3, difficulty 2.
    /// </summary>
    public void OnNewNoticeView(int stageIndex) {
        // During a tutorial the method returns before activating anything, so the popup stays
        // hidden.
        if (GlobalData.Instance.IsTutorialPlaying)
            return;

        this.gameObject.SetActive(true);
        // The full-size layout is restored on every call because cases 2412 and 3412 move these
        // widgets into a compact layout. Without this reset, a later notice would keep the
        // shrunken background.
        Label_BGTitle.transform.localPosition = new Vector3(0, 167, -8);
        Spr_BGTitle.transform.localPosition = new Vector3(0, 158, -6);
        Spr_BG.transform.localScale = new Vector3(500, 358, 1);
        Label_Desc.transform.localPosition = new Vector3(0, 50, -8);

        string strNewNoticeDesc = string.Empty;
        newCount = 0;
        bool temp = false;
        // Both slots and the second description label start hidden. Only the matching case turns
        // Obj_OneNew back on, and this method only ever hides Obj_TwoNew.
        Label_Desc2.enabled = false;

        Obj_OneNew.SetActive(false);
        Obj_TwoNew.SetActive(false);
        // An index with no matching case still activates the panel with the default layout, but
        // Label_Desc keeps whatever text it had before.
        switch (stageIndex) {
            case 1112:
                // Worked example: for 1112 the %1 placeholder in the table string becomes the
                // theme 1, difficulty 1 name, and the slot shows theme 2 at the same difficulty.
                strNewNoticeDesc = TableManager.GetETCString(350002510);
                strNewNoticeDesc = strNewNoticeDesc.Replace("%1", GetStringStageName(1, 1));
                Label_Desc.text = strNewNoticeDesc;

                Obj_OneNew.SetActive(true);
                Label_OneNew1.text = GetStringStageName(2, 1);
                break;
            case 1212:
                strNewNoticeDesc = TableManager.GetETCString(350002510);
                strNewNoticeDesc = strNewNoticeDesc.Replace("%1", GetStringStageName(2, 1));
                Label_Desc.text = strNewNoticeDesc;

                Obj_OneNew.SetActive(true);
                Label_OneNew1.text = GetStringStageName(3, 1);
                break;
            case 1312:
                strNewNoticeDesc = TableManager.GetETCString(350002510);
                strNewNoticeDesc = strNewNoticeDesc.Replace("%1", GetStringStageName(3, 1));
                Label_Desc.text = strNewNoticeDesc;

                Obj_OneNew.SetActive(true);
                Label_OneNew1.text = GetStringStageName(4, 1);
                break;
            case 1412:
                strNewNoticeDesc = TableManager.GetETCString(350002510);
                strNewNoticeDesc = strNewNoticeDesc.Replace("%1", GetStringStageName(4, 1));
                Label_Desc.text = strNewNoticeDesc;

                // After theme 4 at difficulty 1 the next stage is theme 1 at difficulty 2. It is
                // named only when the Conf flag pvehardopen_yn is true; otherwise the full-size
                // panel shows just the description.
                if (SolriTroSDKManager.Instance.Conf.pvehardopen_yn) {
                    Obj_OneNew.SetActive(true);
                    Label_OneNew1.text = GetStringStageName(1, 2);
                }
                break;
            case 2112:
                strNewNoticeDesc = TableManager.GetETCString(350002510);
                strNewNoticeDesc = strNewNoticeDesc.Replace("%1", GetStringStageName(1, 2));
                Label_Desc.text = strNewNoticeDesc;

                Obj_OneNew.SetActive(true);
                Label_OneNew1.text = GetStringStageName(2, 2);
                break;
            case 2212:
                strNewNoticeDesc = TableManager.GetETCString(350002510);
                strNewNoticeDesc = strNewNoticeDesc.Replace("%1", GetStringStageName(2, 2));
                Label_Desc.text = strNewNoticeDesc;

                Obj_OneNew.SetActive(true);
                Label_OneNew1.text = GetStringStageName(3, 2);
                break;
            case 2312:
                strNewNoticeDesc = TableManager.GetETCString(350002510);
                strNewNoticeDesc = strNewNoticeDesc.Replace("%1", GetStringStageName(3, 2));
                Label_Desc.text = strNewNoticeDesc;

                Obj_OneNew.SetActive(true);
                Label_OneNew1.text = GetStringStageName(4, 2);
                break;
            case 2412:
                strNewNoticeDesc = TableManager.GetETCString(350002510);
                strNewNoticeDesc = strNewNoticeDesc.Replace("%1", GetStringStageName(4, 2));
                Label_Desc.text = strNewNoticeDesc;

                // No next stage is named here, so the panel is compacted. The title moves from y
                // 167 to 75, the title sprite from 158 to 50, the background height shrinks from
                // 358 to 250, and the description moves from y 50 to -50.
                Label_BGTitle.transform.localPosition = new Vector3(0, 75, -8);
                Spr_BGTitle.transform.localPosition = new Vector3(0, 50, -6);
                Spr_BG.transform.localScale = new Vector3(500, 250, 1);
                Label_Desc.transform.localPosition = new Vector3(0, -50, -8);
                break;
            case 3112:
                strNewNoticeDesc = TableManager.GetETCString(350002510);
                strNewNoticeDesc = strNewNoticeDesc.Replace("%1", GetStringStageName(1, 3));
                Label_Desc.text = strNewNoticeDesc;

                Obj_OneNew.SetActive(true);
                Label_OneNew1.text = GetStringStageName(2, 3);
                break;
            case 3212:
                strNewNoticeDesc = TableManager.GetETCString(350002510);
                strNewNoticeDesc = strNewNoticeDesc.Replace("%1", GetStringStageName(2, 3));
                Label_Desc.text = strNewNoticeDesc;

                Obj_OneNew.SetActive(true);
                Label_OneNew1.text = GetStringStageName(3, 3);
                break;
            case 3312:
                strNewNoticeDesc = TableManager.GetETCString(350002510);
                strNewNoticeDesc = strNewNoticeDesc.Replace("%1", GetStringStageName(3, 3));
                Label_Desc.text = strNewNoticeDesc;

                Obj_OneNew.SetActive(true);
                Label_OneNew1.text = GetStringStageName(4, 3);
                break;
            case 3412:
                strNewNoticeDesc = TableManager.GetETCString(350002510);
                strNewNoticeDesc = strNewNoticeDesc.Replace("%1", GetStringStageName(4, 3));
                Label_Desc.text = strNewNoticeDesc;

                // This is the same compact layout as case 2412, used after theme 4 at difficulty
                // 3, which has no follow-up stage in this switch.
                Label_BGTitle.transform.localPosition = new Vector3(0, 75, -8);
                Spr_BGTitle.transform.localPosition = new Vector3(0, 50, -6);
                Spr_BG.transform.localScale = new Vector3(500, 250, 1);
                Label_Desc.transform.localPosition = new Vector3(0, -50, -8);
                break;
        }

    }

    /// <summary>
    /// Hides the panel and resets the GlobalData notice value to 0, whether or not the panel was
    /// showing.
    /// </summary>
    public void OffNewNoticeView() {
        this.gameObject.SetActive(false);
        GlobalData.Instance.m_PlayerPrefs_NewNotice = 0;  //자동Close 관련 & 스테이지 튜토리얼
    }

    /// <summary>
    /// Returns the theme text followed by the difficulty text in parentheses. Theme accepts 1 to 4
    /// and difficulty accepts 1 to 3; any other value leaves that part empty. For example, (5, 1)
    /// yields only "(" plus the difficulty text plus ")".
    /// </summary>
    private string GetStringStageName(int thema, int diffi) {
        string tempStageName = string.Empty;
        string thema_name = string.Empty;
        string diffi_name = string.Empty;

        switch (thema) {
            case 1:
                thema_name = TableManager.GetETCString(350000145);
                break;
            case 2:
                thema_name = TableManager.GetETCString(350000146);
                break;
            case 3:
                thema_name = TableManager.GetETCString(350000147);
                break;
            case 4:
                thema_name = TableManager.GetETCString(350000148);
                break;
        }

        switch (diffi) {
            case 1:
                diffi_name = TableManager.GetETCString(350001546);
                break;
            case 2:
                diffi_name = TableManager.GetETCString(350001547);
                break;
            case 3:
                diffi_name = TableManager.GetETCString(350001548);
                break;
        }
        tempStageName = thema_name + "(" + diffi_name + ")";

        return tempStageName;
    }
}
