/*
 * Defines a serializable acknowledgement that carries one integer, with a nested factory
 * registered under id 10. CreateInstance works only after Factory.Init has stored the registered
 * factory. The packet holds the base Protocol data followed by that integer.
 */
using System;
using ReaL;
namespace WD_ProtocolSystem{
	[Serializable]
	public class GSC_RANKING_INFO_ACK : Protocol{
		public static GSC_RANKING_INFO_ACK CreateInstance()
		{
			return (GSC_RANKING_INFO_ACK)GSC_RANKING_INFO_ACK.Factory.Instance().getProtocol();
		}
		public int m_nRanking;

		public GSC_RANKING_INFO_ACK(){}
		public override Protocol Create(){System.Console.Write("ProtocolCreate");return new GSC_RANKING_INFO_ACK();}
		public override string repository_id(){return "WD_ProtocolSystem.GSC_RANKING_INFO_ACK";}

		public override void Init(){Init(this);}
		/// <summary>
		/// Zero is the reset value, the same as on a freshly built object.
		/// </summary>
		public static void Init(GSC_RANKING_INFO_ACK self){self.m_nRanking = 0;
	}
		public override ReaL.ProtocolFactory factoryObject(){return GSC_RANKING_INFO_ACK.Factory.Instance();}

		public void CopyFrom(GSC_RANKING_INFO_ACK arg){	m_nRanking = arg.m_nRanking;
	}
		public bool Compare(GSC_RANKING_INFO_ACK arg)
		{	bool ret = true;
		ret &= m_nRanking == arg.m_nRanking;
		return ret;
		}

	
		public override void WritePacket(ReaL.Packet packet){ReaL.Protocol.Write  (packet, (Protocol)this);	GSC_RANKING_INFO_ACK.Write(packet, this);}
		/// <summary>
		/// Read takes its argument by ref, which this cannot be, so a local copy of the reference
		/// is passed and this object's field is filled.
		/// </summary>
		public override void ReadPacket(ReaL.Packet packet)	{GSC_RANKING_INFO_ACK data = this;	GSC_RANKING_INFO_ACK.Read(packet, ref data);}
		public static void Write(ReaL.Packet packet, GSC_RANKING_INFO_ACK arg)
		{
			// Any field added here needs a matching read in Read at the same position.
			ReaL.Protocol.Write(packet, arg.m_nRanking);
		}
			public static void Read(ReaL.Packet packet, ref GSC_RANKING_INFO_ACK arg)
		{
			ReaL.Protocol.Read(packet, ref arg.m_nRanking);
		}
			
		// Factory to produce object of the same type.
		public class Factory : ReaL.ProtocolFactory 
		{
			
			public static Factory Instance() {return selfInstance;}
			public static long count = 0;
			public Factory(){}
			public static Factory selfInstance = null;
			/// <summary>
			/// Registers with id 10 in group "ProtocolSystem". The other messages in this group use
			/// ids 7, 8 and 9.
			/// </summary>
			public static void Init() {selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("ProtocolSystem",10,new Factory());}

			public override string repository_id(){return "WD_ProtocolSystem.GSC_RANKING_INFO_ACK";}
			public override Protocol Create() {return new GSC_RANKING_INFO_ACK();}
		}
	}
}
