/*
 * Holds the HeroDismantle table, whose records pair an index and a class byte with two float times
 * and two integer ratios. ExcelLoad fills the static list and map from the HeroDismantle sheet,
 * rejecting repeated indexes. WriteFile sends each record to a stream as its own packet. The
 * nested Factory is registered with ReaL.ProtocolBroker so incoming packets can be rebuilt as
 * Values, and factoryObject stays null until Factory.Init has run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ReaL;
namespace TBL
{
namespace WD_HeroDismantle
{
#region Table
public class HeroDismantle
{

	#region Define
	[Serializable]
	public class Values : ReaL.Protocol
	{
 	    /// <summary>
 	    /// Key used by Add for the map and by ExcelLoad's duplicate check.
 	    /// </summary>
 	    public int AutoIndex;      //자동번호
 	    public byte Class;      //등급
 	    /// <summary>
 	    /// Filled with Convert.ToSingle and compared exactly in Compare.
 	    /// </summary>
 	    public float Needtime;      //해체에 필요한 시간
 	    public int Levelup_ratio;      //레벨상승확률
 	    public int grade_ratio;      //진화확률
 	    public float evolution_time;      //진화소요시간


 	   public Values() : base()
 	   {
 	   }
	    public override Protocol Create()
		{
			return new Values();
		}
	    public override string repository_id()
	    {
	        return "TBL.WD_HeroDismantle.HeroDismantle";
	    }
	    public override void Init()
	    {
	        Init(this);
	    }
	    /// <summary>
	    /// Zeroes all six fields, matching a freshly built record.
	    /// </summary>
	    public static void Init(Values self)
		{

			self.AutoIndex = 0;
			self.Class = 0;
			self.Needtime = 0;
			self.Levelup_ratio = 0;
			self.grade_ratio = 0;
			self.evolution_time = 0;
		}
		public override ReaL.ProtocolFactory factoryObject()
		{
			return Factory.Instance();
		}
		/// <summary>
		/// Plain field copy; no field here is a reference type, so the two records share nothing
		/// afterwards.
		/// </summary>
		public void CopyFrom(Values arg)
		{

			AutoIndex = arg.AutoIndex;
			Class = arg.Class;
			Needtime = arg.Needtime;
			Levelup_ratio = arg.Levelup_ratio;
			grade_ratio = arg.grade_ratio;
			evolution_time = arg.evolution_time;
		}
		public bool Compare(Values arg)
		{
			bool result = true;

			result = result && (AutoIndex == arg.AutoIndex);
			result = result && (Class == arg.Class);
			// Float fields use exact ==, so values that differ only by rounding make the records
			// unequal.
			result = result && (Needtime == arg.Needtime);
			result = result && (Levelup_ratio == arg.Levelup_ratio);
			result = result && (grade_ratio == arg.grade_ratio);
			result = result && (evolution_time == arg.evolution_time);
			return result;
		}
        public override void WritePacket(ReaL.Packet packet)
        {
		    // Base Protocol data is written ahead of the fields, while ReadPacket only reads the
		    // fields.
		    ReaL.Protocol.Write(packet, this);
            Write(packet, this);
        }
        public override void ReadPacket(ReaL.Packet packet)
        {
            // Copied to a local because this cannot be passed by ref.
            Values self = this;
            Read(packet, ref self);

        }
        /// <summary>
        /// Defines the packet layout; Read below must stay in this exact order and types, e.g.
        /// Class as one byte and Needtime as a float.
        /// </summary>
        public static void Write(ReaL.Packet packet, Values arg)
        {

            ReaL.Protocol.Write(packet, arg.AutoIndex);
            ReaL.Protocol.Write(packet, arg.Class);
            ReaL.Protocol.Write(packet, arg.Needtime);
            ReaL.Protocol.Write(packet, arg.Levelup_ratio);
            ReaL.Protocol.Write(packet, arg.grade_ratio);
            ReaL.Protocol.Write(packet, arg.evolution_time);
        }
        public static void Read(ReaL.Packet packet, ref Values arg)
        {

            ReaL.Protocol.Read(packet, ref arg.AutoIndex);
            ReaL.Protocol.Read(packet, ref arg.Class);
            ReaL.Protocol.Read(packet, ref arg.Needtime);
            ReaL.Protocol.Read(packet, ref arg.Levelup_ratio);
            ReaL.Protocol.Read(packet, ref arg.grade_ratio);
            ReaL.Protocol.Read(packet, ref arg.evolution_time);
        }
		public class Factory : ReaL.ProtocolFactory
		{
			/// <summary>
			/// Null until Init runs; Instance returns it unchanged.
			/// </summary>
			public static Factory selfInstance = null;
			public static void Init()
			{
				if (selfInstance != null) return; // already initialized
				// Registers under group "WD_HeroDismantle" with number 0, keeping the instance the
				// broker gives back.
				selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory(
				"WD_HeroDismantle",
				0,
				new Factory());
			}
			
			public static Factory Instance()
			{
				return selfInstance;
			}


			public override string repository_id()
			{
				return "TBL.WD_HeroDismantle.HeroDismantle";
			}
			public override Protocol Create()
			{
				return new Values();
			}
		}
	}
	#endregion
	public static List<Values> list = new List<Values>();
	/// <summary>
	/// Add overwrites by AutoIndex, so a repeated key keeps only the newest record here while the
	/// list holds both.
	/// </summary>
	public static Dictionary<int, Values> map = new Dictionary<int, Values>();
	public static void Add(Values item)
	{
		list.Add(item);
		map[item.AutoIndex] = item;
	}
	public static void ExcelLoad(string path, string language)
	{
		int row = 0;
		int column = 0;
		ExcelImporter excel = new ExcelImporter();
		try
		{
			excel.Open(path);
			object[,] sheet;
			sheet = excel.GetSheet("HeroDismantle",language);
			list.Clear();
			// Index 4 is the first data row; "eof" in any case or an empty first cell stops, and a
			// leading '#' skips the row.
			for (row = 4; row < sheet.GetLength(0); row++)
			{
				var item = new Values();
				if (sheet[row, 0].ToString().ToUpper() == "EOF") break;
				if (sheet[row, 0].ToString().Length == 0) break;
				if (sheet[row, 0].ToString()[0] == '#') continue;
				item.AutoIndex = Convert.ToInt32(sheet[row, 0]); // 자동번호
				++column;
				// Column 1 is skipped; Convert.ToByte throws for values outside 0 to 255, which
				// the catch rethrows with the row and column.
				item.Class = Convert.ToByte(sheet[row, 2]); // 등급
				++column;
				item.Needtime = Convert.ToSingle(sheet[row, 3]); // 해체에 필요한 시간
				++column;
				item.Levelup_ratio = Convert.ToInt32(sheet[row, 4]); // 레벨상승확률
				++column;
				item.grade_ratio = Convert.ToInt32(sheet[row, 5]); // 진화확률
				++column;
				item.evolution_time = Convert.ToSingle(sheet[row, 6]); // 진화소요시간
				++column;

				// Any earlier record with the same AutoIndex aborts the load through the catch
				// below.
				foreach(Values values in list)
				{
					if(values.AutoIndex==item.AutoIndex)
					{
						throw new Exception("HeroDismantle.AutoIndex:" + values.AutoIndex.ToString() + ") Duplicated!!");
					}
				}		
				Add(item);
			}
		}
		catch (Exception ex)
		{
			// Reports a one-based row, the counter turned into a letter from 'A', and the inner
			// exception text.
			throw new Exception(" convert failure : excel(WD_HeroDismantle).sheet(HeroDismantle)" + " row:" + (row + 1) + " col:" + Convert.ToChar(column + 65) + "\n" + ex.ToString());
		}
		excel.Dispose();
	}
	public static void ReadString(Dictionary<string, string> map)
	{
	}
	public static void WriteFile(Stream stream)
	{
		Packet packet = new Packet();
		// Each record gets a cleared packet, so the stream holds one packet per record in list
		// order.
		foreach (Values item in list)
		{
			packet.clear();
			item.WritePacket(packet);
			packet.setValidPacket(true);
			stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
		}
	}
}
#endregion
}
}
