/*
 * Static entry points for local and remote push notifications; each logs through NFreeLog and
 * forwards to a SolriTroUnityController call. The local notification calls return the controller's
 * result directly. The other calls take an optional callback, which is stored in
 * NFreeUnityController.HANDLER_DIC under a fresh id from IncrementHandler, and that id is passed
 * along with the request.
 */
global using SolriTroPush = NFreePush; // the SDK's newer name
using UnityEngine;
public class NFreePush
{	
	/// <summary>
	/// Arguments are forwarded unchanged; the returned int is whatever the controller call reports.
	/// </summary>
	public static int SetLocalNotification(int nSecond, int nNotificationID, string szTitle, string szMsg, string szSnd, bool bVibrate)
	{
		NFreeLog.Log("[NFreePush] SetLocalNotification");
		return SolriTroUnityController.solritro_setLocalNotification(nSecond, nNotificationID, szTitle, szMsg, szSnd, bVibrate);
	} 

	public static bool CancelLocalNotification(int nPushID)
	{
		NFreeLog.Log("[NFreePush] CancelLocalNotification");
		return SolriTroUnityController.solritro_cancelLocalNotification(nPushID);
	}
	
	public delegate void DelegateSendPushNotification(NFreeResult eResult);
	public static void SendPushNotification(string szPlayerID, string szTitle, string szMsg, string szSound, bool bVibrate, DelegateSendPushNotification callback)
	{
		// 0 means "no callback". Only a non-null callback gets an id and a HANDLER_DIC entry, so a
		// request sent with 0 has nothing registered for it.
		int hash = 0;
		if(callback != null)
		{
			hash = NFreeUnityController.IncrementHandler();
            NFreeUnityController.HANDLER_DIC.Add(hash, callback);
		}

		NFreeLog.Log("[NFreeSession] SendPushNotification : " + hash);
        SolriTroUnityController.solritro_sendPushNotification(hash, szPlayerID, 1, szTitle, szMsg, szSound, bVibrate);
	}

    public delegate void DeleteUsePushNotification(NFreeResult eResult);
    /// <summary>
    /// Same pattern as SendPushNotification: an id only when a callback is given, otherwise 0.
    /// </summary>
    public static void SetUsePushNotification(bool bUse, DeleteUsePushNotification callback)
    {
        int hash = 0;
        if (callback != null)
        {
            hash = NFreeUnityController.IncrementHandler();
            NFreeUnityController.HANDLER_DIC.Add(hash, callback);
        }

        NFreeLog.Log("[NFreeSession] SetUsePushNotification : " + hash);
        SolriTroUnityController.solritro_setUsePushNotification(hash, bUse);
    }

    public delegate void DeleteGetUsePushNotification(NFreeResult eResult, bool bUse);
    public static void GetUsePushNotification(bool bUse, DeleteGetUsePushNotification callback)
    {
        int hash = 0;
        if (callback != null)
        {
            hash = NFreeUnityController.IncrementHandler();
            NFreeUnityController.HANDLER_DIC.Add(hash, callback);
        }

        NFreeLog.Log("[NFreeSession] GetUsePushNotification : " + hash);
        SolriTroUnityController.solritro_getUsePushNotification(hash);
    }
}
