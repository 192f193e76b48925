/*
 * Groups Inspector-assigned NGUI widget references for a game menu screen: resource amount labels
 * with their maxima and fill sliders, a cash label, the user's portrait, name, level and
 * experience, building name and description, soldier counts, a close button and a blink object; it
 * holds no logic of its own.
 */
using UnityEngine;

public class GameViewMenuBaseView : MonoBehaviour {

    /******************************** Top info ***********************************/

    public UILabel UserGold;
    public UILabel UserManaStone;
    public UILabel UserSoul;

    public UILabel UserCashPoint;

    public UISlider Slider_UserGold;

    public UISlider Slider_UserManaStone;

    public UISlider Slider_UserSoul;

    public UILabel UserMaxGold;
    public UILabel UserMaxManaStone;
    public UILabel UserMaxSoul;

    /********************************* User info **********************************/

    public UISprite UserImg;
    public UILabel UserName;
    public UILabel UserLevel;

    public UILabel UserExp;

    public UISlider UserLevelSlider;

    /*****************************************************************************/

    public UILabel Building_Name;

    public UILabel Building_Desc;


    public UILabel NowSoldierCount;
    public UILabel MaxSoldierCount;


    public GameObject CloseButton;

    public GameObject Obj_DescBlink;
}
