/*
 * Quest tables are loaded from spreadsheets, written into one binary file and read back into
 * static containers. Loader drives five tables. Init clears their lists and maps and registers
 * factories; ExcelLoad and WriteFile call the tables in a fixed order; ReadStream decodes packets
 * and picks the table by repository_id. WriteFile builds the output in a temp file, and
 * CheckReplaceFile copies it over the target only when the bytes differ. QuestBase shows the
 * per-table pattern: a Values record with ordered Write and Read, a Factory registered with
 * ReaL.ProtocolBroker, and a static list and map filled through Add.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace TBL.WD_Quest
{
	/// <summary>
	/// All table data lives in static fields, so every Loader instance works on the same
	/// containers.
	/// </summary>
	public class Loader : ReaL.ILoader
	{
        private static Dictionary<string, int> _loadVersions = null;

		/// <summary>
		/// Containers are cleared before factories are registered. QuestBase.Values.Factory.Init
		/// returns early once registered, so a second Init call resets the QuestBase data and
		/// leaves its factory in place.
		/// </summary>
		public void Init()
		{
			InitContainers();
			
			QuestBase.Values.Factory.Init();
			QuestReward.Values.Factory.Init();
			QuestScript.Values.Factory.Init();
			QuestChallenge.Values.Factory.Init();
			QuestCondition.Values.Factory.Init();
		}

		public void InitContainers()
		{
			QuestBase.list.Clear();
			QuestBase.map.Clear();
			
			QuestReward.list.Clear();
			QuestReward.map.Clear();
			
			QuestScript.list.Clear();
			QuestScript.map.Clear();
			
			QuestChallenge.list.Clear();
			QuestChallenge.map.Clear();
			
			QuestCondition.list.Clear();
			QuestCondition.map.Clear();
			
		}

		/// <summary>
		/// Tables load in this order. An exception from one table stops the rest, and the later
		/// tables keep whatever they held before.
		/// </summary>
		public void ExcelLoad( string path, string language, string languageType )
		{
			QuestBase.ExcelLoad( path, language, languageType );
			QuestReward.ExcelLoad( path, language, languageType );
			QuestScript.ExcelLoad( path, language, languageType );
			QuestChallenge.ExcelLoad( path, language, languageType );
			QuestCondition.ExcelLoad( path, language, languageType );
		}

        public void ExcelLoad( string path, string language)
        {
		}

		/// <summary>
		/// Parses key=value lines into one dictionary and passes it to every table. The key is the
		/// text before the first '=', stored in lower case. The value is everything after that '=',
		/// with each backslash-n pair turned into a newline. For example, a line Title=A=B followed
		/// by backslash, n and C stores key "title" with value "A=B", a newline, then "C". Lines
		/// without '=' are dropped.
		/// </summary>
		public void ReadString( Stream stream )
		{
			StreamReader streamReader = new StreamReader( stream );

			Dictionary<string, string> map = new Dictionary<string, string>( );
			string line = string.Empty;
			while( ( line = streamReader.ReadLine( ) ) != null )
			{
				string[] temp = line.Split( new char[]{'='} );
				// temp.Length >= 2 only tests that the line holds at least one '='. The value
				// itself comes from Substring, so extra '=' characters stay in it.
				if( temp.Length >= 2 && !map.ContainsKey( temp[ 0 ] ) )
				{
					map[ temp[ 0 ].ToLower( ) ] = line.Substring( line.IndexOf( '=' ) + 1 ).Replace( "\\n", "\n" );
				}
			}

			QuestBase.ReadString( map );
			QuestReward.ReadString( map );
			QuestScript.ReadString( map );
			QuestChallenge.ReadString( map );
			QuestCondition.ReadString( map );

		}

		/// <summary>
		/// Compares the existing target with the new temp file, first by length and then byte by
		/// byte. It copies the temp file over the target only when they differ or the target is
		/// missing, so identical output leaves the existing file untouched.
		/// </summary>
		public void CheckReplaceFile( string tempFileName, string fileName )
		{
			if( File.Exists( fileName ) )
			{
				bool ReplaceFlag = true;

				BinaryReader br = new BinaryReader( File.OpenRead( fileName ) );
				BinaryReader tempbr = new BinaryReader( File.OpenRead( tempFileName ) );

                if (br.BaseStream.Length != tempbr.BaseStream.Length) ReplaceFlag = false;

				// This loop runs only while the lengths match, so reading tempbr in step with br
				// stays within its end.
				while( ReplaceFlag && br.BaseStream.Length > br.BaseStream.Position )
				{
					if( br.ReadByte( ) != tempbr.ReadByte( ) )
					{
						ReplaceFlag = false;
						break;
					}   
				}
				// br holds the target open, so both streams are closed before File.Copy overwrites
				// that file.
				br.BaseStream.Close();
				tempbr.BaseStream.Close();

				if (!ReplaceFlag)
					File.Copy(tempFileName, fileName, true);
			}
            else
				File.Copy( tempFileName, fileName, true );
		}
        
		/// <summary>
		/// Every table's packets go into one temp file in the listed order. ReadStream dispatches
		/// each packet by repository_id, so it does not depend on this order.
		/// </summary>
		public void WriteFile( string path )
		{
			string tempFileName = Path.GetTempFileName();
            FileStream stream = new FileStream(tempFileName, FileMode.Create);

			QuestBase.WriteFile( stream );
			QuestReward.WriteFile( stream );
			QuestScript.WriteFile( stream );
			QuestChallenge.WriteFile( stream );
			QuestCondition.WriteFile( stream );

			stream.Close();

            // Appending "/" makes Path.GetDirectoryName return path itself rather than its parent.
            // For example, "out/data" leads to the file WD_Quest.bytes inside out/data.
            CheckReplaceFile(tempFileName, Path.GetDirectoryName(path + "/") + "/" + this.GetFileName() + ".bytes");
		}
		
        // Get Binary File Name
		public string GetFileName()
		{
			return "WD_Quest";
		}

		/// <summary>
		/// Rebuilds all tables from a packet stream. Init first clears the containers and registers
		/// factories so createProtocol can build records. Bytes are read in 1024-byte chunks into
		/// the PacketBuffer, and readPacket is called until it reports no further packet, so one
		/// chunk can yield several records. readSize starts at 1 only to enter the loop, which ends
		/// when Read returns 0. The stream is closed at the end.
		/// </summary>
		public void ReadStream( Stream stream )
		{
			Init();

			byte[] bufferbuffer = new byte[ 1024 ];
			int readSize = 1;

			ReaL.Packet packet = new ReaL.Packet();
            ReaL.PacketBuffer buffer = new ReaL.PacketBuffer();
			buffer.Init();

			while( readSize > 0 )
			{
				try
				{
					readSize = stream.Read( bufferbuffer, 0, bufferbuffer.GetLength( 0 ) );
					buffer.addBuffer( bufferbuffer, readSize );
					while( buffer.readPacket( ref packet ) )
					{
						ReaL.Protocol protocol = ReaL.ProtocolBroker.createProtocol( packet );
						// A null protocol leaves the inner loop for this chunk; reading continues
						// with the next chunk.
						if( protocol == null )
							break;
						// A repository_id that matches none of the five cases is ignored.
						switch( protocol.repository_id() )
						{
						case "TBL.WD_Quest.QuestBase":
							QuestBase.Add( (QuestBase.Values)protocol );
							break;
						case "TBL.WD_Quest.QuestReward":
							QuestReward.Add( (QuestReward.Values)protocol );
							break;
						case "TBL.WD_Quest.QuestScript":
							QuestScript.Add( (QuestScript.Values)protocol );
							break;
						case "TBL.WD_Quest.QuestChallenge":
							QuestChallenge.Add( (QuestChallenge.Values)protocol );
							break;
						case "TBL.WD_Quest.QuestCondition":
							QuestCondition.Add( (QuestCondition.Values)protocol );
							break;
						}
					}
				}
				catch (Exception e)
				{
					// The exception is printed to the console and rethrown, which ends the read.
					Console.WriteLine( e.ToString() );
					throw e;
				}
			}

			stream.Close( );
		}
	}
	/// <summary>
	/// Holds one quest row per QuestIndex.
	/// </summary>
	public class QuestBase
	{
		[System.SerializableAttribute()]	    
		public class Values : ReaL.Protocol
		{
			/// <summary>
			/// Field widths matter. short fields accept -32768 to 32767 and IsStoryQst accepts 0 to
			/// 255, and ExcelLoad converts each cell to exactly these types.
			/// </summary>
			public int QuestIndex;
			public string QuestBaseType = string.Empty;
			public short OrderNum;
			public byte IsStoryQst;
			public int LeaderBoardID;
			public int Need_PrevQuest_Index;
			public short Need_UserLevel;
			public int Need_BuildingIndex;
			public int Need_Item_Index;
			public short Need_Item_Count;
			public int Need_Gold;
			public int Need_ManaStone;
			public int Need_Soul;
			public int Need_Crystal;
			public short Need_HeroClass;
			public short Need_Hero_Count;
			public short Need_Hero_MaxLevel;
			public string AtlasName = string.Empty;
			public string SpriteName = string.Empty;
			
			public Values(){}

			public override ReaL.Protocol Create()
			{
				return new Values();
			}

			public override string repository_id()
			{
				return "TBL.WD_Quest.QuestBase";
			}

			public override void Init()
			{
				Init( this );
			}

			public static void Init( Values self )
			{
				self.QuestIndex = (int)0;
				self.QuestBaseType = string.Empty;
				self.OrderNum = (short)0;
				self.IsStoryQst = (byte)0;
				self.LeaderBoardID = (int)0;
				self.Need_PrevQuest_Index = (int)0;
				self.Need_UserLevel = (short)0;
				self.Need_BuildingIndex = (int)0;
				self.Need_Item_Index = (int)0;
				self.Need_Item_Count = (short)0;
				self.Need_Gold = (int)0;
				self.Need_ManaStone = (int)0;
				self.Need_Soul = (int)0;
				self.Need_Crystal = (int)0;
				self.Need_HeroClass = (short)0;
				self.Need_Hero_Count = (short)0;
				self.Need_Hero_MaxLevel = (short)0;
				self.AtlasName = string.Empty;
				self.SpriteName = string.Empty;
			}
			
			public override ReaL.ProtocolFactory factoryObject()
			{
				return Factory.Instance();
			}

			public void CopyFrom( Values arg )
			{
				QuestIndex = arg.QuestIndex;
				QuestBaseType = arg.QuestBaseType;
				OrderNum = arg.OrderNum;
				IsStoryQst = arg.IsStoryQst;
				LeaderBoardID = arg.LeaderBoardID;
				Need_PrevQuest_Index = arg.Need_PrevQuest_Index;
				Need_UserLevel = arg.Need_UserLevel;
				Need_BuildingIndex = arg.Need_BuildingIndex;
				Need_Item_Index = arg.Need_Item_Index;
				Need_Item_Count = arg.Need_Item_Count;
				Need_Gold = arg.Need_Gold;
				Need_ManaStone = arg.Need_ManaStone;
				Need_Soul = arg.Need_Soul;
				Need_Crystal = arg.Need_Crystal;
				Need_HeroClass = arg.Need_HeroClass;
				Need_Hero_Count = arg.Need_Hero_Count;
				Need_Hero_MaxLevel = arg.Need_Hero_MaxLevel;
				AtlasName = arg.AtlasName;
				SpriteName = arg.SpriteName;
			}

			public bool Compare( Values arg )
			{
				bool res = true;
				res &= ( QuestIndex == arg.QuestIndex );
				res &= ( QuestBaseType == arg.QuestBaseType );
				res &= ( OrderNum == arg.OrderNum );
				res &= ( IsStoryQst == arg.IsStoryQst );
				res &= ( LeaderBoardID == arg.LeaderBoardID );
				res &= ( Need_PrevQuest_Index == arg.Need_PrevQuest_Index );
				res &= ( Need_UserLevel == arg.Need_UserLevel );
				res &= ( Need_BuildingIndex == arg.Need_BuildingIndex );
				res &= ( Need_Item_Index == arg.Need_Item_Index );
				res &= ( Need_Item_Count == arg.Need_Item_Count );
				res &= ( Need_Gold == arg.Need_Gold );
				res &= ( Need_ManaStone == arg.Need_ManaStone );
				res &= ( Need_Soul == arg.Need_Soul );
				res &= ( Need_Crystal == arg.Need_Crystal );
				res &= ( Need_HeroClass == arg.Need_HeroClass );
				res &= ( Need_Hero_Count == arg.Need_Hero_Count );
				res &= ( Need_Hero_MaxLevel == arg.Need_Hero_MaxLevel );
				res &= ( AtlasName == arg.AtlasName );
				res &= ( SpriteName == arg.SpriteName );
				return res;
			}

			public override void WritePacket( ReaL.Packet packet )
			{
				ReaL.Protocol.Write( packet, (ReaL.Protocol)this );
				Write( packet, this );
			}

			public override void ReadPacket( ReaL.Packet packet )
			{
				Values arg = this;
				Read( packet, ref arg );
			}

		    /// <summary>
		    /// These 19 fields must be written in the same order Read uses. Adding a field means
		    /// inserting it at the same position in Write, Read, Init, CopyFrom, Compare and the
		    /// ExcelLoad columns.
		    /// </summary>
		    public static void Write( ReaL.Packet packet, Values arg )
		    {
				ReaL.Protocol.Write( packet, arg.QuestIndex );
				ReaL.Protocol.Write( packet, arg.QuestBaseType );
				ReaL.Protocol.Write( packet, arg.OrderNum );
				ReaL.Protocol.Write( packet, arg.IsStoryQst );
				ReaL.Protocol.Write( packet, arg.LeaderBoardID );
				ReaL.Protocol.Write( packet, arg.Need_PrevQuest_Index );
				ReaL.Protocol.Write( packet, arg.Need_UserLevel );
				ReaL.Protocol.Write( packet, arg.Need_BuildingIndex );
				ReaL.Protocol.Write( packet, arg.Need_Item_Index );
				ReaL.Protocol.Write( packet, arg.Need_Item_Count );
				ReaL.Protocol.Write( packet, arg.Need_Gold );
				ReaL.Protocol.Write( packet, arg.Need_ManaStone );
				ReaL.Protocol.Write( packet, arg.Need_Soul );
				ReaL.Protocol.Write( packet, arg.Need_Crystal );
				ReaL.Protocol.Write( packet, arg.Need_HeroClass );
				ReaL.Protocol.Write( packet, arg.Need_Hero_Count );
				ReaL.Protocol.Write( packet, arg.Need_Hero_MaxLevel );
				ReaL.Protocol.Write( packet, arg.AtlasName );
				ReaL.Protocol.Write( packet, arg.SpriteName );
		    }

		    public static void Read( ReaL.Packet packet, ref Values arg )
		    {
				ReaL.Protocol.Read( packet, ref arg.QuestIndex );
				ReaL.Protocol.Read( packet, ref arg.QuestBaseType );
				ReaL.Protocol.Read( packet, ref arg.OrderNum );
				ReaL.Protocol.Read( packet, ref arg.IsStoryQst );
				ReaL.Protocol.Read( packet, ref arg.LeaderBoardID );
				ReaL.Protocol.Read( packet, ref arg.Need_PrevQuest_Index );
				ReaL.Protocol.Read( packet, ref arg.Need_UserLevel );
				ReaL.Protocol.Read( packet, ref arg.Need_BuildingIndex );
				ReaL.Protocol.Read( packet, ref arg.Need_Item_Index );
				ReaL.Protocol.Read( packet, ref arg.Need_Item_Count );
				ReaL.Protocol.Read( packet, ref arg.Need_Gold );
				ReaL.Protocol.Read( packet, ref arg.Need_ManaStone );
				ReaL.Protocol.Read( packet, ref arg.Need_Soul );
				ReaL.Protocol.Read( packet, ref arg.Need_Crystal );
				ReaL.Protocol.Read( packet, ref arg.Need_HeroClass );
				ReaL.Protocol.Read( packet, ref arg.Need_Hero_Count );
				ReaL.Protocol.Read( packet, ref arg.Need_Hero_MaxLevel );
				ReaL.Protocol.Read( packet, ref arg.AtlasName );
				ReaL.Protocol.Read( packet, ref arg.SpriteName );
		    }

	        public class Factory : ReaL.ProtocolFactory
	        {
		        public static Factory selfInstance = null;

			    public static void Init()
			    {
			        if( selfInstance != null ) return;
			        // Registers in the "WD_Quest" group. selfInstance stays null, and
			        // factoryObject returns null, until this runs.
			        selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory( "WD_Quest", 0, new Factory() );
			    }

			    public static Factory Instance()
			    {
			        return selfInstance;
			    }

			    public override string repository_id()
		        {
		            return "TBL.WD_Quest.QuestBase";
		        }

			    public override ReaL.Protocol Create()
			    {
			        return new Values();
			    }
	        }
		};

		public static List<Values> list = new List<Values>();
		public static Dictionary<int, Values> map = new Dictionary<int, Values>();

		/// <summary>
		/// A repeated QuestIndex replaces the map entry, while list keeps both records.
		/// </summary>
		public static void Add(Values item)
		{
			list.Add( item );
			map[ item.QuestIndex ] = item;
		}

		/// <summary>
		/// Reads the "QuestBase" sheet from row index 4. Columns 0 and 2 through 19 map in order
		/// onto the 19 fields, and column 1 is not read. Errors are rethrown with row rowCursor + 1
		/// and a column letter from colCursor + 'A'.
		/// </summary>
		public static void ExcelLoad( string path, string language, string languageType )
		{
			// temp variables
			int rowCursor = (int)0;
			int colCursor = (int)0;

			ExcelImporter xls = new ExcelImporter( );
			try
			{
				xls.Open( path );
				string[,] ss = xls.GetSheet( "QuestBase", language );
				list.Clear();

				for( rowCursor = 4; rowCursor < ss.GetLength( 0 ); ++rowCursor )
				{
					Values item = new Values();
					// "EOF" in any case, or an empty key cell, ends the sheet.
					if(ss[rowCursor,0].ToUpper() == "EOF" || ss[rowCursor,0].Length==0)
					{
						break;
					}
					
					// Rows whose key starts with '#' are skipped.
					if(ss[rowCursor,0][0]=='#')
					{
						continue;
					}
						
				item.QuestIndex = System.Convert.ToInt32(ss[rowCursor,0]);
				colCursor++;
				item.QuestBaseType = System.Convert.ToString(ss[rowCursor,2]);
				colCursor++;
				// Convert.ToInt16 rejects values outside the short range. For example, "40000"
				// throws OverflowException, which the catch reports with the row.
				item.OrderNum = System.Convert.ToInt16(ss[rowCursor,3]);
				colCursor++;
				// Convert.ToByte accepts only 0 to 255. For example, "-1" or "256" throws
				// OverflowException.
				item.IsStoryQst = System.Convert.ToByte(ss[rowCursor,4]);
				colCursor++;
				item.LeaderBoardID = System.Convert.ToInt32(ss[rowCursor,5]);
				colCursor++;
				item.Need_PrevQuest_Index = System.Convert.ToInt32(ss[rowCursor,6]);
				colCursor++;
				item.Need_UserLevel = System.Convert.ToInt16(ss[rowCursor,7]);
				colCursor++;
				item.Need_BuildingIndex = System.Convert.ToInt32(ss[rowCursor,8]);
				colCursor++;
				item.Need_Item_Index = System.Convert.ToInt32(ss[rowCursor,9]);
				colCursor++;
				item.Need_Item_Count = System.Convert.ToInt16(ss[rowCursor,10]);
				colCursor++;
				item.Need_Gold = System.Convert.ToInt32(ss[rowCursor,11]);
				colCursor++;
				item.Need_ManaStone = System.Convert.ToInt32(ss[rowCursor,12]);
				colCursor++;
				item.Need_Soul = System.Convert.ToInt32(ss[rowCursor,13]);
				colCursor++;
				item.Need_Crystal = System.Convert.ToInt32(ss[rowCursor,14]);
				colCursor++;
				item.Need_HeroClass = System.Convert.ToInt16(ss[rowCursor,15]);
				colCursor++;
				item.Need_Hero_Count = System.Convert.ToInt16(ss[rowCursor,16]);
				colCursor++;
				item.Need_Hero_MaxLevel = System.Convert.ToInt16(ss[rowCursor,17]);
				colCursor++;
				item.AtlasName = System.Convert.ToString(ss[rowCursor,18]);
				colCursor++;
				item.SpriteName = System.Convert.ToString(ss[rowCursor,19]);
				colCursor++;

					// reject duplicate key
					foreach( Values i in list )
					{
						// Linear scan of the rows loaded so far. A repeat is thrown here and then
						// wrapped by the catch.
						if( i.QuestIndex == item.QuestIndex )
						{
							throw new Exception( "QuestBase.QuestIndex:"+i.QuestIndex.ToString()+") Duplicated!!" );
						}
					}
					Add( item );
				}
			}
			catch(Exception e)
			{
	            // The position comes first and the original exception text follows, so the
	            // underlying cause stays in the message.
	            throw new Exception(" convert failure : excel(WD_Quest).sheet(QuestBase) row:" + (rowCursor + 1).ToString() + " col:" + System.Convert.ToChar(colCursor + (int)'A') + "\n" + e.ToString());			
			}

			xls.Dispose();
		}

		public static void ReadString( Dictionary<string, string> map )
		{
            
		}

		/// <summary>
		/// Writes one packet per record in list order, with the same packet steps as the WD_Publish
		/// tables.
		/// </summary>
		public static void WriteFile( Stream stream )
		{
			ReaL.Packet packet = new ReaL.Packet();
			foreach( Values item in list )
			{
				packet.clear();

				item.WritePacket( packet );

				packet.setValidPacket( true );
				stream.Write( packet.getPacketBuffer(), 0, packet.getPacketSize());
			}
		}
	}
}
