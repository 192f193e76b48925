/*
 * Pairs a hero index with a byte-sized achievement value as a ReaL.Protocol message, and wraps a
 * list of those in HeroAchievementList. The message class writes an int and then a byte through
 * its static Write and reads them back in the same order. Its nested Factory must be registered by
 * Factory.Init before CreateInstance can reach it. The list class, which is not itself a Protocol,
 * serializes an int count followed by each element through HeroAchievement's static Write and
 * Read.
 */
using System.Collections.Generic;
using ReaL;

using WD_Define;

namespace WD_Struct
{
	[System.Serializable]
	public class HeroAchievement : ReaL.Protocol
	{
		public HeroAchievement()
		{
		}
        public new static HeroAchievement CreateInstance()
        {
            // Relies on Factory.Init having stored selfInstance; before that, Instance() returns
            // null.
            return (HeroAchievement)HeroAchievement.Factory.Instance().getProtocol();
        }
        public override Protocol Create()
        {
            System.Console.Write("ProtocolCreate");
            return new HeroAchievement();
        }
        public override string repository_id()
        {
            return "WD_Struct.HeroAchievement";
        }
        public override void Init()
        {
            Init(this);
        }
        public static void Init(HeroAchievement self)
        {
            self.m_nHeroIndex = 0;
            self.m_bIsAchivement = 0;
        }
        public override ReaL.ProtocolFactory factoryObject()
        {
            return HeroAchievement.Factory.Instance();
        }

		public int m_nHeroIndex;
        /// <summary>
        /// Kept as a byte, not a bool; Init sets it to 0, and Write and Read pass it in that byte
        /// form.
        /// </summary>
        public byte m_bIsAchivement;
		

		public void CopyFrom(HeroAchievement arg)
		{
			m_nHeroIndex = arg.m_nHeroIndex;
			m_bIsAchivement = arg.m_bIsAchivement;
		}

		public bool Compare(HeroAchievement arg)
		{
			bool result = true;
			result &= (m_nHeroIndex == arg.m_nHeroIndex);
			result &= (m_bIsAchivement == arg.m_bIsAchivement);
			return result;
		}
		
		public override void WritePacket(ReaL.Packet packet)
		{
			// The base Protocol part goes first, then the index and the byte value.
			ReaL.Protocol.Write(packet, this);
			HeroAchievement.Write(packet, this);
		}
		
		public override void ReadPacket(ReaL.Packet packet)
		{
			// A local alias stands in for this because a ref argument needs a variable; Read fills
			// its fields in place.
			HeroAchievement arg = this;
			HeroAchievement.Read(packet, ref arg);
		}
		
		public static void Write(ReaL.Packet packet, HeroAchievement arg)
		{
			ReaL.Protocol.Write (packet, arg.m_nHeroIndex);
			ReaL.Protocol.Write (packet, arg.m_bIsAchivement);
		}
		
		public static void Read(ReaL.Packet packet, ref HeroAchievement arg)
		{
			ReaL.Protocol.Read (packet, ref arg.m_nHeroIndex);
			ReaL.Protocol.Read (packet, ref arg.m_bIsAchivement);
		}
		public class Factory : ReaL.ProtocolFactory
		{
			public static long count = 0;
			public static Factory selfInstance = null;
			
			public static void Init()
			{
                // The factory object the broker returns for "WD_Struct" and 59 becomes the one
                // that Instance() and factoryObject() give out.
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("WD_Struct",59,new Factory());
			}
			
			public static Factory Instance()
			{
				return selfInstance;
			}
			
            public override string repository_id()
            {
                return "WD_Struct.HeroAchievement";
            }

            public override Protocol Create()
            {
                return new HeroAchievement();
            }

		}
	}
	
	[System.Serializable]
	public class HeroAchievementList
	{
		public System.Collections.Generic.List<HeroAchievement> elementVector = new List<HeroAchievement>();
		public HeroAchievementList()
		{
			Init();
		}
		
		public void Init()
		{
			elementVector.Clear();
		}
		
		/// <summary>
		/// A new HeroAchievement is built for each source element, so the copy does not share
		/// element objects with arg.
		/// </summary>
		public void CopyFrom(HeroAchievementList arg)
		{
			Init();
			foreach(HeroAchievement pElement in arg.elementVector)
			{
				HeroAchievement pTemp= new HeroAchievement();
				pTemp.CopyFrom(pElement);
				elementVector.Add(pTemp);
			}
		}

		public bool Compare(HeroAchievementList arg)
		{
			if(elementVector.Count!=arg.elementVector.Count)
			{
				return false;
			}
			
			bool result = true;
			for(int nStep0 = 0;nStep0 < elementVector.Count;nStep0++)
			{
				HeroAchievement pCompareElement0 = elementVector[nStep0];
				HeroAchievement pParamElement0 = arg.elementVector[nStep0];
				result &= pCompareElement0.Compare(pParamElement0);				
			}
			return result;
		}
		public static void Write(ReaL.Packet packet, HeroAchievementList arg)
		{
			ReaL.Protocol.Write(packet, arg.elementVector.Count);
			for(int nStep0 = 0;nStep0 < arg.elementVector.Count;nStep0++)
			{
				HeroAchievement pWriteElement0 = arg.elementVector[nStep0];
				HeroAchievement.Write(packet,pWriteElement0);
			}
		}
		public static void Read(ReaL.Packet packet, ref HeroAchievementList arg)
		{
			int nStep0=0;
			int nCount0=0;
			// Clearing first means a decoded list replaces the old contents; a count of 0 or less
			// yields an empty list.
			arg.elementVector.Clear();
			ReaL.Protocol.Read(packet, ref nCount0);
			for(nStep0=0;nStep0<nCount0;nStep0++)
			{
				HeroAchievement pReadElement0= new HeroAchievement();
				HeroAchievement.Read(packet,ref pReadElement0);
				arg.elementVector.Add(pReadElement0);
			}
		}
	}

}
