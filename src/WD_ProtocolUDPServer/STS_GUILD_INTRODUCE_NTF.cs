/*
 * Holds an int sequence and a free-text string as a ReaL.Protocol message and moves them through a
 * ReaL.Packet. Factory.Init registers the nested Factory with ReaL.ProtocolBroker under number 9,
 * and CreateInstance gets objects from it through getProtocol. Write puts m_nGuildSeq before
 * m_szIntroduce, and Read takes them back in that order.
 */
using System;
using WD_Define;

namespace WD_ProtocolUDPServer
{
  [Serializable]
  public class STS_GUILD_INTRODUCE_NTF : ReaL.Protocol
  {
    public STS_GUILD_INTRODUCE_NTF() : base()
    {
    }

    public int m_nGuildSeq;
    /// <summary>
    /// Starts as String.Empty and Init restores that, so Compare treats a new object and a reset
    /// one as equal on this field.
    /// </summary>
    public string m_szIntroduce = System.String.Empty;
    
    public static STS_GUILD_INTRODUCE_NTF CreateInstance()
    {
      return (STS_GUILD_INTRODUCE_NTF)Factory.Instance().getProtocol();
    }

    public override ReaL.Protocol Create()
    {
      System.Console.Write("ProtocolCreate");
      return new STS_GUILD_INTRODUCE_NTF();
    }

    public override string repository_id()
    {
      return "WD_ProtocolUDPServer.STS_GUILD_INTRODUCE_NTF";
    }

    public override void Init()
    {
      Init(this);
    }

    public static void Init(STS_GUILD_INTRODUCE_NTF self)
    {
      self.m_nGuildSeq = 0;
      self.m_szIntroduce = System.String.Empty;
    }

    public override ReaL.ProtocolFactory factoryObject()
    {
      return STS_GUILD_INTRODUCE_NTF.Factory.Instance();
    }
    
    public void CopyFrom(STS_GUILD_INTRODUCE_NTF arg)
    {
      m_nGuildSeq = arg.m_nGuildSeq;
      m_szIntroduce = arg.m_szIntroduce;
    }

    public bool Compare(STS_GUILD_INTRODUCE_NTF arg)
    {
      bool result = true;
      result &= m_nGuildSeq == arg.m_nGuildSeq;
      // String == compares characters ordinally, so text that differs only in case counts as
      // different.
      result &= m_szIntroduce == arg.m_szIntroduce;
      return result;
    }

    public override void WritePacket(ReaL.Packet packet)
    {
      ReaL.Protocol.Write(packet, this);
      Write(packet, this);
    }

    public override void ReadPacket(ReaL.Packet packet)
    {
      STS_GUILD_INTRODUCE_NTF self = this;
      // Read refills this object's own fields in place; the local exists only because this cannot
      // be passed by ref.
      Read(packet, ref self);
    }

    public static void Write(ReaL.Packet packet, STS_GUILD_INTRODUCE_NTF arg)
    {
      ReaL.Protocol.Write(packet, arg.m_nGuildSeq);
      // How long the string is on the wire, and how it is encoded, is left to ReaL.Protocol.Write.
      ReaL.Protocol.Write(packet, arg.m_szIntroduce);
    }

    public static void Read(ReaL.Packet packet, ref STS_GUILD_INTRODUCE_NTF arg)
    {
      ReaL.Protocol.Read(packet, ref arg.m_nGuildSeq);
      ReaL.Protocol.Read(packet, ref arg.m_szIntroduce);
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
        selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("ProtocolUDPServer", 9, new Factory());
      }

      public static Factory Instance()
      {
        // Null before Init, which makes CreateInstance throw NullReferenceException.
        return selfInstance;
      }

      public override string repository_id()
      {
        return "WD_ProtocolUDPServer.STS_GUILD_INTRODUCE_NTF";
      }

      public override ReaL.Protocol Create()
      {
        return new STS_GUILD_INTRODUCE_NTF();
      }
    }

  } // class STS_GUILD_INTRODUCE_NTF

} // namespace WD_ProtocolUDPServer
