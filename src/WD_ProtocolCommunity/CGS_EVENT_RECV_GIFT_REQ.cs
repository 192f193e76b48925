/*
 * Holds a gift identity, a GIFT_TYPE, a GIFT_CATEGORY and two ints, and converts them to and from
 * a ReaL.Packet. The nested Factory has to be registered with ReaL.ProtocolBroker through
 * Factory.Init before CreateInstance or factoryObject can work, because both go through the static
 * selfInstance that Init sets. WritePacket emits the base Protocol data and then the five fields
 * in a fixed order, and ReadPacket uses the static Read to take the fields back in that same
 * order. Init, CopyFrom and Compare each walk the same five fields.
 */
namespace WD_ProtocolCommunity
{
    /// <summary>
    /// Marks the class for .NET runtime serialization of its public fields, which is separate from
    /// the packet Write and Read path below.
    /// </summary>
    [System.Serializable]
    public class CGS_EVENT_RECV_GIFT_REQ : ReaL.Protocol
    {
        public long m_llGiftIdentity;
        public WD_Define.GIFT_TYPE m_eGiftType;
        public WD_Define.GIFT_CATEGORY m_eGiftCategory;
        public int m_nValueIndex;
        public int m_nValueCount;

        public static CGS_EVENT_RECV_GIFT_REQ CreateInstance()
        {
            return (CGS_EVENT_RECV_GIFT_REQ)CGS_EVENT_RECV_GIFT_REQ.Factory.Instance().getProtocol();
        }
        
        /// <summary>
        /// Unlike Factory.Create, this override first writes "ProtocolCreate" to the console and
        /// then returns a fresh instance with its field defaults.
        /// </summary>
        public override ReaL.Protocol Create()
        {
            System.Console.Write("ProtocolCreate");
            return new CGS_EVENT_RECV_GIFT_REQ();
        }
        
        public override string repository_id()
        {
            return "WD_ProtocolCommunity.CGS_EVENT_RECV_GIFT_REQ";
        }
        
        public override void Init()
        {
            CGS_EVENT_RECV_GIFT_REQ.Init(this);
        }
        
        /// <summary>
        /// Resets all five fields: both numbers to 0, and the two enums to GIFT_NORMAL and
        /// GC_NORMAL.
        /// </summary>
        public static void Init(CGS_EVENT_RECV_GIFT_REQ self)
        {
            self.m_llGiftIdentity = 0;
            self.m_eGiftType = WD_Define.GIFT_TYPE.GIFT_NORMAL;
            self.m_eGiftCategory = WD_Define.GIFT_CATEGORY.GC_NORMAL;
            self.m_nValueIndex = 0;
            self.m_nValueCount = 0;
        }

        public class Factory : ReaL.ProtocolFactory
        {
            public static long count = 0;
            
            public Factory()
			{
			}

		    /// <summary>
		    /// Stays null until Init runs. Instance returns it as is, so CreateInstance throws a
		    /// NullReferenceException if it is called before Factory.Init.
		    /// </summary>
		    public static Factory selfInstance = null;
		    public static void Init()
		    {
		        // The broker's return value is cast to Factory, so registration must hand back a
		        // Factory object. 60 is the number this class passes alongside the string
		        // "ProtocolCommunity".
		        selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("ProtocolCommunity", 60, new Factory());
            }
		    public static Factory Instance()
		    {
		        return selfInstance;
            }
		    
            public override string repository_id()
            {
                return "WD_ProtocolCommunity.CGS_EVENT_RECV_GIFT_REQ";
            }

            public override ReaL.Protocol Create()
            {
                return new CGS_EVENT_RECV_GIFT_REQ();
            }
            
        }

        public override ReaL.ProtocolFactory factoryObject()
        {
            return CGS_EVENT_RECV_GIFT_REQ.Factory.Instance();
        }
        
        public void CopyFrom(CGS_EVENT_RECV_GIFT_REQ arg)
        {
			this.m_llGiftIdentity = arg.m_llGiftIdentity;
			this.m_eGiftType = arg.m_eGiftType;
			this.m_eGiftCategory = arg.m_eGiftCategory;
			this.m_nValueIndex = arg.m_nValueIndex;
			this.m_nValueCount = arg.m_nValueCount;
        }
 
        /// <summary>
        /// Uses the non-short-circuit &amp;= so every field is compared even after a mismatch; the
        /// result is true only when all five match. A null arg throws.
        /// </summary>
        public bool Compare(CGS_EVENT_RECV_GIFT_REQ arg)
        {
			bool result = true;
			
			result &= this.m_llGiftIdentity == arg.m_llGiftIdentity;
			result &= this.m_eGiftType == arg.m_eGiftType;
			result &= this.m_eGiftCategory == arg.m_eGiftCategory;
			result &= this.m_nValueIndex == arg.m_nValueIndex;
			result &= this.m_nValueCount == arg.m_nValueCount;
			return result;
        }
				
        public override void WritePacket(ReaL.Packet packet)
        {
			ReaL.Protocol.Write(packet, this);
			CGS_EVENT_RECV_GIFT_REQ.Write(packet, this);
        }
        
        
        public override void ReadPacket(ReaL.Packet packet)
        {
			// arg is a second reference to this object, needed only because Read takes its
			// parameter by ref; the field writes inside Read land on this instance.
			CGS_EVENT_RECV_GIFT_REQ arg = this;
            CGS_EVENT_RECV_GIFT_REQ.Read(packet, ref arg);
        }

        
        // static
        public static void Write(ReaL.Packet packet, CGS_EVENT_RECV_GIFT_REQ arg)
        {
			ReaL.Protocol.Write(packet, arg.m_llGiftIdentity);
			// Each enum is narrowed to a 16-bit char before it is written, so in the default
			// unchecked context only values 0 to 65535 survive; an enum value of 65537 would go
			// out as 1.
			ReaL.Protocol.Write(packet, (char)arg.m_eGiftType);
			ReaL.Protocol.Write(packet, (char)arg.m_eGiftCategory);
			ReaL.Protocol.Write(packet, arg.m_nValueIndex);
			ReaL.Protocol.Write(packet, arg.m_nValueCount);
		
			 
        }
        
        public static void Read(ReaL.Packet packet, ref CGS_EVENT_RECV_GIFT_REQ arg)
        {
			// Reads must follow Write's exact order (long, char, char, int, int), so a change to
			// one method needs the same change in the other.
			ReaL.Protocol.Read(packet, ref arg.m_llGiftIdentity);
			// The enum is read into a char temporary that starts at '\0' and is then cast back to
			// the enum type, mirroring the char narrowing in Write.
			char CGS_EVENT_RECV_GIFT_REQ_m_eGiftType = (char)(new char());
			ReaL.Protocol.Read(packet, ref CGS_EVENT_RECV_GIFT_REQ_m_eGiftType);
			arg.m_eGiftType = (WD_Define.GIFT_TYPE)CGS_EVENT_RECV_GIFT_REQ_m_eGiftType;
			char CGS_EVENT_RECV_GIFT_REQ_m_eGiftCategory = (char)(new char());
			ReaL.Protocol.Read(packet, ref CGS_EVENT_RECV_GIFT_REQ_m_eGiftCategory);
			arg.m_eGiftCategory = (WD_Define.GIFT_CATEGORY)CGS_EVENT_RECV_GIFT_REQ_m_eGiftCategory;
			ReaL.Protocol.Read(packet, ref arg.m_nValueIndex);
			ReaL.Protocol.Read(packet, ref arg.m_nValueCount);
            
        }
        
    }
}
