/*
 * Drives the seven error-message tables as one binary file, "WD_ErrorMessage.bytes". Each step is
 * applied to all seven tables in a fixed order: Init clears their containers and registers their
 * packet factories; ExcelLoad loads each sheet in turn; ReadString passes one parsed key/value map
 * to every table. WriteFile writes all seven tables into one temp file and replaces the output
 * only if the bytes changed. ReadStream decodes the mixed packet stream and routes each packet to
 * its table by repository id, so the file's table order does not affect reading.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ReaL;
using UnityEngine;
using Object = UnityEngine.Object;

namespace TBL.WD_ErrorMessage
{
    public class Loader : ILoader
    {
        private static Dictionary<string, int> index;
        
        /// <summary>
        /// Containers are cleared first, then each table's factory is registered so ProtocolBroker
        /// can decode all seven kinds of packets.
        /// </summary>
        public void Init()
        {
            InitContainers();
            TBL.WD_ErrorMessage.WD_ProtocolShop.Values.Factory.Init();
            TBL.WD_ErrorMessage.WD_ProtocolHero.Values.Factory.Init();
            TBL.WD_ErrorMessage.WD_ProtocolTown.Values.Factory.Init();
            TBL.WD_ErrorMessage.WD_ProtocolAuth.Values.Factory.Init();
            TBL.WD_ErrorMessage.WD_ProtocolBattle.Values.Factory.Init();
            TBL.WD_ErrorMessage.WD_ProtocolCommunity.Values.Factory.Init();
            TBL.WD_ErrorMessage.WD_ProtocolGuild.Values.Factory.Init();
        }
        
        /// <summary>
        /// Empties list and map of every table, so earlier data cannot mix with a new load.
        /// </summary>
        public void InitContainers()
        {
            TBL.WD_ErrorMessage.WD_ProtocolShop.list.Clear();
            TBL.WD_ErrorMessage.WD_ProtocolShop.map.Clear();
            TBL.WD_ErrorMessage.WD_ProtocolHero.list.Clear();
            TBL.WD_ErrorMessage.WD_ProtocolHero.map.Clear();
            TBL.WD_ErrorMessage.WD_ProtocolTown.list.Clear();
            TBL.WD_ErrorMessage.WD_ProtocolTown.map.Clear();
            TBL.WD_ErrorMessage.WD_ProtocolAuth.list.Clear();
            TBL.WD_ErrorMessage.WD_ProtocolAuth.map.Clear();
            TBL.WD_ErrorMessage.WD_ProtocolBattle.list.Clear();
            TBL.WD_ErrorMessage.WD_ProtocolBattle.map.Clear();
            TBL.WD_ErrorMessage.WD_ProtocolCommunity.list.Clear();
            TBL.WD_ErrorMessage.WD_ProtocolCommunity.map.Clear();
            TBL.WD_ErrorMessage.WD_ProtocolGuild.list.Clear();
            TBL.WD_ErrorMessage.WD_ProtocolGuild.map.Clear();
        }
        
        /// <summary>
        /// Loads the sheets one after another. If one throws, the tables after it are not loaded
        /// for this call.
        /// </summary>
        public void ExcelLoad(string path, string language, string languageType)
        {
            TBL.WD_ErrorMessage.WD_ProtocolShop.ExcelLoad(path, language, languageType);
            TBL.WD_ErrorMessage.WD_ProtocolHero.ExcelLoad(path, language, languageType);
            TBL.WD_ErrorMessage.WD_ProtocolTown.ExcelLoad(path, language, languageType);
            TBL.WD_ErrorMessage.WD_ProtocolAuth.ExcelLoad(path, language, languageType);
            TBL.WD_ErrorMessage.WD_ProtocolBattle.ExcelLoad(path, language, languageType);
            TBL.WD_ErrorMessage.WD_ProtocolCommunity.ExcelLoad(path, language, languageType);
            TBL.WD_ErrorMessage.WD_ProtocolGuild.ExcelLoad(path, language, languageType);
        }

        public void ExcelLoad(string path, string language)
        {
        }
        
        /// <summary>
        /// Builds one map from "key=value" lines and gives the same map to all seven tables.
        /// </summary>
        public void ReadString(Stream stream)
        {
            StreamReader reader = new StreamReader(stream);
            Dictionary<string, string> map = new Dictionary<string, string>();
            string temp = string.Empty;
            while ((temp = reader.ReadLine()) != null)
            {
                string[] key = temp.Split('=');
                if (key.Length >= 2 && !map.ContainsKey(key[0]))
                {
                    // Stores the text after the first '=' under the lower-cased key, with each
                    // literal "\n" turned into a real newline.
                    map[key[0].ToLower()] = temp.Substring((temp.IndexOf('=') + 1)).Replace("\\n", "\n");
                }
            }
            // Each table receives the whole map, not only its own keys.
            TBL.WD_ErrorMessage.WD_ProtocolShop.ReadString(map);
            TBL.WD_ErrorMessage.WD_ProtocolHero.ReadString(map);
            TBL.WD_ErrorMessage.WD_ProtocolTown.ReadString(map);
            TBL.WD_ErrorMessage.WD_ProtocolAuth.ReadString(map);
            TBL.WD_ErrorMessage.WD_ProtocolBattle.ReadString(map);
            TBL.WD_ErrorMessage.WD_ProtocolCommunity.ReadString(map);
            TBL.WD_ErrorMessage.WD_ProtocolGuild.ReadString(map);
        }

        /// <summary>
        /// Compares the new temp file with the existing output and copies it over only on a
        /// difference or when no output exists yet.
        /// </summary>
        public void CheckReplaceFile(string tempFileName, string fileName)
        {
            if (File.Exists(fileName))
            {
                bool equal = true;
                BinaryReader source = new BinaryReader(File.OpenRead(fileName));
                BinaryReader target = new BinaryReader(File.OpenRead(tempFileName));

                // Different lengths mark the files as different before any byte is read.
                if (source.BaseStream.Length != target.BaseStream.Length)
                {
                    equal = false;
                }

                // Byte-by-byte comparison that stops at the first mismatch.
                while (equal && source.BaseStream.Length > source.BaseStream.Position)
                {
                    if (source.ReadByte() != target.ReadByte())
                    {
                        equal = false;
                        break;
                    }
                }

                // Closing both readers first releases the destination file before File.Copy
                // overwrites it.
                source.BaseStream.Close();
                target.BaseStream.Close();

                if (!equal)
                {
                    File.Copy(tempFileName, fileName, true);
                }
            }
            else
            {
                File.Copy(tempFileName, fileName, true);
            }
        }

        /// <summary>
        /// All seven tables go into one temp stream, in the order listed, before the single replace
        /// check.
        /// </summary>
        public void WriteFile(string path)
        {
            string temp = Path.GetTempFileName();
            FileStream stream = new FileStream(temp, FileMode.Create);

            // Each WriteFile appends to the same open stream; the stream is closed only after the
            // last table.
            TBL.WD_ErrorMessage.WD_ProtocolShop.WriteFile(stream);
            TBL.WD_ErrorMessage.WD_ProtocolHero.WriteFile(stream);
            TBL.WD_ErrorMessage.WD_ProtocolTown.WriteFile(stream);
            TBL.WD_ErrorMessage.WD_ProtocolAuth.WriteFile(stream);
            TBL.WD_ErrorMessage.WD_ProtocolBattle.WriteFile(stream);
            TBL.WD_ErrorMessage.WD_ProtocolCommunity.WriteFile(stream);
            TBL.WD_ErrorMessage.WD_ProtocolGuild.WriteFile(stream);

            stream.Close();
            // Path plus "/" through GetDirectoryName yields path itself, so "out" leads to
            // "out/WD_ErrorMessage.bytes".
            CheckReplaceFile(temp, Path.GetDirectoryName(path + "/") + "/WD_ErrorMessage.bytes");
        }

        public string GetFileName()
        {
            return "WD_ErrorMessage";
        }

        public void ReadStream(Stream stream)
        {
            // Resets all seven tables and registers their factories before decoding.
            Init();

            byte[] tempBuffer = new byte[1024];

            Packet packet = new Packet();
            PacketBuffer pkBuffer = new PacketBuffer();
            pkBuffer.Init();

            // Seeded with 1 so the first Read happens; a Read returning 0 ends the loop.
            int readSize = 1;
            while (readSize > 0)
            {
                try
                {
                    // Reads up to 1024 bytes per pass. PacketBuffer joins packets that span chunk
                    // boundaries.
                    readSize = stream.Read(tempBuffer, 0, tempBuffer.GetLength(0));
                    pkBuffer.addBuffer(tempBuffer, readSize);

                    // Takes out every complete packet the buffer now holds.
                    while (pkBuffer.readPacket(ref packet))
                    {
                        Protocol protocol = ProtocolBroker.createProtocol(packet);
                        if (protocol == null)
                        {
                            // A null protocol ends this drain only, and reading continues with the
                            // next chunk.
                            break;
                        }

                        // The repository id selects the table. Each case string must equal the
                        // matching Values.repository_id, or its rows are dropped silently.
                        switch (protocol.repository_id())
                        {
                            case "TBL.WD_ErrorMessage.WD_ProtocolShop":
                                TBL.WD_ErrorMessage.WD_ProtocolShop.Add((TBL.WD_ErrorMessage.WD_ProtocolShop.Values)protocol);
                                break;
                            case "TBL.WD_ErrorMessage.WD_ProtocolHero":
                                TBL.WD_ErrorMessage.WD_ProtocolHero.Add((TBL.WD_ErrorMessage.WD_ProtocolHero.Values)protocol);
                                break;
                            case "TBL.WD_ErrorMessage.WD_ProtocolTown":
                                TBL.WD_ErrorMessage.WD_ProtocolTown.Add((TBL.WD_ErrorMessage.WD_ProtocolTown.Values)protocol);
                                break;
                            case "TBL.WD_ErrorMessage.WD_ProtocolAuth":
                                TBL.WD_ErrorMessage.WD_ProtocolAuth.Add((TBL.WD_ErrorMessage.WD_ProtocolAuth.Values)protocol);
                                break;
                            case "TBL.WD_ErrorMessage.WD_ProtocolBattle":
                                TBL.WD_ErrorMessage.WD_ProtocolBattle.Add((TBL.WD_ErrorMessage.WD_ProtocolBattle.Values)protocol);
                                break;
                            case "TBL.WD_ErrorMessage.WD_ProtocolCommunity":
                                TBL.WD_ErrorMessage.WD_ProtocolCommunity.Add((TBL.WD_ErrorMessage.WD_ProtocolCommunity.Values)protocol);
                                break;
                            case "TBL.WD_ErrorMessage.WD_ProtocolGuild":
                                TBL.WD_ErrorMessage.WD_ProtocolGuild.Add((TBL.WD_ErrorMessage.WD_ProtocolGuild.Values)protocol);
                                break;
                        }
                    }
                }
                catch (Exception e)
                {
                    // Prints the error and rethrows it to the caller.
                    Console.WriteLine(e.ToString());
                    throw e;
                }
            }
            // Closes the stream it was given.
            stream.Close();
        }
    }
}
