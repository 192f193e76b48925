/*
 * Keeps an ordered list of FindUserInfo records and moves it between objects and packets. CopyFrom
 * rebuilds the list from fresh element copies, and Compare matches two lists position by position.
 * The static Write and Read pair lay the list out as an int count followed by each element, using
 * FindUserInfo's own Write and Read, so Read must meet exactly the layout Write produced.
 */
using System.Collections.Generic;
using ReaL;

using WD_Define;

namespace WD_Struct
{
	[System.Serializable]
	public class FindUserList
	{
		public System.Collections.Generic.List<FindUserInfo> elementVector = new List<FindUserInfo>();
		public FindUserList()
		{
			Init();
		}
		
		public void Init()
		{
			elementVector.Clear();
		}
		
		public void CopyFrom(FindUserList arg)
		{
			Init();
			foreach(FindUserInfo pElement in arg.elementVector)
			{
				FindUserInfo pTemp= new FindUserInfo();
				pTemp.CopyFrom(pElement);
				elementVector.Add(pTemp);
			}
		}

		public bool Compare(FindUserList arg)
		{
			if(elementVector.Count!=arg.elementVector.Count)
			{
				return false;
			}
			
			bool result = true;
			for(int nStep0 = 0;nStep0 < elementVector.Count;nStep0++)
			{
				FindUserInfo pCompareElement0 = elementVector[nStep0];
				FindUserInfo pParamElement0 = arg.elementVector[nStep0];
				result &= pCompareElement0.Compare(pParamElement0);				
			}
			return result;
		}
		public static void Write(ReaL.Packet packet, FindUserList arg)
		{
			ReaL.Protocol.Write(packet, arg.elementVector.Count);
			for(int nStep0 = 0;nStep0 < arg.elementVector.Count;nStep0++)
			{
				FindUserInfo pWriteElement0 = arg.elementVector[nStep0];
				FindUserInfo.Write(packet,pWriteElement0);
			}
		}
		/// <summary>
		/// The target list is cleared before the count is read, so its old entries are replaced,
		/// not appended to; a count of 0 or below leaves it empty.
		/// </summary>
		public static void Read(ReaL.Packet packet, ref FindUserList arg)
		{
			int nStep0=0;
			int nCount0=0;
			arg.elementVector.Clear();
			ReaL.Protocol.Read(packet, ref nCount0);
			for(nStep0=0;nStep0<nCount0;nStep0++)
			{
				FindUserInfo pReadElement0= new FindUserInfo();
				FindUserInfo.Read(packet,ref pReadElement0);
				arg.elementVector.Add(pReadElement0);
			}
		}
	}

}
