/*
 * Carries one TimeEventList as a message in the "ProtocolTown" set. WritePacket puts the common
 * Protocol part first and then the list, and ReadPacket fills the list back into this instance.
 * CopyFrom, Compare and Init each act only on that one field. The nested Factory has to be
 * registered through its Init before CreateInstance or factoryObject returns anything but null.
 */
using System;
using ReaL;
using WD_Struct;

namespace WD_ProtocolTown
{
    [System.Serializable]
    public class GSC_TIME_EVNET_LIST_NTF : Protocol 
    {
        /// <summary>
        /// Built together with the message, so Init and CopyFrom can call into this instance
        /// directly instead of creating a new list.
        /// </summary>
        public TimeEventList	kList = new TimeEventList();

        public GSC_TIME_EVNET_LIST_NTF()
        {
        }

        public static GSC_TIME_EVNET_LIST_NTF CreateInstance()
        {
            // Throws NullReferenceException until Factory.Init has stored selfInstance. After
            // that, it casts whatever the factory's getProtocol returns to this type.
            return (GSC_TIME_EVNET_LIST_NTF)GSC_TIME_EVNET_LIST_NTF.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            // Unlike Factory.Create, this path writes "ProtocolCreate" to the console on every
            // call. It then returns a fresh message whose fields have not been through Init.
            Console.Write("ProtocolCreate");
            return new GSC_TIME_EVNET_LIST_NTF();
        }

        public override string repository_id()
        {
            return "WD_ProtocolTown.GSC_TIME_EVNET_LIST_NTF";
        }

        public override void Init()
        {
            GSC_TIME_EVNET_LIST_NTF.Init(this);
        }

        public static void Init(GSC_TIME_EVNET_LIST_NTF self)
        {
            self.kList.Init();
        }

        public override ProtocolFactory factoryObject()
        {
            return GSC_TIME_EVNET_LIST_NTF.Factory.Instance();
        }

        public void CopyFrom(GSC_TIME_EVNET_LIST_NTF arg)
        {
            // Copies into the list this message already owns rather than taking arg's reference,
            // so the two messages keep separate list objects.
            this.kList.CopyFrom((TimeEventList)arg.kList);
        }

        public Boolean Compare(GSC_TIME_EVNET_LIST_NTF arg)
        {
            Boolean bResult = true;
            bResult &= this.kList.Compare((TimeEventList)arg.kList);
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            // The base Protocol part goes out ahead of the list, so a reader has to consume that
            // part before ReadPacket reads the list.
            Protocol.Write(packet, this);
            GSC_TIME_EVNET_LIST_NTF.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            // In a class, this cannot be passed by ref, so a local copy of the reference is handed
            // to Read, which fills this object's list.
            GSC_TIME_EVNET_LIST_NTF obj = this;
            GSC_TIME_EVNET_LIST_NTF.Read(packet, ref obj);
        }

        public static void Write(Packet packet, GSC_TIME_EVNET_LIST_NTF arg)
        {
            TimeEventList.Write(packet, (TimeEventList)arg.kList);
        }

        public static void Read(Packet packet, ref GSC_TIME_EVNET_LIST_NTF arg)
        {
            TimeEventList.Read(packet, ref arg.kList);
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            public static Factory selfInstance = null;

            /// <summary>
            /// Registers a new Factory with the broker under "ProtocolTown" and keeps the object
            /// the broker returns; Instance yields null until this has run.
            /// </summary>
            public static void Init()
            {
                // Id 154 in "ProtocolTown".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolTown", (int)154, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolTown.GSC_TIME_EVNET_LIST_NTF";
            }

            public override Protocol Create()
            {
                return new GSC_TIME_EVNET_LIST_NTF();
            }
        }
    }
}
