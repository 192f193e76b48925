/*
 * Holds the PVPAttackCalc table, one row per AutoIndex with a city hall level and integer Gold,
 * Manastone and Soul amounts. The rows are kept in a static list in sheet order and in a map by
 * AutoIndex. ExcelLoad rebuilds the list from the spreadsheet and stops on the first bad cell or
 * duplicate key. WriteFile emits each row as one packet, and Values reads back the five fields in
 * the order it wrote them. Factory registers the type with the protocol broker once.
 */
using System;
using System.Collections.Generic;

namespace TBL.WD_Balance
{
	/// <summary>
	/// Destroy bonus an attacker gets per city hall level.
	/// </summary>
	public class PVPAttackCalc
	{
		public static List<Values> list = new List<Values>();
		public static Dictionary<short, Values> map = new Dictionary<short, Values>();
		/// <summary>
		/// The list keeps every added row in order, while the map keeps the last row per AutoIndex.
		/// </summary>
		public static void Add(Values item)	{ list.Add(item);		map[item.AutoIndex] = item;			}

		public static void ExcelLoad(string path, string language, string languageType)
		{
			int row = 0;
			int col = 0;
			ExcelImporter ex = new ExcelImporter();

			try
			{
				ex.Open(path);
				string[,] sheet = ex.GetSheet("PVPAttackCalc", language);

				list.Clear();
				// Data starts at zero-based row 4, and the loop stops at the sheet's last row or
				// an earlier end marker.
				for(row = 4; row < sheet.GetLength(0); ++row)
				{
					Values data = new Values();
					
					// An EOF key in any case, or an empty key cell, ends the load.
					if( sheet[row, 0].ToUpper() == "EOF" || sheet[row, 0].Length == 0 )
						break;
					// Keys starting with '#' mark rows to skip.
					if( sheet[row, 0][0] == '#' )
						continue;

					// The key must fit Int16; column 1 is never read.
					data.AutoIndex = Convert.ToInt16(sheet[row, 0]);
					++col;
					// Columns 2 to 5 parse as Int32, so a cell such as 3000000000 or a decimal
					// like 1.5 throws and is reported by the catch.
					data.Cityhalllv = Convert.ToInt32(sheet[row, 2]);
					++col;
					data.Gold = Convert.ToInt32(sheet[row, 3]);
					++col;
					data.Manastone = Convert.ToInt32(sheet[row, 4]);
					++col;
					data.Soul = Convert.ToInt32(sheet[row, 5]);
					++col;

					// Duplicate keys are found by scanning all earlier rows and throwing on a
					// match.
					foreach (Values _data in list)
					{
						if( _data.AutoIndex == data.AutoIndex )
						{
							throw new Exception("PVPAttackCalc.AutoIndex:" + _data.AutoIndex.ToString() + ") Duplicated!!");
						}
					}

					Add(data);
				}
			}
			catch(Exception _e)
			{
				// Reports the one-based row (index 4 becomes row 5) and keeps the inner exception
				// text.
				throw new Exception(" convert failure : excel(WD_Balance).sheet(PVPAttackCalc) row:"
				+(row+1).ToString()+" col:"+Convert.ToChar(col+65)+"\n"+_e.ToString());
			}

			ex.Dispose();
		}

		public static void ReadString(Dictionary<string, string> map)
		{
		}

		public static void WriteFile(System.IO.Stream stream)
		{
			ReaL.Packet packet = new ReaL.Packet();

			// One cleared, filled and validated packet per row; only its used bytes reach the
			// stream.
			foreach (Values iter in list)
			{
				packet.clear();
				iter.WritePacket(packet);
				packet.setValidPacket(true);

				stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
			}
		}

		[System.Serializable]
		public class Values : ReaL.Protocol
		{
			public Int16 AutoIndex;
			public Int32 Cityhalllv;
			public Int32 Gold;
			public Int32 Manastone;
			public Int32 Soul;
			
			public Values(){}
			public override ReaL.Protocol Create() { return new Values(); }
			public override string repository_id() { return "TBL.WD_Balance.PVPAttackCalc"; }

			public override void Init()
			{
				Init(this);
			}

			public static void Init(Values self)
			{
				self.AutoIndex = 0;
				self.Cityhalllv = 0;
				self.Gold = 0;
				self.Manastone = 0;
				self.Soul = 0;
			}

			public override ReaL.ProtocolFactory factoryObject() { return Factory.Instance(); }

			public void CopyFrom(Values arg)
			{
				AutoIndex = arg.AutoIndex;
				Cityhalllv = arg.Cityhalllv;
				Gold = arg.Gold;
				Manastone = arg.Manastone;
				Soul = arg.Soul;
			}

			/// <summary>
			/// True only when all five fields match.
			/// </summary>
			public bool Compare(Values arg)
			{
				bool bRet = true;
				bRet &= AutoIndex == arg.AutoIndex;
				bRet &= Cityhalllv == arg.Cityhalllv;
				bRet &= Gold == arg.Gold;
				bRet &= Manastone == arg.Manastone;
				bRet &= Soul == arg.Soul;
				return bRet;
			}

			public override void WritePacket(ReaL.Packet packet)
			{
					// The Protocol header goes first, then the five fields in the order Read
					// expects.
					ReaL.Protocol.Write(packet, (ReaL.Protocol)this);
					Write(packet, this);
			}

			public override void ReadPacket(ReaL.Packet packet)
			{
				// A local copy of the reference stands in for this, which cannot be passed by ref;
				// Read fills this object's fields.
				Values value = this;
				Read(packet, ref value);
			}

			public static void Write(ReaL.Packet packet, Values arg)
			{
				ReaL.Protocol.Write(packet, arg.AutoIndex);
				ReaL.Protocol.Write(packet, arg.Cityhalllv);
				ReaL.Protocol.Write(packet, arg.Gold);
				ReaL.Protocol.Write(packet, arg.Manastone);
				ReaL.Protocol.Write(packet, arg.Soul);
			}

			public static void Read(ReaL.Packet packet, ref Values arg)
			{
				ReaL.Protocol.Read(packet, ref arg.AutoIndex);
				ReaL.Protocol.Read(packet, ref arg.Cityhalllv);
				ReaL.Protocol.Read(packet, ref arg.Gold);
				ReaL.Protocol.Read(packet, ref arg.Manastone);
				ReaL.Protocol.Read(packet, ref arg.Soul);
			}
			public class Factory : ReaL.ProtocolFactory
			{
				public static Factory selfInstance = null;
				public static void Init()
				{
					// Returns at once after the first registration; before it, factoryObject
					// yields null.
					if( selfInstance != null )
						return;
					selfInstance = ((Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_Balance", 7, new Factory()));
				}
				public static Factory Instance()
				{
					return selfInstance;
				}

				public override string repository_id() { return "TBL.WD_Balance.PVPAttackCalc"; }
				public override ReaL.Protocol Create() { return new Values(); }
			}
		}
	}
}
