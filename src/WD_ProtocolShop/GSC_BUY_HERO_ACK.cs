/*
 * Carries two nested structures: a hero list and point information. A nested factory registers the
 * type with ProtocolBroker. Init, CopyFrom, Compare, Write and Read each hand work to the matching
 * method of the two nested types, always taking the list first and the point information second.
 * WritePacket emits the base Protocol data before both structures. CreateInstance and
 * factoryObject depend on Factory.Init having set selfInstance.
 */
using System;
using ReaL;
using WD_Struct;

namespace WD_ProtocolShop
{
    [System.Serializable]
    public class GSC_BUY_HERO_ACK : Protocol 
    {
        /// <summary>
        /// Created together with the message, so Init and CopyFrom can call into it without a null
        /// check.
        /// </summary>
        public UserHeroList	m_kAddList = new UserHeroList();
        public UserPointInfo	m_kUserPoint = new UserPointInfo();

        public GSC_BUY_HERO_ACK()
        {
        }

        public static GSC_BUY_HERO_ACK CreateInstance()
        {
            return (GSC_BUY_HERO_ACK)GSC_BUY_HERO_ACK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new GSC_BUY_HERO_ACK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolShop.GSC_BUY_HERO_ACK";
        }

        public override void Init()
        {
            GSC_BUY_HERO_ACK.Init(this);
        }

        public static void Init(GSC_BUY_HERO_ACK self)
        {
            // Resets each structure through its own Init rather than replacing it, so the same
            // objects are kept.
            self.m_kAddList.Init();
            self.m_kUserPoint.Init();
        }

        public override ProtocolFactory factoryObject()
        {
            return GSC_BUY_HERO_ACK.Factory.Instance();
        }

        public void CopyFrom(GSC_BUY_HERO_ACK arg)
        {
            // Each cast is to the field's own declared type, so it changes nothing. The copy goes
            // into this object's existing structures.
            this.m_kAddList.CopyFrom((UserHeroList)arg.m_kAddList);
            this.m_kUserPoint.CopyFrom((UserPointInfo)arg.m_kUserPoint);
        }

        public Boolean Compare(GSC_BUY_HERO_ACK arg)
        {
            Boolean bResult = true;
            // Both comparisons always run. If the lists match but the point information differs,
            // true &= false gives false.
            bResult &= this.m_kAddList.Compare((UserHeroList)arg.m_kAddList);
            bResult &= this.m_kUserPoint.Compare((UserPointInfo)arg.m_kUserPoint);
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            GSC_BUY_HERO_ACK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            GSC_BUY_HERO_ACK obj = this;
            // Read receives this object, and each nested Read below gets its field by ref.
            GSC_BUY_HERO_ACK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, GSC_BUY_HERO_ACK arg)
        {
            // The list comes before the point information, and Read must follow the same order.
            UserHeroList.Write(packet, (UserHeroList)arg.m_kAddList);
            UserPointInfo.Write(packet, (UserPointInfo)arg.m_kUserPoint);
        }

        public static void Read(Packet packet, ref GSC_BUY_HERO_ACK arg)
        {
            // Because each field is passed by ref, a nested Read may replace the field's instance
            // rather than fill it.
            UserHeroList.Read(packet, ref arg.m_kAddList);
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
            /// Stores the registered factory for Instance to return.
            /// </summary>
            public static void Init()
            {
                // Id 7 in "ProtocolShop".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolShop", (int)7, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolShop.GSC_BUY_HERO_ACK";
            }

            public override Protocol Create()
            {
                // Returns a new instance whose structures come from the field initialisers,
                // without the console print of the message's own Create.
                return new GSC_BUY_HERO_ACK();
            }
        }
    }
}
