/*
 * Fills one rentable-hero row from a friend's info: the leader hero's level, one "&" per hero
 * class for grade, and the hero sprite from the hero resource table. It then re-enables the row's
 * button components, hides the disabled overlay and keeps the info in RentFriendInfo for selection
 * handlers.
 */
using UnityEngine;
using System;

public class RentHeroListItem : MonoBehaviour
{
    public UILabel Label_Lv = null;
    public UILabel Label_Grade = null;
    public UISlicedSprite Sprite_HeroImg = null;
    public UISprite Sprite_Disable = null;
    public UILabel Label_UserNick = null;
    public UILabel Label_Reserved = null;
    [NonSerialized][HideInInspector]
    public WD_Struct.FriendInfo RentFriendInfo = null;

    public void SettingData( WD_Struct.FriendInfo kInfo )
    {
        if (kInfo == null)
            return;

        // Grade is rebuilt from empty on every call so that a reused row does not add to old
        // marks; for example, Class 3 gives "&&&".
        Label_Grade.text = string.Empty;
        Label_Lv.text = kInfo.kLeaderHeroInfo.m_nLeaderHeroLevel.ToString();

        TBL.WD_Hero.HeroResource.Values kHeroResource = TableManager.GetHeroResource(kInfo.kLeaderHeroInfo.m_nLeaderHeroIndex);
        if(kHeroResource != null)
        {
            Sprite_HeroImg.atlas = Resources.Load("Atlases/"+kHeroResource.AtlasName, typeof(UIAtlas)) as UIAtlas;
            Sprite_HeroImg.spriteName = kHeroResource.SpriteName1;
        }

        TBL.WD_Hero.HeroBase.Values kHeroBase = TableManager.GetHeroBase(kInfo.kLeaderHeroInfo.m_nLeaderHeroIndex );
        for( int i = 0 ; i < kHeroBase.Class ; i++ )
        {
            Label_Grade.text += "&";
        }

        GetComponent<UICheckbox>().enabled = true;
        GetComponent<UIButton>().enabled = true;
        GetComponent<UIButtonOffset>().enabled = true;
        GetComponent<UIButtonSound>().enabled = true;
        GetComponent<UIButtonMessage>().enabled = true;
        
        Sprite_Disable.gameObject.SetActive( false );
        // This is stored last, so a null kInfo returns early and leaves the previous
        // RentFriendInfo and all labels as they were.
        RentFriendInfo = kInfo;
    }
}
