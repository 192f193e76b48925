/*
 * Loads the store level table from a spreadsheet into shared static containers, writes it as
 * WD_StoreLevel.bytes and reads that packet file back. Loader.Init clears the list and map of
 * StoreLevelInfo and registers the packet factory. ReadStream calls Init before decoding, so each
 * read starts empty. StoreLevelInfo.ExcelLoad turns sheet rows into Values records of three
 * integers, WriteFile emits one packet per record in list order, and the loader replaces the
 * target file only when its bytes change.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ReaL;

namespace TBL
{
namespace WD_StoreLevel
{
public class Loader : ILoader {
	static Dictionary<string, int> agf;
	public Loader() {
	}

	public void Init() {
		InitContainers();
		StoreLevelInfo.Values.Factory.Init();
	}
	public void InitContainers() {
		StoreLevelInfo.list.Clear();
		StoreLevelInfo.map.Clear();
	}
	public void ExcelLoad(string path, string language) {
		StoreLevelInfo.ExcelLoad(path, language);
	}
	public void ReadString(Stream stream) {
		// Parses key=value lines into a map with lowercased keys, keeping any further '=' in the
		// value and turning literal backslash-n pairs into newlines; lines with no '=' are
		// skipped.
		StreamReader reader = new StreamReader(stream);
		Dictionary<string,string> map = new Dictionary<string, string>();
		string line = string.Empty;
		while((line = reader.ReadLine()) != null) {
			string[] split_result = line.Split(new char[] { '=' });
			if(split_result.Length >= 2 && false == map.ContainsKey(split_result[0])) {
				map[split_result[0].ToLower()] = line.Substring(line.IndexOf('=') + 1).Replace("\\n", "\n");
			}
		}
		StoreLevelInfo.ReadString(map);
	}

	/// <summary>
	/// Copies the temporary file over fileName when fileName does not exist or differs in length or
	/// in any byte; identical output leaves the file as it was.
	/// </summary>
	public void CheckReplaceFile(string tempFileName, string fileName) {
		if(File.Exists(fileName)) {
			bool isequal = true;
			BinaryReader dstReader = new BinaryReader(File.OpenRead(fileName));
			BinaryReader srcReader = new BinaryReader(File.OpenRead(tempFileName));

			if(dstReader.BaseStream.Length != srcReader.BaseStream.Length) {
				isequal = false;
			}
			
			while(isequal && dstReader.BaseStream.Length > dstReader.BaseStream.Position) {
				//디비트 단위로 내용을 읽어 내용이 다를 경우, 파일을 이전한다.
				if(dstReader.ReadByte() != srcReader.ReadByte()) {
					isequal = false;
					break;
				}
			}
			dstReader.BaseStream.Close();
			srcReader.BaseStream.Close();

			if(false == isequal) {
				File.Copy(tempFileName, fileName, true);
			}
		} else {
			File.Copy(tempFileName, fileName, true);
		}
	}

	public void WriteFile(string path) {
		string tempfilename = Path.GetTempFileName();
		FileStream stream = new FileStream(tempfilename, FileMode.Create);
		StoreLevelInfo.WriteFile(stream);
		stream.Close();

		// Passing path plus "/" to GetDirectoryName yields path as the directory, so "data"
		// produces data/WD_StoreLevel.bytes.
		CheckReplaceFile(tempfilename, Path.GetDirectoryName(path + "/") + "/WD_StoreLevel.bytes");
	}
	public string GetFileName() {
			return "WD_StoreLevel";
	}
	public void ReadStream(Stream stream) {
		// Clears the containers and registers the factory before decoding, so packets can be
		// created and old rows are discarded.
		this.Init();

		Byte[] buffer = new Byte[1024];
		Packet pk = new Packet();
		PacketBuffer pb = new PacketBuffer();
		pb.Init();
		int length = 1;
		// Reads 1024-byte chunks until Read returns 0; the packet buffer carries incomplete
		// packets across chunk boundaries.
		while(length > 0) {
			try {
				

				length = stream.Read(buffer, 0, buffer.GetLength(0));
				pb.addBuffer(buffer, length);
				while(pb.readPacket(ref pk)) {
					Protocol p = ProtocolBroker.createProtocol(pk);
					if(p == null) break;

					// Unrecognized repository ids fall through the switch and are dropped.
					switch(p.repository_id()) {
					case "TBL.WD_StoreLevel.StoreLevelInfo" : StoreLevelInfo.Add((StoreLevelInfo.Values)p); break;
					}
				}
			}
			catch(Exception ex) {
				System.Console.WriteLine(ex.ToString());
				throw ex;
			}
		}
		stream.Close();
	}
}

public class StoreLevelInfo {
	public static List<Values> list = new List<Values>();
	/// <summary>
	/// Keyed by StoreLevelAutoIndex; Add replaces any entry with the same key.
	/// </summary>
	public static Dictionary<Int32, Values> map = new Dictionary<Int32, Values>();
	public static void Add(Values item) {
		StoreLevelInfo.list.Add(item);
		StoreLevelInfo.map[item.StoreLevelAutoIndex] = item;
	}

	public static void ExcelLoad(string path, string language) {
		int _row = 0;
		int _col = 0;
		ExcelImporter importer = new ExcelImporter();
		try {
			importer.Open(path);
			string[,] values = importer.GetSheet("StoreLevelInfo", language);

			StoreLevelInfo.list.Clear();

			// Rows before index 4 are never parsed. "EOF" in any case or an empty first cell ends
			// the table, and a leading '#' skips a row.
			for(_row = 4; _row < values.GetLength(0); _row++) {
				Values value = new Values();
				if (values[_row, 0].ToUpper() == "EOF" || values[_row, 0].Length == 0) {
					break;
				}
				if (values[_row, 0][0] == '#') {
					continue;
				}

				// Column 1 is never read; _col is updated before each conversion so the catch can
				// name the failing cell.
				_col = 0; value.StoreLevelAutoIndex = Convert.ToInt32(values[_row, _col]);
				_col = 2; value.StorageSlot = Convert.ToInt32(values[_row, _col]);
				_col = 3; value.Need_Gold = Convert.ToInt32(values[_row, _col]);
				foreach (Values items in StoreLevelInfo.list) {
					if (items.StoreLevelAutoIndex == value.StoreLevelAutoIndex)
						throw new Exception("StoreLevelInfo.StoreLevelAutoIndex:" + items.StoreLevelAutoIndex + ") Duplicated!!");
				}
				StoreLevelInfo.Add(value);
			}
		}
		catch (Exception ex) {
			// A failure at array index _row 6 and _col 3 is reported as row 7, col D.
			throw new Exception(" convert failure : excel(WD_StoreLevel).sheet(StoreLevelInfo) row:" + (_row + 1) + " col:" + Convert.ToChar(_col + 65) + "\n" + ex.ToString());
		}
		importer.Dispose();
	}


	public static void ReadString(Dictionary<string,string> map) {
	}


	public static void WriteFile(Stream stream) {
		Packet pk = new Packet();
		foreach (Values value in StoreLevelInfo.list) {
			pk.clear();
			value.WritePacket(pk);
			pk.setValidPacket(true);
			stream.Write(pk.getPacketBuffer(), 0, pk.getPacketSize());
		}
	}

	[Serializable]
	public class Values : Protocol {
		public Int32 StoreLevelAutoIndex;
		public Int32 StorageSlot;
		public Int32 Need_Gold;

		public Values() {
		}

		public override Protocol Create() {
			return new Values();
		}
		public override string repository_id() {
			return "TBL.WD_StoreLevel.StoreLevelInfo";
		}
		public override void Init() {
			Init(this);
		}

		public static void Init(Values self) {
			self.StoreLevelAutoIndex = 0;
			self.StorageSlot = 0;
			self.Need_Gold = 0;
		}

		public override ProtocolFactory factoryObject() {
			return Factory.Instance();
		}

		public void CopyFrom(Values arg) {
			this.StoreLevelAutoIndex = arg.StoreLevelAutoIndex;
			this.StorageSlot = arg.StorageSlot;
			this.Need_Gold = arg.Need_Gold;
		}

		/// <summary>
		/// True only when all three fields match.
		/// </summary>
		public bool Compare(Values arg) {
			bool changed = true;
			changed &= (this.StoreLevelAutoIndex == arg.StoreLevelAutoIndex);
			changed &= (this.StorageSlot == arg.StorageSlot);
			changed &= (this.Need_Gold == arg.Need_Gold);
			return changed;
		}

		public override void WritePacket(Packet packet) {
			Protocol.Write(packet, this);
			Write(packet, this);
		}

		public override void ReadPacket(Packet packet)
		{
			Values value = this;
			Read(packet, ref value);
		}

		/// <summary>
		/// Field order here defines the packet layout and must match Read.
		/// </summary>
		public static void Write(Packet packet, Values arg) {
			Protocol.Write(packet, arg.StoreLevelAutoIndex);
			Protocol.Write(packet, arg.StorageSlot);
			Protocol.Write(packet, arg.Need_Gold);
		}
		public static void Read(Packet packet, ref Values arg) {
			Protocol.Read(packet, ref arg.StoreLevelAutoIndex);
			Protocol.Read(packet, ref arg.StorageSlot);
			Protocol.Read(packet, ref arg.Need_Gold);
		}

		public class Factory : ReaL.ProtocolFactory {
			public Factory() {
			}

			public static Factory selfInstance = null;
			public static void Init() {
				// Registers once under "WD_StoreLevel"; until then Instance returns null.
				if (selfInstance != null) return;
				selfInstance = (Factory)ProtocolBroker.registProtocolFactory("WD_StoreLevel", 0, new Factory());
			}
			public static new Factory Instance() {
				return selfInstance;
			}
			public override string repository_id() {
				return "TBL.WD_StoreLevel.StoreLevelInfo";
			}
			public override Protocol Create() {
				return new Values();
			}
		}
	}
}

}
}
