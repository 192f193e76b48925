/*
 * Defines a serializable notification that holds a single string, with a nested factory registered
 * under id 8 in group "ProtocolSystem". CreateInstance needs Factory.Init to have stored the
 * factory first. WritePacket sends the base Protocol data and then the string, and Read reads only
 * the string back.
 */
using System;
using ReaL;
namespace WD_ProtocolSystem{
	[Serializable]
	public class GSC_IMMEDIATE_NOTICE_NTF : Protocol{
		public static GSC_IMMEDIATE_NOTICE_NTF CreateInstance()
		{
			return (GSC_IMMEDIATE_NOTICE_NTF)GSC_IMMEDIATE_NOTICE_NTF.Factory.Instance().getProtocol();
		}
		public string m_szNotice = string.Empty;

		public GSC_IMMEDIATE_NOTICE_NTF(){}
		public override Protocol Create(){System.Console.Write("ProtocolCreate");return new GSC_IMMEDIATE_NOTICE_NTF();}
		public override string repository_id(){return "WD_ProtocolSystem.GSC_IMMEDIATE_NOTICE_NTF";}

		public override void Init(){Init(this);}
		/// <summary>
		/// Sets the text back to empty, which matches the field initializer.
		/// </summary>
		public static void Init(GSC_IMMEDIATE_NOTICE_NTF self){self.m_szNotice = string.Empty;
	}
		public override ReaL.ProtocolFactory factoryObject(){return GSC_IMMEDIATE_NOTICE_NTF.Factory.Instance();}

		/// <summary>
		/// Copies the string reference, so both objects then share the same immutable string.
		/// </summary>
		public void CopyFrom(GSC_IMMEDIATE_NOTICE_NTF arg){	m_szNotice = arg.m_szNotice;
	}
		public bool Compare(GSC_IMMEDIATE_NOTICE_NTF arg)
		{	bool ret = true;
		// Compares the text by value, so two notices that are both empty compare equal.
		ret &= m_szNotice == arg.m_szNotice;
		return ret;
		}

	
		public override void WritePacket(ReaL.Packet packet){ReaL.Protocol.Write  (packet, (Protocol)this);	GSC_IMMEDIATE_NOTICE_NTF.Write(packet, this);}
		public override void ReadPacket(ReaL.Packet packet)	{GSC_IMMEDIATE_NOTICE_NTF data = this;	GSC_IMMEDIATE_NOTICE_NTF.Read(packet, ref data);}
		public static void Write(ReaL.Packet packet, GSC_IMMEDIATE_NOTICE_NTF arg)
		{
			ReaL.Protocol.Write(packet, arg.m_szNotice);
		}
			public static void Read(ReaL.Packet packet, ref GSC_IMMEDIATE_NOTICE_NTF arg)
		{
			ReaL.Protocol.Read(packet, ref arg.m_szNotice);
		}
			
		// Factory to produce object of the same type.
		public class Factory : ReaL.ProtocolFactory 
		{
			
			public static Factory Instance() {return selfInstance;}
			public static long count = 0;
			public Factory(){}
			public static Factory selfInstance = null;
			/// <summary>
			/// The returned factory, cast to Factory, becomes what Instance returns. Before this
			/// call, Instance returns null.
			/// </summary>
			public static void Init() {selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("ProtocolSystem",8,new Factory());}

			public override string repository_id(){return "WD_ProtocolSystem.GSC_IMMEDIATE_NOTICE_NTF";}
			public override Protocol Create() {return new GSC_IMMEDIATE_NOTICE_NTF();}
		}
	}
}
