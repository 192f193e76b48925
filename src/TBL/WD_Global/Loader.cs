/*
 * Drives the three WD_Global tables, GlobalBase, GlobalCommunity and GlobalString, as one unit:
 * spreadsheet import, key-value text reading, writing one WD_Global.bytes file and reading it
 * back. WriteFile puts all three tables' packets into a single file, and ReadStream sorts them
 * back by repository id, after Init has emptied the containers and registered the three factories.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ReaL;

namespace TBL.WD_Global{
public class Loader : ILoader{
	private static Dictionary<string,int> repository_map;
	public Loader(){
	}

	/// <summary>
	/// The containers are emptied before the factories are registered; both must be done before
	/// ReadStream decodes any packet.
	/// </summary>
	public void Init(){
	InitContainers();
		GlobalBase.Values.Factory.Init();
		GlobalCommunity.Values.Factory.Init();
		GlobalString.Values.Factory.Init();
	}
	public void InitContainers(){
		GlobalBase.list.Clear();
		GlobalBase.map.Clear();
		GlobalCommunity.list.Clear();
		GlobalCommunity.map.Clear();
		GlobalString.list.Clear();
		GlobalString.map.Clear();
	}
	/// <summary>
	/// The three sheets load in this order, each clearing its own list first; the two-argument
	/// overload below has an empty body.
	/// </summary>
	public void ExcelLoad(string path, string language, string languageType){
	GlobalBase.ExcelLoad( path, language, languageType);
	GlobalCommunity.ExcelLoad( path, language, languageType);
	GlobalString.ExcelLoad( path, language, languageType);
	}
	public void ExcelLoad(string path, string language){
	}

	public void ReadString(System.IO.Stream stream){
		StreamReader reader = new StreamReader(stream);
		Dictionary<string,string> map = new Dictionary<string,string>();
		string line = string.Empty;

		while((line = reader.ReadLine()) != null){
			String[] array = line.Split(new char[]{'='});
			if( array.Length>=2 ){
				if( !map.ContainsKey(array[0]) ){
					// The text after the first '=' is kept, so "k=a=b" maps "k" to "a=b", and a
					// literal backslash-n becomes a newline.
					map[array[0].ToLower()] = line.Substring( line.IndexOf('=') + 1 ).Replace("\\n","\n");
				}
			}
		}
		GlobalBase.ReadString(map);
		GlobalCommunity.ReadString(map);
		GlobalString.ReadString(map);
	}

	/// <summary>
	/// The files count as different either on a length mismatch or on the first unequal byte; the
	/// copy runs only when they differ or the target is missing.
	/// </summary>
	public void CheckReplaceFile( string tempFileName, string fileName ){

		if( File.Exists( fileName ) ){

			bool same = true;
			BinaryReader reader = new BinaryReader( File.OpenRead( fileName ) );
			BinaryReader readerTmp = new BinaryReader( File.OpenRead( tempFileName ) );
			if( reader.BaseStream.Length != readerTmp.BaseStream.Length )same = false;
			
			while( same && reader.BaseStream.Length > reader.BaseStream.Position ){
				if(reader.ReadByte() != readerTmp.ReadByte()){
					same = false;
					break;
				}
			}

			reader.BaseStream.Close();
			readerTmp.BaseStream.Close();
			if( !same ){
				File.Copy( tempFileName, fileName,true);
			}
		} else {
			File.Copy( tempFileName, fileName,true);
		}
	}

	public void WriteFile( String path ){

		string tmp = Path.GetTempFileName();
		FileStream stream = new FileStream( tmp, FileMode.Create );

		GlobalBase.WriteFile(stream);
		GlobalCommunity.WriteFile(stream);
		GlobalString.WriteFile(stream);

		stream.Close();

		// Appending "/" makes GetDirectoryName return the path itself, so "out" yields
		// "out/WD_Global.bytes".
		CheckReplaceFile( tmp, Path.GetDirectoryName(path+"/")+"/WD_Global.bytes" );

	}

	public string GetFileName(){
		return "WD_Global";
	}
	public void ReadStream(Stream stream){
		Init();

		byte[] buffer = new byte[1024];
		Packet packet = new Packet();
		PacketBuffer pbuf = new PacketBuffer();
		pbuf.Init();
		int readSize = 1;
		// Reads of up to 1024 bytes feed the PacketBuffer, so a packet cut at a chunk boundary is
		// finished by the next read. Each complete packet is sent by repository id to one of the
		// three tables, unknown ids are ignored, and any exception is printed before being
		// rethrown.
		while( readSize > 0 ){
			try{
				readSize = stream.Read( buffer,0,buffer.GetLength(0));
				pbuf.addBuffer( buffer, readSize );
				while( pbuf.readPacket( ref packet ) ){
					Protocol protocol = ProtocolBroker.createProtocol( packet );
					if( protocol == null )break;
					
					switch( protocol.repository_id() ){
					case "TBL.WD_Global.GlobalBase":
					GlobalBase.Add( (GlobalBase.Values) protocol );
					break;
	 				case "TBL.WD_Global.GlobalCommunity":
					GlobalCommunity.Add( (GlobalCommunity.Values) protocol );
					break;
	 				case "TBL.WD_Global.GlobalString":
					GlobalString.Add( (GlobalString.Values) protocol );
					break;
	 				}
				}
			}catch(System.Exception ex){
				Console.WriteLine(ex.ToString());
				throw ex;
			}
		}

		stream.Close();
	}


}
};
