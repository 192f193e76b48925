/*
 * Loads, imports and saves the WD_ZenValue table, whose records each hold an index, a zen value
 * and an event value. Records reach the static list and map through three routes: the Excel sheet
 * importer, the binary .bytes reader, and a key=value text reader. ReadStream decodes packets
 * through the Factory, which Init registers with ProtocolBroker. WriteFile serialises the list
 * back into packets. Values writes its fields in a fixed order, and that order must match Read for
 * saved files to load.
 */
using System;
using System.IO;
using System.Collections.Generic;
using ReaL;
namespace TBL.WD_ZenValue
{
	public class Loader : ILoader
	{
		public Loader()
		{
		}
    	/// <summary>
    	/// Registers the factory once and empties both collections before the records are reloaded.
    	/// </summary>
    	public void Init()
		{
			ZenValue.Values.Factory.Init();
			ZenValue.list.Clear();
			ZenValue.map.Clear();
		}
		public void ExcelLoad(string path, string language)
		{
			ZenValue.ExcelLoad(path , language );
		}
		public void ReadString(Stream stream)
		{
			StreamReader sr = new StreamReader(stream);
			Dictionary<string, string> map = new Dictionary<string,string>(); 
			String str = string.Empty;
			
			// "Key=a=b" gives key "key" and value "a=b". Only the first '=' splits the line, and
			// the literal two characters \n become a newline. Lines without '=' are skipped.
			while( (str=sr.ReadLine()) != null)
			{
				var splitStr = str.Split(new char[]{ '=' });
				if( splitStr.Length >= 2 && !map.ContainsKey(splitStr[0]) )
				{
					map[(splitStr[0]).ToLower()] = str.Substring( str.IndexOf('=') + 1 ).Replace( @"\n", "\n");
				}
			}
			
			ZenValue.ReadString(map);
		}
		public void CheckReplaceFile(string tempFileName, string fileName )
		{
			// Compares lengths and then each byte, and copies the temp file over the target only
			// when it is missing or different, so an unchanged table leaves the target untouched.
			if( System.IO.File.Exists (fileName) )
			{
				bool sameFile = true;
				BinaryReader source = new BinaryReader(System.IO.File.OpenRead(fileName));
				BinaryReader dest = new BinaryReader(System.IO.File.OpenRead(tempFileName));

				if( source.BaseStream.Length != dest.BaseStream.Length )
					sameFile = false;

				while( sameFile && source.BaseStream.Length > source.BaseStream.Position)
				{
					if( source.ReadByte() != dest.ReadByte() )
					{
						sameFile = false;
						break;
					}
				}

				source.BaseStream.Close();
				dest.BaseStream.Close();

				if( sameFile == false )	
					System.IO.File.Copy (tempFileName, fileName, true );
			} 
			else
				System.IO.File.Copy (tempFileName, fileName, true );
		}

		public void WriteFile(string path)
		{
			string tempFileName = System.IO.Path.GetTempFileName ();
			FileStream stream = new FileStream (tempFileName, FileMode.Create);
			ZenValue.WriteFile(stream);
			stream.Close ();
			// The trailing '/' makes GetDirectoryName return the folder itself rather than its
			// parent, so "Data" becomes "Data/WD_ZenValue.bytes".
			CheckReplaceFile (tempFileName, System.IO.Path.GetDirectoryName (path + "/")+"/WD_ZenValue.bytes");
		}
		public string GetFileName()
		{
			return @"WD_ZenValue";
		}
		public void ReadStream(Stream stream)
		{
			Init();
			byte[] buffer = new byte[1024];
			Packet packet = new Packet ();
			PacketBuffer pBuffer = new PacketBuffer ();
			pBuffer.Init ();
			// Starting at 1 enters the loop, which ends when Read returns 0 at end of stream.
			int length = 1;
			while (length > 0)
			{
				try
				{
					// PacketBuffer joins partial reads, so a record split across two 1024-byte
					// chunks is decoded once it is complete.
					length = stream.Read (buffer, 0, buffer.GetLength (0));
					pBuffer.addBuffer (buffer, length);
					while (pBuffer.readPacket (ref packet))
					{
						Protocol protocol = ProtocolBroker.createProtocol (packet);
						if (protocol == null)
						{
							// A packet with no registered protocol stops draining the current
							// chunk; reading continues with the next chunk.
							break;
						}
						switch( protocol.repository_id() )
						{
							case "TBL.WD_ZenValue.ZenValue":
								// Init, called above, cleared the records, so reading a stream
								// twice leaves no duplicates in list.
								ZenValue.Add((ZenValue.Values)protocol);
								break;
						}
					}
				}
				catch (Exception e)
				{
					// The exception is logged and rethrown, so a corrupt stream aborts the load
					// with the records decoded so far still in list.
					Console.WriteLine (e.ToString ());
					throw e;
				}
			}
			stream.Close ();
		}
	}
	
	public class ZenValue 
	{
		public ZenValue()
		{
		}
		
		public static List<TBL.WD_ZenValue.ZenValue.Values> list = new List<TBL.WD_ZenValue.ZenValue.Values>();
		public static Dictionary<int, TBL.WD_ZenValue.ZenValue.Values> map = new Dictionary<int, TBL.WD_ZenValue.ZenValue.Values>();

		/// <summary>
		/// The list keeps every record, including repeated indexes, while the map keeps the last
		/// record added for each index.
		/// </summary>
		public static void Add(TBL.WD_ZenValue.ZenValue.Values item)
		{
			list.Add(item);
			map[item.ZenValueIndex] = item;
		}


		public static void ExcelLoad(string path , string language )
		{
			int row = 0;
			int col = 0;
			
			ExcelImporter importer = new ExcelImporter();
			try
			{
				importer.Open(path);
				string[,] rows = importer.GetSheet("ZenValue" , language );
				list.Clear();
				
				// Rows 0 to 2 are header rows. Only columns 0, 3 and 4 are read, and a blank or
				// "EOF" first cell ends the sheet.
				for(row=3;row < rows.GetLength(0);++row)
				{
					TBL.WD_ZenValue.ZenValue.Values value = new TBL.WD_ZenValue.ZenValue.Values();
			
					if(rows[row,0].ToUpper() == "EOF" || rows[row,0].Length == 0 ) break;

					value.ZenValueIndex=	Convert.ToInt32(rows[row,0]);		col++;
					value.ZenValue=	Convert.ToInt32(rows[row,3]);		col++;
					value.EventValue=	Convert.ToInt32(rows[row,4]);		col++;

					foreach(TBL.WD_ZenValue.ZenValue.Values _data in list)
					{
						if( _data.ZenValueIndex == value.ZenValueIndex ) throw new Exception("ZenValue.ZenValueIndex:"+_data.ZenValueIndex.ToString()+") Duplicated!!");
					}
					Add(value);
				}
			}
			catch( Exception e )
			{
				// The row is reported 1-based, so a failure at index 3 prints "row:4", and col 0
				// maps to letter A.
				throw new Exception(" convert failure : excel(WD_ZenValue).sheet(ZenValue) row:" + ( row + 1  ) + " col:" + Convert.ToChar(col + 'A') + "\n" + e.ToString() );
			}
			importer.Dispose();
		}
		public static void ReadString( Dictionary<string,string> map )
		{
		}
		public static void WriteFile(Stream stream)
		{
			Packet packet = new Packet ();
			foreach (TBL.WD_ZenValue.ZenValue.Values value in list)
			{
				packet.clear ();
				value.WritePacket (packet);
				// Each record becomes its own packet: the packet is cleared, filled, marked valid
				// and then copied to the stream.
				packet.setValidPacket (true);
				stream.Write (packet.getPacketBuffer (), 0, packet.getPacketSize ());
			}
		}
	
		[Serializable]
		public class Values : Protocol
		{
			public int ZenValueIndex;
			public int ZenValue;
			public int EventValue;

			public Values ()
			{
			}
			public override Protocol Create ()
			{
				return new Values ();
			}
			public override string repository_id ()
			{
				return @"TBL.WD_ZenValue.ZenValue"; 
			}
			public override void Init()
			{
				Init (this);
			}
			public static void Init(Values self)
			{
				self.ZenValueIndex =	0;
				self.ZenValue =	0;
				self.EventValue =	0;
			}
			public override ProtocolFactory factoryObject()
			{
				return Factory.Instance();
			}
			public void CopyFrom(Values arg)
			{
				ZenValueIndex = arg.ZenValueIndex;
				ZenValue = arg.ZenValue;
				EventValue = arg.EventValue;
			}

			public bool Compare(Values arg)
			{
				bool isSame = true;
				isSame &= ZenValueIndex == arg.ZenValueIndex;
				isSame &= ZenValue == arg.ZenValue;
				isSame &= EventValue == arg.EventValue;
				return isSame;
			}
			public override void WritePacket (Packet packet)
			{
				// The protocol header is written first, then the three fields in the same order
				// Read consumes them.
				Write (packet, (Protocol)this);
				Write (packet , this);
			}
			public override void ReadPacket (Packet packet)
			{
				Values self = this;
				Read (packet , ref  self);
			}
			public static void Write (Packet packet, Values arg)
			{
				Protocol.Write (packet , arg.ZenValueIndex);
				Protocol.Write (packet , arg.ZenValue);
				Protocol.Write (packet , arg.EventValue);
			}
			public static void Read(Packet packet, ref Values arg)
			{
				Protocol.Read (packet , ref arg.ZenValueIndex);
				Protocol.Read (packet , ref arg.ZenValue);
				Protocol.Read (packet , ref arg.EventValue);
			}

			public class Factory : ProtocolFactory
			{
				public Factory()
				{
				}
				static public Factory selfInstance = null;
				static public void Init()
				{
					// Later calls are ignored, so Loader.Init can run before every load without
					// registering the factory twice.
					if (selfInstance != null)
						return;
					selfInstance = (Factory)ProtocolBroker.registProtocolFactory("WD_ZenValue", 0, new Factory());
				}
				/// <summary>
				/// Returns null until Init has run, and factoryObject depends on this value.
				/// </summary>
				static public Factory Instance()
				{
					return selfInstance;
				}
				public override string repository_id()
				{
					return @"TBL.WD_ZenValue.ZenValue";
				}
				public override Protocol Create()
				{
					return new Values ();
				}
			}
		}
	}
}
