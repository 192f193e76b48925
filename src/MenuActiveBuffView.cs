/*
 * Lists the user's running timed buffs in a grid and shows the name and description of the
 * selected one. SettingActiveBuffList rebuilds the grid from the user's time event list and skips
 * entries with no buff index. SetActiveBuffItem adds only the entries that have time left.
 * SelectFirstBuff then highlights the last added entry. If none were added, it clears the labels,
 * turns off the active-buff button and leaves the menu with a warning. SelectBuff handles clicks
 * on an entry's button and highlights every entry that shares its buff index.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MenuActiveBuffView : MonoBehaviour
{
	/// <summary>
	/// Entry whose text is shown; while it is null, UpdateList clears the labels.
	/// </summary>
	ActiveBuffListItemView SelectView = null;
	public UIGrid Grid_ActiveBuffList = null;
	public GameObject Obj_ActiveBuffListItem = null;
	public UILabel Label_BuffName = null;
	public UILabel Label_BuffDesc = null;
	public List<ActiveBuffListItemView> List_ActiveBuff = new List<ActiveBuffListItemView>();
	
	public void UpdateList()	// 현재 보이는 활성버프를 다시 계산함.
	{
		if (SelectView == null)
		{
			SelectBuffClear();
		}
		if (Grid_ActiveBuffList != null)
		{
			Grid_ActiveBuffList.repositionNow = true;
			Grid_ActiveBuffList.Reposition();
		}
	}
	
	public void SettingActiveBuffList()	// 메뉴진입하면 활성화 버프리스트 재구성
	{
		List_ActiveBuff.Clear();
		
		// Empties the grid and the labels before rebuilding, even when there is no event list.
		TownMaster.Instance.DeleteGridList(Grid_ActiveBuffList);
		Label_BuffName.text = string.Empty;
		Label_BuffDesc.text = string.Empty;
		if (UserDataManager.Instance.MyTimeEventList != null)
		{
			for (int i = 0; i < UserDataManager.Instance.MyTimeEventList.elementVector.Count; i++)
			{
				// 버프 인덱스가 -1인 아이템도 진행 리스트에 있어서 검증
				if( UserDataManager.Instance.MyTimeEventList.elementVector[i].m_nBuffIndex <= 0 )
				{
					//DummyItem
					continue;
				}
				SetActiveBuffItem(UserDataManager.Instance.MyTimeEventList.elementVector[i]);
			}
			
			// Runs after all the items are added, because it picks from List_ActiveBuff.
			SelectFirstBuff();
			Grid_ActiveBuffList.repositionNow = true;
			Grid_ActiveBuffList.Reposition();
		}
	}
	
	public void SetActiveBuffItem(WD_Struct.TimeEventInfo _TimeEventInfo)
	{
		float EndTime = 0;
		float NowTime = 0;
		float ProgressTime = 0;
		
		// 부스터 이벤트인 경우
		if (_TimeEventInfo.eEventType == 0)
		{
			// Booster events use the stored end date. Remaining seconds are that date minus the
			// local time now, and a result of zero or less skips the entry.
			DateTime CalcEndTime = new DateTime(UserDataManager.Instance.BoosterEndDate.m_Year, UserDataManager.Instance.BoosterEndDate.m_nMonth, UserDataManager.Instance.BoosterEndDate.m_Day,
												UserDataManager.Instance.BoosterEndDate.m_Hour, UserDataManager.Instance.BoosterEndDate.m_Minute, UserDataManager.Instance.BoosterEndDate.m_Second);
			TimeSpan ts = CalcEndTime-DateTime.Now;
			ProgressTime = (float)ts.TotalSeconds;
			
			if (ProgressTime <= 0)
			{
				return;
			}
		}
		else
		{
			// Other events end at a whole hour of the current day. For example, end hour 18 at
			// 17:30:00 gives 64800 - 63000 = 1800 seconds left, while at 18:05 the result is
			// negative and the entry is skipped.
			EndTime = _TimeEventInfo.m_byEndHour * 3600; 
			NowTime = GlobalData.Instance.GetNowTime().TimeOfDay.Hours * 3600 + GlobalData.Instance.GetNowTime().Minute * 60 + GlobalData.Instance.GetNowTime().Second;
			ProgressTime = EndTime - NowTime;
			
			if (ProgressTime <= 0)
			{
				return;
			}
		}
		
		GameObject Inst = Instantiate (Obj_ActiveBuffListItem) as GameObject;
		ActiveBuffListItemView Inst_View = Inst.GetComponent<ActiveBuffListItemView>();
		if (Inst_View != null)
		{
			// An entry without the view component is still placed in the grid, but it is not
			// tracked for selection.
			Inst_View.SettingView(_TimeEventInfo, gameObject);
			List_ActiveBuff.Add(Inst_View);
		}

		Inst.transform.parent = Grid_ActiveBuffList.transform;
		Inst.transform.localPosition = new Vector3(0f, 0f, 0f);
		Inst.transform.localScale = new Vector3(1f, 1f, 1f);
		// An entry that carries its own UIPanel is not drawn by the grid's panel, so that
		// component is removed.
		if (Inst.GetComponent<UIPanel>() != null)
		{
			Destroy(Inst.GetComponent<UIPanel>());
		}
	}
	
	public void SelectBuffClear()
	{
		Label_BuffName.text = string.Empty;
		Label_BuffDesc.text = string.Empty;
	}	
	
	public void SelectBuff(GameObject Btn)
	{
		// The clicked button is a child of the entry, so the view is read from the button's
		// parent.
		SelectView = Btn.transform.parent.GetComponent<ActiveBuffListItemView>();
		if (SelectView == null)
		{
			return;
		}
			
		TBL.WD_Buff.BuffBase.Values buffBase = TableManager.GetBuffBase(SelectView.TimeEventInfo.m_nBuffIndex);
		if( buffBase == null ) return;
		
		Label_BuffName.text = TableManager.GetBuffName(SelectView.TimeEventInfo.m_nBuffIndex);

		string StringOrigin = TableManager.GetBuffDesc(SelectView.TimeEventInfo.m_nBuffIndex);
		// %1 becomes the magnification as a percentage, so 0.5 becomes 50.
		StringOrigin = StringOrigin.Replace("%1", (SelectView.TimeEventInfo.m_fEffectMagnification * 100f).ToString());
		Label_BuffDesc.text = StringOrigin;
		
		// Every entry with the same buff index is highlighted, so duplicate entries light up
		// together.
		for (int i = 0; i < List_ActiveBuff.Count; i++)
		{
			if (List_ActiveBuff[i].TimeEventInfo.m_nBuffIndex == SelectView.TimeEventInfo.m_nBuffIndex)
			{
				List_ActiveBuff[i].OnSelected();
			}
			else
			{
				List_ActiveBuff[i].OffSelected();
			}
		}
	}

	public void SelectFirstBuff()
	{
		if (List_ActiveBuff.Count > 0)
		{
			// Takes the last entry added, not the entry at index 0.
			SelectView = List_ActiveBuff[List_ActiveBuff.Count - 1];
			
			Label_BuffName.text = TableManager.GetBuffName(SelectView.TimeEventInfo.m_nBuffIndex);

			string StringOrigin = TableManager.GetBuffDesc(SelectView.TimeEventInfo.m_nBuffIndex);
			StringOrigin = StringOrigin.Replace("%1", (SelectView.TimeEventInfo.m_fEffectMagnification * 100f).ToString());
			Label_BuffDesc.text = StringOrigin;
			
			for (int i = 0; i < List_ActiveBuff.Count; i++)
			{
				if (List_ActiveBuff[i].TimeEventInfo.m_nBuffIndex == SelectView.TimeEventInfo.m_nBuffIndex)
				{
					List_ActiveBuff[i].OnSelected();
				}
				else
				{
					List_ActiveBuff[i].OffSelected();
				}
			}
		}
		else
		{
			EmptyEventListProcess();
			TownMaster.Instance.OnWarnningMessage(TableManager.GetETCString(350002932));
		}
	}
	
	public void EmptyEventListProcess()
	{
		SelectBuffClear();
		if(ActiveBuffViewController.Instance!=null && ActiveBuffViewController.Instance._BuffController !=null)
		{
			ActiveBuffViewController.Instance._BuffController.OffActiveBuffBtn();
		}		
		// Leaves the buff menu only when it is the view currently shown.
		if (TownMaster.Instance.TownMainView.NowViewType == TownMainViewController.ViewType.ActiveBuffMenu)
		{
			TownMaster.Instance.TownMainView.ChangeView(TownMainViewController.ViewType.TownMenu);
		}
	}
}
