/*
 * Carries an Int16 stage index and a WD_Define.STAGE_LEVEL_TYPE value as one battle-group message.
 * The enum is not sent as its own type: Write narrows it to char, and Read reads a char and casts
 * it back. The nested Factory registers with ProtocolBroker. CreateInstance and factoryObject use
 * the factory stored by Factory.Init.
 */
using System;
using ReaL;

namespace WD_ProtocolBattle
{
    [System.Serializable]
    public class CBS_STAGE_JOIN_REQ : Protocol 
    {
        public Int16	m_nStageIndex;
        public WD_Define.STAGE_LEVEL_TYPE	eLevelType;

        public CBS_STAGE_JOIN_REQ()
        {
        }

        public static CBS_STAGE_JOIN_REQ CreateInstance()
        {
            return (CBS_STAGE_JOIN_REQ)CBS_STAGE_JOIN_REQ.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new CBS_STAGE_JOIN_REQ();
        }

        public override string repository_id()
        {
            return "WD_ProtocolBattle.CBS_STAGE_JOIN_REQ";
        }

        public override void Init()
        {
            CBS_STAGE_JOIN_REQ.Init(this);
        }

        public static void Init(CBS_STAGE_JOIN_REQ self)
        {
            self.m_nStageIndex = 0;
            self.eLevelType = WD_Define.STAGE_LEVEL_TYPE.SLT_NONE;
        }

        public override ProtocolFactory factoryObject()
        {
            return CBS_STAGE_JOIN_REQ.Factory.Instance();
        }

        public void CopyFrom(CBS_STAGE_JOIN_REQ arg)
        {
            this.m_nStageIndex = arg.m_nStageIndex;
            this.eLevelType = arg.eLevelType;
        }

        public Boolean Compare(CBS_STAGE_JOIN_REQ arg)
        {
            Boolean bResult = true;
            bResult &= this.m_nStageIndex == arg.m_nStageIndex;
            bResult &= this.eLevelType == arg.eLevelType;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            CBS_STAGE_JOIN_REQ.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            CBS_STAGE_JOIN_REQ obj = this;
            // A local alias is used because this cannot be passed by ref in a class. Read assigns
            // both fields on this object.
            CBS_STAGE_JOIN_REQ.Read(packet, ref obj);
        }

        public static void Write(Packet packet, CBS_STAGE_JOIN_REQ arg)
        {
            Protocol.Write(packet, arg.m_nStageIndex);
            // The enum goes out through the char overload, so a value of 3 is written as (char)3.
            // Only values inside 0..65535 come back unchanged.
            Protocol.Write(packet, (char)arg.eLevelType);
        }

        public static void Read(Packet packet, ref CBS_STAGE_JOIN_REQ arg)
        {
            Protocol.Read(packet, ref arg.m_nStageIndex);
            // Initialised because a ref argument must be definitely assigned. The value that is
            // read then replaces it.
            char tempValue1 = '\0';
            // Casting the char back restores the enum, e.g. (char)3 read back becomes the member
            // whose value is 3. A char that matches no member still casts without error.
            Protocol.Read(packet, ref tempValue1); arg.eLevelType = (WD_Define.STAGE_LEVEL_TYPE)tempValue1;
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
                // Id 55 in "ProtocolBattle".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolBattle", (int)55, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolBattle.CBS_STAGE_JOIN_REQ";
            }

            public override Protocol Create()
            {
                return new CBS_STAGE_JOIN_REQ();
            }
        }
    }
}
