/*
 * Builds the three guild-ranking tables either from spreadsheets or from a packed packet stream,
 * and writes them out again as one WD_GuildRanking.bytes file. Init has to run before any read: it
 * empties the static containers and registers each table's factory with the broker that ReadStream
 * uses to turn packets back into rows.
 */
using ReaL;
namespace TBL.WD_GuildRanking
{
	public class Loader : ILoader
	{
		public void Init()
		{
			InitContainers();
			GuildRankingInfo.Values.Factory.Init();
			GuildRankingRank.Values.Factory.Init();
			GuildRankingReward.Values.Factory.Init();
		}
		/// <summary>
		/// Clears both list and map of each table, so a reload starts from empty containers.
		/// </summary>
		public void InitContainers()
		{
			GuildRankingInfo.list.Clear();
			GuildRankingInfo.map.Clear();
			GuildRankingRank.list.Clear();
			GuildRankingRank.map.Clear();
			GuildRankingReward.list.Clear();
			GuildRankingReward.map.Clear();
		}
		public void ExcelLoad(string path, string language, string languageType)
		{
			GuildRankingInfo.ExcelLoad(path,language,languageType);
			GuildRankingRank.ExcelLoad(path,language,languageType);
			GuildRankingReward.ExcelLoad(path,language,languageType);
		}
		/// <summary>
		/// This overload does nothing; only the three-argument overload loads the sheets.
		/// </summary>
		public void ExcelLoad(string path, string language) { }
		public void ReadString(System.IO.Stream stream)
		{
			System.IO.StreamReader sr = new System.IO.StreamReader(stream);
			System.Collections.Generic.Dictionary<string, string> map = new System.Collections.Generic.Dictionary<string, string>();
			string str = string.Empty;
			while ((str = sr.ReadLine()) != null)
			{
				string[] keyValue =  str.Split(new char[] {'='});
				// Lines with no '=' are skipped. The value is everything after the first '=', so
				// "a=b=c" stores "b=c" under key "a". A literal backslash followed by n becomes a
				// newline, and keys are stored lowercased.
				if ( keyValue.Length >= 2 && !map.ContainsKey( keyValue[0] ) )
					map[ keyValue[0].ToLower() ] = str.Substring( str.IndexOf('=')+1 ).Replace("\\n","\n");
			}
			GuildRankingInfo.ReadString(map);
			GuildRankingRank.ReadString(map);
			GuildRankingReward.ReadString(map);
		}
		/// <summary>
		/// Replaces fileName only when it is missing or its bytes differ from the temp file, so an
		/// unchanged output file is left as it is. When the lengths differ, the byte loop is
		/// skipped.
		/// </summary>
		public void CheckReplaceFile(string tempFileName, string fileName)
		{
			if (System.IO.File.Exists(fileName))
			{
				bool isSame = true;

				System.IO.BinaryReader br1 = new System.IO.BinaryReader(System.IO.File.OpenRead(fileName));
				System.IO.BinaryReader br2 = new System.IO.BinaryReader(System.IO.File.OpenRead(tempFileName));

				if (br1.BaseStream.Length != br2.BaseStream.Length)
				{
					isSame = false;
				}

				while (isSame && br1.BaseStream.Length > br1.BaseStream.Position)
				{
					if (br1.ReadByte() != br2.ReadByte())
					{
						isSame = false;
						break;
					}
				}

				br1.BaseStream.Close();
				br2.BaseStream.Close();

				if (!isSame)
				{
					System.IO.File.Copy(tempFileName, fileName, true);
				}
			}
			else
			{
				System.IO.File.Copy(tempFileName, fileName, true);
			}
		}
		public void WriteFile(string path)
		{
			string tempFileName = System.IO.Path.GetTempFileName();
			System.IO.FileStream fs = new System.IO.FileStream( tempFileName, System.IO.FileMode.Create);
			GuildRankingInfo.WriteFile(fs);
			GuildRankingRank.WriteFile(fs);
			GuildRankingReward.WriteFile(fs);
			fs.Close();
			// GetDirectoryName(path+"/") gives path without a trailing separator, so a path of
			// "out" yields "out/WD_GuildRanking.bytes".
			CheckReplaceFile( tempFileName, System.IO.Path.GetDirectoryName(path+"/")+"/WD_GuildRanking.bytes");
		}
		public string GetFileName() { return "WD_GuildRanking";}
		public void ReadStream(System.IO.Stream stream)
		{
			// Init runs first so the factories are registered and the containers emptied; reading
			// the same stream twice does not duplicate rows.
			Init();
			const int MAX_BUFFER_SIZE = 1024;
			System.Byte[] buffer = new System.Byte[MAX_BUFFER_SIZE];
			Packet packet = new Packet();
			PacketBuffer packbuff = new PacketBuffer();
			packbuff.Init();
			int length = 1;
			while (length > 0)
			{
				try
				{
					// Reads up to 1024 bytes at a time. When Read returns 0, the outer loop ends
					// after this pass.
					length = stream.Read(buffer, 0, buffer.GetLength(0));
					packbuff.addBuffer(buffer, length);
					while (packbuff.readPacket(ref  packet))
					{
						Protocol protocol = ProtocolBroker.createProtocol(packet);
						// A packet the broker cannot turn into a row stops draining the current
						// buffer; reading resumes with the next chunk.
						if (protocol == null) break;
						// Packets whose repository id is not one of these three are dropped.
						switch (protocol.repository_id())
						{
							case "TBL.WD_GuildRanking.GuildRankingInfo" :
								GuildRankingInfo.Add(protocol as GuildRankingInfo.Values);
								break;
							case "TBL.WD_GuildRanking.GuildRankingRank" :
								GuildRankingRank.Add(protocol as GuildRankingRank.Values);
								break;
							case "TBL.WD_GuildRanking.GuildRankingReward" :
								GuildRankingReward.Add(protocol as GuildRankingReward.Values);
								break;
						}
					}
				}
				catch (System.Exception ex)
				{
					// Logs the error to the console and rethrows it, so a bad stream stops the
					// load.
					System.Console.WriteLine(ex.ToString());
					throw ex;
				}
			}
			stream.Close();
		}
	}
}
