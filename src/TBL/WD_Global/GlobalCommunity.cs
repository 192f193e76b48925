/*
 * Reads the GlobalCommunity sheet into a static list and a map keyed by the short
 * GlobalGlobalCommunityAutoIndex, then writes those rows as packets. ExcelLoad parses each data
 * row into a Values object, throws when its index repeats, and stores it through Add, which
 * updates both containers. WriteFile emits one packet per row in list order. Values has the same
 * shape as GlobalBase's rows, and its Factory registers under "WD_Global" with number 1, so the
 * two tables can share one file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ReaL;

namespace TBL.WD_Global{
public class GlobalCommunity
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
	/// A repeated key leaves two list entries but only the later one in the map.
	/// </summary>
	public static void Add( Values item ){
		list.Add( item );
		map[item.GlobalGlobalCommunityAutoIndex] = item;
	}

	public static void ExcelLoad(string path, string language, string languageType){
		int row = 0;
		int col = 0;
		ExcelImporter importer = new ExcelImporter();
		try
		{
			importer.Open( path );
			string[,] array = importer.GetSheet("GlobalCommunity", language);

			list.Clear();
			// The first four rows are never read as data; an empty or "EOF" first cell ends the
			// sheet, and a '#' first cell skips only that row.
			for( row = 4; row < array.GetLength(0); ++row ){
				Values item = new Values();

				if( array[row, 0].ToUpper() == "EOF" || array[row, 0].Length == 0 )break;
				if( array[row, 0][0] == '#' )continue;

				// Column 1 is skipped; the index must fit a short, so "-40000" or a non-number
				// throws, and the catch below reports the row.
				item.GlobalGlobalCommunityAutoIndex = Convert.ToInt16(array[row, 0]);
				col++;
				item.GlobalType = Convert.ToString(array[row, 2]);
				col++;
				item.GlobalTypeValue = Convert.ToInt32(array[row, 3]);
				col++;

				// A linear scan of the rows loaded so far, so n rows cost about n²/2 comparisons.
				foreach( var iter in list ){
					if( iter.GlobalGlobalCommunityAutoIndex == item.GlobalGlobalCommunityAutoIndex ){
						throw new System.Exception( "GlobalCommunity.GlobalGlobalCommunityAutoIndex:" + iter.GlobalGlobalCommunityAutoIndex + ") Duplicated!!");
					}
				}

				Add( item );
			}
		}
		catch(System.Exception e)
		{
			// The counter becomes a letter by adding 65, so 1 prints 'B'; the inner exception
			// follows after a newline.
			throw new System.Exception( " convert failure : excel(WD_Global).sheet(GlobalCommunity) row:" + (row+1) + " col:" + Convert.ToChar(col+65)+ "\n" + e.ToString() );
		}
		importer.Dispose();
	}


	public static void ReadString(Dictionary<string, string> map){
	}

	/// <summary>
	/// A single Packet is cleared and refilled for each row, and only its used bytes are written;
	/// an empty list writes nothing.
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
	public short GlobalGlobalCommunityAutoIndex;
	public string GlobalType = string.Empty;
	public int GlobalTypeValue;


	public Values(){}
	public override ReaL.Protocol Create(){return new Values();}
	public override string repository_id(){return "TBL.WD_Global.GlobalCommunity";}
	public override void Init(){Init(this);}
	public static void Init( Values self ){

		self.GlobalGlobalCommunityAutoIndex = 0;
		self.GlobalType = string.Empty;
		self.GlobalTypeValue = 0;
	}
	public override ProtocolFactory factoryObject(){ return Factory.Instance();}

	public void CopyFrom( Values arg ){

		GlobalGlobalCommunityAutoIndex = arg.GlobalGlobalCommunityAutoIndex;
		GlobalType = arg.GlobalType;
		GlobalTypeValue = arg.GlobalTypeValue;
	}

	public bool Compare( Values arg ){
		bool result = true;

		// All three fields are evaluated even after a mismatch, and the result is true only if
		// each one matches.
		result &= GlobalGlobalCommunityAutoIndex == arg.GlobalGlobalCommunityAutoIndex;
		result &= GlobalType == arg.GlobalType;
		result &= GlobalTypeValue == arg.GlobalTypeValue;
		return result;
	}
	public override void WritePacket( Packet packet ){
		// The base Protocol part is written first, then the three fields through Write below.
		Protocol.Write( packet, this );
		Write( packet, this );
	}

	public override void ReadPacket( Packet packet ){
		Values arg = this;
		Read( packet, ref arg );
	}

	/// <summary>
	/// Read must take these fields in the same order, since the bytes carry no field names.
	/// </summary>
	public static void Write( Packet packet, Values arg ){
		Protocol.Write( packet, arg.GlobalGlobalCommunityAutoIndex );
		Protocol.Write( packet, arg.GlobalType );
		Protocol.Write( packet, arg.GlobalTypeValue );
	}
	public static void Read( Packet packet, ref Values arg ){
		Protocol.Read( packet, ref arg.GlobalGlobalCommunityAutoIndex );
		Protocol.Read( packet, ref arg.GlobalType );
		Protocol.Read( packet, ref arg.GlobalTypeValue );
	}

	public class Factory : ProtocolFactory{
		public static Factory selfInstance = null;
		public static void Init(){
			// Later calls return early, so the registration happens once; the number 1 keeps this
			// type apart from GlobalBase's 0 in the same group.
			if( selfInstance != null ) return;
			selfInstance = (Factory)ProtocolBroker.registProtocolFactory("WD_Global", 1, new Factory());
		}
		public static Factory Instance(){ return selfInstance; }
		public override string repository_id(){ return "TBL.WD_Global.GlobalCommunity"; }
		public override Protocol Create(){ return new Values();}
	}
};

};
};
