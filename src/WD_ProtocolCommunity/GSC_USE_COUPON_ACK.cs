/*
 * Carries one WD_Struct.GiftInfoList and moves it to and from a ReaL.Packet. Reset, copy, compare,
 * write and read are all delegated to the list's own methods, so its layout lives there.
 * Factory.Init registers the nested Factory with ReaL.ProtocolBroker under the number 64 and must
 * run before CreateInstance or factoryObject, since both read the static selfInstance.
 */
namespace WD_ProtocolCommunity
{
    [System.Serializable]
    public class GSC_USE_COUPON_ACK : ReaL.Protocol
    {
        /// <summary>
        /// Created with the message. Init and CopyFrom change it in place, while Read receives it
        /// by ref and may assign a different object.
        /// </summary>
        public WD_Struct.GiftInfoList m_GiftList = new WD_Struct.GiftInfoList();

        public static GSC_USE_COUPON_ACK CreateInstance()
        {
            return (GSC_USE_COUPON_ACK)GSC_USE_COUPON_ACK.Factory.Instance().getProtocol();
        }
        
        public override ReaL.Protocol Create()
        {
            // Writes "ProtocolCreate" to the console, which Factory.Create does not.
            System.Console.Write("ProtocolCreate");
            return new GSC_USE_COUPON_ACK();
        }
        
        public override string repository_id()
        {
            return "WD_ProtocolCommunity.GSC_USE_COUPON_ACK";
        }
        
        public override void Init()
        {
            GSC_USE_COUPON_ACK.Init(this);
        }
        
        public static void Init(GSC_USE_COUPON_ACK self)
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
		        // Until this runs, Instance returns null and CreateInstance throws. The cast
		        // requires the broker to return a Factory.
		        selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("ProtocolCommunity", 64, new Factory());
            }
		    public static Factory Instance()
		    {
		        return selfInstance;
            }
		    
            public override string repository_id()
            {
                return "WD_ProtocolCommunity.GSC_USE_COUPON_ACK";
            }

            public override ReaL.Protocol Create()
            {
                return new GSC_USE_COUPON_ACK();
            }
            
        }

        public override ReaL.ProtocolFactory factoryObject()
        {
            return GSC_USE_COUPON_ACK.Factory.Instance();
        }
        
        public void CopyFrom(GSC_USE_COUPON_ACK arg)
        {
			// The list copies arg's contents into itself, so this field keeps its own object
			// rather than sharing arg's.
			this.m_GiftList.CopyFrom(arg.m_GiftList);
        }
 
        public bool Compare(GSC_USE_COUPON_ACK arg)
        {
			bool result = true;
			
			result &= this.m_GiftList.Compare(arg.m_GiftList);
			
			return result;
        }
				
        public override void WritePacket(ReaL.Packet packet)
        {
			ReaL.Protocol.Write(packet, this);
			GSC_USE_COUPON_ACK.Write(packet, this);
        }
        
        
        public override void ReadPacket(ReaL.Packet packet)
        {
			GSC_USE_COUPON_ACK arg = this;
            GSC_USE_COUPON_ACK.Read(packet, ref arg);
        }

        
        // static
        public static void Write(ReaL.Packet packet, GSC_USE_COUPON_ACK arg)
        {
			// The whole payload layout comes from GiftInfoList.Write, so a change there changes
			// this message's packet too.
			WD_Struct.GiftInfoList.Write(packet, arg.m_GiftList);
		
			 
        }
        
        public static void Read(ReaL.Packet packet, ref GSC_USE_COUPON_ACK arg)
        {
			WD_Struct.GiftInfoList.Read(packet, ref arg.m_GiftList);
            
        }
        
    }
}
