/*
 * Reads the honor shop sheet of a spreadsheet into shared static storage and writes the rows out
 * again as packets for a binary table file. ExcelLoad turns each data row into a Values record and
 * hands it to Add, which fills both the ordered list and the map keyed by ShopIndex; WriteFile
 * later walks list in that same order. Values holds the row fields and its own packet read/write
 * code. Its nested Factory must be registered through Factory.Init before factoryObject returns
 * anything but null.
 */
using System;
using System.Collections.Generic;
using System.IO;
namespace TBL
{
namespace WD_HonorShop
{
public class HonorShop
{
	/// <summary>
	/// Rows in load order; WriteFile emits one packet per entry in this order.
	/// </summary>
	public static List<HonorShop.Values> list = new List<HonorShop.Values>();
	/// <summary>
	/// Lookup by ShopIndex; a repeated key replaces the earlier entry here while list keeps both.
	/// </summary>
	public static Dictionary<int,HonorShop.Values> map = new Dictionary<int,HonorShop.Values>();
	public static void Add(HonorShop.Values item)
	{
		list.Add (item);
		// Indexer assignment, so an existing key is overwritten instead of throwing.
		map [item.ShopIndex] = item;
	}
	public static void ExcelLoad(string path, string language,string languageType)
	{
		int i=0;
		int j=0;
		ExcelImporter m = new ExcelImporter ();
		try{
			m.Open(path);
			string[ , ] sheet = m.GetSheet ("HonorShop",language);
			list.Clear ();
			// Data starts at row index 4, so the first four sheet rows are never parsed; column 1
			// of each row is never read either.
			for (i=4; i<sheet.GetLength(0); i++) {
				HonorShop.Values val = new HonorShop.Values();
				// An "EOF" marker in any letter case, or an empty first cell, ends the table, and
				// any rows after it are ignored.
				if(sheet[i,0].ToUpper() == "EOF" || sheet[i,0].Length == 0)
					break;
				// A first cell starting with '#' skips just that row.
				if(sheet[i,0][0] == '#')
					continue;
				// The Convert calls throw on text that is not a number or does not fit the type;
				// for example 40000 in an Int16 column such as MinClass overflows, and the catch
				// below reports that row.
				val.ShopIndex = Convert.ToInt32 (sheet[i,0]);j++;
				val.BuyHonorPoint = Convert.ToInt32 (sheet[i,2]);j++;
				val.MinClass = Convert.ToInt16 (sheet[i,3]);j++;
				val.MaxClass = Convert.ToInt16 (sheet[i,4]);j++;
				val.ItemIndex = Convert.ToInt32 (sheet[i,5]);j++;
				val.ExchangeGold = Convert.ToInt32 (sheet[i,6]);j++;
				val.ExchangeManaStone = Convert.ToInt32 (sheet[i,7]);j++;
				val.ExchangeSoul = Convert.ToInt32 (sheet[i,8]);j++;
				val.RandomBox = Convert.ToInt32 (sheet[i,9]);j++;
				val.ItemCount = Convert.ToInt16 (sheet[i,10]);j++;
				val.Buff = Convert.ToInt32 (sheet[i,11]);j++;
				val.OrderNum = Convert.ToInt16 (sheet[i,12]);j++;
				val.Effect = Convert.ToInt16 (sheet[i,13]);j++;
				// Linear scan over the rows already added, so a repeated ShopIndex aborts the
				// whole load.
				foreach(HonorShop.Values temp in list){
					if(temp.ShopIndex == val.ShopIndex){
						throw new Exception("HonorShop.ShopIndex:"+temp.ShopIndex+") Duplicated!!");
					}
				}
				Add (val);
			}
		}catch(Exception e) {
			// Row is reported 1-based, so row index 4 shows as row 5; the letter comes from j,
			// which counts every conversion made since the call began, and the inner exception
			// text is appended.
			throw new Exception(" convert failure : excel(WD_HonorShop).sheet(HonorShop) row:"+(i+1)+" col:"+Convert.ToChar(j+65)+"\n"+e.ToString());
		}
		m.Dispose ();
	}
	public static void ReadString(Dictionary<string,string> map)
	{
	}
	public static void WriteFile(Stream stream)
	{
		ReaL.Packet packet = new ReaL.Packet ();
		foreach (HonorShop.Values val in list)
		{
			// One packet object is reused, so it is cleared before each record is written into it.
			packet.clear ();
			val.WritePacket (packet);
			// The packet is marked valid before its buffer and size are taken.
			packet.setValidPacket (true);
			stream.Write (packet.getPacketBuffer (), 0, packet.getPacketSize ());
		}
	}
/// <summary>
/// One sheet row, also a ReaL.Protocol so it can be written to a packet and rebuilt from one.
/// </summary>
[System.Serializable]
public class Values : ReaL.Protocol
{
	public int ShopIndex;
	public int BuyHonorPoint;
	public Int16 MinClass;
	public Int16 MaxClass;
	public int ItemIndex;
	public int ExchangeGold;
	public int ExchangeManaStone;
	public int ExchangeSoul;
	public int RandomBox;
	public Int16 ItemCount;
	public int Buff;
	public Int16 OrderNum;
	public Int16 Effect;
	public Values()
	{
	}
	public override ReaL.Protocol Create ()
	{
		return new HonorShop.Values ();
	}
	public override string repository_id ()
	{
		return "TBL.WD_HonorShop.HonorShop";
	}
	public override void Init ()
	{
		Init (this);
	}
	/// <summary>
	/// Resets every field to zero.
	/// </summary>
	public static void Init (HonorShop.Values self)
	{
		self.ShopIndex = 0;
		self.BuyHonorPoint = 0;
		self.MinClass = 0;
		self.MaxClass = 0;
		self.ItemIndex = 0;
		self.ExchangeGold = 0;
		self.ExchangeManaStone = 0;
		self.ExchangeSoul = 0;
		self.RandomBox = 0;
		self.ItemCount = 0;
		self.Buff = 0;
		self.OrderNum = 0;
		self.Effect = 0;
	}
	public override ReaL.ProtocolFactory factoryObject ()
	{
		return HonorShop.Values.Factory.Instance ();
	}
public void CopyFrom(HonorShop.Values arg)
{
	ShopIndex = arg.ShopIndex;
	BuyHonorPoint = arg.BuyHonorPoint;
	MinClass = arg.MinClass;
	MaxClass = arg.MaxClass;
	ItemIndex = arg.ItemIndex;
	ExchangeGold = arg.ExchangeGold;
	ExchangeManaStone = arg.ExchangeManaStone;
	ExchangeSoul = arg.ExchangeSoul;
	RandomBox = arg.RandomBox;
	ItemCount = arg.ItemCount;
	Buff = arg.Buff;
	OrderNum = arg.OrderNum;
	Effect = arg.Effect;
}
public bool Compare(HonorShop.Values arg)
{
	// The &= chain evaluates all thirteen comparisons with no short-circuit and yields true only
	// if every field matches.
	bool ret = true;
	ret &= ShopIndex == arg.ShopIndex;
	ret &= BuyHonorPoint == arg.BuyHonorPoint;
	ret &= MinClass == arg.MinClass;
	ret &= MaxClass == arg.MaxClass;
	ret &= ItemIndex == arg.ItemIndex;
	ret &= ExchangeGold == arg.ExchangeGold;
	ret &= ExchangeManaStone == arg.ExchangeManaStone;
	ret &= ExchangeSoul == arg.ExchangeSoul;
	ret &= RandomBox == arg.RandomBox;
	ret &= ItemCount == arg.ItemCount;
	ret &= Buff == arg.Buff;
	ret &= OrderNum == arg.OrderNum;
	ret &= Effect == arg.Effect;
	return ret;
}
	public override void WritePacket (ReaL.Packet packet)
	{
		// The base protocol part is written first, then the fields through the static Write below.
		ReaL.Protocol.Write (packet, this);
		Write (packet, this);
	}
	public override void ReadPacket (ReaL.Packet packet)
	{
		// this cannot be passed by ref inside a class, so a local refers to the same object and
		// Read fills it in place.
		HonorShop.Values val = this;
		Read (packet, ref val);
	}
	/// <summary>
	/// Field order here is the binary layout; Read must take the fields in exactly this order and
	/// types, or every later field shifts.
	/// </summary>
	public static void Write (ReaL.Packet packet, HonorShop.Values arg)
	{
		ReaL.Protocol.Write (packet, arg.ShopIndex);
		ReaL.Protocol.Write (packet, arg.BuyHonorPoint);
		ReaL.Protocol.Write (packet, arg.MinClass);
		ReaL.Protocol.Write (packet, arg.MaxClass);
		ReaL.Protocol.Write (packet, arg.ItemIndex);
		ReaL.Protocol.Write (packet, arg.ExchangeGold);
		ReaL.Protocol.Write (packet, arg.ExchangeManaStone);
		ReaL.Protocol.Write (packet, arg.ExchangeSoul);
		ReaL.Protocol.Write (packet, arg.RandomBox);
		ReaL.Protocol.Write (packet, arg.ItemCount);
		ReaL.Protocol.Write (packet, arg.Buff);
		ReaL.Protocol.Write (packet, arg.OrderNum);
		ReaL.Protocol.Write (packet, arg.Effect);
	}
	public static void Read (ReaL.Packet packet, ref HonorShop.Values arg)
	{
		ReaL.Protocol.Read (packet, ref arg.ShopIndex);
		ReaL.Protocol.Read (packet, ref arg.BuyHonorPoint);
		ReaL.Protocol.Read (packet, ref arg.MinClass);
		ReaL.Protocol.Read (packet, ref arg.MaxClass);
		ReaL.Protocol.Read (packet, ref arg.ItemIndex);
		ReaL.Protocol.Read (packet, ref arg.ExchangeGold);
		ReaL.Protocol.Read (packet, ref arg.ExchangeManaStone);
		ReaL.Protocol.Read (packet, ref arg.ExchangeSoul);
		ReaL.Protocol.Read (packet, ref arg.RandomBox);
		ReaL.Protocol.Read (packet, ref arg.ItemCount);
		ReaL.Protocol.Read (packet, ref arg.Buff);
		ReaL.Protocol.Read (packet, ref arg.OrderNum);
		ReaL.Protocol.Read (packet, ref arg.Effect);
	}
public class Factory : ReaL.ProtocolFactory
{
	/// <summary>
	/// Null until Init runs; Instance and factoryObject return this value as is.
	/// </summary>
	public static Factory selfInstance = null;
	public static void Init()
	{
		// Guard so the factory is registered only once, however often Init is called.
		if (selfInstance != null)
			return;
		// Registered under "WD_HonorShop" with 0; whatever the broker returns is cast and kept as
		// the singleton.
		selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_HonorShop", 0,new Factory());
	}
	public static Factory Instance()
	{
		return selfInstance;
	}
	public override string repository_id()
	{
		return "TBL.WD_HonorShop.HonorShop";
	}
	public override ReaL.Protocol Create ()
	{
		return new HonorShop.Values ();
	}
}
}
}
}
}
