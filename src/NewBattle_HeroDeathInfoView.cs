/*
 * Shows one banner at a time for hero deaths, mission results, defender state and earned stars,
 * fading each in with the TweenAlpha on this GameObject. Each Show method either queues its
 * request in kHeroList, when the view is already active and bQueue is true, or configures the
 * child objects and restarts the fade at once. Non-hero requests are stored as HeroInfo entries
 * marked by a sentinel in m_byLevel. OnCompleteTweenAlpha takes the front entry, sends it back to
 * its Show method with bQueue false so it displays, and hides the view when the queue is empty.
 */
using UnityEngine;
using System.Collections.Generic;
using WD_Struct;
using TBL;
using TBL.WD_Hero;

public class NewBattle_HeroDeathInfoView : MonoBehaviour {

    public GameObject Obj_DefenderState;           // 방어 측 상태 보여주기
    /// <summary>
    /// Levels 252, 253 and 254 are sentinels. A queued HeroInfo whose m_byLevel equals one of them
    /// is replayed as a defender-state, star or mission entry instead of a hero, so real hero
    /// levels passed to ShowEffect must stay below 252.
    /// </summary>
    private const byte LV_FOR_DEFENDER_STATE = 252;

    public GameObject Obj_DestroyStar;             // 승리 성공 별 획득 보여주기
    private const byte LV_FOR_DESTROY_STAR = 253;

    public GameObject Obj_HeroDeath;                // 영웅 사망 보여주기

	public GameObject Obj_Mission;					// 미션 보여주기							
	private const byte LV_FOR_MISSION = 254;		// 공격자 미션 보여주기 위해 필요

    public GameObject Obj_Star1;					// 무조건 승리 별 1개
    public GameObject Obj_Star2;					// 무조건 승리 별 2개
    public GameObject Obj_Star3;					// 무조건 승리 별 3개

	public UISprite		Sprite_Mission1;		// 영웅 패배 없이 승리		
	public UISprite		Sprite_Mission2;		// 자군 수비유닛 잔존 HP 100%
    public UISprite     Sprite_Mission3;        // 시간안에 격파

    public UILabel      Label_Mission;          // Mission: 어쩌구	

    public UILabel      Label_DefenderState;    // 방어측

    public UISprite Sprite_Thumbnail;
    public UILabel Label_Text;

	private UITweener Tween_Alpha;

    /// <summary>
    /// Pending entries, taken front first by OnCompleteTweenAlpha. Depending on the sentinel in
    /// m_byLevel, m_nUnitIndex holds a hero index, a mission number, a star count or the join
    /// value.
    /// </summary>
    private List<HeroInfo> kHeroList = new List<HeroInfo>();


    public void Initialize()
    {
        // Clears the pending entries and hides the three stars but leaves the view's own active
        // state alone, so a fade already playing runs to its end.
        kHeroList.Clear();
        Obj_Star1.SetActive(false);
        Obj_Star2.SetActive(false);
        Obj_Star3.SetActive(false);
    }

    public bool IsRemain()
    {
        // True while anything is left to show: a queued entry, or the view still active with its
        // current fade.
        if (kHeroList.Count > 0 || this.gameObject.activeSelf == true)
        {
            return true;
        }

        return false;
    }

    public void ShowEffectForDefenderState(int iJoin, bool bQueue = true)
    {
        // While a banner is on screen the request is queued. Defender state is inserted at index
        // 0, so it plays next, ahead of any hero, mission or star entries already waiting. Passing
        // bQueue false forces immediate display, which is how OnCompleteTweenAlpha replays
        // entries.
        if (this.gameObject.activeSelf == true && bQueue == true)
        {
            HeroInfo kInfo = new HeroInfo();
            kInfo.m_nUnitIndex = iJoin;
            kInfo.m_byLevel = LV_FOR_DEFENDER_STATE;
            kHeroList.Insert(0, kInfo);
        }
        else
        {
            this.gameObject.SetActive(true);
            Obj_DefenderState.SetActive(true);
            Obj_Mission.SetActive(false);
            Obj_HeroDeath.SetActive(false);

            Sprite_Mission1.gameObject.SetActive(false);
            Sprite_Mission2.gameObject.SetActive(false);
            Sprite_Mission3.gameObject.SetActive(false);

            Label_Mission.gameObject.SetActive(false);
            Sprite_Thumbnail.gameObject.SetActive(false);
            Label_Text.gameObject.SetActive(false);
            Obj_DestroyStar.SetActive(false);

            // A join value of 1 picks one localized text and, when the PvP bot flag reads 1, also
            // sets the realtime display label's colour and text. Any other value picks the second
            // text.
            if (iJoin == 1)
            {
                Label_DefenderState.text = TableManager.GetETCString(350002434);

                if (NewBattleUI_Base.Instance != null)
                {
                    if (NetBattleData.Instance.m_IsPvPBot.get() == 1)
                    {                        
                        NewBattleUI_Base.Instance.Label_RealtimeDisplay.color = new Color32(242, 134, 240, 255);
                        NewBattleUI_Base.Instance.Label_RealtimeDisplay.text = "Real Time Match";
                    }
                }
            }
            else
            {
                Label_DefenderState.text = TableManager.GetETCString(350002435);
            }

            // TweenAlpha is fetched from this GameObject once and cached. Reset followed by
            // Play(true) restarts the fade forward from its beginning, so a new banner never
            // resumes a half-finished fade.
            if (this.Tween_Alpha == null)
            {
                this.Tween_Alpha = this.GetComponent<TweenAlpha>();
            }

            if (this.Tween_Alpha != null)
            {
                this.Tween_Alpha.Reset();
                this.Tween_Alpha.Play(true);
            }
        }
    }

    public void ShowEffect(int iHeroIndex, int iHeroLevel, int iHeroRefinement, bool bQueue = true)
    {
        // A hero with no resource entry returns here, before the queue check, so it is neither
        // queued nor shown.
        HeroResource.Values value = TableManager.GetHeroResource(iHeroIndex);
        if (value == null) return;
        if (this.gameObject.activeSelf == true && bQueue == true)
        {
            HeroInfo kHero = new HeroInfo();

            kHero.m_nUnitIndex = iHeroIndex;
            // Level and refinement are stored as bytes. A level of 253, for example, would come
            // back out of the queue as a star entry.
            kHero.m_byLevel = (byte)iHeroLevel;
            kHero.m_byGrade = (byte)iHeroRefinement;

            kHeroList.Add(kHero);
        }
        else
        {
            // 보여줄 항목에 대한 설정
            Obj_HeroDeath.SetActive(true);
            Obj_DefenderState.SetActive(false);
            Obj_Mission.SetActive(false);

            Sprite_Mission1.gameObject.SetActive(false);
            Sprite_Mission2.gameObject.SetActive(false);
            Sprite_Mission3.gameObject.SetActive(false);

            Label_Mission.gameObject.SetActive(false);
            Sprite_Thumbnail.gameObject.SetActive(true);
            Label_Text.gameObject.SetActive(true);
            Obj_DestroyStar.SetActive(false);

            this.gameObject.SetActive(true);
            if (value != null)
            {
                Sprite_Thumbnail.atlas = BundleResources.Load("Atlases/" + value.AtlasName, typeof(UIAtlas)) as UIAtlas;
                Sprite_Thumbnail.spriteName = value.SpriteName1;
            }

            if (this.Tween_Alpha == null)
            {
                this.Tween_Alpha = this.GetComponent<TweenAlpha>();
            }

            if (this.Tween_Alpha != null)
            {
                this.Tween_Alpha.Reset();
                this.Tween_Alpha.Play(true);
            }
        }
    }

	public void ShowEffectForMission(int iMissionNum, bool bQueue = true)
	{
		if (this.gameObject.activeSelf == true && bQueue == true)
		{
			HeroInfo kHero = new HeroInfo();
			
            kHero.m_nUnitIndex = iMissionNum;
			kHero.m_byLevel = LV_FOR_MISSION;
			
			kHeroList.Add(kHero);
		}
		else
		{
			// 보여줄 항목에 대한 설정
			this.gameObject.SetActive(true);
			Obj_Mission.SetActive(true);
			Obj_DefenderState.SetActive(false);
            Obj_HeroDeath.SetActive(false);

            Sprite_Mission1.gameObject.SetActive(false);
            Sprite_Mission2.gameObject.SetActive(false);
            Sprite_Mission3.gameObject.SetActive(false);

            Label_Mission.gameObject.SetActive(true);
            Sprite_Thumbnail.gameObject.SetActive(false);
            Label_Text.gameObject.SetActive(false);
            Obj_DestroyStar.SetActive(false);

			// Mission numbers 1 to 3 each set the label and show their own sprite. Any other
			// number leaves all three sprites hidden and the label keeping its previous text.
			if(iMissionNum == 1)
			{
                Label_Mission.text = TableManager.GetETCString(350002303) + " : " + TableManager.GetETCString(350002304);

				Sprite_Mission1.gameObject.SetActive(true);
			}
			else if(iMissionNum == 2)
			{
                Label_Mission.text = TableManager.GetETCString(350002303) + " : " + TableManager.GetETCString(350002302);

				Sprite_Mission2.gameObject.SetActive(true);
			}
            else if (iMissionNum == 3)
            {
                Label_Mission.text = TableManager.GetETCString(350002303) + " : " + TableManager.GetETCString(350002305);

                Sprite_Mission3.gameObject.SetActive(true);
            }
			
			if(this.Tween_Alpha == null)
			{
				this.Tween_Alpha = this.GetComponent<TweenAlpha>();
			}
			
			if (this.Tween_Alpha != null)
			{
				this.Tween_Alpha.Reset();
				this.Tween_Alpha.Play(true);
			}
		}
	}

    public void ShowEffectForDestroyStar(int iStarNum, bool bQueue = true)
    {
        if (this.gameObject.activeSelf == true && bQueue == true)
        {
            HeroInfo kHero = new HeroInfo();

            kHero.m_nUnitIndex = iStarNum;
            kHero.m_byLevel = LV_FOR_DESTROY_STAR;

            kHeroList.Add(kHero);
        }
        else
        {
            // 보여줄 항목에 대한 설정
            this.gameObject.SetActive(true);
            Obj_DefenderState.SetActive(false);
            Obj_Mission.SetActive(false);
            Obj_HeroDeath.SetActive(false);

            Sprite_Mission1.gameObject.SetActive(false);
            Sprite_Mission2.gameObject.SetActive(false);
            Sprite_Mission3.gameObject.SetActive(false);

            Label_Mission.gameObject.SetActive(false);
            Sprite_Thumbnail.gameObject.SetActive(false);
            Label_Text.gameObject.SetActive(false);
            Obj_DestroyStar.SetActive(true);

            // A star count outside 1 to 3 leaves the star objects as they were last set. Only
            // Initialize and these branches change them.
            if (iStarNum == 1)
            {
                Obj_Star1.SetActive(true);
                Obj_Star2.SetActive(false);
                Obj_Star3.SetActive(false);
            }
            else if (iStarNum == 2)
            {
                Obj_Star1.SetActive(false);
                Obj_Star2.SetActive(true);
                Obj_Star3.SetActive(false);
            }
            else if (iStarNum == 3)
            {
				// Only the three-star case sets the global BackButtonLock, and nothing in this
				// class clears it again.
				GlobalData.Instance.BackButtonLock = true;
                Obj_Star1.SetActive(false);
                Obj_Star2.SetActive(false);
                Obj_Star3.SetActive(true);
            }
                        
            if (this.Tween_Alpha == null)
            {
                this.Tween_Alpha = this.GetComponent<TweenAlpha>();
            }

            if (this.Tween_Alpha != null)
            {
                this.Tween_Alpha.Reset();
                this.Tween_Alpha.Play(true);
            }
        }
    }

    private void OnCompleteTweenAlpha()
    {
        // An empty queue deactivates the view, which makes IsRemain return false and lets later
        // Show calls display immediately instead of queueing.
        if (kHeroList.Count == 0)
        {
            this.gameObject.SetActive(false);
        }
        else
        {
            HeroInfo kHero = kHeroList[0];
            kHeroList.RemoveAt(0);

			// Entries are dispatched by sentinel level. Any other level is a hero entry and goes
			// to ShowEffect with its stored level and refinement.
			if(kHero.m_byLevel == LV_FOR_MISSION)
			{
				ShowEffectForMission(kHero.m_nUnitIndex, false);
			}
            else if (kHero.m_byLevel == LV_FOR_DESTROY_STAR)
            {
                ShowEffectForDestroyStar(kHero.m_nUnitIndex, false);
            }
            else if (kHero.m_byLevel == LV_FOR_DEFENDER_STATE)
            {
                ShowEffectForDefenderState(kHero.m_nUnitIndex, false);
            }
			else
			{
				ShowEffect(kHero.m_nUnitIndex, kHero.m_byLevel, kHero.m_byGrade, false);
			}
            
        }
    }
}
