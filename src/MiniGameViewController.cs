/*
 * Shows and hides the town's mini-game screen. UIOn activates the root and the hall view and
 * refreshes its points before turning on this screen's own UI camera. UIOff reverses that after
 * the base class cleanup.
 */
using UnityEngine;

/// <summary>
/// The mini-game screen of the town (ViewType.MiniGame): opens and closes the mini-game hall.
/// </summary>
public class MiniGameViewController : GameViewController
{
    public GameObject UICamera;
    public GameObject TopParent;
    public MiniGameView _MiniGameView;

    protected override GameObject GetUICamera()
    {
        return UICamera;
    }

    public override void UIOn()
    {
        if (TopParent != null)
            TopParent.SetActive(true);
        if (_MiniGameView != null)
        {
            _MiniGameView.gameObject.SetActive(true);
            // Points are refreshed on every opening, and again whenever UpdateViewList is called.
            _MiniGameView.MiniGamePointUpdate();
        }
        IsViewing = true;
        SetCameraActive(true);
    }

    public override void UIOff()
    {
        base.UIOff();
        if (_MiniGameView != null)
            _MiniGameView.gameObject.SetActive(false);
        if (TopParent != null)
            TopParent.SetActive(false);
        IsViewing = false;
        SetCameraActive(false);
    }

    public override void UpdateViewList()
    {
        if (_MiniGameView != null)
            _MiniGameView.MiniGamePointUpdate();
    }
}
