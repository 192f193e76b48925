/*
 * Skill-upgrade menu that holds the grids, the draggable panel, the lists of soldier and skill
 * entry views, and two list prefabs.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoldierSkillUpMenuView : MonoBehaviour {

    public UIGrid Grid_SoldierList;
    public UIDraggablePanel DPanel_SkillList;
    public UIGrid Grid_SkillList;

    public List<SoldierSkillUpSoldierItemView> SoldierViewList = new List<SoldierSkillUpSoldierItemView>();
    public List<SoldierSkillUpSkillItemView> SkillViewList = new List<SoldierSkillUpSkillItemView>();

    public GameObject SoldierListPrefab;
    public GameObject SkillListPrefab;

}
