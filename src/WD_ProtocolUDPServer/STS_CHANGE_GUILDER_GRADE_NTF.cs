/*
 * Carries three values, an int sequence, a nickname string and a GUILDER_GRADE_TYPE, as a
 * ReaL.Protocol message that can be written to and read from a ReaL.Packet. Instances come from
 * the nested Factory, and Factory.Init must register it with ReaL.ProtocolBroker before
 * CreateInstance or factoryObject are used. WritePacket hands the whole object to the base writer
 * and then appends the fields in the order Write lists them. Read takes the fields back in that
 * same order.
 */
using System;
using WD_Define;

namespace WD_ProtocolUDPServer
{
  [Serializable]
  public class STS_CHANGE_GUILDER_GRADE_NTF : ReaL.Protocol
  {
    public STS_CHANGE_GUILDER_GRADE_NTF() : base()
    {
    }

    public int m_nGuildSeq;
    public string m_szUserNick = System.String.Empty;
    /// <summary>
    /// Travels as a char, so only values inside char's 0 to 65535 range come back unchanged after a
    /// write and read.
    /// </summary>
    public GUILDER_GRADE_TYPE m_eType;
    
    public static STS_CHANGE_GUILDER_GRADE_NTF CreateInstance()
    {
      // If Factory.Init has not run, Instance() returns null and this call throws
      // NullReferenceException.
      return (STS_CHANGE_GUILDER_GRADE_NTF)Factory.Instance().getProtocol();
    }

    public override ReaL.Protocol Create()
    {
      // Unlike Factory.Create, this override also writes "ProtocolCreate" to the console, with no
      // newline.
      System.Console.Write("ProtocolCreate");
      return new STS_CHANGE_GUILDER_GRADE_NTF();
    }

    public override string repository_id()
    {
      return "WD_ProtocolUDPServer.STS_CHANGE_GUILDER_GRADE_NTF";
    }

    public override void Init()
    {
      Init(this);
    }

    public static void Init(STS_CHANGE_GUILDER_GRADE_NTF self)
    {
      self.m_nGuildSeq = 0;
      self.m_szUserNick = System.String.Empty;
      // Resets to GGT_NONE by name rather than relying on the enum's default value.
      self.m_eType = GUILDER_GRADE_TYPE.GGT_NONE;
    }

    public override ReaL.ProtocolFactory factoryObject()
    {
      return STS_CHANGE_GUILDER_GRADE_NTF.Factory.Instance();
    }
    
    public void CopyFrom(STS_CHANGE_GUILDER_GRADE_NTF arg)
    {
      m_nGuildSeq = arg.m_nGuildSeq;
      m_szUserNick = arg.m_szUserNick;
      m_eType = arg.m_eType;
    }

    public bool Compare(STS_CHANGE_GUILDER_GRADE_NTF arg)
    {
      bool result = true;
      result &= m_nGuildSeq == arg.m_nGuildSeq;
      // Uses & rather than &&, so every field is compared even after a mismatch; the string test
      // compares characters, not references.
      result &= m_szUserNick == arg.m_szUserNick;
      result &= m_eType == arg.m_eType;
      return result;
    }

    public override void WritePacket(ReaL.Packet packet)
    {
      ReaL.Protocol.Write(packet, this);
      Write(packet, this);
    }

    public override void ReadPacket(ReaL.Packet packet)
    {
      // this cannot be passed by ref, so a local copy of the reference is used; Read assigns only
      // fields, which fills this object.
      STS_CHANGE_GUILDER_GRADE_NTF self = this;
      Read(packet, ref self);
    }

    public static void Write(ReaL.Packet packet, STS_CHANGE_GUILDER_GRADE_NTF arg)
    {
      ReaL.Protocol.Write(packet, arg.m_nGuildSeq);
      ReaL.Protocol.Write(packet, arg.m_szUserNick);
      ReaL.Protocol.Write(packet, (char)arg.m_eType);
    }

    public static void Read(ReaL.Packet packet, ref STS_CHANGE_GUILDER_GRADE_NTF arg)
    {
      ReaL.Protocol.Read(packet, ref arg.m_nGuildSeq);
      ReaL.Protocol.Read(packet, ref arg.m_szUserNick);
      char tmp53 = '\0';
      ReaL.Protocol.Read(packet, ref tmp53);
      arg.m_eType = (GUILDER_GRADE_TYPE)tmp53;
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
        selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("ProtocolUDPServer", 7, new Factory());
      }

      public static Factory Instance()
      {
        return selfInstance;
      }

      public override string repository_id()
      {
        return "WD_ProtocolUDPServer.STS_CHANGE_GUILDER_GRADE_NTF";
      }

      public override ReaL.Protocol Create()
      {
        return new STS_CHANGE_GUILDER_GRADE_NTF();
      }
    }

  } // class STS_CHANGE_GUILDER_GRADE_NTF

} // namespace WD_ProtocolUDPServer
