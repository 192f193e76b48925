/*
 * Holds the shop's camera and root object and adds no behaviour of its own.
 */
using UnityEngine;


public class ZenShopViewController : GameViewController {
    
    public UICamera ShopMainCamera;    

    public GameObject TopParent;
}
