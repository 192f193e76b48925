using System.Collections.Generic;
using UnityEngine;
using WD_Define;

/// <summary>
/// One chapter (theme) of the world map: its stage buttons and its name and description strings.
/// Only the chapter being viewed shows its stages.
/// </summary>
public class WorldUIView : MonoBehaviour
{
    public int WorldNum;                // 1-based theme
    public int WorldStringIndex;
    public int WorldDescStringIndex;

    public List<StageUIView> List_Stages = new List<StageUIView>();

    public StageUIView FindStage(int iWorldNum, int iStageNum)
    {
        return List_Stages.Find(x => x.WorldNum == iWorldNum && x.StageNum == iStageNum);
    }

    public void InitStageAchieveStar(STAGE_COMPLETED_CLASS_TYPE eType, int iSelectedDifficulty)
    {
        List_Stages.ForEach(x => x.CheckStageAchieveStar(eType, iSelectedDifficulty));
    }

    public void CheckExistStage(STAGE_LEVEL_TYPE eType)
    {
        List_Stages.ForEach(x => x.CheckExistStage(eType));
    }

    public void CheckShowAndHideWorld(int iCurrentWorld)
    {
        bool bVisible = WorldNum == iCurrentWorld;
        List_Stages.ForEach(x => x.SetVisible(bVisible));
    }
}
