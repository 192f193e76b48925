/*
 * Defines a battle-group request message that carries one byte, m_byIndex, together with a nested
 * Factory that registers it with ProtocolBroker under group "ProtocolBattle" as id 70.
 * Factory.Init has to run first, because it fills Factory.selfInstance, and both CreateInstance
 * and factoryObject depend on that field. On sending, WritePacket runs the shared
 * Protocol.Write(packet, this) and then the static Write for m_byIndex. On receiving, ReadPacket
 * reads only that byte back, through the static Read.
 */
using System;
using ReaL;

namespace WD_ProtocolBattle
{
    [System.Serializable]
    public class CBS_SUMMON_SYSTEM_HERO_REQ : Protocol 
    {
        public byte	m_byIndex;

        public CBS_SUMMON_SYSTEM_HERO_REQ()
        {
        }

        public static CBS_SUMMON_SYSTEM_HERO_REQ CreateInstance()
        {
            // Throws NullReferenceException if Factory.Init has not run yet, because Instance()
            // then returns null.
            return (CBS_SUMMON_SYSTEM_HERO_REQ)CBS_SUMMON_SYSTEM_HERO_REQ.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            // Unlike Factory.Create, this override writes "ProtocolCreate" to the console before
            // it builds the new message.
            Console.Write("ProtocolCreate");
            return new CBS_SUMMON_SYSTEM_HERO_REQ();
        }

        public override string repository_id()
        {
            return "WD_ProtocolBattle.CBS_SUMMON_SYSTEM_HERO_REQ";
        }

        public override void Init()
        {
            CBS_SUMMON_SYSTEM_HERO_REQ.Init(this);
        }

        public static void Init(CBS_SUMMON_SYSTEM_HERO_REQ self)
        {
            // Resets the index to 0, the same value a newly constructed instance holds.
            self.m_byIndex = 0;
        }

        public override ProtocolFactory factoryObject()
        {
            return CBS_SUMMON_SYSTEM_HERO_REQ.Factory.Instance();
        }

        public void CopyFrom(CBS_SUMMON_SYSTEM_HERO_REQ arg)
        {
            this.m_byIndex = arg.m_byIndex;
        }

        public Boolean Compare(CBS_SUMMON_SYSTEM_HERO_REQ arg)
        {
            Boolean bResult = true;
            // With only one field, the result is just this equality: indexes 3 and 3 give true,
            // while 3 and 4 give false.
            bResult &= this.m_byIndex == arg.m_byIndex;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            CBS_SUMMON_SYSTEM_HERO_REQ.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            CBS_SUMMON_SYSTEM_HERO_REQ obj = this;
            CBS_SUMMON_SYSTEM_HERO_REQ.Read(packet, ref obj);
        }

        public static void Write(Packet packet, CBS_SUMMON_SYSTEM_HERO_REQ arg)
        {
            Protocol.Write(packet, arg.m_byIndex);
        }

        public static void Read(Packet packet, ref CBS_SUMMON_SYSTEM_HERO_REQ arg)
        {
            Protocol.Read(packet, ref arg.m_byIndex);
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
                // Id 70 in "ProtocolBattle".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolBattle", (int)70, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolBattle.CBS_SUMMON_SYSTEM_HERO_REQ";
            }

            public override Protocol Create()
            {
                return new CBS_SUMMON_SYSTEM_HERO_REQ();
            }
        }
    }
}
