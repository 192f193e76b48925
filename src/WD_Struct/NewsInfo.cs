/*
 * Carries one news entry as a ReaL.Protocol object holding a key, news type, read state, message
 * text and elapsed seconds. Its static Write and Read share one field order, with both enums
 * narrowed to char. WritePacket emits the base Protocol part and then that layout, while
 * ReadPacket reads only the layout. Factory.Init must register the nested Factory before
 * CreateInstance or factoryObject return anything but null.
 */
using ReaL;

using WD_Define;

namespace WD_Struct
{
	[System.Serializable]
	public class NewsInfo : ReaL.Protocol
	{
		public NewsInfo()
		{
		}
        public new static NewsInfo CreateInstance()
        {
            return (NewsInfo)NewsInfo.Factory.Instance().getProtocol();
        }
        /// <summary>
        /// Logs "ProtocolCreate" and returns a new NewsInfo without calling Init.
        /// </summary>
        public override Protocol Create()
        {
            System.Console.Write("ProtocolCreate");
            return new NewsInfo();
        }
        public override string repository_id()
        {
            return "WD_Struct.NewsInfo";
        }
        public override void Init()
        {
            Init(this);
        }
        public static void Init(NewsInfo self)
        {
            self.m_nNewsKey = 0;
            self.m_eNewsType = WD_Define.NEWS_TYPE.NT_FRIEND_REQUEST;
            self.m_eReadType = WD_Define.MSG_READ_TYPE.MRT_NOT_READ;
            self.m_szMessage = string.Empty;
            self.m_nElaspedSec = 0;
        }
        public override ReaL.ProtocolFactory factoryObject()
        {
            return NewsInfo.Factory.Instance();
        }

		public int m_nNewsKey;
		public WD_Define.NEWS_TYPE m_eNewsType;
		public WD_Define.MSG_READ_TYPE m_eReadType;
		public string m_szMessage = string.Empty;
		public int m_nElaspedSec;
		

		public void CopyFrom(NewsInfo arg)
		{
			m_nNewsKey = arg.m_nNewsKey;
			m_eNewsType = arg.m_eNewsType;
			m_eReadType = arg.m_eReadType;
			m_szMessage = arg.m_szMessage;
			m_nElaspedSec = arg.m_nElaspedSec;
		}

		/// <summary>
		/// True only when all five fields match; strings are compared by value.
		/// </summary>
		public bool Compare(NewsInfo arg)
		{
			bool result = true;
			result &= (m_nNewsKey == arg.m_nNewsKey);
			result &= (m_eNewsType == arg.m_eNewsType);
			result &= (m_eReadType == arg.m_eReadType);
			result &= (m_szMessage == arg.m_szMessage);
			result &= (m_nElaspedSec == arg.m_nElaspedSec);
			return result;
		}
		
		public override void WritePacket(ReaL.Packet packet)
		{
			ReaL.Protocol.Write(packet, this);
			NewsInfo.Write(packet, this);
		}
		
		public override void ReadPacket(ReaL.Packet packet)
		{
			// Read updates fields in place, so passing a local alias of this by ref fills this
			// object.
			NewsInfo arg = this;
			NewsInfo.Read(packet, ref arg);
		}
		
		/// <summary>
		/// Wire order is key, news type as char, read state as char, message, then elapsed seconds;
		/// Read below follows it exactly.
		/// </summary>
		public static void Write(ReaL.Packet packet, NewsInfo arg)
		{
			ReaL.Protocol.Write (packet, arg.m_nNewsKey);
			ReaL.Protocol.Write(packet, (char)arg.m_eNewsType);
			ReaL.Protocol.Write(packet, (char)arg.m_eReadType);
			ReaL.Protocol.Write (packet, arg.m_szMessage);
			ReaL.Protocol.Write (packet, arg.m_nElaspedSec);
		}
		
		public static void Read(ReaL.Packet packet, ref NewsInfo arg)
		{
			ReaL.Protocol.Read (packet, ref arg.m_nNewsKey);
            // Enums are decoded through char temporaries and cast back.
            char m_eNewsType = '\0';
			ReaL.Protocol.Read(packet, ref m_eNewsType);
			arg.m_eNewsType = (WD_Define.NEWS_TYPE)m_eNewsType;
			char m_eReadType = '\0';
			ReaL.Protocol.Read(packet, ref m_eReadType);
			arg.m_eReadType = (WD_Define.MSG_READ_TYPE)m_eReadType;
			ReaL.Protocol.Read (packet, ref arg.m_szMessage);
			ReaL.Protocol.Read (packet, ref arg.m_nElaspedSec);
		}
		public class Factory : ReaL.ProtocolFactory
		{
			public static long count = 0;
			public static Factory selfInstance = null;
			
			public static void Init()
			{
                // Stores what the broker returns for "WD_Struct" and 57 as the single instance
                // that Instance() gives out.
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("WD_Struct",57,new Factory());
			}
			
			public static Factory Instance()
			{
				return selfInstance;
			}
			
			public override string repository_id()
			{
				return "WD_Struct.NewsInfo";
            }

            public override Protocol Create()
            {
                return new NewsInfo();
            }

		}
	}

}
