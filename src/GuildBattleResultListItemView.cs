using UnityEngine;

/// <summary>
/// Row in the guild battle result list. Fields are filled in by its owner.
/// </summary>
public class GuildBattleResultListItemView : MonoBehaviour
{
    public UILabel Label_Result;        // 승리/패배 텍스트
    public UISprite Spr_BG;             // 배경 스프라이트
    public UILabel Label_GP;            // GP
    public UILabel Label_ElapsedTime;   // 경과 시간
    public GameObject Obj_DefaultWin;   // 단순 승리일때만 사용하는 객체
    public GameObject Obj_MyGuildInfo;  // 우리 길드 정보
    public UILabel Label_MyGuildName;   // 우리 길드 이름
    public UILabel Label_MyGuildBattlePoint;    // 우리 길드의 점령전 점수
    public GameObject Obj_OtherGuildInfo;       // 적의 길드 정보
    public UILabel Label_EnemyGuildName;        // 적 길드 이름
    public UILabel Label_EnemyGuildBattlePoint; // 적 길드의 점령전 점수
}
