// The start's part for the hero jobs (teams, growth, keepers, altar, memory book, hall of heroes,
// gems): the hero lobby's stage that the town scene held (its camera, the three slots with their
// hero, arrow and stamina colliders on the TownHero layer, which a "tap X Y" hits), the list rows
// the hero views instantiate, the growth result window's close button (shown when its effect ends), and the hero
// prefabs the lobby and the hero views show.
using UnityEngine;

namespace Start
{
    public static partial class Program
    {
        // The lobby stage, away from the town: its camera looks along z at the three slots, 10 units
        // off. A slot's screen point (1280x720): the leader (640, 360), supporter 1 (328, 360),
        // supporter 2 (952, 360); a slot's stamina recover button sits below it, at y 173.
        private static readonly Vector3 LobbyStage = new Vector3(0f, -1000f, 0f);

        private static void HeroTown()
        {
            // The stamina window is shut until a tired hero's button opens it (OpenUI).
            Object.FindObjectOfType<TownMaster>()._PopupViewController._StaminaRecoverWindowView.gameObject.SetActive(false);

            // The food heroes' rows of the strengthening and limit break views.
            MenuHeroManageView heroMenu = Object.FindObjectOfType<TownMaster>()._HeroManageViewController.TopParent.GetComponent<MenuHeroManageView>();
            HeroManageSelectView select = heroMenu._HeroManageSelectView;
            HeroRow(select._HeroManageGradeUpView.FoodHeroListItemPrefab);
            HeroRow(select._HeroManageLimitBreakView.FoodHeroListItemPrefab);
            // The limit break's five material slots; each slot's button (two levels below it) opens
            // the food list for that slot.
            HeroManageLimitBreakView limitBreak = select._HeroManageLimitBreakView;
            for (int i = 0; i < 5; i++)
            {
                SelectFoodHeroView slot = Child<SelectFoodHeroView>(limitBreak.SelectFoodHeroListParent.gameObject, "FoodHeroSlot" + i);
                slot.ListNumber = i;
                UIButtonMessage open = Child<UIButtonMessage>(slot.gameObject, "Btn_SelectFoodHero");
                InFrame(open.transform, slot.gameObject);
                open.target = limitBreak.gameObject;
                open.functionName = "OpenFoodHeroList";
                limitBreak.List_SelectFoodHeroList.Add(slot);
            }

            // The gem screens' slot buttons (setting a gem, unlocking the slot) carry their slot.
            GemBuildingSettingPanelView buildingGems = Object.FindObjectOfType<GemSettingViewController>()._GemBuildingSettingPanelView;
            foreach (GemSettingSlotView slots in new GemSettingSlotView[] { select._HeroManageGemSettingView._HeroManageGemSlotView, buildingGems._GemSettingSlotView })
            {
                UIImageButton[] set = { slots.Btn_Slot1_GemSetting, slots.Btn_Slot2_GemSetting, slots.Btn_Slot3_GemSetting };
                for (int i = 0; i < 3; i++)
                    set[i].gameObject.AddComponent<ButtonObjectController>().BtnIndex = i;
            }
            // The gem combining board's mix button sends its click to the board.
            GemMixBoardView mix = Object.FindObjectOfType<GemMixBoardView>();
            ButtonMessage(mix.Btn_Mix.gameObject, mix, "OnClickMix");

            // The growth result window shows the hero on the stone the menu holds.
            GetActionResultView result = heroMenu._GetActionResultView;
            result.heroStone = Child<HeroStone>(result.gameObject, "Obj_HeroStone");
            result.Obj_HeroStone = result.heroStone.gameObject;
            // Its stone's effect ends (ResultEffect) and its close button closes it, as its back key does.
            result.Obj_HeroStone.AddComponent<ResultEffect>();
            ButtonMessage(result.Btn_Close.gameObject, result, "Close");

            HeroLobbyViewController lobby = Object.FindObjectOfType<TownMaster>().HeroLobby;
            GameObject camera = new GameObject("Camera_Lobby");
            camera.transform.position = LobbyStage + new Vector3(0f, 0f, -10f);
            lobby.Camera_Lobby = camera.AddComponent<Camera>();
            lobby.gameObject.layer = LayerMask.NameToLayer("TownHero");
            Transform[] parents = { lobby.Parent_Leader, lobby.Parent_Supporter_1, lobby.Parent_Supporter_2 };
            BoxCollider[][] colliders =
            {
                new[] { lobby.Collider_Leader, lobby.Collider_ArrowLeader },
                new[] { lobby.Collider_Suppoter1, lobby.Collider_ArrowSuppoter1 },
                new[] { lobby.Collider_Suppoter2, lobby.Collider_ArrowSuppoter2 },
            };
            BoxCollider[] recover = { lobby.Collider_RecoverStamina_1, lobby.Collider_RecoverStamina_2, lobby.Collider_RecoverStamina_3 };
            GameObject[] recoverButtons = { lobby.Obj_LeaderRecoverBtn, lobby.Obj_Supporter1RecoverBtn, lobby.Obj_Supporter2RecoverBtn };
            float[] x = { 0f, -5f, 5f };
            for (int i = 0; i < 3; i++)
            {
                Vector3 slot = LobbyStage + new Vector3(x[i], 0f, 0f);
                parents[i].position = slot;
                foreach (BoxCollider c in colliders[i])
                {
                    c.transform.position = slot;
                    c.size = new Vector3(3f, 4f, 2f);
                    c.gameObject.layer = lobby.gameObject.layer;
                }
                // The recover button's collider is on the button the lobby shows while the hero recovers.
                recover[i].transform.parent = recoverButtons[i].transform;
                recover[i].transform.position = slot + new Vector3(0f, -3f, 0f);
                recover[i].size = new Vector3(3f, 1f, 2f);
                recover[i].gameObject.layer = lobby.gameObject.layer;
            }
        }

        // A hero list's row (HallOfHeroListItemView): its button sends SelectHero to the view, which
        // finds the row two levels above the button.
        private static void HeroRow(GameObject prefab)
        {
            HallOfHeroListItemView row = Holding<HallOfHeroListItemView>(prefab);
            row.Msg_SelectHero.functionName = "SelectHero";
            InFrame(row.Msg_SelectHero.transform, row.gameObject);
        }

        private static void RegisterHero()
        {
            // The account's other heroes and the cash shop's class-3 summon (WD_Hero HeroResource:
            // Prefab/Hero/<name>), shown in the lobby, the hero views and the summon results.
            foreach (string hero in new[] { "Hero1003", "Hero1004", "Hero1005", "Hero1006" })
                Loaded("Prefab/Hero/" + hero, null, typeof(HeroUnit), typeof(Animation));
            // The altar (WD_Building BuildingResource: Prefab/Building/<type>/<name>), whose statue shows
            // the hero placed on it.
            Loaded("Prefab/Building/Statue/Altar", null, typeof(StatueBuilding));
            // The gem workshop (WD_Building 121), where gems are combined.
            Loaded("Prefab/Building/Product/GemWorkshop", null, typeof(ProductionBuilding));
        }
    }
}
