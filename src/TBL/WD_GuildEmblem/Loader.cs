/*
 * Connects four guild-emblem tables, GuildEmblemBG, GuildEmblemLogo, GuildEmblemOutline and
 * GuildEmblemFlag, to the ILoader operations. Each call goes to the four table classes in that
 * fixed order: ExcelLoad fills them from the workbook, and WriteFile packs them into one
 * WD_GuildEmblem.bytes file. ReadStream resets them through Init and rebuilds them from packets by
 * repository id. The output file is rewritten only when its bytes would change.
 */
namespace TBL.WD_GuildEmblem
{
    using System;
    using System.IO;
    using System.Collections.Generic;
    using ReaL;

    public class Loader : ILoader
    {
        private static Dictionary<string, int> caiInternalAttrTable = null;

        #region ILoader
        public Loader()
        {
        }

        /// <summary>
        /// Clears the four tables before registering their factories, so a reload starts empty, and
        /// repeated calls do not register twice.
        /// </summary>
        public void Init()
        {
            //프로토콜 팩토리 생성.
            InitContainers();

            GuildEmblemBG.Values.Factory.Init();
            GuildEmblemLogo.Values.Factory.Init();
            GuildEmblemOutline.Values.Factory.Init();
            GuildEmblemFlag.Values.Factory.Init();
        }

        public void InitContainers()
        {
            GuildEmblemBG.list.Clear();
            GuildEmblemBG.map.Clear();
            GuildEmblemLogo.list.Clear();
            GuildEmblemLogo.map.Clear();
            GuildEmblemOutline.list.Clear();
            GuildEmblemOutline.map.Clear();
            GuildEmblemFlag.list.Clear();
            GuildEmblemFlag.map.Clear();
        }

        public void ExcelLoad(string path, string language)
        {
            GuildEmblemBG.ExcelLoad(path, language);
            GuildEmblemLogo.ExcelLoad(path, language);
            GuildEmblemOutline.ExcelLoad(path, language);
            GuildEmblemFlag.ExcelLoad(path, language);
        }

        /// <summary>
        /// Parses key=value lines into one lower-cased key map shared by all four tables; values
        /// keep any further '=' and turn a literal backslash-n into a newline.
        /// </summary>
        public void ReadString(Stream stream)
        {
            StreamReader reader = new StreamReader(stream);
            Dictionary<string, string> map = new Dictionary<string, string>();
            string buf = string.Empty;
            while ((buf = reader.ReadLine()) != null)
            {
                string[] tabs = buf.Split(new char[] { '=' });
                if (tabs.Length >= 2 && !map.ContainsKey(tabs[0]))
                {
                    map[tabs[0].ToLower()] = buf.Substring(buf.IndexOf('=') + 1).Replace("\\n", "\n");
                }
            }

            GuildEmblemBG.ReadString(map);
            GuildEmblemLogo.ReadString(map);
            GuildEmblemOutline.ReadString(map);
            GuildEmblemFlag.ReadString(map);
        }

        /// <summary>
        /// Leaves an existing output file alone when it matches the temporary file byte for byte,
        /// and copies only when it is missing or differs.
        /// </summary>
        public void CheckReplaceFile(string tempFileName, string fileName)
        {
            if (File.Exists(fileName))
            {
                bool isSame = true;

                BinaryReader br = new BinaryReader(File.OpenRead(fileName));
                BinaryReader br2 = new BinaryReader(File.OpenRead(tempFileName));
                if (br.BaseStream.Length != br2.BaseStream.Length)
                    isSame = false;

                while (isSame && br.BaseStream.Length > br.BaseStream.Position)
                {
                    if (br.ReadByte() != br2.ReadByte())
                    {
                        isSame = false;
                        break;
                    }
                }

                br.BaseStream.Close();
                br2.BaseStream.Close();

                if (false == isSame)
                    File.Copy(tempFileName, fileName, true);
            }
            else
                File.Copy(tempFileName, fileName, true);
        }

        public void WriteFile(string path)
        {
            string tempfileName = Path.GetTempFileName();
            FileStream binaryFile = new FileStream(tempfileName, FileMode.Create);
            GuildEmblemBG.WriteFile(binaryFile);
            GuildEmblemLogo.WriteFile(binaryFile);
            GuildEmblemOutline.WriteFile(binaryFile);
            GuildEmblemFlag.WriteFile(binaryFile);
            binaryFile.Close();

            // The '/' suffix makes GetDirectoryName yield path itself, so the file lands inside
            // the directory that path names.
            string outputfileName = Path.GetDirectoryName(path + "/") + "/WD_GuildEmblem.bytes";
            CheckReplaceFile(tempfileName, outputfileName);
        }

        public string GetFileName()
        {
            return "WD_GuildEmblem";
        }

        public void ReadStream(Stream stream)
        {
            Init();

            byte[] buffer = new byte[1024];
            Packet packet = new Packet();
            PacketBuffer packetbuffer = new PacketBuffer();
            packetbuffer.Init();

            // Reads 1024-byte chunks until Read returns 0, draining every complete packet after
            // each chunk.
            int size = 1;
            while (size > 0)
            {
                try
                {
                    size = stream.Read(buffer, 0, buffer.GetLength(0));
                    packetbuffer.addBuffer(buffer, size);
                    while (packetbuffer.readPacket(ref packet))
                    {
                        Protocol protocol = ProtocolBroker.createProtocol(packet);

                        // A packet the broker cannot build stops draining for this chunk only.
                        if (protocol == null)
                            break;

                        // Packets whose repository id is none of the four emblem tables are
                        // ignored.
                        switch(protocol.repository_id())
                        {
                            case "TBL.WD_GuildEmblem.GuildEmblemBG":
                                GuildEmblemBG.Add((GuildEmblemBG.Values)protocol);
                                break;    
                            case "TBL.WD_GuildEmblem.GuildEmblemLogo":
                                GuildEmblemLogo.Add((GuildEmblemLogo.Values)protocol);
                                break;    
                            case "TBL.WD_GuildEmblem.GuildEmblemOutline":
                                GuildEmblemOutline.Add((GuildEmblemOutline.Values)protocol);
                                break;    
                            case "TBL.WD_GuildEmblem.GuildEmblemFlag":
                                GuildEmblemFlag.Add((GuildEmblemFlag.Values)protocol);
                                break;    
                        }
                    }
                }
                catch (Exception e)
                {
                    // Errors are logged to the console and rethrown to the caller.
                    System.Console.WriteLine(e.ToString());
                    throw e;
                }
            }

            stream.Close();
        }
        #endregion
    }
}
