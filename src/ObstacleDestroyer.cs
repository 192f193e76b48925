using UnityEngine;

/// <summary>
/// Timer bar over an obstacle the player is removing. When the removal time has run it asks the
/// server to remove the obstacle; the answer shows the resources found in it
/// (ActionDestroyGetResource), and the bar then goes away.
/// </summary>
public class ObstacleDestroyer : MonoBehaviour
{
    public DefaultBuilding _DefaultBuilding;
    public BuildController _BuildController;

    public FollowTarget _FollowTarget;
    public UISlider ProgressSlider;
    public UILabel LabelPercent;

    // shown with the resources the removal gave
    public GameObject Obj_GetResource;
    public UILabel Label_GetGold;
    public UILabel Label_GetManaStone;
    public UILabel Label_GetSoul;
    public UILabel Label_GetCash;
    public float GetResourceShowTime = 2.0f;

    public bool IsStart;
    public float Duration = 1.0f;
    public float MaxTime = 1.0f;
    public float NowRemainTime;

    private float _startTime;

    /// <summary>
    /// Puts the bar on the obstacle for a removal of fDue seconds. The timer runs from
    /// StartProgressbar.
    /// </summary>
    public void SetProgressbar(GameObject kParent, float fDue)
    {
        Duration = fDue;
        MaxTime = fDue;
        NowRemainTime = fDue;

        transform.parent = kParent.transform;

        if (_FollowTarget != null)
        {
            _FollowTarget.FromCamera = Camera.main;
            _FollowTarget.ToCamera = Camera.main;
            _FollowTarget.TargetTransform = kParent.transform;
        }

        if (Obj_GetResource != null)
            Obj_GetResource.SetActive(false);
    }

    public void StartProgressbar()
    {
        _startTime = Time.time;
        IsStart = true;
    }

    void LateUpdate()
    {
        if (!IsStart)
            return;

        NowRemainTime = Duration - (Time.time - _startTime);
        float fRate = MaxTime > 0.0f ? (MaxTime - NowRemainTime) / MaxTime : 1.0f;

        if (ProgressSlider != null)
            ProgressSlider.sliderValue = Mathf.Min(fRate, 1.0f);
        if (LabelPercent != null && TownMaster.Instance != null)
            LabelPercent.text = TownMaster.Instance.SecondToViewTime(Mathf.Max(NowRemainTime, 0.0f));

        if (fRate < 1.0f)
            return;

        // cleared first so the removal is asked only once
        IsStart = false;

        if (_BuildController != null && _DefaultBuilding != null && TownMaster.Instance != null)
            TownMaster.Instance.TownMainView.ReqDestroyBuilding(GlobalData.Instance.m_MyDBKey, _DefaultBuilding.DBKey, _DefaultBuilding);
    }

    /// <summary>
    /// Shows what the removed obstacle gave, then the bar goes away. It leaves the obstacle first,
    /// since the obstacle is removed now: out of the town, the user's buildings and its tiles.
    /// </summary>
    public void ActionDestroyGetResource(int iGold, int iManaStone, int iSoul, int iCash)
    {
        transform.parent = null;

        if (_DefaultBuilding != null && _BuildController != null)
        {
            _BuildController.RemoveMyBuildingList(_DefaultBuilding.DBKey);
            BuildingManager.Instance.UnloadBuilding(_DefaultBuilding.gameObject);
            TileLayerHelper.Instance.Recheck(null, _DefaultBuilding.GetPosition(), _DefaultBuilding.Size);
            _DefaultBuilding = null;
        }

        if (ProgressSlider != null)
            ProgressSlider.gameObject.SetActive(false);
        if (LabelPercent != null)
            LabelPercent.gameObject.SetActive(false);

        SetResourceLabel(Label_GetGold, iGold);
        SetResourceLabel(Label_GetManaStone, iManaStone);
        SetResourceLabel(Label_GetSoul, iSoul);
        SetResourceLabel(Label_GetCash, iCash);

        if (Obj_GetResource != null)
            Obj_GetResource.SetActive(true);

        Destroy(gameObject, GetResourceShowTime);
    }

    private void SetResourceLabel(UILabel kLabel, int iAmount)
    {
        if (kLabel == null)
            return;
        kLabel.gameObject.SetActive(iAmount > 0);
        kLabel.text = "+" + iAmount.ToString();
    }
}
