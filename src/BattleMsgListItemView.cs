/*
 * One battle log row, holding a battle history record and its widgets. The detail window reads
 * _BattleHistoryInfo from the row it is given in order to fill itself.
 */
using UnityEngine;

public class BattleMsgListItemView : MonoBehaviour
{
    /// <summary>
    /// SettingThisWindow reads the sides, result, destroy rate, elapsed time and rewards from this
    /// record.
    /// </summary>
    public WD_Struct.BattleHistoryInfo _BattleHistoryInfo;
    public UISprite AttackorDefenceImg;
    public UISprite BackGroundImg;
    public UISprite WinorDefeatImg;
    public UILabel UserName;
    public UILabel UserLevel;
    public UILabel BattleTime;
    public UILabel BP;
    public UILabel Gold;
    public UILabel Manastone;
    public UILabel Soul;         //exp so changed 
    public GameObject Obj_Gold;
    public GameObject Obj_Mana;
    public GameObject Obj_Soul;
    public UIImageButton LogBtn;
    public UIImageButton ReplayBtn;
    public UIImageButton RevengeBtn;
    public UIImageButton VisitTownBtn;          //현재 Atk 또는 Def의 상대가 누군지 회색으로라도 표시해줌
    public UISprite GuildEmblemBGImg;
    public UISprite GuildEmblemLogoImg;
    public UISprite GuildEmblemOutlineImg;
    public UISprite GuildEmblemNationImg;
    public UILabel GuildLevel;
    public UILabel GuildName;
    public UILabel WinOrDefeat;
    public UISprite Spr_WinOrDefeat;
    public UISprite BG;
}
