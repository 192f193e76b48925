/*
 * Defines the chat broadcast message, which carries the sender's identity number, nickname, level,
 * leader hero index and battle point, plus the message text. Its first five fields use the same
 * types and order as the register request, with m_szMessage in place of the key. The static Write
 * and Read fix the wire order, and WritePacket and ReadPacket call them for an instance. The
 * nested Factory registers as id 4 of the "ProtocolServerChat" group and must be initialised
 * before CreateInstance or factoryObject is used.
 */
using System;
using System.Net.Sockets;

using ReaL;

namespace WD_ProtocolChat
{
    [System.SerializableAttribute]
    public class CTSC_USER_CHATTING_BRC : Protocol
    {
        /// <summary>
        /// Each field's type chooses the Protocol.Write and Protocol.Read overloads, so a type
        /// change alters the wire layout and must be made on both the sending and receiving side.
        /// </summary>
        public int m_nUserIdentity;
        public string m_szUserNick = String.Empty;
        public short m_nUserLevel;
        public int m_nLeaderHeroIndex;
        public int m_nBattlePoint;
        public string m_szMessage = String.Empty;

        public CTSC_USER_CHATTING_BRC()
        {
        }

        /// <summary>
        /// Throws a NullReferenceException if Factory.Init has not run, because Instance then
        /// returns null.
        /// </summary>
        public static CTSC_USER_CHATTING_BRC CreateInstance(){
        	return (CTSC_USER_CHATTING_BRC)CTSC_USER_CHATTING_BRC.Factory.Instance().getProtocol();
		}

        public override Protocol Create() {
            System.Console.Write("ProtocolCreate");
		    return new CTSC_USER_CHATTING_BRC();
        }

        public override string repository_id() {
            return "WD_ProtocolChat.CTSC_USER_CHATTING_BRC";
        }

        public override void Init()
        {
            Init(this);
        }
        /// <summary>
        /// Clears every field to 0 or an empty string, matching a newly constructed instance.
        /// </summary>
        public static void Init(CTSC_USER_CHATTING_BRC self)
        {
            self.m_nUserIdentity = 0;
            self.m_szUserNick = String.Empty;
            self.m_nUserLevel = 0;
            self.m_nLeaderHeroIndex = 0;
            self.m_nBattlePoint = 0;
            self.m_szMessage = String.Empty;
		}


        public override ProtocolFactory factoryObject()
        {
		    return Factory.Instance();
		}

        public void CopyFrom(CTSC_USER_CHATTING_BRC arg)
        {
            m_nUserIdentity = arg.m_nUserIdentity;
            m_szUserNick = arg.m_szUserNick;
            m_nUserLevel = arg.m_nUserLevel;
            m_nLeaderHeroIndex = arg.m_nLeaderHeroIndex;
            m_nBattlePoint = arg.m_nBattlePoint;
            m_szMessage = arg.m_szMessage;
        }

        /// <summary>
        /// Every field is compared without stopping early. For example, two broadcasts that differ
        /// only in battle point, 100 against 120, give false. A null arg throws.
        /// </summary>
        public bool Compare(CTSC_USER_CHATTING_BRC arg)
        {
            bool bRet = true;
            bRet &= m_nUserIdentity == arg.m_nUserIdentity;
            bRet &= m_szUserNick == arg.m_szUserNick;
            bRet &= m_nUserLevel == arg.m_nUserLevel;
            bRet &= m_nLeaderHeroIndex == arg.m_nLeaderHeroIndex;
            bRet &= m_nBattlePoint == arg.m_nBattlePoint;
            bRet &= m_szMessage == arg.m_szMessage;
            return bRet;
        }

        /// <summary>
        /// Writes the Protocol.Write(packet, this) part first, then the six fields.
        /// </summary>
        public override void WritePacket(Packet packet) {
            Protocol.Write(packet, this);
            Write(packet, this);
        }

        /// <summary>
        /// A local stands in for this, which cannot be passed by ref in a class. Only the six
        /// fields are read here.
        /// </summary>
        public override void ReadPacket(Packet packet) {
            CTSC_USER_CHATTING_BRC self = this;
            Read(packet, ref self);
        }

        public static void Write(Packet packet, CTSC_USER_CHATTING_BRC arg)
        {
            Protocol.Write(packet, arg.m_nUserIdentity);
            Protocol.Write(packet, arg.m_szUserNick);
            Protocol.Write(packet, arg.m_nUserLevel);
            Protocol.Write(packet, arg.m_nLeaderHeroIndex);
            Protocol.Write(packet, arg.m_nBattlePoint);
            Protocol.Write(packet, arg.m_szMessage);
        }

        /// <summary>
        /// Must read in exactly the order Write uses, ending with the message text. Reading out of
        /// order makes every later field take the wrong bytes.
        /// </summary>
        public static void Read(Packet packet, ref CTSC_USER_CHATTING_BRC arg)
        {
            Protocol.Read(packet, ref arg.m_nUserIdentity);
            Protocol.Read(packet, ref arg.m_szUserNick);
            Protocol.Read(packet, ref arg.m_nUserLevel);
            Protocol.Read(packet, ref arg.m_nLeaderHeroIndex);
            Protocol.Read(packet, ref arg.m_nBattlePoint);
            Protocol.Read(packet, ref arg.m_szMessage);
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;
            public Factory(){ }
            public static Factory selfInstance = null;
            public static void Init(){
                // The id 4 matches the "//4" call in ProtocolServerChat_Init.Init.
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolServerChat", 4, new Factory());
			}
            public static Factory Instance(){
                return selfInstance;
			}

            public override string repository_id(){
                return "WD_ProtocolChat.CTSC_USER_CHATTING_BRC";
            }

            public override Protocol Create(){
                return new CTSC_USER_CHATTING_BRC();
            }
        }
    }
}
