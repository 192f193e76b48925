/*
 * Carries an Int16 tick, a one-byte m_IsAutomode value and two nested lists as a single
 * battle-group message; one list is a SoldierPlacementList and the other a HeroPlacementList.
 * Init, CopyFrom, Compare, Write and Read all walk the same four fields. Each hands the two lists
 * to those types' own method of the same name. The nested Factory registers the type with
 * ProtocolBroker, and until Factory.Init runs, CreateInstance and factoryObject get a null
 * factory.
 */
using System;
using ReaL;
using WD_Struct;

namespace WD_ProtocolBattle
{
    [System.Serializable]
    public class CBS_PVP_STATE_START_EFFECT_REQ : Protocol 
    {
        public Int16	m_nTickTime;
        public byte	m_IsAutomode;
        /// <summary>
        /// The field initialiser creates the list, so it exists from construction. Init and
        /// CopyFrom work on this existing instance instead of assigning a new one.
        /// </summary>
        public SoldierPlacementList	m_kSoldierList = new SoldierPlacementList();
        public HeroPlacementList	m_kHeroList = new HeroPlacementList();

        public CBS_PVP_STATE_START_EFFECT_REQ()
        {
        }

        public static CBS_PVP_STATE_START_EFFECT_REQ CreateInstance()
        {
            return (CBS_PVP_STATE_START_EFFECT_REQ)CBS_PVP_STATE_START_EFFECT_REQ.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new CBS_PVP_STATE_START_EFFECT_REQ();
        }

        public override string repository_id()
        {
            return "WD_ProtocolBattle.CBS_PVP_STATE_START_EFFECT_REQ";
        }

        public override void Init()
        {
            CBS_PVP_STATE_START_EFFECT_REQ.Init(this);
        }

        public static void Init(CBS_PVP_STATE_START_EFFECT_REQ self)
        {
            self.m_nTickTime = 0;
            // The byte is set to zero, and the two lists are reset through their own Init rather
            // than replaced.
            self.m_IsAutomode = 0;
            self.m_kSoldierList.Init();
            self.m_kHeroList.Init();
        }

        public override ProtocolFactory factoryObject()
        {
            return CBS_PVP_STATE_START_EFFECT_REQ.Factory.Instance();
        }

        public void CopyFrom(CBS_PVP_STATE_START_EFFECT_REQ arg)
        {
            this.m_nTickTime = arg.m_nTickTime;
            this.m_IsAutomode = arg.m_IsAutomode;
            // Copying is delegated to the list's own CopyFrom, so this object keeps its own list
            // instance rather than sharing arg's. The casts are to the field's declared type and
            // change nothing.
            this.m_kSoldierList.CopyFrom((SoldierPlacementList)arg.m_kSoldierList);
            this.m_kHeroList.CopyFrom((HeroPlacementList)arg.m_kHeroList);
        }

        public Boolean Compare(CBS_PVP_STATE_START_EFFECT_REQ arg)
        {
            Boolean bResult = true;
            bResult &= this.m_nTickTime == arg.m_nTickTime;
            bResult &= this.m_IsAutomode == arg.m_IsAutomode;
            bResult &= this.m_kSoldierList.Compare((SoldierPlacementList)arg.m_kSoldierList);
            bResult &= this.m_kHeroList.Compare((HeroPlacementList)arg.m_kHeroList);
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            CBS_PVP_STATE_START_EFFECT_REQ.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            CBS_PVP_STATE_START_EFFECT_REQ obj = this;
            CBS_PVP_STATE_START_EFFECT_REQ.Read(packet, ref obj);
        }

        /// <summary>
        /// The field order here is the wire layout: tick, then byte, then soldier list, then hero
        /// list. Read below must consume them in exactly this order, or every later field is
        /// misread.
        /// </summary>
        public static void Write(Packet packet, CBS_PVP_STATE_START_EFFECT_REQ arg)
        {
            Protocol.Write(packet, arg.m_nTickTime);
            Protocol.Write(packet, arg.m_IsAutomode);
            SoldierPlacementList.Write(packet, (SoldierPlacementList)arg.m_kSoldierList);
            HeroPlacementList.Write(packet, (HeroPlacementList)arg.m_kHeroList);
        }

        public static void Read(Packet packet, ref CBS_PVP_STATE_START_EFFECT_REQ arg)
        {
            Protocol.Read(packet, ref arg.m_nTickTime);
            Protocol.Read(packet, ref arg.m_IsAutomode);
            // The list field is passed by ref, so SoldierPlacementList.Read may replace the
            // instance as well as fill it.
            SoldierPlacementList.Read(packet, ref arg.m_kSoldierList);
            HeroPlacementList.Read(packet, ref arg.m_kHeroList);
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
                // Id 13 in "ProtocolBattle".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolBattle", (int)13, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolBattle.CBS_PVP_STATE_START_EFFECT_REQ";
            }

            public override Protocol Create()
            {
                return new CBS_PVP_STATE_START_EFFECT_REQ();
            }
        }
    }
}
