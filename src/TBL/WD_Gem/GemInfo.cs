/*
 * Loads the GemInfo sheet of a spreadsheet into a static list and an int-keyed map, then writes
 * those rows out as packets. ExcelLoad parses each data row into a Values object, rejects a
 * repeated GemIndex and stores it through Add, which fills both containers. WriteFile walks the
 * list in load order, one packet per row. Values holds the six row fields and their packet
 * encoding, and its Factory must be registered through Factory.Init before factoryObject returns
 * anything but null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ReaL;

namespace TBL.WD_Gem{
public class GemInfo
{
	/// <summary>
	/// index based list
	/// </summary>
	public static List<Values> list = new List<Values>();

	/// <summary>
	/// hash-map
	/// </summary>
	public static Dictionary<int, Values> map = new Dictionary<int, Values>();

	/// <summary>
	/// The list keeps every item in insertion order while the map keeps only the last item per
	/// GemIndex, so Add by itself does not reject a repeated key.
	/// </summary>
	public static void Add( Values item ){
		list.Add( item );
		map[item.GemIndex] = item;
	}

	public static void ExcelLoad(string path, string language, string languageType){
		int row = 0;
		int col = 0;
		ExcelImporter importer = new ExcelImporter();
		try
		{
			importer.Open( path );
			string[,] array = importer.GetSheet("GemInfo", language);

			list.Clear();
			// Data begins at row index 4, so the first four sheet rows are never read as data; the
			// error text prints row+1, so index 4 shows as row 5.
			for( row = 4; row < array.GetLength(0); ++row ){
				Values item = new Values();

				// The empty-cell test has to pass before the '#' test below indexes [0], which
				// would throw on an empty string; "eof" in any letter case also ends the sheet.
				if( array[row, 0].ToUpper() == "EOF" || array[row, 0].Length == 0 )break;
				if( array[row, 0][0] == '#' )continue;

				// Column 1 is never read; fields come from columns 0 and 2 to 6. Convert throws on
				// text that is not a number or does not fit, e.g. "40000" into the short Gem_Kind,
				// and the catch below reports it.
				item.GemIndex = Convert.ToInt32(array[row, 0]);
				col++;
				item.Gem_Kind = Convert.ToInt16(array[row, 2]);
				col++;
				item.Level = Convert.ToInt16(array[row, 3]);
				col++;
				item.HitPoint = Convert.ToInt32(array[row, 4]);
				col++;
				item.AtkPoint = Convert.ToSingle(array[row, 5]);
				col++;
				item.DefPoint = Convert.ToSingle(array[row, 6]);
				col++;

				foreach( var iter in list ){
					if( iter.GemIndex == item.GemIndex ){
						throw new System.Exception( "GemInfo.GemIndex:" + iter.GemIndex + ") Duplicated!!");
					}
				}

				Add( item );
			}
		}
		catch(System.Exception e)
		{
			// Adding 65 turns the counter into a column letter, so 0 prints 'A' and 2 prints 'C';
			// the inner exception text follows after a newline.
			throw new System.Exception( " convert failure : excel(WD_Gem).sheet(GemInfo) row:" + (row+1) + " col:" + Convert.ToChar(col+65)+ "\n" + e.ToString() );
		}
		importer.Dispose();
	}


	public static void ReadString(Dictionary<string, string> map){
	}

	/// <summary>
	/// One Packet is reused, cleared before each row, and only getPacketSize bytes of its buffer
	/// are written, so each row becomes exactly one packet; an empty list writes nothing.
	/// </summary>
	public static void WriteFile( Stream stream ){
		Packet packet = new Packet();

		foreach( var iter in list )
		{
			packet.clear();
			iter.WritePacket( packet );
			packet.setValidPacket( true );
			stream.Write( packet.getPacketBuffer()
						, 0
						, packet.getPacketSize()
						);
		}
	}
	[Serializable]
	public class Values : Protocol{
	public int GemIndex;
	public short Gem_Kind;
	public short Level;
	public int HitPoint;
	public float AtkPoint;
	public float DefPoint;


	public Values(){}
	public override ReaL.Protocol Create(){return new Values();}
	public override string repository_id(){return "TBL.WD_Gem.GemInfo";}
	public override void Init(){Init(this);}
	public static void Init( Values self ){

		self.GemIndex = 0;
		self.Gem_Kind = 0;
		self.Level = 0;
		self.HitPoint = 0;
		self.AtkPoint = 0.0f;
		self.DefPoint = 0.0f;
	}
	public override ProtocolFactory factoryObject(){ return Factory.Instance();}

	public void CopyFrom( Values arg ){

		GemIndex = arg.GemIndex;
		Gem_Kind = arg.Gem_Kind;
		Level = arg.Level;
		HitPoint = arg.HitPoint;
		AtkPoint = arg.AtkPoint;
		DefPoint = arg.DefPoint;
	}

	public bool Compare( Values arg ){
		bool result = true;

		result &= GemIndex == arg.GemIndex;
		result &= Gem_Kind == arg.Gem_Kind;
		result &= Level == arg.Level;
		result &= HitPoint == arg.HitPoint;
		result &= AtkPoint == arg.AtkPoint;
		result &= DefPoint == arg.DefPoint;
		return result;
	}
	public override void WritePacket( Packet packet ){
		Protocol.Write( packet, this );
		Write( packet, this );
	}

	public override void ReadPacket( Packet packet ){
		Values arg = this;
		Read( packet, ref arg );
	}

	/// <summary>
	/// The field order here must match Read below field for field, since the bytes carry no field
	/// names.
	/// </summary>
	public static void Write( Packet packet, Values arg ){
		Protocol.Write( packet, arg.GemIndex );
		Protocol.Write( packet, arg.Gem_Kind );
		Protocol.Write( packet, arg.Level );
		Protocol.Write( packet, arg.HitPoint );
		Protocol.Write( packet, arg.AtkPoint );
		Protocol.Write( packet, arg.DefPoint );
	}
	public static void Read( Packet packet, ref Values arg ){
		Protocol.Read( packet, ref arg.GemIndex );
		Protocol.Read( packet, ref arg.Gem_Kind );
		Protocol.Read( packet, ref arg.Level );
		Protocol.Read( packet, ref arg.HitPoint );
		Protocol.Read( packet, ref arg.AtkPoint );
		Protocol.Read( packet, ref arg.DefPoint );
	}

	public class Factory : ProtocolFactory{
		public static Factory selfInstance = null;
		public static void Init(){
			// Later calls return early, so the factory is registered with ProtocolBroker only
			// once, under group "WD_Gem" with number 0.
			if( selfInstance != null ) return;
			selfInstance = (Factory)ProtocolBroker.registProtocolFactory("WD_Gem", 0, new Factory());
		}
		public static Factory Instance(){ return selfInstance; }
		public override string repository_id(){ return "TBL.WD_Gem.GemInfo"; }
		public override Protocol Create(){ return new Values();}
	}
};

};
};
