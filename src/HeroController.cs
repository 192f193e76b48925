using UnityEngine;
using EntitySystem;

/// <summary>
/// One hero panel of the battle HUD (attacker heroes, or the defenders' altar heroes): the hero's
/// face, HP and state, and its two skill buttons. The panel follows its hero: selection marks,
/// death, damage flashes, skill reservation (a clicked skill waits for the player's next order)
/// and skill triggers (a skill fed by attack counts, skill counts, destroy rate or own units'
/// deaths becomes ready once its SkillNeed.TriggerValue is reached).
/// </summary>
public class HeroController : MonoBehaviour
{
    public HeroUnit OwnerHero;
    public bool IsAttacker = true;
    public bool IsAutoMode = false;

    public SkillController Ctrl_Skill_1;
    public SkillController Ctrl_Skill_2;
    public SkillController SelectedSkill;

    public UICheckbox CheckBox_Hero;
    public UISprite Spr_HeroFace;
    public UISlider Slider_HP;
    public UILabel Label_Level;
    public GameObject Obj_Death;
    public GameObject Obj_Damage;
    public float DamageEffectTime = 0.3f;

    public GameObject EffectButtonParent;
    public GameObject HeroSelectEffect2;
    public GameObject HeroSelectEffect3;

    // Set by NewBattleUI_InBattle: the area mark of a skill used from this panel, and the mark over
    // the hero while one of its skills is reserved.
    public GameObject Prefab_MarkSkillArea;
    public GameObject Prefab_HeroSkillIndicator;

    private GameObject mSkillIndicatorInst;
    private float mDamageEffectLeft = 0f;
    private readonly float[] mTriggerCount = new float[2];

    #region Setting

    public void UnSetted()
    {
        OwnerHero = null;
        SelectedSkill = null;
        mTriggerCount[0] = mTriggerCount[1] = 0f;
        HideSkillIndicator();
        SetActive(Obj_Death, false);
        SetActive(Obj_Damage, false);
        SetSelectEffect(false);
        gameObject.SetActive(false);
    }

    public void SettingData(HeroUnit kHero, bool bAttacker)
    {
        UnSetted();
        if (kHero == null)
            return;

        OwnerHero = kHero;
        IsAttacker = bAttacker;
        gameObject.SetActive(true);

        SetFace(kHero.TableIndex);
        if (Label_Level != null) Label_Level.text = kHero.Level.ToString();

        if (Ctrl_Skill_1 != null)
            Ctrl_Skill_1.SettingData(this, kHero, kHero.Skill01 != null ? kHero.Skill01.SkillIndex : 0, 1, !bAttacker);
        if (Ctrl_Skill_2 != null)
            Ctrl_Skill_2.SettingData(this, kHero, kHero.Skill02 != null ? kHero.Skill02.SkillIndex : 0, 2, !bAttacker);

        SetHPBar(kHero.GetHPRate());
    }

    /// <summary>
    /// An altar hero of the defenders has no unit in battle: the panel holds its defence skill,
    /// keyed by the hero index (NewBattleUI_InBattle.GetDefenderSkillController).
    /// </summary>
    public void SettingDataForDefender(int iHeroIndex, byte byLevel, byte byGrade, byte byTranscendence, int iGemAtkPoint, int iSkillIndex)
    {
        UnSetted();
        IsAttacker = false;
        gameObject.SetActive(true);

        SetFace(iHeroIndex);
        if (Label_Level != null) Label_Level.text = byLevel.ToString();

        if (Ctrl_Skill_1 != null)
        {
            Ctrl_Skill_1.SettingData(this, null, iSkillIndex, 1, true);
            Ctrl_Skill_1.mHeroIndex = iHeroIndex;
            Ctrl_Skill_1.mHeroLevel = byLevel;
            Ctrl_Skill_1.mHeroGrade = byGrade;
            Ctrl_Skill_1.mHeroTranscendenceLevel = byTranscendence;
            Ctrl_Skill_1.mHeroGemAtkPoint = iGemAtkPoint;
        }
        if (Ctrl_Skill_2 != null)
            Ctrl_Skill_2.gameObject.SetActive(false);
    }

    private void SetFace(int iHeroIndex)
    {
        TBL.WD_Hero.HeroResource.Values kResource = TableManager.GetHeroResource(iHeroIndex);
        if (kResource == null || Spr_HeroFace == null)
            return;
        if (Spr_HeroFace.atlas == null || Spr_HeroFace.atlas.name != kResource.AtlasName)
            Spr_HeroFace.atlas = BundleResources.Load("Atlases/" + kResource.AtlasName, typeof(UIAtlas)) as UIAtlas;
        Spr_HeroFace.spriteName = kResource.SpriteName1;
    }

    #endregion

    public void LogicUpdate(int CurFrame, float DeltaTime)
    {
        if (OwnerHero != null)
            SetHPBar(OwnerHero.IsAlive() ? OwnerHero.GetHPRate() : 0f);

        if (mDamageEffectLeft > 0f)
        {
            mDamageEffectLeft -= DeltaTime;
            if (mDamageEffectLeft <= 0f)
                SetActive(Obj_Damage, false);
        }
    }

    private void SetHPBar(float fRate)
    {
        if (Slider_HP != null)
            Slider_HP.sliderValue = Mathf.Clamp01(fRate);
    }

    #region Select

    public void OnSelectEntityHero(HeroUnit kHero)
    {
        bool bSelect = OwnerHero != null && OwnerHero == kHero;
        if (CheckBox_Hero != null)
            CheckBox_Hero.Set(bSelect);
        SetSelectEffect(bSelect);
    }

    /// <summary>
    /// Every panel but the one of kUnit (null: all) drops its selection.
    /// </summary>
    public void OffSelectHero(HeroUnit kUnit)
    {
        if (OwnerHero != null && OwnerHero == kUnit)
            return;

        if (CheckBox_Hero != null)
            CheckBox_Hero.Set(false);
        SetSelectEffect(false);
        ProcessCancelSelectEffect();

        if (OwnerHero != null)
            OwnerHero.OffSelectMark();
    }

    /// <summary>
    /// Selects this panel's hero as if the player had tapped it.
    /// </summary>
    public void OnSelectHeroByScript()
    {
        if (OwnerHero == null || !OwnerHero.IsAlive())
            return;

        if (CheckBox_Hero != null)
            CheckBox_Hero.Set(true);
        NewBattleUI_InBattle.Instance.OnSelectHero(OwnerHero);
    }

    private void SetSelectEffect(bool bShow)
    {
        SetActive(EffectButtonParent, bShow);
        SetActive(HeroSelectEffect2, bShow);
        SetActive(HeroSelectEffect3, bShow);
    }

    #endregion

    #region Skill

    /// <summary>
    /// A skill button was clicked: one of this panel's skills gets reserved (clicking the reserved
    /// one again cancels it); a skill of another panel cancels this panel's reservation.
    /// </summary>
    public void ReserveSkill(SkillController kController)
    {
        if (kController != Ctrl_Skill_1 && kController != Ctrl_Skill_2)
        {
            ProcessCancelSelectEffect();
            return;
        }

        if (SelectedSkill == kController && kController.IsReserved)
        {
            ProcessCancelSelectEffect();
            NewBattleUI_InBattle.Instance.SelectedSkill = null;
            return;
        }

        if (SelectedSkill != null)
            SelectedSkill.Reserve(false);

        kController.Reserve(true);
        SelectedSkill = kController;
        NewBattleUI_InBattle.Instance.SelectedSkill = kController;
        ShowSkillIndicator();
    }

    public void ProcessCancelSelectEffect()
    {
        if (SelectedSkill != null)
            SelectedSkill.Reserve(false);
        SelectedSkill = null;
        HideSkillIndicator();
    }

    private void ShowSkillIndicator()
    {
        if (Prefab_HeroSkillIndicator == null || OwnerHero == null)
            return;

        if (mSkillIndicatorInst == null)
            mSkillIndicatorInst = Instantiate(Prefab_HeroSkillIndicator) as GameObject;

        mSkillIndicatorInst.transform.parent = OwnerHero.OwnerTransform;
        mSkillIndicatorInst.transform.localPosition = Vector3.zero;
        mSkillIndicatorInst.SetActive(true);
    }

    private void HideSkillIndicator()
    {
        if (mSkillIndicatorInst != null)
            mSkillIndicatorInst.SetActive(false);
    }

    public void SetBlockSkill(bool bBlock)
    {
        if (Ctrl_Skill_1 != null) Ctrl_Skill_1.SetBlockSkill(bBlock);
        if (Ctrl_Skill_2 != null) Ctrl_Skill_2.SetBlockSkill(bBlock);
    }

    public void SetAutoMode(bool bAutoMode)
    {
        IsAutoMode = bAutoMode;
        if (OwnerHero != null && OwnerHero.IsAlive())
            OwnerHero.SetAutoMode(bAutoMode);
    }

    /// <summary>
    /// A skill of kOwner was used: its panel's reservation is done.
    /// </summary>
    public void SetGlobalCooltime(HeroUnit kOwner)
    {
        if (OwnerHero == kOwner)
            ProcessCancelSelectEffect();
    }

    /// <summary>
    /// kUnit's skills cool down fAmount seconds sooner (shown by the cool-time trigger effect).
    /// </summary>
    public void OnReduceCoolTime(HeroUnit kUnit, float fAmount)
    {
        if (OwnerHero == null || OwnerHero != kUnit)
            return;

        OwnerHero.AddCooltime(-fAmount);
        PlayTriggerEffect(NewBattleUI_InBattle.Instance.Prefab_SkillTriggerEffect_CoolTime, Ctrl_Skill_1);
    }

    public void ChangeAttackTarget(HeroUnit kUnit, Entity kTarget)
    {
        if (OwnerHero == null || OwnerHero != kUnit)
            return;

        // The selected hero's target is marked.
        if (NewBattleUI_InBattle.Instance.SelectedHero == kUnit)
            ObjectManager.Instance.SetTargetIndicator(kTarget);
    }

    #endregion

    #region State

    public void OnDeathHero(HeroUnit kHero)
    {
        if (OwnerHero == null || OwnerHero != kHero)
            return;

        SetHPBar(0f);
        SetActive(Obj_Death, true);
        SetSelectEffect(false);
        ProcessCancelSelectEffect();
        if (CheckBox_Hero != null)
            CheckBox_Hero.Set(false);
    }

    public void OnDamageEffect(HeroUnit kHero)
    {
        if (OwnerHero == null || OwnerHero != kHero)
            return;

        SetActive(Obj_Damage, true);
        mDamageEffectLeft = DamageEffectTime;
    }

    #endregion

    #region Trigger

    public void OnTrigger_ST_DESTROY_RATE(float fAmount)
    {
        if (IsAttacker)
            AddTrigger(SKILL_TRIGGER.ST_DESTROY_RATE, fAmount, NewBattleUI_InBattle.Instance.Prefab_SkillTriggerEffect_DestroyRate);
    }

    public void OnTrigger_ST_MY_UNIT_DEATH(float fAmount, TeamType eTeam)
    {
        if (OwnerHero != null && OwnerHero.Team == eTeam)
            AddTrigger(SKILL_TRIGGER.ST_MY_UNIT_DEATH, fAmount, NewBattleUI_InBattle.Instance.Prefab_SkillTriggerEffect_MyUnitDeath);
    }

    public void OnTrigger_ST_ATK_COUNT(float fAmount, HeroUnit kUnit)
    {
        if (OwnerHero != null && OwnerHero == kUnit)
            AddTrigger(SKILL_TRIGGER.ST_ATK_COUNT, fAmount, null);
    }

    public void OnTrigger_ST_SKILL_COUNT(float fAmount, HeroUnit kUnit)
    {
        if (OwnerHero != null && OwnerHero == kUnit)
            AddTrigger(SKILL_TRIGGER.ST_SKILL_COUNT, fAmount, null);
    }

    /// <summary>
    /// Counts fAmount for each of the hero's skills fed by eTrigger; one that reaches its trigger
    /// value is ready at once and starts counting again.
    /// </summary>
    private void AddTrigger(SKILL_TRIGGER eTrigger, float fAmount, GameObject kEffectPrefab)
    {
        if (OwnerHero == null || !OwnerHero.IsAlive())
            return;

        Skill[] kSkills = { OwnerHero.Skill01, OwnerHero.Skill02 };
        SkillController[] kButtons = { Ctrl_Skill_1, Ctrl_Skill_2 };
        for (int i = 0; i < kSkills.Length; ++i)
        {
            Skill kSkill = kSkills[i];
            if (kSkill == null || kSkill.SkillTrigger != eTrigger || kSkill.SkillNeed == null)
                continue;

            mTriggerCount[i] += fAmount;
            if (mTriggerCount[i] < kSkill.SkillNeed.TriggerValue)
                continue;

            mTriggerCount[i] = 0f;
            kSkill.SkillEnableTime = 0f;
            PlayTriggerEffect(kEffectPrefab, kButtons[i]);
        }
    }

    private void PlayTriggerEffect(GameObject kEffectPrefab, SkillController kButton)
    {
        if (kEffectPrefab == null || kButton == null)
            return;

        GameObject kInst = Instantiate(kEffectPrefab) as GameObject;
        kInst.transform.parent = NewBattleUI_InBattle.Instance.Trans_ParentSkillTriggerEffect;
        kInst.transform.localScale = Vector3.one;

        SkillTriggerEffectController kEffect = kInst.GetComponent<SkillTriggerEffectController>();
        if (kEffect != null)
            kEffect.SetTargetPosition(kButton.transform.position);
    }

    #endregion

    private static void SetActive(GameObject kObject, bool bActive)
    {
        if (kObject != null)
            kObject.SetActive(bActive);
    }
}
