/*
 * Guides the player through equipping a gem on a hero: open the hero lobby, pick a hero, open gem
 * settings, read three talk-box comments, pick a gem, pick a slot, confirm, and close the view.
 * mEvent holds the current step. OnClickIndicator, OnClickNextStep, OnSelectLobbyHero and
 * OnHeroEquipGem each advance it from specific steps and call DoSubEvent, which shows that step's
 * talk box and indicator. StartStoryEvent skips everything when IsCompleted finds the work already
 * done, and ResumeTutorial replays the stored step instead of starting over.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;


/// <summary>
/// 젬 장착
/// </summary>
public class StoryEvent_HeroEquipGem : MainTutorialBase
{
	/// <summary>
	/// ClickHeroLobby, ClickEquipGem, EquipGem, SelectSlot and CloseButton advance on indicator
	/// clicks. SelectHero advances on a lobby hero pick, the three CommentGem steps on next-step
	/// clicks, and PopupOKEquipGem on the equip callback. EndComment finishes the story.
	/// </summary>
	private enum SubEvent
	{
		ClickHeroLobby,
		SelectHero,
		ClickEquipGem,
		CommentGem1,
		CommentGem2,
		CommentGem3,
		EquipGem,
		SelectSlot,
		PopupOKEquipGem,
		CloseButton,
		EndComment
	}

	private SubEvent mEvent;
	private TBL.WD_TutorialStory.Story.Values mStory;

	/// <summary>
	/// Return-to-town button, looked up once in the SelectHero step and kept for later calls.
	/// </summary>
	private GameObject kBtnGoToTown;

	/// <summary>
	/// True when any owned hero already has a gem in some slot (gem index above 0), or when the
	/// first hero team holds no hero index above 0. A first team of [0, 0, 0] returns true even
	/// with no gems, while [12, 0, 0] with no gems returns false, as does a null first team.
	/// </summary>
	public bool IsCompleted()
    {
		for(int i = 0; i < UserDataManager.Instance.MyHeroList.elementVector.Count; i++)
		{
			WD_Struct.HeroInfo kHero						= UserDataManager.Instance.MyHeroList.elementVector[ i ];
			if ( kHero == null )
			{
				continue;
			}

            // Null heroes are skipped; Find returns the first slot with a positive gem index, or
            // null.
            WD_Struct.GemSlotInfo kGem = kHero.m_kGemSlotList.elementVector.Find(x => x.m_nGemIndex > 0);

            if ( kGem != null ) 
            { 
                return true;
            }
		}
		
		// Only the team at index 0 is checked, and the list must hold at least one team for this
		// index to succeed.
		WD_Struct.HeroTeamInfo kTeam						= UserDataManager.Instance.MyHeroTeam.m_kHeroTeamInfoList.elementVector[ 0 ];
		if ( kTeam != null )
		{
			int nHeroCount									= 0;
			for ( int i = 0; i < kTeam.m_kHeroList.elementVector.Count; i++ )
			{
				if ( kTeam.m_kHeroList.elementVector[ i ] > 0 )
				{
					nHeroCount++;
				}
			}

			if(nHeroCount == 0)
				return true;
		}

		return false;
	}

	/// <summary>
	/// mStory is set before the completion check so EndTutorial can report its index on the early
	/// exit. Otherwise the town buttons are configured, the back button is locked, the town menu is
	/// switched for the tutorial and the first step runs.
	/// </summary>
	public bool StartStoryEvent( TBL.WD_TutorialStory.Story.Values kStory, bool bCheckOverlapped )
	{
		mStory				= kStory;

		mEvent				= SubEvent.ClickHeroLobby;
		
		if(IsCompleted() == true)
		{
			EndTutorial();
			return false;
		}

		Parent.ConfigureTownButtons(true);

		GlobalData.Instance.BackButtonLock				= true;

		base.StartTutorial();

		if ( TownMaster.Instance != null )
		{
			TownMaster.Instance.CloseTeamBuffGuide();
			TownMaster.Instance.ChangeTownMenuForTutorial();
		}

		// No follow-on tutorial is chained after this one.
		IsExistNextTutorial	= false;
		DoSubEvent( mEvent );

		return true;
	}

	/// <summary>
	/// Only reports the story index to Parent; view and button state is left as the last step set
	/// it.
	/// </summary>
	public override void EndTutorial( bool bSendStep = true )
	{
		Parent.OnFinishedSubEvent( mStory.Index );
	}

	public override void PauseTutorial()
	{
		base.PauseTutorial();
	}

	/// <summary>
	/// Shows the stored step again, so resuming mid-flow returns to the same indicator.
	/// </summary>
	public override void ResumeTutorial()
	{
		base.ResumeTutorial();
		DoSubEvent( mEvent );
	}
	
	/// <summary>
	/// Next-step clicks only walk the three comment steps in order, and CommentGem3 leads to
	/// EquipGem; during other steps they change nothing here.
	/// </summary>
	public override void OnClickNextStep( UnityEngine.GameObject kObject )
	{
		base.OnClickNextStep( kObject );

		if ( mEvent == SubEvent.CommentGem1 )
		{
			mEvent = SubEvent.CommentGem2;
			DoSubEvent( mEvent );
		}
		else if ( mEvent == SubEvent.CommentGem2 )
		{
			mEvent = SubEvent.CommentGem3;
			DoSubEvent( mEvent );
		}
		else if ( mEvent == SubEvent.CommentGem3 )
		{
			mEvent = SubEvent.EquipGem;
			DoSubEvent( mEvent );
		}
	}
	
	public override void OnClickIndicator( GameObject kObject )
	{
		base.OnClickIndicator( kObject );

		if ( mEvent == SubEvent.ClickHeroLobby )
		{
			mEvent = SubEvent.SelectHero; 
			DoSubEvent( mEvent );
		}
		else if ( mEvent == SubEvent.ClickEquipGem )
		{
			mEvent = SubEvent.CommentGem1; 
			DoSubEvent( mEvent );
		}
		else if ( mEvent == SubEvent.EquipGem )
		{
			mEvent = SubEvent.SelectSlot;
			DoSubEvent( mEvent );
		}
		else if ( mEvent == SubEvent.SelectSlot )
		{
			mEvent = SubEvent.PopupOKEquipGem;
			DoSubEvent( mEvent );
		}
		else if ( mEvent == SubEvent.CloseButton )
		{
			mEvent = SubEvent.EndComment;
			DoSubEvent( mEvent );
		}
		else if ( mEvent == SubEvent.EndComment )
		{
			EndTutorial();
		}
	}

	public override void OnFinishedDelayCall( int iElement )
	{
		base.OnFinishedDelayCall( iElement );
	}

	/// <summary>
	/// Only a hero picked during SelectHero moves the flow on; picks in other steps reach the base
	/// handler alone.
	/// </summary>
	public override void OnSelectLobbyHero( WD_Struct.HeroInfo kInfo )
	{
		base.OnSelectLobbyHero( kInfo );

		if ( mEvent == SubEvent.SelectHero )
		{
			mEvent = SubEvent.ClickEquipGem;

			DoSubEvent( mEvent );
		}
	}
	
	/// <summary>
	/// An equip counts only while the confirm step is showing, and it leads to the close-button
	/// step.
	/// </summary>
	public override void OnHeroEquipGem( long HeroDBKey, byte SlotIndex, int ItemIndex )
	{
		base.OnHeroEquipGem( HeroDBKey, SlotIndex, ItemIndex );

		if ( mEvent == SubEvent.PopupOKEquipGem )
		{
			mEvent = SubEvent.CloseButton;
			DoSubEvent( mEvent );
		}
	}
	
	public override void OnClickBackButton( GameObject kObject )
	{
		base.OnClickBackButton( kObject );
	}

	/// <summary>
	/// Shows one step: clears ListEnableBtn, sets the background, talk box and indicator, and when
	/// the step's target object is found makes it the enabled button.
	/// </summary>
	private void DoSubEvent( SubEvent eType )
	{
		UIButtonMessage.ListEnableBtn = null;

		if ( eType == SubEvent.ClickHeroLobby )
		{
			Parent.Obj_Background.gameObject.SetActive( false );

			Parent.HideTalkBox();

			GameObject kBtn = Parent.FindWithHierarchy( "UI Root (_Town Menu)", "5_Hero Button", true );

            if (kBtn != null)
            {
                Parent.ShowIndicator(kBtn.transform, MainTutorial.IndicatorType.TopToDown, new Vector3(0f, 20f, 0f), 0f, false, true);
                UIButtonMessage.ListEnableBtn = kBtn;
            }
		}
		else if ( eType == SubEvent.SelectHero )
		{
			// The team selector is hidden while a hero is picked and shown again in ClickEquipGem.
			if ( Parent.BtnList.Obj_TeamSelect != null )
			{
				Parent.BtnList.Obj_TeamSelect.SetActive( false );
			}
			// Parent itself is the enabled target because the hero pick is reported through
			// OnSelectLobbyHero, not through an indicated button.
			UIButtonMessage.ListEnableBtn = Parent.gameObject;

			Parent.Obj_Background.gameObject.SetActive( false );
			Parent.HideIndicator();
			Parent.ShowTalkBox( Tutorial.TalkType.Small, 580000253, true, true, 0f, 0f, 0f, false, string.Empty );

			GameObject kBtn = Parent.FindWithHierarchy( "HeroLobby01", "Panel(FirstHero)", true );
			if ( kBtn != null )
			{
				// The indicator sits 300 units above the first hero panel and is not put into
				// ListEnableBtn.
				Parent.ShowIndicator( kBtn.transform, MainTutorial.IndicatorType.TopToDown, new Vector3( 0f, 300f, 0f ), 0f, false, false );
			}

            if (kBtnGoToTown == null)
            {
                kBtnGoToTown = Parent.FindWithHierarchy("UI Root (_Town Menu)", "Panel (Return Town)", "Image Button (Return Town Btn)", true);
            }
		}
		else if ( eType == SubEvent.ClickEquipGem )
		{
			if ( Parent.BtnList.Obj_TeamSelect != null )
			{
				Parent.BtnList.Obj_TeamSelect.SetActive( true );
			}

			Parent.Obj_Background.gameObject.SetActive( false );

			Parent.HideTalkBox();

			GameObject kBtn = Parent.FindWithHierarchy("UI Root (_Town Menu)", "Image Button (GemSetting)", false);

            if (kBtn != null)
            {
                Parent.ShowIndicator(kBtn.transform, MainTutorial.IndicatorType.TopToDown, new Vector3(0f, 15f, 0f), 0f, false, true);
                UIButtonMessage.ListEnableBtn = kBtn;
            }
		}
		else if ( eType == SubEvent.CommentGem1 )
		{
			Parent.Obj_Background.gameObject.SetActive( true );
			Parent.HideIndicator();
			// The three comment steps are alike apart from the text id, and each moves on through
			// OnClickNextStep.
			Parent.ShowTalkBox( Tutorial.TalkType.Small, 580000254, true, true, 0f, 0f, 0f, true, string.Empty );
		}
		else if ( eType == SubEvent.CommentGem2 )
		{
			Parent.Obj_Background.gameObject.SetActive( true );
			Parent.HideIndicator(); 
			Parent.ShowTalkBox( Tutorial.TalkType.Small, 580000255, true, true, 0f, 0f, 0f, true, string.Empty );
		}
		else if ( eType == SubEvent.CommentGem3 )
		{
			Parent.Obj_Background.gameObject.SetActive( true );
			Parent.HideIndicator(); 
			Parent.ShowTalkBox( Tutorial.TalkType.Small, 580000256, true, true, 0f, 0f, 0f, true, string.Empty );
		}
		else if ( eType == SubEvent.EquipGem )
		{
			Parent.Obj_Background.gameObject.SetActive( false );
			Parent.HideIndicator();

			// Renames each gem entry to its gem level as two digits so that name order follows
			// level order; entries with no item or gem table row keep their old name.
			foreach ( HeroGemSettingListItem ct in HeroManageGemSettingView.Instance.GemViewList )
			{
				TBL.WD_Item.ItemInfo.Values kItem									= TableManager.GetItemBase( ct.GemInfo.m_nIndex );
				if(kItem == null)
				{
					continue;
				}
				
				TBL.WD_Gem.GemInfo.Values kGem										= TableManager.GetGemBase( kItem.GemIndex );

				if ( kGem == null )
				{
					continue;
				}

				int seqValue												 		= kGem.Level;
				
				// Levels below 10 get a leading zero, so level 7 becomes "07" and sorts before
				// "12"; the padding keeps this order for levels 0 to 99.
				if ( seqValue > 9 )
				{
					ct.transform.name 										= seqValue.ToString();//정렬 처리
				}
				else
				{
					ct.transform.name 										= "0" + seqValue.ToString();//정렬 처리
				}
			}
			
			// The grid is repositioned only after every entry has been renamed.
			HeroManageGemSettingView.Instance.Grid_GemList.Reposition();
			
			Parent.ShowTalkBox( Tutorial.TalkType.Small, 580000257, true, true, 0f, 0f, 0f, false, string.Empty );

			if( HeroManageGemSettingView.Instance.GemViewList.Count > 0 )
			{
				// list is the view's own GemViewList, so the sort reorders it in place; afterwards
				// the first entry has the lowest name, which is the lowest padded level.
				List<HeroGemSettingListItem> list									= HeroManageGemSettingView.Instance.GemViewList;
				
				list.Sort( ( kFirst, kSecond ) =>
				{
					return kFirst.name.CompareTo( kSecond.name );
				});
				
				HeroGemSettingListItem kFirstView									= list[ 0 ];
				
				GameObject kMsg														= kFirstView.Msg_SelectGem.gameObject;
				if ( kMsg != null )
				{
					Parent.ShowIndicator( kMsg.transform, MainTutorial.IndicatorType.TopToDown, new Vector3( 0f, 15f, 0f ), 0f, false, true );
					UIButtonMessage.ListEnableBtn = kMsg;
				}

				// The gem list panel stays disabled while the first gem is indicated and is
				// enabled again when SelectSlot starts.
				HeroManageGemSettingView.Instance.DPanel_GemList.enabled		= false;
			}
		}
		else if ( eType == SubEvent.SelectSlot )
		{
			HeroManageGemSettingView.Instance.DPanel_GemList.enabled			= true;
			
			Parent.Obj_Background.gameObject.SetActive( false );
			Parent.HideIndicator();
			Parent.HideTalkBox();


			GameObject kSlotBtn													= null;

			// Uses the first active slot button among slots 1 and 2; otherwise slot 3 is used
			// whether or not it is active.
			if ( HeroManageGemSettingView.Instance._HeroManageGemSlotView.Btn_Slot1_GemSetting.gameObject.activeSelf == true )
			{
				kSlotBtn														= HeroManageGemSettingView.Instance._HeroManageGemSlotView.Btn_Slot1_GemSetting.gameObject;
			}
			else if ( HeroManageGemSettingView.Instance._HeroManageGemSlotView.Btn_Slot2_GemSetting.gameObject.activeSelf == true )
			{
				kSlotBtn														= HeroManageGemSettingView.Instance._HeroManageGemSlotView.Btn_Slot2_GemSetting.gameObject;
			}
			else
			{
				kSlotBtn														= HeroManageGemSettingView.Instance._HeroManageGemSlotView.Btn_Slot3_GemSetting.gameObject;
			}

			if ( kSlotBtn != null )
			{
				Parent.ShowIndicator( kSlotBtn.transform, MainTutorial.IndicatorType.TopToDown, new Vector3( 0f, 15f, 0f ), 0f, false, true );
				UIButtonMessage.ListEnableBtn = kSlotBtn;
			}
		}
		else if ( eType == SubEvent.PopupOKEquipGem )
		{
			Parent.Obj_Background.gameObject.SetActive( false );
			Parent.HideTalkBox();

			// Indicates the gem setting button. The step moves on only when OnHeroEquipGem reports
			// an equip, since OnClickIndicator has no branch for this step.
			GameObject kBtn														= HeroManageGemSettingView.Instance.Btn_GemSetting.gameObject;
			if ( kBtn != null )
			{
				Parent.ShowIndicator( kBtn.transform, MainTutorial.IndicatorType.TopToDown, new Vector3( 0f, 15f, 0f ), 0f, false, false );
				UIButtonMessage.ListEnableBtn = kBtn;
			}
		}
		else if ( eType == SubEvent.CloseButton )
		{
			Parent.Obj_Background.gameObject.SetActive( false );
			Parent.HideIndicator();

			// Close button of the gem setting panel, found through three hierarchy names; clicking
			// it moves to EndComment.
			GameObject kBtn														= Parent.FindWithHierarchy( "MenuHeroManageView", "Panel (Hero Gem Setting)", "Image Button (Close)", true );

			if ( kBtn != null )
			{
				Parent.ShowIndicator( kBtn.transform, MainTutorial.IndicatorType.TopToDown, new Vector3( 0f, 15f, 0f ), 0f, false, true );
				UIButtonMessage.ListEnableBtn = kBtn;
			}

			Parent.ShowTalkBox( Tutorial.TalkType.Small, 580000258, true, true, 0f, 0f, 0f, false, string.Empty );
		}
		else if ( eType == SubEvent.EndComment )
		{
			// Clears the tutorial UI, calls ChangeTownMenuForTutorial again, then finishes the
			// story.
			Parent.Obj_Background.gameObject.SetActive( false );
			Parent.HideIndicator();
			Parent.HideTalkBox();

			if ( TownMaster.Instance != null )
			{
				TownMaster.Instance.ChangeTownMenuForTutorial();
			}

			EndTutorial();
		}
	}
}
