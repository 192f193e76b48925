/*
 * Wraps one GuildStageBDDataList as a guild protocol message, registered as id 77 of
 * "ProtocolGuild". All field work delegates to that list type: Init, CopyFrom and Compare use its
 * instance methods, while Write and Read use its static pair. The packet layout after the
 * Protocol.Write part is therefore whatever GuildStageBDDataList defines. Instances are obtained
 * from the nested Factory once Factory.Init has registered it.
 */
using System;
using ReaL;
using WD_GuildStruct;

namespace WD_ProtocolGuild
{
    [System.Serializable]
    public class GSC_GUILDBATTLE_JOIN_ACK : Protocol 
    {
        /// <summary>
        /// Allocated with the message, so the delegating methods always have an object to call.
        /// Read passes the field by ref, which allows GuildStageBDDataList.Read to swap in a new
        /// list object.
        /// </summary>
        public GuildStageBDDataList	kBDList = new GuildStageBDDataList();

        public GSC_GUILDBATTLE_JOIN_ACK()
        {
        }

        public static GSC_GUILDBATTLE_JOIN_ACK CreateInstance()
        {
            // Throws NullReferenceException when called before Factory.Init has stored the
            // factory.
            return (GSC_GUILDBATTLE_JOIN_ACK)GSC_GUILDBATTLE_JOIN_ACK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new GSC_GUILDBATTLE_JOIN_ACK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolGuild.GSC_GUILDBATTLE_JOIN_ACK";
        }

        public override void Init()
        {
            GSC_GUILDBATTLE_JOIN_ACK.Init(this);
        }

        public static void Init(GSC_GUILDBATTLE_JOIN_ACK self)
        {
            // Clears the message by delegating to the list's own Init; no other state exists on
            // this type.
            self.kBDList.Init();
        }

        public override ProtocolFactory factoryObject()
        {
            return GSC_GUILDBATTLE_JOIN_ACK.Factory.Instance();
        }

        public void CopyFrom(GSC_GUILDBATTLE_JOIN_ACK arg)
        {
            // Copies through the list's CopyFrom into this message's own object rather than
            // sharing arg's. arg must not be null.
            this.kBDList.CopyFrom((GuildStageBDDataList)arg.kBDList);
        }

        public Boolean Compare(GSC_GUILDBATTLE_JOIN_ACK arg)
        {
            Boolean bResult = true;
            // The result is exactly what GuildStageBDDataList.Compare returns, since the list is
            // the only field.
            bResult &= this.kBDList.Compare((GuildStageBDDataList)arg.kBDList);
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            // The Protocol-level part goes first and the list follows, which is the order a reader
            // must expect.
            Protocol.Write(packet, this);
            GSC_GUILDBATTLE_JOIN_ACK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            GSC_GUILDBATTLE_JOIN_ACK obj = this;
            // The local holds the this reference, so a list object that Read stores through the
            // ref ends up on this message.
            GSC_GUILDBATTLE_JOIN_ACK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, GSC_GUILDBATTLE_JOIN_ACK arg)
        {
            GuildStageBDDataList.Write(packet, (GuildStageBDDataList)arg.kBDList);
        }

        public static void Read(Packet packet, ref GSC_GUILDBATTLE_JOIN_ACK arg)
        {
            GuildStageBDDataList.Read(packet, ref arg.kBDList);
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            public static Factory selfInstance = null;

            /// <summary>
            /// Registers id 77; CreateInstance and factoryObject return nothing usable until this
            /// has run.
            /// </summary>
            public static void Init()
            {
                // Id 77 in "ProtocolGuild".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolGuild", (int)77, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolGuild.GSC_GUILDBATTLE_JOIN_ACK";
            }

            public override Protocol Create()
            {
                return new GSC_GUILDBATTLE_JOIN_ACK();
            }
        }
    }
}
