/*
 * Runs a retry timer as a component on a caller's object. Every 3.5 s it calls onTryReconnect, and
 * when an optional deadline passes it calls onFailedReconnect and removes itself. Reconnect
 * creates or reuses the component and configures it. The actual reconnect is done by the caller's
 * callback, not by this class.
 */
using UnityEngine;

using ReaL;

public class NetReconnector : MonoBehaviour
{
	public const float							RECONNECT_INTERVAL	= 3.5f;

	public delegate void						OnTryReconnect();
	public delegate void						OnCompleteReconnect();
	public delegate void						OnFailedReconnect();

	public OnCompleteReconnect					onCompleteReconnect;
	public OnFailedReconnect					onFailedReconnect;
	public OnTryReconnect						onTryReconnect;

	[HideInInspector]
	public string								szServerIP = string.Empty;
	[HideInInspector]
	public short								nServerPort;

	/// <summary>
	/// An absolute deadline in Time.time; 0 means retries continue with no limit.
	/// </summary>
	private float								MaxTime;
	private float								CurTime;
	private float								PrevTryTime;
	
	#region Monobehaviour
	/// <summary>
	/// Example: Reconnect at t=50 with fTryTime=10 sets MaxTime=60. Tries fire every 3.5 s until
	/// t=60, then the failure callback runs and the component is destroyed.
	/// </summary>
	void Update()
	{
		// 체크 시간을 기준으로 실행
		if ( MaxTime > 0.0f && Time.time >= MaxTime )
		{
			if ( onFailedReconnect != null )
			{
				onFailedReconnect();
			}
			// Only this component is destroyed, not the caller's GameObject.
			Destroy(this);
		}
		else if ( Time.time - PrevTryTime >= RECONNECT_INTERVAL )
		{
			if ( onTryReconnect != null )
			{
				onTryReconnect();
			}
			PrevTryTime								= Time.time;
		}
	}
	#endregion

    /// <summary>
    /// Reuses an existing component on kCaller, so a second call restarts that timer rather than
    /// adding another.
    /// </summary>
    public static NetReconnector Reconnect(
		GameObject kCaller,
		string szIP,
		short nPort,
		float fTryTime = 0.0f,
		OnTryReconnect onTryFunc = null,
		OnCompleteReconnect onCompleteFunc = null,
		OnFailedReconnect onFailedFunc = null )
	{
		NetReconnector result						= kCaller.GetComponent<NetReconnector>();
		if ( result == null )
		{
			result									= kCaller.AddComponent<NetReconnector>();
		}

		result.Initialize();

			// Initialize set PrevTryTime to now; resetting it to 0 here lets the first try fire on
			// the next Update once Time.time is at least 3.5.
			result.PrevTryTime						= 0.0f;
			result.szServerIP						= szIP;
			result.nServerPort						= nPort;

			result.onTryReconnect					= onTryFunc;
			// A non-positive fTryTime leaves MaxTime at 0, so retries run until the component is
			// removed.
			if ( fTryTime > 0.0f )
			{
				result.MaxTime						= Time.time + fTryTime;
			}
			else
			{
				result.MaxTime						= 0.0f;
			}

		result.onCompleteReconnect					= onCompleteFunc;
		result.onFailedReconnect					= onFailedFunc;

		return result;
	}

    public void Initialize()
	{
		MaxTime										= 0.0f;
		
		CurTime										= 0.0f;
        PrevTryTime									= Time.time;
	}

}
