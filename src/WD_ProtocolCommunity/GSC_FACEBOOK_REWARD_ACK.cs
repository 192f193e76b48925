/*
 * Carries one WD_Struct.GiftInfoList and moves it to and from a ReaL.Packet. Reset, copy, compare,
 * write and read are all handed to GiftInfoList's own methods, so its packet layout is defined
 * there. Factory.Init registers the nested Factory with ReaL.ProtocolBroker under the number 67,
 * and it must run before CreateInstance or factoryObject.
 */
namespace WD_ProtocolCommunity
{
    [System.Serializable]
    public class GSC_FACEBOOK_REWARD_ACK : ReaL.Protocol
    {
        /// <summary>
        /// Created with the message. Init and CopyFrom work on this object in place, while Read
        /// receives it by ref and so may assign a different one.
        /// </summary>
        public WD_Struct.GiftInfoList m_GiftList = new WD_Struct.GiftInfoList();

        public static GSC_FACEBOOK_REWARD_ACK CreateInstance()
        {
            return (GSC_FACEBOOK_REWARD_ACK)GSC_FACEBOOK_REWARD_ACK.Factory.Instance().getProtocol();
        }
        
        public override ReaL.Protocol Create()
        {
            // Writes "ProtocolCreate" to the console, unlike Factory.Create.
            System.Console.Write("ProtocolCreate");
            return new GSC_FACEBOOK_REWARD_ACK();
        }
        
        public override string repository_id()
        {
            return "WD_ProtocolCommunity.GSC_FACEBOOK_REWARD_ACK";
        }
        
        public override void Init()
        {
            GSC_FACEBOOK_REWARD_ACK.Init(this);
        }
        
        public static void Init(GSC_FACEBOOK_REWARD_ACK self)
        {
            self.m_GiftList.Init();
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
		        // Until this runs, selfInstance stays null, so CreateInstance throws. The cast
		        // requires the broker to hand back a Factory.
		        selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("ProtocolCommunity", 67, new Factory());
            }
		    public static Factory Instance()
		    {
		        return selfInstance;
            }
		    
            public override string repository_id()
            {
                return "WD_ProtocolCommunity.GSC_FACEBOOK_REWARD_ACK";
            }

            public override ReaL.Protocol Create()
            {
                return new GSC_FACEBOOK_REWARD_ACK();
            }
            
        }

        public override ReaL.ProtocolFactory factoryObject()
        {
            return GSC_FACEBOOK_REWARD_ACK.Factory.Instance();
        }
        
        public void CopyFrom(GSC_FACEBOOK_REWARD_ACK arg)
        {
			// Copies into the existing list through its CopyFrom, so this field keeps referring to
			// its own object rather than to arg's.
			this.m_GiftList.CopyFrom(arg.m_GiftList);
        }
 
        public bool Compare(GSC_FACEBOOK_REWARD_ACK arg)
        {
			bool result = true;
			
			result &= this.m_GiftList.Compare(arg.m_GiftList);
			
			return result;
        }
				
        public override void WritePacket(ReaL.Packet packet)
        {
			// Base Protocol data goes out before the list; ReadPacket reads only the list back.
			ReaL.Protocol.Write(packet, this);
			GSC_FACEBOOK_REWARD_ACK.Write(packet, this);
        }
        
        
        public override void ReadPacket(ReaL.Packet packet)
        {
			GSC_FACEBOOK_REWARD_ACK arg = this;
            GSC_FACEBOOK_REWARD_ACK.Read(packet, ref arg);
        }

        
        // static
        public static void Write(ReaL.Packet packet, GSC_FACEBOOK_REWARD_ACK arg)
        {
			WD_Struct.GiftInfoList.Write(packet, arg.m_GiftList);
		
			 
        }
        
        public static void Read(ReaL.Packet packet, ref GSC_FACEBOOK_REWARD_ACK arg)
        {
			WD_Struct.GiftInfoList.Read(packet, ref arg.m_GiftList);
            
        }
        
    }
}
