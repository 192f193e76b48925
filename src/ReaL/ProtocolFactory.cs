using System;

namespace ReaL
{
	/// <summary>
	/// Makes the objects of one Protocol class. ProtocolBroker.registProtocolFactory sets the key
	/// (m_szGroup, m_nID) that the header of every frame of that class carries.
	/// </summary>
	public abstract class ProtocolFactory
	{
		public string m_szGroup = null;
		public long m_nID = 0;

		public ProtocolFactory()
		{
		}

		public abstract Protocol Create();
		public abstract string repository_id();

		/// <summary>
		/// A new object of the factory's class, every call.
		/// </summary>
		public Protocol getProtocol()
		{
			Protocol kProtocol = Create();
			kProtocol.m_Code = m_nID;
			return kProtocol;
		}
	}
}
