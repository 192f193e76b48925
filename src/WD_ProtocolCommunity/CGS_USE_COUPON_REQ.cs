/*
 * Carries one string, m_szCouponCode, and moves it to and from a ReaL.Packet. Factory.Init must
 * register the nested Factory with ReaL.ProtocolBroker under the number 63 before CreateInstance
 * or factoryObject are used, since both read the static selfInstance that Init sets. WritePacket
 * writes the base Protocol data and then the string, while ReadPacket reads back only the string.
 */
namespace WD_ProtocolCommunity
{
    [System.Serializable]
    public class CGS_USE_COUPON_REQ : ReaL.Protocol
    {
        /// <summary>
        /// Starts as string.Empty, and Init restores string.Empty rather than null.
        /// </summary>
        public string m_szCouponCode = string.Empty;

        public static CGS_USE_COUPON_REQ CreateInstance()
        {
            return (CGS_USE_COUPON_REQ)CGS_USE_COUPON_REQ.Factory.Instance().getProtocol();
        }
        
        public override ReaL.Protocol Create()
        {
            // This path prints "ProtocolCreate" to the console, while Factory.Create returns the
            // same kind of object silently.
            System.Console.Write("ProtocolCreate");
            return new CGS_USE_COUPON_REQ();
        }
        
        public override string repository_id()
        {
            return "WD_ProtocolCommunity.CGS_USE_COUPON_REQ";
        }
        
        public override void Init()
        {
            CGS_USE_COUPON_REQ.Init(this);
        }
        
        public static void Init(CGS_USE_COUPON_REQ self)
        {
            self.m_szCouponCode = string.Empty;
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
		        selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("ProtocolCommunity", 63, new Factory());
            }
		    public static Factory Instance()
		    {
		        return selfInstance;
            }
		    
            public override string repository_id()
            {
                return "WD_ProtocolCommunity.CGS_USE_COUPON_REQ";
            }

            public override ReaL.Protocol Create()
            {
                return new CGS_USE_COUPON_REQ();
            }
            
        }

        public override ReaL.ProtocolFactory factoryObject()
        {
            return CGS_USE_COUPON_REQ.Factory.Instance();
        }
        
        public void CopyFrom(CGS_USE_COUPON_REQ arg)
        {
			this.m_szCouponCode = arg.m_szCouponCode;
        }
 
        public bool Compare(CGS_USE_COUPON_REQ arg)
        {
			bool result = true;
			
			// String == compares by content and is case-sensitive, so "ABC" and "abc" compare
			// unequal.
			result &= this.m_szCouponCode == arg.m_szCouponCode;
			
			return result;
        }
				
        public override void WritePacket(ReaL.Packet packet)
        {
			ReaL.Protocol.Write(packet, this);
			CGS_USE_COUPON_REQ.Write(packet, this);
        }
        
        
        public override void ReadPacket(ReaL.Packet packet)
        {
			// arg points at this same object and exists only to satisfy Read's ref parameter.
			CGS_USE_COUPON_REQ arg = this;
            CGS_USE_COUPON_REQ.Read(packet, ref arg);
        }

        
        // static
        public static void Write(ReaL.Packet packet, CGS_USE_COUPON_REQ arg)
        {
			ReaL.Protocol.Write(packet, arg.m_szCouponCode);
		
			 
        }
        
        public static void Read(ReaL.Packet packet, ref CGS_USE_COUPON_REQ arg)
        {
			ReaL.Protocol.Read(packet, ref arg.m_szCouponCode);
            
        }
        
    }
}
