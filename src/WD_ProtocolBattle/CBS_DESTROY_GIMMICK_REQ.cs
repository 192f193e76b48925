/*
 * Defines a battle-group message that carries a single Int32 key, together with the nested factory
 * that registers it with ProtocolBroker. Factory.Init must run before CreateInstance or
 * factoryObject is used, because both read selfInstance, and that stays null until Init has run. A
 * sender fills m_nBuildingKey and calls WritePacket. A receiver calls ReadPacket, which reads the
 * key back from the packet's current position.
 */
using System;
using ReaL;

namespace WD_ProtocolBattle
{
    [System.Serializable]
    public class CBS_DESTROY_GIMMICK_REQ : Protocol 
    {
        /// <summary>
        /// Init resets this to 0. It is the only field this message adds after the base Protocol
        /// part.
        /// </summary>
        public Int32	m_nBuildingKey;

        public CBS_DESTROY_GIMMICK_REQ()
        {
        }

        public static CBS_DESTROY_GIMMICK_REQ CreateInstance()
        {
            // Throws NullReferenceException if Factory.Init has not run, because Instance then
            // returns null. The cast throws if getProtocol yields an object of another type.
            return (CBS_DESTROY_GIMMICK_REQ)CBS_DESTROY_GIMMICK_REQ.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            // Writes a marker to the console on every call. Factory.Create builds the same object
            // without writing it.
            Console.Write("ProtocolCreate");
            return new CBS_DESTROY_GIMMICK_REQ();
        }

        public override string repository_id()
        {
            return "WD_ProtocolBattle.CBS_DESTROY_GIMMICK_REQ";
        }

        public override void Init()
        {
            // Routes to the static Init so that the instance form and the static form reset the
            // same field.
            CBS_DESTROY_GIMMICK_REQ.Init(this);
        }

        public static void Init(CBS_DESTROY_GIMMICK_REQ self)
        {
            self.m_nBuildingKey = 0;
        }

        public override ProtocolFactory factoryObject()
        {
            return CBS_DESTROY_GIMMICK_REQ.Factory.Instance();
        }

        public void CopyFrom(CBS_DESTROY_GIMMICK_REQ arg)
        {
            this.m_nBuildingKey = arg.m_nBuildingKey;
        }

        public Boolean Compare(CBS_DESTROY_GIMMICK_REQ arg)
        {
            Boolean bResult = true;
            // Throws if arg is null. Otherwise it returns true exactly when the two keys are
            // equal.
            bResult &= this.m_nBuildingKey == arg.m_nBuildingKey;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            // The base Protocol part is written first, then the key. ReadPacket reads only the
            // key, so a reader must already be past the base part.
            Protocol.Write(packet, this);
            CBS_DESTROY_GIMMICK_REQ.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            CBS_DESTROY_GIMMICK_REQ obj = this;
            // Read writes into arg's fields without reassigning arg, so this object is filled in
            // place.
            CBS_DESTROY_GIMMICK_REQ.Read(packet, ref obj);
        }

        public static void Write(Packet packet, CBS_DESTROY_GIMMICK_REQ arg)
        {
            Protocol.Write(packet, arg.m_nBuildingKey);
        }

        public static void Read(Packet packet, ref CBS_DESTROY_GIMMICK_REQ arg)
        {
            Protocol.Read(packet, ref arg.m_nBuildingKey);
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            public static Factory selfInstance = null;

            /// <summary>
            /// Keeps the object the broker returns, cast back to Factory, as selfInstance. The cast
            /// throws if the broker returns another type.
            /// </summary>
            public static void Init()
            {
                // Id 82 in "ProtocolBattle".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolBattle", (int)82, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolBattle.CBS_DESTROY_GIMMICK_REQ";
            }

            public override Protocol Create()
            {
                return new CBS_DESTROY_GIMMICK_REQ();
            }
        }
    }
}
