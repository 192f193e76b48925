/*
 * Holds inspector references for a statue menu's labels, skill button parent, prefab and checkbox.
 * Its Start and Update are empty.
 */
using UnityEngine;

public class StatueMenuView : MonoBehaviour
{
    public UILabel StatueName;
    public UILabel StatueDisc;
    public GameObject StatueSkillParent;
    public GameObject StatueSkillBtnPrefab;
    public UICheckbox ActiveCheckBox;

    private void Start()
    {
    }

    private void Update()
    {
    }
}
