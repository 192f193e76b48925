/*
 * Every frame, moves this button and its children to the Hide layer while the town is in any mode
 * other than VIEW; otherwise they go on the Default layer.
 */
using UnityEngine;

public class CompleteBtnView : MonoBehaviour {
    public GameObject BuildingOBJ;

    public long BuildingDBKey;
    public UIImageButton AcceptBtn;

    // Update is called once per frame
    void Update()
    {
        if (TownMaster.Instance != null && TownMaster.Instance.GetMode() != TownMaster.TOWN_MODE.VIEW)
        {
            NGUITools.SetLayer(gameObject, LayerMask.NameToLayer("Hide"));
        }
        else
        {
            NGUITools.SetLayer(gameObject, LayerMask.NameToLayer("Default"));
        }
    }
}
