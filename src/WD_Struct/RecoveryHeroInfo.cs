/*
 * Pairs a long hero identity with a remaining-seconds count as a ReaL.Protocol message and
 * collects such entries in RecoveryHeroList. A single entry travels as the long and then the int,
 * through the static Write and Read that WritePacket and ReadPacket use. The list, not itself a
 * Protocol, writes an int count and then each entry; reading clears it and then rebuilds one new
 * entry per counted item. The nested Factory must be registered by Factory.Init before
 * CreateInstance can be used.
 */
using System.Collections.Generic;
using ReaL;

using WD_Define;

namespace WD_Struct
{
	[System.Serializable]
	public class RecoveryHeroInfo : ReaL.Protocol
	{
		public RecoveryHeroInfo()
		{
		}
        public new static RecoveryHeroInfo CreateInstance()
        {
            // Depends on Factory.Init having set selfInstance, since Instance() returns that field
            // as it is.
            return (RecoveryHeroInfo)RecoveryHeroInfo.Factory.Instance().getProtocol();
        }
        public override Protocol Create()
        {
            System.Console.Write("ProtocolCreate");
            return new RecoveryHeroInfo();
        }
        public override string repository_id()
        {
            return "WD_Struct.RecoveryHeroInfo";
        }
        public override void Init()
        {
            Init(this);
        }
        public static void Init(RecoveryHeroInfo self)
        {
            self.m_llHeroIdentity = 0L;
            self.m_nRemainSec = 0;
        }
        public override ReaL.ProtocolFactory factoryObject()
        {
            return RecoveryHeroInfo.Factory.Instance();
        }

		public long m_llHeroIdentity;
		public int m_nRemainSec;
		

		public void CopyFrom(RecoveryHeroInfo arg)
		{
			m_llHeroIdentity = arg.m_llHeroIdentity;
			m_nRemainSec = arg.m_nRemainSec;
		}

		public bool Compare(RecoveryHeroInfo arg)
		{
			bool result = true;
			result &= (m_llHeroIdentity == arg.m_llHeroIdentity);
			result &= (m_nRemainSec == arg.m_nRemainSec);
			return result;
		}
		
		public override void WritePacket(ReaL.Packet packet)
		{
			// The base Protocol part precedes the two fields.
			ReaL.Protocol.Write(packet, this);
			RecoveryHeroInfo.Write(packet, this);
		}
		
		public override void ReadPacket(ReaL.Packet packet)
		{
			RecoveryHeroInfo arg = this;
			RecoveryHeroInfo.Read(packet, ref arg);
		}
		
		/// <summary>
		/// The long goes first and then the int; Read must keep this order.
		/// </summary>
		public static void Write(ReaL.Packet packet, RecoveryHeroInfo arg)
		{
			ReaL.Protocol.Write (packet, arg.m_llHeroIdentity);
			ReaL.Protocol.Write (packet, arg.m_nRemainSec);
		}
		
		public static void Read(ReaL.Packet packet, ref RecoveryHeroInfo arg)
		{
			ReaL.Protocol.Read (packet, ref arg.m_llHeroIdentity);
			ReaL.Protocol.Read (packet, ref arg.m_nRemainSec);
		}
		public class Factory : ReaL.ProtocolFactory
		{
			public static long count = 0;
			public static Factory selfInstance = null;
			
			public static void Init()
			{
                // The factory the broker returns for "WD_Struct" and 60 is kept as the shared
                // instance.
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("WD_Struct",60,new Factory());
			}
			
			public static Factory Instance()
			{
				return selfInstance;
			}
			
			public override string repository_id()
			{
                return "WD_Struct.RecoveryHeroInfo";
			}

            public override Protocol Create()
            {
                return new RecoveryHeroInfo();
            }

		}
	}
	
	[System.Serializable]
	public class RecoveryHeroList
	{
		public System.Collections.Generic.List<RecoveryHeroInfo> elementVector = new List<RecoveryHeroInfo>();
		public RecoveryHeroList()
		{
			Init();
		}
		
		public void Init()
		{
			elementVector.Clear();
		}
		
		/// <summary>
		/// Each source entry is copied into a new RecoveryHeroInfo, so later changes to arg's
		/// entries do not reach this list.
		/// </summary>
		public void CopyFrom(RecoveryHeroList arg)
		{
			Init();
			foreach(RecoveryHeroInfo pElement in arg.elementVector)
			{
				RecoveryHeroInfo pTemp= new RecoveryHeroInfo();
				pTemp.CopyFrom(pElement);
				elementVector.Add(pTemp);
			}
		}

		/// <summary>
		/// A length mismatch returns false straight away; otherwise each position is compared and
		/// all results are ANDed, so order matters and two empty lists count as equal.
		/// </summary>
		public bool Compare(RecoveryHeroList arg)
		{
			if(elementVector.Count!=arg.elementVector.Count)
			{
				return false;
			}
			
			bool result = true;
			for(int nStep0 = 0;nStep0 < elementVector.Count;nStep0++)
			{
				RecoveryHeroInfo pCompareElement0 = elementVector[nStep0];
				RecoveryHeroInfo pParamElement0 = arg.elementVector[nStep0];
				result &= pCompareElement0.Compare(pParamElement0);				
			}
			return result;
		}
		public static void Write(ReaL.Packet packet, RecoveryHeroList arg)
		{
			ReaL.Protocol.Write(packet, arg.elementVector.Count);
			for(int nStep0 = 0;nStep0 < arg.elementVector.Count;nStep0++)
			{
				RecoveryHeroInfo pWriteElement0 = arg.elementVector[nStep0];
				RecoveryHeroInfo.Write(packet,pWriteElement0);
			}
		}
		public static void Read(ReaL.Packet packet, ref RecoveryHeroList arg)
		{
			int nStep0=0;
			int nCount0=0;
			// Clearing before reading the count makes the call replace, not extend, the list; a
			// count of 0 or less gives an empty list.
			arg.elementVector.Clear();
			ReaL.Protocol.Read(packet, ref nCount0);
			for(nStep0=0;nStep0<nCount0;nStep0++)
			{
				RecoveryHeroInfo pReadElement0= new RecoveryHeroInfo();
				RecoveryHeroInfo.Read(packet,ref pReadElement0);
				arg.elementVector.Add(pReadElement0);
			}
		}
	}

}
