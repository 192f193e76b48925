using System;
using System.Text;

namespace ReaL
{
	/// <summary>
	/// Base of every message, struct and table row. WritePacket writes the header with
	/// Write(Packet, Protocol) and then the body; ReadPacket reads the body only, because
	/// ProtocolBroker.createProtocol has already read the header to pick the class.
	/// Numbers go on the wire little-endian (int 4, short 2, byte 1, float 4, long 8, char 2
	/// bytes); a string is its int byte count followed by its UTF-8 bytes, null going out as empty.
	/// </summary>
	[Serializable]
	public abstract class Protocol
	{
		/// <summary>
		/// Transaction tag: the socket numbers each request, the reply carries the same tag back and
		/// pushes carry 0.
		/// </summary>
		public long m_nTag = 0;

		/// <summary>
		/// Id of the factory this object came from (0 when it was made with new).
		/// </summary>
		public long m_Code = 0;

		public Protocol()
		{
		}

		public abstract Protocol Create();
		public abstract string repository_id();
		public abstract void Init();
		public abstract ProtocolFactory factoryObject();
		public abstract void WritePacket(Packet packet);
		public abstract void ReadPacket(Packet packet);

		/// <summary>
		/// Bytes of the whole frame this object writes.
		/// </summary>
		public int GetSize()
		{
			Packet packet = new Packet();
			WritePacket(packet);
			return packet.getPacketSize();
		}

		/// <summary>
		/// The header: the factory key (group, id) and the tag.
		/// </summary>
		public static void Write(Packet packet, Protocol arg)
		{
			ProtocolFactory kFactory = arg.factoryObject();
			Write(packet, kFactory.m_szGroup);
			Write(packet, kFactory.m_nID);
			Write(packet, arg.m_nTag);
		}

		public static void Write(Packet packet, int arg)
		{
			byte[] kBytes = BitConverter.GetBytes(arg);
			packet.append(kBytes, 0, kBytes.Length);
		}

		public static void Write(Packet packet, short arg)
		{
			byte[] kBytes = BitConverter.GetBytes(arg);
			packet.append(kBytes, 0, kBytes.Length);
		}

		public static void Write(Packet packet, byte arg)
		{
			packet.append(new byte[] { arg }, 0, 1);
		}

		public static void Write(Packet packet, float arg)
		{
			byte[] kBytes = BitConverter.GetBytes(arg);
			packet.append(kBytes, 0, kBytes.Length);
		}

		public static void Write(Packet packet, long arg)
		{
			byte[] kBytes = BitConverter.GetBytes(arg);
			packet.append(kBytes, 0, kBytes.Length);
		}

		public static void Write(Packet packet, char arg)
		{
			byte[] kBytes = BitConverter.GetBytes(arg);
			packet.append(kBytes, 0, kBytes.Length);
		}

		public static void Write(Packet packet, string arg)
		{
			byte[] kBytes = Encoding.UTF8.GetBytes(arg ?? string.Empty);
			Write(packet, kBytes.Length);
			packet.append(kBytes, 0, kBytes.Length);
		}

		public static void Read(Packet packet, ref int arg)
		{
			arg = BitConverter.ToInt32(packet.getPacketBuffer(), packet.take(4));
		}

		public static void Read(Packet packet, ref short arg)
		{
			arg = BitConverter.ToInt16(packet.getPacketBuffer(), packet.take(2));
		}

		public static void Read(Packet packet, ref byte arg)
		{
			arg = packet.getPacketBuffer()[packet.take(1)];
		}

		public static void Read(Packet packet, ref float arg)
		{
			arg = BitConverter.ToSingle(packet.getPacketBuffer(), packet.take(4));
		}

		public static void Read(Packet packet, ref long arg)
		{
			arg = BitConverter.ToInt64(packet.getPacketBuffer(), packet.take(8));
		}

		public static void Read(Packet packet, ref char arg)
		{
			arg = BitConverter.ToChar(packet.getPacketBuffer(), packet.take(2));
		}

		public static void Read(Packet packet, ref string arg)
		{
			int nLength = 0;
			Read(packet, ref nLength);
			arg = Encoding.UTF8.GetString(packet.getPacketBuffer(), packet.take(nLength), nLength);
		}
	}
}
