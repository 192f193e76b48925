/*
 * Shows server errors, warnings and notices in one animated message box, and builds the token
 * strings that UI labels use to draw grade stars and key slots. It converts shortfalls of gold,
 * mana stone and soul into cash using piecewise formulas, with the table chosen by
 * GlobalData.Instance.mBuildType. It also spawns 3D building and hero models under UI parents,
 * assigns NGUI sprites and atlases, empties grids, and forwards building queries to
 * _BuildController. Every message method reuses the same WarnningMessageBox and WarnningMessage,
 * so the text and color of the latest call replace whatever was showing.
 */
using System;
using UnityEngine;
using WD_Struct;
using WD_Define;

public partial class TownMaster : MonoBehaviour 
{
    // UI 경고창 메시지(프로토콜, MessageType으로, messageBox.txt에서 찾아서 띠운다)
	public void OnWarnningMessage(string ProtocolType, string MsgType)
	{
		// The text comes from the error table, keyed by protocol and message type. This overload
		// is the only message path that paints the text red.
		string Msg = TableManager.GetErrorMessage(ProtocolType, MsgType);
		
		// When the box is not assigned, the method does nothing, including the text update.
		if ( null != WarnningMessageBox )
		{
			WarnningMessage.color = Color.red;
			WarnningMessage.text = Msg;
			
			// Both tweens are reset before the box is activated and played forward. A repeated
			// call therefore restarts the fade and slide from the beginning instead of continuing
			// a half-finished animation.
			WarnningMessageBox.GetComponent<TweenAlpha>().Reset();
			WarnningMessageBox.GetComponent<TweenPosition>().Reset();
			WarnningMessageBox.SetActive(true);
			WarnningMessageBox.GetComponent<TweenAlpha>().Play(true);
			WarnningMessageBox.GetComponent<TweenPosition>().Play(true);
		}
	}
	
    // UI 경고창 메시지(String)
	public void OnWarnningMessage( string Message )
	{
        if ( null != WarnningMessageBox )
        {
            WarnningMessage.color = Color.white;
            WarnningMessage.text = Message;
            
			WarnningMessageBox.GetComponent<TweenAlpha>().Reset();
			WarnningMessageBox.GetComponent<TweenPosition>().Reset();
            WarnningMessageBox.SetActive(true);
			WarnningMessageBox.GetComponent<TweenAlpha>().Play(true);
			WarnningMessageBox.GetComponent<TweenPosition>().Play(true);
        }
	}
	
	/// <summary>
	/// Produces the same white-text display as the single-string OnWarnningMessage.
	/// </summary>
	public void OnNoticeMessage( string Message )
	{
        if ( null != WarnningMessageBox )
        {
            WarnningMessage.color = Color.white;
            WarnningMessage.text = Message;
            
			WarnningMessageBox.GetComponent<TweenAlpha>().Reset();
			WarnningMessageBox.GetComponent<TweenPosition>().Reset();
            WarnningMessageBox.SetActive(true);
			WarnningMessageBox.GetComponent<TweenAlpha>().Play(true);
			WarnningMessageBox.GetComponent<TweenPosition>().Play(true);
        }
	}
	
	/// <summary>
	/// Same as the notice above, but the caller picks the text color.
	/// </summary>
	public void OnNoticeMessage( string Message, Color color)
	{
        if ( null != WarnningMessageBox )
        {
            WarnningMessage.color = color;
            WarnningMessage.text = Message;
            
			WarnningMessageBox.GetComponent<TweenAlpha>().Reset();
			WarnningMessageBox.GetComponent<TweenPosition>().Reset();
            WarnningMessageBox.SetActive(true);
			WarnningMessageBox.GetComponent<TweenAlpha>().Play(true);
			WarnningMessageBox.GetComponent<TweenPosition>().Play(true);
        }
	}
	
	public string FindErrorMsg(string ProtocolType, string MsgType)
	{
		return string.Empty;
	}
	
	/// <summary>
	/// Only deactivates the box. The tweens are left as they are, because the next show call resets
	/// them anyway.
	/// </summary>
	public void OffWarnningMessageBox()
	{
        if ( null != WarnningMessageBox )
        {
            WarnningMessageBox.SetActive(false);
        }
	}
	
	public void DetectTownError(short ErrorID, string ProtocolType)
	{
		// These building-related error IDs produce no popup here; the existing comment says the
		// building handles them. DEF_ERROR values are cast to int and compared with the short
		// ErrorID.
		if (ErrorID == (int)DEF_ERROR.DEF_ERROR_UNABLEARRIVECENTERING
		|| ErrorID == (int)DEF_ERROR.DEF_ERROR_UNABLEARRIVEOHTERS
		|| ErrorID == (int)DEF_ERROR.DEF_ERROR_DOEXTINGUISH_HAVENOTFIRE 
		|| ErrorID == (int)DEF_ERROR.DEF_ERROR_UNABLEEXTINGUISHCENTERING
		|| ErrorID == (int)DEF_ERROR.DEF_ERROR_UNABLEEXTINGUISHCENTERING)
		{
			// 건물따로 에러를 처리한다.
			return;
		}
		
		// Errors are shown only while IsPopupOK is set. When it is clear, the error is dropped
		// without any message.
		if(GlobalData.Instance.IsPopupOK)
		{
			// The lookup uses the numeric ID, the protocol and the player's region code. A result
			// equal to "eFailure_Temp_AbnormalData" is never shown. The same lookup runs a second
			// time to build the message.
			if(TableManager.GetErrorMessage((int)ErrorID, ProtocolType, GlobalData.Instance.mRegionCode) != "eFailure_Temp_AbnormalData")
			{
				OnErrorMessageBox(TableManager.GetErrorMessage((int)ErrorID, ProtocolType, GlobalData.Instance.mRegionCode));
			}
			else
			{
				if(Debug.isDebugBuild)
				{
					
				}
			}
		}
	}

	public void DetectTownWarnning(short ErrorID, string ProtocolType)
	{
		// Uses the same lookup as DetectTownError, but without the IsPopupOK gate or the sentinel
		// check. It goes through the single-string overload, so the text is white, not red.
		OnWarnningMessage(TableManager.GetErrorMessage((int)ErrorID, ProtocolType, GlobalData.Instance.mRegionCode));
	}

	public void DetectTownNotice(short ErrorID, string ProtocolType)
	{
		// Same lookup again, shown as a white notice. There is no popup gate here either.
		OnNoticeMessage(TableManager.GetErrorMessage((int)ErrorID, ProtocolType, GlobalData.Instance.mRegionCode));
	}

	/// <summary>
	/// Raw strings skip the table lookup entirely.
	/// </summary>
	public void PushTownError(string Msg)
	{
		OnErrorMessageBox(Msg);
	}

	public void PushTownWarnning(string Msg)
	{
		OnWarnningMessage(Msg);
	}


	/// <summary>
	/// Builds MaxGrade tokens: "&amp;" for each of the first Grade slots and ";" for the rest. Both
	/// counts are capped at UnitManager.Instance.MaxHeroGrade. For example, Grade 3 with MaxGrade 5
	/// gives "&amp;&amp;&amp;;;". If Grade is larger than MaxGrade, all MaxGrade tokens are
	/// "&amp;". A MaxGrade of zero or less gives an empty string.
	/// </summary>
	public string ChangeGradeToStar(int Grade, int MaxGrade)
	{
		string strTokenStar = String.Empty;
				
		// trim
		if(Grade >= UnitManager.Instance.MaxHeroGrade)
		{
			Grade = UnitManager.Instance.MaxHeroGrade;
		}
		// trim
		if(MaxGrade >= UnitManager.Instance.MaxHeroGrade)
		{
			MaxGrade = UnitManager.Instance.MaxHeroGrade;
		}
		
		for(int i=0; i<MaxGrade; i++)
		{
			if(i<Grade)
			{
				strTokenStar += "&";
			}
			else
			{
				strTokenStar += ";";
			}
		}
		
		return strTokenStar;
	}
	
	/// <summary>
	/// The output depends only on the capped Grade. For example, if MaxHeroGrade is 6 and Grade is
	/// 9, the result is six "&amp;" characters.
	/// </summary>
	public string ChangeGradeToStarNoBlank(int Grade, int MaxGrade)
	{
		string strTokenStar = String.Empty;
			
		// trim
		if(Grade >= UnitManager.Instance.MaxHeroGrade)
		{
			Grade = UnitManager.Instance.MaxHeroGrade;
		}
		// trim
		if(MaxGrade >= UnitManager.Instance.MaxHeroGrade)
		{
			MaxGrade = UnitManager.Instance.MaxHeroGrade;
		}
					
		// 이미지의 빈자리를 채우지 않고 단순히 grade갯수만큼만 캐릭터이미지를 나태낸다.
		for(int i=0; i<Grade; i++)
		{
			strTokenStar += "&";
		}
		
		return strTokenStar;
	}
	
	
	/// <summary>
	/// Same as the no-blank version, without a MaxGrade argument. A Grade of zero or less returns
	/// an empty string.
	/// </summary>
	public string ChangeGradeToStar(int Grade)
	{
		string strTokenStar = String.Empty;
		
		// trim
		if(Grade >= UnitManager.Instance.MaxHeroGrade)
		{
			Grade = UnitManager.Instance.MaxHeroGrade;
		}
		
		for(int i=0; i<Grade; i++)
		{
			strTokenStar += "&";
		}
		
		return strTokenStar;
	}
	
	/// <summary>
	/// Grade is not capped here, so the string length equals Grade for any positive value.
	/// </summary>
	public string ChangeGradeToStarRevStone(int Grade)
	{
		string strTokenStar = String.Empty;

		for(int i=0; i<Grade; i++)
		{
			strTokenStar += "&";
		}
		
		return strTokenStar;
	}

	
	/// <summary>
	/// The slot count is the global table value GT_AUTOCREATKEY_COUNT, read again on every loop
	/// pass. Held keys become "#" and empty slots "@". For example, a limit of 5 with keyCount 2
	/// gives "##@@@". A keyCount at or above the limit gives only "#".
	/// </summary>
	public string ChangeStageKeyCountToKeyImage(int keyCount)
	{
		string strKeyCountImage = String.Empty;
		for(int i=0; i<TableManager.GetGlobalBaseByType(GLOBALVALUE_TYPE.GT_AUTOCREATKEY_COUNT).GlobalTypeValue; i++)
		{
			if(i<keyCount)
			{
				strKeyCountImage += "#";
			}
			else
			{
				strKeyCountImage += "@";
			}
		}
		
		return strKeyCountImage;
	}
	
	public string ChangeForBuildingLevel(int Grade)
	{
		// 단순히 인트형을 문자로 변경해서 return해준다.
		return Grade.ToString();
	}
	
	public int FormulaGoldToCash( int BaseGold )
	{
		// Quavovo, Iran and any other build type all use the Iran table; only Thailand has its
		// own.
		switch(GlobalData.Instance.mBuildType)
		{
		case BuildType.Quavovo:
			return FormulaGoldToCash_Iran(BaseGold);
		case BuildType.Thailand:
			return FormulaGoldToCash_Thai(BaseGold);
		case BuildType.Iran:
			return FormulaGoldToCash_Iran(BaseGold);
		default:
			return FormulaGoldToCash_Iran(BaseGold);
		}
	}
	
	/// <summary>
	/// A value of zero or less costs 0, and 1 to 100 costs 1. Above that, each tenfold band is
	/// linear from a base cash value (1, 5, 25, 125, 600, 3000) with its own divisor, rounded up.
	/// For example, 550 gold costs ceil((550-100)/225+1) = 3. At 1000 the band gives exactly 5,
	/// which matches the next band's base. Amounts above 100,000,000 match no band and return 0.
	/// </summary>
	public int FormulaGoldToCash_Thai( int BaseGold )
	{
		int Result = 0;
		
		if( BaseGold <= 0 )
		{
			return 0;
		}
		
		if(BaseGold <= 100)
		{
			Result = 1;
		}
		else if( BaseGold <= 1000 )
		{
			Result = (int) Mathf.Ceil((BaseGold - 100.0f)/225.0f  +1);
		}
		else if( BaseGold <= 10000 )
		{
			Result = (int) Mathf.Ceil((BaseGold - 1000.0f)/450.0f  +5);
		}
		else if( BaseGold <= 100000 )
		{
			Result = (int) Mathf.Ceil((BaseGold - 10000.0f)/900.0f  +25);				
		}
		else if( BaseGold <= 1000000 )
		{
			Result = (int) Mathf.Ceil((BaseGold - 100000.0f)/1894.0f  +125);
		}
		else if( BaseGold <= 10000000 )
		{
			Result = (int) Mathf.Ceil((BaseGold - 1000000.0f)/3750.0f  +600);
		}
		else if( BaseGold <= 100000000 )
		{
			Result = (int) Mathf.Ceil((BaseGold - 10000000.0f)/7500.0f  +3000);
		}
		
		return Result;
	}
	
	/// <summary>
	/// Uses the same bands and bases as the Thai table, but with smaller divisors from 1000 upward,
	/// so it charges more. For example, 5500 gold costs ceil(4500/360+5) = 18 here, against
	/// ceil(4500/450+5) = 15 in the Thai table. Above 100,000,000 it returns 0.
	/// </summary>
	public int FormulaGoldToCash_Iran( int BaseGold )
	{
		int Result = 0;
		
		if( BaseGold <= 0 )
		{
			return 0;
		}
		
		if(BaseGold <= 100)
		{
			Result = 1;
		}
		else if( BaseGold <= 1000 )
		{
			Result = (int) Mathf.Ceil((BaseGold - 100.0f)/225.0f  +1);
		}
		else if( BaseGold <= 10000 )
		{
			Result = (int) Mathf.Ceil((BaseGold - 1000.0f)/360.0f  +5);
		}
		else if( BaseGold <= 100000 )
		{
			Result = (int) Mathf.Ceil((BaseGold - 10000.0f)/720.0f  +25);				
		}
		else if( BaseGold <= 1000000 )
		{
			Result = (int) Mathf.Ceil((BaseGold - 100000.0f)/1440.0f  +125);
		}
		else if( BaseGold <= 10000000 )
		{
			Result = (int) Mathf.Ceil((BaseGold - 1000000.0f)/3000.0f  +600);
		}
		else if( BaseGold <= 100000000 )
		{
			Result = (int) Mathf.Ceil((BaseGold - 10000000.0f)/6000.0f  +3000);
		}
		
		return Result;
	}
	
	public int FormulaManaStoneToCash( int BaseManaStone )
	{
		// Same dispatch as FormulaGoldToCash: Thailand has its own table, and every other build
		// type uses the Iran table.
		switch(GlobalData.Instance.mBuildType)
		{
		case BuildType.Quavovo:
			return FormulaManaStoneToCash_Iran(BaseManaStone);
		case BuildType.Thailand:
			return FormulaManaStoneToCash_Thai(BaseManaStone);
		case BuildType.Iran:
			return FormulaManaStoneToCash_Iran(BaseManaStone);
		default:
			return FormulaManaStoneToCash_Iran(BaseManaStone);
		}
	}
	
	/// <summary>
	/// A value of zero or less costs 0, and 1 to 20 costs 2. Above that, the bands start at 20,
	/// 200, 2000 and so on, with bases 1, 5, 25, 125, 600, 3000, rounded up. For example, 110 mana
	/// stone costs ceil(90/45+1) = 3. Amounts above 20,000,000 return 0.
	/// </summary>
	public int FormulaManaStoneToCash_Thai( int BaseManaStone )
	{
		int Result = 0;
		
		if( BaseManaStone <= 0 )
		{
			return 0;
		}
		
		if(BaseManaStone <= 20)
		{
			Result = 2;
		}
		else if( BaseManaStone <= 200 )
		{
			Result = (int) Mathf.Ceil((BaseManaStone - 20.0f)/45.0f  +1);
		}
		else if( BaseManaStone <= 2000 )
		{
			Result = (int) Mathf.Ceil((BaseManaStone - 200.0f)/90.0f  +5);
		}
		else if( BaseManaStone <= 20000 )
		{
			Result = (int) Mathf.Ceil((BaseManaStone - 2000.0f)/180.0f  +25);
		}
		else if( BaseManaStone <= 200000 )
		{
			Result = (int) Mathf.Ceil((BaseManaStone - 20000.0f)/378.0f  +125);				
		}
		else if( BaseManaStone <= 2000000 )
		{
			Result = (int) Mathf.Ceil((BaseManaStone - 200000.0f)/750.0f  +600);
		}
		else if( BaseManaStone <= 20000000 )
		{	
			Result = (int) Mathf.Ceil((BaseManaStone - 2000000.0f)/1500.0f  +3000);
		}
		
		return Result;
	}
	
	/// <summary>
	/// Same bands as the Thai mana table, but with smaller divisors from 200 upward. For example,
	/// 1000 mana stone costs ceil(800/72+5) = 17 here, against 14 in the Thai table.
	/// </summary>
	public int FormulaManaStoneToCash_Iran( int BaseManaStone )
	{
		int Result = 0;
		
		if( BaseManaStone <= 0 )
		{
			return 0;
		}
		
		if(BaseManaStone <= 20)
		{
			Result = 2;
		}
		else if( BaseManaStone <= 200 )
		{
			Result = (int) Mathf.Ceil((BaseManaStone - 20.0f)/45.0f  +1);
		}
		else if( BaseManaStone <= 2000 )
		{
			Result = (int) Mathf.Ceil((BaseManaStone - 200.0f)/72.0f  +5);
		}
		else if( BaseManaStone <= 20000 )
		{
			Result = (int) Mathf.Ceil((BaseManaStone - 2000.0f)/144.0f  +25);
		}
		else if( BaseManaStone <= 200000 )
		{
			Result = (int) Mathf.Ceil((BaseManaStone - 20000.0f)/288.0f  +125);				
		}
		else if( BaseManaStone <= 2000000 )
		{
			Result = (int) Mathf.Ceil((BaseManaStone - 200000.0f)/600.0f  +600);
		}
		else if( BaseManaStone <= 20000000 )
		{
			Result = (int) Mathf.Ceil((BaseManaStone - 2000000.0f)/1200.0f  +3000);
		}
		
		return Result;
	}
	
	public int FormulaSoulToCash( int BaseSoul )
	{
		// Same Thailand-or-Iran dispatch as the gold and mana conversions.
		switch(GlobalData.Instance.mBuildType)
		{
		case BuildType.Quavovo:
			return FormulaSoulToCash_Iran(BaseSoul);
		case BuildType.Thailand:
			return FormulaSoulToCash_Thai(BaseSoul);
		case BuildType.Iran:
			return FormulaSoulToCash_Iran(BaseSoul);
		default:
			return FormulaSoulToCash_Iran(BaseSoul);
		}
	}
	
	/// <summary>
	/// From 1 to 6, the cost equals the soul count itself. The bands then start at 6, 60, 600, 6000
	/// and 60000, with bases 5, 25, 125, 625, 3125 and divisors that roughly double per band. For
	/// example, 30 soul costs ceil(24/2+5) = 17. Amounts above 600,000 return 0.
	/// </summary>
	public int FormulaSoulToCash_Thai( int BaseSoul )
	{
		int Result = 0;
		
		if( BaseSoul <= 0 )
		{
			return 0;
		}
		
		if( BaseSoul <= 6 )
		{
			Result = (int) Mathf.Ceil((BaseSoul - 1.0f)/1.0f  +1);
		}
		else if( BaseSoul <= 60 )
		{
			Result = (int) Mathf.Ceil((BaseSoul - 6.0f)/2.0f  +5);
		}
		else if( BaseSoul <= 600 )
		{
			Result = (int) Mathf.Ceil((BaseSoul - 60.0f)/4.0f  +25);
		}
		else if( BaseSoul <= 6000 )
		{
			Result = (int) Mathf.Ceil((BaseSoul - 600.0f)/8.0f  +125);				
		}
		else if( BaseSoul <= 60000 )
		{
			Result = (int) Mathf.Ceil((BaseSoul - 6000.0f)/17.0f  +625);
		}
		else if( BaseSoul <= 600000 )
		{
			Result = (int) Mathf.Ceil((BaseSoul - 60000.0f)/34.0f  +3125);
		}
		
		return Result;
	}
	
	/// <summary>
	/// From 1 to 5 the cost is 1. Every later band divides by 3 and starts at a base ten times the
	/// one before (1, 15, 150, ...). For example, 20 soul costs ceil(15/3+1) = 6. Amounts above
	/// 50,000,000 return 0.
	/// </summary>
	public int FormulaSoulToCash_Iran( int BaseSoul )
	{
		int Result = 0;
		
		if( BaseSoul <= 0 )
		{
			return 0;
		}
		
		if( BaseSoul <= 5 )
		{
			Result = 1;
		}
		else if( BaseSoul <= 50 )
		{
			Result = (int) Mathf.Ceil((BaseSoul - 5.0f)/3.0f  +1);
		}
		else if( BaseSoul <= 500 )
		{
			Result = (int) Mathf.Ceil((BaseSoul - 50.0f)/3.0f  +15);
		}
		else if( BaseSoul <= 5000 )
		{
			Result = (int) Mathf.Ceil((BaseSoul - 500.0f)/3.0f  +150);
		}
		else if( BaseSoul <= 50000 )
		{
			Result = (int) Mathf.Ceil((BaseSoul - 5000.0f)/3.0f  +1500);				
		}
		else if( BaseSoul <= 500000 )
		{
			Result = (int) Mathf.Ceil((BaseSoul - 50000.0f)/3.0f  +15000);
		}
		else if( BaseSoul <= 5000000 )
		{
			Result = (int) Mathf.Ceil((BaseSoul - 500000.0f)/3.0f  +150000);
		}
		else if( BaseSoul <= 50000000 )
		{
			Result = (int) Mathf.Ceil((BaseSoul - 5000000.0f)/3.0f  +1500000);
		}
		
		return Result;
	}
	
	/// <summary>
	/// Only the part the player lacks is priced. Each shortfall comes from UserDataManager
	/// holdings, goes through the build-type dispatch, and the two results are added. For example,
	/// needing 1500 gold while holding 1000, and needing 100 mana stone while holding 150, gives 3
	/// + 0 = 3 on the Iran table.
	/// </summary>
	public int GetChangeRealCash(int NeedGold, int NeedManaStone)
	{
		int NeedGoldToCash = 0;
		// 골드
		if(NeedGold > UserDataManager.Instance.GetGold())
		{
			NeedGoldToCash = NeedGold-UserDataManager.Instance.GetGold();
		}
		else
		{
			NeedGoldToCash = 0;
		}
		// 만나석
		int NeedManaStoneToCash = 0;
		if(NeedManaStone > UserDataManager.Instance.GetManaStone())
		{
			NeedManaStoneToCash = NeedManaStone-UserDataManager.Instance.GetManaStone();
		}
		else
		{
			NeedManaStoneToCash = 0;
		}
		
		return Instance.FormulaGoldToCash(NeedGoldToCash) + Instance.FormulaManaStoneToCash(NeedManaStoneToCash);
	}
	
	public int GetMySoldierLevel(int UnitIndex)
	{
		// Returns the level of the first soldier whose unit index matches. If none matches, it
		// returns 0, which a caller cannot tell apart from a real level of 0.
		foreach(SoldierInfo _info in UserDataManager.Instance.MySoldierList.elementVector)
		{
			if(_info.m_nUnitIndex == UnitIndex)
			{
				return _info.m_byLevel;
			}
		}
		
		return 0;
	}

	public void Set3DBuildingObjForUI(
		ref GameObject Prefab_Inst, 
		Transform Prefab_Parent, 
		int BuildingIndex)
	{
		// An early return leaves both the parent and Prefab_Inst untouched.
		if(null == Prefab_Parent || -1 == BuildingIndex)
		{
			return;
		}
		
		// 프리팹 부모의 자식이 존재하면 지운다.
		for(int i = 0; i<Prefab_Parent.childCount; i++)
		{
			// Unity defers Destroy to the end of the frame, so childCount stays the same while
			// this loop runs.
			Destroy(Prefab_Parent.GetChild(i).gameObject);
		}
		
		if(null != Prefab_Inst)
		{
			Destroy(Prefab_Inst);
		}
		
		// 빌딩 프리팹 새로 그려준다.
		Prefab_Parent.transform.localEulerAngles = new Vector3(0, 0, 0);
		// The parent's rotation is zeroed first because assigning a parent keeps the world pose.
		// Attaching to an unrotated parent keeps the model's own local rotation. If instantiation
		// fails, the caller's variable ends up null and the parent stays unrotated.
		Prefab_Inst = BuildingManager.Instance.InstantiateBuildingForUI(BuildingIndex, false);
		
		if(null == Prefab_Inst)
		{
			return;
		}
		
		// Assigning a parent rewrites localScale to keep world scale. The saved scale is put back
		// afterwards, so the parent's scale applies on top of the prefab's own scale.
		Vector3 OriginScale = Prefab_Inst.transform.localScale;
		// NGUITools.SetLayer puts the model and all of its children on the GUI layer.
		NGUITools.SetLayer( Prefab_Inst, LayerMask.NameToLayer("GUI") );
		Prefab_Inst.transform.parent = Prefab_Parent;
			
		Prefab_Inst.transform.localPosition = new Vector3(0,0,0);
		Prefab_Inst.transform.localScale = OriginScale;
		
		// The 30-degree yaw is applied only after the model is attached, so the model turns with
		// the parent.
		Prefab_Parent.transform.localEulerAngles = new Vector3(0, (30), 0);
	}

	/// <summary>
	/// The argument is not passed by ref, so the caller's variable still refers to the destroyed
	/// object afterwards. Unity's null comparison then reports it as null.
	/// </summary>
	public void Clear3DHeroObjForUI(
		GameObject HeroPrefab_Inst, 
		Transform HeroPrefab_Parent)
	{
		if(null == HeroPrefab_Parent)
		{
			return;
		}
		
		// 프리팹 부모의 자식이 존재하면 지운다.
		for(int i = 0; i<HeroPrefab_Parent.childCount; i++)
		{
			Destroy(HeroPrefab_Parent.GetChild(i).gameObject);
		}
		
		if(null != HeroPrefab_Inst)
		{
			Destroy(HeroPrefab_Inst);
		}
	}

	public void Set3DHeroObjForUIFix(
		ref GameObject HeroPrefab_Inst, 
		Transform HeroPrefab_Parent, 
		int HeroUnitIndex)
	{
		if(null == HeroPrefab_Parent)
		{
			return;
		}
		
		// 프리팹 부모의 자식이 존재하면 지운다.
		for(int i = 0; i<HeroPrefab_Parent.childCount; i++)
		{
			Destroy(HeroPrefab_Parent.GetChild(i).gameObject);
		}
		
		if(null != HeroPrefab_Inst)
		{
			Destroy(HeroPrefab_Inst);
		}
		
		// Uses the same steps as the three-argument Set3DHeroObjForUI below.
		HeroPrefab_Inst = UnitManager.Instance.InstantiateUnitForUI(HeroUnitIndex, false, true, true, 1);
		
		if(null == HeroPrefab_Inst)
		{
			return;
		}
		
		NGUITools.SetLayer( HeroPrefab_Inst, LayerMask.NameToLayer("GUI") );
		HeroPrefab_Inst.transform.parent = HeroPrefab_Parent;
			
		HeroPrefab_Inst.transform.localPosition = new Vector3(0,0,0);
		// Multiplies the child's scale, read after parenting, by the parent's local scale on each
		// axis. For example, a child x of 0.5 under a parent x of 200 gives 100.
		HeroPrefab_Inst.transform.localScale = new Vector3(HeroPrefab_Inst.transform.localScale.x * HeroPrefab_Parent.transform.localScale.x, HeroPrefab_Inst.transform.localScale.y * HeroPrefab_Parent.transform.localScale.y, HeroPrefab_Inst.transform.localScale.z * HeroPrefab_Parent.transform.localScale.z);
		// The 5-degree tilt is local, and the parent's 180-degree yaw is set after attaching. As a
		// result, the model keeps its tilt and turns with the parent instead of having the turn
		// undone.
		HeroPrefab_Inst.transform.localEulerAngles = new Vector3(5, 0, 0);
			
		HeroPrefab_Parent.transform.localEulerAngles = new Vector3(0, (180), 0);
	}

	public void Set3DHeroObjForUI(
		ref GameObject HeroPrefab_Inst, 
		Transform HeroPrefab_Parent, 
		int HeroUnitIndex)
	{
		if(null == HeroPrefab_Parent)
		{
			return;
		}
		
		// 프리팹 부모의 자식이 존재하면 지운다.
		for(int i = 0; i<HeroPrefab_Parent.childCount; i++)
		{
			Destroy(HeroPrefab_Parent.GetChild(i).gameObject);
		}
		
		if(null != HeroPrefab_Inst)
		{
			Destroy(HeroPrefab_Inst);
		}
		
		HeroPrefab_Inst = UnitManager.Instance.InstantiateUnitForUI(HeroUnitIndex, false, true, true, 1);
		
		if(null == HeroPrefab_Inst)
		{
			return;
		}
		
		NGUITools.SetLayer( HeroPrefab_Inst, LayerMask.NameToLayer("GUI") );
		HeroPrefab_Inst.transform.parent = HeroPrefab_Parent;
			
		HeroPrefab_Inst.transform.localPosition = new Vector3(0,0,0);
		HeroPrefab_Inst.transform.localScale = new Vector3(HeroPrefab_Inst.transform.localScale.x * HeroPrefab_Parent.transform.localScale.x, HeroPrefab_Inst.transform.localScale.y * HeroPrefab_Parent.transform.localScale.y, HeroPrefab_Inst.transform.localScale.z * HeroPrefab_Parent.transform.localScale.z);
		HeroPrefab_Inst.transform.localEulerAngles = new Vector3(5, 0, 0);
			
		HeroPrefab_Parent.transform.localEulerAngles = new Vector3(0, (180), 0);
	}

	public void Set3DHeroObjForUI(
		ref GameObject HeroPrefab_Inst, 
		Transform HeroPrefab_Parent, 
		int HeroUnitIndex, 
		int Size)
	{
		if(null == HeroPrefab_Parent)
		{
			return;
		}
		
		// 프리팹 부모의 자식이 존재하면 지운다.
		for(int i = 0; i<HeroPrefab_Parent.childCount; i++)
		{
			Destroy(HeroPrefab_Parent.GetChild(i).gameObject);
		}
		
		if(null != HeroPrefab_Inst)
		{
			Destroy(HeroPrefab_Inst);
		}
		
		// Size is passed as a float to a different InstantiateUnitForUI overload. All the other
		// steps match the overload above.
		HeroPrefab_Inst = UnitManager.Instance.InstantiateUnitForUI(HeroUnitIndex, (float)Size, false, true, true, false, 1);
		
		if(null == HeroPrefab_Inst)
		{
			return;
		}
		
		NGUITools.SetLayer( HeroPrefab_Inst, LayerMask.NameToLayer("GUI") );
		HeroPrefab_Inst.transform.parent = HeroPrefab_Parent;
			
		HeroPrefab_Inst.transform.localPosition = new Vector3(0,0,0);
		HeroPrefab_Inst.transform.localScale = new Vector3(HeroPrefab_Inst.transform.localScale.x * HeroPrefab_Parent.transform.localScale.x, HeroPrefab_Inst.transform.localScale.y * HeroPrefab_Parent.transform.localScale.y, HeroPrefab_Inst.transform.localScale.z * HeroPrefab_Parent.transform.localScale.z);
		HeroPrefab_Inst.transform.localEulerAngles = new Vector3(5, 0, 0);
			
		HeroPrefab_Parent.transform.localEulerAngles = new Vector3(0, (180), 0);
	}

	public void SetHeroTypeImg(ref UISprite Image, HERO_TYPE Type)
	{
		if(null == Image)
		{
			if(Debug.isDebugBuild)
				Debug.LogWarning("Invalid Image");
			return;
		}
		
		string SpriteName = string.Empty;
		// The mapping is HT_ATTACK to "HeroType00", HT_DEFENCE to "HeroType01" and HT_SUPPORT to
		// "HeroType02". Any other value leaves SpriteName empty, and that empty name is still
		// assigned.
		switch(Type)
		{
		case HERO_TYPE.HT_ATTACK:
			SpriteName = "HeroType00";
			break;
		case HERO_TYPE.HT_SUPPORT:
			SpriteName = "HeroType02";
			break;
		case HERO_TYPE.HT_DEFENCE:
			SpriteName = "HeroType01";
			break;
		}
		
		Image.spriteName = SpriteName;
	}
	
	public void SetHeroTypeImg(ref UISprite Image, HeroInfo Hero)
	{
		if(null == Image || null == Hero)
		{
			if(Debug.isDebugBuild)
				Debug.LogWarning("Invalid Image");
			return;
		}
		
		string SpriteName = string.Empty;
		// TypeClass must exactly match a HERO_TYPE member name, because Enum.Parse throws
		// ArgumentException otherwise. A null Hero is rejected beforehand.
		HERO_TYPE Type = (HERO_TYPE)System.Enum.Parse(typeof(HERO_TYPE), TableManager.GetHeroBase(Hero.m_nUnitIndex).TypeClass);
		switch(Type)
		{
		case HERO_TYPE.HT_ATTACK:
			SpriteName = "HeroType00";
			break;
		case HERO_TYPE.HT_SUPPORT:
			SpriteName = "HeroType02";
			break;
		case HERO_TYPE.HT_DEFENCE:
			SpriteName = "HeroType01";
			break;
		}
		
		Image.spriteName = SpriteName;
	}
	
	public void SetHeroTypeImg(ref UISprite Image, int HeroIndex)
	{
		// Only -1 is rejected. Any other index goes straight to GetHeroBase.
		if(null == Image || -1 == HeroIndex)
		{
			if(Debug.isDebugBuild)
				Debug.LogWarning("Invalid Image");
			return;
		}
		
		string SpriteName = string.Empty;
		HERO_TYPE Type = (HERO_TYPE)System.Enum.Parse(typeof(HERO_TYPE), TableManager.GetHeroBase(HeroIndex).TypeClass);
		switch(Type)
		{
		case HERO_TYPE.HT_ATTACK:
			SpriteName = "HeroType00";
			break;
		case HERO_TYPE.HT_SUPPORT:
			SpriteName = "HeroType02";
			break;
		case HERO_TYPE.HT_DEFENCE:
			SpriteName = "HeroType01";
			break;
		}
		
		Image.spriteName = SpriteName;
	}
	
	public void SetFriendHeroTypeImg(ref UISprite Image, byte type)
	{
		if(null == Image)
		{
			if(Debug.isDebugBuild)
				Debug.LogWarning("Invalid Image");
			return;
		}
		
		string SpriteName = string.Empty;
		// The byte codes 1, 2 and 3 map in the same order as HT_ATTACK, HT_SUPPORT and HT_DEFENCE
		// above. Any other byte leaves the sprite name empty.
		switch(type)
		{
		case 1:
			SpriteName = "HeroType00";
			break;
		case 2:
			SpriteName = "HeroType02";
			break;
		case 3:
			SpriteName = "HeroType01";
			break;
		}
		
		Image.spriteName = SpriteName;
	}

	public void SetSpriteImage(UISprite Image, string SpriteName, string AtlasName)
	{
		if(null == Image)
		{
			return;
		}
		
		// The atlas is loaded from "Atlases/" only when none is set or its name differs, so
		// repeated calls with the same atlas skip the load. This overload does not validate
		// SpriteName or AtlasName.
		if(null == Image.atlas || Image.atlas.name != AtlasName)
		{
			Image.atlas = BundleResources.Load("Atlases/"+AtlasName, typeof(UIAtlas)) as UIAtlas;
		}
		
		Image.spriteName = SpriteName;
	}

	public void SetSpriteImage(ref UISprite Image, string SpriteName, string AtlasName)
	{
		// A null or empty sprite name or atlas name shows the "Empty" sprite instead of leaving
		// the old image in place.
		if(null == Image || null == SpriteName || null == AtlasName
		   || SpriteName.Length <= 0 || AtlasName.Length <= 0)
		{
			if(null != Image)
				Image.spriteName = "Empty";
			return;
		}
		
		if(null == Image.atlas || Image.atlas.name != AtlasName)
		{
			Image.atlas = BundleResources.Load("Atlases/"+AtlasName, typeof(UIAtlas)) as UIAtlas;
		}
		
		Image.spriteName = SpriteName;
	}
	
	public void SetSpriteImage(ref UIImageButton Btn, string SpriteName, string AtlasName)
	{
		if(null == Btn)
		{
			return;
		}
		
		// Only Btn itself is null-checked, so Btn.target and its atlas must already be set.
		if(Btn.target.atlas.name != AtlasName)
		{
			Btn.target.atlas = BundleResources.Load("Atlases/"+AtlasName, typeof(UIAtlas)) as UIAtlas;
		}
		
		Btn.target.spriteName = SpriteName;
		
		// The same name is given to all four states, so the button looks the same whether it is
		// pressed, hovered or disabled.
		Btn.normalSprite = SpriteName;
		Btn.pressedSprite = SpriteName;
		Btn.hoverSprite = SpriteName;
		Btn.disabledSprite = SpriteName;
	}

	public void DeleteGridList(
		UIGrid ListGrid)
	{
		if(null != ListGrid)
		{
			// Destroy only takes effect at frame end. DetachChildren then unparents the children
			// at once, so Reposition lays out an empty grid within the same frame.
			Transform[] ChildList = new Transform[ListGrid.transform.childCount];
			for(int i=0; i<ListGrid.transform.childCount; i++)
			{
				ChildList[i] = ListGrid.transform.GetChild(i);
				Destroy(ChildList[i].gameObject);
			}
			
			ListGrid.transform.DetachChildren();
			ListGrid.repositionNow = true;
			ListGrid.Reposition();
		}
	}

	public void DeleteGridListReverse(
		UIGrid ListGrid)
	{
		if(null != ListGrid)
		{
			Transform[] ChildList = new Transform[ListGrid.transform.childCount];
			// Visits the children from last to first. The same set is destroyed and detached as in
			// DeleteGridList.
			for(int i=ListGrid.transform.childCount-1; i>=0; i--)
			{
				ChildList[i] = ListGrid.transform.GetChild(i);
				Destroy(ChildList[i].gameObject);
			}
			
			ListGrid.transform.DetachChildren();
			ListGrid.repositionNow = true;
			ListGrid.Reposition();
		}
	}
	
	public bool IsExistBlackSmithMyTown()
	{
		// Each of these building queries is passed straight through to _BuildController and
		// returns its result unchanged.
		return _BuildController.IsExistBlackSmith();
	}
	
	public DefaultBuilding GetBlackSmithBuildingScriptMyTown()
	{
		return _BuildController.GetBlackSmithBuildingScript();
	}
	
	public bool IsExistGemMixMyTown()
	{
		return _BuildController.IsExistGemMix();
	}
	
	public DefaultBuilding GetGemMixBuildingScriptMyTown()
	{
		return _BuildController.GetGemMixBuildingScript();
	}
	
	public DefaultBuilding GetNextBarrackBuildingScriptMyTown(long DBKey)
	{
		return _BuildController.GetNextBarrackBuildingScript(DBKey);
	}
	
	public DefaultBuilding GetBarrackBuildingScriptForIndex(int index)
	{
		return _BuildController.GetBarrackBuildingScript(index);
	}
	
	public int GetBarrackIndexForDBKey(long DBKey)
	{
		return _BuildController.GetBarrackIndexForDBKey(DBKey);
	}
	
	public void InitDragCamera(ref UIDraggableCamera DragCamera)
	{
		if(null != DragCamera)
		{
			// Only x and y are reset to zero; z keeps its value.
			Vector3 CameraLocalPosition = DragCamera.transform.localPosition;
			CameraLocalPosition.x = 0;
			CameraLocalPosition.y = 0;
			DragCamera.transform.localPosition = CameraLocalPosition;
			
			DragCamera.dragEffect = UIDragObject.DragEffect.MomentumAndSpring;
			if(null != DragCamera.GetComponent<SpringPosition>())
			{
				// Disabling SpringPosition stops a spring that is still running from pulling the
				// camera away from the reset position.
				DragCamera.GetComponent<SpringPosition>().enabled = false;
			}
		}
		else
		{
			if(Debug.isDebugBuild)
				Debug.LogWarning("Camera Is Null!!");
		}
	}
}
