using UnityEngine;
using System;
using System.IO;
using System.Xml;

/// <summary>
/// Loads the triggers of a guild war stage (Stage/&lt;name&gt;.xml, the /Triggers/Trigger format
/// of the stage triggers) and hands them to StageTriggerController, which fires them during the
/// battle by time, destroy rate or destroyed building.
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

    public void LoadGuildWarTrigger(string szTriggerXMLName)
    {
        StageTriggerController.Instance.Release();

        if (string.IsNullOrEmpty(szTriggerXMLName))
            return;

        MemoryStream memStream = null;
        string szFile = PatchManager.GetBundleTargetPath() + "/Stage/" + szTriggerXMLName + ".xml";
        if (TableManager.isUseWebTable && File.Exists(szFile))
        {
            memStream = new MemoryStream(File.ReadAllBytes(szFile));
        }
        else
        {
            TextAsset Table = BundleResources.Load("Stage/" + szTriggerXMLName) as TextAsset;
            if (null == Table)
                return;
            memStream = new MemoryStream(Table.bytes);
        }

        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;
        doc.Load(memStream);

        foreach (XmlNode aNode in doc.SelectNodes("/Triggers/Trigger"))
        {
            StageTriggerInfo kTemp = new StageTriggerInfo();
            kTemp.m_Time = GameCore.Utility.GetXmlNode_Float(aNode, "Time");
            kTemp.m_DestroyRate = GameCore.Utility.GetXmlNode_Float(aNode, "DestroyRate");
            kTemp.m_DestroyBDUniqueKey = GameCore.Utility.GetXmlNode_Int(aNode, "DestroyBD");
            kTemp.m_EnvObjIndex = GameCore.Utility.GetXmlNode_Int(aNode, "MakeEnvObjIndex");
            kTemp.m_MakeSoldierIndex = GameCore.Utility.GetXmlNode_Int(aNode, "MakeSoldierIndex");
            kTemp.m_MakeSoldierLevel = GameCore.Utility.GetXmlNode_Int(aNode, "MakeSoldierLevel", 1);
            kTemp.m_MakeSoldierCount = GameCore.Utility.GetXmlNode_Int(aNode, "MakeSoldierCount");
            kTemp.m_Position = new Vector3(GameCore.Utility.GetXmlNode_Float(aNode, "PositionX"), 0.02f,
                                           GameCore.Utility.GetXmlNode_Float(aNode, "PositionZ"));
            kTemp.m_eTeamType = GameCore.Utility.GetXmlNode_Boolean(aNode, "TeamAttacker") ? TeamType.Attacker : TeamType.Defender;
            kTemp.m_nMessageIndex = GameCore.Utility.GetXmlNode_Int(aNode, "MessageIndex");

            StageTriggerController.Instance.AddTriggerInfo(kTemp);
        }
    }
}
