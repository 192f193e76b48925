using UnityEngine;

/// <summary>
/// The town's notice of the Booboo exchange shop: while the shop is open it counts down to its
/// closing (UserDataManager.MyBoobooCloseTime seconds from when it was shown), while it is closed
/// it is hidden; the shop NPC switches between its open and closed look.
/// </summary>
public class BoobooShopRemainTimeView : MonoBehaviour
{
    public GameObject Obj_RemainTime;
    public UILabel Label_RemainTime;
    public GameObject Obj_NPCShopOpen;
    public GameObject Obj_NPCShopClose;

    float mCloseAt = -1.0f;

    public void ShowBoobooShopRemainTime()
    {
        mCloseAt = Time.realtimeSinceStartup + UserDataManager.Instance.MyBoobooCloseTime;
        if (Obj_RemainTime != null)
            Obj_RemainTime.SetActive(true);
        UpdateLabel();
    }

    public void DisableBoobooShopRemainTime()
    {
        mCloseAt = -1.0f;
        if (Obj_RemainTime != null)
            Obj_RemainTime.SetActive(false);
    }

    public void ChangeNPCShop_Open()
    {
        if (Obj_NPCShopOpen != null) Obj_NPCShopOpen.SetActive(true);
        if (Obj_NPCShopClose != null) Obj_NPCShopClose.SetActive(false);
    }

    public void ChangeNPCShop_Close()
    {
        if (Obj_NPCShopOpen != null) Obj_NPCShopOpen.SetActive(false);
        if (Obj_NPCShopClose != null) Obj_NPCShopClose.SetActive(true);
    }

    void Update()
    {
        if (mCloseAt > 0.0f)
            UpdateLabel();
    }

    void UpdateLabel()
    {
        if (Label_RemainTime == null || TownMaster.Instance == null)
            return;
        float fRemain = Mathf.Max(0.0f, mCloseAt - Time.realtimeSinceStartup);
        Label_RemainTime.text = TownMaster.Instance.SecondToViewTime(fRemain);
    }
}
