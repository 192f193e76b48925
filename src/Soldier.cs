using UnityEngine;
using System;
using System.Collections.Generic;
using DevelopLogSystem;
using DashFire;
using GameDefine;
using TemplateData;
using GameCore;
using WD_Struct;

/// <summary>
/// 전투시 런타임으로 소환되는 병사의 전투 관련 정보
/// </summary>
[Serializable]
public class RuntimeSoldierInfo
{
    /// <summary>
    /// 유닛 인덱스
    /// </summary>
    public int UnitIndex;
    /// <summary>
    /// 유닛 수(마리)
    /// </summary>
    public int UnitCount;   

    /// <summary>
    /// 한 병사를 중복 선택해서 소환하는 것에 제한시간을 걸기위한 쿨타임 변수입니다.-인게임인터페이스에서사용
    /// </summary>
    [NonSerialized] [HideInInspector]
    public float GeneratorableTime = 0.0f;

    /// <summary>
    /// 설치된 위치 정보 - 서버에 안들어감
    /// </summary>
    [NonSerialized]
    [HideInInspector]
    public Vector3 Position = Vector3.zero;
}

/// <summary>
/// 병사 배치 정보
/// </summary>
public class SoldierPlaceInfo
{
    public int m_nSoldierUniqueKey;
    public int m_nSoldierIndex;
    public byte m_nSoldierLevel;
    public NetFloatPos m_kPos = new NetFloatPos();

    /// <summary>
    /// Packs the position into tile coordinates as single bytes, so a tile index above 255 would
    /// wrap around.
    /// </summary>
    public void SaveToProtocol( ref SoldierPlacementInfo kInfo )
    {
        // The soldier index and level are merged into one auto index for the protocol.
        TableManager.MakeAutoIndexBySoldierInfo( m_nSoldierIndex, m_nSoldierLevel, ref kInfo.m_nSoldierAutoIndex );
        PointI kTileIndex = TileLayerHelper.Instance.WorldToIndex( m_kPos );
        kInfo.m_kPosX = ( byte )kTileIndex.X;
        kInfo.m_kPosY = ( byte )kTileIndex.Y;
    }

    /// <summary>
    /// Rebuilds the soldier from a packet. The position comes back snapped to the centre of its
    /// tile, not at the exact original spot.
    /// </summary>
    public void LoadFromProtocol( int iUniqueKey, SoldierPlacementInfo kInfo )
    {
        m_nSoldierUniqueKey = iUniqueKey;
        TableManager.MakeSoldierInfoByAutoIndex( kInfo.m_nSoldierAutoIndex, ref m_nSoldierIndex, ref m_nSoldierLevel );

        // The bytes are copied into a PointI because the tile lookup needs one.
        PointI kTileIndex = new PointI();
        kTileIndex.X = kInfo.m_kPosX;
        kTileIndex.Y = kInfo.m_kPosY;

        Vector3 vWorldPos = TileLayerHelper.Instance.IndexToWorld( kTileIndex );
        TileLayerHelper.Instance.MakeNetPos( vWorldPos, ref m_kPos, false );
    }
}

/// <summary>
/// 런타임 병사 생성 정보
/// </summary>
public class RuntimeSoldierGenerateInfo
{
    public float GeneratorableTime;
    public Vector3 Position = Vector3.zero;
    public TeamType mTeam = TeamType.Attacker;
    public List<SoldierPlaceInfo> mPlaceList = new List<SoldierPlaceInfo>();
}
