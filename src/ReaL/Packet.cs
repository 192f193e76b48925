using System;

namespace ReaL
{
	/// <summary>
	/// One frame of the stream that sockets, replays and table files carry. The first
	/// PACKET_HEADER_SIZE bytes are never encrypted: a 4-byte little-endian length of the whole frame
	/// (these 5 bytes included) and one flag byte, FLAG_ENCRYPTED when the rest is encrypted. The rest
	/// is the payload: the header that Protocol.Write(Packet, Protocol) writes, then the body.
	/// Protocol.Write appends at the end; Protocol.Read advances a read cursor that starts after the
	/// prefix. setValidPacket completes a written frame (encrypts the payload when encryption is on,
	/// then fills in the prefix). A frame is decrypted when it is read by its own flag, so frames
	/// written with encryption on and off can be read either way.
	/// </summary>
	public class Packet
	{
		/// <summary>
		/// Encrypt_JW_v100 (AES-256, see GameCore.Utility) is the default: it is the value of an
		/// unset field and of the static setting.
		/// </summary>
		public enum EncryptType
		{
			Encrypt_JW_v100,
			Encrypt_None,
		}

		public const int PACKET_HEADER_SIZE = 5;
		public const byte FLAG_ENCRYPTED = 1;
		private const int ENCRYPT_KEY_SIZE = 32;

		private static EncryptType sEncryptType = EncryptType.Encrypt_JW_v100;
		private static string sEncryptKey = null;
		private static bool sEnableEncrypt = false;

		private byte[] mBuffer = new byte[256];
		private int mSize = PACKET_HEADER_SIZE;
		private int mReadPos = PACKET_HEADER_SIZE;

		public Packet()
		{
		}

		/// <summary>
		/// The key is cut or filled with '0' to the 32 characters AES-256 takes.
		/// </summary>
		public static void SetEncrypt(EncryptType eType, string szKey)
		{
			sEncryptType = eType;
			sEncryptKey = szKey == null ? null : szKey.PadRight(ENCRYPT_KEY_SIZE, '0').Substring(0, ENCRYPT_KEY_SIZE);
		}

		/// <summary>
		/// Turns the encryption of written frames on or off; reading follows each frame's flag.
		/// </summary>
		public static void SetEnableEncrypt(bool bEnable)
		{
			sEnableEncrypt = bEnable;
		}

		public void clear()
		{
			mSize = PACKET_HEADER_SIZE;
			mReadPos = PACKET_HEADER_SIZE;
			mBuffer[4] = 0;
		}

		public byte[] getPacketBuffer()
		{
			return mBuffer;
		}

		public int getPacketSize()
		{
			return mSize;
		}

		public void setValidPacket(bool bValid)
		{
			if (bValid == false)
				return;

			mBuffer[4] = 0;
			if (sEnableEncrypt && sEncryptType != EncryptType.Encrypt_None)
			{
				byte[] kPlain = new byte[mSize - PACKET_HEADER_SIZE];
				Array.Copy(mBuffer, PACKET_HEADER_SIZE, kPlain, 0, kPlain.Length);
				byte[] kEncrypted = Encrypt(kPlain);
				mSize = PACKET_HEADER_SIZE;
				append(kEncrypted, 0, kEncrypted.Length);
				mBuffer[4] = FLAG_ENCRYPTED;
			}
			Array.Copy(BitConverter.GetBytes(mSize), 0, mBuffer, 0, 4);
		}

		/// <summary>
		/// Length of the frame that starts at nOffset, from its prefix.
		/// </summary>
		internal static int GetFrameSize(byte[] kData, int nOffset)
		{
			return BitConverter.ToInt32(kData, nOffset);
		}

		/// <summary>
		/// Takes one whole frame (as PacketBuffer found it) for reading; an encrypted payload is
		/// decrypted here, so the packet then holds the plain frame.
		/// </summary>
		internal void setPacket(byte[] kData, int nOffset, int nSize)
		{
			mSize = 0;
			append(kData, nOffset, nSize);
			if (mBuffer[4] == FLAG_ENCRYPTED)
			{
				byte[] kEncrypted = new byte[nSize - PACKET_HEADER_SIZE];
				Array.Copy(mBuffer, PACKET_HEADER_SIZE, kEncrypted, 0, kEncrypted.Length);
				byte[] kPlain = Decrypt(kEncrypted);
				mSize = PACKET_HEADER_SIZE;
				append(kPlain, 0, kPlain.Length);
				mBuffer[4] = 0;
				Array.Copy(BitConverter.GetBytes(mSize), 0, mBuffer, 0, 4);
			}
			mReadPos = PACKET_HEADER_SIZE;
		}

		internal void append(byte[] kData, int nOffset, int nCount)
		{
			if (mSize + nCount > mBuffer.Length)
				Array.Resize(ref mBuffer, Math.Max(mBuffer.Length * 2, mSize + nCount));
			Array.Copy(kData, nOffset, mBuffer, mSize, nCount);
			mSize += nCount;
		}

		/// <summary>
		/// Moves the read cursor past nCount bytes and returns where they start in getPacketBuffer().
		/// </summary>
		internal int take(int nCount)
		{
			if (nCount < 0 || mReadPos + nCount > mSize)
				throw new InvalidOperationException("read past the end of the packet");
			int nPos = mReadPos;
			mReadPos += nCount;
			return nPos;
		}

		private static byte[] Encrypt(byte[] kPlain)
		{
			return GameCore.Utility.AESEncrypt256(kPlain, sEncryptKey);
		}

		private static byte[] Decrypt(byte[] kEncrypted)
		{
			return GameCore.Utility.AESDecrypt256(kEncrypted, sEncryptKey);
		}
	}
}
