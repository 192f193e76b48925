/*
 * Keeps a spreadsheet-built table of building placements in the static list and map; each Values
 * row holds a short key, a building index and two float coordinates. ExcelLoad fills the table
 * from the "UserBuilding" sheet through Add. WriteFile emits one packet per row, and Read and
 * ReadPacket restore the fields in the same order that Write emits them. The nested Factory must
 * be registered through Init before factoryObject returns anything but null.
 */
namespace TBL.WD_UserDefault
{
	using System;
	using System.IO;
	using System.Collections.Generic;

	public class UserBuilding
	{
		[Serializable]
    	public class Values : ReaL.Protocol
		{
			///<value>기본키</value>
			public short UserBuilding_AutoIndex;

			///<value>Building Index</value>
			public int BuildingIndex;

			///<value>Building POsition X</value>
			public float PositionX;

			///<value>Building Position Y</value>
			public float PositionY;


			public Values() : base()
			{
			}

			public override ReaL.Protocol Create()
			{
				return new UserBuilding.Values();
			}

			public override string repository_id()
			{
				return "TBL.WD_UserDefault.UserBuilding";
			}

			public override void Init()
			{
				Init(this);
			}


			/// <summary>
			/// Resets the key, index and both coordinates to zero.
			/// </summary>
			static public void Init(Values self)
			{
				self.UserBuilding_AutoIndex = 0;
				self.BuildingIndex = 0;
				self.PositionX = 0f;
				self.PositionY = 0f;
			}

			public override ReaL.ProtocolFactory factoryObject() { return (UserBuilding.Values.Factory.Instance()); }

			/// <summary>
			/// Copies all four fields, so after the call Compare against arg returns true.
			/// </summary>
			public void CopyFrom(Values arg)
			{
				UserBuilding_AutoIndex = arg.UserBuilding_AutoIndex;
				BuildingIndex = arg.BuildingIndex;
				PositionX = arg.PositionX;
				PositionY = arg.PositionY;
			}

			/// <summary>
			/// The coordinates use exact float equality, so 0.1f and a value that differs only in
			/// its last bit count as different rows.
			/// </summary>
			public bool Compare(Values arg)
			{
				bool checkDirty = true;
				checkDirty = checkDirty && (this.UserBuilding_AutoIndex == arg.UserBuilding_AutoIndex);
				checkDirty = checkDirty && (this.BuildingIndex == arg.BuildingIndex);
				checkDirty = checkDirty && (this.PositionX == arg.PositionX);
				checkDirty = checkDirty && (this.PositionY == arg.PositionY);
				return (checkDirty);
			}

			public override void WritePacket(ReaL.Packet packet)
			{
				ReaL.Protocol.Write(packet, this);
				Write(packet, this);
			}

			public override void ReadPacket(ReaL.Packet packet)
			{
				UserBuilding.Values arg = this;
			    Read(packet, ref arg);
			}

			/// <summary>
			/// Emits the key as a short, then the int, then the two floats. Read expects exactly
			/// this sequence, so adding a field means changing both methods in the same place.
			/// </summary>
			static public void Write(ReaL.Packet packet, UserBuilding.Values arg)
			{
				ReaL.Protocol.Write(packet, arg.UserBuilding_AutoIndex);
				ReaL.Protocol.Write(packet, arg.BuildingIndex);
				ReaL.Protocol.Write(packet, arg.PositionX);
				ReaL.Protocol.Write(packet, arg.PositionY);
			}

			static public void Read(ReaL.Packet packet, ref UserBuilding.Values arg)
			{
				ReaL.Protocol.Read(packet, ref arg.UserBuilding_AutoIndex);
				ReaL.Protocol.Read(packet, ref arg.BuildingIndex);
				ReaL.Protocol.Read(packet, ref arg.PositionX);
				ReaL.Protocol.Read(packet, ref arg.PositionY);
			}
	    	public class Factory : ReaL.ProtocolFactory
			{
				public static Factory selfInstance = null;

				public Factory() : base()
				{
				}

				/// <summary>
				/// Registers under "WD_UserDefault" with the number 1. A second call sees
				/// selfInstance already set and does nothing.
				/// </summary>
				static public void Init() 
				{
					if (selfInstance != null)
					{
						return;
					}

					selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_UserDefault", 
									1, new Values.Factory());
				}

				static public Values.Factory Instance()
				{
					return (selfInstance);
				}

				public override string repository_id() { return ("TBL.WD_UserDefault.UserBuilding"); }
				public override ReaL.Protocol Create() { return new Values(); }
			}
    	}


		///<value>목록</value>
		static public List<WD_UserDefault.UserBuilding.Values> list = new List<WD_UserDefault.UserBuilding.Values>();
		///<value>UserBuilding_AutoIndex로 검색</value>
		static public Dictionary<short, WD_UserDefault.UserBuilding.Values> map = new Dictionary<short, WD_UserDefault.UserBuilding.Values>();

		/// <summary>
		/// Adds to list and indexes by UserBuilding_AutoIndex. The map indexer overwrites an entry
		/// with the same key instead of throwing.
		/// </summary>
		static public void Add(WD_UserDefault.UserBuilding.Values item)
		{
			list.Add(item);
			map[item.UserBuilding_AutoIndex] = item;
		}

		/// <summary>
		/// Reads the sheet for the given language from index 4. It stops at an empty or EOF first
		/// cell and skips rows whose first cell begins with '#'.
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
				string[,] excellanguage = reader.GetSheet("UserBuilding", language);
				list.Clear();
				for (__row = __START_ROW; __row < excellanguage.GetLength(0); ++__row)
				{
					// EOF ')
					if (excellanguage[__row, 0].ToUpper() == "EOF" || excellanguage[__row, 0].Length == 0)
					{
						// EOF is matched after ToUpper, so "eof" and "Eof" also end the load.
						break;
					}
					// 주석처리 #
					if (excellanguage[__row, 0][0] == '#')
					{
						continue;
					}

					WD_UserDefault.UserBuilding.Values newValue = new WD_UserDefault.UserBuilding.Values();
					// The key must parse as a short, so text such as "1.5" or "70000" throws and
					// is reported by the catch below.
					newValue.UserBuilding_AutoIndex = Convert.ToInt16(excellanguage[__row, 0]);
					++__col;
					newValue.BuildingIndex = Convert.ToInt32(excellanguage[__row, 1]);
					++__col;
					// The coordinates come from column indexes 3 and 4 (sheet columns D and E),
					// and index 2 is not read. Convert.ToSingle parses with the current culture,
					// so whether "1.5" or "1,5" is accepted depends on the machine's settings.
					newValue.PositionX = Convert.ToSingle(excellanguage[__row, 3]);
					++__col;
					newValue.PositionY = Convert.ToSingle(excellanguage[__row, 4]);
					++__col;

					// A key already present in list throws immediately, so a sheet with a repeated
					// key loads no further rows.
					foreach (WD_UserDefault.UserBuilding.Values elem in list)
					{
						if (elem.UserBuilding_AutoIndex == newValue.UserBuilding_AutoIndex)
						{
							throw (new Exception ("UserBuilding.UserBuilding_AutoIndex:" + elem.UserBuilding_AutoIndex + ") Duplicated!!"));
						}
					}

					Add(newValue);
				}
			}
			catch (Exception ex)
			{
				// The reported row is __row + 1, so index 10 appears as row 11. The column letter
				// is 'A' plus __col, for example 3 gives 'D'.
				throw (new Exception(" convert failure : excel(WD_UserDefault).sheet(UserBuilding) row:" + (__row + 1) + " col:" +  Convert.ToChar(__col + 'A') + "\n" + ex.ToString()));
			}

			reader.Dispose();
		}

		static public void ReadString(Dictionary<string, string> map)
		{
		}

		/// <summary>
		/// Writes each row as a separate packet, reusing one Packet object cleared before every
		/// row. Only the first getPacketSize bytes of its buffer are written.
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
