/*
 * Holds the HeroTypeClass table. Each Values record carries an index, a text value, a class number
 * and three added stat amounts. ExcelLoad reads rows from the HeroTypeClass sheet into the static
 * list and map through Add. WriteFile streams that list out as one packet per record. Values
 * repeats its field set across Init, CopyFrom, Compare, Write and Read. Its nested Factory has to
 * be registered through Factory.Init before factoryObject returns anything but null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ReaL;
namespace TBL
{
namespace WD_HeroCombination
{
#region Table
public class HeroTypeClass
{

	#region Define
	[Serializable]
	public class Values : ReaL.Protocol
	{
 	    /// <summary>
 	    /// Key for the static map in Add and for the duplicate check in ExcelLoad.
 	    /// </summary>
 	    public int AutoIndex;      //자동번호
 	    public String TypeClass = string.Empty;      //계열
 	    public short Class;      //등급
 	    public int Add_HitPoint;      //플러스체력
 	    public int Add_AtkPoint;      //플러스공격력
 	    public int Add_DefPoint;      //플러스방어력


 	   public Values() : base()
 	   {
 	   }
	    public override Protocol Create()
		{
			// Returns a new empty record, not a copy of this one.
			return new Values();
		}
	    public override string repository_id()
	    {
	        return "TBL.WD_HeroCombination.HeroTypeClass";
	    }
	    public override void Init()
	    {
	        Init(this);
	    }
	    /// <summary>
	    /// Puts every field back to zero or the empty string, the same state a new Values starts
	    /// in.
	    /// </summary>
	    public static void Init(Values self)
		{

			self.AutoIndex = 0;
			self.TypeClass = string.Empty;
			self.Class = 0;
			self.Add_HitPoint = 0;
			self.Add_AtkPoint = 0;
			self.Add_DefPoint = 0;
		}
		public override ReaL.ProtocolFactory factoryObject()
		{
			return Factory.Instance();
		}
		public void CopyFrom(Values arg)
		{

			AutoIndex = arg.AutoIndex;
			TypeClass = arg.TypeClass;
			Class = arg.Class;
			Add_HitPoint = arg.Add_HitPoint;
			Add_AtkPoint = arg.Add_AtkPoint;
			Add_DefPoint = arg.Add_DefPoint;
		}
		public bool Compare(Values arg)
		{
			// The && chain stops at the first differing field; the string uses value equality, so
			// records read from identical rows compare true.
			bool result = true;

			result = result && (AutoIndex == arg.AutoIndex);
			result = result && (TypeClass == arg.TypeClass);
			result = result && (Class == arg.Class);
			result = result && (Add_HitPoint == arg.Add_HitPoint);
			result = result && (Add_AtkPoint == arg.Add_AtkPoint);
			result = result && (Add_DefPoint == arg.Add_DefPoint);
			return result;
		}
        public override void WritePacket(ReaL.Packet packet)
        {
		    // The base Protocol part goes out before the fields; ReadPacket reads back only the
		    // six fields.
		    ReaL.Protocol.Write(packet, this);
            Write(packet, this);
        }
        public override void ReadPacket(ReaL.Packet packet)
        {
            // A local is needed because this cannot be passed by ref.
            Values self = this;
            Read(packet, ref self);

        }
        /// <summary>
        /// This order is the packet layout, and Read must consume the same six fields in the same
        /// order. A new field has to be added here, in Read, and in Init, CopyFrom and Compare.
        /// </summary>
        public static void Write(ReaL.Packet packet, Values arg)
        {

            ReaL.Protocol.Write(packet, arg.AutoIndex);
            ReaL.Protocol.Write(packet, arg.TypeClass);
            ReaL.Protocol.Write(packet, arg.Class);
            ReaL.Protocol.Write(packet, arg.Add_HitPoint);
            ReaL.Protocol.Write(packet, arg.Add_AtkPoint);
            ReaL.Protocol.Write(packet, arg.Add_DefPoint);
        }
        public static void Read(ReaL.Packet packet, ref Values arg)
        {

            ReaL.Protocol.Read(packet, ref arg.AutoIndex);
            ReaL.Protocol.Read(packet, ref arg.TypeClass);
            ReaL.Protocol.Read(packet, ref arg.Class);
            ReaL.Protocol.Read(packet, ref arg.Add_HitPoint);
            ReaL.Protocol.Read(packet, ref arg.Add_AtkPoint);
            ReaL.Protocol.Read(packet, ref arg.Add_DefPoint);
        }
		public class Factory : ReaL.ProtocolFactory
		{
			/// <summary>
			/// Null until Init registers the factory; Instance and factoryObject hand back this
			/// value as it is.
			/// </summary>
			public static Factory selfInstance = null;
			public static void Init()
			{
				if (selfInstance != null) return; // already initialized
				// Registers under group "WD_HeroCombination" with number 5 and keeps the factory
				// the broker returns.
				selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory(
				"WD_HeroCombination",
				5,
				new Factory());
			}
			
			public static Factory Instance()
			{
				return selfInstance;
			}


			public override string repository_id()
			{
				return "TBL.WD_HeroCombination.HeroTypeClass";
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
	/// Keyed by AutoIndex; Add overwrites an existing key, so the map keeps the last record for an
	/// index while the list keeps all of them.
	/// </summary>
	public static Dictionary<int, Values> map = new Dictionary<int, Values>();
	public static void Add(Values item)
	{
		list.Add(item);
		map[item.AutoIndex] = item;
	}
	public static void ExcelLoad(string path, string language, string languageType)
	{
		int row = 0;
		int column = 0;
		ExcelImporter excel = new ExcelImporter();
		try
		{
			excel.Open(path);
			object[,] sheet;
			sheet = excel.GetSheet("HeroTypeClass",language);
			list.Clear();
			// Data starts at index 4; an EOF or empty first cell ends the sheet, and a first cell
			// starting with '#' skips the row.
			for (row = 4; row < sheet.GetLength(0); row++)
			{
				var item = new Values();
				if (sheet[row, 0].ToString().ToUpper() == "EOF") break;
				if (sheet[row, 0].ToString().Length == 0) break;
				if (sheet[row, 0].ToString()[0] == '#') continue;
				// Column 1 is never read; the fields come from columns 0 and 2 through 6.
				item.AutoIndex = Convert.ToInt32(sheet[row, 0]); // 자동번호
				++column;
				item.TypeClass = Convert.ToString(sheet[row, 2]); // 계열
				++column;
				item.Class = Convert.ToInt16(sheet[row, 3]); // 등급
				++column;
				item.Add_HitPoint = Convert.ToInt32(sheet[row, 4]); // 플러스체력
				++column;
				item.Add_AtkPoint = Convert.ToInt32(sheet[row, 5]); // 플러스공격력
				++column;
				item.Add_DefPoint = Convert.ToInt32(sheet[row, 6]); // 플러스방어력
				++column;

				// Linear scan over records already loaded, so a second row with, say, AutoIndex 7
				// throws and the catch below aborts the whole load.
				foreach(Values values in list)
				{
					if(values.AutoIndex==item.AutoIndex)
					{
						throw new Exception("HeroTypeClass.AutoIndex:" + values.AutoIndex.ToString() + ") Duplicated!!");
					}
				}		
				Add(item);
			}
		}
		catch (Exception ex)
		{
			// row + 1 turns the zero-based index into a one-based sheet row, and the counter plus
			// 65 becomes a letter counted from 'A'.
			throw new Exception(" convert failure : excel(WD_HeroCombination).sheet(HeroTypeClass)" + " row:" + (row + 1) + " col:" + Convert.ToChar(column + 65) + "\n" + ex.ToString());
		}
		excel.Dispose();
	}
	public static void ReadString(Dictionary<string, string> map)
	{
	}
	public static void WriteFile(Stream stream)
	{
		Packet packet = new Packet();
		// One packet buffer is reused, so the stream gets the records back to back in list order.
		foreach (Values item in list)
		{
			// Cleared first so the previous record's bytes do not carry into this packet.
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
