// Stands in for the game server (TCP, ReaL frames) the client logs in to. It is not a game server:
// it reads each request with the project's own ReaL core and message classes and answers it from
// the data file (account.json: request name, or "<request name> <field>=<value>" for the requests
// with that value (or of the account whose login had it), optionally "... after <request name>"
// once that request came (with a "<field>=<value>" of its own), → the messages sent back, with their
// field values; "<that key> #<n>" answers the n-th request so matched; a value "$<request field>" is the
// request's value of that field ("$<field>.<field>" a field of it, summed over a list), and "+<n>" or
// "-<n>" (n a whole number or "$<request field>") changes the field's value by n, "<m>+<n>" changes m,
// "<m>*<n>" is m times n), echoes pings, and answers every other request with its ACK at default values
// (its NAK where the request has no ACK). The player's totals a reply carries and the data file does
// not name (gold, mana, zen, soul, mini-game, honor and battle points, wins, defeats, stage and
// defence-stage keys, level and experience: m_nTotal..., m_nTot..., the key counts, also in its
// user-point and user-level structs) are the last the connection was told (by a push too), its login's
// at first, so a reply states what a step changes. Replies carry the request's tag; pushes (NTF)
// carry tag 0. Every message received and sent is logged.
// The chat server and the guild-event server that the replies name ("$port" in the data file) are
// this same listener: it relays a client's chat or guild event to the room (see Relay). The raids'
// battle relay is BattleRelay.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using LitJson;
using ReaL;

namespace GameServer
{
    public class GameServer
    {
        public TextWriter Log = Console.Out;
        public int Port { get { return ((IPEndPoint)mListener.LocalEndpoint).Port; } }

        private readonly JsonData mReplies;
        private readonly Dictionary<string, ProtocolFactory> mFactories = new Dictionary<string, ProtocolFactory>();
        private readonly Dictionary<string, int> mTimes = new Dictionary<string, int>();
        private TcpListener mListener;
        private readonly List<TcpClient> mClients = new List<TcpClient>();

        // Messages sent so far, in order (what the client was told).
        public readonly List<Protocol> Sent = new List<Protocol>();
        // Requests received so far, in order (what the client asked).
        public readonly List<Protocol> Received = new List<Protocol>();

        // The raids' turns and states.
        public readonly BattleRelay Battles;

        public GameServer(string szDataFile)
        {
            mReplies = JsonMapper.ToObject(File.ReadAllText(szDataFile));
            Battles = new BattleRelay(this);

            // The groups the client's sockets register.
            ProtocolAuth_Init.Init();
            ProtocolSystem_Init.Init();
            ProtocolBattle_Init.Init();
            ProtocolTown_Init.Init();
            ProtocolCommunity_Init.Init();
            ProtocolShop_Init.Init();
            ProtocolGuild_Init.Init();
            ProtocolHero_Init.Init();
            ProtocolServerChat_Init.Init();
            ProtocolServerGuildEvent_Init.Init();
            WD_Struct_Init.Init();
            WD_GuildStruct_Init.Init();

            // Every registered message class by name.
            foreach (Type kType in typeof(Protocol).Assembly.GetTypes())
            {
                Type kFactoryType = kType.GetNestedType("Factory");
                FieldInfo kSelf = kFactoryType == null ? null : kFactoryType.GetField("selfInstance", BindingFlags.Public | BindingFlags.Static);
                ProtocolFactory kFactory = kSelf == null ? null : kSelf.GetValue(null) as ProtocolFactory;
                if (kFactory != null)
                    mFactories[kFactory.repository_id()] = kFactory;
            }
        }

        public void Start(int nPort)
        {
            mListener = new TcpListener(IPAddress.Loopback, nPort);
            mListener.Start();
            Put("$port", Port);
            Log.WriteLine("[GameServer] listening on 127.0.0.1:" + Port);
            new Thread(AcceptLoop) { IsBackground = true, Name = "GameServer" }.Start();
        }

        // A value of the data file that starts with the variable gets the value: "$port" is the
        // port of this listener, "$patch/<file>" a file of the patch server (its host puts the URL).
        public void Put(string szVariable, JsonData kValue)
        {
            Put(mReplies, szVariable, kValue);
        }

        private static JsonData Put(JsonData kJson, string szVariable, JsonData kValue)
        {
            if (kJson.IsString && ((string)kJson).StartsWith(szVariable))
                return kValue.IsString ? new JsonData((string)kValue + ((string)kJson).Substring(szVariable.Length)) : kValue;
            if (kJson.IsArray)
                for (int i = 0; i < kJson.Count; i++)
                    kJson[i] = Put(kJson[i], szVariable, kValue);
            if (kJson.IsObject)
                foreach (string szKey in new List<string>(kJson.Keys))
                    kJson[szKey] = Put(kJson[szKey], szVariable, kValue);
            return kJson;
        }

        public void Stop()
        {
            mListener.Stop();
            lock (mClients)
            {
                foreach (TcpClient kClient in mClients)
                    kClient.Close();
            }
        }

        private void AcceptLoop()
        {
            try
            {
                while (true)
                {
                    TcpClient kClient = mListener.AcceptTcpClient();
                    lock (mClients)
                        mClients.Add(kClient);
                    new Thread(() => Serve(kClient)) { IsBackground = true, Name = "GameServer client" }.Start();
                }
            }
            catch (SocketException)
            {
                // Stop() closed the listener.
            }
        }

        private void Serve(TcpClient kClient)
        {
            Log.WriteLine("[GameServer] client connected from " + kClient.Client.RemoteEndPoint);
            NetworkStream kStream = kClient.GetStream();
            PacketBuffer kBuffer = new PacketBuffer();
            Protocol kLogin = null; // the account logged in on this connection
            WD_Struct.UserDataInfo kUser = new WD_Struct.UserDataInfo(); // its totals, as it was last told them
            WD_Struct.UserCommunityInfo kCommunity = new WD_Struct.UserCommunityInfo(); // its key counts, as it was last told them
            lock (mUsers)
                mUsers[kStream] = kUser;
            byte[] kRead = new byte[8192];
            try
            {
                int nRead;
                while ((nRead = kStream.Read(kRead, 0, kRead.Length)) > 0)
                {
                    kBuffer.addBuffer(kRead, nRead);
                    Packet kPacket = null;
                    while (kBuffer.readPacket(ref kPacket))
                    {
                        Protocol kRequest = ProtocolBroker.createProtocol(kPacket);
                        if (kRequest == null)
                        {
                            Log.WriteLine("[GameServer] recv a frame of no registered message");
                            continue;
                        }
                        Log.WriteLine("[GameServer] recv " + kRequest.repository_id() + " tag " + kRequest.m_nTag);
                        lock (Received)
                            Received.Add(kRequest);
                        if (kRequest.repository_id() == "WD_ProtocolAuth.CGS_USER_LOGIN_REQ")
                            kLogin = kRequest;
                        Battles.Answer(kStream, kRequest, Answer(kRequest, kLogin, kUser, kCommunity));
                        Relay(kStream, kRequest);
                    }
                }
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException)
            {
            }
            Log.WriteLine("[GameServer] client disconnected");
            Battles.Leave(kStream);
            lock (mMembers)
                mMembers.Remove(kStream);
            lock (mUsers)
                mUsers.Remove(kStream);
            lock (mClients)
                mClients.Remove(kClient);
            kClient.Close();
        }

        internal List<Protocol> Answer(Protocol kRequest, Protocol kLogin, WD_Struct.UserDataInfo kUser = null, WD_Struct.UserCommunityInfo kCommunity = null)
        {
            List<Protocol> kReplies = new List<Protocol>();
            string szName = kRequest.repository_id();
            if (szName == "WD_ProtocolSystem.CGS_PING_REQ")
            {
                kReplies.Add(kRequest);
                return kReplies;
            }

            Place(kRequest);

            // "<request> <field>=<value>" answers only the requests with that field value (e.g. another account's login), or,
            // for a field of the login and not of the request, the requests of the account logged in with it; several
            // "<field>=<value>" (each ends at a space before the next "<field>=") must all hold; "<request> [<field>=<value>]
            // after <other request> [<field>=<value>]" answers them when the other request (with that value) came since the
            // last request of this name (the state it left, e.g. a withdrawal before the next login). The last key that matches answers.
            foreach (string szKey in mReplies.Keys)
            {
                string szCondition = szKey.StartsWith(kRequest.repository_id() + " ") ? szKey.Substring(szKey.IndexOf(' ')) : null;
                int nAfter = szCondition == null ? -1 : szCondition.IndexOf(" after ", StringComparison.Ordinal);
                if (szCondition != null && Array.TrueForAll(Regex.Split(nAfter < 0 ? szCondition : szCondition.Substring(0, nAfter), @" (?=\w+=)"), c => c == "" || Holds(c, kRequest, kLogin))
                    && (nAfter < 0 || CameSince(szCondition.Substring(nAfter + 7), kRequest.repository_id())))
                    szName = szKey;
            }
            // A request the client sends again with the same fields (a queue's second completion) is
            // answered by "<key> #<n>" where there is one.
            int nTimes;
            lock (mTimes)
                mTimes[szName] = nTimes = (mTimes.TryGetValue(szName, out nTimes) ? nTimes : 0) + 1;
            if (mReplies.Keys.Contains(szName + " #" + nTimes))
                szName += " #" + nTimes;
            if (mReplies.Keys.Contains(szName))
            {
                foreach (JsonData kEntry in mReplies[szName])
                {
                    string szMessage = (string)kEntry["message"];
                    Protocol kReply = mFactories[szMessage].getProtocol();
                    bool bReply = IsReply(szMessage);
                    Total(kReply, bReply ? kUser : null, kCommunity, false);
                    Fill(kReply, kEntry, kRequest);
                    Total(kReply, bReply ? kUser : null, kCommunity, true);
                    kReply.m_nTag = bReply ? kRequest.m_nTag : 0;
                    WD_ProtocolTown.GCS_CREATE_BUILDING_ACK kBuilt = kReply as WD_ProtocolTown.GCS_CREATE_BUILDING_ACK;
                    if (kBuilt != null)
                        lock (mReplies)
                            Place(mReplies, kBuilt.m_kBuildingInfo.m_nBuildingDBKey, kBuilt.m_kBuildingInfo.m_stPos);
                    kReplies.Add(kReply);
                }
                return kReplies;
            }

            ProtocolFactory kAck = FindReply(szName, "_REQ", "_ACK") ?? FindReply(szName, "_REQ", "_NAK");
            if (kAck == null)
            {
                if (szName.EndsWith("_REQ"))
                    Log.WriteLine("[GameServer] no ACK or NAK class for " + szName);
                return kReplies;
            }
            Protocol kDefault = kAck.getProtocol();
            Total(kDefault, kUser, kCommunity, false);
            kDefault.m_nTag = kRequest.m_nTag;
            kReplies.Add(kDefault);
            return kReplies;
        }

        // A layout the client saves (one building moved, or the town's layout), and where a new
        // building stands, is the one the data file's buildings of its key hold from then on, as the
        // game server keeps it: the building list a later CGS_BUILDING_LIST_REQ gets holds the saved
        // positions, and a completion's building info the new building's.
        private void Place(Protocol kRequest)
        {
            WD_ProtocolTown.CGS_BUILDING_MOVE_REQ kMove = kRequest as WD_ProtocolTown.CGS_BUILDING_MOVE_REQ;
            WD_ProtocolTown.CGS_MOVE_BUILDINGLIST_REQ kLayout = kRequest as WD_ProtocolTown.CGS_MOVE_BUILDINGLIST_REQ;
            lock (mReplies)
            {
                if (kMove != null)
                    Place(mReplies, kMove.m_nBuildingDBKey, kMove.m_kPos);
                if (kLayout != null)
                    foreach (WD_Struct.BuildingMoveData kData in kLayout.m_kList.elementVector)
                        Place(mReplies, kData.m_nBDIdentity, kData.m_kPos);
            }
        }

        private static void Place(JsonData kJson, long nBuildingDBKey, WD_Struct.NetFloatPos kPos)
        {
            if (kJson.IsObject && kJson.Keys.Contains("m_nBuildingDBKey") && kJson.Keys.Contains("m_nBuildingIndex")
                && kJson["m_nBuildingDBKey"].ToString() == nBuildingDBKey.ToString(CultureInfo.InvariantCulture)
                && !(kJson.Keys.Contains("m_stPos") && kJson["m_stPos"].IsString))
            {
                kJson["m_stPos"] = new JsonData();
                kJson["m_stPos"]["m_fPosX"] = (double)kPos.m_fPosX;
                kJson["m_stPos"]["m_fPosY"] = (double)kPos.m_fPosY;
            }
            if (kJson.IsArray)
                for (int i = 0; i < kJson.Count; i++)
                    Place(kJson[i], nBuildingDBKey, kPos);
            if (kJson.IsObject)
                foreach (string szKey in kJson.Keys)
                    Place(kJson[szKey], nBuildingDBKey, kPos);
        }

        // The user data's field of each total a reply names (m_nTotalGold, m_nTotMiniGamePoint ...),
        // or its community's (the stage and defence-stage keys); the key counts and the level some
        // replies name by a field of their own.
        private static readonly Dictionary<string, string> Totals = new Dictionary<string, string>
        {
            { "Gold", "m_nGold" }, { "Mana", "m_nCrystal" }, { "ManaStone", "m_nCrystal" }, { "CashPoint", "m_nZen" },
            { "Soul", "m_nHeroAcquireExp" }, { "MiniGamePoint", "m_nMiniGamePoint" }, { "HonorPoint", "m_nHonorPoint" },
            { "BattlePoint", "m_nBattlePoint" }, { "WinCount", "m_nWinCount" }, { "DefeatCount", "m_nDefeatCount" },
            { "StageKey", "m_nStageKeyCount" }, { "StageKeyCount", "m_nStageKeyCount" }, { "m_nKeyCount", "m_nStageKeyCount" },
            { "DefenceStageKey", "m_nDefenceStageKeyCount" }, { "m_nKeyTotCount", "m_nDefenceStageKeyCount" }, { "m_nUpgradeLevel", "m_wLevel" },
            { "m_nResultGold", "m_nGold" }
        };

        // A reply's totals (in its structs too, not in an added amount's) take the user's (bKeep false),
        // or the user's take the reply's (bKeep true: what the connection is told now); a login's
        // user data and community become the user's; a user level struct's level and experience are the user's.
        private static void Total(object kReply, WD_Struct.UserDataInfo kUser, WD_Struct.UserCommunityInfo kCommunity, bool bKeep)
        {
            if (kUser == null)
                return;
            foreach (FieldInfo kField in kReply.GetType().GetFields())
            {
                Match kTotal = Regex.Match(kField.Name, "^m_nTot(?:al)?(\\w+)$");
                string szUser;
                object kValue = kField.GetValue(kReply);
                if ((kTotal.Success && Totals.TryGetValue(kTotal.Groups[1].Value, out szUser)) || Totals.TryGetValue(kField.Name, out szUser))
                    Keep(kReply, kField, typeof(WD_Struct.UserDataInfo).GetField(szUser) != null ? (object)kUser : kCommunity, szUser, bKeep);
                else if (kReply is WD_Struct.UserLevelInfo)
                    Keep(kReply, kField, kUser, kField.Name, bKeep);
                else if (kValue is WD_Struct.UserDataInfo && bKeep)
                    kUser.CopyFrom((WD_Struct.UserDataInfo)kValue);
                else if (kValue is WD_Struct.UserCommunityInfo && bKeep)
                    kCommunity.CopyFrom((WD_Struct.UserCommunityInfo)kValue);
                else if (kValue is Protocol && !kField.Name.Contains("Add"))
                    Total(kValue, kUser, kCommunity, bKeep);
            }
        }

        // The reply's field takes the holder's field of that name (the user data's or its community's), or gives it (bKeep).
        private static void Keep(object kReply, FieldInfo kField, object kHolder, string szField, bool bKeep)
        {
            FieldInfo kUserField = kHolder == null ? null : kHolder.GetType().GetField(szField);
            if (kUserField == null || kField.DeclaringType == typeof(Protocol))
                return;
            if (bKeep)
                kUserField.SetValue(kHolder, Convert.ChangeType(kField.GetValue(kReply), kUserField.FieldType, CultureInfo.InvariantCulture));
            else
                kField.SetValue(kReply, Convert.ChangeType(kUserField.GetValue(kHolder), kField.FieldType, CultureInfo.InvariantCulture));
        }

        // "<field>=<value>": the request's field, or the login's where the request has no such field, has the value.
        private static bool Holds(string szCondition, Protocol kRequest, Protocol kLogin)
        {
            string[] kMatch = szCondition.Split('=');
            object kHolder = kMatch.Length != 2 ? null : kRequest.GetType().GetField(kMatch[0]) != null ? kRequest : kLogin;
            FieldInfo kField = kHolder == null ? null : kHolder.GetType().GetField(kMatch[0]);
            return kField != null && Convert.ToString(kField.GetValue(kHolder), CultureInfo.InvariantCulture) == kMatch[1];
        }

        // Whether a request named szOther came since the previous request named szName ("<other> <field>=<value>":
        // the last such request had the value, e.g. the buff whose production a cancel ends).
        private bool CameSince(string szOther, string szName)
        {
            string[] kOther = szOther.Split(' ');
            lock (Received)
                for (int i = Received.Count - 2; i >= 0; i--)
                    if (Received[i].repository_id() == kOther[0])
                        return Array.TrueForAll(kOther, c => c == kOther[0] || Holds(c, Received[i], null));
                    else if (Received[i].repository_id() == szName)
                        return false;
            return false;
        }

        private static bool IsReply(string szMessage)
        {
            return szMessage.EndsWith("_ACK") || szMessage.EndsWith("_NAK");
        }

        // "NS.CGS_X_REQ" is answered by "NS.<any prefix>_X_ACK" (GSC_, SBC_, LSC_ ...); "NS.CCTS_X_NTF"
        // is relayed as "NS.<any prefix>_X_BRC".
        internal ProtocolFactory FindReply(string szRequest, string szFrom, string szTo)
        {
            if (!szRequest.EndsWith(szFrom))
                return null;
            string szWanted = WithoutPrefix(szRequest.Substring(0, szRequest.Length - 4));
            foreach (KeyValuePair<string, ProtocolFactory> kPair in mFactories)
                if (kPair.Key.EndsWith(szTo) && WithoutPrefix(kPair.Key.Substring(0, kPair.Key.Length - 4)) == szWanted)
                    return kPair.Value;
            return null;
        }

        // The connections registered on the chat or guild-event server, with their register request.
        private readonly Dictionary<NetworkStream, Protocol> mMembers = new Dictionary<NetworkStream, Protocol>();

        // A register request makes the connection a member of its room (the chat; or its guild). A
        // member's _NTF goes to every member of the room as the _BRC of the same name, carrying the
        // fields of the same name in the sender's register request and in the NTF, and the sender's
        // identity in the identity fields neither names (who chatted, who left).
        private void Relay(NetworkStream kStream, Protocol kRequest)
        {
            string szName = kRequest.repository_id();
            ProtocolFactory kBroadcast = FindReply(szName, "_NTF", "_BRC");
            Protocol kSender;
            List<NetworkStream> kRoom = new List<NetworkStream>();
            lock (mMembers)
            {
                if (szName == "WD_ProtocolChat.CCTS_USER_REGISTER_REQ" || szName == "WD_ProtocolGuildEvent.CGES_USER_REGISTER_REQ")
                    mMembers[kStream] = kRequest;
                if (kBroadcast == null || !mMembers.TryGetValue(kStream, out kSender))
                    return;
                foreach (KeyValuePair<NetworkStream, Protocol> kMember in mMembers)
                    if (Room(kMember.Value) == Room(kSender))
                        kRoom.Add(kMember.Key);
            }
            foreach (NetworkStream kMember in kRoom)
            {
                Protocol kReply = kBroadcast.getProtocol();
                foreach (FieldInfo kField in kReply.GetType().GetFields())
                {
                    if (kField.DeclaringType == typeof(Protocol))
                        continue;
                    object kSource = kRequest.GetType().GetField(kField.Name) != null ? kRequest : kSender;
                    FieldInfo kFrom = kSource.GetType().GetField(kField.Name);
                    if (kFrom != null && kFrom.FieldType == kField.FieldType)
                        kField.SetValue(kReply, kFrom.GetValue(kSource));
                    else if (kField.Name.StartsWith("m_n") && kField.Name.EndsWith("Identity"))
                        kField.SetValue(kReply, kSender.GetType().GetField("m_nUserIdentity").GetValue(kSender));
                }
                Send(kMember, kReply);
            }
        }

        // The message group, and the guild for guild events.
        private static string Room(Protocol kMember)
        {
            FieldInfo kGuild = kMember.GetType().GetField("m_nGuildIdentity");
            return kMember.GetType().Namespace + (kGuild == null ? "" : "/" + kGuild.GetValue(kMember));
        }

        // "NS.CGS_X" -> "NS.X"
        private static string WithoutPrefix(string szName)
        {
            int nDot = szName.LastIndexOf('.');
            int nBar = szName.IndexOf('_', nDot + 1);
            return nBar < 0 ? szName : szName.Substring(0, nDot + 1) + szName.Substring(nBar + 1);
        }

        // Each connection's totals (Serve's): a push's (a raid's result to its defender) are the connection's too.
        private readonly Dictionary<NetworkStream, WD_Struct.UserDataInfo> mUsers = new Dictionary<NetworkStream, WD_Struct.UserDataInfo>();

        internal void Send(NetworkStream kStream, Protocol kReply)
        {
            WD_Struct.UserDataInfo kUser;
            lock (mUsers)
                mUsers.TryGetValue(kStream, out kUser);
            if (!IsReply(kReply.repository_id()))
                Total(kReply, kUser, null, true);
            Packet kPacket = new Packet();
            kReply.WritePacket(kPacket);
            kPacket.setValidPacket(true);
            lock (kStream)
                kStream.Write(kPacket.getPacketBuffer(), 0, kPacket.getPacketSize());
            lock (Sent)
                Sent.Add(kReply);
            Log.WriteLine("[GameServer] send " + kReply.repository_id() + " tag " + kReply.m_nTag);
        }

        // Sets the fields the JSON object names (nested objects and lists too); the others keep their defaults.
        public static void Fill(object kTarget, JsonData kJson, Protocol kRequest = null)
        {
            foreach (string szKey in kJson.Keys)
            {
                if (szKey == "message")
                    continue;
                FieldInfo kField = kTarget.GetType().GetField(szKey, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (kField == null)
                    throw new InvalidDataException(kTarget.GetType().FullName + " has no field " + szKey);
                kField.SetValue(kTarget, Value(kField.FieldType, kField.GetValue(kTarget), kJson[szKey], kRequest));
            }
        }

        // "<field>.<field>...": the request's field, or a field of its field; through a list, the sum of its items'.
        private static object Field(object kObject, string szPath)
        {
            int nDot = szPath.IndexOf('.');
            object kValue = kObject.GetType().GetField(nDot < 0 ? szPath : szPath.Substring(0, nDot)).GetValue(kObject);
            if (nDot < 0)
                return kValue;
            if (!(kValue is IList))
                return Field(kValue, szPath.Substring(nDot + 1));
            long nSum = 0;
            foreach (object kItem in (IList)kValue)
                nSum += Convert.ToInt64(Field(kItem, szPath.Substring(nDot + 1)), CultureInfo.InvariantCulture);
            return nSum;
        }

        private static object Value(Type kType, object kCurrent, JsonData kJson, Protocol kRequest)
        {
            string szValue = kJson.IsString && kRequest != null ? (string)kJson : "";
            if (szValue.StartsWith("$m_"))
            {
                object kValue = Field(kRequest, szValue.Substring(1));
                return kType.IsInstanceOfType(kValue) ? kValue : Convert.ChangeType(kValue, kType, CultureInfo.InvariantCulture);
            }
            // "<n>+<change>" (or "-"): the change from n; "<n>*<value>": n times the value (a price times the count asked).
            Match kBase = Regex.Match(szValue, "^(\\d+)([-+*])(.+)$");
            if (kType.IsPrimitive && kBase.Success)
            {
                long nBase = long.Parse(kBase.Groups[1].Value, CultureInfo.InvariantCulture);
                if (kBase.Groups[2].Value != "*")
                    return Value(kType, nBase, new JsonData(kBase.Groups[2].Value + kBase.Groups[3].Value), kRequest);
                long nTimes = Convert.ToInt64(Value(typeof(long), null, new JsonData(kBase.Groups[3].Value), kRequest), CultureInfo.InvariantCulture);
                return Convert.ChangeType(nBase * nTimes, kType, CultureInfo.InvariantCulture);
            }
            if (kType.IsPrimitive && (szValue.StartsWith("+") || szValue.StartsWith("-")))
            {
                long nChange = Convert.ToInt64(Value(typeof(long), null, new JsonData(szValue.Substring(1)), kRequest), CultureInfo.InvariantCulture);
                return Convert.ChangeType(Convert.ToInt64(kCurrent, CultureInfo.InvariantCulture) + (szValue[0] == '-' ? -nChange : nChange), kType, CultureInfo.InvariantCulture);
            }
            if (kType == typeof(string))
                return (string)kJson;
            if (kType.IsEnum)
                return kJson.IsString ? Enum.Parse(kType, (string)kJson) : Enum.ToObject(kType, Convert.ToInt64(kJson.ToString(), CultureInfo.InvariantCulture));
            if (kType.IsPrimitive)
                return Convert.ChangeType(kJson.ToString(), kType, CultureInfo.InvariantCulture);
            if (typeof(IList).IsAssignableFrom(kType))
            {
                IList kList = (IList)(kCurrent ?? Activator.CreateInstance(kType));
                kList.Clear();
                foreach (JsonData kItem in kJson)
                    kList.Add(Value(kType.GetGenericArguments()[0], null, kItem, kRequest));
                return kList;
            }
            object kObject = kCurrent ?? Activator.CreateInstance(kType);
            Fill(kObject, kJson, kRequest);
            return kObject;
        }
    }
}
