/*
 * Defines a message in the "ProtocolLogin" group that carries a one-byte result. The static Write
 * and Read handle that byte, and WritePacket puts the Protocol.Write(packet, this) part ahead of
 * it. Its nested Factory registers as id 1 of that group and keeps the result in a static field,
 * which CreateInstance and factoryObject read.
 */
using System;
using System.Net.Sockets;

using ReaL;

namespace WD_ProtocolLogin
{
    [System.SerializableAttribute]
    public class TEST_PACKET_REP : Protocol
    {
        /// <summary>
        /// A byte, so it is written and read with the byte overloads and holds values from 0 to
        /// 255.
        /// </summary>
        public byte m_result;

        public TEST_PACKET_REP()
        {
        }

        /// <summary>
        /// Throws a NullReferenceException unless Factory.Init has already stored the instance.
        /// </summary>
        public static TEST_PACKET_REP CreateInstance(){
        	return (TEST_PACKET_REP)TEST_PACKET_REP.Factory.Instance().getProtocol();
		}

        public override Protocol Create() {
            System.Console.Write("ProtocolCreate");
		    return new TEST_PACKET_REP();
        }

        public override string repository_id() {
            return "WD_ProtocolLogin.TEST_PACKET_REP";
        }

        public override void Init()
        {
            Init(this);
        }
        /// <summary>
        /// Resets the result to 0, matching a newly constructed instance.
        /// </summary>
        public static void Init(TEST_PACKET_REP self)
        {
            self.m_result = 0;
		}


        public override ProtocolFactory factoryObject()
        {
		    return Factory.Instance();
		}

        public void CopyFrom(TEST_PACKET_REP arg)
        {
            m_result = arg.m_result;
        }

        /// <summary>
        /// Equal exactly when the two result bytes are equal. A null arg throws.
        /// </summary>
        public bool Compare(TEST_PACKET_REP arg)
        {
            bool bRet = true;
            bRet &= m_result == arg.m_result;
            return bRet;
        }

        public override void WritePacket(Packet packet) {
            Protocol.Write(packet, this);
            Write(packet, this);
        }

        /// <summary>
        /// A local stands in for this, which cannot be passed by ref in a class. Only the result
        /// byte is read.
        /// </summary>
        public override void ReadPacket(Packet packet) {
            TEST_PACKET_REP self = this;
            Read(packet, ref self);
        }

        public static void Write(Packet packet, TEST_PACKET_REP arg)
        {
            Protocol.Write(packet, arg.m_result);
        }

        public static void Read(Packet packet, ref TEST_PACKET_REP arg)
        {
            Protocol.Read(packet, ref arg.m_result);
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;
            public Factory(){ }
            public static Factory selfInstance = null;
            /// <summary>
            /// Neither ProtocolServerChat_Init nor ProtocolServerGuildEvent_Init calls this, so it
            /// has to be called separately before CreateInstance or factoryObject is used.
            /// </summary>
            public static void Init(){
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolLogin", 1, new Factory());
			}
            public static Factory Instance(){
                return selfInstance;
			}

            public override string repository_id(){
                return "WD_ProtocolLogin.TEST_PACKET_REP";
            }

            public override Protocol Create(){
                return new TEST_PACKET_REP();
            }
        }
    }
}
