/*
 * Drives the challenge summary panel. It toggles between the achievement percentage and the claim
 * button, and shows one star row out of Challenge_LevelType. OnGetRewardReady and
 * OffGetRewardReady mirror each other, and every widget is optional. SettingViewDefault shows only
 * the fifth row, with its first star full and the rest empty. SettingMissionStar shows only the
 * row at index maxStar − 1.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChallengeTotalDataView : MonoBehaviour {

    public ChallengeListView _ChallengeListView;
	public UILabel Label_NowAchivement;
	public UILabel Label_MaxAchivement;
    public UILabel Label_NowAchivementPercent;
	public GameObject Obj_AchivemetPercent;
    public UIImageButton Btn_GetReward;
    public UISprite Spr_FullStar;
    public UISprite Spr_EmptyStar;

    /// <summary>
    /// Star rows indexed by maximum star count minus one; after either Setting method at most one
    /// row is active.
    /// </summary>
    public List<GameObject> Challenge_LevelType = new List<GameObject>();

    public void OnGetRewardReady()
    {
        if (Obj_AchivemetPercent != null)
        {
            Obj_AchivemetPercent.SetActive(false);
        }
        if (Btn_GetReward != null)
        {
            Btn_GetReward.gameObject.SetActive(true);
        }
    }

    public void OffGetRewardReady()
    {
        if (Obj_AchivemetPercent != null)
        {
            Obj_AchivemetPercent.SetActive(true);
        }
        if (Btn_GetReward != null)
        {
            Btn_GetReward.gameObject.SetActive(false);
        }
    }

    public void SettingViewDefault()
    {
        for(int i=0; i<Challenge_LevelType.Count; ++i)
        {
            // Index 4 is the fifth row; with fewer than five entries no row is shown.
            if(i == 4)
            {
                Challenge_LevelType[i].SetActive(true);
                // Each child of the row is one star and must carry a UISprite, since GetComponent
                // is used on it directly.
                Transform[] Starimage = new Transform[Challenge_LevelType[i].transform.childCount];
                for (int j = 0; j < Challenge_LevelType[i].transform.childCount; j++)
                {
                    Starimage[j] = Challenge_LevelType[i].transform.GetChild(j);
                    // Only the first child gets the full star: a row of five children shows one
                    // full star and four empty stars.
                    if (j < 1)
                    {
                        if (Spr_FullStar != null)
                        {
                            Starimage[j].GetComponent<UISprite>().atlas = Spr_FullStar.atlas;
                            Starimage[j].GetComponent<UISprite>().spriteName = Spr_FullStar.spriteName;
                        }
                    }
                    else
                    {
                        if (Spr_EmptyStar != null)
                        {
                            Starimage[j].GetComponent<UISprite>().atlas = Spr_EmptyStar.atlas;
                            Starimage[j].GetComponent<UISprite>().spriteName = Spr_EmptyStar.spriteName;
                        }
                    }
                }
            }
            else
            {
                Challenge_LevelType[i].SetActive(false);
            }
        }
    }

    public void SettingView(MyQuestInfo kInfo)
    {

    }

    /// <summary>
    /// currentStar is not read. maxStar 3 activates row 2 and hides the rest, while maxStar 0 or a
    /// value past the list hides every row.
    /// </summary>
    public void SettingMissionStar(int currentStar, int maxStar)
    {
        for (int i = 0; i < Challenge_LevelType.Count; ++i)
        {
            if (i == maxStar - 1)
            {
                Challenge_LevelType[i].SetActive(true);
            }
            else
            {
                Challenge_LevelType[i].SetActive(false);
            }
        }
    }

}
