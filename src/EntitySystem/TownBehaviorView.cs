using UnityEngine;

namespace EntitySystem
{
    /// <summary>
    /// What the town behaviours share: their icons and bars are UI objects parented to the town's
    /// building icons that follow the building on screen, and a bar shows a remaining time as
    /// its slider and label.
    /// </summary>
    public static class TownBehaviorView
    {
        /// <summary>Makes an instance of kPrefab that follows kOwner; null without a prefab.</summary>
        public static GameObject MakeFollower(GameObject kPrefab, Entity kOwner)
        {
            if (kPrefab == null || kOwner == null)
            {
                return null;
            }

            GameObject kInst = UnityEngine.Object.Instantiate(kPrefab) as GameObject;
            if (kInst == null)
            {
                return null;
            }

            if (TownMaster.Instance != null && TownMaster.Instance.BuildingIcons != null)
            {
                kInst.transform.parent = TownMaster.Instance.BuildingIcons;
            }

            SetFollowTarget(kInst, kOwner.transform);
            return kInst;
        }

        public static void SetFollowTarget(GameObject kInst, Transform kTarget)
        {
            if (kInst == null)
            {
                return;
            }

            FollowTarget kFollow = kInst.GetComponent<FollowTarget>();
            if (kFollow == null)
            {
                return;
            }

            kFollow.TargetTransform = kTarget;
            if (kFollow.FromCamera == null && TownMaster.Instance != null && TownMaster.Instance._BuildController != null
                && TownMaster.Instance._BuildController.CameraController != null)
            {
                kFollow.FromCamera = TownMaster.Instance._BuildController.CameraController.TargetCamera;
                kFollow.ToCamera = kFollow.FromCamera;
            }
        }

        /// <summary>Shows fRemain of fTotal seconds: the slider fills as time passes.</summary>
        public static void ShowTime(GameObject kInst, float fRemain, float fTotal)
        {
            if (kInst == null)
            {
                return;
            }

            ProgressBarView kView = kInst.GetComponent<ProgressBarView>();
            if (kView != null)
            {
                kView.NowRemainTime = fRemain;
            }

            UISlider kSlider = kInst.GetComponentInChildren<UISlider>();
            if (kSlider != null)
            {
                kSlider.sliderValue = fTotal > 0.0f ? Mathf.Clamp01(1.0f - fRemain / fTotal) : 1.0f;
            }

            UILabel kLabel = kInst.GetComponentInChildren<UILabel>();
            if (kLabel != null && TownMaster.Instance != null)
            {
                kLabel.text = TownMaster.Instance.SecondToViewTime(Mathf.Max(0.0f, fRemain));
            }
        }

        public static void Destroy(ref GameObject kInst)
        {
            if (kInst != null)
            {
                UnityEngine.Object.Destroy(kInst);
                kInst = null;
            }
        }
    }
}
