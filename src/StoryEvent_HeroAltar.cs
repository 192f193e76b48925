/*
 * Walks the player through placing a hero statue on the altar building as a chain of steps tracked
 * in mEvent. StartStoryEvent checks that an altar exists with no statue and that the story's hero
 * is owned, then runs the first step. Each DoSubEvent call points the indicator at one target and
 * sets UIButtonMessage.ListEnableBtn to it. Callbacks from Parent (indicator clicks, building
 * selection, statue set or reset) move mEvent on and call DoSubEvent again. EndTutorial undoes the
 * Parent state set at start and reports the story index back to Parent.
 */
using UnityEngine;
using System.Linq;


/// <summary>
/// 영웅상 배치 튜토리얼
/// </summary>
public class StoryEvent_HeroAltar : MainTutorialBase
{
	/// <summary>
	/// Steps in the order the player meets them. Only the handlers below change steps, and
	/// ViewTooltip is reached only from ClickArrange once a statue is on the altar.
	/// </summary>
	public enum SubEvent
	{
		ClickAltarOfHero,
		ClickEnterAlter,
		ClickArrange,
		ViewTooltip,
		DefenceSkillComment,
		ClickCloseBtn,
	}

	/// <summary>
	/// Zoom and duration used when the camera moves onto the altar in the ClickEnterAlter step; the
	/// scroll and the zoom share the time, so both end together.
	/// </summary>
	private const float BUILDING_SELECT_ZOOM_VALUE 								= 15f;
	private const float BUILDING_SELECT_ZOOM_TIME 								= 1f;

	/// <summary>
	/// Current step; every handler reads it to decide what follows, so it must be set before
	/// DoSubEvent is called.
	/// </summary>
	private SubEvent mEvent;
	private TBL.WD_TutorialStory.Story.Values mStory;

	/// <summary>
	/// Reset to false when ClickEnterAlter runs; the click guard in OnClickSelectBuilding reads
	/// MainTutorial.Instance.IsClick, not this field.
	/// </summary>
	public bool IsClick;


	/// <summary>
	/// Returns false and finishes the story at once when there is no altar, when the altar already
	/// holds a statue (StatueUnitIndex above 0), or when the player owns none of the story's hero.
	/// mStory is assigned first so EndTutorial can report its Index on these early exits.
	/// </summary>
	public bool StartStoryEvent( TBL.WD_TutorialStory.Story.Values kStory, bool bCheckOverlapped )
	{
		mStory = kStory;

		mEvent = SubEvent.ClickAltarOfHero;

		// The target hero is recorded on Parent before the checks, and EndTutorial clears it again
		// on either exit path.
		Parent.mTutorialTargetHero								= new WD_Struct.HeroInfo();
		Parent.mTutorialTargetHero.m_nUnitIndex					= mStory.Event_Hero;
		Parent.AltarHeroIndex									= mStory.Event_Hero;

		StatueBuilding kBuilding								= EntityMaster.Instance.GetBuildingByType( WD_Define.BUILDING_TYPE.BT_ALTAR ) as StatueBuilding;

		if ( kBuilding == null || kBuilding.StatueUnitIndex > 0 )
		{
			EndTutorial();
			return false;
		}

		if ( UserDataManager.Instance.GetHeroCount( kStory.Event_Hero ) == 0 )
		{
			EndTutorial();
			return false;
		}

		Parent.HideTalkBox();
		Parent.Obj_Background.gameObject.SetActive( true );

		// Building selection stays off until the ClickAltarOfHero step turns it back on after
		// placing the indicator.
		Parent.IsEnableToSelectBuilding							= false;

		DoSubEvent( mEvent );

		return true;
	}

	/// <summary>
	/// Restores the Parent flags that StartStoryEvent and the steps changed, closes building menus
	/// when a town exists, then reports completion with the story's index.
	/// </summary>
	public override void EndTutorial( bool bSendStep = true )
	{
		UIButtonMessage.ListEnableBtn 								= null;

		Parent.Obj_Background.gameObject.SetActive( false );
		Parent.AltarHeroIndex										= 0;

		Parent.IsEnableToSelectBuilding								= true;
		Parent.mTutorialTargetHero									= null;
		Parent.mTutorialTargetHeroName								= string.Empty;

		Parent.HideIndicator();
		Parent.HideTalkBox();

		if ( TownMaster.Instance != null )
		{
			TownMaster.Instance.OffAllBuildingMenu( false );
		}

		Parent.OnFinishedSubEvent( mStory.Index );
	}

    /// <summary>
    /// Clears any building selection and menu, re-checks the altar as StartStoryEvent does, and
    /// restarts from the first step instead of replaying the stored one.
    /// </summary>
    public override void ResumeTutorial()
	{
        RebuildUIViewController.Instance.SelectedBuilding = null;								//재 선택 처리

        TownMaster.Instance.TownMainView._GamePlayViewController.OffAllBuildingMenu( true, true, false, false );
        TownMaster.Instance.TownMainView._GamePlayViewController.ResetSelectBuilding();

		IsPause = false;

		StatueBuilding kBuilding = EntityMaster.Instance.GetBuildingByType( WD_Define.BUILDING_TYPE.BT_ALTAR ) as StatueBuilding;

		if ( kBuilding == null || kBuilding.StatueUnitIndex > 0 )
		{
			EndTutorial();
			return;
		}

		mEvent = SubEvent.ClickAltarOfHero;
		DoSubEvent( mEvent );
	}

	public override void OnClickBackButton( GameObject kObject )
	{
	}

	/// <summary>
	/// Indicator clicks act on three steps only: ClickEnterAlter moves to ClickArrange, ViewTooltip
	/// moves to DefenceSkillComment, and ClickCloseBtn ends the story. For any other step the
	/// current step is simply shown again.
	/// </summary>
	public override void OnClickIndicator( GameObject kObject )
	{
		if ( mEvent == SubEvent.ClickEnterAlter )
		{
			mEvent										= SubEvent.ClickArrange;
		}
		else if ( mEvent == SubEvent.ViewTooltip )
		{
			mEvent										= SubEvent.DefenceSkillComment;
		}
		else if ( mEvent == SubEvent.ClickCloseBtn )
		{
            TownMaster.Instance.TownMainView._GamePlayViewController.OffAllBuildingMenu( true, true, false, false );//선택된 건물 메뉴가 확실하게 닫히게 함

			EndTutorial();
			return;
		}

		DoSubEvent( mEvent );
	}

	/// <summary>
	/// MainTutorial.Instance.IsClick drops repeat selections until ClickActionDelay clears it.
	/// Selecting the altar during the first step moves on to ClickEnterAlter. Selecting nothing or
	/// another building from a later step sends the player back to ClickAltarOfHero.
	/// </summary>
	public override void OnClickSelectBuilding( DefaultBuilding kBuilding )
	{
		if(MainTutorial.Instance.IsClick == true)
			return;
		MainTutorial.Instance.IsClick = true;
		MainTutorial.Instance.ClickActionDelay();

		base.OnClickSelectBuilding( kBuilding );

		// When kBuilding is null this block already resets mEvent, so the check below sees
		// ClickAltarOfHero and doesn't run the step a second time.
		if(kBuilding == null &&  mEvent != SubEvent.ClickAltarOfHero)
		{
			mEvent  = SubEvent.ClickAltarOfHero;
			DoSubEvent( mEvent );
		}

		StatueBuilding kAltar = kBuilding as StatueBuilding;
		if ( kAltar == null )
		{
			if ( mEvent != SubEvent.ClickAltarOfHero )
			{
				mEvent = SubEvent.ClickAltarOfHero;
				DoSubEvent( mEvent );
			}

			return;
		}

		// An altar selected after the first step is over leaves the step unchanged.
		if ( mEvent == SubEvent.ClickAltarOfHero )
		{
			mEvent = SubEvent.ClickEnterAlter;
			DoSubEvent( mEvent );
		}
	}

	/// <summary>
	/// Placing the statue jumps straight to the close-button step; removing it (OnResetAltarHero)
	/// returns to ClickArrange.
	/// </summary>
	public override void OnSetAltarHero()
	{
		base.OnSetAltarHero();

		mEvent = SubEvent.ClickCloseBtn;
		DoSubEvent( mEvent );
	}

	public override void OnResetAltarHero()
	{
		base.OnResetAltarHero();

		mEvent = SubEvent.ClickArrange;
		DoSubEvent( mEvent );
	}

	#region Private Function
	/// <summary>
	/// Shows one step. Each branch hides or shows the dimmed background and talk box, finds the
	/// target object, places the indicator on it and, when the target is found, makes it the value
	/// of UIButtonMessage.ListEnableBtn.
	/// </summary>
	private void DoSubEvent( SubEvent eType )
	{
		// Cleared first, so a step whose target isn't found keeps no button from the previous
		// step.
		UIButtonMessage.ListEnableBtn 		= null;

		if ( eType == SubEvent.ClickAltarOfHero )
		{
			if ( TownMaster.Instance != null )
			{
				TownMaster.Instance.ChangeTownMenuForTutorial();
			}

			StatueBuilding kBuilding			= EntityMaster.Instance.GetBuildingByType( WD_Define.BUILDING_TYPE.BT_ALTAR ) as StatueBuilding;

			// The altar is checked again here because this step is also reached from deselection
			// and from indicator clicks, not only from StartStoryEvent.
			if ( kBuilding == null || kBuilding.StatueUnitIndex > 0 )
			{
				EndTutorial();
				return;
			}

			Parent.HideIndicator();
			Parent.Obj_Background.gameObject.SetActive( false );

			bool bScroll						= true;

			// The indicator delay matches the 0.5 second scroll. When ScrollSmooth returns false
			// the indicator appears at once, with a delay of 0 instead of 0.5.
			if ( Parent.WorldCamera.ScrollSmooth( kBuilding.GetPosition(), 0.5f, true, LandCamera.ScrollRangeType.RangeLarge, false ) == false )
			{
				bScroll							= false;
			}

			// Falls back to the building's own transform when it has no NodeTop marker.
			Transform chTarget					= kBuilding.NodeTop;

			if ( chTarget == null )
			{
				chTarget = kBuilding.transform;
			}

			if ( Parent.BtnList.Panel_BuildingMenu != null )
			{
				Parent.BtnList.Panel_BuildingMenu.SetActive( false );
			}

			// Here the whole Parent object is the enabled target, since the altar is picked
			// through OnClickSelectBuilding, not through a UI button.
			Parent.IsEnableToSelectBuilding		= true;
			Parent.ShowIndicator( chTarget, MainTutorial.IndicatorType.TopToDown, new Vector3( 0f, -50f, 0f ), ( bScroll ? 0.5f : 0f ), false, false );
			UIButtonMessage.ListEnableBtn 		= Parent.gameObject;
		}
		else if ( eType == SubEvent.ClickEnterAlter )
		{
			StatueBuilding kBuilding			= EntityMaster.Instance.GetBuildingByType( WD_Define.BUILDING_TYPE.BT_ALTAR ) as StatueBuilding;
			if ( kBuilding != null )
			{
				LandCamera.Instance.ScrollSmooth( kBuilding.GetPosition(), BUILDING_SELECT_ZOOM_TIME, false, LandCamera.ScrollRangeType.RangeNone, false );
				LandCamera.Instance.ChangeZoomSmooth( BUILDING_SELECT_ZOOM_VALUE, BUILDING_SELECT_ZOOM_TIME );
			}

			Parent.Obj_Background.gameObject.SetActive( false );
			if ( Parent.BtnList.Panel_BuildingMenu != null )
			{
				Parent.BtnList.Panel_BuildingMenu.SetActive( true );
			}

			Parent.HideTalkBox();
			// Looks up the work button inside the altar's building menu panel, which was activated
			// just above.
			GameObject kBtn						= Parent.FindWithHierarchy( "Panel (BuildingMenu_Altar)", "2_Work Button", true );
			if ( kBtn != null )
			{
				Parent.ShowIndicator( kBtn.transform, MainTutorial.IndicatorType.TopToDown, new Vector3( 0f, 20f, 0f ), 0.2f, false, true );
				UIButtonMessage.ListEnableBtn 	= kBtn;
			}
			
			IsClick								= false;
		}
		else if ( eType == SubEvent.ClickArrange )
		{
			StatueBuilding kBuilding			= EntityMaster.Instance.GetBuildingByType( WD_Define.BUILDING_TYPE.BT_ALTAR ) as StatueBuilding;
			// A statue already on the altar means the arrange step is done, so the tooltip step
			// runs instead of the arrange indicator code below.
			if ( kBuilding != null && kBuilding.StatueUnitIndex > 0 )
			{
				mEvent 							= SubEvent.ViewTooltip;
				DoSubEvent( mEvent );
				return;
			}

			Parent.Obj_Background.gameObject.SetActive( false );
			Parent.HideTalkBox();
            
			// The Set button is looked up under the object named by mTutorialTargetHeroName; if
			// nothing is found no indicator is shown and ListEnableBtn stays null.
			GameObject kBtn						= Parent.FindWithHierarchy( Parent.mTutorialTargetHeroName, "Image Button (Set)", true );
			if ( kBtn != null )
			{
				Parent.ShowIndicator( kBtn.transform, MainTutorial.IndicatorType.TopToDown, new Vector3( 0f, 0f, 0f ), 0f, false, false );
				UIButtonMessage.ListEnableBtn 	= kBtn;
			}
		}
		else if ( eType == SubEvent.ViewTooltip )
		{
			Parent.Obj_Background.gameObject.SetActive( false );

			GameObject kInfo					= Parent.FindWithHierarchy( "AltarHeroPlacedInfo", "Sprite (SkillImage)", true );
            if (kInfo != null)
            {
                Parent.ShowIndicator(kInfo.transform, MainTutorial.IndicatorType.TopToDown, new Vector3(0f, 30f, 0f), 0f, true, true);
                UIButtonMessage.ListEnableBtn = kInfo;
            }
		}
		else if ( eType == SubEvent.DefenceSkillComment )
		{
			// This step only dims the screen and hides the indicator; no handler in this class
			// moves past it.
			Parent.Obj_Background.gameObject.SetActive( true );
			Parent.HideIndicator();
		}
		else if ( eType == SubEvent.ClickCloseBtn )
		{
			Parent.Obj_Background.gameObject.SetActive( false );
			Parent.HideIndicator();
			Parent.HideTalkBox();

			// The indicator points from the left (x offset -20) at the menu base close button;
			// clicking it ends the story through OnClickIndicator.
			GameObject kBtn						= Parent.FindWithHierarchy( "Panel (Menu Base)", "Image Button (Menu Base Close)", false );
            if (kBtn != null)
            {
                Parent.ShowIndicator(kBtn.transform, MainTutorial.IndicatorType.LeftToRight, new Vector3(-20f, 0f, 0f), 0f, false, true);
                UIButtonMessage.ListEnableBtn = kBtn;
            }
		}
	}
	#endregion
}
