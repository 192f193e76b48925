/*
 * Packages an int sequence, a target nickname, an int unit index and a byte unit count as a
 * ReaL.Protocol message for a ReaL.Packet. Factory.Init registers the nested Factory with
 * ReaL.ProtocolBroker and stores it. That stored instance backs both CreateInstance and
 * factoryObject. Write and Read must list the four fields in the same order, because reading in
 * another order would pair packet data with the wrong fields, for example the string with the
 * index.
 */
using System;
using WD_Define;

namespace WD_ProtocolUDPServer
{
  [Serializable]
  public class STS_GIVE_GUILD_UNIT_NTF : ReaL.Protocol
  {
    public STS_GIVE_GUILD_UNIT_NTF() : base()
    {
    }

    public int m_nGuildSeq;
    public string m_szTargetNick = System.String.Empty;
    public int m_nSupportedUnitIndex;
    /// <summary>
    /// Because this is a byte, counts range from 0 to 255, and an unchecked cast of 300 would wrap
    /// to 44.
    /// </summary>
    public byte m_nSupportedUnitCount;
    
    public static STS_GIVE_GUILD_UNIT_NTF CreateInstance()
    {
      return (STS_GIVE_GUILD_UNIT_NTF)Factory.Instance().getProtocol();
    }

    public override ReaL.Protocol Create()
    {
      System.Console.Write("ProtocolCreate");
      return new STS_GIVE_GUILD_UNIT_NTF();
    }

    public override string repository_id()
    {
      return "WD_ProtocolUDPServer.STS_GIVE_GUILD_UNIT_NTF";
    }

    public override void Init()
    {
      Init(this);
    }

    public static void Init(STS_GIVE_GUILD_UNIT_NTF self)
    {
      self.m_nGuildSeq = 0;
      self.m_szTargetNick = System.String.Empty;
      self.m_nSupportedUnitIndex = 0;
      self.m_nSupportedUnitCount = 0;
    }

    public override ReaL.ProtocolFactory factoryObject()
    {
      return STS_GIVE_GUILD_UNIT_NTF.Factory.Instance();
    }
    
    public void CopyFrom(STS_GIVE_GUILD_UNIT_NTF arg)
    {
      m_nGuildSeq = arg.m_nGuildSeq;
      // Shares the string reference; strings are immutable, so later edits to arg replace its
      // reference and leave this copy unchanged.
      m_szTargetNick = arg.m_szTargetNick;
      m_nSupportedUnitIndex = arg.m_nSupportedUnitIndex;
      m_nSupportedUnitCount = arg.m_nSupportedUnitCount;
    }

    public bool Compare(STS_GIVE_GUILD_UNIT_NTF arg)
    {
      bool result = true;
      // A null arg throws NullReferenceException here, since nothing checks it beforehand.
      result &= m_nGuildSeq == arg.m_nGuildSeq;
      result &= m_szTargetNick == arg.m_szTargetNick;
      result &= m_nSupportedUnitIndex == arg.m_nSupportedUnitIndex;
      result &= m_nSupportedUnitCount == arg.m_nSupportedUnitCount;
      return result;
    }

    public override void WritePacket(ReaL.Packet packet)
    {
      ReaL.Protocol.Write(packet, this);
      Write(packet, this);
    }

    public override void ReadPacket(ReaL.Packet packet)
    {
      STS_GIVE_GUILD_UNIT_NTF self = this;
      Read(packet, ref self);
    }

    public static void Write(ReaL.Packet packet, STS_GIVE_GUILD_UNIT_NTF arg)
    {
      ReaL.Protocol.Write(packet, arg.m_nGuildSeq);
      ReaL.Protocol.Write(packet, arg.m_szTargetNick);
      ReaL.Protocol.Write(packet, arg.m_nSupportedUnitIndex);
      ReaL.Protocol.Write(packet, arg.m_nSupportedUnitCount);
    }

    public static void Read(ReaL.Packet packet, ref STS_GIVE_GUILD_UNIT_NTF arg)
    {
      ReaL.Protocol.Read(packet, ref arg.m_nGuildSeq);
      ReaL.Protocol.Read(packet, ref arg.m_szTargetNick);
      ReaL.Protocol.Read(packet, ref arg.m_nSupportedUnitIndex);
      ReaL.Protocol.Read(packet, ref arg.m_nSupportedUnitCount);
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
        // Registers under number 12 of the "ProtocolUDPServer" group; running Init again replaces
        // selfInstance with the factory returned by that new call.
        selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("ProtocolUDPServer", 12, new Factory());
      }

      public static Factory Instance()
      {
        return selfInstance;
      }

      public override string repository_id()
      {
        return "WD_ProtocolUDPServer.STS_GIVE_GUILD_UNIT_NTF";
      }

      public override ReaL.Protocol Create()
      {
        return new STS_GIVE_GUILD_UNIT_NTF();
      }
    }

  } // class STS_GIVE_GUILD_UNIT_NTF

} // namespace WD_ProtocolUDPServer
