/*
 * Holds two ints, a sequence and an emblem value, as a ReaL.Protocol message that serializes to a
 * ReaL.Packet. The nested Factory registers itself with ReaL.ProtocolBroker under group
 * "ProtocolUDPServer" and number 8. Until Factory.Init runs, Instance returns null, so
 * CreateInstance and factoryObject depend on that call. Read must take the fields in Write's
 * order: m_nGuildSeq, then m_nEmblem.
 */
using System;
using WD_Define;

namespace WD_ProtocolUDPServer
{
  [Serializable]
  public class STS_CHANGE_GUILD_EMBLEM_NTF : ReaL.Protocol
  {
    public STS_CHANGE_GUILD_EMBLEM_NTF() : base()
    {
    }

    public int m_nGuildSeq;
    public int m_nEmblem;
    
    public static STS_CHANGE_GUILD_EMBLEM_NTF CreateInstance()
    {
      return (STS_CHANGE_GUILD_EMBLEM_NTF)Factory.Instance().getProtocol();
    }

    public override ReaL.Protocol Create()
    {
      System.Console.Write("ProtocolCreate");
      return new STS_CHANGE_GUILD_EMBLEM_NTF();
    }

    public override string repository_id()
    {
      return "WD_ProtocolUDPServer.STS_CHANGE_GUILD_EMBLEM_NTF";
    }

    public override void Init()
    {
      Init(this);
    }

    public static void Init(STS_CHANGE_GUILD_EMBLEM_NTF self)
    {
      self.m_nGuildSeq = 0;
      self.m_nEmblem = 0;
    }

    public override ReaL.ProtocolFactory factoryObject()
    {
      return STS_CHANGE_GUILD_EMBLEM_NTF.Factory.Instance();
    }
    
    /// <summary>
    /// Both fields are ints, so this is a full value copy, and afterwards Compare with arg returns
    /// true.
    /// </summary>
    public void CopyFrom(STS_CHANGE_GUILD_EMBLEM_NTF arg)
    {
      m_nGuildSeq = arg.m_nGuildSeq;
      m_nEmblem = arg.m_nEmblem;
    }

    public bool Compare(STS_CHANGE_GUILD_EMBLEM_NTF arg)
    {
      bool result = true;
      result &= m_nGuildSeq == arg.m_nGuildSeq;
      result &= m_nEmblem == arg.m_nEmblem;
      return result;
    }

    public override void WritePacket(ReaL.Packet packet)
    {
      // The base writer gets the whole object first, and only then are the two ints appended;
      // ReadPacket reads just the ints.
      ReaL.Protocol.Write(packet, this);
      Write(packet, this);
    }

    public override void ReadPacket(ReaL.Packet packet)
    {
      STS_CHANGE_GUILD_EMBLEM_NTF self = this;
      Read(packet, ref self);
    }

    public static void Write(ReaL.Packet packet, STS_CHANGE_GUILD_EMBLEM_NTF arg)
    {
      ReaL.Protocol.Write(packet, arg.m_nGuildSeq);
      ReaL.Protocol.Write(packet, arg.m_nEmblem);
    }

    public static void Read(ReaL.Packet packet, ref STS_CHANGE_GUILD_EMBLEM_NTF arg)
    {
      ReaL.Protocol.Read(packet, ref arg.m_nGuildSeq);
      ReaL.Protocol.Read(packet, ref arg.m_nEmblem);
    }

    public class Factory : ReaL.ProtocolFactory
    {
      public static long count = 0;

      public Factory() : base()
      {
      }
      
      /// <summary>
      /// Set only by Init, to the value registProtocolFactory returns cast to Factory.
      /// </summary>
      public static Factory selfInstance = null;

      public static void Init()
      {
        // Each message in this document uses the same group name with a different number, and this
        // one uses 8.
        selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("ProtocolUDPServer", 8, new Factory());
      }

      public static Factory Instance()
      {
        return selfInstance;
      }

      public override string repository_id()
      {
        return "WD_ProtocolUDPServer.STS_CHANGE_GUILD_EMBLEM_NTF";
      }

      public override ReaL.Protocol Create()
      {
        return new STS_CHANGE_GUILD_EMBLEM_NTF();
      }
    }

  } // class STS_CHANGE_GUILD_EMBLEM_NTF

} // namespace WD_ProtocolUDPServer
