/*
 * Defines the "ProtocolAuth" message with four fields: an account type, a PID string, a game token
 * string and a simple-login byte. WritePacket sends the base Protocol part and then the four
 * fields in declaration order. ReadPacket reads them back in that same order, so Write and Read
 * must change together. Init, CopyFrom and Compare each handle all four fields. CreateInstance and
 * factoryObject need Factory.Init to have registered the factory first.
 */
using System;
using ReaL;

namespace WD_ProtocolAuth
{
    [System.Serializable]
    public class CGS_USER_LOGIN_REQ : Protocol 
    {
        /// <summary>
        /// Has no initializer, so a new object starts with the enum's zero value until Init sets
        /// AT_STANDALONE.
        /// </summary>
        public WD_Define.ACCOUNT_TYPE	eAccountType;
        public String	m_szPID = string.Empty;
        public String	m_szGameToken = string.Empty;
        public byte	m_IsSimpleLogin;

        public CGS_USER_LOGIN_REQ()
        {
        }

        public static CGS_USER_LOGIN_REQ CreateInstance()
        {
            // Throws NullReferenceException unless Factory.Init has assigned selfInstance.
            return (CGS_USER_LOGIN_REQ)CGS_USER_LOGIN_REQ.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new CGS_USER_LOGIN_REQ();
        }

        public override string repository_id()
        {
            return "WD_ProtocolAuth.CGS_USER_LOGIN_REQ";
        }

        public override void Init()
        {
            CGS_USER_LOGIN_REQ.Init(this);
        }

        public static void Init(CGS_USER_LOGIN_REQ self)
        {
            // The defaults are AT_STANDALONE, two empty strings and 0 for the simple-login byte.
            self.eAccountType = WD_Define.ACCOUNT_TYPE.AT_STANDALONE;
            self.m_szPID = string.Empty;
            self.m_szGameToken = string.Empty;
            self.m_IsSimpleLogin = 0;
        }

        public override ProtocolFactory factoryObject()
        {
            return CGS_USER_LOGIN_REQ.Factory.Instance();
        }

        public void CopyFrom(CGS_USER_LOGIN_REQ arg)
        {
            this.eAccountType = arg.eAccountType;
            this.m_szPID = arg.m_szPID;
            this.m_szGameToken = arg.m_szGameToken;
            this.m_IsSimpleLogin = arg.m_IsSimpleLogin;
        }

        public Boolean Compare(CGS_USER_LOGIN_REQ arg)
        {
            Boolean bResult = true;
            // The result is true only when all four fields match; the strings are compared by
            // value, and a null arg throws.
            bResult &= this.eAccountType == arg.eAccountType;
            bResult &= this.m_szPID == arg.m_szPID;
            bResult &= this.m_szGameToken == arg.m_szGameToken;
            bResult &= this.m_IsSimpleLogin == arg.m_IsSimpleLogin;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            CGS_USER_LOGIN_REQ.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            CGS_USER_LOGIN_REQ obj = this;
            CGS_USER_LOGIN_REQ.Read(packet, ref obj);
        }

        public static void Write(Packet packet, CGS_USER_LOGIN_REQ arg)
        {
            Protocol.Write(packet, (char)arg.eAccountType);
            Protocol.Write(packet, arg.m_szPID);
            Protocol.Write(packet, arg.m_szGameToken);
            // Written last; Read must also take it last.
            Protocol.Write(packet, arg.m_IsSimpleLogin);
        }

        public static void Read(Packet packet, ref CGS_USER_LOGIN_REQ arg)
        {
            // The char is read into a temporary and then cast, because a ref cannot point directly
            // at an enum field of another type.
            char tempValue1 = '\0';
            Protocol.Read(packet, ref tempValue1); arg.eAccountType = (WD_Define.ACCOUNT_TYPE)tempValue1;
            Protocol.Read(packet, ref arg.m_szPID);
            Protocol.Read(packet, ref arg.m_szGameToken);
            Protocol.Read(packet, ref arg.m_IsSimpleLogin);
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            public static Factory selfInstance = null;

            /// <summary>
            /// Stores the broker's return value, cast to Factory, as the single instance that
            /// Instance() returns.
            /// </summary>
            public static void Init()
            {
                // Id 2 in "ProtocolAuth".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolAuth", (int)2, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolAuth.CGS_USER_LOGIN_REQ";
            }

            public override Protocol Create()
            {
                return new CGS_USER_LOGIN_REQ();
            }
        }
    }
}
