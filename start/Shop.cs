// The start's part for the shop and quest jobs: the shop views of the town and its buttons to
// them, the list rows these views build per table row, the fixed slots the code reads by index,
// and the prefabs of their result views.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Start
{
    public static partial class Program
    {
        // The shop views, whose controllers are named otherwise: the view type and its controller.
        private static readonly string[] ShopViews = { "Shop=CashShopViewController", "BT_WHOLESALE_SHOP=ItemShopViewController", "BoobooShop=BoobooShopController" };

        // References whose code gets several components of the object, each unconditionally (the
        // town's notice box and its two tweens).
        private static readonly string[] Held = { "TownMaster.WarnningMessageBox=TweenAlpha,TweenPosition" };

        // The list rows the shop, package and quest views instantiate, one per table row (prefabs the
        // inspector held): "view.field", the row's script, the path of the button the player taps
        // below the row (the handlers take the row as its parent's parent, or its parent), whose
        // field on the script holds it when it has one, and the view's handler the button sends.
        private static readonly string[][] Rows =
        {
            new[] { "CashShopViewController.Cash_CashListItemPrefab", "ZenShopBtnView", "Buttons/Msg", "BuyCash" },
            new[] { "CashShopViewController.Cash_ResourceListItemPrefab", "ZenShopBtnView", "Buttons/Msg", "BuyResource" },
            new[] { "CashShopViewController.Cash_JewelListItemPrefab", "ZenShopBtnView", "Buttons/Msg", "BuyJewel" },
            new[] { "CashShopViewController.Cash_HeroListItemPrefab", "ZenShopBtnView", "Buttons/Msg", "BuyHero" },
            new[] { "CashShopViewController.Cash_GachaListItemPrefab", "ZenShopBtnView", "Buttons/Msg", "BuyGachaBox" },
            new[] { "MenuWholeSaleShop.ItemShopPrefab", "ShopItemBtnView", "Buttons/MessageBtn", "InvokeBuyItem" },
            new[] { "BoobooShopView.Obj_BoobooShopItemList", "BoobooShopBtnView", "Buttons/Btn_Buy", "OpenBuyAcceptWindow" },
            new[] { "QuestViewController.QuestListItemPrefab", "QuestListItemView", "Msg_GetReward", "GetReward" },
            new[] { "QuestViewController.MissionListItemPrefab", "ChallengeListView", "Challenge_Btn_GetReward", "GetRewardMission" },
            new[] { "QuestViewController.ChallengeListItemPrefab", "ChallengeListView", "Challenge_Btn_GetReward", "GetChallengeReward" },
            new[] { "EventMenuView.Obj_EventListItem", "EventListItemView", "Msg_Click", "OpenBiginner" },
        };

        // The lists of a view's fixed slots ("view.field*count"), which the code reads by index.
        private static readonly string[] FixedSlots =
        {
            "QuestListItemView.Quest_Reward_Image*3", "QuestListItemView.Quest_Reward_Count*3",
            "QuestViewController.Quest_Info_Reward_Image*3", "QuestViewController.Quest_Info_Reward_Count*3",
            "QuestViewController.Quest_Reward_Reward_Image*3", "QuestViewController.Quest_Reward_Reward_Count*3",
            "BoobooShopView.TweenColor_GetGiftBox1*2", "BoobooShopView.TweenColor_GetGiftBox2*2",
        };

        private static bool FixedSlot(FieldInfo f, object target, Component owner)
        {
            string slots = FixedSlots.FirstOrDefault(x => x.StartsWith(f.DeclaringType.Name + "." + f.Name + "*"));
            if (slots == null)
                return false;
            int count = int.Parse(slots.Split('*')[1]);
            Type slotType = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType.GetGenericArguments()[0];
            System.Collections.IList items = f.FieldType.IsArray ? Array.CreateInstance(slotType, count) : (System.Collections.IList)Activator.CreateInstance(f.FieldType);
            for (int i = 0; i < count; i++)
            {
                GameObject slot = new GameObject(f.Name + i);
                slot.transform.parent = owner.transform;
                if (f.FieldType.IsArray)
                    items[i] = slot.AddComponent(slotType);
                else
                    items.Add(slot.AddComponent(slotType));
            }
            f.SetValue(target, items);
            return true;
        }

        private static void Row(FieldInfo f, GameObject row, System.Collections.Generic.List<Component> added)
        {
            string[] spec = Rows.FirstOrDefault(r => r[0] == f.DeclaringType.Name + "." + f.Name);
            if (spec == null)
                return;
            Component script = Make(row, typeof(ReaL.Protocol).Assembly.GetType(spec[1]));
            Transform parent = row.transform;
            foreach (string name in spec[2].Split('/'))
            {
                GameObject part = new GameObject(name);
                part.transform.parent = parent;
                parent = part.transform;
            }
            UIButtonMessage message = parent.gameObject.AddComponent<UIButtonMessage>();
            message.functionName = spec[3];
            FieldInfo field = script.GetType().GetField(parent.name);
            if (field != null)
                field.SetValue(script, field.FieldType == typeof(UIButtonMessage) ? message : parent.gameObject.AddComponent(field.FieldType));
            added.Add(script);
        }

        private static void ShopScene()
        {
            // The town's buttons to the shops, the packages and the quests (the item shop's is its building menu's): the view they open, sent to InvokeOpenView.
            foreach (TownMainViewController.ViewType view in new[] { TownMainViewController.ViewType.Shop, TownMainViewController.ViewType.BT_WHOLESALE_SHOP, TownMainViewController.ViewType.EventMenu, TownMainViewController.ViewType.Quest })
            {
                GameObject button = new GameObject("Btn_" + view);
                button.AddComponent<ChangeViewParameter>().ViewType = view;
                UIButtonMessage message = button.AddComponent<UIButtonMessage>();
                message.target = Object.FindObjectOfType<TownMainViewController>().gameObject;
                message.functionName = "InvokeOpenView";
            }
        }

        private static void RegisterShop()
        {
            // The hero stone of the hero shop's result view (GetActionResultView.FirstLoading).
            Prefab("Prefab/Effect/HeroStone_normal", typeof(HeroStone));
            Prefab("Prefab/Effect/HeroStone_special", typeof(HeroStone));
        }
    }
}
