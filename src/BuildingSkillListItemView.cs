/*
 * Holds one skill entry's index, name and description, and toggles its selection highlight so that
 * IsSelect and the highlight's active state match.
 */
using UnityEngine;

public class BuildingSkillListItemView : MonoBehaviour {

    public int SkillIndex;
    public bool IsSelect;

    public UISprite SkillImg;
    public UISprite SelectImg;
    public UIButtonMessage BtnMsg;

    public string SkillName;
    public string SkillDesc;

    public void OnSelect()
    {
        IsSelect = true;

        // A missing highlight sprite is skipped, but IsSelect has already changed.
        if (SelectImg != null)
        {
            SelectImg.gameObject.SetActive(IsSelect);
        }
    }

    public void OffSelect()
    {
        IsSelect = false;

        if (SelectImg != null)
        {
            SelectImg.gameObject.SetActive(IsSelect);
        }
    }

}
