/*
 * Sends a SoldierPlacementList, a HeroPlacementList and a byte, m_bIsTutorial, as one battle-group
 * message. Every operation handles the two lists first and the byte last: reset, copy, comparison
 * and the packet Write/Read pair. Write and Read must keep that order identical for a packet to
 * decode. The lists are handled by their own types' methods. Factory.Init must run before
 * CreateInstance or factoryObject can reach the nested Factory registered with ProtocolBroker.
 */
using System;
using ReaL;
using WD_Struct;

namespace WD_ProtocolBattle
{
    [System.Serializable]
    public class CBS_STAGE_END_ARRANGE_REQ : Protocol 
    {
        public SoldierPlacementList	m_kSoldierList = new SoldierPlacementList();
        public HeroPlacementList	m_kHeroList = new HeroPlacementList();
        /// <summary>
        /// As a byte, this carries any value in 0..255, and Init sets it to 0.
        /// </summary>
        public byte	m_bIsTutorial;

        public CBS_STAGE_END_ARRANGE_REQ()
        {
        }

        public static CBS_STAGE_END_ARRANGE_REQ CreateInstance()
        {
            return (CBS_STAGE_END_ARRANGE_REQ)CBS_STAGE_END_ARRANGE_REQ.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new CBS_STAGE_END_ARRANGE_REQ();
        }

        public override string repository_id()
        {
            return "WD_ProtocolBattle.CBS_STAGE_END_ARRANGE_REQ";
        }

        public override void Init()
        {
            CBS_STAGE_END_ARRANGE_REQ.Init(this);
        }

        public static void Init(CBS_STAGE_END_ARRANGE_REQ self)
        {
            self.m_kSoldierList.Init();
            self.m_kHeroList.Init();
            self.m_bIsTutorial = 0;
        }

        public override ProtocolFactory factoryObject()
        {
            return CBS_STAGE_END_ARRANGE_REQ.Factory.Instance();
        }

        public void CopyFrom(CBS_STAGE_END_ARRANGE_REQ arg)
        {
            // The existing lists call their own CopyFrom with arg's lists. This message therefore
            // keeps its own list objects rather than pointing at arg's.
            this.m_kSoldierList.CopyFrom((SoldierPlacementList)arg.m_kSoldierList);
            this.m_kHeroList.CopyFrom((HeroPlacementList)arg.m_kHeroList);
            this.m_bIsTutorial = arg.m_bIsTutorial;
        }

        public Boolean Compare(CBS_STAGE_END_ARRANGE_REQ arg)
        {
            Boolean bResult = true;
            bResult &= this.m_kSoldierList.Compare((SoldierPlacementList)arg.m_kSoldierList);
            bResult &= this.m_kHeroList.Compare((HeroPlacementList)arg.m_kHeroList);
            bResult &= this.m_bIsTutorial == arg.m_bIsTutorial;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            CBS_STAGE_END_ARRANGE_REQ.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            CBS_STAGE_END_ARRANGE_REQ obj = this;
            // Read needs a ref target, and this cannot be passed by ref in a class, so a local
            // alias stands in. Read fills the fields of this object.
            CBS_STAGE_END_ARRANGE_REQ.Read(packet, ref obj);
        }

        public static void Write(Packet packet, CBS_STAGE_END_ARRANGE_REQ arg)
        {
            // The lists go first and the byte last. A reader that took the byte first would
            // misread both lists.
            SoldierPlacementList.Write(packet, (SoldierPlacementList)arg.m_kSoldierList);
            HeroPlacementList.Write(packet, (HeroPlacementList)arg.m_kHeroList);
            Protocol.Write(packet, arg.m_bIsTutorial);
        }

        public static void Read(Packet packet, ref CBS_STAGE_END_ARRANGE_REQ arg)
        {
            SoldierPlacementList.Read(packet, ref arg.m_kSoldierList);
            HeroPlacementList.Read(packet, ref arg.m_kHeroList);
            Protocol.Read(packet, ref arg.m_bIsTutorial);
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
                // Id 58 in "ProtocolBattle".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolBattle", (int)58, new Factory());
            }

            public static Factory Instance()
            {
                // Null until Factory.Init has stored the registered factory, so factoryObject also
                // yields null before then.
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolBattle.CBS_STAGE_END_ARRANGE_REQ";
            }

            public override Protocol Create()
            {
                return new CBS_STAGE_END_ARRANGE_REQ();
            }
        }
    }
}
