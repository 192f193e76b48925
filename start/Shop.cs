// The start's part for the shop jobs (builders, the Booboo shop, the cash shop, the item shop): the builder models
// the builder shop shows (no art: blank objects), the cash shop's, Booboo's and item shop's row info buttons, and the Booboo
// row's sold-out cover, which the player taps once the day's purchases are used up, and the hero summon results'
// close buttons, shown when their stone's effect ends (ResultEffect).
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
            // The cash shop's info buttons, beside each row's buy button: a shield row's sends
            // OnItemInfoWindow, a stage key row's OnStageKeyInfoWindow, a gacha box row's OnItemInfoWindow_GachaBox.
            CashShopViewController shop = Object.FindObjectOfType<CashShopViewController>();
            string[] infos = { "OnItemInfoWindow", "OnStageKeyInfoWindow", "OnItemInfoWindow_GachaBox" };
            GameObject[] kinds = { shop.Cash_ShieldListItemPrefab, shop.Cash_StageKeyListItemPrefab, shop.Cash_GachaListItemPrefab };
            for (int i = 0; i < kinds.Length; i++)
            {
                ZenShopBtnView row = kinds[i].GetComponent<ZenShopBtnView>();
                row.InfoBtnMsg.functionName = infos[i];
                row.InfoBtnMsg.transform.parent = row.Msg.transform.parent;
            }
            // The shop's one-hero summon results (its panel, made when the shop first opens, comes from
            // a template kept across towns): their stone's effect ends (ResultEffect, on the stone
            // prefabs) and their close button sends CloseGetGoodsWindow to this town's shop, which
            // closes them and shows its hero rows.
            MenuCashShop panel = ((GameObject)Resources.Load("Prefab/Panel/MenuCashShop")).GetComponent<MenuCashShop>();
            foreach (GetActionResultView result in new[] { panel.GetNormalItem_1, panel.GetSpecialItem_1 })
                ButtonMessage(result.Btn_Close.gameObject, shop, "CloseGetGoodsWindow");
        }

        // A hero result window's stone effect, which the engine plays each time the stone shows: with
        // its window, or at each opening of a window kept open ("one more" hides the stone,
        // OneMoreBuyClose, and the next opening shows it again, IEnumerator_Open). Its end event sends
        // EndEffect to the window (GetActionResultView), which shows the window's close button.
        public sealed class ResultEffect : MonoBehaviour
        {
            private const float Seconds = 1f; // the stone's clip

            private void OnEnable()
            {
                StartCoroutine(End());
            }

            private System.Collections.IEnumerator End()
            {
                yield return new WaitForSeconds(Seconds);
                GetComponentInParent<GetActionResultView>().EndEffect();
            }
        }

        // The Booboo row's cover over its buy button, shown when no purchase is left: tapping it
        // tells the player so. The row's info button stands beside its buy button, where
        // OpenBoobooItemInfo finds the row.
        private static void ShopBooboo(GameObject root)
        {
            BoobooShopBtnView row = root.GetComponent<BoobooShopView>().Obj_BoobooShopItemList.GetComponent<BoobooShopBtnView>();
            UIButtonMessage cover = row.Obj_NoRemainCount.AddComponent<UIButtonMessage>();
            cover.target = root;
            cover.functionName = "OpenItemBuyNotAllowedNotice";
            row.BtnMessage_BoobooItemInfo.transform.parent = row.transform.Find("Buttons");
        }

        // The item shop row's info button, beside its buy button, opens the item's info window.
        private static void ShopWholeSale(GameObject root)
        {
            ShopItemBtnView row = root.GetComponent<MenuWholeSaleShop>().ItemShopPrefab.GetComponent<ShopItemBtnView>();
            row.Msg_ItemIndeMessageBtn.functionName = "OpenItemInfoWindow";
            row.Msg_ItemIndeMessageBtn.transform.parent = row.MessageBtn.transform.parent;
        }
    }
}
