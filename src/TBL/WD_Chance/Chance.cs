/*
 * Holds the rows of the Chance table in two static containers and moves them between a spreadsheet
 * sheet, packets and memory. ExcelLoad parses sheet rows into Chance.Values items and adds them
 * through Add, which fills both the ordered list and the map keyed by ChanceIndex. WriteFile then
 * serialises list, one packet per item, through each item's WritePacket. The containers are static
 * and shared by every caller. Packets can only be turned back into items once the Values factory
 * has been registered with the broker.
 */
using System;
using System.Collections.Generic;

namespace TBL.WD_Chance
{
	public class Chance {
		public Chance() {
		}
		public static List<Chance.Values> list = new List<Chance.Values>();
		public static Dictionary<int, Chance.Values> map = new Dictionary<int, Chance.Values>();
		
		/// <summary>
		/// Adds to both containers. For a repeated ChanceIndex, list gets a second entry while the
		/// map indexer overwrites, so map holds only the latest item for that key.
		/// </summary>
		public static void Add(Chance.Values item) {
			list.Add(item);
			map[item.ChanceIndex] = item;
		}
	
		#region ExcelLoad
		/// <summary>
		/// Reads the sheet named Chance for the given language and rebuilds list from its rows. Any
		/// conversion error or duplicate index is rethrown, wrapped with the 1-based row number (r
		/// + 1) and a column letter made as 'A' plus the running counter c.
		/// </summary>
		public static void ExcelLoad(string path , string language) {
			int r = 0;
			int c = 0;	
			ExcelImporter excel = new ExcelImporter();
			try {
				excel.Open(path);
				
				string[,] vss = excel.GetSheet("Chance", language);
	
				list.Clear();
				// Data starts at row index 4; rows 0 to 3 are never read.
				for (r=4; r<vss.GetLength(0); r++) {
					Chance.Values item = new Chance.Values();

			
					// A first cell reading EOF in any letter case, or an empty first cell, ends
					// the load. Because empty cells break here, the '#' test below never indexes
					// an empty string.
					if (vss[r,0].ToUpper() == "EOF" || vss[r,0].Length == 0)
						break;
	
					if (vss[r,0][0] == '#') continue;
					// Column 1 is not read. Column 0 gives the index, and columns 2 to 11 fill the
					// ten probability slots in order.
					item.ChanceIndex = System.Convert.ToInt32(vss[r,0]); c++;
					item.Probabilities[0] = System.Convert.ToInt32(vss[r,2]); c++;
					item.Probabilities[1] = System.Convert.ToInt32(vss[r,3]); c++;
					item.Probabilities[2] = System.Convert.ToInt32(vss[r,4]); c++;
					item.Probabilities[3] = System.Convert.ToInt32(vss[r,5]); c++;
					item.Probabilities[4] = System.Convert.ToInt32(vss[r,6]); c++;
					item.Probabilities[5] = System.Convert.ToInt32(vss[r,7]); c++;
					item.Probabilities[6] = System.Convert.ToInt32(vss[r,8]); c++;
					item.Probabilities[7] = System.Convert.ToInt32(vss[r,9]); c++;
					item.Probabilities[8] = System.Convert.ToInt32(vss[r,10]); c++;
					item.Probabilities[9] = System.Convert.ToInt32(vss[r,11]); c++;
	
					// This is a linear scan of the items accepted so far, so an index already
					// present throws and aborts the whole load.
					foreach (Chance.Values temp in Chance.list)
					{
		 				if (temp.ChanceIndex == item.ChanceIndex)
						{
		 					throw new Exception("Chance.ChanceIndex:" + temp.ChanceIndex + ") Duplicated!!");
						}
						
					}
		
					Chance.Add(item);
				}
			}
			catch(Exception e) {
				throw new Exception(" convert failure : excel(WD_Chance).sheet(Chance) row:" + (r+1) + " col:" + System.Convert.ToChar(c + 65) + "\n" + e.ToString());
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
			foreach (Chance.Values item in list)
			{
				// Each item becomes its own packet: it is cleared, filled, marked valid, and then
				// getPacketSize bytes of its buffer are written to stream.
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
	
			public override ReaL.Protocol Create() {return new global::TBL.WD_Chance.Chance.Values(); }
			public override string repository_id() {return "TBL.WD_Chance.Chance";}
			public override void Init() {Init(this);}
			public static void Init(Chance.Values self) {
				self.ChanceIndex = 0;
				// Allocates a fresh ten-slot array rather than zeroing the old one.
				self.Probabilities = new int[10];
			}
	
			public override ReaL.ProtocolFactory factoryObject() {
				return global::TBL.WD_Chance.Chance.Values.Factory.Instance();	
			}
	
			//! Packet Read & Write
			public int ChanceIndex;
			public int[] Probabilities = new int[10];
	
			/// <summary>
			/// Copies element by element into this item's own array, so the two items never share
			/// an array; arg must have at least ten slots.
			/// </summary>
			public void CopyFrom(global::TBL.WD_Chance.Chance.Values arg)
			{
				ChanceIndex = arg.ChanceIndex;
				Probabilities[0] = arg.Probabilities[0];
				Probabilities[1] = arg.Probabilities[1];
				Probabilities[2] = arg.Probabilities[2];
				Probabilities[3] = arg.Probabilities[3];
				Probabilities[4] = arg.Probabilities[4];
				Probabilities[5] = arg.Probabilities[5];
				Probabilities[6] = arg.Probabilities[6];
				Probabilities[7] = arg.Probabilities[7];
				Probabilities[8] = arg.Probabilities[8];
				Probabilities[9] = arg.Probabilities[9];
			}
	
			public bool Compare(global::TBL.WD_Chance.Chance.Values arg)
			{
				bool bSuccess = true;
				bSuccess &= this.ChanceIndex == arg.ChanceIndex;
				bSuccess &= this.Probabilities[0] == arg.Probabilities[0];
				bSuccess &= this.Probabilities[1] == arg.Probabilities[1];
				bSuccess &= this.Probabilities[2] == arg.Probabilities[2];
				bSuccess &= this.Probabilities[3] == arg.Probabilities[3];
				bSuccess &= this.Probabilities[4] == arg.Probabilities[4];
				bSuccess &= this.Probabilities[5] == arg.Probabilities[5];
				bSuccess &= this.Probabilities[6] == arg.Probabilities[6];
				bSuccess &= this.Probabilities[7] == arg.Probabilities[7];
				bSuccess &= this.Probabilities[8] == arg.Probabilities[8];
				bSuccess &= this.Probabilities[9] == arg.Probabilities[9];
				return bSuccess;
			}
	
			public override void WritePacket(ReaL.Packet packet) {
				// The base Protocol part is written before the table fields.
				Write(packet, this as ReaL.Protocol);
				Chance.Values.Write(packet, this);
			}	
			
			public override void ReadPacket(ReaL.Packet packet) {
				global::TBL.WD_Chance.Chance.Values data = this;
				Chance.Values.Read(packet, ref data);
			}
	
			public static void Write(ReaL.Packet packet, Chance.Values arg) {
				ReaL.Protocol.Write(packet, arg.ChanceIndex);
				// The slot count is written ahead of the slots, so Read knows how many ints
				// follow.
				ReaL.Protocol.Write(packet, arg.Probabilities.Length);
				foreach (int i in arg.Probabilities) 
				{
					ReaL.Protocol.Write(packet, i);
				}
			}
			
			/// <summary>
			/// Reads the count, then that many ints into the existing Probabilities array, so the
			/// count must not exceed its length (10 after construction or Init).
			/// </summary>
			public static void Read(ReaL.Packet packet, ref Chance.Values arg) {				
				ReaL.Protocol.Read(packet, ref arg.ChanceIndex);
				int MaxCount_Probabilities = 0;
				ReaL.Protocol.Read(packet, ref  MaxCount_Probabilities);
				for (int i=0; i<MaxCount_Probabilities; ++i)
				{
					ReaL.Protocol.Read(packet, ref arg.Probabilities[i]);
				}
			}
	
			public class Factory : ReaL.ProtocolFactory {
				public Factory() {}
				public static Chance.Values.Factory selfInstance = null;
				public static void Init() {
					// A second call returns early, so the factory is registered only once;
					// Instance returns null until this has run.
					if (selfInstance != null) return;
					selfInstance = global::ReaL.ProtocolBroker.registProtocolFactory("WD_Chance", 0, new Chance.Values.Factory()) as Factory;
				}
				
				public static Chance.Values.Factory Instance() { return selfInstance;}
				public override string repository_id() {return "TBL.WD_Chance.Chance"; }
				public override ReaL.Protocol Create(){return new Chance.Values();}
			}
		#endregion
		}
	}
}
