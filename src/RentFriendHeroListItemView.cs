/*
 * Renders one selectable row in a hero rental list and keeps the player's chosen rental hero in
 * UserDataManager. Either SettingData overload fills the hero labels and sprite from the hero
 * tables, stores a FriendInfo, ties the checkbox to a radio group under kParent, may record the
 * row as the current selection, and then picks one of three display states. SetUsed and SetLimited
 * gray the row and hide its checkbox, remembering the original background in mBGColor so SetNotUse
 * can restore it. OnClickSelectFriendHero toggles the shared selection by reference.
 */
using System;
using UnityEngine;
using TBL;
using WD_Struct;
using WD;
using TORROVIK.WDNetwork.ServerConfig;

public class RentFriendHeroListItemView : MonoBehaviour
{
    /// <summary>
    /// Hero_Class, Hero_Level and Hero_Name are copied from the tables by SettingData only when the
    /// hero row exists; otherwise they keep their earlier values.
    /// </summary>
    public short Hero_Class = 0;


    public short Hero_Level = 0;


    public string Hero_Name;

    [HideInInspector][NonSerialized]
    public FriendInfo RentFriendInfo;

    [HideInInspector][NonSerialized]
    public bool IsUsed = false;

    public UISprite Spr_UserFace; //사용안함

    public UILabel Label_UserNick;

    public UILabel Label_HeroPrefix;

    public UILabel Label_HeroName;

    public UISprite Spr_HeroImage;

    public UILabel Label_HeroLevel;
    
    public UILabel Label_HeroGrade;

    public UILabel Label_HeroClass;

    public UICheckbox CheckBox_Selected;

    public UISprite Spr_BG;

    public GameObject Obj_UsedButton;

    public GameObject Obj_LimitButton;

    /// <summary>
    /// Null until the first gray-out, which records the background colour; later gray-outs leave it
    /// alone, so a restore never brings back gray.
    /// </summary>
    private Color? mBGColor = null;

    /// <summary>
    /// Renames the GameObject from the hero's grade, e.g. grade 3 gives "HERO_ITEM_3"; does nothing
    /// before SettingData has run. ChangeNameToLevel does the same with the level.
    /// </summary>
    public void ChangeNameToGrade()
    {
        if(RentFriendInfo == null)
        {
            return;
        }
        string name = "HERO_ITEM_";
        name += RentFriendInfo.kLeaderHeroInfo.m_nLeaderHeroGrade.ToString();
        this.transform.name = name;
    }
    public void ChangeNameToLevel()
    {
        if (RentFriendInfo == null)
        {
            return;
        }
        string name = "HERO_ITEM_";
        name += RentFriendInfo.kLeaderHeroInfo.m_nLeaderHeroLevel.ToString();
        this.transform.name = name;
    }

    public void SettingData(int NameEtcStringIndex, int HeroIndex, int HeroLevel, int HeroGrade, bool bSelected, Transform kParent, byte Count)
    {
        // The nick label always uses this fixed entry; NameEtcStringIndex only goes into the
        // FriendInfo built below.
        Label_UserNick.text = TableManager.GetETCString(350001826); //"내 꼬꼬마";   용병으로 쓰이기때문에 고정으로 기입, 필요하면 페이스와 함께 파라미터로 넘기면 됨

        TBL.WD_Hero.HeroBase.Values kHeroBase = TableManager.GetHeroBase(HeroIndex);

        // With no table row the labels and image keep their previous content, but the FriendInfo
        // and the state below are still set.
        if (kHeroBase != null)
        {
            Hero_Class = TableManager.GetHeroBase(HeroIndex).Class;

            Hero_Level = (short)HeroLevel;

            Hero_Name = TableManager.GetHeroName(kHeroBase.HeroIndex);

            Label_HeroPrefix.text = TableManager.GetHeroTypeName(kHeroBase.HeroIndex);

            Label_HeroName.text = "[" + TableManager.GetHeroName(kHeroBase.HeroIndex) + "]";

            Label_HeroLevel.text = HeroLevel.ToString();

            Label_HeroClass.text = TownMaster.Instance.ChangeGradeToStarNoBlank(kHeroBase.Class, kHeroBase.MaxClass);

            if (HeroGrade == 0)
            {
                Label_HeroGrade.text = string.Empty;
            }
            else
            {
                Label_HeroGrade.text = "+" + HeroGrade.ToString();
            }

            //Image set
            TBL.WD_Hero.HeroResource.Values kResource = TableManager.GetHeroResource(HeroIndex);

            if (kResource != null)
            {
                // The atlas path is "Atlases/" plus the table's atlas name; the as cast gives null
                // if the loaded asset is not a UIAtlas.
                Spr_HeroImage.atlas = BundleResources.Load("Atlases/" + kResource.AtlasName, typeof(UIAtlas)) as UIAtlas;
                Spr_HeroImage.spriteName = kResource.SpriteName1;
            }
        }

        // A new FriendInfo is built on every call, with level 1 and identity 0; the byte casts
        // wrap, so a hero level of 300 is stored as 44.
        FriendInfo info = new FriendInfo();
        info.kLeaderHeroInfo.m_nLeaderHeroIndex = HeroIndex;
        info.kLeaderHeroInfo.m_nLeaderHeroLevel = (byte)HeroLevel;
        info.kLeaderHeroInfo.m_nLeaderHeroGrade = (byte)HeroGrade;
        info.m_UserNick = TableManager.GetETCString(NameEtcStringIndex); //"내꼬꼬마";   용병으로 쓰이기때문에 고정으로 기입, 필요하면 페이스와 함께 파라미터로 넘기면 됨
        info.m_nLevel = 1;
        info.m_nIdentity = 0;

        RentFriendInfo = info;

        // Sharing kParent as radioButtonRoot makes the rows under it act as one NGUI radio group.
        CheckBox_Selected.radioButtonRoot = kParent;

        if (bSelected)
        {
            CheckBox_Selected.Set(true);

            // Count picks the rent slot flag: e.g. Count 1 with m_byHeroRent_2 equal to 1 leaves
            // the current selection unchanged; a Count above 2 is never blocked here.
            bool bDontSetRentHero = false;
            if (Count == 0 && UserDataManager.Instance.MyCommunityInfo.m_byHeroRent_1 == 1)
            {
                bDontSetRentHero = true;
            }
            else if (Count == 1 && UserDataManager.Instance.MyCommunityInfo.m_byHeroRent_2 == 1)
            {
                bDontSetRentHero = true;
            }
            else if (Count == 2 && UserDataManager.Instance.MyCommunityInfo.m_byHeroRent_3 == 1)
            {
                bDontSetRentHero = true;
            }

            if (bDontSetRentHero == false)
            {
                UserDataManager.Instance.RentHeroFriendInfo = RentFriendInfo;
            }
        }
        else
        {
            CheckBox_Selected.Set(false);
        }

        // State order: a used slot wins, then three or more rented heroes make the row limited,
        // otherwise it is usable; a used slot also marks the FriendInfo as rented.
        if (Count == 0 && UserDataManager.Instance.MyCommunityInfo.m_byHeroRent_1 == 1)
        {
            RentFriendInfo.m_bHeroRent = 1;
            SetUsed();
        }
        else if (Count == 1 && UserDataManager.Instance.MyCommunityInfo.m_byHeroRent_2 == 1)
        {
            RentFriendInfo.m_bHeroRent = 1;
            SetUsed();
        }
        else if (Count == 2 && UserDataManager.Instance.MyCommunityInfo.m_byHeroRent_3 == 1)
        {
            RentFriendInfo.m_bHeroRent = 1;
            SetUsed();
        }
        else if (UserDataManager.Instance.MyCommunityInfo.m_nRentFriendHeroCount >= 3)
        {
            SetLimited();
        }
        else
        {
            SetNotUse();
        }
    }

    /// <summary>
    /// bRentable defaults to true; false shows the row as used and keeps it from becoming the
    /// selection.
    /// </summary>
    public void SettingData(FriendInfo kInfo,bool bSelected, Transform kParent, bool bRentable = true)
    {
        Label_UserNick.text = kInfo.m_UserNick;

        TBL.WD_Hero.HeroBase.Values kHeroBase = TableManager.GetHeroBase(kInfo.kLeaderHeroInfo.m_nLeaderHeroIndex);

        if (kHeroBase != null)
        {
            Hero_Class = TableManager.GetHeroBase(kInfo.kLeaderHeroInfo.m_nLeaderHeroIndex).Class;

            Hero_Level = kInfo.kLeaderHeroInfo.m_nLeaderHeroLevel;

            Hero_Name = TableManager.GetHeroName(kHeroBase.HeroIndex);

            Label_HeroPrefix.text = TableManager.GetHeroTypeName(kHeroBase.HeroIndex);

            Label_HeroName.text = "[" + TableManager.GetHeroName(kHeroBase.HeroIndex) + "]";

            Label_HeroLevel.text = kInfo.kLeaderHeroInfo.m_nLeaderHeroLevel.ToString();

            Label_HeroClass.text = TownMaster.Instance.ChangeGradeToStarNoBlank(kHeroBase.Class, kHeroBase.MaxClass);

            if (kInfo.kLeaderHeroInfo.m_nLeaderHeroGrade == 0)
            {
                Label_HeroGrade.text = string.Empty;
            }
            else
            {
                Label_HeroGrade.text = "+" + kInfo.kLeaderHeroInfo.m_nLeaderHeroGrade.ToString();
            }

            //Image set
            TBL.WD_Hero.HeroResource.Values kResource = TableManager.GetHeroResource(kInfo.kLeaderHeroInfo.m_nLeaderHeroIndex);

            if (kResource != null)
            {
                Spr_HeroImage.atlas = BundleResources.Load("Atlases/" + kResource.AtlasName, typeof(UIAtlas)) as UIAtlas;
                Spr_HeroImage.spriteName = kResource.SpriteName1;
            }
        }


           

        // The caller's FriendInfo is stored by reference, so the m_bHeroRent writes below change
        // the caller's object.
        RentFriendInfo = kInfo;

        CheckBox_Selected.radioButtonRoot = kParent;

        if (bSelected)
        {
            CheckBox_Selected.Set(true);

            if (bRentable)
            {
                UserDataManager.Instance.RentHeroFriendInfo = RentFriendInfo;
            }
        }
        else
        {
            CheckBox_Selected.Set(false);
        }


        if (bRentable)
        {
            RentFriendInfo.m_bHeroRent = 0;
            SetNotUse();
        }
        else
        {
            RentFriendInfo.m_bHeroRent = 1;
            SetUsed();
        }

        // Checked after the rentable choice and overrides it: with a rent count of 3, even a
        // rentable row ends up limited, with its used button hidden.
        if (UserDataManager.Instance.MyCommunityInfo.m_nRentFriendHeroCount >= 3)
        {
            SetLimited();
        }
    }

    /// <summary>
    /// Compares by reference: clicking the row that is already selected clears the selection and
    /// unticks the box, and any other row becomes the selection.
    /// </summary>
    public void OnClickSelectFriendHero(GameObject kObject)
    {
        if(UserDataManager.Instance.RentHeroFriendInfo == RentFriendInfo)
        {
            UserDataManager.Instance.RentHeroFriendInfo = null;
            CheckBox_Selected.Set(false);
        }
        else
        {
            UserDataManager.Instance.RentHeroFriendInfo = RentFriendInfo;
        }
    }

    /// <summary>
    /// SetUsed and SetLimited hide the checkbox and gray the row, and SetNotUse shows it again
    /// and restores the row colour.
    /// </summary>
    public void SetUsed()
    {
        IsUsed = true;

        CheckBox_Selected.gameObject.SetActive(false);
        Obj_LimitButton.SetActive(false);

        if (Spr_BG != null)
        {
            // Only the first gray-out saves the colour, so a SetUsed after SetLimited still keeps
            // the original.
            if (mBGColor == null) mBGColor = Spr_BG.color;
            Spr_BG.color = Color.gray;
        }

        // These label colours are not restored by SetNotUse.
        Label_UserNick.color = Color.white;
        Label_HeroPrefix.color =Color.white;
        Label_HeroName.color = Color.white;

        Obj_UsedButton.SetActive(true);
    }

    public void SetLimited()
    {
        IsUsed = true;

        CheckBox_Selected.gameObject.SetActive(false);

        if (Spr_BG != null)
        {
            if (mBGColor == null) mBGColor = Spr_BG.color;
            Spr_BG.color = Color.gray;
        }

        Label_UserNick.color = Color.white;
        Label_HeroPrefix.color = Color.white;
        Label_HeroName.color = Color.white;

        // Unlike SetUsed, this shows the limit object instead of the used one.
        Obj_UsedButton.SetActive(false);
        Obj_LimitButton.SetActive(true);   
    }

    public void SetNotUse()
    {
        IsUsed = false;
        CheckBox_Selected.gameObject.SetActive(true);
        // If the row was never grayed, no colour is saved and the background is left as it is.
        if (Spr_BG != null && mBGColor.HasValue)
        {
            Spr_BG.color = mBGColor.Value;
        }
        Obj_UsedButton.SetActive(false);
        Obj_LimitButton.SetActive(false);
    }

    public void RentLimitWarning()
    {
        if(TownMaster.Instance != null)
        {
            // Nothing is shown when no TownMaster instance exists; the text comes from the ETC
            // string table.
            TownMaster.Instance.OnWarnningMessage(TableManager.GetETCString(350002925));
        }
    }
}
