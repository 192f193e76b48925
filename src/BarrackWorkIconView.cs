/*
 * Selects the building that this icon's FollowTarget tracks, then re-applies
 * RebuildUIViewController's current selection with all three flags set; nothing happens if there
 * is no target.
 */
using UnityEngine;

public class BarrackWorkIconView : MonoBehaviour
{
    // 메세지 처리
    public void FollowSelectBuilding()
    {
        FollowTarget follow = GetComponent<FollowTarget>();

        // 눌렀을 때 하위 건물로 이동한다.
        if (follow != null && follow.TargetTransform != null)
        {
            TownMaster.Instance.SelectBuildingMaster(follow.TargetTransform.gameObject);

            RebuildUIViewController.Instance.SetSelectedBuilding(RebuildUIViewController.Instance.SelectedBuilding, true, true, true);
        }
    }
}
