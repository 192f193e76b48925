/*
 * Keeps a spreadsheet-built table of starting account settings in the static list and map,
 * covering starting currencies, level, experience, the first hero's index, level and grade,
 * resident count and a terrain value. Each row is a Values record with thirteen fields that
 * ExcelLoad reads from thirteen consecutive sheet columns. Write and Read serialise those fields
 * in one fixed order, and WriteFile uses Write to append every row to a stream as a packet. The
 * Factory registered by Values.Factory.Init lets the broker build a Values from a packet, and
 * factoryObject returns it only after that registration.
 */
namespace TBL.WD_UserDefault
{
	using System;
	using System.IO;
	using System.Collections.Generic;

	public class UserInfo
	{
		[Serializable]
    	public class Values : ReaL.Protocol
		{
			///<value>기본키</value>
			public short UserDefault_AutoIndex;

			///<value>Default Gold</value>
			public int StartGold;

			///<value>Default ManaStone</value>
			public int StartManaStone;

			///<value>Default Soul</value>
			public int StartSoul;

			///<value>Default Cash</value>
			public int StartCash;

			///<value>Default Key</value>
			public int StartKey;

			///<value>Default UserLevel</value>
			public short StartLevel;

			///<value>Default UserExp</value>
			public int StartExp;

			///<value>Default Hero Index</value>
			public int DefaultHeroIndex;

			///<value>Default Hero Level</value>
			public int DefaultHeroLevel;

			///<value>Default Hero Grade</value>
			public int DefaultHeroGrade;

			///<value>Default Resident Count</value>
			public short StartResident;

			///<value>Test용 땅</value>
			public short TerrainTypeTest;


			public Values() : base()
			{
			}

			public override ReaL.Protocol Create()
			{
				return new UserInfo.Values();
			}

			public override string repository_id()
			{
				return "TBL.WD_UserDefault.UserInfo";
			}

			public override void Init()
			{
				Init(this);
			}


			/// <summary>
			/// Zeroes all thirteen fields, including the short-typed StartLevel, StartResident and
			/// TerrainTypeTest.
			/// </summary>
			static public void Init(Values self)
			{
				self.UserDefault_AutoIndex = 0;
				self.StartGold = 0;
				self.StartManaStone = 0;
				self.StartSoul = 0;
				self.StartCash = 0;
				self.StartKey = 0;
				self.StartLevel = 0;
				self.StartExp = 0;
				self.DefaultHeroIndex = 0;
				self.DefaultHeroLevel = 0;
				self.DefaultHeroGrade = 0;
				self.StartResident = 0;
				self.TerrainTypeTest = 0;
			}

			public override ReaL.ProtocolFactory factoryObject() { return (UserInfo.Values.Factory.Instance()); }

			/// <summary>
			/// Copies field by field, all thirteen, so when a field is added it has to be listed
			/// here as well as in Init, Compare, Write, Read and ExcelLoad.
			/// </summary>
			public void CopyFrom(Values arg)
			{
				UserDefault_AutoIndex = arg.UserDefault_AutoIndex;
				StartGold = arg.StartGold;
				StartManaStone = arg.StartManaStone;
				StartSoul = arg.StartSoul;
				StartCash = arg.StartCash;
				StartKey = arg.StartKey;
				StartLevel = arg.StartLevel;
				StartExp = arg.StartExp;
				DefaultHeroIndex = arg.DefaultHeroIndex;
				DefaultHeroLevel = arg.DefaultHeroLevel;
				DefaultHeroGrade = arg.DefaultHeroGrade;
				StartResident = arg.StartResident;
				TerrainTypeTest = arg.TerrainTypeTest;
			}

			/// <summary>
			/// Compares all thirteen fields in declaration order and returns false from the first
			/// mismatch onward. Two rows that differ only in TerrainTypeTest still compare unequal.
			/// </summary>
			public bool Compare(Values arg)
			{
				bool checkDirty = true;
				checkDirty = checkDirty && (this.UserDefault_AutoIndex == arg.UserDefault_AutoIndex);
				checkDirty = checkDirty && (this.StartGold == arg.StartGold);
				checkDirty = checkDirty && (this.StartManaStone == arg.StartManaStone);
				checkDirty = checkDirty && (this.StartSoul == arg.StartSoul);
				checkDirty = checkDirty && (this.StartCash == arg.StartCash);
				checkDirty = checkDirty && (this.StartKey == arg.StartKey);
				checkDirty = checkDirty && (this.StartLevel == arg.StartLevel);
				checkDirty = checkDirty && (this.StartExp == arg.StartExp);
				checkDirty = checkDirty && (this.DefaultHeroIndex == arg.DefaultHeroIndex);
				checkDirty = checkDirty && (this.DefaultHeroLevel == arg.DefaultHeroLevel);
				checkDirty = checkDirty && (this.DefaultHeroGrade == arg.DefaultHeroGrade);
				checkDirty = checkDirty && (this.StartResident == arg.StartResident);
				checkDirty = checkDirty && (this.TerrainTypeTest == arg.TerrainTypeTest);
				return (checkDirty);
			}

			public override void WritePacket(ReaL.Packet packet)
			{
				ReaL.Protocol.Write(packet, this);
				Write(packet, this);
			}

			public override void ReadPacket(ReaL.Packet packet)
			{
				UserInfo.Values arg = this;
			    Read(packet, ref arg);
			}

			/// <summary>
			/// Field order is part of the byte layout. The key and StartLevel are written as shorts
			/// and most other fields as ints, so Read must use the same types in the same positions
			/// to stay aligned.
			/// </summary>
			static public void Write(ReaL.Packet packet, UserInfo.Values arg)
			{
				ReaL.Protocol.Write(packet, arg.UserDefault_AutoIndex);
				ReaL.Protocol.Write(packet, arg.StartGold);
				ReaL.Protocol.Write(packet, arg.StartManaStone);
				ReaL.Protocol.Write(packet, arg.StartSoul);
				ReaL.Protocol.Write(packet, arg.StartCash);
				ReaL.Protocol.Write(packet, arg.StartKey);
				ReaL.Protocol.Write(packet, arg.StartLevel);
				ReaL.Protocol.Write(packet, arg.StartExp);
				ReaL.Protocol.Write(packet, arg.DefaultHeroIndex);
				ReaL.Protocol.Write(packet, arg.DefaultHeroLevel);
				ReaL.Protocol.Write(packet, arg.DefaultHeroGrade);
				ReaL.Protocol.Write(packet, arg.StartResident);
				ReaL.Protocol.Write(packet, arg.TerrainTypeTest);
			}

			/// <summary>
			/// Reads the fields back in Write's order. Swapping two lines here, for example
			/// StartLevel and StartExp, would shift the short and int boundaries and fill later
			/// fields from the wrong bytes.
			/// </summary>
			static public void Read(ReaL.Packet packet, ref UserInfo.Values arg)
			{
				ReaL.Protocol.Read(packet, ref arg.UserDefault_AutoIndex);
				ReaL.Protocol.Read(packet, ref arg.StartGold);
				ReaL.Protocol.Read(packet, ref arg.StartManaStone);
				ReaL.Protocol.Read(packet, ref arg.StartSoul);
				ReaL.Protocol.Read(packet, ref arg.StartCash);
				ReaL.Protocol.Read(packet, ref arg.StartKey);
				ReaL.Protocol.Read(packet, ref arg.StartLevel);
				ReaL.Protocol.Read(packet, ref arg.StartExp);
				ReaL.Protocol.Read(packet, ref arg.DefaultHeroIndex);
				ReaL.Protocol.Read(packet, ref arg.DefaultHeroLevel);
				ReaL.Protocol.Read(packet, ref arg.DefaultHeroGrade);
				ReaL.Protocol.Read(packet, ref arg.StartResident);
				ReaL.Protocol.Read(packet, ref arg.TerrainTypeTest);
			}
	    	public class Factory : ReaL.ProtocolFactory
			{
				public static Factory selfInstance = null;

				public Factory() : base()
				{
				}

				/// <summary>
				/// Registers under "WD_UserDefault" with the number 0, distinct from the 1 and 2
				/// used by UserBuilding and UserQuest. Later calls return early, so only one
				/// instance is ever stored.
				/// </summary>
				static public void Init() 
				{
					if (selfInstance != null)
					{
						return;
					}

					selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_UserDefault", 
									0, new Values.Factory());
				}

				static public Values.Factory Instance()
				{
					return (selfInstance);
				}

				public override string repository_id() { return ("TBL.WD_UserDefault.UserInfo"); }
				public override ReaL.Protocol Create() { return new Values(); }
			}
    	}


		///<value>목록</value>
		static public List<WD_UserDefault.UserInfo.Values> list = new List<WD_UserDefault.UserInfo.Values>();
		///<value>UserDefault_AutoIndex로 검색</value>
		static public Dictionary<short, WD_UserDefault.UserInfo.Values> map = new Dictionary<short, WD_UserDefault.UserInfo.Values>();

		/// <summary>
		/// Stores the row in list and in map under UserDefault_AutoIndex. A repeated key replaces
		/// the map entry but adds a second list element.
		/// </summary>
		static public void Add(WD_UserDefault.UserInfo.Values item)
		{
			list.Add(item);
			map[item.UserDefault_AutoIndex] = item;
		}

		/// <summary>
		/// Parses the "UserInfo" sheet for the given language, starting at index 4. Loading stops
		/// at a first cell that is empty or reads EOF in any letter case, and rows whose first cell
		/// starts with '#' are skipped without being parsed.
		/// </summary>
		static public void ExcelLoad(string path, string language)
		{ 
			int __row = 0;
			int __col = 0;

			const int __START_ROW = 4;

			ExcelImporter reader = new ExcelImporter();
			
			try
			{
				reader.Open(path);
				// list is cleared only after the workbook opens and the sheet is found, so a
				// failure at either step leaves the previous rows in list.
				string[,] excellanguage = reader.GetSheet("UserInfo", language);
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

					WD_UserDefault.UserInfo.Values newValue = new WD_UserDefault.UserInfo.Values();
					// Columns are read from index 0 through 12 in the same order as the fields, so
					// sheet column A holds the key and column M holds TerrainTypeTest.
					newValue.UserDefault_AutoIndex = Convert.ToInt16(excellanguage[__row, 0]);
					++__col;
					newValue.StartGold = Convert.ToInt32(excellanguage[__row, 1]);
					++__col;
					newValue.StartManaStone = Convert.ToInt32(excellanguage[__row, 2]);
					++__col;
					newValue.StartSoul = Convert.ToInt32(excellanguage[__row, 3]);
					++__col;
					newValue.StartCash = Convert.ToInt32(excellanguage[__row, 4]);
					++__col;
					newValue.StartKey = Convert.ToInt32(excellanguage[__row, 5]);
					++__col;
					// StartLevel, StartResident and TerrainTypeTest use Convert.ToInt16, so values
					// above 32767 such as "40000" throw, while the int columns accept values up to
					// 2147483647.
					newValue.StartLevel = Convert.ToInt16(excellanguage[__row, 6]);
					++__col;
					newValue.StartExp = Convert.ToInt32(excellanguage[__row, 7]);
					++__col;
					newValue.DefaultHeroIndex = Convert.ToInt32(excellanguage[__row, 8]);
					++__col;
					newValue.DefaultHeroLevel = Convert.ToInt32(excellanguage[__row, 9]);
					++__col;
					newValue.DefaultHeroGrade = Convert.ToInt32(excellanguage[__row, 10]);
					++__col;
					newValue.StartResident = Convert.ToInt16(excellanguage[__row, 11]);
					++__col;
					newValue.TerrainTypeTest = Convert.ToInt16(excellanguage[__row, 12]);
					++__col;

					// Any earlier row with the same key aborts the load with a Duplicated message.
					// The catch below wraps that message too, so it arrives with a row and column.
					foreach (WD_UserDefault.UserInfo.Values elem in list)
					{
						if (elem.UserDefault_AutoIndex == newValue.UserDefault_AutoIndex)
						{
							throw (new Exception ("UserInfo.UserDefault_AutoIndex:" + elem.UserDefault_AutoIndex + ") Duplicated!!"));
						}
					}

					Add(newValue);
				}
			}
			catch (Exception ex)
			{
				// The message gives a 1-based row, where index 4 shows as 5, and a letter of 'A'
				// plus __col, where 12 gives 'M'. The original exception text is appended after a
				// newline.
				throw (new Exception(" convert failure : excel(WD_UserDefault).sheet(UserInfo) row:" + (__row + 1) + " col:" +  Convert.ToChar(__col + 'A') + "\n" + ex.ToString()));
			}

			reader.Dispose();
		}

		static public void ReadString(Dictionary<string, string> map)
		{
		}

		/// <summary>
		/// Writes rows in list order. Each row is serialised into the same cleared packet, marked
		/// valid, and copied to the stream up to getPacketSize bytes. No rows means nothing is
		/// written.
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
