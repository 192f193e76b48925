/*
 * Builds the level-up reward popup. SettingView removes any earlier instance, looks up the level's
 * reward mail entry and its item, instantiates the prefab and fills its UserLevelUpControlView.
 * Close hides the view, clears TownMaster's ready flag and destroys the instance. IsOpen is
 * changed only by Open and Close, not by SettingView.
 */
using UnityEngine;

using WD_Define;
using WD_Struct;
using WD_ProtocolBaseStruct;

public class UserLevelUpView : MonoBehaviour
{
    public bool IsOpen = false;
    
    public GameObject Prefab_UserLevelUpView;
    public Transform Transform_UserLevelUpViewParent;
    public UserLevelUpControlView _UserLevelUpControlView;

    public GameObject Obj_UserLevelUpInst;
    

    public void Open()
    {
        this.gameObject.SetActive( true );
        IsOpen = true;
    }

    public void Close()
    {
        this.gameObject.SetActive( false );

        // Tells the popup controller that the level-up view is no longer ready.
        TownMaster.Instance._PopupViewController.IsUserLevelUpViewReady = false;

        IsOpen = false;

        // Destroy is deferred to the end of the frame, so childCount stays constant and the index
        // loop reaches every child.
        for( int i = 0; i < Transform_UserLevelUpViewParent.childCount; i++ )
        {
            Destroy( Transform_UserLevelUpViewParent.GetChild( i ).gameObject );
        }

        if( Obj_UserLevelUpInst != null )
        {
            Destroy( Obj_UserLevelUpInst );
        }
    }

    public void SettingView( short Level )
    {
        if( TownMaster.Instance == null )
            return;

        for( int i = 0; i < Transform_UserLevelUpViewParent.childCount; i++ )
        {
            Destroy( Transform_UserLevelUpViewParent.GetChild( i ).gameObject );
        }

        if( Obj_UserLevelUpInst != null )
        {
            Destroy( Obj_UserLevelUpInst );
        }

        // The level table row gives the mail box index. A missing mail box or item row ends the
        // method with the old popup already removed and nothing new shown.
        int ContentsIndex = TableManager.GetUserLevel( Level ).Reward_MailBoxIndex;
        TBL.WD_MailBox.MainMailBox.Values MailBoxResource = TableManager.GetMailBox( ContentsIndex );

        if( MailBoxResource == null )
        {
            return;
        }

        TBL.WD_Item.ItemInfo.Values ItemValues = TableManager.GetItemBase( MailBoxResource.ItemIndex );

        if( ItemValues == null )
        {
            return;
        }

        Obj_UserLevelUpInst = Instantiate( Prefab_UserLevelUpView, new Vector3( 0, 0, 0 ), Quaternion.identity ) as GameObject;
        _UserLevelUpControlView = Obj_UserLevelUpInst.GetComponent<UserLevelUpControlView>();

        if( _UserLevelUpControlView == null )
        {
            return;
        }

        TownMaster.Instance.SetSpriteImage( ref _UserLevelUpControlView.Spr_LevelUpReward_ItemImg, ItemValues.SpriteName, ItemValues.AtlasName );

        // Shows the step from Level - 1 to Level, for example 7 to 8 when Level is 8.
        _UserLevelUpControlView.Label_LevelUpReward_NowLevel.text = ( Level - 1 ).ToString();
        _UserLevelUpControlView.Label_LevelUpReward_NextLevel.text = Level.ToString();

        // The close button sends its message to TownMaster's object rather than to this view.
        _UserLevelUpControlView.Msg_CloseBtn.target = TownMaster.Instance.Obj_This;

        // GiftCategory is text parsed by enum member name; Enum.Parse throws on text that names no
        // member.
        WD_Define.GIFT_CATEGORY _GIFT_CATEGORY = ( WD_Define.GIFT_CATEGORY )System.Enum.Parse( typeof( WD_Define.GIFT_CATEGORY ), MailBoxResource.GiftCategory );
        // Currency categories show the matching formatted amount field, and any other category
        // shows the raw Count.
        switch( _GIFT_CATEGORY )
        {
            case GIFT_CATEGORY.GC_CASHPOINT:
                _UserLevelUpControlView.Label_LevelUpReward_ItemCount.text = TownMaster.Instance.NumberFormatConverter( MailBoxResource.Cash );
                break;
            case GIFT_CATEGORY.GC_GOLD:
                _UserLevelUpControlView.Label_LevelUpReward_ItemCount.text = TownMaster.Instance.NumberFormatConverter( MailBoxResource.Gold );
                break;
            case GIFT_CATEGORY.GC_MANASTONE:
                _UserLevelUpControlView.Label_LevelUpReward_ItemCount.text = TownMaster.Instance.NumberFormatConverter( MailBoxResource.Manastone );
                break;
            case GIFT_CATEGORY.GC_SOUL:
                _UserLevelUpControlView.Label_LevelUpReward_ItemCount.text = TownMaster.Instance.NumberFormatConverter( MailBoxResource.Soul );
                break;
            default:
                _UserLevelUpControlView.Label_LevelUpReward_ItemCount.text = MailBoxResource.Count.ToString();
                break;

        }

        // The instance is created at world origin, then reparented. Local position and scale are
        // set afterwards so it sits at the parent's origin, pushed to z -100, at unit scale.
        Obj_UserLevelUpInst.transform.parent = Transform_UserLevelUpViewParent;
        Obj_UserLevelUpInst.transform.localPosition = new Vector3( 0, 0, -100 );
        Obj_UserLevelUpInst.transform.localScale = new Vector3( 1f, 1f, 1f );
    }
}
