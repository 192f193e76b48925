using UnityEngine;

/// <summary>
/// Loads the triggers of a guild war stage (Stage/&lt;name&gt;.xml, the /Triggers/Trigger format
/// of the stage triggers) through TerrainManager.LoadStageTrigger, which hands them to
/// StageTriggerController to fire during the battle by time, destroy rate or destroyed building.
/// </summary>
public class GuildWarTriggerController : MonoBehaviour
{
    static GuildWarTriggerController mInstance;
    public static GuildWarTriggerController Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = FindObjectOfType(typeof(GuildWarTriggerController)) as GuildWarTriggerController;
                if (mInstance == null)
                {
                    GameObject kObj = new GameObject("GuildWarTriggerController");
                    mInstance = kObj.AddComponent<GuildWarTriggerController>();
                    DontDestroyOnLoad(kObj);
                }
            }
            return mInstance;
        }
    }

    // Guild war trigger files use the stage trigger format, so the stage loader reads them. A null
    // name is passed on as empty: the triggers are released and nothing is loaded.
    public void LoadGuildWarTrigger(string szTriggerXMLName)
    {
        TerrainManager.Instance.LoadStageTrigger(szTriggerXMLName ?? string.Empty);
    }
}
