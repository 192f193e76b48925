/*
 * Shows the result screen for a hero draw or hero action: a 3D hero model inside a hero stone
 * effect, with the hero's name, class stars, type icon, grade labels and success or failure
 * visuals. Callers fill the view first. SettingHeroData and SettingHeroDataUniqueHero load the
 * stone prefab themselves, while both SettingActionResultView variants expect heroStone to be
 * assigned already. Callers then call Open or WaitingOpen, which hide listed effect objects, lock
 * the back button and, after half a second, play the success or failure animation and sound. The
 * setting calls and the open coroutine share mIsSuccess, HeroPrefab_Inst and heroStone, so data
 * must be set before opening. Close reverses the opening steps and fires an optional one-shot
 * message.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GetActionResultView : MonoBehaviour
{
    public UILabel	Label_Desc;
    public UILabel	Label_HeroGrade;
	public UILabel	Label_HeroGradeNext;

    public UISprite Spr_HeroType;
    /// <summary>
    /// Parent the model is placed under when a result is a failure. ClearGetHeroWindow compares the
    /// model's parent with this and with heroStone.HeroPrefab_Parent to decide which one to pass
    /// when releasing it.
    /// </summary>
    public Transform HeroPrefab_ParentForFailed;

    /// <summary>
    /// Filled by reference through TownMaster.Set3DHeroObjForUI. IEnumerator_WaitingOpen polls it
    /// until it is non-null. IEnumerator_Open calls GetComponent on it without a check, so it must
    /// be set before the half-second delay ends.
    /// </summary>
    GameObject HeroPrefab_Inst = null;
    
	public GameObject	SuccessObj;
	public GameObject	FailObj;

    public UIImageButton Btn_Close;
    public UIButtonMessage Msg_EndAction;

    /// <summary>
    /// Written only by the SettingActionResultView variants and read by IEnumerator_Open to pick
    /// the animation and sound. SettingHeroData leaves it unchanged, so a later Open reuses the
    /// last value, which is false on a new instance.
    /// </summary>
    private bool mIsSuccess = false;
    public TweenPosition Tween_FacebookBtn;
    
    // 가챠 연출을 하고 얻은 영웅 정보를 뛰우자~!
    public GameObject Obj_HeroStone;
    public HeroStone heroStone;

    public AudioClip AudioClip_SuccessEffect;
    public AudioClip AudioClip_FailEffect;
    public AudioClip AudioClip_HeroStoneReadyEffect;

	//처음 호출 되는지 확인. (영웅 스톤(등급 알, 별 2개, 3개, 손발도장 2종) + 등급 별 총 4개를 로딩한다.)
	bool firstLoading = false;

	/// <summary>
	/// Read only inside FirstLoading's first call, to choose the normal or special stone prefab.
	/// Changing it after firstLoading is set has no effect.
	/// </summary>
	public bool normalType = true;

    // ChangeState 변경.
    public UILabel Label_OneMorePrice;
    public UISprite Spr_OneMorePriceIcon;

    public GameObject Obj_ChangeState;
    public UILabel Label_Before_Lv;
    public UILabel Label_Before_Grade;
    public UILabel Label_Before_Hp;
    public UILabel Label_Before_Ap;
    public UILabel Label_Before_Dp;
    
    public UILabel Label_After_Lv;
    public UILabel Label_After_Grade;
    public UILabel Label_After_Hp;
    public UILabel Label_After_Ap;
    public UILabel Label_After_Dp;

    /// <summary>
    /// Set by SettingSendMsg and cleared by Close after sending, so each registration fires at most
    /// once.
    /// </summary>
    public bool IsUseSendMsg = false;

	/// <summary>
	/// Creates the stone once per component. When Obj_HeroStone already exists, for example from
	/// FirstLoadingUniqueHero, nothing is loaded but the flag is still set, and later calls return
	/// at once.
	/// </summary>
	public void FirstLoading()
	{
		//한번만 로딩하고, 계속켰다껐다하자.
		if(firstLoading == true)
		    return;
		
		//영웅 등급 + 별 2개, 3개, 손발도장 2종
        if (Obj_HeroStone == null)
        {
            if(normalType == true)
                Obj_HeroStone = Instantiate(BundleResources.Load("Prefab/Effect/HeroStone_normal")) as GameObject;
            else
                Obj_HeroStone = Instantiate(BundleResources.Load("Prefab/Effect/HeroStone_special")) as GameObject;

            Obj_HeroStone.transform.parent = this.transform;
            Obj_HeroStone.transform.localPosition = Vector3.zero;
            // The stone is parented at this view's origin and scaled to three times size in local
            // space.
            Obj_HeroStone.transform.localScale = new Vector3(3f, 3f, 3f);
            heroStone = Obj_HeroStone.GetComponent<HeroStone>();
        }

		firstLoading = true;
	}

    /// <summary>
    /// Unlike FirstLoading, this is guarded only by Obj_HeroStone being null and never sets
    /// firstLoading. Type 4 loads the Alcard stone with the gold price icon, type 5 loads the
    /// IKirina stone with the crystal icon, and any other value loads the special stone with the
    /// crystal icon. The icon changes only when a stone is actually created.
    /// </summary>
    public void FirstLoadingUniqueHero(int UniqueHeroType)
    {
        if (Obj_HeroStone == null)
        {
            if (UniqueHeroType == 4)
            {
                Obj_HeroStone = Instantiate(BundleResources.Load("Prefab/Effect/HeroStone_Alcard")) as GameObject;
                if (Spr_OneMorePriceIcon != null)
                {
                    Spr_OneMorePriceIcon.spriteName = "IconGold00";                
                }
            }
            else if (UniqueHeroType == 5)
            {
                Obj_HeroStone = Instantiate(BundleResources.Load("Prefab/Effect/HeroStone_IKirina")) as GameObject;
                if (Spr_OneMorePriceIcon != null)
                {
                    Spr_OneMorePriceIcon.spriteName = "IconCrystal00";
                }
            }
            else
            {
                Obj_HeroStone = Instantiate(BundleResources.Load("Prefab/Effect/HeroStone_special")) as GameObject;
                if (Spr_OneMorePriceIcon != null)
                {
                    Spr_OneMorePriceIcon.spriteName = "IconCrystal00";
                }
            }

            Obj_HeroStone.transform.parent = this.transform;
            Obj_HeroStone.transform.localPosition = Vector3.zero;
            Obj_HeroStone.transform.localScale = new Vector3(3f, 3f, 3f);
            heroStone = Obj_HeroStone.GetComponent<HeroStone>();
        }
    }

    /// <summary>
    /// The GameObject is activated before StartCoroutine, because Unity cannot start a coroutine on
    /// an inactive object. The close button stays hidden until EndEffect shows it again.
    /// </summary>
    public void Open()
    {
        this.gameObject.SetActive(true);

        if (GlobalData.Instance != null)
        {
            GlobalData.Instance.BackButtonLock = true;
        }

        if (Btn_Close != null)
        {
            Btn_Close.gameObject.SetActive(false);
        }

        // Besides hiding effect objects, in the Mission view this also registers Close as a
        // back-button message.
        OffEffectObjList();

        StartCoroutine(IEnumerator_Open());
    }

    /// <summary>
    /// Same steps as Open, except the reveal waits until a model instance exists. It pairs with
    /// SettingHeroData called with IsWating true, which clears HeroPrefab_Inst first.
    /// </summary>
    public void WaitingOpen()
    {
        this.gameObject.SetActive(true);

        if (GlobalData.Instance != null)
        {
            GlobalData.Instance.BackButtonLock = true;
        }

        if (Btn_Close != null)
        {
            Btn_Close.gameObject.SetActive(false);
        }

        OffEffectObjList();

        StartCoroutine(IEnumerator_WaitingOpen());
    }

    private IEnumerator IEnumerator_WaitingOpen()
    {
        // Checks once per frame. The loop has no timeout, so it waits for as long as the instance
        // stays null.
        while (HeroPrefab_Inst == null)
            yield return null;

        yield return StartCoroutine(IEnumerator_Open());
    }

    IEnumerator IEnumerator_Open()
    {
        // Half-second pause before the stone is shown and the result animation starts.
        yield return new WaitForSeconds(0.5f);

        if (Obj_HeroStone != null)
            Obj_HeroStone.SetActive(true);

        // The result animation plays only when the model has a HeroEventController. The sound
        // below plays either way.
        HeroEventController kController = HeroPrefab_Inst.GetComponent<HeroEventController>();
        if (kController != null)
        {
            if (mIsSuccess)
            {
                kController.PlayAniEvent(HeroEventController.AniEventType.Success, true);
            }
            else
            {
                kController.PlayAniEvent(HeroEventController.AniEventType.Failure, true);
            }
        }
        
        if (mIsSuccess)
        {
            if (AudioClip_SuccessEffect != null)
                SoundEffectModule.PlayEffect(AudioClip_SuccessEffect, 0f, 5);
        }
        else
        {
            if (AudioClip_FailEffect != null)
                SoundEffectModule.PlayEffect(AudioClip_FailEffect, 0f, 5);
        }
            
        // Switches the defence camera culling mask while the result is shown. Close restores it
        // with BaseDefenceCameraCullingMask.
        if (DefenceBattleBoard.Instance != null)
        {
            DefenceBattleBoard.Instance.ChangeDefenceCameraCullingMask();
        }

        // Close is registered as the back action only when this view has a close button.
        if(Btn_Close != null)
            BackButtonManager.Instance.AddBackMessage(this.gameObject, "Close");
    }

    /// <summary>
    /// The model is released while the view is still active. The registered message is sent and
    /// effect objects re-enabled before the view is deactivated, and the back-button lock and
    /// camera mask are restored last.
    /// </summary>
    public void Close()
    {
        ClearGetHeroWindow();

        if (Tween_FacebookBtn != null)
        {
            Tween_FacebookBtn.Reset();
        }

        // Delivered through Unity SendMessage by method name to the registered target, then
        // disarmed.
        if (IsUseSendMsg && Obj_SendMsgTarget != null)
        {
            Obj_SendMsgTarget.SendMessage(str_MsgFuncName);
            IsUseSendMsg = false;
        }

        OnEffectObjectList();    

        this.gameObject.SetActive(false);

        if (GlobalData.Instance != null)
        {
            GlobalData.Instance.BackButtonLock = false;
        }

        if (DefenceBattleBoard.Instance != null)
        {
            DefenceBattleBoard.Instance.BaseDefenceCameraCullingMask();
        }
    }

    public GameObject Obj_SendMsgTarget;
    public string str_MsgFuncName = string.Empty;
    /// <summary>
    /// Registers a callback, by method name, that the next Close sends to Obj_target.
    /// OneMoreBuyClose does not send it.
    /// </summary>
    public void SettingSendMsg(GameObject Obj_target, string FuncName)
    {
        Obj_SendMsgTarget = Obj_target;
        str_MsgFuncName = FuncName;
        IsUseSendMsg = true;
    }

    /// <summary>
    /// Releases the model, resets the share tween and hides the stone, but leaves the view active,
    /// the back-button lock set and any registered message pending, unlike Close.
    /// </summary>
    public void OneMoreBuyClose()
    {
        ClearGetHeroWindow();

        if (Tween_FacebookBtn != null)
        {
            Tween_FacebookBtn.Reset();
        }

        if (Obj_HeroStone != null)
            Obj_HeroStone.SetActive(false);
    }
    
    /// <summary>
    /// Plays the stone-ready sound, then rewinds each position tween and each non-null success
    /// scale tween and plays it forward from the start.
    /// </summary>
    public void PlayCustomEffect()
    {
        if (AudioClip_HeroStoneReadyEffect != null)
            SoundEffectModule.PlayEffect(AudioClip_HeroStoneReadyEffect, 0f, 2);

        foreach (TweenPosition item in EffectTweenPosition)
        {
            item.Reset();
            item.Play(true);
        }

        if(SuccessTweenScale != null)
        {
            foreach (TweenScale item in SuccessTweenScale)
            {
                if (item != null)
                {
                    item.Reset();
                    item.Play(true);
                }
            }
        }        
    }

    /// <summary>
    /// The close button is shown only when it carries a BoxCollider. In that case a running
    /// tutorial is also told the effect has completed.
    /// </summary>
    public void EndEffect()
    {
        if (Btn_Close != null)
        {
            if (Btn_Close.gameObject.GetComponent<BoxCollider>() != null)
            {
                Btn_Close.gameObject.SetActive(true);

                if (GlobalData.Instance.IsTutorialPlaying == true)
                {
                    MainTutorial.Instance.OnCompleteEffect();	
                }
            }
        }                
    }

    /// <summary>
    /// Registers the Msg_EndAction target and function as the back action, then releases the
    /// back-button lock set by Open.
    /// </summary>
    public void EndEffectAction()
    {
        if (Msg_EndAction != null)
        {
            BackButtonManager.Instance.AddBackMessage(Msg_EndAction.target.gameObject , Msg_EndAction.functionName);
        }
                
        GlobalData.Instance.BackButtonLock = false;
    }

    /// <summary>
    /// Rewinds the same tweens PlayCustomEffect plays, without starting them.
    /// </summary>
    public void ResetCustomEffect()
    {
        foreach (TweenPosition item in EffectTweenPosition)
        {
            item.Reset();
        }

        if(SuccessTweenScale != null)
        {
            foreach (TweenScale item in SuccessTweenScale)
            {
                if (item != null)
                {
                    item.Reset();                    
                }
            }
        }
    }

    /// <summary>
    /// SuccessTweenScale and FailTweenScale are replayed by the SettingActionResultView variants
    /// for the matching outcome, and PlayCustomEffect also replays the success list.
    /// EffectTweenPosition is driven by PlayCustomEffect and ResetCustomEffect.
    /// </summary>
    public List<TweenScale> SuccessTweenScale = new List<TweenScale>();
    public List<TweenScale> FailTweenScale = new List<TweenScale>();
    public List<TweenPosition> EffectTweenPosition = new List<TweenPosition>();

    /// <summary>
    /// Releases the model only when its parent is the stone parent or the failure parent; under any
    /// other parent nothing happens. The field itself is not reset here, and SettingHeroData does
    /// that only in waiting mode.
    /// </summary>
    public void ClearGetHeroWindow()
    {        
        if (HeroPrefab_Inst != null)
        {
            if (HeroPrefab_Inst.transform.parent == heroStone.HeroPrefab_Parent)
            {
                TownMaster.Instance.Clear3DHeroObjForUI(HeroPrefab_Inst, heroStone.HeroPrefab_Parent);

            }
            else if (HeroPrefab_Inst.transform.parent == HeroPrefab_ParentForFailed)
            {

                TownMaster.Instance.Clear3DHeroObjForUI(HeroPrefab_Inst, HeroPrefab_ParentForFailed);  
            }                   
        }
    }

    /// <summary>
    /// Loads the stone if needed, places the model under the stone parent, then fills the title as
    /// type name, a space and hero name. It also fills the class stars, clears any class effect,
    /// and sets the type icons and grade labels. For example, m_byGrade 3 shows "+2" then "+3", and
    /// 0 blanks both labels.
    /// </summary>
    public void SettingHeroData(WD_Struct.HeroInfo Hero, bool IsWating = false)
    {
        FirstLoading();

        if(IsWating == true)
        {
			//배너광고로 멈춘거면 리셋 해주고 대기 하자.
			HeroPrefab_Inst = null;
        }

		//영웅 3D 모델 세팅
		TownMaster.Instance.Set3DHeroObjForUI(ref   HeroPrefab_Inst,
													heroStone.HeroPrefab_Parent,
													Hero.m_nUnitIndex);      
        
        if(IsWating == true)
        {
			//배너광고로 멈춘거면 로딩까지 하자.
            while (true)
            {
                if (HeroPrefab_Inst != null)
                    break;
            }
        }

        // Points the touch-rotate component at the new model, so dragging rotates it.
        ObjTouchRotate temp = heroStone.HeroPrefab_Parent.GetComponent<ObjTouchRotate>();
        if (temp != null)
        { 
            temp.target = HeroPrefab_Inst.transform;
        }
        
        // The title, star text and type icon go to labels owned by the stone, and Spr_HeroType is
        // this view's own optional copy of the icon.
        heroStone.Label_Title.text = TableManager.GetHeroTypeName(Hero.m_nUnitIndex) + " " + TableManager.GetHeroName(Hero.m_nUnitIndex);
        heroStone.Label_HeroClass.gameObject.SetActive(true);
        heroStone.Label_HeroClass.text = TownMaster.Instance.ChangeGradeToStarNoBlank(TableManager.GetHeroBase(Hero.m_nUnitIndex).Class, TableManager.GetHeroBase(Hero.m_nUnitIndex).MaxClass);
        heroStone.ClearClassEffect();

        TownMaster.Instance.SetHeroTypeImg(ref heroStone.Spr_HeroType, Hero);

        if(Spr_HeroType != null)
        {
            TownMaster.Instance.SetHeroTypeImg(ref Spr_HeroType, Hero);
        }

        
        if ((Label_HeroGrade != null) && (Label_HeroGradeNext != null))
        {
            if (Hero.m_byGrade == 0)
            {
            Label_HeroGrade.text = string.Empty;
				Label_HeroGradeNext.text = string.Empty;
            }
            else
            {
                Label_HeroGrade.text = "+" + (Hero.m_byGrade - 1).ToString();
                Label_HeroGradeNext.text = "+" + Hero.m_byGrade;
            }
        }
    }

    /// <summary>
    /// Same display steps as SettingHeroData, but the stone comes from FirstLoadingUniqueHero, so
    /// its prefab and price icon depend on UniqueHeroType. There is no waiting mode.
    /// </summary>
    public void SettingHeroDataUniqueHero(WD_Struct.HeroInfo Hero, int UniqueHeroType)
    {
        FirstLoadingUniqueHero(UniqueHeroType);

        //영웅 3D 모델 세팅
        TownMaster.Instance.Set3DHeroObjForUI(ref   HeroPrefab_Inst,
                                                    heroStone.HeroPrefab_Parent,
                                                    Hero.m_nUnitIndex);

        ObjTouchRotate temp = heroStone.HeroPrefab_Parent.GetComponent<ObjTouchRotate>();
        if (temp != null)
        {
            temp.target = HeroPrefab_Inst.transform;
        }

        heroStone.Label_Title.text = TableManager.GetHeroTypeName(Hero.m_nUnitIndex) + " " + TableManager.GetHeroName(Hero.m_nUnitIndex);
        heroStone.Label_HeroClass.gameObject.SetActive(true);
        heroStone.Label_HeroClass.text = TownMaster.Instance.ChangeGradeToStarNoBlank(TableManager.GetHeroBase(Hero.m_nUnitIndex).Class, TableManager.GetHeroBase(Hero.m_nUnitIndex).MaxClass);
        heroStone.ClearClassEffect();

        TownMaster.Instance.SetHeroTypeImg(ref heroStone.Spr_HeroType, Hero);

        if (Spr_HeroType != null)
        {
            TownMaster.Instance.SetHeroTypeImg(ref Spr_HeroType, Hero);
        }


        if ((Label_HeroGrade != null) && (Label_HeroGradeNext != null))
        {
            if (Hero.m_byGrade == 0)
            {
                Label_HeroGrade.text = string.Empty;
                Label_HeroGradeNext.text = string.Empty;
            }
            else
            {
                Label_HeroGrade.text = "+" + (Hero.m_byGrade - 1).ToString();
                Label_HeroGradeNext.text = "+" + Hero.m_byGrade;
            }
        }
    }

    /// <summary>
    /// Requires heroStone to be assigned, since it does not load the stone. IsChangeState toggles
    /// the stat comparison panel. IsClassEffect hides the star label and shows the class effect
    /// instead. IsHideGrade blanks the grade labels; otherwise they show transcendence level, so 1
    /// becomes "+0" then "+1". The outcome sets mIsSuccess, replays the matching tweens, chooses
    /// the model's parent and toggles SuccessObj and FailObj.
    /// </summary>
    public void SettingActionResultView(WD_Struct.HeroInfo Hero, string Desc, bool IsSuccess, bool IsChangeState = false, bool IsClassEffect = false, bool IsHideGrade = false)
    {
        if (IsChangeState)
            OnChangeState();
        else
            OffChangeState();
        
        heroStone.Label_Title.text = TableManager.GetHeroTypeName(Hero.m_nUnitIndex) + " " + TableManager.GetHeroName(Hero.m_nUnitIndex);        


        
        if (IsClassEffect)
        {
            heroStone.Label_HeroClass.gameObject.SetActive(false);
            heroStone.SettingClassEffect(TableManager.GetHeroBase(Hero.m_nUnitIndex).Class);
        }
        else
        {
            heroStone.Label_HeroClass.gameObject.SetActive(true);
            heroStone.Label_HeroClass.text = TownMaster.Instance.ChangeGradeToStarNoBlank(TableManager.GetHeroBase(Hero.m_nUnitIndex).Class, TableManager.GetHeroBase(Hero.m_nUnitIndex).MaxClass);
        }



        if (IsHideGrade)
        {
            if ((Label_HeroGrade != null) && (Label_HeroGradeNext != null))
            {
                Label_HeroGrade.text = string.Empty;
                Label_HeroGradeNext.text = string.Empty;
            }
        }
        else
        {
            if ((Label_HeroGrade != null) && (Label_HeroGradeNext != null))
            {
                if (Hero.m_byTranscendenceLevel == 0)
                {
                    Label_HeroGrade.text = string.Empty;
                    Label_HeroGradeNext.text = string.Empty;
                }
                else
                {
                    Label_HeroGrade.text = "+" + (Hero.m_byTranscendenceLevel - 1).ToString();
                    Label_HeroGradeNext.text = "+" + Hero.m_byTranscendenceLevel.ToString();
                }
            }
        }


        if (Spr_HeroType != null)
        {
            TownMaster.Instance.SetHeroTypeImg(ref Spr_HeroType, Hero);
        }

        if (Label_Desc != null)
        {
            Label_Desc.text = Desc;
        }


        // Stored for IEnumerator_Open, which runs after Open's half-second delay.
        mIsSuccess = IsSuccess;

        //IsSuccess 체크
        if (IsSuccess)
        {           
            foreach (TweenScale item in SuccessTweenScale)
            {
                item.Reset();
                item.Play(true);
            }            
            
            //데이터 세팅
            TownMaster.Instance.Set3DHeroObjForUI(ref HeroPrefab_Inst, heroStone.HeroPrefab_Parent, Hero.m_nUnitIndex);
            ObjTouchRotate temp = heroStone.HeroPrefab_Parent.GetComponent<ObjTouchRotate>();
            if (temp != null)
            {
                temp.target = HeroPrefab_Inst.transform;
            }
            SuccessObj.SetActive(true);
			FailObj.SetActive(false);
        }
        else
        {

            foreach (TweenScale item in FailTweenScale)
            {
                item.Reset();
                item.Play(true);
            }
            
            //데이터 세팅
            TownMaster.Instance.Set3DHeroObjForUI(ref HeroPrefab_Inst, HeroPrefab_ParentForFailed, Hero.m_nUnitIndex);

            ObjTouchRotate temp = heroStone.HeroPrefab_Parent.GetComponent<ObjTouchRotate>();
            if (temp != null)
            {
                temp.target = HeroPrefab_Inst.transform;
            }
            SuccessObj.SetActive(false);
			FailObj.SetActive(true);
        }
    }

    /// <summary>
    /// Same flow as SettingActionResultView, but the comparison panel is always hidden and the star
    /// label always shown. The grade labels show the given levels as plain numbers without a "+"
    /// sign, so 4 and 5 appear as "4" and "5".
    /// </summary>
    public void SettingActionResultView_LimitBreak(WD_Struct.HeroInfo Hero, string Desc, bool IsSuccess, int NowLevel, int NextLevel)
    {
        OffChangeState();

        heroStone.Label_Title.text = TableManager.GetHeroTypeName(Hero.m_nUnitIndex) + " " + TableManager.GetHeroName(Hero.m_nUnitIndex);
        heroStone.Label_HeroClass.gameObject.SetActive(true);
        heroStone.Label_HeroClass.text = TownMaster.Instance.ChangeGradeToStarNoBlank(TableManager.GetHeroBase(Hero.m_nUnitIndex).Class, TableManager.GetHeroBase(Hero.m_nUnitIndex).MaxClass);

        heroStone.ClearClassEffect();

        if ((Label_HeroGrade != null) && (Label_HeroGradeNext != null))
        {
            Label_HeroGrade.text = NowLevel.ToString();
            Label_HeroGradeNext.text = NextLevel.ToString();        
        }


        if (Spr_HeroType != null)
        {
            TownMaster.Instance.SetHeroTypeImg(ref Spr_HeroType, Hero);
        }

        if (Label_Desc != null)
        {
            Label_Desc.text = Desc;
        }
        

        mIsSuccess = IsSuccess;

        //IsSuccess 체크
        if (IsSuccess)
        {
            foreach (TweenScale item in SuccessTweenScale)
            {
                item.Reset();
                item.Play(true);
            }

            //데이터 세팅
            TownMaster.Instance.Set3DHeroObjForUI(ref HeroPrefab_Inst, heroStone.HeroPrefab_Parent, Hero.m_nUnitIndex);
            ObjTouchRotate temp = heroStone.HeroPrefab_Parent.GetComponent<ObjTouchRotate>();
            if (temp != null)
            {
                temp.target = HeroPrefab_Inst.transform;
            }
            SuccessObj.SetActive(true);
            FailObj.SetActive(false);
        }
        else
        {

            foreach (TweenScale item in FailTweenScale)
            {
                item.Reset();
                item.Play(true);
            }

            //데이터 세팅
            TownMaster.Instance.Set3DHeroObjForUI(ref HeroPrefab_Inst, HeroPrefab_ParentForFailed, Hero.m_nUnitIndex);

            ObjTouchRotate temp = heroStone.HeroPrefab_Parent.GetComponent<ObjTouchRotate>();
            if (temp != null)
            {
                temp.target = HeroPrefab_Inst.transform;
            }
            SuccessObj.SetActive(false);
            FailObj.SetActive(true);
        }
    }

	/// <summary>
	/// Plays the share button tween and points its UIButtonMessage at HeroGetToFacebookFunction on
	/// this object. The tween's GameObject must carry a UIButtonMessage.
	/// </summary>
	public void	FacebookButtonOpen()
	{
        if (Tween_FacebookBtn != null)
        {
            Tween_FacebookBtn.Play(true);
            Tween_FacebookBtn.gameObject.GetComponent<UIButtonMessage>().target = gameObject;
            Tween_FacebookBtn.gameObject.GetComponent<UIButtonMessage>().functionName = "HeroGetToFacebookFunction";
        }
	}

    //=============================================================================================================
    // 영웅이 얻었을 때 페이스북에 게시글을 올려준다.
    //=============================================================================================================
	public void HeroGetToFacebookFunction()
	{
		SolriTroSDKManager.Instance.PostStatusUpdateToFacebook(FacebookUpdate.HeroGet);
	}

    public void OnChangeState()
    {
        if (Obj_ChangeState != null)
        {
            Obj_ChangeState.SetActive(true);
        }
    }

    public void OffChangeState()
    {
        if (Obj_ChangeState != null)
        {
            Obj_ChangeState.SetActive(false);
        }
    }
    
    /// <summary>
    /// Fills the before and after columns for a level or grade change. The hero type enum is parsed
    /// from the table's TypeClass string, and System.Enum.Parse throws when that string is not a
    /// member. HP, attack and defence are computed at each level with the same extra arguments, so
    /// only the level differs. The "f0" format rounds to a whole number, so 123.6 shows as "124".
    /// </summary>
    public void SettingChangeState(int HeroIndex, int BeforeLv, int BeforeGrade, int AfterLv, int AfterGrade)
    {
        Label_Before_Lv.text = BeforeLv.ToString();
        Label_Before_Grade.text = "+" + BeforeGrade.ToString();

        WD_Define.HERO_TYPE Info_HeroType = (WD_Define.HERO_TYPE)System.Enum.Parse(typeof(WD_Define.HERO_TYPE), TableManager.GetHeroBase(HeroIndex).TypeClass);
        int HeroHP_Max = UnitManager.Instance.GetHeroMaxHP_V2(Info_HeroType, HeroIndex, BeforeLv, 0, true);
        float HeroATK = UnitManager.Instance.GetHeroAtkPoint_V2(Info_HeroType, HeroIndex, BeforeLv, 0, true);
        float HeroDEF = UnitManager.Instance.GetHeroDefPoint_V2(Info_HeroType, HeroIndex, BeforeLv, 0, true);

        Label_Before_Hp.text = HeroHP_Max.ToString("f0");
        Label_Before_Ap.text = HeroATK.ToString("f0");
        Label_Before_Dp.text = HeroDEF.ToString("f0");


        Label_After_Lv.text = AfterLv.ToString();
        Label_After_Grade.text = "+" + AfterGrade.ToString();

        int AfterHeroHP_Max = UnitManager.Instance.GetHeroMaxHP_V2(Info_HeroType, HeroIndex, AfterLv, 0, true);
        float AfterHeroATK = UnitManager.Instance.GetHeroAtkPoint_V2(Info_HeroType, HeroIndex, AfterLv, 0, true);
        float AfterHeroDEF = UnitManager.Instance.GetHeroDefPoint_V2(Info_HeroType, HeroIndex, AfterLv, 0, true);

        Label_After_Hp.text = AfterHeroHP_Max.ToString("f0");
        Label_After_Ap.text = AfterHeroATK.ToString("f0");
        Label_After_Dp.text = AfterHeroDEF.ToString("f0");
    }
    
    /// <summary>
    /// Deactivates every object in EffectOffList while the result is shown. In the Mission view it
    /// also tells the mission controller and registers Close as the back action.
    /// </summary>
    private void OffEffectObjList()
    {
        for (int i = 0; i < EffectOffList.Count; i++)
        {
            EffectOffList[i].SetActive(false);
        }

        if (TownMaster.Instance != null && TownMaster.Instance.TownMainView.NowViewType == TownMainViewController.ViewType.Mission)
        {
            TownMaster.Instance._MissionViewController.OffEffectObjList();
            BackButtonManager.Instance.AddBackMessage(this.gameObject, "Close");
        } 
    }

    /// <summary>
    /// Objects hidden for the duration of the result view and shown again on Close.
    /// </summary>
    public List<GameObject> EffectOffList = new List<GameObject>();


    /// <summary>
    /// Reverses OffEffectObjList by re-enabling every listed object and, in the Mission view, the
    /// mission controller's effects.
    /// </summary>
    private void OnEffectObjectList()
    {
        for (int i = 0; i < EffectOffList.Count; i++)
        {
            EffectOffList[i].SetActive(true);
        }

        if (TownMaster.Instance != null && TownMaster.Instance.TownMainView.NowViewType == TownMainViewController.ViewType.Mission)
        {
            TownMaster.Instance._MissionViewController.OnEffectObjectList();
        }
    }
}
