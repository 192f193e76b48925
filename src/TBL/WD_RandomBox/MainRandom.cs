/*
 * Holds the MainRandom table as Values records, one per row and keyed by Index, in the static list
 * and map. Besides scalar fields, each record carries three fixed-size arrays. ExcelLoad fills
 * records from fixed columns of the MainRandom sheet. WriteFile turns each record into one packet
 * in which every array is prefixed by its length. Read consumes that layout back into an existing
 * record, while Factory lets ProtocolBroker create the empty record. CopyFrom, Compare and Read
 * all index the arrays by position, so their lengths are part of the format.
 */
using System;
using System.Collections.Generic;
using System.IO;

using ReaL;
using TBL.WD_RandomBox;

namespace TBL.WD_RandomBox
{
	public class MainRandom
	{
		[System.Serializable]
		public class Values : Protocol
		{
			
			public class Factory : ProtocolFactory
			{
				/// <summary>
				/// Stays null until Init runs, so Instance() and factoryObject() return null before
				/// that.
				/// </summary>
				static public Factory selfInstance = null;

				static public void Init()
				{
					if (selfInstance != null)
						return;
					// Registration happens only once because a second Init returns at the null
					// check. The factory the broker returns is what Instance() hands out
					// afterwards.
					selfInstance = (Factory)ProtocolBroker.registProtocolFactory("WD_RandomBox", 0, new Factory());
				}

				static public WD_RandomBox.MainRandom.Values.Factory Instance()
				{
					return selfInstance;
				}
				public override string repository_id()
				{
					return "TBL.WD_RandomBox.MainRandom";
				}

				public override Protocol Create()
				{
					return new Values();
				}
			}

			/// <summary>
			/// Key of the record: Add indexes map by it, and ExcelLoad rejects a second row with
			/// the same value.
			/// </summary>
			public Int32	 Index;
			public Int32	 None;
			public Int32	 Resource;
			public Int32	 Hero;
			public Int32	 Item;
			/// <summary>
			/// Fixed sizes: 5 Heros, 4 Stones and 10 Gems. CopyFrom, Compare and Read index these
			/// positions directly, so a shorter array makes them throw.
			/// </summary>
			public Int32[]	 Heros = new Int32[5];
			public Int32	 Gold;
			public Int32	 Manastone;
			public Int32	 Soul;
			public Int32	 Crystal;
			public Int32	 Stone;
			public Int32	 Gem;
			public Int32[]	 Stones = new Int32[4];
			public Int32[]	 Gems = new Int32[10];
			public Int32	 PrivateHero;
			public Int32	 PrivateGem;
			public Int32	 EventHero;
			#region Override
			public override Protocol Create() { return new MainRandom.Values();}
			// rtti repository id
			public override string repository_id() { return "TBL.WD_RandomBox.MainRandom"; }

			// 초기화
			public override void Init() { Init(this); }
			/// <summary>
			/// Replaces the three arrays with new zero-filled ones rather than clearing them in
			/// place, so any other holder of the old arrays keeps the old contents.
			/// </summary>
			public static void Init(Values self)
			{
				self.Index  = 0;
				self.None  = 0;
				self.Resource  = 0;
				self.Hero  = 0;
				self.Item  = 0;
				self.Heros  = new Int32[5];
				self.Gold  = 0;
				self.Manastone  = 0;
				self.Soul  = 0;
				self.Crystal  = 0;
				self.Stone  = 0;
				self.Gem  = 0;
				self.Stones  = new Int32[4];
				self.Gems  = new Int32[10];
				self.PrivateHero  = 0;
				self.PrivateGem  = 0;
				self.EventHero  = 0;
			}

			// factoryObject
			public override ProtocolFactory factoryObject() { return Factory.Instance(); }

			// copy & compare
			public void CopyFrom(Values arg)
			{
				// Assigns the scalars and copies the arrays element by element into this record's
				// own arrays, so the two records never share an array. Both records need at least
				// 5, 4 and 10 elements.
				this.Index  = arg.Index;
				this.None  = arg.None;
				this.Resource  = arg.Resource;
				this.Hero  = arg.Hero;
				this.Item  = arg.Item;
				this.Heros[0]  = arg.Heros[0];
				this.Heros[1]  = arg.Heros[1];
				this.Heros[2]  = arg.Heros[2];
				this.Heros[3]  = arg.Heros[3];
				this.Heros[4]  = arg.Heros[4];
				this.Gold  = arg.Gold;
				this.Manastone  = arg.Manastone;
				this.Soul  = arg.Soul;
				this.Crystal  = arg.Crystal;
				this.Stone  = arg.Stone;
				this.Gem  = arg.Gem;
				this.Stones[0]  = arg.Stones[0];
				this.Stones[1]  = arg.Stones[1];
				this.Stones[2]  = arg.Stones[2];
				this.Stones[3]  = arg.Stones[3];
				this.Gems[0]  = arg.Gems[0];
				this.Gems[1]  = arg.Gems[1];
				this.Gems[2]  = arg.Gems[2];
				this.Gems[3]  = arg.Gems[3];
				this.Gems[4]  = arg.Gems[4];
				this.Gems[5]  = arg.Gems[5];
				this.Gems[6]  = arg.Gems[6];
				this.Gems[7]  = arg.Gems[7];
				this.Gems[8]  = arg.Gems[8];
				this.Gems[9]  = arg.Gems[9];
				this.PrivateHero  = arg.PrivateHero;
				this.PrivateGem  = arg.PrivateGem;
				this.EventHero  = arg.EventHero;
			}

			public bool Compare(Values arg)
			{
				// Compares field by field with short-circuit &&, so the remaining pairs are
				// skipped once one pair differs. Arrays are compared element by element, never by
				// reference.
				bool result = true;
				result = result && (this.Index == arg.Index);
				result = result && (this.None == arg.None);
				result = result && (this.Resource == arg.Resource);
				result = result && (this.Hero == arg.Hero);
				result = result && (this.Item == arg.Item);
				result = result && (this.Heros[0] == arg.Heros[0]);
				result = result && (this.Heros[1] == arg.Heros[1]);
				result = result && (this.Heros[2] == arg.Heros[2]);
				result = result && (this.Heros[3] == arg.Heros[3]);
				result = result && (this.Heros[4] == arg.Heros[4]);
				result = result && (this.Gold == arg.Gold);
				result = result && (this.Manastone == arg.Manastone);
				result = result && (this.Soul == arg.Soul);
				result = result && (this.Crystal == arg.Crystal);
				result = result && (this.Stone == arg.Stone);
				result = result && (this.Gem == arg.Gem);
				result = result && (this.Stones[0] == arg.Stones[0]);
				result = result && (this.Stones[1] == arg.Stones[1]);
				result = result && (this.Stones[2] == arg.Stones[2]);
				result = result && (this.Stones[3] == arg.Stones[3]);
				result = result && (this.Gems[0] == arg.Gems[0]);
				result = result && (this.Gems[1] == arg.Gems[1]);
				result = result && (this.Gems[2] == arg.Gems[2]);
				result = result && (this.Gems[3] == arg.Gems[3]);
				result = result && (this.Gems[4] == arg.Gems[4]);
				result = result && (this.Gems[5] == arg.Gems[5]);
				result = result && (this.Gems[6] == arg.Gems[6]);
				result = result && (this.Gems[7] == arg.Gems[7]);
				result = result && (this.Gems[8] == arg.Gems[8]);
				result = result && (this.Gems[9] == arg.Gems[9]);
				result = result && (this.PrivateHero == arg.PrivateHero);
				result = result && (this.PrivateGem == arg.PrivateGem);
				result = result && (this.EventHero == arg.EventHero);
				return result;
			}

			// packet read/write
			public override void WritePacket(Packet packet)
			{
				Write(packet,(Protocol)this);
				Write(packet, this);
			}
			public override void ReadPacket(Packet packet) {Values arg = this; Read(packet, ref arg);}
			 

			// static method
			public static void Write(Packet packet, Values arg )
			{
				// The wire order differs from the declaration order: Gold, Manastone, Soul and
				// Crystal come before Heros. Read follows this exact order, so the two methods
				// must be edited together.
				Protocol.Write(packet, arg.Index);
				Protocol.Write(packet, arg.None);
				Protocol.Write(packet, arg.Resource);
				Protocol.Write(packet, arg.Hero);
				Protocol.Write(packet, arg.Item);
				Protocol.Write(packet, arg.Gold);
				Protocol.Write(packet, arg.Manastone);
				Protocol.Write(packet, arg.Soul);
				Protocol.Write(packet, arg.Crystal);
			    // Each array is written as its length followed by its elements. With the default
			    // sizes that makes 1+5, 1+4 and 1+10 Int32 values.
			    Protocol.Write(packet, arg.Heros.Length);
			    foreach(Int32 obj in arg.Heros)
					Protocol.Write(packet, obj);
				Protocol.Write(packet, arg.Stone);
				Protocol.Write(packet, arg.Gem);
			    Protocol.Write(packet, arg.Stones.Length);
			    foreach(Int32 obj in arg.Stones)
					Protocol.Write(packet, obj);
			    Protocol.Write(packet, arg.Gems.Length);
			    foreach(Int32 obj in arg.Gems)
					Protocol.Write(packet, obj);
				Protocol.Write(packet, arg.PrivateHero);
				Protocol.Write(packet, arg.PrivateGem);
				Protocol.Write(packet, arg.EventHero);
			}

			public static void Read(Packet packet, ref Values arg)
			{
				
				Protocol.Read(packet, ref arg.Index);
				Protocol.Read(packet, ref arg.None);
				Protocol.Read(packet, ref arg.Resource);
				Protocol.Read(packet, ref arg.Hero);
				Protocol.Read(packet, ref arg.Item);
				Protocol.Read(packet, ref arg.Gold);
				Protocol.Read(packet, ref arg.Manastone);
				Protocol.Read(packet, ref arg.Soul);
				Protocol.Read(packet, ref arg.Crystal);
				// The count comes from the packet but indexes the existing array. It must be at
				// most 5 here (4 for Stones, 10 for Gems) or the store throws. A smaller count
				// leaves the remaining elements unchanged.
				int herosCount = 0;Protocol.Read(packet, ref herosCount);
				for(int i = 0; i < herosCount; i++)
					Protocol.Read(packet, ref arg.Heros[i]);
				Protocol.Read(packet, ref arg.Stone);
				Protocol.Read(packet, ref arg.Gem);
				int stonesCount = 0;Protocol.Read(packet, ref stonesCount);
				for(int i = 0; i < stonesCount; i++)
					Protocol.Read(packet, ref arg.Stones[i]);
				int gemsCount = 0;Protocol.Read(packet, ref gemsCount);
				for(int i = 0; i < gemsCount; i++)
					Protocol.Read(packet, ref arg.Gems[i]);
				Protocol.Read(packet, ref arg.PrivateHero);
				Protocol.Read(packet, ref arg.PrivateGem);
				Protocol.Read(packet, ref arg.EventHero);
			}
			#endregion

		}
		
		// static member
		public static System.Collections.Generic.List<MainRandom.Values>			list = new System.Collections.Generic.List<MainRandom.Values>();
		/// <summary>
		/// map keeps only the last item added for each Index, while list keeps every item in
		/// insertion order, including repeats that reach Add without the ExcelLoad check.
		/// </summary>
		public static System.Collections.Generic.Dictionary<Int32, MainRandom.Values> 	map 	= new System.Collections.Generic.Dictionary<Int32, MainRandom.Values>();
		public static void Add(MainRandom.Values item)
		{
			list.Add(item);
			map[item.Index] = item;
		}
		
		public static void ExcelLoad(string path, string language, string languageType)
		{
            int row = 0, col = 0;
			ExcelImporter ei = new ExcelImporter();
			try
			{
                ei.Open(path);
                string[,] values = ei.GetSheet("MainRandom", language);
				list.Clear();
                // Data starts at zero-based row 4, the fifth sheet row. The loop stops at the
                // sheet's last row, at an EOF marker in column A (any letter case), or at an empty
                // column A cell.
                for (row = 4; row < values.GetLength(0); row++)
                {
					MainRandom.Values val = new MainRandom.Values();
					if (values[row, 0].ToUpper() == "EOF" || values[row, 0].Length == 0)
                        break;
					// A row whose first cell starts with # is skipped without ending the load.
					if (values[row, 0][0] == '#') // comment
                        continue;
					// The load skips column indices 1, 6, 11, 17, 20, 25 and 36 (B, G, L, R, U, Z,
					// AK). The last column read is index 39, column AN.
					val.Index 	= Convert.ToInt32(values[row, 0]);  col++;
					val.None 	= Convert.ToInt32(values[row, 2]);  col++;
					val.Resource 	= Convert.ToInt32(values[row, 3]);  col++;
					val.Hero 	= Convert.ToInt32(values[row, 4]);  col++;
					val.Item 	= Convert.ToInt32(values[row, 5]);  col++;
					val.Gold 	= Convert.ToInt32(values[row, 7]);  col++;
					val.Manastone 	= Convert.ToInt32(values[row, 8]);  col++;
					val.Soul 	= Convert.ToInt32(values[row, 9]);  col++;
					val.Crystal 	= Convert.ToInt32(values[row, 10]);  col++;
					// Heros come from M through Q (indices 12 to 16), Stones from V through Y (21
					// to 24) and Gems from AA through AJ (26 to 35).
					val.Heros[0] 	= Convert.ToInt32(values[row, 12]);  col++;
					val.Heros[1] 	= Convert.ToInt32(values[row, 13]);  col++;
					val.Heros[2] 	= Convert.ToInt32(values[row, 14]);  col++;
					val.Heros[3] 	= Convert.ToInt32(values[row, 15]);  col++;
					val.Heros[4] 	= Convert.ToInt32(values[row, 16]);  col++;
					val.Stone 	= Convert.ToInt32(values[row, 18]);  col++;
					val.Gem 	= Convert.ToInt32(values[row, 19]);  col++;
					val.Stones[0] 	= Convert.ToInt32(values[row, 21]);  col++;
					val.Stones[1] 	= Convert.ToInt32(values[row, 22]);  col++;
					val.Stones[2] 	= Convert.ToInt32(values[row, 23]);  col++;
					val.Stones[3] 	= Convert.ToInt32(values[row, 24]);  col++;
					val.Gems[0] 	= Convert.ToInt32(values[row, 26]);  col++;
					val.Gems[1] 	= Convert.ToInt32(values[row, 27]);  col++;
					val.Gems[2] 	= Convert.ToInt32(values[row, 28]);  col++;
					val.Gems[3] 	= Convert.ToInt32(values[row, 29]);  col++;
					val.Gems[4] 	= Convert.ToInt32(values[row, 30]);  col++;
					val.Gems[5] 	= Convert.ToInt32(values[row, 31]);  col++;
					val.Gems[6] 	= Convert.ToInt32(values[row, 32]);  col++;
					val.Gems[7] 	= Convert.ToInt32(values[row, 33]);  col++;
					val.Gems[8] 	= Convert.ToInt32(values[row, 34]);  col++;
					val.Gems[9] 	= Convert.ToInt32(values[row, 35]);  col++;
					val.PrivateHero 	= Convert.ToInt32(values[row, 37]);  col++;
					val.PrivateGem 	= Convert.ToInt32(values[row, 38]);  col++;
					val.EventHero 	= Convert.ToInt32(values[row, 39]);  col++;
					
					// Checks each new row against every row already loaded, so n rows cost about
					// n²/2 comparisons. A repeated Index aborts the whole load.
					foreach(Values p in list)
					{
						if (p.Index == val.Index)
							throw (new Exception("MainRandom.Index:" + p.Index + ") Duplicated!!"));
        			}
					Add(val);
				}
			}
			catch(Exception e)
			{
				// Every failure, including conversion errors and duplicates, is rethrown with a
				// one-based row number. For example, a fault at zero-based row 4 is reported as
				// row 5.
				throw (new Exception(" convert failure : excel(WD_RandomBox).sheet(MainRandom) row:" + (row+1) + " col:" + (Char)(col + 'A') + "\n" + e.ToString()));
			}
			ei.Dispose();
		}
        public static void ReadString(Dictionary<string, string> map)
        {
        }
        public static void WriteFile(Stream stream)
		{
			Packet packet = new Packet();
            // Each record becomes one packet: the buffer is cleared, filled, marked valid, and its
            // first getPacketSize() bytes are appended. Records therefore land back to back in
            // list order, ahead of the next table that the Loader writes to the same stream.
            foreach (MainRandom.Values val in list)
			{
				packet.clear();
                val.WritePacket(packet);
				packet.setValidPacket(true);
				stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
			}
		}
	}
}
