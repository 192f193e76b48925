/*
 * Wraps a 16-bit error code as a ProtocolCommunity message registered under id 11. CreateInstance
 * and factoryObject both reach the factory through selfInstance, which only Factory.Init assigns.
 * WritePacket writes the base Protocol part ahead of the code, and ReadPacket reads the code
 * alone.
 */
using System;
using ReaL;

namespace WD_ProtocolCommunity
{
    [System.Serializable]
    public class CSC_FRIEND_LIST_NAK : Protocol 
    {
        /// <summary>
        /// Int16, so codes range from -32768 to 32767; Init resets it to 0.
        /// </summary>
        public Int16	m_wErrorCode;

        public CSC_FRIEND_LIST_NAK()
        {
        }

        public static CSC_FRIEND_LIST_NAK CreateInstance()
        {
            // Relies on selfInstance, and throws NullReferenceException before Factory.Init has
            // run.
            return (CSC_FRIEND_LIST_NAK)CSC_FRIEND_LIST_NAK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            // Console output occurs on every call; the nested factory's Create produces none.
            Console.Write("ProtocolCreate");
            return new CSC_FRIEND_LIST_NAK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolCommunity.CSC_FRIEND_LIST_NAK";
        }

        public override void Init()
        {
            CSC_FRIEND_LIST_NAK.Init(this);
        }

        public static void Init(CSC_FRIEND_LIST_NAK self)
        {
            self.m_wErrorCode = 0;
        }

        public override ProtocolFactory factoryObject()
        {
            return CSC_FRIEND_LIST_NAK.Factory.Instance();
        }

        public void CopyFrom(CSC_FRIEND_LIST_NAK arg)
        {
            this.m_wErrorCode = arg.m_wErrorCode;
        }

        public Boolean Compare(CSC_FRIEND_LIST_NAK arg)
        {
            Boolean bResult = true;
            // With one field, the result is simply whether the two codes are equal.
            bResult &= this.m_wErrorCode == arg.m_wErrorCode;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            CSC_FRIEND_LIST_NAK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            // Passed by ref through a local because this itself cannot be a ref argument in a
            // class.
            CSC_FRIEND_LIST_NAK obj = this;
            CSC_FRIEND_LIST_NAK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, CSC_FRIEND_LIST_NAK arg)
        {
            // Write and Read each handle this one Int16, so the layout is the same in both
            // directions.
            Protocol.Write(packet, arg.m_wErrorCode);
        }

        public static void Read(Packet packet, ref CSC_FRIEND_LIST_NAK arg)
        {
            Protocol.Read(packet, ref arg.m_wErrorCode);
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
                // Id 11 in "ProtocolCommunity".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolCommunity", (int)11, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolCommunity.CSC_FRIEND_LIST_NAK";
            }

            public override Protocol Create()
            {
                return new CSC_FRIEND_LIST_NAK();
            }
        }
    }
}
