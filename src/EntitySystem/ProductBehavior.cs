/*
 * Displays a building's production through a RewardState that lives here. InitReward builds the
 * progress bar as a follower of the owner and parents the product icon under it. The SettingReward
 * overloads set the icon and a countdown measured against real time, and the state setters decide
 * whether the bar is shown. LogicUpdate only redraws the countdown while the state is Producing. A
 * separate resource icon, built by SettingResourceIcon, is filled by SettingResourceInfo and
 * forced full by OnFullResourceIcon. RemoveInst and Release destroy all three instances.
 */
using System;
using UnityEngine;

namespace EntitySystem
{
    /// <summary>
    /// Shows what a town building produces. The building keeps the real timers; this behaviour
    /// shows them: a progress bar over the building with the icon of the product (the reward)
    /// counting its time down, a ready mark when it is done, and, for collecting buildings, a
    /// resource icon that fills as resources pile up and turns full at the limit.
    /// </summary>
    [Serializable]
    public class ProductBehavior : Behavior
    {
        /// <summary>
        /// Only Producing makes LogicUpdate redraw the bar. None is set by InitReward,
        /// OnFinishedReward and RemoveInst, and InitReward and OnFinishedReward hide the bar with
        /// it. The setter of every other state shows the bar, except SettingStopReward, which sets
        /// Stopped without showing it.
        /// </summary>
        public enum RewardState
        {
            None,
            Producing,
            Stopped,
            Ready,
            Identify,
            GetWait,
            GetReady,
            GetReadyIdentify,
            GetReadyGetItem,
        }

        public GameObject ProgressbarPrefab;
        public string ProgressbarPrefab_path = string.Empty;
        public GameObject ProductIconPrefab;
        public string ProductIconPrefab_path = string.Empty;
        public GameObject ResourceIconPrefab;
        public string ResourceIconPrefab_path = string.Empty;

        /// <summary>
        /// These are kept out of serialization. They start null and are created at run time by
        /// InitReward and SettingResourceIcon.
        /// </summary>
        [NonSerialized]
        public GameObject _progressbarInst;
        [NonSerialized]
        public GameObject _rewardIconInst;
        [NonSerialized]
        public GameObject _resourceIconInst;

        private RewardState mState = RewardState.None;
        private float mRemainTime = 0.0f;
        private float mTotalTime = 0.0f;
        /// <summary>
        /// This is the Time.realtimeSinceStartup value at which the countdown reaches zero. The
        /// remaining time is derived from it on each update instead of adding up DeltaTime, so the
        /// game's time scale does not change the countdown.
        /// </summary>
        private float mEndTime = 0.0f;
        /// <summary>
        /// Set only by OnFullResourceIcon. It is cleared by OffFullResourceIcon and by
        /// SettingResourceIcon, and read through IsFullResource.
        /// </summary>
        private bool mFullResource = false;

        public RewardState GetRewardState()
        {
            return mState;
        }

        #region Reward
        /// <summary>Makes the bar and its product icon, hidden, and forgets the last reward.</summary>
        public void InitReward()
        {
            // The bar is built only once. Later calls reuse it and only reset the state and times.
            if (_progressbarInst == null)
            {
                _progressbarInst = TownBehaviorView.MakeFollower(ProgressbarPrefab, Owner);
            }

            if (_rewardIconInst == null && ProductIconPrefab != null && _progressbarInst != null)
            {
                _rewardIconInst = UnityEngine.Object.Instantiate(ProductIconPrefab) as GameObject;
                if (_rewardIconInst != null)
                {
                    // The icon becomes a child of the bar at the bar's origin, so it moves and
                    // hides together with the bar.
                    _rewardIconInst.transform.parent = _progressbarInst.transform;
                    _rewardIconInst.transform.localPosition = Vector3.zero;
                }
            }

            mState = RewardState.None;
            mRemainTime = 0.0f;
            mTotalTime = 0.0f;
            // The bar stays hidden until one of the state setters shows it.
            Show(false);
        }

        /// <summary>A product with fSeconds left to make.</summary>
        public void SettingReward(string szSpriteName, string szAtlasName, float fSeconds)
        {
            SetIcon(szSpriteName, szAtlasName);
            // Negative times clamp to zero. With a total of zero, LogicUpdate skips every redraw.
            mRemainTime = Mathf.Max(0.0f, fSeconds);
            mTotalTime = mRemainTime;
            // For example, fSeconds 60 at realtime 100 gives mEndTime 160, and at realtime 130
            // LogicUpdate draws 30 left of 60. The state is not changed here, so StartReward must
            // follow for the countdown to run and the bar to show.
            mEndTime = Time.realtimeSinceStartup + mRemainTime;
            TownBehaviorView.ShowTime(_progressbarInst, mRemainTime, mTotalTime);
        }

        /// <summary>A product named by its sprite alone; the icon keeps its atlas.</summary>
        public void SettingReward(string szSpriteName, float fSeconds)
        {
            // A null atlas name makes SetIcon skip loading an atlas.
            SettingReward(szSpriteName, null, fSeconds);
        }

        /// <summary>A product whose making waits; the bar stands at fSliderValue.</summary>
        public void SettingStopReward(string szSpriteName, string szAtlasName, float fSliderValue)
        {
            SetIcon(szSpriteName, szAtlasName);
            mRemainTime = 0.0f;
            mTotalTime = 0.0f;
            // This sets Stopped itself but does not show the bar; StopReward does that.
            mState = RewardState.Stopped;

            if (_progressbarInst != null)
            {
                UISlider kSlider = _progressbarInst.GetComponentInChildren<UISlider>();
                if (kSlider != null)
                {
                    // The value is clamped, so 1.4 draws a full bar and -0.2 draws an empty one.
                    kSlider.sliderValue = Mathf.Clamp01(fSliderValue);
                }
            }
        }

        public void SettingIdentifyReward(string szSpriteName, string szAtlasName)
        {
            // The state stays as it was. OnRewardIdentify or SetGetReadyProgressbarIdentify sets
            // it.
            SetIcon(szSpriteName, szAtlasName);
            mRemainTime = 0.0f;
            mTotalTime = 0.0f;
        }

        public void StartReward()
        {
            mState = RewardState.Producing;
            Show(true);
        }

        /// <summary>Making stopped before the end (the town has no room for the product).</summary>
        public void StopReward()
        {
            mState = RewardState.Stopped;
            Show(true);
        }

        public void OnReadyReward()
        {
            mState = RewardState.Ready;
            Show(true);
        }

        public void OnRewardIdentify()
        {
            mState = RewardState.Identify;
            Show(true);
        }

        /// <summary>Nothing is made any more: the bar goes away.</summary>
        public void OnFinishedReward()
        {
            mState = RewardState.None;
            mRemainTime = 0.0f;
            Show(false);
        }

        public void SetGetWaitProgressbar()
        {
            mState = RewardState.GetWait;
            Show(true);
        }

        public void SetGetReadyProgressbar()
        {
            mState = RewardState.GetReady;
            mRemainTime = 0.0f;
            // Draws the bar as finished, with 0 left of the last total. The state is no longer
            // Producing, so LogicUpdate leaves the bar as drawn here.
            TownBehaviorView.ShowTime(_progressbarInst, 0.0f, mTotalTime);
            Show(true);
        }

        public void SetGetReadyProgressbarIdentify()
        {
            mState = RewardState.GetReadyIdentify;
            Show(true);
        }

        public void SetGetReadyProgressbarGetItem()
        {
            mState = RewardState.GetReadyGetItem;
            Show(true);
        }

        public override void LogicUpdate(int CurFrame, float DeltaTime)
        {
            // Only a running countdown with a positive total is redrawn. In every other state the
            // bar keeps what was last drawn.
            if (mState != RewardState.Producing || mTotalTime <= 0.0f)
            {
                return;
            }

            // Clamped so an overdue end time shows 0 instead of a negative remainder.
            mRemainTime = Mathf.Max(0.0f, mEndTime - Time.realtimeSinceStartup);
            TownBehaviorView.ShowTime(_progressbarInst, mRemainTime, mTotalTime);
        }

        private void Show(bool bShow)
        {
            if (_progressbarInst != null)
            {
                _progressbarInst.SetActive(bShow);
            }
        }

        private void SetIcon(string szSpriteName, string szAtlasName)
        {
            // Uses the separate product icon when it exists. Without one, for example when
            // ProductIconPrefab is unset, the first sprite under the bar is changed instead.
            GameObject kIcon = _rewardIconInst != null ? _rewardIconInst : _progressbarInst;
            if (kIcon == null)
            {
                return;
            }

            UISprite kSprite = kIcon.GetComponentInChildren<UISprite>();
            if (kSprite == null)
            {
                return;
            }

            // An empty atlas name keeps the sprite's current atlas. So does a bundle that fails to
            // load or has no UIAtlas. Only the sprite name changes in those cases.
            if (!string.IsNullOrEmpty(szAtlasName))
            {
                GameObject kAtlasObj = BundleResources.Load(szAtlasName) as GameObject;
                UIAtlas kAtlas = kAtlasObj != null ? kAtlasObj.GetComponent<UIAtlas>() : null;
                if (kAtlas != null)
                {
                    kSprite.atlas = kAtlas;
                }
            }
            kSprite.spriteName = szSpriteName;
        }
        #endregion

        #region Resource icon
        /// <summary>Makes the resource icon of a collecting building, hidden.</summary>
        public void SettingResourceIcon(WD_Define.BUILDING_TYPE eType, int iLimit, CollectBuilding kBuilding)
        {
            if (_resourceIconInst == null)
            {
                // Follows the given collecting building, or the owner when none is given. The
                // icon's controller is told which building it belongs to.
                _resourceIconInst = TownBehaviorView.MakeFollower(ResourceIconPrefab, kBuilding != null ? (Entity)kBuilding : Owner);
                ResourceIconViewController kIcon = _resourceIconInst != null ? _resourceIconInst.GetComponent<ResourceIconViewController>() : null;
                if (kIcon != null)
                    kIcon.OwnerBuilding = kBuilding;
            }

            // Every call clears the full flag and hides the icon, even when the icon already
            // existed.
            mFullResource = false;
            if (_resourceIconInst != null)
            {
                _resourceIconInst.SetActive(false);
            }
        }

        /// <summary>Fills the icon with the share of iLimit already collected and still held.</summary>
        public void SettingResourceInfo(int iLimit, float fAlreadyHave, float fHave)
        {
            if (_resourceIconInst == null)
            {
                return;
            }

            UISlider kSlider = _resourceIconInst.GetComponentInChildren<UISlider>();
            if (kSlider != null)
            {
                // For example, iLimit 100, 30 already collected and 20 held gives 0.5. Sums above
                // the limit clamp to 1, and a limit of 0 or less gives an empty icon.
                kSlider.sliderValue = iLimit > 0 ? Mathf.Clamp01((fAlreadyHave + fHave) / iLimit) : 0.0f;
            }
        }

        public void OnResourceIcon()
        {
            if (_resourceIconInst != null)
            {
                _resourceIconInst.SetActive(true);
            }
        }

        public void OffResourceIcon()
        {
            if (_resourceIconInst != null)
            {
                _resourceIconInst.SetActive(false);
            }
        }

        public void OnFullResourceIcon()
        {
            mFullResource = true;
            OnResourceIcon();
            // One of one makes the fill exactly 1.
            SettingResourceInfo(1, 1.0f, 0.0f);
        }

        public void OffFullResourceIcon()
        {
            // Only clears the flag. The icon stays visible and full until OffResourceIcon or a new
            // SettingResourceInfo.
            mFullResource = false;
        }

        public bool IsFullResource()
        {
            return mFullResource;
        }
        #endregion

        /// <summary>Removes every icon and bar.</summary>
        public void RemoveInst()
        {
            // The icon is destroyed before the bar that is its parent, and the resource icon last.
            // The state returns to None.
            TownBehaviorView.Destroy(ref _rewardIconInst);
            TownBehaviorView.Destroy(ref _progressbarInst);
            TownBehaviorView.Destroy(ref _resourceIconInst);
            mState = RewardState.None;
        }

        public override void Release()
        {
            RemoveInst();
        }
    }
}
