/*
 * Carries one 16-bit tick value in a battle-group message. Factory.Init registers a factory,
 * CreateInstance and factoryObject fetch it, Init zeroes the field, and WritePacket and ReadPacket
 * move the field through a Packet. Factory.Init must run before CreateInstance or factoryObject,
 * because Instance returns the static selfInstance, which stays null until Init assigns it.
 * WritePacket calls the base Protocol.Write before writing the field, but ReadPacket reads only
 * the field, so the packet must already be positioned at the field when ReadPacket starts.
 */
using System;
using ReaL;

namespace WD_ProtocolBattle
{
    [System.Serializable]
    public class CBS_BATTLE_LOAD_COMPLETE_REQ : Protocol 
    {
        /// <summary>
        /// An Int16, so the value is limited to -32768..32767. Init resets it to 0.
        /// </summary>
        public Int16	m_nTickTime;

        public CBS_BATTLE_LOAD_COMPLETE_REQ()
        {
        }

        public static CBS_BATTLE_LOAD_COMPLETE_REQ CreateInstance()
        {
            // Throws NullReferenceException if Factory.Init has not run, because Instance then
            // returns null.
            return (CBS_BATTLE_LOAD_COMPLETE_REQ)CBS_BATTLE_LOAD_COMPLETE_REQ.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            // Unlike Factory.Create, this path writes "ProtocolCreate" to the console on every
            // call.
            Console.Write("ProtocolCreate");
            return new CBS_BATTLE_LOAD_COMPLETE_REQ();
        }

        public override string repository_id()
        {
            return "WD_ProtocolBattle.CBS_BATTLE_LOAD_COMPLETE_REQ";
        }

        public override void Init()
        {
            CBS_BATTLE_LOAD_COMPLETE_REQ.Init(this);
        }

        public static void Init(CBS_BATTLE_LOAD_COMPLETE_REQ self)
        {
            self.m_nTickTime = 0;
        }

        public override ProtocolFactory factoryObject()
        {
            return CBS_BATTLE_LOAD_COMPLETE_REQ.Factory.Instance();
        }

        public void CopyFrom(CBS_BATTLE_LOAD_COMPLETE_REQ arg)
        {
            this.m_nTickTime = arg.m_nTickTime;
        }

        public Boolean Compare(CBS_BATTLE_LOAD_COMPLETE_REQ arg)
        {
            Boolean bResult = true;
            // The &= keeps a running result, so the method returns true only when every field
            // matches. A null arg throws.
            bResult &= this.m_nTickTime == arg.m_nTickTime;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            CBS_BATTLE_LOAD_COMPLETE_REQ.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            // `this` cannot be passed by ref inside a class, so a local copy of the reference is
            // handed to Read.
            CBS_BATTLE_LOAD_COMPLETE_REQ obj = this;
            CBS_BATTLE_LOAD_COMPLETE_REQ.Read(packet, ref obj);
        }

        public static void Write(Packet packet, CBS_BATTLE_LOAD_COMPLETE_REQ arg)
        {
            Protocol.Write(packet, arg.m_nTickTime);
        }

        public static void Read(Packet packet, ref CBS_BATTLE_LOAD_COMPLETE_REQ arg)
        {
            Protocol.Read(packet, ref arg.m_nTickTime);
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
                // Registers under the "ProtocolBattle" group with index 6. The battle types in
                // this namespace use 0 through 8, one index each.
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolBattle", (int)6, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolBattle.CBS_BATTLE_LOAD_COMPLETE_REQ";
            }

            public override Protocol Create()
            {
                return new CBS_BATTLE_LOAD_COMPLETE_REQ();
            }
        }
    }
}
