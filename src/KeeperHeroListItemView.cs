using UnityEngine;

/// <summary>
/// A hero the visitor can leave as keeper in the visited town (or the normal keeper button), with
/// the time left until it can keep again. VisitMainViewController ticks RemainTime and draws it;
/// EndTimer runs once when it reaches zero.
/// </summary>
public class KeeperHeroListItemView : MonoBehaviour
{
    public int HeroIndex;

    public int RemainTime = 0;
    public int MaxRemainTime = 1;
    public UILabel RemainTimeLabel;
    public UISlider RemainTimeSlider;

    // Null while the hero waits: VisitMainViewController then ignores the selection.
    public UIButtonMessage BtnMsg;
    public GameObject Obj_Select;
    public GameObject Obj_Timer;

    public void OnSelect()
    {
        if (Obj_Select != null) Obj_Select.SetActive(true);
    }

    public void OffSelect()
    {
        if (Obj_Select != null) Obj_Select.SetActive(false);
    }

    public void EndTimer()
    {
        RemainTime = 0;
        if (RemainTimeLabel != null) RemainTimeLabel.text = string.Empty;
        if (RemainTimeSlider != null) RemainTimeSlider.sliderValue = 0.0f;
        if (Obj_Timer != null) Obj_Timer.SetActive(false);
    }
}
