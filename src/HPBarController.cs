using UnityEngine;

/// <summary>
/// The HP bar over a battle unit or building (prefabs ObjectManager.Prefab_HPBar_Soldier and
/// Prefab_HPBar_Building). It follows its owner's HP while shown and hides itself AutoHideTime
/// seconds after the last Show; an AutoHideTime of -1 keeps it up.
/// </summary>
public class HPBarController : MonoBehaviour
{
    public UISlider Slider_HP;
    public UILabel Label_Name;
    public UILabel Label_Level;
    public UILabel DebugStat;           // filled by BattleDebugger.ShowEntityStats
    public int AutoHideTime = 3;

    EntitySystem.Entity mOwner;
    float mHideTime;

    public void Initialize(EntitySystem.Entity kOwner)
    {
        mOwner = kOwner;
        UpdateHP();
    }

    public void Show(string szName, int iLevel = 0)
    {
        if (Label_Name != null)
            Label_Name.text = szName;
        if (Label_Level != null)
            Label_Level.text = iLevel > 0 ? "Lv." + iLevel : string.Empty;

        mHideTime = Time.time + AutoHideTime;
        gameObject.SetActive(true);
        UpdateHP();
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    void Update()
    {
        UpdateHP();
        if (AutoHideTime >= 0 && Time.time >= mHideTime)
            Hide();
    }

    void UpdateHP()
    {
        // GetHPRate is in percent.
        if (mOwner != null && Slider_HP != null)
            Slider_HP.sliderValue = Mathf.Clamp01(mOwner.GetHPRate() * 0.01f);
    }
}
