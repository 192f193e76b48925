using UnityEngine;

/// <summary>
/// A first-visit guide of a menu: its pages shown one at a time from the first; the next button
/// turns the page, and past the last page (or with the close button) the guide closes.
/// </summary>
public class GuideViewController : MonoBehaviour
{
    public GameObject Obj_GuideWindow;
    public GameObject[] Obj_Pages;

    public int NowPage = 0;

    public void OpenGuide()
    {
        (Obj_GuideWindow != null ? Obj_GuideWindow : gameObject).SetActive(true);
        ShowPage(0);
    }

    public void CloseGuide()
    {
        (Obj_GuideWindow != null ? Obj_GuideWindow : gameObject).SetActive(false);
    }

    public void NextPage()
    {
        if (Obj_Pages == null || NowPage + 1 >= Obj_Pages.Length)
        {
            CloseGuide();
            return;
        }
        ShowPage(NowPage + 1);
    }

    public void PrevPage()
    {
        if (NowPage > 0)
            ShowPage(NowPage - 1);
    }

    private void ShowPage(int iPage)
    {
        NowPage = iPage;
        if (Obj_Pages == null)
            return;
        for (int i = 0; i < Obj_Pages.Length; ++i)
        {
            if (Obj_Pages[i] != null)
                Obj_Pages[i].SetActive(i == iPage);
        }
    }
}
