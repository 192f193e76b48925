/*
 * Keeps the ContentsLockBase table rows in static containers and converts them between a
 * spreadsheet sheet, packets and memory. ExcelLoad builds ContentsLockBase.Values items from sheet
 * rows and hands each to Add, which appends to list and indexes map by the short AutoIndex.
 * WriteFile serialises list as one packet per item, using each item's fixed field order. The
 * nested Factory has to be registered before the broker can create items from packets.
 */
using System;
using System.Collections.Generic;

namespace TBL.WD_ContentsLock
{
	public class ContentsLockBase {
		public ContentsLockBase() {
		}
		public static List<ContentsLockBase.Values> list = new List<ContentsLockBase.Values>();
		public static Dictionary<short, ContentsLockBase.Values> map = new Dictionary<short, ContentsLockBase.Values>();
		
		/// <summary>
		/// A repeated AutoIndex leaves two entries in list, but map keeps only the latest item
		/// because the indexer overwrites.
		/// </summary>
		public static void Add(ContentsLockBase.Values item) {
			list.Add(item);
			map[item.AutoIndex] = item;
		}
	
		#region ExcelLoad
		/// <summary>
		/// Rebuilds list from the ContentsLockBase sheet for language. Conversion failures and
		/// duplicate indexes are rethrown with the row as r + 1 and a column letter taken as 'A'
		/// plus the counter c.
		/// </summary>
		public static void ExcelLoad(string path , string language, string languageType) {
			int r = 0;
			int c = 0;	
			ExcelImporter excel = new ExcelImporter();
			try {
				excel.Open(path);
				
				string[,] vss = excel.GetSheet("ContentsLockBase", language);
	
				list.Clear();
				// Row indexes 0 to 3 are skipped; data begins at index 4.
				for (r=4; r<vss.GetLength(0); r++) {
					ContentsLockBase.Values item = new ContentsLockBase.Values();

			
					// An EOF marker in any case, or an empty first cell, ends the load. Testing
					// length here protects the '#' check below from an empty string.
					if (vss[r,0].ToUpper() == "EOF" || vss[r,0].Length == 0)
						break;
	
					if (vss[r,0][0] == '#') continue;
					// Column 2 is not read. Type is taken as text from column 1, TutorialStep goes
					// through ToByte and so must be 0 to 255, and CityHallLevel goes through
					// ToInt16.
					item.AutoIndex = System.Convert.ToInt16(vss[r,0]); c++;
					item.Type = System.Convert.ToString(vss[r,1]); c++;
					item.CityHallLevel = System.Convert.ToInt16(vss[r,3]); c++;
					item.TutorialStep = System.Convert.ToByte(vss[r,4]); c++;
					item.ClearQuestIndex = System.Convert.ToInt32(vss[r,5]); c++;
					item.UserLevel = System.Convert.ToInt32(vss[r,6]); c++;
					item.Condition_String = System.Convert.ToInt32(vss[r,7]); c++;
	
					// Compares the new AutoIndex with every accepted item, so a duplicate aborts
					// the whole load.
					foreach (ContentsLockBase.Values temp in ContentsLockBase.list)
					{
		 				if (temp.AutoIndex == item.AutoIndex)
						{
		 					throw new Exception("ContentsLockBase.AutoIndex:" + temp.AutoIndex + ") Duplicated!!");
						}
						
					}
		
					ContentsLockBase.Add(item);
				}
			}
			catch(Exception e) {
				throw new Exception(" convert failure : excel(WD_ContentsLock).sheet(ContentsLockBase) row:" + (r+1) + " col:" + System.Convert.ToChar(c + 65) + "\n" + e.ToString());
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
			foreach (ContentsLockBase.Values item in list)
			{
				// Each item goes out as its own packet: cleared, filled, marked valid, then
				// getPacketSize bytes written to stream.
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
	
			public override ReaL.Protocol Create() {return new global::TBL.WD_ContentsLock.ContentsLockBase.Values(); }
			public override string repository_id() {return "TBL.WD_ContentsLock.ContentsLockBase";}
			public override void Init() {Init(this);}
			public static void Init(ContentsLockBase.Values self) {
				self.AutoIndex = 0;
				self.Type = string.Empty;
				self.CityHallLevel = 0;
				self.TutorialStep = 0;
				self.ClearQuestIndex = 0;
				self.UserLevel = 0;
				self.Condition_String = 0;
			}
	
			public override ReaL.ProtocolFactory factoryObject() {
				return global::TBL.WD_ContentsLock.ContentsLockBase.Values.Factory.Instance();	
			}
	
			//! Packet Read & Write
			public short AutoIndex;
			public string Type = string.Empty;
			public short CityHallLevel;
			public byte TutorialStep;
			public int ClearQuestIndex;
			public int UserLevel;
			public int Condition_String;
	
			public void CopyFrom(global::TBL.WD_ContentsLock.ContentsLockBase.Values arg)
			{
				AutoIndex = arg.AutoIndex;
				Type = arg.Type;
				CityHallLevel = arg.CityHallLevel;
				TutorialStep = arg.TutorialStep;
				ClearQuestIndex = arg.ClearQuestIndex;
				UserLevel = arg.UserLevel;
				Condition_String = arg.Condition_String;
			}
	
			public bool Compare(global::TBL.WD_ContentsLock.ContentsLockBase.Values arg)
			{
				bool bSuccess = true;
				bSuccess &= this.AutoIndex == arg.AutoIndex;
				// String == compares contents, so two items with equal Type text match.
				bSuccess &= this.Type == arg.Type;
				bSuccess &= this.CityHallLevel == arg.CityHallLevel;
				bSuccess &= this.TutorialStep == arg.TutorialStep;
				bSuccess &= this.ClearQuestIndex == arg.ClearQuestIndex;
				bSuccess &= this.UserLevel == arg.UserLevel;
				bSuccess &= this.Condition_String == arg.Condition_String;
				return bSuccess;
			}
	
			public override void WritePacket(ReaL.Packet packet) {
				// The base Protocol part is written ahead of the table fields.
				Write(packet, this as ReaL.Protocol);
				ContentsLockBase.Values.Write(packet, this);
			}	
			
			public override void ReadPacket(ReaL.Packet packet) {
				global::TBL.WD_ContentsLock.ContentsLockBase.Values data = this;
				ContentsLockBase.Values.Read(packet, ref data);
			}
	
			public static void Write(ReaL.Packet packet, ContentsLockBase.Values arg) {
				// The order here, including the string Type in second place, must match Read field
				// for field.
				ReaL.Protocol.Write(packet, arg.AutoIndex);
				ReaL.Protocol.Write(packet, arg.Type);
				ReaL.Protocol.Write(packet, arg.CityHallLevel);
				ReaL.Protocol.Write(packet, arg.TutorialStep);
				ReaL.Protocol.Write(packet, arg.ClearQuestIndex);
				ReaL.Protocol.Write(packet, arg.UserLevel);
				ReaL.Protocol.Write(packet, arg.Condition_String);
			}
			
			public static void Read(ReaL.Packet packet, ref ContentsLockBase.Values arg) {				
				ReaL.Protocol.Read(packet, ref arg.AutoIndex);
				ReaL.Protocol.Read(packet, ref arg.Type);
				ReaL.Protocol.Read(packet, ref arg.CityHallLevel);
				ReaL.Protocol.Read(packet, ref arg.TutorialStep);
				ReaL.Protocol.Read(packet, ref arg.ClearQuestIndex);
				ReaL.Protocol.Read(packet, ref arg.UserLevel);
				ReaL.Protocol.Read(packet, ref arg.Condition_String);
			}
	
			public class Factory : ReaL.ProtocolFactory {
				public Factory() {}
				public static ContentsLockBase.Values.Factory selfInstance = null;
				public static void Init() {
					// Returns early once set, so the factory is registered only once; Instance is
					// null until then.
					if (selfInstance != null) return;
					selfInstance = global::ReaL.ProtocolBroker.registProtocolFactory("WD_ContentsLock", 0, new ContentsLockBase.Values.Factory()) as Factory;
				}
				
				public static ContentsLockBase.Values.Factory Instance() { return selfInstance;}
				public override string repository_id() {return "TBL.WD_ContentsLock.ContentsLockBase"; }
				public override ReaL.Protocol Create(){return new ContentsLockBase.Values();}
			}
		#endregion
		}
	}
}
