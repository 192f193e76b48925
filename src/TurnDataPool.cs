/*
 * Keeps a static free list of reusable turn-data messages: Create fills it once with 300 objects,
 * Alloc takes from the front or makes a new one when empty, and Free appends one back.
 */
using UnityEngine;

using System.Collections.Generic;


public class TurnDataPool
{
    static List<WD_ProtocolBattle.SBC_PVP_TURN_DATA_NTF> FreeList = new List<WD_ProtocolBattle.SBC_PVP_TURN_DATA_NTF>();
    static int MAX_COUNT = 300;
    static bool IsCreated = false;

    public static void Create()
    {
        if (IsCreated)
            return;

        IsCreated = true;

        for (int i = 0; i < MAX_COUNT; i++)
        {
            FreeList.Add(new WD_ProtocolBattle.SBC_PVP_TURN_DATA_NTF());
        }
    }

    public static WD_ProtocolBattle.SBC_PVP_TURN_DATA_NTF Alloc()
    {
        if (FreeList.Count == 0)
            return new WD_ProtocolBattle.SBC_PVP_TURN_DATA_NTF();

        WD_ProtocolBattle.SBC_PVP_TURN_DATA_NTF kTurnData = FreeList[0];
        FreeList.RemoveAt(0);
        return kTurnData;
    }

    /// <summary>
    /// Empties the list but leaves IsCreated set, so a later Create call does not refill it.
    /// </summary>
    public static void Clear()
    {
        FreeList.Clear();
    }

    public static void Free(WD_ProtocolBattle.SBC_PVP_TURN_DATA_NTF kTurnData)
    {
        FreeList.Add( kTurnData );
    }
}
