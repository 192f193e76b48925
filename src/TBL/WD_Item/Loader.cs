/*
 * Loads and writes the item table file, which holds three tables: ItemInfo, ItemMaterialGuide and
 * ItemProduction. Init clears all six containers and registers the three factories; ExcelLoad and
 * WriteFile visit the tables in that same order. WriteFile concatenates all three tables' packets
 * into one temporary file and replaces the target only when its bytes change. ReadStream reads
 * packets back and routes each to its table by repository id.
 */
using System;
using System.Collections.Generic;
using System.IO;
namespace TBL
{
namespace WD_Item
{
public class Loader : ReaL.ILoader
{
public void Init()
{
	InitContainers ();
	// All three factories must be registered before ReadStream, since packets are rebuilt through
	// the broker.
	ItemInfo.Values.Factory.Init ();
	ItemMaterialGuide.Values.Factory.Init ();
	ItemProduction.Values.Factory.Init ();
}
	public void InitContainers()
	{
		ItemInfo.list.Clear ();
		ItemInfo.map.Clear ();
		ItemMaterialGuide.list.Clear ();
		ItemMaterialGuide.map.Clear ();
		ItemProduction.list.Clear ();
		ItemProduction.map.Clear ();
	}
	public void ExcelLoad(string path, string language,string languageType)
	{
		// Loaded in sequence, so a failure in one table stops the ones after it.
		ItemInfo.ExcelLoad (path, language,languageType);
		ItemMaterialGuide.ExcelLoad (path, language,languageType);
		ItemProduction.ExcelLoad (path, language,languageType);
	}
	public void ExcelLoad(string path, string language)
	{
	}
public void ReadString(Stream stream)
{
	StreamReader reader = new StreamReader (stream);
	Dictionary<string,string> map = new Dictionary<string,string>();
	string line = string.Empty;
	while ( (line = reader.ReadLine ()) != null) {
		string[] token = line.Split('=');
		// The value keeps any further '=' signs; the duplicate check runs on the key before
		// lowercasing, so a key with capital letters can be overwritten by a later line.
		if( token.Length >= 2 && !map.ContainsKey(token[0]))
			map[token[0].ToLower()] = line.Substring(line.IndexOf('=') + 1).Replace("\\n","\n");
	}
	ItemInfo.ReadString (map);
	ItemMaterialGuide.ReadString (map);
	ItemProduction.ReadString (map);
}
	public void CheckReplaceFile(string tempFileName , string fileName)
	{
		// A missing target is simply copied; an existing one is compared first.
		if (File.Exists (fileName)) {
			bool sameFlag = true;
			BinaryReader origReader = new BinaryReader (File.OpenRead(fileName));
			BinaryReader tempReader = new BinaryReader (File.OpenRead(tempFileName));
			if(origReader.BaseStream.Length != tempReader.BaseStream.Length)
				sameFlag = false;
			// Stops at the first differing byte; equal files leave the target untouched.
			while(sameFlag && origReader.BaseStream.Length > origReader.BaseStream.Position)
			{
				if(origReader.ReadByte() != tempReader.ReadByte())
				{
					sameFlag = false;
					break;
				}
			}
			origReader.BaseStream.Close ();
			tempReader.BaseStream.Close ();
			if (!sameFlag) {
				File.Copy (tempFileName, fileName, true);
			}
		} else {
			File.Copy (tempFileName, fileName, true);
		}
	}
	public void WriteFile(string path)
	{
		string tempFile = Path.GetTempFileName ();
		FileStream fs = new FileStream(tempFile, FileMode.Create);
		ItemInfo.WriteFile(fs);
		// All three tables go into the same stream one after another.
		ItemMaterialGuide.WriteFile(fs);
		ItemProduction.WriteFile(fs);
		fs.Close ();
		// For path "out/data" the result is "out/data/WD_Item.bytes".
		CheckReplaceFile (tempFile, Path.GetDirectoryName(path+"/") + "/WD_Item.bytes");
	}
	public string GetFileName()
	{
		return "WD_Item";
	}
public void ReadStream(Stream stream)
{
	// Clearing first means the file's contents replace whatever was loaded before.
	Init();
	byte[] buffer = new byte[1024];
	ReaL.Packet packet = new ReaL.Packet();
	ReaL.PacketBuffer packetBuf = new ReaL.PacketBuffer();
	packetBuf.Init();
	int n = 1;
	while (n > 0)
	{
		try
		{
			n=stream.Read(buffer, 0, buffer.GetLength(0));
			packetBuf.addBuffer(buffer, n);
			// Several packets can come out of one chunk, and a packet split across chunks waits in
			// the buffer.
			while (packetBuf.readPacket(ref packet))
			{
				ReaL.Protocol obj = ReaL.ProtocolBroker.createProtocol(packet);
				// An unrecognized packet ends this chunk's inner loop while the outer read goes
				// on.
				if (obj == null)
					break;
				// Dispatch is by repository id, so the order of tables in the file does not matter
				// when reading.
				switch (obj.repository_id())
				{
					case "TBL.WD_Item.ItemInfo":
						ItemInfo.Add((ItemInfo.Values)obj);
						break;
					case "TBL.WD_Item.ItemMaterialGuide":
						ItemMaterialGuide.Add((ItemMaterialGuide.Values)obj);
						break;
					case "TBL.WD_Item.ItemProduction":
						ItemProduction.Add((ItemProduction.Values)obj);
						break;
				}
			}
		}
		catch(Exception e)
		{
			Console.WriteLine(e.ToString());
			throw (e);
		}
	}
	stream.Close();
}
}
}
}
