/*
 * Drives the WD_GemCombination table through its life: spreadsheet import, text key-value reading,
 * writing a .bytes file and reading it back. Init, called first by ReadStream, registers the
 * GemCompose factory and empties its containers, so decoded packets can be built and land in fresh
 * containers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ReaL;

namespace TBL.WD_GemCombination{
public class Loader : ILoader{
	private static Dictionary<string,int> repository_map;
	public Loader(){
	}

	public void Init(){
		GemCompose.Values.Factory.Init();
		GemCompose.list.Clear();
		GemCompose.map.Clear();
	}
	public void ExcelLoad(string path, string language){

GemCompose.ExcelLoad( path, language);
	}

	/// <summary>
	/// Each line is split at its first '='; the key is stored in lower case and the value has every
	/// literal backslash-n turned into a newline, so "Name=a\nb" stores "name" with a two-line
	/// value; lines without '=' are skipped.
	/// </summary>
	public void ReadString(System.IO.Stream stream){
		StreamReader reader = new StreamReader(stream);
		Dictionary<string,string> map = new Dictionary<string,string>();
		string line = string.Empty;

		while((line = reader.ReadLine()) != null){
			String[] array = line.Split(new char[]{'='});
			if( array.Length>=2 ){
				if( !map.ContainsKey(array[0]) ){
					map[array[0].ToLower()] = line.Substring( line.IndexOf('=') + 1 ).Replace("\\n","\n");
				}
			}
		}
		GemCompose.ReadString(map);
	}

	/// <summary>
	/// A differing length marks the files unequal before any byte is read; the copy runs only when
	/// the target is missing or differs, so an unchanged output leaves the existing file untouched.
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

		GemCompose.WriteFile(stream);

		stream.Close();

		// Appending "/" makes GetDirectoryName return the path itself, so "out/data" becomes
		// "out/data/WD_GemCombination.bytes".
		CheckReplaceFile( tmp, Path.GetDirectoryName(path+"/")+"/WD_GemCombination.bytes" );

	}

	public string GetFileName(){
		return "WD_GemCombination";
	}
	/// <summary>
	/// Registers the factories before decoding, since createProtocol needs them, and clears the
	/// rows already loaded, so reading twice does not double the list.
	/// </summary>
	public void ReadStream(Stream stream){
		Init();

		byte[] buffer = new byte[1024];
		Packet packet = new Packet();
		PacketBuffer pbuf = new PacketBuffer();
		pbuf.Init();
		int readSize = 1;
		// readSize starts at 1 only to enter the loop. Chunks of up to 1024 bytes go into the
		// PacketBuffer, so a packet split across two reads is completed on the next one. Ids other
		// than GemCompose are ignored, and a null protocol stops draining the current chunk.
		while( readSize > 0 ){
			try{
				readSize = stream.Read( buffer,0,buffer.GetLength(0));
				pbuf.addBuffer( buffer, readSize );
				while( pbuf.readPacket( ref packet ) ){
					Protocol protocol = ProtocolBroker.createProtocol( packet );
					if( protocol == null )break;
					
					switch( protocol.repository_id() ){
					case "TBL.WD_GemCombination.GemCompose":
					GemCompose.Add( (GemCompose.Values) protocol );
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
