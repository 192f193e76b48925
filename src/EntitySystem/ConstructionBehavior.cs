using System;
using UnityEngine;

namespace EntitySystem
{
    /// <summary>
    /// Times a town building's construction or upgrade and shows it: a progress bar over the
    /// building counts the remaining time down. When the time is up the bar gives way to the
    /// accept button (the building's OnUpgradieAcceptBtn), the builders are told
    /// (onCompleteConstructToNPC), and the building waits for the server: CompleteBuildOK then
    /// removes the bar and the button and finishes the building (onCompleteConstruct).
    /// CompletedConstruction finishes the time at once (the player paid to skip it).
    /// </summary>
    [Serializable]
    public class ConstructionBehavior : Behavior
    {
        public delegate void OnCompleteConstruct();

        public GameObject ProgressbarPrefab;
        public string ProgressbarPrefab_path = string.Empty;
        public GameObject UpgradeAcceptBtnPrefab;
        public string UpgradeAcceptBtnPrefab_path = string.Empty;

        [NonSerialized]
        public GameObject _progressbarInst;
        [NonSerialized]
        public GameObject _UpgradeAcceptBtnInst;
        [NonSerialized]
        public bool IsUpgradeWait = false;

        [NonSerialized]
        public OnCompleteConstruct onCompleteConstruct;
        [NonSerialized]
        public OnCompleteConstruct onCompleteConstructToNPC;

        private float mRemainTime = 0.0f;
        private float mTotalTime = 0.0f;
        private float mEndTime = 0.0f;
        private bool mRunning = false;

        public bool IsRunning
        {
            get { return mRunning; }
        }

        public void StartConstruction(float fBuildTime)
        {
            Begin(fBuildTime, fBuildTime);
        }

        public void StartConstruction(int iBuildingIndex, float fRemainTime, float fTotalTime)
        {
            Begin(fRemainTime, fTotalTime);
        }

        public void StartUpgrade(float fBuildTime)
        {
            Begin(fBuildTime, fBuildTime);
        }

        public void StartUpgrade(int iBuildingIndex, float fRemainTime, float fTotalTime)
        {
            Begin(fRemainTime, fTotalTime);
        }

        private void Begin(float fRemainTime, float fTotalTime)
        {
            mRemainTime = Mathf.Max(0.0f, fRemainTime);
            mTotalTime = Mathf.Max(fTotalTime, mRemainTime);
            mEndTime = Time.realtimeSinceStartup + mRemainTime;
            mRunning = true;
            IsUpgradeWait = false;

            if (_progressbarInst == null)
            {
                if (ProgressbarPrefab == null && !string.IsNullOrEmpty(ProgressbarPrefab_path))
                {
                    ProgressbarPrefab = BundleResources.Load(ProgressbarPrefab_path) as GameObject;
                }
                _progressbarInst = TownBehaviorView.MakeFollower(ProgressbarPrefab, Owner);
            }

            if (_progressbarInst != null)
            {
                TownBehaviorView.ShowTime(_progressbarInst, mRemainTime, mTotalTime);
                _progressbarInst.SetActive(true);
            }

            if (mRemainTime <= 0.0f)
            {
                FinishTime();
            }
        }

        public void ShowProgressBar()
        {
            if (_progressbarInst != null && mRunning)
            {
                _progressbarInst.SetActive(true);
            }
        }

        /// <summary>The bar's view (its NowRemainTime is the time left), or null without a bar.</summary>
        public ProgressBarView GetProgressBarInst()
        {
            return _progressbarInst != null ? _progressbarInst.GetComponent<ProgressBarView>() : null;
        }

        public override void LogicUpdate(int CurFrame, float DeltaTime)
        {
            if (!mRunning)
            {
                return;
            }

            // The time left is read off the clock (as the production buildings do): a logic frame
            // does not pass in FrameInterval seconds.
            mRemainTime = mEndTime - Time.realtimeSinceStartup;
            TownBehaviorView.ShowTime(_progressbarInst, mRemainTime, mTotalTime);

            if (mRemainTime <= 0.0f)
            {
                FinishTime();
            }
        }

        /// <summary>The player skipped the rest of the time.</summary>
        public void CompletedConstruction(GameObject kBuildingObj)
        {
            if (!mRunning)
            {
                return;
            }

            mRemainTime = 0.0f;
            TownBehaviorView.ShowTime(_progressbarInst, 0.0f, mTotalTime);
            FinishTime();
        }

        private void FinishTime()
        {
            mRunning = false;
            mRemainTime = 0.0f;

            if (_progressbarInst != null)
            {
                _progressbarInst.SetActive(false);
            }

            if (_UpgradeAcceptBtnInst == null)
            {
                if (UpgradeAcceptBtnPrefab == null && !string.IsNullOrEmpty(UpgradeAcceptBtnPrefab_path))
                {
                    UpgradeAcceptBtnPrefab = BundleResources.Load(UpgradeAcceptBtnPrefab_path) as GameObject;
                }
                _UpgradeAcceptBtnInst = TownBehaviorView.MakeFollower(UpgradeAcceptBtnPrefab, Owner);
            }

            CompleteBtnView kButton = _UpgradeAcceptBtnInst != null ? _UpgradeAcceptBtnInst.GetComponentInChildren<CompleteBtnView>() : null;
            if (kButton != null)
            {
                kButton.BuildingOBJ = Owner.gameObject;
                kButton.BuildingDBKey = Owner.DBKey;
            }

            DefaultBuilding kBuilding = Owner as DefaultBuilding;
            if (kBuilding != null)
            {
                kBuilding.OnUpgradieAcceptBtn();
            }

            if (onCompleteConstructToNPC != null)
            {
                OnCompleteConstruct kNotify = onCompleteConstructToNPC;
                onCompleteConstructToNPC = null;
                kNotify();
            }
        }

        /// <summary>The server confirmed the building: bar and button go and the building is finished.</summary>
        public void CompleteBuildOK()
        {
            mRunning = false;
            IsUpgradeWait = false;
            TownBehaviorView.Destroy(ref _progressbarInst);
            TownBehaviorView.Destroy(ref _UpgradeAcceptBtnInst);

            if (onCompleteConstructToNPC != null)
            {
                OnCompleteConstruct kNotify = onCompleteConstructToNPC;
                onCompleteConstructToNPC = null;
                kNotify();
            }

            if (onCompleteConstruct != null)
            {
                onCompleteConstruct();
            }
        }

        /// <summary>Makes kInst follow kTarget on screen; fDepth, when not negative, is its z.</summary>
        public void ChangeFollowTarget(GameObject kInst, Transform kTarget, float fDepth)
        {
            TownBehaviorView.SetFollowTarget(kInst, kTarget);
            if (kInst != null && fDepth >= 0.0f)
            {
                Vector3 kPos = kInst.transform.position;
                kPos.z = fDepth;
                kInst.transform.position = kPos;
            }
        }

        public override void Release()
        {
            TownBehaviorView.Destroy(ref _progressbarInst);
            TownBehaviorView.Destroy(ref _UpgradeAcceptBtnInst);
            onCompleteConstruct = null;
            onCompleteConstructToNPC = null;
        }
    }
}
