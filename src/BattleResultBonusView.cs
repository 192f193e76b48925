/*
 * Displays one post-battle bonus and tells Parent when it is done. ShowBonus keeps the reward in
 * mInfo and shows one panel, choosing resources first, then a hero, then an item; the resource and
 * item panels call OnFinishResult after FINISH_TIME, which sends OnFinishResult to Parent.
 * ShowStageFirstClearBonus shows a hero from a given index along with the first-clear title. Hero
 * panels place a 3D unit under Parent_Hero, and Clear destroys it, Parent_Hero's children and the
 * shared state so the view can be shown again.
 */
using UnityEngine;
using System.Collections.Generic;
using GameCore;
using TBL;
using TBL.WD_Hero;
using TBL.WD_Item;


public class BattleResultBonusView : MonoBehaviour
{
	/// <summary>
	/// Receives the OnFinishResult message from both OnFinishResult and AnimationEnd.
	/// </summary>
	public GameObject Parent;

	public GameObject Effect;
	public Animation	EffectEffectAni;
	public GameObject Effect2;

	public GameObject Panel_BonusItem;
	public GameObject Panel_BonusResource;
	public GameObject Panel_BonusHero;

	// 아이템
	public UISprite Sprite_Item;
	public UILabel Label_ItemName;
	public UILabel Label_ItemCount;

	// 리소스
	public UISprite Sprite_Gold;
	public UISprite Sprite_Manastone;
    public UISprite Sprite_Soul;
    public UISprite Sprite_Cash;
	public UILabel Label_ResourceCount;

	// 히어로
	public Transform Parent_Hero;
	public UILabel Label_HeroClass;
	public UILabel Label_HeroName;
	
	// 애니메이션
	public UITweener[] Tween_BonusItems;
	public UITweener[] Tween_BonusResources;
	public UITweener[] Tween_BonusHero;

	public GameObject Parent_3DObject;
	
	/// <summary>
	/// The hero model currently shown; it is destroyed before another is made and in Clear.
	/// </summary>
	GameObject GainHero;

	const float FINISH_TIME = 1.7f;
	/// <summary>
	/// Set once the first hero has been scaled by MultipleScale and reset only by Clear, so a hero
	/// made again before Clear keeps its instantiated scale.
	/// </summary>
	bool bUseHeroScale = false;
    public float MultipleScale = 2.0f;

    /// <summary>
    /// Reward from the last non-null ShowBonus; the parameterless Make3DHero reads its hero index
    /// from here.
    /// </summary>
    WD_Struct.ServerAddRewardInfo mInfo;

    public GameObject Obj_StageFirstClearRewardTitle;
    
	// 다 벗겨냈다.
	public void Clear( )
	{
		mInfo = null;
		Parent_3DObject.SetActive( false );
		DestroyImmediate( GainHero );

		GainHero = null;
		bUseHeroScale = false;
		// Undoes the 180 degree Y turn that Make3DHero gives Parent_Hero.
		Parent_Hero.transform.localRotation = Quaternion.identity;
		Panel_BonusItem.SetActive( false );
		Panel_BonusHero.SetActive( false );
		Panel_BonusResource.SetActive( false );


		// Children are gathered first because DestroyImmediate removes each one from Parent_Hero
		// at once, so destroying by index while reading childCount would skip every other child.
		List<GameObject> ObjectList = new List<GameObject>();
		for ( int i = 0; i < Parent_Hero.childCount; i++ )
		{
			ObjectList.Add(Parent_Hero.GetChild(i).gameObject);
		}

		int numObj = ObjectList.Count;
		for ( int i = 0; i < numObj; i++ )
		{
			DestroyImmediate( ObjectList[ i ] );
		}

		ObjectList.Clear( );
	}

	void Awake()
	{
		// Passing true finds tweens under the panels even while they are inactive, and these
		// arrays replace whatever was assigned in the inspector.
		Tween_BonusItems = Panel_BonusItem.GetComponentsInChildren< UITweener >( true );
		Tween_BonusResources = Panel_BonusResource.GetComponentsInChildren< UITweener >( true );
		Tween_BonusHero = Panel_BonusHero.GetComponentsInChildren< UITweener >( true );
	}

	void OnFinishedBoxEffect()
	{
		if( EffectEffectAni != null )
		{
			EffectEffectAni.gameObject.SetActive( false );
		}
	}

	// 보상 보여주세요.
	public void ShowBonus( WD_Struct.ServerAddRewardInfo kInfo )
	{
		// A null reward returns early and leaves mInfo and any panel shown earlier as they were.
		if( kInfo == null )
		{
			return;
		}

		mInfo = kInfo;

		// 공용
		UITweener[] EffectAnis = Effect2.GetComponentsInChildren< UITweener >();
		if( EffectAnis != null )
		{
			for( int i = 0; i < EffectAnis.Length; i++ )
			{
				EffectAnis[ i ].Reset();
				EffectAnis[ i ].Play( true );
			}
		}

        // Only one panel is shown, and any positive resource wins, so gold 100 with hero 5 shows
        // only the resource panel.
        if ( kInfo.m_nAddRewardGold > 0 
			|| kInfo.m_nAddRewardManaStone > 0
            || kInfo.m_nAddRewrdSoul > 0
            || kInfo.m_nAddRewrdCashPoint > 0)
		{
			// 자원 보여주세욤.
			if( Tween_BonusResources != null )
			{
				for( int i = 0; i < Tween_BonusResources.Length; i++ )
				{
					Tween_BonusResources[ i ].Reset();
					Tween_BonusResources[ i ].Play( true );
				}
			}

			Panel_BonusResource.gameObject.SetActive( true );

			Sprite_Gold.gameObject.SetActive( kInfo.m_nAddRewardGold > 0 ? true : false );
			Sprite_Manastone.gameObject.SetActive( kInfo.m_nAddRewardManaStone > 0 ? true : false );
            Sprite_Soul.gameObject.SetActive( kInfo.m_nAddRewrdSoul > 0 ? true : false );
            Sprite_Cash.gameObject.SetActive( kInfo.m_nAddRewrdCashPoint > 0 ? true : false );

			// Each positive amount overwrites the one before, so the label shows the last one in
			// the order gold, mana stone, soul, cash; gold 500 with soul 20 shows +20 while both
			// icons are visible.
			int m_nGetResourceCount = 0;
			if (kInfo.m_nAddRewardGold > 0) m_nGetResourceCount = kInfo.m_nAddRewardGold;
			if( kInfo.m_nAddRewardManaStone > 0 ) m_nGetResourceCount = kInfo.m_nAddRewardManaStone;
            if ( kInfo.m_nAddRewrdSoul > 0 ) m_nGetResourceCount = kInfo.m_nAddRewrdSoul;
            if ( kInfo.m_nAddRewrdCashPoint > 0 ) m_nGetResourceCount = kInfo.m_nAddRewrdCashPoint;

			Label_ResourceCount.text = "+" + GameCore.Utility.ConvertToMoneyString( m_nGetResourceCount, false );

			// Invoke finds the method by name, so renaming OnFinishResult breaks this call without
			// a compile error.
			Invoke( "OnFinishResult", FINISH_TIME );
		}
		else if ( kInfo.m_nAddRewardHeroIndex > 0 )
		{
            // The hero path hides the first-clear title that ShowStageFirstClearBonus turns on,
            // and it schedules no OnFinishResult call.
            if( Obj_StageFirstClearRewardTitle != null )
            {
                Obj_StageFirstClearRewardTitle.SetActive( false );
            }

			// 히어로 보여주세욤.
			if (Tween_BonusHero != null)
			{
				for (int i = 0; i < Tween_BonusHero.Length; i++)
				{
					Tween_BonusHero[i].Reset();
					Tween_BonusHero[i].Play(true);
				}
			}

			Panel_BonusHero.gameObject.SetActive( true );
            

			Make3DHero();
		}
		else if ( kInfo.m_kAddRewardItemInfo.m_nIndex > 0 )
		{

			// 아이템 보여주세욤.
			Panel_BonusItem.gameObject.SetActive( true );

			if( Tween_BonusItems != null )
			{
				for( int i = 0; i < Tween_BonusItems.Length; i++ )
				{
					Tween_BonusItems[ i ].Reset();
					Tween_BonusItems[ i ].Play( true );
				}
			}


			// 아이템이 3개 이상 일시에 표시
			// 이미지 들어갑니당.
			TBL.WD_Item.ItemInfo.Values kItemBase = TableManager.GetItemInfoByIndex( kInfo.m_kAddRewardItemInfo.m_nIndex );
			// If the item is not in the table, the sprite and count keep their last values while
			// the name below is still set.
			if( kItemBase != null )
			{
				Sprite_Item.atlas = BundleResources.Load( "Atlases/" + kItemBase.AtlasName, typeof( UIAtlas ) ) as UIAtlas;
				Sprite_Item.spriteName = kItemBase.SpriteName;

                // A count of 2 leaves the label empty, and a count of 5 gives *5.
                if ( kInfo.m_kAddRewardItemInfo.m_nCount > 2 )
				{
                    Label_ItemCount.text = "*" + ( kInfo.m_kAddRewardItemInfo.m_nCount ).ToString( );
				}
				else
				{
					Label_ItemCount.text = string.Empty;
				}
			}

            Label_ItemName.text = TableManager.GetItemName( kInfo.m_kAddRewardItemInfo.m_nIndex );

			
			Invoke( "OnFinishResult", FINISH_TIME );
		}
	}

    public void ShowStageFirstClearBonus( int HeroIndex , long HeroIdentity )
    {
        // 공용 - 이펙트 
        UITweener[] EffectAnis = Effect2.GetComponentsInChildren< UITweener >();
        if( EffectAnis != null )
        {
            for( int i = 0; i < EffectAnis.Length; i++ )
            {
                EffectAnis[ i ].Reset();
                EffectAnis[ i ].Play( true );
            }
        }
        
        // 히어로 보여주세욤
        if ( HeroIndex > 0 && HeroIndex != -1 )
        {
            if ( Tween_BonusHero != null )
            {
                for ( int i = 0; i < Tween_BonusHero.Length; i++ )
                {
                    Tween_BonusHero[ i ].Reset( );
                    Tween_BonusHero[ i ].Play( true );
                }
            }

            Panel_BonusHero.gameObject.SetActive( true );
            
            // 스테이지 첫 클리어 보상 Title을 보여주도록 한다.
            if ( Obj_StageFirstClearRewardTitle != null )
            {
                Obj_StageFirstClearRewardTitle.SetActive( true );
            }

            // This overload does not set mInfo, so a later call to the parameterless Make3DHero
            // still uses the reward from ShowBonus.
            Make3DHero( HeroIndex );
        }
    }

    /// <summary>
    /// Builds one &amp; per grade after capping Grade at UnitManager's MaxHeroGrade; grade 3 gives
    /// &amp;&amp;&amp;, and zero or a negative grade gives an empty string.
    /// </summary>
    public string ChangeGradeToStar( int Grade , int MaxGrade )
    {
        string strStarForm = string.Empty;
        if ( Grade >= UnitManager.Instance.MaxHeroGrade )
            Grade = UnitManager.Instance.MaxHeroGrade;

        if ( MaxGrade >= UnitManager.Instance.MaxHeroGrade )
            MaxGrade = UnitManager.Instance.MaxHeroGrade;


        for ( int i = 0 ; i < Grade ; ++i )
        {
            strStarForm += "&";
        }

        return strStarForm;
    }

	void Make3DHero()
	{
		if( mInfo == null )
		{
			return;
		}

		if( GainHero != null )
		{
			DestroyImmediate( GainHero );
            GainHero = null;
		}

        // If no unit is created, the labels below are still filled.
        GainHero = UnitManager.Instance.InstantiateUnitForUI( mInfo.m_nAddRewardHeroIndex );

		if( GainHero != null )
		{
			NGUITools.SetLayer( GainHero, LayerMask.NameToLayer( "GUI" ) );

			// Setting parent keeps the world position, so the local position is zeroed next to
			// center the hero in Parent_Hero.
			GainHero.transform.parent = Parent_Hero;
			GainHero.transform.localPosition = new Vector3( 0.0f, 0.0f, 0.0f );

			if ( bUseHeroScale == false )
			{
				GainHero.transform.localScale = new Vector3( GainHero.transform.localScale.x * MultipleScale , GainHero.transform.localScale.y * MultipleScale, GainHero.transform.localScale.z * MultipleScale );
				bUseHeroScale = true;
			}

			GainHero.transform.localEulerAngles = new Vector3( 5, 0, 0 ); // 카메라가 빗쳐져 있어서. 캐릭터도 로테이션 해줌.
			Parent_Hero.transform.localEulerAngles = new Vector3( 0, 180, 0 ); // 카메라가 빗쳐져 있어서. 캐릭터도 로테이션 해줌.
		}

		// 얻은 히어로 정보 세팅하기.
		HeroBase.Values kHeroBase = TableManager.GetHeroBase( mInfo.m_nAddRewardHeroIndex );
		if( kHeroBase != null )
		{
            Label_HeroClass.text = ChangeGradeToStar( kHeroBase.Class , kHeroBase.MaxClass );
		}

        Label_HeroName.text = TableManager.GetHeroTypeName( mInfo.m_nAddRewardHeroIndex ) + " " + TableManager.GetHeroName( mInfo.m_nAddRewardHeroIndex);
	}

	void Make3DHero( int HeroIndex )
	{
		// Only zero is rejected here; ShowStageFirstClearBonus already skips indices that are not
		// positive.
		if( HeroIndex == 0 )
		{
			return;
		}

		if( GainHero != null )
		{
			DestroyImmediate( GainHero );
			GainHero = null;
		}

        GainHero = UnitManager.Instance.InstantiateUnitForUI( HeroIndex );

		if( GainHero != null )
		{
			NGUITools.SetLayer( GainHero, LayerMask.NameToLayer( "GUI" ) );

			GainHero.transform.parent = Parent_Hero;
			GainHero.transform.localPosition = new Vector3( 0.0f, 0.0f, 0.0f );

			if ( bUseHeroScale == false )
			{
				GainHero.transform.localScale = new Vector3( GainHero.transform.localScale.x * MultipleScale , GainHero.transform.localScale.y * MultipleScale, GainHero.transform.localScale.z * MultipleScale );
				bUseHeroScale = true;
			}

			GainHero.transform.localEulerAngles = new Vector3( 5, 0, 0 ); // 카메라가 빗쳐져 있어서. 캐릭터도 로테이션 해줌.
			Parent_Hero.transform.localEulerAngles = new Vector3( 0, 180, 0 ); // 카메라가 빗쳐져 있어서. 캐릭터도 로테이션 해줌.
		}

		// 얻은 히어로 정보 세팅하기.
		HeroBase.Values kHeroBase = TableManager.GetHeroBase( HeroIndex );
		if( kHeroBase != null )
		{
            Label_HeroClass.text = ChangeGradeToStar( kHeroBase.Class , kHeroBase.MaxClass );
		}

        Label_HeroName.text = TableManager.GetHeroTypeName( HeroIndex ) + " " + TableManager.GetHeroName( HeroIndex );
	}

	void OnFinishResult()
	{
		// Skips notifying Parent when this view was deactivated before the delayed call arrived.
		if ( !gameObject.activeSelf ) return;

		// 끝났삼.
		if( Parent != null )
		{
			// SendMessage with default options logs an error if nothing on Parent has an
			// OnFinishResult method.
			Parent.SendMessage( "OnFinishResult" );
		}
	}

	/// <summary>
	/// Shows the 3D parent that Clear hid and notifies Parent at once, with no active-state check.
	/// </summary>
	public void AnimationEnd()
	{
		Parent_3DObject.SetActive( true );

		if( Parent != null)
		{
			Parent.SendMessage( "OnFinishResult");
		}
	}

	public void AnimationPause()
	{

	}

	public void AnimationResume()
	{

	}
}
