using UnityEngine;

/// <summary>
/// The three gem slots of a building or hero gem screen. Each slot can be shown or hidden, locked
/// or open, marked as a valid target for the gem being set, and shows the gem in it. Touching a
/// slot remembers it as SelectSlot and shows the gem's description.
/// </summary>
public class GemSettingSlotView : MonoBehaviour
{
    public GameObject Obj_Slot1, Obj_Slot2, Obj_Slot3;                      // the whole slot
    public GameObject Obj_Lock1, Obj_Lock2, Obj_Lock3;
    public GameObject Obj_CanSelect1, Obj_CanSelect2, Obj_CanSelect3;       // valid target mark
    public GemSlotItemView Gem1, Gem2, Gem3;
    public UIImageButton Btn_Slot1_GemSetting, Btn_Slot2_GemSetting, Btn_Slot3_GemSetting;

    public GameObject Obj_GemDescWindow;
    public UILabel Label_GemDescName;
    public UILabel Label_GemDesc;

    [System.NonSerialized]
    public byte SelectSlot = 0;

    static void Set(GameObject kObj, bool bOn)
    {
        if (kObj != null)
            kObj.SetActive(bOn);
    }

    public void OnSlot1() { Set(Obj_Slot1, true); }
    public void OnSlot2() { Set(Obj_Slot2, true); }
    public void OnSlot3() { Set(Obj_Slot3, true); }
    public void OffSlot1() { Set(Obj_Slot1, false); }
    public void OffSlot2() { Set(Obj_Slot2, false); }
    public void OffSlot3() { Set(Obj_Slot3, false); }

    public void LockSlot1() { Set(Obj_Lock1, true); }
    public void LockSlot2() { Set(Obj_Lock2, true); }
    public void LockSlot3() { Set(Obj_Lock3, true); }
    public void OpenSlot1() { Set(Obj_Lock1, false); }
    public void OpenSlot2() { Set(Obj_Lock2, false); }
    public void OpenSlot3() { Set(Obj_Lock3, false); }

    public void CanSelectSlot1() { Set(Obj_CanSelect1, true); }
    public void CanSelectSlot2() { Set(Obj_CanSelect2, true); }
    public void CanSelectSlot3() { Set(Obj_CanSelect3, true); }
    public void NotCanSelectSlot1() { Set(Obj_CanSelect1, false); }
    public void NotCanSelectSlot2() { Set(Obj_CanSelect2, false); }
    public void NotCanSelectSlot3() { Set(Obj_CanSelect3, false); }

    GemSlotItemView GetGemView(int iSlot)
    {
        return iSlot == 0 ? Gem1 : iSlot == 1 ? Gem2 : iSlot == 2 ? Gem3 : null;
    }

    /// <summary>
    /// Shows the slot (0 to 2) open, with its gem when it holds one.
    /// </summary>
    void SettingGemSlot(WD_Struct.GemSlotInfo kSlot, int iSlot)
    {
        GemSlotItemView kView = GetGemView(iSlot);
        if (kView == null)
            return;

        if (iSlot == 0) OpenSlot1(); else if (iSlot == 1) OpenSlot2(); else OpenSlot3();
        if (kSlot != null && kSlot.m_nItemIndex > 0)
            kView.SettingGem(kSlot.m_nItemIndex);
        else
            kView.Init();
    }

    public void SettingBuildingGemSlot(WD_Struct.GemSlotInfo kSlot, byte bySlot)
    {
        SettingGemSlot(kSlot, bySlot);
    }

    public void SettingHeroGemSlot(WD_Struct.GemSlotInfo kSlot, byte bySlot)
    {
        SettingGemSlot(kSlot, bySlot);
    }

    public void OnClickSlot1(GameObject kButton) { SelectGemSlot(0); }
    public void OnClickSlot2(GameObject kButton) { SelectGemSlot(1); }
    public void OnClickSlot3(GameObject kButton) { SelectGemSlot(2); }

    void SelectGemSlot(byte bySlot)
    {
        SelectSlot = bySlot;
        GemSlotItemView kView = GetGemView(bySlot);
        if (kView == null || kView.ItemIndex <= 0 || Obj_GemDescWindow == null)
            return;
        if (Label_GemDescName != null)
            Label_GemDescName.text = TableManager.GetItemName(kView.ItemIndex);
        if (Label_GemDesc != null)
            Label_GemDesc.text = TableManager.GetItemDesc(kView.ItemIndex);
        Obj_GemDescWindow.SetActive(true);
    }

    public void CloseGemDescWindow()
    {
        Set(Obj_GemDescWindow, false);
    }
}
