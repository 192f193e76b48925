/*
 * Serializable request that carries a list of hero placements, a list of soldier placements and an
 * Int16 stage index, serialized to and from a Packet in that order. The static Write and Read pass
 * each list to its own type's Write and Read and the index to Protocol. WritePacket adds the base
 * Protocol part ahead of the fields, while ReadPacket reads only the fields into this instance.
 * CreateInstance and factoryObject use the nested Factory, which is null until its Init registers
 * it.
 */
using System;
using ReaL;
using WD_Struct;

namespace WD_ProtocolGuild
{
    [System.Serializable]
    public class CGS_GUILDBATTLE_START_REQ : Protocol 
    {
        /// <summary>
        /// Both lists are created with the object, so every helper can call into them at once. Read
        /// passes them by ref, so the list type's Read may swap in a new instance.
        /// </summary>
        public HeroPlacementList	m_kHeroList = new HeroPlacementList();
        public SoldierPlacementList	m_kSoldierList = new SoldierPlacementList();
        public Int16	m_nStageIndex;

        public CGS_GUILDBATTLE_START_REQ()
        {
        }

        public static CGS_GUILDBATTLE_START_REQ CreateInstance()
        {
            return (CGS_GUILDBATTLE_START_REQ)CGS_GUILDBATTLE_START_REQ.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new CGS_GUILDBATTLE_START_REQ();
        }

        public override string repository_id()
        {
            return "WD_ProtocolGuild.CGS_GUILDBATTLE_START_REQ";
        }

        public override void Init()
        {
            CGS_GUILDBATTLE_START_REQ.Init(this);
        }

        public static void Init(CGS_GUILDBATTLE_START_REQ self)
        {
            // Resets each list through its own Init and the index to 0. A list field added later
            // must be created at its declaration and reset here.
            self.m_kHeroList.Init();
            self.m_kSoldierList.Init();
            self.m_nStageIndex = 0;
        }

        public override ProtocolFactory factoryObject()
        {
            return CGS_GUILDBATTLE_START_REQ.Factory.Instance();
        }

        public void CopyFrom(CGS_GUILDBATTLE_START_REQ arg)
        {
            this.m_kHeroList.CopyFrom((HeroPlacementList)arg.m_kHeroList);
            this.m_kSoldierList.CopyFrom((SoldierPlacementList)arg.m_kSoldierList);
            this.m_nStageIndex = arg.m_nStageIndex;
        }

        public Boolean Compare(CGS_GUILDBATTLE_START_REQ arg)
        {
            Boolean bResult = true;
            bResult &= this.m_kHeroList.Compare((HeroPlacementList)arg.m_kHeroList);
            // All three checks run even after a mismatch, because &= does not short-circuit.
            bResult &= this.m_kSoldierList.Compare((SoldierPlacementList)arg.m_kSoldierList);
            bResult &= this.m_nStageIndex == arg.m_nStageIndex;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            CGS_GUILDBATTLE_START_REQ.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            CGS_GUILDBATTLE_START_REQ obj = this;
            CGS_GUILDBATTLE_START_REQ.Read(packet, ref obj);
        }

        public static void Write(Packet packet, CGS_GUILDBATTLE_START_REQ arg)
        {
            // The lists come before the index, and Read must take hero list, soldier list and
            // index in exactly this order.
            HeroPlacementList.Write(packet, (HeroPlacementList)arg.m_kHeroList);
            SoldierPlacementList.Write(packet, (SoldierPlacementList)arg.m_kSoldierList);
            Protocol.Write(packet, arg.m_nStageIndex);
        }

        public static void Read(Packet packet, ref CGS_GUILDBATTLE_START_REQ arg)
        {
            HeroPlacementList.Read(packet, ref arg.m_kHeroList);
            SoldierPlacementList.Read(packet, ref arg.m_kSoldierList);
            Protocol.Read(packet, ref arg.m_nStageIndex);
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            public static Factory selfInstance = null;

            /// <summary>
            /// Keeps the broker's returned factory in the static field that Instance reads.
            /// </summary>
            public static void Init()
            {
                // Id 79 in "ProtocolGuild".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolGuild", (int)79, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolGuild.CGS_GUILDBATTLE_START_REQ";
            }

            public override Protocol Create()
            {
                return new CGS_GUILDBATTLE_START_REQ();
            }
        }
    }
}
