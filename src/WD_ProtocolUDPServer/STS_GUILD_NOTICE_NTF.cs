/*
 * Carries an int sequence and a message string as a ReaL.Protocol message serialized to a
 * ReaL.Packet. Factory.Init registers the nested Factory under "ProtocolUDPServer" number 10.
 * CreateInstance and factoryObject reach it through the static selfInstance. Fields go out in
 * Write's order, m_nGuildSeq then m_szMessage, and Read must follow the same order.
 */
using System;
using WD_Define;

namespace WD_ProtocolUDPServer
{
  [Serializable]
  public class STS_GUILD_NOTICE_NTF : ReaL.Protocol
  {
    public STS_GUILD_NOTICE_NTF() : base()
    {
    }

    public int m_nGuildSeq;
    public string m_szMessage = System.String.Empty;
    
    public static STS_GUILD_NOTICE_NTF CreateInstance()
    {
      return (STS_GUILD_NOTICE_NTF)Factory.Instance().getProtocol();
    }

    public override ReaL.Protocol Create()
    {
      System.Console.Write("ProtocolCreate");
      return new STS_GUILD_NOTICE_NTF();
    }

    public override string repository_id()
    {
      return "WD_ProtocolUDPServer.STS_GUILD_NOTICE_NTF";
    }

    public override void Init()
    {
      Init(this);
    }

    public static void Init(STS_GUILD_NOTICE_NTF self)
    {
      self.m_nGuildSeq = 0;
      // Resets the string to String.Empty rather than null, so code reading a reset object sees an
      // empty message.
      self.m_szMessage = System.String.Empty;
    }

    public override ReaL.ProtocolFactory factoryObject()
    {
      return STS_GUILD_NOTICE_NTF.Factory.Instance();
    }
    
    public void CopyFrom(STS_GUILD_NOTICE_NTF arg)
    {
      m_nGuildSeq = arg.m_nGuildSeq;
      // Copies the string reference; since strings are immutable, the two objects cannot affect
      // each other through it.
      m_szMessage = arg.m_szMessage;
    }

    public bool Compare(STS_GUILD_NOTICE_NTF arg)
    {
      bool result = true;
      result &= m_nGuildSeq == arg.m_nGuildSeq;
      result &= m_szMessage == arg.m_szMessage;
      // Returns true only when both the int and the string match.
      return result;
    }

    public override void WritePacket(ReaL.Packet packet)
    {
      ReaL.Protocol.Write(packet, this);
      // Calls the static Write for this type after the base writer; ReadPacket pairs only with
      // this second call.
      Write(packet, this);
    }

    public override void ReadPacket(ReaL.Packet packet)
    {
      STS_GUILD_NOTICE_NTF self = this;
      Read(packet, ref self);
    }

    public static void Write(ReaL.Packet packet, STS_GUILD_NOTICE_NTF arg)
    {
      ReaL.Protocol.Write(packet, arg.m_nGuildSeq);
      ReaL.Protocol.Write(packet, arg.m_szMessage);
    }

    public static void Read(ReaL.Packet packet, ref STS_GUILD_NOTICE_NTF arg)
    {
      ReaL.Protocol.Read(packet, ref arg.m_nGuildSeq);
      ReaL.Protocol.Read(packet, ref arg.m_szMessage);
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
        // Stores the registry's return value, which is not necessarily the new Factory passed in.
        selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("ProtocolUDPServer", 10, new Factory());
      }

      public static Factory Instance()
      {
        return selfInstance;
      }

      public override string repository_id()
      {
        return "WD_ProtocolUDPServer.STS_GUILD_NOTICE_NTF";
      }

      public override ReaL.Protocol Create()
      {
        return new STS_GUILD_NOTICE_NTF();
      }
    }

  } // class STS_GUILD_NOTICE_NTF

} // namespace WD_ProtocolUDPServer
