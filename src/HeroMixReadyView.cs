/*
 * Shows the base hero and what it consumes, then after a delay swaps itself for the result view.
 * The caller fills the base side with SettingBaseHeroData and the food side with either
 * SettingFoodHeroData or SettingFoodItem, each of which hides the other's object. The caller then
 * calls Open, which starts the one coroutine. That coroutine waits DelayTime, calls Close and
 * opens _GetActionResultView. Close also stops coroutines, so closing early keeps the result from
 * opening.
 */
using System.Collections;
using UnityEngine;
using WD_Struct;

/// <summary>
/// The stage before a mix, grade-up or evolution result: the base hero with the food hero or item
/// it takes in, shown while the effect plays. After DelayTime it closes and opens the result view
/// the caller has already filled.
/// </summary>
public class HeroMixReadyView : MonoBehaviour
{
    public UISprite Spr_BaseHeroFace;
    public UILabel Label_BaseHeroName;
    public UISprite Spr_FoodHeroFace;
    public UILabel Label_FoodHeroName;
    public GameObject Obj_FoodHero;
    public GameObject Obj_FoodItem;
    public UISprite Spr_FoodItem;

    public GetActionResultView _GetActionResultView;

    public float DelayTime = 0f;

    public void Open()
    {
        gameObject.SetActive(true);
        // Stopping first means a second Open restarts the wait rather than running two timers that
        // would each open the result.
        StopAllCoroutines();
        StartCoroutine(WaitAndShowResult());
    }

    public void Close()
    {
        StopAllCoroutines();
        if (Obj_FoodHero != null) Obj_FoodHero.SetActive(false);
        if (Obj_FoodItem != null) Obj_FoodItem.SetActive(false);
        gameObject.SetActive(false);
    }

    public void SettingBaseHeroData(HeroInfo BaseHero)
    {
        SetHeroFace(ref Spr_BaseHeroFace, Label_BaseHeroName, BaseHero);
    }

    public void SettingFoodHeroData(HeroInfo FoodHero)
    {
        if (Obj_FoodItem != null) Obj_FoodItem.SetActive(false);
        if (Obj_FoodHero != null) Obj_FoodHero.SetActive(true);
        SetHeroFace(ref Spr_FoodHeroFace, Label_FoodHeroName, FoodHero);
    }

    public void SettingFoodItem(int ItemIndex)
    {
        if (Obj_FoodHero != null) Obj_FoodHero.SetActive(false);
        if (Obj_FoodItem != null) Obj_FoodItem.SetActive(true);

        TBL.WD_Item.ItemInfo.Values kItem = TableManager.GetItemInfoByIndex(ItemIndex);
        if (kItem != null && Spr_FoodItem != null)
            TownMaster.Instance.SetSpriteImage(ref Spr_FoodItem, kItem.SpriteName, kItem.AtlasName);
    }

    private IEnumerator WaitAndShowResult()
    {
        // WaitForSeconds runs on scaled time, so a time scale of 0 holds the result back.
        yield return new WaitForSeconds(DelayTime);

        Close();
        if (_GetActionResultView != null)
            _GetActionResultView.Open();
    }

    /// <summary>
    /// Shared by the base and food sides. A null hero leaves the face and name as they were.
    /// </summary>
    private static void SetHeroFace(ref UISprite Face, UILabel Name, HeroInfo Hero)
    {
        if (Hero == null) return;

        TBL.WD_Hero.HeroResource.Values kResource = TableManager.GetHeroResource(Hero.m_nUnitIndex);
        if (kResource != null && Face != null)
            TownMaster.Instance.SetSpriteImage(ref Face, kResource.SpriteName1, kResource.AtlasName);
        if (Name != null)
            Name.text = TableManager.GetHeroName(Hero.m_nUnitIndex);
    }
}
