/*
 * Wraps a 16-bit error code as a ProtocolCommunity message registered under id 18. The registered
 * factory is held in selfInstance, which CreateInstance and factoryObject use, so Factory.Init has
 * to be called before them. WritePacket writes the base Protocol part and then the code, and the
 * static Read takes back just the code.
 */
using System;
using ReaL;

namespace WD_ProtocolCommunity
{
    [System.Serializable]
    public class CSC_DELETE_FRIEND_NAK : Protocol 
    {
        /// <summary>
        /// Signed Int16 in the range -32768 to 32767; both Init and a new object start it at 0.
        /// </summary>
        public Int16	m_wErrorCode;

        public CSC_DELETE_FRIEND_NAK()
        {
        }

        public static CSC_DELETE_FRIEND_NAK CreateInstance()
        {
            // Casts the factory's getProtocol result; it fails with NullReferenceException until
            // Factory.Init has assigned selfInstance.
            return (CSC_DELETE_FRIEND_NAK)CSC_DELETE_FRIEND_NAK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            // Prints to the console every time; Factory.Create below skips this output.
            Console.Write("ProtocolCreate");
            return new CSC_DELETE_FRIEND_NAK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolCommunity.CSC_DELETE_FRIEND_NAK";
        }

        public override void Init()
        {
            CSC_DELETE_FRIEND_NAK.Init(this);
        }

        public static void Init(CSC_DELETE_FRIEND_NAK self)
        {
            self.m_wErrorCode = 0;
        }

        public override ProtocolFactory factoryObject()
        {
            return CSC_DELETE_FRIEND_NAK.Factory.Instance();
        }

        public void CopyFrom(CSC_DELETE_FRIEND_NAK arg)
        {
            this.m_wErrorCode = arg.m_wErrorCode;
        }

        public Boolean Compare(CSC_DELETE_FRIEND_NAK arg)
        {
            Boolean bResult = true;
            // Equality depends only on the code, so 7 against 7 gives true.
            bResult &= this.m_wErrorCode == arg.m_wErrorCode;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            CSC_DELETE_FRIEND_NAK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            // this is read-only in a class and cannot be passed by ref, hence the local reference.
            CSC_DELETE_FRIEND_NAK obj = this;
            CSC_DELETE_FRIEND_NAK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, CSC_DELETE_FRIEND_NAK arg)
        {
            // The Int16 written here must be read back with the same Int16 overload, as Read does,
            // so both sides stay two bytes wide.
            Protocol.Write(packet, arg.m_wErrorCode);
        }

        public static void Read(Packet packet, ref CSC_DELETE_FRIEND_NAK arg)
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
                // Id 18 in "ProtocolCommunity".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolCommunity", (int)18, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolCommunity.CSC_DELETE_FRIEND_NAK";
            }

            public override Protocol Create()
            {
                return new CSC_DELETE_FRIEND_NAK();
            }
        }
    }
}
