/*
 * Defines a battle protocol message that carries a tick, a hero placement list, an auto-mode byte
 * and a soldier placement list, with copy, compare and packet methods. The static Write and Read
 * handle the four fields in that same order, scalars interleaved with lists. Moving any one of
 * them changes the wire layout for both sides. Both lists are created when the object is
 * constructed, so Init, CopyFrom and Compare can call into them without null checks. The nested
 * Factory is registered with ProtocolBroker as "ProtocolBattle" id 15 and must be initialized
 * before CreateInstance or factoryObject is used.
 */
using System;
using ReaL;
using WD_Struct;

namespace WD_ProtocolBattle
{
    [System.Serializable]
    public class SBC_PVP_STATE_START_EFFECT_NTF : Protocol 
    {
        public Int32	m_nTickTime;
        /// <summary>
        /// Created at construction, so Init and CopyFrom work on this object rather than replacing
        /// it; Read passes it by ref, so HeroPlacementList.Read may swap in another instance.
        /// </summary>
        public HeroPlacementList	m_kHeroList = new HeroPlacementList();
        /// <summary>
        /// A byte that Init resets to 0. It is serialized between the two lists as a single byte
        /// with range 0 to 255.
        /// </summary>
        public byte	m_IsAutomode;
        public SoldierPlacementList	m_kSoldierList = new SoldierPlacementList();

        public SBC_PVP_STATE_START_EFFECT_NTF()
        {
        }

        public static SBC_PVP_STATE_START_EFFECT_NTF CreateInstance()
        {
            // Throws NullReferenceException if Factory.Init has not set selfInstance.
            return (SBC_PVP_STATE_START_EFFECT_NTF)SBC_PVP_STATE_START_EFFECT_NTF.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            // Printed only by this Create; Factory.Create returns the same type silently.
            Console.Write("ProtocolCreate");
            return new SBC_PVP_STATE_START_EFFECT_NTF();
        }

        public override string repository_id()
        {
            return "WD_ProtocolBattle.SBC_PVP_STATE_START_EFFECT_NTF";
        }

        public override void Init()
        {
            SBC_PVP_STATE_START_EFFECT_NTF.Init(this);
        }

        public static void Init(SBC_PVP_STATE_START_EFFECT_NTF self)
        {
            self.m_nTickTime = 0;
            // The lists are reset through their own Init, not recreated, so the list objects
            // created at construction stay in place.
            self.m_kHeroList.Init();
            self.m_IsAutomode = 0;
            self.m_kSoldierList.Init();
        }

        public override ProtocolFactory factoryObject()
        {
            return SBC_PVP_STATE_START_EFFECT_NTF.Factory.Instance();
        }

        public void CopyFrom(SBC_PVP_STATE_START_EFFECT_NTF arg)
        {
            this.m_nTickTime = arg.m_nTickTime;
            // The field keeps pointing at this message's own list, and CopyFrom on that list
            // decides what is copied. The cast is a no-op because the field already has that type.
            this.m_kHeroList.CopyFrom((HeroPlacementList)arg.m_kHeroList);
            this.m_IsAutomode = arg.m_IsAutomode;
            this.m_kSoldierList.CopyFrom((SoldierPlacementList)arg.m_kSoldierList);
        }

        public Boolean Compare(SBC_PVP_STATE_START_EFFECT_NTF arg)
        {
            Boolean bResult = true;
            bResult &= this.m_nTickTime == arg.m_nTickTime;
            // Like every line here, this always runs because &= does not short-circuit. A
            // hero-list mismatch alone is enough to make the result false.
            bResult &= this.m_kHeroList.Compare((HeroPlacementList)arg.m_kHeroList);
            bResult &= this.m_IsAutomode == arg.m_IsAutomode;
            bResult &= this.m_kSoldierList.Compare((SoldierPlacementList)arg.m_kSoldierList);
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            // Writes the base data before all four fields.
            Protocol.Write(packet, this);
            SBC_PVP_STATE_START_EFFECT_NTF.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            SBC_PVP_STATE_START_EFFECT_NTF obj = this;
            SBC_PVP_STATE_START_EFFECT_NTF.Read(packet, ref obj);
        }

        public static void Write(Packet packet, SBC_PVP_STATE_START_EFFECT_NTF arg)
        {
            Protocol.Write(packet, arg.m_nTickTime);
            HeroPlacementList.Write(packet, (HeroPlacementList)arg.m_kHeroList);
            Protocol.Write(packet, arg.m_IsAutomode);
            // Written last, so the reader has to consume the tick, heroes and auto-mode byte
            // before the soldier list.
            SoldierPlacementList.Write(packet, (SoldierPlacementList)arg.m_kSoldierList);
        }

        public static void Read(Packet packet, ref SBC_PVP_STATE_START_EFFECT_NTF arg)
        {
            Protocol.Read(packet, ref arg.m_nTickTime);
            // Passed by ref through obj, which aliases this, so a replacement list would be stored
            // on this instance.
            HeroPlacementList.Read(packet, ref arg.m_kHeroList);
            Protocol.Read(packet, ref arg.m_IsAutomode);
            SoldierPlacementList.Read(packet, ref arg.m_kSoldierList);
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            public static Factory selfInstance = null;

            /// <summary>
            /// Sets selfInstance from the broker's return value, cast to Factory. Nothing in this
            /// class resolves the factory before this call.
            /// </summary>
            public static void Init()
            {
                // Id 15 in "ProtocolBattle".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolBattle", (int)15, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolBattle.SBC_PVP_STATE_START_EFFECT_NTF";
            }

            public override Protocol Create()
            {
                return new SBC_PVP_STATE_START_EFFECT_NTF();
            }
        }
    }
}
