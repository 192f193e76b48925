/*
 * Holds one short, m_wErrorCode, and converts it to and from a ReaL.Packet. Factory.Init registers
 * the nested Factory with ReaL.ProtocolBroker under the number 59 and must run before
 * CreateInstance or factoryObject, because both use the static selfInstance it sets. WritePacket
 * writes the base Protocol data and then the short, and Read takes back only the short.
 */
namespace WD_ProtocolCommunity
{
    [System.Serializable]
    public class GSC_USER_RANKING_NAK : ReaL.Protocol
    {
        /// <summary>
        /// Stored as a short, so only values from -32768 to 32767 can be carried. Construction and
        /// Init leave it at 0.
        /// </summary>
        public short m_wErrorCode;

        public static GSC_USER_RANKING_NAK CreateInstance()
        {
            return (GSC_USER_RANKING_NAK)GSC_USER_RANKING_NAK.Factory.Instance().getProtocol();
        }
        
        public override ReaL.Protocol Create()
        {
            // Prints "ProtocolCreate" to the console before returning; Factory.Create skips that
            // output.
            System.Console.Write("ProtocolCreate");
            return new GSC_USER_RANKING_NAK();
        }
        
        public override string repository_id()
        {
            return "WD_ProtocolCommunity.GSC_USER_RANKING_NAK";
        }
        
        public override void Init()
        {
            GSC_USER_RANKING_NAK.Init(this);
        }
        
        public static void Init(GSC_USER_RANKING_NAK self)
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
		        // The cast requires the broker to return a Factory. Before this runs, Instance
		        // returns null and CreateInstance throws.
		        selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("ProtocolCommunity", 59, new Factory());
            }
		    public static Factory Instance()
		    {
		        return selfInstance;
            }
		    
            public override string repository_id()
            {
                return "WD_ProtocolCommunity.GSC_USER_RANKING_NAK";
            }

            public override ReaL.Protocol Create()
            {
                return new GSC_USER_RANKING_NAK();
            }
            
        }

        public override ReaL.ProtocolFactory factoryObject()
        {
            return GSC_USER_RANKING_NAK.Factory.Instance();
        }
        
        public void CopyFrom(GSC_USER_RANKING_NAK arg)
        {
			this.m_wErrorCode = arg.m_wErrorCode;
        }
 
        public bool Compare(GSC_USER_RANKING_NAK arg)
        {
			bool result = true;
			
			// With one field, Compare reduces to this single equality. A null arg throws a
			// NullReferenceException.
			result &= this.m_wErrorCode == arg.m_wErrorCode;
			
			return result;
        }
				
        public override void WritePacket(ReaL.Packet packet)
        {
			ReaL.Protocol.Write(packet, this);
			GSC_USER_RANKING_NAK.Write(packet, this);
        }
        
        
        public override void ReadPacket(ReaL.Packet packet)
        {
			// arg refers to this same object and only satisfies Read's ref parameter.
			GSC_USER_RANKING_NAK arg = this;
            GSC_USER_RANKING_NAK.Read(packet, ref arg);
        }

        
        // static
        public static void Write(ReaL.Packet packet, GSC_USER_RANKING_NAK arg)
        {
			ReaL.Protocol.Write(packet, arg.m_wErrorCode);
		
			 
        }
        
        public static void Read(ReaL.Packet packet, ref GSC_USER_RANKING_NAK arg)
        {
			ReaL.Protocol.Read(packet, ref arg.m_wErrorCode);
            
        }
        
    }
}
