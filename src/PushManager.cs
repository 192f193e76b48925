/*
 * Lists the push notification kinds and exposes the push manager held by NFreeSDKManager.
 */
using UnityEngine;
using pvpSystem;
using JALVEDOR.IO;
using UnityEngine.SceneManagement;
using Raldelor.WebRequest;

public class PushManager
{
    public enum PushType
    {
        BuildUpgrade = 0,
        Shield_Remain_1Minute,
        Shield_Remain_30Minute,
        ReconnectPush,
        SoldierLevelUp,
        StaminaFull,
    }

    public static PushManager Instance
    {
        // Returns null when no NFreeSDKManager instance exists.
        get { return NFreeSDKManager.Instance == null ? null : NFreeSDKManager.Instance.mPushManager; }
    }
}
