using WD_Define;
using WD_Struct;

/// <summary>
/// One building of the battle map, as the server sends it (PvP) or the stage file lists it (PvE):
/// key, table index, position, state, bunker garrison and what can be plundered from it.
/// </summary>
public class BattleBuildingInfo
{
    public int                  m_nUniqueKey;
    public int                  m_nBuildingIdx;
    public BUILDING_STATE       m_eState = BUILDING_STATE.BS_IDLE;
    public NetFloatPos          m_Pos = new NetFloatPos();
    public BunkerUnitInfoList   m_BunkerUnits = new BunkerUnitInfoList();

    public int                  m_nPlunderableGold;
    public int                  m_nPlunderableManaStone;
    public int                  m_nPlunderableSoul;

    public void LoadFromProtocol(BattleBuildingData kData)
    {
        m_nUniqueKey = kData.m_nUniqueKey;
        m_nBuildingIdx = kData.m_nBuildingIdx;
        m_eState = (BUILDING_STATE)kData.m_byState;
        m_Pos.m_fPosX = kData.m_Pos.m_fPosX;
        m_Pos.m_fPosY = kData.m_Pos.m_fPosY;
    }

    public void LoadFromProtocol(BattleBunkerBuildingData kData)
    {
        m_BunkerUnits.elementVector.Clear();
        m_BunkerUnits.elementVector.AddRange(kData.m_BunkerUnits.elementVector);
    }

    /// <summary>
    /// The resource kind follows the mine's building type: gold mine, crystal mine (mana stone) or
    /// the statue of the earth goddess (soul), as CollectBuilding reports plunder for them.
    /// </summary>
    public void LoadFromProtocol(BattleResourceBuildingData kData)
    {
        switch ((BUILDING_TYPE)kData.m_byBDType)
        {
            case BUILDING_TYPE.BT_GOLDMINE:             m_nPlunderableGold = kData.m_nResourceAmount; break;
            case BUILDING_TYPE.BT_CRYSTALMINE:          m_nPlunderableManaStone = kData.m_nResourceAmount; break;
            case BUILDING_TYPE.BT_STATUEOFEARTHGODDESS: m_nPlunderableSoul = kData.m_nResourceAmount; break;
        }
    }
}
