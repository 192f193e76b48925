/*
 * Holds a byte flag, an NpcShopList and two TimeData values as message 43 of "ProtocolShop", and
 * moves them between this object and a Packet. Field initializers create the three nested objects,
 * so Init, CopyFrom, Compare, Write and Read all work on those same instances without null checks.
 * Write and Read go through the fields in one fixed order: flag, shop list, close time, open time.
 * Factory.Init must have run for CreateInstance and factoryObject to find selfInstance.
 */
using System;
using ReaL;
using WD_Struct;

namespace WD_ProtocolShop
{
    [System.Serializable]
    public class GSC_OPEN_NPC_SHOP_ACK : Protocol 
    {
        /// <summary>
        /// A byte, so the value ranges from 0 to 255. Init sets it to 0.
        /// </summary>
        public byte	m_byOpenEventShop;
        public NpcShopList	m_NpcShopList = new NpcShopList();
        public TimeData	m_kNPCShopCloseTime = new TimeData();
        public TimeData	m_kNPCShopOpenTime = new TimeData();

        public GSC_OPEN_NPC_SHOP_ACK()
        {
        }

        public static GSC_OPEN_NPC_SHOP_ACK CreateInstance()
        {
            // Throws NullReferenceException until Factory.Init has stored selfInstance.
            return (GSC_OPEN_NPC_SHOP_ACK)GSC_OPEN_NPC_SHOP_ACK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            // Prints "ProtocolCreate" on each call. Factory.Create does not.
            Console.Write("ProtocolCreate");
            return new GSC_OPEN_NPC_SHOP_ACK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolShop.GSC_OPEN_NPC_SHOP_ACK";
        }

        public override void Init()
        {
            GSC_OPEN_NPC_SHOP_ACK.Init(this);
        }

        public static void Init(GSC_OPEN_NPC_SHOP_ACK self)
        {
            self.m_byOpenEventShop = 0;
            // The nested objects are reset in place through their own Init, not reallocated.
            self.m_NpcShopList.Init();
            self.m_kNPCShopCloseTime.Init();
            self.m_kNPCShopOpenTime.Init();
        }

        public override ProtocolFactory factoryObject()
        {
            return GSC_OPEN_NPC_SHOP_ACK.Factory.Instance();
        }

        public void CopyFrom(GSC_OPEN_NPC_SHOP_ACK arg)
        {
            this.m_byOpenEventShop = arg.m_byOpenEventShop;
            // Only contents are copied into this instance's existing nested objects, through their
            // own CopyFrom, and the fields keep their references.
            this.m_NpcShopList.CopyFrom((NpcShopList)arg.m_NpcShopList);
            this.m_kNPCShopCloseTime.CopyFrom((TimeData)arg.m_kNPCShopCloseTime);
            this.m_kNPCShopOpenTime.CopyFrom((TimeData)arg.m_kNPCShopOpenTime);
        }

        public Boolean Compare(GSC_OPEN_NPC_SHOP_ACK arg)
        {
            Boolean bResult = true;
            bResult &= this.m_byOpenEventShop == arg.m_byOpenEventShop;
            // Every part is compared, because `&=` does not short-circuit. A mismatch in the close
            // time alone makes the result false.
            bResult &= this.m_NpcShopList.Compare((NpcShopList)arg.m_NpcShopList);
            bResult &= this.m_kNPCShopCloseTime.Compare((TimeData)arg.m_kNPCShopCloseTime);
            bResult &= this.m_kNPCShopOpenTime.Compare((TimeData)arg.m_kNPCShopOpenTime);
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            // The base Protocol part is written before the fields.
            Protocol.Write(packet, this);
            GSC_OPEN_NPC_SHOP_ACK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            // A local alias stands in for `this`, which cannot be passed by ref.
            GSC_OPEN_NPC_SHOP_ACK obj = this;
            GSC_OPEN_NPC_SHOP_ACK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, GSC_OPEN_NPC_SHOP_ACK arg)
        {
            Protocol.Write(packet, arg.m_byOpenEventShop);
            NpcShopList.Write(packet, (NpcShopList)arg.m_NpcShopList);
            // The close time goes out before the open time, and Read reads them in that same
            // order. Swapping the pair in only one method would exchange the two times on the
            // reading side.
            TimeData.Write(packet, (TimeData)arg.m_kNPCShopCloseTime);
            TimeData.Write(packet, (TimeData)arg.m_kNPCShopOpenTime);
        }

        public static void Read(Packet packet, ref GSC_OPEN_NPC_SHOP_ACK arg)
        {
            Protocol.Read(packet, ref arg.m_byOpenEventShop);
            // Passing by ref lets NpcShopList.Read reassign m_NpcShopList as well as fill it. The
            // TimeData reads below work the same way.
            NpcShopList.Read(packet, ref arg.m_NpcShopList);
            TimeData.Read(packet, ref arg.m_kNPCShopCloseTime);
            TimeData.Read(packet, ref arg.m_kNPCShopOpenTime);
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
                // Id 43 in "ProtocolShop".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolShop", (int)43, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolShop.GSC_OPEN_NPC_SHOP_ACK";
            }

            public override Protocol Create()
            {
                return new GSC_OPEN_NPC_SHOP_ACK();
            }
        }
    }
}
