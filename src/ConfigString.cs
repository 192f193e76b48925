/*
 * Keeps one set of user-facing system strings per region and returns the set for a region code.
 * CDNString.List_String is indexed by the integer value of eRegionCode, and
 * GetSystemStringByRegion falls back to entry 0 when the list is too short for a code. Every
 * getter returns "NONE" while the list is empty. Most getters take an optional code and treat NONE
 * as GlobalData's current region, while the server and market getters always use the current
 * region.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class SystemString
{
	public string server_check_msg = "업데이트를 위한 점검 진행 중입니다";
	public string server_check_ok = "종료";
	public string market_down_msg = "새로운 버전이 업로드 되어 업데이트가 필요합니다. 마켓으로 이동합니다.";
	public string market_down_ok = "마켓으로 이동";
	public string market_down_quit = "종료";
	public string market_down_cancel = "취소";
	public string invade_msg = "군주님의 영토를 누군가 침공했습니다. 서둘러 방어 전투에 참여 해 주십시오";
	public string url_help = "http://help.example/policy/terms_of_service.asp";
	public string url_community = "http://help.example/policy/terms_of_service.asp";
	public string url_terms_of_service = "http://help.example/policy/terms_of_service.asp";
	public string url_privacy_policy = "http://help.example/policy/privacy_policy.asp";
	public string url_copyright = "";
	public string help_title = "";
	public string notice_title = "";
	public string agreement_title = "";
	public string coupon_title = "";
	public string inquiry_title = "";
	/// <summary>
	/// The placeholders are {1} and {2}, with no {0}, so a string.Format call on this text needs at
	/// least three arguments, the first of them unused.
	/// </summary>
	public string patch_msg = "Patch file download available.\nDo you want to continue?\n( File : {1} units, Size: {2} MB )";
	public string patch_ok = "OK";
	public string patch_cancel = "Cancel";
	public string subscription_withdraw_text = "";
}
[System.Serializable]
public class CDNString
{
	/// <summary>
	/// 6 is only the initial capacity, so the list starts empty and every getter returns "NONE"
	/// until entries are added.
	/// </summary>
	public List<SystemString> List_String = new List<SystemString>(6);

	public static CDNString Instance 
	{
		get
		{
			// Returns null rather than throwing when GlobalData has no instance, but the getters
			// below read GlobalData.Instance.mRegionCode directly.
			return GlobalData.Instance == null ? null : GlobalData.Instance.Inst_CDNString;
		}
	}

	public string GetServerCheckMsg()
	{
		if( List_String.Count == 0 ) return "NONE";
		// The server and market getters take no code, so their region always comes from
		// GlobalData.
		SystemString kStr = GetSystemStringByRegion(GlobalData.Instance.mRegionCode);
		return kStr.server_check_msg;
	}	
	public string GetServerCheckOK()
	{
		if( List_String.Count == 0 ) return "NONE";
		SystemString kStr = GetSystemStringByRegion(GlobalData.Instance.mRegionCode);
		return kStr.server_check_ok;
	}
	public string GetMarketDownMsg()
	{
		if( List_String.Count == 0 ) return "NONE";
		SystemString kStr = GetSystemStringByRegion(GlobalData.Instance.mRegionCode);
		return kStr.market_down_msg;
	}	
	public string GetMarketDownOK()
	{
		if( List_String.Count == 0 ) return "NONE";
		SystemString kStr = GetSystemStringByRegion(GlobalData.Instance.mRegionCode);
		return kStr.market_down_ok;
	}
	public string GetMarketDownQuit()
	{
		if( List_String.Count == 0 ) return "NONE";
		SystemString kStr = GetSystemStringByRegion(GlobalData.Instance.mRegionCode);
		return kStr.market_down_quit;
	}
	public string GetMarketDownCancel()
	{
		if( List_String.Count == 0 ) return "NONE";
		SystemString kStr = GetSystemStringByRegion(GlobalData.Instance.mRegionCode);
		return kStr.market_down_cancel;
	}
	/// <summary>
	/// The given code is used as is, so unlike the getters with an optional code, NONE is not
	/// replaced by the current region here.
	/// </summary>
	public string GetInvasionMsg(eRegionCode eCode)
	{
		if( List_String.Count == 0 ) return "NONE";
		SystemString kStr = GetSystemStringByRegion(eCode);
		return kStr.invade_msg;
	}
	/// <summary>
	/// 개인정보보호정책
	/// </summary>
	public string GetPrivacyPolicy( eRegionCode eCode = eRegionCode.NONE)
	{
		if( List_String.Count == 0 ) return "NONE";
		// Passing NONE, which is also the default argument, selects the current region.
		if( eCode == eRegionCode.NONE ) eCode = GlobalData.Instance.mRegionCode;
		SystemString kStr = GetSystemStringByRegion(eCode);
		return kStr.url_privacy_policy;
	}
	/// <summary>
	/// 이용약관
	/// </summary>
	public string GetTermsOfService( eRegionCode eCode = eRegionCode.NONE)
	{
		if( List_String.Count == 0 ) return "NONE";
		if( eCode == eRegionCode.NONE ) eCode = GlobalData.Instance.mRegionCode;
		SystemString kStr = GetSystemStringByRegion(eCode);
		return kStr.url_terms_of_service;
	}
	
	/// <summary>
	/// Callers check Count first, so entry 0 exists whenever this runs. With 3 entries, for
	/// example, a code whose value is 5 gets entry 0, while a code whose value is 2 gets entry 2.
	/// </summary>
	SystemString GetSystemStringByRegion(eRegionCode eCode)
	{
		if( List_String.Count <= (int)eCode )
			return List_String[0];
		
		return List_String[(int)eCode];
	}
	
	public string GetCommunityURL( eRegionCode eCode = eRegionCode.NONE )
	{
		if( List_String.Count == 0 ) return "NONE";
		if( eCode == eRegionCode.NONE ) eCode = GlobalData.Instance.mRegionCode;
		SystemString kStr = GetSystemStringByRegion(eCode);
		return kStr.url_community;
	}
	
	public string GetHelpURL( eRegionCode eCode = eRegionCode.NONE )
	{
		if( List_String.Count == 0 ) return "NONE";
		if( eCode == eRegionCode.NONE ) eCode = GlobalData.Instance.mRegionCode;
		SystemString kStr = GetSystemStringByRegion(eCode);
		return kStr.url_help;
	}
	
	/// <summary>
	/// Uses the same lookup as the other getters. url_copyright defaults to an empty string, so an
	/// empty result is different from the "NONE" returned when no entries exist.
	/// </summary>
	public string GetCopyrightURL( eRegionCode eCode = eRegionCode.NONE )
	{
		if( List_String.Count == 0 ) return "NONE";
		if( eCode == eRegionCode.NONE ) eCode = GlobalData.Instance.mRegionCode;
		SystemString kStr = GetSystemStringByRegion(eCode);
		return kStr.url_copyright;
	}
	
	public string GetHelpTitle( eRegionCode eCode = eRegionCode.NONE )
	{
		if( List_String.Count == 0 ) return "NONE";
		if( eCode == eRegionCode.NONE ) eCode = GlobalData.Instance.mRegionCode;
		SystemString kStr = GetSystemStringByRegion(eCode);
		return kStr.help_title;
	}
	
	public string GetNoticeTitle( eRegionCode eCode = eRegionCode.NONE )
	{
		if( List_String.Count == 0 ) return "NONE";
		if( eCode == eRegionCode.NONE ) eCode = GlobalData.Instance.mRegionCode;
		SystemString kStr = GetSystemStringByRegion(eCode);
		return kStr.notice_title;
	}
	
	public string GetAgreementTitle( eRegionCode eCode = eRegionCode.NONE )
	{
		if( List_String.Count == 0 ) return "NONE";
		if( eCode == eRegionCode.NONE ) eCode = GlobalData.Instance.mRegionCode;
		SystemString kStr = GetSystemStringByRegion(eCode);
		return kStr.agreement_title;
	}
	
	public string GetCouponTitle( eRegionCode eCode = eRegionCode.NONE )
	{
		if( List_String.Count == 0 ) return "NONE";
		if( eCode == eRegionCode.NONE ) eCode = GlobalData.Instance.mRegionCode;
		SystemString kStr = GetSystemStringByRegion(eCode);
		return kStr.coupon_title;
	}
	
	public string GetInquiryTitle( eRegionCode eCode = eRegionCode.NONE )
	{
		if( List_String.Count == 0 ) return "NONE";
		if( eCode == eRegionCode.NONE ) eCode = GlobalData.Instance.mRegionCode;
		SystemString kStr = GetSystemStringByRegion(eCode);
		return kStr.inquiry_title;
	}

	/// <summary>
	/// 정기결제 해지
	/// </summary>
	public string GetSubscriptionWithdrawText( eRegionCode eCode = eRegionCode.NONE )
	{
		if( List_String.Count == 0 ) return "NONE";
		if( eCode == eRegionCode.NONE ) eCode = GlobalData.Instance.mRegionCode;
		SystemString kStr = GetSystemStringByRegion(eCode);
		return kStr.subscription_withdraw_text;
	}
	
	public string GetPatchMsg( eRegionCode eCode = eRegionCode.NONE )
	{
		if( List_String.Count == 0 ) return "NONE";
		if( eCode == eRegionCode.NONE ) eCode = GlobalData.Instance.mRegionCode;
		SystemString kStr = GetSystemStringByRegion(eCode);
		return kStr.patch_msg;
	}
	
	public string GetPatchOK( eRegionCode eCode = eRegionCode.NONE )
	{
		if( List_String.Count == 0 ) return "NONE";
		if( eCode == eRegionCode.NONE ) eCode = GlobalData.Instance.mRegionCode;
		SystemString kStr = GetSystemStringByRegion(eCode);
		return kStr.patch_ok;
	}
	
	public string GetPatchCancel( eRegionCode eCode = eRegionCode.NONE )
	{
		if( List_String.Count == 0 ) return "NONE";
		if( eCode == eRegionCode.NONE ) eCode = GlobalData.Instance.mRegionCode;
		SystemString kStr = GetSystemStringByRegion(eCode);
		return kStr.patch_cancel;
	}
}
