/*
 * Opening shows the panel and registers CloseUI, so the back button hides it again.
 */
using UnityEngine;

public class GoBuildShopView : MonoBehaviour
{
    public void OpenUI()
    {
        gameObject.SetActive(true);
        BackButtonManager.Instance.AddBackMessage(gameObject, "CloseUI", null);
    }
    public void CloseUI()
    {
        gameObject.SetActive(false);
    }
}
