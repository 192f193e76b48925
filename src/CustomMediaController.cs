/*
 * Plays a video with background and effect volumes at zero and captions shown, then returns to the
 * game. Awake rewrites the player's file name into a platform-specific file URL and sets up the
 * skip label. Enable hides both cameras, mutes sound, resets captions and starts playback from
 * zero. The end of the video, a player error and Skip all go through OnEnd. OnEnd loads the Town
 * level when running in VideoScene and otherwise calls Disable, which restores volumes, cameras
 * and captions.
 */
using UnityEngine;

using ReaL;

public class CustomMediaController : MonoBehaviour 
{
    public CaptionController ctrlCaption;
    
    public MediaPlayerCtrl mSourceMedia;
    public GameObject TownCam;
    public GameObject UICam;
    public UILabel Label_Skip;

    void Awake()
    {
        GlobalData.Instance.IsVideoScene = true;

        string fileName = mSourceMedia.m_strFileName;
        string path = string.Empty;

        if (Application.platform == RuntimePlatform.Android)
        {
            path = "file://" + Application.persistentDataPath + "/BundleResources/";
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            path = "file://" + Application.temporaryCachePath + "/BundleResources/";
        }
        else
        {
            path = "file://" + Application.dataPath + "/Movie/";
        }

        mSourceMedia.m_strFileName = path + fileName;


        //스킵
        if (Application.loadedLevelName == "VideoScene")
        {
            // A stored IntroSkip of 0 hides the skip label and disables its collider so it cannot
            // be clicked; any other value shows "SKIP >>".
            if (PlayerPrefs.GetInt("m_PlayerPrefs_IntroSkip") == 0)
            {
                Label_Skip.GetComponent<BoxCollider>().enabled = false;
                Label_Skip.text = null;
            }
            else
            {
                Label_Skip.GetComponent<BoxCollider>().enabled = true;
                Label_Skip.text = "SKIP >>";
            }
        }
    }
	void Start () 
	{
        mSourceMedia.OnEnd += OnEnd;
        mSourceMedia.OnVideoError += OnError;
	}
    public void Enable()
    {
        GlobalData.Instance.m_PlayerPrefs_BackgroundSound = 0;

        if (TownCam != null)
        {
            TownCam.SetActive(false);
        }
        if (UICam != null)
        {
            UICam.SetActive(false);
        }
        //스킵

        if (PlayerPrefs.GetInt("m_PlayerPrefs_IntroSkip") == 0)
        {
            Label_Skip.GetComponent<BoxCollider>().enabled = false;
            Label_Skip.text = null;
            
        }
        else
        {
            Label_Skip.GetComponent<BoxCollider>().enabled = true;
            Label_Skip.text = "SKIP >>";
        }

        SoundEffectModule.BGVolumeSet(0);
        SoundEffectModule.EffectVolumeSet(0);

        // Captions are rebuilt before seeking to 0, so the caption cursor and playback both start
        // at the beginning.
        ctrlCaption.Init();
        mSourceMedia.SeekTo(0);
        mSourceMedia.Play();
        gameObject.SetActive(true);

       

    }
    public void Disable()
    {
        GlobalData.Instance.IsVideoScene = false;

        SoundEffectModule.BGVolumeSet(GlobalData.Instance.m_PlayerPrefs_BackgroundSoundVolume);
        SoundEffectModule.EffectVolumeSet(GlobalData.Instance.m_PlayerPrefs_EffectSoundVolume);

        // Init resets the caption cursor. Both labels are cleared here because Update only ever
        // writes the first one.
        ctrlCaption.Init();
        ctrlCaption.Label_Captions[0].text = null;
        ctrlCaption.Label_Captions[1].text = null;
        mSourceMedia.SetSeekBarValue(0);
        mSourceMedia.Stop();
        gameObject.SetActive(false);

        if (TownCam != null)
        {
            TownCam.SetActive(true);
        }
        if (UICam != null)
        {
            UICam.SetActive(true);
        }

        if(Application.loadedLevelName == "VideoScene")
            LevelLoadManager.LoadLevel("Town");
    }

    /// <summary>
    /// Joins the name and extension, e.g. "intro" and "mp4" give "intro.mp4". The platform prefix
    /// that Awake adds is not applied here.
    /// </summary>
    public void VideoLoad(string fileName,string extention )
    {
        mSourceMedia.Load(fileName + "." + extention);
    }

    public void Skip()
    {
        OnEnd();
    }

    /// <summary>
    /// Sets IntroSkip to 1 in GlobalData and saves PlayerPrefs before leaving. In VideoScene the
    /// Town level is loaded and Disable is not called.
    /// </summary>
    void OnEnd()
    {
        GlobalData.Instance.IsVideoScene = false;
        GlobalData.Instance.m_PlayerPrefs_IntroSkip = 1;

        PlayerPrefs.Save();

        if (Application.loadedLevelName == "VideoScene")
        {
            LevelLoadManager.LoadLevel("Town");            
        }
        else
        {
            Disable();
        }
    }
    void OnError(MediaPlayerCtrl.MEDIAPLAYER_ERROR errorCode, MediaPlayerCtrl.MEDIAPLAYER_ERROR errorCodeExtra)
    {
        OnEnd();
    }
   
}
