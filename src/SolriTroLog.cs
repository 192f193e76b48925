/*
 * Queues game log entries and sends them to the native layer one at a time from Update, pacing
 * sends with a countdown timer. Only the head of the queue is sent, and it stays queued until
 * OnSendResult reports success, so a failed entry is retried after a longer wait. Nothing is sent
 * while paused, which is the starting state, or while SolriTroConfigSetting disables logging.
 */
global using NFreeLog = SolriTroLog; // the SDK's older name
using LitJson;
using UnityEngine;
using System.Collections.Generic;

public class SolriTroLogData
{
	public string DB;
	public string Table;
	public string Contents;

	public SolriTroLogData()
	{
	}

	public SolriTroLogData(string szDB, string szTable, string szContents)
	{
		this.DB = szDB;
		this.Table = szTable;
		this.Contents = szContents;
	}
}

public class SolriTroLog
{
	public delegate void DelegateSendGameLog(SolriTroResult eResult, string szLogKey);
	
	private static string LOG_DB = "nfreelog.db";

	/// <summary>
	/// Seconds between sends, counted down by Time.deltaTime; after a failure the wait is 1.0 s,
	/// about 60 frames at 60 fps.
	/// </summary>
	private float LOG_SEND_INTERVAL = 0.1f;
	private float LOG_SEND_INTERVAL_AFTER_FAILED = 1.0f;

	private float mLogWriteTime;
	private List<SolriTroLogData> mLogList = new List<SolriTroLogData>();
	/// <summary>
	/// Entry awaiting a native result; while it is set, Update neither counts down nor sends, so at
	/// most one queued send is in flight.
	/// </summary>
	private SolriTroLogData mProcessingLog = null;

	private bool mPause = true;

	public SolriTroLog()
	{

	}

	public static SolriTroLog GetInstance()
	{
		if (SolriTroUnityController.Instance == null) 
			return null;
		
		// Returns null when no controller instance exists, so callers have to check before use.
		return SolriTroUnityController.Instance.mLogInstance;
	}

	private void OnDestroy()
	{
	}

	public static void ClearLogDB()
	{
		string szDbPath = Application.persistentDataPath;
		if(Application.platform == RuntimePlatform.IPhonePlayer) szDbPath = Application.temporaryCachePath;
	}

	public void Create (bool bPauseSendLog)
	{
		mPause = bPauseSendLog;
	}

	public void SetPauseSend(bool bPause)
	{
		this.mPause = bPause;
		if (!this.mPause)
			this.mLogWriteTime = this.LOG_SEND_INTERVAL;
	}

	public void Update() 
	{
		if (!SolriTroConfigSetting.Instance.UseLog) return;
		if (mPause || mLogList.Count == 0) return;

		if (this.mProcessingLog != null) return;

		this.mLogWriteTime -= Time.deltaTime;
		if (this.mLogWriteTime <= 0f) 
		{
			this.mProcessingLog = this.mLogList[0];
			this.SendGameLog(this.mProcessingLog);
		}
	}

	void SendGameLog(SolriTroLogData kData)
	{
		int nHandler = SolriTroUnityController.IncrementHandler ();
		SolriTroUnityController.HANDLER_DIC.Add(nHandler, new DelegateSendGameLog(this.OnSendResult));
		SolriTroUnityController.solritro_send_game_log(nHandler, kData.Contents, kData.DB, kData.Table, kData.Contents);
	}

	void OnSendResult(SolriTroResult eResult, string szKey)
	{
		if (eResult == SolriTroResult.SUCCESS) 
		{
			// Index 0 is the entry just sent, because sends always take the head and AddLog only
			// appends.
			this.mLogList.RemoveAt(0);
			this.mProcessingLog = null;
			this.mLogWriteTime = this.LOG_SEND_INTERVAL;
		} 
		else 
		{
			this.mProcessingLog = null;
			this.mLogWriteTime = this.LOG_SEND_INTERVAL_AFTER_FAILED;
		}
	}

	private void OnImmediateSendResult(SolriTroResult eResult, string szKey)
	{
	}
	
	public void AddLog(SolriTroLogData kData, bool bImmediate = false)
	{
		if (!SolriTroConfigSetting.Instance.UseLog) return;

		// Immediate logs skip the queue, the pause flag and retries; their result goes to a
		// handler with an empty body.
		if (bImmediate) 
		{
			int nHandler = SolriTroUnityController.IncrementHandler ();
			SolriTroUnityController.HANDLER_DIC.Add(nHandler, new DelegateSendGameLog(this.OnImmediateSendResult));
			SolriTroUnityController.solritro_send_game_log(nHandler, kData.Contents, kData.DB, kData.Table, kData.Contents);
		} 
		else 
		{
			this.mLogList.Add(kData);
		}
	}

	public static void LogError(object message)
	{
	}

	public static void LogWarning(object message)
	{
	}

	public static void Log(object message)
	{
	}
}
