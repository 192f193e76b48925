/*
 * Holds a single short, m_wErrorCode, and converts it to and from a ReaL.Packet. Factory.Init
 * registers the nested Factory with ReaL.ProtocolBroker under the number 62, and CreateInstance
 * and factoryObject both go through the static selfInstance that this call sets. WritePacket emits
 * the base Protocol data followed by the short, and ReadPacket reads back only the short.
 */
namespace WD_ProtocolCommunity
{
    [System.Serializable]
    public class GSC_EVENT_RECV_GIFT_NAK : ReaL.Protocol
    {
        /// <summary>
        /// A short, so only -32768 to 32767 can be carried; construction and Init both leave it at
        /// 0.
        /// </summary>
        public short m_wErrorCode;

        public static GSC_EVENT_RECV_GIFT_NAK CreateInstance()
        {
            return (GSC_EVENT_RECV_GIFT_NAK)GSC_EVENT_RECV_GIFT_NAK.Factory.Instance().getProtocol();
        }
        
        /// <summary>
        /// Besides building the object, this override writes "ProtocolCreate" to the console, which
        /// Factory.Create does not.
        /// </summary>
        public override ReaL.Protocol Create()
        {
            System.Console.Write("ProtocolCreate");
            return new GSC_EVENT_RECV_GIFT_NAK();
        }
        
        public override string repository_id()
        {
            return "WD_ProtocolCommunity.GSC_EVENT_RECV_GIFT_NAK";
        }
        
        public override void Init()
        {
            GSC_EVENT_RECV_GIFT_NAK.Init(this);
        }
        
        public static void Init(GSC_EVENT_RECV_GIFT_NAK self)
        {
            self.m_wErrorCode = 0;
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
		        // Until this runs, Instance returns null and CreateInstance throws a
		        // NullReferenceException. The cast requires the broker to return a Factory.
		        selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("ProtocolCommunity", 62, new Factory());
            }
		    public static Factory Instance()
		    {
		        return selfInstance;
            }
		    
            public override string repository_id()
            {
                return "WD_ProtocolCommunity.GSC_EVENT_RECV_GIFT_NAK";
            }

            public override ReaL.Protocol Create()
            {
                return new GSC_EVENT_RECV_GIFT_NAK();
            }
            
        }

        public override ReaL.ProtocolFactory factoryObject()
        {
            return GSC_EVENT_RECV_GIFT_NAK.Factory.Instance();
        }
        
        public void CopyFrom(GSC_EVENT_RECV_GIFT_NAK arg)
        {
			this.m_wErrorCode = arg.m_wErrorCode;
        }
 
        public bool Compare(GSC_EVENT_RECV_GIFT_NAK arg)
        {
			bool result = true;
			
			// With one field, Compare reduces to this single equality. A null arg throws.
			result &= this.m_wErrorCode == arg.m_wErrorCode;
			
			return result;
        }
				
        public override void WritePacket(ReaL.Packet packet)
        {
			ReaL.Protocol.Write(packet, this);
			GSC_EVENT_RECV_GIFT_NAK.Write(packet, this);
        }
        
        
        public override void ReadPacket(ReaL.Packet packet)
        {
			// arg is another reference to this instance, needed because Read takes its parameter
			// by ref.
			GSC_EVENT_RECV_GIFT_NAK arg = this;
            GSC_EVENT_RECV_GIFT_NAK.Read(packet, ref arg);
        }

        
        // static
        public static void Write(ReaL.Packet packet, GSC_EVENT_RECV_GIFT_NAK arg)
        {
			ReaL.Protocol.Write(packet, arg.m_wErrorCode);
		
			 
        }
        
        public static void Read(ReaL.Packet packet, ref GSC_EVENT_RECV_GIFT_NAK arg)
        {
			ReaL.Protocol.Read(packet, ref arg.m_wErrorCode);
            
        }
        
    }
}
