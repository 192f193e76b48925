/*
 * Defines the chat register acknowledgement, which has no fields of its own. Its static Write and
 * Read add and consume nothing, so WritePacket writes only what Protocol.Write(packet, this)
 * emits. The nested Factory registers as id 1 of the "ProtocolServerChat" group, and Factory.Init
 * must run before CreateInstance or factoryObject.
 */
using System;
using System.Net.Sockets;

using ReaL;

namespace WD_ProtocolChat
{
    [System.SerializableAttribute]
    public class CTSC_USER_REGISTER_ACK : Protocol
    {


        public CTSC_USER_REGISTER_ACK()
        {
        }

        /// <summary>
        /// Throws a NullReferenceException if Factory.Init has not stored the instance.
        /// </summary>
        public static CTSC_USER_REGISTER_ACK CreateInstance(){
        	return (CTSC_USER_REGISTER_ACK)CTSC_USER_REGISTER_ACK.Factory.Instance().getProtocol();
		}

        public override Protocol Create() {
            System.Console.Write("ProtocolCreate");
		    return new CTSC_USER_REGISTER_ACK();
        }

        public override string repository_id() {
            return "WD_ProtocolChat.CTSC_USER_REGISTER_ACK";
        }

        public override void Init()
        {
            Init(this);
        }
        /// <summary>
        /// There are no fields to reset, so this does nothing.
        /// </summary>
        public static void Init(CTSC_USER_REGISTER_ACK self)
        {
		}


        public override ProtocolFactory factoryObject()
        {
		    return Factory.Instance();
		}

        public void CopyFrom(CTSC_USER_REGISTER_ACK arg)
        {
        }

        /// <summary>
        /// With no fields to compare, any two instances compare as equal.
        /// </summary>
        public bool Compare(CTSC_USER_REGISTER_ACK arg)
        {
            bool bRet = true;
            return bRet;
        }

        /// <summary>
        /// Only the Protocol.Write(packet, this) part reaches the packet, because the static Write
        /// below adds nothing.
        /// </summary>
        public override void WritePacket(Packet packet) {
            Protocol.Write(packet, this);
            Write(packet, this);
        }

        /// <summary>
        /// Reads nothing, since Read has no fields to consume.
        /// </summary>
        public override void ReadPacket(Packet packet) {
            CTSC_USER_REGISTER_ACK self = this;
            Read(packet, ref self);
        }

        public static void Write(Packet packet, CTSC_USER_REGISTER_ACK arg)
        {
        }

        public static void Read(Packet packet, ref CTSC_USER_REGISTER_ACK arg)
        {
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;
            public Factory(){ }
            public static Factory selfInstance = null;
            public static void Init(){
                // The id 1 matches the "//1" call in ProtocolServerChat_Init.Init.
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolServerChat", 1, new Factory());
			}
            public static Factory Instance(){
                return selfInstance;
			}

            public override string repository_id(){
                return "WD_ProtocolChat.CTSC_USER_REGISTER_ACK";
            }

            public override Protocol Create(){
                return new CTSC_USER_REGISTER_ACK();
            }
        }
    }
}
