using UnityEngine;

/// <summary>
/// Row in the guild battle detail list, holding labels and the select button message.
/// </summary>
public class GuildBattleDetailListItemView : MonoBehaviour
{
    public UILabel Label_Result;        // 승리/패배 텍스트
    public UILabel Label_MyGuildName;   // 우리 길드 이름
    public UILabel Label_MyGuildLV;     // 우리 길드 레벨
    public UILabel Label_EnemyGuildName;// 적 길드 이름
    public UILabel Label_EnemyGuildLV;  // 적 길드 레벨    
    public UIButtonMessage Msg_SelectDetail;    // 상세랭킹 선택 버튼 메시지
}
