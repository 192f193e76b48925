/*
 * Loads, saves and reloads the Builder table, whose Values records carry fifteen fields keyed by
 * Index. Loader ties the steps together for the ReaL.ILoader interface: ExcelLoad fills Builder's
 * static list and map from the "Builder" sheet, WriteFile packs every record into a temporary file
 * and copies it to WD_Builder.bytes only when its bytes differ, and ReadStream rebuilds list and
 * map from such a stream. ReadStream calls Init first, which clears both containers and registers
 * the Builder factory. ReadString parses key=value text and hands the result to
 * Builder.ReadString.
 */
using System;
using System.IO;
using System.Collections.Generic;
using ReaL;

namespace TBL.WD_Builder
{
	public class Loader : ReaL.ILoader
	{
		public void Init()
		{
			// Containers are cleared before the factory is registered; Factory.Init returns early
			// once registered, so calling Init again only resets the data.
			InitContainers();	
			Builder.Values.Factory.Init();	
		}

		public void InitContainers()
		{
			Builder.list.Clear();
			Builder.map.Clear();
		}

		public void ExcelLoad(string path, string language, string languageType)
		{
			Builder.ExcelLoad(path, language, languageType);
		}

		public void ExcelLoad(string path, string language)
		{
		}

		public void ReadString(Stream stream)
		{
			StreamReader reader = new StreamReader(stream);
			Dictionary<string, string> dic = new Dictionary<string, string>();

			string line = string.Empty;

			while((line = reader.ReadLine()) != null)
			{
				// A line with no '=' splits into one part and is skipped. The key is lowercased
				// and the value is everything after the first '=', so values may themselves
				// contain '='; a literal backslash-n becomes a newline. For example, Title=A\nB=C
				// gives key "title" and value A, newline, B=C.
				string[] split = line.Split(new char[]{'='});

				if(split.Length >= 2 && !dic.ContainsKey(split[0]))
				{
					dic[split[0].ToLower()] = line.Substring(line.IndexOf('=') + 1).Replace("\\n", "\n");
				}
			}

			Builder.ReadString( dic );

		}

		public void CheckReplaceFile(string tempFileName, string fileName)
		{
			if(File.Exists(fileName))
			{
				bool isEqual = true;
				BinaryReader s1 = new BinaryReader(File.OpenRead(fileName));
				BinaryReader s2 = new BinaryReader(File.OpenRead(tempFileName));

				// Different lengths mark a change without reading any bytes; otherwise the files
				// are compared byte by byte up to the first difference.
				if(s1.BaseStream.Length != s2.BaseStream.Length)
				{
					isEqual = false;
				}


				while((isEqual == true) && s1.BaseStream.Length > s1.BaseStream.Position)
				{
					if( s1.ReadByte() != s2.ReadByte() )
					{
						isEqual = false;
						break;
					}
				}

				s1.BaseStream.Close();
				s2.BaseStream.Close();

				// The copy happens only when the content differs or the target is missing, so an
				// unchanged table leaves the existing file as it is.
				if(false == isEqual)
				{
					File.Copy(tempFileName, fileName, true);
				}
			}
			else
			{
				File.Copy(tempFileName, fileName, true);
			}
		}

		public void WriteFile(string path)
		{
			string tempFileName = Path.GetTempFileName();
			FileStream stream = new FileStream(tempFileName, FileMode.Create);

			Builder.WriteFile( stream );

			stream.Close();

			// Appending "/" makes GetDirectoryName treat path itself as the directory, so for path
			// out/data the file WD_Builder.bytes lands inside out/data.
			CheckReplaceFile(tempFileName, Path.GetDirectoryName(path + "/") + "/WD_Builder.bytes");
		}

		public string GetFileName()
		{
			return "WD_Builder";
		}

		public void ReadStream(Stream stream)
		{
			// Init empties list and map first, so records from an earlier load do not mix with
			// this stream, and registers the Builder factory.
			Init();

			byte[] buffer = new byte[1024];
			Packet packet = new Packet();
			PacketBuffer packetBuffer = new PacketBuffer();
				
			packetBuffer.Init();

			int iRead = 1;

			while(iRead > 0)
			{
				try
				{
					// Chunks of up to 1024 bytes go into packetBuffer, which hands back whole
					// packets as they complete, so one packet may span two reads. A final Read of
					// 0 adds nothing and ends the outer loop.
					iRead = stream.Read(buffer, 0, buffer.GetLength(0));
					packetBuffer.addBuffer(buffer, iRead);
					while(packetBuffer.readPacket(ref packet))
					{
						Protocol p = ProtocolBroker.createProtocol(packet);
						// A null protocol stops draining packets for this chunk; the outer loop
						// then reads the next chunk.
						if(p == null)
							break;

						// Packets whose repository id is not the Builder one are dropped.
						switch(p.repository_id())
						{
						case "TBL.WD_Builder.Builder":
							// Add does no duplicate check, so a repeated Index here keeps both
							// records in list and the later one in map.
							Builder.Add((TBL.WD_Builder.Builder.Values)p);
							break;

						}
					}
				}
				catch(Exception e)
				{
					Console.WriteLine(e.ToString());
					// The exception is printed and rethrown; records added before it stay in list
					// and map.
					throw e;
				}




			}
			stream.Close();
		}
	}


	public class Builder
	{
		public Builder(){}
		/// <summary>
		/// Builder
		/// </summary>
		[System.Serializable]
		public class Values : Protocol
		{
			public int Index;
			public string BuilderType = string.Empty;
			public short Purchasable;			
			public int BuyCondition;			
			public int BuyCondition2;			
			public int BuyCondition3;			
			public string ResidentPrefab_Path = string.Empty;
			public string ResidentPrefab_Name = string.Empty;
			public int Name;			
			public int On;			
			public int Off;			
			public int Time;			
			public int NeedCrystal;			
			public short IsIAP;			
			public string IAP_CashCode = string.Empty;

			// constructor
			public Values()
			{
			}
			public override Protocol Create()
			{
				return new Values();
			}
			public override string repository_id()
			{
				return "TBL.WD_Builder.Builder";
			}
			public override void Init()

			{
				Init(this);
			}

			public static void Init(Values self)
			{
				self.Index	= (int)0;
				self.BuilderType	= string.Empty;
				self.Purchasable	= (short)0;
				self.BuyCondition	= (int)0;
				self.BuyCondition2	= (int)0;
				self.BuyCondition3	= (int)0;
				self.ResidentPrefab_Path	= string.Empty;
				self.ResidentPrefab_Name	= string.Empty;
				self.Name	= (int)0;
				self.On	= (int)0;
				self.Off	= (int)0;
				self.Time	= (int)0;
				self.NeedCrystal	= (int)0;
				self.IsIAP	= (short)0;
				self.IAP_CashCode	= string.Empty;
			}

			public override ProtocolFactory factoryObject()
			{
				return Factory.Instance();
			}
			public  void CopyFrom(Values arg)
			{
				this.Index	= arg.Index;
				this.BuilderType	= arg.BuilderType;
				this.Purchasable	= arg.Purchasable;
				this.BuyCondition	= arg.BuyCondition;
				this.BuyCondition2	= arg.BuyCondition2;
				this.BuyCondition3	= arg.BuyCondition3;
				this.ResidentPrefab_Path	= arg.ResidentPrefab_Path;
				this.ResidentPrefab_Name	= arg.ResidentPrefab_Name;
				this.Name	= arg.Name;
				this.On	= arg.On;
				this.Off	= arg.Off;
				this.Time	= arg.Time;
				this.NeedCrystal	= arg.NeedCrystal;
				this.IsIAP	= arg.IsIAP;
				this.IAP_CashCode	= arg.IAP_CashCode;
			}
			public bool Compare(Values arg)
			{
				bool ret = true;

				ret &= this.Index == arg.Index;
				ret &= this.BuilderType == arg.BuilderType;
				ret &= this.Purchasable == arg.Purchasable;
				ret &= this.BuyCondition == arg.BuyCondition;
				ret &= this.BuyCondition2 == arg.BuyCondition2;
				ret &= this.BuyCondition3 == arg.BuyCondition3;
				ret &= this.ResidentPrefab_Path == arg.ResidentPrefab_Path;
				ret &= this.ResidentPrefab_Name == arg.ResidentPrefab_Name;
				ret &= this.Name == arg.Name;
				ret &= this.On == arg.On;
				ret &= this.Off == arg.Off;
				ret &= this.Time == arg.Time;
				ret &= this.NeedCrystal == arg.NeedCrystal;
				ret &= this.IsIAP == arg.IsIAP;
				ret &= this.IAP_CashCode == arg.IAP_CashCode;
				return ret;
			}

			/// <summary>
			/// The base Protocol part is written before the fields, while ReadPacket reads only the
			/// fields through Read, in this same order, so Write and Read must change together.
			/// </summary>
			public override void WritePacket(Packet packet)
			{
			
				Protocol.Write(packet, this);
				Write(packet, this);
			}
			public override void ReadPacket(Packet packet)
			{
				Values pThis = this; 
				Read(packet, ref pThis);

			}

			public static void Write(Packet packet, Values arg)
			{
				Protocol.Write(packet, arg.Index);
				Protocol.Write(packet, arg.BuilderType);
				Protocol.Write(packet, arg.Purchasable);
				Protocol.Write(packet, arg.BuyCondition);
				Protocol.Write(packet, arg.BuyCondition2);
				Protocol.Write(packet, arg.BuyCondition3);
				Protocol.Write(packet, arg.ResidentPrefab_Path);
				Protocol.Write(packet, arg.ResidentPrefab_Name);
				Protocol.Write(packet, arg.Name);
				Protocol.Write(packet, arg.On);
				Protocol.Write(packet, arg.Off);
				Protocol.Write(packet, arg.Time);
				Protocol.Write(packet, arg.NeedCrystal);
				Protocol.Write(packet, arg.IsIAP);
				Protocol.Write(packet, arg.IAP_CashCode);
				
			}
			public static void Read(Packet packet, ref Values arg)
			{
				Protocol.Read(packet, ref arg.Index);
				Protocol.Read(packet, ref arg.BuilderType);
				Protocol.Read(packet, ref arg.Purchasable);
				Protocol.Read(packet, ref arg.BuyCondition);
				Protocol.Read(packet, ref arg.BuyCondition2);
				Protocol.Read(packet, ref arg.BuyCondition3);
				Protocol.Read(packet, ref arg.ResidentPrefab_Path);
				Protocol.Read(packet, ref arg.ResidentPrefab_Name);
				Protocol.Read(packet, ref arg.Name);
				Protocol.Read(packet, ref arg.On);
				Protocol.Read(packet, ref arg.Off);
				Protocol.Read(packet, ref arg.Time);
				Protocol.Read(packet, ref arg.NeedCrystal);
				Protocol.Read(packet, ref arg.IsIAP);
				Protocol.Read(packet, ref arg.IAP_CashCode);
				
			}

			public class Factory : ProtocolFactory
			{
				public static Factory selfInstance = null;
				public static void Init()
				{
					if (selfInstance != null)
					return;
					// Group "WD_Builder", number 0; the null check keeps registration to one call.
					selfInstance = (Factory)ProtocolBroker.registProtocolFactory("WD_Builder", 0, new Factory());
				}
				public static Factory Instance()
				{

					return selfInstance;
					
				}
				public override string repository_id()
				{
					return "TBL.WD_Builder.Builder";
				}
				public override Protocol Create()
				{
					return new Values();
				}
			}
		}


		// excel & packet operation
		public static List<Values> list = new List<Values>();
		public static Dictionary<int, Values> map = new Dictionary<int, Values>();
		static public void Add(Values item)
		{
			list.Add(item);
			map[item.Index] = item;
		}

		static public void ExcelLoad(string path, string language, string languageType)
		{
			int i = 0;
			int j = 0;

			ExcelImporter excel = new ExcelImporter();
			try 
			{
				excel.Open(path);
				string[,] sheet = excel.GetSheet("Builder", language);

				list.Clear();

				// Reading starts at row index 4; column 1 is skipped and the fields come from
				// columns 2 through 15.
				i = 4;
				for (; i < sheet.GetLength(0); ++i)
				{
					Values temp = new Values();
					// EOF in any case or an empty first cell ends the table; rows whose first cell
					// begins with '#' are skipped as comments.
					if (sheet[i, 0].ToUpper() == "EOF" || sheet[i, 0].Length == 0)
					{
						break;
					}

					if (sheet[i, 0][0] == '#')
						continue;

					temp.Index = Convert.ToInt32(sheet[i, 0]);	++j;
					temp.BuilderType = Convert.ToString(sheet[i, 2]);	++j;
					temp.Purchasable = Convert.ToInt16(sheet[i, 3]);	++j;
					temp.BuyCondition = Convert.ToInt32(sheet[i, 4]);	++j;
					temp.BuyCondition2 = Convert.ToInt32(sheet[i, 5]);	++j;
					temp.BuyCondition3 = Convert.ToInt32(sheet[i, 6]);	++j;
					temp.ResidentPrefab_Path = Convert.ToString(sheet[i, 7]);	++j;
					temp.ResidentPrefab_Name = Convert.ToString(sheet[i, 8]);	++j;
					temp.Name = Convert.ToInt32(sheet[i, 9]);	++j;
					temp.On = Convert.ToInt32(sheet[i, 10]);	++j;
					temp.Off = Convert.ToInt32(sheet[i, 11]);	++j;
					temp.Time = Convert.ToInt32(sheet[i, 12]);	++j;
					temp.NeedCrystal = Convert.ToInt32(sheet[i, 13]);	++j;
					temp.IsIAP = Convert.ToInt16(sheet[i, 14]);	++j;
					temp.IAP_CashCode = Convert.ToString(sheet[i, 15]);	++j;



					// Unique Key: Index
					foreach (Values checkUnique in list)
					{
						if (checkUnique.Index == temp.Index)
					    { 
							throw new Exception("Builder.Index:" +  checkUnique.Index + ") Duplicated!!");
						}
					}

					Add(temp);

				}
			}
			catch (Exception ex)
			{
				// The reported row is i+1, and the column letter is 'A' plus the count of
				// converted fields, e.g. j=3 gives 'D'.
				throw new Exception(" convert failure : excel(" + "WD_Builder" + ")." + "sheet(Builder)" + " row:" + (i+1) + " col:" + Convert.ToChar(j+65) + "\n" + ex.ToString());
			}
			
			excel.Dispose();
		}
		static public void ReadString(Dictionary<string, string> map)
		{
		}

		/// <summary>
		/// Writes each record as one packet, in list order, into the caller's stream, clearing the
		/// shared Packet before each one.
		/// </summary>
		static public void WriteFile(Stream stream)
		{
			Packet instance = new Packet();

			foreach(Values item in list)
			{
				instance.clear();

				item.WritePacket(instance);
				instance.setValidPacket(true);

				stream.Write(instance.getPacketBuffer(), 0, instance.getPacketSize());
			}
		}
	}
}
