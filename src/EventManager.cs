/*
 * Opens the attendance event web view for new or returning users and refreshes gifts when that
 * view closes. OpenAttendPromotion checks the SDK flag and the user's attendance type. It then
 * either shows the page directly, or first posts to the check-in endpoint and shows the page only
 * when the JSON reply reports success with a nonzero Type. The shared instance is owned by
 * GlobalData.
 */
using System;
using UnityEngine;
using LitJson;

[Serializable]
public class EventManager
{
    public bool UseEditorEvent = true;

    public bool IsUseEvent()
    {
        return true;
    }
    /// <summary>
    /// PAYBACK maps to 1101 and NEWUSER to 1001, the same indices used in the page URLs; any other
    /// type gives 0.
    /// </summary>
    public int GetEventIndexByAttendType(byte byType)
    {
        if (byType == WD_Define.ATTENDANCE_TYPE.PAYBACK)
            return 1101;
        else if (byType == WD_Define.ATTENDANCE_TYPE.NEWUSER)
            return 1001;

        return 0;
    }
    public void OpenAttendPromotion(bool bCheckReward)
    {
        if (NFreeSDKManager.Instance.Conf.newusereventon_yn == false)
            return;

        if (UserDataManager.Instance.GetUserCommunity().m_byAttendanceType == WD_Define.ATTENDANCE_TYPE.NONE)
            return;

        if (IsUseEvent() == false)
            return;

        if (bCheckReward)
        {
            // Parameters are passed to HttpHelper as name&value strings.
            string[] szParam = {"PlayerID&" + PjwdLogUtility.GetPlayerID(),
                                "EventIndex&" + GetEventIndexByAttendType(UserDataManager.Instance.GetUserCommunity().m_byAttendanceType)};

            HttpHelper.Instance.RequestPost(GetCheckEventURL(), szParam, 
				
				(string szParamStr)=>{
				    NFreeResult eResult = NFreeResult.SERVER_ERROR;
				    JsonData kResult = null;
				    // An empty reply stays SERVER_ERROR; otherwise the integer Result field is
				    // converted to NFreeResult.
				    if(szParamStr.Length > 0)
				    {
				        kResult = JsonMapper.ToObject(szParamStr);
				        int nResult = Convert.ToInt32(kResult["Result"].ToString());
				        eResult = (NFreeResult)nResult;
				    }

				    if (eResult == NFreeResult.SUCCESS)
				    {
				        // A Type of 0 from the server means no page is shown.
				        int nType = Convert.ToInt32(kResult["Type"].ToString());
				        if (nType == 0)
				            return;

				        if (UserDataManager.Instance.GetUserCommunity().m_byAttendanceType == WD_Define.ATTENDANCE_TYPE.PAYBACK)
				        {
				            NFreeUIView.ShowBaseView("EVENT", Instance.GetComebackUserEventURL(), true, true, OnShowEventView);
				        }
				        else if (UserDataManager.Instance.GetUserCommunity().m_byAttendanceType == WD_Define.ATTENDANCE_TYPE.NEWUSER)
				        {
				            NFreeUIView.ShowBaseView("EVENT", Instance.GetNewUserEventURL(), true, true, OnShowEventView);
				        }
				    }
                    return;
				});
        }
        else
        {
            if (UserDataManager.Instance.GetUserCommunity().m_byAttendanceType == WD_Define.ATTENDANCE_TYPE.PAYBACK)
            {
                NFreeUIView.ShowBaseView("EVENT", Instance.GetComebackUserEventURL(), true, true, OnShowEventView);
            }
            else if (UserDataManager.Instance.GetUserCommunity().m_byAttendanceType == WD_Define.ATTENDANCE_TYPE.NEWUSER)
            {
                NFreeUIView.ShowBaseView("EVENT", Instance.GetNewUserEventURL(), true, true, OnShowEventView);
            }
        }
    }

	/// <summary>
	/// The web view calls this on each state change. Only CLOSED triggers a gift list request, and
	/// only while the town and its present box view exist.
	/// </summary>
	void OnShowEventView(NFreeUIView.NFreeUIViewState viewState)
	{
		if(viewState == NFreeUIView.NFreeUIViewState.CLOSED)
		{
			if(TownMaster.Instance != null && TownMaster.Instance._PresentBoxViewController != null)
			{
				TownMaster.Instance._PresentBoxViewController.ReqGiftList(UserDataManager.Instance.GetUserDBKey());
			}
		}
	}
	
	/// <summary>
	/// All three URLs are built on the SDK base URL from NFreeSDKManager.
	/// </summary>
	public string GetCheckEventURL()
	{
		string szURL = string.Empty;
		szURL = NFreeSDKManager.Instance.GetSDKURL() + "v01/check_in";
		return szURL;
	}
	public string GetNewUserEventURL()
	{
		string szURL = string.Empty;
		szURL = NFreeSDKManager.Instance.GetSDKURL() + "v01/webView/event?EventIndex=1001&PlayerID=" + PjwdLogUtility.GetPlayerID();
		return szURL;
	}
	public string GetComebackUserEventURL()
	{
		string szURL = string.Empty;
		szURL = NFreeSDKManager.Instance.GetSDKURL() + "v01/webView/event?EventIndex=1101&PlayerID=" + PjwdLogUtility.GetPlayerID();
		return szURL;
	}

    /// <summary>
    /// Returns null rather than throwing when GlobalData has no instance.
    /// </summary>
    public static EventManager Instance
    {
        get
        {
            if (GlobalData.Instance == null)
                return null;

            return GlobalData.Instance.mEventManager;
        }
    }
}
