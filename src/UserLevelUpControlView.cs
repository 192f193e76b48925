/*
 * Positions the level-up popup's close button and decides whether a Facebook share button appears.
 * When shown, the share button calls LevelUpToFacebookFunction by name through its
 * UIButtonMessage.
 */
using UnityEngine;

using TBL;

using WD_Struct;
using WD_ProtocolBaseStruct;

using calvovan;
using WD_Define;

public class UserLevelUpControlView : MonoBehaviour
{
    public GameObject Obj_CloseBtn;
    public UIButtonMessage Msg_CloseBtn;

    public UILabel Label_LevelUpReward_NowLevel;
    public UILabel Label_LevelUpReward_NextLevel;
    public UISprite Spr_LevelUpReward_ItemImg;
    public UILabel Label_LevelUpReward_ItemCount;

    public GameObject Obj_FacebookBtn;
    public UIImageButton ImgBtn_Facebook;
    public UIButtonMessage Msg_FacebookBtn;
    public UISprite Spr_FackbookImage;

    public void CheckButtons()
    {
        // The close button is always shown; only its x position changes with the share button.
        Obj_CloseBtn.SetActive( true );

        // 페이스북 버튼은 2단위 레벨업 상황에서만 표현된다.
        if( SolriTroSDKManager.Instance.IsEnableNFreeSession() && SolriTroSDKManager.Instance.Conf.facebookpost_yn )
        {
            if( SolriTroSDKManager.Instance.IsConnectFaceBook() )
            {
                // The share button appears only on even levels. Level 12 shows it and moves the
                // close button to x=129 beside it, while level 13 hides it and centres the close
                // button at x=0.
                int Check = UserDataManager.Instance.GetLevel() % 2;

                if( Check == 0 )
                {
                    Obj_FacebookBtn.SetActive( true );
                    Msg_FacebookBtn.target = this.gameObject;
                    // Name-based target: renaming LevelUpToFacebookFunction breaks the share
                    // button.
                    Msg_FacebookBtn.functionName = "LevelUpToFacebookFunction";

                    Obj_CloseBtn.transform.localPosition = new Vector3( 129, -100, -140 );
                }
                else
                {
                    Obj_FacebookBtn.SetActive( false );
                    Obj_CloseBtn.transform.localPosition = new Vector3( 0, -100, -140 );
                }
            }
            else
            {
                Obj_FacebookBtn.SetActive( false );
                Obj_CloseBtn.transform.localPosition = new Vector3( 0, -100, -140 );
            }
        }
        else
        {
            Obj_FacebookBtn.SetActive( false );
            Obj_CloseBtn.transform.localPosition = new Vector3( 0, -100, -140 );
        }
    }

    public void LevelUpToFacebookFunction()
    {
        SolriTroSDKManager.Instance.PostStatusUpdateToFacebook( FacebookUpdate.LevelUp );
    }
}
