using UnityEngine;

/// <summary>
/// A hero of the visited user's hero list: face, name, level and grade, with the info and unit
/// buttons. SetFree shows it as free (not busy in a team or building).
/// </summary>
public class HeroListItemView : MonoBehaviour
{
    public int UnitIndex;
    public byte HeroLevel;
    public byte HeroGrade;
    public byte HeroSkillLevel;

    public UILabel Label_Name;
    public UILabel Label_Level;
    public UILabel Label_Grade;
    public UISprite Sprite_UnitImage;

    public GameObject InfoBtn;
    public GameObject UnitBtn;
    public GameObject Obj_Busy;

    public void SetFree()
    {
        if (Obj_Busy != null)
            Obj_Busy.SetActive(false);
    }
}
