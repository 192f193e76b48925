/*
 * Defines a "ProtocolAuth" message with three fields: a PID string, an account type and an Int16
 * language value. WritePacket emits the base Protocol part and then the fields in declaration
 * order: PID, account type as a char, then language. The static Read mirrors that order, which
 * differs from the login message, where the account type comes first. Init, CopyFrom and Compare
 * each cover all three fields. Factory.Init must run before CreateInstance or factoryObject are
 * used.
 */
using System;
using ReaL;

namespace WD_ProtocolAuth
{
    [System.Serializable]
    public class CGS_USER_REGISTER_REQ : Protocol 
    {
        public String	m_szPID = string.Empty;
        /// <summary>
        /// Without an initializer this starts at the enum's zero value; only Init sets
        /// AT_STANDALONE.
        /// </summary>
        public WD_Define.ACCOUNT_TYPE	eAccountType;
        public Int16	m_nLanguageType;

        public CGS_USER_REGISTER_REQ()
        {
        }

        public static CGS_USER_REGISTER_REQ CreateInstance()
        {
            // Depends on selfInstance; before Factory.Init runs, this throws
            // NullReferenceException.
            return (CGS_USER_REGISTER_REQ)CGS_USER_REGISTER_REQ.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new CGS_USER_REGISTER_REQ();
        }

        public override string repository_id()
        {
            return "WD_ProtocolAuth.CGS_USER_REGISTER_REQ";
        }

        public override void Init()
        {
            CGS_USER_REGISTER_REQ.Init(this);
        }

        public static void Init(CGS_USER_REGISTER_REQ self)
        {
            self.m_szPID = string.Empty;
            // After Init the object holds an empty PID, AT_STANDALONE and language 0.
            self.eAccountType = WD_Define.ACCOUNT_TYPE.AT_STANDALONE;
            self.m_nLanguageType = 0;
        }

        public override ProtocolFactory factoryObject()
        {
            return CGS_USER_REGISTER_REQ.Factory.Instance();
        }

        public void CopyFrom(CGS_USER_REGISTER_REQ arg)
        {
            this.m_szPID = arg.m_szPID;
            this.eAccountType = arg.eAccountType;
            this.m_nLanguageType = arg.m_nLanguageType;
        }

        public Boolean Compare(CGS_USER_REGISTER_REQ arg)
        {
            Boolean bResult = true;
            bResult &= this.m_szPID == arg.m_szPID;
            bResult &= this.eAccountType == arg.eAccountType;
            // All three fields must match for the result to be true; a null arg throws.
            bResult &= this.m_nLanguageType == arg.m_nLanguageType;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            CGS_USER_REGISTER_REQ.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            CGS_USER_REGISTER_REQ obj = this;
            CGS_USER_REGISTER_REQ.Read(packet, ref obj);
        }

        public static void Write(Packet packet, CGS_USER_REGISTER_REQ arg)
        {
            Protocol.Write(packet, arg.m_szPID);
            // The account type is sent as a char, and Read converts it back with a cast; a value
            // that does not fit in a char would not survive the round trip.
            Protocol.Write(packet, (char)arg.eAccountType);
            // Written after the account type, so Read must take the Int16 last.
            Protocol.Write(packet, arg.m_nLanguageType);
        }

        public static void Read(Packet packet, ref CGS_USER_REGISTER_REQ arg)
        {
            Protocol.Read(packet, ref arg.m_szPID);
            // A char temporary is needed because the stored field is an enum, not a char; the cast
            // follows the Read.
            char tempValue1 = '\0';
            Protocol.Read(packet, ref tempValue1); arg.eAccountType = (WD_Define.ACCOUNT_TYPE)tempValue1;
            Protocol.Read(packet, ref arg.m_nLanguageType);
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            public static Factory selfInstance = null;

            /// <summary>
            /// Overwrites selfInstance with the broker's return value for this id.
            /// </summary>
            public static void Init()
            {
                // Id 6 in "ProtocolAuth".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolAuth", (int)6, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolAuth.CGS_USER_REGISTER_REQ";
            }

            public override Protocol Create()
            {
                return new CGS_USER_REGISTER_REQ();
            }
        }
    }
}
