/*
 * Bundles four flags and a condition with a QuestInfo record that every instance creates for
 * itself.
 */
using UnityEngine;

public class MyQuestInfo
{
    public bool bIsNew;

    public bool bSentComplete;

    public bool bSentAccept;

    public bool bIsMissionQuest;

    public WD_Define.QUEST_CONDITION Condition;

    public WD_Struct.QuestInfo mQuestInfo = new WD_Struct.QuestInfo();

    public MyQuestInfo()
    {
    }
}
