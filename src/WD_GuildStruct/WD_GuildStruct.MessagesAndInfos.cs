/*
 * Defines seven serializable guild packet types built on the ReaL protocol framework. Each type
 * pairs public fields with a nested Factory that registers under the "WD_GuildStruct" group with
 * its own number, from 2 to 8. A caller runs each Factory.Init once; after that, CreateInstance
 * asks that factory's getProtocol for an object, and factoryObject hands the same factory back to
 * the framework. Sending goes through WritePacket, which writes the base Protocol data and then
 * the type's own fields via its static Write. Receiving goes through ReadPacket, which fills the
 * existing object via its static Read. Each Read takes values back in the same sequence and widths
 * that the matching Write put them out.
 */
using System;
namespace WD_GuildStruct {
/// <summary>
/// Guild message record holding a sequence number, message type, author, text and elapsed seconds.
/// It is the only type here carrying an enum, which travels on the wire as a 16-bit char.
/// </summary>
[System.Serializable]
public class GuildMsg_Normal : ReaL.Protocol {
   public GuildMsg_Normal() { }
   public int m_nMsgSeq;
   public WD_Define.GUILD_MESSAGE_TYPE m_eMessageType;
   public int m_nElapsedSec;
   public string m_szAuthor = string.Empty;
   public string m_szMessage = string.Empty;
   /// <summary>
   /// Needs Factory.Init to have run first; before that, Factory.Instance() returns null and this
   /// call throws NullReferenceException. The cast assumes getProtocol yields a GuildMsg_Normal.
   /// </summary>
   public new static GuildMsg_Normal CreateInstance()
   {
       return (GuildMsg_Normal)Factory.Instance().getProtocol();
   }
   public override ReaL.Protocol Create() {
       // Unlike Factory.Create, this instance override writes "ProtocolCreate" to the console on
       // every call before allocating the new object.
       System.Console.Write("ProtocolCreate");
       return new GuildMsg_Normal();
   }
   public override string repository_id() {
       return "WD_GuildStruct.GuildMsg_Normal";
   }
   public override void Init() {
       // Routes the framework's parameterless reset to the static overload, so both paths clear
       // exactly the same fields.
       Init(this);
   }
   public static void Init(GuildMsg_Normal self) {
      self.m_nMsgSeq = 0;
      // Reset picks GMT_REQUEST_SUPPORT_UNIT rather than the enum's zero value that a freshly
      // constructed object holds. A new object and a reset one can therefore differ in this field
      // until Init runs.
      self.m_eMessageType = WD_Define.GUILD_MESSAGE_TYPE.GMT_REQUEST_SUPPORT_UNIT;
      self.m_szAuthor = string.Empty;
      self.m_szMessage = string.Empty;
      self.m_nElapsedSec = 0;
   }
   public override ReaL.ProtocolFactory factoryObject()
   {
       return Factory.Instance();
   }
   /// <summary>
   /// Copies field by field, and the strings end up as shared references, which is harmless because
   /// .NET strings are immutable. Base Protocol state is left untouched.
   /// </summary>
   public void CopyFrom(GuildMsg_Normal arg) {
      m_nMsgSeq = arg.m_nMsgSeq;
      m_eMessageType = arg.m_eMessageType;
      m_szAuthor = arg.m_szAuthor;
      m_szMessage = arg.m_szMessage;
      m_nElapsedSec = arg.m_nElapsedSec;
   }
   public bool Compare(GuildMsg_Normal arg) {
      // Uses &= rather than && so every field is compared even after a mismatch. The string fields
      // compare by value with ==, and null equals only null.
      bool tmp = true;
      tmp &= m_nMsgSeq == arg.m_nMsgSeq;
      tmp &= m_eMessageType == arg.m_eMessageType;
      tmp &= m_szAuthor == arg.m_szAuthor;
      tmp &= m_szMessage == arg.m_szMessage;
      tmp &= m_nElapsedSec == arg.m_nElapsedSec;
      return tmp;
   }
   public override void WritePacket(ReaL.Packet packet) {
       // The cast to ReaL.Protocol selects a different Write overload than the typed one below, so
       // the inherited protocol part is written before this type's own fields.
       Write(packet, (ReaL.Protocol)this);
       Write(packet, this);
   }
   public override void ReadPacket (ReaL.Packet packet) {
       // Read assigns only through arg's fields and never replaces arg, so this object is filled
       // in place. The local is needed because this cannot be passed by ref.
       GuildMsg_Normal tmp = this;
       GuildMsg_Normal.Read(packet, ref tmp);
   }

   public static void Write(ReaL.Packet packet, GuildMsg_Normal arg)
   {
      // This sequence is the wire layout: int, char, string, string, int. Read below must consume
      // the same sequence, or every later field is misread.
      ReaL.Protocol.Write(packet, arg.m_nMsgSeq);
      ReaL.Protocol.Write(packet, (char)arg.m_eMessageType);
      ReaL.Protocol.Write(packet, arg.m_szAuthor);
      ReaL.Protocol.Write(packet, arg.m_szMessage);
      ReaL.Protocol.Write(packet, arg.m_nElapsedSec);
   }
   public static void Read(ReaL.Packet packet, ref GuildMsg_Normal arg)
   {
      ReaL.Protocol.Read(packet, ref arg.m_nMsgSeq);
      // The stream holds the enum as a char, so it is read into one first. The cast back does no
      // range check, so an unknown number becomes an undefined enum value rather than an error.
      char tmp_m_eMessageType = new char();
      ReaL.Protocol.Read(packet, ref tmp_m_eMessageType);
      arg.m_eMessageType = (WD_Define.GUILD_MESSAGE_TYPE)tmp_m_eMessageType;
      ReaL.Protocol.Read(packet, ref arg.m_szAuthor);
      ReaL.Protocol.Read(packet, ref arg.m_szMessage);
      ReaL.Protocol.Read(packet, ref arg.m_nElapsedSec);
   }

   /// <summary>
   /// Hides the base Factory. Each type keeps one shared factory in selfInstance, which stays null
   /// until Init runs.
   /// </summary>
   public new class Factory : ReaL.ProtocolFactory {
       public static long count = 0;
       public static Factory selfInstance = null;
       public static void Init() {
           // Registers with number 2 and stores whatever the broker returns; Instance() serves
           // that stored object. Sibling types in this group use 3 through 8.
           selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_GuildStruct", 2, new Factory());
       }
       public static Factory Instance() { return selfInstance;  }

       public override string repository_id() {
           return "WD_GuildStruct.GuildMsg_Normal";
       }
       /// <summary>
       /// Factory-side creation writes nothing to the console and relies only on the field
       /// initializers.
       /// </summary>
       public override ReaL.Protocol Create() {
           return new GuildMsg_Normal();
       }  
   }
}
/// <summary>
/// Guild message record holding a current/maximum count pair as bytes, so each count is limited to
/// 0..255.
/// </summary>
[System.Serializable]
public class GuildMsg_Unit : ReaL.Protocol {
   public GuildMsg_Unit() { }
   public int m_nMsgSeq;
   public string m_szAuthor = string.Empty;
   public byte m_nCurrentCount;
   public byte m_nMaxCount;
   public int m_nElapsedSec;
   public new static GuildMsg_Unit CreateInstance()
   {
       return (GuildMsg_Unit)Factory.Instance().getProtocol();
   }
   public override ReaL.Protocol Create() {
       System.Console.Write("ProtocolCreate");
       return new GuildMsg_Unit();
   }
   public override string repository_id() {
       return "WD_GuildStruct.GuildMsg_Unit";
   }
   /// <summary>
   /// Same reset pattern as the other types: the instance hook forwards to the static Init.
   /// </summary>
   public override void Init() {
       Init(this);
   }
   /// <summary>
   /// Resets everything to zero or empty. No field has a non-zero default here.
   /// </summary>
   public static void Init(GuildMsg_Unit self) {
      self.m_nMsgSeq = 0;
      self.m_szAuthor = string.Empty;
      self.m_nCurrentCount = 0;
      self.m_nMaxCount = 0;
      self.m_nElapsedSec = 0;
   }
   public override ReaL.ProtocolFactory factoryObject()
   {
       return Factory.Instance();
   }
   public void CopyFrom(GuildMsg_Unit arg) {
      m_nMsgSeq = arg.m_nMsgSeq;
      m_szAuthor = arg.m_szAuthor;
      m_nCurrentCount = arg.m_nCurrentCount;
      m_nMaxCount = arg.m_nMaxCount;
      m_nElapsedSec = arg.m_nElapsedSec;
   }
   /// <summary>
   /// Every field is checked even after a mismatch, because &amp;= does not short-circuit.
   /// </summary>
   public bool Compare(GuildMsg_Unit arg) {
      bool tmp = true;
      tmp &= m_nMsgSeq == arg.m_nMsgSeq;
      tmp &= m_szAuthor == arg.m_szAuthor;
      tmp &= m_nCurrentCount == arg.m_nCurrentCount;
      tmp &= m_nMaxCount == arg.m_nMaxCount;
      tmp &= m_nElapsedSec == arg.m_nElapsedSec;
      return tmp;
   }
   /// <summary>
   /// Base overload first, then this type's fields.
   /// </summary>
   public override void WritePacket(ReaL.Packet packet) {
       Write(packet, (ReaL.Protocol)this);
       Write(packet, this);
   }
   public override void ReadPacket (ReaL.Packet packet) {
       GuildMsg_Unit tmp = this;
       GuildMsg_Unit.Read(packet, ref tmp);
   }

   /// <summary>
   /// Layout is int, string, byte, byte, int. This is the same shape as GuildMsg, so the two are
   /// told apart only by registration number and repository id, not by their contents.
   /// </summary>
   public static void Write(ReaL.Packet packet, GuildMsg_Unit arg)
   {
      ReaL.Protocol.Write(packet, arg.m_nMsgSeq);
      ReaL.Protocol.Write(packet, arg.m_szAuthor);
      ReaL.Protocol.Write(packet, arg.m_nCurrentCount);
      ReaL.Protocol.Write(packet, arg.m_nMaxCount);
      ReaL.Protocol.Write(packet, arg.m_nElapsedSec);
   }
   /// <summary>
   /// Must stay in step with Write above, field for field.
   /// </summary>
   public static void Read(ReaL.Packet packet, ref GuildMsg_Unit arg)
   {
      ReaL.Protocol.Read(packet, ref arg.m_nMsgSeq);
      ReaL.Protocol.Read(packet, ref arg.m_szAuthor);
      ReaL.Protocol.Read(packet, ref arg.m_nCurrentCount);
      ReaL.Protocol.Read(packet, ref arg.m_nMaxCount);
      ReaL.Protocol.Read(packet, ref arg.m_nElapsedSec);
   }

   public new class Factory : ReaL.ProtocolFactory {
       public static long count = 0;
       public static Factory selfInstance = null;
       public static void Init() {
           // Registration number 3 in the "WD_GuildStruct" group.
           selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_GuildStruct", 3, new Factory());
       }
       public static Factory Instance() { return selfInstance;  }

       public override string repository_id() {
           return "WD_GuildStruct.GuildMsg_Unit";
       }
       public override ReaL.Protocol Create() {
           return new GuildMsg_Unit();
       }  
   }
}
/// <summary>
/// Same fields and wire layout as GuildMsg_Unit under other names (m_nCurrent, m_nMax). Editing one
/// class does not change the other, so the two layouts can drift apart.
/// </summary>
[System.Serializable]
public class GuildMsg : ReaL.Protocol {
   public GuildMsg() { }
   public int m_nMsgSeq;
   public string m_szAuthor = string.Empty;
   public byte m_nCurrent;
   public byte m_nMax;
   public int m_nElapsedSec;
   public new static GuildMsg CreateInstance()
   {
       // Throws NullReferenceException if Factory.Init has not run.
       return (GuildMsg)Factory.Instance().getProtocol();
   }
   public override ReaL.Protocol Create() {
       System.Console.Write("ProtocolCreate");
       return new GuildMsg();
   }
   public override string repository_id() {
       return "WD_GuildStruct.GuildMsg";
   }
   public override void Init() {
       Init(this);
   }
   public static void Init(GuildMsg self) {
      self.m_nMsgSeq = 0;
      self.m_szAuthor = string.Empty;
      self.m_nCurrent = 0;
      self.m_nMax = 0;
      self.m_nElapsedSec = 0;
   }
   public override ReaL.ProtocolFactory factoryObject()
   {
       return Factory.Instance();
   }
   public void CopyFrom(GuildMsg arg) {
      m_nMsgSeq = arg.m_nMsgSeq;
      m_szAuthor = arg.m_szAuthor;
      m_nCurrent = arg.m_nCurrent;
      m_nMax = arg.m_nMax;
      m_nElapsedSec = arg.m_nElapsedSec;
   }
   /// <summary>
   /// Compares exactly the five fields that Write sends. Base Protocol state plays no part in
   /// equality.
   /// </summary>
   public bool Compare(GuildMsg arg) {
      bool tmp = true;
      tmp &= m_nMsgSeq == arg.m_nMsgSeq;
      tmp &= m_szAuthor == arg.m_szAuthor;
      tmp &= m_nCurrent == arg.m_nCurrent;
      tmp &= m_nMax == arg.m_nMax;
      tmp &= m_nElapsedSec == arg.m_nElapsedSec;
      return tmp;
   }
   public override void WritePacket(ReaL.Packet packet) {
       Write(packet, (ReaL.Protocol)this);
       Write(packet, this);
   }
   public override void ReadPacket (ReaL.Packet packet) {
       GuildMsg tmp = this;
       GuildMsg.Read(packet, ref tmp);
   }

   /// <summary>
   /// Sends int, string, byte, byte, int, the same order in which Read below consumes them.
   /// </summary>
   public static void Write(ReaL.Packet packet, GuildMsg arg)
   {
      ReaL.Protocol.Write(packet, arg.m_nMsgSeq);
      ReaL.Protocol.Write(packet, arg.m_szAuthor);
      ReaL.Protocol.Write(packet, arg.m_nCurrent);
      ReaL.Protocol.Write(packet, arg.m_nMax);
      ReaL.Protocol.Write(packet, arg.m_nElapsedSec);
   }
   public static void Read(ReaL.Packet packet, ref GuildMsg arg)
   {
      ReaL.Protocol.Read(packet, ref arg.m_nMsgSeq);
      ReaL.Protocol.Read(packet, ref arg.m_szAuthor);
      ReaL.Protocol.Read(packet, ref arg.m_nCurrent);
      ReaL.Protocol.Read(packet, ref arg.m_nMax);
      ReaL.Protocol.Read(packet, ref arg.m_nElapsedSec);
   }

   public new class Factory : ReaL.ProtocolFactory {
       public static long count = 0;
       public static Factory selfInstance = null;
       public static void Init() {
           // Registration number 4.
           selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_GuildStruct", 4, new Factory());
       }
       public static Factory Instance() { return selfInstance;  }

       public override string repository_id() {
           return "WD_GuildStruct.GuildMsg";
       }
       public override ReaL.Protocol Create() {
           return new GuildMsg();
       }  
   }
}
/// <summary>
/// Ranking row for one guild: identity, name, rank, grade, emblem, points, member count and
/// previous ranking.
/// </summary>
[System.Serializable]
public class GuildRankInfo : ReaL.Protocol {
   public GuildRankInfo() { }
   public int m_nIdentity;
   public string m_szGuildName = string.Empty;
   public int m_nRank;
   /// <summary>
   /// Grade and member count (m_nCurUserCnt) are bytes, so each can hold only 0..255.
   /// </summary>
   public byte m_nGrade;
   public int m_nEmblem;
   public int m_nGuildPoint;
   public byte m_nCurUserCnt;
   public int m_nPreRanking;
   public new static GuildRankInfo CreateInstance()
   {
       return (GuildRankInfo)Factory.Instance().getProtocol();
   }
   public override ReaL.Protocol Create() {
       System.Console.Write("ProtocolCreate");
       return new GuildRankInfo();
   }
   public override string repository_id() {
       return "WD_GuildStruct.GuildRankInfo";
   }
   public override void Init() {
       Init(this);
   }
   /// <summary>
   /// Clears all eight fields, including m_nPreRanking, to zero or empty.
   /// </summary>
   public static void Init(GuildRankInfo self) {
      self.m_nIdentity = 0;
      self.m_szGuildName = string.Empty;
      self.m_nRank = 0;
      self.m_nGrade = 0;
      self.m_nEmblem = 0;
      self.m_nGuildPoint = 0;
      self.m_nCurUserCnt = 0;
      self.m_nPreRanking = 0;
   }
   public override ReaL.ProtocolFactory factoryObject()
   {
       return Factory.Instance();
   }
   public void CopyFrom(GuildRankInfo arg) {
      m_nIdentity = arg.m_nIdentity;
      m_szGuildName = arg.m_szGuildName;
      m_nRank = arg.m_nRank;
      m_nGrade = arg.m_nGrade;
      m_nEmblem = arg.m_nEmblem;
      m_nGuildPoint = arg.m_nGuildPoint;
      m_nCurUserCnt = arg.m_nCurUserCnt;
      m_nPreRanking = arg.m_nPreRanking;
   }
   /// <summary>
   /// An object compared with itself or with a CopyFrom copy returns true, because CopyFrom and
   /// Compare cover the same eight fields.
   /// </summary>
   public bool Compare(GuildRankInfo arg) {
      bool tmp = true;
      tmp &= m_nIdentity == arg.m_nIdentity;
      tmp &= m_szGuildName == arg.m_szGuildName;
      tmp &= m_nRank == arg.m_nRank;
      tmp &= m_nGrade == arg.m_nGrade;
      tmp &= m_nEmblem == arg.m_nEmblem;
      tmp &= m_nGuildPoint == arg.m_nGuildPoint;
      tmp &= m_nCurUserCnt == arg.m_nCurUserCnt;
      tmp &= m_nPreRanking == arg.m_nPreRanking;
      return tmp;
   }
   public override void WritePacket(ReaL.Packet packet) {
       Write(packet, (ReaL.Protocol)this);
       Write(packet, this);
   }
   public override void ReadPacket (ReaL.Packet packet) {
       GuildRankInfo tmp = this;
       GuildRankInfo.Read(packet, ref tmp);
   }

   /// <summary>
   /// Eight values in the order int, string, int, byte, int, int, byte, int. GuildFindInfo starts
   /// directly with the name, so neither type's Read can consume the other's data.
   /// </summary>
   public static void Write(ReaL.Packet packet, GuildRankInfo arg)
   {
      ReaL.Protocol.Write(packet, arg.m_nIdentity);
      ReaL.Protocol.Write(packet, arg.m_szGuildName);
      ReaL.Protocol.Write(packet, arg.m_nRank);
      ReaL.Protocol.Write(packet, arg.m_nGrade);
      ReaL.Protocol.Write(packet, arg.m_nEmblem);
      ReaL.Protocol.Write(packet, arg.m_nGuildPoint);
      ReaL.Protocol.Write(packet, arg.m_nCurUserCnt);
      ReaL.Protocol.Write(packet, arg.m_nPreRanking);
   }
   /// <summary>
   /// Must mirror Write exactly, because each Read consumes the next value in sequence.
   /// </summary>
   public static void Read(ReaL.Packet packet, ref GuildRankInfo arg)
   {
      ReaL.Protocol.Read(packet, ref arg.m_nIdentity);
      ReaL.Protocol.Read(packet, ref arg.m_szGuildName);
      ReaL.Protocol.Read(packet, ref arg.m_nRank);
      ReaL.Protocol.Read(packet, ref arg.m_nGrade);
      ReaL.Protocol.Read(packet, ref arg.m_nEmblem);
      ReaL.Protocol.Read(packet, ref arg.m_nGuildPoint);
      ReaL.Protocol.Read(packet, ref arg.m_nCurUserCnt);
      ReaL.Protocol.Read(packet, ref arg.m_nPreRanking);
   }

   public new class Factory : ReaL.ProtocolFactory {
       public static long count = 0;
       public static Factory selfInstance = null;
       public static void Init() {
           // Registration number 5.
           selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_GuildStruct", 5, new Factory());
       }
       public static Factory Instance() { return selfInstance;  }

       public override string repository_id() {
           return "WD_GuildStruct.GuildRankInfo";
       }
       public override ReaL.Protocol Create() {
           return new GuildRankInfo();
       }  
   }
}
/// <summary>
/// Search-result row holding GuildRankInfo's fields minus identity and previous ranking. It has its
/// own registration number and layout.
/// </summary>
[System.Serializable]
public class GuildFindInfo : ReaL.Protocol {
   public GuildFindInfo() { }
   public string m_szGuildName = string.Empty;
   public int m_nRank;
   public byte m_nGrade;
   public int m_nEmblem;
   public int m_nGuildPoint;
   public byte m_nCurUserCnt;
   /// <summary>
   /// Same precondition as the other types: Factory.Init first.
   /// </summary>
   public new static GuildFindInfo CreateInstance()
   {
       return (GuildFindInfo)Factory.Instance().getProtocol();
   }
   public override ReaL.Protocol Create() {
       System.Console.Write("ProtocolCreate");
       return new GuildFindInfo();
   }
   public override string repository_id() {
       return "WD_GuildStruct.GuildFindInfo";
   }
   public override void Init() {
       Init(this);
   }
   public static void Init(GuildFindInfo self) {
      self.m_szGuildName = string.Empty;
      self.m_nRank = 0;
      self.m_nGrade = 0;
      self.m_nEmblem = 0;
      self.m_nGuildPoint = 0;
      self.m_nCurUserCnt = 0;
   }
   public override ReaL.ProtocolFactory factoryObject()
   {
       return Factory.Instance();
   }
   /// <summary>
   /// Copies the six fields that Write sends, keeping the strings as shared references.
   /// </summary>
   public void CopyFrom(GuildFindInfo arg) {
      m_szGuildName = arg.m_szGuildName;
      m_nRank = arg.m_nRank;
      m_nGrade = arg.m_nGrade;
      m_nEmblem = arg.m_nEmblem;
      m_nGuildPoint = arg.m_nGuildPoint;
      m_nCurUserCnt = arg.m_nCurUserCnt;
   }
   public bool Compare(GuildFindInfo arg) {
      bool tmp = true;
      tmp &= m_szGuildName == arg.m_szGuildName;
      tmp &= m_nRank == arg.m_nRank;
      tmp &= m_nGrade == arg.m_nGrade;
      tmp &= m_nEmblem == arg.m_nEmblem;
      tmp &= m_nGuildPoint == arg.m_nGuildPoint;
      tmp &= m_nCurUserCnt == arg.m_nCurUserCnt;
      return tmp;
   }
   public override void WritePacket(ReaL.Packet packet) {
       Write(packet, (ReaL.Protocol)this);
       Write(packet, this);
   }
   public override void ReadPacket (ReaL.Packet packet) {
       GuildFindInfo tmp = this;
       GuildFindInfo.Read(packet, ref tmp);
   }

   /// <summary>
   /// Layout is string, int, byte, int, int, byte. The name is the first value on the wire.
   /// </summary>
   public static void Write(ReaL.Packet packet, GuildFindInfo arg)
   {
      ReaL.Protocol.Write(packet, arg.m_szGuildName);
      ReaL.Protocol.Write(packet, arg.m_nRank);
      ReaL.Protocol.Write(packet, arg.m_nGrade);
      ReaL.Protocol.Write(packet, arg.m_nEmblem);
      ReaL.Protocol.Write(packet, arg.m_nGuildPoint);
      ReaL.Protocol.Write(packet, arg.m_nCurUserCnt);
   }
   /// <summary>
   /// Reads in the same order Write uses, so adding a field means adding it at the same position in
   /// both.
   /// </summary>
   public static void Read(ReaL.Packet packet, ref GuildFindInfo arg)
   {
      ReaL.Protocol.Read(packet, ref arg.m_szGuildName);
      ReaL.Protocol.Read(packet, ref arg.m_nRank);
      ReaL.Protocol.Read(packet, ref arg.m_nGrade);
      ReaL.Protocol.Read(packet, ref arg.m_nEmblem);
      ReaL.Protocol.Read(packet, ref arg.m_nGuildPoint);
      ReaL.Protocol.Read(packet, ref arg.m_nCurUserCnt);
   }

   public new class Factory : ReaL.ProtocolFactory {
       public static long count = 0;
       public static Factory selfInstance = null;
       public static void Init() {
           // Registration number 6.
           selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_GuildStruct", 6, new Factory());
       }
       public static Factory Instance() { return selfInstance;  }

       public override string repository_id() {
           return "WD_GuildStruct.GuildFindInfo";
       }
       public override ReaL.Protocol Create() {
           return new GuildFindInfo();
       }  
   }
}
/// <summary>
/// Pending join request holding the requester's nickname, level, battle points and seconds since
/// the request was made.
/// </summary>
[System.Serializable]
public class GuildJoinRequsterInfo : ReaL.Protocol {
   public GuildJoinRequsterInfo() { }
   public string m_szUserNick = string.Empty;
   /// <summary>
   /// Held as a short, so the level is limited to -32768..32767 and is written through the short
   /// overload.
   /// </summary>
   public short m_nLevel;
   public int m_nBattlePoint;
   public int m_nElapsedSecFromRequest;
   public new static GuildJoinRequsterInfo CreateInstance()
   {
       return (GuildJoinRequsterInfo)Factory.Instance().getProtocol();
   }
   public override ReaL.Protocol Create() {
       System.Console.Write("ProtocolCreate");
       return new GuildJoinRequsterInfo();
   }
   public override string repository_id() {
       return "WD_GuildStruct.GuildJoinRequsterInfo";
   }
   public override void Init() {
       Init(this);
   }
   /// <summary>
   /// Clears the nickname to empty and the numeric fields to zero.
   /// </summary>
   public static void Init(GuildJoinRequsterInfo self) {
      self.m_szUserNick = string.Empty;
      self.m_nLevel = 0;
      self.m_nBattlePoint = 0;
      self.m_nElapsedSecFromRequest = 0;
   }
   public override ReaL.ProtocolFactory factoryObject()
   {
       return Factory.Instance();
   }
   public void CopyFrom(GuildJoinRequsterInfo arg) {
      m_szUserNick = arg.m_szUserNick;
      m_nLevel = arg.m_nLevel;
      m_nBattlePoint = arg.m_nBattlePoint;
      m_nElapsedSecFromRequest = arg.m_nElapsedSecFromRequest;
   }
   /// <summary>
   /// Checks all four fields without short-circuiting.
   /// </summary>
   public bool Compare(GuildJoinRequsterInfo arg) {
      bool tmp = true;
      tmp &= m_szUserNick == arg.m_szUserNick;
      tmp &= m_nLevel == arg.m_nLevel;
      tmp &= m_nBattlePoint == arg.m_nBattlePoint;
      tmp &= m_nElapsedSecFromRequest == arg.m_nElapsedSecFromRequest;
      return tmp;
   }
   public override void WritePacket(ReaL.Packet packet) {
       Write(packet, (ReaL.Protocol)this);
       Write(packet, this);
   }
   public override void ReadPacket (ReaL.Packet packet) {
       GuildJoinRequsterInfo tmp = this;
       GuildJoinRequsterInfo.Read(packet, ref tmp);
   }

   /// <summary>
   /// Layout is string, short, int, int. Read below follows the same order.
   /// </summary>
   public static void Write(ReaL.Packet packet, GuildJoinRequsterInfo arg)
   {
      ReaL.Protocol.Write(packet, arg.m_szUserNick);
      ReaL.Protocol.Write(packet, arg.m_nLevel);
      ReaL.Protocol.Write(packet, arg.m_nBattlePoint);
      ReaL.Protocol.Write(packet, arg.m_nElapsedSecFromRequest);
   }
   /// <summary>
   /// Fills this object in place through arg, as ReadPacket expects.
   /// </summary>
   public static void Read(ReaL.Packet packet, ref GuildJoinRequsterInfo arg)
   {
      ReaL.Protocol.Read(packet, ref arg.m_szUserNick);
      ReaL.Protocol.Read(packet, ref arg.m_nLevel);
      ReaL.Protocol.Read(packet, ref arg.m_nBattlePoint);
      ReaL.Protocol.Read(packet, ref arg.m_nElapsedSecFromRequest);
   }

   public new class Factory : ReaL.ProtocolFactory {
       public static long count = 0;
       public static Factory selfInstance = null;
       public static void Init() {
           // Registration number 7.
           selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_GuildStruct", 7, new Factory());
       }
       public static Factory Instance() { return selfInstance;  }

       public override string repository_id() {
           return "WD_GuildStruct.GuildJoinRequsterInfo";
       }
       public override ReaL.Protocol Create() {
           return new GuildJoinRequsterInfo();
       }  
   }
}
/// <summary>
/// Smallest type here, holding a unit index and a unit count.
/// </summary>
[System.Serializable]
public class GuildSupportUnitInfo : ReaL.Protocol {
   public GuildSupportUnitInfo() { }
   public int m_nUnitIndex;
   /// <summary>
   /// The count is a byte, so it ranges over 0..255.
   /// </summary>
   public byte m_nUnitCount;
   public new static GuildSupportUnitInfo CreateInstance()
   {
       return (GuildSupportUnitInfo)Factory.Instance().getProtocol();
   }
   public override ReaL.Protocol Create() {
       System.Console.Write("ProtocolCreate");
       return new GuildSupportUnitInfo();
   }
   public override string repository_id() {
       return "WD_GuildStruct.GuildSupportUnitInfo";
   }
   public override void Init() {
       Init(this);
   }
   public static void Init(GuildSupportUnitInfo self) {
      self.m_nUnitIndex = 0;
      self.m_nUnitCount = 0;
   }
   public override ReaL.ProtocolFactory factoryObject()
   {
       return Factory.Instance();
   }
   public void CopyFrom(GuildSupportUnitInfo arg) {
      m_nUnitIndex = arg.m_nUnitIndex;
      m_nUnitCount = arg.m_nUnitCount;
   }
   /// <summary>
   /// True only when both the index and the count match.
   /// </summary>
   public bool Compare(GuildSupportUnitInfo arg) {
      bool tmp = true;
      tmp &= m_nUnitIndex == arg.m_nUnitIndex;
      tmp &= m_nUnitCount == arg.m_nUnitCount;
      return tmp;
   }
   /// <summary>
   /// Writes the base Protocol part, then the index and count.
   /// </summary>
   public override void WritePacket(ReaL.Packet packet) {
       Write(packet, (ReaL.Protocol)this);
       Write(packet, this);
   }
   public override void ReadPacket (ReaL.Packet packet) {
       GuildSupportUnitInfo tmp = this;
       GuildSupportUnitInfo.Read(packet, ref tmp);
   }

   /// <summary>
   /// Sends an int followed by one byte.
   /// </summary>
   public static void Write(ReaL.Packet packet, GuildSupportUnitInfo arg)
   {
      ReaL.Protocol.Write(packet, arg.m_nUnitIndex);
      ReaL.Protocol.Write(packet, arg.m_nUnitCount);
   }
   /// <summary>
   /// Reads the int index and then the byte count, matching Write.
   /// </summary>
   public static void Read(ReaL.Packet packet, ref GuildSupportUnitInfo arg)
   {
      ReaL.Protocol.Read(packet, ref arg.m_nUnitIndex);
      ReaL.Protocol.Read(packet, ref arg.m_nUnitCount);
   }

   public new class Factory : ReaL.ProtocolFactory {
       public static long count = 0;
       public static Factory selfInstance = null;
       public static void Init() {
           // Registration number 8, the highest in this group.
           selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_GuildStruct", 8, new Factory());
       }
       public static Factory Instance() { return selfInstance;  }

       public override string repository_id() {
           return "WD_GuildStruct.GuildSupportUnitInfo";
       }
       public override ReaL.Protocol Create() {
           // Returns a new object with both fields zero from their defaults, without console
           // output.
           return new GuildSupportUnitInfo();
       }  
   }
}
}
