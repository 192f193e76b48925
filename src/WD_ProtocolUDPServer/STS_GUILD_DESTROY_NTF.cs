/*
 * Wraps a single int sequence as a ReaL.Protocol message that is written to and read from a
 * ReaL.Packet. Factory.Init registers the nested factory with ReaL.ProtocolBroker under number 6
 * and keeps the returned factory. CreateInstance and factoryObject then hand out that kept
 * factory's instances.
 */
using System;
using WD_Define;

namespace WD_ProtocolUDPServer
{
  [Serializable]
  public class STS_GUILD_DESTROY_NTF : ReaL.Protocol
  {
    public STS_GUILD_DESTROY_NTF() : base()
    {
    }

    public int m_nGuildSeq;
    
    public static STS_GUILD_DESTROY_NTF CreateInstance()
    {
      return (STS_GUILD_DESTROY_NTF)Factory.Instance().getProtocol();
    }

    public override ReaL.Protocol Create()
    {
      System.Console.Write("ProtocolCreate");
      return new STS_GUILD_DESTROY_NTF();
    }

    public override string repository_id()
    {
      return "WD_ProtocolUDPServer.STS_GUILD_DESTROY_NTF";
    }

    public override void Init()
    {
      Init(this);
    }

    public static void Init(STS_GUILD_DESTROY_NTF self)
    {
      // Leaves the object matching a freshly constructed one, whose int field also starts at 0.
      self.m_nGuildSeq = 0;
    }

    public override ReaL.ProtocolFactory factoryObject()
    {
      return STS_GUILD_DESTROY_NTF.Factory.Instance();
    }
    
    public void CopyFrom(STS_GUILD_DESTROY_NTF arg)
    {
      m_nGuildSeq = arg.m_nGuildSeq;
    }

    public bool Compare(STS_GUILD_DESTROY_NTF arg)
    {
      bool result = true;
      result &= m_nGuildSeq == arg.m_nGuildSeq;
      return result;
    }

    public override void WritePacket(ReaL.Packet packet)
    {
      // The base writer runs before the int is appended, and Read later reads only that int.
      ReaL.Protocol.Write(packet, this);
      Write(packet, this);
    }

    public override void ReadPacket(ReaL.Packet packet)
    {
      STS_GUILD_DESTROY_NTF self = this;
      // Read assigns arg.m_nGuildSeq rather than arg itself, so the value lands on this object.
      Read(packet, ref self);
    }

    public static void Write(ReaL.Packet packet, STS_GUILD_DESTROY_NTF arg)
    {
      ReaL.Protocol.Write(packet, arg.m_nGuildSeq);
    }

    public static void Read(ReaL.Packet packet, ref STS_GUILD_DESTROY_NTF arg)
    {
      ReaL.Protocol.Read(packet, ref arg.m_nGuildSeq);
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
        selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("ProtocolUDPServer", 6, new Factory());
      }

      /// <summary>
      /// Returns null until Init has run.
      /// </summary>
      public static Factory Instance()
      {
        return selfInstance;
      }

      public override string repository_id()
      {
        return "WD_ProtocolUDPServer.STS_GUILD_DESTROY_NTF";
      }

      public override ReaL.Protocol Create()
      {
        // Builds a plain instance without the console output that the protocol's own Create
        // writes.
        return new STS_GUILD_DESTROY_NTF();
      }
    }

  } // class STS_GUILD_DESTROY_NTF

} // namespace WD_ProtocolUDPServer
