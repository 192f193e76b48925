/*
 * Reads the GlobalBase sheet into a static list and a map keyed by the short GlobalAutoIndex, and
 * writes the loaded rows as packets. ExcelLoad builds a Values object per data row, throws on a
 * repeated index and stores the row through Add. WriteFile serialises the list in load order.
 * Values carries an index, a text type and an integer value, and its Factory shares the
 * "WD_Global" group with GlobalCommunity, told apart by its number 0.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ReaL;

namespace TBL.WD_Global{
public class GlobalBase
{
	/// <summary>
	/// index based list
	/// </summary>
	public static List<Values> list = new List<Values>();

	/// <summary>
	/// hash-map
	/// </summary>
	public static Dictionary<short, Values> map = new Dictionary<short, Values>();

	/// <summary>
	/// The map keeps only the last item per key while the list keeps every item, so uniqueness is
	/// enforced by ExcelLoad, not here.
	/// </summary>
	public static void Add( Values item ){
		list.Add( item );
		map[item.GlobalAutoIndex] = item;
	}

	public static void ExcelLoad(string path, string language, string languageType){
		int row = 0;
		int col = 0;
		ExcelImporter importer = new ExcelImporter();
		try
		{
			importer.Open( path );
			string[,] array = importer.GetSheet("GlobalBase", language);

			list.Clear();
			// Row indexes 0 to 3 are never read as data, and reading ends at an empty or "EOF"
			// first cell, checked before the '#' test so [0] is never taken on an empty string.
			for( row = 4; row < array.GetLength(0); ++row ){
				Values item = new Values();

				if( array[row, 0].ToUpper() == "EOF" || array[row, 0].Length == 0 )break;
				if( array[row, 0][0] == '#' )continue;

				// ToInt16 accepts only -32768 to 32767, so an index such as "40000" throws
				// OverflowException; column 1 is skipped and GlobalType is kept as raw text.
				item.GlobalAutoIndex = Convert.ToInt16(array[row, 0]);
				col++;
				item.GlobalType = Convert.ToString(array[row, 2]);
				col++;
				item.GlobalTypeValue = Convert.ToInt32(array[row, 3]);
				col++;

				foreach( var iter in list ){
					if( iter.GlobalAutoIndex == item.GlobalAutoIndex ){
						throw new System.Exception( "GlobalBase.GlobalAutoIndex:" + iter.GlobalAutoIndex + ") Duplicated!!");
					}
				}

				Add( item );
			}
		}
		catch(System.Exception e)
		{
			// col+65 gives the column letter, 0 as 'A' and 2 as 'C', and row+1 turns the
			// zero-based index into the sheet's row number.
			throw new System.Exception( " convert failure : excel(WD_Global).sheet(GlobalBase) row:" + (row+1) + " col:" + Convert.ToChar(col+65)+ "\n" + e.ToString() );
		}
		importer.Dispose();
	}


	public static void ReadString(Dictionary<string, string> map){
	}

	/// <summary>
	/// The packet is cleared before each row so no bytes of the previous row are carried over, and
	/// only getPacketSize bytes are written.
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
	public short GlobalAutoIndex;
	public string GlobalType = string.Empty;
	public int GlobalTypeValue;


	public Values(){}
	public override ReaL.Protocol Create(){return new Values();}
	public override string repository_id(){return "TBL.WD_Global.GlobalBase";}
	public override void Init(){Init(this);}
	public static void Init( Values self ){

		self.GlobalAutoIndex = 0;
		self.GlobalType = string.Empty;
		self.GlobalTypeValue = 0;
	}
	public override ProtocolFactory factoryObject(){ return Factory.Instance();}

	public void CopyFrom( Values arg ){

		GlobalAutoIndex = arg.GlobalAutoIndex;
		// Strings cannot be changed in place, so sharing the reference leaves the two objects
		// independent.
		GlobalType = arg.GlobalType;
		GlobalTypeValue = arg.GlobalTypeValue;
	}

	public bool Compare( Values arg ){
		bool result = true;

		result &= GlobalAutoIndex == arg.GlobalAutoIndex;
		// String == compares contents, not references.
		result &= GlobalType == arg.GlobalType;
		result &= GlobalTypeValue == arg.GlobalTypeValue;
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
	/// Read below must consume the same three fields in this order.
	/// </summary>
	public static void Write( Packet packet, Values arg ){
		Protocol.Write( packet, arg.GlobalAutoIndex );
		Protocol.Write( packet, arg.GlobalType );
		Protocol.Write( packet, arg.GlobalTypeValue );
	}
	public static void Read( Packet packet, ref Values arg ){
		Protocol.Read( packet, ref arg.GlobalAutoIndex );
		Protocol.Read( packet, ref arg.GlobalType );
		Protocol.Read( packet, ref arg.GlobalTypeValue );
	}

	public class Factory : ProtocolFactory{
		public static Factory selfInstance = null;
		public static void Init(){
			// Later calls return early; the number 0 keeps this table apart from GlobalCommunity
			// in the same group.
			if( selfInstance != null ) return;
			selfInstance = (Factory)ProtocolBroker.registProtocolFactory("WD_Global", 0, new Factory());
		}
		public static Factory Instance(){ return selfInstance; }
		public override string repository_id(){ return "TBL.WD_Global.GlobalBase"; }
		public override Protocol Create(){ return new Values();}
	}
};

};
};
