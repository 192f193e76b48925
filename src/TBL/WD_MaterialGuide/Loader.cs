/*
 * Drives the single MaterialGuideBase table. Init empties the table and registers its packet
 * factory, and ExcelLoad fills it from a workbook. WriteFile packs the rows into
 * WD_MaterialGuide.bytes, and ReadStream rebuilds them from that file. ReadString parses key=value
 * text into a map with lowercase keys and passes it on.
 */
using ReaL;
using System.Collections.Generic;
using System.IO;
using System;

namespace TBL.WD_MaterialGuide 
{
    public class Loader : ILoader {
        /// <summary>
        /// Clears the table before registering its factory. ReadStream depends on this to start
        /// empty and able to decode packets.
        /// </summary>
        public void Init() {
            InitContainers();
            MaterialGuideBase.Values.Factory.Init();
        }
        public void InitContainers() {
            MaterialGuideBase.list.Clear();
            MaterialGuideBase.map.Clear();
        }
		public void ExcelLoad(string path, string language, string languageType) {
            MaterialGuideBase.ExcelLoad (path, language, languageType );
		}
        public void ExcelLoad(string path, string language) {
		}
        /// <summary>
        /// Splits each line at its first '='. For example, "Name=X=Y" gives key "name" and value
        /// "X=Y", and a literal \n in the value becomes a newline.
        /// </summary>
        public void ReadString(Stream stream){
            StreamReader streamReader = new StreamReader(stream);
            Dictionary<string, string> map = new Dictionary<string, string>();
            string line = string.Empty;
            while((line = streamReader.ReadLine()) != null){
                string[] strs = line.Split(new char[] { '=' });
                // Lines without '=' are skipped, and the first occurrence of a lowercase key wins.
                if(strs.Length >= 2 && !map.ContainsKey(strs[0].ToLower()))
                    map[strs[0].ToLower()] = line.Substring(line.IndexOf('=') + 1).Replace("\\n", "\n");
            }
			MaterialGuideBase.ReadString(map);
        }

        static Dictionary<string, int> versions = null;
        /// <summary>
        /// Overwrites the target only when it is missing or differs from the temp file byte for
        /// byte. Equal output leaves the target as it was.
        /// </summary>
        public void CheckReplaceFile(string tempFileName, string fileName) {
            if (File.Exists(fileName)) {
                bool isSame = true;
                BinaryReader br1 = new BinaryReader(File.OpenRead(fileName));
                BinaryReader br2 = new BinaryReader(File.OpenRead(tempFileName));
                // Different lengths settle the result, so the loop below reads nothing.
                if (br1.BaseStream.Length != br2.BaseStream.Length) {
                    isSame = false;
                }
                while (isSame && br1.BaseStream.Length > br1.BaseStream.Position) {
                    if (br1.ReadByte() != br2.ReadByte()) {
                        isSame = false;
                        break;
                    }
                }
                // Both streams are closed before the copy, so the target is not held open while it
                // is overwritten.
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

		public void WriteFile(string path) {
            string tempFileName = System.IO.Path.GetTempFileName();
            FileStream stream = new FileStream(tempFileName, FileMode.Create);
			MaterialGuideBase.WriteFile(stream);
            stream.Close();
            // path + "/" makes GetDirectoryName return path itself. For example, "out" becomes
            // "out/WD_MaterialGuide.bytes".
            CheckReplaceFile(tempFileName, System.IO.Path.GetDirectoryName(path + "/") + "/" + "WD_MaterialGuide.bytes");
		}
        public string GetFileName() {
            return "WD_MaterialGuide";
        }

		/// <summary>
		/// Buffers 1024-byte reads in a PacketBuffer and drains every complete packet after each
		/// read, so a packet spanning two reads is still decoded.
		/// </summary>
		public void ReadStream(Stream stream) {
			Init ();
            byte[] buffer = new byte[1024];
            Packet packet = new Packet();
            PacketBuffer pb = new PacketBuffer();
            pb.Init();
            int nRead = 1;
            // nRead starts at 1 to enter the loop. The loop ends when Read returns 0.
            while (nRead > 0) {
                try {
                    nRead = stream.Read(buffer, 0, buffer.GetLength(0));
                    pb.addBuffer(buffer, nRead);
                    while (pb.readPacket(ref packet)){
                        Protocol protocol = ProtocolBroker.createProtocol(packet);
                        // If the broker cannot build a row, draining stops for this chunk and the
                        // next read continues.
                        if (protocol == null) {
                            break;
                        }
                        // Only MaterialGuideBase ids are added. Other ids are ignored, and no
                        // duplicate check is made here.
                        switch (protocol.repository_id()) {
			                case "TBL.WD_MaterialGuide.MaterialGuideBase":
								MaterialGuideBase.Add((MaterialGuideBase.Values)protocol);
                                break;
                        }
                    };
                }
                catch (Exception e) {
					// Logs the exception, then rethrows it.
					System.Console.WriteLine(e.ToString());
                    throw e;
                }
            }
            // Closes the caller's stream.
            stream.Close();
		}
    } // end of class
} // end of namespace
