/*
 * Wraps one UserPointInfo, kTotalPoint, as a Protocol message registered with the "ProtocolTown"
 * broker under id 78. Factory.Init has to run before CreateInstance or factoryObject, since both
 * hand out the factory instance Init stores. WritePacket writes the base Protocol data and then
 * the points, while ReadPacket reads only the points back into this object.
 */
using System;
using ReaL;
using WD_Struct;

namespace WD_ProtocolTown
{
    [System.Serializable]
    public class GSC_REWARD_QUEST_ACK : Protocol 
    {
        /// <summary>
        /// Built with the message so Init, CopyFrom, Compare and Write can call it directly. Read
        /// receives it by ref and may replace it.
        /// </summary>
        public UserPointInfo	kTotalPoint = new UserPointInfo();

        public GSC_REWARD_QUEST_ACK()
        {
        }

        public static GSC_REWARD_QUEST_ACK CreateInstance()
        {
            return (GSC_REWARD_QUEST_ACK)GSC_REWARD_QUEST_ACK.Factory.Instance().getProtocol();
        }

        /// <summary>
        /// Writes "ProtocolCreate" to the console each time before returning a new message. The
        /// nested Factory.Create does the same without the output.
        /// </summary>
        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new GSC_REWARD_QUEST_ACK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolTown.GSC_REWARD_QUEST_ACK";
        }

        public override void Init()
        {
            GSC_REWARD_QUEST_ACK.Init(this);
        }

        public static void Init(GSC_REWARD_QUEST_ACK self)
        {
            self.kTotalPoint.Init();
        }

        public override ProtocolFactory factoryObject()
        {
            return GSC_REWARD_QUEST_ACK.Factory.Instance();
        }

        /// <summary>
        /// Copies arg's point values into this message's own kTotalPoint, so the field keeps its
        /// object. arg must not be null.
        /// </summary>
        public void CopyFrom(GSC_REWARD_QUEST_ACK arg)
        {
            this.kTotalPoint.CopyFrom((UserPointInfo)arg.kTotalPoint);
        }

        public Boolean Compare(GSC_REWARD_QUEST_ACK arg)
        {
            Boolean bResult = true;
            bResult &= this.kTotalPoint.Compare((UserPointInfo)arg.kTotalPoint);
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            GSC_REWARD_QUEST_ACK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            // A local is needed because this cannot be passed by ref in a class.
            GSC_REWARD_QUEST_ACK obj = this;
            GSC_REWARD_QUEST_ACK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, GSC_REWARD_QUEST_ACK arg)
        {
            UserPointInfo.Write(packet, (UserPointInfo)arg.kTotalPoint);
        }

        public static void Read(Packet packet, ref GSC_REWARD_QUEST_ACK arg)
        {
            UserPointInfo.Read(packet, ref arg.kTotalPoint);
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
                // Id 78 in "ProtocolTown".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolTown", (int)78, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolTown.GSC_REWARD_QUEST_ACK";
            }

            public override Protocol Create()
            {
                return new GSC_REWARD_QUEST_ACK();
            }
        }
    }
}
