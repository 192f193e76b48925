/*
 * Holds six strings, m_szFacebookID and m_szPID_1 through m_szPID_5, and converts them to and from
 * a ReaL.Packet. Its nested Factory registers with ReaL.ProtocolBroker under the number 66 and
 * keeps the result in a static field that CreateInstance and factoryObject read, so Factory.Init
 * has to run first. WritePacket emits the base Protocol data and then the six strings, and Read
 * takes the six strings back in the same order. Init, CopyFrom and Compare cover the same six
 * fields.
 */
namespace WD_ProtocolCommunity
{
    [System.Serializable]
    public class CGS_FACEBOOK_REWARD_REQ : ReaL.Protocol
    {
        /// <summary>
        /// All six strings start as string.Empty rather than null, and Init restores that value, so
        /// a fresh or reset instance never holds a null string.
        /// </summary>
        public string m_szFacebookID = string.Empty;
        public string m_szPID_1 = string.Empty;
        public string m_szPID_2 = string.Empty;
        public string m_szPID_3 = string.Empty;
        public string m_szPID_4 = string.Empty;
        public string m_szPID_5 = string.Empty;

        public static CGS_FACEBOOK_REWARD_REQ CreateInstance()
        {
            return (CGS_FACEBOOK_REWARD_REQ)CGS_FACEBOOK_REWARD_REQ.Factory.Instance().getProtocol();
        }
        
        /// <summary>
        /// Writes "ProtocolCreate" to the console before returning; Factory.Create builds the same
        /// object without that output.
        /// </summary>
        public override ReaL.Protocol Create()
        {
            System.Console.Write("ProtocolCreate");
            return new CGS_FACEBOOK_REWARD_REQ();
        }
        
        public override string repository_id()
        {
            return "WD_ProtocolCommunity.CGS_FACEBOOK_REWARD_REQ";
        }
        
        public override void Init()
        {
            CGS_FACEBOOK_REWARD_REQ.Init(this);
        }
        
        public static void Init(CGS_FACEBOOK_REWARD_REQ self)
        {
            self.m_szFacebookID = string.Empty;
            self.m_szPID_1 = string.Empty;
            self.m_szPID_2 = string.Empty;
            self.m_szPID_3 = string.Empty;
            self.m_szPID_4 = string.Empty;
            self.m_szPID_5 = string.Empty;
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
		        // Casts the broker's return value to Factory, so registration must return a
		        // Factory. Until this line runs, selfInstance is null and CreateInstance throws a
		        // NullReferenceException.
		        selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("ProtocolCommunity", 66, new Factory());
            }
		    public static Factory Instance()
		    {
		        return selfInstance;
            }
		    
            public override string repository_id()
            {
                return "WD_ProtocolCommunity.CGS_FACEBOOK_REWARD_REQ";
            }

            public override ReaL.Protocol Create()
            {
                return new CGS_FACEBOOK_REWARD_REQ();
            }
            
        }

        public override ReaL.ProtocolFactory factoryObject()
        {
            return CGS_FACEBOOK_REWARD_REQ.Factory.Instance();
        }
        
        /// <summary>
        /// Strings are immutable, so copying the references works as a full copy. A null in arg is
        /// copied as null.
        /// </summary>
        public void CopyFrom(CGS_FACEBOOK_REWARD_REQ arg)
        {
			this.m_szFacebookID = arg.m_szFacebookID;
			this.m_szPID_1 = arg.m_szPID_1;
			this.m_szPID_2 = arg.m_szPID_2;
			this.m_szPID_3 = arg.m_szPID_3;
			this.m_szPID_4 = arg.m_szPID_4;
			this.m_szPID_5 = arg.m_szPID_5;
        }
 
        /// <summary>
        /// The == operator on strings compares contents, so two separately built equal strings
        /// match, while an empty string and null do not. The &amp;= chain evaluates all six
        /// comparisons.
        /// </summary>
        public bool Compare(CGS_FACEBOOK_REWARD_REQ arg)
        {
			bool result = true;
			
			result &= this.m_szFacebookID == arg.m_szFacebookID;
			result &= this.m_szPID_1 == arg.m_szPID_1;
			result &= this.m_szPID_2 == arg.m_szPID_2;
			result &= this.m_szPID_3 == arg.m_szPID_3;
			result &= this.m_szPID_4 == arg.m_szPID_4;
			result &= this.m_szPID_5 == arg.m_szPID_5;
			return result;
        }
				
        public override void WritePacket(ReaL.Packet packet)
        {
			ReaL.Protocol.Write(packet, this);
			CGS_FACEBOOK_REWARD_REQ.Write(packet, this);
        }
        
        
        /// <summary>
        /// Fills only the six string fields; the base Protocol data that WritePacket emits first is
        /// not read here.
        /// </summary>
        public override void ReadPacket(ReaL.Packet packet)
        {
			CGS_FACEBOOK_REWARD_REQ arg = this;
            CGS_FACEBOOK_REWARD_REQ.Read(packet, ref arg);
        }

        
        // static
        public static void Write(ReaL.Packet packet, CGS_FACEBOOK_REWARD_REQ arg)
        {
			ReaL.Protocol.Write(packet, arg.m_szFacebookID);
			ReaL.Protocol.Write(packet, arg.m_szPID_1);
			ReaL.Protocol.Write(packet, arg.m_szPID_2);
			ReaL.Protocol.Write(packet, arg.m_szPID_3);
			ReaL.Protocol.Write(packet, arg.m_szPID_4);
			ReaL.Protocol.Write(packet, arg.m_szPID_5);
		
			 
        }
        
        /// <summary>
        /// The order here must match Write field for field; swapping two lines would put each value
        /// into the wrong field.
        /// </summary>
        public static void Read(ReaL.Packet packet, ref CGS_FACEBOOK_REWARD_REQ arg)
        {
			ReaL.Protocol.Read(packet, ref arg.m_szFacebookID);
			ReaL.Protocol.Read(packet, ref arg.m_szPID_1);
			ReaL.Protocol.Read(packet, ref arg.m_szPID_2);
			ReaL.Protocol.Read(packet, ref arg.m_szPID_3);
			ReaL.Protocol.Read(packet, ref arg.m_szPID_4);
			ReaL.Protocol.Read(packet, ref arg.m_szPID_5);
            
        }
        
    }
}
