/*
 * Keeps a spreadsheet-built table of quest rows in the static list and map; each row is a Values
 * record holding a short key and an int quest index. ExcelLoad parses sheet rows into Values and
 * stores each one through Add. WriteFile serialises every listed row into its own packet and
 * appends the bytes to a stream. Values.Factory.Init has to run before factoryObject is used,
 * because Instance returns null until that registration happens.
 */
namespace TBL.WD_UserDefault
{
	using System;
	using System.IO;
	using System.Collections.Generic;

	public class UesrQuest
	{
		[Serializable]
    	public class Values : ReaL.Protocol
		{
			///<value>기본키</value>
			public short UesrQuest_AutoIndex;

			///<value>Quest AutoIndex</value>
			public int UserQuest_Index;


			public Values() : base()
			{
			}

			public override ReaL.Protocol Create()
			{
				return new UesrQuest.Values();
			}

			public override string repository_id()
			{
				return "TBL.WD_UserDefault.UesrQuest";
			}

			public override void Init()
			{
				Init(this);
			}


			static public void Init(Values self)
			{
				self.UesrQuest_AutoIndex = 0;
				self.UserQuest_Index = 0;
			}

			public override ReaL.ProtocolFactory factoryObject() { return (UesrQuest.Values.Factory.Instance()); }

			public void CopyFrom(Values arg)
			{
				UesrQuest_AutoIndex = arg.UesrQuest_AutoIndex;
				UserQuest_Index = arg.UserQuest_Index;
			}

			/// <summary>
			/// Returns true only when both fields are equal; once one comparison is false, the
			/// &amp;&amp; chain skips the rest.
			/// </summary>
			public bool Compare(Values arg)
			{
				bool checkDirty = true;
				checkDirty = checkDirty && (this.UesrQuest_AutoIndex == arg.UesrQuest_AutoIndex);
				checkDirty = checkDirty && (this.UserQuest_Index == arg.UserQuest_Index);
				return (checkDirty);
			}

			/// <summary>
			/// The base protocol data is written first, then the two fields in the order used by
			/// the static Write. Read pulls the fields back in that same order, so the two must
			/// change together.
			/// </summary>
			public override void WritePacket(ReaL.Packet packet)
			{
				ReaL.Protocol.Write(packet, this);
				Write(packet, this);
			}

			public override void ReadPacket(ReaL.Packet packet)
			{
				UesrQuest.Values arg = this;
			    Read(packet, ref arg);
			}

			static public void Write(ReaL.Packet packet, UesrQuest.Values arg)
			{
				ReaL.Protocol.Write(packet, arg.UesrQuest_AutoIndex);
				ReaL.Protocol.Write(packet, arg.UserQuest_Index);
			}

			static public void Read(ReaL.Packet packet, ref UesrQuest.Values arg)
			{
				ReaL.Protocol.Read(packet, ref arg.UesrQuest_AutoIndex);
				ReaL.Protocol.Read(packet, ref arg.UserQuest_Index);
			}
	    	public class Factory : ReaL.ProtocolFactory
			{
				public static Factory selfInstance = null;

				public Factory() : base()
				{
				}

				/// <summary>
				/// Registers one factory with the broker under the "WD_UserDefault" group with the
				/// number 2. UserBuilding and UserInfo use 1 and 0 in the same group. Any later
				/// call returns at the null check, so the factory is registered only once.
				/// </summary>
				static public void Init() 
				{
					if (selfInstance != null)
					{
						return;
					}

					selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_UserDefault", 
									2, new Values.Factory());
				}

				static public Values.Factory Instance()
				{
					return (selfInstance);
				}

				public override string repository_id() { return ("TBL.WD_UserDefault.UesrQuest"); }
				public override ReaL.Protocol Create() { return new Values(); }
			}
    	}


		///<value>목록</value>
		static public List<WD_UserDefault.UesrQuest.Values> list = new List<WD_UserDefault.UesrQuest.Values>();
		///<value>UesrQuest_AutoIndex로 검색</value>
		static public Dictionary<short, WD_UserDefault.UesrQuest.Values> map = new Dictionary<short, WD_UserDefault.UesrQuest.Values>();

		/// <summary>
		/// Appends the row to list and indexes it by key. If a key repeats, the map indexer
		/// replaces the earlier entry, while list keeps both.
		/// </summary>
		static public void Add(WD_UserDefault.UesrQuest.Values item)
		{
			list.Add(item);
			map[item.UesrQuest_AutoIndex] = item;
		}

		static public void ExcelLoad(string path, string language)
		{ 
			int __row = 0;
			int __col = 0;

			const int __START_ROW = 4;

			ExcelImporter reader = new ExcelImporter();
			
			try
			{
				reader.Open(path);
				string[,] excellanguage = reader.GetSheet("UesrQuest", language);
				list.Clear();
				// Row indexes start at __START_ROW 4, the fifth sheet row, and the loop stops at
				// the sheet's last row if no EOF marker appears first.
				for (__row = __START_ROW; __row < excellanguage.GetLength(0); ++__row)
				{
					// EOF ')
					if (excellanguage[__row, 0].ToUpper() == "EOF" || excellanguage[__row, 0].Length == 0)
					{
						// An empty first cell ends the load here, before the '#' test reads its
						// first character, so that test never indexes an empty string.
						break;
					}
					// 주석처리 #
					if (excellanguage[__row, 0][0] == '#')
					{
						continue;
					}

					WD_UserDefault.UesrQuest.Values newValue = new WD_UserDefault.UesrQuest.Values();
					// Convert.ToInt16 throws on text that is not a number or falls outside
					// -32768..32767, such as "40000". The catch then reports the failure with its
					// row.
					newValue.UesrQuest_AutoIndex = Convert.ToInt16(excellanguage[__row, 0]);
					++__col;
					newValue.UserQuest_Index = Convert.ToInt32(excellanguage[__row, 1]);
					++__col;

					// This is a linear scan over the rows already loaded. A repeated key aborts
					// the whole load instead of reaching Add.
					foreach (WD_UserDefault.UesrQuest.Values elem in list)
					{
						if (elem.UesrQuest_AutoIndex == newValue.UesrQuest_AutoIndex)
						{
							throw (new Exception ("UesrQuest.UesrQuest_AutoIndex:" + elem.UesrQuest_AutoIndex + ") Duplicated!!"));
						}
					}

					Add(newValue);
				}
			}
			catch (Exception ex)
			{
				// Reports the failure with a 1-based row (index 4 shows as row 5) and a letter
				// made from __col, where 0 gives 'A' and 1 gives 'B'.
				throw (new Exception(" convert failure : excel(WD_UserDefault).sheet(UesrQuest) row:" + (__row + 1) + " col:" +  Convert.ToChar(__col + 'A') + "\n" + ex.ToString()));
			}

			reader.Dispose();
		}

		static public void ReadString(Dictionary<string, string> map)
		{
		}

		/// <summary>
		/// One packet is reused for every row: it is cleared, filled, marked valid, and then its
		/// first getPacketSize bytes are written, in list order. An empty list writes nothing.
		/// </summary>
		static public void WriteFile( Stream stream )
		{
			ReaL.Packet packet = new ReaL.Packet();
			
			foreach (Values values in list)
			{
				packet.clear();

				values.WritePacket(packet);
				packet.setValidPacket(true);
		        
				stream.Write( packet.getPacketBuffer(), 0, packet.getPacketSize() );
			}
		}
	}
}
