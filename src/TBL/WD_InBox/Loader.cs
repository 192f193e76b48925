/*
 * Loads and writes the inbox table file by driving InBoxBase. Init empties the shared containers
 * and registers the factory; ReadStream calls Init, then rebuilds InBoxBase from packets, while
 * WriteFile serializes it to a temporary file and copies that over the target only when the bytes
 * differ.
 */
using System;
using System.Collections.Generic;
using System.IO;
namespace TBL
{
namespace WD_InBox
{
public class Loader : ReaL.ILoader
{
public void Init()
{
	// Containers are cleared before factory registration, so a reload starts empty.
	InitContainers ();
	InBoxBase.Values.Factory.Init ();
}
	public void InitContainers()
	{
		InBoxBase.list.Clear ();
		InBoxBase.map.Clear ();
	}
	public void ExcelLoad(string path, string language,string languageType)
	{
		InBoxBase.ExcelLoad (path, language,languageType);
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
		// The value is everything after the first '=', so "a=b=c" stores "b=c"; a literal
		// backslash-n becomes a newline.
		string[] token = line.Split('=');
		// The lookup uses the key before lowercasing, so a key with any capital letter is not
		// found and a later line overwrites it.
		if( token.Length >= 2 && !map.ContainsKey(token[0]))
			map[token[0].ToLower()] = line.Substring(line.IndexOf('=') + 1).Replace("\\n","\n");
	}
	InBoxBase.ReadString (map);
}
	public void CheckReplaceFile(string tempFileName , string fileName)
	{
		if (File.Exists (fileName)) {
			bool sameFlag = true;
			// Both files are compared byte by byte; a size difference skips the loop.
			BinaryReader origReader = new BinaryReader (File.OpenRead(fileName));
			BinaryReader tempReader = new BinaryReader (File.OpenRead(tempFileName));
			if(origReader.BaseStream.Length != tempReader.BaseStream.Length)
				sameFlag = false;
			while(sameFlag && origReader.BaseStream.Length > origReader.BaseStream.Position)
			{
				if(origReader.ReadByte() != tempReader.ReadByte())
				{
					sameFlag = false;
					break;
				}
			}
			// The readers are closed before any copy so the target file is no longer held open.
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
		InBoxBase.WriteFile(fs);
		fs.Close ();
		// For path "out/data" the target is "out/data/WD_InBox.bytes".
		CheckReplaceFile (tempFile, Path.GetDirectoryName(path+"/") + "/WD_InBox.bytes");
	}
	public string GetFileName()
	{
		return "WD_InBox";
	}
public void ReadStream(Stream stream)
{
	// Init clears the tables first, so the stream replaces previous content instead of appending.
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
			// Reads in 1024-byte chunks; a read of 0 bytes ends the outer loop after one more
			// pass.
			n=stream.Read(buffer, 0, buffer.GetLength(0));
			packetBuf.addBuffer(buffer, n);
			while (packetBuf.readPacket(ref packet))
			{
				ReaL.Protocol obj = ReaL.ProtocolBroker.createProtocol(packet);
				// A packet the broker cannot turn into an object stops this chunk's inner loop,
				// but reading continues.
				if (obj == null)
					break;
				// Objects with any other repository id are dropped.
				switch (obj.repository_id())
				{
					case "TBL.WD_InBox.InBoxBase":
						InBoxBase.Add((InBoxBase.Values)obj);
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
