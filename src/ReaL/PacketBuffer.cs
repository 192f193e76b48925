using System;

namespace ReaL
{
	/// <summary>
	/// Collects the bytes of a stream as they arrive (socket reads, file chunks) and hands out whole
	/// frames: readPacket returns false until the frame at the front is complete, however the
	/// bytes were split between addBuffer calls.
	/// </summary>
	public class PacketBuffer
	{
		private byte[] mBuffer = new byte[8192];
		private int mStart = 0;
		private int mEnd = 0;

		public PacketBuffer()
		{
		}

		public void Init()
		{
			mStart = 0;
			mEnd = 0;
		}

		public void addBuffer(byte[] kData, int nSize)
		{
			int nUsed = mEnd - mStart;
			if (mEnd + nSize > mBuffer.Length)
			{
				byte[] kBuffer = mBuffer;
				if (nUsed + nSize > mBuffer.Length)
					kBuffer = new byte[Math.Max(mBuffer.Length * 2, nUsed + nSize)];
				Array.Copy(mBuffer, mStart, kBuffer, 0, nUsed);
				mBuffer = kBuffer;
				mStart = 0;
				mEnd = nUsed;
			}
			Array.Copy(kData, 0, mBuffer, mEnd, nSize);
			mEnd += nSize;
		}

		/// <summary>
		/// Moves the next whole frame into kPacket. The frame leaves the buffer before it is
		/// decoded, so a frame that fails to decrypt is not met again.
		/// </summary>
		public bool readPacket(ref Packet kPacket)
		{
			int nUsed = mEnd - mStart;
			if (nUsed < Packet.PACKET_HEADER_SIZE)
				return false;

			int nFrameSize = Packet.GetFrameSize(mBuffer, mStart);
			if (nFrameSize < Packet.PACKET_HEADER_SIZE || nFrameSize > nUsed)
				return false;

			if (kPacket == null)
				kPacket = new Packet();

			int nOffset = mStart;
			mStart += nFrameSize;
			kPacket.setPacket(mBuffer, nOffset, nFrameSize);
			return true;
		}
	}
}
