/*
 * Wraps a list of FriendInfo entries with copy, equality and packet helpers that all walk the list
 * in index order. On the wire the list is an int count and then each FriendInfo as written by
 * FriendInfo.Write, and Read rebuilds it with a new FriendInfo per entry.
 */
using System.Collections.Generic;
using ReaL;

using WD_Define;

namespace WD_Struct
{
	[System.Serializable]
	public class FriendList
	{
		public System.Collections.Generic.List<FriendInfo> elementVector = new List<FriendInfo>();
		public FriendList()
		{
			Init();
		}
		
		public void Init()
		{
			elementVector.Clear();
		}
		
		public void CopyFrom(FriendList arg)
		{
			Init();
			foreach(FriendInfo pElement in arg.elementVector)
			{
				FriendInfo pTemp= new FriendInfo();
				pTemp.CopyFrom(pElement);
				elementVector.Add(pTemp);
			}
		}

		/// <summary>
		/// Differing counts give false at once; otherwise every pair is compared, since &amp;=
		/// evaluates each Compare even after a mismatch, and two empty lists count as equal.
		/// </summary>
		public bool Compare(FriendList arg)
		{
			if(elementVector.Count!=arg.elementVector.Count)
			{
				return false;
			}
			
			bool result = true;
			for(int nStep0 = 0;nStep0 < elementVector.Count;nStep0++)
			{
				FriendInfo pCompareElement0 = elementVector[nStep0];
				FriendInfo pParamElement0 = arg.elementVector[nStep0];
				result &= pCompareElement0.Compare(pParamElement0);				
			}
			return result;
		}
		public static void Write(ReaL.Packet packet, FriendList arg)
		{
			ReaL.Protocol.Write(packet, arg.elementVector.Count);
			for(int nStep0 = 0;nStep0 < arg.elementVector.Count;nStep0++)
			{
				FriendInfo pWriteElement0 = arg.elementVector[nStep0];
				FriendInfo.Write(packet,pWriteElement0);
			}
		}
		public static void Read(ReaL.Packet packet, ref FriendList arg)
		{
			int nStep0=0;
			int nCount0=0;
			arg.elementVector.Clear();
			ReaL.Protocol.Read(packet, ref nCount0);
			for(nStep0=0;nStep0<nCount0;nStep0++)
			{
				FriendInfo pReadElement0= new FriendInfo();
				FriendInfo.Read(packet,ref pReadElement0);
				arg.elementVector.Add(pReadElement0);
			}
		}
	}

}
