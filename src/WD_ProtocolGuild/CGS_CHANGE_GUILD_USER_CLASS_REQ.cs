/*
 * Serializable request naming a guild member by nickname and giving a GUILDER_GRADE_TYPE grade,
 * packed into and unpacked from a Packet. Write sends the nick and then the grade narrowed to a
 * char. Read takes the nick, reads a char into a temporary and casts it back to the enum.
 * WritePacket adds the base Protocol part ahead of these fields, ReadPacket reads only the fields,
 * and the nested Factory supplies instances once its Init has registered it.
 */
using System;
using ReaL;

namespace WD_ProtocolGuild
{
    [System.Serializable]
    public class CGS_CHANGE_GUILD_USER_CLASS_REQ : Protocol 
    {
        public String	m_szTargetNick = string.Empty;
        /// <summary>
        /// A new instance holds the enum's zero value; Init sets GGT_NONE explicitly.
        /// </summary>
        public WD_Define.GUILDER_GRADE_TYPE	m_eGuilderGrade;

        public CGS_CHANGE_GUILD_USER_CLASS_REQ()
        {
        }

        public static CGS_CHANGE_GUILD_USER_CLASS_REQ CreateInstance()
        {
            return (CGS_CHANGE_GUILD_USER_CLASS_REQ)CGS_CHANGE_GUILD_USER_CLASS_REQ.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new CGS_CHANGE_GUILD_USER_CLASS_REQ();
        }

        public override string repository_id()
        {
            return "WD_ProtocolGuild.CGS_CHANGE_GUILD_USER_CLASS_REQ";
        }

        public override void Init()
        {
            CGS_CHANGE_GUILD_USER_CLASS_REQ.Init(this);
        }

        public static void Init(CGS_CHANGE_GUILD_USER_CLASS_REQ self)
        {
            self.m_szTargetNick = string.Empty;
            self.m_eGuilderGrade = WD_Define.GUILDER_GRADE_TYPE.GGT_NONE;
        }

        public override ProtocolFactory factoryObject()
        {
            return CGS_CHANGE_GUILD_USER_CLASS_REQ.Factory.Instance();
        }

        public void CopyFrom(CGS_CHANGE_GUILD_USER_CLASS_REQ arg)
        {
            this.m_szTargetNick = arg.m_szTargetNick;
            this.m_eGuilderGrade = arg.m_eGuilderGrade;
        }

        public Boolean Compare(CGS_CHANGE_GUILD_USER_CLASS_REQ arg)
        {
            Boolean bResult = true;
            bResult &= this.m_szTargetNick == arg.m_szTargetNick;
            bResult &= this.m_eGuilderGrade == arg.m_eGuilderGrade;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            CGS_CHANGE_GUILD_USER_CLASS_REQ.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            CGS_CHANGE_GUILD_USER_CLASS_REQ obj = this;
            CGS_CHANGE_GUILD_USER_CLASS_REQ.Read(packet, ref obj);
        }

        public static void Write(Packet packet, CGS_CHANGE_GUILD_USER_CLASS_REQ arg)
        {
            Protocol.Write(packet, arg.m_szTargetNick);
            // The grade goes on the wire as a char, so only enum values that fit in a char survive
            // the round trip, and Read must read a char at this position. For example, a grade
            // stored as 3 is written as char 3 and cast back to 3 on the other side.
            Protocol.Write(packet, (char)arg.m_eGuilderGrade);
        }

        public static void Read(Packet packet, ref CGS_CHANGE_GUILD_USER_CLASS_REQ arg)
        {
            Protocol.Read(packet, ref arg.m_szTargetNick);
            // A temporary is needed because Protocol.Read takes a char by ref, and an enum field
            // cannot be passed where a ref char is expected.
            char tempValue1 = '\0';
            Protocol.Read(packet, ref tempValue1); arg.m_eGuilderGrade = (WD_Define.GUILDER_GRADE_TYPE)tempValue1;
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
                // Id 34 in "ProtocolGuild".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolGuild", (int)34, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolGuild.CGS_CHANGE_GUILD_USER_CLASS_REQ";
            }

            public override Protocol Create()
            {
                return new CGS_CHANGE_GUILD_USER_CLASS_REQ();
            }
        }
    }
}
