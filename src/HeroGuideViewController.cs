using UnityEngine;

/// <summary>
/// The hero management guide window: one guide page per job (level up, evolution, grade up, mix,
/// limit break, gems); each View*Guide shows its page alone.
/// </summary>
public class HeroGuideViewController : MonoBehaviour
{
    public GameObject Obj_LevelUpGuide;
    public GameObject Obj_EvolveGuide;
    public GameObject Obj_GradeUpGuide;
    public GameObject Obj_MixGuide;
    public GameObject Obj_LimitBreakGuide;
    public GameObject Obj_GemGuide;

    public void ViewLevelUpGuide()    { ShowGuide(Obj_LevelUpGuide); }
    public void ViewEvolveGuide()     { ShowGuide(Obj_EvolveGuide); }
    public void ViewGradeUpGuide()    { ShowGuide(Obj_GradeUpGuide); }
    public void ViewMixGuide()        { ShowGuide(Obj_MixGuide); }
    public void ViewLimitBreakGuide() { ShowGuide(Obj_LimitBreakGuide); }
    public void ViewGemGuide()        { ShowGuide(Obj_GemGuide); }

    private void ShowGuide(GameObject kGuide)
    {
        GameObject[] kGuides = { Obj_LevelUpGuide, Obj_EvolveGuide, Obj_GradeUpGuide, Obj_MixGuide, Obj_LimitBreakGuide, Obj_GemGuide };
        foreach (GameObject kObject in kGuides)
        {
            if (kObject != null)
                kObject.SetActive(kObject == kGuide);
        }
    }
}
