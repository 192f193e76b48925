/*
 * Drives one star-milestone reward entry for a theme. It shows progress toward a 12-star step, the
 * reward icon, and whether the reward is claimed, claimable or locked. SettingInfo must run first:
 * it looks up the stage clear reward and its mailbox row and caches both, and OnTooltipItem,
 * OnClickRewardItem and ReqThemeRewardItem all read those cached rows. Tooltip and click fill the
 * popup view using the same icon mapping; the click also wires the popup's execute message to this
 * entry. ReqThemeRewardItem sends the claim to the server and, on acknowledgement, records the
 * reward index, adds the gifts and marks the entry claimed.
 */
using UnityEngine;
using System;

using ReaL;


using ExitGames.Client.Photon;

public class ThemeRewardUI : MonoBehaviour
{
    /// <summary>
    /// Stars per milestone step. Entry N covers the step ending at (N+1)*12 stars, e.g. Index 0 at
    /// 12 and Index 2 at 36.
    /// </summary>
    const int MAX_STAR_COUNT = 12;

    public ThemeRewardUIView _PopupView;

    /// <summary>
    /// True while a claim request is outstanding, which blocks a second request. It is cleared on
    /// ACK, on NAK, on a socket error, or by a new SettingInfo.
    /// </summary>
    public bool IsServerRequest;

    /// <summary>
    /// Zero-based position of this entry among the milestones. It selects both the star threshold
    /// and the slice of stars the slider shows.
    /// </summary>
    public int Index;

    public UILabel Label_StarCnt;
    public UISlider Slider;
    public UISprite Spr_RewardItem;
    public UILabel Label_RewardCnt;
    public UISprite Spr_CannotGet;
    public UISprite Spr_CanGet;
    public GameObject Obj_Get;
    public GameObject Obj_NotGet;


    public ThemeRewardPopupView _ThemeRewardPopupView;

    /// <summary>
    /// Both rows are cached by SettingInfo and stay null until a matching table row is found. A
    /// non-null mailbox row implies the stage reward row is also set, which the tooltip and click
    /// handlers rely on when they read ItemDescription.
    /// </summary>
    TBL.WD_StageReward.StageClearReward.Values mStageClearReward;
    TBL.WD_MailBox.MainMailBox.Values mMailBoxReward;




    /// <summary>
    /// Refreshes this entry from the current star total. Both cached rows are cleared first, so if
    /// a table row is missing the entry stays inert and the tooltip and click handlers return
    /// early.
    /// </summary>
    public void SettingInfo(int nTheme, WD_Define.STAGE_LEVEL_TYPE Difficulty, int nNowStarCount, ThemeRewardUIView popupView)
    {     
        IsServerRequest = false;

        mStageClearReward = null;
        mMailBoxReward = null;

        _PopupView = popupView;

        // Counts only the stars that fall in this step. With Index 1 and 30 stars, count is 18 and
        // percent is 1.5; with Index 0 and 5 stars, count is 5 and percent is about 0.42. Values
        // below 0 or above 1 are passed to the slider unchanged.
        int count = nNowStarCount - (Index * MAX_STAR_COUNT);

        float percent = ((float)count / (float)MAX_STAR_COUNT);

        Slider.sliderValue = percent;

        // Reward rows are keyed by theme, difficulty as an int and the star threshold, which is 24
        // for Index 1.
        TBL.WD_StageReward.StageClearReward.Values kStageClearReward = TableManager.GetStageThemeReward(nTheme, (int)Difficulty, (Index+1)*MAX_STAR_COUNT);         
        
        // If either the reward row or the mailbox row is missing, the method stops after setting
        // the slider. The label, icon and state sprites then keep whatever they showed before.
        if (kStageClearReward == null)
        {
            return;
        }

        mStageClearReward = kStageClearReward;

        TBL.WD_MailBox.MainMailBox.Values kMailBox =TableManager.GetMailBox(kStageClearReward.MailBoxIndex);
        
        if (kMailBox == null)
        {
            return;
        }

        mMailBoxReward = kMailBox;


     
        // Shows the threshold with a leading "&", e.g. "&24" for Index 1.
        Label_StarCnt.text = "&"+(MAX_STAR_COUNT * (Index + 1)).ToString();

        //스프라이트 변경
        ChangeSprite(kMailBox);

        _ThemeRewardPopupView.ClosePopup();

        // A reward already in MyThemeRewardedList shows Obj_Get and the cannot-get sprite. An
        // unclaimed reward becomes claimable once count reaches 12: a count of 18 qualifies, 11
        // does not. ReqThemeRewardItem later checks Spr_CanGet's active state as its gate.
        if (UserDataManager.Instance.MyThemeRewardedList.elementVector.Exists(x => x == kStageClearReward.StageRewardIndex))
        {
            Obj_Get.SetActive(true);
            Spr_CannotGet.gameObject.SetActive(true);
            Spr_CanGet.gameObject.SetActive(false);
        }
        else
        {
            Obj_Get.SetActive(false);

            if (count >= MAX_STAR_COUNT)
            {
                Spr_CanGet.gameObject.SetActive(true);
                Spr_CannotGet.gameObject.SetActive(false);
            }
            else
            {
                
                Spr_CanGet.gameObject.SetActive(false);
                Spr_CannotGet.gameObject.SetActive(true);
            }
        }


        

    }

    /// <summary>
    /// Copies the atlas and sprite name from the matching sample sprite on the view, so every entry
    /// draws its icon from the same templates. GiftCategory is parsed by enum member name, and
    /// Enum.Parse throws if the string matches no member.
    /// </summary>
    void ChangeSprite(TBL.WD_MailBox.MainMailBox.Values kMailBox)
    {
        WD_Define.GIFT_CATEGORY giftCategory = (WD_Define.GIFT_CATEGORY)System.Enum.Parse(typeof(WD_Define.GIFT_CATEGORY), kMailBox.GiftCategory);

        switch (giftCategory)
        {
            case WD_Define.GIFT_CATEGORY.GC_GOLD:
                Spr_RewardItem.atlas = _PopupView.Spr_RewardSampleGold.atlas;
                Spr_RewardItem.spriteName = _PopupView.Spr_RewardSampleGold.spriteName; 
                break;

            case WD_Define.GIFT_CATEGORY.GC_MANASTONE:
                Spr_RewardItem.atlas = _PopupView.Spr_RewardSampleMana.atlas;
                Spr_RewardItem.spriteName = _PopupView.Spr_RewardSampleMana.spriteName; 
                break;

            case WD_Define.GIFT_CATEGORY.GC_SOUL:
                Spr_RewardItem.atlas = _PopupView.Spr_RewardSampleSoul.atlas;
                Spr_RewardItem.spriteName = _PopupView.Spr_RewardSampleSoul.spriteName; 
                break;

            case WD_Define.GIFT_CATEGORY.GC_CASHPOINT:
                Spr_RewardItem.atlas = _PopupView.Spr_RewardSampleCrystal.atlas;
                Spr_RewardItem.spriteName = _PopupView.Spr_RewardSampleCrystal.spriteName; 
                break;

            case WD_Define.GIFT_CATEGORY.GC_STAGEKEY:
                Spr_RewardItem.atlas = _PopupView.Spr_RewardSampleStageKey.atlas;
                Spr_RewardItem.spriteName = _PopupView.Spr_RewardSampleStageKey.spriteName; 
                break;

            case WD_Define.GIFT_CATEGORY.GC_HERO_SUMMON:
                Spr_RewardItem.atlas = _PopupView.Spr_RewardSampleHeroSummon.atlas;
                Spr_RewardItem.spriteName = _PopupView.Spr_RewardSampleHeroSummon.spriteName; 
                break;

            case WD_Define.GIFT_CATEGORY.GC_GEM_SUMMON:
                Spr_RewardItem.atlas = _PopupView.Spr_RewardSampleGemSummon.atlas;
                Spr_RewardItem.spriteName = _PopupView.Spr_RewardSampleGemSummon.spriteName; 
                break;

            // Categories without a fixed sample fall back to the item table, checked in this
            // order: minigame coins, then hero evolution items, then the default sample. Each of
            // these checks does its own GetItemBase lookup.
            default:
                if (IsLuckyCoinItem(kMailBox.ItemIndex))
                {
                    Spr_RewardItem.atlas = _PopupView.Spr_RewardSampleLuckyCoin.atlas;
                    Spr_RewardItem.spriteName = _PopupView.Spr_RewardSampleLuckyCoin.spriteName;
                }
                else if (IsHeroEvolutionItem(kMailBox.ItemIndex))
                {
                    // Hero evolution items use the sample's atlas but the item's own sprite name.
                    // If the item row is missing, the previous sprite name stays paired with the
                    // new atlas.
                    Spr_RewardItem.atlas = _PopupView.Spr_RewardSampleHeroEvolutionSummon.atlas;
                    TBL.WD_Item.ItemInfo.Values kValue = TableManager.GetItemBase(kMailBox.ItemIndex);
                    if (kValue != null)
                    {
                        Spr_RewardItem.spriteName = kValue.SpriteName;
                    }

                }
                else
                {
                    Spr_RewardItem.atlas = _PopupView.Spr_RewardSampleDefault.atlas;
                    Spr_RewardItem.spriteName = _PopupView.Spr_RewardSampleDefault.spriteName; 
                }
                break;
        }
    }

    /// <summary>
    /// Fills the popup with this reward and ends with OnOKOnlylObj. Categories that carry an amount
    /// pass the field holding it (Gold, Manastone, Soul, Cash or Count) to
    /// SettingThemeRewardInfoResource. Summon and other item categories pass only the item index to
    /// SettingThemeRewardInfoItem.
    /// </summary>
    public void OnTooltipItem()
    {
        if (mMailBoxReward == null)
        {
            return;
        }

        // Uses the same parse and icon mapping as ChangeSprite, but applies it to the popup's
        // Spr_ThemeReward instead of this entry's icon.
        WD_Define.GIFT_CATEGORY giftCategory = (WD_Define.GIFT_CATEGORY)System.Enum.Parse(typeof(WD_Define.GIFT_CATEGORY), mMailBoxReward.GiftCategory);

        switch (giftCategory)
        {
            case WD_Define.GIFT_CATEGORY.GC_GOLD:
                _ThemeRewardPopupView.Spr_ThemeReward.atlas = _PopupView.Spr_RewardSampleGold.atlas;
                _ThemeRewardPopupView.Spr_ThemeReward.spriteName = _PopupView.Spr_RewardSampleGold.spriteName;

                _ThemeRewardPopupView.SettingThemeRewardInfoResource(mMailBoxReward.ItemIndex, mMailBoxReward.Gold, mStageClearReward.ItemDescription);

                _ThemeRewardPopupView.OnOKOnlylObj();
                break;

            case WD_Define.GIFT_CATEGORY.GC_MANASTONE:
                _ThemeRewardPopupView.Spr_ThemeReward.atlas = _PopupView.Spr_RewardSampleMana.atlas;
                _ThemeRewardPopupView.Spr_ThemeReward.spriteName = _PopupView.Spr_RewardSampleMana.spriteName;

                _ThemeRewardPopupView.SettingThemeRewardInfoResource(mMailBoxReward.ItemIndex, mMailBoxReward.Manastone, mStageClearReward.ItemDescription);

                _ThemeRewardPopupView.OnOKOnlylObj();
                break;

            case WD_Define.GIFT_CATEGORY.GC_SOUL:
                _ThemeRewardPopupView.Spr_ThemeReward.atlas = _PopupView.Spr_RewardSampleSoul.atlas;
                _ThemeRewardPopupView.Spr_ThemeReward.spriteName = _PopupView.Spr_RewardSampleSoul.spriteName;

                _ThemeRewardPopupView.SettingThemeRewardInfoResource(mMailBoxReward.ItemIndex, mMailBoxReward.Soul, mStageClearReward.ItemDescription);

                _ThemeRewardPopupView.OnOKOnlylObj();
                break;

            case WD_Define.GIFT_CATEGORY.GC_CASHPOINT:
                _ThemeRewardPopupView.Spr_ThemeReward.atlas = _PopupView.Spr_RewardSampleCrystal.atlas;
                _ThemeRewardPopupView.Spr_ThemeReward.spriteName = _PopupView.Spr_RewardSampleCrystal.spriteName;

                _ThemeRewardPopupView.SettingThemeRewardInfoResource(mMailBoxReward.ItemIndex, mMailBoxReward.Cash, mStageClearReward.ItemDescription);

                _ThemeRewardPopupView.OnOKOnlylObj();
                break;

            case WD_Define.GIFT_CATEGORY.GC_STAGEKEY:
                _ThemeRewardPopupView.Spr_ThemeReward.atlas = _PopupView.Spr_RewardSampleStageKey.atlas;
                _ThemeRewardPopupView.Spr_ThemeReward.spriteName = _PopupView.Spr_RewardSampleStageKey.spriteName;

                _ThemeRewardPopupView.SettingThemeRewardInfoResource(mMailBoxReward.ItemIndex, mMailBoxReward.Count, mStageClearReward.ItemDescription);

                _ThemeRewardPopupView.OnOKOnlylObj();
                break;

            case WD_Define.GIFT_CATEGORY.GC_HERO_SUMMON:
                {
                    _ThemeRewardPopupView.Spr_ThemeReward.atlas = _PopupView.Spr_RewardSampleHeroSummon.atlas;
                    _ThemeRewardPopupView.Spr_ThemeReward.spriteName = _PopupView.Spr_RewardSampleHeroSummon.spriteName;

                    _ThemeRewardPopupView.SettingThemeRewardInfoItem(mMailBoxReward.ItemIndex, mStageClearReward.ItemDescription);

                    _ThemeRewardPopupView.OnOKOnlylObj();
                }
                break;

            case WD_Define.GIFT_CATEGORY.GC_GEM_SUMMON:
                {
                    _ThemeRewardPopupView.Spr_ThemeReward.atlas = _PopupView.Spr_RewardSampleGemSummon.atlas;
                    _ThemeRewardPopupView.Spr_ThemeReward.spriteName = _PopupView.Spr_RewardSampleGemSummon.spriteName;

                    _ThemeRewardPopupView.SettingThemeRewardInfoItem(mMailBoxReward.ItemIndex, mStageClearReward.ItemDescription);

                    _ThemeRewardPopupView.OnOKOnlylObj();
                }
                break;

            // Default items follow ChangeSprite's fallback order, and all three outcomes then
            // share one SettingThemeRewardInfoItem call.
            default:
                if (IsLuckyCoinItem(mMailBoxReward.ItemIndex))
                {
                    _ThemeRewardPopupView.Spr_ThemeReward.atlas = _PopupView.Spr_RewardSampleLuckyCoin.atlas;
                    _ThemeRewardPopupView.Spr_ThemeReward.spriteName = _PopupView.Spr_RewardSampleLuckyCoin.spriteName;
                }
                else if (IsHeroEvolutionItem(mMailBoxReward.ItemIndex))
                {
                    _ThemeRewardPopupView.Spr_ThemeReward.atlas = _PopupView.Spr_RewardSampleHeroEvolutionSummon.atlas;
                    TBL.WD_Item.ItemInfo.Values kValue = TableManager.GetItemBase(mMailBoxReward.ItemIndex);
                    if (kValue != null)
                    {
                        _ThemeRewardPopupView.Spr_ThemeReward.spriteName = kValue.SpriteName;
                    }

                }
                else
                {
                    _ThemeRewardPopupView.Spr_ThemeReward.atlas = _PopupView.Spr_RewardSampleDefault.atlas;
                    _ThemeRewardPopupView.Spr_ThemeReward.spriteName = _PopupView.Spr_RewardSampleDefault.spriteName;
                }
                _ThemeRewardPopupView.SettingThemeRewardInfoItem(mMailBoxReward.ItemIndex, mStageClearReward.ItemDescription);

                _ThemeRewardPopupView.OnOKOnlylObj();
                break;
        }
    }

    /// <summary>
    /// Returns true only when the item row exists and its category string is exactly
    /// "IC_MINIGAME_COIN"; a missing row gives false.
    /// </summary>
    bool IsLuckyCoinItem(int itemIndex)
    {
        TBL.WD_Item.ItemInfo.Values kValue = TableManager.GetItemBase(itemIndex);
        if (kValue != null)
        {
            if (kValue.ItemCategory == "IC_MINIGAME_COIN")
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Same test as IsLuckyCoinItem, against "IC_HEROEVOLUTION".
    /// </summary>
    bool IsHeroEvolutionItem(int itemIndex)
    {

        TBL.WD_Item.ItemInfo.Values kValue = TableManager.GetItemBase(itemIndex);
        if (kValue != null)
        {
            if (kValue.ItemCategory == "IC_HEROEVOLUTION")
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Hides the tooltip through NewSkillTooltipController's static HideTooltip.
    /// </summary>
    void OffTooltipItem()
    {
        NewSkillTooltipController.HideTooltip();
    }


    /// <summary>
    /// Builds the same popup content as OnTooltipItem but ends with OnOKorCancelObj. Before that,
    /// it points ExeBtnMsg at this entry's GameObject, so the popup's execute message is delivered
    /// to this entry.
    /// </summary>
    public void OnClickRewardItem(GameObject kObject)
    {
        if (mMailBoxReward == null)
        {
            return;
        }

        WD_Define.GIFT_CATEGORY giftCategory = (WD_Define.GIFT_CATEGORY)System.Enum.Parse(typeof(WD_Define.GIFT_CATEGORY), mMailBoxReward.GiftCategory);

        switch (giftCategory)
        {
            case WD_Define.GIFT_CATEGORY.GC_GOLD:
                _ThemeRewardPopupView.Spr_ThemeReward.atlas = _PopupView.Spr_RewardSampleGold.atlas;
                _ThemeRewardPopupView.Spr_ThemeReward.spriteName = _PopupView.Spr_RewardSampleGold.spriteName;

                _ThemeRewardPopupView.SettingThemeRewardInfoResource(mMailBoxReward.ItemIndex, mMailBoxReward.Gold, mStageClearReward.ItemDescription);

                // The target is set before the popup is opened, so it is already in place when the
                // popup's button can be pressed.
                _ThemeRewardPopupView.ExeBtnMsg.target = gameObject;

                _ThemeRewardPopupView.OnOKorCancelObj();
                break;

            case WD_Define.GIFT_CATEGORY.GC_MANASTONE:
                _ThemeRewardPopupView.Spr_ThemeReward.atlas = _PopupView.Spr_RewardSampleMana.atlas;
                _ThemeRewardPopupView.Spr_ThemeReward.spriteName = _PopupView.Spr_RewardSampleMana.spriteName;

                _ThemeRewardPopupView.SettingThemeRewardInfoResource(mMailBoxReward.ItemIndex, mMailBoxReward.Manastone, mStageClearReward.ItemDescription);

                _ThemeRewardPopupView.ExeBtnMsg.target = gameObject;

                _ThemeRewardPopupView.OnOKorCancelObj();
                break;

            case WD_Define.GIFT_CATEGORY.GC_SOUL:
                _ThemeRewardPopupView.Spr_ThemeReward.atlas = _PopupView.Spr_RewardSampleSoul.atlas;
                _ThemeRewardPopupView.Spr_ThemeReward.spriteName = _PopupView.Spr_RewardSampleSoul.spriteName;

                _ThemeRewardPopupView.SettingThemeRewardInfoResource(mMailBoxReward.ItemIndex, mMailBoxReward.Soul, mStageClearReward.ItemDescription);

                _ThemeRewardPopupView.ExeBtnMsg.target = gameObject;

                _ThemeRewardPopupView.OnOKorCancelObj();
                break;

            case WD_Define.GIFT_CATEGORY.GC_CASHPOINT:
                _ThemeRewardPopupView.Spr_ThemeReward.atlas = _PopupView.Spr_RewardSampleCrystal.atlas;
                _ThemeRewardPopupView.Spr_ThemeReward.spriteName = _PopupView.Spr_RewardSampleCrystal.spriteName;

                _ThemeRewardPopupView.SettingThemeRewardInfoResource(mMailBoxReward.ItemIndex, mMailBoxReward.Cash, mStageClearReward.ItemDescription);

                _ThemeRewardPopupView.ExeBtnMsg.target = gameObject;

                _ThemeRewardPopupView.OnOKorCancelObj();
                break;

            case WD_Define.GIFT_CATEGORY.GC_STAGEKEY:
                _ThemeRewardPopupView.Spr_ThemeReward.atlas = _PopupView.Spr_RewardSampleStageKey.atlas;
                _ThemeRewardPopupView.Spr_ThemeReward.spriteName = _PopupView.Spr_RewardSampleStageKey.spriteName;

                _ThemeRewardPopupView.SettingThemeRewardInfoResource(mMailBoxReward.ItemIndex, mMailBoxReward.Count, mStageClearReward.ItemDescription);

                _ThemeRewardPopupView.ExeBtnMsg.target = gameObject;

                _ThemeRewardPopupView.OnOKorCancelObj();
                break;

            case WD_Define.GIFT_CATEGORY.GC_HERO_SUMMON:
                {
                    _ThemeRewardPopupView.Spr_ThemeReward.atlas = _PopupView.Spr_RewardSampleHeroSummon.atlas;
                    _ThemeRewardPopupView.Spr_ThemeReward.spriteName = _PopupView.Spr_RewardSampleHeroSummon.spriteName;

                    _ThemeRewardPopupView.SettingThemeRewardInfoItem(mMailBoxReward.ItemIndex, mStageClearReward.ItemDescription);

                    _ThemeRewardPopupView.ExeBtnMsg.target = gameObject;

                    _ThemeRewardPopupView.OnOKorCancelObj();
                }
                break;

            case WD_Define.GIFT_CATEGORY.GC_GEM_SUMMON:
                {
                    _ThemeRewardPopupView.Spr_ThemeReward.atlas = _PopupView.Spr_RewardSampleGemSummon.atlas;
                    _ThemeRewardPopupView.Spr_ThemeReward.spriteName = _PopupView.Spr_RewardSampleGemSummon.spriteName;

                    _ThemeRewardPopupView.SettingThemeRewardInfoItem(mMailBoxReward.ItemIndex, mStageClearReward.ItemDescription);

                    _ThemeRewardPopupView.ExeBtnMsg.target = gameObject;

                    _ThemeRewardPopupView.OnOKorCancelObj();
                }
                break;

            default:
                if (IsLuckyCoinItem(mMailBoxReward.ItemIndex))
                {
                    _ThemeRewardPopupView.Spr_ThemeReward.atlas = _PopupView.Spr_RewardSampleLuckyCoin.atlas;
                    _ThemeRewardPopupView.Spr_ThemeReward.spriteName = _PopupView.Spr_RewardSampleLuckyCoin.spriteName;
                }
                else if (IsHeroEvolutionItem(mMailBoxReward.ItemIndex))
                {
                    _ThemeRewardPopupView.Spr_ThemeReward.atlas = _PopupView.Spr_RewardSampleHeroEvolutionSummon.atlas;
                    TBL.WD_Item.ItemInfo.Values kValue = TableManager.GetItemBase(mMailBoxReward.ItemIndex);
                    if (kValue != null)
                    {
                        _ThemeRewardPopupView.Spr_ThemeReward.spriteName = kValue.SpriteName;
                    }

                }
                else
                {
                    _ThemeRewardPopupView.Spr_ThemeReward.atlas = _PopupView.Spr_RewardSampleDefault.atlas;
                    _ThemeRewardPopupView.Spr_ThemeReward.spriteName = _PopupView.Spr_RewardSampleDefault.spriteName;
                }

                _ThemeRewardPopupView.SettingThemeRewardInfoItem(mMailBoxReward.ItemIndex, mStageClearReward.ItemDescription);

                _ThemeRewardPopupView.ExeBtnMsg.target = gameObject;

                _ThemeRewardPopupView.OnOKorCancelObj();
                break;
        }

    }

    /// <summary>
    /// Sends the claim for this entry's reward. Three guards must all pass: the claimable sprite is
    /// active, the reward index is not in MyThemeRewardedList, and no request is in flight. The
    /// work is split into send, receive and error delegates, which are handed to
    /// AsyncSocket.Instance.AsyncProcess.
    /// </summary>
    public void ReqThemeRewardItem()
    {
        // SettingInfo activates Spr_CanGet only for unclaimed rewards with a count of at least 12,
        // and an ACK deactivates it. Its active state therefore serves as the eligibility check.
        if (!Spr_CanGet.gameObject.activeSelf)
        {
            return;
        }

        if (UserDataManager.Instance.MyThemeRewardedList.elementVector.Exists(x => x == mStageClearReward.StageRewardIndex))
        {
            return;
        }

        if (IsServerRequest == true) return;

        


        // Builds the request with the reward index narrowed to short, so indices must lie in
        // -32768..32767. The processing view is shown and IsServerRequest is set before sending.
        // recv_proc is passed through so the reply reaches the receive delegate.
        AsyncSocketBase.Send_Process send = delegate(AsyncSocketBase.Recv_Process recv_proc)
        {
            WD_ProtocolTown.CGS_STAGE_CLEAR_REWARD_REQ cs = WD_ProtocolTown.CGS_STAGE_CLEAR_REWARD_REQ.CreateInstance();
            cs.m_nStageRewardIndex = (short)mStageClearReward.StageRewardIndex;


            CommonProcessingView.Instance.ShowProcessingView(true);


            IsServerRequest = true;


            AsyncSocket.Instance.Send(cs, recv_proc);
        };


        // Hides the processing view for any reply, then branches on the protocol's repository_id
        // string.
        AsyncSocketBase.Recv_Process recv = delegate(System.Object protocol)
        {
            Protocol recv_protocol_save = (Protocol)protocol;

            CommonProcessingView.Instance.ShowProcessingView(false);

            if (recv_protocol_save.repository_id() == "WD_ProtocolTown.GSC_STAGE_CLEAR_REWARD_ACK")
            {

                WD_ProtocolTown.GSC_STAGE_CLEAR_REWARD_ACK recv_protocol = protocol as WD_ProtocolTown.GSC_STAGE_CLEAR_REWARD_ACK;

                // The index is added only if it is absent, so MyThemeRewardedList holds it once
                // even if it was recorded earlier.
                if (!UserDataManager.Instance.MyThemeRewardedList.elementVector.Exists(x => x == mStageClearReward.StageRewardIndex))
                    UserDataManager.Instance.MyThemeRewardedList.elementVector.Add(mStageClearReward.StageRewardIndex);


                // Every gift in the reply goes into the user's gift list before the present box is
                // asked to check for new items. TownMaster.Instance is checked for null before
                // use.
                for (int i = 0; i < recv_protocol.m_kGiftList.elementVector.Count; i++)
                {
                    UserDataManager.Instance.AddMyGiftList(recv_protocol.m_kGiftList.elementVector[i]);
                }
                
                if(TownMaster.Instance != null)
                    TownMaster.Instance._PresentBoxViewController.CheckNewPresentBox();


                // Switches the entry to its claimed look, the same state SettingInfo shows for a
                // recorded reward. This deactivates Spr_CanGet, which also blocks a repeat claim.
                Obj_Get.SetActive(true);
                Spr_CannotGet.gameObject.SetActive(true);
                Spr_CanGet.gameObject.SetActive(false);
                
                _ThemeRewardPopupView.ClosePopup();



                IsServerRequest = false;



                // Logs the claimed reward index together with the gift list from the reply.
                PjwdLogUtility.Stage_ThemeCleareReward(mStageClearReward.StageRewardIndex, recv_protocol.m_kGiftList);
            }


            // On NAK, the server error code goes to TownMaster's DetectTownError along with the
            // protocol namespace name. The entry's display is left unchanged and the flag is
            // cleared, so the reward can be claimed again.
            if (recv_protocol_save.repository_id() == "WD_ProtocolTown.GSC_STAGE_CLEAR_REWARD_NAK")
            {
                WD_ProtocolTown.GSC_STAGE_CLEAR_REWARD_NAK recv_protocol = protocol as WD_ProtocolTown.GSC_STAGE_CLEAR_REWARD_NAK;


                
                if (TownMaster.Instance != null)
                   TownMaster.Instance.DetectTownError(recv_protocol.m_wErrorCode, "WD_ProtocolTown");


                IsServerRequest = false;

            }
        };


        // On a socket error, only the processing view and the in-flight flag are reset; no reward
        // state changes.
        AsyncSocketBase.Error_Process error = delegate(Exception exception)
        {
            CommonProcessingView.Instance.ShowProcessingView(false);
            IsServerRequest = false;
        };

        AsyncSocket.Instance.AsyncProcess(send, recv, error);

    }





}
