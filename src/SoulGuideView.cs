/*
 * Runs only once, at Start, so changing the build type later does not re-lay out the guide. Each
 * of the three inspector-assigned objects is null-checked, so a slot left empty in the inspector
 * is skipped instead of throwing. Positions are set with localPosition, so they are relative to
 * each object's parent.
 */
using UnityEngine;
using WD_Define;

/// <summary>
/// Lays out the guide entries per regional build: Quavovo and Iran hide the soul building entry and
/// shift the other two down by 30, while Thailand and all other builds show all three at the
/// origin.
/// </summary>
public class SoulGuideView : MonoBehaviour
{
    public GameObject Obj_Battle;
    public GameObject Obj_HeroDecom;
    public GameObject Obj_SoulBuilding;

    private void Start()
    {
        // GlobalData.Instance is read without a null check, so it must exist before this
        // component's Start runs.
        switch (GlobalData.Instance.mBuildType)
        {
            case BuildType.Quavovo:
            {
                if (this.Obj_Battle != null)
                {
                    this.Obj_Battle.transform.localPosition = new Vector3(0f, -30f, 0f);
                }
                if (this.Obj_HeroDecom != null)
                {
                    this.Obj_HeroDecom.transform.localPosition = new Vector3(0f, -30f, 0f);
                }
                if (this.Obj_SoulBuilding != null)
                {
                    // This only deactivates the object and does not move it, so it keeps whatever
                    // local position it last had.
                    this.Obj_SoulBuilding.SetActive(false);
                }
                break;
            }
            case BuildType.Thailand:
            {
                if (this.Obj_Battle != null)
                {
                    this.Obj_Battle.transform.localPosition = new Vector3(0f, 0f, 0f);
                }
                if (this.Obj_HeroDecom != null)
                {
                    this.Obj_HeroDecom.transform.localPosition = new Vector3(0f, 0f, 0f);
                }
                if (this.Obj_SoulBuilding != null)
                {
                    // Activation is set explicitly rather than relied on, because the Quavovo and
                    // Iran branches switch this object off.
                    this.Obj_SoulBuilding.SetActive(true);
                    this.Obj_SoulBuilding.transform.localPosition = new Vector3(0f, 0f, 0f);
                }
                break;
            }
            case BuildType.Iran:
            {
                if (this.Obj_Battle != null)
                {
                    this.Obj_Battle.transform.localPosition = new Vector3(0f, -30f, 0f);
                }
                if (this.Obj_HeroDecom != null)
                {
                    this.Obj_HeroDecom.transform.localPosition = new Vector3(0f, -30f, 0f);
                }

                if (this.Obj_SoulBuilding != null)
                {
                    this.Obj_SoulBuilding.SetActive(false);
                }
                break;
            }
            // Any BuildType value not matched above takes this branch, which gives the same full
            // layout as Thailand.
            default:
            {
                if (this.Obj_Battle != null)
                {
                    this.Obj_Battle.transform.localPosition = new Vector3(0f, 0f, 0f);
                }
                if (this.Obj_HeroDecom != null)
                {
                    this.Obj_HeroDecom.transform.localPosition = new Vector3(0f, 0f, 0f);
                }
                if (this.Obj_SoulBuilding != null)
                {
                    // The explicit activation undoes a deactivation that an earlier Quavovo or
                    // Iran layout may have left on this object.
                    this.Obj_SoulBuilding.SetActive(true);
                    this.Obj_SoulBuilding.transform.localPosition = new Vector3(0f, 0f, 0f);
                }
                break;
            }
        }
    }
}
