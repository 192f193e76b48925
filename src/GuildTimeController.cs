using UnityEngine;

/// <summary>
/// The cooldown between two requests for guild support soldiers. The wait is the guild request
/// time of the community table, less what has already passed.
/// </summary>
public class GuildTimeController
{
    private static GuildTimeController mInstance;

    public static GuildTimeController Instance
    {
        get
        {
            if (mInstance == null)
                mInstance = new GuildTimeController();
            return mInstance;
        }
    }

    // realtime at which the next request is allowed
    private float mRequestSoldierReadyTime;

    /// <summary>
    /// Starts the cooldown with fRemainSec seconds left; 0 or less starts the full request time.
    /// </summary>
    public void StartRequestSoldierSurpport(float fRemainSec)
    {
        if (fRemainSec <= 0.0f)
        {
            var kTime = TableManager.GetGlobalCommunityByType(WD_Define.COMMUNITY_VALUE_TYPE.GT_GUILD_REQUESTTIME);
            fRemainSec = kTime != null ? (float)kTime.GlobalTypeValue : 0.0f;
        }
        mRequestSoldierReadyTime = Time.realtimeSinceStartup + fRemainSec;
    }

    public float GetRequestSoldierSurpportRemainTime()
    {
        return Mathf.Max(0.0f, mRequestSoldierReadyTime - Time.realtimeSinceStartup);
    }

    public bool IsRequestSoldierSurpportOK()
    {
        return GetRequestSoldierSurpportRemainTime() <= 0.0f;
    }
}
