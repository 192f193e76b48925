// The start's part for the shop jobs (builders, the Booboo shop): the builder models the builder
// shop shows (no art: blank objects), and the Booboo row's sold-out cover, which the player taps
// once the day's purchases are used up.
using UnityEngine;

namespace Start
{
    public static partial class Program
    {
        // The builder shop's models, which the scene held (its Awake loads them only when unset).
        private static void ShopTown()
        {
            BuilderShopView builders = Object.FindObjectOfType<TownMaster>()._BuilderShopView;
            builders.Obj_BuilderDodo = Template(builders.gameObject, "Builder_Dodo");
            builders.Obj_BuilderRere = Template(builders.gameObject, "Builder_Rere");
            builders.Obj_BuilderMimi = Template(builders.gameObject, "Builder_Mimi");
            builders.Obj_BuilderFafa = Template(builders.gameObject, "Builder_Fafa");
        }

        // The Booboo row's cover over its buy button, shown when no purchase is left: tapping it
        // tells the player so.
        private static void ShopBooboo(GameObject root)
        {
            BoobooShopBtnView row = root.GetComponent<BoobooShopView>().Obj_BoobooShopItemList.GetComponent<BoobooShopBtnView>();
            UIButtonMessage cover = row.Obj_NoRemainCount.AddComponent<UIButtonMessage>();
            cover.target = root;
            cover.functionName = "OpenItemBuyNotAllowedNotice";
        }
    }
}
