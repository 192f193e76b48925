/*
 * Builds and reads the WD_Tutorial tables for three record types, each kept in static list and map
 * containers on its own class. Records arrive either from spreadsheet sheets through ExcelLoad or
 * from a packet stream through ReadStream, which must first run Init so the broker can rebuild
 * each packet. WriteFile puts all three lists into one temp file in the order Tutorial,
 * ToturialEvent, TutorialFree, then hands it to CheckReplaceFile.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using ReaL.ExcelUtility;
using ReaL;

namespace TBL.WD_Tutorial
{
	public class Loader : ILoader
	{
		static Dictionary< string, int > indexNames;
		public Loader(){}
		public void Init()
		{
			InitContainers();
			Tutorial.Values.Factory.Init();
			ToturialEvent.Values.Factory.Init();
			TutorialFree.Values.Factory.Init();
		}
		/// <summary>
		/// Clears only the record containers; the factories stay registered, because each
		/// Factory.Init returns early once its instance is set.
		/// </summary>
		public void InitContainers()
		{
			Tutorial.list.Clear();
			Tutorial.map.Clear();
			ToturialEvent.list.Clear();
			ToturialEvent.map.Clear();
			TutorialFree.list.Clear();
			TutorialFree.map.Clear();
		}
		public void ExcelLoad( string path, string language, string languageType )
		{
			Tutorial.ExcelLoad( path, language, languageType );
			ToturialEvent.ExcelLoad( path, language, languageType );
			TutorialFree.ExcelLoad( path, language, languageType );
		}
		public void ExcelLoad( string path, string language)
		{
		}
		public void ReadString( System.IO.Stream stream )
		{
			StreamReader reader = new StreamReader(stream);
			Dictionary< string, string > map = new Dictionary< string, string >();
			string line = string.Empty;
			
			// Each line is read as key=value. The key is lowercased and the first occurrence wins.
			// The value is everything after the first '=', so "Title=a=b" gives key "title" and
			// value "a=b". A literal backslash-n pair in the value becomes a real newline.
			while( ( line = reader.ReadLine() ) != null ) {
				string[] splited_text = line.Split('=');
				if( splited_text.Length >= 2 ) {
					if( !map.ContainsKey( splited_text[0].ToLower() ) )
					{
						map[ splited_text[0].ToLower() ] = line.Substring(line.IndexOf('=')+1).Replace("\\n", "\n");
					}
				}
			}
			Tutorial.ReadString( map );
			ToturialEvent.ReadString( map );
			TutorialFree.ReadString( map );
		}
		/// <summary>
		/// Compares byte by byte only when the lengths match. The temp file is copied over the
		/// target only when the target is missing or differs, so an unchanged output is left as it
		/// was.
		/// </summary>
		public void CheckReplaceFile( string tempFileName, string fileName )
		{
			if( File.Exists( fileName ) )
			{
				bool isEqual = true;
				BinaryReader srcStream = new BinaryReader( File.OpenRead( fileName ) );
				BinaryReader tgtStream = new BinaryReader( File.OpenRead( tempFileName ) );
				if( srcStream.BaseStream.Length == tgtStream.BaseStream.Length ) {
					while( isEqual && srcStream.BaseStream.Length > srcStream.BaseStream.Position ) {
						if( srcStream.ReadByte() != tgtStream.ReadByte() ) {
							isEqual = false;
							break;
						}
					}
				}
				else {
					isEqual = false;
				}
				srcStream.BaseStream.Close();
				tgtStream.BaseStream.Close();
				if( !isEqual )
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
			string tempFileName = Path.GetTempFileName();
			FileStream fileStream = new FileStream( tempFileName, FileMode.Create );
			Tutorial.WriteFile( fileStream );
			ToturialEvent.WriteFile( fileStream );
			TutorialFree.WriteFile( fileStream );
			fileStream.Close();
			// For path "out", "out/" has directory name "out", which gives
			// "out/WD_Tutorial.bytes".
			CheckReplaceFile( tempFileName, Path.GetDirectoryName(path+"/")+"/WD_Tutorial.bytes" );
		}
		public string GetFileName()
		{
			return "WD_Tutorial";
		}

		public void ReadStream( Stream stream )
		{
			// Init has to come first: it empties the containers and registers the three factories
			// that createProtocol depends on to recognise these ids.
			Init();
			byte[] buffer = new byte[1024];
			Packet packet = new Packet();
			PacketBuffer buf = new PacketBuffer();
			buf.Init();
			int readByte = 1;
			// readByte starts at 1 only so the loop is entered; the loop ends once Read returns 0
			// at end of stream.
			while( readByte > 0 ) {
				try{
					readByte = stream.Read( buffer, 0, buffer.GetLength(0) );
					// Bytes of an incomplete packet stay in buf across reads until the rest
					// arrives; the inner loop drains every complete packet now held.
					buf.addBuffer(buffer, readByte);
					while( buf.readPacket( ref packet ) ) {
						Protocol proto = ProtocolBroker.createProtocol(packet);
						if( proto != null ) {
							// The repository id decides which table receives the record; ids
							// outside these three are dropped.
							switch( proto.repository_id() ) {
							case "TBL.WD_Tutorial.Tutorial":
								{
									Tutorial.Add((Tutorial.Values)(proto));
									break;
								}
							case "TBL.WD_Tutorial.ToturialEvent":
								{
									ToturialEvent.Add((ToturialEvent.Values)(proto));
									break;
								}
							case "TBL.WD_Tutorial.TutorialFree":
								{
									TutorialFree.Add((TutorialFree.Values)(proto));
									break;
								}
							}
						}
						else {
							// A packet the broker cannot turn into a Protocol ends draining for
							// this chunk, and reading goes on with the next chunk.
							break;
						}
					}
				}catch( Exception e) {
					Console.WriteLine( e.ToString() );
					throw e;
				}
			}
			stream.Close();
		}
	}
}
