/*
 * Defines eight messages in the "ProtocolServerGuildEvent" group, each a ReaL.Protocol subclass
 * carrying a few int, short, byte or string fields. Each has a nested Factory whose static Init
 * must run before CreateInstance or factoryObject can return anything but null. Sending goes
 * through WritePacket, which passes the object to ReaL.Protocol.Write and then appends the fields
 * in a fixed order. Receiving goes through ReadPacket and the static Read, which fill the fields
 * in that same order. Init resets a message, and CopyFrom and Compare work field by field. Warning
 * CS1591 (missing XML comments on public members) is off until the closing restore.
 */
#pragma warning disable 1591
using System;
namespace WD_ProtocolGuildEvent {

/// <summary>
/// Message number 6 of the group, with three int fields. Its Write and Read both go user, kick,
/// guild. A change to one order must be made in the other, or every later field is read from the
/// wrong place.
/// </summary>
[System.Serializable]
public class CGES_USER_GUILD_KICK_NTF : ReaL.Protocol
{
    /// <summary>
    /// Registers and hands out this message type. Init stores the registered instance in
    /// selfInstance, which the message's CreateInstance and factoryObject then read.
    /// </summary>
    public class Factory : ReaL.ProtocolFactory
    {
        public static long count = 0;
        /// <summary>
        /// Stays null until Init runs, so Instance, CreateInstance and factoryObject all depend on
        /// Init having been called first.
        /// </summary>
        public static CGES_USER_GUILD_KICK_NTF.Factory selfInstance = null;
        /// <summary>
        /// Passes a new Factory to the broker under the group name and number 6, and keeps what the
        /// broker returns cast back to this Factory type. The cast throws InvalidCastException if
        /// the returned object is of another type, and calling Init again replaces selfInstance.
        /// </summary>
        public static void Init()
        { selfInstance = (CGES_USER_GUILD_KICK_NTF.Factory) ReaL.ProtocolBroker.registProtocolFactory("ProtocolServerGuildEvent",	6, new CGES_USER_GUILD_KICK_NTF.Factory()); }
        public static CGES_USER_GUILD_KICK_NTF.Factory Instance()
        { return selfInstance; }
        /// <summary>
        /// Matches the message's own repository_id. Both spell out namespace and class name as a
        /// literal, so renaming the class does not update them.
        /// </summary>
        public  override string repository_id()
        { return "WD_ProtocolGuildEvent.CGES_USER_GUILD_KICK_NTF";}
        /// <summary>
        /// Builds a plain instance without the console output that the message's own Create writes.
        /// </summary>
        public override ReaL.Protocol Create()
        { return new CGES_USER_GUILD_KICK_NTF(); }
        public Factory() {}
    }
    public int m_nUserIdentity;
    public int m_nKickIdentity;
    public int m_nGuildIdentity;
    public CGES_USER_GUILD_KICK_NTF()
    {}
    /// <summary>
    /// Fetches an instance through the registered factory's getProtocol rather than the
    /// constructor. It throws NullReferenceException if Factory.Init has not run, since Instance
    /// then returns null.
    /// </summary>
    public static CGES_USER_GUILD_KICK_NTF CreateInstance()
    { return (CGES_USER_GUILD_KICK_NTF) CGES_USER_GUILD_KICK_NTF.Factory.Instance().getProtocol(); }
    /// <summary>
    /// Writes the text ProtocolCreate to standard output, with no newline, before returning a fresh
    /// instance. Factory.Create returns one without any output.
    /// </summary>
    public override ReaL.Protocol Create()
    { System.Console.Write("ProtocolCreate"); return new CGES_USER_GUILD_KICK_NTF(); }
    public override string repository_id()
    { return "WD_ProtocolGuildEvent.CGES_USER_GUILD_KICK_NTF";}
    /// <summary>
    /// Forwards to the static Init, so the reset logic lives in one place and can also be applied
    /// to an instance held elsewhere.
    /// </summary>
    public override void Init()
    { Init(this); }
    /// <summary>
    /// Sets every field back to the value a new instance starts with, so a reset object compares
    /// equal to a freshly constructed one under Compare.
    /// </summary>
    public static void Init(CGES_USER_GUILD_KICK_NTF self)
    {
        self.m_nUserIdentity = 0;
        self.m_nKickIdentity = 0;
        self.m_nGuildIdentity = 0;
    }
    public override ReaL.ProtocolFactory factoryObject()
    { return CGES_USER_GUILD_KICK_NTF.Factory.Instance(); }
    /// <summary>
    /// Copies each field from arg and throws NullReferenceException when arg is null. All three are
    /// ints, so the two objects stay independent afterwards.
    /// </summary>
    public void CopyFrom(CGES_USER_GUILD_KICK_NTF arg)
    {
        this.m_nUserIdentity = arg.m_nUserIdentity;
        this.m_nKickIdentity = arg.m_nKickIdentity;
        this.m_nGuildIdentity = arg.m_nGuildIdentity;
    }
    /// <summary>
    /// Uses &amp;= instead of &amp;&amp; so every field is checked even after a mismatch. The
    /// result is true only if all three ints match: identities 5, 9, 2 against 5, 9, 3 give true,
    /// true, then false, so the result is false.
    /// </summary>
    public bool Compare(CGES_USER_GUILD_KICK_NTF arg)
    {
        Boolean IsEqual = true;
        IsEqual &= (this.m_nUserIdentity == arg.m_nUserIdentity);
        IsEqual &= (this.m_nKickIdentity == arg.m_nKickIdentity);
        IsEqual &= (this.m_nGuildIdentity == arg.m_nGuildIdentity);
        return IsEqual;
    }
    /// <summary>
    /// Passes the whole object to ReaL.Protocol.Write first, then appends the three fields through
    /// the static Write. The fields therefore follow whatever that first call puts in the packet.
    /// </summary>
    public override void WritePacket(ReaL.Packet packet)
    { ReaL.Protocol.Write(packet, this); Write(packet, this); }
    /// <summary>
    /// Copies this into a local because the static Read takes its argument by ref, and this can't
    /// be passed by ref inside a class. The fields are then filled on this same object.
    /// </summary>
    public override void ReadPacket(ReaL.Packet packet)
    { CGES_USER_GUILD_KICK_NTF arg = this; Read(packet, ref arg); }
    /// <summary>
    /// Field order here defines the wire layout: user, kick, guild.
    /// </summary>
    public static void Write(ReaL.Packet packet, CGES_USER_GUILD_KICK_NTF arg)
    {
        ReaL.Protocol.Write(packet, arg.m_nUserIdentity );
        ReaL.Protocol.Write(packet, arg.m_nKickIdentity );
        ReaL.Protocol.Write(packet, arg.m_nGuildIdentity );
    }
    /// <summary>
    /// Reads the fields back in exactly the order Write emitted them. arg refers to a class
    /// instance, so assigning its fields changes the caller's object.
    /// </summary>
    public static void Read(ReaL.Packet packet, ref CGES_USER_GUILD_KICK_NTF arg)
    {
        ReaL.Protocol.Read(packet, ref arg.m_nUserIdentity );
        ReaL.Protocol.Read(packet, ref arg.m_nKickIdentity );
        ReaL.Protocol.Read(packet, ref arg.m_nGuildIdentity );
    }
}

/// <summary>
/// Message number 7 in the group, with a single int. WritePacket adds just m_nKickIdentity after
/// its ReaL.Protocol.Write call, and Read takes back only that int.
/// </summary>
[System.Serializable]
public class GESC_USER_GUILD_KICK_BRC : ReaL.Protocol
{
    public class Factory : ReaL.ProtocolFactory
    {
        public static long count = 0;
        public static GESC_USER_GUILD_KICK_BRC.Factory selfInstance = null;
        /// <summary>
        /// Registers under number 7, one above the kick NTF. Each message in this file uses its own
        /// number from 6 to 13 under the same group name.
        /// </summary>
        public static void Init()
        { selfInstance = (GESC_USER_GUILD_KICK_BRC.Factory) ReaL.ProtocolBroker.registProtocolFactory("ProtocolServerGuildEvent",	7, new GESC_USER_GUILD_KICK_BRC.Factory()); }
        public static GESC_USER_GUILD_KICK_BRC.Factory Instance()
        { return selfInstance; }
        public  override string repository_id()
        { return "WD_ProtocolGuildEvent.GESC_USER_GUILD_KICK_BRC";}
        public override ReaL.Protocol Create()
        { return new GESC_USER_GUILD_KICK_BRC(); }
        public Factory() {}
    }
    public int m_nKickIdentity;
    public GESC_USER_GUILD_KICK_BRC()
    {}
    public static GESC_USER_GUILD_KICK_BRC CreateInstance()
    { return (GESC_USER_GUILD_KICK_BRC) GESC_USER_GUILD_KICK_BRC.Factory.Instance().getProtocol(); }
    public override ReaL.Protocol Create()
    { System.Console.Write("ProtocolCreate"); return new GESC_USER_GUILD_KICK_BRC(); }
    public override string repository_id()
    { return "WD_ProtocolGuildEvent.GESC_USER_GUILD_KICK_BRC";}
    public override void Init()
    { Init(this); }
    public static void Init(GESC_USER_GUILD_KICK_BRC self)
    {
        self.m_nKickIdentity = 0;
    }
    public override ReaL.ProtocolFactory factoryObject()
    { return GESC_USER_GUILD_KICK_BRC.Factory.Instance(); }
    public void CopyFrom(GESC_USER_GUILD_KICK_BRC arg)
    {
        this.m_nKickIdentity = arg.m_nKickIdentity;
    }
    /// <summary>
    /// With one field, this gives the same answer as comparing m_nKickIdentity directly.
    /// </summary>
    public bool Compare(GESC_USER_GUILD_KICK_BRC arg)
    {
        Boolean IsEqual = true;
        IsEqual &= (this.m_nKickIdentity == arg.m_nKickIdentity);
        return IsEqual;
    }
    public override void WritePacket(ReaL.Packet packet)
    { ReaL.Protocol.Write(packet, this); Write(packet, this); }
    public override void ReadPacket(ReaL.Packet packet)
    { GESC_USER_GUILD_KICK_BRC arg = this; Read(packet, ref arg); }
    public static void Write(ReaL.Packet packet, GESC_USER_GUILD_KICK_BRC arg)
    {
        ReaL.Protocol.Write(packet, arg.m_nKickIdentity );
    }
    public static void Read(ReaL.Packet packet, ref GESC_USER_GUILD_KICK_BRC arg)
    {
        ReaL.Protocol.Read(packet, ref arg.m_nKickIdentity );
    }
}

/// <summary>
/// Message number 8, carrying three int identities plus a nickname, a short level and a byte index.
/// Write and Read both follow declaration order.
/// </summary>
[System.Serializable]
public class CGES_USER_GUILD_ACCEPT_NTF : ReaL.Protocol
{
    public class Factory : ReaL.ProtocolFactory
    {
        public static long count = 0;
        public static CGES_USER_GUILD_ACCEPT_NTF.Factory selfInstance = null;
        /// <summary>
        /// Registers under number 8; CreateInstance for this message needs it to have run.
        /// </summary>
        public static void Init()
        { selfInstance = (CGES_USER_GUILD_ACCEPT_NTF.Factory) ReaL.ProtocolBroker.registProtocolFactory("ProtocolServerGuildEvent",	8, new CGES_USER_GUILD_ACCEPT_NTF.Factory()); }
        public static CGES_USER_GUILD_ACCEPT_NTF.Factory Instance()
        { return selfInstance; }
        public  override string repository_id()
        { return "WD_ProtocolGuildEvent.CGES_USER_GUILD_ACCEPT_NTF";}
        public override ReaL.Protocol Create()
        { return new CGES_USER_GUILD_ACCEPT_NTF(); }
        public Factory() {}
    }
    public int m_nUserIdentity;
    public int m_nAcceptIdentity;
    public int m_nGuildIdentity;
    /// <summary>
    /// Starts as string.Empty rather than null, and Init restores that, so a fresh or reset message
    /// never holds a null nick.
    /// </summary>
    public string m_szUserNick = string.Empty;
    /// <summary>
    /// A short holds -32768 to 32767, so a larger int must be cast in; in an unchecked context
    /// (short)40000 wraps to -25536.
    /// </summary>
    public short m_nLevel;
    /// <summary>
    /// A byte holds 0 to 255; in an unchecked context (byte)300 stores 44.
    /// </summary>
    public byte m_byDBIndex;
    public CGES_USER_GUILD_ACCEPT_NTF()
    {}
    public static CGES_USER_GUILD_ACCEPT_NTF CreateInstance()
    { return (CGES_USER_GUILD_ACCEPT_NTF) CGES_USER_GUILD_ACCEPT_NTF.Factory.Instance().getProtocol(); }
    public override ReaL.Protocol Create()
    { System.Console.Write("ProtocolCreate"); return new CGES_USER_GUILD_ACCEPT_NTF(); }
    public override string repository_id()
    { return "WD_ProtocolGuildEvent.CGES_USER_GUILD_ACCEPT_NTF";}
    public override void Init()
    { Init(this); }
    public static void Init(CGES_USER_GUILD_ACCEPT_NTF self)
    {
        self.m_nUserIdentity = 0;
        self.m_nAcceptIdentity = 0;
        self.m_nGuildIdentity = 0;
        self.m_szUserNick = string.Empty;
        self.m_nLevel = 0;
        self.m_byDBIndex = 0;
    }
    /// <summary>
    /// Returns the registered factory, or null before Factory.Init has run.
    /// </summary>
    public override ReaL.ProtocolFactory factoryObject()
    { return CGES_USER_GUILD_ACCEPT_NTF.Factory.Instance(); }
    /// <summary>
    /// The nick is copied as a reference. Strings are immutable, so neither object can change the
    /// text the other sees.
    /// </summary>
    public void CopyFrom(CGES_USER_GUILD_ACCEPT_NTF arg)
    {
        this.m_nUserIdentity = arg.m_nUserIdentity;
        this.m_nAcceptIdentity = arg.m_nAcceptIdentity;
        this.m_nGuildIdentity = arg.m_nGuildIdentity;
        this.m_szUserNick = arg.m_szUserNick;
        this.m_nLevel = arg.m_nLevel;
        this.m_byDBIndex = arg.m_byDBIndex;
    }
    /// <summary>
    /// Compares the nick with ==, which for strings is ordinal value equality. Equal text in two
    /// different string objects matches, but a difference in case does not.
    /// </summary>
    public bool Compare(CGES_USER_GUILD_ACCEPT_NTF arg)
    {
        Boolean IsEqual = true;
        IsEqual &= (this.m_nUserIdentity == arg.m_nUserIdentity);
        IsEqual &= (this.m_nAcceptIdentity == arg.m_nAcceptIdentity);
        IsEqual &= (this.m_nGuildIdentity == arg.m_nGuildIdentity);
        IsEqual &= (this.m_szUserNick == arg.m_szUserNick);
        IsEqual &= (this.m_nLevel == arg.m_nLevel);
        IsEqual &= (this.m_byDBIndex == arg.m_byDBIndex);
        return IsEqual;
    }
    public override void WritePacket(ReaL.Packet packet)
    { ReaL.Protocol.Write(packet, this); Write(packet, this); }
    public override void ReadPacket(ReaL.Packet packet)
    { CGES_USER_GUILD_ACCEPT_NTF arg = this; Read(packet, ref arg); }
    /// <summary>
    /// Six values in declaration order. The overload chosen for each call follows the field's
    /// static type, so changing m_nLevel from short to int would switch which ReaL.Protocol.Write
    /// runs, and Read would have to change with it.
    /// </summary>
    public static void Write(ReaL.Packet packet, CGES_USER_GUILD_ACCEPT_NTF arg)
    {
        ReaL.Protocol.Write(packet, arg.m_nUserIdentity );
        ReaL.Protocol.Write(packet, arg.m_nAcceptIdentity );
        ReaL.Protocol.Write(packet, arg.m_nGuildIdentity );
        ReaL.Protocol.Write(packet, arg.m_szUserNick );
        ReaL.Protocol.Write(packet, arg.m_nLevel );
        ReaL.Protocol.Write(packet, arg.m_byDBIndex );
    }
    /// <summary>
    /// Mirrors Write field for field. The ref overload picked for each field must pair with the one
    /// Write used, or the packet is split at different points.
    /// </summary>
    public static void Read(ReaL.Packet packet, ref CGES_USER_GUILD_ACCEPT_NTF arg)
    {
        ReaL.Protocol.Read(packet, ref arg.m_nUserIdentity );
        ReaL.Protocol.Read(packet, ref arg.m_nAcceptIdentity );
        ReaL.Protocol.Read(packet, ref arg.m_nGuildIdentity );
        ReaL.Protocol.Read(packet, ref arg.m_szUserNick );
        ReaL.Protocol.Read(packet, ref arg.m_nLevel );
        ReaL.Protocol.Read(packet, ref arg.m_byDBIndex );
    }
}

/// <summary>
/// Message number 9, holding four of the accept NTF's fields (accept identity, nick, level and DB
/// index) but not its user or guild identity.
/// </summary>
[System.Serializable]
public class GESC_USER_GUILD_ACCEPT_BRC : ReaL.Protocol
{
    public class Factory : ReaL.ProtocolFactory
    {
        public static long count = 0;
        public static GESC_USER_GUILD_ACCEPT_BRC.Factory selfInstance = null;
        /// <summary>
        /// Registers under number 9 in the same group.
        /// </summary>
        public static void Init()
        { selfInstance = (GESC_USER_GUILD_ACCEPT_BRC.Factory) ReaL.ProtocolBroker.registProtocolFactory("ProtocolServerGuildEvent",	9, new GESC_USER_GUILD_ACCEPT_BRC.Factory()); }
        public static GESC_USER_GUILD_ACCEPT_BRC.Factory Instance()
        { return selfInstance; }
        public  override string repository_id()
        { return "WD_ProtocolGuildEvent.GESC_USER_GUILD_ACCEPT_BRC";}
        public override ReaL.Protocol Create()
        { return new GESC_USER_GUILD_ACCEPT_BRC(); }
        public Factory() {}
    }
    public int m_nAcceptIdentity;
    public string m_szUserNick = string.Empty;
    public short m_nLevel;
    public byte m_byDBIndex;
    public GESC_USER_GUILD_ACCEPT_BRC()
    {}
    public static GESC_USER_GUILD_ACCEPT_BRC CreateInstance()
    { return (GESC_USER_GUILD_ACCEPT_BRC) GESC_USER_GUILD_ACCEPT_BRC.Factory.Instance().getProtocol(); }
    public override ReaL.Protocol Create()
    { System.Console.Write("ProtocolCreate"); return new GESC_USER_GUILD_ACCEPT_BRC(); }
    public override string repository_id()
    { return "WD_ProtocolGuildEvent.GESC_USER_GUILD_ACCEPT_BRC";}
    public override void Init()
    { Init(this); }
    public static void Init(GESC_USER_GUILD_ACCEPT_BRC self)
    {
        self.m_nAcceptIdentity = 0;
        self.m_szUserNick = string.Empty;
        self.m_nLevel = 0;
        self.m_byDBIndex = 0;
    }
    public override ReaL.ProtocolFactory factoryObject()
    { return GESC_USER_GUILD_ACCEPT_BRC.Factory.Instance(); }
    /// <summary>
    /// Copies all four fields; a null arg throws NullReferenceException on the first access.
    /// </summary>
    public void CopyFrom(GESC_USER_GUILD_ACCEPT_BRC arg)
    {
        this.m_nAcceptIdentity = arg.m_nAcceptIdentity;
        this.m_szUserNick = arg.m_szUserNick;
        this.m_nLevel = arg.m_nLevel;
        this.m_byDBIndex = arg.m_byDBIndex;
    }
    public bool Compare(GESC_USER_GUILD_ACCEPT_BRC arg)
    {
        Boolean IsEqual = true;
        IsEqual &= (this.m_nAcceptIdentity == arg.m_nAcceptIdentity);
        IsEqual &= (this.m_szUserNick == arg.m_szUserNick);
        IsEqual &= (this.m_nLevel == arg.m_nLevel);
        IsEqual &= (this.m_byDBIndex == arg.m_byDBIndex);
        return IsEqual;
    }
    public override void WritePacket(ReaL.Packet packet)
    { ReaL.Protocol.Write(packet, this); Write(packet, this); }
    public override void ReadPacket(ReaL.Packet packet)
    { GESC_USER_GUILD_ACCEPT_BRC arg = this; Read(packet, ref arg); }
    /// <summary>
    /// Writes accept identity, nick, level and index, the same relative order these fields have in
    /// the accept NTF's Write.
    /// </summary>
    public static void Write(ReaL.Packet packet, GESC_USER_GUILD_ACCEPT_BRC arg)
    {
        ReaL.Protocol.Write(packet, arg.m_nAcceptIdentity );
        ReaL.Protocol.Write(packet, arg.m_szUserNick );
        ReaL.Protocol.Write(packet, arg.m_nLevel );
        ReaL.Protocol.Write(packet, arg.m_byDBIndex );
    }
    public static void Read(ReaL.Packet packet, ref GESC_USER_GUILD_ACCEPT_BRC arg)
    {
        ReaL.Protocol.Read(packet, ref arg.m_nAcceptIdentity );
        ReaL.Protocol.Read(packet, ref arg.m_szUserNick );
        ReaL.Protocol.Read(packet, ref arg.m_nLevel );
        ReaL.Protocol.Read(packet, ref arg.m_byDBIndex );
    }
}

/// <summary>
/// Message number 10: user and guild identities followed by two strings, a nick and a chat message.
/// </summary>
[System.Serializable]
public class CGES_USER_GUILD_CHAT_NTF : ReaL.Protocol
{
    public class Factory : ReaL.ProtocolFactory
    {
        public static long count = 0;
        public static CGES_USER_GUILD_CHAT_NTF.Factory selfInstance = null;
        /// <summary>
        /// Registers under number 10.
        /// </summary>
        public static void Init()
        { selfInstance = (CGES_USER_GUILD_CHAT_NTF.Factory) ReaL.ProtocolBroker.registProtocolFactory("ProtocolServerGuildEvent",	10, new CGES_USER_GUILD_CHAT_NTF.Factory()); }
        public static CGES_USER_GUILD_CHAT_NTF.Factory Instance()
        { return selfInstance; }
        public  override string repository_id()
        { return "WD_ProtocolGuildEvent.CGES_USER_GUILD_CHAT_NTF";}
        public override ReaL.Protocol Create()
        { return new CGES_USER_GUILD_CHAT_NTF(); }
        public Factory() {}
    }
    public int m_nUserIdentity;
    public int m_nGuildIdentity;
    public string m_szUserNick = string.Empty;
    /// <summary>
    /// Like the nick, starts as string.Empty and is reset to it by Init.
    /// </summary>
    public string m_szChatMsg = string.Empty;
    public CGES_USER_GUILD_CHAT_NTF()
    {}
    public static CGES_USER_GUILD_CHAT_NTF CreateInstance()
    { return (CGES_USER_GUILD_CHAT_NTF) CGES_USER_GUILD_CHAT_NTF.Factory.Instance().getProtocol(); }
    public override ReaL.Protocol Create()
    { System.Console.Write("ProtocolCreate"); return new CGES_USER_GUILD_CHAT_NTF(); }
    public override string repository_id()
    { return "WD_ProtocolGuildEvent.CGES_USER_GUILD_CHAT_NTF";}
    public override void Init()
    { Init(this); }
    public static void Init(CGES_USER_GUILD_CHAT_NTF self)
    {
        self.m_nUserIdentity = 0;
        self.m_nGuildIdentity = 0;
        self.m_szUserNick = string.Empty;
        self.m_szChatMsg = string.Empty;
    }
    public override ReaL.ProtocolFactory factoryObject()
    { return CGES_USER_GUILD_CHAT_NTF.Factory.Instance(); }
    public void CopyFrom(CGES_USER_GUILD_CHAT_NTF arg)
    {
        this.m_nUserIdentity = arg.m_nUserIdentity;
        this.m_nGuildIdentity = arg.m_nGuildIdentity;
        this.m_szUserNick = arg.m_szUserNick;
        this.m_szChatMsg = arg.m_szChatMsg;
    }
    /// <summary>
    /// All four fields must match; both strings are compared by value with ==.
    /// </summary>
    public bool Compare(CGES_USER_GUILD_CHAT_NTF arg)
    {
        Boolean IsEqual = true;
        IsEqual &= (this.m_nUserIdentity == arg.m_nUserIdentity);
        IsEqual &= (this.m_nGuildIdentity == arg.m_nGuildIdentity);
        IsEqual &= (this.m_szUserNick == arg.m_szUserNick);
        IsEqual &= (this.m_szChatMsg == arg.m_szChatMsg);
        return IsEqual;
    }
    public override void WritePacket(ReaL.Packet packet)
    { ReaL.Protocol.Write(packet, this); Write(packet, this); }
    public override void ReadPacket(ReaL.Packet packet)
    { CGES_USER_GUILD_CHAT_NTF arg = this; Read(packet, ref arg); }
    /// <summary>
    /// Two ints, then two strings, with the nick written before the message; Read keeps that order.
    /// </summary>
    public static void Write(ReaL.Packet packet, CGES_USER_GUILD_CHAT_NTF arg)
    {
        ReaL.Protocol.Write(packet, arg.m_nUserIdentity );
        ReaL.Protocol.Write(packet, arg.m_nGuildIdentity );
        ReaL.Protocol.Write(packet, arg.m_szUserNick );
        ReaL.Protocol.Write(packet, arg.m_szChatMsg );
    }
    public static void Read(ReaL.Packet packet, ref CGES_USER_GUILD_CHAT_NTF arg)
    {
        ReaL.Protocol.Read(packet, ref arg.m_nUserIdentity );
        ReaL.Protocol.Read(packet, ref arg.m_nGuildIdentity );
        ReaL.Protocol.Read(packet, ref arg.m_szUserNick );
        ReaL.Protocol.Read(packet, ref arg.m_szChatMsg );
    }
}

/// <summary>
/// Message number 11, with an int m_nChatIdentity and the chat text. Unlike the kick and accept
/// pairs, its int field has no counterpart of the same name in the chat NTF.
/// </summary>
[System.Serializable]
public class GESC_USER_GUILD_CHAT_BRC : ReaL.Protocol
{
    public class Factory : ReaL.ProtocolFactory
    {
        public static long count = 0;
        public static GESC_USER_GUILD_CHAT_BRC.Factory selfInstance = null;
        /// <summary>
        /// Registers under number 11.
        /// </summary>
        public static void Init()
        { selfInstance = (GESC_USER_GUILD_CHAT_BRC.Factory) ReaL.ProtocolBroker.registProtocolFactory("ProtocolServerGuildEvent",	11, new GESC_USER_GUILD_CHAT_BRC.Factory()); }
        public static GESC_USER_GUILD_CHAT_BRC.Factory Instance()
        { return selfInstance; }
        public  override string repository_id()
        { return "WD_ProtocolGuildEvent.GESC_USER_GUILD_CHAT_BRC";}
        public override ReaL.Protocol Create()
        { return new GESC_USER_GUILD_CHAT_BRC(); }
        public Factory() {}
    }
    public int m_nChatIdentity;
    public string m_szChatMsg = string.Empty;
    public GESC_USER_GUILD_CHAT_BRC()
    {}
    public static GESC_USER_GUILD_CHAT_BRC CreateInstance()
    { return (GESC_USER_GUILD_CHAT_BRC) GESC_USER_GUILD_CHAT_BRC.Factory.Instance().getProtocol(); }
    public override ReaL.Protocol Create()
    { System.Console.Write("ProtocolCreate"); return new GESC_USER_GUILD_CHAT_BRC(); }
    public override string repository_id()
    { return "WD_ProtocolGuildEvent.GESC_USER_GUILD_CHAT_BRC";}
    public override void Init()
    { Init(this); }
    /// <summary>
    /// Resets the int to 0 and the text to string.Empty, matching a newly built instance.
    /// </summary>
    public static void Init(GESC_USER_GUILD_CHAT_BRC self)
    {
        self.m_nChatIdentity = 0;
        self.m_szChatMsg = string.Empty;
    }
    public override ReaL.ProtocolFactory factoryObject()
    { return GESC_USER_GUILD_CHAT_BRC.Factory.Instance(); }
    public void CopyFrom(GESC_USER_GUILD_CHAT_BRC arg)
    {
        this.m_nChatIdentity = arg.m_nChatIdentity;
        this.m_szChatMsg = arg.m_szChatMsg;
    }
    public bool Compare(GESC_USER_GUILD_CHAT_BRC arg)
    {
        Boolean IsEqual = true;
        IsEqual &= (this.m_nChatIdentity == arg.m_nChatIdentity);
        IsEqual &= (this.m_szChatMsg == arg.m_szChatMsg);
        return IsEqual;
    }
    public override void WritePacket(ReaL.Packet packet)
    { ReaL.Protocol.Write(packet, this); Write(packet, this); }
    public override void ReadPacket(ReaL.Packet packet)
    { GESC_USER_GUILD_CHAT_BRC arg = this; Read(packet, ref arg); }
    /// <summary>
    /// Writes the int before the string; Read expects that order.
    /// </summary>
    public static void Write(ReaL.Packet packet, GESC_USER_GUILD_CHAT_BRC arg)
    {
        ReaL.Protocol.Write(packet, arg.m_nChatIdentity );
        ReaL.Protocol.Write(packet, arg.m_szChatMsg );
    }
    public static void Read(ReaL.Packet packet, ref GESC_USER_GUILD_CHAT_BRC arg)
    {
        ReaL.Protocol.Read(packet, ref arg.m_nChatIdentity );
        ReaL.Protocol.Read(packet, ref arg.m_szChatMsg );
    }
}

/// <summary>
/// Message number 12, with three int identities, an author string and two byte counters. Write and
/// Read put m_szAuthor before m_nCurrent and m_nMaxCount, so the packet layout follows the method
/// bodies, not the field list.
/// </summary>
[System.Serializable]
public class CGES_USER_WRITE_UNIT_NTF : ReaL.Protocol
{
    public class Factory : ReaL.ProtocolFactory
    {
        public static long count = 0;
        public static CGES_USER_WRITE_UNIT_NTF.Factory selfInstance = null;
        /// <summary>
        /// Registers under number 12.
        /// </summary>
        public static void Init()
        { selfInstance = (CGES_USER_WRITE_UNIT_NTF.Factory) ReaL.ProtocolBroker.registProtocolFactory("ProtocolServerGuildEvent",	12, new CGES_USER_WRITE_UNIT_NTF.Factory()); }
        public static CGES_USER_WRITE_UNIT_NTF.Factory Instance()
        { return selfInstance; }
        public  override string repository_id()
        { return "WD_ProtocolGuildEvent.CGES_USER_WRITE_UNIT_NTF";}
        public override ReaL.Protocol Create()
        { return new CGES_USER_WRITE_UNIT_NTF(); }
        public Factory() {}
    }
    public int m_nUserIdentity;
    public int m_nGuildIdentity;
    public int m_nMsgIdentity;
    /// <summary>
    /// Byte counter, 0 to 255; a value from a wider type must be cast, and in an unchecked context
    /// (byte)256 stores 0.
    /// </summary>
    public byte m_nCurrent;
    /// <summary>
    /// Also a byte, 0 to 255, written and read right after m_nCurrent.
    /// </summary>
    public byte m_nMaxCount;
    public string m_szAuthor = string.Empty;
    public CGES_USER_WRITE_UNIT_NTF()
    {}
    public static CGES_USER_WRITE_UNIT_NTF CreateInstance()
    { return (CGES_USER_WRITE_UNIT_NTF) CGES_USER_WRITE_UNIT_NTF.Factory.Instance().getProtocol(); }
    public override ReaL.Protocol Create()
    { System.Console.Write("ProtocolCreate"); return new CGES_USER_WRITE_UNIT_NTF(); }
    public override string repository_id()
    { return "WD_ProtocolGuildEvent.CGES_USER_WRITE_UNIT_NTF";}
    public override void Init()
    { Init(this); }
    /// <summary>
    /// Assigns in the same order Write uses, author before the counters, though assignment order
    /// has no effect on the reset result.
    /// </summary>
    public static void Init(CGES_USER_WRITE_UNIT_NTF self)
    {
        self.m_nUserIdentity = 0;
        self.m_nGuildIdentity = 0;
        self.m_nMsgIdentity = 0;
        self.m_szAuthor = string.Empty;
        self.m_nCurrent = 0;
        self.m_nMaxCount = 0;
    }
    public override ReaL.ProtocolFactory factoryObject()
    { return CGES_USER_WRITE_UNIT_NTF.Factory.Instance(); }
    public void CopyFrom(CGES_USER_WRITE_UNIT_NTF arg)
    {
        this.m_nUserIdentity = arg.m_nUserIdentity;
        this.m_nGuildIdentity = arg.m_nGuildIdentity;
        this.m_nMsgIdentity = arg.m_nMsgIdentity;
        this.m_szAuthor = arg.m_szAuthor;
        this.m_nCurrent = arg.m_nCurrent;
        this.m_nMaxCount = arg.m_nMaxCount;
    }
    public bool Compare(CGES_USER_WRITE_UNIT_NTF arg)
    {
        Boolean IsEqual = true;
        IsEqual &= (this.m_nUserIdentity == arg.m_nUserIdentity);
        IsEqual &= (this.m_nGuildIdentity == arg.m_nGuildIdentity);
        IsEqual &= (this.m_nMsgIdentity == arg.m_nMsgIdentity);
        IsEqual &= (this.m_szAuthor == arg.m_szAuthor);
        IsEqual &= (this.m_nCurrent == arg.m_nCurrent);
        IsEqual &= (this.m_nMaxCount == arg.m_nMaxCount);
        return IsEqual;
    }
    public override void WritePacket(ReaL.Packet packet)
    { ReaL.Protocol.Write(packet, this); Write(packet, this); }
    public override void ReadPacket(ReaL.Packet packet)
    { CGES_USER_WRITE_UNIT_NTF arg = this; Read(packet, ref arg); }
    /// <summary>
    /// Wire order is user, guild, msg identity, author, current, max count. Reordering the field
    /// declarations leaves it unchanged, but reordering these calls changes it, and Read must then
    /// be changed to match.
    /// </summary>
    public static void Write(ReaL.Packet packet, CGES_USER_WRITE_UNIT_NTF arg)
    {
        ReaL.Protocol.Write(packet, arg.m_nUserIdentity );
        ReaL.Protocol.Write(packet, arg.m_nGuildIdentity );
        ReaL.Protocol.Write(packet, arg.m_nMsgIdentity );
        ReaL.Protocol.Write(packet, arg.m_szAuthor );
        ReaL.Protocol.Write(packet, arg.m_nCurrent );
        ReaL.Protocol.Write(packet, arg.m_nMaxCount );
    }
    /// <summary>
    /// Reads the author before the two bytes, mirroring Write regardless of the declaration order
    /// above.
    /// </summary>
    public static void Read(ReaL.Packet packet, ref CGES_USER_WRITE_UNIT_NTF arg)
    {
        ReaL.Protocol.Read(packet, ref arg.m_nUserIdentity );
        ReaL.Protocol.Read(packet, ref arg.m_nGuildIdentity );
        ReaL.Protocol.Read(packet, ref arg.m_nMsgIdentity );
        ReaL.Protocol.Read(packet, ref arg.m_szAuthor );
        ReaL.Protocol.Read(packet, ref arg.m_nCurrent );
        ReaL.Protocol.Read(packet, ref arg.m_nMaxCount );
    }
}

/// <summary>
/// Message number 13, the last in the file. It carries the write unit NTF's message identity,
/// author and two counters, without the user or guild identity.
/// </summary>
[System.Serializable]
public class GESC_USER_WRITE_UNIT_BRC : ReaL.Protocol
{
    public class Factory : ReaL.ProtocolFactory
    {
        public static long count = 0;
        public static GESC_USER_WRITE_UNIT_BRC.Factory selfInstance = null;
        /// <summary>
        /// Registers under 13; like every Factory.Init here, it must run before this message's
        /// CreateInstance.
        /// </summary>
        public static void Init()
        { selfInstance = (GESC_USER_WRITE_UNIT_BRC.Factory) ReaL.ProtocolBroker.registProtocolFactory("ProtocolServerGuildEvent",	13, new GESC_USER_WRITE_UNIT_BRC.Factory()); }
        public static GESC_USER_WRITE_UNIT_BRC.Factory Instance()
        { return selfInstance; }
        public  override string repository_id()
        { return "WD_ProtocolGuildEvent.GESC_USER_WRITE_UNIT_BRC";}
        public override ReaL.Protocol Create()
        { return new GESC_USER_WRITE_UNIT_BRC(); }
        public Factory() {}
    }
    public int m_nMsgIdentity;
    public byte m_nCurrent;
    public byte m_nMaxCount;
    public string m_szAuthor = string.Empty;
    public GESC_USER_WRITE_UNIT_BRC()
    {}
    public static GESC_USER_WRITE_UNIT_BRC CreateInstance()
    { return (GESC_USER_WRITE_UNIT_BRC) GESC_USER_WRITE_UNIT_BRC.Factory.Instance().getProtocol(); }
    public override ReaL.Protocol Create()
    { System.Console.Write("ProtocolCreate"); return new GESC_USER_WRITE_UNIT_BRC(); }
    public override string repository_id()
    { return "WD_ProtocolGuildEvent.GESC_USER_WRITE_UNIT_BRC";}
    public override void Init()
    { Init(this); }
    public static void Init(GESC_USER_WRITE_UNIT_BRC self)
    {
        self.m_nMsgIdentity = 0;
        self.m_szAuthor = string.Empty;
        self.m_nCurrent = 0;
        self.m_nMaxCount = 0;
    }
    /// <summary>
    /// Returns null until Factory.Init has run.
    /// </summary>
    public override ReaL.ProtocolFactory factoryObject()
    { return GESC_USER_WRITE_UNIT_BRC.Factory.Instance(); }
    public void CopyFrom(GESC_USER_WRITE_UNIT_BRC arg)
    {
        this.m_nMsgIdentity = arg.m_nMsgIdentity;
        this.m_szAuthor = arg.m_szAuthor;
        this.m_nCurrent = arg.m_nCurrent;
        this.m_nMaxCount = arg.m_nMaxCount;
    }
    public bool Compare(GESC_USER_WRITE_UNIT_BRC arg)
    {
        Boolean IsEqual = true;
        IsEqual &= (this.m_nMsgIdentity == arg.m_nMsgIdentity);
        IsEqual &= (this.m_szAuthor == arg.m_szAuthor);
        IsEqual &= (this.m_nCurrent == arg.m_nCurrent);
        IsEqual &= (this.m_nMaxCount == arg.m_nMaxCount);
        return IsEqual;
    }
    public override void WritePacket(ReaL.Packet packet)
    { ReaL.Protocol.Write(packet, this); Write(packet, this); }
    public override void ReadPacket(ReaL.Packet packet)
    { GESC_USER_WRITE_UNIT_BRC arg = this; Read(packet, ref arg); }
    /// <summary>
    /// Same relative order as in the NTF's Write: identity, author, current, max count.
    /// </summary>
    public static void Write(ReaL.Packet packet, GESC_USER_WRITE_UNIT_BRC arg)
    {
        ReaL.Protocol.Write(packet, arg.m_nMsgIdentity );
        ReaL.Protocol.Write(packet, arg.m_szAuthor );
        ReaL.Protocol.Write(packet, arg.m_nCurrent );
        ReaL.Protocol.Write(packet, arg.m_nMaxCount );
    }
    /// <summary>
    /// Mirrors Write, so a packet body built by this type's Write fills all four fields in order.
    /// </summary>
    public static void Read(ReaL.Packet packet, ref GESC_USER_WRITE_UNIT_BRC arg)
    {
        ReaL.Protocol.Read(packet, ref arg.m_nMsgIdentity );
        ReaL.Protocol.Read(packet, ref arg.m_szAuthor );
        ReaL.Protocol.Read(packet, ref arg.m_nCurrent );
        ReaL.Protocol.Read(packet, ref arg.m_nMaxCount );
    }
}

} // End Of Package
#pragma warning restore 1591
