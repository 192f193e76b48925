/*
 * Carries a byte m_byLanguageType and a string m_szPID along the same path as the other battle
 * messages. Factory.Init registers the type with ProtocolBroker and must run before CreateInstance
 * or factoryObject. WritePacket writes the base Protocol part, then the byte, then the string.
 * ReadPacket reads them back into the same object in that order.
 */
using System;
using ReaL;

namespace WD_ProtocolBattle
{
    [System.Serializable]
    public class SBC_PVP_SEND_PNS_DEFENDER_NTF : Protocol 
    {
        public byte	m_byLanguageType;
        /// <summary>
        /// Starts as string.Empty rather than null, and Init puts it back to string.Empty, so a new
        /// or reset instance does not hold null.
        /// </summary>
        public String	m_szPID = string.Empty;

        public SBC_PVP_SEND_PNS_DEFENDER_NTF()
        {
        }

        public static SBC_PVP_SEND_PNS_DEFENDER_NTF CreateInstance()
        {
            // Throws NullReferenceException until Factory.Init has run.
            return (SBC_PVP_SEND_PNS_DEFENDER_NTF)SBC_PVP_SEND_PNS_DEFENDER_NTF.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new SBC_PVP_SEND_PNS_DEFENDER_NTF();
        }

        public override string repository_id()
        {
            return "WD_ProtocolBattle.SBC_PVP_SEND_PNS_DEFENDER_NTF";
        }

        public override void Init()
        {
            SBC_PVP_SEND_PNS_DEFENDER_NTF.Init(this);
        }

        public static void Init(SBC_PVP_SEND_PNS_DEFENDER_NTF self)
        {
            self.m_byLanguageType = 0;
            self.m_szPID = string.Empty;
        }

        public override ProtocolFactory factoryObject()
        {
            return SBC_PVP_SEND_PNS_DEFENDER_NTF.Factory.Instance();
        }

        public void CopyFrom(SBC_PVP_SEND_PNS_DEFENDER_NTF arg)
        {
            this.m_byLanguageType = arg.m_byLanguageType;
            // Copies the string reference. Strings are immutable, so a later change to either
            // object replaces its reference rather than altering shared text.
            this.m_szPID = arg.m_szPID;
        }

        public Boolean Compare(SBC_PVP_SEND_PNS_DEFENDER_NTF arg)
        {
            Boolean bResult = true;
            bResult &= this.m_byLanguageType == arg.m_byLanguageType;
            // == on String compares contents, not references, so two separately read but equal ids
            // compare true. A null arg throws NullReferenceException.
            bResult &= this.m_szPID == arg.m_szPID;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            SBC_PVP_SEND_PNS_DEFENDER_NTF.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            // Read takes a ref target and never reassigns it, so both fields are set on this
            // object.
            SBC_PVP_SEND_PNS_DEFENDER_NTF obj = this;
            SBC_PVP_SEND_PNS_DEFENDER_NTF.Read(packet, ref obj);
        }

        public static void Write(Packet packet, SBC_PVP_SEND_PNS_DEFENDER_NTF arg)
        {
            // The byte goes first, then the string. Read must keep this order, or the string would
            // be read starting one field off.
            Protocol.Write(packet, arg.m_byLanguageType);
            Protocol.Write(packet, arg.m_szPID);
        }

        public static void Read(Packet packet, ref SBC_PVP_SEND_PNS_DEFENDER_NTF arg)
        {
            Protocol.Read(packet, ref arg.m_byLanguageType);
            Protocol.Read(packet, ref arg.m_szPID);
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            public static Factory selfInstance = null;

            /// <summary>
            /// Stores the broker's returned factory cast to Factory. A different type makes the
            /// cast throw InvalidCastException.
            /// </summary>
            public static void Init()
            {
                // Id 54 in "ProtocolBattle".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolBattle", (int)54, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolBattle.SBC_PVP_SEND_PNS_DEFENDER_NTF";
            }

            public override Protocol Create()
            {
                return new SBC_PVP_SEND_PNS_DEFENDER_NTF();
            }
        }
    }
}
