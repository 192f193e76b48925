/*
 * Reads the GemCompose sheet into a static list and a map keyed by AutoIndex, and writes the
 * loaded rows as a stream of packets. ExcelLoad turns each data row into a Values object, throws
 * on a repeated AutoIndex, and hands it to Add; WriteFile then serialises the list in the order
 * rows were loaded. Values carries the four row fields with their packet encoding, and the nested
 * Factory links the type to ProtocolBroker once Factory.Init has run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ReaL;

namespace TBL.WD_GemCombination{
public class GemCompose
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
	/// Both containers are filled here; a repeated AutoIndex would leave two list entries but one
	/// map entry, the later one.
	/// </summary>
	public static void Add( Values item ){
		list.Add( item );
		map[item.AutoIndex] = item;
	}

	public static void ExcelLoad(string path, string language){
		int row = 0;
		int col = 0;
		ExcelImporter importer = new ExcelImporter();
		try
		{
			importer.Open( path );
			string[,] array = importer.GetSheet("GemCompose", language);

			list.Clear();
			// Rows 0 to 3 are skipped; reading stops at the first row whose first cell is empty or
			// "EOF" in any case, and a first cell starting with '#' skips just that row.
			for( row = 4; row < array.GetLength(0); ++row ){
				Values item = new Values();

				if( array[row, 0].ToUpper() == "EOF" || array[row, 0].Length == 0 )break;
				if( array[row, 0][0] == '#' )continue;

				// Columns 0, 2, 3 and 4 are read and column 1 is never used; a cell such as "abc"
				// or "70000" for a short field makes Convert throw.
				item.AutoIndex = Convert.ToInt32(array[row, 0]);
				col++;
				item.Class = Convert.ToInt16(array[row, 2]);
				col++;
				item.NeedBuildingLevel = Convert.ToInt16(array[row, 3]);
				col++;
				item.NeedManaStone = Convert.ToInt32(array[row, 4]);
				col++;

				// Each new row is checked against every row already kept, so the check grows with
				// the square of the row count.
				foreach( var iter in list ){
					if( iter.AutoIndex == item.AutoIndex ){
						throw new System.Exception( "GemCompose.AutoIndex:" + iter.AutoIndex + ") Duplicated!!");
					}
				}

				Add( item );
			}
		}
		catch(System.Exception e)
		{
			// The counter is shown as a letter by adding 65, so 1 prints 'B'; the inner exception
			// text follows after a newline.
			throw new System.Exception( " convert failure : excel(WD_GemCombination).sheet(GemCompose) row:" + (row+1) + " col:" + Convert.ToChar(col+65)+ "\n" + e.ToString() );
		}
		importer.Dispose();
	}


	public static void ReadString(Dictionary<string, string> map){
	}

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
	public int AutoIndex;
	public short Class;
	public short NeedBuildingLevel;
	public int NeedManaStone;


	public Values(){}
	public override ReaL.Protocol Create(){return new Values();}
	public override string repository_id(){return "TBL.WD_GemCombination.GemCompose";}
	public override void Init(){Init(this);}
	public static void Init( Values self ){

		self.AutoIndex = 0;
		self.Class = 0;
		self.NeedBuildingLevel = 0;
		self.NeedManaStone = 0;
	}
	public override ProtocolFactory factoryObject(){ return Factory.Instance();}

	public void CopyFrom( Values arg ){

		AutoIndex = arg.AutoIndex;
		Class = arg.Class;
		NeedBuildingLevel = arg.NeedBuildingLevel;
		NeedManaStone = arg.NeedManaStone;
	}

	public bool Compare( Values arg ){
		bool result = true;

		// The &= chain checks all four fields and is true only when every one matches.
		result &= AutoIndex == arg.AutoIndex;
		result &= Class == arg.Class;
		result &= NeedBuildingLevel == arg.NeedBuildingLevel;
		result &= NeedManaStone == arg.NeedManaStone;
		return result;
	}
	public override void WritePacket( Packet packet ){
		// The base Protocol part is written before this type's own fields.
		Protocol.Write( packet, this );
		Write( packet, this );
	}

	public override void ReadPacket( Packet packet ){
		Values arg = this;
		Read( packet, ref arg );
	}

	public static void Write( Packet packet, Values arg ){
		Protocol.Write( packet, arg.AutoIndex );
		Protocol.Write( packet, arg.Class );
		Protocol.Write( packet, arg.NeedBuildingLevel );
		Protocol.Write( packet, arg.NeedManaStone );
	}
	public static void Read( Packet packet, ref Values arg ){
		Protocol.Read( packet, ref arg.AutoIndex );
		Protocol.Read( packet, ref arg.Class );
		Protocol.Read( packet, ref arg.NeedBuildingLevel );
		Protocol.Read( packet, ref arg.NeedManaStone );
	}

	public class Factory : ProtocolFactory{
		public static Factory selfInstance = null;
		public static void Init(){
			// Repeated calls keep the first registration, made under group "WD_GemCombination"
			// with number 0.
			if( selfInstance != null ) return;
			selfInstance = (Factory)ProtocolBroker.registProtocolFactory("WD_GemCombination", 0, new Factory());
		}
		public static Factory Instance(){ return selfInstance; }
		public override string repository_id(){ return "TBL.WD_GemCombination.GemCompose"; }
		public override Protocol Create(){ return new Values();}
	}
};

};
};
