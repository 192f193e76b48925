/*
 * Fills a result panel from the list of dismantled hero items, the soul amount and the grade.
 * Every label and the grade marker array are optional and are skipped when unassigned. Open and
 * Close only switch this panel's own GameObject on and off.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The result of a hero decomposition: the heroes dismantled, the soul gained and the result
/// grade (one marker per DECOMPOSITION_GRADE).
/// </summary>
public class DecompositionHeroResultView : MonoBehaviour
{
    public UILabel Label_AddSoul;
    public UILabel Label_HeroCount;
    public UILabel Label_HeroNames;
    /// <summary>
    /// Indexed by the grade's integer value. SettingView shows the marker whose index equals that
    /// value and hides all the others, so the array order must follow the enum order. A grade
    /// beyond the array hides every marker.
    /// </summary>
    public GameObject[] Obj_Grades;

    public void Open()
    {
        gameObject.SetActive(true);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    public void SettingView(List<DeCompositionHeroListItemView> ListDeComHeroView, int AddSoul, WD_Define.DECOMPOSITION_GRADE ResultGrade)
    {
        if (Label_AddSoul != null)
            Label_AddSoul.text = TownMaster.Instance.NumberFormatConverter(AddSoul);
        if (Label_HeroCount != null)
            Label_HeroCount.text = ListDeComHeroView.Count.ToString();

        if (Label_HeroNames != null)
        {
            List<string> Names = new List<string>();
            foreach (DeCompositionHeroListItemView Item in ListDeComHeroView)
                Names.Add(TableManager.GetHeroName(Item.HeroInfo.m_nUnitIndex));
            // Names keep the list order. Three heroes give "A, B, C", and an empty list gives an
            // empty label.
            Label_HeroNames.text = string.Join(", ", Names.ToArray());
        }

        if (Obj_Grades != null)
        {
            for (int i = 0; i < Obj_Grades.Length; ++i)
            {
                if (Obj_Grades[i] != null)
                    Obj_Grades[i].SetActive(i == (int)ResultGrade);
            }
        }
    }
}
