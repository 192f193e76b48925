/*
 * Defines a protocol message carrying one eDirtyFlag value, with a nested factory that
 * ProtocolBroker uses to create it by its repository id. Factory.Init must run first, as
 * idlbase_Init does: CreateInstance and factoryObject both go through selfInstance, which is null
 * until then.
 */
using System;
using ReaL;
using IDL;


namespace IDL
{
[Serializable]
public class DirtyFlag : Protocol
{
	public eDirtyFlag		m_Flag;

	public static DirtyFlag CreateInstance()
	{
		return (DirtyFlag)DirtyFlag.Factory.Instance().getProtocol();
	}
	

	public class Factory : ProtocolFactory
	{
		public static long count;

		public static Factory selfInstance = null;

		public static void Init()
		{
			// Registers a new factory under "idlbase" and keeps the registered instance that
			// ProtocolBroker returns.
			selfInstance = (Factory)ProtocolBroker.registProtocolFactory("idlbase", 0, new Factory());
		}

		public static Factory Instance()
		{
			return selfInstance;
		}


		public override string repository_id()
		{
			return "IDL.DirtyFlag";
		}

		public override Protocol Create()
		{
			return new DirtyFlag();
		}
	}

	//////////////////////////////////////////////////////////////////
	public override Protocol Create()
	{
		Console.Write("ProtocolCreate");
		return new DirtyFlag();
	}

	public override string repository_id()
	{
		return "IDL.DirtyFlag";
	}

	public override void Init()
	{
		Init(this);
	}

	public static void Init(DirtyFlag self)
	{
		self.m_Flag = eDirtyFlag.eDIRTY_NONE;
	}

	///////////////////////////////////////////////////////////////////////
	public override ProtocolFactory factoryObject()
	{
		return DirtyFlag.Factory.Instance();
	}

	public void CopyFrom(DirtyFlag arg)
	{
		m_Flag = arg.m_Flag;
	}

	//동일한지
	public bool Compare(DirtyFlag arg)
	{
		bool isEquals = true;
				
		isEquals &= m_Flag == arg.m_Flag;

		return isEquals;
	}

	public override void WritePacket(Packet packet)
	{
		// WritePacket writes the base Protocol part before the flag, while Read reads only the
		// flag.
		Protocol.Write(packet, (Protocol)this);
		Write(packet, this);
	}

	public override void ReadPacket(Packet packet)
	{
		DirtyFlag protocol = this;
		Read(packet, ref protocol);
	}
	

	public static void Write(Packet packet, DirtyFlag arg)
	{
        // The flag travels as a char and is cast back to eDirtyFlag in Read.
        Protocol.Write(packet, (char)arg.m_Flag);
	}


	public static void Read(Packet packet, ref DirtyFlag arg)
	{
        {
            char protocolByte = '\0';
            Protocol.Read(packet, ref protocolByte);
            arg.m_Flag = (eDirtyFlag)protocolByte;
        }
	}

}


}
