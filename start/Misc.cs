// The start's part for the mini-game, tutorial and settings jobs: the town scene's content they use
// (the options tab's list rows, the mini-game hall and its games, the fishing spot and its menu; the hall's menu button is the town's,
// in RegisterScenes) and the tutorial's hearing of button presses.
using System;
using UnityEngine;

namespace Start
{
    public static partial class Program
    {
        private static void RegisterMisc()
        {
            // NGUI's button gate tells the playing tutorial of each press (in Unity NGUI and the game
            // are one assembly): the button it points at is a click on its indicator, unless the
            // indicator's own click hook (GetBtnMsgTarget) sits on that button and sends it; a press
            // while no button is singled out is another button.
            UIButtonMessage.OnTutorialPress = (button, pointed) =>
            {
                if (!GlobalData.Instance.IsTutorialPlaying)
                    return;
                if (!pointed)
                    MainTutorial.Instance.OnClickOtherButton(button);
                else if (MainTutorial.Instance.GetBtnMsgTarget() != button)
                    MainTutorial.Instance.OnClickIndicator(button);
            };
        }

        // The tutorial's nickname field: its label is the one MainTutorial.OnClickMakeNick reads. Each
        // indicator's glide (tween group 0) and bob (group 1) tweens, the 3D indicator's collider. The
        // town's and the battle's buttons are the ones the tutorial looks up in the scene
        // (ConfigureTownButtons, ConfigureBattleButtons), not the prefab's.
        private static void TutorialPrefab(GameObject root)
        {
            MainTutorial tutorial = root.GetComponent<MainTutorial>();
            tutorial.BtnList = new Tutorial.ButtonList();
            tutorial.BattleBtnList = new Tutorial.BattleButtonList();
            // The 3D indicator a tap on the field picks (a collider on the AlwaysTop layer).
            tutorial.Obj_3DIndicator.layer = LayerMask.NameToLayer("AlwaysTop");
            tutorial.Obj_3DIndicator.AddComponent<BoxCollider>();
            foreach (IndicatorFollower indicator in root.GetComponentsInChildren<IndicatorFollower>(true))
                for (int group = 0; group < 2; group++)
                    indicator.gameObject.AddComponent<TweenPosition>().tweenGroup = group;
            GameObject input = new GameObject("Input_MakeNick");
            input.transform.parent = root.transform;
            input.AddComponent<UIInput>().label = tutorial.Label_MakeNick;
        }

        private static void MiscTown()
        {
            // The options tab: its list rows (prefabs holding a button and the row's view), each
            // grid inside its list, and the state sprites with their atlas.
            GameOptionSetting options = UnityEngine.Object.FindObjectOfType<GameOptionSetting>();
            options.LanguageStateSprite.atlas = options.SoundPackStateSprite.atlas = new GameObject("Atlas").AddComponent<UIAtlas>();
            Row(options.LanguageScrollListPrefab, options.LanguageScrollListGrid, options.LanguageScrollListObj, typeof(OptionCountryListItemView));
            Row(options.SoundScrollListPrefab, options.SoundScrollListGrid, options.SoundScrollListObj, typeof(OptionCountryListItemView));
            Row(options.NoticeScrollListPrefab, options.NoticeScrollListGrid, options.NoticeScrollListObj, typeof(OptionNoticeListItemView));
            Row(options.BattleControlScrollListPrefab, options.BattleControlScrollListGrid, options.BattleControlScrollListObj, typeof(OptionBattleControlListItemView));
            // The language change's confirm window stays shut until a language is picked.
            options.Obj_ChangeLanguageConfirm.SetActive(false);

            MiniGameHall();

            // The fishing spot, which a tap sends to the object manager's EnterFishingGameMenu, and
            // the fishing menu's Normal and Special buttons (each slides in with its tween), which
            // open the game on the town's fishing view (shut until then).
            TownMaster town = UnityEngine.Object.FindObjectOfType<TownMaster>();
            UIButtonMessage spot = new GameObject("FishingSpot").AddComponent<UIButtonMessage>();
            spot.target = ObjectManager.Instance.gameObject;
            spot.functionName = "EnterFishingGameMenu";
            foreach (string kind in new[] { "Normal", "Special" })
            {
                UIButtonMessage open = Child<UIButtonMessage>(town.gameObject, "Btn_Fishing" + kind);
                open.gameObject.AddComponent<TweenPosition>();
                open.target = town.gameObject;
                open.functionName = "OpenFishingGame" + kind;
                open.gameObject.SetActive(false);
                town.FishingGameMenu.Add(open.gameObject);
            }
            town.FishingGameUI.SetActive(false);
        }

        // The mini-game hall (its view controller, for ViewType.MiniGame) and its games, each shut
        // until the hall starts it (the roulette's result window until the wheel stops); the hammer hunt's six holes, each a button that sends Attack to
        // the game with its hole's index, holding a mole of each kind with the clips the game names.
        private static void MiniGameHall()
        {
            GameObject hallObject = new GameObject("MiniGameView");
            hallObject.SetActive(false);
            Add(t => hallObject, new[] { typeof(MiniGameView) });
            MiniGameView hall = hallObject.GetComponent<MiniGameView>();
            Add(t => hall.Obj_CatchThief, new[] { typeof(HammerHunt.GameManager.HammerHuntController) }, hall);
            foreach (GameObject game in new[] { hall.View_GetCard.gameObject, hall.View_ChestGame.gameObject, hall.Obj_CatchThief, hall.View_Roulette.gameObject, hall.Obj_NoMinigamePointWindow, hall.View_Roulette.Obj_Result })
                game.SetActive(false);
            // The result windows' OK and Retry (their targets set when the result shows).
            hall.View_Roulette.Message_OK.functionName = hall.View_GetCard.Message_OK.functionName = "CloseUI";
            hall.View_Roulette.Message_Retry.functionName = hall.View_GetCard.Message_Retry.functionName = "Retry";
            Add(t => new GameObject(t.Name), new[] { typeof(MiniGameViewController) }, hall);

            HammerHunt.GameManager.HammerHuntController hunt = hall.Obj_CatchThief.GetComponent<HammerHunt.GameManager.HammerHuntController>();
            hunt.UI.PointNode = new Transform[6];
            hunt.UI.DiamondNode.position = new Vector3(0f, 100f, 0f);
            for (int i = 0; i < 6; i++)
            {
                GameObject hole = new GameObject("Hole" + i);
                hole.transform.parent = hunt.transform;
                hole.AddComponent<HammerHunt.HammerHuntIndexer>().Key = i;
                UIButtonMessage tap = hole.AddComponent<UIButtonMessage>();
                tap.target = hunt.gameObject;
                tap.functionName = "Attack";
                HammerHunt.Hole kHole = new HammerHunt.Hole { EffectNode = hole.transform };
                int look = 1;
                foreach (HammerHunt.GameManager.MoleType type in new[] { HammerHunt.GameManager.MoleType.Normal, HammerHunt.GameManager.MoleType.Dia, HammerHunt.GameManager.MoleType.Boomber })
                {
                    GameObject mole = new GameObject(type + "Mole");
                    mole.transform.parent = hole.transform;
                    mole.SetActive(false);
                    Animation clips = mole.AddComponent<Animation>();
                    foreach (string clip in new[] { "Ready01", "Start01", "Loop01", "Loop02", "Escape01", "Escape02", "Hit01" })
                        clips.AddClip(new AnimationClip { length = 0.5f }, "CA_Molegame_" + clip + "_0" + look);
                    kHole.List_MoleObj.Add(new HammerHunt.MoleObject { Mole_Obj = mole, Mole_Animation = clips, Type = type });
                    look++;
                }
                hunt.HoleList.Add(kHole);
                hunt.UI.PointNode[i] = new GameObject("PointNode" + i).transform;
                hunt.UI.PointNode[i].parent = hunt.UI.DiamondNode.parent = hunt.transform;
            }
            // The crystal a hit sends flying to the counter, and the "+points" label.
            HammerHuntMagnet crystal = hunt.Obj_Diamond.GetComponent<HammerHuntMagnet>() ?? hunt.Obj_Diamond.AddComponent<HammerHuntMagnet>();
            crystal.Target = hunt.UI.DiamondNode;
            crystal.transform.position = crystal.Target.position;
            crystal.damp = 0.1f;
            crystal.dp = 0.1f;
            crystal.Compleate_Effect = crystal.Compleate_Effect ?? new GameObject("Compleate_Effect");
            if (hunt.Debug_Obj_Label.GetComponent<UILabel>() == null)
                hunt.Debug_Obj_Label.AddComponent<UILabel>();
            if (hunt.Debug_Obj_Label.GetComponent<TweenPosition>() == null)
                hunt.Debug_Obj_Label.AddComponent<TweenPosition>();
            if (hunt.UI.Label_Point.GetComponent<TweenScale>() == null)
                hunt.UI.Label_Point.gameObject.AddComponent<TweenScale>();

            // The mine's chest game: the ready view's start button (ChangeGameView); five prize
            // slots, each falling into its chest, whose close it starts when its tween ends; five
            // chests a tap picks (SelectSub), each with the CA_Goldmine_* clips the game plays, as
            // the reward chest has. The game and reward views open as the game goes.
            ChestGame.ChestGameController chests = hall.View_ChestGame;
            UIButtonMessage start = Child<UIButtonMessage>(chests.view_obj_ready, "Btn_ChestStart");
            start.target = chests.gameObject;
            start.functionName = "ChangeGameView";
            for (int i = 0; i < 5; i++)
            {
                GameObject box = new GameObject("Chest" + i);
                box.transform.parent = chests.view_obj_game.transform;
                ChestGame.ChestEventSender close = box.AddComponent<ChestGame.ChestEventSender>();
                close.key = i;
                close.CGC = chests;
                UIButtonMessage pick = box.AddComponent<UIButtonMessage>();
                pick.target = chests.gameObject;
                pick.functionName = "SelectSub";
                chests.Chests.Add(new ChestGame.Chest { key = i, Obj_Chest = box, Animation = GoldmineClips(box.AddComponent<Animation>()) });

                GameObject prize = new GameObject("Prize" + i);
                prize.transform.parent = chests.view_obj_game.transform;
                TweenPosition fall = prize.AddComponent<TweenPosition>();
                fall.eventReceiver = box;
                fall.callWhenFinished = "CloseEvent";
                chests.ItemUIList.Add(new ChestGame.ChestGameItemUI { gameObj = prize, icon_sprite = Child<UISprite>(prize, "Icon"), amount_label = Child<UILabel>(prize, "Amount") });
            }
            GoldmineClips(chests.RewardChest.Animation);
            // The reward view's tween, which the result's showing plays (the game's Reset plays the
            // tweens of its open views), starts the result's countdown and close when it ends.
            TweenScale shown = chests.view_obj_reward.AddComponent<TweenScale>();
            shown.eventReceiver = chests.gameObject;
            shown.callWhenFinished = "StartAutoClose";
            chests.view_obj_game.SetActive(false);
            chests.view_obj_reward.SetActive(false);
        }

        private static Animation GoldmineClips(Animation clips)
        {
            foreach (string clip in new[] { "openloop01_01", "close01_01", "closeloop01_01", "closeloop01_02", "closeloop01_03", "rise01_01", "riseend01_01" })
                clips.AddClip(new AnimationClip { length = 0.5f }, "CA_Goldmine_" + clip);
            return clips;
        }

        // A list row prefab: a button with the row's view (its sprites with an atlas); the list's grid
        // sits inside the list.
        private static void Row(GameObject prefab, UIGrid grid, GameObject list, Type view)
        {
            Add(t => prefab, new[] { typeof(UIButtonMessage), view });
            foreach (UISprite sprite in prefab.GetComponentsInChildren<UISprite>(true))
                sprite.atlas = new GameObject("Atlas").AddComponent<UIAtlas>();
            grid.transform.parent = list.transform;
        }
    }
}
