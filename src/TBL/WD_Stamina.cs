/*
 * Loads the stamina table from a spreadsheet, writes it as a packet file and reads that file back.
 * Loader is the entry point: Init clears the static list and map of Stamina and registers the
 * packet factory. WriteFile serializes Stamina.list to a temporary file and copies it over
 * WD_Stamina.bytes only when that file is missing or differs. ReadStream rebuilds the containers
 * from packets. Stamina.ExcelLoad parses sheet rows into Values records and rejects a repeated
 * Index, and Values fixes the field order shared by Write and Read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ReaL;

namespace TBL
{
namespace WD_Stamina
{
public class Loader : ILoader {
	static Dictionary<string, int> age;
	public Loader() {
	}

	public void Init() {
		// Containers are cleared before registration so a reload starts empty; Factory.Init does
		// nothing after its first call.
		InitContainers();
		Stamina.Values.Factory.Init();
	}
	public void InitContainers() {
		Stamina.list.Clear();
		Stamina.map.Clear();
	}
	public void ExcelLoad(string path, string language, string languageType) {
		Stamina.ExcelLoad(path, language, languageType);
	}
	public void ExcelLoad(string path, string language) {
	}
	/// <summary>
	/// Builds a map from key=value lines. Keys are lowercased, and the value is everything after
	/// the first '=', with each literal backslash-n pair turned into a newline. For example,
	/// Title=A=B\n gives key title and value A=B followed by a newline. Lines without '=' are
	/// ignored.
	/// </summary>
	public void ReadString(Stream stream) {
		StreamReader reader = new StreamReader(stream);
		Dictionary<string,string> map = new Dictionary<string, string>();
		string line = string.Empty;
		while((line = reader.ReadLine()) != null) {
			string[] split_result = line.Split(new char[] { '=' });
			if(split_result.Length >= 2 && false == map.ContainsKey(split_result[0])) {
				map[split_result[0].ToLower()] = line.Substring(line.IndexOf('=') + 1).Replace("\\n", "\n");
			}
		}
		Stamina.ReadString(map);
	}

	/// <summary>
	/// Replaces fileName only when it is missing or its contents differ, so an unchanged table
	/// leaves the existing file untouched. Lengths are compared first, and the byte loop runs only
	/// for equal lengths, which keeps the source reads within its end.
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

	/// <summary>
	/// Serializes into a temporary file, then lets CheckReplaceFile decide whether to copy it. With
	/// "/" appended, GetDirectoryName returns path itself: "out" becomes "out/", whose directory is
	/// "out", giving out/WD_Stamina.bytes.
	/// </summary>
	public void WriteFile(string path) {
		string tempfilename = Path.GetTempFileName();
		FileStream stream = new FileStream(tempfilename, FileMode.Create);
		Stamina.WriteFile(stream);
		stream.Close();

		CheckReplaceFile(tempfilename, Path.GetDirectoryName(path + "/") + "/WD_Stamina.bytes");
	}
	public string GetFileName() {
			return "WD_Stamina";
	}
	public void ReadStream(Stream stream) {
		// Init clears the containers first, so reading a second stream replaces the table rather
		// than appending to it.
		this.Init();

		Byte[] buffer = new Byte[1024];
		Packet pk = new Packet();
		PacketBuffer pb = new PacketBuffer();
		pb.Init();
		int length = 1;
		// length starts at 1 so the loop is entered, and the loop ends once Read returns 0 at end
		// of stream. Each chunk of up to 1024 bytes is appended to the packet buffer, and the
		// inner loop takes out every complete packet, leaving a partial one for the next chunk.
		while(length > 0) {
			try {
				

				length = stream.Read(buffer, 0, buffer.GetLength(0));
				pb.addBuffer(buffer, length);
				while(pb.readPacket(ref pk)) {
					Protocol p = ProtocolBroker.createProtocol(pk);
					// A packet the broker cannot turn into a protocol ends this batch, and reading
					// continues with the next chunk.
					if(p == null) break;

					// Only packets whose repository id matches Stamina.Values are added; all
					// others are dropped.
					switch(p.repository_id()) {
					case "TBL.WD_Stamina.Stamina" : Stamina.Add((Stamina.Values)p); break;
					}
				}
			}
			catch(Exception ex) {
				// Logs the exception to the console before passing it on to the caller.
				System.Console.WriteLine(ex.ToString());
				throw ex;
			}
		}
		stream.Close();
	}
}

public class Stamina {
	public static List<Values> list = new List<Values>();
	/// <summary>
	/// Keyed by the short Index; Add overwrites any entry with the same key.
	/// </summary>
	public static Dictionary<Int16, Values> map = new Dictionary<Int16, Values>();
	public static void Add(Values item) {
		Stamina.list.Add(item);
		Stamina.map[item.Index] = item;
	}

	public static void ExcelLoad(string path, string language, string languageType) {
		int _row = 0;
		int _col = 0;
		ExcelImporter importer = new ExcelImporter();
		try {
			importer.Open(path);
			string[,] values = importer.GetSheet("Stamina", language);

			Stamina.list.Clear();

			for(_row = 4; _row < values.GetLength(0); _row++) {
				Values value = new Values();
				if (values[_row, 0].ToUpper() == "EOF" || values[_row, 0].Length == 0) {
					break;
				}
				if (values[_row, 0][0] == '#') {
					continue;
				}

				// Column 1 is never read. Index and Class go through Convert.ToInt16, so a cell
				// such as 40000 throws an OverflowException, which the catch reports with this
				// column.
				_col = 0; value.Index = Convert.ToInt16(values[_row, _col]);
				_col = 2; value.Class = Convert.ToInt16(values[_row, _col]);
				_col = 3; value.MaxcCount = Convert.ToInt32(values[_row, _col]);
				_col = 4; value.Time = Convert.ToInt32(values[_row, _col]);
				_col = 5; value.Crytstal = Convert.ToInt32(values[_row, _col]);
				_col = 6; value.Gold = Convert.ToInt32(values[_row, _col]);
				_col = 7; value.MinStamina = Convert.ToInt32(values[_row, _col]);
				_col = 8; value.UseConquest = Convert.ToInt32(values[_row, _col]);
				_col = 9; value.UseInvasion = Convert.ToInt32(values[_row, _col]);
				_col = 10; value.UseGuildWar = Convert.ToInt32(values[_row, _col]);
				// A repeated Index aborts the load with an exception that names it.
				foreach (Values items in Stamina.list) {
					if (items.Index == value.Index)
						throw new Exception("Stamina.Index:" + items.Index + ") Duplicated!!");
				}
				Stamina.Add(value);
			}
		}
		catch (Exception ex) {
			// Prints the row one-based and the column as a letter: _col 10 gives 65+10 = 75, which
			// is 'K'.
			throw new Exception(" convert failure : excel(WD_Stamina).sheet(Stamina) row:" + (_row + 1) + " col:" + Convert.ToChar(_col + 65) + "\n" + ex.ToString());
		}
		importer.Dispose();
	}


	public static void ReadString(Dictionary<string,string> map) {
	}


	/// <summary>
	/// Writes one packet per record in list order; pk is cleared before each use so no bytes carry
	/// over.
	/// </summary>
	public static void WriteFile(Stream stream) {
		Packet pk = new Packet();
		foreach (Values value in Stamina.list) {
			pk.clear();
			value.WritePacket(pk);
			pk.setValidPacket(true);
			stream.Write(pk.getPacketBuffer(), 0, pk.getPacketSize());
		}
	}

	[Serializable]
	public class Values : Protocol {
		public Int16 Index;
		public Int16 Class;
		public int MaxcCount;
		public int Time;
		public int Crytstal;
		public int Gold;
		public int MinStamina;
		public int UseConquest;
		public int UseInvasion;
		public int UseGuildWar;

		public Values() {
		}

		public override Protocol Create() {
			return new Values();
		}
		public override string repository_id() {
			return "TBL.WD_Stamina.Stamina";
		}
		public override void Init() {
			Init(this);
		}

		public static void Init(Values self) {
			self.Index = 0;
			self.Class = 0;
			self.MaxcCount = 0;
			self.Time = 0;
			self.Crytstal = 0;
			self.Gold = 0;
			self.MinStamina = 0;
			self.UseConquest = 0;
			self.UseInvasion = 0;
			self.UseGuildWar = 0;
		}

		public override ProtocolFactory factoryObject() {
			return Factory.Instance();
		}

		public void CopyFrom(Values arg) {
			this.Index = arg.Index;
			this.Class = arg.Class;
			this.MaxcCount = arg.MaxcCount;
			this.Time = arg.Time;
			this.Crytstal = arg.Crytstal;
			this.Gold = arg.Gold;
			this.MinStamina = arg.MinStamina;
			this.UseConquest = arg.UseConquest;
			this.UseInvasion = arg.UseInvasion;
			this.UseGuildWar = arg.UseGuildWar;
		}

		/// <summary>
		/// True only when all ten fields match.
		/// </summary>
		public bool Compare(Values arg) {
			bool changed = true;
			changed &= (this.Index == arg.Index);
			changed &= (this.Class == arg.Class);
			changed &= (this.MaxcCount == arg.MaxcCount);
			changed &= (this.Time == arg.Time);
			changed &= (this.Crytstal == arg.Crytstal);
			changed &= (this.Gold == arg.Gold);
			changed &= (this.MinStamina == arg.MinStamina);
			changed &= (this.UseConquest == arg.UseConquest);
			changed &= (this.UseInvasion == arg.UseInvasion);
			changed &= (this.UseGuildWar == arg.UseGuildWar);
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
		/// Write and Read must list the fields in the same order with the same types; reordering or
		/// retyping one breaks files already written.
		/// </summary>
		public static void Write(Packet packet, Values arg) {
			Protocol.Write(packet, arg.Index);
			Protocol.Write(packet, arg.Class);
			Protocol.Write(packet, arg.MaxcCount);
			Protocol.Write(packet, arg.Time);
			Protocol.Write(packet, arg.Crytstal);
			Protocol.Write(packet, arg.Gold);
			Protocol.Write(packet, arg.MinStamina);
			Protocol.Write(packet, arg.UseConquest);
			Protocol.Write(packet, arg.UseInvasion);
			Protocol.Write(packet, arg.UseGuildWar);
		}
		public static void Read(Packet packet, ref Values arg) {
			Protocol.Read(packet, ref arg.Index);
			Protocol.Read(packet, ref arg.Class);
			Protocol.Read(packet, ref arg.MaxcCount);
			Protocol.Read(packet, ref arg.Time);
			Protocol.Read(packet, ref arg.Crytstal);
			Protocol.Read(packet, ref arg.Gold);
			Protocol.Read(packet, ref arg.MinStamina);
			Protocol.Read(packet, ref arg.UseConquest);
			Protocol.Read(packet, ref arg.UseInvasion);
			Protocol.Read(packet, ref arg.UseGuildWar);
		}

		public class Factory : ReaL.ProtocolFactory {
			public Factory() {
			}

			public static Factory selfInstance = null;
			/// <summary>
			/// Registers once under "WD_Stamina"; until then Instance and factoryObject return
			/// null.
			/// </summary>
			public static void Init() {
				if (selfInstance != null) return;
				selfInstance = (Factory)ProtocolBroker.registProtocolFactory("WD_Stamina", 0, new Factory());
			}
			public static new Factory Instance() {
				return selfInstance;
			}
			public override string repository_id() {
				return "TBL.WD_Stamina.Stamina";
			}
			public override Protocol Create() {
				return new Values();
			}
		}
	}
}

}
}
