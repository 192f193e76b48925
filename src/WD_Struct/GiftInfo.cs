/*
 * Describes one gift entry as a ReaL.Protocol message, with ten fields, their defaults, copy and
 * equality helpers, and a fixed packet layout shared by the static Write and Read. Instances come
 * either straight from Create or, through CreateInstance, from the nested Factory, which
 * Factory.Init has to register with ProtocolBroker before that path can work. WritePacket and
 * ReadPacket route the object through the same static layout.
 */
using ReaL;

using WD_Define;

namespace WD_Struct
{
	[System.Serializable]
	public class GiftInfo : ReaL.Protocol
	{
		public GiftInfo()
		{
		}
        /// <summary>
        /// Goes through Factory.Instance(), which is null until Factory.Init has run, and casts
        /// whatever getProtocol returns to GiftInfo.
        /// </summary>
        public new static GiftInfo CreateInstance()
        {
            return (GiftInfo)GiftInfo.Factory.Instance().getProtocol();
        }
        public override Protocol Create()
        {
            System.Console.Write("ProtocolCreate");
            return new GiftInfo();
        }
        public override string repository_id()
        {
            return "WD_Struct.GiftInfo";
        }
        public override void Init()
        {
            Init(this);
        }
        /// <summary>
        /// Resets all ten fields, setting the strings to empty rather than null; Write then sends
        /// them as they are.
        /// </summary>
        public static void Init(GiftInfo self)
        {
            self.m_llGiftKey = 0L;
            self.m_eGiftType = WD_Define.GIFT_TYPE.GIFT_NORMAL;
            self.m_eGiftCategory = WD_Define.GIFT_CATEGORY.GC_NORMAL;
            self.m_szSenderNick = string.Empty;
            self.m_nMailBoxIndex = 0;
            self.m_nRemainSec = 0;
            self.m_nHeroRentCount = 0;
            self.m_nValueIndex = 0;
            self.m_nValueCount = 0;
            self.m_szMessage = string.Empty;
        }
        public override ReaL.ProtocolFactory factoryObject()
        {
            return GiftInfo.Factory.Instance();
        }

		public long m_llGiftKey;
		public WD_Define.GIFT_TYPE m_eGiftType;
		public WD_Define.GIFT_CATEGORY m_eGiftCategory;
		public string m_szSenderNick = string.Empty;
		public int m_nMailBoxIndex;
		public int m_nRemainSec;
		public short m_nHeroRentCount;
		public int m_nValueIndex;
		public int m_nValueCount;
		public string m_szMessage = string.Empty;
		

		/// <summary>
		/// Copies field by field; the two strings are assigned by reference, and because strings
		/// are immutable, later changes to one object do not reach the other.
		/// </summary>
		public void CopyFrom(GiftInfo arg)
		{
			m_llGiftKey = arg.m_llGiftKey;
			m_eGiftType = arg.m_eGiftType;
			m_eGiftCategory = arg.m_eGiftCategory;
			m_szSenderNick = arg.m_szSenderNick;
			m_nMailBoxIndex = arg.m_nMailBoxIndex;
			m_nRemainSec = arg.m_nRemainSec;
			m_nHeroRentCount = arg.m_nHeroRentCount;
			m_nValueIndex = arg.m_nValueIndex;
			m_nValueCount = arg.m_nValueCount;
			m_szMessage = arg.m_szMessage;
		}

		public bool Compare(GiftInfo arg)
		{
			bool result = true;
			result &= (m_llGiftKey == arg.m_llGiftKey);
			result &= (m_eGiftType == arg.m_eGiftType);
			result &= (m_eGiftCategory == arg.m_eGiftCategory);
			result &= (m_szSenderNick == arg.m_szSenderNick);
			result &= (m_nMailBoxIndex == arg.m_nMailBoxIndex);
			result &= (m_nRemainSec == arg.m_nRemainSec);
			result &= (m_nHeroRentCount == arg.m_nHeroRentCount);
			result &= (m_nValueIndex == arg.m_nValueIndex);
			result &= (m_nValueCount == arg.m_nValueCount);
			result &= (m_szMessage == arg.m_szMessage);
			return result;
		}
		
		public override void WritePacket(ReaL.Packet packet)
		{
			// The base Protocol part for this object goes out first, then the field layout from
			// the static Write.
			ReaL.Protocol.Write(packet, this);
			GiftInfo.Write(packet, this);
		}
		
		public override void ReadPacket(ReaL.Packet packet)
		{
			// A ref argument needs a variable and this cannot be passed by ref, so a local alias
			// is used; Read only fills fields, so this object receives the values.
			GiftInfo arg = this;
			GiftInfo.Read(packet, ref arg);
		}
		
		/// <summary>
		/// Field order here is the wire layout and must stay identical to Read below; both enums
		/// are narrowed to char on the way out and cast back on reading.
		/// </summary>
		public static void Write(ReaL.Packet packet, GiftInfo arg)
		{
			ReaL.Protocol.Write (packet, arg.m_llGiftKey);
			ReaL.Protocol.Write(packet, (char)arg.m_eGiftType);
			ReaL.Protocol.Write(packet, (char)arg.m_eGiftCategory);
			ReaL.Protocol.Write (packet, arg.m_szSenderNick);
			ReaL.Protocol.Write (packet, arg.m_nMailBoxIndex);
			ReaL.Protocol.Write (packet, arg.m_nRemainSec);
			ReaL.Protocol.Write (packet, arg.m_nHeroRentCount);
			ReaL.Protocol.Write (packet, arg.m_nValueIndex);
			ReaL.Protocol.Write (packet, arg.m_nValueCount);
			ReaL.Protocol.Write (packet, arg.m_szMessage);
		}
		
		public static void Read(ReaL.Packet packet, ref GiftInfo arg)
		{
			ReaL.Protocol.Read (packet, ref arg.m_llGiftKey);
            // The enums are read into char temporaries and then cast, matching the char form Write
            // used.
            char m_eGiftType = '\0';
			ReaL.Protocol.Read(packet, ref m_eGiftType);
			arg.m_eGiftType = (WD_Define.GIFT_TYPE)m_eGiftType;
			char m_eGiftCategory = '\0';
			ReaL.Protocol.Read(packet, ref m_eGiftCategory);
			arg.m_eGiftCategory = (WD_Define.GIFT_CATEGORY)m_eGiftCategory;
			ReaL.Protocol.Read (packet, ref arg.m_szSenderNick);
			ReaL.Protocol.Read (packet, ref arg.m_nMailBoxIndex);
			ReaL.Protocol.Read (packet, ref arg.m_nRemainSec);
			ReaL.Protocol.Read (packet, ref arg.m_nHeroRentCount);
			ReaL.Protocol.Read (packet, ref arg.m_nValueIndex);
			ReaL.Protocol.Read (packet, ref arg.m_nValueCount);
			ReaL.Protocol.Read (packet, ref arg.m_szMessage);
		}
		public class Factory : ReaL.ProtocolFactory
		{
			public static long count = 0;
			public static Factory selfInstance = null;
			
			public static void Init()
			{
                // Stores the factory that the broker returns for "WD_Struct" and 58, and
                // Instance() hands out that stored object afterwards.
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("WD_Struct",58,new Factory());
			}
			
			public static Factory Instance()
			{
				return selfInstance;
			}
			
			public override string repository_id()
			{
				return "WD_Struct.GiftInfo";
            }

            public override Protocol Create()
            {
                return new GiftInfo();
            }

		}
	}

}
