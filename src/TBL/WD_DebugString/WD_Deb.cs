/*
 * Defines the debug-string record, an index plus message text, with its packet encoding and the
 * static list and map that hold the loaded table. Values writes and reads its two fields in a
 * fixed order through Packet. Its nested Factory is registered once with ProtocolBroker under the
 * name WD_DebugString. ExcelLoad fills the containers from the "WD_Deb" sheet, picking the message
 * column by language code, and WriteFile emits one packet per list entry.
 */
using System;
using System.IO;
using System.Collections.Generic;
using ReaL;

namespace TBL.WD_DebugString
{
	/*
	* Values
	* 디버그 스트링
	*/
	public class WD_Deb
	{
		[System.Serializable]
		public class Values : Protocol
		{
			public int	ETCMessageIndex	= 0;	// 디버그 스트링의 인덱스
			public string	Message	= string.Empty;	// 디버그 스트링 내용

			public Values()
			{
			}
			public override Protocol Create()
			{
				return new WD_Deb.Values();
			}
			public override string repository_id()
			{
				return "TBL.WD_DebugString.WD_Deb";
			}
			public override void Init()
			{
				Init(this);
			}
			public static void Init(WD_Deb.Values self)
			{
				self.ETCMessageIndex		= 0;
				self.Message		= string.Empty;
			}
			public override ProtocolFactory factoryObject()
			{
				return WD_Deb.Values.Factory.Instance();
			}
			public void CopyFrom(WD_Deb.Values arg)
			{
				ETCMessageIndex		= arg.ETCMessageIndex;
				Message			= arg.Message;
			}
			public bool Compare(WD_Deb.Values arg)
			{
				bool	result = true;
				result &= ETCMessageIndex == arg.ETCMessageIndex;
				result &= Message == arg.Message;
				return result;
			}
			public override void WritePacket(Packet	packet)
			{
				Protocol.Write(packet, (Protocol)this);
				Write(packet, this);
			}
			public override void ReadPacket(Packet	packet)
			{
				WD_Deb.Values value = this;
				Read(packet, ref value);
			}
			public static void Write(Packet packet, WD_Deb.Values	arg)
			{
				//--Write Fixed Length Code
				//--Key Field
				Write(packet, arg.ETCMessageIndex);
				Write(packet, arg.Message);
			}
			/// <summary>
			/// Fields are read in the same order Write emits them, so a field added to one method
			/// must be added to the other at the same position.
			/// </summary>
			public static void Read(Packet packet, ref	WD_Deb.Values	arg)
			{
				//--Key Field
				Read(packet, ref arg.ETCMessageIndex);
				Read(packet, ref arg.Message);
			}
			public class Factory : ProtocolFactory
			{
				static public Factory selfInstance = null;
				public static void Init()
				{
					if (WD_Deb.Values.Factory.selfInstance != null)
						return;

					// The null check makes repeat calls return at once, so each ReadStream can
					// call Init; the object the broker returns is kept as the single instance.
					WD_Deb.Values.Factory.selfInstance = (WD_Deb.Values.Factory)ProtocolBroker.registProtocolFactory("WD_DebugString", 0, new Factory());
				}

				public static Factory Instance()
				{
					return WD_Deb.Values.Factory.selfInstance;
				}
				public override string repository_id()
				{
					return "TBL.WD_DebugString.WD_Deb";
				}
				public override Protocol Create()
				{
					return new WD_Deb.Values();
				}
			}
		}
		/// <summary>
		/// list keeps entries in load order; map is keyed by ETCMessageIndex, and a later Add with
		/// the same index replaces the earlier map entry while list keeps both.
		/// </summary>
		public static List<Values>	list = new List<Values>();
		public static Dictionary<int, Values>	map = new Dictionary<int, Values>();

		public static void	Add(Values item)
		{
			list.Add(item);
			//--Key Field
			map[item.ETCMessageIndex] = item;
		}
		public static void	ExcelLoad(string path,string language, string languageType)
		{
			int	j = 0;
			int	i = 0;
			ExcelImporter	excel = new ExcelImporter();
			try
			{
				excel.Open(path);
				string[,] chars	= excel.GetSheet("WD_Deb",language);

				list.Clear();
				// Row indices 0 to 3 are skipped. A first cell of EOF in any letter case, or an
				// empty one, ends the table, and a cell starting with '#' skips that row.
				for (j = 4; j < chars.GetLength(0); j ++) {
					Values	item = new Values();
					if (chars[j, 0].ToUpper() == "EOF" || chars[j, 0].Length == 0) {
						break;
					}
					if (chars[j, 0][0] == '#') {
						continue;
					}

					item.ETCMessageIndex	= Convert.ToInt32	(chars[j, 0]);		i ++;	//디버그 스트링의 인덱스
					// KOR reads column 2, ENG column 3, THA column 4 and PER column 5; any other
					// code leaves Message empty. Column 1 is never read.
					if(languageType == "KOR"){
						item.Message		= Convert.ToString	(chars[j, 2]);		i ++;	//디버그 스트링 내용
					}else if(languageType == "ENG"){
						item.Message		= Convert.ToString	(chars[j, 3]);		i ++;	//디버그 스트링 내용
					}else if(languageType == "THA"){
						item.Message		= Convert.ToString	(chars[j, 4]);		i ++;	//디버그 스트링 내용
					}else if(languageType == "PER"){
						item.Message		= Convert.ToString	(chars[j, 5]);		i ++;	//디버그 스트링 내용
					}
					foreach(Values saveItem in list){
						//--Key Field
						if(saveItem.ETCMessageIndex == item.ETCMessageIndex){
							throw (new Exception("WD_Deb.ETCMessageIndex:"+saveItem.ETCMessageIndex+") Duplicated!!"));
						}
					}
					Add(item);
				}
			}
			catch(Exception e)
			{
				// Any failure, including a non-numeric key or the duplicate check, is rethrown
				// with the 1-based row, so a failure at j = 4 reports row 5, and a letter from i +
				// 65, where 0 gives 'A'.
				throw (new Exception(" convert failure : excel(WD_DebugString).sheet(WD_Deb)" + " row:" + (j + 1) + " col:" + Convert.ToChar(i + 65) + "\n" + e.ToString()));
			}
			excel.Dispose();
		}
		public static void	ReadString(Dictionary<string, string> map)
		{
		}
		public static void WriteFile(Stream stream)
		{
			Packet packet = new Packet();
			foreach(Values item in list)
			{
				packet.clear();
				item.WritePacket(packet);
				packet.setValidPacket(true);

				stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
			}
		}

	};//public class WD_Deb
}
