using UnityEngine;

/// <summary>
/// Enemy camp row. The member fields hold monster data.
/// </summary>
public class GuildEnemyCampDetailListItemView : MonoBehaviour
{
    public UILabel Label_MemberName;        // 몬스터 이름
    public UILabel Label_MemberLevel;       // 몬스터 레벨
    public UILabel Label_BattleCount;       // 전투 횟수
    public UILabel Label_BattlePoint;         // 받은 데미지
    public UISprite Spr_MemberRank;         // Top3 랭킹
    public UILabel Label_MemberRank;        // 전체 랭킹

    // CampMonsterEventPopupView에서 실시간으로 값을 바꿔주기 위한 인스턴스 변수
    public string szMemberName;
    public int nMemberLevel;
    public int nBattleCount;
    public int nBattlePoint;
}
