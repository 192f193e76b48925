/*
 * Shows one social-network friend in a list. SettingFacebookFriendInfo caches the friend's ids,
 * name and image URLs, then writes the name label and starts a coroutine that downloads the
 * thumbnail into a UITexture. The cached player id is read back through GetPlayerID.
 */
using TORROVIK.WDNetwork.RecvStruct;
using TORROVIK.WDNetwork.SendStruct;
using System.Collections;
using System.Collections.Generic;
using TBL;
using TORROVIK.WDNetwork.Manager;
using WD;
using TORROVIK.WDNetwork.ServerConfig;
using UnityEngine;

public class MyFacebookListItemView : MonoBehaviour
{

  

    private string _playerID;         // player id
    private string _facebookID;         // facebook id.
    private string _name;          // name
    private string _imageURL;        // image URL
    private string _thumbnailImageURL;        // thumbnail image URL.

    public UILabel nameLabel;           //  이름 라벨
    private Texture2D  thumbnailImage;         // thumbnail Image
    public UITexture thumbnailUITexture;   // thumbnail Image용 텍스쳐.

    // Visit Town
    public GameObject VisitTownBtn;
    public UIButtonMessage VisitTownButtonMessage;

    // Send Soul
    public GameObject SendSoulBtn;
    public UIButtonMessage SendSoulButtonMessage;

    // 이미 보낸 영혼.
    public GameObject AlreadySendSoulBtn;

    bool _isSendSoul = false;

	void Start () {
	    
	}
	
	void Update () {
	
	}


    /// <summary>
    /// FriendItems. 친추이미 나간상태.
    /// </summary>
    public void SettingFacebookFriendInfo(string playerID, string facebookID, string name, string imageURL, string thumbnailImageURL, bool bSendSoul = true)
    {
        // Values are stored first because the helpers below read these fields, not the parameters.
        _playerID = playerID;
        _facebookID = facebookID;
        _name = name;
        _imageURL = imageURL;
        _thumbnailImageURL = thumbnailImageURL;
        _isSendSoul = bSendSoul;

        SetFriendName();

        SetThumbnailImage();

        SetSendSoulBtn();                  // 소울전송하기 버튼

       
    }


    /// <summary>
    /// 이름 설정.
    /// </summary>
    private void SetFriendName()
    {
        nameLabel.text = _name;
    }


    /// <summary>
    /// 썸네일.
    /// </summary>
    private void SetThumbnailImage()
    {
        // StartCoroutine needs this GameObject to be active; the image arrives frames later, so
        // the texture stays as it was until then.
        StartCoroutine(coDownloadImage(_thumbnailImageURL));
    }
    private IEnumerator coDownloadImage(string imageUrl)
    {
        WWW www = new WWW(imageUrl);
        yield return www;

        // The texture is sized from the downloaded image and uses RGB24 without mipmaps, so any
        // alpha channel is dropped when the pixels are copied in.
        thumbnailImage = new Texture2D (www.texture.width, www.texture.height, TextureFormat.RGB24, false);
        www.LoadImageIntoTexture(thumbnailImage);
        www.Dispose();
        www = null;

        thumbnailUITexture.mainTexture = thumbnailImage;
    }


    // 소울 전송버튼.
    private void SetSendSoulBtn()
    {
        
    }

    // 소울 보내기 버튼
    public void SetSendSoul(bool bSend)
    {

    }


    public string GetPlayerID()
    {
        // Returns null until SettingFacebookFriendInfo has run.
        return _playerID;
    }
}
