/*
 * Defines a "ProtocolBattle" message that has no fields of its own, so sending it writes only the
 * base Protocol part and reading it consumes nothing. Its nested Factory registers with
 * ProtocolBroker in that family. CreateInstance and factoryObject use the stored registration, so
 * Factory.Init must be called beforehand.
 */
using System;
using ReaL;

namespace WD_ProtocolBattle
{
    [System.Serializable]
    public class CBC_PVP_BATTLE_STATE_REQ : Protocol 
    {
        public CBC_PVP_BATTLE_STATE_REQ()
        {
        }

        public static CBC_PVP_BATTLE_STATE_REQ CreateInstance()
        {
            return (CBC_PVP_BATTLE_STATE_REQ)CBC_PVP_BATTLE_STATE_REQ.Factory.Instance().getProtocol();
        }

        /// <summary>
        /// Every call writes a console marker before returning a fresh instance.
        /// </summary>
        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new CBC_PVP_BATTLE_STATE_REQ();
        }

        public override string repository_id()
        {
            return "WD_ProtocolBattle.CBC_PVP_BATTLE_STATE_REQ";
        }

        public override void Init()
        {
            CBC_PVP_BATTLE_STATE_REQ.Init(this);
        }

        public static void Init(CBC_PVP_BATTLE_STATE_REQ self)
        {
        }

        public override ProtocolFactory factoryObject()
        {
            return CBC_PVP_BATTLE_STATE_REQ.Factory.Instance();
        }

        /// <summary>
        /// Nothing to copy; arg is not dereferenced.
        /// </summary>
        public void CopyFrom(CBC_PVP_BATTLE_STATE_REQ arg)
        {
        }

        /// <summary>
        /// No fields exist, so the result is always true and arg is never touched, even when null.
        /// </summary>
        public Boolean Compare(CBC_PVP_BATTLE_STATE_REQ arg)
        {
            Boolean bResult = true;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            // WritePacket always emits the base part first; the type's own Write adds no bytes
            // after it.
            Protocol.Write(packet, this);
            CBC_PVP_BATTLE_STATE_REQ.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            CBC_PVP_BATTLE_STATE_REQ obj = this;
            CBC_PVP_BATTLE_STATE_REQ.Read(packet, ref obj);
        }

        public static void Write(Packet packet, CBC_PVP_BATTLE_STATE_REQ arg)
        {
        }

        public static void Read(Packet packet, ref CBC_PVP_BATTLE_STATE_REQ arg)
        {
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            public static Factory selfInstance = null;

            /// <summary>
            /// selfInstance is shared by all callers through Instance; running this again replaces
            /// it with the broker's new return value.
            /// </summary>
            public static void Init()
            {
                // Id 41 in "ProtocolBattle".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolBattle", (int)41, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolBattle.CBC_PVP_BATTLE_STATE_REQ";
            }

            public override Protocol Create()
            {
                return new CBC_PVP_BATTLE_STATE_REQ();
            }
        }
    }
}
