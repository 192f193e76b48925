using UnityEngine;

/// <summary>
/// 옵션_설정 정보
/// </summary>
public class PolicyAndTermSetting : MonoBehaviour
{
    // 공용 참조 
    public SettingViewController settingViewController;


    public UILabel PolicyLabel;         // 이용약관
    public UILabel PrivacyLabel;          // 개인정보 정책
    public UILabel CopyrightLabel;      // 저작권


    public GameObject PopupPolicyAndTerms;
    public UILabel PopupNameLabel;
	// Use this for initialization
	
	// 각 텍스트 라벨 등록 
	void Start () 
	{
		PolicyLabel.text = TableManager.GetOptionMessageString(450000020);
		PrivacyLabel.text = TableManager.GetOptionMessageString(450000021);
		CopyrightLabel.text = TableManager.GetOptionMessageString(450000022);		
	}

    // Use this for initialization
    /// <summary>
    /// 해당 옵션 오브젝트 데이터 기본 초기화 
    /// </summary>
    public void InitSettingOption()
    {
    }
	
	
    public void PopupOn()
    {
        if (PopupPolicyAndTerms != null)
            PopupPolicyAndTerms.SetActive(true);
    }

    public void PopupOff()
    {
        if (PopupPolicyAndTerms != null)
            PopupPolicyAndTerms.SetActive(false);
    }

    #region FreeBonus UI Delegate Functions



    void OnShowPromotionView(NFreeUIView.NFreeUIViewState viewState)
    {
        switch (viewState)
        {
            case NFreeUIView.NFreeUIViewState.CLOSED:
                break;
            case NFreeUIView.NFreeUIViewState.FAILED:
                break;
            case NFreeUIView.NFreeUIViewState.REWARDED:
                break;
        }
    }
    #endregion

    /// <summary>
    /// 버튼 처리
    /// </summary>
    public void OnPolicy()
    {
        // All three handlers pass the same two true flags and the same callback, so they differ
        // only in title and URL.
        SolriTroUIView.ShowBaseView("Terms of Service", CDNString.Instance.GetTermsOfService(), true, true, OnShowWebView);

    }
    public void OnPrivacy()
    {
        SolriTroUIView.ShowBaseView("Privacy Policy", CDNString.Instance.GetPrivacyPolicy(), true, true, OnShowWebView);
    }
    public void OnCopyright()
    {
        SolriTroUIView.ShowBaseView("COPYRIGHT", CDNString.Instance.GetCopyrightURL(), true, true, OnShowWebView);
    }

    /// <summary>
    /// CLOSED is the only state listed and it just breaks, so how the view ends has no effect on
    /// this object.
    /// </summary>
    void OnShowWebView(NFreeUIView.NFreeUIViewState viewState)
    {
        switch (viewState)
        {
            case NFreeUIView.NFreeUIViewState.CLOSED:
                break;
        }
    }
}
