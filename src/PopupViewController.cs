using UnityEngine;

/// <summary>
/// The town's popup windows and their queue. Popups that come due while another one is open are
/// only flagged as ready; CheckNextPopup, called when a popup closes, opens the next ready one in
/// order: city hall level up, user level up, battle result, attendance, challenges, quests,
/// surprise package.
/// </summary>
public class PopupViewController : MonoBehaviour
{
    public CityHallLevelUpView _CityHallLevelUpView;
    public GoBuildShopView _GoBuildShopView;
    public GoCityHallLevelUpView _GoCityHallLevelUpView;
    public MaterialInfoWindowView _MaterialInfoWindowView;
    public RemainNoticeWindowView _RemainNoticeWindowView;
    public RemainWarningWindowView _RemainWarningWindowView;
    public StaminaRecoverWindowView _StaminaRecoverWindowView;
    public SurpisePackageNoticeWindowView _SurpisePackageNoticeWindowView;

    [System.NonSerialized] public bool IsCityHallLevelupViewReady = false;
    [System.NonSerialized] public bool IsUserLevelUpViewReady = false;
    [System.NonSerialized] public bool IsBattleResultReady = false;
    [System.NonSerialized] public bool IsAttendViewReady = false;
    [System.NonSerialized] public bool IsChallengeViewReady = false;
    [System.NonSerialized] public bool IsQuesViewReady = false;
    [System.NonSerialized] public bool IsSurprisePackageViewReady = false;

    /// <summary>
    /// Opens the next ready popup; the tutorial keeps them all waiting.
    /// </summary>
    public void CheckNextPopup()
    {
        TownMaster kTown = TownMaster.Instance;
        if (kTown == null || GlobalData.Instance.IsTutorialPlaying)
            return;

        if (IsCityHallLevelupViewReady)
        {
            IsCityHallLevelupViewReady = false;
            if (_CityHallLevelUpView != null)
            {
                _CityHallLevelUpView.OpenUI();
                return;
            }
        }

        if (IsUserLevelUpViewReady)
        {
            IsUserLevelUpViewReady = false;
            kTown.CheckUserLevelNormal(UserDataManager.Instance.MyDataInfo.m_wLevel, UserDataManager.Instance.MyDataInfo.m_nExp);
            return;
        }

        if (IsBattleResultReady)
        {
            IsBattleResultReady = false;
            kTown.CallBattleResultInfo();
            return;
        }

        if (IsAttendViewReady)
        {
            IsAttendViewReady = false;
            kTown.CallOpenAttend();
            return;
        }

        if (IsChallengeViewReady)
        {
            IsChallengeViewReady = false;
            if (kTown._ChallengeViewController != null)
            {
                kTown._ChallengeViewController.OnChallengeGuide();
                return;
            }
        }

        if (IsQuesViewReady)
        {
            IsQuesViewReady = false;
            if (kTown._QuestViewController != null && kTown._QuestViewController._QuestGuideView != null)
            {
                kTown._QuestViewController._QuestGuideView.OnUI();
                return;
            }
        }

        if (IsSurprisePackageViewReady)
        {
            IsSurprisePackageViewReady = false;
            if (_SurpisePackageNoticeWindowView != null)
                _SurpisePackageNoticeWindowView.OpenUI();
        }
    }

    /// <summary>
    /// Closes every popup and forgets the queue (the town is being left or reset).
    /// </summary>
    public void CloseAllPopup()
    {
        IsCityHallLevelupViewReady = false;
        IsUserLevelUpViewReady = false;
        IsBattleResultReady = false;
        IsAttendViewReady = false;
        IsChallengeViewReady = false;
        IsQuesViewReady = false;
        IsSurprisePackageViewReady = false;

        if (_CityHallLevelUpView != null) _CityHallLevelUpView.CloseUI(false);
        if (_GoBuildShopView != null) _GoBuildShopView.CloseUI();
        if (_GoCityHallLevelUpView != null) _GoCityHallLevelUpView.CloseUI();
        if (_MaterialInfoWindowView != null) _MaterialInfoWindowView.CloseUI();
        if (_RemainNoticeWindowView != null) _RemainNoticeWindowView.OffUI();
        if (_RemainWarningWindowView != null) _RemainWarningWindowView.OffUI();
        if (_StaminaRecoverWindowView != null) _StaminaRecoverWindowView.CloseUI();
        if (_SurpisePackageNoticeWindowView != null) _SurpisePackageNoticeWindowView.CloseUI(false);
    }
}
