// The start's part for the mini-game, tutorial and settings jobs: the town scene's content they use
// (menu buttons, building menu rows, the options tab's list rows, the mini-game hall and its games)
// and the tutorial's hearing of button presses.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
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

        private static void MiscTown()
        {
            // Town menu buttons the console can press ("Btn_Setting OnClick"): each opens its view
            // through TownMainViewController.InvokeOpenView, as the menu's buttons do.
            foreach (TownMainViewController.ViewType type in new[] { TownMainViewController.ViewType.Setting, TownMainViewController.ViewType.MiniGame })
            {
                GameObject button = new GameObject("Btn_" + type);
                button.AddComponent<ChangeViewParameter>().ViewType = type;
                UIButtonMessage message = button.AddComponent<UIButtonMessage>();
                message.target = UnityEngine.Object.FindObjectOfType<TownMainViewController>().gameObject;
                message.functionName = "InvokeOpenView";
            }

            // Each building menu's button row (GamePlayViewController's menu lists), one button under its panel.
            GamePlayViewController play = UnityEngine.Object.FindObjectOfType<GamePlayViewController>();
            foreach (FieldInfo f in typeof(GamePlayViewController).GetFields().Where(f => f.FieldType == typeof(List<GameObject>) && ((List<GameObject>)f.GetValue(play)).Count == 0))
            {
                GameObject panel = new GameObject("Panel (" + f.Name + ")");
                panel.transform.parent = play.transform;
                ((List<GameObject>)f.GetValue(play)).Add(new GameObject(f.Name));
                ((List<GameObject>)f.GetValue(play))[0].transform.parent = panel.transform;
            }

            // The options tab: its list rows (prefabs holding a button and the row's view), each
            // grid inside its list, and the state sprites with their atlas.
            GameOptionSetting options = UnityEngine.Object.FindObjectOfType<GameOptionSetting>();
            options.LanguageStateSprite.atlas = options.SoundPackStateSprite.atlas = new GameObject("Atlas").AddComponent<UIAtlas>();
            Row(options.LanguageScrollListPrefab, options.LanguageScrollListGrid, options.LanguageScrollListObj, typeof(OptionCountryListItemView));
            Row(options.SoundScrollListPrefab, options.SoundScrollListGrid, options.SoundScrollListObj, typeof(OptionCountryListItemView));
            Row(options.NoticeScrollListPrefab, options.NoticeScrollListGrid, options.NoticeScrollListObj, typeof(OptionNoticeListItemView));
            Row(options.BattleControlScrollListPrefab, options.BattleControlScrollListGrid, options.BattleControlScrollListObj, typeof(OptionBattleControlListItemView));

            // The warning box slides and fades in (TownMaster.OnWarnningMessage).
            GameObject warning = UnityEngine.Object.FindObjectOfType<TownMaster>().WarnningMessageBox;
            warning.AddComponent<TweenAlpha>();
            warning.AddComponent<TweenPosition>();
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
