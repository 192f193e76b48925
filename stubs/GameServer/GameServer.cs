// Stands in for the game server (TCP, ReaL frames) the client logs in to. It is not a game server:
// it reads each request with the project's own ReaL core and message classes and answers it from
// the data file (account.json: request name, or "<request name> <field>=<value>" for the requests
// with that value (or of the account whose login had it), optionally "... after <request name>"
// once that request came (with a "<field>=<value>" of its own), → the messages sent back, with their
// field values; "<that key> #<n>" answers the n-th request so matched; a value "$<request field>" is the
// request's value of that field ("$<field>.<field>" a field of it, summed over a list), and "+<n>" or
// "-<n>" (n a whole number or "$<request field>") changes the field's value by n, "<m>+<n>" changes m,
// "<m>*<n>" is m times n), echoes pings, answers a change of account with the nickname and level the named
// account's login gives, and answers every other request with its ACK at default values
// (its NAK where the request has no ACK). The player's totals a reply carries and the data file does
// not name (gold, mana, zen, soul, mini-game, honor and battle points, wins, defeats, stage and
// defence-stage keys, level and experience: m_nTotal..., m_nTot..., the key counts, also in its
// user-point and user-level structs) are the last the connection was told (by a push too), its login's
// at first, so a reply states what a step changes; a reply whose change would take a total below zero
// is not sent: the request's NAK is, with its group's not-enough code for that total (eFailure_NotEnoughGold
// ...), and the totals stay (see Refuse). A condition "<field>~<regex>" holds for the
// requests whose field matches the expression. What an account (its login's ID) built, upgraded, cleared, moved,
// repaired and recruited is kept for its later building lists, building replies and recruit replies, the
// soldiers it placed at or returned from each guardian (its own and its guild's) for its later guardian,
// recruit, soldier and guild unit lists (see Guard), its resource buildings' production for its resource lists and
// harvests (see Produce: the WD_Building sheet rows of stubs/PatchServer/Sheets), its
// storehouse (with the gems its slots took and gave back) for its gem combinations, its heroes' kinds for its
// hero book (see Book), its bought shield for its shield time replies (see Shield), and its guild's members and
// its friends, as its accepts,
// refusals, grade changes, kicks, friend requests and deletes left them, for its later member and
// friend lists (see Keep, Players); a guild it made has its maker alone, and its join request waits in the
// member lists of the accounts (of every connection) of the guild it names until one accepts or refuses it,
// and another guild's detail carries the members an account of that guild keeps (see Guild); its login
// tells it the guild it waits for, or the one that accepted it (see Joined); a ranking list's own ranking
// is the account's (see Rank). What it
// told the account of each identity (a
// hero's or building's DB key, and their gem slots) is kept (see Tell): a "+<n>"/"-<n>" of a reply to
// a request naming it changes that, "<request field>.<field>=<value>" (or ">=<n>") tests it, and
// "$new" is a DB key of its own in the account ("$next.<column>": a column of the sheet row of its
// building's next level, see Next); a number field's value {"<field>": {"<n>": <value>,
// ...}} is the value of the greatest <n> not above the reply's <field> (a level from the soul),
// "<list field>=<value>" holds when the request's list holds the value, and a value {"$<list field>":
// {"<conditions>": <value>, ...}} sums, over the identities the request's list holds, the value of the
// first conditions ("<field>=<value>" or ">=<n>") what was told of it meets (see Each). Replies carry the request's
// tag; pushes (NTF) carry tag 0. Every message received and sent is logged.
// The chat server and the guild-event server that the replies name ("$port" in the data file, chat
// channel 2 "$channel2", a port of its own) are this same server: it relays a client's chat or guild
// event to the room, the channel's or the guild's (see Relay). The raids' battle relay is BattleRelay.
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
        private TcpListener mChannel2; // chat channel 2's address (see Start)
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
            new Thread(() => AcceptLoop(mListener)) { IsBackground = true, Name = "GameServer" }.Start();
            // Chat channel 2 is this server at an address of its own ("$channel2"), the next free port
            // below (the channel list's port is a short), so a chat room is known by the address its
            // members joined (see Room).
            for (int nPort2 = Port - 1; mChannel2 == null; nPort2--)
            {
                try
                {
                    mChannel2 = new TcpListener(IPAddress.Loopback, nPort2);
                    mChannel2.Start();
                }
                catch (SocketException)
                {
                    mChannel2 = null;
                }
            }
            Put("$channel2", ((IPEndPoint)mChannel2.LocalEndpoint).Port);
            new Thread(() => AcceptLoop(mChannel2)) { IsBackground = true, Name = "GameServer channel 2" }.Start();
        }

        // A value of the data file that starts with the variable gets the value: "$port" is the
        // port of this listener ("$channel2" chat channel 2's), "$patch/<file>" a file of the patch server (its host puts the URL).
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
            mChannel2.Stop();
            lock (mClients)
            {
                foreach (TcpClient kClient in mClients)
                    kClient.Close();
            }
        }

        private void AcceptLoop(TcpListener kListener)
        {
            try
            {
                while (true)
                {
                    TcpClient kClient = kListener.AcceptTcpClient();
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
                        Battles.Answer(kStream, kRequest, Keep(kRequest, kLogin, Answer(kRequest, kLogin, kUser, kCommunity)));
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
            // A change of account is answered with the nickname and level of the account it names, as that account's
            // login gives them, or with that login's refusal code.
            if (kRequest is WD_ProtocolAuth.CGS_CHANGE_ACCOUNT_REQ kChange)
            {
                WD_ProtocolAuth.CGS_USER_LOGIN_REQ kNamed = new WD_ProtocolAuth.CGS_USER_LOGIN_REQ { m_szPID = kChange.m_szPID };
                Protocol kNamedLogin = Answer(kNamed, kNamed)[0];
                WD_ProtocolAuth.GSC_USER_LOGIN_ACK kNamedUser = kNamedLogin as WD_ProtocolAuth.GSC_USER_LOGIN_ACK;
                kReplies.Add(kNamedUser != null ? new WD_ProtocolAuth.GSC_CHANGE_ACCOUNT_ACK { m_szNick = kNamedUser.m_UserBase.m_szUserNick, m_nLevel = kNamedUser.m_UserData.m_wLevel }
                    : (Protocol)new WD_ProtocolAuth.GSC_CHANGE_ACCOUNT_NAK { m_wErrorCode = ((WD_ProtocolAuth.GSC_USER_LOGIN_NAK)kNamedLogin).m_wErrorCode });
                kReplies[0].m_nTag = kRequest.m_nTag;
                return kReplies;
            }

            // "<request> <field>=<value>" answers only the requests with that field value (e.g. another account's login), or,
            // for a field of the login and not of the request, the requests of the account logged in with it; several
            // "<field>=<value>" (each ends at a space before the next "<field>=") must all hold; "<request> [<field>=<value>]
            // after <other request> [<field>=<value>]" answers them when the other request (with that value) came since the
            // last request of this name (the state it left, e.g. a withdrawal before the next login). The last key that matches answers. A condition
            // "<field>~<regex>" holds where the request's field matches the expression (a name out of its length).
            foreach (string szKey in mReplies.Keys)
            {
                string szCondition = szKey.StartsWith(kRequest.repository_id() + " ") ? szKey.Substring(szKey.IndexOf(' ')) : null;
                int nAfter = szCondition == null ? -1 : szCondition.IndexOf(" after ", StringComparison.Ordinal);
                if (szCondition != null && Array.TrueForAll(Regex.Split(nAfter < 0 ? szCondition : szCondition.Substring(0, nAfter), @" (?=[\w.]+(?:>?=|~))"), c => c == "" || Holds(c, kRequest, kLogin))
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
                Account kAccount = Of(kLogin);
                foreach (JsonData kEntry in mReplies[szName])
                {
                    string szMessage = (string)kEntry["message"];
                    Protocol kReply = mFactories[szMessage].getProtocol();
                    bool bReply = IsReply(szMessage);
                    Total(kReply, bReply ? kUser : null, kCommunity, false);
                    JsonData kValues = Next(kAccount, Recall(kAccount, kReply, kEntry, kRequest), kRequest);
                    if (kValues == null)
                    {
                        Protocol kNak = FindReply(kRequest.repository_id(), "_REQ", "_NAK").getProtocol();
                        kNak.m_nTag = kRequest.m_nTag;
                        return new List<Protocol> { kNak };
                    }
                    Fill(kReply, kValues, kRequest);
                    Produce(kAccount, kRequest, kReply);
                    Protocol kRefusal = bReply ? Refuse(kRequest, kReply) : null;
                    if (kRefusal != null)
                        return new List<Protocol> { kRefusal };
                    Total(kReply, bReply ? kUser : null, kCommunity, true);
                    Tell(kAccount, kReply, Identity(kRequest, null));
                    kReply.m_nTag = bReply ? kRequest.m_nTag : 0;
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
                    Share(kReply, kField, typeof(WD_Struct.UserDataInfo).GetField(szUser) != null ? (object)kUser : kCommunity, szUser, bKeep);
                else if (kReply is WD_Struct.UserLevelInfo)
                    Share(kReply, kField, kUser, kField.Name, bKeep);
                else if (kValue is WD_Struct.UserDataInfo && bKeep)
                    kUser.CopyFrom((WD_Struct.UserDataInfo)kValue);
                else if (kValue is WD_Struct.UserCommunityInfo && bKeep)
                    kCommunity.CopyFrom((WD_Struct.UserCommunityInfo)kValue);
                else if (kValue is Protocol && !kField.Name.Contains("Add"))
                    Total(kValue, kUser, kCommunity, bKeep);
            }
        }

        // A reply whose change would take a total below zero is not sent, nor are the totals told: the request's
        // NAK is, with the code of its group's results (eNetResultGame ...) for that total's shortage
        // ("..._NotEnoughGold" for m_nTotalGold, "..._NotEnoughManaStone" for m_nTotalMana ...).
        private Protocol Refuse(Protocol kRequest, object kReply)
        {
            string szShort = Short(kReply);
            ProtocolFactory kNak = szShort == null ? null : FindReply(kRequest.repository_id(), "_REQ", "_NAK");
            Type kResults = kNak == null ? null : Array.Find(typeof(Protocol).Assembly.GetTypes(), t => t.IsEnum && t.Namespace == kRequest.GetType().Namespace && t.Name.StartsWith("eNetResult"));
            string szCode = kResults == null ? null : Array.Find(Enum.GetNames(kResults), n => n.Contains("_NotEnough" + szShort));
            if (szCode == null)
                return null;
            Protocol kRefusal = kNak.getProtocol();
            FieldInfo kError = kRefusal.GetType().GetField("m_wErrorCode");
            kError.SetValue(kRefusal, Convert.ChangeType(Enum.Parse(kResults, szCode), kError.FieldType, CultureInfo.InvariantCulture));
            kRefusal.m_nTag = kRequest.m_nTag;
            return kRefusal;
        }

        // The total (its Totals name: "Gold" for m_nTotalGold) the reply or a struct of it holds below zero.
        private static string Short(object kReply)
        {
            foreach (FieldInfo kField in kReply.GetType().GetFields())
            {
                Match kTotal = Regex.Match(kField.Name, "^m_nTot(?:al)?(\\w+)$");
                object kValue = kField.GetValue(kReply);
                string szShort = kValue is Protocol && !kField.Name.Contains("Add") ? Short(kValue) : null;
                if (kTotal.Success && Totals.ContainsKey(kTotal.Groups[1].Value) && kField.FieldType.IsPrimitive && Convert.ToInt64(kValue, CultureInfo.InvariantCulture) < 0)
                    return kTotal.Groups[1].Value;
                if (szShort != null)
                    return szShort;
            }
            return null;
        }

        // The reply's field takes the holder's field of that name (the user data's or its community's), or gives it (bKeep).
        private static void Share(object kReply, FieldInfo kField, object kHolder, string szField, bool bKeep)
        {
            FieldInfo kUserField = kHolder == null ? null : kHolder.GetType().GetField(szField);
            if (kUserField == null || kField.DeclaringType == typeof(Protocol))
                return;
            if (bKeep)
                kUserField.SetValue(kHolder, Convert.ChangeType(kField.GetValue(kReply), kUserField.FieldType, CultureInfo.InvariantCulture));
            else
                kField.SetValue(kReply, Convert.ChangeType(kUserField.GetValue(kHolder), kField.FieldType, CultureInfo.InvariantCulture));
        }

        // "<field>=<value>": the request's field, or the login's where the request has no such field, has the value
        // (a list field: holds it); "<request field>.<field>=<value>" (or ">=<number>"): see Told.
        private bool Holds(string szCondition, Protocol kRequest, Protocol kLogin)
        {
            if (Regex.IsMatch(szCondition, @"^\w+~"))
                return Like(szCondition, kRequest);
            string[] kMatch = szCondition.Split('=');
            if (kMatch.Length == 2 && kMatch[0].Contains("."))
                return Told(Of(kLogin), kRequest, kMatch[0].TrimEnd('>'), kMatch[1], kMatch[0].EndsWith(">"));
            object kHolder = kMatch.Length != 2 ? null : kRequest.GetType().GetField(kMatch[0]) != null ? kRequest : kLogin;
            FieldInfo kField = kHolder == null ? null : kHolder.GetType().GetField(kMatch[0]);
            return kField != null && (Convert.ToString(kField.GetValue(kHolder), CultureInfo.InvariantCulture) == kMatch[1] || Holds(kField.GetValue(kHolder), kMatch[1]));
        }

        // "<field>~<regex>": the request's field (a text) matches the regular expression (e.g. a name out of its length).
        private static bool Like(string szCondition, Protocol kRequest)
        {
            int nTilde = szCondition.IndexOf('~');
            FieldInfo kField = kRequest.GetType().GetField(szCondition.Substring(0, nTilde));
            return kField != null && Regex.IsMatch(Convert.ToString(kField.GetValue(kRequest), CultureInfo.InvariantCulture), szCondition.Substring(nTilde + 1));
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

        // What was told to each account (Account.mTold) of each identity (a DB key; "<key>/<slot>" for its
        // gem slots): the fields of the structs that carry the key (the login's heroes and buildings, a
        // reply's new hero or building) and of the replies to a request that names it (its first
        // m_n...Identity field, else its m_n...DBKey field, with its m_bySlotIndex where it has one), totals
        // aside; fields are known by their name without its type prefix (m_nGrade is m_byGrade). A reply's
        // "+<n>"/"-<n>" changes what was told of its request's identity ("+0" is what was told), and a value
        // "$new" is one above the largest value of its field told to the account so far (a new hero's or
        // building's own DB key).
        private static string Identity(Protocol kRequest, string szField)
        {
            FieldInfo[] kFields = kRequest.GetType().GetFields();
            FieldInfo kField = szField != null ? kRequest.GetType().GetField(szField) : Array.Find(kFields, f => f.Name.StartsWith("m_n") && f.Name.EndsWith("Identity")) ?? Array.Find(kFields, f => f.Name.StartsWith("m_n") && f.Name.EndsWith("DBKey"));
            FieldInfo kSlot = kRequest.GetType().GetField("m_bySlotIndex");
            return kField == null ? null : Convert.ToString(kField.GetValue(kRequest), CultureInfo.InvariantCulture) + (kSlot == null ? "" : "/" + kSlot.GetValue(kRequest));
        }

        private static string Bare(string szField)
        {
            return Regex.Replace(szField, "^m_[a-z]+", "");
        }

        private static void Tell(Account kAccount, object kObject, string szIdentity)
        {
            FieldInfo[] kFields = kObject.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public);
            FieldInfo kKey = Array.Find(kFields, f => f.Name.EndsWith("DBKey") && f.FieldType.IsPrimitive);
            FieldInfo kSlot = kObject.GetType().GetField("m_nSlotIndex");
            if (kKey != null)
                szIdentity = Convert.ToString(kKey.GetValue(kObject), CultureInfo.InvariantCulture);
            else if (kSlot != null && szIdentity != null)
                szIdentity = szIdentity.Split('/')[0] + "/" + kSlot.GetValue(kObject);
            foreach (FieldInfo kField in kFields)
            {
                object kValue = kField.GetValue(kObject);
                if (kField.DeclaringType == typeof(Protocol) || kValue == null)
                    continue;
                if (kValue is IList)
                {
                    foreach (object kItem in (IList)kValue)
                        if (kItem != null && kItem.GetType().Assembly == typeof(Protocol).Assembly && kItem.GetType().IsClass)
                            Tell(kAccount, kItem, szIdentity);
                }
                else if (kValue.GetType().Assembly == typeof(Protocol).Assembly && kValue.GetType().IsClass)
                    Tell(kAccount, kValue, szIdentity);
                else if (szIdentity != null && (kField.FieldType.IsPrimitive || kField.FieldType.IsEnum) && !kField.Name.StartsWith("m_nTot"))
                    lock (kAccount.mTold)
                    {
                        if (!kAccount.mTold.ContainsKey(szIdentity))
                            kAccount.mTold[szIdentity] = new Dictionary<string, object>();
                        kAccount.mTold[szIdentity][Bare(kField.Name)] = kValue;
                    }
            }
        }

        private static JsonData Recall(Account kAccount, Protocol kReply, JsonData kEntry, Protocol kRequest)
        {
            lock (kAccount.mTold)
            {
                Dictionary<string, object> kTold;
                object kValue;
                if (kAccount.mTold.TryGetValue(Identity(kRequest, null) ?? "", out kTold))
                    foreach (string szKey in kEntry.Keys)
                    {
                        FieldInfo kField = kReply.GetType().GetField(szKey);
                        if (kField != null && kEntry[szKey].IsString && Regex.IsMatch((string)kEntry[szKey], "^[+-]") && kTold.TryGetValue(Bare(szKey), out kValue))
                            kField.SetValue(kReply, Convert.ChangeType(kValue, kField.FieldType, CultureInfo.InvariantCulture));
                    }
                string szJson = kEntry.ToJson();
                if (szJson.Contains("{\"$"))
                    szJson = Each(kAccount, JsonMapper.ToObject(szJson), kRequest).ToJson();
                else if (!szJson.Contains("\"$new\""))
                    return kEntry;
                return JsonMapper.ToObject(Regex.Replace(szJson, "\"(\\w+)\":\"\\$new\"", m => "\"" + m.Groups[1].Value + "\":" + (Largest(kAccount, Bare(m.Groups[1].Value)) + 1)));
            }
        }

        // A value {"$<request list field>": {"<conditions>": <value>, ...}} is the sum, over the identities the
        // request's list holds, of the value of the first conditions that what was told of the identity meets
        // ("<field>=<value>" or "<field>>=<n>", space-separated, see Told; none: nothing); "+<n>"/"-<n>"
        // values sum to a change (e.g. the soul and mana each sacrificed hero gives by its class and level).
        private static JsonData Each(Account kAccount, JsonData kJson, Protocol kRequest)
        {
            if (kJson.IsArray)
                for (int i = 0; i < kJson.Count; i++)
                    kJson[i] = Each(kAccount, kJson[i], kRequest);
            if (!kJson.IsObject)
                return kJson;
            foreach (string szKey in new List<string>(kJson.Keys))
            {
                if (!szKey.StartsWith("$"))
                {
                    kJson[szKey] = Each(kAccount, kJson[szKey], kRequest);
                    continue;
                }
                JsonData kTable = kJson[szKey];
                string szSign = Regex.Match(kTable[0].ToString(), "^[+-]").Value;
                long nSum = 0;
                foreach (object kItem in (IList)Field(kRequest, szKey.Substring(1) + ".elementVector"))
                    foreach (string szConditions in kTable.Keys)
                        if (Array.TrueForAll(szConditions.Split(' '), c => Told(kAccount, Convert.ToString(kItem, CultureInfo.InvariantCulture), c.Split('=')[0].TrimEnd('>'), c.Split('=')[1], c.Contains(">="))))
                        {
                            nSum += long.Parse(kTable[szConditions].ToString().TrimStart('+', '-'), CultureInfo.InvariantCulture);
                            break;
                        }
                return szSign == "" ? new JsonData(nSum) : new JsonData(szSign + nSum);
            }
            return kJson;
        }

        private static long Largest(Account kAccount, string szField)
        {
            long nLargest = 0;
            object kValue;
            foreach (Dictionary<string, object> kTold in kAccount.mTold.Values)
                if (kTold.TryGetValue(szField, out kValue))
                    nLargest = Math.Max(nLargest, Convert.ToInt64(kValue, CultureInfo.InvariantCulture));
            return nLargest;
        }

        // "<request field>.<field>=<value>": what was last told to the account of the identity the request
        // field names has that value (0 if nothing was told), or, with ">=", at least that number.
        private static bool Told(Account kAccount, Protocol kRequest, string szPath, string szValue, bool bAtLeast)
        {
            string[] kPath = szPath.Split('.');
            return Told(kAccount, Identity(kRequest, kPath[0]) ?? "", kPath[1], szValue, bAtLeast);
        }

        private static bool Told(Account kAccount, string szIdentity, string szField, string szValue, bool bAtLeast)
        {
            Dictionary<string, object> kTold;
            object kValue = null;
            lock (kAccount.mTold)
                if (kAccount.mTold.TryGetValue(szIdentity, out kTold))
                    kTold.TryGetValue(Bare(szField), out kValue);
            kValue = kValue ?? 0;
            return bAtLeast ? Convert.ToInt64(kValue, CultureInfo.InvariantCulture) >= long.Parse(szValue, CultureInfo.InvariantCulture)
                : Convert.ToString(kValue, CultureInfo.InvariantCulture) == szValue;
        }

        // Whether a list (a struct's elementVector) holds the value.
        private static bool Holds(object kList, string szValue)
        {
            FieldInfo kElements = kList == null ? null : kList.GetType().GetField("elementVector");
            IList kItems = kElements == null ? null : kElements.GetValue(kList) as IList;
            if (kItems != null)
                foreach (object kItem in kItems)
                    if (Convert.ToString(kItem, CultureInfo.InvariantCulture) == szValue)
                        return true;
            return false;
        }

        // A number field's value {"<field>": {"<n>": <value>, ...}} is the value of the greatest <n> not
        // above the message's <field> once its other values are set (e.g. the level its soul reaches).
        private static void Lookup(object kTarget, JsonData kJson, Protocol kRequest)
        {
            foreach (string szKey in kJson.Keys)
            {
                FieldInfo kField = kTarget.GetType().GetField(szKey, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (kField == null || !kField.FieldType.IsPrimitive || !kJson[szKey].IsObject)
                    continue;
                foreach (string szBy in kJson[szKey].Keys)
                {
                    long nBy = Convert.ToInt64(kTarget.GetType().GetField(szBy).GetValue(kTarget), CultureInfo.InvariantCulture);
                    string szStep = null;
                    foreach (string szAt in kJson[szKey][szBy].Keys)
                        if (long.Parse(szAt, CultureInfo.InvariantCulture) <= nBy && (szStep == null || long.Parse(szAt, CultureInfo.InvariantCulture) > long.Parse(szStep, CultureInfo.InvariantCulture)))
                            szStep = szAt;
                    if (szStep != null)
                        kField.SetValue(kTarget, Value(kField.FieldType, kField.GetValue(kTarget), kJson[szKey][szBy][szStep], kRequest));
                }
            }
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

        // A register request makes the connection a member of its room (the chat channel; or its guild). A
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
                    if (Room(kMember.Key, kMember.Value) == Room(kStream, kSender))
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

        // The message group, the address the member joined (a chat channel's), and the guild for guild events.
        private static string Room(NetworkStream kStream, Protocol kMember)
        {
            FieldInfo kGuild = kMember.GetType().GetField("m_nGuildIdentity");
            return kMember.GetType().Namespace + "/" + kStream.Socket.LocalEndPoint + (kGuild == null ? "" : "/" + kGuild.GetValue(kMember));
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

        // A push whose totals are changes (a raid's result to its defender, answered on the attacker's connection)
        // takes them to the totals of the connection it goes to (none: as they are).
        internal void Change(NetworkStream kStream, Protocol kPush)
        {
            WD_Struct.UserDataInfo kUser = null;
            lock (mUsers)
                if (kStream != null)
                    mUsers.TryGetValue(kStream, out kUser);
            if (kUser != null)
                foreach (string szUser in new HashSet<string>(Totals.Values))
                    if (typeof(WD_Struct.UserDataInfo).GetField(szUser) is FieldInfo kTotal)
                        Add(kPush, szUser, Convert.ToInt64(kTotal.GetValue(kUser), CultureInfo.InvariantCulture));
        }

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
                if (kField.FieldType.IsPrimitive && kJson[szKey].IsObject)
                    continue;
                kField.SetValue(kTarget, Value(kField.FieldType, kField.GetValue(kTarget), kJson[szKey], kRequest));
            }
            Lookup(kTarget, kJson, kRequest);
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

        #region What an account's requests changed
        // What each account (its login's ID) built, cleared, moved, repaired, recruited and was told, kept as a game
        // server keeps it, since the data file answers every account alike. A building of the account (one a
        // building list told it, or a create ACK's) is in its later building lists (UserBuildingList: the login's, a
        // CGS_BUILDING_LIST_REQ's) as the last list or reply about it (a building info) told it, its time left
        // counted down since; an upgrade's ACK starts its upgrade (BS_UPGRADE, the ACK's m_nRemainSec), a zen
        // finish's ends its time, a cancel's makes it idle (a new one's is in none); an obstacle it cleared
        // (CGS_DESTROY_BUILDING_REQ answered with an ACK) is in none; a gimmick it repaired stands (see
        // Repair). A building it moved (CGS_BUILDING_MOVE_REQ,
        // a saved layout's CGS_MOVE_BUILDINGLIST_REQ) or built stands where that put it in every later
        // building info and building list it is told. Its soldiers are the soldier list its first
        // login told it, or a soldier list ACK (a later login's soldier list NTF, a guardian return's, carries them),
        // at the levels its level-ups reached; a recruit's ACK queues at the request's
        // building what the data's list holds (each soldier taking its m_nCompleteSec), a completion makes
        // the queue's first soldier, a zen finish all of them, a cancel takes its count out, a guardian's
        // placings and returns take them out and back (see Guard), and these
        // replies and the recruit list carry the soldiers and the queue as they are then. Its storehouse is
        // the item list it was last told (GSC_STOREHOUSE_ITEM_LIST_NTF) with the items replies add (their
        // m_kAdd... items); a gem combination's items are changes of its counts (the gems used, the one
        // made), and its reply carries the storehouse they leave. Its guild's members and its friends: see Players.
        private class Account
        {
            public readonly Dictionary<long, WD_Struct.BuildingInfo> mBuilt = new Dictionary<long, WD_Struct.BuildingInfo>(); // null: cleared
            public readonly Dictionary<long, DateTime> mSince = new Dictionary<long, DateTime>(); // when each building's time left was told
            public readonly Dictionary<long, WD_Struct.NetFloatPos> mPlaced = new Dictionary<long, WD_Struct.NetFloatPos>();
            public readonly List<WD_Struct.SoldierInfo> mSoldiers = new List<WD_Struct.SoldierInfo>();
            public bool mMustered; // its first login's soldier list came (see Recruit)
            public readonly Dictionary<long, List<WD_Struct.RecruitInfo>> mQueues = new Dictionary<long, List<WD_Struct.RecruitInfo>>();
            public readonly List<WD_Struct.ItemInfo> mItems = new List<WD_Struct.ItemInfo>();
            public readonly HashSet<long> mRepaired = new HashSet<long>(); // see Repair
            public readonly Dictionary<long, DateTime> mHarvested = new Dictionary<long, DateTime>(); // see Produce
            public readonly Dictionary<string, Dictionary<string, object>> mTold = new Dictionary<string, Dictionary<string, object>>(); // see Tell
            public readonly Dictionary<string, WD_GuildStruct.GuildUserInfo> mMembers = new Dictionary<string, WD_GuildStruct.GuildUserInfo>(); // by nick, see Players; null: out
            public readonly Dictionary<int, WD_Struct.FriendInfo> mFriends = new Dictionary<int, WD_Struct.FriendInfo>(); // by identity; null: gone
            public readonly Dictionary<string, List<WD_Struct.SoldierInfo>> mGuardians = new Dictionary<string, List<WD_Struct.SoldierInfo>>(); // by "<building DB key>/<type>", see Guard
            public readonly List<WD_Struct.SoldierInfo> mGuildSoldiers = new List<WD_Struct.SoldierInfo>(); // see Guard
            public WD_ProtocolAuth.GSC_USER_LOGIN_ACK mUser; // its login's reply; its guild and join request: see Guild
            public string mGuild, mJoin;
            public WD_GuildStruct.GuildUserInfo mJoining;
            public WD_ProtocolShop.GSC_BUY_USE_ITEM_ACK mShield; // see Shield
            public DateTime mShielded;
        }

        private readonly Dictionary<string, Account> mAccounts = new Dictionary<string, Account>();

        // The account of the login's ID (before a login, the one of no ID).
        private Account Of(Protocol kLogin)
        {
            WD_ProtocolAuth.CGS_USER_LOGIN_REQ kUser = kLogin as WD_ProtocolAuth.CGS_USER_LOGIN_REQ;
            string szID = kUser == null ? "" : kUser.m_szPID;
            Account kAccount;
            lock (mAccounts)
                if (!mAccounts.TryGetValue(szID, out kAccount))
                    mAccounts[szID] = kAccount = new Account();
            return kAccount;
        }

        private List<Protocol> Keep(Protocol kRequest, Protocol kLogin, List<Protocol> kReplies)
        {
            if (!(kLogin is WD_ProtocolAuth.CGS_USER_LOGIN_REQ))
                return kReplies;
            Account kAccount = Of(kLogin);
            Joined(kAccount, kLogin, kReplies);
            kReplies.ForEach(r => Rank(kLogin, r));
            lock (kAccount)
            {
                Move(kAccount, kRequest);
                foreach (Protocol kReply in kReplies)
                {
                    Build(kAccount, kRequest, kReply);
                    Recruit(kAccount, kRequest, kReply);
                    Store(kAccount, kRequest, kReply);
                    Book(kAccount, kReply);
                    Repair(kAccount, kRequest, kReply);
                    Players(kAccount, kRequest, kReply);
                    Guard(kAccount, kRequest, kReply);
                    Guild(kAccount, kRequest, kReply);
                    Shield(kAccount, kReply);
                }
            }
            foreach (Protocol kReply in kReplies)
                Members(kReply as WD_ProtocolGuild.GSC_OTHER_GUILD_DETAIL_INFO_ACK);
            return kReplies;
        }

        private static void Move(Account kAccount, Protocol kRequest)
        {
            WD_ProtocolTown.CGS_BUILDING_MOVE_REQ kMove = kRequest as WD_ProtocolTown.CGS_BUILDING_MOVE_REQ;
            WD_ProtocolTown.CGS_MOVE_BUILDINGLIST_REQ kLayout = kRequest as WD_ProtocolTown.CGS_MOVE_BUILDINGLIST_REQ;
            if (kMove != null)
                Place(kAccount, kMove.m_nBuildingDBKey, kMove.m_kPos);
            if (kLayout != null)
                foreach (WD_Struct.BuildingMoveData kData in kLayout.m_kList.elementVector)
                    Place(kAccount, kData.m_nBDIdentity, kData.m_kPos);
        }

        private static void Place(Account kAccount, long nBuildingDBKey, WD_Struct.NetFloatPos kPos)
        {
            WD_Struct.NetFloatPos kPlaced = new WD_Struct.NetFloatPos();
            kPlaced.CopyFrom(kPos);
            kAccount.mPlaced[nBuildingDBKey] = kPlaced;
        }

        // The building stands where the account's moves (or its building) put it, else where it was last
        // told to stand, and stands again if the account repaired it (see Repair).
        private static void Stand(Account kAccount, WD_Struct.BuildingInfo kInfo)
        {
            WD_Struct.NetFloatPos kPlaced;
            WD_Struct.BuildingInfo kKept;
            if (kAccount.mPlaced.TryGetValue(kInfo.m_nBuildingDBKey, out kPlaced))
                kInfo.m_stPos.CopyFrom(kPlaced);
            else if (kAccount.mBuilt.TryGetValue(kInfo.m_nBuildingDBKey, out kKept) && kKept != null)
                kInfo.m_stPos.CopyFrom(kKept.m_stPos);
            if (kAccount.mRepaired.Contains(kInfo.m_nBuildingDBKey) && kInfo.m_eBuildingState == WD_Define.BUILDING_STATE.BS_DESTROY)
                kInfo.m_eBuildingState = WD_Define.BUILDING_STATE.BS_IDLE;
        }

        private static void Build(Account kAccount, Protocol kRequest, Protocol kReply)
        {
            FieldInfo kField = kReply.GetType().GetField("m_kBuildingInfo");
            WD_Struct.BuildingInfo kTold = kField == null ? null : kField.GetValue(kReply) as WD_Struct.BuildingInfo;
            bool bCreated = kReply is WD_ProtocolTown.GCS_CREATE_BUILDING_ACK;
            if (kTold != null)
            {
                if (bCreated)
                    Place(kAccount, kTold.m_nBuildingDBKey, kTold.m_stPos);
                else
                    Stand(kAccount, kTold);
                if (bCreated || kAccount.mBuilt.ContainsKey(kTold.m_nBuildingDBKey))
                    Hold(kAccount, kTold);
            }
            WD_ProtocolTown.CGS_DESTROY_BUILDING_REQ kClear = kRequest as WD_ProtocolTown.CGS_DESTROY_BUILDING_REQ;
            if (kClear != null && kReply.repository_id().EndsWith("_ACK"))
                kAccount.mBuilt[kClear.m_nBuildingDBKey] = null;
            WD_Struct.BuildingInfo kHeld;
            long nKey = long.TryParse(Identity(kRequest, null), out nKey) ? nKey : 0;
            if (kAccount.mBuilt.TryGetValue(nKey, out kHeld) && kHeld != null)
            {
                if (kReply is WD_ProtocolTown.GSC_BUILDING_UPGRADE_ACK kUpgrade)
                {
                    kHeld.m_eBuildingState = WD_Define.BUILDING_STATE.BS_UPGRADE;
                    kHeld.m_nTotalBuildSec = kHeld.m_nRemainBuildSec = kUpgrade.m_nRemainSec;
                    kAccount.mSince[nKey] = DateTime.UtcNow;
                }
                else if (kReply is WD_ProtocolShop.GSC_BUILDING_USE_ZEN_ACK)
                    kHeld.m_nRemainBuildSec = 0;
                else if (kReply is WD_ProtocolTown.GSC_CANCEL_BUILDING_ACK && kHeld.m_eBuildingState == WD_Define.BUILDING_STATE.BS_BUILD)
                    kAccount.mBuilt[nKey] = null;
                else if (kReply is WD_ProtocolTown.GSC_CANCEL_BUILDING_ACK)
                {
                    kHeld.m_eBuildingState = WD_Define.BUILDING_STATE.BS_IDLE;
                    kHeld.m_nTotalBuildSec = kHeld.m_nRemainBuildSec = 0;
                }
            }
            kField = kReply.GetType().GetField("m_UserBuildingList");
            if (kField == null)
                return;
            List<WD_Struct.BuildingInfo> kList = ((WD_Struct.UserBuildingList)kField.GetValue(kReply)).elementVector;
            kList.FindAll(b => !kAccount.mBuilt.ContainsKey(b.m_nBuildingDBKey)).ForEach(b => Hold(kAccount, b));
            kList.Clear();
            foreach (KeyValuePair<long, WD_Struct.BuildingInfo> kBuilt in kAccount.mBuilt)
                if (kBuilt.Value != null)
                {
                    kList.Add(new WD_Struct.BuildingInfo());
                    kList[kList.Count - 1].CopyFrom(kBuilt.Value);
                    kList[kList.Count - 1].m_nRemainBuildSec = Math.Max(0, kBuilt.Value.m_nRemainBuildSec - (int)(DateTime.UtcNow - kAccount.mSince[kBuilt.Key]).TotalSeconds);
                }
            kList.ForEach(b => Stand(kAccount, b));
        }

        // The account's building is as the info tells it, its time left counted from now.
        private static void Hold(Account kAccount, WD_Struct.BuildingInfo kTold)
        {
            WD_Struct.BuildingInfo kBuilt = new WD_Struct.BuildingInfo();
            kBuilt.CopyFrom(kTold);
            kAccount.mBuilt[kBuilt.m_nBuildingDBKey] = kBuilt;
            kAccount.mSince[kBuilt.m_nBuildingDBKey] = DateTime.UtcNow;
        }

        // A gimmick the account repaired (CGS_REPAIR_GIMMICK_REQ answered with an ACK: the one it names, or every
        // one it was last told destroyed) stands again in its later building lists (see Stand).
        private static void Repair(Account kAccount, Protocol kRequest, Protocol kReply)
        {
            WD_ProtocolTown.CGS_REPAIR_GIMMICK_REQ kRepair = kRequest as WD_ProtocolTown.CGS_REPAIR_GIMMICK_REQ;
            if (kRepair != null && kReply.repository_id().EndsWith("_ACK"))
                lock (kAccount.mTold)
                    foreach (string szKey in kAccount.mTold.Keys)
                        if (kRepair.m_bAllRepair != 0 ? Told(kAccount, szKey, "m_eBuildingState", "BS_DESTROY", false)
                            : szKey == kRepair.m_nBuildingIdentity.ToString(CultureInfo.InvariantCulture))
                            kAccount.mRepaired.Add(long.Parse(szKey, CultureInfo.InvariantCulture));
        }

        // A resource building holds what it produced since its last harvest (a CGS_RESOURCE_HARVEST_REQ's ACK) or its build's
        // or upgrade's completion (a GSC_BUILDING_STATE_CHANGE_ACK), as the
        // sheet row of its index (WD_Building's BuildingFunction) has it: each <resource>TickSec (or TicSec) above 0
        // makes that much of the resource a second, up to Max<resource>; before either, what the data's
        // resource list states. A resource list lists the account's resource buildings (their type: BuildingBase's), its
        // m_nResource what each holds; a harvest adds it to the reply's totals of that resource (see Totals).
        private void Produce(Account kAccount, Protocol kRequest, Protocol kReply)
        {
            lock (kAccount)
            {
                if (kReply is WD_ProtocolTown.GSC_BUILDING_STATE_CHANGE_ACK kDone)
                    kAccount.mHarvested[kDone.m_kBuildingInfo.m_nBuildingDBKey] = DateTime.UtcNow;
                if (kReply is WD_ProtocolTown.GCS_PRODUCT_RESOURCELIST_ACK kList)
                {
                    List<WD_Struct.ProductResourceInfo> kListed = new List<WD_Struct.ProductResourceInfo>(kList.m_ResourceInfoList.elementVector);
                    kList.m_ResourceInfoList.elementVector.Clear();
                    foreach (KeyValuePair<long, WD_Struct.BuildingInfo> kBuilt in kAccount.mBuilt)
                        foreach (long nHeld in Held(kAccount, kBuilt.Key, kListed.Find(i => i.m_nBuildingDBKey == kBuilt.Key)?.m_nResource ?? 0).Values)
                        {
                            string szBase = Sheet("WD_Building/BuildingInfo")[kBuilt.Value.m_nBuildingIndex.ToString(CultureInfo.InvariantCulture)]["BaseBuilding_Index"];
                            kList.m_ResourceInfoList.elementVector.Add(new WD_Struct.ProductResourceInfo { m_nBuildingDBKey = kBuilt.Key, m_nResource = (int)nHeld,
                                m_eBuildingType = (WD_Define.BUILDING_TYPE)Enum.Parse(typeof(WD_Define.BUILDING_TYPE), Sheet("WD_Building/BuildingBase")[szBase]["BuildingType"]) });
                        }
                }
                if (!(kRequest is WD_ProtocolTown.CGS_RESOURCE_HARVEST_REQ kHarvest) || !(kReply is WD_ProtocolTown.GCS_RESOURCE_HARVEST_ACK))
                    return;
                Dictionary<string, object> kTold;
                object kBefore = null;
                lock (kAccount.mTold)
                    if (kAccount.mTold.TryGetValue(kHarvest.m_nBuildingIdentity.ToString(CultureInfo.InvariantCulture), out kTold))
                        kTold.TryGetValue("Resource", out kBefore);
                foreach (KeyValuePair<string, long> kHeld in Held(kAccount, kHarvest.m_nBuildingIdentity, Convert.ToInt64(kBefore ?? 0, CultureInfo.InvariantCulture)))
                    Add(kReply, Totals[kHeld.Key], kHeld.Value);
                kAccount.mHarvested[kHarvest.m_nBuildingIdentity] = DateTime.UtcNow;
            }
        }

        // What the building holds of each resource it produces (see Produce); nBefore: before its first harvest.
        private Dictionary<string, long> Held(Account kAccount, long nBuilding, long nBefore)
        {
            Dictionary<string, long> kHeld = new Dictionary<string, long>();
            WD_Struct.BuildingInfo kBuilt;
            Dictionary<string, string> kRow;
            DateTime kHarvested;
            bool bHarvested = kAccount.mHarvested.TryGetValue(nBuilding, out kHarvested);
            if (!kAccount.mBuilt.TryGetValue(nBuilding, out kBuilt) || kBuilt == null
                || !Sheet("WD_Building/BuildingFunction").TryGetValue(kBuilt.m_nBuildingIndex.ToString(CultureInfo.InvariantCulture), out kRow))
                return kHeld;
            foreach (KeyValuePair<string, string> kColumn in kRow)
            {
                Match kRate = Regex.Match(kColumn.Key, "^(\\w+?)Tick?Sec$");
                double fRate = kRate.Success ? double.Parse(kColumn.Value, CultureInfo.InvariantCulture) : 0;
                if (fRate > 0)
                    kHeld[kRate.Groups[1].Value] = Math.Min(long.Parse(kRow["Max" + kRate.Groups[1].Value], CultureInfo.InvariantCulture),
                        bHarvested ? (long)(fRate * (DateTime.UtcNow - kHarvested).TotalSeconds) : nBefore);
            }
            return kHeld;
        }

        // Adds n to the reply's totals (in its structs too) of the user's field (m_nGold ...).
        private static void Add(object kReply, string szUser, long n)
        {
            foreach (FieldInfo kField in kReply.GetType().GetFields())
            {
                Match kTotal = Regex.Match(kField.Name, "^m_nTot(?:al)?(\\w+)$");
                string szTotal;
                if (kTotal.Success && Totals.TryGetValue(kTotal.Groups[1].Value, out szTotal) && szTotal == szUser)
                    kField.SetValue(kReply, Convert.ChangeType(Convert.ToInt64(kField.GetValue(kReply), CultureInfo.InvariantCulture) + n, kField.FieldType, CultureInfo.InvariantCulture));
                else if (kField.GetValue(kReply) is Protocol kStruct && !kField.Name.Contains("Add"))
                    Add(kStruct, szUser, n);
            }
        }

        // A value "$next.<column>" is that column of the WD_Building BuildingInfo row of the next level (NextBuilding_Index)
        // of the building the request names, as the account keeps it: its price, time, experience and index. A building
        // with no next level has none (null: the request's NAK answers).
        private JsonData Next(Account kAccount, JsonData kEntry, Protocol kRequest)
        {
            string szJson = kEntry.ToJson();
            WD_Struct.BuildingInfo kBuilt;
            Dictionary<string, string> kRow, kNext = null;
            long nKey;
            if (!szJson.Contains("$next."))
                return kEntry;
            lock (kAccount)
                if (long.TryParse(Identity(kRequest, null), out nKey) && kAccount.mBuilt.TryGetValue(nKey, out kBuilt) && kBuilt != null
                    && Sheet("WD_Building/BuildingInfo").TryGetValue(kBuilt.m_nBuildingIndex.ToString(CultureInfo.InvariantCulture), out kRow))
                    Sheet("WD_Building/BuildingInfo").TryGetValue(kRow["NextBuilding_Index"], out kNext);
            return kNext == null ? null : JsonMapper.ToObject(Regex.Replace(szJson, @"\$next\.(\w+)", m => kNext[m.Groups[1].Value]));
        }

        // The sheets the data tables are made from (stubs/PatchServer/Sheets, which the builds copy).
        private static readonly string Sheets = Path.Combine(AppContext.BaseDirectory, "PatchServer", "Sheets");
        private readonly Dictionary<string, Dictionary<string, Dictionary<string, string>>> mSheets = new Dictionary<string, Dictionary<string, Dictionary<string, string>>>();

        // A sheet's rows ("<workbook>/<sheet>", read as the tables' ExcelLoad reads it: the column names, their
        // types, two blank rows, then a row a line) by their first column, each row's values by column name.
        internal Dictionary<string, Dictionary<string, string>> Sheet(string szSheet)
        {
            Dictionary<string, Dictionary<string, string>> kRows;
            lock (mSheets)
                if (!mSheets.TryGetValue(szSheet, out kRows))
                {
                    string[] kPath = szSheet.Split('/');
                    TBL.ExcelImporter kWorkbook = new TBL.ExcelImporter();
                    kWorkbook.Open(Path.Combine(Sheets, kPath[0]));
                    string[,] kCells = kWorkbook.GetSheet(kPath[1], null);
                    mSheets[szSheet] = kRows = new Dictionary<string, Dictionary<string, string>>();
                    for (int i = 4; i < kCells.GetLength(0); i++)
                    {
                        kRows[kCells[i, 0]] = new Dictionary<string, string>();
                        for (int j = 0; j < kCells.GetLength(1); j++)
                            kRows[kCells[i, 0]][kCells[0, j]] = kCells[i, j];
                    }
                }
            return kRows;
        }

        private static void Recruit(Account kAccount, Protocol kRequest, Protocol kReply)
        {
            FieldInfo kKey = kRequest.GetType().GetField("m_nBuildingDBKey");
            long nKey = kKey == null ? 0 : Convert.ToInt64(kKey.GetValue(kRequest), CultureInfo.InvariantCulture);
            List<WD_Struct.RecruitInfo> kQueue;
            if (!kAccount.mQueues.TryGetValue(nKey, out kQueue))
                kAccount.mQueues[nKey] = kQueue = new List<WD_Struct.RecruitInfo>();

            WD_Struct.SoldierInfoList kSoldiers = null; // the soldiers the reply carries
            WD_Struct.RecruitInfoList kRecruits = null; // the queue it carries
            if (kReply is WD_ProtocolTown.GSC_SOLDIER_LIST_NTF kSoldierNtf && kRequest.GetType().Namespace == "WD_ProtocolAuth" && !kAccount.mMustered)
                Copy(kSoldierNtf.m_kSoldierList.elementVector, kAccount.mSoldiers);
            else if (kReply is WD_ProtocolTown.GSC_SOLDIER_LIST_NTF kLaterNtf)
                kSoldiers = kLaterNtf.m_kSoldierList; // a later login's or step's (a guardian's return): the kept soldiers
            else if (kReply is WD_ProtocolTown.GSC_SOLDIER_LIST_ACK kSoldierAck)
                Copy(kSoldierAck.m_kSoldierList.elementVector, kAccount.mSoldiers);
            else if (kReply is WD_ProtocolTown.GSC_SOLDIER_LEVELUP_COMPLETE_ACK kLevel)
                kAccount.mSoldiers.FindAll(s => s.m_nUnitIndex == kLevel.m_nSoldierIndex).ForEach(s => s.m_byLevel = (byte)kLevel.m_nSoldierLevel);
            else if (kReply is WD_ProtocolShop.GSC_SOLDIER_LEVELUP_USE_ZEN_ACK kZenLevel)
                kAccount.mSoldiers.FindAll(s => s.m_nUnitIndex == kZenLevel.m_nSoldierIndex).ForEach(s => s.m_byLevel = (byte)kZenLevel.m_nSoldierLevel);
            else if (kReply is WD_ProtocolTown.CGS_RECRUIT_UNIT_ACK kRecruit)
            {
                foreach (WD_Struct.RecruitInfo kInfo in kRecruit.m_kList.elementVector)
                    Queue(kQueue, kInfo.m_nIndex, kInfo.m_wCount, kInfo.m_nCompleteSec);
                kRecruits = kRecruit.m_kList;
            }
            else if (kReply is WD_ProtocolTown.GSC_RECRUIT_LIST_ACK kList)
                kRecruits = kList.m_kList;
            else if (kReply is WD_ProtocolTown.GSC_RECRUIT_COMPLETE_ACK kComplete)
            {
                if (kQueue.Count > 0)
                {
                    Make(kAccount.mSoldiers, kQueue[0].m_nIndex, 1);
                    Queue(kQueue, kQueue[0].m_nIndex, -1, 0);
                }
                kSoldiers = kComplete.m_UnitList;
                kRecruits = kComplete.m_RemainList;
            }
            else if (kReply is WD_ProtocolShop.GSC_RECRUIT_USE_ZEN_ACK kZen)
            {
                foreach (WD_Struct.RecruitInfo kInfo in kQueue.ToArray())
                {
                    Make(kAccount.mSoldiers, kInfo.m_nIndex, kInfo.m_wCount);
                    Queue(kQueue, kInfo.m_nIndex, -kInfo.m_wCount, 0);
                }
                kSoldiers = kZen.m_SList;
                kRecruits = kZen.m_RList;
            }
            else if (kReply is WD_ProtocolTown.CGS_CANCEL_UNIT_ACK kCancel)
            {
                WD_ProtocolTown.CGS_CANCEL_UNIT_REQ kCancelled = (WD_ProtocolTown.CGS_CANCEL_UNIT_REQ)kRequest;
                Queue(kQueue, kCancelled.m_nUnitIndex, -kCancelled.m_nUnitCount, 0);
                kRecruits = kCancel.m_List;
            }
            if (kRecruits != null)
                Copy(kQueue, kRecruits.elementVector);
            if (kSoldiers != null)
                Copy(kAccount.mSoldiers, kSoldiers.elementVector);
            kAccount.mMustered |= kReply is WD_ProtocolTown.GSC_SOLDIER_LIST_NTF;
        }

        // nCount soldiers of the kind into the queue (out of it when negative), each taking the kind's seconds.
        private static void Queue(List<WD_Struct.RecruitInfo> kQueue, int nIndex, int nCount, short nSec)
        {
            WD_Struct.RecruitInfo kInfo = kQueue.Find(r => r.m_nIndex == nIndex);
            if (kInfo == null)
                kQueue.Add(kInfo = new WD_Struct.RecruitInfo { m_nIndex = nIndex, m_nCompleteSec = nSec });
            kInfo.m_wCount = (short)Math.Max(0, kInfo.m_wCount + nCount);
            kInfo.m_nElapsedSec = kInfo.m_wCount * kInfo.m_nCompleteSec;
            if (kInfo.m_wCount == 0)
                kQueue.Remove(kInfo);
        }

        private void Store(Account kAccount, Protocol kRequest, Protocol kReply)
        {
            if (kReply is WD_ProtocolTown.GSC_STOREHOUSE_ITEM_LIST_NTF kList)
                Copy(kList.m_kList.elementVector, kAccount.mItems);
            foreach (FieldInfo kField in kReply.GetType().GetFields())
            {
                object kAdd = kField.Name.StartsWith("m_kAdd") ? kField.GetValue(kReply) : null;
                if (kAdd is WD_Struct.ItemInfo kItem)
                    Count(kAccount.mItems, kItem.m_nIndex, kItem.m_nCount);
                else if (kAdd is WD_Struct.ItemInfoList kItems)
                    kItems.elementVector.ForEach(i => Count(kAccount.mItems, i.m_nIndex, i.m_nCount));
            }
            // A gem set into a slot leaves the storehouse, and the gem a hero's slot was told to hold comes back
            // when taken out (the slot told empty); an evolution takes its WD_HeroCombination HeroEvolution row's
            // item (by the base hero's HeroBase TypeClass and Class).
            if (kReply is WD_ProtocolTown.GSC_HERO_EQUIP_GEM_ACK kHeroGem)
                Count(kAccount.mItems, kHeroGem.m_kGemSlotInfo.m_nItemIndex, -1);
            else if (kReply is WD_ProtocolTown.GSC_BUILDING_EQUIP_GEM_ACK kBuildingGem)
                Count(kAccount.mItems, kBuildingGem.m_kGemSlotInfo.m_nItemIndex, -1);
            Dictionary<string, object> kTold;
            object kValue;
            lock (kAccount.mTold)
                if (kReply is WD_ProtocolTown.GSC_HERO_UNEQUIP_GEM_ACK && kAccount.mTold.TryGetValue(Identity(kRequest, null), out kTold)
                    && kTold.TryGetValue("ItemIndex", out kValue) && Convert.ToInt32(kValue, CultureInfo.InvariantCulture) > 0)
                {
                    Count(kAccount.mItems, Convert.ToInt32(kValue, CultureInfo.InvariantCulture), 1);
                    kTold["ItemIndex"] = 0;
                    kTold["GemIndex"] = -1;
                }
                else if (kReply is WD_ProtocolHero.GSC_HERO_EVOLUTION_ACK && kAccount.mTold.TryGetValue(Identity(kRequest, null), out kTold) && kTold.TryGetValue("UnitIndex", out kValue))
                {
                    Dictionary<string, string> kHero;
                    if (Sheet("WD_Hero/HeroBase").TryGetValue(Convert.ToString(kValue, CultureInfo.InvariantCulture), out kHero))
                        foreach (Dictionary<string, string> kRow in Sheet("WD_HeroCombination/HeroEvolution").Values)
                            if (kRow["TypeClass"] == kHero["TypeClass"] && kRow["Class"] == kHero["Class"])
                                Count(kAccount.mItems, int.Parse(kRow["NeedItem_Index"], CultureInfo.InvariantCulture), -int.Parse(kRow["NeedItem_Count"], CultureInfo.InvariantCulture));
                }
            if (kReply is WD_ProtocolTown.GSC_GEM_COMBINATION_ACK kMix)
            {
                kMix.m_kList.elementVector.ForEach(i => Count(kAccount.mItems, i.m_nIndex, i.m_nCount));
                Copy(kAccount.mItems, kMix.m_kList.elementVector);
            }
        }

        // The hero book (GSC_HERO_ACHIEVEMENT_LIST_ACK) lists the kind of each hero told to the account (its login's and
        // those its replies made), achieved once one of them was told at its HeroBase row's MaxLevel.
        private void Book(Account kAccount, Protocol kReply)
        {
            WD_ProtocolTown.GSC_HERO_ACHIEVEMENT_LIST_ACK kBook = kReply as WD_ProtocolTown.GSC_HERO_ACHIEVEMENT_LIST_ACK;
            if (kBook == null)
                return;
            lock (kAccount.mTold)
                foreach (Dictionary<string, object> kTold in kAccount.mTold.Values)
                {
                    object kIndex, kLevel, kLevelUp;
                    Dictionary<string, string> kHero;
                    if (!kTold.ContainsKey("UnitDBKey") || !kTold.TryGetValue("UnitIndex", out kIndex))
                        continue;
                    int nIndex = Convert.ToInt32(kIndex, CultureInfo.InvariantCulture);
                    WD_Struct.HeroAchievement kGot = kBook.kList.elementVector.Find(h => h.m_nHeroIndex == nIndex);
                    if (kGot == null)
                        kBook.kList.elementVector.Add(kGot = new WD_Struct.HeroAchievement { m_nHeroIndex = nIndex });
                    long nLevel = Math.Max(Convert.ToInt64(kTold.TryGetValue("Level", out kLevel) ? kLevel : 0, CultureInfo.InvariantCulture),
                        Convert.ToInt64(kTold.TryGetValue("HeroLevel", out kLevelUp) ? kLevelUp : 0, CultureInfo.InvariantCulture));
                    if (Sheet("WD_Hero/HeroBase").TryGetValue(nIndex.ToString(CultureInfo.InvariantCulture), out kHero) && nLevel >= long.Parse(kHero["MaxLevel"], CultureInfo.InvariantCulture))
                        kGot.m_bIsAchivement = 1;
                }
            kBook.kList.elementVector.Sort((a, b) => a.m_nHeroIndex.CompareTo(b.m_nHeroIndex));
        }

        // nCount of the item into the storehouse (out of it when negative).
        private static void Count(List<WD_Struct.ItemInfo> kItems, int nIndex, int nCount)
        {
            WD_Struct.ItemInfo kItem = kItems.Find(i => i.m_nIndex == nIndex);
            if (kItem == null)
                kItems.Add(kItem = new WD_Struct.ItemInfo { m_nIndex = nIndex });
            kItem.m_nCount = (short)(kItem.m_nCount + nCount);
            if (kItem.m_nCount <= 0)
                kItems.Remove(kItem);
        }

        // Its guild's members and its friends are those its member lists (GSC_MY_GUILD_DETAIL_INFO_NTF,
        // GSC_GUILD_USER_LIST_ACK) and friend lists (CSC_FRIEND_LIST_NTF, _ACK) told it, as its answered
        // requests left them: an accepted joiner is joined, a refused or kicked one out, a grade change
        // gives the grade (a new master's makes the old one a guilder); a friend asked for
        // (CSC_REGISTER_FRIEND_ACK's m_FriendInfo) is in, an accepted one made, a refused or deleted one
        // gone. Its later lists carry them so.
        private static void Players(Account kAccount, Protocol kRequest, Protocol kReply)
        {
            if (kReply is WD_ProtocolGuild.GSC_MY_GUILD_DETAIL_INFO_NTF kGuild)
                Players(kAccount.mMembers, kGuild.m_kUserList.elementVector, m => m.m_szUserNick);
            else if (kReply is WD_ProtocolGuild.GSC_GUILD_USER_LIST_ACK kMembers)
                Players(kAccount.mMembers, kMembers.m_kUserList.elementVector, m => m.m_szUserNick);
            else if (kReply is WD_ProtocolCommunity.CSC_FRIEND_LIST_NTF kFriendNtf)
                Players(kAccount.mFriends, kFriendNtf.m_FriendList.elementVector, f => f.m_nIdentity);
            else if (kReply is WD_ProtocolCommunity.CSC_FRIEND_LIST_ACK kFriendAck)
                Players(kAccount.mFriends, kFriendAck.m_FriendList.elementVector, f => f.m_nIdentity);
            else if (kReply is WD_ProtocolCommunity.CSC_REGISTER_FRIEND_ACK kAsked)
                (kAccount.mFriends[kAsked.m_FriendInfo.m_nIdentity] = new WD_Struct.FriendInfo()).CopyFrom(kAsked.m_FriendInfo);

            WD_GuildStruct.GuildUserInfo kMember;
            WD_Struct.FriendInfo kFriend;
            if (kRequest is WD_ProtocolGuild.CGS_ACCEPT_JOIN_GUILD_REQ kAccept && kReply is WD_ProtocolGuild.GSC_ACCEPT_JOIN_GUILD_ACK
                && kAccount.mMembers.TryGetValue(kAccept.m_szTargetNick, out kMember) && kMember != null)
            {
                kMember.m_eJoinState = WD_Define.GUILD_JOIN_STATE.GJS_JOINED;
                if (kAccept.m_bAccept == 0)
                    kAccount.mMembers[kAccept.m_szTargetNick] = null;
            }
            if (kRequest is WD_ProtocolGuild.CGS_CHANGE_GUILD_USER_CLASS_REQ kGrade && kReply is WD_ProtocolGuild.GSC_CHANGE_GUILD_USER_CLASS_ACK
                && kAccount.mMembers.TryGetValue(kGrade.m_szTargetNick, out kMember) && kMember != null)
            {
                if (kGrade.m_eGuilderGrade == WD_Define.GUILDER_GRADE_TYPE.GGT_MASTER)
                    foreach (WD_GuildStruct.GuildUserInfo kMaster in kAccount.mMembers.Values)
                        if (kMaster != null && kMaster.m_eGuilderGrade == WD_Define.GUILDER_GRADE_TYPE.GGT_MASTER)
                            kMaster.m_eGuilderGrade = WD_Define.GUILDER_GRADE_TYPE.GGT_GUILDER;
                kMember.m_eGuilderGrade = kGrade.m_eGuilderGrade;
            }
            if (kRequest is WD_ProtocolGuild.CGS_KICKOUT_GUILD_USER_REQ kKick && kReply is WD_ProtocolGuild.GSC_KICKOUT_GUILD_USER_ACK)
                kAccount.mMembers[kKick.m_szTargetNick] = null;
            if (kRequest is WD_ProtocolCommunity.CCS_ACCEPT_FRIEND_REQ kAnswer && kReply is WD_ProtocolCommunity.CSC_ACCEPT_FRIEND_ACK kAnswered
                && kAccount.mFriends.TryGetValue(kAnswer.m_nFriendIdentity, out kFriend) && kFriend != null)
            {
                kFriend.m_eState = kAnswered.m_eState;
                if (kAnswered.m_eState != WD_Define.FRIEND_STATE.FRIEND_MADE)
                    kAccount.mFriends[kAnswer.m_nFriendIdentity] = null;
            }
            if (kRequest is WD_ProtocolCommunity.CCS_DELETE_FRIEND_REQ kDelete && kReply is WD_ProtocolCommunity.CSC_DELETE_FRIEND_ACK)
                kAccount.mFriends[kDelete.m_nDeleteIdentity] = null;
        }

        // Its guild is the one its guild detail (GSC_MY_GUILD_DETAIL_INFO_NTF, with members) or the guild it made named (its
        // members then its maker alone, the master, as its login told it), none once it left (GSC_GUILD_OUT_ACK,
        // which takes back its join request too). Its join request (GSC_JOIN_GUILD_ACK) waits, as a joining
        // player (its login's), in the member lists of the accounts of the guild it names until one accepts it
        // (a member then) or refuses it. Another guild's detail carries the members an account of it keeps.
        private void Guild(Account kAccount, Protocol kRequest, Protocol kReply)
        {
            if (kReply is WD_ProtocolAuth.GSC_USER_LOGIN_ACK kLogin)
                kAccount.mUser = kLogin;
            if (kReply is WD_ProtocolGuild.GSC_MY_GUILD_DETAIL_INFO_NTF kMine)
                kAccount.mGuild = kMine.m_kUserList.elementVector.Count > 0 ? kMine.m_GuildInfo.m_szName : null;
            if (kReply is WD_ProtocolGuild.GSC_MAKE_GUILD_ACK kMade)
            {
                kAccount.mGuild = kMade.m_kGuildInfo.m_szName;
                kMade.m_kGuildInfo.m_szMasterNick = Player(kAccount, kMade.m_kMasterInfo).m_szUserNick;
                kAccount.mMembers.Clear();
                (kAccount.mMembers[kMade.m_kMasterInfo.m_szUserNick] = new WD_GuildStruct.GuildUserInfo()).CopyFrom(kMade.m_kMasterInfo);
            }
            if (kReply is WD_ProtocolGuild.GSC_GUILD_OUT_ACK)
            {
                kAccount.mGuild = kAccount.mJoin = null;
                kAccount.mMembers.Clear();
            }
            if (kRequest is WD_ProtocolGuild.CGS_JOIN_GUILD_REQ kJoin && kReply is WD_ProtocolGuild.GSC_JOIN_GUILD_ACK)
            {
                kAccount.mJoining = Player(kAccount, new WD_GuildStruct.GuildUserInfo { m_byDBIndex = 1, m_eJoinState = WD_Define.GUILD_JOIN_STATE.GJS_REGISTERING, m_eGuilderGrade = WD_Define.GUILDER_GRADE_TYPE.GGT_GUILDER });
                kAccount.mJoin = kJoin.m_szGuildName;
            }
            WD_GuildStruct.GuildUserList kList = (kReply as WD_ProtocolGuild.GSC_MY_GUILD_DETAIL_INFO_NTF)?.m_kUserList ?? (kReply as WD_ProtocolGuild.GSC_GUILD_USER_LIST_ACK)?.m_kUserList;
            WD_ProtocolGuild.CGS_ACCEPT_JOIN_GUILD_REQ kAnswer = kReply is WD_ProtocolGuild.GSC_ACCEPT_JOIN_GUILD_ACK ? kRequest as WD_ProtocolGuild.CGS_ACCEPT_JOIN_GUILD_REQ : null;
            WD_GuildStruct.GuildUserInfo kKept;
            if (kList == null && kAnswer == null)
                return;
            foreach (Account kOther in Accounts())
            {
                string szJoin = kOther.mJoin; // set after mJoining
                WD_GuildStruct.GuildUserInfo kJoiner = kOther.mJoining;
                if (kOther == kAccount || string.IsNullOrEmpty(kAccount.mGuild) || szJoin != kAccount.mGuild
                    || kAccount.mMembers.TryGetValue(kJoiner.m_szUserNick, out kKept) && kKept != null)
                    continue;
                if (kList != null)
                    kList.elementVector.Add(kJoiner);
                if (kAnswer != null && kAnswer.m_szTargetNick == kJoiner.m_szUserNick)
                {
                    kOther.mJoin = null;
                    if (kAnswer.m_bAccept != 0)
                    {
                        (kAccount.mMembers[kJoiner.m_szUserNick] = kKept = new WD_GuildStruct.GuildUserInfo()).CopyFrom(kJoiner);
                        kKept.m_eJoinState = WD_Define.GUILD_JOIN_STATE.GJS_JOINED;
                    }
                }
            }
        }

        // A login's guild detail that names no guild tells the account what its join request led to (and its
        // members are those told now): while it waits, the guild it waits for with no members (the client's
        // waiting state); once an account of that guild keeps it joined, the guild's detail as another guild's
        // (see Members), with the guild-event server. A refused request leaves it none.
        private void Joined(Account kAccount, Protocol kLogin, List<Protocol> kReplies)
        {
            WD_ProtocolGuild.GSC_MY_GUILD_DETAIL_INFO_NTF kMine = kReplies.Find(r => r is WD_ProtocolGuild.GSC_MY_GUILD_DETAIL_INFO_NTF) as WD_ProtocolGuild.GSC_MY_GUILD_DETAIL_INFO_NTF;
            WD_ProtocolAuth.GSC_USER_LOGIN_ACK kUser = kReplies.Find(r => r is WD_ProtocolAuth.GSC_USER_LOGIN_ACK) as WD_ProtocolAuth.GSC_USER_LOGIN_ACK;
            if (kMine == null || kUser == null || !string.IsNullOrEmpty(kMine.m_GuildInfo.m_szName))
                return;
            string szGuild = kAccount.mJoin;
            bool bJoined = false;
            WD_GuildStruct.GuildUserInfo kKept;
            foreach (Account kOther in Accounts())
                if (kOther != kAccount)
                    lock (kOther)
                        if (!string.IsNullOrEmpty(kOther.mGuild) && kOther.mMembers.TryGetValue(kUser.m_UserBase.m_szUserNick, out kKept)
                            && kKept != null && kKept.m_eJoinState == WD_Define.GUILD_JOIN_STATE.GJS_JOINED)
                            (szGuild, bJoined) = (kOther.mGuild, true);
            lock (kAccount)
                kAccount.mMembers.Clear();
            if (string.IsNullOrEmpty(szGuild))
                return;
            WD_ProtocolGuild.GSC_OTHER_GUILD_DETAIL_INFO_ACK kDetail = (WD_ProtocolGuild.GSC_OTHER_GUILD_DETAIL_INFO_ACK)Answer(new WD_ProtocolGuild.CGS_OTHER_GUILD_DETAIL_INFO_REQ { m_szGuildName = szGuild }, kLogin)[0];
            Members(kDetail);
            kMine.m_GuildInfo.CopyFrom(kDetail.m_GuildInfo);
            kMine.m_GuildInfo.m_szName = szGuild;
            kMine.m_GuildInfo.m_szEventServerIP = ((IPEndPoint)mListener.LocalEndpoint).Address.ToString();
            kMine.m_GuildInfo.m_nEventServerPort = (short)Port;
            if (bJoined)
                Copy(kDetail.m_kUserList.elementVector, kMine.m_kUserList.elementVector);
        }

        // A ranking list's own ranking (m_UserRanking) is the account's, as its CGS_USER_RANKING_REQ is answered,
        // where the data's names another player; its league list then holds that league's players (none without one).
        private void Rank(Protocol kLogin, Protocol kReply)
        {
            FieldInfo kField = kReply is WD_ProtocolCommunity.GSC_USER_RANKING_LIST_ACK || kReply is WD_ProtocolCommunity.GSC_TOTAL_RANKING_LIST_ACK ? kReply.GetType().GetField("m_UserRanking") : null;
            WD_Struct.TotalRankingUserInfo kOwn = kField == null ? null : ((WD_ProtocolCommunity.GSC_USER_RANKING_ACK)Answer(new WD_ProtocolCommunity.CGS_USER_RANKING_REQ(), kLogin)[0]).m_UserRanking;
            if (kOwn == null || kOwn.m_nIdentity == ((WD_Struct.TotalRankingUserInfo)kField.GetValue(kReply)).m_nIdentity)
                return;
            kField.SetValue(kReply, kOwn);
            (kReply as WD_ProtocolCommunity.GSC_USER_RANKING_LIST_ACK)?.m_RankingList.elementVector.RemoveAll(r => kOwn.m_nLeagueGrade <= 0 || r.m_nLeagueGrade != kOwn.m_nLeagueGrade);
        }

        // Its shield is the one its last shield buy (a GSC_BUY_USE_ITEM_ACK with a buff time) gave, its time left
        // counted down since: its shield time replies (GSC_PROTECT_BUFF_TIME_ACK) carry it while it lasts, with the
        // buy's attack count (0).
        private static void Shield(Account kAccount, Protocol kReply)
        {
            if (kReply is WD_ProtocolShop.GSC_BUY_USE_ITEM_ACK kBought && kBought.m_nBuffRemainSec > 0)
            {
                kAccount.mShield = kBought;
                kAccount.mShielded = DateTime.UtcNow;
            }
            int nLeft = kAccount.mShield == null ? 0 : kAccount.mShield.m_nBuffRemainSec - (int)(DateTime.UtcNow - kAccount.mShielded).TotalSeconds;
            if (kReply is WD_ProtocolTown.GSC_PROTECT_BUFF_TIME_ACK kShield && nLeft > 0)
            {
                kShield.m_nBuffIndex = (short)kAccount.mShield.m_nBuffIndex;
                kShield.m_nBuffRemainSec = nLeft;
                kShield.m_nShieldAttackCount = 0;
            }
        }

        // The member (its identity, nick, level and leader hero) that the account's login told.
        private static WD_GuildStruct.GuildUserInfo Player(Account kAccount, WD_GuildStruct.GuildUserInfo kMember)
        {
            WD_Struct.UserDataInfo kUser = kAccount.mUser.m_UserData;
            Dictionary<string, object> kLeader;
            kMember.m_nIdentity = kAccount.mUser.m_UserBase.m_nUserDBKey;
            kMember.m_szUserNick = kAccount.mUser.m_UserBase.m_szUserNick;
            kMember.m_nLevel = kUser.m_wLevel;
            kMember.m_nBattlePoint = kUser.m_nBattlePoint;
            lock (kAccount.mTold)
                if (kAccount.mTold.TryGetValue(kUser.m_nLeaderHeroIdentity.ToString(CultureInfo.InvariantCulture), out kLeader))
                {
                    kMember.m_nLeaderHeroIndex = Convert.ToInt32(kLeader["UnitIndex"]);
                    kMember.m_nLeaderHeroLevel = Convert.ToByte(kLeader["Level"]);
                }
            return kMember;
        }

        private void Members(WD_ProtocolGuild.GSC_OTHER_GUILD_DETAIL_INFO_ACK kDetail)
        {
            Account kGuild = kDetail == null ? null : Accounts().Find(a => !string.IsNullOrEmpty(a.mGuild) && a.mGuild == kDetail.m_GuildInfo.m_szName);
            if (kGuild != null)
                lock (kGuild)
                    foreach (KeyValuePair<string, WD_GuildStruct.GuildUserInfo> kKept in kGuild.mMembers)
                    {
                        kDetail.m_kUserList.elementVector.RemoveAll(m => m.m_szUserNick == kKept.Key);
                        if (kKept.Value != null && kKept.Value.m_eJoinState == WD_Define.GUILD_JOIN_STATE.GJS_JOINED)
                            kDetail.m_kUserList.elementVector.Add(kKept.Value);
                    }
        }

        private List<Account> Accounts()
        {
            lock (mAccounts)
                return new List<Account>(mAccounts.Values);
        }

        // The list's players (by key) become those kept, one not kept before kept as told; the kept
        // ones it lacks join it.
        private static void Players<TKey, T>(Dictionary<TKey, T> kKept, List<T> kList, Func<T, TKey> kKey) where T : Protocol, new()
        {
            List<T> kTold = new List<T>();
            Copy(kList, kTold);
            foreach (T kPlayer in kTold)
                if (!kKept.ContainsKey(kKey(kPlayer)))
                    kKept[kKey(kPlayer)] = kPlayer;
            Copy(new List<T>(kKept.Values).FindAll(p => p != null), kList);
        }

        private static void Make(List<WD_Struct.SoldierInfo> kSoldiers, int nIndex, int nCount)
        {
            WD_Struct.SoldierInfo kSoldier = kSoldiers.Find(s => s.m_nUnitIndex == nIndex);
            if (kSoldier == null)
                kSoldiers.Add(kSoldier = new WD_Struct.SoldierInfo { m_nUnitIndex = nIndex, m_byLevel = 1 });
            kSoldier.m_nCount = (short)(kSoldier.m_nCount + nCount);
        }

        // A guardian's soldiers, its own and the guild's (by building and REGISTER_GUARDIAN_TYPE), are those its
        // first GSC_GUARDIAN_LIST_ACK told, as the account's answered placings (CGS_REGISTER_GUARDIAN_REQ: one of
        // the kind) and returns (CGS_CANCEL_GUARDIAN_REQ: all of the kind, as the client takes them) left them,
        // and its later lists carry them. A placed soldier leaves the account's soldiers (RGT_NORMAL) or its
        // guild's (RGT_GUILD: those its soldier and guild unit lists told, a kind not kept before kept as told,
        // and those lists carry them), a returned one comes back.
        private static void Guard(Account kAccount, Protocol kRequest, Protocol kReply)
        {
            if (kReply is WD_ProtocolTown.GSC_SOLDIER_LIST_NTF kSoldiers)
                Muster(kAccount.mGuildSoldiers, kSoldiers.m_kGuildSoldierList.elementVector);
            else if (kReply is WD_ProtocolGuild.GSC_GUILD_UNIT_LIST_ACK kGuild)
                Muster(kAccount.mGuildSoldiers, kGuild.m_kGuildSoldierList.elementVector);
            else if (kReply is WD_ProtocolTown.GSC_GUARDIAN_LIST_ACK kList && kRequest is WD_ProtocolTown.CGS_GUARDIAN_LIST_REQ kAsked)
            {
                Guardian(kAccount, kAsked.m_nBuildingDBKey, WD_Define.REGISTER_GUARDIAN_TYPE.RGT_NORMAL, kList.m_kList.elementVector);
                Guardian(kAccount, kAsked.m_nBuildingDBKey, WD_Define.REGISTER_GUARDIAN_TYPE.RGT_GUILD, kList.m_kGuildUnitList.elementVector);
            }
            else if (kReply is WD_ProtocolTown.GSC_REGISTER_GUARDIAN_ACK && kRequest is WD_ProtocolTown.CGS_REGISTER_GUARDIAN_REQ kPlace)
                Post(kAccount, kPlace.m_nBuildingDBKey, kPlace.eType, kPlace.m_nSoldierIndex, true);
            else if (kReply is WD_ProtocolTown.GSC_CANCEL_GUARDIAN_ACK && kRequest is WD_ProtocolTown.CGS_CANCEL_GUARDIAN_REQ kReturn)
                Post(kAccount, kReturn.m_nBuildingDBKey, kReturn.eType, kReturn.m_nSoldierIndex, false);
        }

        // The guardian's kept soldiers of the type (the told ones at first); a told list becomes them.
        private static List<WD_Struct.SoldierInfo> Guardian(Account kAccount, long nBuildingDBKey, WD_Define.REGISTER_GUARDIAN_TYPE eType, List<WD_Struct.SoldierInfo> kTold)
        {
            string szKey = nBuildingDBKey + "/" + eType;
            List<WD_Struct.SoldierInfo> kKept;
            if (!kAccount.mGuardians.TryGetValue(szKey, out kKept))
                Copy(kTold ?? new List<WD_Struct.SoldierInfo>(), kAccount.mGuardians[szKey] = kKept = new List<WD_Struct.SoldierInfo>());
            if (kTold != null)
                Copy(kKept, kTold);
            return kKept;
        }

        // One of the kind placed at the guardian out of the account's (or guild's) soldiers, or all of it returned.
        private static void Post(Account kAccount, long nBuildingDBKey, WD_Define.REGISTER_GUARDIAN_TYPE eType, int nIndex, bool bPlace)
        {
            List<WD_Struct.SoldierInfo> kGuardian = Guardian(kAccount, nBuildingDBKey, eType, null);
            WD_Struct.SoldierInfo kPosted = kGuardian.Find(s => s.m_nUnitIndex == nIndex);
            int nCount = bPlace ? 1 : kPosted == null ? 0 : -kPosted.m_nCount;
            if (nCount == 0)
                return; // none of the kind there to return
            Make(eType == WD_Define.REGISTER_GUARDIAN_TYPE.RGT_GUILD ? kAccount.mGuildSoldiers : kAccount.mSoldiers, nIndex, -nCount);
            Make(kGuardian, nIndex, nCount);
            kGuardian.RemoveAll(s => s.m_nCount <= 0);
        }

        // The told soldiers of kinds not kept join the kept ones; the list becomes the kept ones.
        private static void Muster(List<WD_Struct.SoldierInfo> kKept, List<WD_Struct.SoldierInfo> kTold)
        {
            List<WD_Struct.SoldierInfo> kNew = new List<WD_Struct.SoldierInfo>();
            Copy(kTold.FindAll(t => !kKept.Exists(s => s.m_nUnitIndex == t.m_nUnitIndex)), kNew);
            kKept.AddRange(kNew);
            Copy(kKept, kTold);
        }

        // The list becomes copies of the items.
        private static void Copy<T>(List<T> kFrom, List<T> kTo) where T : Protocol, new()
        {
            kTo.Clear();
            foreach (T kItem in kFrom)
            {
                T kCopy = new T();
                typeof(T).GetMethod("CopyFrom", new[] { typeof(T) }).Invoke(kCopy, new object[] { kItem });
                kTo.Add(kCopy);
            }
        }
        #endregion
    }
}
