/*
 * Fills the player profile panel with name, level and experience bar, leader hero buff, ranking,
 * battle points, platform sign-in icons and the guild section, and sends the guild leave request.
 * SettingUserInfo writes the common labels and calls SettingLeaderHeroInfo.
 * SettingSingleRankingInfo and SettingGuildInfo are separate entry points fed from ranking and
 * guild data. SettingSingleRankingInfo also writes Label_Rank, so whichever of it and
 * SettingUserInfo runs last decides that label. User state is read from UserDataManager and guild
 * state from GuildManager, while TownMaster does the sprite, emblem and warning work.
 */
using UnityEngine;

using WD_Struct;
using WD_Define;
using TBL;
using WD_ProtocolBaseStruct;

using calvovan;
using WD_GuildStruct;
using WD_ProtocolGuild;

using ReaL;

public class UserInfomationView : MonoBehaviour
{
    // Common
    public UILabel Label_Name;
    public UILabel Label_Lv;
    public UILabel Label_Exp;
    public UISlider UserLevelSlider;
    /// <summary>
    /// Optional: SettingLeaderHeroInfo skips the sprite when it is unassigned, and the buff label
    /// below is handled the same way.
    /// </summary>
    public UISprite Spr_LeaderHero;
    public UILabel Label_LeaderBuff;
    public UILabel Label_PID;

    public UISprite Spr_RankImgBase;
    public UISprite Spr_RankImgNumber;
    public UILabel Label_Rank;
    public UILabel Label_BP;
    public UILabel Label_WinCount;
    public UILabel Label_DefenceWinCount;

    /// <summary>
    /// Optional pair of layouts that HaveGuild and NothaveGuild switch as opposites, each skipped
    /// when unassigned.
    /// </summary>
    public GameObject Obj_HaveGuild;
    public GameObject Obj_NotHaveGuild;

    public GameObject Obj_GuildMaster;
    public GameObject Obj_GuildElder;

    public UISprite Spr_Emblem_BG;
    public UISprite Spr_Emblem_Mark;
    public UISprite Spr_Emblem_Frame;
    public UISprite Spr_Emblem_Nation;

    public GameObject Obj_Rank;
    public GameObject Obj_GP;

    public UILabel Label_NotAcceptGuild;

    public UILabel Label_GuildName;
    public UILabel Label_GuildRank;
    public UILabel Label_GuildmasterName;
    public UILabel Label_GP;

    /// <summary>
    /// Optional confirmation window; the open and close methods do nothing when it is unassigned.
    /// </summary>
    public GameObject Obj_GuildOutNoticeWindow;

    /// <summary>
    /// Only one of the two icons is ever enabled: the Google Play icon on Android while connected,
    /// the iOS icon on iPhone, and neither elsewhere.
    /// </summary>
    public UISprite GPGSIcon;
    public UISprite IOSIcon;

    public GameObject Obj_BPGuide;
    
    // for UnitMenuLeaderHeroView
    public UserMenuLeaderHeroView _UserMenuLeaderHeroView;

    /// <summary>
    /// Hides the leave confirmation so the panel never opens with it showing.
    /// </summary>
    void Start()
    {
        CloseGuildOutWindow();
    }

    // userinfoview 초기화
    public void SettingUserInfo( UserBaseInfo BaseInfo, UserDataInfo DataInfo )
    {
        // The name and the level used for the bar come from UserDataManager, while the level label
        // and battle points come from DataInfo.
        Label_Name.text = UserDataManager.Instance.GetMyNick();
        Label_Lv.text = DataInfo.m_wLevel.ToString();

        short Level = (short)UserDataManager.Instance.GetLevel();
        short NextLevel = ( short )( Level + 1 );
        int Exp = UserDataManager.Instance.GetExp();

        // A missing table row for the next level is treated as maximum level. The label shows the
        // experience gained since the current level's lower limit on both sides of the slash, and
        // the bar is drawn full.
        if( TableManager.GetUserLevel( NextLevel ) == null )
        {
            int NowLevelMaxMinLimit = TableManager.GetUserLevel( Level ).LowerLimit;

            int Value = Exp - NowLevelMaxMinLimit;

            Label_Exp.text = "[FFFFFF]" + Value.ToString() + " / "+"[-][52D000]"+ Value.ToString() + "[-]";
            
            UserLevelSlider.sliderValue = 1.0f;
        }
        else
        {
            int NowLevelMaxMinLimit = TableManager.GetUserLevel( Level ).LowerLimit;
            int NextLevelMaxMinLimit = TableManager.GetUserLevel( NextLevel ).LowerLimit;

            // Value1 is the span of the current level and Value2 the progress into it. For
            // example, lower limits 1000 and 1500 with 1200 exp give "200 / 500" and a slider of
            // 0.4.
            int Value1 = NextLevelMaxMinLimit - NowLevelMaxMinLimit;
            int Value2 = Exp - NowLevelMaxMinLimit;

            // NGUI colour markup: each [RRGGBB] opens a colour and [-] closes it.
            Label_Exp.text = "[FFFFFF]" + Value2.ToString() +" / "+ "[-][52D000]" + Value1.ToString() + "[-]";

            float Percentage = 0f;
            // A span of zero or less would make the division meaningless, so the bar falls back to
            // empty.
            if( Value1 > 0 )
            {
                Percentage = Mathf.Floor( ( float )Value2 / ( float )Value1 * 100 );

                if( Percentage >= 100 )
                {
                    Percentage = 99;
                }

                UserLevelSlider.sliderValue = ( float )Value2 / ( float )Value1;
            }
            else
            {
                Percentage = 0;
                UserLevelSlider.sliderValue = 0;
            }
        }

        SettingLeaderHeroInfo();
        
        Label_Rank.text = UserDataManager.Instance.GetUserRanking().m_nPVPRanking.ToString();
        Label_BP.text = DataInfo.m_nBattlePoint.ToString();

        // The player ID label is written only on Android and iPhone; elsewhere it keeps whatever
        // text it already has.
        if( Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer )
        {
            Label_PID.text = SolriTroSession.GetInstance().GetPlayerID();
        }

        if( Application.platform == RuntimePlatform.Android )
        {
            IOSIcon.enabled = false;
            if( SolriTroSDKManager.Instance.IsConnectGooglePlay() )
            {
                GPGSIcon.enabled = true;
            }
            else
            {
                GPGSIcon.enabled = false;
            }
        }
        else if( Application.platform == RuntimePlatform.IPhonePlayer )
        {
            GPGSIcon.enabled = false;
            IOSIcon.enabled = true;
        }
        else
        {
            GPGSIcon.enabled = false;
            IOSIcon.enabled = false;
        }


        // 리더영웅 보기창 초기화
        _UserMenuLeaderHeroView.ClosePopup();
    }

    public void SettingLeaderHeroInfo()
    {
        // The leader hero index is the key into the resource, base and type-class tables below.
        int UniqueHeroID = UserDataManager.Instance.GetLeaderHeroIndex();

        if( Spr_LeaderHero != null )
        {
            TownMaster.Instance.SetSpriteImage( ref Spr_LeaderHero, TableManager.GetHeroResource( UniqueHeroID ).SpriteName1, TableManager.GetHeroResource( UniqueHeroID ).AtlasName );
        }

        if( Label_LeaderBuff != null )
        {
            // Type and class from the hero base row select the combination row whose hit, attack
            // and defence bonuses make up the buff text.
            WD_HeroCombination.HeroTypeClass.Values HeroTypeClass = TableManager.GetHeroTypeClass( TableManager.GetHeroBase( UniqueHeroID ).TypeClass, TableManager.GetHeroBase( UniqueHeroID ).Class );
            // Cleared first because each bonus line is appended with +=.
            Label_LeaderBuff.text = string.Empty;

            if( HeroTypeClass.Add_HitPoint > 0 )
            {
                Label_LeaderBuff.text += "[28AA32]" + TableManager.GetETCString( 350000001) + " +" + HeroTypeClass.Add_HitPoint.ToString() + "[-]";
            }

            if( HeroTypeClass.Add_AtkPoint > 0 )
            {
                // A newline is added only when an earlier line was written. For example, hit 0,
                // attack 5 and defence 3 give two lines, attack then defence, with no leading
                // blank line.
                if( HeroTypeClass.Add_HitPoint > 0 )
                {
                    Label_LeaderBuff.text += "\n";
                }

                Label_LeaderBuff.text += "[FA281E]" + TableManager.GetETCString( 350000006) + " +" + HeroTypeClass.Add_AtkPoint.ToString() + "[-]";
            }

            if( HeroTypeClass.Add_DefPoint > 0 )
            {
                if( HeroTypeClass.Add_HitPoint > 0 )
                {
                    Label_LeaderBuff.text += "\n";
                }
                else if( HeroTypeClass.Add_AtkPoint > 0 )
                {
                    Label_LeaderBuff.text += "\n";
                }

                Label_LeaderBuff.text += "[1496FA]" + TableManager.GetETCString( 350000007) + " +" + HeroTypeClass.Add_DefPoint.ToString() + "[-]";
            }
        }
    }

    public void SettingSingleRankingInfo( TotalRankingUserInfo rankingInfo )
    {
        // Unranked players, at grade zero or below, get the default mark, no number sprite and
        // zero win counts; Label_Rank is left as it was.
        if( rankingInfo.m_nLeagueGrade <= 0 )
        {
            Spr_RankImgBase.spriteName = "GuildMark00";
            Spr_RankImgNumber.enabled = false;
            Label_WinCount.text = "0";
            Label_DefenceWinCount.text = "0";
            return;
        }

        // Grades 20 and above are raised by position: rank 1 becomes 25, rank 2 becomes 24, rank 3
        // becomes 23, ranks 4–10 become 22 and ranks 11–100 become 21. For example, grade 20 at
        // rank 7 becomes 22, while rank 150 keeps its grade. The new value is written into
        // rankingInfo itself.
        if( rankingInfo.m_nLeagueGrade >= 20 )
        {
            if( rankingInfo.m_nRanking == 1 )
            {
               rankingInfo.m_nLeagueGrade = 25;
            }
            else if( rankingInfo.m_nRanking == 2 )
            {
                rankingInfo.m_nLeagueGrade = 24;
            }
            else if( rankingInfo.m_nRanking == 3 )
            {
                rankingInfo.m_nLeagueGrade = 23;
            }
            else if( rankingInfo.m_nRanking >= 4 && rankingInfo.m_nRanking <= 10 )
            {
                rankingInfo.m_nLeagueGrade = 22;
            }
            else if( rankingInfo.m_nRanking >= 11 && rankingInfo.m_nRanking <= 100 )
            {
                rankingInfo.m_nLeagueGrade = 21;
            }
        }

        // The number sprite is re-enabled because the unranked branch may have disabled it on an
        // earlier call.
        Spr_RankImgBase.enabled = true;
        Spr_RankImgNumber.enabled = true;

        TownMaster.Instance.SetSingleRankClassImage( ref Spr_RankImgBase, ref Spr_RankImgNumber, rankingInfo.m_nLeagueGrade );

        //////// 계급값보정 ///////////////////////////////////

        Label_Rank.text = rankingInfo.m_nRanking.ToString();
        Label_WinCount.text = rankingInfo.m_nWinCount.ToString();
        Label_DefenceWinCount.text = rankingInfo.m_nDefenceCount.ToString();
    }

    public void OpenBPGuide()
    {
        Obj_BPGuide.SetActive( true );

        // Registers CloseGuide by name so the back button closes the guide; renaming CloseGuide
        // breaks this hook.
        BackButtonManager.Instance.AddBackMessage( this.gameObject, "CloseGuide" );
    }

    public void CloseGuide()
    {
        Obj_BPGuide.SetActive( false );
    }

    /// <summary>
    /// Guild panel has three states: a member (member list not empty), a pending applicant
    /// (GJS_REGISTERING) or no guild (GJS_NONE); a null info changes nothing.
    /// </summary>
    public void SettingGuildInfo( GuildDetailInfo MyGuildInfo )
    {
        if( MyGuildInfo == null )
        {
            return;
        }

        // A non-empty member list counts as membership whatever the join state says.
        if( GuildManager.Instance.MyGuildUserList.elementVector.Count > 0 )
        {
            TownMaster.Instance.SetGuildEmblemImage( ref Spr_Emblem_BG, ref Spr_Emblem_Mark, ref Spr_Emblem_Frame, ref Spr_Emblem_Nation, MyGuildInfo.m_nEmblem );
            Label_GuildName.text = MyGuildInfo.m_szName;

            // Rank and guild points show "-" when the guild war config flag is off.
            if( SolriTroSDKManager.Instance.Conf.guildwar_yn )
            {
                Label_GuildRank.text = MyGuildInfo.m_nRank.ToString();
            }
            else
            {
                Label_GuildRank.text = "-";
            }

            Label_GuildmasterName.text = MyGuildInfo.m_szMasterNick;

            if( SolriTroSDKManager.Instance.Conf.guildwar_yn )
            {
                Label_GP.text = MyGuildInfo.m_nGuildPoint.ToString();
            }
            else
            {
                Label_GP.text = "-";
            }

            // Both badges are reset before deciding, so a badge from an earlier call cannot
            // linger.
            Obj_GuildMaster.SetActive( false );
            Obj_GuildElder.SetActive( false );

            // 길드 기본 정보. 
            if( MyGuildInfo.m_szMasterNick == UserDataManager.Instance.GetMyNick() )
            {
                Obj_GuildMaster.SetActive( true );
            }
            else
            {
                foreach( GuildUserInfo _GuildUserInfo in GuildManager.Instance.MyGuildUserList.elementVector )
                {
                    if( _GuildUserInfo.m_szUserNick == UserDataManager.Instance.GetMyNick() )
                    {
                        if( _GuildUserInfo.m_eGuilderGrade == GUILDER_GRADE_TYPE.GGT_ELDER )
                        {
                            Obj_GuildElder.SetActive( true );
                        }
                    }
                }
            }

            HaveGuild();

            Obj_Rank.SetActive( true );
            Obj_GP.SetActive( true );

            Label_NotAcceptGuild.enabled = false;
        }
        else if( GuildManager.Instance.MyGuildUserList.elementVector.Count == 0 )
        {
            Obj_GuildMaster.SetActive( false );
            Obj_GuildElder.SetActive( false );

            if( GuildManager.Instance.GetMyGuildJoinState() == GUILD_JOIN_STATE.GJS_NONE)
            {
                NothaveGuild();
            }
            else if( GuildManager.Instance.GetMyGuildJoinState() == GUILD_JOIN_STATE.GJS_REGISTERING )
            {
                // An applicant sees the target guild's emblem and name in the have-guild layout,
                // with the rank and GP blocks hidden and the not-accepted label shown. These rank
                // and GP labels are written without checking the guild war flag.
                TownMaster.Instance.SetGuildEmblemImage( ref Spr_Emblem_BG, ref Spr_Emblem_Mark, ref Spr_Emblem_Frame, ref Spr_Emblem_Nation, MyGuildInfo.m_nEmblem );
                Label_GuildName.text = MyGuildInfo.m_szName;
                Label_GuildRank.text = MyGuildInfo.m_nRank.ToString();
                Label_GP.text = MyGuildInfo.m_nGuildPoint.ToString();

                HaveGuild();
                
                Obj_Rank.SetActive(false);
                Obj_GP.SetActive(false);

                Label_NotAcceptGuild.enabled = true;
            }
        }
    }

    public void HaveGuild()
    {
        if( Obj_HaveGuild != null )
        {
            Obj_HaveGuild.SetActive( true );
        }

        if( Obj_NotHaveGuild != null )
        {
            Obj_NotHaveGuild.SetActive( false );
        }
    }

    public void NothaveGuild()
    {
        if( Obj_HaveGuild != null )
        {
            Obj_HaveGuild.SetActive( false );
        }

        if( Obj_NotHaveGuild != null )
        {
            Obj_NotHaveGuild.SetActive( true );
        }
    }

    // 길드 탈퇴창 열기
    public void OpenGuildOutWindow()
    {
        if( Obj_GuildOutNoticeWindow != null )
            Obj_GuildOutNoticeWindow.SetActive( true );
    }

    // 길드 탈퇴창 닫기
    public void CloseGuildOutWindow()
    {
        if( Obj_GuildOutNoticeWindow != null )
            Obj_GuildOutNoticeWindow.SetActive( false );
    }

    // 길드 탈퇴
    public void GuildOut()
    {
        ReqGuildOut();
    }

    /// <summary>
    /// Cancelling a pending application sends the same leave request as leaving a guild.
    /// </summary>
    public void CancelGuild()
    {
        ReqGuildOut();
    }

    // 길드 탈퇴 요청
    public void ReqGuildOut()
    {
        // AsyncProcess hands this delegate the response handler, and passing it to Send routes the
        // reply to this packet into _Receive.
        AsyncSocketBase.Send_Process _Request = delegate ( AsyncSocketBase.Recv_Process recv_proc )
        {
            WD_ProtocolGuild.CGS_GUILD_OUT_REQ CGProtocol = WD_ProtocolGuild.CGS_GUILD_OUT_REQ.CreateInstance();

            //서버에 전송
            AsyncSocket.Instance.Send( CGProtocol, recv_proc );
        };

        AsyncSocketBase.Recv_Process _Receive = delegate ( object protocol )
        {
            // Replies are dispatched by their repository_id string, which must match the full
            // protocol type name exactly.
            ReaL.Protocol GameProtocol = (ReaL.Protocol)protocol;

            // 프로토콜들에 대한 처리
            if( GameProtocol.repository_id() == "WD_ProtocolGuild.GSC_GUILD_OUT_ACK" )
            {
                // 서버로 부터 탈퇴 완료 안내
                WD_ProtocolGuild.GSC_GUILD_OUT_ACK SCProtocol = GameProtocol as WD_ProtocolGuild.GSC_GUILD_OUT_ACK;

                // NewsFeed 등록. 나탈퇴
                PjwdLogUtility.Guild_Leave( GuildManager.Instance.GetMyGuildDetailInfo().m_nIdentity, GuildManager.Instance.GetMyGuildDetailInfo().m_szName, "1");

                // The log call above reads the guild's identity and name from GuildManager before
                // GuildOut runs. The panel then switches to the no-guild layout and the
                // confirmation closes.
                GuildManager.Instance.GuildOut();
                NothaveGuild();
                CloseGuildOutWindow();
            }

            if( GameProtocol.repository_id() == "WD_ProtocolGuild.GSC_GUILD_OUT_NAK" )
            {
                // 서버로 부터의 메시지
                WD_ProtocolGuild.GSC_GUILD_OUT_NAK SCProtocol = GameProtocol as WD_ProtocolGuild.GSC_GUILD_OUT_NAK;

                // A rejection passes its error code and protocol namespace to TownMaster for a
                // warning; the guild panel stays as it was.
                TownMaster.Instance.DetectTownWarnning( SCProtocol.m_wErrorCode,"WD_ProtocolGuild" );
            }
        };

        // Transport errors produce no UI change.
        AsyncSocketBase.Error_Process _Error = delegate ( System.Exception error )
        {
        };

        AsyncSocket.Instance.AsyncProcess( _Request, _Receive, _Error );
    }

    public void SavePIDClipboard()
    {
        // The notice appears on every platform, but the ID is copied only on Android and iPhone.
        TownMaster.Instance.OnNoticeMessage( TableManager.GetETCString(350002097));

        if( Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer )
        {
            SolriTroUtils.CopyToClipBoard( SolriTroSession.GetInstance().GetPlayerID(), TableManager.GetETCString(350002097) );
        }
    }

    public void ClickLeaderHeroView()
    {
        _UserMenuLeaderHeroView.OpenPopup();
    }
}
