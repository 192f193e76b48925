using UnityEngine;

/// <summary>
/// One item or soldier of a production screen (item shop, barracks, blacksmith), either as a goods
/// button (price, time, materials, lock) or as an entry of the production queue (count, time made
/// so far of MakeTime, with a progress bar that fills as NowTime counts up).
/// </summary>
public class ProductItemParameter : MonoBehaviour
{
    public int ItemIndex;
    public string ItemType = string.Empty;
    public string ItemName = string.Empty;
    public string ItemImageName = string.Empty;
    public int UnitLevel;
    public int Count;
    public int PopulationSpace;
    public int NeedGold;
    public int NeedManaStone;
    public int ZenValue;
    public float MakeTime;
    public float NowTime;
    public bool IsSetting;

    public UISprite ItemImageSprite;
    public UILabel ItemNameLabel;
    public UILabel ItemNeedSecLabel;
    public UILabel ItemNeedGoldLabel;
    public UILabel ItemNeedCrystalLabel;
    public UILabel ItemNeedResidentLabel;
    public UILabel CountText;
    public UILabel Label_Lv;
    public UILabel Label_SellGold;
    public UILabel Label_SellManaStone;
    public UILabel Label_HaveItemCount;
    public UILabel Label_HaveItem1Count;
    public UILabel Label_HaveItem2Count;
    public UILabel Label_NeedItem1Count;
    public UILabel Label_NeedItem2Count;
    public UILabel Label_SlashItem1;
    public UILabel Label_SlashItem2;
    public UISprite Spr_NeedItem1;
    public UISprite Spr_NeedItem2;
    public UISprite Spr_CloseItem1;
    public UISprite Spr_CloseItem2;
    public UISprite Spr_SpecialTemaMark;
    public UIButtonMessage Msg_NeedItem1;
    public UIButtonMessage Msg_NeedItem2;
    public ToolTipDataView _NeedItem1ToolTipDataView;
    public ToolTipDataView _NeedItem2ToolTipDataView;
    public UIButtonMessage _UIButtonMessage;
    public UIButtonMessage _UIButtonItemInfoMessage;
    public UIDragCamera DragCamera;
    public Transform Trans_3DParent;
    [System.NonSerialized] public GameObject Obj_3DInst;

    public GameObject LockObj;
    public UILabel Label_Lock;
    public UISlider Slider_Progress;
    public UITweener Tween_BtnEffect;

    bool mIsProgress;

    public void OnLockUI(string szReason)
    {
        if (LockObj != null)
            LockObj.SetActive(true);
        if (Label_Lock != null)
            Label_Lock.text = szReason;
        if (_UIButtonMessage != null)
            _UIButtonMessage.enabled = false;
    }

    public void OffLockUI()
    {
        if (LockObj != null)
            LockObj.SetActive(false);
        if (Label_Lock != null)
            Label_Lock.text = string.Empty;
        if (_UIButtonMessage != null)
            _UIButtonMessage.enabled = true;
    }

    /// <summary>
    /// The queue entry's bar follows NowTime against MakeTime from now on.
    /// </summary>
    public void StartProgressbar()
    {
        mIsProgress = true;
        UpdateProgressbar();
    }

    /// <summary>
    /// Plays the entry's button effect (one more of it was queued).
    /// </summary>
    public void StartBtnEffect()
    {
        if (Tween_BtnEffect == null)
            return;
        Tween_BtnEffect.Reset();
        Tween_BtnEffect.Play(true);
    }

    void Update()
    {
        if (mIsProgress)
            UpdateProgressbar();
    }

    void UpdateProgressbar()
    {
        if (Slider_Progress != null && MakeTime > 0.0f)
            Slider_Progress.sliderValue = Mathf.Clamp01(NowTime / MakeTime);
    }
}
