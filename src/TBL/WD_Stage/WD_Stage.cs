/*
 * Loads stage table rows for four difficulty groups from a spreadsheet, writes them to a packed
 * binary file, and reads that file back into memory. Loader passes each operation in turn to
 * Stage_Easy, Stage_Normal, Stage_Hard and Stage_Defence, each of which keeps its rows in a static
 * list and a map that all callers share. Reading needs each group's packet factory to be
 * registered with ProtocolBroker first, so ReadStream calls Init itself before decoding anything.
 * Writing puts every row into a temporary file and then replaces WD_Stage.bytes only when the
 * bytes differ from the existing file.
 */
using System.Collections.Generic;
using System.IO;
using System;
using System.Security.Cryptography;
using ReaL;
namespace TBL.WD_Stage
{
	public class Loader : ILoader
	{
		public  void Init()
		{
			// The containers are cleared before the factories are registered so that a reload
			// starts empty instead of adding to rows from an earlier load.
			InitContainers();
			// Each Factory.Init returns early if it has already run, so calling Loader.Init
			// repeatedly registers each factory only once.
			Stage_Easy.Values.Factory.Init();
			Stage_Normal.Values.Factory.Init();
			Stage_Hard.Values.Factory.Init();
			Stage_Defence.Values.Factory.Init();
		}

		public  void InitContainers()
		{
			Stage_Easy.list.Clear();
			Stage_Easy.map.Clear();
			Stage_Normal.list.Clear();
			Stage_Normal.map.Clear();
			Stage_Hard.list.Clear();
			Stage_Hard.map.Clear();
			Stage_Defence.list.Clear();
			Stage_Defence.map.Clear();
		}

		public  void ExcelLoad(String path, String language, String languageType)
		{
			Stage_Easy.ExcelLoad(path, language, languageType);
			Stage_Normal.ExcelLoad(path, language, languageType);
			Stage_Hard.ExcelLoad(path, language, languageType);
			Stage_Defence.ExcelLoad(path, language, languageType);
		}
		/// <summary>
		/// This overload has no language type and does nothing.
		/// </summary>
		public  void ExcelLoad(String path, String language)
		{
		}

		/// <summary>
		/// Builds a lowercase key to text map from "key=value" lines. Lines without '=' are
		/// ignored. The value is everything after the first '=', so it may contain '=' itself, and
		/// each literal backslash-n becomes a real newline. For example, the line title=A=B\n gives
		/// the key "title" and the value "A=B" followed by a newline.
		/// </summary>
		public  void ReadString(Stream stream)
		{
			StreamReader reader = new StreamReader(stream);
			Dictionary<string, string> map = new Dictionary<string, string>();
			string line = string.Empty;
			while ((line = reader.ReadLine()) != null)
			{
				string[] ss = line.Split('=');
				if(ss.Length >= 2 && !map.ContainsKey(ss[0]))
				{
					map[ss[0].ToLower()] = line.Substring(line.IndexOf('=') + 1).Replace("\\n", "\n");
				}
			}
			Stage_Easy.ReadString(map);
			Stage_Normal.ReadString(map);
			Stage_Hard.ReadString(map);
			Stage_Defence.ReadString(map);
		}

		/// <summary>
		/// Copies the temp file over fileName only when fileName is missing or its bytes differ, so
		/// unchanged output leaves the existing file untouched. isNew stays true only while the two
		/// files match in length and in every byte compared.
		/// </summary>
		public  void CheckReplaceFile(string tempFileName, string fileName)
		{
			if(File.Exists(fileName))
			{
				bool isNew = true;
				BinaryReader a = new BinaryReader(File.OpenRead(fileName));
				BinaryReader b = new BinaryReader(File.OpenRead(tempFileName));

				if(a.BaseStream.Length != b.BaseStream.Length)
				{
					isNew = false;
				}

				// The byte loop runs only when the lengths are equal, so reading b in step with a
				// cannot run past the end of b.
				while(isNew && a.BaseStream.Length > a.BaseStream.Position)
				{
					if(a.ReadByte() != b.ReadByte())
					{
						isNew = false;
						break;
					}
				}
				
				// Both streams are closed before any copy, because the copy writes over fileName,
				// which is still open for reading here.
				a.BaseStream.Close ();
				b.BaseStream.Close ();
				if(!isNew)
				{
					File.Copy(tempFileName, fileName, true);
				}
			}
			else
			{
				File.Copy(tempFileName, fileName, true);
			}
		}
				
		/// <summary>
		/// Each group appends its packets to one temp stream in a fixed order: Easy, Normal, Hard,
		/// Defence. GetTempFileName creates an empty file, and FileMode.Create truncates it again
		/// before writing.
		/// </summary>
		public  void WriteFile(String path)
		{
			string tempFileName = System.IO.Path.GetTempFileName();
			FileStream stream = new FileStream(tempFileName, FileMode.Create);
			
			Stage_Easy.WriteFile(stream);
			Stage_Normal.WriteFile(stream);
			Stage_Hard.WriteFile(stream);
			Stage_Defence.WriteFile(stream);
			stream.Close();
			
			// Appending "/" makes GetDirectoryName return path itself, so path is always treated
			// as a folder. For example, "out/data" gives the target "out/data/WD_Stage.bytes",
			// with separators possibly normalized by the platform.
			CheckReplaceFile(tempFileName, System.IO.Path.GetDirectoryName(path + "/") + "/WD_Stage.bytes");
		}
		
		public String GetFileName()
		{
			return "WD_Stage";
		}

		/// <summary>
		/// Reads the stream in 1024-byte chunks into a PacketBuffer and takes out every complete
		/// packet after each chunk. A packet split across chunks is finished by a later read. When
		/// Read returns 0, nothing is added and the loop ends.
		/// </summary>
		public  void ReadStream(Stream stream)
		{
			this.Init();
			byte[] readbyte=new byte[1024];
			
			Packet p = new Packet();
			PacketBuffer buffer = new PacketBuffer();
			buffer.Init();
			int readSize=1;
			while( readSize > 0)
			{
				try{
					readSize = stream.Read(readbyte,0,readbyte.GetLength(0));
					buffer.addBuffer(readbyte, readSize);
					// If createProtocol returns null, the inner loop stops for this chunk. Ids
					// that match no case are skipped.
					while(buffer.readPacket(ref p))
					{
						Protocol protocol = ProtocolBroker.createProtocol(p);

						if(protocol == null)
							break;
						switch (protocol.repository_id())
						{
							case "TBL.WD_Stage.Stage_Easy":
							Stage_Easy.Add(protocol as Stage_Easy.Values);
							break;

							case "TBL.WD_Stage.Stage_Normal":
							Stage_Normal.Add(protocol as Stage_Normal.Values);
							break;

							case "TBL.WD_Stage.Stage_Hard":
							Stage_Hard.Add(protocol as Stage_Hard.Values);
							break;

							case "TBL.WD_Stage.Stage_Defence":
							Stage_Defence.Add(protocol as Stage_Defence.Values);
							break;
						}
					}
				}catch( Exception e)
				{
					// Any failure is written to the console before it is thrown again to the
					// caller.
					System.Console.WriteLine(e.ToString( ));
					throw e;
				}
			}
			stream.Close();
		}
	}

	/// <summary>
	/// Holds the Stage_Easy rows: list keeps them in load order, and map indexes them by
	/// StageIndex.
	/// </summary>
	public class Stage_Easy 
	{
		public static List<Values> list = new List<Values>();
		public static Dictionary<int, Values> map = new Dictionary<int, Values>();
		/// <summary>
		/// list keeps every row that is added, but map overwrites an existing key. If two rows
		/// share a StageIndex, list holds both and map holds the later one. ExcelLoad rejects
		/// duplicates before calling this method, while ReadStream does not check.
		/// </summary>
		public static void Add(Values item)
		{
			list.Add(item);
				map[item.StageIndex] = item;
		}
		/// <summary>
		/// Sheet rows from index 4 onward are data. The first cell of each row holds StageIndex,
		/// sheet column 1 is not read, and columns 2 to 29 map to the fields in declaration order.
		/// Any conversion error is wrapped with the 1-based row, so a failure at row index 4 is
		/// reported as row 5.
		/// </summary>
		public static void ExcelLoad(String path, String language, String languageType)
		{
			int row = 0;
			int col = 0;
			ExcelImporter e = new ExcelImporter();
			try{
				e.Open(path);
				string[,]sheet = e.GetSheet("Stage_Easy", language);
				
				// list is cleared so that the duplicate check below compares only against rows
				// from this sheet.
				list.Clear();
				
				for(row=4;row < sheet.GetLength(0);row++)
				{
					// An "EOF" marker in any letter case, or an empty first cell, ends the sheet.
					// The length test comes first, so reading [0] on the next line never indexes
					// an empty string.
					if(sheet[row,0].ToUpper() == "EOF" || sheet[row,0].Length == 0) break;
					if(sheet[row,0][0] == '#') continue;
					Values val = new Values();
					val.StageIndex = Convert.ToInt32(sheet[row,0]);
					col++;
						
							val.IsCurUse = Convert.ToInt16(sheet[row,2]);
							col++;
						

							val.StageThema = Convert.ToInt16(sheet[row,3]);
							col++;
						

							val.StageNumber = Convert.ToInt16(sheet[row,4]);
							col++;
						

							val.StageLevel = Convert.ToInt16(sheet[row,5]);
							col++;
						

							val.IsLastStageNumOfThema = Convert.ToInt16(sheet[row,6]);
							col++;
						

							val.Prefab_Name = Convert.ToString(sheet[row,7]);
							col++;
						

							val.Xml_Name = Convert.ToString(sheet[row,8]);
							col++;
						

							val.TriggerXml_Name = Convert.ToString(sheet[row,9]);
							col++;
						

							val.Loading_AtlasName = Convert.ToString(sheet[row,10]);
							col++;
						

							val.Loading_SpriteName = Convert.ToString(sheet[row,11]);
							col++;
						

							val.ThemeSkillNameIndex = Convert.ToInt32(sheet[row,12]);
							col++;
						

							val.ThemeSkillIndex = Convert.ToInt32(sheet[row,13]);
							col++;
						

							val.FIRSTREWARD = Convert.ToInt32(sheet[row,14]);
							col++;
						

							val.Drop_Gold = Convert.ToInt32(sheet[row,15]);
							col++;
						

							val.Drop_Manastone = Convert.ToInt32(sheet[row,16]);
							col++;
						

							val.Drop_Soul = Convert.ToInt32(sheet[row,17]);
							col++;
						

							val.RandomBoxIndex = Convert.ToInt32(sheet[row,18]);
							col++;
						

							val.BounsGold_ItemIndex = Convert.ToInt32(sheet[row,19]);
							col++;
						

							val.Bouns_Gold = Convert.ToInt32(sheet[row,20]);
							col++;
						

							val.BounsMana_ItemIndex = Convert.ToInt32(sheet[row,21]);
							col++;
						

							val.Bouns_Manastone = Convert.ToInt32(sheet[row,22]);
							col++;
						

							val.BounsHero_ItemIndex = Convert.ToInt32(sheet[row,23]);
							col++;
						

							val.BounsStone_ItemIndex = Convert.ToInt32(sheet[row,24]);
							col++;
						

							val.Need_Key = Convert.ToInt32(sheet[row,25]);
							col++;
						

							val.WIN_Coin1 = Convert.ToInt32(sheet[row,26]);
							col++;
						

							val.WIN_Coin2 = Convert.ToInt32(sheet[row,27]);
							col++;
						

							val.WIN_Coin3 = Convert.ToInt32(sheet[row,28]);
							col++;
						

							val.Lose_Coin = Convert.ToInt32(sheet[row,29]);
							col++;
										
					// This linear scan throws on a repeated StageIndex. The catch below rewraps
					// the error with the row and a column letter.
					foreach(Values item in list)
					{
						if(item.StageIndex == val.StageIndex)
						{
							throw new Exception("Stage_Easy.StageIndex:" + item.StageIndex.ToString( ) + ") Duplicated!!");
						}
					}
							Add(val);
                }
			}catch(Exception err)
			{
                // col + 65 turns the column counter into an ASCII letter, so 0 gives 'A' and 2
                // gives 'C'.
                throw new Exception(" convert failure : excel(WD_Stage).sheet(Stage_Easy) row:" + (row + 1).ToString() + " col:" + Convert.ToChar(col + 65) + "\n" + err.ToString());
			}
			e.Dispose( );
		}

		public static void ReadString(Dictionary<string, string> map)
		{
		}

		/// <summary>
		/// Each row becomes its own packet in the reused Packet. The packet is cleared first, then
		/// filled and marked valid before its buffer is read. Only the first getPacketSize() bytes
		/// of the buffer are written.
		/// </summary>
		public static void WriteFile(Stream stream)
		{
			Packet packet = new Packet();
			foreach(Values item in list)
			{
				packet.clear();
				item.WritePacket(packet);
				packet.setValidPacket(true);
				stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
			}
		}

		/// <summary>
		/// The binary layout is the base Protocol data followed by the fields in the order Write
		/// lists them. Any change must keep Write and Read in step.
		/// </summary>
		[Serializable]
		public class Values : ReaL.Protocol
		{
			public int StageIndex = (int)0;
			public short IsCurUse = (short)0;
			public short StageThema = (short)0;
			public short StageNumber = (short)0;
			public short StageLevel = (short)0;
			public short IsLastStageNumOfThema = (short)0;
			public string Prefab_Name = string.Empty;
			public string Xml_Name = string.Empty;
			public string TriggerXml_Name = string.Empty;
			public string Loading_AtlasName = string.Empty;
			public string Loading_SpriteName = string.Empty;
			public int ThemeSkillNameIndex = (int)0;
			public int ThemeSkillIndex = (int)0;
			public int FIRSTREWARD = (int)0;
			public int Drop_Gold = (int)0;
			public int Drop_Manastone = (int)0;
			public int Drop_Soul = (int)0;
			public int RandomBoxIndex = (int)0;
			public int BounsGold_ItemIndex = (int)0;
			public int Bouns_Gold = (int)0;
			public int BounsMana_ItemIndex = (int)0;
			public int Bouns_Manastone = (int)0;
			public int BounsHero_ItemIndex = (int)0;
			public int BounsStone_ItemIndex = (int)0;
			public int Need_Key = (int)0;
			public int WIN_Coin1 = (int)0;
			public int WIN_Coin2 = (int)0;
			public int WIN_Coin3 = (int)0;
			public int Lose_Coin = (int)0;
			public Values()
			{
			}

			public override Protocol Create()
			{
				return new Values();
			}
			
			/// <summary>
			/// This id must match both the case label in Loader.ReadStream and
			/// Factory.repository_id, or decoded rows will not reach Stage_Easy.Add.
			/// </summary>
			public override string repository_id()
			{
				return "TBL.WD_Stage.Stage_Easy";
			}
			
			public override void Init()
			{
				Init(this);
			}
			
			/// <summary>
			/// Resets every field to the same defaults as the field initializers, so a reused
			/// instance looks newly built.
			/// </summary>
			public static void Init(Values self)
			{
				self.StageIndex = 0;
				self.IsCurUse = 0;
				self.StageThema = 0;
				self.StageNumber = 0;
				self.StageLevel = 0;
				self.IsLastStageNumOfThema = 0;
				self.Prefab_Name = string.Empty;
				self.Xml_Name = string.Empty;
				self.TriggerXml_Name = string.Empty;
				self.Loading_AtlasName = string.Empty;
				self.Loading_SpriteName = string.Empty;
				self.ThemeSkillNameIndex = 0;
				self.ThemeSkillIndex = 0;
				self.FIRSTREWARD = 0;
				self.Drop_Gold = 0;
				self.Drop_Manastone = 0;
				self.Drop_Soul = 0;
				self.RandomBoxIndex = 0;
				self.BounsGold_ItemIndex = 0;
				self.Bouns_Gold = 0;
				self.BounsMana_ItemIndex = 0;
				self.Bouns_Manastone = 0;
				self.BounsHero_ItemIndex = 0;
				self.BounsStone_ItemIndex = 0;
				self.Need_Key = 0;
				self.WIN_Coin1 = 0;
				self.WIN_Coin2 = 0;
				self.WIN_Coin3 = 0;
				self.Lose_Coin = 0;
			}

			public override ProtocolFactory factoryObject()
			{
				return Factory.Instance();
			}

			/// <summary>
			/// Copies field by field. Strings are immutable, so sharing their references between
			/// the two instances is harmless.
			/// </summary>
			public void CopyFrom(Values arg)
			{
				StageIndex = arg.StageIndex;
				IsCurUse = arg.IsCurUse;
				StageThema = arg.StageThema;
				StageNumber = arg.StageNumber;
				StageLevel = arg.StageLevel;
				IsLastStageNumOfThema = arg.IsLastStageNumOfThema;
				Prefab_Name = arg.Prefab_Name;
				Xml_Name = arg.Xml_Name;
				TriggerXml_Name = arg.TriggerXml_Name;
				Loading_AtlasName = arg.Loading_AtlasName;
				Loading_SpriteName = arg.Loading_SpriteName;
				ThemeSkillNameIndex = arg.ThemeSkillNameIndex;
				ThemeSkillIndex = arg.ThemeSkillIndex;
				FIRSTREWARD = arg.FIRSTREWARD;
				Drop_Gold = arg.Drop_Gold;
				Drop_Manastone = arg.Drop_Manastone;
				Drop_Soul = arg.Drop_Soul;
				RandomBoxIndex = arg.RandomBoxIndex;
				BounsGold_ItemIndex = arg.BounsGold_ItemIndex;
				Bouns_Gold = arg.Bouns_Gold;
				BounsMana_ItemIndex = arg.BounsMana_ItemIndex;
				Bouns_Manastone = arg.Bouns_Manastone;
				BounsHero_ItemIndex = arg.BounsHero_ItemIndex;
				BounsStone_ItemIndex = arg.BounsStone_ItemIndex;
				Need_Key = arg.Need_Key;
				WIN_Coin1 = arg.WIN_Coin1;
				WIN_Coin2 = arg.WIN_Coin2;
				WIN_Coin3 = arg.WIN_Coin3;
				Lose_Coin = arg.Lose_Coin;
			}
			
			/// <summary>
			/// ANDs the result of every field comparison without stopping early. The string fields
			/// are compared by value.
			/// </summary>
			public bool Compare(Values arg)
			{
				bool ret = true;
						ret &= StageIndex == arg.StageIndex;
						ret &= IsCurUse == arg.IsCurUse;
						ret &= StageThema == arg.StageThema;
						ret &= StageNumber == arg.StageNumber;
						ret &= StageLevel == arg.StageLevel;
						ret &= IsLastStageNumOfThema == arg.IsLastStageNumOfThema;
						ret &= Prefab_Name == arg.Prefab_Name;
						ret &= Xml_Name == arg.Xml_Name;
						ret &= TriggerXml_Name == arg.TriggerXml_Name;
						ret &= Loading_AtlasName == arg.Loading_AtlasName;
						ret &= Loading_SpriteName == arg.Loading_SpriteName;
						ret &= ThemeSkillNameIndex == arg.ThemeSkillNameIndex;
						ret &= ThemeSkillIndex == arg.ThemeSkillIndex;
						ret &= FIRSTREWARD == arg.FIRSTREWARD;
						ret &= Drop_Gold == arg.Drop_Gold;
						ret &= Drop_Manastone == arg.Drop_Manastone;
						ret &= Drop_Soul == arg.Drop_Soul;
						ret &= RandomBoxIndex == arg.RandomBoxIndex;
						ret &= BounsGold_ItemIndex == arg.BounsGold_ItemIndex;
						ret &= Bouns_Gold == arg.Bouns_Gold;
						ret &= BounsMana_ItemIndex == arg.BounsMana_ItemIndex;
						ret &= Bouns_Manastone == arg.Bouns_Manastone;
						ret &= BounsHero_ItemIndex == arg.BounsHero_ItemIndex;
						ret &= BounsStone_ItemIndex == arg.BounsStone_ItemIndex;
						ret &= Need_Key == arg.Need_Key;
						ret &= WIN_Coin1 == arg.WIN_Coin1;
						ret &= WIN_Coin2 == arg.WIN_Coin2;
						ret &= WIN_Coin3 == arg.WIN_Coin3;
						ret &= Lose_Coin == arg.Lose_Coin;
				return ret;
			}

			/// <summary>
			/// The base Protocol data is written first and the fields second, and ReadPacket must
			/// consume them in that same order.
			/// </summary>
			public override void WritePacket(Packet packet)
			{
				Protocol.Write(packet, (Protocol)this);
				Write(packet, this);
			}
			
			/// <summary>
			/// `this` cannot be passed by ref inside a class, so it is copied into a local. Read
			/// fills the same object through that local.
			/// </summary>
			public override void ReadPacket(Packet packet)
			{
				Values v = this;
				Read(packet, ref v);
			}

			/// <summary>
			/// The write order here is the wire format. Reordering, adding or removing a line makes
			/// older .bytes files decode into the wrong fields.
			/// </summary>
			public static void Write(Packet packet, Values arg)
			{
				Protocol.Write(packet, arg.StageIndex);
				Protocol.Write(packet, arg.IsCurUse);
				Protocol.Write(packet, arg.StageThema);
				Protocol.Write(packet, arg.StageNumber);
				Protocol.Write(packet, arg.StageLevel);
				Protocol.Write(packet, arg.IsLastStageNumOfThema);
				Protocol.Write(packet, arg.Prefab_Name);
				Protocol.Write(packet, arg.Xml_Name);
				Protocol.Write(packet, arg.TriggerXml_Name);
				Protocol.Write(packet, arg.Loading_AtlasName);
				Protocol.Write(packet, arg.Loading_SpriteName);
				Protocol.Write(packet, arg.ThemeSkillNameIndex);
				Protocol.Write(packet, arg.ThemeSkillIndex);
				Protocol.Write(packet, arg.FIRSTREWARD);
				Protocol.Write(packet, arg.Drop_Gold);
				Protocol.Write(packet, arg.Drop_Manastone);
				Protocol.Write(packet, arg.Drop_Soul);
				Protocol.Write(packet, arg.RandomBoxIndex);
				Protocol.Write(packet, arg.BounsGold_ItemIndex);
				Protocol.Write(packet, arg.Bouns_Gold);
				Protocol.Write(packet, arg.BounsMana_ItemIndex);
				Protocol.Write(packet, arg.Bouns_Manastone);
				Protocol.Write(packet, arg.BounsHero_ItemIndex);
				Protocol.Write(packet, arg.BounsStone_ItemIndex);
				Protocol.Write(packet, arg.Need_Key);
				Protocol.Write(packet, arg.WIN_Coin1);
				Protocol.Write(packet, arg.WIN_Coin2);
				Protocol.Write(packet, arg.WIN_Coin3);
				Protocol.Write(packet, arg.Lose_Coin);
			}
			
			/// <summary>
			/// Must read fields in exactly the order Write writes them. Each Protocol.Read overload
			/// is chosen by the field's type, so changing a field's type also changes how many
			/// bytes are read.
			/// </summary>
			public static void Read(Packet packet, ref Values arg)
			{
				Protocol.Read(packet, ref arg.StageIndex);
				Protocol.Read(packet, ref arg.IsCurUse);
				Protocol.Read(packet, ref arg.StageThema);
				Protocol.Read(packet, ref arg.StageNumber);
				Protocol.Read(packet, ref arg.StageLevel);
				Protocol.Read(packet, ref arg.IsLastStageNumOfThema);
				Protocol.Read(packet, ref arg.Prefab_Name);
				Protocol.Read(packet, ref arg.Xml_Name);
				Protocol.Read(packet, ref arg.TriggerXml_Name);
				Protocol.Read(packet, ref arg.Loading_AtlasName);
				Protocol.Read(packet, ref arg.Loading_SpriteName);
				Protocol.Read(packet, ref arg.ThemeSkillNameIndex);
				Protocol.Read(packet, ref arg.ThemeSkillIndex);
				Protocol.Read(packet, ref arg.FIRSTREWARD);
				Protocol.Read(packet, ref arg.Drop_Gold);
				Protocol.Read(packet, ref arg.Drop_Manastone);
				Protocol.Read(packet, ref arg.Drop_Soul);
				Protocol.Read(packet, ref arg.RandomBoxIndex);
				Protocol.Read(packet, ref arg.BounsGold_ItemIndex);
				Protocol.Read(packet, ref arg.Bouns_Gold);
				Protocol.Read(packet, ref arg.BounsMana_ItemIndex);
				Protocol.Read(packet, ref arg.Bouns_Manastone);
				Protocol.Read(packet, ref arg.BounsHero_ItemIndex);
				Protocol.Read(packet, ref arg.BounsStone_ItemIndex);
				Protocol.Read(packet, ref arg.Need_Key);
				Protocol.Read(packet, ref arg.WIN_Coin1);
				Protocol.Read(packet, ref arg.WIN_Coin2);
				Protocol.Read(packet, ref arg.WIN_Coin3);
				Protocol.Read(packet, ref arg.Lose_Coin);
			}	
						
			/// <summary>
			/// A singleton that ProtocolBroker uses to create Values instances for packets with
			/// this repository id. It is registered under "WD_Stage" with 0.
			/// </summary>
			public class Factory : ProtocolFactory
			{
				public static Factory selfInstance = null;
				public static void Init()
				{
					// This guard makes Init idempotent, so Loader.ReadStream, which calls Init
					// every time, does not register the factory again.
					if( selfInstance != null )
						return;
					selfInstance = (Factory)ProtocolBroker.registProtocolFactory("WD_Stage", 0,  new Factory( ));
				}
				
				public static Factory Instance() 
				{
					// Returns null until Init has run, so factoryObject on any Values also returns
					// null before then.
					return selfInstance;
				}
				
				public override string repository_id()
				{
					return "TBL.WD_Stage.Stage_Easy";
				}
				
				public override Protocol Create()
				{
					return new Values();
				}
			}
		}	
	}
}
