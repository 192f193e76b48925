/*
 * Carries the reply to a hero achievement list request as a single HeroAchievementList. The nested
 * Factory registers the type under "ProtocolTown" id 152 and stores the factory it gets back.
 * CreateInstance and factoryObject both return through that stored factory, so Factory.Init must
 * have run first. WritePacket sends the base Protocol part and then the list, and ReadPacket reads
 * back only the list.
 */
using System;
using ReaL;
using WD_Struct;

namespace WD_ProtocolTown
{
    [System.Serializable]
    public class GSC_HERO_ACHIEVEMENT_LIST_ACK : Protocol 
    {
        /// <summary>
        /// Unlike the other messages, this field has no m_ prefix; code elsewhere that names it
        /// must use kList. Read may replace the instance through its ref parameter.
        /// </summary>
        public HeroAchievementList	kList = new HeroAchievementList();

        public GSC_HERO_ACHIEVEMENT_LIST_ACK()
        {
        }

        public static GSC_HERO_ACHIEVEMENT_LIST_ACK CreateInstance()
        {
            // Throws a NullReferenceException if Factory.Init has not yet set selfInstance.
            return (GSC_HERO_ACHIEVEMENT_LIST_ACK)GSC_HERO_ACHIEVEMENT_LIST_ACK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            // Writes "ProtocolCreate" to the console on each call; Factory.Create skips it.
            Console.Write("ProtocolCreate");
            return new GSC_HERO_ACHIEVEMENT_LIST_ACK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolTown.GSC_HERO_ACHIEVEMENT_LIST_ACK";
        }

        public override void Init()
        {
            GSC_HERO_ACHIEVEMENT_LIST_ACK.Init(this);
        }

        public static void Init(GSC_HERO_ACHIEVEMENT_LIST_ACK self)
        {
            // The list's own Init resets it; no other state exists here.
            self.kList.Init();
        }

        public override ProtocolFactory factoryObject()
        {
            return GSC_HERO_ACHIEVEMENT_LIST_ACK.Factory.Instance();
        }

        public void CopyFrom(GSC_HERO_ACHIEVEMENT_LIST_ACK arg)
        {
            // Fills this object's list from arg's list rather than taking arg's instance.
            this.kList.CopyFrom((HeroAchievementList)arg.kList);
        }

        public Boolean Compare(GSC_HERO_ACHIEVEMENT_LIST_ACK arg)
        {
            Boolean bResult = true;
            // The result is the list's own Compare result, since the accumulator starts at true.
            bResult &= this.kList.Compare((HeroAchievementList)arg.kList);
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            // The base Protocol part goes first, then the list.
            GSC_HERO_ACHIEVEMENT_LIST_ACK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            GSC_HERO_ACHIEVEMENT_LIST_ACK obj = this;
            // this cannot be passed by ref inside a class, hence the local.
            GSC_HERO_ACHIEVEMENT_LIST_ACK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, GSC_HERO_ACHIEVEMENT_LIST_ACK arg)
        {
            // The list is the only payload after the base part.
            HeroAchievementList.Write(packet, (HeroAchievementList)arg.kList);
        }

        public static void Read(Packet packet, ref GSC_HERO_ACHIEVEMENT_LIST_ACK arg)
        {
            // Reads into kList by ref, mirroring Write.
            HeroAchievementList.Read(packet, ref arg.kList);
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            public static Factory selfInstance = null;

            /// <summary>
            /// Registers id 152 in "ProtocolTown"; the matching NAK uses 153.
            /// </summary>
            public static void Init()
            {
                // Id 152 in "ProtocolTown".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolTown", (int)152, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                // Must match the message's repository_id.
                return "WD_ProtocolTown.GSC_HERO_ACHIEVEMENT_LIST_ACK";
            }

            public override Protocol Create()
            {
                return new GSC_HERO_ACHIEVEMENT_LIST_ACK();
            }
        }
    }
}
