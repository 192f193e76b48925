/*
 * Holds the HeroEffectClass table. Each record links three hero class bytes to a team buff
 * reference and an effect index, keyed by HeroEffectAutoIndex rather than AutoIndex. ExcelLoad
 * reads the HeroEffectClass sheet into the static list and map, and WriteFile emits the list as
 * one packet per record. Values keeps its six fields in step across Init, CopyFrom, Compare and
 * the packet Write and Read pair. Its Factory lets ReaL.ProtocolBroker rebuild records once
 * Factory.Init has registered it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ReaL;
namespace TBL
{
namespace WD_HeroEffect
{
#region Table
public class HeroEffectClass
{

	#region Define
	[Serializable]
	public class Values : ReaL.Protocol
	{
 	    /// <summary>
 	    /// Key for the map and the duplicate check; unlike the other tables here it is not named
 	    /// AutoIndex.
 	    /// </summary>
 	    public int HeroEffectAutoIndex;      //자동번호
 	    /// <summary>
 	    /// Byte fields, so spreadsheet values must fit 0 to 255 or ExcelLoad fails on
 	    /// Convert.ToByte.
 	    /// </summary>
 	    public byte Class_Hero1;      //등급1
 	    public byte Class_Hero2;      //등급2
 	    public byte Class_Hero3;      //등급3
 	    public int TeamBuffIndex;      //Reference_팀버프
 	    public int HeroEffectName_Index;      //Index_영웅딜계산방식이펙트


 	   public Values() : base()
 	   {
 	   }
	    public override Protocol Create()
		{
			return new Values();
		}
	    public override string repository_id()
	    {
	        return "TBL.WD_HeroEffect.HeroEffectClass";
	    }
	    public override void Init()
	    {
	        Init(this);
	    }
	    /// <summary>
	    /// Resets all six fields to zero.
	    /// </summary>
	    public static void Init(Values self)
		{

			self.HeroEffectAutoIndex = 0;
			self.Class_Hero1 = 0;
			self.Class_Hero2 = 0;
			self.Class_Hero3 = 0;
			self.TeamBuffIndex = 0;
			self.HeroEffectName_Index = 0;
		}
		public override ReaL.ProtocolFactory factoryObject()
		{
			return Factory.Instance();
		}
		/// <summary>
		/// Copies all six fields; all are value types, so the records share nothing afterwards.
		/// </summary>
		public void CopyFrom(Values arg)
		{

			HeroEffectAutoIndex = arg.HeroEffectAutoIndex;
			Class_Hero1 = arg.Class_Hero1;
			Class_Hero2 = arg.Class_Hero2;
			Class_Hero3 = arg.Class_Hero3;
			TeamBuffIndex = arg.TeamBuffIndex;
			HeroEffectName_Index = arg.HeroEffectName_Index;
		}
		public bool Compare(Values arg)
		{
			// Equal only when all six fields match; evaluation stops at the first mismatch.
			bool result = true;

			result = result && (HeroEffectAutoIndex == arg.HeroEffectAutoIndex);
			result = result && (Class_Hero1 == arg.Class_Hero1);
			result = result && (Class_Hero2 == arg.Class_Hero2);
			result = result && (Class_Hero3 == arg.Class_Hero3);
			result = result && (TeamBuffIndex == arg.TeamBuffIndex);
			result = result && (HeroEffectName_Index == arg.HeroEffectName_Index);
			return result;
		}
        public override void WritePacket(ReaL.Packet packet)
        {
		    // The base Protocol part goes out first, then the six fields; ReadPacket reads only
		    // the fields.
		    ReaL.Protocol.Write(packet, this);
            Write(packet, this);
        }
        public override void ReadPacket(ReaL.Packet packet)
        {
            // A local stands in for this, which cannot be passed by ref.
            Values self = this;
            Read(packet, ref self);

        }
        /// <summary>
        /// Field order here is the packet layout; Read must consume the same fields in the same
        /// order, so changing one side means changing the other.
        /// </summary>
        public static void Write(ReaL.Packet packet, Values arg)
        {

            ReaL.Protocol.Write(packet, arg.HeroEffectAutoIndex);
            ReaL.Protocol.Write(packet, arg.Class_Hero1);
            ReaL.Protocol.Write(packet, arg.Class_Hero2);
            ReaL.Protocol.Write(packet, arg.Class_Hero3);
            ReaL.Protocol.Write(packet, arg.TeamBuffIndex);
            ReaL.Protocol.Write(packet, arg.HeroEffectName_Index);
        }
        public static void Read(ReaL.Packet packet, ref Values arg)
        {

            ReaL.Protocol.Read(packet, ref arg.HeroEffectAutoIndex);
            ReaL.Protocol.Read(packet, ref arg.Class_Hero1);
            ReaL.Protocol.Read(packet, ref arg.Class_Hero2);
            ReaL.Protocol.Read(packet, ref arg.Class_Hero3);
            ReaL.Protocol.Read(packet, ref arg.TeamBuffIndex);
            ReaL.Protocol.Read(packet, ref arg.HeroEffectName_Index);
        }
		public class Factory : ReaL.ProtocolFactory
		{
			/// <summary>
			/// Null until Init; factoryObject returns whatever is here.
			/// </summary>
			public static Factory selfInstance = null;
			public static void Init()
			{
				if (selfInstance != null) return; // already initialized
				// Registers under group "WD_HeroEffect" with number 0; the guard above makes
				// repeated Init calls return early.
				selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory(
				"WD_HeroEffect",
				0,
				new Factory());
			}
			
			public static Factory Instance()
			{
				return selfInstance;
			}


			public override string repository_id()
			{
				return "TBL.WD_HeroEffect.HeroEffectClass";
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
	/// Keyed by HeroEffectAutoIndex; Add replaces an existing entry, while the list keeps every
	/// record.
	/// </summary>
	public static Dictionary<int, Values> map = new Dictionary<int, Values>();
	public static void Add(Values item)
	{
		list.Add(item);
		map[item.HeroEffectAutoIndex] = item;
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
			sheet = excel.GetSheet("HeroEffectClass",language);
			list.Clear();
			// Reading starts at index 4. An EOF or empty first cell ends it, and a '#' at the
			// start of the first cell skips the row.
			for (row = 4; row < sheet.GetLength(0); row++)
			{
				var item = new Values();
				if (sheet[row, 0].ToString().ToUpper() == "EOF") break;
				if (sheet[row, 0].ToString().Length == 0) break;
				if (sheet[row, 0].ToString()[0] == '#') continue;
				item.HeroEffectAutoIndex = Convert.ToInt32(sheet[row, 0]); // 자동번호
				++column;
				// Column 1 is not read; the three class bytes come from columns 2 to 4.
				item.Class_Hero1 = Convert.ToByte(sheet[row, 2]); // 등급1
				++column;
				item.Class_Hero2 = Convert.ToByte(sheet[row, 3]); // 등급2
				++column;
				item.Class_Hero3 = Convert.ToByte(sheet[row, 4]); // 등급3
				++column;
				item.TeamBuffIndex = Convert.ToInt32(sheet[row, 5]); // Reference_팀버프
				++column;
				item.HeroEffectName_Index = Convert.ToInt32(sheet[row, 6]); // Index_영웅딜계산방식이펙트
				++column;

				// A repeated HeroEffectAutoIndex, e.g. two rows with 12, throws on the second and
				// the catch aborts the whole sheet.
				foreach(Values values in list)
				{
					if(values.HeroEffectAutoIndex==item.HeroEffectAutoIndex)
					{
						throw new Exception("HeroEffectClass.HeroEffectAutoIndex:" + values.HeroEffectAutoIndex.ToString() + ") Duplicated!!");
					}
				}		
				Add(item);
			}
		}
		catch (Exception ex)
		{
			// Adds the one-based row and the counter as a letter from 'A' to the inner exception
			// text.
			throw new Exception(" convert failure : excel(WD_HeroEffect).sheet(HeroEffectClass)" + " row:" + (row + 1) + " col:" + Convert.ToChar(column + 65) + "\n" + ex.ToString());
		}
		excel.Dispose();
	}
	public static void ReadString(Dictionary<string, string> map)
	{
	}
	public static void WriteFile(Stream stream)
	{
		Packet packet = new Packet();
		// The same packet object is cleared and refilled for each record, so records land back to
		// back in list order.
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
