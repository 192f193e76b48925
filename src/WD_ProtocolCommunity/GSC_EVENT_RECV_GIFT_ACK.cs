/*
 * Combines a UserPointInfo, a hero identity and index, an ItemInfo and three totals, and converts
 * them to and from a ReaL.Packet. The two nested WD_Struct objects are created with the message
 * and then reset, copied, compared, written and read through their own Init, CopyFrom, Compare,
 * Write and Read, so their layout is defined there. Factory.Init registers the nested Factory with
 * ReaL.ProtocolBroker under the number 61, and CreateInstance and factoryObject depend on that
 * having happened. Write and Read handle the seven fields in one fixed order.
 */
namespace WD_ProtocolCommunity
{
    [System.Serializable]
    public class GSC_EVENT_RECV_GIFT_ACK : ReaL.Protocol
    {
        /// <summary>
        /// Created together with the message and reset in place by Init. Read receives it by ref,
        /// so Read may assign a different object to this field.
        /// </summary>
        public WD_Struct.UserPointInfo m_kTotalPoint = new WD_Struct.UserPointInfo();
        public long m_llAddHeroIdentity;
        public int m_nAddHeroIndex;
        public WD_Struct.ItemInfo m_kAddItemInfo = new WD_Struct.ItemInfo();
        /// <summary>
        /// Stored as a short, unlike the two int totals, so only values from -32768 to 32767 can be
        /// carried.
        /// </summary>
        public short m_nTotalStageKey;
        public int m_nTotalMiniGamePoint;
        public int m_nTotalDefenceTicket;

        public static GSC_EVENT_RECV_GIFT_ACK CreateInstance()
        {
            return (GSC_EVENT_RECV_GIFT_ACK)GSC_EVENT_RECV_GIFT_ACK.Factory.Instance().getProtocol();
        }
        
        public override ReaL.Protocol Create()
        {
            // Also writes "ProtocolCreate" to the console, which Factory.Create does not.
            System.Console.Write("ProtocolCreate");
            return new GSC_EVENT_RECV_GIFT_ACK();
        }
        
        public override string repository_id()
        {
            return "WD_ProtocolCommunity.GSC_EVENT_RECV_GIFT_ACK";
        }
        
        public override void Init()
        {
            GSC_EVENT_RECV_GIFT_ACK.Init(this);
        }
        
        public static void Init(GSC_EVENT_RECV_GIFT_ACK self)
        {
            // Nested objects are reset through their own Init rather than replaced, so any other
            // reference to them sees the reset.
            self.m_kTotalPoint.Init();
            self.m_llAddHeroIdentity = 0;
            self.m_nAddHeroIndex = 0;
            self.m_kAddItemInfo.Init();
            self.m_nTotalStageKey = 0;
            self.m_nTotalMiniGamePoint = 0;
            self.m_nTotalDefenceTicket = 0;
        }

        public class Factory : ReaL.ProtocolFactory
        {
            public static long count = 0;
            
            public Factory()
			{
			}

		    public static Factory selfInstance = null;
		    public static void Init()
		    {
		        selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("ProtocolCommunity", 61, new Factory());
            }
		    public static Factory Instance()
		    {
		        return selfInstance;
            }
		    
            public override string repository_id()
            {
                return "WD_ProtocolCommunity.GSC_EVENT_RECV_GIFT_ACK";
            }

            public override ReaL.Protocol Create()
            {
                return new GSC_EVENT_RECV_GIFT_ACK();
            }
            
        }

        public override ReaL.ProtocolFactory factoryObject()
        {
            return GSC_EVENT_RECV_GIFT_ACK.Factory.Instance();
        }
        
        public void CopyFrom(GSC_EVENT_RECV_GIFT_ACK arg)
        {
			// Nested objects take arg's contents through CopyFrom, so this message's fields keep
			// referring to its own objects rather than to arg's.
			this.m_kTotalPoint.CopyFrom(arg.m_kTotalPoint);
			this.m_llAddHeroIdentity = arg.m_llAddHeroIdentity;
			this.m_nAddHeroIndex = arg.m_nAddHeroIndex;
			this.m_kAddItemInfo.CopyFrom(arg.m_kAddItemInfo);
			this.m_nTotalStageKey = arg.m_nTotalStageKey;
			this.m_nTotalMiniGamePoint = arg.m_nTotalMiniGamePoint;
			this.m_nTotalDefenceTicket = arg.m_nTotalDefenceTicket;
        }
 
        public bool Compare(GSC_EVENT_RECV_GIFT_ACK arg)
        {
			bool result = true;
			
			// Nested fields are compared by their own Compare and the rest by ==. Every comparison
			// runs, and the result is true only if all seven match.
			result &= this.m_kTotalPoint.Compare(arg.m_kTotalPoint);
			result &= this.m_llAddHeroIdentity == arg.m_llAddHeroIdentity;
			result &= this.m_nAddHeroIndex == arg.m_nAddHeroIndex;
			result &= this.m_kAddItemInfo.Compare(arg.m_kAddItemInfo);
			result &= this.m_nTotalStageKey == arg.m_nTotalStageKey;
			result &= this.m_nTotalMiniGamePoint == arg.m_nTotalMiniGamePoint;
			result &= this.m_nTotalDefenceTicket == arg.m_nTotalDefenceTicket;
			return result;
        }
				
        public override void WritePacket(ReaL.Packet packet)
        {
			ReaL.Protocol.Write(packet, this);
			GSC_EVENT_RECV_GIFT_ACK.Write(packet, this);
        }
        
        
        public override void ReadPacket(ReaL.Packet packet)
        {
			GSC_EVENT_RECV_GIFT_ACK arg = this;
            GSC_EVENT_RECV_GIFT_ACK.Read(packet, ref arg);
        }

        
        // static
        public static void Write(ReaL.Packet packet, GSC_EVENT_RECV_GIFT_ACK arg)
        {
			// Each nested object writes its data at its place in the sequence, so a layout change
			// inside UserPointInfo or ItemInfo shifts where every later field of this message
			// lands.
			WD_Struct.UserPointInfo.Write(packet, arg.m_kTotalPoint);
			ReaL.Protocol.Write(packet, arg.m_llAddHeroIdentity);
			ReaL.Protocol.Write(packet, arg.m_nAddHeroIndex);
			WD_Struct.ItemInfo.Write(packet, arg.m_kAddItemInfo);
			ReaL.Protocol.Write(packet, arg.m_nTotalStageKey);
			ReaL.Protocol.Write(packet, arg.m_nTotalMiniGamePoint);
			ReaL.Protocol.Write(packet, arg.m_nTotalDefenceTicket);
		
			 
        }
        
        public static void Read(ReaL.Packet packet, ref GSC_EVENT_RECV_GIFT_ACK arg)
        {
			// Must mirror Write exactly: UserPointInfo, long, int, ItemInfo, short, int, int.
			WD_Struct.UserPointInfo.Read(packet, ref arg.m_kTotalPoint);
			ReaL.Protocol.Read(packet, ref arg.m_llAddHeroIdentity);
			ReaL.Protocol.Read(packet, ref arg.m_nAddHeroIndex);
			WD_Struct.ItemInfo.Read(packet, ref arg.m_kAddItemInfo);
			ReaL.Protocol.Read(packet, ref arg.m_nTotalStageKey);
			ReaL.Protocol.Read(packet, ref arg.m_nTotalMiniGamePoint);
			ReaL.Protocol.Read(packet, ref arg.m_nTotalDefenceTicket);
            
        }
        
    }
}
