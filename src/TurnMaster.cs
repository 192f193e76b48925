using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Queues turn events that the caller fills in after asking for them, and sends each one at the
/// end of the frame as a user control request stamped with the next control tick (the way the
/// battle UI sends its own turn events).
/// </summary>
public class TurnMaster : MonoBehaviour
{
    static TurnMaster mInstance;
    public static TurnMaster Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = FindObjectOfType(typeof(TurnMaster)) as TurnMaster;
                if (mInstance == null)
                    mInstance = new GameObject("TurnMaster").AddComponent<TurnMaster>();
            }
            return mInstance;
        }
    }

    List<TurnEventBase> mBeforeTurnEvents = new List<TurnEventBase>();

    public T EnqueueBeforeTurnEvent<T>() where T : TurnEventBase, new()
    {
        T kEvent = new T();
        mBeforeTurnEvents.Add(kEvent);
        return kEvent;
    }

    void LateUpdate()
    {
        if (mBeforeTurnEvents.Count == 0)
            return;

        List<TurnEventBase> kEvents = new List<TurnEventBase>(mBeforeTurnEvents);
        mBeforeTurnEvents.Clear();

        foreach (TurnEventBase kEvent in kEvents)
        {
            WD_ProtocolBattle.CBS_PVP_USER_CONTROL_REQ kRequest = WD_ProtocolBattle.CBS_PVP_USER_CONTROL_REQ.CreateInstance();
            kEvent.ToByteArray(ref kRequest.m_TurnUserData.m_kTurnInfo);
            kRequest.m_nTickTime = EntityMaster.Instance.GetNextCtrlTickTime();
            AdvancePvPData.Instance.Do_CBS_PVP_USER_CONTROL_REQ(kRequest);
            NetNodeManager.Instance.SocketSend(ServerNodeType.eSN_Node_Battle, kRequest);
        }
    }
}
