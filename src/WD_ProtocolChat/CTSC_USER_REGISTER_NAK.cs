/*
 * Defines the chat register rejection, which carries one 16-bit error code. The static Write and
 * Read handle that single field, and WritePacket puts the Protocol.Write(packet, this) part ahead
 * of it. The nested Factory registers as id 2 of the "ProtocolServerChat" group, and Factory.Init
 * must run before CreateInstance or factoryObject.
 */
using System;
using System.Net.Sockets;

using ReaL;

namespace WD_ProtocolChat
{
    [System.SerializableAttribute]
    public class CTSC_USER_REGISTER_NAK : Protocol
    {
        /// <summary>
        /// Declared as short, so it is written and read with the short overloads of Protocol.Write
        /// and Protocol.Read. Widening it would change the wire layout on both sides.
        /// </summary>
        public short m_wErrorCode;

        public CTSC_USER_REGISTER_NAK()
        {
        }

        /// <summary>
        /// Throws a NullReferenceException if Factory.Init has not run, because Instance then
        /// returns null.
        /// </summary>
        public static CTSC_USER_REGISTER_NAK CreateInstance(){
        	return (CTSC_USER_REGISTER_NAK)CTSC_USER_REGISTER_NAK.Factory.Instance().getProtocol();
		}

        public override Protocol Create() {
            System.Console.Write("ProtocolCreate");
		    return new CTSC_USER_REGISTER_NAK();
        }

        public override string repository_id() {
            return "WD_ProtocolChat.CTSC_USER_REGISTER_NAK";
        }

        public override void Init()
        {
            Init(this);
        }
        /// <summary>
        /// Resets the error code to 0, the same value a new instance starts with.
        /// </summary>
        public static void Init(CTSC_USER_REGISTER_NAK self)
        {
            self.m_wErrorCode = 0;
		}


        public override ProtocolFactory factoryObject()
        {
		    return Factory.Instance();
		}

        public void CopyFrom(CTSC_USER_REGISTER_NAK arg)
        {
            m_wErrorCode = arg.m_wErrorCode;
        }

        /// <summary>
        /// Two rejections compare equal exactly when their error codes are equal. A null arg
        /// throws.
        /// </summary>
        public bool Compare(CTSC_USER_REGISTER_NAK arg)
        {
            bool bRet = true;
            bRet &= m_wErrorCode == arg.m_wErrorCode;
            return bRet;
        }

        public override void WritePacket(Packet packet) {
            Protocol.Write(packet, this);
            Write(packet, this);
        }

        /// <summary>
        /// Uses a local because this cannot be passed by ref in a class, and reads only the error
        /// code.
        /// </summary>
        public override void ReadPacket(Packet packet) {
            CTSC_USER_REGISTER_NAK self = this;
            Read(packet, ref self);
        }

        public static void Write(Packet packet, CTSC_USER_REGISTER_NAK arg)
        {
            Protocol.Write(packet, arg.m_wErrorCode);
        }

        public static void Read(Packet packet, ref CTSC_USER_REGISTER_NAK arg)
        {
            Protocol.Read(packet, ref arg.m_wErrorCode);
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;
            public Factory(){ }
            public static Factory selfInstance = null;
            public static void Init(){
                // The id 2 matches the "//2" call in ProtocolServerChat_Init.Init.
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolServerChat", 2, new Factory());
			}
            public static Factory Instance(){
                return selfInstance;
			}

            public override string repository_id(){
                return "WD_ProtocolChat.CTSC_USER_REGISTER_NAK";
            }

            public override Protocol Create(){
                return new CTSC_USER_REGISTER_NAK();
            }
        }
    }
}
