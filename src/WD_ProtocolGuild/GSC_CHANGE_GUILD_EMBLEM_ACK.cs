/*
 * Defines a reply message that carries one UserPointInfo, with a nested factory registered with
 * ProtocolBroker in the "ProtocolGuild" group. The UserPointInfo object is created with the
 * message and then reused: Init, CopyFrom and Compare all call into it rather than replace it. On
 * the wire, WritePacket writes the base Protocol part and then hands the packet to
 * UserPointInfo.Write, while ReadPacket hands it to UserPointInfo.Read for the field. Factory.Init
 * must run before CreateInstance or factoryObject.
 */
using System;
using ReaL;
using WD_Struct;

namespace WD_ProtocolGuild
{
    [System.Serializable]
    public class GSC_CHANGE_GUILD_EMBLEM_ACK : Protocol 
    {
        /// <summary>
        /// Built with the message so that Init, CopyFrom and Compare have an object to call into.
        /// </summary>
        public UserPointInfo	m_kUserPoint = new UserPointInfo();

        public GSC_CHANGE_GUILD_EMBLEM_ACK()
        {
        }

        public static GSC_CHANGE_GUILD_EMBLEM_ACK CreateInstance()
        {
            return (GSC_CHANGE_GUILD_EMBLEM_ACK)GSC_CHANGE_GUILD_EMBLEM_ACK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new GSC_CHANGE_GUILD_EMBLEM_ACK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolGuild.GSC_CHANGE_GUILD_EMBLEM_ACK";
        }

        public override void Init()
        {
            GSC_CHANGE_GUILD_EMBLEM_ACK.Init(this);
        }

        public static void Init(GSC_CHANGE_GUILD_EMBLEM_ACK self)
        {
            // Clears the existing object through its own Init instead of making a new one.
            self.m_kUserPoint.Init();
        }

        public override ProtocolFactory factoryObject()
        {
            return GSC_CHANGE_GUILD_EMBLEM_ACK.Factory.Instance();
        }

        public void CopyFrom(GSC_CHANGE_GUILD_EMBLEM_ACK arg)
        {
            // The copy goes through UserPointInfo.CopyFrom, so this message keeps its own object
            // instead of pointing to arg's.
            this.m_kUserPoint.CopyFrom((UserPointInfo)arg.m_kUserPoint);
        }

        public Boolean Compare(GSC_CHANGE_GUILD_EMBLEM_ACK arg)
        {
            Boolean bResult = true;
            // Equality is whatever UserPointInfo.Compare decides for the two objects.
            bResult &= this.m_kUserPoint.Compare((UserPointInfo)arg.m_kUserPoint);
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            GSC_CHANGE_GUILD_EMBLEM_ACK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            GSC_CHANGE_GUILD_EMBLEM_ACK obj = this;
            GSC_CHANGE_GUILD_EMBLEM_ACK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, GSC_CHANGE_GUILD_EMBLEM_ACK arg)
        {
            // Everything after the base part is written by UserPointInfo.Write.
            UserPointInfo.Write(packet, (UserPointInfo)arg.m_kUserPoint);
        }

        public static void Read(Packet packet, ref GSC_CHANGE_GUILD_EMBLEM_ACK arg)
        {
            // Passing the field by ref lets UserPointInfo.Read either fill it or put a different
            // object in its place.
            UserPointInfo.Read(packet, ref arg.m_kUserPoint);
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            public static Factory selfInstance = null;

            /// <summary>
            /// The broker's result, cast to Factory, replaces selfInstance.
            /// </summary>
            public static void Init()
            {
                // Id 41 in "ProtocolGuild".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolGuild", (int)41, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolGuild.GSC_CHANGE_GUILD_EMBLEM_ACK";
            }

            public override Protocol Create()
            {
                return new GSC_CHANGE_GUILD_EMBLEM_ACK();
            }
        }
    }
}
