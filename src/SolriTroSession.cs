/*
 * Manages the player session and channel connections through native calls, with a singleton
 * created lazily by CreateSession. GetInstance returns null until CreateSession has run.
 * CreateSession tells native code the controller GameObject's name only once. Async operations
 * register optional callbacks in HANDLER_DIC under a fresh handler id and pass that id, or 0, to
 * native code. The getters return native strings directly, and channel enums are passed as ints.
 */
global using NFreeSession = SolriTroSession; // the SDK's older name
using UnityEngine;
using System.Collections.Generic;
using System;

public class SolriTroSession
{
	private static SolriTroSession mInstance = null;

	public delegate void DelegateLoginSession(SolriTroResult result, List<SolriTroChannelInfo> ChannelList);
	public delegate void DelegateConnectChannel(SolriTroResult result, List<SolriTroChannelOption> ChannelOptionList);
	public delegate void DelegateSelectChannelOption(SolriTroResult result, SolriTroChannelOption kChannelOption);
	public delegate void DelegateDisconnectChannel(SolriTroResult result, SolriTroChannelOption kChannelOption);

	public SolriTroSession()
	{

	}

	public static SolriTroSession GetInstance()
	{
		return mInstance;
	}

	public static void CreateSession()
	{
		SolriTroLog.Log("[SolriTroSession] CreateSession");

		if (mInstance == null)
		{
			// Reading Controller finds or creates the controller object, so a name exists even in
			// a fresh scene; the native call happens before the instance is stored.
			SolriTroUnityController.solritro_session_createSession(SolriTroUnity.Instance.Controller.name);
			mInstance = new SolriTroSession();
		}
	}

	/// <summary>
	/// The static instance stays in place, so calling CreateSession afterwards does not call native
	/// createSession again.
	/// </summary>
	public void ResetSession()
	{
		SolriTroLog.Log("[SolriTroSession] ResetSession");
		SolriTroUnityController.solritro_session_resetSession();
	}

	public void LoginSession(DelegateLoginSession callback)
	{
		int nHandler = 0;
		if (callback != null)
		{
			nHandler = SolriTroUnityController.IncrementHandler();
			SolriTroUnityController.HANDLER_DIC.Add(nHandler, callback);
		}

		SolriTroLog.Log("[SolriTroSession] LoginSession : " + nHandler);
		SolriTroUnityController.solritro_session_loginSession(nHandler);
	}

	public string GetPlayerID()
	{
		SolriTroLog.Log("[SolriTroSession] GetPlayerID");
		return SolriTroUnityController.solritro_session_getPlayerID();
	}

	public string GetGameToken()
	{
		SolriTroLog.Log("[SolriTroSession] GetGameToken");
		return SolriTroUnityController.solritro_session_getGameToken();
	}

	/// <summary>
	/// SolriTroGooglePlus treats a null or empty result as not being connected to that channel.
	/// </summary>
	public string GetChannelID(SolriTroChannel eChannel)
	{
		SolriTroLog.Log("[SolriTroSession] GetChannelID");
		return SolriTroUnityController.solritro_session_getChannelID((int)eChannel);
	}

	public void ConnectChannel(SolriTroChannel eChannel, DelegateConnectChannel callback)
	{
		int nHandler = 0;
		if (callback != null)
		{
			nHandler = SolriTroUnityController.IncrementHandler();
			SolriTroUnityController.HANDLER_DIC.Add(nHandler, callback);
		}

		SolriTroLog.Log("[SolriTroSession] ConnectChannel : " + nHandler);
		SolriTroUnityController.solritro_channel_connectChannel(nHandler, (int)eChannel);
	}

	public void SelectChannelOption(SolriTroChannelOption kOption, DelegateSelectChannelOption callback)
	{
		int nHandler = 0;
		if (callback != null)
		{
			nHandler = SolriTroUnityController.IncrementHandler();
			SolriTroUnityController.HANDLER_DIC.Add(nHandler, callback);
		}

		SolriTroLog.Log("[SolriTroSession] SelectChannelOption : " + nHandler);
		// The option is flattened into its channel and type as ints plus its channel and player
		// ids; no field is checked for null here.
		SolriTroUnityController.solritro_channel_selectChannel(nHandler,
		                                                 (int)kOption.Channel,
		                                                 (int)kOption.Type,
		                                                 kOption.ChannelID,
		                                                 kOption.PlayerID);
	}

	public void DisconnectChannel(SolriTroChannel kChannel, DelegateDisconnectChannel callback)
	{
		int nHandler = 0;
		if (callback != null)
		{
			nHandler = SolriTroUnityController.IncrementHandler();
			SolriTroUnityController.HANDLER_DIC.Add(nHandler, callback);
		}

		SolriTroLog.Log("[SolriTroSession] DisconnectChannel : " + nHandler);
		SolriTroUnityController.solritro_channel_disconnectChannel(nHandler, (int)kChannel);
	}
}
