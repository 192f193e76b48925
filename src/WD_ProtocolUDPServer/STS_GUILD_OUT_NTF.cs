/*
 * Represents an int sequence, a nickname and a byte flag as a ReaL.Protocol message that
 * round-trips through a ReaL.Packet. Factory.Init registers the nested factory under
 * "ProtocolUDPServer" number 5 and caches it. After that, CreateInstance can draw instances via
 * getProtocol and factoryObject can return the factory. Write emits m_nGuildSeq, m_szUserNick and
 * then m_nIsKickOut, and Read consumes the same three fields in that order.
 */
using System;
using WD_Define;

namespace WD_ProtocolUDPServer
{
  [Serializable]
  public class STS_GUILD_OUT_NTF : ReaL.Protocol
  {
    public STS_GUILD_OUT_NTF() : base()
    {
    }

    public int m_nGuildSeq;
    public string m_szUserNick = System.String.Empty;
    /// <summary>
    /// This is a byte rather than a bool, so any value from 0 to 255 round-trips; Init sets it to
    /// 0.
    /// </summary>
    public byte m_nIsKickOut;
    
    public static STS_GUILD_OUT_NTF CreateInstance()
    {
      return (STS_GUILD_OUT_NTF)Factory.Instance().getProtocol();
    }

    public override ReaL.Protocol Create()
    {
      System.Console.Write("ProtocolCreate");
      return new STS_GUILD_OUT_NTF();
    }

    public override string repository_id()
    {
      return "WD_ProtocolUDPServer.STS_GUILD_OUT_NTF";
    }

    public override void Init()
    {
      Init(this);
    }

    public static void Init(STS_GUILD_OUT_NTF self)
    {
      self.m_nGuildSeq = 0;
      self.m_szUserNick = System.String.Empty;
      self.m_nIsKickOut = 0;
    }

    public override ReaL.ProtocolFactory factoryObject()
    {
      return STS_GUILD_OUT_NTF.Factory.Instance();
    }
    
    public void CopyFrom(STS_GUILD_OUT_NTF arg)
    {
      m_nGuildSeq = arg.m_nGuildSeq;
      m_szUserNick = arg.m_szUserNick;
      m_nIsKickOut = arg.m_nIsKickOut;
    }

    public bool Compare(STS_GUILD_OUT_NTF arg)
    {
      bool result = true;
      result &= m_nGuildSeq == arg.m_nGuildSeq;
      result &= m_szUserNick == arg.m_szUserNick;
      // Compared as a raw number, so values of 1 and 2 count as different.
      result &= m_nIsKickOut == arg.m_nIsKickOut;
      return result;
    }

    public override void WritePacket(ReaL.Packet packet)
    {
      // The base writer runs first, then the three fields are appended.
      ReaL.Protocol.Write(packet, this);
      Write(packet, this);
    }

    public override void ReadPacket(ReaL.Packet packet)
    {
      STS_GUILD_OUT_NTF self = this;
      // The ref local lets Read keep its static signature; because Read assigns only fields, this
      // object receives the data.
      Read(packet, ref self);
    }

    public static void Write(ReaL.Packet packet, STS_GUILD_OUT_NTF arg)
    {
      ReaL.Protocol.Write(packet, arg.m_nGuildSeq);
      ReaL.Protocol.Write(packet, arg.m_szUserNick);
      ReaL.Protocol.Write(packet, arg.m_nIsKickOut);
    }

    public static void Read(ReaL.Packet packet, ref STS_GUILD_OUT_NTF arg)
    {
      ReaL.Protocol.Read(packet, ref arg.m_nGuildSeq);
      ReaL.Protocol.Read(packet, ref arg.m_szUserNick);
      ReaL.Protocol.Read(packet, ref arg.m_nIsKickOut);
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
        selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("ProtocolUDPServer", 5, new Factory());
      }

      public static Factory Instance()
      {
        // Returns null until Init has run.
        return selfInstance;
      }

      public override string repository_id()
      {
        return "WD_ProtocolUDPServer.STS_GUILD_OUT_NTF";
      }

      public override ReaL.Protocol Create()
      {
        // Unlike the protocol's own Create, this writes nothing to the console.
        return new STS_GUILD_OUT_NTF();
      }
    }

  } // class STS_GUILD_OUT_NTF

} // namespace WD_ProtocolUDPServer
