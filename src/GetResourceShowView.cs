/*
 * Holds a resource label and icon, and destroys itself in OnFinished.
 */
using UnityEngine;

public class GetResourceShowView : MonoBehaviour
{
    public UILabel Label_Resource;
    public UISprite Spr_ResourceIcon;

    public void OnFinished()
    {
        Destroy(gameObject);
    }
}
