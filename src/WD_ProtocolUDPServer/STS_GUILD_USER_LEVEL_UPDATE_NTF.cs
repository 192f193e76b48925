/*
 * Transports two int sequences, a nickname and a short level as a ReaL.Protocol message over a
 * ReaL.Packet. The nested Factory registers with ReaL.ProtocolBroker under "ProtocolUDPServer"
 * number 11 when Factory.Init is called. CreateInstance and factoryObject rely on that cached
 * factory. The four fields must be written and read in the same order: int, int, string, short.
 * Swapping the two ints in only one of Write or Read would silently exchange the guild and user
 * values.
 */
using System;
using WD_Define;

namespace WD_ProtocolUDPServer
{
  [Serializable]
  public class STS_GUILD_USER_LEVEL_UPDATE_NTF : ReaL.Protocol
  {
    public STS_GUILD_USER_LEVEL_UPDATE_NTF() : base()
    {
    }

    public int m_nGuildSeq;
    public int m_nUserSeq;
    public string m_szUserNick = System.String.Empty;
    /// <summary>
    /// Because this is a short, levels range from -32768 to 32767.
    /// </summary>
    public short m_nLevel;
    
    public static STS_GUILD_USER_LEVEL_UPDATE_NTF CreateInstance()
    {
      return (STS_GUILD_USER_LEVEL_UPDATE_NTF)Factory.Instance().getProtocol();
    }

    public override ReaL.Protocol Create()
    {
      System.Console.Write("ProtocolCreate");
      return new STS_GUILD_USER_LEVEL_UPDATE_NTF();
    }

    public override string repository_id()
    {
      return "WD_ProtocolUDPServer.STS_GUILD_USER_LEVEL_UPDATE_NTF";
    }

    public override void Init()
    {
      Init(this);
    }

    public static void Init(STS_GUILD_USER_LEVEL_UPDATE_NTF self)
    {
      self.m_nGuildSeq = 0;
      self.m_nUserSeq = 0;
      self.m_szUserNick = System.String.Empty;
      // Each reset value matches what a newly constructed object starts with.
      self.m_nLevel = 0;
    }

    public override ReaL.ProtocolFactory factoryObject()
    {
      return STS_GUILD_USER_LEVEL_UPDATE_NTF.Factory.Instance();
    }
    
    public void CopyFrom(STS_GUILD_USER_LEVEL_UPDATE_NTF arg)
    {
      m_nGuildSeq = arg.m_nGuildSeq;
      m_nUserSeq = arg.m_nUserSeq;
      m_szUserNick = arg.m_szUserNick;
      m_nLevel = arg.m_nLevel;
    }

    public bool Compare(STS_GUILD_USER_LEVEL_UPDATE_NTF arg)
    {
      bool result = true;
      result &= m_nGuildSeq == arg.m_nGuildSeq;
      result &= m_nUserSeq == arg.m_nUserSeq;
      result &= m_szUserNick == arg.m_szUserNick;
      result &= m_nLevel == arg.m_nLevel;
      // The four checks are joined with &=, so one mismatch among them is enough to return false.
      return result;
    }

    public override void WritePacket(ReaL.Packet packet)
    {
      ReaL.Protocol.Write(packet, this);
      Write(packet, this);
    }

    public override void ReadPacket(ReaL.Packet packet)
    {
      STS_GUILD_USER_LEVEL_UPDATE_NTF self = this;
      Read(packet, ref self);
    }

    public static void Write(ReaL.Packet packet, STS_GUILD_USER_LEVEL_UPDATE_NTF arg)
    {
      ReaL.Protocol.Write(packet, arg.m_nGuildSeq);
      ReaL.Protocol.Write(packet, arg.m_nUserSeq);
      ReaL.Protocol.Write(packet, arg.m_szUserNick);
      // The short goes last, after the string, matching the order in Read.
      ReaL.Protocol.Write(packet, arg.m_nLevel);
    }

    public static void Read(ReaL.Packet packet, ref STS_GUILD_USER_LEVEL_UPDATE_NTF arg)
    {
      ReaL.Protocol.Read(packet, ref arg.m_nGuildSeq);
      ReaL.Protocol.Read(packet, ref arg.m_nUserSeq);
      ReaL.Protocol.Read(packet, ref arg.m_szUserNick);
      ReaL.Protocol.Read(packet, ref arg.m_nLevel);
    }

    public class Factory : ReaL.ProtocolFactory
    {
      public static long count = 0;

      public Factory() : base()
      {
      }
      
      public static Factory selfInstance = null;

      public static void Init()
      {
        // Number 11 here; the other messages in this document use 5 to 10 and 12 with the same
        // group name.
        selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("ProtocolUDPServer", 11, new Factory());
      }

      public static Factory Instance()
      {
        return selfInstance;
      }

      public override string repository_id()
      {
        return "WD_ProtocolUDPServer.STS_GUILD_USER_LEVEL_UPDATE_NTF";
      }

      public override ReaL.Protocol Create()
      {
        // Builds a new instance holding its field initializer values, with no console output.
        return new STS_GUILD_USER_LEVEL_UPDATE_NTF();
      }
    }

  } // class STS_GUILD_USER_LEVEL_UPDATE_NTF

} // namespace WD_ProtocolUDPServer
