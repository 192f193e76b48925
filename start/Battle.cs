// The start's part for the battle job: the prefab content the PvE stage battle loads (the world map
// of the battle menu, the stage terrain). The stage files the player ships in its resources are read
// from PatchServer/Resources (Boot).
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

namespace Start
{
    public static partial class Program
    {
        // A melee unit: its model's animation, its attack the clip of its base skill (hit times in
        // GameData/HitTimes), no bullet in any of its skills, no effect art.
        private static void Attack(GameObject unit)
        {
            DefaultUnit kUnit = unit.GetComponent<DefaultUnit>();
            kUnit.AnimationParent.AddComponent<Animation>();
            foreach (Skill skill in new[] { kUnit.BaseSkill, kUnit.BaseSkill2, kUnit.Skill01, kUnit.Skill02, kUnit.Skill03 })
            {
                UnityEngine.Object.DestroyImmediate(skill.Bullet);
                skill.Bullet = null;
            }
            NoEffects(kUnit, 0);
            // A hero with no defence skill has no defence skill prefab.
            HeroUnit hero = kUnit as HeroUnit;
            if (hero != null)
                foreach (HeroDefenceSkillSlot slot in new[] { hero.DefenceSkill01, hero.DefenceSkill02 })
                {
                    UnityEngine.Object.DestroyImmediate(slot.Prefab.gameObject);
                    slot.Prefab = null;
                }
            kUnit.BaseSkill.Clip = new AnimationClip { name = "Attack", length = 1f };
        }

        // The effects (art) of an object are missing: no effect prefab in its effect infos.
        private static void NoEffects(object holder, int depth)
        {
            foreach (System.Reflection.FieldInfo f in holder.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public))
            {
                object value = f.GetValue(holder);
                EffectInfo effect = value as EffectInfo;
                if (effect != null)
                {
                    UnityEngine.Object.DestroyImmediate(effect.Prefab);
                    UnityEngine.Object.DestroyImmediate(effect.Prefab_Target);
                    effect.Prefab = effect.Prefab_Target = null;
                }
                else if (value != null && depth < 2 && f.FieldType.IsClass && f.FieldType.IsDefined(typeof(SerializableAttribute), false) && f.FieldType.Assembly == typeof(ReaL.Protocol).Assembly)
                    NoEffects(value, depth + 1);
            }
        }

        // The object holds these components as the scene's did (the ones it lacks are added).
        private static void Has(GameObject go, params Type[] types)
        {
            foreach (Type type in types)
                if (go.GetComponent(type) == null || go.GetComponent(type).GetType() != type)
                    Add(t => go, new[] { type });
        }

        // A child object holding a component (and the game's references it has, wired as a scene would).
        private static T Child<T>(GameObject parent, string name) where T : Component
        {
            GameObject go = new GameObject(name);
            go.transform.parent = parent.transform;
            Add(t => go, new[] { typeof(T) });
            return go.GetComponent<T>();
        }

        // Fills an empty list or array of components (or objects) of the holder with count children.
        private static void Slots(MonoBehaviour holder, string field, int count)
        {
            System.Reflection.FieldInfo f = holder.GetType().GetField(field);
            Type item = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType.GetGenericArguments()[0];
            IList list = f.FieldType.IsArray ? Array.CreateInstance(item, count) : (IList)f.GetValue(holder);
            for (int i = 0; i < count; i++)
            {
                GameObject go = new GameObject(field + i);
                go.transform.parent = holder.transform;
                object slot = item == typeof(GameObject) ? (object)go : go.AddComponent(item);
                if (f.FieldType.IsArray)
                    list[i] = slot;
                else
                    list.Add(slot);
            }
            f.SetValue(holder, list);
        }

        // The terrain: the map's grid (the Pathfinder's 80 x 80 tiles), the ground a touch hits and
        // the ground where an attacker's units may be placed (the Water layer's, which the PvP and
        // attack tutorial placements look for under a unit).
        private static void Field(GameObject root)
        {
            TileLayerHelper map = root.GetComponent<TileLayerHelper>();
            Pathfinder grid = root.GetComponent<Pathfinder>();
            map.Width = grid.MapWidth;
            map.Height = grid.MapHeight;
            map.TileSize = grid.Tilesize;
            Grounds(root.transform, grid, "Field", "Water");
        }

        // A ground over the whole map on each layer, under the parent.
        private static void Grounds(Transform parent, Pathfinder grid, params string[] layers)
        {
            foreach (string layer in layers)
            {
                GameObject ground = new GameObject(layer) { layer = LayerMask.NameToLayer(layer) };
                ground.transform.parent = parent;
                ground.AddComponent<BoxCollider>().size = new Vector3(grid.MapWidth * grid.Tilesize, 0f, grid.MapHeight * grid.Tilesize);
            }
        }

        // The HP bars the object manager's prefab hands to battle units and buildings; the PvP
        // terrain's ground (the PvP and the attack tutorial's battles are on it).
        private static void ObjectManagerContent(GameObject root)
        {
            Field(root.GetComponentInChildren<TileLayerHelper>(true).gameObject);
            ObjectManager manager = root.GetComponent<ObjectManager>();
            foreach (GameObject bar in new[] { manager.Prefab_HPBar_Building, manager.Prefab_HPBar_Soldier })
                Add(t => bar, new[] { typeof(HPBarController) });
        }

        // The battle scene's objects that its arrays index (a skill-area mark and a skill indicator
        // per hero slot), the soldier button its soldier list is made of (a tap selects the
        // soldier to place) and the buttons of its views (the replay's, the placement's, the battle's,
        // the soldier warning's and the result's).
        private static void BattleScene()
        {
            // The scene's camera is the battle field's camera, looking down on the middle of the map.
            Camera.main.transform.position = new Vector3(0f, 30f, -30f);
            Camera.main.transform.rotation = Quaternion.Euler(45f, 0f, 0f);
            Add(t => Camera.main.gameObject, new[] { typeof(LandCamera) });
            NewBattleUI_InBattle inBattle = UnityEngine.Object.FindObjectOfType<NewBattleUI_InBattle>();
            Slots(inBattle, "Prefab_MarkSkillAreas", 3);
            Slots(inBattle, "Prefab_HeroSkillIndicators", 3);

            NewBattleUI_BattleSetting setting = UnityEngine.Object.FindObjectOfType<NewBattleUI_BattleSetting>();
            GameObject item = setting.Prefab_SoldierListItem;
            Has(item, typeof(BoxCollider), typeof(UICheckbox2), typeof(BattleSoldierButtonController), typeof(ButtonObjectController), typeof(BtnSoundView), typeof(UIButton), typeof(UIButtonMessage));
            UIButton button = item.GetComponent<UIButton>();
            button.tweenTarget = new GameObject("Background");
            button.tweenTarget.transform.parent = item.transform;
            button.tweenTarget.AddComponent<UISlicedSprite>();
            item.GetComponent<UIButtonMessage>().functionName = "OnSelectSoldier";
            // The hero buttons of the team panel are soldier buttons too (a tap selects the hero to
            // place); a selected button's mark.
            foreach (GameObject hero in new[] { setting.View_BattleTeam.LeaderItem, setting.View_BattleTeam.PartnerItem_1, setting.View_BattleTeam.PartnerItem_2 })
            {
                Has(hero, typeof(BoxCollider), typeof(UICheckbox2), typeof(BattleSoldierButtonController), typeof(ButtonObjectController), typeof(UIButtonMessage));
                UIButtonMessage tap = hero.GetComponent<UIButtonMessage>();
                tap.target = setting.View_BattleTeam.gameObject;
                tap.functionName = "OnClickHero";
            }
            Has(inBattle.SelectedSprite, typeof(UISprite));
            // The plunder panel's gold, mana and soul icons pulse with their scale tween at each gain.
            PvPGainResourceController gain = UnityEngine.Object.FindObjectOfType<NewBattleUI_Plunder>().Ctrl_PvPGain;
            foreach (GameObject icon in new[] { gain.Obj_GoldEffect, gain.Obj_CrystalEffect, gain.Obj_SoulEffect })
                Has(icon, typeof(TweenScale));
            // The rented hero's cell is a button, unchecked until a tap checks it and summons the hero.
            Has(inBattle.Check_RentHeroInfo.gameObject, typeof(RentHeroListItem), typeof(UIButton), typeof(UIButtonOffset), typeof(UIButtonSound), typeof(UIButtonMessage));
            inBattle.Check_RentHeroInfo.startsChecked = false;
            UIButtonMessage rent = inBattle.Check_RentHeroInfo.GetComponent<UIButtonMessage>();
            rent.target = inBattle.gameObject;
            rent.functionName = "OnClickRentHero";
            // The result's stage key popup and the hero death pop-up start closed.
            UnityEngine.Object.FindObjectOfType<NewBattleUI_Result>()._StageKeyBuyView.gameObject.SetActive(false);
            inBattle.Ctrl_HeroDeathEffect.gameObject.SetActive(false);
            // The pop-up's tween: at its end the pop-up shows the next one queued, or hides.
            TweenAlpha popup = inBattle.Ctrl_HeroDeathEffect.gameObject.AddComponent<TweenAlpha>();
            popup.eventReceiver = inBattle.Ctrl_HeroDeathEffect.gameObject;
            popup.callWhenFinished = "OnCompleteTweenAlpha";
            // The soldier list scrolls with its own camera.
            Has(setting.Draggable_SoldierList.gameObject, typeof(Camera), typeof(UICamera));
            // The replay's replay-again button, which its end shows, and its stop button, shown while
            // it plays, send their clicks to the replay view.
            BattleReplayUIViewController replay = UnityEngine.Object.FindObjectOfType<NewBattleMaster>().Inst_Replay;
            ButtonMessage(replay.Btn_ReplayAgain, replay, "OnClickReplayAgain");
            ButtonMessage(replay.Btn_StopReplay, replay, "OnClickBtnStopReplay");
            // The placement's start and undo buttons, the battle's exit and speed buttons, the soldier
            // warning's OK and cancel, and the result's way on (to town, the world map, the stage again,
            // the enemy's town, the guild war) send their clicks to their views.
            ButtonMessage(setting.Btn_BattleStart.gameObject, setting, "OnClickBattleStart");
            ButtonMessage(setting.Btn_UndoPlacement.gameObject, setting, "OnClickUndoPlacement");
            NewBattleUI_Base battle = UnityEngine.Object.FindObjectOfType<NewBattleUI_Base>();
            ButtonMessage(battle.Btn_Exit.gameObject, battle, "OnClickBtnExit");
            ButtonMessage(battle.Btn_Speed.gameObject, battle, "OnClickBtnSpeed");
            NewBattleUI_SoldierWarnningMsg warning = UnityEngine.Object.FindObjectOfType<NewBattleUI_SoldierWarnningMsg>();
            ButtonMessage(warning.Btn_OK, warning, "OnClickBtnOK");
            ButtonMessage(warning.Btn_Cancel, warning, "OnClickBtnCancel");
            NewBattleUI_Result result = UnityEngine.Object.FindObjectOfType<NewBattleUI_Result>();
            ButtonMessage(result.Btn_GoToTown, result, "OnClickGoToTown");
            ButtonMessage(result.Btn_GoToWorldmap, result, "OnClickGoToWorldmap");
            ButtonMessage(result.Btn_PlayAgain, result, "OnClickPlayAgain");
            ButtonMessage(result.Btn_VisitEnemy, result, "OnClickVisitEnemy");
            ButtonMessage(result.Btn_GoToGuildWar, result, "OnClickGoToGuildWar");
        }

        // The battle's emoticon popup (NewBattleMaster instantiates it), shut until opened: its open
        // buttons (the attacker's, the defender's), its close button, tabs and block checkbox send
        // their clicks to its view; its grids hold a tab per emoticon row (WD_Emoticon EmoticonBase;
        // the talk grid the Type_Text rows), each sending its emoticon; both sides' bubbles start hidden.
        private static void BattleEmoticon(GameObject root)
        {
            BattleEmoticonUIViewController emoticon = root.GetComponent<BattleEmoticonUIViewController>();
            GameObject popup = emoticon.Popup_SelectEmoticon;
            ButtonMessage(emoticon.Btn_OpenEmoticonAttacker, emoticon, "OnClickOpenEmoticon");
            ButtonMessage(emoticon.Btn_OpenEmoticonDefender, emoticon, "OnClickOpenEmoticon");
            foreach (string[] tap in new[] { new[] { "Btn_ClosePopup", "OnClickClosePopup" }, new[] { "Tab_Sprite", "OnChangeEmoticon_Sprite" },
                new[] { "Tab_Talk", "OnChangeEmoticon_Text" }, new[] { "Check_BlockMessage", "OnClickBtnBlockMessage" } })
            {
                GameObject go = new GameObject(tap[0]);
                go.transform.parent = popup.transform;
                if (tap[0] == "Check_BlockMessage")
                    go.AddComponent<UICheckbox>().startsChecked = false;
                ButtonMessage(go, emoticon, tap[1]);
            }
            foreach (TBL.WD_Emoticon.EmoticonBase.Values row in TBL.WD_Emoticon.EmoticonBase.list)
            {
                EmoticonTabInfo tab = Child<EmoticonTabInfo>(row.Type == "Type_Text" ? emoticon.Grid_Talk : emoticon.Grid_Sprite, "Emoticon_" + row.EmoticonIndex);
                tab.EmoticonIndex = row.EmoticonIndex;
                ButtonMessage(tab.gameObject, emoticon, "OnClickSendEmoticon");
            }
            emoticon.Grid_Sprite.transform.parent = emoticon.Grid_Talk.transform.parent = popup.transform;
            popup.SetActive(false);
            emoticon.View_Attacker.Hide();
            emoticon.View_Defender.Hide();
        }

        // The town scene's battle views: the battle log (the message box: each tab's window holds
        // its list in a draggable panel, and the row a battle makes, whose buttons
        // send their messages to the view, and its detail window's lists) and the named target attack's window (its typed name).
        private static void BattleTown()
        {
            MessageBoxViewController box = UnityEngine.Object.FindObjectOfType<MessageBoxViewController>();
            foreach (UIGrid grid in new[] { box.BattleMsgListGrid, box.BattleMsg_Defence_ListGrid })
            {
                UIDraggablePanel panel = Child<UIDraggablePanel>(grid == box.BattleMsgListGrid ? box.BattleMsgWindow : box.BattleMsg_Defence_Window, "Panel");
                grid.transform.parent = panel.transform;
            }
            BattleMsgListItemView row = Holding<BattleMsgListItemView>(box.BattleMsgListItemPrefab);
            foreach (UIImageButton button in new[] { row.LogBtn, row.ReplayBtn, row.RevengeBtn, row.VisitTownBtn })
                button.GetComponent<UIButtonMessage>().functionName = button == row.LogBtn ? "LookLog"
                    : button == row.ReplayBtn ? "LookReplay" : button == row.RevengeBtn ? "RequestRevenge" : "RequestVisitTown";
            // The detail window's lists (LookLog): the items it instantiates for the battle's soldiers, heroes, rented hero and items.
            BattleDetailLogWindowView detail = box._BattleDetailLogWindowView;
            Holding<BattleDetailSoldierListItemView>(detail.EnterSoldierPrefab);
            Holding<BattleDetailHeroListItemView>(detail.EnterHeroListPrefab);
            Holding<BattleDetailHeroListItemView>(detail.RentEnterHeroListPrefab);
            Holding<BattleDetailItemListItemView>(detail.EnterItemListPrefab);

            TargetAttackViewController target = UnityEngine.Object.FindObjectOfType<TargetAttackViewController>();
            TargetAttackView attack = Child<TargetAttackView>(target.TopParent, "TargetAttackView");
            attack.UIInput_UserNameSearch.label = attack.UIInput_UserNameSearch.label ?? Child<UILabel>(attack.UIInput_UserNameSearch.gameObject, "Label");
        }

        private static void RegisterBattle()
        {
            // The account's hero and soldier (WD_Hero HeroResource, WD_Soldier SoldierResource: Prefab/<path>/<name>).
            // Their attack is the clip of their base skill (hit times in GameData/HitTimes).
            Loaded("Prefab/Hero/Hero1001", Attack, typeof(HeroUnit), typeof(Animation));
            Loaded("Prefab/Soldier/Soldier101", Attack, typeof(SoldierUnit));

            // The stage's arrow tower (WD_Building BuildingResource: Prefab/Building/Defence/ArrowTower):
            // its attack clip (hit times in GameData/HitTimes) shoots an arrow, no effect art.
            Loaded("Prefab/Building/Defence/ArrowTower", root =>
            {
                DefenceBuilding tower = root.GetComponent<DefenceBuilding>();
                NoEffects(tower, 0);
                tower.BaseSkill.Clip = new AnimationClip { name = "Attack", length = 1f };
                UnityEngine.Object.DestroyImmediate(tower.BaseSkill.Bullet);
                tower.BaseSkill.Bullet = new GameObject("Arrow");
                tower.BaseSkill.Bullet.AddComponent<ArrowBullet>();
            }, typeof(DefenceBuilding));

            // The battle scene's hero panels and the stage terrain (WD_Stage Prefab_Name: Prefab/<name>).
            Loaded("Prefab/GUI/Battle/AttackerHeroItem", null, typeof(HeroController));
            Loaded("Prefab/GUI/Battle/AttackerHeroItem2", null, typeof(HeroController));
            Loaded("Prefab/GUI/Battle/DefenderHeroItem", null, typeof(HeroController));
            Loaded("Prefab/Stage/Stage01", Field, typeof(TileLayerHelper));
            // The defender's crystal pickups (NewBattleMaster.MakeCrystalEnergy: world, building, hero): blank art.
            foreach (string crystal in new[] { "Prefab/Etc/CrystalEnergy1", "Prefab/Etc/CrystalEnergy2", "Prefab/Etc/CrystalEnergy3" })
                Loaded(crystal, null, typeof(CrystalEnergy));
            // Art the battle shows: blank.
            foreach (string art in new[] { "Prefab/Effect/New/E_Target_round_Magenta", "Prefab/Effect/New/E_Target_round_Blue" })
                PlayerLoopHost.RegisterPrefab(art, root => { });

            // The battle menu; its PvE menu (shut until opened) is the world map: a chapter per
            // stage theme (named by the theme's ETC row) with a stage button per stage of the
            // sheet, a road set per chapter, and the four chapter slots and three difficulty marks
            // its lists index.
            Prefab("Prefab/Panel/MenuSearch", root =>
            {
                MenuSearch menu = root.GetComponent<MenuSearch>();
                menu.PVEMenu.SetActive(false);
                Add(t => menu.PVEMenu, new[] { typeof(WorldMapUIViewController) });
                WorldMapUIViewController map = menu.PVEMenu.GetComponent<WorldMapUIViewController>();
                for (int slot = 0; slot < 4; slot++)
                {
                    // The chapter buttons (SelectChapter reads the slot from the button).
                    UISprite button = Child<UISprite>(map.gameObject, "Chapter_" + (slot + 1));
                    button.gameObject.AddComponent<ButtonObjectController>().BtnIndex = slot;
                    UIButtonMessage message = button.gameObject.AddComponent<UIButtonMessage>();
                    message.target = map.gameObject;
                    message.functionName = "SelectChapter";
                    map.List_StageEnter.Add(button);
                }
                // The stage's enter popup: its enter button sends its click to the popup.
                ButtonMessage(map.Popup_Enter.ImageBtn_EnterStage.gameObject, map.Popup_Enter, "OnClick_EnterStage");
                foreach (string list in new[] { "List_StageEnterDifficult", "List_StageEnterLock", "List_StageEnterClearStarObject", "List_StageEnterClearStarLabel" })
                    Slots(map, list, 4);
                Slots(map, "List_SelectDifficult", 3);
                Slots(map.ThemeReward, "Label_GuageStars", 3);
                // The chapter's three reward cards take the gauge's 12-star sections in turn and show
                // gold and crystals by the items' icons; the reward popup's OK claims the card that
                // opened it.
                map.ThemeReward.Reward_2.Index = 1;
                map.ThemeReward.Reward_3.Index = 2;
                map.ThemeReward.Spr_RewardSampleGold.spriteName = "IconGold00";
                map.ThemeReward.Spr_RewardSampleCrystal.spriteName = "IconCrystal00";
                map._ThemeRewardPopupView.ExeBtnMsg.functionName = "ReqThemeRewardItem";
                // The reward popup hides itself on its Start: it stands beside the menu, which is shown
                // at once, so that its Start runs then and not on its first opening.
                map._ThemeRewardPopupView.transform.parent = root.transform;
                map.ObjectsOfWorldDependent = new StageRoadView[(int)WD_Define.StageTheme.Theme_4];
                for (int theme = 1; theme <= (int)WD_Define.StageTheme.Theme_4; theme++)
                {
                    WorldUIView world = Child<WorldUIView>(map.WorldMap, "World_" + theme);
                    world.WorldNum = theme;
                    world.WorldStringIndex = 350000144 + theme;
                    map.List_Worlds.Add(world);
                    map.ObjectsOfWorldDependent[theme - 1] = Child<StageRoadView>(map.WorldMap, "Road_" + theme);
                    foreach (TBL.WD_Stage.Stage_Easy.Values stage in TBL.WD_Stage.Stage_Easy.list.Where(s => s.StageThema == theme))
                    {
                        StageUIView view = Child<StageUIView>(world.gameObject, "Stage_" + theme + "_" + stage.StageNumber);
                        view.WorldNum = theme;
                        view.StageNum = stage.StageNumber;
                        view.Btn_Stage.target = view.Btn_Stage.GetComponent<UISprite>();
                        world.List_Stages.Add(view);
                    }
                }
            }, typeof(MenuSearch));
        }
    }
}
