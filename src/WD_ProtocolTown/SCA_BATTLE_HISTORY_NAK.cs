/*
 * Carries one Int16 error code as a "ProtocolTown" message. WritePacket writes the base Protocol
 * part and then the code. ReadPacket reads only the code into this instance, so the caller has to
 * consume the base part first. Init zeroes the code, and CopyFrom and Compare deal with that
 * single value.
 */
using System;
using ReaL;

namespace WD_ProtocolTown
{
    [System.Serializable]
    public class SCA_BATTLE_HISTORY_NAK : Protocol 
    {
        /// <summary>
        /// Range -32768 to 32767, set to 0 by Init.
        /// </summary>
        public Int16	m_wErrorCode;

        public SCA_BATTLE_HISTORY_NAK()
        {
        }

        public static SCA_BATTLE_HISTORY_NAK CreateInstance()
        {
            // Throws NullReferenceException until Factory.Init has registered the factory.
            return (SCA_BATTLE_HISTORY_NAK)SCA_BATTLE_HISTORY_NAK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            // Prints "ProtocolCreate" to the console each time, unlike Factory.Create.
            Console.Write("ProtocolCreate");
            return new SCA_BATTLE_HISTORY_NAK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolTown.SCA_BATTLE_HISTORY_NAK";
        }

        public override void Init()
        {
            SCA_BATTLE_HISTORY_NAK.Init(this);
        }

        public static void Init(SCA_BATTLE_HISTORY_NAK self)
        {
            self.m_wErrorCode = 0;
        }

        public override ProtocolFactory factoryObject()
        {
            return SCA_BATTLE_HISTORY_NAK.Factory.Instance();
        }

        public void CopyFrom(SCA_BATTLE_HISTORY_NAK arg)
        {
            this.m_wErrorCode = arg.m_wErrorCode;
        }

        public Boolean Compare(SCA_BATTLE_HISTORY_NAK arg)
        {
            Boolean bResult = true;
            // The two messages are equal exactly when their error codes are the same.
            bResult &= this.m_wErrorCode == arg.m_wErrorCode;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            // Base Protocol part first, then the error code.
            Protocol.Write(packet, this);
            SCA_BATTLE_HISTORY_NAK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            // A local replaces this, which cannot be passed by ref inside a class.
            SCA_BATTLE_HISTORY_NAK obj = this;
            SCA_BATTLE_HISTORY_NAK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, SCA_BATTLE_HISTORY_NAK arg)
        {
            // Read takes back one Int16 here, so both sides must keep the same type.
            Protocol.Write(packet, arg.m_wErrorCode);
        }

        public static void Read(Packet packet, ref SCA_BATTLE_HISTORY_NAK arg)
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

            /// <summary>
            /// Must run before CreateInstance; it keeps the factory the broker returns.
            /// </summary>
            public static void Init()
            {
                // Id 100 in "ProtocolTown".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolTown", (int)100, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolTown.SCA_BATTLE_HISTORY_NAK";
            }

            public override Protocol Create()
            {
                return new SCA_BATTLE_HISTORY_NAK();
            }
        }
    }
}
