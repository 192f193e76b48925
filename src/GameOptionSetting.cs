/*
 * Drives an in-game options screen that shows and edits player settings held on
 * GlobalData.Instance: background and effect sound on/off and volume, a control flag, battle
 * control type, notification flags, language and sound pack. InitSettingOption must run first: it
 * paints every row from GlobalData and builds the four selectable lists, whose items send their
 * clicks back to the Click… handlers here. Most handlers change a GlobalData field, call
 * settingViewController.ChangeOption, then repaint the affected row or rebuild its list.
 * Notification and language changes are also sent to the server. A language change that the server
 * accepts clears both connections and loads the "NewLogin" level; a rejected or failed one puts
 * the previous language back.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;

using WD_ProtocolCore;
using WD_ProtocolCommunity;


/// <summary>
/// Popup flow: a Setting… entry method opens a popup with one list and registers "PopupOff" with
/// BackButtonManager. A click on a list item applies the choice, or, for a language, opens a
/// confirm dialog whose OK runs ChangeLanguageOK.
/// </summary>
public class GameOptionSetting : MonoBehaviour {

	/// <summary>
	/// Receives ChangeOption after nearly every settings change made here; the control flag toggle
	/// and an unchanged language choice are the exceptions.
	/// </summary>
	public SettingViewController settingViewController;

	public UILabel BackgroundSoundLabel;
	public UILabel BackgroundSoundStateLabel;
	public UIImageButton BackgroundSoundImageButton;
	public UISprite BackgroundSoundBackgroundSprite;

	public UILabel PerformanceLabel;
	public UILabel PerformanceStateLabel;
	public UIImageButton PerformanceImageButton;
	public UISprite PerformanceBackgroundSprite;

	public UILabel LanguageLabel;
	public UISprite LanguageStateSprite;
	
	public GameObject Obj_ChangeLanguageConfirm;
	/// <summary>
	/// The list item last clicked in a language or sound pack list, set by ClickCountryListItem and
	/// read by ChangeLanguageOK.
	/// </summary>
	public OptionCountryListItemView SelectLanguageView;

	public UILabel EffectSoundLabel;
	public UILabel EffectSoundStateLabel;
	public UIImageButton EffectSoundImageButton;
	public UISprite EffectSoundBackgroundSprite;

	/// <summary>
	/// One sprite per volume step; ChangeSoundVolumeUI lights those whose index is below the stored
	/// volume.
	/// </summary>
	public List<UISprite> List_BGVolumeBar = new List<UISprite>();
	public List<UISprite> List_EffectVolumeBar = new List<UISprite>();

	public UILabel NoticeLabel;

	public UILabel SoundPackLabel;
	public UISprite SoundPackStateSprite;

	public GameObject PopupGameOption;
	public UILabel PopupNameLabel;

	public GameObject PopupNoticeObj;
	public UILabel PopupNoticeLabel;

	public GameObject LanguageScrollListObj;
	public GameObject LanguageScrollListPrefab;
	public UIDraggablePanel LanguageScrollListDraggablePanel;
	public UIGrid LanguageScrollListGrid;	

	public GameObject NoticeScrollListObj;
	public GameObject NoticeScrollListPrefab;
	public UIDraggablePanel NoticeScrollListDraggablePanel;
	public UIGrid NoticeScrollListGrid;

	/////////////////////////////////////////////////////////////////////////////////배틀 컨트롤 관련
	public GameObject BattleControlScrollListObj;
	public GameObject BattleControlScrollListPrefab;
	public UIDraggablePanel BattleControlScrollListDraggablePanel;
	public UIGrid BattleControlScrollListGrid;	

	public UILabel Label_BattleControlType;
	/////////////////////////////////////////////////////////////////////////////////

	public OptionNoticeListItemView AllOptionNoticeListItemView;
	/// <summary>
	/// Cached by CreateNoticeScrollList and dereferenced by ClickNoticeListItem when the All row is
	/// clicked, so the notice list has to be built before that click arrives.
	/// </summary>
	private OptionNoticeListItemView TownNoticeListItemView;
	private OptionNoticeListItemView BattleNoticeListItemView;

	public GameObject SoundScrollListObj;
	public GameObject SoundScrollListPrefab;
	public UIDraggablePanel SoundScrollListDraggablePanel;
	public UIGrid SoundScrollListGrid;	

	public GameObject TopParent;

	private bool FirstLoadingIntroMovie = false;

	public GameObject  menuRootObject;

	public CustomMediaController MediaPlayer;

	int StartNoticeTitleIndex = 450000009;
	int StartNoticeDescIndex  = 451000001;

	// Language and string state from before the pending language request, restored if it fails.
	private int m_PendingPrevLanguage = -1;
	/// <summary>
	/// Paired with m_PendingPrevLanguage, where -1 means no request is pending;
	/// RestorePreviousLanguage tests that value before undoing anything.
	/// </summary>
	private bool m_PendingPrevStringLoaded = true;

	/// <summary>
	/// Fills the fixed row captions from the option message table, all looked up with
	/// eRegionCode.NONE.
	/// </summary>
	void Start () {

		BackgroundSoundLabel.text 	= TableManager.GetOptionMessageString(450000005, eRegionCode.NONE);
		PerformanceLabel.text 		= TableManager.GetOptionMessageString(450000006, eRegionCode.NONE);
		LanguageLabel.text 			= TableManager.GetOptionMessageString(450000013, eRegionCode.NONE);
		EffectSoundLabel.text 		= TableManager.GetOptionMessageString(450000007, eRegionCode.NONE);
		NoticeLabel.text 			= TableManager.GetOptionMessageString(450000008, eRegionCode.NONE);
		SoundPackLabel.text 		= TableManager.GetOptionMessageString(450000014, eRegionCode.NONE);
	}

	/// <summary>
	/// Repaints every row from the current GlobalData values and then rebuilds all selectable
	/// lists, so it must run before any popup list or notice toggle is used.
	/// </summary>
	public void InitSettingOption(){
		SettingUICurrentStateBackgroundSound();
		SettingUICurrentStatePerformance();
		SettingUICurrentStateEffectSound();
		
		ChangeSoundVolumeUI();
		ChangeEffectVolumeUI();

		SettingUICurrentStateBattleControl();

		// The language and sound pack rows show only an icon, taken from the table entry indexed
		// by the stored pref.
		LanguageStateSprite.atlas.name = TableManager.GetLanguagePackInfoFromIndex(GlobalData.Instance.m_PlayerPrefs_Language).AtlasName;
       	LanguageStateSprite.spriteName = TableManager.GetLanguagePackInfoFromIndex(GlobalData.Instance.m_PlayerPrefs_Language).SpriteName;

       	SoundPackStateSprite.atlas.name = TableManager.GetSoundPackInfoFromIndex(GlobalData.Instance.m_PlayerPrefs_SoundPack).AtlasName;
       	SoundPackStateSprite.spriteName = TableManager.GetSoundPackInfoFromIndex(GlobalData.Instance.m_PlayerPrefs_SoundPack).SpriteName;

       	CreateAllScrollList();
	}

	public void PopupOn()
	{
		if (PopupGameOption != null)
		{
			PopupGameOption.SetActive (true);					
		}
	}

	public void PopupOff()
	{
		if (PopupGameOption != null)
		{
			PopupGameOption.SetActive (false);					
		}		
		
		AllScrollListOff ();
	}

	/// <summary>
	/// Hides every list and the notice popup, so a single PopupOff closes whichever list was
	/// opened, including the notice list, which has its own popup object.
	/// </summary>
	void AllScrollListOff()
	{
		LanguageScrollListObj.SetActive (false);
		NoticeScrollListObj.SetActive (false);
		SoundScrollListObj.SetActive (false);
		BattleControlScrollListObj.SetActive (false);
		PopupNoticeObj.SetActive (false);
	}

	void CreateAllScrollList()
	{
		CreateLanguageScrollList ();
		CreateNoticeScrollList ();
		CreateSoundPackScrollList ();
		CreateBattleControlScrollList ();
	}

	/// <summary>
	/// Clears the grid and creates one item for each region code from 1 to 5 that has a language
	/// table entry; index 0 and codes with no entry get no item.
	/// </summary>
	void CreateLanguageScrollList()
	{
		DeleteGridList (LanguageScrollListGrid);

		for (int i = 0; i < 6; i++)	// Language enum 이슈로 하드코딩
		{
			if(i == 0)
				continue;

			TBL.WD_Publish.Languages.Values info = TableManager.GetLanguageInfo((eRegionCode)i);

			if(info == null)
				continue;

			// Each item's UIButtonMessage calls ClickCountryListItem on this object, which
			// receives the item's GameObject and reads its OptionCountryListItemView.
			GameObject itemObj = Instantiate (LanguageScrollListPrefab, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
			UIButtonMessage buttonMessage = itemObj.GetComponent<UIButtonMessage>();
			buttonMessage.target = this.gameObject;
			buttonMessage.functionName = "ClickCountryListItem";

			OptionCountryListItemView view = itemObj.GetComponent<OptionCountryListItemView>();
			if(view != null)
			{
				view.iIndex 		= i;
				// countryPack tells the shared click handler whether this item picks a language or
				// a sound pack.
				view.countryPack 	= CountryPack.LanguagePack;
				
				view.CountryImageSprite.atlas.name = info.AtlasName;
				view.CountryImageSprite.spriteName = info.SpriteName;
				
				view.CountryNameLabel.text = TableManager.GetETCString(info.TitleStringIndex);
				
				// Marks as applied the item whose index equals the stored language, so the current
				// choice is shown when the list opens.
				view.isApplyCountry = i == GlobalData.Instance.m_PlayerPrefs_Language ? true : false;
			}

			itemObj.gameObject.name = i.ToString();
			itemObj.transform.parent = LanguageScrollListGrid.transform;
			itemObj.transform.localPosition = new Vector3(0f, 0f, 0f);
			itemObj.transform.localScale = new Vector3(1f, 1f, 1f);
			
			// Removes any UIPanel that came with the prefab, so the item's widgets belong to the
			// list's panel instead of one of their own.
			if(itemObj.GetComponent<UIPanel> () != null)
			{
				Destroy(itemObj.GetComponent<UIPanel> ());
			}
		}

		// Scrolls the list back to its start, and the grid lays out its new children on its next
		// update.
		LanguageScrollListDraggablePanel.ResetPosition ();

		LanguageScrollListGrid.repositionNow = true;
	}

	/// <summary>
	/// Walks indices 0 to 4, skipping NightTime and EventNotice. The All row is an existing scene
	/// object that is only updated, and every other index gets a new item.
	/// </summary>
	void CreateNoticeScrollList()
	{
		DeleteGridList (NoticeScrollListGrid);

		for(int i = 0; i < 5; i++)
		{
			if(i == (int)NoticeKind.NightTime || i == (int)NoticeKind.EventNotice)
				continue;

			if(i == (int)NoticeKind.All)		// 전체 알림이 가장 위에 위치할 수 있도록 특별 예외처리
			{
				// All counts as on when at least one of Town or Battle is on. For example, Town 0
				// and Battle 1 gives on.
				bool isApply = GetNoticeListItemApplyState((NoticeKind)(NoticeKind.Town)) || GetNoticeListItemApplyState((NoticeKind)(NoticeKind.Battle));

				if(isApply)
					AllOptionNoticeListItemView.isApplyState = true;
				else
					AllOptionNoticeListItemView.isApplyState = false;
			}
			else // 전체 알림 배너 외 일 때는 아래의 인스턴스를 생성
			{

				GameObject itemObj = Instantiate (NoticeScrollListPrefab, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
				UIButtonMessage buttonMessage = itemObj.GetComponent<UIButtonMessage>();
				buttonMessage.target = this.gameObject;
				buttonMessage.functionName = "ClickNoticeListItem";

				OptionNoticeListItemView view = itemObj.GetComponent<OptionNoticeListItemView>();
				if(view != null)
				{
					if(i == (int)NoticeKind.Town)
					{
						// Keeps the Town and Battle views so that toggling All can update them
						// directly.
						TownNoticeListItemView = view;

						view.NoticeTitleLabel.text = TableManager.GetETCString(350002779, eRegionCode.NONE);
						view.noticeKind = (NoticeKind)i;
						view.isApplyState = GetNoticeListItemApplyState((NoticeKind)i);
					}
					else if(i == (int)NoticeKind.Battle)
					{
						BattleNoticeListItemView = view;
						
						view.NoticeTitleLabel.text = TableManager.GetETCString(350002780, eRegionCode.NONE);
						view.noticeKind = (NoticeKind)i;
						view.isApplyState = GetNoticeListItemApplyState((NoticeKind)i);
					}
					else if(i == (int)NoticeKind.EventNotice)
					{
						view.NoticeTitleLabel.text = TableManager.GetETCString(350002781, eRegionCode.NONE);
						view.noticeKind = (NoticeKind)i;
						view.isApplyState = GetNoticeListItemApplyState((NoticeKind)i);
					}


				}

				itemObj.gameObject.name = i.ToString();
				itemObj.transform.parent = NoticeScrollListGrid.transform;
				itemObj.transform.localPosition = new Vector3(0f, 0f, 0f);
				itemObj.transform.localScale = new Vector3(1f, 1f, 1f);
				
				if(itemObj.GetComponent<UIPanel> () != null)
				{
					Destroy(itemObj.GetComponent<UIPanel> ());
				}
			}
		}

		NoticeScrollListDraggablePanel.ResetPosition ();

		NoticeScrollListGrid.repositionNow = true;
	}

	/// <summary>
	/// Converts the stored int flag for a kind to bool, where any nonzero value is true; a kind
	/// outside the switch gives false.
	/// </summary>
	bool GetNoticeListItemApplyState(NoticeKind kind)
	{
		switch (kind)
		{
		case NoticeKind.All:
			return Convert.ToBoolean(GlobalData.Instance.m_PlayerPrefs_Notice_All);
		case NoticeKind.Town:
			return Convert.ToBoolean(GlobalData.Instance.m_PlayerPrefs_Notice_Town);
		case NoticeKind.Battle:
			return Convert.ToBoolean(GlobalData.Instance.m_PlayerPrefs_Notice_Battle);
		case NoticeKind.NightTime:
			return Convert.ToBoolean(GlobalData.Instance.m_PlayerPrefs_Notice_NightTimeNotice);
		case NoticeKind.EventNotice:
			return Convert.ToBoolean(GlobalData.Instance.m_PlayerPrefs_Notice_EventNotice);
		}

		return false;
	}

	/// <summary>
	/// Builds the sound pack list for indices 1, 2 and 5 only, because 0, 3 and 4 are skipped. It
	/// uses the same click handler as the language list, told apart by countryPack.
	/// </summary>
	void CreateSoundPackScrollList()
	{
		DeleteGridList (SoundScrollListGrid);

		for (int i = 0; i < 6; i++)	// Language enum 이슈로 하드코딩
		{
			if(i == 0 || i == 3 || i == 4)
				continue;

			GameObject itemObj = Instantiate (SoundScrollListPrefab, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
			UIButtonMessage buttonMessage = itemObj.GetComponent<UIButtonMessage>();
			buttonMessage.target = this.gameObject;
			buttonMessage.functionName = "ClickCountryListItem";

			OptionCountryListItemView view = itemObj.GetComponent<OptionCountryListItemView>();
			if(view != null)
			{
				view.iIndex 		= i;
				view.countryPack 	= CountryPack.SoundPack;

			view.CountryImageSprite.atlas.name = TableManager.GetSoundPackInfoFromIndex(i).AtlasName;
							view.CountryImageSprite.spriteName = TableManager.GetSoundPackInfoFromIndex(i).SpriteName;
							
							view.CountryNameLabel.text = TableManager.GetOptionMessageString(TableManager.GetSoundPackInfoFromIndex(i).TitleStringIndex);
							
							// Marks as applied the item matching the stored sound pack, so
							// rebuilding after a change moves the marker.
							view.isApplyCountry = i == GlobalData.Instance.m_PlayerPrefs_SoundPack ? true : false;	

			}

			itemObj.gameObject.name = i.ToString();
			itemObj.transform.parent = SoundScrollListGrid.transform;
			itemObj.transform.localPosition = new Vector3(0f, 0f, 0f);
			itemObj.transform.localScale = new Vector3(1f, 1f, 1f);
			
			if(itemObj.GetComponent<UIPanel> () != null)
			{
				Destroy(itemObj.GetComponent<UIPanel> ());
			}
		}

		SoundScrollListDraggablePanel.ResetPosition ();

		SoundScrollListGrid.repositionNow = true;
	}

	/// <summary>
	/// Builds exactly two items, index 0 and index 1, each with its own sprite and caption; the one
	/// matching the stored battle control value is marked applied.
	/// </summary>
	void CreateBattleControlScrollList()
	{
		DeleteGridList (BattleControlScrollListGrid);

		for (int i = 0; i < 2; i++)
		{
			GameObject itemObj = Instantiate (BattleControlScrollListPrefab, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
			UIButtonMessage buttonMessage = itemObj.GetComponent<UIButtonMessage>();
			buttonMessage.target = this.gameObject;
			buttonMessage.functionName = "ClickBattleControlListItem";

			OptionBattleControlListItemView view = itemObj.GetComponent<OptionBattleControlListItemView>();
			if(view != null)
			{
				view.iIndex = i;
				view.TypeImageSprite.spriteName = i == 0 ? "ControlType01" : "ControlType02";

				view.TypeNameLabel.text = i == 0 ? TableManager.GetETCString(350002567) : TableManager.GetETCString(350002568);
				view.isApplyBattleControlType =  i == GlobalData.Instance.m_PlayerPrefs_BattleControl ? true : false;
			}

			itemObj.gameObject.name = i.ToString();
			itemObj.transform.parent = BattleControlScrollListGrid.transform;
			itemObj.transform.localPosition = new Vector3(0f, 0f, 0f);
			itemObj.transform.localScale = new Vector3(1f, 1f, 1f);
			
			if(itemObj.GetComponent<UIPanel> () != null)
			{
				Destroy(itemObj.GetComponent<UIPanel> ());
			}
		}

		BattleControlScrollListDraggablePanel.ResetPosition ();

		BattleControlScrollListGrid.repositionNow = true;
	}

	/// <summary>
	/// Destroys every child of the grid and asks it to lay out again; a null grid is ignored.
	/// </summary>
	public void DeleteGridList(UIGrid Grid)
	{
		if(Grid != null)
		{
			// Object.Destroy is deferred until the end of the frame, so childCount stays the same
			// while the loop runs and GetChild(index) still reaches every child.
			Transform[] arrGridListChildTransform = new Transform[Grid.transform.childCount];
			
			for(int index = 0; index < Grid.transform.childCount; index++)
			{
				arrGridListChildTransform[index] = Grid.transform.GetChild(index);
				Destroy(arrGridListChildTransform[index].gameObject);
			}
			
			Grid.repositionNow = true;
			Grid.Reposition();
		}		
	}

	/* Setting Ui Current State Methods
		Convert.ToBoolean(GlobalData.Instance.m_PlayerPrefs_BackgroundSound) -> int to bool
	*/
	void SettingUICurrentStateBackgroundSound()
	{
		// A stored value of 0 shows the off state and any nonzero value shows the on state. The
		// label is prefixed with a color tag, and the button and background get one of two sprite
		// names.
		if(Convert.ToBoolean(GlobalData.Instance.m_PlayerPrefs_BackgroundSound))
		{

			BackgroundSoundStateLabel.text = "[FEEA00]" + TableManager.GetOptionMessageString(450000023, eRegionCode.NONE);
			
			BackgroundSoundImageButton.normalSprite = "Button00";
			BackgroundSoundImageButton.hoverSprite = "Button00";
			BackgroundSoundImageButton.pressedSprite = "Button00";

			BackgroundSoundBackgroundSprite.spriteName = "Button00";
		}
		else
		{

			BackgroundSoundStateLabel.text = "[C8C8C6]" + TableManager.GetOptionMessageString(450000024, eRegionCode.NONE);
			
			BackgroundSoundImageButton.normalSprite = "Button03";
			BackgroundSoundImageButton.hoverSprite = "Button03";
			BackgroundSoundImageButton.pressedSprite = "Button03";

			BackgroundSoundBackgroundSprite.spriteName = "Button03";
		}
	}

	void SettingUICurrentStatePerformance()
	{
		// Shows "O" when bDefenceHeroControl is set and "X" otherwise.
		if(GlobalData.Instance.bDefenceHeroControl)
		{
			PerformanceStateLabel.text = "O";
		}
		else
		{
			PerformanceStateLabel.text = "X";
		}
	}

	/// <summary>
	/// Only values 0 and 1 have a caption; any other stored value leaves the label as it was.
	/// </summary>
	void SettingUICurrentStateBattleControl()
	{
		if(GlobalData.Instance.m_PlayerPrefs_BattleControl == 0)
		{
			Label_BattleControlType.text = TableManager.GetETCString(350002567);
		}
		else if(GlobalData.Instance.m_PlayerPrefs_BattleControl == 1)
		{
			Label_BattleControlType.text = TableManager.GetETCString(350002568);
		}
	}

	/// <summary>
	/// Works like the background sound row, using the effect sound flag.
	/// </summary>
	void SettingUICurrentStateEffectSound()
	{
		if(Convert.ToBoolean(GlobalData.Instance.m_PlayerPrefs_EffectSound))
		{
			EffectSoundStateLabel.text = "[FEEA00]" + TableManager.GetOptionMessageString(450000023, eRegionCode.NONE);
			
			EffectSoundImageButton.normalSprite = "Button00";
			EffectSoundImageButton.hoverSprite = "Button00";
			EffectSoundImageButton.pressedSprite = "Button00";
			
			EffectSoundBackgroundSprite.spriteName = "Button00";	
		}
		else
		{
			EffectSoundStateLabel.text = "[C8C8C6]" + TableManager.GetOptionMessageString(450000024, eRegionCode.NONE);
			
			EffectSoundImageButton.normalSprite = "Button03";
			EffectSoundImageButton.hoverSprite = "Button03";
			EffectSoundImageButton.pressedSprite = "Button03";
			
			EffectSoundBackgroundSprite.spriteName = "Button03";
		}
	}



	/// <summary>
	/// Flips the flag on GlobalData and repaints the label; it makes no ChangeOption call.
	/// </summary>
	public void SettingPerformance()
	{
		GlobalData.Instance.bDefenceHeroControl = !GlobalData.Instance.bDefenceHeroControl;

		SettingUICurrentStatePerformance();		
	}

	

	/// <summary>
	/// Opens the shared popup with the language list and registers PopupOff as the back button
	/// action.
	/// </summary>
	public void SettingLanguage()
	{
		PopupOn ();

		PopupNameLabel.text = TableManager.GetOptionMessageString(450000013, eRegionCode.NONE);
		
		LanguageScrollListObj.SetActive (true);

		BackButtonManager.Instance.AddBackMessage (this.gameObject, "PopupOff", null);
	}

	public void SettingBackgroundSound()
	{
		// Toggles with 1 giving 0 and any other value giving 1, so a stored 0 becomes 1 and 1
		// becomes 0. ChangeOption is called before the row is repainted.
		GlobalData.Instance.m_PlayerPrefs_BackgroundSound = GlobalData.Instance.m_PlayerPrefs_BackgroundSound == 1 ? 0 : 1;

		settingViewController.ChangeOption ();
		SettingUICurrentStateBackgroundSound();
	}

	public void SettingEffectSound()
	{
		GlobalData.Instance.m_PlayerPrefs_EffectSound = GlobalData.Instance.m_PlayerPrefs_EffectSound == 1 ? 0 : 1;

		settingViewController.ChangeOption ();
		SettingUICurrentStateEffectSound();
	}

	/// <summary>
	/// The notice list opens in PopupNoticeObj rather than the shared PopupGameOption, but it is
	/// closed by the same PopupOff.
	/// </summary>
	public void SettingNotice()
	{		
		PopupNoticeObj.SetActive (true);
		PopupNoticeLabel.text = TableManager.GetOptionMessageString(450000008, eRegionCode.NONE);
		
		NoticeScrollListObj.SetActive (true);
		
		BackButtonManager.Instance.AddBackMessage (this.gameObject, "PopupOff", null);
	}

	public void SettingSoundPack()
	{
		PopupOn ();
		
		PopupNameLabel.text = TableManager.GetOptionMessageString(450000014, eRegionCode.NONE);

		SoundScrollListObj.SetActive (true);
		
		BackButtonManager.Instance.AddBackMessage (this.gameObject, "PopupOff", null);
	}

	public void SettingBattleControl()
	{
		PopupOn ();
		
		PopupNameLabel.text = TableManager.GetETCString(350002566);
		
		BattleControlScrollListObj.SetActive (true);
		
		BackButtonManager.Instance.AddBackMessage (this.gameObject, "PopupOff", null);
	}

	/// <summary>
	/// Called before a language request is sent; it empties the guild rank list if a GuildManager
	/// exists.
	/// </summary>
	public void InitData()
	{
		if(GuildManager.Instance != null)
		{
			GuildManager.Instance.MyGuildRankInfoList.elementVector.Clear();
		}
    }

    /// <summary>
    /// Opened only for a language choice that differs from the current one. The back button then
    /// closes just this dialog.
    /// </summary>
    public void OpenChangeLanguageConfirm()
    {
    	if(Obj_ChangeLanguageConfirm != null)
    	{
	    	Obj_ChangeLanguageConfirm.SetActive(true);
			BackButtonManager.Instance.AddBackMessage (this.gameObject, "CloseChangeLanguageConfirm", null);
		}
    }

    public void CloseChangeLanguageConfirm()
    {
    	if(Obj_ChangeLanguageConfirm != null)
    	{
	    	Obj_ChangeLanguageConfirm.SetActive(false);
		}
    }

    /// <summary>
    /// Applies the item stored in SelectLanguageView. For a language, it writes the new index and
    /// region code, returns early when nothing changed, and otherwise saves the old state so a NAK
    /// or error can undo it before sending the request. For a sound pack, it applies and saves at
    /// once.
    /// </summary>
    public void ChangeLanguageOK()
    {
    	if(SelectLanguageView == null)
    		return;

    	if(SelectLanguageView.countryPack == CountryPack.LanguagePack)
    	{
    		// Captured before the overwrite so the unchanged case can be detected and the rollback
    		// has a value to restore.
    		int previousLanguageIndex = GlobalData.Instance.m_PlayerPrefs_Language;

    		GlobalData.Instance.m_PlayerPrefs_Language = SelectLanguageView.GetCountryIndex();
    		GlobalData.Instance.SetRegionCode((eRegionCode)GlobalData.Instance.m_PlayerPrefs_Language);

    		if(previousLanguageIndex == GlobalData.Instance.m_PlayerPrefs_Language)
    			return;

    		m_PendingPrevLanguage = previousLanguageIndex;
    		// The string loaded flag is saved before it is cleared further down, so a rollback
    		// restores the value it had before this change.
    		m_PendingPrevStringLoaded = TableManager.isLoadedString;

    		InitData();

    		SendContryOption(SelectLanguageView.GetCountryIndex());

    		// Cleared right after the request is started; the ACK handler reloads the string
    		// table.
    		TableManager.isLoadedString = false;

    	}
    	else if(SelectLanguageView.countryPack == CountryPack.SoundPack)
    	{
			// Same steps as the sound pack branch of ClickCountryListItem, but it also closes the
			// confirm dialog.
			GlobalData.Instance.m_PlayerPrefs_SoundPack = SelectLanguageView.GetCountryIndex();
			
			GlobalData.Instance.mSoundReginCode = (eRegionCode)GlobalData.Instance.m_PlayerPrefs_SoundPack;
			
			SoundPackStateSprite.atlas.name = TableManager.GetSoundPackInfoFromIndex(GlobalData.Instance.m_PlayerPrefs_SoundPack).AtlasName;
			SoundPackStateSprite.spriteName = TableManager.GetSoundPackInfoFromIndex(GlobalData.Instance.m_PlayerPrefs_SoundPack).SpriteName;

			GlobalData.Instance.SaveOptionPlayerPrefs();

			CloseChangeLanguageConfirm();

			PopupOff ();
			
			// The popup is closed in code here, so the back message registered when it opened is
			// removed.
			BackButtonManager.Instance.DeleteBackMessage();
			
			CreateSoundPackScrollList();			
    	}

		settingViewController.ChangeOption ();

    }

    /// <summary>
    /// A language item only opens the confirm dialog, and clicking the current language does
    /// nothing. A sound pack item is applied, saved and closes the popup at once, with no
    /// confirmation.
    /// </summary>
    public void ClickCountryListItem(GameObject btn)
  	{
  		SelectLanguageView = btn.GetComponent<OptionCountryListItemView>();

		if(SelectLanguageView != null)
		{
			if(SelectLanguageView.countryPack == CountryPack.LanguagePack)
			{
		        if(SelectLanguageView.GetCountryIndex() == GlobalData.Instance.m_PlayerPrefs_Language)
		        	return;

		        OpenChangeLanguageConfirm();
			}
			else if(SelectLanguageView.countryPack == CountryPack.SoundPack)
			{
				GlobalData.Instance.m_PlayerPrefs_SoundPack = SelectLanguageView.GetCountryIndex();
				
				GlobalData.Instance.mSoundReginCode = (eRegionCode)GlobalData.Instance.m_PlayerPrefs_SoundPack;
				
				SoundPackStateSprite.atlas.name = TableManager.GetSoundPackInfoFromIndex(GlobalData.Instance.m_PlayerPrefs_SoundPack).AtlasName;
				SoundPackStateSprite.spriteName = TableManager.GetSoundPackInfoFromIndex(GlobalData.Instance.m_PlayerPrefs_SoundPack).SpriteName;

				GlobalData.Instance.SaveOptionPlayerPrefs();
				
				PopupOff ();
				
				BackButtonManager.Instance.DeleteBackMessage();
				
				CreateSoundPackScrollList();
			}
		}
  	}	

  	/// <summary>
  	/// Flips the notification flag for the clicked row and sends all flags to the server.
  	/// Afterwards the All row is recomputed from Town and Battle and ChangeOption is called,
  	/// whichever branch ran.
  	/// </summary>
  	public void ClickNoticeListItem(GameObject btn)
  	{
  		OptionNoticeListItemView optionView = btn.GetComponent<OptionNoticeListItemView>();

		// When All is currently shown as on, both Town and Battle are turned off. Otherwise both
		// are turned on. For example, Town 1 and Battle 0 shows All on, so a click sets both to 0.
		if(optionView.noticeKind == NoticeKind.All)
		{
			if(optionView.isApplyState)
			{
				GlobalData.Instance.m_PlayerPrefs_Notice_Town = 0;

				// Local pushes are cleared and disabled only when the SDK reports an active
				// session; the enable call in the other branch has no such check.
				if( NFreeSDKManager.Instance.IsEnableNFreeSession() )
				{
					NFreeSDKManager.Instance.ClearLocalPush();
					NFreeSDKManager.Instance.SetLocalPushEnable(false);
				}

				TownNoticeListItemView.isApplyState = false;
				GlobalData.Instance.m_PlayerPrefs_Notice_Battle = 0;
				BattleNoticeListItemView.isApplyState = false;

				SendNoticeOption();
			}
			else
			{
				GlobalData.Instance.m_PlayerPrefs_Notice_Town = 1;
				TownNoticeListItemView.isApplyState = true;
				GlobalData.Instance.m_PlayerPrefs_Notice_Battle = 1;
				BattleNoticeListItemView.isApplyState = true;

				SendNoticeOption();
							
				NFreeSDKManager.Instance.SetLocalPushEnable(true);
			}
		}
		else if(optionView.noticeKind == NoticeKind.Town)
		{
			GlobalData.Instance.m_PlayerPrefs_Notice_Town = GlobalData.Instance.m_PlayerPrefs_Notice_Town == 1 ? 0 : 1;

			// Turning Town off also clears pending local pushes when the SDK session is active.
			if( GlobalData.Instance.m_PlayerPrefs_Notice_Town == 0 && NFreeSDKManager.Instance.IsEnableNFreeSession() )
				NFreeSDKManager.Instance.ClearLocalPush();

			optionView.isApplyState = Convert.ToBoolean(GlobalData.Instance.m_PlayerPrefs_Notice_Town);

			SendNoticeOption();
		}
		else if(optionView.noticeKind == NoticeKind.Battle)
		{
			GlobalData.Instance.m_PlayerPrefs_Notice_Battle = GlobalData.Instance.m_PlayerPrefs_Notice_Battle == 1 ? 0 : 1;
			
			optionView.isApplyState = Convert.ToBoolean(GlobalData.Instance.m_PlayerPrefs_Notice_Battle);

			SendNoticeOption();
		}
		else if(optionView.noticeKind == NoticeKind.EventNotice)
		{
			GlobalData.Instance.m_PlayerPrefs_Notice_EventNotice = GlobalData.Instance.m_PlayerPrefs_Notice_EventNotice == 1 ? 0 : 1;
			
			optionView.isApplyState = Convert.ToBoolean(GlobalData.Instance.m_PlayerPrefs_Notice_EventNotice);

			SendNoticeOption();
		}
		else if(optionView.noticeKind == NoticeKind.NightTime)
		{
			GlobalData.Instance.m_PlayerPrefs_Notice_NightTimeNotice = GlobalData.Instance.m_PlayerPrefs_Notice_NightTimeNotice == 1 ? 0 : 1;
			
			optionView.isApplyState = Convert.ToBoolean(GlobalData.Instance.m_PlayerPrefs_Notice_NightTimeNotice);

			SendNoticeOption();			
		}

		// Needed after every branch because the All row's state comes from Town and Battle and is
		// never stored by itself.
		CheckAllNotice ();		
		settingViewController.ChangeOption ();
  	}

  	/// <summary>
  	/// Accepts index 0 or 1 and stores it. For any index it then closes the popup, drops the back
  	/// message, repaints the caption and rebuilds the list so the applied marker follows the stored
  	/// value.
  	/// </summary>
  	public void ClickBattleControlListItem(GameObject btn)
  	{
  		OptionBattleControlListItemView view = btn.GetComponent<OptionBattleControlListItemView>();

		if(view != null)
		{
			int selectedIndex = view.GetBattleControlIndex();

			if(selectedIndex == 0)
			{
				GlobalData.Instance.m_PlayerPrefs_BattleControl = 0;
			}
			else if(selectedIndex == 1)
			{
				GlobalData.Instance.m_PlayerPrefs_BattleControl = 1;
			}

			settingViewController.ChangeOption ();
			PopupOff ();			
			BackButtonManager.Instance.DeleteBackMessage();
			SettingUICurrentStateBattleControl();
			CreateBattleControlScrollList();

		}
  	}  		

	/// <summary>
	/// Same rule as the All row in CreateNoticeScrollList: on when Town or Battle is on.
	/// </summary>
	void CheckAllNotice()
	{
		bool isApply = GetNoticeListItemApplyState((NoticeKind)(NoticeKind.Town)) || GetNoticeListItemApplyState((NoticeKind)(NoticeKind.Battle));
		
		if(isApply)
			AllOptionNoticeListItemView.isApplyState = true;
		else
			AllOptionNoticeListItemView.isApplyState = false;
	}

  	/// <summary>
  	/// Enables the media player and makes the back button call its "Skip" method.
  	/// </summary>
  	public void ClickIntroMoviePlay()
  	{
  		MediaPlayer.Enable();
  		BackButtonManager.Instance.AddBackMessage (MediaPlayer.gameObject, "Skip", null);
  	}

  	/// <summary>
  	/// Bar i gets the first color when i is below the stored volume and the second otherwise. For
  	/// example, volume 3 with five bars colors bars 0 to 2 with the first and bars 3 and 4 with the
  	/// second.
  	/// </summary>
  	public void ChangeSoundVolumeUI()
  	{
  		if(List_BGVolumeBar != null && List_BGVolumeBar.Count > 0)
		{
			for(int i = 0; i < List_BGVolumeBar.Count; i ++)
			{
				if(i < GlobalData.Instance.m_PlayerPrefs_BackgroundSoundVolume)
				{
					List_BGVolumeBar[i].color = new Color32(122, 145, 25, 255);
				}
				else
				{
					List_BGVolumeBar[i].color = new Color32(74, 73, 69, 255);
					
				}
			}
		}
  	}

  	public void ChangeEffectVolumeUI()
  	{
  		if(List_EffectVolumeBar != null && List_EffectVolumeBar.Count > 0)
		{
			for(int i = 0; i < List_EffectVolumeBar.Count; i ++)
			{
				if(i < GlobalData.Instance.m_PlayerPrefs_EffectSoundVolume)
				{
					List_EffectVolumeBar[i].color = new Color32(122, 145, 25, 255);
				}
				else
				{
					List_EffectVolumeBar[i].color = new Color32(74, 73, 69, 255);
					
				}
			}
		}
  	}

  	/// <summary>
  	/// Keeps the volume within 0 to 5. At the limit nothing changes and no update or sound call is
  	/// made.
  	/// </summary>
  	public void BGUp()
  	{
  		if(GlobalData.Instance.m_PlayerPrefs_BackgroundSoundVolume < 5)
  		{
  			GlobalData.Instance.m_PlayerPrefs_BackgroundSoundVolume ++;
  			settingViewController.ChangeOption ();

  			ChangeSoundVolumeUI();

  			// The sound module is given the new step value after the pref and the bars have been
  			// updated.
  			SoundEffectModule.BGVolumeSet(GlobalData.Instance.m_PlayerPrefs_BackgroundSoundVolume);
  		}
  	}

  	public void BGDown()
  	{
  		if(GlobalData.Instance.m_PlayerPrefs_BackgroundSoundVolume > 0)
  		{
  			GlobalData.Instance.m_PlayerPrefs_BackgroundSoundVolume --;
  			settingViewController.ChangeOption ();

  			ChangeSoundVolumeUI();

  			SoundEffectModule.BGVolumeSet(GlobalData.Instance.m_PlayerPrefs_BackgroundSoundVolume);
  		}
  	}

  	/// <summary>
  	/// Same 0 to 5 range and update order as the background volume, for effects.
  	/// </summary>
  	public void EffectUp()
  	{
  		if(GlobalData.Instance.m_PlayerPrefs_EffectSoundVolume < 5)
  		{
  			GlobalData.Instance.m_PlayerPrefs_EffectSoundVolume ++;
  			settingViewController.ChangeOption ();
  			
  			ChangeEffectVolumeUI();

  			SoundEffectModule.EffectVolumeSet(GlobalData.Instance.m_PlayerPrefs_EffectSoundVolume);

  		}
  	}

  	public void EffectDown()
  	{
  		if(GlobalData.Instance.m_PlayerPrefs_EffectSoundVolume > 0)
  		{
  			GlobalData.Instance.m_PlayerPrefs_EffectSoundVolume --;
  			settingViewController.ChangeOption ();
  			
  			ChangeEffectVolumeUI();

  			SoundEffectModule.EffectVolumeSet(GlobalData.Instance.m_PlayerPrefs_EffectSoundVolume);
  		}
  	}


  	/// <summary>
  	/// Sends the event, town and battle notification flags in one request through AsyncSocket. The
  	/// local flags are changed before sending, and neither a NAK nor a transport error changes them
  	/// back.
  	/// </summary>
  	public void SendNoticeOption()
  	{
		AsyncSocketBase.Send_Process  SEND_VERIFY_USER_IFNO = null;
		AsyncSocketBase.Recv_Process  RECV_VERIFY_USER_INFO = null;
		AsyncSocketBase.Error_Process ERROR_VERIFY_USER_INFO = null;

		// Builds the request from the current flags when AsyncProcess calls it, and forwards the
		// receive callback it is given to Send.
		SEND_VERIFY_USER_IFNO = delegate(AsyncSocketBase.Recv_Process recv_proc)
		{
			CGS_SET_NOTICE_NOTIFICATIONS_REQ req = CGS_SET_NOTICE_NOTIFICATIONS_REQ.CreateInstance();
			
			req.m_byNoticsFlag 	= (byte)GlobalData.Instance.m_PlayerPrefs_Notice_EventNotice;
			req.m_byTownFlag 	= (byte)GlobalData.Instance.m_PlayerPrefs_Notice_Town;
			req.m_byBattleFlag 	= (byte)GlobalData.Instance.m_PlayerPrefs_Notice_Battle;
			
			AsyncSocket.Instance.Send(req, recv_proc );
		};
		
		RECV_VERIFY_USER_INFO = delegate(object protocol)
		{
			ReaL.Protocol response = (ReaL.Protocol)protocol;
			
			// Responses are matched by repository id string. An ACK needs no further action, and a
			// NAK only logs its error code in debug builds.
			if (response.repository_id() == "WD_ProtocolCommunity.GSC_SET_NOTICE_NOTIFICATIONS_ACK")
			{
				GSC_SET_NOTICE_NOTIFICATIONS_ACK ack = response as GSC_SET_NOTICE_NOTIFICATIONS_ACK;
			}
			else if (response.repository_id() == "WD_ProtocolCommunity.GSC_SET_NOTICE_NOTIFICATIONS_NAK")
			{
				GSC_SET_NOTICE_NOTIFICATIONS_NAK nak = response as GSC_SET_NOTICE_NOTIFICATIONS_NAK;
				
				if (Debug.isDebugBuild)
					Debug.Log("NAK => " + nak.m_iErrorCode);
			}
		};
		
		
		ERROR_VERIFY_USER_INFO = delegate(Exception error)
		{
		};
		
		AsyncSocket.Instance.AsyncProcess(SEND_VERIFY_USER_IFNO, RECV_VERIFY_USER_INFO, ERROR_VERIFY_USER_INFO);  		
  	}


  	/// <summary>
  	/// Undoes a pending language change after a NAK or a transport error. It does nothing when no
  	/// change is pending, and it resets the marker to -1 so a second call has no effect.
  	/// </summary>
  	private void RestorePreviousLanguage()
  	{
  		if(m_PendingPrevLanguage < 0)
  			return;

  		// For example, switching from language 1 to 2 saved 1 here. A NAK restores language and
  		// region code 1 and the earlier string loaded flag.
  		GlobalData.Instance.m_PlayerPrefs_Language = m_PendingPrevLanguage;
  		GlobalData.Instance.SetRegionCode((eRegionCode)m_PendingPrevLanguage);
  		TableManager.isLoadedString = m_PendingPrevStringLoaded;
  		m_PendingPrevLanguage = -1;
  	}

  	/// <summary>
  	/// Sends the chosen language type to the server while showing the town processing indicator.
  	/// Each outcome (ACK, NAK or error) hides the indicator again.
  	/// </summary>
  	public void SendContryOption( int languageType )
  	{
		AsyncSocketBase.Send_Process  SEND_VERIFY_USER_IFNO = null;
		AsyncSocketBase.Recv_Process  RECV_VERIFY_USER_INFO = null;
		AsyncSocketBase.Error_Process ERROR_VERIFY_USER_INFO = null;

		SEND_VERIFY_USER_IFNO = delegate(AsyncSocketBase.Recv_Process recv_proc)
		{
			CGS_SET_LANGUAGE_TYPE_REQ req = CGS_SET_LANGUAGE_TYPE_REQ.CreateInstance();
			
			req.m_byLangType = (byte)languageType;
			
			// The processing indicator is shown when the request is built, not when
			// SendContryOption is called.
			if( TownMaster.Instance != null )
				TownMaster.Instance.ShowProcessing( true );

			AsyncSocket.Instance.Send(req, recv_proc );
		};
		
		RECV_VERIFY_USER_INFO = delegate(object protocol)
		{
			ReaL.Protocol response = (ReaL.Protocol)protocol;
			
			if (response.repository_id() == "WD_ProtocolCommunity.GSC_SET_LANGUAGE_TYPE_ACK")
			{
				// On ACK the session is reset: flags are cleared, the building list is dropped,
				// strings are reloaded, the town scene is reset, both sockets clear their
				// connections and the "NewLogin" level is loaded.
				GSC_SET_LANGUAGE_TYPE_ACK ack = response as GSC_SET_LANGUAGE_TYPE_ACK;

				GlobalData.Instance.IsReceiveCommunityPacket = false;
				GlobalData.Instance.IsBoobooCalculateStart = false;
				
				settingViewController.ChangeOption();

				UserDataManager.Instance.MyBuildingList = null;
				TableManager.LoadStringTable(true);

				if( TownMaster.Instance != null )
				{
					TownMaster.Instance.ShowProcessing( false );
				}

				if(ObjectManager.Instance != null)
				{
					ObjectManager.Instance.SetServerWarnning(true);
				}

				if(SceneChangeMaster.Instance != null)
				{
					SceneChangeMaster.Instance.InitTownScene();
				}

				// Both the main socket and the guild socket are cleared before the level change,
				// so no open connection is carried into the login scene.
				AsyncSocket.Instance.ClearConnections(true);

				GuildSocket.Instance.ClearConnections(true);

				LevelLoadManager.LoadLevel("NewLogin");
			}
			else if (response.repository_id() == "WD_ProtocolCommunity.GSC_SET_LANGUAGE_TYPE_NAK")
			{
				GSC_SET_LANGUAGE_TYPE_NAK nak = response as GSC_SET_LANGUAGE_TYPE_NAK;

				RestorePreviousLanguage();

				if( TownMaster.Instance != null )
					TownMaster.Instance.ShowProcessing( false );

				if (Debug.isDebugBuild)
					Debug.Log("NAK => " + nak.m_iErrorCode);
			}
		};
		
		
		// A transport failure rolls back the language exactly as a NAK does, so the stored
		// language matches what the server last accepted.
		ERROR_VERIFY_USER_INFO = delegate(Exception error)
		{
			RestorePreviousLanguage();

			if( TownMaster.Instance != null )
				TownMaster.Instance.ShowProcessing( false );
		};
		
		AsyncSocket.Instance.AsyncProcess(SEND_VERIFY_USER_IFNO, RECV_VERIFY_USER_INFO, ERROR_VERIFY_USER_INFO);
  	}









}
