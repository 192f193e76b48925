/*
 * Carries the reply for a successful gem combination: a list of items plus two 32-bit counters,
 * written to and read from a Packet. The nested Factory registers the type with ProtocolBroker
 * under "ProtocolTown" id 127 and keeps the factory it gets back in a static field. CreateInstance
 * and factoryObject both hand out that field, so Factory.Init must run before either is used. On
 * the way out, WritePacket puts the base Protocol part first and then this type's fields. On the
 * way in, ReadPacket reads back only the fields.
 */
using System;
using ReaL;
using WD_Struct;

namespace WD_ProtocolTown
{
    [System.Serializable]
    public class GSC_GEM_COMBINATION_ACK : Protocol 
    {
        /// <summary>
        /// Created along with the object, so Init, CopyFrom and Compare can call into it without a
        /// null check. Read takes the field by ref and so may put a different list instance here.
        /// </summary>
        public ItemInfoList	m_kList = new ItemInfoList();
        public Int32	m_nTotalManaStone;
        public Int32	m_nResultItemIndex;

        public GSC_GEM_COMBINATION_ACK()
        {
        }

        public static GSC_GEM_COMBINATION_ACK CreateInstance()
        {
            // Until Factory.Init has run, Instance returns null and this call throws a
            // NullReferenceException.
            return (GSC_GEM_COMBINATION_ACK)GSC_GEM_COMBINATION_ACK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            // Writes "ProtocolCreate" to the console on every call; Factory.Create builds the same
            // object without that output.
            Console.Write("ProtocolCreate");
            return new GSC_GEM_COMBINATION_ACK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolTown.GSC_GEM_COMBINATION_ACK";
        }

        public override void Init()
        {
            GSC_GEM_COMBINATION_ACK.Init(this);
        }

        public static void Init(GSC_GEM_COMBINATION_ACK self)
        {
            // The list resets itself through its own Init, and both counters go back to 0.
            self.m_kList.Init();
            self.m_nTotalManaStone = 0;
            self.m_nResultItemIndex = 0;
        }

        public override ProtocolFactory factoryObject()
        {
            return GSC_GEM_COMBINATION_ACK.Factory.Instance();
        }

        public void CopyFrom(GSC_GEM_COMBINATION_ACK arg)
        {
            // Copies into this object's own list through CopyFrom, so the field is never pointed
            // at arg's instance.
            this.m_kList.CopyFrom((ItemInfoList)arg.m_kList);
            this.m_nTotalManaStone = arg.m_nTotalManaStone;
            this.m_nResultItemIndex = arg.m_nResultItemIndex;
        }

        public Boolean Compare(GSC_GEM_COMBINATION_ACK arg)
        {
            Boolean bResult = true;
            // &= does not short-circuit, so every field is compared even after a mismatch; the
            // result is true only when all three match.
            bResult &= this.m_kList.Compare((ItemInfoList)arg.m_kList);
            bResult &= this.m_nTotalManaStone == arg.m_nTotalManaStone;
            bResult &= this.m_nResultItemIndex == arg.m_nResultItemIndex;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            GSC_GEM_COMBINATION_ACK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            GSC_GEM_COMBINATION_ACK obj = this;
            // C# does not allow this to be passed by ref inside a class, so a local holding the
            // same reference is passed instead.
            GSC_GEM_COMBINATION_ACK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, GSC_GEM_COMBINATION_ACK arg)
        {
            // This order is the wire order: list, total mana stone, result item index. Read must
            // take them in the same order, or each value lands in the wrong field.
            ItemInfoList.Write(packet, (ItemInfoList)arg.m_kList);
            Protocol.Write(packet, arg.m_nTotalManaStone);
            Protocol.Write(packet, arg.m_nResultItemIndex);
        }

        public static void Read(Packet packet, ref GSC_GEM_COMBINATION_ACK arg)
        {
            // Mirrors Write field for field, so a new field has to go at the same position in both
            // methods.
            ItemInfoList.Read(packet, ref arg.m_kList);
            Protocol.Read(packet, ref arg.m_nTotalManaStone);
            Protocol.Read(packet, ref arg.m_nResultItemIndex);
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            public static Factory selfInstance = null;

            /// <summary>
            /// Registers a new Factory under "ProtocolTown", id 127, and stores the object the
            /// broker returns, cast to Factory. The matching NAK uses 128.
            /// </summary>
            public static void Init()
            {
                // Id 127 in "ProtocolTown".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolTown", (int)127, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                // Must stay equal to the message's own repository_id, since both name the same
                // type.
                return "WD_ProtocolTown.GSC_GEM_COMBINATION_ACK";
            }

            public override Protocol Create()
            {
                return new GSC_GEM_COMBINATION_ACK();
            }
        }
    }
}
