/*
 * Shows the reward popup for an item or a hero. A caller first fills it with one of the
 * SettingView overloads or SettingView_Hero, then shows it with Open or Open_Hero. Opening hides
 * both bonus panels, locks the back button through GlobalData, hides the close button, switches
 * the defence camera culling mask and registers Close with BackButtonManager. OnFinishedBoxEffect
 * then reveals the hero or item panel chosen by IsHero, and OnFinishBonusEffect unlocks the back
 * button and shows the close button. Close undoes the lock and the culling change, hides
 * everything and can fire a one-shot message to another object.
 */
using System.Collections.Generic;
using UnityEngine;

public class GetItemResultView : MonoBehaviour
{
    /// <summary>
    /// Set by the SettingView overloads and SettingView_Hero. It picks which panel
    /// OnFinishedBoxEffect reveals.
    /// </summary>
    public bool IsHero;

    public GameObject Effect;
    public Animation EffectEffectAni;
    public GameObject Effect2;
    public Material GachaNormal;
    public Material GachaHigh;
    public Material GachaVeryHigh;

    public UISprite Sprite_Item;
    public UILabel Label_ItemName;
    public UILabel Label_ItemCount;

    public GameObject HeroPrefab_Inst;
    public Transform HeroPrefab_Parent;
    public UILabel Label_HeroName;
    public UISprite Spr_HeroType;
    public UILabel Label_HeroClass;
    public GameObject Effect_Hero;

    public GameObject Panel_BonusItem;
    public GameObject Panel_BonusHero;

    /// <summary>
    /// Replaced in Awake by every UITweener under Panel_BonusItem when that panel is assigned. Any
    /// value set in the inspector is then lost.
    /// </summary>
    public UITweener[] Tween_BonusItems;
    public UITweener[] Tween_BonusHeros;
    /// <summary>
    /// Re-enabled by both Open and Close. The hero list below is re-enabled only in Close, not by
    /// Open_Hero.
    /// </summary>
    public TweenRotation[] TimeControllTweens;
    public TweenRotation[] TimeControllTweens_Hero;

    public UIImageButton Btn_Close;
    /// <summary>
    /// A one-shot flag. SettingSendMsg sets it, and Close clears it after sending, so each
    /// SettingSendMsg call yields at most one message.
    /// </summary>
    public bool IsUseSendMsg;
    public GameObject Obj_SendMsgTarget;
    public string str_MsgFuncName = string.Empty;

    public AudioClip AudioClip_GetGemEffect;

    /// <summary>
    /// Renderers whose material textures SetGiftBoxMtrl swaps to match the gacha grade.
    /// </summary>
    public List<MeshRenderer> List_GifBoxtMtrl = new List<MeshRenderer>();


    /// <summary>
    /// Passing true to GetComponentsInChildren also collects tweeners on inactive children, which
    /// matters because both bonus panels stay hidden until the box effect finishes.
    /// </summary>
    void Awake()
    {
        if (Panel_BonusItem != null)
        {
            Tween_BonusItems = Panel_BonusItem.GetComponentsInChildren<UITweener>(true);
        }

        if (Panel_BonusHero != null)
        {
            Tween_BonusHeros = Panel_BonusHero.GetComponentsInChildren<UITweener>(true);
        }
    }


    /// <summary>
    /// Re-enables the timing tweens, hides both bonus panels, sends any pending message,
    /// deactivates this object, and then releases the back-button lock and the camera mask that
    /// Open or Open_Hero set.
    /// </summary>
    public void Close()
    {
        if (TimeControllTweens != null)
        {
            for (int nCount = 0; nCount < TimeControllTweens.Length; ++nCount)
            {
                TimeControllTweens[nCount].enabled = true;
            }
        }

        if (TimeControllTweens_Hero != null)
        {
            for (int nCount = 0; nCount < TimeControllTweens_Hero.Length; ++nCount)
            {
                TimeControllTweens_Hero[nCount].enabled = true;
            }
        }

        if (Panel_BonusItem != null)
        {
            Panel_BonusItem.gameObject.SetActive(false);
        }
        if (Panel_BonusHero != null)
        {
            Panel_BonusHero.gameObject.SetActive(false);
        }

        if (IsUseSendMsg && Obj_SendMsgTarget != null)
        {
            // Uses the name given to SettingSendMsg. The default empty name is only reached if the
            // flag was set some other way.
            Obj_SendMsgTarget.SendMessage(str_MsgFuncName);
            // Cleared so that a later Close without a new SettingSendMsg call sends nothing.
            IsUseSendMsg = false;
        }

        gameObject.SetActive(false);

        // Unlocks here as well as in OnFinishBonusEffect, so closing before the bonus effect ends
        // still leaves the back button usable.
        if (GlobalData.Instance != null)
        {
            GlobalData.Instance.BackButtonLock = false;
        }

        // 레이어 변경
        if (DefenceBattleBoard.Instance != null)
        {
            DefenceBattleBoard.Instance.BaseDefenceCameraCullingMask();
        }
    }


    /// <summary>
    /// Item variant of the opening sequence. The close button starts hidden and is only shown by
    /// OnFinishBonusEffect.
    /// </summary>
    public void Open()
    {
        if (Panel_BonusItem != null)
        {
            Panel_BonusItem.gameObject.SetActive(false);
        }

        if (Panel_BonusHero != null)
        {
            Panel_BonusHero.gameObject.SetActive(false);
        }

        if (GlobalData.Instance != null)
        {
            GlobalData.Instance.BackButtonLock = true;
        }

        if (Btn_Close != null)
        {
            Btn_Close.gameObject.SetActive(false);
            // The item layout centres the close button at (0, -267, -100). Open_Hero moves it to
            // the side at (319, -282, -100).
            Btn_Close.transform.localPosition = new Vector3(0.0f, -267.0f, -100.0f);
        }

        // The object is activated before its tweens are enabled and its effect object is shown, so
        // those components run on an active hierarchy.
        gameObject.SetActive(true);

        if (TimeControllTweens != null)
        {
            for (int nCount = 0; nCount < TimeControllTweens.Length; ++nCount)
            {
                TimeControllTweens[nCount].enabled = true;
            }
        }

        if (EffectEffectAni != null)
        {
            EffectEffectAni.gameObject.SetActive(true);
        }

        // 레이어 변경
        if (DefenceBattleBoard.Instance != null)
        {
            DefenceBattleBoard.Instance.ChangeDefenceCameraCullingMask();
        }

        if (Btn_Close != null)
        {
            // Registered only when a close button exists. A back press then calls Close by name on
            // this object, subject to the GlobalData lock set above.
            BackButtonManager.Instance.AddBackMessage(gameObject, "Close", null);
        }
    }


    /// <summary>
    /// Stores a target and method name for Close to send once. Call it before Close, either before
    /// or after opening.
    /// </summary>
    public void SettingSendMsg(GameObject Obj_target, string FuncName)
    {
        Obj_SendMsgTarget = Obj_target;
        str_MsgFuncName = FuncName;
        IsUseSendMsg = true;
    }


    /// <summary>
    /// Ends the reveal sequence. It hides the box effect, lifts the back-button lock that Open set,
    /// and shows the close button.
    /// </summary>
    void OnFinishBonusEffect()
    {
        if (EffectEffectAni != null)
        {
            EffectEffectAni.gameObject.SetActive(false);
        }

        if (GlobalData.Instance != null)
        {
            GlobalData.Instance.BackButtonLock = false;
        }

        if (Btn_Close != null)
        {
            Btn_Close.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Reveals the reward after the box effect. Heroes get their panel and a Success animation.
    /// Items get their panel, with the Effect2 tweens and bonus tweens restarted.
    /// </summary>
    void OnFinishedBoxEffect()
    {
        if (IsHero)
        {
            if (EffectEffectAni != null)
            {
                EffectEffectAni.gameObject.SetActive(false);
            }

            if (Panel_BonusHero != null)
            {
                Panel_BonusHero.gameObject.SetActive(true);
            }

            // Reads HeroPrefab_Inst, which SettingView_Hero fills through Set3DHeroObjForUI. The
            // hero branch therefore expects SettingView_Hero to have run first.
            HeroEventController hero = HeroPrefab_Inst.GetComponent<HeroEventController>();
            if (hero != null)
            {
                hero.PlayAniEvent(HeroEventController.AniEventType.Success, true);
            }
        }
        else
        {
            if (Panel_BonusItem != null)
            {
                Panel_BonusItem.gameObject.SetActive(true);
            }

            if(Effect2 != null)
            {
                // Without the true argument, only active tweeners are returned here.
                UITweener[] tweens = Effect2.GetComponentsInChildren<UITweener>();
                if (tweens != null)
                {
                    for (int nCount = 0; nCount < tweens.Length; ++nCount)
                    {
                        // Reset before Play(true) so each reveal starts the tween from its
                        // beginning and plays forward, rather than resuming from where the last
                        // one stopped.
                        tweens[nCount].Reset();
                        tweens[nCount].Play(true);
                    }
                }
            }

            if (Tween_BonusItems != null)
            {
                for (int nCount = 0; nCount < Tween_BonusItems.Length; ++nCount)
                {
                    Tween_BonusItems[nCount].Reset();
                    Tween_BonusItems[nCount].Play(true);
                }
            }
        }
    } 

    /// <summary>
    /// Fills the item layout from a server item record. If the table has no entry for m_nIndex, it
    /// returns with IsHero already false and leaves the old sprite and labels in place. A count of
    /// 5 shows as "*5".
    /// </summary>
    public void SettingView(WD_Struct.ItemInfo ItemInfo)
    {
        IsHero = false;

        TBL.WD_Item.ItemInfo.Values itembase = TableManager.GetItemBase(ItemInfo.m_nIndex);
        if (itembase == null)
            return;

        if (Sprite_Item != null)
        {
            TownMaster.Instance.SetSpriteImage(ref Sprite_Item, itembase.SpriteName, itembase.AtlasName);
        }

        if (Label_ItemName != null)
        {
            Label_ItemName.text = TableManager.GetItemName(itembase.ItemIndex);
        }

        if (Label_ItemCount != null)
        {
            Label_ItemCount.text = "*" + ItemInfo.m_nCount.ToString();
        }
    }

    /// <summary>
    /// Same as the overload above, but takes the item index and count directly instead of a record.
    /// </summary>
    public void SettingView(int ItemIndex, int ItemCount)
    {
        IsHero = false;

        TBL.WD_Item.ItemInfo.Values itembase = TableManager.GetItemBase(ItemIndex);
        if (itembase == null)
            return;

        if (Sprite_Item != null)
        {
            TownMaster.Instance.SetSpriteImage(ref Sprite_Item, itembase.SpriteName, itembase.AtlasName);
        }

        if (Label_ItemName != null)
        {
            Label_ItemName.text = TableManager.GetItemName(itembase.ItemIndex);
        }

        if (Label_ItemCount != null)
        {
            Label_ItemCount.text = "*" + ItemCount.ToString();
        }
    }

    /// <summary>
    /// Fills the hero layout. Set3DHeroObjForUI writes the spawned model into HeroPrefab_Inst
    /// through ref, and the touch rotator on the parent is pointed at it. The name label joins the
    /// type name and hero name with a space, and the class label shows the table's Class and
    /// MaxClass as stars.
    /// </summary>
    public void SettingView_Hero(int HeroIndext)
    {
        IsHero = true;

        if (HeroPrefab_Parent != null)
        {
            
            TownMaster.Instance.Set3DHeroObjForUI(ref HeroPrefab_Inst, HeroPrefab_Parent, HeroIndext);
            ObjTouchRotate Touch = HeroPrefab_Parent.GetComponent<ObjTouchRotate>();
            if( Touch != null )
            {
                Touch.target = HeroPrefab_Inst.transform;
            }
        }

        if (Label_HeroName != null)
        {
            Label_HeroName.text = TableManager.GetHeroTypeName(HeroIndext) + " " + TableManager.GetHeroName(HeroIndext);
        }

        if (Spr_HeroType != null)
        {
            TownMaster.Instance.SetHeroTypeImg(ref Spr_HeroType, HeroIndext);
        }

        if (Label_HeroClass != null)
        {
            Label_HeroClass.text = TownMaster.Instance.ChangeGradeToStarNoBlank(TableManager.GetHeroBase(HeroIndext).Class, TableManager.GetHeroBase(HeroIndext).MaxClass);
        }
    }

    /// <summary>
    /// Hero variant of Open. It differs in the close button position, and it does not re-enable
    /// TimeControllTweens.
    /// </summary>
    public void Open_Hero()
    {
        if (Panel_BonusItem != null)
        {
            Panel_BonusItem.gameObject.SetActive(false);
        }
        if (Panel_BonusHero != null)
        {
            Panel_BonusHero.gameObject.SetActive(false);
        }

        if (GlobalData.Instance != null)
        {
            GlobalData.Instance.BackButtonLock = true;
        }

        
        if (Btn_Close != null)
        {
            Btn_Close.gameObject.SetActive(false);
            Btn_Close.transform.localPosition = new Vector3(319.0f, -282.0f, -100.0f);
        }

        gameObject.SetActive(true);

        if (EffectEffectAni != null)
        {
            EffectEffectAni.gameObject.SetActive(true);
        }

        // 레이어 변경
        if (DefenceBattleBoard.Instance != null)
        {
            DefenceBattleBoard.Instance.ChangeDefenceCameraCullingMask();
        }

        if (Btn_Close != null)
        {
            BackButtonManager.Instance.AddBackMessage(gameObject, "Close", null);
        }
    }


    /// <summary>
    /// Copies only the mainTexture of the material for the given grade onto every material of every
    /// listed renderer. An unmatched grade, or a material left unassigned, leaves the textures
    /// unchanged. Renderer.materials gives per-renderer instances, so shared materials are not
    /// edited.
    /// </summary>
    public void SetGiftBoxMtrl(WD_Define.GACHA_TYPE _Type)
    {
        switch (_Type)
        { 
            case WD_Define.GACHA_TYPE.GACHA_NORMAL:
                if (GachaNormal != null)
                {
                    for (int i = 0; i < List_GifBoxtMtrl.Count; ++i)
                    {
                        for (int j = 0; j < List_GifBoxtMtrl[i].materials.Length; ++j )
                        {
                            List_GifBoxtMtrl[i].materials[j].mainTexture = GachaNormal.mainTexture;
                        }
                    }
                }
                break;
            case WD_Define.GACHA_TYPE.GACHA_HIGH:               
                if (GachaHigh != null)
                {
                    for (int i = 0; i < List_GifBoxtMtrl.Count; ++i)
                    {
                        for (int j = 0; j < List_GifBoxtMtrl[i].materials.Length; ++j)
                        {
                            List_GifBoxtMtrl[i].materials[j].mainTexture = GachaHigh.mainTexture;
                        }
                    }
                }
                break;
            case WD_Define.GACHA_TYPE.GACHA_VERYHIGH:
                if (GachaVeryHigh != null)
                {
                    for (int i = 0; i < List_GifBoxtMtrl.Count; ++i)
                    {
                        for (int j = 0; j < List_GifBoxtMtrl[i].materials.Length; ++j)
                        {
                            List_GifBoxtMtrl[i].materials[j].mainTexture = GachaVeryHigh.mainTexture;
                        }
                    }
                }
                break;
        }
    }
    public void PlayFirstHeroAni()
    {
        
    }
}
