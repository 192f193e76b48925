/*
 * One row in the guild battle statistics list. It holds display labels, three role marker objects,
 * and plain fields with the row's raw values. Each Set method activates exactly one role marker
 * and hides the other two, so all three must be assigned.
 */
using UnityEngine;

public class GuildBattleStatisticsListItemView : MonoBehaviour
{
    public UILabel Label_MemberName;        // 멤버 이름
    public UILabel Label_MemberLevel;       // 멤버 레벨
    public UILabel Label_BattleCount;       // 전투 횟수
    public UILabel Label_GuildBattlePoint;  // 점령전 포인트
    
    public GameObject Obj_GuildMaster;      // 길드장
    public GameObject Obj_GuildElder;       // 장로
    public GameObject Obj_GuildMember;      // 일반 멤버

    /// <summary>
    /// Raw copies of the values shown in the labels above. Nothing in this class syncs them with
    /// the labels.
    /// </summary>
    public string szMemberName;
    public int nMemberLevel;
    public int nBattleCount;
    public int nGuildBattlePoint;

    public void SetGuildMaster()
    {
        Obj_GuildMaster.SetActive(true);
        Obj_GuildElder.SetActive(false);
        Obj_GuildMember.SetActive(false);
    }

    public void SetGuildElder()
    {
        Obj_GuildMaster.SetActive(false);
        Obj_GuildElder.SetActive(true);
        Obj_GuildMember.SetActive(false);
    }

    public void SetGuildMember()
    {
        Obj_GuildMaster.SetActive(false);
        Obj_GuildElder.SetActive(false);
        Obj_GuildMember.SetActive(true);
    }
}
