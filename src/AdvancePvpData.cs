using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Batches turn input for live PvP. In single mode, turns collect locally until they are
/// acknowledged or until the switch to realtime.
/// </summary>
[System.Serializable]
public class AdvancePvPData
{
    // 어드밴스 PvP를 쓸 것인가?
    // true : 어드밴스 PvP, false : 패킷 왕복 PvP
    public bool UseAdvancePvP = false;

    // 턴 싱글 모드인가?
    // 턴 싱글 모드인 경우, 턴 싱크를 맞추기 위한 턴 전용 패킷만 주고 받는다. 
    [HideInInspector]
    public NFreeSV.NFreeSVByte mIsPvPSingleMode = new NFreeSV.NFreeSVByte();

	// 턴 다수 정보
	private WD_Struct.BattleTurnUserDataList mBattleTurnUserDataList = new WD_Struct.BattleTurnUserDataList();

    // 턴 유저 정보를 쌓아 놓자.
    // 클라이언트의 경우는 이 정보들이 모두 받아 졌는지 응답이 없다면 계속 보내고
    // 응답이 나가 있다면 이들을 종합하여 턴 데이터를 하나의 bundle로 작성하여 
    // 서버에게 킵얼라이브 신호로 전송합니다.
    private List<WD_ProtocolBattle.CBS_PVP_USER_CONTROL_REQ> mNeedToRecvList = new List<WD_ProtocolBattle.CBS_PVP_USER_CONTROL_REQ>();
    
    // 턴 정보를 서버로부터 받았는지 체크하는 리스트.
    private List<short> NeedToAckTurnList = new List<short>();

	static AsyncSocketBase.Error_Process sq;

	/// <summary>
	/// Clears every pending list and goes back to single mode, not realtime.
	/// </summary>
	public void Release()
	{
	    mNeedToRecvList.Clear();
	    NeedToAckTurnList.Clear();

	    mIsPvPSingleMode.set(1);

        mBattleTurnUserDataList.elementVector.Clear();
	}

    // 턴 싱글 모드인가?
    // true : 턴 싱글 모드
    // false : 패킷 왕복 모드
	public bool IsNetSingleMode()
	{
		if( NetBattleData.Instance.IsReplayMode )
			return false;

	    if (UseAdvancePvP == false)
	        return false;

		if( mIsPvPSingleMode.get() == (byte)0 )
			return false;

		return true;
	}

	/// <summary>
	/// Returns true only in single mode and when the tick is not already recorded as acknowledged.
	/// </summary>
	public bool IsExistTurnData( int iTickTime )
	{

		if( !IsNetSingleMode() )
			return false;

		if( NeedToAckTurnList.Contains( (short)iTickTime ) )
			return false;

		return true;
	}

	public void AddToResponseList(short sTickTime)
	{
		if( !IsNetSingleMode() )
			return;

		if( !NeedToAckTurnList.Contains(sTickTime))
			NeedToAckTurnList.Add( sTickTime );
	}

    // 실시간 모드로 전환 시 Keep Alive로 받지 못했던 보내지 않았던 데이터 송수신
    public void ChangeToRealtimePvP()
    {
        // 이 데이터를 사용하지 않는 종합 게임일 때
        if (UseAdvancePvP == false)
            return;

        // 만약 이미 네트워크 싱글이 아니라면 상태 전환할 필요없음.
        if (mIsPvPSingleMode.get() == (byte)0)
            return;

        mIsPvPSingleMode.set(0);
        // 이 경우에는 턴 번호 무시하고 이전의 것도 다 보내기.
        SendCurrentTurn();

    }

    // 보내지 않은 모든 턴 정보를 응답 여부 상관없이 서버에게 보내기.
    private void MakeRemainTurnDataList(ref WD_ProtocolBattle.CBS_PVP_CHANGE_REALTIME_NTF kProtocol)
    {
        if (mNeedToRecvList.Count == 0)
            return;
        
        // Turns are grouped by tick. Several unacknowledged inputs with the same tick number end
        // up in one BattleTurnData.
        for (int i = 0; i < mNeedToRecvList.Count; i++ )
        {
            WD_Struct.BattleTurnData kBattleTurnData = kProtocol.m_KDataList.elementVector.Find(x => x.m_nTurnSeq == mNeedToRecvList[i].m_nTickTime);
            if (kBattleTurnData == null)
            {
                kBattleTurnData = new WD_Struct.BattleTurnData();
                kBattleTurnData.m_nTurnSeq = mNeedToRecvList[i].m_nTickTime;

                kProtocol.m_KDataList.elementVector.Add(kBattleTurnData);
            }

            kBattleTurnData.BattleTurnDataList.elementVector.Add(mNeedToRecvList[i].m_TurnUserData);
        }
    }

    // 배틀 리절트 보낼 때 턴 데이터를 합치도록 한다.
	public void MakeRemainTurnDataListForBattleResult(ref WD_ProtocolBattle.CBS_PVP_BATTLE_RESULT_REQ kProtocol)
	{
		// Merges into the battle result only while still in single mode. After the realtime
		// switch, the pending turns have already gone in the notify.
		if( !this.IsNetSingleMode() )
			return;

		if( mNeedToRecvList.Count == 0 )
			return;

		for (int i = 0; i < mNeedToRecvList.Count; i++)
		{
			WD_Struct.BattleTurnData kBattleTurnData = kProtocol.m_KDataList.elementVector.Find(x => x.m_nTurnSeq == mNeedToRecvList[i].m_nTickTime);
			if (kBattleTurnData == null)
			{
				kBattleTurnData = new WD_Struct.BattleTurnData();
				kBattleTurnData.m_nTurnSeq = mNeedToRecvList[i].m_nTickTime;

				kProtocol.m_KDataList.elementVector.Add(kBattleTurnData);
			}

			kBattleTurnData.BattleTurnDataList.elementVector.Add(mNeedToRecvList[i].m_TurnUserData);
		}
	}

    // 현재 스케쥴된 프레임에 대해 유저 입력이 담긴 패킷 전송하기
    // - Keep Alive입니다. 인터벌별로 CBS_PVP_USER_CONTROL_REQ가 하나 이상 존재할 때 보내주세요. 
    public void SendCurrentTurn()
    {
        if (!AsyncSocket.Instance.IsConnected() || !GlobalData.Instance.IsLogin)
            return;

        // UDP 패킷은 커넥션이 확립되지 않았는데 보낼 경우 나부끼므로 준비되면 보내는 것으로 한다.
        AsyncSocketBase.Send_Process send_proc = null;
        AsyncSocketBase.Error_Process error_proc = null;

        send_proc = (AsyncSocketBase.Recv_Process recv_proc) =>
        {
            AsyncSocket.Instance.StopProcedure = false;
            
            WD_ProtocolBattle.CBS_PVP_CHANGE_REALTIME_NTF kProtocol = WD_ProtocolBattle.CBS_PVP_CHANGE_REALTIME_NTF.CreateInstance();

            // The current frame is cut to short, so frames above 32767 wrap around.
            kProtocol.m_CurrentTick = (short)EntityMaster.Instance.CurrentFrame;

            // 보류하고 있는 데이터 추가하기
            MakeRemainTurnDataList(ref kProtocol);
            AsyncSocket.Instance.Send(kProtocol, recv_proc);
        };

        error_proc = (System.Exception error) =>
        {
        };

        AsyncSocket.Instance.AsyncProcess(send_proc, null, error_proc);
    }

    /// <summary>
    /// Drops every pending input whose tag the server acknowledged. Walking backwards keeps
    /// RemoveAt from skipping entries.
    /// </summary>
    public void RecvUserControlAck(long nTag)
    {
        // 서버에게 받은 응답과 태그가 같은 턴 데이터들은 삭제해주자.          
        for (int i = mNeedToRecvList.Count - 1; i >= 0; --i)
        {
            if (mNeedToRecvList[i].m_nTag == nTag)
            {
                mNeedToRecvList.RemoveAt(i);
            }
        }

    }

    public void Do_CBS_PVP_USER_CONTROL_REQ(WD_ProtocolBattle.CBS_PVP_USER_CONTROL_REQ kSendProtocol)
	{
		// PvP 싱글 모드가 아니라면 보낼 필요가 없습니다. true 이면 송신합니다.
		if( this.IsNetSingleMode() == false )
			return;

        // Each input goes into both the local batch, which SendAllUserControlPackets flushes, and
        // the unacknowledged list kept for resending.
        mBattleTurnUserDataList.elementVector.Add(kSendProtocol.m_TurnUserData);

        // 턴 데이터가 Packet RTT에 따라 종합.
        mNeedToRecvList.Add(kSendProtocol);
    }

	public void SendAllUserControlPackets()
	{
		if( this.IsNetSingleMode() == false )
			return;

		if( !NetBattleData.Instance.IsNetLivePvP() )
			return;

		if( mBattleTurnUserDataList.elementVector.Count == 0 )
			return;

		// The batch is not sent. It is passed straight to the local parser as if the server had
		// sent it, tagged with the current frame.
		WD_ProtocolBattle.SBC_PVP_TURN_DATA_NTF kProtocol = WD_ProtocolBattle.SBC_PVP_TURN_DATA_NTF.CreateInstance();
		kProtocol.m_TurnData.m_nTurnSeq = EntityMaster.Instance.CurrentFrame;
		kProtocol.m_TurnData.BattleTurnDataList.elementVector.AddRange( mBattleTurnUserDataList.elementVector );

		AsyncSocket.Instance.GetBattleParser().ParseSBC_PVP_TURN_DATA_NTF(kProtocol, AsyncSocket.Instance);

		// The batch is cleared only after parsing, so the input is applied once.
		mBattleTurnUserDataList.elementVector.Clear();
	}

   
	public static AdvancePvPData Instance { get { return GameData.Instance.mAdvancePvPData; } }
}
