/*
 * Describes a building entry as a ReaL.Protocol message with a building index, a state, a
 * NetFloatPos position, a mirror setting and a hero index, and VisitBuildingList holds several of
 * them. The position is a nested object that is initialized, copied, compared and serialized
 * through NetFloatPos's own methods, while the two enums travel as char. The list writes an int
 * count and then each entry, and reading replaces its contents. The nested Factory has to be
 * registered by Factory.Init before CreateInstance works.
 */
using System.Collections.Generic;
using ReaL;

using WD_Define;

namespace WD_Struct
{
	[System.Serializable]
	public class VisitBuildingInfo : ReaL.Protocol
	{
		public VisitBuildingInfo()
		{
		}
        public new static VisitBuildingInfo CreateInstance()
        {
            return (VisitBuildingInfo)VisitBuildingInfo.Factory.Instance().getProtocol();
        }
        public override Protocol Create()
        {
            System.Console.Write("ProtocolCreate");
            return new VisitBuildingInfo();
        }
        public override string repository_id()
        {
            return "WD_Struct.VisitBuildingInfo";
        }
        public override void Init()
        {
            Init(this);
        }
        public static void Init(VisitBuildingInfo self)
        {
            self.m_nBuildingIndex = 0;
            self.m_eBuildingState = WD_Define.BUILDING_STATE.BS_NONE;
            // m_stPos is created by its field initializer, so Init resets that existing object
            // rather than creating one.
            self.m_stPos.Init();
            self.m_eMirror = WD_Define.MIRROR_TYPE.M_180;
            self.m_nHeroIndex = 0;
        }
        public override ReaL.ProtocolFactory factoryObject()
        {
            return VisitBuildingInfo.Factory.Instance();
        }

		public int m_nBuildingIndex;
		public WD_Define.BUILDING_STATE m_eBuildingState;
		/// <summary>
		/// Each VisitBuildingInfo owns its own NetFloatPos from construction, and CopyFrom and Init
		/// work on it in place.
		/// </summary>
		public NetFloatPos m_stPos = new NetFloatPos();
		public WD_Define.MIRROR_TYPE m_eMirror;
		public int m_nHeroIndex;
		

		public void CopyFrom(VisitBuildingInfo arg)
		{
			m_nBuildingIndex = arg.m_nBuildingIndex;
			m_eBuildingState = arg.m_eBuildingState;
			// The position is copied into this object's own NetFloatPos instead of sharing arg's.
			m_stPos.CopyFrom(arg.m_stPos);
			m_eMirror = arg.m_eMirror;
			m_nHeroIndex = arg.m_nHeroIndex;
		}

		public bool Compare(VisitBuildingInfo arg)
		{
			bool result = true;
			result &= (m_nBuildingIndex == arg.m_nBuildingIndex);
			result &= (m_eBuildingState == arg.m_eBuildingState);
			// Position equality is left to NetFloatPos.Compare.
			result &= (m_stPos.Compare(arg.m_stPos));
			result &= (m_eMirror == arg.m_eMirror);
			result &= (m_nHeroIndex == arg.m_nHeroIndex);
			return result;
		}
		
		public override void WritePacket(ReaL.Packet packet)
		{
			ReaL.Protocol.Write(packet, this);
			VisitBuildingInfo.Write(packet, this);
		}
		
		public override void ReadPacket(ReaL.Packet packet)
		{
			// A local alias of this is passed by ref; Read sets fields on it and may replace
			// m_stPos, but never reassigns the alias itself.
			VisitBuildingInfo arg = this;
			VisitBuildingInfo.Read(packet, ref arg);
		}
		
		public static void Write(ReaL.Packet packet, VisitBuildingInfo arg)
		{
			ReaL.Protocol.Write (packet, arg.m_nBuildingIndex);
			ReaL.Protocol.Write(packet, (char)arg.m_eBuildingState);
			// The position sits between the state and mirror chars, so Read must decode it at the
			// same point.
			NetFloatPos.Write (packet, arg.m_stPos);
			ReaL.Protocol.Write(packet, (char)arg.m_eMirror);
			ReaL.Protocol.Write (packet, arg.m_nHeroIndex);
		}
		
		public static void Read(ReaL.Packet packet, ref VisitBuildingInfo arg)
		{
			ReaL.Protocol.Read (packet, ref arg.m_nBuildingIndex);
            char m_eBuildingState = '\0';
			ReaL.Protocol.Read(packet, ref m_eBuildingState);
			arg.m_eBuildingState = (WD_Define.BUILDING_STATE)m_eBuildingState;
			// Passed by ref, so NetFloatPos.Read may either fill or replace this object's
			// position.
			NetFloatPos.Read (packet, ref arg.m_stPos);
			char m_eMirror = '\0';
			ReaL.Protocol.Read(packet, ref m_eMirror);
			arg.m_eMirror = (WD_Define.MIRROR_TYPE)m_eMirror;
			ReaL.Protocol.Read (packet, ref arg.m_nHeroIndex);
		}
		public class Factory : ReaL.ProtocolFactory
		{
			public static long count = 0;
			public static Factory selfInstance = null;
			
			public static void Init()
			{
				// Registers under "WD_Struct" and 55 and keeps the returned factory for
				// Instance().
				selfInstance = (Factory)ProtocolBroker.registProtocolFactory("WD_Struct",55,new Factory());
			}
			
			public static Factory Instance()
			{
				return selfInstance;
			}
			
			public override string repository_id()
			{
                return "WD_Struct.VisitBuildingInfo";
			}

            public override Protocol Create()
            {
                return new VisitBuildingInfo();
            }

		}
	}
	
	[System.Serializable]
	public class VisitBuildingList
	{
		public System.Collections.Generic.List<VisitBuildingInfo> elementVector = new List<VisitBuildingInfo>();
		public VisitBuildingList()
		{
			Init();
		}
		
		public void Init()
		{
			elementVector.Clear();
		}
		
		/// <summary>
		/// After clearing, builds a fresh VisitBuildingInfo for each source entry, each with its
		/// own NetFloatPos.
		/// </summary>
		public void CopyFrom(VisitBuildingList arg)
		{
			Init();
			foreach(VisitBuildingInfo pElement in arg.elementVector)
			{
				VisitBuildingInfo pTemp= new VisitBuildingInfo();
				pTemp.CopyFrom(pElement);
				elementVector.Add(pTemp);
			}
		}

		public bool Compare(VisitBuildingList arg)
		{
			if(elementVector.Count!=arg.elementVector.Count)
			{
				return false;
			}
			
			bool result = true;
			for(int nStep0 = 0;nStep0 < elementVector.Count;nStep0++)
			{
				VisitBuildingInfo pCompareElement0 = elementVector[nStep0];
				VisitBuildingInfo pParamElement0 = arg.elementVector[nStep0];
				result &= pCompareElement0.Compare(pParamElement0);				
			}
			return result;
		}
		public static void Write(ReaL.Packet packet, VisitBuildingList arg)
		{
			ReaL.Protocol.Write(packet, arg.elementVector.Count);
			for(int nStep0 = 0;nStep0 < arg.elementVector.Count;nStep0++)
			{
				VisitBuildingInfo pWriteElement0 = arg.elementVector[nStep0];
				VisitBuildingInfo.Write(packet,pWriteElement0);
			}
		}
		public static void Read(ReaL.Packet packet, ref VisitBuildingList arg)
		{
			int nStep0=0;
			int nCount0=0;
			// Old entries are dropped before the count is read; a count of 0 or less leaves the
			// list empty.
			arg.elementVector.Clear();
			ReaL.Protocol.Read(packet, ref nCount0);
			for(nStep0=0;nStep0<nCount0;nStep0++)
			{
				VisitBuildingInfo pReadElement0= new VisitBuildingInfo();
				VisitBuildingInfo.Read(packet,ref pReadElement0);
				arg.elementVector.Add(pReadElement0);
			}
		}
	}
}
