/*
 * Holds one short, m_wErrorCode, and converts it to and from a ReaL.Packet. Factory.Init registers
 * the nested Factory with ReaL.ProtocolBroker under the number 65, and CreateInstance and
 * factoryObject rely on the static selfInstance that call sets. WritePacket writes the base
 * Protocol data and then the short, while ReadPacket reads back only the short.
 */
namespace WD_ProtocolCommunity
{
    [System.Serializable]
    public class GSC_USE_COUPON_NAK : ReaL.Protocol
    {
        /// <summary>
        /// A short, limited to -32768 to 32767; construction and Init leave it at 0.
        /// </summary>
        public short m_wErrorCode;

        public static GSC_USE_COUPON_NAK CreateInstance()
        {
            return (GSC_USE_COUPON_NAK)GSC_USE_COUPON_NAK.Factory.Instance().getProtocol();
        }
        
        public override ReaL.Protocol Create()
        {
            // Prints "ProtocolCreate" to the console, unlike Factory.Create.
            System.Console.Write("ProtocolCreate");
            return new GSC_USE_COUPON_NAK();
        }
        
        public override string repository_id()
        {
            return "WD_ProtocolCommunity.GSC_USE_COUPON_NAK";
        }
        
        public override void Init()
        {
            GSC_USE_COUPON_NAK.Init(this);
        }
        
        public static void Init(GSC_USE_COUPON_NAK self)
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
		        // Before this runs, selfInstance is null, so CreateInstance throws. The cast
		        // requires the broker to return a Factory.
		        selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("ProtocolCommunity", 65, new Factory());
            }
		    public static Factory Instance()
		    {
		        return selfInstance;
            }
		    
            public override string repository_id()
            {
                return "WD_ProtocolCommunity.GSC_USE_COUPON_NAK";
            }

            public override ReaL.Protocol Create()
            {
                return new GSC_USE_COUPON_NAK();
            }
            
        }

        public override ReaL.ProtocolFactory factoryObject()
        {
            return GSC_USE_COUPON_NAK.Factory.Instance();
        }
        
        public void CopyFrom(GSC_USE_COUPON_NAK arg)
        {
			this.m_wErrorCode = arg.m_wErrorCode;
        }
 
        public bool Compare(GSC_USE_COUPON_NAK arg)
        {
			bool result = true;
			
			// The single equality decides the result. A null arg throws.
			result &= this.m_wErrorCode == arg.m_wErrorCode;
			
			return result;
        }
				
        public override void WritePacket(ReaL.Packet packet)
        {
			ReaL.Protocol.Write(packet, this);
			GSC_USE_COUPON_NAK.Write(packet, this);
        }
        
        
        public override void ReadPacket(ReaL.Packet packet)
        {
			// arg is the same object as this and exists only for Read's ref parameter.
			GSC_USE_COUPON_NAK arg = this;
            GSC_USE_COUPON_NAK.Read(packet, ref arg);
        }

        
        // static
        public static void Write(ReaL.Packet packet, GSC_USE_COUPON_NAK arg)
        {
			ReaL.Protocol.Write(packet, arg.m_wErrorCode);
		
			 
        }
        
        public static void Read(ReaL.Packet packet, ref GSC_USE_COUPON_NAK arg)
        {
			ReaL.Protocol.Read(packet, ref arg.m_wErrorCode);
            
        }
        
    }
}
