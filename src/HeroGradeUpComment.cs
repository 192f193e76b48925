/*
 * Keeps one of three emphasis objects visible at a time: Awake starts with all of them hidden, and
 * ChangeEmphasisStep switches the visible one for each step.
 */
using DashFire;
using GameDefine;
using TemplateData;
using UnityEngine;

public class HeroGradeUpComment : MonoBehaviour
{
    public GameObject OBj_EmphasisStep_1;
    public GameObject OBj_EmphasisStep_2;
    public GameObject OBj_EmphasisStep_3;

    void Awake()
    {
        ChangeEmphasisStep(0);
    }

    /// <summary>
    /// With 0 every object is hidden, and 1, 2 or 3 activates that object and deactivates the other
    /// two. Values outside 0 to 3 fall through all branches, so -1 leaves whatever was active.
    /// </summary>
    public void ChangeEmphasisStep(int iStepNum)
    {
        if (iStepNum == 0)
        {
            OBj_EmphasisStep_1.SetActive(false);
            OBj_EmphasisStep_2.SetActive(false);
            OBj_EmphasisStep_3.SetActive(false);
        }
        else if (iStepNum == 1)
        {
            OBj_EmphasisStep_1.SetActive(true);
            OBj_EmphasisStep_2.SetActive(false);
            OBj_EmphasisStep_3.SetActive(false);
        }
        else if (iStepNum == 2)
        {
            OBj_EmphasisStep_1.SetActive(false);
            OBj_EmphasisStep_2.SetActive(true);
            OBj_EmphasisStep_3.SetActive(false);
        }
        else if (iStepNum == 3)
        {
            OBj_EmphasisStep_1.SetActive(false);
            OBj_EmphasisStep_2.SetActive(false);
            OBj_EmphasisStep_3.SetActive(true);
        }
    }
}
