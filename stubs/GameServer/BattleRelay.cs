// Stands in for the battle relay of the game server, as a part of the stand-in game server: it
// relays and sequences a raid's turns between the attacker and the defender, it does not simulate
// (the clients do, in lockstep on the turns). A raid starts on the connection that is sent an
// invasion (SBC_INVASION_NTF), with the connected player of the defender's nick (if any) as its
// defender. From the attacker's load complete on, the relay sends a turn (SBC_PVP_TURN_DATA_NTF,
// m_nTurnSeq 1, 2, ...) every m_fBattleTick seconds of the invasion, carrying the user control
// events (CBS_PVP_USER_CONTROL_REQ) of both sides since the last turn; a turn a state is stamped
// with carries none (the clients run it on the state), they go in the next. A state request is
// answered by its state notification for the next turn, one state a turn: the load complete by
// SBC_PVP_STATE_WAIT_NTF, a CBS_PVP_STATE_X_REQ by SBC_PVP_STATE_X_NTF with the request's fields of
// the same name. The result request's answers from the data file are stamped with the next turn
// too, the attacker's (SBC_PVP_BATTLE_RESULT_ACK) sent as a notification (tag 0), the defender's
// (SBC_PVP_BATTLE_RESULT_NTF) to the defender, and the turns stop after it. A defender who has not
// joined is told the raid's state (SBC_PVP_BATTLE_STATE_NTF) on each change and when it asks; one
// who joins (load complete) is sent the raid so far. A turn asked for again is sent again.
// Each raid is recorded in <Replays[0]>/<battle number>.txt as plain ReaL frames, what the attacker
// was sent (the invasion, the states, the turns, the result): the replay file the client plays. A live
// raid's battle number is one above the largest known (the recorded raids', the battle histories sent);
// its results' histories carry it, its replay file and the units the attacker placed (its start state),
// and the defender's result's totals are changes of the defender's (GameServer.Change). A
// player whose town a recorded raid (in any of the Replays folders) attacked is raided by it when
// the game asks whether a battle is on (CBS_CHECK_EXIST_PLAYING_GAME_REQ), once a connection: the
// relay sends the recorded attacker's side again on its own clock, as the live relay did.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using ReaL;
using WD_ProtocolBattle;
using WD_Struct;

namespace GameServer
{
    public class BattleRelay
    {
        // The folders of the recorded raids; the first is where the raids are recorded (none: not
        // recorded).
        public string[] Replays = new string[0];

        private readonly GameServer mServer;
        // Each raid by the connections of its attacker and defender.
        private readonly Dictionary<NetworkStream, Raid> mRaids = new Dictionary<NetworkStream, Raid>();
        // The player of each connection (its login's nick), and the connections a recorded raid has raided.
        private readonly Dictionary<NetworkStream, string> mPlayers = new Dictionary<NetworkStream, string>();
        private readonly HashSet<NetworkStream> mRaided = new HashSet<NetworkStream>();
        // The largest battle number known: of the battle histories sent and the raids numbered (see Next).
        private long mNumber;

        private class Raid
        {
            public NetworkStream Attacker;      // none: the recorded attacker
            public NetworkStream Defender;
            public bool Joined;                 // the defender is in the battle
            public float Tick;
            public int Turn;                    // the last turn sent
            public int End = int.MaxValue;      // the turn of the result
            public int Stamped;                 // the turn of the last state change
            public bool Running;
            public long Number;                 // its battle number (a recorded raid's: its file's)
            public SBC_PVP_STATE_START_EFFECT_NTF Placed; // what the attacker placed
            public readonly List<BattleTurnUserData> Events = new List<BattleTurnUserData>();
            public readonly List<BattleTurnData> Turns = new List<BattleTurnData>();
            public readonly List<Protocol> Sent = new List<Protocol>();    // the invasion, the states and the turns
            public readonly MemoryStream Record = new MemoryStream();
            public Queue<Protocol> Recorded;    // the recorded attacker's side still to come
            public SBC_PVP_BATTLE_STATE_NTF State = SBC_PVP_BATTLE_STATE_NTF.CreateInstance();
        }

        public BattleRelay(GameServer kServer)
        {
            mServer = kServer;
        }

        // Sends the answers to a request, and the raid's notifications it makes, in the raid's order.
        public void Answer(NetworkStream kStream, Protocol kRequest, List<Protocol> kReplies)
        {
            lock (mRaids)
            {
                Raid kRaid;
                mRaids.TryGetValue(kStream, out kRaid);
                if (kRaid == null && kRequest is CBS_CHECK_EXIST_PLAYING_GAME_REQ && mPlayers.ContainsKey(kStream) && mRaided.Add(kStream))
                {
                    foreach (Protocol kReply in kReplies)
                        Send(null, kStream, kReply);
                    kReplies.Clear();
                    kRaid = RecordedRaid(kStream);
                }
                if (kRaid != null)
                    Sequence(kRaid, kStream, kRequest, kReplies);
                foreach (Protocol kReply in kReplies)
                {
                    WD_ProtocolAuth.GSC_USER_LOGIN_ACK kLogin = kReply as WD_ProtocolAuth.GSC_USER_LOGIN_ACK;
                    if (kLogin != null)
                        mPlayers[kStream] = kLogin.m_UserBase.m_szUserNick;
                    BattleHistoryList kHistory = (kReply as WD_ProtocolTown.SCA_BATTLE_HISTORY_NTF)?.m_kBattleHistoryList
                        ?? (kReply as WD_ProtocolTown.SCA_BATTLE_HISTORY_ACK)?.m_kBattleHistoryList;
                    if (kHistory != null)
                        kHistory.elementVector.ForEach(h => mNumber = Math.Max(mNumber, h.m_nBattleNumber));
                    if (kReply is SBC_INVASION_NTF)
                    {
                        Stop(kRaid);
                        kRaid = Start((SBC_INVASION_NTF)kReply, kStream, null);
                    }
                    else
                        Route(kRaid, kStream, kReply);
                }
            }
        }

        // A raid: its invasion goes to both sides.
        private Raid Start(SBC_INVASION_NTF kInvasion, NetworkStream kAttacker, NetworkStream kDefender)
        {
            Raid kRaid = new Raid { Attacker = kAttacker, Defender = kDefender, Tick = kInvasion.m_fBattleTick };
            foreach (KeyValuePair<NetworkStream, string> kPlayer in mPlayers)
                if (kRaid.Defender == null && kPlayer.Value == kInvasion.m_DefenderInfo.m_szUserNick && !mRaids.ContainsKey(kPlayer.Key))
                    kRaid.Defender = kPlayer.Key;
            foreach (NetworkStream kMember in new[] { kRaid.Attacker, kRaid.Defender })
                if (kMember != null)
                    mRaids[kMember] = kRaid;
            Notify(kRaid, kInvasion);
            return kRaid;
        }

        // The recorded raid on the connection's player, if any, on its clock from now on.
        private Raid RecordedRaid(NetworkStream kDefender)
        {
            foreach (string szFolder in Replays)
                foreach (string szFile in Directory.Exists(szFolder) ? Directory.GetFiles(szFolder, "*.txt") : new string[0])
                {
                    Queue<Protocol> kRecorded = new Queue<Protocol>();
                    PacketBuffer kBuffer = new PacketBuffer();
                    byte[] kData = File.ReadAllBytes(szFile);
                    kBuffer.addBuffer(kData, kData.Length);
                    Packet kPacket = new Packet();
                    while (kBuffer.readPacket(ref kPacket))
                        kRecorded.Enqueue(ProtocolBroker.createProtocol(kPacket));
                    SBC_INVASION_NTF kInvasion = kRecorded.Dequeue() as SBC_INVASION_NTF;
                    if (kInvasion == null || kInvasion.m_DefenderInfo.m_szUserNick != mPlayers[kDefender])
                        continue;
                    mServer.Log.WriteLine("[GameServer] raid " + Path.GetFileName(szFile) + " on " + mPlayers[kDefender]);
                    Raid kRaid = Start(kInvasion, null, kDefender);
                    kRaid.Recorded = kRecorded;
                    long.TryParse(Path.GetFileNameWithoutExtension(szFile), out kRaid.Number);
                    Run(kRaid);
                    return kRaid;
                }
            return null;
        }

        private void Sequence(Raid kRaid, NetworkStream kStream, Protocol kRequest, List<Protocol> kReplies)
        {
            string szName = kRequest.repository_id();
            bool bAttacker = kStream == kRaid.Attacker;
            if (kRequest is CBS_BATTLE_LOAD_COMPLETE_REQ && !bAttacker)
            {
                // The defender joins: the raid so far.
                kRaid.Joined = true;
                foreach (Protocol kSent in kRaid.Sent)
                    Send(null, kStream, kSent);
            }
            else if (kRequest is CBS_BATTLE_LOAD_COMPLETE_REQ && !kRaid.Running)
            {
                kReplies.Add(SBC_PVP_STATE_WAIT_NTF.CreateInstance());
                Run(kRaid);
            }
            else if (szName.StartsWith("WD_ProtocolBattle.CBS_PVP_STATE_"))
            {
                // Its state, not the server's NAK for a request with no ACK.
                kReplies.Clear();
                kReplies.Add(Copy(kRequest, mServer.FindReply(szName, "_REQ", "_NTF").getProtocol()));
            }
            else if (kRequest is CBS_PVP_USER_CONTROL_REQ)
                kRaid.Events.Add(((CBS_PVP_USER_CONTROL_REQ)kRequest).m_TurnUserData);
            else if (kRequest is CBS_PVP_TURN_DATA_REQ)
            {
                int nSeq = ((CBS_PVP_TURN_DATA_REQ)kRequest).m_nSeq;
                kReplies.Clear();
                if (nSeq >= 1 && nSeq <= kRaid.Turns.Count)
                    kReplies.Add(new SBC_PVP_TURN_DATA_ACK { m_TurnData = kRaid.Turns[nSeq - 1], m_nTag = kRequest.m_nTag });
                else
                    kReplies.Add(new SBC_PVP_TURN_DATA_NAK { m_nTag = kRequest.m_nTag });
            }
            else if (kRequest is CBS_PVP_BATTLE_STATE_UPDATE_NTF)
                State(kRaid, (CBS_PVP_BATTLE_STATE_UPDATE_NTF)kRequest);
            else if (kRequest is CBC_PVP_BATTLE_STATE_REQ)
            {
                kRaid.State.m_nCurrentTick = kRaid.Turn;
                kReplies.Add(Copy(kRaid.State, SBC_PVP_BATTLE_STATE_NTF.CreateInstance()));
            }
            else if (kRequest is CBS_PVP_BATTLE_MSG_REQ && kRaid.Defender != null && !kRaid.Joined)
                Send(null, kRaid.Defender, Copy(kRequest, SBC_PVP_BATTLE_MSG_NTF.CreateInstance()));
            else if (kRequest is CBS_PVP_JOIN_BATTLE_REQ && kRaid.Attacker != null)
                Send(null, kRaid.Attacker, new SBC_PVP_JOIN_DEFENDER_NTF { m_bFlag = ((CBS_PVP_JOIN_BATTLE_REQ)kRequest).m_bFlag, m_bFirstEnter = 1 });
            else if (kRequest is CBS_PVP_BATTLE_LEAVE_REQ)
                Leave(kRaid, kStream);

            foreach (Protocol kReply in kReplies)
            {
                SBC_PVP_BATTLE_RESULT_ACK kResult = kReply as SBC_PVP_BATTLE_RESULT_ACK;
                if (kResult != null)
                {
                    kRaid.End = Stamp(kRaid);
                    kRaid.Number = kRaid.Number != 0 ? kRaid.Number : Next();
                    History(kRaid, kResult.m_kBattleHistory);
                    kResult.kBattleResultInfo.m_nTickTime = (short)kRaid.End;
                    // On the raid's timeline, to the battle's parser: not a reply to the request.
                    kResult.m_nTag = 0;
                }
                SBC_PVP_BATTLE_RESULT_NTF kDefended = kReply as SBC_PVP_BATTLE_RESULT_NTF;
                if (kDefended != null)
                {
                    kDefended.kBattleResultInfo.m_nTickTime = (short)kRaid.End;
                    History(kRaid, kDefended.m_kBattleHistory);
                }
                if (kReply is SBC_PVP_STATE_START_EFFECT_NTF)
                    kRaid.Placed = (SBC_PVP_STATE_START_EFFECT_NTF)kReply;
                FieldInfo kTick = kReply.GetType().GetField("m_nTickTime");
                if (kTick != null && IsState(kReply))
                    kTick.SetValue(kReply, Stamp(kRaid));
            }
        }

        // A raid's number: one above the largest known, the recorded raids' (their files' names) too.
        private long Next()
        {
            long nRecorded;
            foreach (string szFolder in Replays)
                foreach (string szFile in Directory.Exists(szFolder) ? Directory.GetFiles(szFolder, "*.txt") : new string[0])
                    if (long.TryParse(Path.GetFileNameWithoutExtension(szFile), out nRecorded))
                        mNumber = Math.Max(mNumber, nRecorded);
            return ++mNumber;
        }

        // A result's battle history is the raid's: its number, its replay file (<number>.txt where the data's
        // names one), the soldiers (by kind and level, WD_Soldier's SoldierBase of their auto index) and heroes
        // the attacker placed.
        private void History(Raid kRaid, BattleHistoryInfo kHistory)
        {
            kHistory.m_nBattleNumber = kRaid.Number;
            if (kHistory.m_szURL != "")
                kHistory.m_szURL = kHistory.m_szURL.Substring(0, kHistory.m_szURL.LastIndexOf('/') + 1) + kRaid.Number + ".txt";
            if (kRaid.Placed == null)
                return;
            kHistory.m_SoldierList.elementVector.Clear();
            kHistory.m_HeroList.elementVector.Clear();
            foreach (SoldierPlacementInfo kSoldier in kRaid.Placed.m_kSoldierList.elementVector)
            {
                Dictionary<string, string> kRow = mServer.Sheet("WD_Soldier/SoldierBase")[kSoldier.m_nSoldierAutoIndex.ToString()];
                int nIndex = int.Parse(kRow["SoldierIndex"]);
                short nLevel = short.Parse(kRow["Level"]);
                UnitInfo kUnit = kHistory.m_SoldierList.elementVector.Find(u => u.m_nIndex == nIndex && u.m_nLevel == nLevel);
                if (kUnit == null)
                    kHistory.m_SoldierList.elementVector.Add(kUnit = new UnitInfo { m_nIndex = nIndex, m_nLevel = nLevel });
                kUnit.m_nCount++;
            }
            foreach (HeroPlacementInfo kHero in kRaid.Placed.m_kHeroList.elementVector)
                kHistory.m_HeroList.elementVector.Add(new UnitInfo { m_nIndex = kHero.m_nHeroIndex, m_nLevel = kHero.m_nHeroLevel, m_nGrade = kHero.m_nHeroGrade });
        }

        // A state notification (SBC_PVP_STATE_WAIT_NTF, _ARRANGE_NTF, _START_EFFECT_NTF, _BATTLE_NTF).
        private static bool IsState(Protocol kMessage)
        {
            return kMessage.GetType().Name.StartsWith("SBC_PVP_STATE_");
        }

        // The turn of a state change: the next one, and one turn per state.
        private static int Stamp(Raid kRaid)
        {
            return kRaid.Stamped = Math.Max(kRaid.Turn + 1, kRaid.Stamped + 1);
        }

        // The raid's state as a defender who has not joined is told it.
        private void State(Raid kRaid, CBS_PVP_BATTLE_STATE_UPDATE_NTF kUpdate)
        {
            Copy(kUpdate, kRaid.State);
            kRaid.State.m_nCurrentTick = kRaid.Turn;
            if (kRaid.Defender != null && !kRaid.Joined)
                Send(null, kRaid.Defender, Copy(kRaid.State, SBC_PVP_BATTLE_STATE_NTF.CreateInstance()));
        }

        // The object with the source's fields of the same name and type.
        private static T Copy<T>(object kFrom, T kTo) where T : Protocol
        {
            foreach (FieldInfo kField in kTo.GetType().GetFields())
            {
                FieldInfo kSource = kFrom.GetType().GetField(kField.Name);
                if (kField.DeclaringType != typeof(Protocol) && kSource != null && kSource.FieldType == kField.FieldType)
                    kField.SetValue(kTo, kSource.GetValue(kFrom));
            }
            return kTo;
        }

        // The turns, on the raid's clock, until the result's turn; a recorded raid's attacker's side
        // comes before each turn of its own.
        private void Run(Raid kRaid)
        {
            kRaid.Running = true;
            new Thread(delegate ()
            {
                Stopwatch kClock = Stopwatch.StartNew();
                while (true)
                {
                    int nWait = (int)((kRaid.Turn + 1) * kRaid.Tick * 1000f - kClock.ElapsedMilliseconds);
                    if (nWait > 0)
                        Thread.Sleep(nWait);
                    lock (mRaids)
                    {
                        while (kRaid.Running && kRaid.Recorded != null && kRaid.Recorded.Count > 0 && !(kRaid.Recorded.Peek() is SBC_PVP_TURN_DATA_NTF))
                        {
                            Protocol kRecorded = kRaid.Recorded.Dequeue();
                            List<Protocol> kReplies = kRecorded is SBC_PVP_BATTLE_RESULT_ACK ? mServer.Answer(CBS_PVP_BATTLE_RESULT_REQ.CreateInstance(), null) : new List<Protocol> { kRecorded };
                            Sequence(kRaid, null, kRecorded, kReplies);
                            foreach (Protocol kReply in kReplies)
                                Route(kRaid, null, kReply);
                        }
                        if (!kRaid.Running)
                            return;
                        SBC_PVP_TURN_DATA_NTF kTurn = SBC_PVP_TURN_DATA_NTF.CreateInstance();
                        kTurn.m_TurnData.m_nTurnSeq = ++kRaid.Turn;
                        if (kRaid.Recorded != null && kRaid.Recorded.Count > 0)
                            kTurn.m_TurnData.BattleTurnDataList.elementVector.AddRange(((SBC_PVP_TURN_DATA_NTF)kRaid.Recorded.Dequeue()).m_TurnData.BattleTurnDataList.elementVector);
                        // The clients run a state's turn on the state, before the turn comes: the
                        // user control events wait for the turn after it.
                        if (kRaid.Turn > kRaid.Stamped)
                        {
                            kTurn.m_TurnData.BattleTurnDataList.elementVector.AddRange(kRaid.Events);
                            kRaid.Events.Clear();
                        }
                        kRaid.Turns.Add(kTurn.m_TurnData);
                        Notify(kRaid, kTurn);
                        if (kRaid.Turn >= kRaid.End)
                        {
                            End(kRaid);
                            return;
                        }
                    }
                }
            }) { IsBackground = true, Name = "BattleRelay" }.Start();
        }

        // A message of the raid to the side it is for: the defender's result to the defender, the
        // attacker's to the attacker, the states to both (and a defender who has not joined is told
        // the state), any other answer to the one who asked.
        private void Route(Raid kRaid, NetworkStream kStream, Protocol kMessage)
        {
            if (kRaid == null)
                Send(null, kStream, kMessage);
            else if (kMessage is SBC_PVP_BATTLE_RESULT_NTF)
            {
                // Its totals are changes of the defender's (the plunder taken off them).
                mServer.Change(kRaid.Defender, kMessage);
                Send(null, kRaid.Defender, kMessage);
            }
            else if (kMessage is SBC_PVP_BATTLE_RESULT_ACK)
                Send(kRaid, kRaid.Attacker, kMessage);
            else if (IsState(kMessage))
            {
                Notify(kRaid, kMessage);
                int nState = Array.IndexOf(new[] { typeof(SBC_PVP_STATE_WAIT_NTF), typeof(SBC_PVP_STATE_ARRANGE_NTF), typeof(SBC_PVP_STATE_BATTLE_NTF) }, kMessage.GetType());
                if (nState >= 0 && kRaid.Attacker == null)
                    State(kRaid, new CBS_PVP_BATTLE_STATE_UPDATE_NTF { m_nBattleState = nState, m_nEventTick = (int)kMessage.GetType().GetField("m_nTickTime").GetValue(kMessage) });
            }
            else
                Send(null, kStream, kMessage);
        }

        // To both sides, and kept for a defender who joins.
        private void Notify(Raid kRaid, Protocol kMessage)
        {
            kRaid.Sent.Add(kMessage);
            Send(kRaid, kRaid.Attacker, kMessage);
            Send(null, kRaid.Defender, kMessage);
        }

        // Sends, and records what a live attacker is sent that a replay holds.
        private void Send(Raid kRaid, NetworkStream kStream, Protocol kMessage)
        {
            if (kStream == null)
                return;
            try
            {
                mServer.Send(kStream, kMessage);
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException)
            {
                // The client has gone; Leave ends its raid.
            }
            if (kRaid == null || !(kMessage is SBC_INVASION_NTF || kMessage is SBC_PVP_TURN_DATA_NTF || kMessage is SBC_PVP_BATTLE_RESULT_ACK || IsState(kMessage)))
                return;
            Packet kPacket = new Packet();
            kMessage.WritePacket(kPacket);
            int nSize = kPacket.getPacketSize();
            kRaid.Record.Write(BitConverter.GetBytes(nSize), 0, 4);
            kRaid.Record.WriteByte(0);
            kRaid.Record.Write(kPacket.getPacketBuffer(), Packet.PACKET_HEADER_SIZE, nSize - Packet.PACKET_HEADER_SIZE);
        }

        // The raid is over: a live one's record is written.
        private void End(Raid kRaid)
        {
            Stop(kRaid);
            if (Replays.Length == 0 || kRaid.Number == 0 || kRaid.Attacker == null)
                return;
            Directory.CreateDirectory(Replays[0]);
            File.WriteAllBytes(Path.Combine(Replays[0], kRaid.Number + ".txt"), kRaid.Record.ToArray());
        }

        private void Stop(Raid kRaid)
        {
            if (kRaid == null)
                return;
            kRaid.Running = false;
            foreach (NetworkStream kMember in new[] { kRaid.Attacker, kRaid.Defender })
                if (kMember != null && mRaids.ContainsKey(kMember) && mRaids[kMember] == kRaid)
                    mRaids.Remove(kMember);
        }

        // A side leaves the raid: the attacker ends it, the defender goes back to watching it (or,
        // gone, to nothing).
        private void Leave(Raid kRaid, NetworkStream kStream)
        {
            kRaid.Joined = false;
            if (kStream != kRaid.Defender)
                Stop(kRaid);
        }

        // The client has disconnected.
        public void Leave(NetworkStream kStream)
        {
            lock (mRaids)
            {
                Raid kRaid;
                if (mRaids.TryGetValue(kStream, out kRaid))
                {
                    Leave(kRaid, kStream);
                    if (kRaid.Defender == kStream)
                        kRaid.Defender = null;
                    mRaids.Remove(kStream);
                }
                mPlayers.Remove(kStream);
                mRaided.Remove(kStream);
            }
        }
    }
}
