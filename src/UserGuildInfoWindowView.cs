/*
 * Holds the guild image, name and level widgets; nothing here fills them.
 */
using UnityEngine;

public class UserGuildInfoWindowView : MonoBehaviour {
    public UISprite UserGuild_Image;
    public UILabel UserGuild_Name;
    public UILabel UserGuild_Level;

    
}
