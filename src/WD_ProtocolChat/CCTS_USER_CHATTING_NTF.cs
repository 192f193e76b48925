/*
 * Defines a chat message carrying a nickname and the message text. The static Write and Read lay
 * out the two strings in a fixed order, and WritePacket and ReadPacket wrap them for a single
 * instance. The nested Factory registers with the broker as id 3 of the "ProtocolServerChat" group
 * and keeps the result in a static field, which CreateInstance and factoryObject read, so
 * Factory.Init must run first.
 */
using System;
using System.Net.Sockets;

using ReaL;

namespace WD_ProtocolChat
{
    [System.SerializableAttribute]
    public class CCTS_USER_CHATTING_NTF : Protocol
    {
        public string m_szUserNick = String.Empty;
        public string m_szMessage = String.Empty;

        public CCTS_USER_CHATTING_NTF()
        {
        }

        /// <summary>
        /// Throws a NullReferenceException if Factory.Init has not run, since Instance then returns
        /// null.
        /// </summary>
        public static CCTS_USER_CHATTING_NTF CreateInstance(){
        	return (CCTS_USER_CHATTING_NTF)CCTS_USER_CHATTING_NTF.Factory.Instance().getProtocol();
		}

        /// <summary>
        /// Unlike Factory.Create, this also prints a marker to the console before it returns a new,
        /// empty instance.
        /// </summary>
        public override Protocol Create() {
            System.Console.Write("ProtocolCreate");
		    return new CCTS_USER_CHATTING_NTF();
        }

        public override string repository_id() {
            return "WD_ProtocolChat.CCTS_USER_CHATTING_NTF";
        }

        public override void Init()
        {
            Init(this);
        }
        public static void Init(CCTS_USER_CHATTING_NTF self)
        {
            self.m_szUserNick = String.Empty;
            self.m_szMessage = String.Empty;
		}


        public override ProtocolFactory factoryObject()
        {
		    return Factory.Instance();
		}

        public void CopyFrom(CCTS_USER_CHATTING_NTF arg)
        {
            m_szUserNick = arg.m_szUserNick;
            m_szMessage = arg.m_szMessage;
        }

        public bool Compare(CCTS_USER_CHATTING_NTF arg)
        {
            bool bRet = true;
            bRet &= m_szUserNick == arg.m_szUserNick;
            bRet &= m_szMessage == arg.m_szMessage;
            return bRet;
        }

        /// <summary>
        /// The Protocol.Write(packet, this) part is written first, then the fields, nickname before
        /// message.
        /// </summary>
        public override void WritePacket(Packet packet) {
            Protocol.Write(packet, this);
            Write(packet, this);
        }

        /// <summary>
        /// A local is needed because this cannot be passed by ref inside a class. Only the two
        /// strings are read here, not the part that Protocol.Write(packet, this) adds in
        /// WritePacket.
        /// </summary>
        public override void ReadPacket(Packet packet) {
            CCTS_USER_CHATTING_NTF self = this;
            Read(packet, ref self);
        }

        public static void Write(Packet packet, CCTS_USER_CHATTING_NTF arg)
        {
            Protocol.Write(packet, arg.m_szUserNick);
            Protocol.Write(packet, arg.m_szMessage);
        }

        /// <summary>
        /// Must read in the same order as Write: the nickname first, then the message.
        /// </summary>
        public static void Read(Packet packet, ref CCTS_USER_CHATTING_NTF arg)
        {
            Protocol.Read(packet, ref arg.m_szUserNick);
            Protocol.Read(packet, ref arg.m_szMessage);
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;
            public Factory(){ }
            public static Factory selfInstance = null;
            public static void Init(){
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolServerChat", 3, new Factory());
			}
            public static Factory Instance(){
                return selfInstance;
			}

            public override string repository_id(){
                return "WD_ProtocolChat.CCTS_USER_CHATTING_NTF";
            }

            public override Protocol Create(){
                return new CCTS_USER_CHATTING_NTF();
            }
        }
    }
}
