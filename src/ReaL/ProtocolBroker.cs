using System;
using System.Collections.Generic;

namespace ReaL
{
	/// <summary>
	/// Maps the factory key (group, id) of a frame header to the registered factory. The Init
	/// lists run more than once (every socket that starts registers its groups again), so a key
	/// registered before keeps its first factory, and that one is returned. Sockets read frames on
	/// their own threads while the main thread reads and registers, so the map is locked.
	/// </summary>
	public static class ProtocolBroker
	{
		private static Dictionary<string, ProtocolFactory> sFactoryMap = new Dictionary<string, ProtocolFactory>();

		private static string MakeKey(string szGroup, long nID)
		{
			return szGroup + "/" + nID;
		}

		public static ProtocolFactory registProtocolFactory(string szGroup, long nID, ProtocolFactory kFactory)
		{
			string szKey = MakeKey(szGroup, nID);
			lock (sFactoryMap)
			{
				ProtocolFactory kRegistered;
				if (sFactoryMap.TryGetValue(szKey, out kRegistered))
					return kRegistered;

				kFactory.m_szGroup = szGroup;
				kFactory.m_nID = nID;
				sFactoryMap.Add(szKey, kFactory);
			}
			return kFactory;
		}

		/// <summary>
		/// Reads the header of the packet, makes an object of the class it names, gives it the tag
		/// and reads the body into it. Null when no factory has the key.
		/// </summary>
		public static Protocol createProtocol(Packet packet)
		{
			string szGroup = null;
			long nID = 0;
			long nTag = 0;
			Protocol.Read(packet, ref szGroup);
			Protocol.Read(packet, ref nID);
			Protocol.Read(packet, ref nTag);

			ProtocolFactory kFactory;
			lock (sFactoryMap)
			{
				if (sFactoryMap.TryGetValue(MakeKey(szGroup, nID), out kFactory) == false)
					return null;
			}

			Protocol kProtocol = kFactory.getProtocol();
			kProtocol.m_nTag = nTag;
			kProtocol.ReadPacket(packet);
			return kProtocol;
		}
	}
}
