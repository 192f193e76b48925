/*
 * Builds and loads the terrain table. Loader drives TerrainBase through three paths: reading a
 * worksheet into rows, writing the rows as a packet file named WD_Terrain.bytes, and reading such
 * a file back. ExcelLoad fills TerrainBase's static list and map. WriteFile serializes them to a
 * temp file and copies it over the target only when the bytes differ. ReadStream re-registers the
 * factory, clears both collections, and then rebuilds rows from packets through ProtocolBroker.
 */
using System;
using System.IO;
using System.Collections.Generic;
using ReaL;
using TBL; 
//! 지형
//Excel:\\WD_Terrain.xls
namespace TBL.WD_Terrain
{
	//! \brief WD_Terrain build 메니지 클래스
	public class Loader : ReaL.ILoader
	{
		/// <summary>
		/// Registers the factory, which is a no-op after the first call, and empties both
		/// collections so the next load starts from nothing.
		/// </summary>
		public void Init()
		{
			TerrainBase.Values.Factory.Init();
			TerrainBase.list.Clear();
			TerrainBase.map.Clear();
		}
		
		public void ExcelLoad( string path, string language )
		{
			TerrainBase.ExcelLoad( path, language );
		}
		
		public void ReadString( Stream stream )
		{
			StreamReader stringReader = new StreamReader(stream);
			Dictionary< string, string > map = new Dictionary<string, string>();
			string line = string.Empty;
			while((line = stringReader.ReadLine())!=null)
			{
				// Lines without '=' give a single slice and are skipped. The value is everything
				// after the first '=', so "a=b=c" stores key "a" with value "b=c". The two
				// characters backslash and n become a real newline, and keys are stored
				// lowercased.
				string[] slice = line.Split('=');
				if(slice.Length >= 2 && !map.ContainsKey( slice[0]))
					map[slice[0].ToLower()] = line.Substring(line.IndexOf('=')+1).Replace( "\\n", "\n" );
			}
			TerrainBase.ReadString(map);
		}
		private static Dictionary< string, int > tableOrder;
		
		/// <summary>
		/// fileName is replaced by tempFileName only when it is missing or its bytes differ, so an
		/// unchanged build leaves the target file untouched.
		/// </summary>
		public void CheckReplaceFile( string tempFileName, string fileName )
		{
			if(File.Exists( fileName ))
			{
				bool isEqual = true;
				BinaryReader br1 = new BinaryReader( File.OpenRead( fileName ) );
				BinaryReader br2 = new BinaryReader( File.OpenRead( tempFileName ) );
				// Different lengths settle the result without reading. With equal lengths, the
				// loop compares byte by byte until a mismatch or the end.
				if(br1.BaseStream.Length != br2.BaseStream.Length)
					isEqual = false;
				while (isEqual && br1.BaseStream.Length > br1.BaseStream.Position)
				{
					if (br1.ReadByte() != br2.ReadByte())
					{
						isEqual = false;
						break;
					}
				}
				br1.BaseStream.Close();
				br2.BaseStream.Close();
				if(!isEqual)		
				{						
					File.Copy( tempFileName, fileName, true );
				}
			}
			else
			{
				File.Copy( tempFileName, fileName, true );			
			}			
		}
		
		public void WriteFile( string path )
		{
			// Output goes to a temporary file first so CheckReplaceFile can compare it with the
			// existing one.
			string tempFileName = Path.GetTempFileName();
			FileStream stream = new FileStream(tempFileName, FileMode.Create);
			TerrainBase.WriteFile( stream );			
			// Closed before the comparison so all bytes are flushed and the file can be reopened
			// for reading.
			stream.Close();
			// Appending "/" makes GetDirectoryName return the path itself, so path "out" yields
			// "out/WD_Terrain.bytes".
			CheckReplaceFile( tempFileName, Path.GetDirectoryName(path + "/") + "/" + GetFileName() + ".bytes" );
		}
		
		public string GetFileName()
		{
			return "WD_Terrain";
		}
		
		public void ReadStream( Stream stream )
		{
			// Init runs first so the factory is registered before createProtocol is called and
			// rows from earlier loads are gone.
			Init();
			byte[] buffer = new byte[1024];
			Packet packet = new Packet();
			PacketBuffer pbuffer = new PacketBuffer();
			pbuffer.Init();
			// Starts at 1 only to enter the loop. The loop ends after Read returns 0 at end of
			// stream.
			int size = 1;
			while(size > 0)
			{
				try {
					size = stream.Read(buffer, 0, buffer.GetLength(0));
					// Each chunk is appended to pbuffer, and the inner loop takes every packet
					// readPacket can extract before the next read.
					pbuffer.addBuffer(buffer, size);
					while(pbuffer.readPacket(ref packet))
					{
						Protocol protocol = ProtocolBroker.createProtocol(packet);
						// A packet the broker cannot turn into a protocol stops draining for this
						// chunk.
						if(protocol == null) break;
						// Dispatch is by repository id, and packets of other types are dropped
						// without notice.
						switch (protocol.repository_id()) {
						case "TBL.WD_Terrain.TerrainBase":
							TerrainBase.Add((TerrainBase.Values)protocol);
							break;
						}
					}
				} catch( Exception ex ) {
					System.Console.WriteLine(ex.ToString());
					throw ex;
				}
			}
			stream.Close();
		}
	};
}

//!< 지형 정보 WorldData
//Excel:\\WD_Terrain.xls
namespace TBL.WD_Terrain
{
	/// <summary>
	/// Terrain table keyed by TerrainIndex. Each row holds IsPvP, Theme and Grid as shorts, plus a
	/// Prefab string.
	/// </summary>
	public class TerrainBase
	{
		[Serializable]
		public class Values : Protocol
		{
			public int	    TerrainIndex;
			public short	IsPvP;
			public short	Theme;
			public short	Grid;
			public string	Prefab = string.Empty;
			public override Protocol Create()                       {  return new Values();             }
			public override string repository_id()                  {  return "TBL.WD_Terrain.TerrainBase";  }
			public override void Init()                             {  Init(this);                      }
			public static  void Init(Values self)
			{
				self.TerrainIndex  = 0;
				self.IsPvP  = 0;
				self.Theme  = 0;
				self.Grid  = 0;
				self.Prefab = string.Empty;
			}
			public class Factory : ProtocolFactory
			{
				public static Factory selfInstance = null;
				public static void Init()
				{
					if (selfInstance != null) return;
					// Id 0 in the "WD_Terrain" group, which is separate from the WD_String ids.
					selfInstance = (Factory)ProtocolBroker.registProtocolFactory("WD_Terrain",  0, new Factory());
				}
				public static Factory Instance()                 {	return selfInstance;			}
				public override string repository_id()           {	return "TBL.WD_Terrain.TerrainBase";	}
				public override Protocol Create()                {	return new Values();			}
			}
			public override ProtocolFactory  factoryObject()   {  return Factory.Instance();                }
			/** 복사 */
			public void CopyFrom(Values arg)
			{
				TerrainIndex	 		= arg.TerrainIndex;
				IsPvP	 		= arg.IsPvP;
				Theme	 		= arg.Theme;
				Grid	 		= arg.Grid;
				Prefab	= arg.Prefab;
			}
			/** 비교 */
			public bool Compare(Values arg)
			{
				var ret = true;
				ret &= TerrainIndex == arg.TerrainIndex;
				ret &= IsPvP == arg.IsPvP;
				ret &= Theme == arg.Theme;
				ret &= Grid == arg.Grid;
				ret &= Prefab == arg.Prefab;
				return ret;
			}
			/** 패키지 쓰기 **/
			public override void WritePacket(Packet packet)
			{
				Write(packet, this as Protocol);
				Write(packet, this);
			}
			/** 패키지 읽기 **/
			public override void ReadPacket(Packet packet)
			{
				Values arg = this;
				Read(packet, ref arg);
			}
			public static void Write(Packet packet, Values arg)
			{
				// Packet order is TerrainIndex, IsPvP, Theme, Grid, Prefab. Read consumes them in
				// this sequence.
				Protocol.Write(packet, arg.TerrainIndex);
				Protocol.Write(packet, arg.IsPvP);
				Protocol.Write(packet, arg.Theme);
				Protocol.Write(packet, arg.Grid);
				Protocol.Write(packet, arg.Prefab);
			}
			public static void Read(ReaL.Packet packet, ref Values arg)
			{
				Protocol.Read(packet, ref arg.TerrainIndex);
				Protocol.Read(packet, ref arg.IsPvP);
				Protocol.Read(packet, ref arg.Theme);
				Protocol.Read(packet, ref arg.Grid);
				Protocol.Read(packet, ref arg.Prefab);
			}
		}
		
		//!< 리스트 관리
		public static List<Values> list = new List<Values>(); 
		//!< 맵 관리
		public static Dictionary<int, Values> map = new Dictionary< int, Values>();
		//!< map 관리
		public static void Add(Values item)
		{
			list.Add( item );
			map[ item.TerrainIndex ] = item;
		}
		public static void ExcelLoad( string path, string language )
		{			
			var exel_row = 0;
			var exel_col = 0;
			var excel = new ExcelImporter();
			try {
				excel.Open( path );
				string[,] sheet = excel.GetSheet( "TerrainBase", language );
				list.Clear();
				
				// Data starts at index 3, one row earlier than the WD_String tables. There is no
				// '#' skip here, so every row up to EOF or an empty key is parsed.
				for (exel_row = 3; exel_row < sheet.GetLength(0); exel_row++)
				{
					var item = new Values();
					if(sheet[exel_row,0].ToUpper() == "EOF" || sheet[exel_row,0].Length == 0)
						break;
					item.TerrainIndex = Convert.ToInt32(sheet[exel_row,0]);
					exel_col=1;
					// Column B is never read. Convert.ToInt16 throws on text or on values outside
					// -32768..32767, and the catch reports it.
					item.IsPvP = Convert.ToInt16(sheet[exel_row,2]);
					exel_col++;
					item.Theme = Convert.ToInt16(sheet[exel_row,3]);
					exel_col++;
					item.Grid = Convert.ToInt16(sheet[exel_row,4]);
					exel_col++;
					item.Prefab = Convert.ToString(sheet[exel_row,5]);
					exel_col++;
					// A repeated TerrainIndex throws before Add, and the catch rewraps it with the
					// row.
					foreach( var test in list)
						if(test.TerrainIndex == item.TerrainIndex)
							throw new Exception("TerrainBase.TerrainIndex:" + test.TerrainIndex + ") Duplicated!!");
					Add(item);
				}
			} catch (Exception e) {
				throw new Exception( " convert failure : excel(WD_Terrain).sheet(TerrainBase) row:" + (exel_row+1) + " col:" + Convert.ToChar(exel_col + 'A') + "\n" + e.ToString());
			}
			excel.Dispose();
		}
		
		public static void ReadString( Dictionary<string,string> map )
		{
		}
		
		public static void WriteFile(Stream stream)
		{
			var packet = new Packet();		
			foreach( var item in list)
			{
				packet.clear();
				item.WritePacket(packet);
				// Each row is written as its own packet, back to back in list order.
				packet.setValidPacket(true);
				stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
			}
		}
	}
}
