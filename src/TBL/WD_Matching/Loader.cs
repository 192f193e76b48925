/*
 * Drives the three WD_Matching tables as one unit. Init empties the tables and registers their
 * packet factories, and ExcelLoad fills them from a workbook. WriteFile packs them into
 * WD_Matching.bytes as MatchingRange, MatchingValue and FindGold packets back to back, and
 * ReadStream rebuilds the tables from such a file by routing each decoded packet on its repository
 * id. ReadString turns key=value text into a map with lowercase keys and passes it to each table.
 */
using ReaL;
using System.Collections.Generic;
using System.IO;
using System;

namespace TBL.WD_Matching 
{
    public class Loader : ILoader {
        /// <summary>
        /// Clears before registering, so ReadStream, which calls this first, starts from empty
        /// tables with the factories it needs already available.
        /// </summary>
        public void Init() {
            InitContainers();
            MatchingRange.Values.Factory.Init();
            MatchingValue.Values.Factory.Init();
            FindGold.Values.Factory.Init();
        }
        public void InitContainers() {
            MatchingRange.list.Clear();
            MatchingRange.map.Clear();
            MatchingValue.list.Clear();
            MatchingValue.map.Clear();
            FindGold.list.Clear();
            FindGold.map.Clear();
        }
		/// <summary>
		/// Tables load in a fixed order. An exception in one table stops the tables after it from
		/// loading.
		/// </summary>
		public void ExcelLoad(string path, string language, string languageType) {
            MatchingRange.ExcelLoad (path, language, languageType );
            MatchingValue.ExcelLoad (path, language, languageType );
            FindGold.ExcelLoad (path, language, languageType );
		}
        public void ExcelLoad(string path, string language) {
		}
        /// <summary>
        /// Each line is split at its first '=' and the rest of the line is kept whole. For example,
        /// "Title=A=B\nC" gives key "title" and value "A=B", a real newline, then "C".
        /// </summary>
        public void ReadString(Stream stream){
            StreamReader streamReader = new StreamReader(stream);
            Dictionary<string, string> map = new Dictionary<string, string>();
            string line = string.Empty;
            while((line = streamReader.ReadLine()) != null){
                string[] strs = line.Split(new char[] { '=' });
                // Lines without '=' are dropped. Keys compare in lowercase, and the first
                // occurrence of a key wins.
                if(strs.Length >= 2 && !map.ContainsKey(strs[0].ToLower()))
                    map[strs[0].ToLower()] = line.Substring(line.IndexOf('=') + 1).Replace("\\n", "\n");
            }
			MatchingRange.ReadString(map);
			MatchingValue.ReadString(map);
			FindGold.ReadString(map);
        }

        static Dictionary<string, int> versions = null;
        /// <summary>
        /// Replaces the target with the temp file only when the target is missing or its bytes
        /// differ, so identical output leaves the existing file untouched.
        /// </summary>
        public void CheckReplaceFile(string tempFileName, string fileName) {
            if (File.Exists(fileName)) {
                bool isSame = true;
                BinaryReader br1 = new BinaryReader(File.OpenRead(fileName));
                BinaryReader br2 = new BinaryReader(File.OpenRead(tempFileName));
                // A length mismatch already decides the result, and the loop below then reads
                // nothing.
                if (br1.BaseStream.Length != br2.BaseStream.Length) {
                    isSame = false;
                }
                while (isSame && br1.BaseStream.Length > br1.BaseStream.Position) {
                    if (br1.ReadByte() != br2.ReadByte()) {
                        isSame = false;
                        break;
                    }
                }
                // Both files are closed before the copy, so neither is still open when File.Copy
                // overwrites the target.
                br1.BaseStream.Close();
                br2.BaseStream.Close();
                if (!isSame) {
                    File.Copy(tempFileName, fileName, true);
                }
            }
            else {
                File.Copy(tempFileName, fileName, true);
            }
        }

		/// <summary>
		/// Writes every table to a temp file first. The target file is only changed by the
		/// comparison step afterwards.
		/// </summary>
		public void WriteFile(string path) {
            string tempFileName = System.IO.Path.GetTempFileName();
            FileStream stream = new FileStream(tempFileName, FileMode.Create);
			MatchingRange.WriteFile(stream);
			MatchingValue.WriteFile(stream);
			FindGold.WriteFile(stream);
            stream.Close();
            // path is treated as a directory. For example, "out/data" becomes "out/data/",
            // GetDirectoryName gives "out/data", and the target is "out/data/WD_Matching.bytes".
            CheckReplaceFile(tempFileName, System.IO.Path.GetDirectoryName(path + "/") + "/" + "WD_Matching.bytes");
		}
        public string GetFileName() {
            return "WD_Matching";
        }

		/// <summary>
		/// Reads 1024-byte chunks into a PacketBuffer, which hands out whole packets. A packet
		/// split across two chunks is completed on a later read.
		/// </summary>
		public void ReadStream(Stream stream) {
			Init ();
            byte[] buffer = new byte[1024];
            Packet packet = new Packet();
            PacketBuffer pb = new PacketBuffer();
            pb.Init();
            int nRead = 1;
            // nRead starts at 1 so the loop runs at least once. The loop ends when Read returns 0.
            while (nRead > 0) {
                try {
                    nRead = stream.Read(buffer, 0, buffer.GetLength(0));
                    pb.addBuffer(buffer, nRead);
                    while (pb.readPacket(ref packet)){
                        Protocol protocol = ProtocolBroker.createProtocol(packet);
                        // A packet the broker cannot turn into a row stops draining the current
                        // buffer, and reading then continues with the next chunk.
                        if (protocol == null) {
                            break;
                        }
                        // Ids not listed here are ignored. Rows added here get no duplicate check,
                        // unlike rows loaded in ExcelLoad.
                        switch (protocol.repository_id()) {
			                case "TBL.WD_Matching.MatchingRange":
								MatchingRange.Add((MatchingRange.Values)protocol);
                                break;
			                case "TBL.WD_Matching.MatchingValue":
								MatchingValue.Add((MatchingValue.Values)protocol);
                                break;
			                case "TBL.WD_Matching.FindGold":
								FindGold.Add((FindGold.Values)protocol);
                                break;
                        }
                    };
                }
                catch (Exception e) {
					// Logs the exception, then rethrows it to the caller.
					System.Console.WriteLine(e.ToString());
                    throw e;
                }
            }
            // Closes the stream it was given, so the caller cannot reuse it.
            stream.Close();
		}
    } // end of class
} // end of namespace
