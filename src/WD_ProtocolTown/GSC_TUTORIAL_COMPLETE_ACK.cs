/*
 * Packs a UserPointInfo, a HeroInfo and an ItemInfo into one "ProtocolTown" message. Every member
 * method walks them in the same fixed order: points, hero, item. WritePacket puts the base
 * Protocol part first and then the three structures, and ReadPacket reads the three back into the
 * fields of this instance. Init, CopyFrom and Compare each delegate to the structure's own method
 * of the same name.
 */
using System;
using ReaL;
using WD_Struct;

namespace WD_ProtocolTown
{
    [System.Serializable]
    public class GSC_TUTORIAL_COMPLETE_ACK : Protocol 
    {
        /// <summary>
        /// All three members are created with the message, so this instance's own structures exist
        /// before Init or CopyFrom call into them.
        /// </summary>
        public UserPointInfo	kPointInfo = new UserPointInfo();
        public HeroInfo	m_kHeroInfo = new HeroInfo();
        public ItemInfo	m_kItemInfo = new ItemInfo();

        public GSC_TUTORIAL_COMPLETE_ACK()
        {
        }

        public static GSC_TUTORIAL_COMPLETE_ACK CreateInstance()
        {
            // NullReferenceException results if Factory.Init has not yet registered the factory,
            // because Instance then returns null.
            return (GSC_TUTORIAL_COMPLETE_ACK)GSC_TUTORIAL_COMPLETE_ACK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            // Writes "ProtocolCreate" to the console on each call; Factory.Create builds the same
            // object silently.
            Console.Write("ProtocolCreate");
            return new GSC_TUTORIAL_COMPLETE_ACK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolTown.GSC_TUTORIAL_COMPLETE_ACK";
        }

        public override void Init()
        {
            GSC_TUTORIAL_COMPLETE_ACK.Init(this);
        }

        public static void Init(GSC_TUTORIAL_COMPLETE_ACK self)
        {
            self.kPointInfo.Init();
            self.m_kHeroInfo.Init();
            self.m_kItemInfo.Init();
        }

        public override ProtocolFactory factoryObject()
        {
            return GSC_TUTORIAL_COMPLETE_ACK.Factory.Instance();
        }

        public void CopyFrom(GSC_TUTORIAL_COMPLETE_ACK arg)
        {
            // Copies into the objects this message already owns instead of taking arg's
            // references, so the two messages keep separate structures.
            this.kPointInfo.CopyFrom((UserPointInfo)arg.kPointInfo);
            this.m_kHeroInfo.CopyFrom((HeroInfo)arg.m_kHeroInfo);
            this.m_kItemInfo.CopyFrom((ItemInfo)arg.m_kItemInfo);
        }

        public Boolean Compare(GSC_TUTORIAL_COMPLETE_ACK arg)
        {
            // &= evaluates all three comparisons even after one fails, and the result is true only
            // when points, hero and item all match.
            Boolean bResult = true;
            bResult &= this.kPointInfo.Compare((UserPointInfo)arg.kPointInfo);
            bResult &= this.m_kHeroInfo.Compare((HeroInfo)arg.m_kHeroInfo);
            bResult &= this.m_kItemInfo.Compare((ItemInfo)arg.m_kItemInfo);
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            // The base Protocol part precedes the three structures, and ReadPacket expects the
            // reader to be past it already.
            Protocol.Write(packet, this);
            GSC_TUTORIAL_COMPLETE_ACK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            GSC_TUTORIAL_COMPLETE_ACK obj = this;
            GSC_TUTORIAL_COMPLETE_ACK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, GSC_TUTORIAL_COMPLETE_ACK arg)
        {
            // This order is the wire layout. Read must take the structures in exactly the same
            // order, or each would be filled from another structure's part of the packet.
            UserPointInfo.Write(packet, (UserPointInfo)arg.kPointInfo);
            HeroInfo.Write(packet, (HeroInfo)arg.m_kHeroInfo);
            ItemInfo.Write(packet, (ItemInfo)arg.m_kItemInfo);
        }

        public static void Read(Packet packet, ref GSC_TUTORIAL_COMPLETE_ACK arg)
        {
            // Each field is passed by ref, so the structure's Read may fill the existing object or
            // store a different one in the field.
            UserPointInfo.Read(packet, ref arg.kPointInfo);
            HeroInfo.Read(packet, ref arg.m_kHeroInfo);
            ItemInfo.Read(packet, ref arg.m_kItemInfo);
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            public static Factory selfInstance = null;

            /// <summary>
            /// Must run before CreateInstance; it keeps the factory object the broker returns.
            /// </summary>
            public static void Init()
            {
                // Id 149 in "ProtocolTown".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolTown", (int)149, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolTown.GSC_TUTORIAL_COMPLETE_ACK";
            }

            public override Protocol Create()
            {
                return new GSC_TUTORIAL_COMPLETE_ACK();
            }
        }
    }
}
