/*
 * Reads the inbox base sheet of a spreadsheet into shared static storage and writes each row back
 * out as a packet. ExcelLoad builds a Values record per data row and stores it through Add, which
 * keeps both a load-ordered list and a map keyed by InBoxIndex. WriteFile serializes that list in
 * order, and Values knows its own field layout for packets. Values.Factory.Init must run before
 * factoryObject can return a factory.
 */
using System;
using System.Collections.Generic;
using System.IO;
namespace TBL
{
namespace WD_InBox
{
public class InBoxBase
{
	public static List<InBoxBase.Values> list = new List<InBoxBase.Values>();
	/// <summary>
	/// Keyed by InBoxIndex; Add overwrites an existing key here while list keeps both entries.
	/// </summary>
	public static Dictionary<int,InBoxBase.Values> map = new Dictionary<int,InBoxBase.Values>();
	public static void Add(InBoxBase.Values item)
	{
		list.Add (item);
		map [item.InBoxIndex] = item;
	}
	public static void ExcelLoad(string path, string language,string languageType)
	{
		int i=0;
		int j=0;
		ExcelImporter m = new ExcelImporter ();
		try{
			m.Open(path);
			string[ , ] sheet = m.GetSheet ("InBoxBase",language);
			list.Clear ();
			// Rows before index 4 are skipped; parsing reads columns 0 and 2 to 6 and never column
			// 1.
			for (i=4; i<sheet.GetLength(0); i++) {
				InBoxBase.Values val = new InBoxBase.Values();
				// An "EOF" cell in any case or an empty first cell stops the load.
				if(sheet[i,0].ToUpper() == "EOF" || sheet[i,0].Length == 0)
					break;
				// Rows whose first cell starts with '#' are skipped.
				if(sheet[i,0][0] == '#')
					continue;
				val.InBoxIndex = Convert.ToInt32 (sheet[i,0]);j++;
				// The cells are already strings, so these string columns take the cell text as it
				// is.
				val.DropType = Convert.ToString (sheet[i,2]);j++;
				val.AtlasName = Convert.ToString (sheet[i,3]);j++;
				val.SpriteName = Convert.ToString (sheet[i,4]);j++;
				// InBoxName and InBoxDesc are parsed as integers, so text in these columns fails
				// the whole load.
				val.InBoxName = Convert.ToInt32 (sheet[i,5]);j++;
				val.InBoxDesc = Convert.ToInt32 (sheet[i,6]);j++;
				// A second row with the same InBoxIndex throws, which the catch below rewraps.
				foreach(InBoxBase.Values temp in list){
					if(temp.InBoxIndex == val.InBoxIndex){
						throw new Exception("InBoxBase.InBoxIndex:"+temp.InBoxIndex+") Duplicated!!");
					}
				}
				Add (val);
			}
		}catch(Exception e) {
			// The row is reported as i+1, so index 4 appears as row 5; j counts all conversions
			// since the call began.
			throw new Exception(" convert failure : excel(WD_InBox).sheet(InBoxBase) row:"+(i+1)+" col:"+Convert.ToChar(j+65)+"\n"+e.ToString());
		}
		m.Dispose ();
	}
	public static void ReadString(Dictionary<string,string> map)
	{
	}
	public static void WriteFile(Stream stream)
	{
		ReaL.Packet packet = new ReaL.Packet ();
		foreach (InBoxBase.Values val in list)
		{
			// The same packet is cleared and reused for each record.
			packet.clear ();
			val.WritePacket (packet);
			packet.setValidPacket (true);
			stream.Write (packet.getPacketBuffer (), 0, packet.getPacketSize ());
		}
	}
[System.Serializable]
public class Values : ReaL.Protocol
{
	public int InBoxIndex;
	/// <summary>
	/// String fields start as string.Empty, not null, so a new record already holds a value in each
	/// field.
	/// </summary>
	public string DropType = string.Empty;
	public string AtlasName = string.Empty;
	public string SpriteName = string.Empty;
	public int InBoxName;
	public int InBoxDesc;
	public Values()
	{
	}
	public override ReaL.Protocol Create ()
	{
		return new InBoxBase.Values ();
	}
	public override string repository_id ()
	{
		return "TBL.WD_InBox.InBoxBase";
	}
	public override void Init ()
	{
		Init (this);
	}
	/// <summary>
	/// Resets numbers to 0 and strings to string.Empty.
	/// </summary>
	public static void Init (InBoxBase.Values self)
	{
		self.InBoxIndex = 0;
		self.DropType = string.Empty;
		self.AtlasName = string.Empty;
		self.SpriteName = string.Empty;
		self.InBoxName = 0;
		self.InBoxDesc = 0;
	}
	public override ReaL.ProtocolFactory factoryObject ()
	{
		return InBoxBase.Values.Factory.Instance ();
	}
public void CopyFrom(InBoxBase.Values arg)
{
	InBoxIndex = arg.InBoxIndex;
	DropType = arg.DropType;
	AtlasName = arg.AtlasName;
	SpriteName = arg.SpriteName;
	InBoxName = arg.InBoxName;
	InBoxDesc = arg.InBoxDesc;
}
public bool Compare(InBoxBase.Values arg)
{
	bool ret = true;
	ret &= InBoxIndex == arg.InBoxIndex;
	// String == compares contents, not references.
	ret &= DropType == arg.DropType;
	ret &= AtlasName == arg.AtlasName;
	ret &= SpriteName == arg.SpriteName;
	ret &= InBoxName == arg.InBoxName;
	ret &= InBoxDesc == arg.InBoxDesc;
	return ret;
}
	public override void WritePacket (ReaL.Packet packet)
	{
		ReaL.Protocol.Write (packet, this);
		Write (packet, this);
	}
	public override void ReadPacket (ReaL.Packet packet)
	{
		// A local is needed because this cannot be passed by ref; Read fills this same object.
		InBoxBase.Values val = this;
		Read (packet, ref val);
	}
	/// <summary>
	/// Write order is the binary layout and must match Read field by field.
	/// </summary>
	public static void Write (ReaL.Packet packet, InBoxBase.Values arg)
	{
		ReaL.Protocol.Write (packet, arg.InBoxIndex);
		ReaL.Protocol.Write (packet, arg.DropType);
		ReaL.Protocol.Write (packet, arg.AtlasName);
		ReaL.Protocol.Write (packet, arg.SpriteName);
		ReaL.Protocol.Write (packet, arg.InBoxName);
		ReaL.Protocol.Write (packet, arg.InBoxDesc);
	}
	public static void Read (ReaL.Packet packet, ref InBoxBase.Values arg)
	{
		ReaL.Protocol.Read (packet, ref arg.InBoxIndex);
		ReaL.Protocol.Read (packet, ref arg.DropType);
		ReaL.Protocol.Read (packet, ref arg.AtlasName);
		ReaL.Protocol.Read (packet, ref arg.SpriteName);
		ReaL.Protocol.Read (packet, ref arg.InBoxName);
		ReaL.Protocol.Read (packet, ref arg.InBoxDesc);
	}
public class Factory : ReaL.ProtocolFactory
{
	public static Factory selfInstance = null;
	public static void Init()
	{
		// Registers once under "WD_InBox" with 0; later calls return early.
		if (selfInstance != null)
			return;
		selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_InBox", 0,new Factory());
	}
	public static Factory Instance()
	{
		return selfInstance;
	}
	public override string repository_id()
	{
		return "TBL.WD_InBox.InBoxBase";
	}
	public override ReaL.Protocol Create ()
	{
		return new InBoxBase.Values ();
	}
}
}
}
}
}
