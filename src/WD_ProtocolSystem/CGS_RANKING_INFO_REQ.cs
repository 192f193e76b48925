/*
 * Defines a serializable request message that carries a string and an integer, with a nested
 * factory that registers the type with ReaL.ProtocolBroker. CreateInstance and factoryObject both
 * go through Factory.selfInstance, which starts null, so Factory.Init must run before either is
 * used. WritePacket writes the base Protocol data and then the two fields, and Read takes the
 * fields back in the same order, so Write and Read must change together.
 */
using System;
using ReaL;
namespace WD_ProtocolSystem{
	[Serializable]
	public class CGS_RANKING_INFO_REQ : Protocol{
		public static CGS_RANKING_INFO_REQ CreateInstance()
		{
			// Gets the object from the registered factory's getProtocol and casts it back to this
			// type.
			return (CGS_RANKING_INFO_REQ)CGS_RANKING_INFO_REQ.Factory.Instance().getProtocol();
		}
		public string m_szGMID = string.Empty;
		public int m_nUserIdentity;

		public CGS_RANKING_INFO_REQ(){}
		public override Protocol Create(){System.Console.Write("ProtocolCreate");return new CGS_RANKING_INFO_REQ();}
		public override string repository_id(){return "WD_ProtocolSystem.CGS_RANKING_INFO_REQ";}

		public override void Init(){Init(this);}
		/// <summary>
		/// Resets both fields to the values their initializers give: an empty string and 0.
		/// </summary>
		public static void Init(CGS_RANKING_INFO_REQ self){self.m_szGMID = string.Empty;
	self.m_nUserIdentity = 0;
	}
		public override ReaL.ProtocolFactory factoryObject(){return CGS_RANKING_INFO_REQ.Factory.Instance();}

		public void CopyFrom(CGS_RANKING_INFO_REQ arg){	m_szGMID = arg.m_szGMID;
	m_nUserIdentity = arg.m_nUserIdentity;
	}
		public bool Compare(CGS_RANKING_INFO_REQ arg)
		{	bool ret = true;
		ret &= m_szGMID == arg.m_szGMID;
		ret &= m_nUserIdentity == arg.m_nUserIdentity;
		return ret;
		}

	
		public override void WritePacket(ReaL.Packet packet){ReaL.Protocol.Write  (packet, (Protocol)this);	CGS_RANKING_INFO_REQ.Write(packet, this);}
		/// <summary>
		/// this cannot be passed by ref, so a local copy of the reference goes to Read, which fills
		/// in the fields of this same object.
		/// </summary>
		public override void ReadPacket(ReaL.Packet packet)	{CGS_RANKING_INFO_REQ data = this;	CGS_RANKING_INFO_REQ.Read(packet, ref data);}
		public static void Write(ReaL.Packet packet, CGS_RANKING_INFO_REQ arg)
		{
			ReaL.Protocol.Write(packet, arg.m_szGMID);
			ReaL.Protocol.Write(packet, arg.m_nUserIdentity);
		}
			public static void Read(ReaL.Packet packet, ref CGS_RANKING_INFO_REQ arg)
		{
			ReaL.Protocol.Read(packet, ref arg.m_szGMID);
			ReaL.Protocol.Read(packet, ref arg.m_nUserIdentity);
		}
			
		// Factory to produce object of the same type.
		public class Factory : ReaL.ProtocolFactory 
		{
			
			public static Factory Instance() {return selfInstance;}
			public static long count = 0;
			public Factory(){}
			public static Factory selfInstance = null;
			/// <summary>
			/// Registers under group "ProtocolSystem" with id 9 and keeps the returned factory as
			/// the shared instance.
			/// </summary>
			public static void Init() {selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("ProtocolSystem",9,new Factory());}

			public override string repository_id(){return "WD_ProtocolSystem.CGS_RANKING_INFO_REQ";}
			public override Protocol Create() {return new CGS_RANKING_INFO_REQ();}
		}
	}
}
