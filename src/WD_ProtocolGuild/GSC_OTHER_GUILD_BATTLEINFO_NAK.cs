/*
 * Defines a guild rejection message whose only payload is a 16-bit error code, along with the
 * factory that ProtocolBroker uses to build it. Factory.Init registers one factory under
 * "ProtocolGuild" with id 90 and keeps the returned object in selfInstance. CreateInstance and
 * factoryObject both read selfInstance, so Factory.Init must run before either of them or they get
 * a null factory.
 */
using System;
using ReaL;

namespace WD_ProtocolGuild {
  [System.Serializable]
  public class GSC_OTHER_GUILD_BATTLEINFO_NAK : ReaL.Protocol {
    public short m_wErrorCode;

    public GSC_OTHER_GUILD_BATTLEINFO_NAK() {
    }

    public static GSC_OTHER_GUILD_BATTLEINFO_NAK CreateInstance() {
      // Throws NullReferenceException if Factory.Init has not run, because Instance() then returns
      // null.
      return (GSC_OTHER_GUILD_BATTLEINFO_NAK)GSC_OTHER_GUILD_BATTLEINFO_NAK.Factory.Instance().getProtocol();
    }

    public override ReaL.Protocol Create() {
      // Writes "ProtocolCreate" to the console on every call. Factory.Create below builds the same
      // kind of object without that output.
      System.Console.Write("" + "ProtocolCreate");
      return new WD_ProtocolGuild.GSC_OTHER_GUILD_BATTLEINFO_NAK();
    }

    public override string repository_id() {
      return "WD_ProtocolGuild.GSC_OTHER_GUILD_BATTLEINFO_NAK";
    }

    public override void Init() {
      Init(this);
    }

    public static void Init(GSC_OTHER_GUILD_BATTLEINFO_NAK self) {
      self.m_wErrorCode = 0;
    }

    public override ReaL.ProtocolFactory factoryObject() {
      return WD_ProtocolGuild.GSC_OTHER_GUILD_BATTLEINFO_NAK.Factory.Instance();
    }

    public void CopyFrom(GSC_OTHER_GUILD_BATTLEINFO_NAK arg) {
      m_wErrorCode = arg.m_wErrorCode;
    }

    public bool Compare(GSC_OTHER_GUILD_BATTLEINFO_NAK arg) {
      bool ret = true;
      ret &= (m_wErrorCode == arg.m_wErrorCode);
      return ret;
    }

    /// <summary>
    /// Writes the base Protocol part first and then the error code. ReadPacket reads just the error
    /// code.
    /// </summary>
    public override void WritePacket(ReaL.Packet packet) {
      ReaL.Protocol.Write(packet, ((ReaL.Protocol)(this)));
      Write(packet, this);
    }

    public override void ReadPacket(ReaL.Packet packet) {
      GSC_OTHER_GUILD_BATTLEINFO_NAK self = this;
      Read(packet, ref self);
    }

    public static void Write(ReaL.Packet packet, GSC_OTHER_GUILD_BATTLEINFO_NAK arg) {
      ReaL.Protocol.Write(packet, arg.m_wErrorCode);
    }

    public static void Read(ReaL.Packet packet, ref GSC_OTHER_GUILD_BATTLEINFO_NAK arg) {
      ReaL.Protocol.Read(packet, ref arg.m_wErrorCode);
    }

    public class Factory : ReaL.ProtocolFactory {
      public static long count = 0;

      public Factory() {
      }

      static public WD_ProtocolGuild.GSC_OTHER_GUILD_BATTLEINFO_NAK.Factory selfInstance = null;
      public static new void Init() {
        // Keeps whatever registProtocolFactory returns, cast to this Factory type. The cast throws
        // if the broker hands back an object of another type.
        selfInstance = ((WD_ProtocolGuild.GSC_OTHER_GUILD_BATTLEINFO_NAK.Factory)(ReaL.ProtocolBroker.registProtocolFactory("ProtocolGuild", 90, new WD_ProtocolGuild.GSC_OTHER_GUILD_BATTLEINFO_NAK.Factory())));
      }

      public static WD_ProtocolGuild.GSC_OTHER_GUILD_BATTLEINFO_NAK.Factory Instance() {
        return selfInstance;
      }

      public override string repository_id() {
        return "WD_ProtocolGuild.GSC_OTHER_GUILD_BATTLEINFO_NAK";
      }

      public override ReaL.Protocol Create() {
        return new WD_ProtocolGuild.GSC_OTHER_GUILD_BATTLEINFO_NAK();
      }
    }
  }
}
