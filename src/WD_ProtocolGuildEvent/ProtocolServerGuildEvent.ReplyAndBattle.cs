/*
 * Defines six guild-event message types for the ReaL protocol layer, in pairs: each CGES_
 * notification carries a user identity and a guild identity plus a payload, and the matching GESC_
 * broadcast carries that payload without the user identity. The reply broadcast also drops the
 * guild identity. Every type serializes by writing the base Protocol part and then its own fields
 * in a fixed order, and reads those fields back in the same order. Each nested Factory registers
 * with ProtocolBroker under "ProtocolServerGuildEvent" with ids 14 through 19, and a type's
 * CreateInstance works only after its Factory.Init has run. Init, CopyFrom, Compare, Write and
 * Read each list every field, so a field added to one of them must be added to all five.
 */
using System;
using ReaL;
namespace WD_ProtocolGuildEvent{
/// <summary>
/// Notification with three int identities, a user name and three byte counters. Its packet layout
/// is fixed only by the static Write and Read below. The Serializable attribute lets .NET
/// serializers handle its public fields apart from that layout.
/// </summary>
[System.Serializable]
public class CGES_USER_GUILD_REPLY_NTF : ReaL.Protocol
{
    // 서버 기본 정보 
    public     int                  m_nUserIdentity = 0;      // 길드 상대 
    public     int                  m_nGuildIdentity = 0;     // 길드 상대 
    public     int                  m_nMsgIdentity = 0;       // 메시지 
    public     string               m_szUser = string.Empty;  // 길드 상대 이름 
    /// <summary>
    /// A byte holds 0 to 255, so a count such as 12 present out of 30 fits, but any value above 255
    /// does not.
    /// </summary>
    public     byte                 m_nCurCount = 0;          // 현재 출석한 길드원 수 
    public     byte                 m_nMaxCount = 0;          // 총 길드원 수 
    /// <summary>
    /// This is a byte like the counters, so it only holds 0 to 255. Assigning a larger int needs an
    /// explicit cast, which in an unchecked context keeps the low 8 bits: 300 becomes 300 - 256 =
    /// 44.
    /// </summary>
    public     byte                 m_nUserTotalGP = 0;       // 플레이어 총 금액 
    

#region ConstructFunction

    /// <summary>
    /// Both Create overrides build instances through this constructor, so fields start at their
    /// initializer values.
    /// </summary>
    public CGES_USER_GUILD_REPLY_NTF() { }

    /// <summary>
    /// Asks the registered factory for an instance and casts it. Factory.Instance() is null until
    /// Factory.Init has run, so calling this earlier throws NullReferenceException. The cast throws
    /// InvalidCastException if getProtocol yields any other type.
    /// </summary>
    static public CGES_USER_GUILD_REPLY_NTF CreateInstance()
    {
        return (CGES_USER_GUILD_REPLY_NTF)Factory.Instance().getProtocol();
    }

    /// <summary>
    /// Unlike Factory.Create, this override writes "ProtocolCreate" to the console on every call
    /// before constructing.
    /// </summary>
    public override Protocol Create()
    {
        System.Console.Write("ProtocolCreate");
        return new CGES_USER_GUILD_REPLY_NTF();
    }

#endregion      // #region ConstructFunction

#region RepositoryID
    /// <summary>
    /// Returns the namespace-qualified type name, the same text the nested Factory's repository_id
    /// returns.
    /// </summary>
    public override string repository_id()
    {
        return "WD_ProtocolGuildEvent.CGES_USER_GUILD_REPLY_NTF";
    }
#endregion       // # region RepositoryID

    /// <summary>
    /// Delegates to the static overload, so the reset logic lives in one place and can be applied
    /// to any instance.
    /// </summary>
    public override void Init()
    {
        Init(this);
    }


    /// <summary>
    /// Sets each field to its initializer value, so an instance after Init matches a freshly
    /// constructed one. m_szUser becomes string.Empty, not null.
    /// </summary>
    static public void Init(CGES_USER_GUILD_REPLY_NTF self)
    {
        // 서버 기본 정보 
        self.m_nUserIdentity        = 0;       // 길드 상대 
        self.m_nGuildIdentity       = 0;       // 길드 상대 
        self.m_nMsgIdentity         = 0;       // 메시지 
        self.m_szUser               = string.Empty;  // 길드 상대 이름 
        self.m_nCurCount            = 0;          // 현재 출석한 길드원 수 
        self.m_nMaxCount            = 0;          // 총 길드원 수 
        self.m_nUserTotalGP         = 0;          // 플레이어 총 골드

    }

    /// <summary>
    /// Returns the static singleton, which is null until Factory.Init has run.
    /// </summary>
    public override ProtocolFactory factoryObject()
    {
        return Factory.Instance();
    }

    /// <summary>
    /// Copies all seven fields. The string is shared by reference, but strings are immutable, so
    /// later changes to arg's field do not reach this instance. A null arg throws
    /// NullReferenceException.
    /// </summary>
    public void CopyFrom(CGES_USER_GUILD_REPLY_NTF arg)
    {
        m_nUserIdentity                 = arg.m_nUserIdentity;
        m_nGuildIdentity                = arg.m_nGuildIdentity;
        m_nMsgIdentity                  = arg.m_nMsgIdentity;
        m_szUser                        = arg.m_szUser;
        m_nCurCount                     = arg.m_nCurCount;        
        m_nMaxCount                     = arg.m_nMaxCount;
        m_nUserTotalGP                  = arg.m_nUserTotalGP;

    }

    /// <summary>
    /// Uses &amp;= instead of &amp;&amp;, so every comparison runs. The result is true only if all
    /// seven fields match. String == compares contents, so two separately built equal names match,
    /// but null and string.Empty do not.
    /// </summary>
    public bool Compare(CGES_USER_GUILD_REPLY_NTF arg)
    {
        bool isTrue = true;

        isTrue &= (m_nUserIdentity         == arg.m_nUserIdentity );
        isTrue &= (m_nGuildIdentity        == arg.m_nGuildIdentity );
        isTrue &= (m_nMsgIdentity          == arg.m_nMsgIdentity );

        isTrue &= (m_szUser                == arg.m_szUser);
        isTrue &= (m_nCurCount             == arg.m_nCurCount);        
        isTrue &= (m_nMaxCount             == arg.m_nMaxCount);
        isTrue &= (m_nUserTotalGP          == arg.m_nUserTotalGP);

        return isTrue;
    }

    /// <summary>
    /// The base Protocol part goes first and the type's fields follow through the static Write, so
    /// a receiver sees the base part before m_nUserIdentity.
    /// </summary>
    public override void WritePacket(Packet packet)
    {
        Protocol.Write(packet, (Protocol)this);

        Write(packet, this);
    }

    /// <summary>
    /// data refers to this same object. Read takes it by ref but never reassigns it, so every value
    /// read lands on this instance. Nothing here consumes the base part that WritePacket writes
    /// first.
    /// </summary>
    public override void ReadPacket(Packet packet)
    {
        CGES_USER_GUILD_REPLY_NTF data = this;

        Read(packet, ref data);
    }
    
    /// <summary>
    /// Wire order is three ints, the name, then the three bytes. Read consumes them in exactly this
    /// order, so reordering or retyping a line here without the matching change in Read shifts
    /// every later field.
    /// </summary>
    static public void Write(Packet packet, CGES_USER_GUILD_REPLY_NTF arg)
    {

        Protocol.Write(packet, arg.m_nUserIdentity);
        Protocol.Write(packet, arg.m_nGuildIdentity);
        Protocol.Write(packet, arg.m_nMsgIdentity);
        Protocol.Write(packet, arg.m_szUser);        
        Protocol.Write(packet, arg.m_nCurCount);        
        Protocol.Write(packet, arg.m_nMaxCount);
        Protocol.Write(packet, arg.m_nUserTotalGP);
    }

    /// <summary>
    /// Fills arg's fields in place through ref, in the same sequence Write emits them.
    /// </summary>
    static public void Read(Packet packet, ref CGES_USER_GUILD_REPLY_NTF arg)
    {

        Protocol.Read(packet, ref arg.m_nUserIdentity);
        Protocol.Read(packet, ref arg.m_nGuildIdentity);
        Protocol.Read(packet, ref arg.m_nMsgIdentity);
        Protocol.Read(packet, ref arg.m_szUser);        
        Protocol.Read(packet, ref arg.m_nCurCount);        
        Protocol.Read(packet, ref arg.m_nMaxCount);
        Protocol.Read(packet, ref arg.m_nUserTotalGP);
    }

#region FactoryClass

    /// <summary>
    /// Per-message factory: one static instance, set by Init, serves both CreateInstance and
    /// factoryObject.
    /// </summary>
    public class Factory : ReaL.ProtocolFactory
    {
        static public long count;

        static public Factory selfInstance = null;
        static public void Init()
        {
            // Registers a new factory under the group name with id 14 and keeps whatever the
            // broker returns, cast to Factory. That cast throws InvalidCastException if the broker
            // returns another type. Calling Init again overwrites selfInstance with the result of
            // the newer registration.
            selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolServerGuildEvent", 14, new Factory());            
        }
        // 팩토리 인스턴스
        static public Factory Instance()
        {
            // Returns null before Init.
            return selfInstance;
        }

#region RepositoryID
        public override string repository_id()
        {
            return "WD_ProtocolGuildEvent.CGES_USER_GUILD_REPLY_NTF";
        }

#endregion        // #region RepositoryID
        public Factory() { }
        // 프로토콜 
        public override Protocol Create()
        {
            // Constructs without the console output that the message's own Create adds.
            return new CGES_USER_GUILD_REPLY_NTF();
        }
    }

    #endregion                   // #region FactoryClass

}
}
namespace WD_ProtocolGuildEvent{
/// <summary>
/// Broadcast whose five fields match, in type and order, the last five fields of
/// CGES_USER_GUILD_REPLY_NTF. A handler can therefore fill one from the other field by field,
/// although the two wire layouts are not interchangeable.
/// </summary>
[System.Serializable]
public class GESC_USER_GUILD_REPLY_BRC : ReaL.Protocol
{
    // 서버 기본 정보 
    public     int                  m_nMsgIdentity = 0;       // 메시지 
    public     string               m_szUser = string.Empty;  // 길드 상대 이름 
    public     byte                 m_nCurCount = 0;          // 현재 출석한 길드원 수 
    public     byte                 m_nMaxCount = 0;          // 총 길드원 수 
    /// <summary>
    /// Byte range 0 to 255 applies here as in the notification.
    /// </summary>
    public     byte                 m_nUserTotalGP = 0;       // 플레이어 총 금액 
    

#region ConstructFunction

    public GESC_USER_GUILD_REPLY_BRC() { }

    static public GESC_USER_GUILD_REPLY_BRC CreateInstance()
    {
        // Resolves through the factory registered with id 15, so it has the same precondition that
        // Factory.Init has run.
        return (GESC_USER_GUILD_REPLY_BRC)Factory.Instance().getProtocol();
    }

    public override Protocol Create()
    {
        System.Console.Write("ProtocolCreate");
        return new GESC_USER_GUILD_REPLY_BRC();
    }

#endregion      // #region ConstructFunction

#region RepositoryID
    public override string repository_id()
    {
        return "WD_ProtocolGuildEvent.GESC_USER_GUILD_REPLY_BRC";
    }
#endregion       // # region RepositoryID

    public override void Init()
    {
        Init(this);
    }


    /// <summary>
    /// Resets all five fields to their initializer values, leaving the name empty rather than null.
    /// </summary>
    static public void Init(GESC_USER_GUILD_REPLY_BRC self)
    {
        self.m_nMsgIdentity         = 0;       // 메시지 
        self.m_szUser               = string.Empty;  // 길드 상대 이름 
        self.m_nCurCount            = 0;          // 현재 출석한 길드원 수 
        self.m_nMaxCount            = 0;          // 총 길드원 수 
        self.m_nUserTotalGP         = 0;          // 플레이어 총 골드

    }

    public override ProtocolFactory factoryObject()
    {
        return Factory.Instance();
    }

    /// <summary>
    /// Copies all five fields; a null arg throws NullReferenceException.
    /// </summary>
    public void CopyFrom(GESC_USER_GUILD_REPLY_BRC arg)
    {
        m_nMsgIdentity                  = arg.m_nMsgIdentity;
        m_szUser                        = arg.m_szUser;
        m_nCurCount                     = arg.m_nCurCount;        
        m_nMaxCount                     = arg.m_nMaxCount;
        m_nUserTotalGP                  = arg.m_nUserTotalGP;

    }

    /// <summary>
    /// Evaluates all five comparisons and is true only if every one holds.
    /// </summary>
    public bool Compare(GESC_USER_GUILD_REPLY_BRC arg)
    {
        bool isTrue = true;

        isTrue &= (m_nMsgIdentity          == arg.m_nMsgIdentity );

        isTrue &= (m_szUser                == arg.m_szUser);
        isTrue &= (m_nCurCount             == arg.m_nCurCount);        
        isTrue &= (m_nMaxCount             == arg.m_nMaxCount);
        isTrue &= (m_nUserTotalGP          == arg.m_nUserTotalGP);

        return isTrue;
    }

    public override void WritePacket(Packet packet)
    {
        Protocol.Write(packet, (Protocol)this);

        Write(packet, this);
    }

    /// <summary>
    /// The base part is not read here, and the fields land on this instance through the aliasing
    /// reference.
    /// </summary>
    public override void ReadPacket(Packet packet)
    {
        GESC_USER_GUILD_REPLY_BRC data = this;

        Read(packet, ref data);
    }
    
    /// <summary>
    /// Layout is an int, the name, then three bytes, with no identities before the message identity
    /// as the notification has.
    /// </summary>
    static public void Write(Packet packet, GESC_USER_GUILD_REPLY_BRC arg)
    {

        Protocol.Write(packet, arg.m_nMsgIdentity);
        Protocol.Write(packet, arg.m_szUser);        
        Protocol.Write(packet, arg.m_nCurCount);        
        Protocol.Write(packet, arg.m_nMaxCount);
        Protocol.Write(packet, arg.m_nUserTotalGP);
    }

    static public void Read(Packet packet, ref GESC_USER_GUILD_REPLY_BRC arg)
    {

        Protocol.Read(packet, ref arg.m_nMsgIdentity);
        Protocol.Read(packet, ref arg.m_szUser);        
        Protocol.Read(packet, ref arg.m_nCurCount);        
        Protocol.Read(packet, ref arg.m_nMaxCount);
        Protocol.Read(packet, ref arg.m_nUserTotalGP);
    }

#region FactoryClass

    public class Factory : ReaL.ProtocolFactory
    {
        static public long count;

        static public Factory selfInstance = null;
        static public void Init()
        {
            // Same registration pattern as the other factories, here with id 15.
            selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolServerGuildEvent", 15, new Factory());            
        }
        // 팩토리 인스턴스
        static public Factory Instance()
        {
            return selfInstance;
        }

#region RepositoryID
        public override string repository_id()
        {
            return "WD_ProtocolGuildEvent.GESC_USER_GUILD_REPLY_BRC";
        }

#endregion        // #region RepositoryID
        public Factory() { }
        // 프로토콜 
        public override Protocol Create()
        {
            return new GESC_USER_GUILD_REPLY_BRC();
        }
    }

    #endregion                   // #region FactoryClass

}
}
namespace WD_ProtocolGuildEvent{
/// <summary>
/// Battle-start notification carrying the user and guild identities and a stage index.
/// </summary>
[System.Serializable]
public class CGES_GUILD_BATTLE_START_NTF : ReaL.Protocol
{
    // 서버 기본 정보 
    public     int                  m_nUserIdentity = 0;
    public     int                  m_nGuildIdentity = 0;
    /// <summary>
    /// short limits the stage index to -32768 through 32767.
    /// </summary>
    public     short                m_nStageIndex = 0;
    

#region ConstructFunction

    public CGES_GUILD_BATTLE_START_NTF() { }

    static public CGES_GUILD_BATTLE_START_NTF CreateInstance()
    {
        return (CGES_GUILD_BATTLE_START_NTF)Factory.Instance().getProtocol();
    }

    public override Protocol Create()
    {
        System.Console.Write("ProtocolCreate");
        return new CGES_GUILD_BATTLE_START_NTF();
    }

#endregion      // #region ConstructFunction

#region RepositoryID
    public override string repository_id()
    {
        return "WD_ProtocolGuildEvent.CGES_GUILD_BATTLE_START_NTF";
    }
#endregion       // # region RepositoryID

    public override void Init()
    {
        Init(this);
    }


    /// <summary>
    /// Zeroes all three fields.
    /// </summary>
    static public void Init(CGES_GUILD_BATTLE_START_NTF self)
    {
        // 서버 기본 정보 
        self.m_nUserIdentity        = 0;
        self.m_nGuildIdentity       = 0;
        self.m_nStageIndex          = 0;

    }

    public override ProtocolFactory factoryObject()
    {
        return Factory.Instance();
    }

    public void CopyFrom(CGES_GUILD_BATTLE_START_NTF arg)
    {
        m_nUserIdentity                 = arg.m_nUserIdentity;
        m_nGuildIdentity                = arg.m_nGuildIdentity;
        m_nStageIndex                   = arg.m_nStageIndex;

    }

    /// <summary>
    /// True only when user, guild and stage all match.
    /// </summary>
    public bool Compare(CGES_GUILD_BATTLE_START_NTF arg)
    {
        bool isTrue = true;

        isTrue &= (m_nUserIdentity         == arg.m_nUserIdentity );
        isTrue &= (m_nGuildIdentity        == arg.m_nGuildIdentity );
        isTrue &= (m_nStageIndex           == arg.m_nStageIndex );

        return isTrue;
    }

    public override void WritePacket(Packet packet)
    {
        Protocol.Write(packet, (Protocol)this);

        Write(packet, this);
    }

    public override void ReadPacket(Packet packet)
    {
        CGES_GUILD_BATTLE_START_NTF data = this;

        Read(packet, ref data);
    }
    
    /// <summary>
    /// Layout is int, int, short. Read mirrors it exactly.
    /// </summary>
    static public void Write(Packet packet, CGES_GUILD_BATTLE_START_NTF arg)
    {

        Protocol.Write(packet, arg.m_nUserIdentity);
        Protocol.Write(packet, arg.m_nGuildIdentity);
        Protocol.Write(packet, arg.m_nStageIndex);
    }

    static public void Read(Packet packet, ref CGES_GUILD_BATTLE_START_NTF arg)
    {

        Protocol.Read(packet, ref arg.m_nUserIdentity);
        Protocol.Read(packet, ref arg.m_nGuildIdentity);
        Protocol.Read(packet, ref arg.m_nStageIndex);
    }

#region FactoryClass

    public class Factory : ReaL.ProtocolFactory
    {
        static public long count;

        static public Factory selfInstance = null;
        static public void Init()
        {
            // Registers with id 16.
            selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolServerGuildEvent", 16, new Factory());            
        }
        // 팩토리 인스턴스
        static public Factory Instance()
        {
            return selfInstance;
        }

#region RepositoryID
        public override string repository_id()
        {
            return "WD_ProtocolGuildEvent.CGES_GUILD_BATTLE_START_NTF";
        }

#endregion        // #region RepositoryID
        public Factory() { }
        // 프로토콜 
        public override Protocol Create()
        {
            return new CGES_GUILD_BATTLE_START_NTF();
        }
    }

    #endregion                   // #region FactoryClass

}
}
namespace WD_ProtocolGuildEvent{
/// <summary>
/// Broadcast holding the last two fields of CGES_GUILD_BATTLE_START_NTF, the guild identity and
/// stage index, in the same order.
/// </summary>
[System.Serializable]
public class GESC_GUILD_BATTLE_START_BRC : ReaL.Protocol
{
    // 서버 기본 정보 
    public     int                  m_nGuildIdentity = 0;
    public     short                m_nStageIndex = 0;
    

#region ConstructFunction

    public GESC_GUILD_BATTLE_START_BRC() { }

    static public GESC_GUILD_BATTLE_START_BRC CreateInstance()
    {
        // Depends on the id 17 factory having been initialized.
        return (GESC_GUILD_BATTLE_START_BRC)Factory.Instance().getProtocol();
    }

    public override Protocol Create()
    {
        System.Console.Write("ProtocolCreate");
        return new GESC_GUILD_BATTLE_START_BRC();
    }

#endregion      // #region ConstructFunction

#region RepositoryID
    public override string repository_id()
    {
        return "WD_ProtocolGuildEvent.GESC_GUILD_BATTLE_START_BRC";
    }
#endregion       // # region RepositoryID

    public override void Init()
    {
        Init(this);
    }


    static public void Init(GESC_GUILD_BATTLE_START_BRC self)
    {
        // 서버 기본 정보 
        self.m_nGuildIdentity       = 0;
        self.m_nStageIndex          = 0;

    }

    public override ProtocolFactory factoryObject()
    {
        return Factory.Instance();
    }

    /// <summary>
    /// Copies both fields.
    /// </summary>
    public void CopyFrom(GESC_GUILD_BATTLE_START_BRC arg)
    {
        m_nGuildIdentity                = arg.m_nGuildIdentity;
        m_nStageIndex                   = arg.m_nStageIndex;

    }

    public bool Compare(GESC_GUILD_BATTLE_START_BRC arg)
    {
        bool isTrue = true;

        isTrue &= (m_nGuildIdentity        == arg.m_nGuildIdentity );
        isTrue &= (m_nStageIndex           == arg.m_nStageIndex );

        return isTrue;
    }

    public override void WritePacket(Packet packet)
    {
        Protocol.Write(packet, (Protocol)this);

        Write(packet, this);
    }

    public override void ReadPacket(Packet packet)
    {
        GESC_GUILD_BATTLE_START_BRC data = this;

        Read(packet, ref data);
    }
    
    /// <summary>
    /// Layout is int then short, the battle-start notification's layout without its leading user
    /// identity.
    /// </summary>
    static public void Write(Packet packet, GESC_GUILD_BATTLE_START_BRC arg)
    {

        Protocol.Write(packet, arg.m_nGuildIdentity);
        Protocol.Write(packet, arg.m_nStageIndex);
    }

    static public void Read(Packet packet, ref GESC_GUILD_BATTLE_START_BRC arg)
    {

        Protocol.Read(packet, ref arg.m_nGuildIdentity);
        Protocol.Read(packet, ref arg.m_nStageIndex);
    }

#region FactoryClass

    public class Factory : ReaL.ProtocolFactory
    {
        static public long count;

        static public Factory selfInstance = null;
        static public void Init()
        {
            // Registers with id 17.
            selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolServerGuildEvent", 17, new Factory());            
        }
        // 팩토리 인스턴스
        static public Factory Instance()
        {
            return selfInstance;
        }

#region RepositoryID
        public override string repository_id()
        {
            return "WD_ProtocolGuildEvent.GESC_GUILD_BATTLE_START_BRC";
        }

#endregion        // #region RepositoryID
        public Factory() { }
        // 프로토콜 
        public override Protocol Create()
        {
            return new GESC_GUILD_BATTLE_START_BRC();
        }
    }

    #endregion                   // #region FactoryClass

}
}
namespace WD_ProtocolGuildEvent{
/// <summary>
/// Battle-end notification: the start notification's three fields followed by a float destroy rate,
/// an int battle-point total and a rank string.
/// </summary>
[System.Serializable]
public class CGES_GUILD_BATTLE_END_NTF : ReaL.Protocol
{
    // 서버 기본 정보 
    public     int                  m_nUserIdentity = 0;
    public     int                  m_nGuildIdentity = 0;
    public     short                m_nStageIndex = 0;
    /// <summary>
    /// A float initialized from the integer literal 0, which converts implicitly to 0f.
    /// </summary>
    public     float                m_fDestroyRate = 0;
    public     int                  m_nGuildTotalBattlePoint = 0;
    public     string               m_szRankString = string.Empty;
    

#region ConstructFunction

    public CGES_GUILD_BATTLE_END_NTF() { }

    static public CGES_GUILD_BATTLE_END_NTF CreateInstance()
    {
        return (CGES_GUILD_BATTLE_END_NTF)Factory.Instance().getProtocol();
    }

    public override Protocol Create()
    {
        System.Console.Write("ProtocolCreate");
        return new CGES_GUILD_BATTLE_END_NTF();
    }

#endregion      // #region ConstructFunction

#region RepositoryID
    public override string repository_id()
    {
        return "WD_ProtocolGuildEvent.CGES_GUILD_BATTLE_END_NTF";
    }
#endregion       // # region RepositoryID

    public override void Init()
    {
        Init(this);
    }


    /// <summary>
    /// Resets the rate to 0 and the rank text to string.Empty along with the identities.
    /// </summary>
    static public void Init(CGES_GUILD_BATTLE_END_NTF self)
    {
        // 서버 기본 정보 
        self.m_nUserIdentity        = 0;
        self.m_nGuildIdentity       = 0;
        self.m_nStageIndex          = 0;
        self.m_fDestroyRate         = 0;
        self.m_nGuildTotalBattlePoint = 0;
        self.m_szRankString         = string.Empty;

    }

    public override ProtocolFactory factoryObject()
    {
        return Factory.Instance();
    }

    /// <summary>
    /// Copies all six fields, sharing the immutable rank string.
    /// </summary>
    public void CopyFrom(CGES_GUILD_BATTLE_END_NTF arg)
    {
        m_nUserIdentity                 = arg.m_nUserIdentity;
        m_nGuildIdentity                = arg.m_nGuildIdentity;
        m_nStageIndex                   = arg.m_nStageIndex;
        m_fDestroyRate                  = arg.m_fDestroyRate;
        m_nGuildTotalBattlePoint        = arg.m_nGuildTotalBattlePoint;
        m_szRankString                  = arg.m_szRankString;

    }

    /// <summary>
    /// Float == is exact. A NaN destroy rate never equals anything, so Compare returns false even
    /// against a copy of itself, while 0f and -0f compare equal.
    /// </summary>
    public bool Compare(CGES_GUILD_BATTLE_END_NTF arg)
    {
        bool isTrue = true;

        isTrue &= (m_nUserIdentity         == arg.m_nUserIdentity );
        isTrue &= (m_nGuildIdentity        == arg.m_nGuildIdentity );
        isTrue &= (m_nStageIndex           == arg.m_nStageIndex );
        isTrue &= (m_fDestroyRate          == arg.m_fDestroyRate );
        isTrue &= (m_nGuildTotalBattlePoint == arg.m_nGuildTotalBattlePoint );
        isTrue &= (m_szRankString          == arg.m_szRankString);
        return isTrue;
    }

    public override void WritePacket(Packet packet)
    {
        Protocol.Write(packet, (Protocol)this);

        Write(packet, this);
    }

    public override void ReadPacket(Packet packet)
    {
        CGES_GUILD_BATTLE_END_NTF data = this;

        Read(packet, ref data);
    }
    
    /// <summary>
    /// Layout is int, int, short, float, int, string. The variable-length rank string comes last,
    /// after every fixed-size field.
    /// </summary>
    static public void Write(Packet packet, CGES_GUILD_BATTLE_END_NTF arg)
    {

        Protocol.Write(packet, arg.m_nUserIdentity);
        Protocol.Write(packet, arg.m_nGuildIdentity);
        Protocol.Write(packet, arg.m_nStageIndex);
        Protocol.Write(packet, arg.m_fDestroyRate);
        Protocol.Write(packet, arg.m_nGuildTotalBattlePoint);
        Protocol.Write(packet, arg.m_szRankString);        
    }

    /// <summary>
    /// Reads the six fields in Write's order directly into arg.
    /// </summary>
    static public void Read(Packet packet, ref CGES_GUILD_BATTLE_END_NTF arg)
    {

        Protocol.Read(packet, ref arg.m_nUserIdentity);
        Protocol.Read(packet, ref arg.m_nGuildIdentity);
        Protocol.Read(packet, ref arg.m_nStageIndex);
        Protocol.Read(packet, ref arg.m_fDestroyRate);
        Protocol.Read(packet, ref arg.m_nGuildTotalBattlePoint);
        Protocol.Read(packet, ref arg.m_szRankString);        
    }

#region FactoryClass

    public class Factory : ReaL.ProtocolFactory
    {
        static public long count;

        static public Factory selfInstance = null;
        static public void Init()
        {
            // Registers with id 18.
            selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolServerGuildEvent", 18, new Factory());            
        }
        // 팩토리 인스턴스
        static public Factory Instance()
        {
            return selfInstance;
        }

#region RepositoryID
        public override string repository_id()
        {
            return "WD_ProtocolGuildEvent.CGES_GUILD_BATTLE_END_NTF";
        }

#endregion        // #region RepositoryID
        public Factory() { }
        // 프로토콜 
        public override Protocol Create()
        {
            return new CGES_GUILD_BATTLE_END_NTF();
        }
    }

    #endregion                   // #region FactoryClass

}
}
namespace WD_ProtocolGuildEvent{
/// <summary>
/// Battle-end broadcast: the end notification without the user identity, keeping the remaining five
/// fields in the same order.
/// </summary>
[System.Serializable]
public class GESC_GUILD_BATTLE_END_BRC : ReaL.Protocol
{
    // 서버 기본 정보 
    public     int                  m_nGuildIdentity = 0;
    public     short                m_nStageIndex = 0;
    public     float                m_fDestroyRate = 0;
    public     int                  m_nGuildTotalBattlePoint = 0;
    public     string               m_szRankString = string.Empty;
    

#region ConstructFunction

    public GESC_GUILD_BATTLE_END_BRC() { }

    static public GESC_GUILD_BATTLE_END_BRC CreateInstance()
    {
        // Depends on the id 19 factory having been initialized.
        return (GESC_GUILD_BATTLE_END_BRC)Factory.Instance().getProtocol();
    }

    public override Protocol Create()
    {
        System.Console.Write("ProtocolCreate");
        return new GESC_GUILD_BATTLE_END_BRC();
    }

#endregion      // #region ConstructFunction

#region RepositoryID
    public override string repository_id()
    {
        return "WD_ProtocolGuildEvent.GESC_GUILD_BATTLE_END_BRC";
    }
#endregion       // # region RepositoryID

    public override void Init()
    {
        Init(this);
    }


    /// <summary>
    /// Resets all five fields, the rank text to string.Empty.
    /// </summary>
    static public void Init(GESC_GUILD_BATTLE_END_BRC self)
    {
        // 서버 기본 정보 
        self.m_nGuildIdentity       = 0;
        self.m_nStageIndex          = 0;
        self.m_fDestroyRate         = 0;
        self.m_nGuildTotalBattlePoint = 0;
        self.m_szRankString         = string.Empty;

    }

    public override ProtocolFactory factoryObject()
    {
        return Factory.Instance();
    }

    /// <summary>
    /// Copies all five fields.
    /// </summary>
    public void CopyFrom(GESC_GUILD_BATTLE_END_BRC arg)
    {
        m_nGuildIdentity                = arg.m_nGuildIdentity;
        m_nStageIndex                   = arg.m_nStageIndex;
        m_fDestroyRate                  = arg.m_fDestroyRate;
        m_nGuildTotalBattlePoint        = arg.m_nGuildTotalBattlePoint;
        m_szRankString                  = arg.m_szRankString;

    }

    /// <summary>
    /// Same exact float comparison as the notification, so a NaN rate makes the result false.
    /// </summary>
    public bool Compare(GESC_GUILD_BATTLE_END_BRC arg)
    {
        bool isTrue = true;

        isTrue &= (m_nGuildIdentity        == arg.m_nGuildIdentity );
        isTrue &= (m_nStageIndex           == arg.m_nStageIndex );
        isTrue &= (m_fDestroyRate          == arg.m_fDestroyRate );
        isTrue &= (m_nGuildTotalBattlePoint == arg.m_nGuildTotalBattlePoint );
        isTrue &= (m_szRankString          == arg.m_szRankString);
        return isTrue;
    }

    public override void WritePacket(Packet packet)
    {
        Protocol.Write(packet, (Protocol)this);

        Write(packet, this);
    }

    public override void ReadPacket(Packet packet)
    {
        GESC_GUILD_BATTLE_END_BRC data = this;

        Read(packet, ref data);
    }
    
    /// <summary>
    /// Layout is int, short, float, int, string. This is the notification's sequence after its
    /// leading user identity.
    /// </summary>
    static public void Write(Packet packet, GESC_GUILD_BATTLE_END_BRC arg)
    {

        Protocol.Write(packet, arg.m_nGuildIdentity);
        Protocol.Write(packet, arg.m_nStageIndex);
        Protocol.Write(packet, arg.m_fDestroyRate);
        Protocol.Write(packet, arg.m_nGuildTotalBattlePoint);
        Protocol.Write(packet, arg.m_szRankString);        
    }

    /// <summary>
    /// Consumes fields in Write's order, writing straight into arg.
    /// </summary>
    static public void Read(Packet packet, ref GESC_GUILD_BATTLE_END_BRC arg)
    {

        Protocol.Read(packet, ref arg.m_nGuildIdentity);
        Protocol.Read(packet, ref arg.m_nStageIndex);
        Protocol.Read(packet, ref arg.m_fDestroyRate);
        Protocol.Read(packet, ref arg.m_nGuildTotalBattlePoint);
        Protocol.Read(packet, ref arg.m_szRankString);        
    }

#region FactoryClass

    public class Factory : ReaL.ProtocolFactory
    {
        static public long count;

        static public Factory selfInstance = null;
        static public void Init()
        {
            // Registers with id 19, the last in the consecutive 14 through 19 range used by these
            // six factories.
            selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolServerGuildEvent", 19, new Factory());            
        }
        // 팩토리 인스턴스
        static public Factory Instance()
        {
            return selfInstance;
        }

#region RepositoryID
        public override string repository_id()
        {
            return "WD_ProtocolGuildEvent.GESC_GUILD_BATTLE_END_BRC";
        }

#endregion        // #region RepositoryID
        public Factory() { }
        // 프로토콜 
        public override Protocol Create()
        {
            // Returns a fresh instance with initializer values and no console output.
            return new GESC_GUILD_BATTLE_END_BRC();
        }
    }

    #endregion                   // #region FactoryClass

}
}
