/*
 * Holds the rows of the CityHallBase table in static containers and converts them between a
 * spreadsheet sheet, packets and memory. ExcelLoad turns sheet rows into CityHallBase.Values items
 * and adds them through Add, which appends to list and indexes map by the short AutoIndex.
 * WriteFile writes list back out as one packet per item, and each Values item serialises its seven
 * fields in a fixed order. The nested Factory must be registered before the broker can rebuild
 * items from packets.
 */
using System;
using System.Collections.Generic;

namespace TBL.WD_CityHallLevel
{
	public class CityHallBase {
		public CityHallBase() {
		}
		public static List<CityHallBase.Values> list = new List<CityHallBase.Values>();
		public static Dictionary<short, CityHallBase.Values> map = new Dictionary<short, CityHallBase.Values>();
		
		/// <summary>
		/// For a repeated AutoIndex, list holds both items while map keeps only the last one,
		/// because the indexer overwrites.
		/// </summary>
		public static void Add(CityHallBase.Values item) {
			list.Add(item);
			map[item.AutoIndex] = item;
		}
	
		#region ExcelLoad
		/// <summary>
		/// Rebuilds list from the CityHallBase sheet for the given language. A conversion error or
		/// duplicate AutoIndex is rethrown, wrapped with the row as r + 1 and a column letter
		/// computed as 'A' plus the counter c.
		/// </summary>
		public static void ExcelLoad(string path , string language) {
			int r = 0;
			int c = 0;	
			ExcelImporter excel = new ExcelImporter();
			try {
				excel.Open(path);
				
				string[,] vss = excel.GetSheet("CityHallBase", language);
	
				list.Clear();
				// Rows 0 to 3 are skipped; parsing begins at row index 4.
				for (r=4; r<vss.GetLength(0); r++) {
					CityHallBase.Values item = new CityHallBase.Values();

			
					// EOF in any case, or an empty first cell, stops reading. The emptiness check
					// must come before the '#' test, which reads the first character.
					if (vss[r,0].ToUpper() == "EOF" || vss[r,0].Length == 0)
						break;
	
					if (vss[r,0][0] == '#') continue;
					// Column 1 is skipped. Columns 0, 2 and 3 go through ToInt16, so values
					// outside -32768 to 32767 fail the conversion; columns 4 to 7 are read as int.
					item.AutoIndex = System.Convert.ToInt16(vss[r,0]); c++;
					item.CityHallLevel = System.Convert.ToInt16(vss[r,2]); c++;
					item.NeedUserLevel = System.Convert.ToInt16(vss[r,3]); c++;
					item.RewardGold = System.Convert.ToInt32(vss[r,4]); c++;
					item.RewardManaStone = System.Convert.ToInt32(vss[r,5]); c++;
					item.RewardSoul = System.Convert.ToInt32(vss[r,6]); c++;
					item.RewardCash = System.Convert.ToInt32(vss[r,7]); c++;
	
					// Each new index is checked against every item accepted so far, and a match
					// aborts the load.
					foreach (CityHallBase.Values temp in CityHallBase.list)
					{
		 				if (temp.AutoIndex == item.AutoIndex)
						{
		 					throw new Exception("CityHallBase.AutoIndex:" + temp.AutoIndex + ") Duplicated!!");
						}
						
					}
		
					CityHallBase.Add(item);
				}
			}
			catch(Exception e) {
				throw new Exception(" convert failure : excel(WD_CityHallLevel).sheet(CityHallBase) row:" + (r+1) + " col:" + System.Convert.ToChar(c + 65) + "\n" + e.ToString());
			}
			
			excel.Dispose();			
		}
		#endregion

		#region ReadString
		public static void ReadString(System.Collections.Generic.Dictionary<string, string> map) {
		}
		#endregion

		#region WriteFile
		public static void WriteFile(System.IO.Stream stream) {
			ReaL.Packet packet = new ReaL.Packet();
			foreach (CityHallBase.Values item in list)
			{
				// One packet per row: clear, fill, mark valid, then write getPacketSize bytes to
				// stream.
				packet.clear();
				item.WritePacket(packet);
				packet.setValidPacket(true);
				stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
			}
		}
		#endregion
	
		#region ToNormalize 
		[System.Serializable]
		public class Values : ReaL.Protocol {
			public Values() {
			}
	
			public override ReaL.Protocol Create() {return new global::TBL.WD_CityHallLevel.CityHallBase.Values(); }
			public override string repository_id() {return "TBL.WD_CityHallLevel.CityHallBase";}
			public override void Init() {Init(this);}
			public static void Init(CityHallBase.Values self) {
				self.AutoIndex = 0;
				self.CityHallLevel = 0;
				self.NeedUserLevel = 0;
				self.RewardGold = 0;
				self.RewardManaStone = 0;
				self.RewardSoul = 0;
				self.RewardCash = 0;
			}
	
			public override ReaL.ProtocolFactory factoryObject() {
				return global::TBL.WD_CityHallLevel.CityHallBase.Values.Factory.Instance();	
			}
	
			//! Packet Read & Write
			public short AutoIndex;
			public short CityHallLevel;
			public short NeedUserLevel;
			public int RewardGold;
			public int RewardManaStone;
			public int RewardSoul;
			public int RewardCash;
	
			public void CopyFrom(global::TBL.WD_CityHallLevel.CityHallBase.Values arg)
			{
				AutoIndex = arg.AutoIndex;
				CityHallLevel = arg.CityHallLevel;
				NeedUserLevel = arg.NeedUserLevel;
				RewardGold = arg.RewardGold;
				RewardManaStone = arg.RewardManaStone;
				RewardSoul = arg.RewardSoul;
				RewardCash = arg.RewardCash;
			}
	
			/// <summary>
			/// The &amp;= chain evaluates every field instead of stopping at the first mismatch;
			/// the result is true only when all seven fields match.
			/// </summary>
			public bool Compare(global::TBL.WD_CityHallLevel.CityHallBase.Values arg)
			{
				bool bSuccess = true;
				bSuccess &= this.AutoIndex == arg.AutoIndex;
				bSuccess &= this.CityHallLevel == arg.CityHallLevel;
				bSuccess &= this.NeedUserLevel == arg.NeedUserLevel;
				bSuccess &= this.RewardGold == arg.RewardGold;
				bSuccess &= this.RewardManaStone == arg.RewardManaStone;
				bSuccess &= this.RewardSoul == arg.RewardSoul;
				bSuccess &= this.RewardCash == arg.RewardCash;
				return bSuccess;
			}
	
			public override void WritePacket(ReaL.Packet packet) {
				// Writes the base Protocol part first, then the table fields.
				Write(packet, this as ReaL.Protocol);
				CityHallBase.Values.Write(packet, this);
			}	
			
			public override void ReadPacket(ReaL.Packet packet) {
				global::TBL.WD_CityHallLevel.CityHallBase.Values data = this;
				CityHallBase.Values.Read(packet, ref data);
			}
	
			public static void Write(ReaL.Packet packet, CityHallBase.Values arg) {
				// Fields are written in declaration order, and Read consumes them in exactly the
				// same order and types.
				ReaL.Protocol.Write(packet, arg.AutoIndex);
				ReaL.Protocol.Write(packet, arg.CityHallLevel);
				ReaL.Protocol.Write(packet, arg.NeedUserLevel);
				ReaL.Protocol.Write(packet, arg.RewardGold);
				ReaL.Protocol.Write(packet, arg.RewardManaStone);
				ReaL.Protocol.Write(packet, arg.RewardSoul);
				ReaL.Protocol.Write(packet, arg.RewardCash);
			}
			
			public static void Read(ReaL.Packet packet, ref CityHallBase.Values arg) {				
				ReaL.Protocol.Read(packet, ref arg.AutoIndex);
				ReaL.Protocol.Read(packet, ref arg.CityHallLevel);
				ReaL.Protocol.Read(packet, ref arg.NeedUserLevel);
				ReaL.Protocol.Read(packet, ref arg.RewardGold);
				ReaL.Protocol.Read(packet, ref arg.RewardManaStone);
				ReaL.Protocol.Read(packet, ref arg.RewardSoul);
				ReaL.Protocol.Read(packet, ref arg.RewardCash);
			}
	
			public class Factory : ReaL.ProtocolFactory {
				public Factory() {}
				public static CityHallBase.Values.Factory selfInstance = null;
				public static void Init() {
					// Later calls return early, so registration happens once; Instance returns
					// null before this runs.
					if (selfInstance != null) return;
					selfInstance = global::ReaL.ProtocolBroker.registProtocolFactory("WD_CityHallLevel", 0, new CityHallBase.Values.Factory()) as Factory;
				}
				
				public static CityHallBase.Values.Factory Instance() { return selfInstance;}
				public override string repository_id() {return "TBL.WD_CityHallLevel.CityHallBase"; }
				public override ReaL.Protocol Create(){return new CityHallBase.Values();}
			}
		#endregion
		}
	}
}
