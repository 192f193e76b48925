/*
 * Pairs a building database key with a soldier list that starts out empty.
 */
using System;
using System.Collections.Generic;

using GameCore;
using IDL;

public class PvPBunkerInfo
{
    public Int32 BuildingDBKey;
    public List<WD_Struct.SoldierInfo> SoldierList = new List<WD_Struct.SoldierInfo>();
}
