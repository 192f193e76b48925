/*
 * Loads, saves and refreshes the level table kept in UserLevel's static list and map. Init clears
 * that table and registers the UserLevel factory. ReadStream calls Init and then rebuilds rows
 * from packets in a binary stream. WriteFile serialises the table to a temporary file and copies
 * it over "WD_UserLevel.bytes" in the target directory only when the bytes differ. ReadString
 * parses key=value text lines and passes the dictionary to UserLevel.ReadString.
 */
namespace TBL.WD_UserLevel
{
	using System;
	using System.IO;
	using System.Collections.Generic;

	public class Loader : ReaL.ILoader
	{
		public Loader()
		{}

		public void Init()
		{
			InitContainers();

			WD_UserLevel.UserLevel.Values.Factory.Init();
		}

		public void InitContainers()
		{
			WD_UserLevel.UserLevel.list.Clear();
			WD_UserLevel.UserLevel.map.Clear();

		}

	  	public void ExcelLoad(string path, string language, string languageType)
		{
			WD_UserLevel.UserLevel.ExcelLoad(path, language, languageType);
		}

		public void ExcelLoad(string path, string language)
		{
		}

		public void ReadString(Stream stream)
		{
			StreamReader s = new StreamReader(stream);

			Dictionary<string, string> strs = new Dictionary<string, string>();

			string text = string.Empty;

			while ((text = s.ReadLine()) != null)
			{
				string[] words = text.Split('=');

				if (words.Length >= 2)
				{
					if (strs.ContainsKey(words[0]) == false)
					{
						// Keys are stored in lower case, and the value is everything after the
						// first '=', with each literal backslash-n turned into a newline. For
						// example, "Title=A=B\nC" gives key "title" and value "A=B", a newline,
						// then "C". Lines with no '=' are skipped.
						strs[words[0].ToLower()] = text.Substring (text.IndexOf ('=') + 1).Replace ("\\n", "\n");
					}
				}
			}
		WD_UserLevel.UserLevel.ReadString(strs);
		}

		/// <summary>
		/// Copies the temporary file over fileName only when fileName is missing or its bytes
		/// differ, so an unchanged output file is left untouched.
		/// </summary>
		public void CheckReplaceFile(string tempFileName, string fileName)
		{
			if (File.Exists (fileName) == true)
			{
				bool isSame = true;

				BinaryReader bReader = new BinaryReader(File.OpenRead(fileName));
				BinaryReader bTempReader = new BinaryReader(File.OpenRead(tempFileName));

				if (bReader.BaseStream.Length != bTempReader.BaseStream.Length) {
					isSame = false;
				}

				// This loop runs only when both lengths match, so stepping through fileName never
				// reads past the end of the temporary file.
				while (isSame && bReader.BaseStream.Length > bReader.BaseStream.Position) {
					if (bReader.ReadByte () != bTempReader.ReadByte ()) {
						isSame = false;
						break;
					}
				}

				bReader.BaseStream.Close ();
				bTempReader.BaseStream.Close ();

				if (isSame == false) {
					File.Copy (tempFileName, fileName, true);
				}
			}
			else
			{
				File.Copy (tempFileName, fileName, true);
			}
		}

		public void WriteFile( string path )
		{
			string tempFileName = Path.GetTempFileName();

			FileStream f = new FileStream(tempFileName, FileMode.Create);
			WD_UserLevel.UserLevel.WriteFile(f);
			f.Close();

			// Appending "/" before GetDirectoryName makes it return the path itself, so
			// "Assets/Res" becomes "Assets/Res/WD_UserLevel.bytes".
			CheckReplaceFile (tempFileName, Path.GetDirectoryName(path + "/") + "/" + GetFileName() + ".bytes");
		}

		public string GetFileName()
		{
			return "WD_UserLevel";
		}

		public void ReadStream( Stream stream )
		{
			Init();

			byte[] buffer = new byte[1024];
						
			ReaL.Packet	packet = new ReaL.Packet();
			ReaL.PacketBuffer packetBuffer = new ReaL.PacketBuffer();
			packetBuffer.Init();

			// nRead starts at 1 only so the loop runs once. It ends after a Read returns 0, and
			// that last empty chunk is still passed to addBuffer.
			int nRead = 1;
			while (nRead > 0)
			{
				try
				{
					nRead = stream.Read(buffer, 0, buffer.GetLength(0));

					packetBuffer.addBuffer(buffer, nRead);
		        
					while(packetBuffer.readPacket(ref packet))
					{  
						// A packet the broker cannot turn into a protocol stops the inner loop for
						// this chunk. Other ids that reach the switch are ignored, and only
						// UserLevel rows are added.
						ReaL.Protocol v = ReaL.ProtocolBroker.createProtocol(packet);

						if (v == null)
						{
							break;
				    	}

						switch ( v.repository_id() )
						{
							case "TBL.WD_UserLevel.UserLevel":
								WD_UserLevel.UserLevel.Add((WD_UserLevel.UserLevel.Values)v);
								break;

						}
					}
				}
				catch (Exception ex)
				{
					Console.WriteLine (ex.ToString ());
					throw (ex);
				}
			}
			
			stream.Close();
		}
	}
}
