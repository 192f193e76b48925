/*
 * Keeps a spreadsheet-built table of account levels in the static list and map; each Values row
 * holds a short key, a short level, an int lower and upper limit and an int reward reference.
 * ExcelLoad reads the "UserLevel" sheet into the table through Add, and WriteFile turns every row
 * into a packet for the byte file that Loader writes. When Loader.ReadStream reads that file back,
 * the broker uses the factory registered by Values.Factory.Init to create rows. Those rows are
 * routed back to Add by the repository_id string "TBL.WD_UserLevel.UserLevel".
 */
namespace TBL.WD_UserLevel
{
	using System;
	using System.IO;
	using System.Collections.Generic;

	public class UserLevel
	{
		[Serializable]
    	public class Values : ReaL.Protocol
		{
			///<value>기본키</value>
			public short UserLevelAutoIndex;

			///<value>유저 아이디 레벨</value>
			public short UserLevel;

			///<value>계산값 (1 ~ 300)</value>
			public int LowerLimit;

			///<value>계산값 (2 ~ 301)</value>
			public int UpperLimit;

			///<value>Reward(MailBox)</value>
			public int Reward_MailBoxIndex;


			public Values() : base()
			{
			}

			public override ReaL.Protocol Create()
			{
				return new WD_UserLevel.UserLevel.Values();
			}

			public override string repository_id()
			{
				// Loader.ReadStream switches on this exact string, so changing it without changing
				// that case stops loaded rows from reaching Add.
				return "TBL.WD_UserLevel.UserLevel";
			}

			public override void Init()
			{
				Init(this);
			}


			static public void Init(Values self)
			{
				self.UserLevelAutoIndex = 0;
				self.UserLevel = 0;
				self.LowerLimit = 0;
				self.UpperLimit = 0;
				self.Reward_MailBoxIndex = 0;
			}

			/// <summary>
			/// Returns null until Values.Factory.Init has run. Loader.Init makes that call before
			/// reading a stream.
			/// </summary>
			public override ReaL.ProtocolFactory factoryObject() { return (WD_UserLevel.UserLevel.Values.Factory.Instance()); }

			public void CopyFrom(Values arg)
			{
				UserLevelAutoIndex = arg.UserLevelAutoIndex;
				UserLevel = arg.UserLevel;
				LowerLimit = arg.LowerLimit;
				UpperLimit = arg.UpperLimit;
				Reward_MailBoxIndex = arg.Reward_MailBoxIndex;
			}

			/// <summary>
			/// Checks key, level, both limits and reward in order. The result is true only when all
			/// five are equal.
			/// </summary>
			public bool Compare(Values arg)
			{
				bool checkDirty = true;
				checkDirty = checkDirty && (this.UserLevelAutoIndex == arg.UserLevelAutoIndex);
				checkDirty = checkDirty && (this.UserLevel == arg.UserLevel);
				checkDirty = checkDirty && (this.LowerLimit == arg.LowerLimit);
				checkDirty = checkDirty && (this.UpperLimit == arg.UpperLimit);
				checkDirty = checkDirty && (this.Reward_MailBoxIndex == arg.Reward_MailBoxIndex);
				return (checkDirty);
			}

			public override void WritePacket(ReaL.Packet packet)
			{
				ReaL.Protocol.Write(packet, this);
				Write(packet, this);
			}

			public override void ReadPacket(ReaL.Packet packet)
			{
				WD_UserLevel.UserLevel.Values arg = this;
			    Read(packet, ref arg);
			}

			/// <summary>
			/// Writes two shorts followed by three ints. Read takes them back in exactly that
			/// order, so the layout of the byte file follows these lines.
			/// </summary>
			static public void Write(ReaL.Packet packet, WD_UserLevel.UserLevel.Values arg)
			{
				ReaL.Protocol.Write(packet, arg.UserLevelAutoIndex);
				ReaL.Protocol.Write(packet, arg.UserLevel);
				ReaL.Protocol.Write(packet, arg.LowerLimit);
				ReaL.Protocol.Write(packet, arg.UpperLimit);
				ReaL.Protocol.Write(packet, arg.Reward_MailBoxIndex);
			}

			static public void Read(ReaL.Packet packet, ref WD_UserLevel.UserLevel.Values arg)
			{
				ReaL.Protocol.Read(packet, ref arg.UserLevelAutoIndex);
				ReaL.Protocol.Read(packet, ref arg.UserLevel);
				ReaL.Protocol.Read(packet, ref arg.LowerLimit);
				ReaL.Protocol.Read(packet, ref arg.UpperLimit);
				ReaL.Protocol.Read(packet, ref arg.Reward_MailBoxIndex);
			}
	    	public class Factory : ReaL.ProtocolFactory
			{
				public static Factory selfInstance = null;

				public Factory() : base()
				{
				}

				/// <summary>
				/// Registers in its own group, "WD_UserLevel", with the number 0. A non-null
				/// selfInstance returns at once, so calling Loader.Init repeatedly registers only
				/// once.
				/// </summary>
				static public void Init() 
				{
					if (selfInstance != null)
					{
						return;
					}

					selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_UserLevel", 
									0, new Values.Factory());
				}

				static public Values.Factory Instance()
				{
					return (selfInstance);
				}

				public override string repository_id() { return ("TBL.WD_UserLevel.UserLevel"); }
				public override ReaL.Protocol Create() { return new Values(); }
			}
    	}


		///<value>목록</value>
		static public List<WD_UserLevel.UserLevel.Values> list = new List<WD_UserLevel.UserLevel.Values>();
		///<value>UserLevelAutoIndex로 검색</value>
		static public Dictionary<short, WD_UserLevel.UserLevel.Values> map = new Dictionary<short, WD_UserLevel.UserLevel.Values>();

		/// <summary>
		/// Appends the row to list and sets map under UserLevelAutoIndex. For a repeated key the
		/// map keeps only the latest row, while list keeps every row.
		/// </summary>
		static public void Add(WD_UserLevel.UserLevel.Values item)
		{
			list.Add(item);
			map[item.UserLevelAutoIndex] = item;
		}

		/// <summary>
		/// Reads the sheet for language from index 4 onward. An empty first cell or one reading EOF
		/// in any case ends the load, and a first cell starting with '#' skips the row.
		/// </summary>
		static public void ExcelLoad(string path, string language, string languageType)
		{ 
			int __row = 0;
			int __col = 0;

			const int __START_ROW = 4;

			ExcelImporter reader = new ExcelImporter();
			
			try
			{
				reader.Open(path);
				string[,] excellanguage = reader.GetSheet("UserLevel", language);
				// list is cleared only after the workbook opens and the sheet is found, so an
				// error at either step keeps the earlier rows.
				list.Clear();
				for (__row = __START_ROW; __row < excellanguage.GetLength(0); ++__row)
				{
					// EOF ')
					if (excellanguage[__row, 0].ToUpper() == "EOF" || excellanguage[__row, 0].Length == 0)
					{
						break;
					}
					// 주석처리 #
					if (excellanguage[__row, 0][0] == '#')
					{
						continue;
					}

					WD_UserLevel.UserLevel.Values newValue = new WD_UserLevel.UserLevel.Values();
					// UserLevelAutoIndex and UserLevel must fit a short (up to 32767). A value
					// such as "40000" throws an OverflowException, which the catch reports with
					// the row.
					newValue.UserLevelAutoIndex = Convert.ToInt16(excellanguage[__row, 0]);
					++__col;
					newValue.UserLevel = Convert.ToInt16(excellanguage[__row, 1]);
					++__col;
					newValue.LowerLimit = Convert.ToInt32(excellanguage[__row, 2]);
					++__col;
					newValue.UpperLimit = Convert.ToInt32(excellanguage[__row, 3]);
					++__col;
					// The reward comes from column index 6 (sheet column G). Indexes 4 and 5 are
					// not read, so the five fields map to columns A, B, C, D and G.
					newValue.Reward_MailBoxIndex = Convert.ToInt32(excellanguage[__row, 6]);
					++__col;

					// A key that already appears in list throws, so each UserLevelAutoIndex must
					// be unique within the sheet.
					foreach (WD_UserLevel.UserLevel.Values elem in list)
					{
						if (elem.UserLevelAutoIndex == newValue.UserLevelAutoIndex)
						{
							throw (new Exception ("UserLevel.UserLevelAutoIndex:" + elem.UserLevelAutoIndex + ") Duplicated!!"));
						}
					}

					Add(newValue);
				}
			}
			catch (Exception ex)
			{
				// The row is reported 1-based, so index 7 appears as row 8. The column letter is
				// 'A' plus __col, for example 4 gives 'E'.
				throw (new Exception(" convert failure : excel(WD_UserLevel).sheet(UserLevel) row:" + (__row + 1) + " col:" +  Convert.ToChar(__col + 'A') + "\n" + ex.ToString()));
			}

			reader.Dispose();
		}

		static public void ReadString(Dictionary<string, string> map)
		{
		}

		/// <summary>
		/// Serialises rows in list order, one valid packet per row, reusing a single cleared
		/// Packet. Each packet's first getPacketSize bytes are written to stream.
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
