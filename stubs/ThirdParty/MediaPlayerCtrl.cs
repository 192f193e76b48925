// Stands in for the Easy Movie Texture video player (MediaPlayerCtrl). There is no video device: a
// played video ends on the next frame and raises OnEnd. Like the plugin, a player starts the movie
// its scene names (m_strFileName) when it starts.
using UnityEngine;

public class MediaPlayerCtrl : MonoBehaviour
{
	public enum MEDIAPLAYER_STATE
	{
		NOT_READY,
		READY,
		END,
		PLAYING,
		PAUSED,
		STOPPED,
		ERROR,
	}

	public enum MEDIAPLAYER_ERROR
	{
		MEDIA_ERROR_NOT_VALID_FOR_PROGRESSIVE_PLAYBACK = 200,
		MEDIA_ERROR_IO = -1004,
		MEDIA_ERROR_MALFORMED = -1007,
		MEDIA_ERROR_TIMED_OUT = -110,
		MEDIA_ERROR_UNSUPPORTED = -1010,
		MEDIA_ERROR_SERVER_DIED = 100,
		MEDIA_ERROR_UNKNOWN = 1,
	}

	public delegate void VideoEnd();
	public delegate void VideoError(MEDIAPLAYER_ERROR errorCode, MEDIAPLAYER_ERROR errorCodeExtra);

	public string m_strFileName;
	public VideoEnd OnEnd;
	public VideoError OnVideoError;

	MEDIAPLAYER_STATE mState = MEDIAPLAYER_STATE.NOT_READY;

	public void Load(string strFileName)
	{
		m_strFileName = strFileName;
		mState = MEDIAPLAYER_STATE.READY;
	}

	public void Play()
	{
		mState = MEDIAPLAYER_STATE.PLAYING;
	}

	public void Stop()
	{
		mState = MEDIAPLAYER_STATE.STOPPED;
	}

	public void SeekTo(int iSeek)
	{
	}

	public void SetSeekBarValue(float fValue)
	{
	}

	/// Milliseconds played: always 0.
	public int GetSeekPosition()
	{
		return 0;
	}

	public MEDIAPLAYER_STATE GetCurrentState()
	{
		return mState;
	}

	void Start()
	{
		if (mState == MEDIAPLAYER_STATE.NOT_READY && !string.IsNullOrEmpty(m_strFileName)) Play();
	}

	void Update()
	{
		if (mState != MEDIAPLAYER_STATE.PLAYING) return;
		mState = MEDIAPLAYER_STATE.END;
		if (OnEnd != null) OnEnd();
	}
}
