/*
 * Adds up the stars earned on cleared stages of one theme at one difficulty. Stages come from the
 * user's achieve-star list and are matched to a theme through the stage table for that difficulty.
 * The star value added per stage is its eType cast to int. The total drives the slider fill, the
 * total label and three gauge segment labels, and then goes to the three reward cards along with
 * this view itself.
 */
using UnityEngine;
using TBL;
using RoomOfDragon.Core;

public class ThemeRewardUIView : MonoBehaviour {
    /// <summary>
    /// Three gauge segments of twelve stars make up the full 36; the slider value is the total
    /// divided by this. For example, 18 stars gives 0.5.
    /// </summary>
    private const int MAX_REWARD_STAR_COUNT = 36;
    public UISlider Reward_Slider;
    public UILabel Label_TotalStar;
    public UILabel[] Label_GuageStars;
    public ThemeRewardUI Reward_1;
    public ThemeRewardUI Reward_2;
    public ThemeRewardUI Reward_3;

    //보상UI 스프라이트
    public UISprite Spr_RewardSampleGold;
    public UISprite Spr_RewardSampleMana;
    public UISprite Spr_RewardSampleSoul;
    public UISprite Spr_RewardSampleCrystal;
    public UISprite Spr_RewardSampleStageKey;
    public UISprite Spr_RewardSampleHeroSummon;
    public UISprite Spr_RewardSampleHeroEvolutionSummon;
    public UISprite Spr_RewardSampleGemSummon;
    public UISprite Spr_RewardSampleLuckyCoin;
    public UISprite Spr_RewardSampleDefault; //정보없을때 나올상자

    //해당 보상카드UI(3개)에 정보를 넘겨준다
    public void SettingRewardInfo(int nTheme, WD_Define.STAGE_LEVEL_TYPE Difficulty)
    {
        //총합별 해당테마의 모든 별의 합
        int nAllStar = 0;

        //클리어한 스테이지만큼 별을 합친다
        for (int i = 0; i < UserDataManager.Instance.MyStageAchieveStarList.elementVector.Count; ++i)
        {
            //클리어한 스테이지
            WD_Struct.StageInfo stageInfo = UserDataManager.Instance.MyStageAchieveStarList.elementVector[i];

            // Each difficulty checks its own stage table. A stage missing from that table, or with
            // a different StageThema, is skipped. A difficulty other than these three skips no
            // stage, so every listed stage counts.
            if (Difficulty == WD_Define.STAGE_LEVEL_TYPE.SLT_EASY)
            {
                //이지스테이지정보 얻어오기
                TBL.WD_Stage.Stage_Easy.Values stage_Easy = TableManager.GetEasyStage(stageInfo.m_nStageIndex);

                if(stage_Easy == null)
                {
                    continue;
                }

                // The theme test runs only after the null test, because a missing table entry has
                // no StageThema to compare.
                if (nTheme != stage_Easy.StageThema)
                {
                    continue;
                }
            }
            else if(Difficulty == WD_Define.STAGE_LEVEL_TYPE.SLT_NORMAL)
            {
                //노멀스테이지정보 얻어오기
                TBL.WD_Stage.Stage_Normal.Values stage_Normal = TableManager.GetNormalStage(stageInfo.m_nStageIndex);

                if (stage_Normal == null)
                {
                    continue;
                }

                if (nTheme != stage_Normal.StageThema)
                {
                    continue;
                }

            }
            else if (Difficulty == WD_Define.STAGE_LEVEL_TYPE.SLT_HARD)
            {
                //하드스테이지정보 얻어오기
                TBL.WD_Stage.Stage_Hard.Values stage_Hard = TableManager.GetHardStage(stageInfo.m_nStageIndex);

                if (stage_Hard == null)
                {
                    continue;
                }

                if (nTheme != stage_Hard.StageThema)
                {
                    continue;
                }
            }

            //클리어한 스테이지의 별갯수만큼 all변수에 더한다
            nAllStar += (int)stageInfo.eType;
        }

        //모든별의 합을 최대개수로 나누어, 슬라이더 양 갱신
        //게이지배경 총 3칸, 칸 하나당 12스타.
        float size = (float)nAllStar / MAX_REWARD_STAR_COUNT;
        

        // Totals above 36 give a value over 1.0; for example, 40 stars gives about 1.11.
        Reward_Slider.sliderValue = size;
        Label_TotalStar.text = nAllStar.ToString();

        //3개의 게이지 별 채우기
        if (0 <= nAllStar && 12 > nAllStar)//별0개 ~ 11개
        {
            // Label_GuageStars must hold at least three labels, since indexes 0 to 2 are used
            // directly.
            Label_GuageStars[0].text = "^";
            Label_GuageStars[1].text = "^";
            Label_GuageStars[2].text = "^";
        }
        else if (12 <= nAllStar && 24 > nAllStar)//별 12개 ~ 23개
        {
            Label_GuageStars[0].text = "&";
            Label_GuageStars[1].text = "^";
            Label_GuageStars[2].text = "^";
        }
        else if (24 <= nAllStar && MAX_REWARD_STAR_COUNT > nAllStar)//별 24개 ~ 35개
        {
            Label_GuageStars[0].text = "&";
            Label_GuageStars[1].text = "&";
            Label_GuageStars[2].text = "^";
        }
        else if (MAX_REWARD_STAR_COUNT <= nAllStar)//별 36개 이상
        {
            Label_GuageStars[0].text = "&";
            Label_GuageStars[1].text = "&";
            Label_GuageStars[2].text = "&";
        }
        
        //해당 테마의 보물3개에 Index넘겨줌
        Reward_1.SettingInfo(nTheme, Difficulty, nAllStar, this);
        // All three cards get the same theme, difficulty, total and view, so they stay in step
        // with the gauge above.
        Reward_2.SettingInfo(nTheme, Difficulty, nAllStar, this);
        Reward_3.SettingInfo(nTheme, Difficulty, nAllStar, this);
    }
    

}
