/*
 * Loads per-hero-class costs from the HeroCompose worksheet, one row per class: a 16-bit class key
 * plus gold and mana stone amounts. ExcelLoad parses fixed columns and refuses a repeated class
 * key. Add stores the row in list and in map, widening the key to int for map. WriteFile streams
 * the rows as packets through the Values Write and Read pair.
 */
using System;
using System.Collections.Generic;

namespace TBL.WD_HeroCombination
{
	/// <summary>
	/// Compose (mix) cost per hero class, keyed by ClassIndex.
	/// </summary>
	public class HeroCompose
	{
		public static List<Values> list = new List<Values>();
		public static Dictionary<int, Values> map = new Dictionary<int, Values>();
		/// <summary>
		/// The Int16 ClassIndex becomes the int key of map, so class 7 is found with map[7].
		/// </summary>
		public static void Add(Values item)	{ list.Add(item);		map[item.ClassIndex] = item;			}

		public static void ExcelLoad(string path, string language, string languageType)
		{
			int row = 0;
			int col = 0;
			ExcelImporter ex = new ExcelImporter();

			try
			{
				ex.Open(path);
				string[,] sheet = ex.GetSheet("HeroCompose", language);

				list.Clear();
				// The first data row is index 4, the fifth row of the sheet.
				for(row = 4; row < sheet.GetLength(0); ++row)
				{
					Values data = new Values();
					
					// The table ends at the first row whose key cell is empty or reads EOF.
					if( sheet[row, 0].ToUpper() == "EOF" || sheet[row, 0].Length == 0 )
						break;
					if( sheet[row, 0][0] == '#' )
						continue;

					// Parsed as Int16, so a class index above 32767 throws OverflowException and
					// the load fails with that row reported.
					data.ClassIndex = Convert.ToInt16(sheet[row, 0]);
					++col;
					// Column B is skipped; column C gives NeedGold and column D gives
					// NeedManaStone, both as Int32.
					data.NeedGold = Convert.ToInt32(sheet[row, 2]);
					++col;
					data.NeedManaStone = Convert.ToInt32(sheet[row, 3]);
					++col;

					// The search covers every stored row, so the second row with a given class key
					// fails the load.
					foreach (Values _data in list)
					{
						if( _data.ClassIndex == data.ClassIndex )
						{
							throw new Exception("HeroCompose.ClassIndex:" + _data.ClassIndex.ToString() + ") Duplicated!!");
						}
					}

					Add(data);
				}
			}
			catch(Exception _e)
			{
				// Example: a bad value on sheet index 6 is reported as row 7, followed by the
				// inner exception.
				throw new Exception(" convert failure : excel(WD_HeroCombination).sheet(HeroCompose) row:"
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

			foreach (Values iter in list)
			{
				// Clearing the reused packet keeps the previous row's bytes out of this one.
				packet.clear();
				iter.WritePacket(packet);
				packet.setValidPacket(true);

				stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
			}
		}

		[System.Serializable]
		public class Values : ReaL.Protocol
		{
			/// <summary>
			/// The Write and Read overloads are picked by this field's static type, so changing it
			/// to Int32 changes the packet layout on both sides.
			/// </summary>
			public Int16 ClassIndex;
			public Int32 NeedGold;
			public Int32 NeedManaStone;
			
			public Values(){}
			public override ReaL.Protocol Create() { return new Values(); }
			public override string repository_id() { return "TBL.WD_HeroCombination.HeroCompose"; }

			public override void Init()
			{
				Init(this);
			}

			/// <summary>
			/// Zeroes the key and both costs.
			/// </summary>
			public static void Init(Values self)
			{
				self.ClassIndex = 0;
				self.NeedGold = 0;
				self.NeedManaStone = 0;
			}

			public override ReaL.ProtocolFactory factoryObject() { return Factory.Instance(); }

			public void CopyFrom(Values arg)
			{
				ClassIndex = arg.ClassIndex;
				NeedGold = arg.NeedGold;
				NeedManaStone = arg.NeedManaStone;
			}

			/// <summary>
			/// Rows are equal only when class and both costs match; every comparison runs.
			/// </summary>
			public bool Compare(Values arg)
			{
				bool bRet = true;
				bRet &= ClassIndex == arg.ClassIndex;
				bRet &= NeedGold == arg.NeedGold;
				bRet &= NeedManaStone == arg.NeedManaStone;
				return bRet;
			}

			public override void WritePacket(ReaL.Packet packet)
			{
					ReaL.Protocol.Write(packet, (ReaL.Protocol)this);
					Write(packet, this);
			}

			public override void ReadPacket(ReaL.Packet packet)
			{
				// Fills this instance in place; Read only assigns fields through the ref.
				Values value = this;
				Read(packet, ref value);
			}

			public static void Write(ReaL.Packet packet, Values arg)
			{
				// Layout after the base part: the Int16 class, then the Int32 gold, then the Int32
				// mana stone.
				ReaL.Protocol.Write(packet, arg.ClassIndex);
				ReaL.Protocol.Write(packet, arg.NeedGold);
				ReaL.Protocol.Write(packet, arg.NeedManaStone);
			}

			public static void Read(ReaL.Packet packet, ref Values arg)
			{
				ReaL.Protocol.Read(packet, ref arg.ClassIndex);
				ReaL.Protocol.Read(packet, ref arg.NeedGold);
				ReaL.Protocol.Read(packet, ref arg.NeedManaStone);
			}
			public class Factory : ReaL.ProtocolFactory
			{
				public static Factory selfInstance = null;
				public static void Init()
				{
					if( selfInstance != null )
						return;
					// Group "WD_HeroCombination", number 2; a later call to Init returns early
					// once selfInstance is set.
					selfInstance = ((Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_HeroCombination", 2, new Factory()));
				}
				public static Factory Instance()
				{
					// Null until Init has run; factoryObject passes this value through.
					return selfInstance;
				}

				public override string repository_id() { return "TBL.WD_HeroCombination.HeroCompose"; }
				public override ReaL.Protocol Create() { return new Values(); }
			}
		}
	}
}
