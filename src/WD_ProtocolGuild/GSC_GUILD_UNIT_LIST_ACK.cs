/*
 * Defines a network message that carries one SoldierInfoList, with the nested factory the broker
 * uses to build it. Factory.Init must run before CreateInstance or factoryObject, because both
 * return the selfInstance that Init stores. Every operation delegates to the list. Init resets it,
 * CopyFrom and Compare call the list's own methods, and Write and Read pass the packet to
 * SoldierInfoList's static Write and Read after WritePacket has emitted the base Protocol part.
 */
using System;
using ReaL;
using WD_Struct;

namespace WD_ProtocolGuild
{
    [System.Serializable]
    public class GSC_GUILD_UNIT_LIST_ACK : Protocol 
    {
        /// <summary>
        /// The list is allocated up front because Init and CopyFrom call methods on it without
        /// creating it first.
        /// </summary>
        public SoldierInfoList	m_kGuildSoldierList = new SoldierInfoList();

        public GSC_GUILD_UNIT_LIST_ACK()
        {
        }

        public static GSC_GUILD_UNIT_LIST_ACK CreateInstance()
        {
            // If Factory.Init has not run, selfInstance is null and this call throws
            // NullReferenceException.
            return (GSC_GUILD_UNIT_LIST_ACK)GSC_GUILD_UNIT_LIST_ACK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            // This prints "ProtocolCreate" before building the instance; Factory.Create does not
            // print.
            Console.Write("ProtocolCreate");
            return new GSC_GUILD_UNIT_LIST_ACK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolGuild.GSC_GUILD_UNIT_LIST_ACK";
        }

        public override void Init()
        {
            GSC_GUILD_UNIT_LIST_ACK.Init(this);
        }

        public static void Init(GSC_GUILD_UNIT_LIST_ACK self)
        {
            self.m_kGuildSoldierList.Init();
        }

        public override ProtocolFactory factoryObject()
        {
            return GSC_GUILD_UNIT_LIST_ACK.Factory.Instance();
        }

        public void CopyFrom(GSC_GUILD_UNIT_LIST_ACK arg)
        {
            // This message keeps its own list object and has it copy from the source's list.
            this.m_kGuildSoldierList.CopyFrom((SoldierInfoList)arg.m_kGuildSoldierList);
        }

        public Boolean Compare(GSC_GUILD_UNIT_LIST_ACK arg)
        {
            Boolean bResult = true;
            // Only one field is checked, so the result is exactly the list's own Compare result.
            bResult &= this.m_kGuildSoldierList.Compare((SoldierInfoList)arg.m_kGuildSoldierList);
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            // The base Protocol part goes first, then the list.
            Protocol.Write(packet, this);
            GSC_GUILD_UNIT_LIST_ACK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            // Read receives a ref to the field itself, so whatever SoldierInfoList.Read stores
            // there becomes this message's list.
            GSC_GUILD_UNIT_LIST_ACK obj = this;
            GSC_GUILD_UNIT_LIST_ACK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, GSC_GUILD_UNIT_LIST_ACK arg)
        {
            SoldierInfoList.Write(packet, (SoldierInfoList)arg.m_kGuildSoldierList);
        }

        public static void Read(Packet packet, ref GSC_GUILD_UNIT_LIST_ACK arg)
        {
            SoldierInfoList.Read(packet, ref arg.m_kGuildSoldierList);
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            public static Factory selfInstance = null;

            public static void Init()
            {
                // Id 59 in "ProtocolGuild".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolGuild", (int)59, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolGuild.GSC_GUILD_UNIT_LIST_ACK";
            }

            public override Protocol Create()
            {
                return new GSC_GUILD_UNIT_LIST_ACK();
            }
        }
    }
}
