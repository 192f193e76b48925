/*
 * Holds the user's image, name, level, experience label and slider widgets.
 */
using UnityEngine;

public class UserInfoWindowView : MonoBehaviour {
    public UISprite User_Image;
    public UILabel User_Name;
    public UILabel User_Level;
    public UILabel User_Exp;
    public UISlider User_ExpSlider;

    
}
