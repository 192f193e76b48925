/*
 * Handles the six WD_BattlePoint tables as one unit. Init empties each table's list and map and
 * registers its factory. ExcelLoad parses the sheets in a fixed order, and WriteFile packs all
 * records into a single WD_BattlePoint.bytes file. ReadStream rebuilds the tables from such a
 * stream by routing each decoded packet on its repository_id.
 */
using System;
using System.Collections.Generic;
using System.IO;

using ReaL;

namespace TBL.WD_BattlePoint
{
	public class Loader : ReaL.ILoader {

		public void Init() {
			InitContainers();
			BP_BattleType.Values.Factory.Init();
			BP_Grade.Values.Factory.Init();
			BP_Tier1st.Values.Factory.Init();
			BP_Tier2rd.Values.Factory.Init();
			BP_CityHall1st.Values.Factory.Init();
			BP_CityHall2rd.Values.Factory.Init();
		}

		public void InitContainers()
		{
			// Empties list and map of each table so a later load starts from nothing.
			BP_BattleType.list.Clear();			BP_BattleType.map.Clear();			BP_Grade.list.Clear();			BP_Grade.map.Clear();			BP_Tier1st.list.Clear();			BP_Tier1st.map.Clear();			BP_Tier2rd.list.Clear();			BP_Tier2rd.map.Clear();			BP_CityHall1st.list.Clear();			BP_CityHall1st.map.Clear();			BP_CityHall2rd.list.Clear();			BP_CityHall2rd.map.Clear();		}

		public void ExcelLoad(string path, string language) {
			BP_BattleType.ExcelLoad(path, language);
			BP_Grade.ExcelLoad(path, language);
			BP_Tier1st.ExcelLoad(path, language);
			BP_Tier2rd.ExcelLoad(path, language);
			BP_CityHall1st.ExcelLoad(path, language);
			BP_CityHall2rd.ExcelLoad(path, language);
		}
		
		/// <summary>
		/// Parses key=value lines into a map and hands it to each table in turn. Lines without '='
		/// are skipped; for "a=b=c" the key is "a" and the value is "b=c", since only the first '='
		/// splits. Keys are lowercased, and a literal backslash-n in a value becomes a newline.
		/// </summary>
		public void ReadString(Stream stream) {
			StreamReader reader = new StreamReader(stream);
			
			Dictionary<string,string> map = new Dictionary<string,string>();
			string str = string.Empty;
			while ((str = reader.ReadLine())!= null) {
            	string[] token = str.Split( new char[]{'='});
				if(token.Length >=2 && !map.ContainsKey(token[0])) {
					map[token[0].ToLower()] = str.Substring(str.IndexOf('=') + 1).Replace("\\n", "\n");
				}
			}
			BP_BattleType.ReadString(map);			BP_Grade.ReadString(map);			BP_Tier1st.ReadString(map);			BP_Tier2rd.ReadString(map);			BP_CityHall1st.ReadString(map);			BP_CityHall2rd.ReadString(map);
		}
		
		/// <summary>
		/// Replaces fileName with the temp file only when fileName is missing or its bytes differ,
		/// so an unchanged output leaves the existing file as it was.
		/// </summary>
		public void CheckReplaceFile(string tempFileName, string fileName) {
			if(File.Exists(fileName)) {
				bool isEqual = true;
				BinaryReader reader1 = new BinaryReader(File.OpenRead(fileName));
				BinaryReader reader2 = new BinaryReader(File.OpenRead(tempFileName));
				// Different lengths settle the result at once, and the byte loop is skipped.
				if(reader1.BaseStream.Length != reader2.BaseStream.Length) isEqual = false;
				while(isEqual && reader1.BaseStream.Length > reader1.BaseStream.Position) {
					if(reader1.ReadByte() != reader2.ReadByte()) {
						isEqual = false;
						break;
					}
				}
				reader1.BaseStream.Close();
				reader2.BaseStream.Close();
				if(!isEqual)File.Copy(tempFileName, fileName, true);
			}
			else {
				File.Copy(tempFileName, fileName, true);
			}

		}
		
		public void WriteFile(string path) {

			// All tables go into a temp file first; the target is touched only after the
			// comparison in CheckReplaceFile.
			string tempFileName = System.IO.Path.GetTempFileName();
			FileStream fstream = new FileStream(tempFileName, FileMode.Create);
			BP_BattleType.WriteFile(fstream);			BP_Grade.WriteFile(fstream);			BP_Tier1st.WriteFile(fstream);			BP_Tier2rd.WriteFile(fstream);			BP_CityHall1st.WriteFile(fstream);			BP_CityHall2rd.WriteFile(fstream);
			fstream.Close();

			// Appending "/" makes GetDirectoryName return path itself rather than its parent, so
			// the file lands inside path.
			CheckReplaceFile(tempFileName, Path.GetDirectoryName(path+"/")+"/WD_BattlePoint.bytes");
		}

		public string GetFileName() {
			return "WD_BattlePoint";
		}
		
		public void ReadStream(Stream stream) {
			// Init runs first, so the tables start empty and the factories are registered before
			// any packet is decoded.
			Init();
			
			byte[] buffer = new byte[1024];
			ReaL.Packet packet = new ReaL.Packet();
			ReaL.PacketBuffer pacbuffer = new ReaL.PacketBuffer();
			pacbuffer.Init();
			int bytesReceived = 1;
			// Starts at 1 so the loop is entered; it ends after a Read returns 0 at end of stream.
			while(bytesReceived > 0) {
				try {
					bytesReceived = stream.Read(buffer , 0 , buffer.GetLength(0));
					// Each chunk is appended to pacbuffer, and readPacket is called until it
					// returns false, so every packet it can return from the data so far is handled
					// before the next read.
					pacbuffer.addBuffer(buffer, bytesReceived);					while(pacbuffer.readPacket(ref packet)) {
						ReaL.Protocol vProtocol = ReaL.ProtocolBroker.createProtocol(packet);
						// A null protocol ends packet handling for this chunk only; the outer loop
						// keeps reading.
						if( vProtocol == null ) break;
						// Ids that match none of the six tables fall through the switch, and their
						// records are dropped.
						switch (vProtocol.repository_id()) { case "TBL.WD_BattlePoint.BP_BattleType":			 
								BP_BattleType.Add( (BP_BattleType.Values)vProtocol);
								break; 
							case "TBL.WD_BattlePoint.BP_Grade":			 
								BP_Grade.Add( (BP_Grade.Values)vProtocol);
								break; 
							case "TBL.WD_BattlePoint.BP_Tier1st":			 
								BP_Tier1st.Add( (BP_Tier1st.Values)vProtocol);
								break; 
							case "TBL.WD_BattlePoint.BP_Tier2rd":			 
								BP_Tier2rd.Add( (BP_Tier2rd.Values)vProtocol);
								break; 
							case "TBL.WD_BattlePoint.BP_CityHall1st":			 
								BP_CityHall1st.Add( (BP_CityHall1st.Values)vProtocol);
								break; 
							case "TBL.WD_BattlePoint.BP_CityHall2rd":			 
								BP_CityHall2rd.Add( (BP_CityHall2rd.Values)vProtocol);
								break; }
					}
				}
				catch (System.Exception ex) {
					// Logged to the console, then rethrown, which ends the read.
					System.Console.WriteLine(ex.ToString());
					throw ex;
				}
			}
			stream.Close();						}
        }
}
