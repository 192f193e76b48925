/*
 * Bundles a UserPointInfo, a HeroInfo and an Int32 m_nItemIndex into one Protocol message,
 * registered with the "ProtocolTown" broker under id 146. Factory.Init has to run before
 * CreateInstance or factoryObject, because both use the factory instance it stores. The wire order
 * is base Protocol data, then points, hero and item index. Read takes the last three back in that
 * same order.
 */
using System;
using ReaL;
using WD_Struct;

namespace WD_ProtocolTown
{
    [System.Serializable]
    public class GSC_REWARD_MISSION_ACK : Protocol 
    {
        /// <summary>
        /// Created with the message, so Init, CopyFrom, Compare and Write can call into it without
        /// a null check. Read may replace it through its ref parameter.
        /// </summary>
        public UserPointInfo	kTotalPoint = new UserPointInfo();
        public HeroInfo	m_kHeroInfo = new HeroInfo();
        public Int32	m_nItemIndex;

        public GSC_REWARD_MISSION_ACK()
        {
        }

        public static GSC_REWARD_MISSION_ACK CreateInstance()
        {
            return (GSC_REWARD_MISSION_ACK)GSC_REWARD_MISSION_ACK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new GSC_REWARD_MISSION_ACK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolTown.GSC_REWARD_MISSION_ACK";
        }

        public override void Init()
        {
            GSC_REWARD_MISSION_ACK.Init(this);
        }

        /// <summary>
        /// Resets in place: both nested objects keep their identity, and the index returns to 0.
        /// </summary>
        public static void Init(GSC_REWARD_MISSION_ACK self)
        {
            self.kTotalPoint.Init();
            self.m_kHeroInfo.Init();
            self.m_nItemIndex = 0;
        }

        public override ProtocolFactory factoryObject()
        {
            return GSC_REWARD_MISSION_ACK.Factory.Instance();
        }

        public void CopyFrom(GSC_REWARD_MISSION_ACK arg)
        {
            this.kTotalPoint.CopyFrom((UserPointInfo)arg.kTotalPoint);
            this.m_kHeroInfo.CopyFrom((HeroInfo)arg.m_kHeroInfo);
            this.m_nItemIndex = arg.m_nItemIndex;
        }

        /// <summary>
        /// Uses &amp;= rather than &amp;&amp;, so every comparison runs even after a mismatch. For
        /// example, equal points and hero but indexes 3 and 4 leave bResult true, true, then false.
        /// </summary>
        public Boolean Compare(GSC_REWARD_MISSION_ACK arg)
        {
            Boolean bResult = true;
            bResult &= this.kTotalPoint.Compare((UserPointInfo)arg.kTotalPoint);
            bResult &= this.m_kHeroInfo.Compare((HeroInfo)arg.m_kHeroInfo);
            bResult &= this.m_nItemIndex == arg.m_nItemIndex;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            GSC_REWARD_MISSION_ACK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            // this is read-only inside a class and cannot be passed by ref, hence the local.
            GSC_REWARD_MISSION_ACK obj = this;
            GSC_REWARD_MISSION_ACK.Read(packet, ref obj);
        }

        /// <summary>
        /// This order is the wire layout. Changing it breaks any reader that expects points, hero,
        /// then index, including Read below.
        /// </summary>
        public static void Write(Packet packet, GSC_REWARD_MISSION_ACK arg)
        {
            UserPointInfo.Write(packet, (UserPointInfo)arg.kTotalPoint);
            HeroInfo.Write(packet, (HeroInfo)arg.m_kHeroInfo);
            Protocol.Write(packet, arg.m_nItemIndex);
        }

        public static void Read(Packet packet, ref GSC_REWARD_MISSION_ACK arg)
        {
            UserPointInfo.Read(packet, ref arg.kTotalPoint);
            HeroInfo.Read(packet, ref arg.m_kHeroInfo);
            Protocol.Read(packet, ref arg.m_nItemIndex);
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
                // Id 146 in "ProtocolTown".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolTown", (int)146, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolTown.GSC_REWARD_MISSION_ACK";
            }

            public override Protocol Create()
            {
                return new GSC_REWARD_MISSION_ACK();
            }
        }
    }
}
