using UnityEngine;

/// <summary>
/// A text tooltip shown at a screen point (the touch) and hidden again on release. Anchor.Bottom
/// puts the tooltip above the point, Anchor.Top below it, fOffset pixels away. Hidden means the
/// background's alpha is 0.
/// </summary>
public class BattleTooltipController : MonoBehaviour
{
    public enum Anchor
    {
        Top,
        Bottom,
    }

    public UIWidget background;
    public UILabel Label_Tooltip;

    static BattleTooltipController mInstance;

    protected virtual void Awake()
    {
        mInstance = this;
        Hide();
    }

    public void Start()
    {
        Hide();
    }

    public static void ShowTooltip(string szText, Vector3 kScreenPos, Anchor eAnchor, float fOffset)
    {
        if (mInstance != null)
            mInstance.Show(szText, kScreenPos, eAnchor, fOffset);
    }

    public static void HideTooltip()
    {
        if (mInstance != null)
            mInstance.Hide();
    }

    protected void Show(string szText, Vector3 kScreenPos, Anchor eAnchor, float fOffset)
    {
        if (Label_Tooltip != null)
        {
            Label_Tooltip.text = szText;
            Label_Tooltip.alpha = 1.0f;
        }
        if (background != null)
            background.alpha = 1.0f;

        Camera kCamera = UICamera.mainCamera;
        if (kCamera != null)
        {
            Vector3 kWorld = kCamera.ScreenToWorldPoint(new Vector3(kScreenPos.x, kScreenPos.y, 0.0f));
            transform.position = new Vector3(kWorld.x, kWorld.y, transform.position.z);
        }

        Vector3 kLocal = transform.localPosition;
        kLocal.y += (eAnchor == Anchor.Bottom) ? fOffset : -fOffset;
        transform.localPosition = kLocal;
    }

    protected void Hide()
    {
        if (background != null)
            background.alpha = 0.0f;
        if (Label_Tooltip != null)
            Label_Tooltip.alpha = 0.0f;
    }
}
