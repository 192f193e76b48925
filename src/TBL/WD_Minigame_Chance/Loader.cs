/*
 * Loads, saves and reloads the MiniGame_Chance table through the ReaL.ILoader interface. Init
 * clears its list and map and registers its factory, and ReadStream calls Init before it decodes
 * anything. WriteFile serializes to a temporary file, then CheckReplaceFile copies that file over
 * the target only when the target is missing or differs byte for byte. ReadStream feeds stream
 * chunks to a PacketBuffer, turns each complete packet into a protocol object through the broker,
 * and adds rows whose repository id matches.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace TBL.WD_Minigame_Chance
{
    public class Loader : ReaL.ILoader
    {
        static Dictionary<string, int> afk;
        public Loader() { }
        
        public void Init() { 
            InitContainers();
            MiniGame_Chance.Values.Factory.Init();
        }
        public void InitContainers() {
            MiniGame_Chance.list.Clear(); 
            MiniGame_Chance.map.Clear();
        } 
        public void ExcelLoad(string path, string language, string languageType) {
            MiniGame_Chance.ExcelLoad(path, language, languageType);
        }
        public void ExcelLoad(string path, string language) {
        }
        /// <summary>
        /// Parses "key=value" lines. The key is lower-cased and the value is everything after the
        /// first '=', so "a=b=c" gives key "a" and value "b=c". A literal backslash-n in the value
        /// becomes a newline.
        /// </summary>
        public void ReadString(Stream stream)
        {
            StreamReader reader = new StreamReader(stream);
            Dictionary<string, string> temp = new Dictionary<string, string>();
		    string line = string.Empty;
		    while((line = reader.ReadLine()) != null)
		    {
			    string[] tokens = line.Split('=');
                if( tokens.Length >= 2 && !temp.ContainsKey(tokens[0]) )
				    temp[tokens[0].ToLower()] = line.Substring(line.IndexOf('=') + 1).Replace("\\n", "\n");
            }
            MiniGame_Chance.ReadString(temp);
        }
        
        /// <summary>
        /// A length mismatch skips the byte loop. An identical target is left untouched; a missing
        /// or differing one is overwritten with the temp file.
        /// </summary>
        public void CheckReplaceFile(string tempFileName, string fileName)
        {
            if (File.Exists(fileName))
            {
                bool bReplaceFile = true;

                BinaryReader fileReader = new BinaryReader(File.OpenRead(fileName));
                BinaryReader tempFileReader = new BinaryReader(File.OpenRead(tempFileName));
                if (fileReader.BaseStream.Length != tempFileReader.BaseStream.Length)
                    bReplaceFile = false;

                while (bReplaceFile && fileReader.BaseStream.Length > fileReader.BaseStream.Position)
                {
                    if (fileReader.ReadByte() != tempFileReader.ReadByte())
                    {
                        bReplaceFile = false;
                        break;
                    }
                }
                fileReader.BaseStream.Close();
                tempFileReader.BaseStream.Close();

                if (!bReplaceFile)
                    File.Copy(tempFileName, fileName, true);
            }
            else
            {
                File.Copy(tempFileName, fileName, true);
            }
        }
        public void WriteFile(string path)
        {
            string tempFileName = Path.GetTempFileName();
            FileStream stream = new FileStream(tempFileName, FileMode.Create);
            MiniGame_Chance.WriteFile(stream);
            stream.Close();
            // Appending "/" makes GetDirectoryName return path itself, so "out/data" yields
            // "out/data/WD_Minigame_Chance.bytes".
            CheckReplaceFile(tempFileName, Path.GetDirectoryName(path + "/") + "/WD_Minigame_Chance.bytes");
        }
        public string GetFileName() { return "WD_Minigame_Chance";	}

        
        public void ReadStream(Stream stream)
        {
            Init();
            byte[] buffer = new byte[1024];
            ReaL.Packet packet = new ReaL.Packet();
            ReaL.PacketBuffer packetBuffer = new ReaL.PacketBuffer();
            packetBuffer.Init();
            int packetSize = 1;
            while (packetSize > 0)
            {
                try
                {
                    // Reads up to 1024 bytes; a 0 return ends the outer loop after this pass.
                    packetSize = stream.Read(buffer, 0, buffer.GetLength(0));
                    packetBuffer.addBuffer(buffer, packetSize);
                    while (packetBuffer.readPacket(ref packet))
                    {
                        ReaL.Protocol protocol = ReaL.ProtocolBroker.createProtocol(packet);
                        // A null protocol stops decoding for this chunk.
                        if (protocol == null) break;
                        // Only the MiniGame_Chance id is added; rows with any other id are
                        // skipped.
                        switch (protocol.repository_id()) {
                            case "TBL.WD_Minigame_Chance.MiniGame_Chance": 
                                MiniGame_Chance.Add((MiniGame_Chance.Values)protocol);
                                break;
                        }
                    }
                }
                catch (System.Exception e)
                {
                    Console.WriteLine(e.ToString());
                    throw e;
                }
            }
            stream.Close();
        }
    }
}
