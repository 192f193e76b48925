/*
 * Ties the environment-object table to its binary file "WD_EnvObject.bytes". Init clears the table
 * and registers its packet factory. ExcelLoad fills the table from a spreadsheet, and WriteFile
 * serializes it to a temp file and copies that over the output only when the bytes differ.
 * ReadStream rebuilds the table from a packet stream, routing each decoded packet to
 * EnvObj_Base.Add by its repository id.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ReaL;
using UnityEngine;
using Object = UnityEngine.Object;

namespace TBL.WD_EnvObject
{
    public class Loader : ILoader
    {
        private static Dictionary<string, int> index;
        
        /// <summary>
        /// Clears the containers before registering the factory, so a reload starts from an empty
        /// table.
        /// </summary>
        public void Init()
        {
            InitContainers();
            TBL.WD_EnvObject.EnvObj_Base.Values.Factory.Init();
        }
        
        public void InitContainers()
        {
            TBL.WD_EnvObject.EnvObj_Base.list.Clear();
            TBL.WD_EnvObject.EnvObj_Base.map.Clear();
        }
        
        public void ExcelLoad(string path, string language, string languageType)
        {
            TBL.WD_EnvObject.EnvObj_Base.ExcelLoad(path, language, languageType);
        }

        public void ExcelLoad(string path, string language)
        {
        }
        
        /// <summary>
        /// Parses "key=value" lines into a map with lower-cased keys and hands it to
        /// EnvObj_Base.ReadString.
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
                    // The value is everything after the first '=', so "a=b=c" maps "a" to "b=c". A
                    // literal backslash followed by n becomes a newline.
                    map[key[0].ToLower()] = temp.Substring((temp.IndexOf('=') + 1)).Replace("\\n", "\n");
                }
            }
            TBL.WD_EnvObject.EnvObj_Base.ReadString(map);
        }

        /// <summary>
        /// Copies the temp file over fileName only when the content differs, so an unchanged output
        /// file is left untouched.
        /// </summary>
        public void CheckReplaceFile(string tempFileName, string fileName)
        {
            if (File.Exists(fileName))
            {
                bool equal = true;
                BinaryReader source = new BinaryReader(File.OpenRead(fileName));
                BinaryReader target = new BinaryReader(File.OpenRead(tempFileName));

                // A length mismatch settles the difference without reading any bytes.
                if (source.BaseStream.Length != target.BaseStream.Length)
                {
                    equal = false;
                }

                // Lengths are equal by this point, so target cannot run out before source.
                while (equal && source.BaseStream.Length > source.BaseStream.Position)
                {
                    if (source.ReadByte() != target.ReadByte())
                    {
                        equal = false;
                        break;
                    }
                }

                // Both files are closed before the copy, so the destination is no longer held open
                // when it is overwritten.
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

        public void WriteFile(string path)
        {
            // Writes to a fresh temp file first, so the real output is replaced only by a finished
            // file.
            string temp = Path.GetTempFileName();
            FileStream stream = new FileStream(temp, FileMode.Create);

            TBL.WD_EnvObject.EnvObj_Base.WriteFile(stream);

            stream.Close();
            // Appending "/" makes GetDirectoryName return path itself: "out/data" becomes
            // "out/data/", which yields "out/data".
            CheckReplaceFile(temp, Path.GetDirectoryName(path + "/") + "/WD_EnvObject.bytes");
        }

        public string GetFileName()
        {
            return "WD_EnvObject";
        }

        public void ReadStream(Stream stream)
        {
            // Clears the table and registers the factory, so ProtocolBroker can build Values from
            // the packets below.
            Init();

            byte[] tempBuffer = new byte[1024];

            Packet packet = new Packet();
            PacketBuffer pkBuffer = new PacketBuffer();
            pkBuffer.Init();

            // Starts at 1 so the loop runs at least once; it ends after a Read returns 0.
            int readSize = 1;
            while (readSize > 0)
            {
                try
                {
                    // Reads up to 1024 bytes. A packet split across chunks is completed by the
                    // next chunk in PacketBuffer.
                    readSize = stream.Read(tempBuffer, 0, tempBuffer.GetLength(0));
                    pkBuffer.addBuffer(tempBuffer, readSize);

                    // Drains every complete packet currently held in the buffer.
                    while (pkBuffer.readPacket(ref packet))
                    {
                        Protocol protocol = ProtocolBroker.createProtocol(packet);
                        if (protocol == null)
                        {
                            // An undecodable packet stops this drain, and reading resumes with the
                            // next chunk.
                            break;
                        }

                        // Packets with any other repository id are ignored.
                        switch (protocol.repository_id())
                        {
                            case "TBL.WD_EnvObject.EnvObj_Base":
                                TBL.WD_EnvObject.EnvObj_Base.Add((TBL.WD_EnvObject.EnvObj_Base.Values)protocol);
                                break;
                        }
                    }
                }
                catch (Exception e)
                {
                    // Logs the error to the console and rethrows it, so the caller still sees the
                    // failure.
                    Console.WriteLine(e.ToString());
                    throw e;
                }
            }
            // The method closes the caller's stream when it finishes.
            stream.Close();
        }
    }
}
