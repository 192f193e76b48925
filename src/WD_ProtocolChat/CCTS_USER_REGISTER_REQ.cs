/*
 * Defines the chat register request, which carries a user identity number, nickname, level, leader
 * hero index, battle point value and a key string. The static Write and Read serialise these six
 * fields in one fixed order, and WritePacket and ReadPacket call them for an instance. The nested
 * Factory registers as id 0 of the "ProtocolServerChat" group. Its stored instance backs
 * CreateInstance and factoryObject, so Factory.Init must run before either is used.
 */
using System;
using System.Net.Sockets;

using ReaL;

namespace WD_ProtocolChat
{
    [System.SerializableAttribute]
    public class CCTS_USER_REGISTER_REQ : Protocol
    {
        /// <summary>
        /// The field types choose which Protocol.Write and Protocol.Read overloads run, so changing
        /// a type, for example widening m_nUserLevel from short to int, changes the wire layout on
        /// both sides.
        /// </summary>
        public int m_nUserIdentity;
        public string m_szUserNick = String.Empty;
        public short m_nUserLevel;
        public int m_nLeaderHeroIndex;
        public int m_nBattlePoint;
        public string m_szKey = String.Empty;

        public CCTS_USER_REGISTER_REQ()
        {
        }

        /// <summary>
        /// Throws a NullReferenceException if Factory.Init has not yet stored the factory instance.
        /// </summary>
        public static CCTS_USER_REGISTER_REQ CreateInstance(){
        	return (CCTS_USER_REGISTER_REQ)CCTS_USER_REGISTER_REQ.Factory.Instance().getProtocol();
		}

        public override Protocol Create() {
            System.Console.Write("ProtocolCreate");
		    return new CCTS_USER_REGISTER_REQ();
        }

        public override string repository_id() {
            return "WD_ProtocolChat.CCTS_USER_REGISTER_REQ";
        }

        public override void Init()
        {
            Init(this);
        }
        /// <summary>
        /// Resets every field to 0 or an empty string, the same values a newly constructed instance
        /// starts with.
        /// </summary>
        public static void Init(CCTS_USER_REGISTER_REQ self)
        {
            self.m_nUserIdentity = 0;
            self.m_szUserNick = String.Empty;
            self.m_nUserLevel = 0;
            self.m_nLeaderHeroIndex = 0;
            self.m_nBattlePoint = 0;
            self.m_szKey = String.Empty;
		}


        public override ProtocolFactory factoryObject()
        {
		    return Factory.Instance();
		}

        public void CopyFrom(CCTS_USER_REGISTER_REQ arg)
        {
            m_nUserIdentity = arg.m_nUserIdentity;
            m_szUserNick = arg.m_szUserNick;
            m_nUserLevel = arg.m_nUserLevel;
            m_nLeaderHeroIndex = arg.m_nLeaderHeroIndex;
            m_nBattlePoint = arg.m_nBattlePoint;
            m_szKey = arg.m_szKey;
        }

        /// <summary>
        /// The &amp;= chain tests every field without stopping early. For example, if only the
        /// levels differ (5 and 6), bRet becomes false at that step and stays false. A null arg
        /// throws.
        /// </summary>
        public bool Compare(CCTS_USER_REGISTER_REQ arg)
        {
            bool bRet = true;
            bRet &= m_nUserIdentity == arg.m_nUserIdentity;
            bRet &= m_szUserNick == arg.m_szUserNick;
            bRet &= m_nUserLevel == arg.m_nUserLevel;
            bRet &= m_nLeaderHeroIndex == arg.m_nLeaderHeroIndex;
            bRet &= m_nBattlePoint == arg.m_nBattlePoint;
            bRet &= m_szKey == arg.m_szKey;
            return bRet;
        }

        /// <summary>
        /// The Protocol.Write(packet, this) part goes first, then the six fields in the order set
        /// by the static Write.
        /// </summary>
        public override void WritePacket(Packet packet) {
            Protocol.Write(packet, this);
            Write(packet, this);
        }

        /// <summary>
        /// Uses a local because this cannot be passed by ref in a class. Only the six fields are
        /// read, not the part that Protocol.Write(packet, this) adds when the message is written.
        /// </summary>
        public override void ReadPacket(Packet packet) {
            CCTS_USER_REGISTER_REQ self = this;
            Read(packet, ref self);
        }

        public static void Write(Packet packet, CCTS_USER_REGISTER_REQ arg)
        {
            Protocol.Write(packet, arg.m_nUserIdentity);
            Protocol.Write(packet, arg.m_szUserNick);
            Protocol.Write(packet, arg.m_nUserLevel);
            Protocol.Write(packet, arg.m_nLeaderHeroIndex);
            Protocol.Write(packet, arg.m_nBattlePoint);
            Protocol.Write(packet, arg.m_szKey);
        }

        /// <summary>
        /// The read order must match Write exactly: identity, nickname, level, leader hero index,
        /// battle point, key. Any mismatch makes every later field read the wrong bytes.
        /// </summary>
        public static void Read(Packet packet, ref CCTS_USER_REGISTER_REQ arg)
        {
            Protocol.Read(packet, ref arg.m_nUserIdentity);
            Protocol.Read(packet, ref arg.m_szUserNick);
            Protocol.Read(packet, ref arg.m_nUserLevel);
            Protocol.Read(packet, ref arg.m_nLeaderHeroIndex);
            Protocol.Read(packet, ref arg.m_nBattlePoint);
            Protocol.Read(packet, ref arg.m_szKey);
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;
            public Factory(){ }
            public static Factory selfInstance = null;
            /// <summary>
            /// The id 0 matches the "//0" call in ProtocolServerChat_Init.Init, which is where this
            /// runs.
            /// </summary>
            public static void Init(){
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolServerChat", 0, new Factory());
			}
            public static Factory Instance(){
                return selfInstance;
			}

            public override string repository_id(){
                return "WD_ProtocolChat.CCTS_USER_REGISTER_REQ";
            }

            public override Protocol Create(){
                return new CCTS_USER_REGISTER_REQ();
            }
        }
    }
}
