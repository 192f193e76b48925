/*
 * Drives the two WD_BattleCalc tables together. Init registers their factories and empties their
 * lists and maps; ExcelLoad and ReadString pass work to each table; WriteFile packs both into one
 * ".bytes" file; ReadStream rebuilds them from such a stream. Each method handles BattleResultCalc
 * before DestroyCalc, so the written file holds every record of the first table before those of
 * the second.
 */
namespace TBL.WD_BattleCalc
{
	public class Loader : ReaL.ILoader
	{
		public void Init()
		{
			TBL.WD_BattleCalc.BattleResultCalc.Values.Factory.Init();
			TBL.WD_BattleCalc.DestroyCalc.Values.Factory.Init();
			TBL.WD_BattleCalc.BattleResultCalc.list.Clear();
			TBL.WD_BattleCalc.BattleResultCalc.map.Clear();
			TBL.WD_BattleCalc.DestroyCalc.list.Clear();
			TBL.WD_BattleCalc.DestroyCalc.map.Clear();
		}
		public void ExcelLoad(string path, string language)
		{
			TBL.WD_BattleCalc.BattleResultCalc.ExcelLoad(path,language);
			TBL.WD_BattleCalc.DestroyCalc.ExcelLoad(path,language);
		}
		public void ReadString(System.IO.Stream stream)
		{
			System.IO.StreamReader reader = new System.IO.StreamReader(stream);
			System.Collections.Generic.Dictionary<string, string> map = new System.Collections.Generic.Dictionary<string, string>();
			string str = string.Empty;
			while((str = reader.ReadLine())!=null)
			{
				string [] local = str.Split(new char[]{'='});
				// The value is everything after the first '=', so "name=a=b" keeps "a=b". The
				// stored key is lowercased, and the two-character text \n becomes a newline.
				if(local.Length>=2 && !map.ContainsKey(local[0]))
					map[local[0].ToLower()]=str.Substring(str.IndexOf('=')+1).Replace("\\n","\n");
			}
			TBL.WD_BattleCalc.BattleResultCalc.ReadString(map);
			TBL.WD_BattleCalc.DestroyCalc.ReadString(map);
		}
		public void CheckReplaceFile( string tempFileName, string fileName)
		{
			if(System.IO.File.Exists(fileName)){
				bool equals = true;
				System.IO.BinaryReader reader1 = new System.IO.BinaryReader(System.IO.File.OpenRead(fileName));
				System.IO.BinaryReader reader2 = new System.IO.BinaryReader(System.IO.File.OpenRead(tempFileName));
				if(reader1.BaseStream.Length != reader2.BaseStream.Length){
					equals = false;
				}
				// Compares byte by byte only when the lengths match. The target is overwritten
				// only if a byte differs or the file is missing, so an unchanged table leaves the
				// target untouched.
				while(equals && reader1.BaseStream.Length>reader1.BaseStream.Position){
					if(reader1.ReadByte() != reader2.ReadByte()){
						equals = false;
						break;
					}
				}
				reader1.BaseStream.Close();
				reader2.BaseStream.Close();
				if(!equals)
					System.IO.File.Copy( tempFileName, fileName, true);
			}
			else{
				System.IO.File.Copy( tempFileName, fileName, true);
			}

		}
		public void WriteFile(string path)
		{
			string filename = System.IO.Path.GetTempFileName();
			System.IO.FileStream stream = new System.IO.FileStream(filename,System.IO.FileMode.Create);
			TBL.WD_BattleCalc.BattleResultCalc.WriteFile(stream);
			TBL.WD_BattleCalc.DestroyCalc.WriteFile(stream);
			stream.Close();
			
	       // Appending "/" before GetDirectoryName yields the folder itself; for example, "out"
	       // gives "out/WD_BattleCalc.bytes".
	       CheckReplaceFile(filename,System.IO.Path.GetDirectoryName(path + "/")+"/"+GetFileName()+".bytes");
		}
		public string GetFileName()
		{
			return "WD_BattleCalc";
		}
		public void ReadStream( System.IO.Stream stream)
		{
			// Init runs first so both tables start empty and their factories are registered before
			// packets are decoded.
			Init();
			byte[] buffer = new byte[1024];
			ReaL.Packet packed = new ReaL.Packet();
			ReaL.PacketBuffer packedBuffer = new ReaL.PacketBuffer();
			packedBuffer.Init();
			int len = 1;
			while(len>0){
				try{
					len = stream.Read(buffer,0,buffer.GetLength(0));
					packedBuffer.addBuffer(buffer,len);
					// Takes every complete packet buffered so far. A record whose repository_id
					// matches neither case is skipped, and a null protocol stops this batch.
					while(packedBuffer.readPacket( ref packed )){
						ReaL.Protocol protocol = ReaL.ProtocolBroker.createProtocol(packed);
						if(protocol == null)
							break;
						switch(protocol.repository_id()){
							case "TBL.WD_BattleCalc.BattleResultCalc":TBL.WD_BattleCalc.BattleResultCalc.Add((TBL.WD_BattleCalc.BattleResultCalc.Values)protocol);break;
							case "TBL.WD_BattleCalc.DestroyCalc":TBL.WD_BattleCalc.DestroyCalc.Add((TBL.WD_BattleCalc.DestroyCalc.Values)protocol);break;
						}
					}
				}
				catch(System.Exception ex){
					System.Console.WriteLine(ex.ToString());
					throw (ex);
				}
			}
			stream.Close();
		}
	}
}
