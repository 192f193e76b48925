/*
 * Holds the result data of an NPC item purchase as message 40 of "ProtocolShop" and serializes it
 * to and from a Packet. The data is a UserPointInfo, three 16-bit totals, buff seconds and index,
 * an added hero index and 64-bit identity, and an added ItemInfo. The two nested objects are
 * created by field initializers, so Init, CopyFrom, Compare, Write and Read call into them without
 * null checks. Write and Read walk the fields in declaration order, and that order is the packet
 * layout. Factory.Init must run first so that CreateInstance and factoryObject find selfInstance
 * set.
 */
using System;
using ReaL;
using WD_Struct;

namespace WD_ProtocolShop
{
    [System.Serializable]
    public class GSC_NPC_BUY_ITEM_ACK : Protocol 
    {
        /// <summary>
        /// Allocated here, so every instance starts with a non-null object. Init only resets its
        /// contents and never allocates.
        /// </summary>
        public UserPointInfo	m_kUserPoint = new UserPointInfo();
        public Int16	m_nTotStageKey;
        public Int16	m_nTotDefenceStageKey;
        public Int16	m_nTotMiniGamePoint;
        public Int32	m_nBuffRemainSec;
        public Int32	m_nAddHeroIndex;
        public ItemInfo	m_kAddItemInfo = new ItemInfo();
        public Int32	m_nBuffIndex;
        public Int64	m_llAddHeroIdentity;

        public GSC_NPC_BUY_ITEM_ACK()
        {
        }

        public static GSC_NPC_BUY_ITEM_ACK CreateInstance()
        {
            // Throws NullReferenceException before Factory.Init, because selfInstance is still
            // null.
            return (GSC_NPC_BUY_ITEM_ACK)GSC_NPC_BUY_ITEM_ACK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            // Prints "ProtocolCreate" on each call. Factory.Create does not.
            Console.Write("ProtocolCreate");
            return new GSC_NPC_BUY_ITEM_ACK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolShop.GSC_NPC_BUY_ITEM_ACK";
        }

        public override void Init()
        {
            GSC_NPC_BUY_ITEM_ACK.Init(this);
        }

        public static void Init(GSC_NPC_BUY_ITEM_ACK self)
        {
            // The nested objects are reset through their own Init and are not replaced. They
            // depend on the field initializers having created them.
            self.m_kUserPoint.Init();
            self.m_nTotStageKey = 0;
            self.m_nTotDefenceStageKey = 0;
            self.m_nTotMiniGamePoint = 0;
            self.m_nBuffRemainSec = 0;
            self.m_nAddHeroIndex = 0;
            self.m_kAddItemInfo.Init();
            self.m_nBuffIndex = 0;
            self.m_llAddHeroIdentity = 0;
        }

        public override ProtocolFactory factoryObject()
        {
            return GSC_NPC_BUY_ITEM_ACK.Factory.Instance();
        }

        public void CopyFrom(GSC_NPC_BUY_ITEM_ACK arg)
        {
            // The field keeps pointing at this instance's own UserPointInfo, and only its contents
            // are copied through UserPointInfo.CopyFrom. m_kAddItemInfo below is handled the same
            // way.
            this.m_kUserPoint.CopyFrom((UserPointInfo)arg.m_kUserPoint);
            this.m_nTotStageKey = arg.m_nTotStageKey;
            this.m_nTotDefenceStageKey = arg.m_nTotDefenceStageKey;
            this.m_nTotMiniGamePoint = arg.m_nTotMiniGamePoint;
            this.m_nBuffRemainSec = arg.m_nBuffRemainSec;
            this.m_nAddHeroIndex = arg.m_nAddHeroIndex;
            this.m_kAddItemInfo.CopyFrom((ItemInfo)arg.m_kAddItemInfo);
            this.m_nBuffIndex = arg.m_nBuffIndex;
            this.m_llAddHeroIdentity = arg.m_llAddHeroIdentity;
        }

        public Boolean Compare(GSC_NPC_BUY_ITEM_ACK arg)
        {
            Boolean bResult = true;
            // Nested objects are compared through their own Compare. `&=` does not short-circuit,
            // so every field is checked. A difference only in m_nBuffIndex, such as 5 against 6,
            // still makes the result false.
            bResult &= this.m_kUserPoint.Compare((UserPointInfo)arg.m_kUserPoint);
            bResult &= this.m_nTotStageKey == arg.m_nTotStageKey;
            bResult &= this.m_nTotDefenceStageKey == arg.m_nTotDefenceStageKey;
            bResult &= this.m_nTotMiniGamePoint == arg.m_nTotMiniGamePoint;
            bResult &= this.m_nBuffRemainSec == arg.m_nBuffRemainSec;
            bResult &= this.m_nAddHeroIndex == arg.m_nAddHeroIndex;
            bResult &= this.m_kAddItemInfo.Compare((ItemInfo)arg.m_kAddItemInfo);
            bResult &= this.m_nBuffIndex == arg.m_nBuffIndex;
            bResult &= this.m_llAddHeroIdentity == arg.m_llAddHeroIdentity;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            // The base Protocol part is written before this class's fields.
            Protocol.Write(packet, this);
            GSC_NPC_BUY_ITEM_ACK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            // A class cannot pass `this` by ref, so a local alias goes to Read.
            GSC_NPC_BUY_ITEM_ACK obj = this;
            GSC_NPC_BUY_ITEM_ACK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, GSC_NPC_BUY_ITEM_ACK arg)
        {
            // This sequence is the packet layout: UserPointInfo, three Int16 totals, buff seconds,
            // hero index, ItemInfo, buff index, then the Int64 identity. Read must follow exactly
            // the same sequence, and a new field has to go at the same position in both methods.
            UserPointInfo.Write(packet, (UserPointInfo)arg.m_kUserPoint);
            Protocol.Write(packet, arg.m_nTotStageKey);
            Protocol.Write(packet, arg.m_nTotDefenceStageKey);
            Protocol.Write(packet, arg.m_nTotMiniGamePoint);
            Protocol.Write(packet, arg.m_nBuffRemainSec);
            Protocol.Write(packet, arg.m_nAddHeroIndex);
            ItemInfo.Write(packet, (ItemInfo)arg.m_kAddItemInfo);
            Protocol.Write(packet, arg.m_nBuffIndex);
            Protocol.Write(packet, arg.m_llAddHeroIdentity);
        }

        public static void Read(Packet packet, ref GSC_NPC_BUY_ITEM_ACK arg)
        {
            // The field is passed by ref, so the nested Read is able to reassign m_kUserPoint as
            // well as fill it. The same holds for m_kAddItemInfo.
            UserPointInfo.Read(packet, ref arg.m_kUserPoint);
            Protocol.Read(packet, ref arg.m_nTotStageKey);
            Protocol.Read(packet, ref arg.m_nTotDefenceStageKey);
            Protocol.Read(packet, ref arg.m_nTotMiniGamePoint);
            Protocol.Read(packet, ref arg.m_nBuffRemainSec);
            Protocol.Read(packet, ref arg.m_nAddHeroIndex);
            ItemInfo.Read(packet, ref arg.m_kAddItemInfo);
            Protocol.Read(packet, ref arg.m_nBuffIndex);
            Protocol.Read(packet, ref arg.m_llAddHeroIdentity);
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
                // Id 40 in "ProtocolShop".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolShop", (int)40, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolShop.GSC_NPC_BUY_ITEM_ACK";
            }

            public override Protocol Create()
            {
                return new GSC_NPC_BUY_ITEM_ACK();
            }
        }
    }
}
