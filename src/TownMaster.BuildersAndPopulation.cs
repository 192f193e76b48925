/*
 * Town-screen helpers for one part of TownMaster: NGUI panel resets, guild and ranking badge
 * sprites, friend and warehouse list upkeep, quest alert state, the input block, builder counts
 * and population limits. Most methods read or change shared singletons (UserDataManager,
 * GlobalData, TableManager, QuestManager) and the building scripts held by _BuildController. The
 * builder methods chain together: CheckRemainBuilder and GetNowBuilderCount both call
 * GetMaxBuilderCount, and GetWorkingBuilderCount uses both. The soldier-production updaters check
 * each queued unit's population against GetRemainPop before asking a building to finish
 * production.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;
using System.Collections.Generic;

public partial class  TownMaster : MonoBehaviour 
{
	#region public functions
	
	/// <summary>
	/// 특정 DragPanel을 지정 노드로 강제로 옮김
	/// </summary>
	/// <param name="DragPanel"></param>
	public void InitDragPanel(ref UIDraggablePanel DragPanel)
	{
		if(DragPanel != null)
		{
			// Drag effects are turned off while the position is forced, then turned back on, so
			// momentum or spring motion does not act on the jump itself.
			DragPanel.dragEffect = UIDraggablePanel.DragEffect.None ;
			
			Vector3 TempPos = DragPanel.transform.localPosition;
			TempPos.x = 0;
			TempPos.y = 0;
			DragPanel.transform.localPosition =  TempPos ;
			
			DragPanel.dragEffect = UIDraggablePanel.DragEffect.MomentumAndSpring;
			// An active SpringPanel would keep pulling the panel toward its old target. Zeroing
			// the target and disabling the spring stops it from undoing the reset.
			SpringPanel springPanelComp = DragPanel.GetComponent<SpringPanel>();
			
			if( springPanelComp != null )
			{
				springPanelComp.target.x = 0;
				springPanelComp.target.y = 0;
				springPanelComp.enabled = false;
			}
			
			// repositionClipping and the UIPanel refresh make the clipped contents redraw at the
			// new position.
			DragPanel.repositionClipping = true;
			
			if (DragPanel.GetComponent<UIPanel>() != null)
			{
				DragPanel.GetComponent<UIPanel>().Refresh();	
			}
		}
	}
	
	/// <summary>
	/// Same as the overload above, but the panel goes to (fPosX, fPosY) instead of the origin. The
	/// spring target is still set to (0, 0) and the spring is disabled, so it does not move the
	/// panel toward that target.
	/// </summary>
	public void InitDragPanel(ref UIDraggablePanel DragPanel, float fPosX, float fPosY)
	{
		if(DragPanel != null)
		{
			DragPanel.dragEffect = UIDraggablePanel.DragEffect.None ;
			
			Vector3 TempPos = DragPanel.transform.localPosition;
			TempPos.x = fPosX;
			TempPos.y = fPosY;
			DragPanel.transform.localPosition =  TempPos ;
			
			DragPanel.dragEffect = UIDraggablePanel.DragEffect.MomentumAndSpring;
			SpringPanel springPanelComp = DragPanel.GetComponent<SpringPanel>();
			
			if( springPanelComp != null )
			{
				springPanelComp.target.x = 0;
				springPanelComp.target.y = 0;
				springPanelComp.enabled = false;
			}
			
			DragPanel.repositionClipping = true;
			
			if (DragPanel.GetComponent<UIPanel>() != null)
			{
				DragPanel.GetComponent<UIPanel>().Refresh();	
			}
		}
	}
	
	/// <summary>
	/// 길드 문장 이미지 변경
	/// </summary>
	/// <param name="BG"></param>
	/// <param name="Mark"></param>
	/// <param name="Frame"></param>
	/// <param name="Nation"></param>
	/// <param name="EmblemIndex"></param>
	public void SetGuildEmblemImage(ref UISprite BG, ref UISprite Mark, ref UISprite Frame, ref UISprite Nation, int EmblemIndex)
	{
		// If there is no atlas info for EmblemIndex, the method returns and leaves every sprite
		// unchanged.
		if(GuildFunctions.GetAtlasInfo(EmblemIndex) == null)
		{
			return;
		}
		
		if(BG != null)
		{
			// An empty atlas name keeps the sprite's current atlas, and only the sprite name is
			// replaced. The BG, Mark, Frame and Nation blocks below all follow this pattern.
			if(GuildFunctions.GetAtlasInfo(EmblemIndex).szBGAtlasName.Length > 0)
			{
                BG.atlas = BundleResources.Load("Atlases/" + GuildFunctions.GetAtlasInfo(EmblemIndex).szBGAtlasName, typeof(UIAtlas)) as UIAtlas;
			}
			BG.spriteName = GuildFunctions.GetAtlasInfo(EmblemIndex).szBGSpriteName;
		}
		
		if(Mark != null)
		{
			if(GuildFunctions.GetAtlasInfo(EmblemIndex).szLogoAtlasName.Length > 0)
			{
                Mark.atlas = BundleResources.Load("Atlases/" + GuildFunctions.GetAtlasInfo(EmblemIndex).szLogoAtlasName, typeof(UIAtlas)) as UIAtlas;
			}
			Mark.spriteName = GuildFunctions.GetAtlasInfo(EmblemIndex).szLogoSpriteName;
		}
		
		if(Frame != null)
		{
			if(GuildFunctions.GetAtlasInfo(EmblemIndex).szOutlineAtlasName.Length > 0)
			{
                Frame.atlas = BundleResources.Load("Atlases/" + GuildFunctions.GetAtlasInfo(EmblemIndex).szOutlineAtlasName, typeof(UIAtlas)) as UIAtlas;
			}
			Frame.spriteName = GuildFunctions.GetAtlasInfo(EmblemIndex).szOutlineSpriteName;
		}

		if(Nation != null)
		{
			if(GuildFunctions.GetAtlasInfo(EmblemIndex).szNationAtlasName.Length > 0)
			{
                Nation.atlas = BundleResources.Load("Atlases/" + GuildFunctions.GetAtlasInfo(EmblemIndex).szNationAtlasName, typeof(UIAtlas)) as UIAtlas;
			}
			Nation.spriteName = GuildFunctions.GetAtlasInfo(EmblemIndex).szNationSpriteName;
			
			// A nation index of 0 shows the three-layer guild emblem (background, logo, outline)
			// and hides the nation sprite. Any other value shows only the nation sprite.
			// Visibility changes only when a Nation sprite is passed in.
			byte byNationIndex = GuildFunctions.IntToEmblemData(EmblemIndex).byNationIndex;
			if( byNationIndex == 0 )
			{
				if(BG != null) BG.gameObject.SetActive(true);
				if(Mark != null) Mark.gameObject.SetActive(true);
				if(Frame != null) Frame.gameObject.SetActive(true);
				Nation.gameObject.SetActive(false);
			}
			else
			{
				if(BG != null) BG.gameObject.SetActive(false);
				if(Mark != null) Mark.gameObject.SetActive(false);
				if(Frame != null) Frame.gameObject.SetActive(false);
				Nation.gameObject.SetActive(true);
			}
		}
	}
	
	/// <summary>
	/// 길드 계급 이미지 변경
	/// </summary>
	/// <param name="BaseImage"></param>
	/// <param name="TierImage"></param>
	/// <param name="ClassIndex"></param>	
	public void SetGuildClassImage(ref UISprite BaseImage, ref UISprite TierImage, short ClassIndex)
	{
		if(BaseImage == null || TierImage == null)
		{
			return;
		}
		
		// Class indexes of zero or below are raised to 1, so the table lookup always uses an index
		// of at least 1. For example, -3 reads the row for class 1.
		if(ClassIndex <= 0)
		{
			ClassIndex = 1;
		}
		
		BaseImage.spriteName = TableManager.GetGuildRankingInfo(ClassIndex).SpriteName;
		
		// The literal "Empty" in SpriteName2 means there is no tier overlay, so the tier sprite's
		// GameObject is hidden rather than given a name.
		if(TableManager.GetGuildRankingInfo(ClassIndex).SpriteName2 == "Empty")
		{
			TierImage.gameObject.SetActive(false);
		}else
		{
			TierImage.gameObject.SetActive(true);
			TierImage.spriteName = TableManager.GetGuildRankingInfo(ClassIndex).SpriteName2;
		}		
	}
	
	/// <summary>
	/// 랭킹 계급변 이미지 변경
	/// </summary>
	/// <param name="BaseImage"></param>
	/// <param name="TierImage"></param>
	/// <param name="LeagueGrade"></param>	
	public void SetSingleRankClassImage(ref UISprite BaseImage, ref UISprite TierImage, int LeagueGrade)
	{
		if(BaseImage == null || TierImage == null)
		{
			return;
		}
		
		// As in SetGuildClassImage, a grade of 0 or below is treated as grade 1, and an "Empty"
		// SpriteName2 hides the tier sprite.
		if(LeagueGrade <= 0)
		{
			LeagueGrade = 1;
		}
		
		BaseImage.spriteName = TableManager.GetSingleRankingInfo(LeagueGrade).SpriteName;
		
		if(TableManager.GetSingleRankingInfo(LeagueGrade).SpriteName2 == "Empty")
		{
			TierImage.gameObject.SetActive(false);
		}else
		{
			TierImage.gameObject.SetActive(true);
			TierImage.spriteName = TableManager.GetSingleRankingInfo(LeagueGrade).SpriteName2;
		}
	}
	
	/// <summary>
	/// 랭킹 계급변 배경 이미지 변경
	/// </summary>
	/// <param name="BaseImage"></param>
	/// <param name="LeagueGrade"></param>	
	public void SetSingleRankClassImageBG(ref UISprite BaseImage, int LeagueGrade)
	{
		if(BaseImage == null)
		{
			return;
		}
		
		// Sets only the base sprite from the single-ranking table. A grade of 0 or below is read
		// as grade 1.
		if(LeagueGrade <= 0)
		{
			LeagueGrade = 1;
		}
		
		BaseImage.spriteName = TableManager.GetSingleRankingInfo(LeagueGrade).SpriteName;
	}

	/// <summary>
	/// 랭킹 계급변 등급 이미지 변경
	/// </summary>
	/// <param name="ClassNameImage"></param>
	/// <param name="grade"></param>
	public void SetSingleRankClassNameImage(ref UISprite ClassNameImage, int grade)
	{
		if(ClassNameImage == null)
		{
			return;
		}

		if(grade <= 0)
		{
			grade = 1;
		}
		
		// Unlike the tier methods above, "Empty" disables only the UISprite component, not its
		// GameObject, so the object's children and other components stay active.
		if(TableManager.GetSingleRankingInfo(grade).SpriteName3 == "Empty")
		{
			ClassNameImage.enabled = false;
		}
		else
		{
			ClassNameImage.enabled = true;
			ClassNameImage.spriteName = TableManager.GetSingleRankingInfo(grade).SpriteName3;
		}
	}
	
	/// <summary>
	/// 친구인지 확인
	/// </summary>
	/// <param name="UserNick"></param>
	/// <returns></returns>
	public bool IsMyFriend(string UserNick)
	{
		// Linear scan of the cached friend list with exact, case-sensitive string equality. An
		// empty list always gives false.
		foreach( WD_Struct.FriendInfo FriendInfoIter in UserDataManager.Instance.MyFriendList.elementVector )
		{
			if( FriendInfoIter.m_UserNick == UserNick)
			{
				return true;
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// 창고 아이템 리스트 변경 (게임 변경이 없는경우 갱신하면 비교저장이 가능)
	/// </summary>
	/// <param name="ItemIndex"></param>
	/// <param name="ItemCount"></param>
	public void ReplaceMyStoreHouseItemList(int ItemIndex, int ItemCount)
	{
		// Index -1 or a count of 0 is ignored. A count cannot be replaced with zero through this
		// method.
		if(ItemIndex == -1 || ItemCount == 0)
		{
			return;
		}
		
		bool Is = false;
		// ItemInfo is changed in place inside foreach, so it is a reference type and the edit
		// changes the stored list entry. Every entry with a matching index is overwritten, not
		// just the first.
		foreach(WD_Struct.ItemInfo ItemInfoIter in UserDataManager.Instance.MyStoreHouseItemList.elementVector )
		{
			if(ItemInfoIter.m_nIndex == ItemIndex)
			{
				// The cast to short keeps only the low 16 bits. A count of 40000 would be stored
				// as -25536.
				ItemInfoIter.m_nCount = (short)ItemCount;
				Is = true;
			}
		}
		// If no entry matched, a new entry is appended with the given count.
		if(Is == false)
		{
			WD_Struct.ItemInfo NewItemInfo = new WD_Struct.ItemInfo();
			NewItemInfo.m_nIndex = ItemIndex;
			NewItemInfo.m_nCount = (short)ItemCount;
			UserDataManager.Instance.MyStoreHouseItemList.elementVector.Add(NewItemInfo);
		}
		
	}
	
	/// <summary>
	/// 창고 아이템 리스트 뒤에 추가 (획득 아이템의 경우)
	/// </summary>
	/// <param name="ItemIndex"></param>
	/// <param name="ItemCount"></param>
	public void AddMyStoreHouseItemList(int ItemIndex, int ItemCount)
	{
		// Adds to the existing count instead of replacing it, and flags the entry as new. For
		// example, a stored 5 plus an ItemCount of 3 becomes 8 with m_bIsNew = 1.
		if(ItemIndex == -1 || ItemCount == 0)
		{
			return;
		}
		bool Is = false;
		foreach(WD_Struct.ItemInfo ItemInfoIter in UserDataManager.Instance.MyStoreHouseItemList.elementVector )
		{
			if(ItemInfoIter.m_nIndex == ItemIndex)
			{
				ItemInfoIter.m_nCount += (short)ItemCount;
				ItemInfoIter.m_bIsNew = 1;
				Is = true;
			}
		}
		// A first-time item is appended with its count and the new flag set.
		if(Is == false)
		{
			WD_Struct.ItemInfo NewItemInfo = new WD_Struct.ItemInfo();
			NewItemInfo.m_nIndex = ItemIndex;
			NewItemInfo.m_nCount = (short)ItemCount;
			NewItemInfo.m_bIsNew = 1;
			UserDataManager.Instance.MyStoreHouseItemList.elementVector.Add(NewItemInfo);
		}
		
	}
	
	/// <summary>
	/// 창고 아이템 리스트 아이템 제거
	/// </summary>
	/// <param name="ItemIndex"></param>
	/// <param name="ItemCount"></param>
	public void DeleteMyStoreHouseItemList(int ItemIndex, int ItemCount)
	{
		if(ItemIndex == -1 || ItemCount == 0)
		{
			return;
		}
		// DelInfo starts as a fresh ItemInfo and is reassigned to the last matching entry. Only
		// that entry is considered for removal afterwards.
		WD_Struct.ItemInfo DelInfo = new WD_Struct.ItemInfo();
		foreach(WD_Struct.ItemInfo ItemInfoIter in UserDataManager.Instance.MyStoreHouseItemList.elementVector )
		{
			if(ItemInfoIter.m_nIndex == ItemIndex)
			{
				// The count is reduced by ItemCount. A negative ItemCount raises the count
				// instead.
				ItemInfoIter.m_nCount = (short)(ItemInfoIter.m_nCount - (short)ItemCount);
				DelInfo = ItemInfoIter;
			}
		}
		// An entry whose count reaches zero or below is removed. For example, 3 minus 5 gives -2,
		// and the entry is removed.
		if(DelInfo.m_nCount <= 0)
		{
			UserDataManager.Instance.MyStoreHouseItemList.elementVector.Remove(DelInfo);
		}
	}
	
	/// <summary>
	/// 창고의 남아있는 공간을 리턴
	/// </summary>
	/// <returns></returns>
	public int GetRemainTotalStorage()
	{
		// Free space is the warehouse maximum minus the total count of all stored items. Item
		// kinds do not matter.
		int DefaultCount = 0;
		int NowCount = 0;
		
		DefaultCount = UserDataManager.Instance.GetWareHouseMaxCount();
		
		foreach(WD_Struct.ItemInfo ItemInfoIter in UserDataManager.Instance.MyStoreHouseItemList.elementVector)
		{
			NowCount += ItemInfoIter.m_nCount;
		}
		
		// The result can be negative when stored items exceed the maximum. For example, a maximum
		// of 100 with counts 30 and 80 returns -10.
		return DefaultCount - NowCount;
	}
	
	/// <summary>
	/// 현재 창고에 있는 아이템의 개수를 리턴
	/// </summary>
	/// <param name="ItemIndex"></param>
	/// <returns></returns>
	public int GetNowItemCount(int ItemIndex)
	{
		// Returns the count of the first entry with this index, or 0 when the item is not stored.
		foreach(WD_Struct.ItemInfo ItemInfoIter in UserDataManager.Instance.MyStoreHouseItemList.elementVector)
		{
			if(ItemInfoIter.m_nIndex == ItemIndex)
			{
				return ItemInfoIter.m_nCount;
			}
		}
		
		return 0;
	}

	public void OnNewQuestAlret()
	{
		// While the tutorial plays, the alert button is left as it is.
		if(GlobalData.Instance.IsTutorialPlaying) return;

		if(QuestAlretBtn != null)
		{
			// Points the alert's message target back to "InvokeOpenView". NoQuestOffQuestAlret may
			// have switched it to "NoticeNoQuest".
			if(Msg_QuestAlret != null)
				Msg_QuestAlret.functionName = "InvokeOpenView";

			if(Spr_QuestBtn != null)
				Spr_QuestBtn.color = Color.white;

			QuestAlretMsg.text = string.Empty;
			// In the new-quest state, the "new" marker is shown and the "complete" marker is
			// hidden. OnCompleteQuestAlret does the reverse.
			QuestAlretNew.gameObject.SetActive(true);
			QuestAlretComplete.gameObject.SetActive(false);
			QuestAlretBtn.SetActive(true);
		}
	}

	public void OnNewQuestMark()
	{
		if(QuestNewObj != null)
		{
			QuestNewObj.SetActive(true);
		}
	}
	
	public void OffNewQuestMark()
	{
		if(QuestNewObj != null)
		{
			QuestNewObj.SetActive(false);
		}
	}

	public void CheckCompleteQuest()
	{
		// The mark is cleared first, then turned back on if any normal, mission or challenge quest
		// is in the completed state. The result reflects the current lists, and repeated calls
		// give the same outcome.
		OffNewQuestMark();

		if(QuestManager.Instance != null)
		{
			if(QuestManager.Instance.MyQuestList_Normal != null)
			{
				for(int i = 0; i < QuestManager.Instance.MyQuestList_Normal.Count; i++)
				{
					if(QuestManager.Instance.MyQuestList_Normal[i].mQuestInfo.eState == WD_Define.QUEST_STATE.eQUESTSTATE_COMPLETED)
					{
						OnNewQuestMark();
					}
				}
			}
			if(QuestManager.Instance.MyQuestList_Mission != null)
			{
				for(int i = 0; i < QuestManager.Instance.MyQuestList_Mission.Count; i++)
				{
					if(QuestManager.Instance.MyQuestList_Mission[i].mQuestInfo.eState == WD_Define.QUEST_STATE.eQUESTSTATE_COMPLETED)
					{
						OnNewQuestMark();
					}
				}
			}
			if(QuestManager.Instance.MyQuestList_Challenge != null)
			{
				for(int i = 0; i < QuestManager.Instance.MyQuestList_Challenge.Count; i++)
				{
					if(QuestManager.Instance.MyQuestList_Challenge[i].mQuestInfo.eState == WD_Define.QUEST_STATE.eQUESTSTATE_COMPLETED)
					{
						OnNewQuestMark();
					}
				}
			}
		}
	}
	
	public void OnCompleteQuest(MyQuestInfo kInfo)
	{
		// When the quest button is disabled globally, neither the guide nor the alert is updated.
		if(GlobalData.Instance.DisableQuestBtn) return;

		if(Instance != null && GlobalData.Instance.IsTutorialPlaying == false)
		{
			// The finished quest is recorded in the guide view, and IsEndQuestHave is set so the
			// guide knows it has an ending to show.
			Instance._QuestViewController._QuestGuideView.SettingQuestEnd(kInfo.mQuestInfo);
			Instance._QuestViewController.IsEndQuestHave = true;
		}
		
		// The guide pops up at once only on the town menu view, outside the tutorial and while the
		// lobby is not showing. In other cases it waits with IsEndQuestHave set.
		if(Instance.TownMainView.NowViewType == TownMainViewController.ViewType.TownMenu && GlobalData.Instance.IsTutorialPlaying == false && Instance.IsLobbyViewing == false)
		{
			if(Instance._QuestViewController.IsEndQuestHave)
			{
				Instance._QuestViewController._QuestGuideView.OnUI();
			}
		}
		
		// The alert button is switched to its completed state even when the guide was not opened.
		OnCompleteQuestAlret();
	}
	
	public void OnCompleteQuestAlret()
	{
		if(GlobalData.Instance.IsTutorialPlaying) return;

		if(QuestAlretBtn != null)
		{
			if(Msg_QuestAlret != null)
				Msg_QuestAlret.functionName = "InvokeOpenView";

			if(Spr_QuestBtn != null)
				Spr_QuestBtn.color = Color.white;

			QuestAlretMsg.text = string.Empty;
			// Shows the "complete" marker instead of "new", and also lights the quest mark on the
			// quest button.
			QuestAlretNew.gameObject.SetActive(false);
			QuestAlretComplete.gameObject.SetActive(true);
			QuestAlretBtn.SetActive(true);
			OnNewQuestMark();
		}
	}

	public void ChangeTownMenuForTutorial()
	{
		if(TownMainView == null) return;

		// When the lobby is showing, ChangeToTownView2(false) handles the switch. Otherwise the
		// town menu view is opened directly, and the lobby flag is cleared to match.
		if (IsLobbyViewing)
		{
			ChangeToTownView2(false);
		}
		else
		{
			TownMainView.InvokeOpenView2(TownMainViewController.ViewType.TownMenu, false);
			IsLobbyViewing = false;
		}
	}
	
	public void OnDoingQuestAlret(int DoingCount)
	{
		// Produces the same visible state as OnNewQuestAlret: the "new" marker is shown and the
		// "complete" marker is hidden.
		if(GlobalData.Instance.IsTutorialPlaying) return;

		if(QuestAlretBtn != null)
		{
			if(Msg_QuestAlret != null)
				Msg_QuestAlret.functionName = "InvokeOpenView";

			if(Spr_QuestBtn != null)
				Spr_QuestBtn.color = Color.white;

			QuestAlretMsg.text = string.Empty;
			QuestAlretNew.gameObject.SetActive(true);
			QuestAlretComplete.gameObject.SetActive(false);
			QuestAlretBtn.SetActive(true);
		}
	}

	public void NoQuestOffQuestAlret()
	{
		// Only the alert's message target changes, to "NoticeNoQuest". The button's visibility is
		// left as it is.
		if(QuestAlretBtn != null && Msg_QuestAlret != null)
		{
            Msg_QuestAlret.functionName = "NoticeNoQuest";
		}
	}

	public void OffQuestAlret()
	{
		OffNewQuestMark();
	}

	public void OnInputBlock()
	{
		// The blocking object is optional, but the global IsInputBlock flag is always set. Code
		// that checks the flag sees the block even without the object.
		if(Obj_InputBlock != null)
		{
			Obj_InputBlock.SetActive(true);
		}
		GlobalData.Instance.IsInputBlock = true;
	}
	
	public void OffInputBlock()
	{
		if(Obj_InputBlock != null)
		{
			Obj_InputBlock.SetActive(false);
		}
		// Clears the global flag whether or not the blocking object exists.
		GlobalData.Instance.IsInputBlock = false;
	}

	public void ApplyTownOption()
	{
		return;
	}
	
	/// <summary>
	/// 건설 가능한 건설자가 남아 있는가
	/// </summary>
	/// <returns></returns>
	public bool CheckRemainBuilder()
	{
		// Every branch applies the same rule. During the tutorial, or when the maximum is 0 or
		// below, building is always allowed. Otherwise a builder is free when the maximum exceeds
		// the number of buildings in BS_BUILD or BS_UPGRADE. For example, a maximum of 2 with two
		// buildings upgrading returns false.
		switch(GlobalData.Instance.mBuildType)
		{
		case BuildType.Quavovo:
			int MyMaxBuildSlot = GetMaxBuilderCount();
			int NowWorkingBuilder = 0;
			if(GlobalData.Instance.IsTutorialPlaying)
			{
				return true;
			}
			
			if(MyMaxBuildSlot <= 0)
			{
				return true;
			}
			
			// The null check on MyBuildingList only guards the count. The buildings counted come
			// from _BuildController.MyDefaultBuildingScripts, not from that list.
			if( UserDataManager.Instance.MyBuildingList != null )
			{
				foreach( DefaultBuilding DefaultBuildingScriptsIter in  Instance._BuildController.MyDefaultBuildingScripts )
				{
					if( WD_Define.BUILDING_STATE.BS_BUILD == DefaultBuildingScriptsIter.BuildingState ||
						WD_Define.BUILDING_STATE.BS_UPGRADE == DefaultBuildingScriptsIter.BuildingState )
					{
						NowWorkingBuilder++;
					}
				}
			}
			
			if(MyMaxBuildSlot > NowWorkingBuilder)
			{
				return true;
			}else
			{
				return false;
			}
		case BuildType.Thailand:
			int MyMaxBuildSlotThai = GetMaxBuilderCount();
			int NowWorkingBuilderThai = 0;
			if(GlobalData.Instance.IsTutorialPlaying)
			{
				return true;
			}
			
			if(MyMaxBuildSlotThai <= 0)
			{
				return true;
			}
			
			if( UserDataManager.Instance.MyBuildingList != null )
			{
				foreach( DefaultBuilding DefaultBuildingScriptsIter in  Instance._BuildController.MyDefaultBuildingScripts )
				{
					if( WD_Define.BUILDING_STATE.BS_BUILD == DefaultBuildingScriptsIter.BuildingState ||
						WD_Define.BUILDING_STATE.BS_UPGRADE == DefaultBuildingScriptsIter.BuildingState )
					{
						NowWorkingBuilderThai++;
					}
				}
			}
			
			if(MyMaxBuildSlotThai > NowWorkingBuilderThai)
			{
				return true;
			}else
			{
				return false;
			}
		case BuildType.Iran:			
			int MyMaxBuildSlotIran = GetMaxBuilderCount();
			int NowWorkingBuilderIran = 0;
			if(GlobalData.Instance.IsTutorialPlaying)
			{
				return true;
			}
			
			if(MyMaxBuildSlotIran <= 0)
			{
				return true;
			}
			
			if( UserDataManager.Instance.MyBuildingList != null )
			{
				foreach( DefaultBuilding DefaultBuildingScriptsIter in  Instance._BuildController.MyDefaultBuildingScripts )
				{
					if( WD_Define.BUILDING_STATE.BS_BUILD == DefaultBuildingScriptsIter.BuildingState ||
						WD_Define.BUILDING_STATE.BS_UPGRADE == DefaultBuildingScriptsIter.BuildingState )
					{
						NowWorkingBuilderIran++;
					}
				}
			}
			
			if(MyMaxBuildSlotIran > NowWorkingBuilderIran)
			{
				return true;
			}else
			{
				return false;
			}
		default:
			int MyMaxBuildSlotDefault = GetMaxBuilderCount();
			int NowWorkingBuilderDefault = 0;
			if(GlobalData.Instance.IsTutorialPlaying)
			{
				return true;
			}
			
			if(MyMaxBuildSlotDefault <= 0)
			{
				return true;
			}
			
			if( UserDataManager.Instance.MyBuildingList != null )
			{
				foreach( DefaultBuilding DefaultBuildingScriptsIter in  Instance._BuildController.MyDefaultBuildingScripts )
				{
					if( WD_Define.BUILDING_STATE.BS_BUILD == DefaultBuildingScriptsIter.BuildingState ||
						WD_Define.BUILDING_STATE.BS_UPGRADE == DefaultBuildingScriptsIter.BuildingState )
					{
						NowWorkingBuilderDefault++;
					}
				}
			}
			
			if(MyMaxBuildSlotDefault > NowWorkingBuilderDefault)
			{
				return true;
			}else
			{
				return false;
			}
		}
	}
	
	/// <summary>
	/// 최대 건설자 수를 리턴
	/// </summary>
	/// <returns></returns>
	public int GetMaxBuilderCount()
	{
		int DefaultBuilder = 0;
		// Quavovo and Iran take the count from BuilderController and fall back to 1 when it is
		// absent. Other types count architect houses.
		switch(GlobalData.Instance.mBuildType)
		{
		case BuildType.Quavovo:
			
			DefaultBuilder = 1;
			if(BuilderController.Instance != null)
			{
				DefaultBuilder = BuilderController.Instance.GetMaxBuilderCount();
			}
			
			return DefaultBuilder;
			
		case BuildType.Thailand:
			
			//Building Builder
			if( UserDataManager.Instance.MyBuildingList != null )
			{
				// Each architect house counts as one builder unless the house itself is still in
				// BS_BUILD. A house that is upgrading still counts. The building type is matched
				// by comparing the table string with the enum's name.
				foreach( DefaultBuilding DefaultBuildingScriptsIter in  Instance._BuildController.MyDefaultBuildingScripts )
				{
					if(DefaultBuildingScriptsIter.BuildingState == WD_Define.BUILDING_STATE.BS_BUILD)
					{
						continue;
					}
					
					if(TableManager.GetBuildingBase(TableManager.GetBuildingBaseByTableIndex( DefaultBuildingScriptsIter.TableIndex ).BaseBuildingIndex).BuildingType == WD_Define.BUILDING_TYPE.BT_ARCHITECTHOUSE.ToString())
					{
						DefaultBuilder++;
					}
				}
			}
			return DefaultBuilder;
		case BuildType.Iran:
			
			DefaultBuilder = 1;
			if(BuilderController.Instance != null)
			{
				DefaultBuilder = BuilderController.Instance.GetMaxBuilderCount();
			}
			
			return DefaultBuilder;
			
		default:
			
			//Building Builder
			if( UserDataManager.Instance.MyBuildingList != null )
			{
				foreach( DefaultBuilding DefaultBuildingScriptsIter in  Instance._BuildController.MyDefaultBuildingScripts )
				{
					if(DefaultBuildingScriptsIter.BuildingState == WD_Define.BUILDING_STATE.BS_BUILD)
					{
						continue;
					}
					
					if(TableManager.GetBuildingBase(TableManager.GetBuildingBaseByTableIndex( DefaultBuildingScriptsIter.TableIndex ).BaseBuildingIndex).BuildingType == WD_Define.BUILDING_TYPE.BT_ARCHITECTHOUSE.ToString())
					{
						DefaultBuilder++;
					}
				}
			}
			return DefaultBuilder;
		}
	}
	
	/// <summary>
	/// 현재 건설이 가능한 건설자 수를 리턴
	/// </summary>
	/// <returns></returns>
	public int GetNowBuilderCount()
	{
		// Idle builders are the maximum minus buildings in BS_BUILD or BS_UPGRADE, clamped at 0.
		// For example, a maximum of 1 with 3 buildings working returns 0, not -2. All branches
		// compute this the same way.
		switch(GlobalData.Instance.mBuildType)
		{
		case BuildType.Quavovo:
			
			int MaxBuilder = GetMaxBuilderCount();
			int WorkingBuilder = 0;
			
			if( UserDataManager.Instance.MyBuildingList != null )
			{
				foreach( DefaultBuilding DefaultBuildingScriptsIter in  Instance._BuildController.MyDefaultBuildingScripts )
				{
					if(DefaultBuildingScriptsIter.BuildingState == WD_Define.BUILDING_STATE.BS_BUILD ||
						DefaultBuildingScriptsIter.BuildingState == WD_Define.BUILDING_STATE.BS_UPGRADE)
					{
						WorkingBuilder ++;
					}
				}
			}
			
			int BuildableCount = MaxBuilder - WorkingBuilder;
			if(BuildableCount < 0)
			{
				BuildableCount = 0;
			}
			return BuildableCount;
			
		case BuildType.Thailand:
			
			int MaxBuilderThai = GetMaxBuilderCount();
			int WorkingBuilderThai = 0;
			
			if( UserDataManager.Instance.MyBuildingList != null )
			{
				foreach( DefaultBuilding DefaultBuildingScriptsIter in  Instance._BuildController.MyDefaultBuildingScripts )
				{
					if(DefaultBuildingScriptsIter.BuildingState == WD_Define.BUILDING_STATE.BS_BUILD ||
						DefaultBuildingScriptsIter.BuildingState == WD_Define.BUILDING_STATE.BS_UPGRADE)
					{
						WorkingBuilderThai ++;
					}
				}
			}
			
			int BuildableCountThai = MaxBuilderThai - WorkingBuilderThai;
			if(BuildableCountThai < 0)
			{
				BuildableCountThai = 0;
			}
			return BuildableCountThai;
			
		case BuildType.Iran:
			
			int MaxBuilderIran = GetMaxBuilderCount();
			int WorkingBuilderIran = 0;
			
			if( UserDataManager.Instance.MyBuildingList != null )
			{
				foreach( DefaultBuilding DefaultBuildingScriptsIter in  Instance._BuildController.MyDefaultBuildingScripts )
				{
					if(DefaultBuildingScriptsIter.BuildingState == WD_Define.BUILDING_STATE.BS_BUILD ||
						DefaultBuildingScriptsIter.BuildingState == WD_Define.BUILDING_STATE.BS_UPGRADE)
					{
						WorkingBuilderIran ++;
					}
				}
			}
			
			int BuildableCountIran = MaxBuilderIran - WorkingBuilderIran;
			if(BuildableCountIran < 0)
			{
				BuildableCountIran = 0;
			}
			return BuildableCountIran;
			
		default:
			int MaxBuilderDefault = GetMaxBuilderCount();
			int WorkingBuilderDefault = 0;
			
			if( UserDataManager.Instance.MyBuildingList != null )
			{
				foreach( DefaultBuilding DefaultBuildingScriptsIter in  Instance._BuildController.MyDefaultBuildingScripts )
				{
					if(DefaultBuildingScriptsIter.BuildingState == WD_Define.BUILDING_STATE.BS_BUILD ||
						DefaultBuildingScriptsIter.BuildingState == WD_Define.BUILDING_STATE.BS_UPGRADE)
					{
						WorkingBuilderDefault ++;
					}
				}
			}
			
			int BuildableCountDefault = MaxBuilderDefault - WorkingBuilderDefault;
			if(BuildableCountDefault < 0)
			{
				BuildableCountDefault = 0;
			}
			return BuildableCountDefault;
		}
	}

	public int GetWorkingBuilderCount()
	{
		// Because GetNowBuilderCount is clamped at 0, this result is the working count capped at
		// the maximum. For example, a maximum of 2 with 3 buildings working gives 2 - 0 = 2.
		int MaxBuilder = GetMaxBuilderCount();
		int NowBuilder = GetNowBuilderCount();

		return MaxBuilder-NowBuilder;
	}
	
	public int GetNowRealWorkingBuilder()
	{
		// Unlike GetWorkingBuilderCount, this count of buildings in BS_BUILD or BS_UPGRADE is not
		// capped by the builder maximum.
		int WorkingBuilder = 0;
		
		if( UserDataManager.Instance.MyBuildingList != null )
		{
			foreach( DefaultBuilding DefaultBuildingScriptsIter in  Instance._BuildController.MyDefaultBuildingScripts )
			{
				if(DefaultBuildingScriptsIter.BuildingState == WD_Define.BUILDING_STATE.BS_BUILD ||
					DefaultBuildingScriptsIter.BuildingState == WD_Define.BUILDING_STATE.BS_UPGRADE)
				{
					WorkingBuilder ++;
				}
			}
		}
		
		return WorkingBuilder;

	}
	
	/// <summary>
	/// 캐시아이템인 건설자 갱신 칸을 사용가능한가
	/// </summary>
	/// <returns></returns>
	public bool CheckPopForCashProduct()
	{
		// Returns true even when the current population exactly equals the housing limit. Soldiers
		// still in production are not counted.
		if(GetNowPopulation() <= GetNowLimitPopulationDefaultBuilding())
		{
			return true;
		}else
		{
			return false;
		}
	}
	
	/// <summary>
	/// 건물상한까지 CurPop에서 남은 Pop 계산
	/// </summary>
	/// <returns></returns>
	public int GetRemainPop()
	{
		// Can be negative when existing soldiers exceed the current housing limit.
		return GetNowLimitPopulationDefaultBuilding() - GetNowPopulation();
	}
	
	public int GetRemainPopIng()
	{
		// Like GetRemainPop, but soldiers still queued in production count too. For example, a
		// limit of 50, a population of 40 and 3 queued units of population 2 gives 50 - 40 - 6 =
		// 4.
		return GetNowLimitPopulationDefaultBuilding()
				- GetNowPopulation() 
				- GetNowProductingSoldierPop();
	}
	
	public int GetNowProductingSoldierPop()
	{
		int sumPopulation = 0;
		// Only soldier-type ProductionBuildings among EntityMaster's updating buildings add to the
		// total. Each queue entry adds the unit's level-1 table population times its count.
		for(int i = 0; i < EntityMaster.Instance.UpdateBuildings.size; i++ )
		{
			ProductionBuilding pb = EntityMaster.Instance.UpdateBuildings[i] as ProductionBuilding;
			if(pb == null)
				continue;
			
			if(pb._ProductType == ProductionBuilding.ProductType.Soldier)
			{
				foreach(WD_Struct.RecruitInfo temp in pb._ProductingSoldierList.elementVector)
				{
					sumPopulation += TableManager.GetSoldierBase(temp.m_nIndex, 1).Population * temp.m_wCount;
				}
			}
		}
		
		return sumPopulation;
	}
	
	public int GetNowLimitPopulationDefaultBuilding()
	{
		// The limit starts from the base resident count and adds MaxResident for each house that
		// is not in BS_BUILD. A house still under construction gives no room, while an upgrading
		// house keeps giving its current capacity.
		int GetNowLimitPopulation = UserDataManager.Instance.DefaultResidentCount;
		
		if( UserDataManager.Instance.MyBuildingList != null )
		{
			foreach(DefaultBuilding DefaultBuildingScriptsIter in _BuildController.MyDefaultBuildingScripts)
			{
				if(DefaultBuildingScriptsIter.BuildingState == WD_Define.BUILDING_STATE.BS_BUILD)
				{
					continue;
				}
				
				if(DefaultBuildingScriptsIter.Type == WD_Define.BUILDING_TYPE.BT_HOUSE)
				{
					GetNowLimitPopulation += TableManager.GetBuildingFunctionInfo(DefaultBuildingScriptsIter.TableIndex).MaxResident;
				}
			}
		}
		return GetNowLimitPopulation;
	}  
	
	public int GetNowPopulation()
	{
		int CurPop = 0;
		// Population is each soldier entry's count times the unit's level-1 table population.
		// Entries with no table row are skipped instead of counted as zero.
		foreach(WD_Struct.SoldierInfo SoldierInfoIter in UserDataManager.Instance.MySoldierList.elementVector)
		{
			if(TableManager.GetSoldierBase(SoldierInfoIter.m_nUnitIndex, 1) == null)
			{
				continue;
			}
			CurPop += SoldierInfoIter.m_nCount * TableManager.GetSoldierBase(SoldierInfoIter.m_nUnitIndex, 1).Population;
		}
		
		return CurPop;
	}
	
	public void UpdateProductSoldierDefaultBuildingScript()
	{
		foreach(DefaultBuilding DefaultBuildingScriptsIter in _BuildController.MyDefaultBuildingScripts)
		{
			// A building qualifies when it produces soldiers, is not ready, and the head of its
			// queue has 0 elapsed seconds.
			if(DefaultBuildingScriptsIter is ProductionBuilding && (DefaultBuildingScriptsIter as ProductionBuilding)._ProductType == ProductionBuilding.ProductType.Soldier
				&& (DefaultBuildingScriptsIter as ProductionBuilding).IsReady == false
				&& (DefaultBuildingScriptsIter as ProductionBuilding)._ProductingSoldierList != null 
				&& (DefaultBuildingScriptsIter as ProductionBuilding)._ProductingSoldierList.elementVector.Count  > 0
				&& (DefaultBuildingScriptsIter as ProductionBuilding)._ProductingSoldierList.elementVector[0].m_nElapsedSec == 0
				)
			{
				int MyPop = TableManager.GetSoldierBase((DefaultBuildingScriptsIter as ProductionBuilding)._ProductingSoldierList.elementVector[0].m_nIndex, 1).Population;
				int RemainPop = GetRemainPop();
				// Only one unit's population is checked against the remaining room. The first
				// building in list order that fits gets the completion request, and the return
				// means at most one request is sent per call.
				if(MyPop <= RemainPop)
				{
					(DefaultBuildingScriptsIter as ProductionBuilding).ReqCompleteProductSoldier(GlobalData.Instance.m_MyDBKey, 
																(DefaultBuildingScriptsIter as ProductionBuilding).DBKey, 
																(DefaultBuildingScriptsIter as ProductionBuilding)._ProductingSoldierList.elementVector[0].m_nIndex);
					return;
				}
			}
		}
	}

	public void UpdateProductSoldierBuilding()
	{
		if (_BuildController._obstacleGroup == null)
			return;

		// Same rule as UpdateProductSoldierDefaultBuildingScript, but the buildings are taken from
		// the children of _obstacleGroup in transform child order instead of from the script list.
		// The array only holds the children during this loop.
		Transform[] vChildList = new Transform[_BuildController._obstacleGroup.transform.childCount];
		for (int i = 0; i < _BuildController._obstacleGroup.transform.childCount; i++)
		{
			vChildList[i] = _BuildController._obstacleGroup.transform.GetChild(i);

			ProductionBuilding pb = vChildList[i].GetComponent<ProductionBuilding>();
			if (	pb != null
				&& pb._ProductType == ProductionBuilding.ProductType.Soldier
				&& pb.IsReady == false
				&& pb._ProductingSoldierList != null
				&& pb._ProductingSoldierList.elementVector.Count > 0
				&& pb._ProductingSoldierList.elementVector[0].m_nElapsedSec == 0
				)
			{
				int MyPop = TableManager.GetSoldierBase(pb._ProductingSoldierList.elementVector[0].m_nIndex, 1).Population;
				int RemainPop = GetRemainPop();
				if (MyPop <= RemainPop)
				{
					pb.ReqCompleteProductSoldier(GlobalData.Instance.m_MyDBKey,
						pb.DBKey,
						pb._ProductingSoldierList.elementVector[0].m_nIndex);
					// Stops after the first request, so each call moves forward at most one
					// building's queue.
					return;
				}
			}
		}
	}
	
	public void UpdateProductSoldierDefaultBuildingScript(ProductionBuilding IgnoreBuilding)
	{
		//IgnoreBuilding에 대한 시간갱신 요청은 건너뛰고 나머지 것들에게 우선순위를 둔다
		foreach(DefaultBuilding DefaultBuildingScriptsIter in _BuildController.MyDefaultBuildingScripts)
		{
			if(DefaultBuildingScriptsIter is ProductionBuilding && (DefaultBuildingScriptsIter as ProductionBuilding)._ProductType == ProductionBuilding.ProductType.Soldier)
			{
				// The ignored building is matched by DBKey, so the other buildings get the one
				// request this call can send.
				if(IgnoreBuilding != null && (DefaultBuildingScriptsIter as ProductionBuilding) != null && (DefaultBuildingScriptsIter as ProductionBuilding).DBKey == IgnoreBuilding.DBKey)
				{
					continue;
				}
				
				if((DefaultBuildingScriptsIter as ProductionBuilding).IsReady == false
					&& (DefaultBuildingScriptsIter as ProductionBuilding)._ProductingSoldierList != null
					&& (DefaultBuildingScriptsIter as ProductionBuilding)._ProductingSoldierList.elementVector.Count  > 0
					&& (DefaultBuildingScriptsIter as ProductionBuilding)._ProductingSoldierList.elementVector[0].m_nElapsedSec == 0
					)
				{
					int MyPop = TableManager.GetSoldierBase((DefaultBuildingScriptsIter as ProductionBuilding)._ProductingSoldierList.elementVector[0].m_nIndex, 1).Population;
					int RemainPop = GetRemainPop();
					
					if(MyPop <= RemainPop)
					{
						(DefaultBuildingScriptsIter as ProductionBuilding).ReqCompleteProductSoldier(GlobalData.Instance.m_MyDBKey, 
																	(DefaultBuildingScriptsIter as ProductionBuilding).DBKey, 
																	(DefaultBuildingScriptsIter as ProductionBuilding)._ProductingSoldierList.elementVector[0].m_nIndex);
						// At most one request per call, as in the overload without a parameter.
						return;
					}
				}
			}
		}
	}

	public void UpdateProductingSoldierForUpgrade()
	{
		// Walks the children of _obstacleGroup like UpdateProductSoldierBuilding, but does not
		// stop after a request. Every eligible building in child order is asked to complete until
		// one head unit does not fit.
		if (_BuildController._obstacleGroup == null)
			return;

		Transform[] vChildList = new Transform[_BuildController._obstacleGroup.transform.childCount];
		for (int i = 0; i < _BuildController._obstacleGroup.transform.childCount; i++)
		{
			vChildList[i] = _BuildController._obstacleGroup.transform.GetChild(i);

			ProductionBuilding pb = vChildList[i].GetComponent<ProductionBuilding>();
			if (	pb != null
				&& pb._ProductType == ProductionBuilding.ProductType.Soldier
				&& pb.IsReady == false
				&& pb._ProductingSoldierList != null
				&& pb._ProductingSoldierList.elementVector.Count > 0
				&& pb._ProductingSoldierList.elementVector[0].m_nElapsedSec == 0
				)
			{
				// Remaining room is recalculated from GetRemainPop for each building. It reflects
				// only what the soldier list and housing show at that moment.
				int MyPop = TableManager.GetSoldierBase(pb._ProductingSoldierList.elementVector[0].m_nIndex, 1).Population;
				int RemainPop = GetRemainPop();
				if (MyPop <= RemainPop)
				{
					pb.ReqCompleteProductSoldier(GlobalData.Instance.m_MyDBKey,
						pb.DBKey,
						pb._ProductingSoldierList.elementVector[0].m_nIndex);
				}
				else
				{
					// 생산에서 인구를 제외하고 인구수가 음수가 되어버리면 인구초과를 알려줍니다.
					PopUpPoolMaster.Instance.InvokeOpenPopUpView(PopUp.tPopup_MaxPopulatio, 0.0f);
					// The first head unit that does not fit opens the population-exceeded popup
					// and ends the pass. Buildings after it in child order are not processed on
					// this call.
					return;
				}
			}
		}
	}

	#endregion
}
