/*
 * Converts three guild-class tables between a spreadsheet, a packed binary file and in-memory
 * lookups. ExcelLoad fills each table's static list and map from its own sheet. WriteFile
 * serialises the lists into one file, with the Info, GP and Skill packets back to back. ReadStream
 * parses such a file back and routes each packet to its table by repository id. ReadStream calls
 * Init first, which empties every container and registers one factory per table with
 * ProtocolBroker, so a fresh read never mixes with earlier data; since all tables are static,
 * every Loader instance shares them.
 */
namespace TBL.WD_GuildClass
{
    using System;
    using System.IO;
    using System.Collections.Generic;
    using ReaL;

    /// <summary>
    /// Implements ILoader for the WD_GuildClass group by passing each call on to the three table
    /// classes in a fixed order: Info, GP, Skill.
    /// </summary>
    public class Loader : ILoader
    {
        private static Dictionary<string, int> caiInternalAttrTable = null;

        #region ILoader
        public Loader()
        {
        }

        /// <summary>
        /// Containers are cleared before the factories register; each factory Init returns early
        /// once registered, so calling Init again only empties the tables.
        /// </summary>
        public void Init()
        {
            //프로토콜 팩토리 생성.
            InitContainers();

            GuildClassInfo.Values.Factory.Init();
            GuildClassGP.Values.Factory.Init();
            GuildClassSkill.Values.Factory.Init();
        }

        /// <summary>
        /// Both list and map of each table are emptied here; ExcelLoad on its own clears only its
        /// list, so map entries from an earlier load stay until this runs.
        /// </summary>
        public void InitContainers()
        {
            GuildClassInfo.list.Clear();
            GuildClassInfo.map.Clear();
            GuildClassGP.list.Clear();
            GuildClassGP.map.Clear();
            GuildClassSkill.list.Clear();
            GuildClassSkill.map.Clear();
        }

        /// <summary>
        /// Each table opens the workbook at path itself and reads its own sheet for the given
        /// language; the first failure propagates and the tables after it are not loaded.
        /// </summary>
        public void ExcelLoad(string path, string language)
        {
            GuildClassInfo.ExcelLoad(path, language);
            GuildClassGP.ExcelLoad(path, language);
            GuildClassSkill.ExcelLoad(path, language);
        }

        /// <summary>
        /// Builds one key/value map from lines of the form key=value and hands that same map to
        /// every table.
        /// </summary>
        public void ReadString(Stream stream)
        {
            StreamReader reader = new StreamReader(stream);
            Dictionary<string, string> map = new Dictionary<string, string>();
            string buf = string.Empty;
            while ((buf = reader.ReadLine()) != null)
            {
                string[] tabs = buf.Split(new char[] { '=' });
                // Lines without '=' are skipped; only the first '=' splits, so "title=a=b" gives
                // key "title" and value "a=b".
                if (tabs.Length >= 2 && !map.ContainsKey(tabs[0]))
                {
                    // Keys are stored lower-cased, and the two-character sequence backslash-n in a
                    // value becomes a real newline.
                    map[tabs[0].ToLower()] = buf.Substring(buf.IndexOf('=') + 1).Replace("\\n", "\n");
                }
            }

            GuildClassInfo.ReadString(map);
            GuildClassGP.ReadString(map);
            GuildClassSkill.ReadString(map);
        }

        /// <summary>
        /// Overwrites fileName with tempFileName only when fileName is missing or differs in length
        /// or in any byte, so an unchanged output file is left untouched.
        /// </summary>
        public void CheckReplaceFile(string tempFileName, string fileName)
        {
            if (File.Exists(fileName))
            {
                bool isSame = true;

                BinaryReader br = new BinaryReader(File.OpenRead(fileName));
                BinaryReader br2 = new BinaryReader(File.OpenRead(tempFileName));
                // Differing lengths skip the byte loop entirely; with equal lengths the loop stops
                // at the first mismatch, so bytes after it are never read.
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

                // Both readers are closed before any copy, so the target is no longer held open
                // when it is overwritten.
                br.BaseStream.Close();
                br2.BaseStream.Close();

                if (false == isSame)
                    File.Copy(tempFileName, fileName, true);
            }
            else
                File.Copy(tempFileName, fileName, true);
        }

        /// <summary>
        /// Serialises all three tables into a temporary file, then puts the result in place through
        /// CheckReplaceFile.
        /// </summary>
        public void WriteFile(string path)
        {
            string tempfileName = Path.GetTempFileName();
            FileStream binaryFile = new FileStream(tempfileName, FileMode.Create);
            // The order Info, GP, Skill fixes the file layout; ReadStream tells packets apart by
            // repository id, not by position.
            GuildClassInfo.WriteFile(binaryFile);
            GuildClassGP.WriteFile(binaryFile);
            GuildClassSkill.WriteFile(binaryFile);
            binaryFile.Close();

            // Appending '/' makes GetDirectoryName return path itself rather than its parent, so
            // "out/tables" yields WD_GuildClass.bytes inside out/tables.
            string outputfileName = Path.GetDirectoryName(path + "/") + "/WD_GuildClass.bytes";
            CheckReplaceFile(tempfileName, outputfileName);
        }

        /// <summary>
        /// Returns the base name that WriteFile uses for its .bytes output.
        /// </summary>
        public string GetFileName()
        {
            return "WD_GuildClass";
        }

        /// <summary>
        /// Rebuilds all three tables from a stream in the format WriteFile produces, then closes
        /// the stream.
        /// </summary>
        public void ReadStream(Stream stream)
        {
            // Init must run first: it clears the tables and registers the three factories with
            // ProtocolBroker before any createProtocol call.
            Init();

            byte[] buffer = new byte[1024];
            Packet packet = new Packet();
            PacketBuffer packetbuffer = new PacketBuffer();
            packetbuffer.Init();

            // size starts at 1 only to enter the loop; the loop ends after a Read returns 0 at end
            // of stream, and that last empty chunk is still passed to addBuffer.
            int size = 1;
            while (size > 0)
            {
                try
                {
                    size = stream.Read(buffer, 0, buffer.GetLength(0));
                    packetbuffer.addBuffer(buffer, size);
                    // A 1024-byte chunk need not line up with packet boundaries; the inner loop
                    // drains every packet readPacket can produce from the bytes added so far.
                    while (packetbuffer.readPacket(ref packet))
                    {
                        Protocol protocol = ProtocolBroker.createProtocol(packet);

                        // A packet the broker cannot turn into a protocol stops draining for this
                        // chunk; reading continues with the next chunk.
                        if (protocol == null)
                            break;

                        // Packets whose repository id matches none of the three cases are dropped.
                        switch(protocol.repository_id())
                        {
                            case "TBL.WD_GuildClass.GuildClassInfo":
                                GuildClassInfo.Add((GuildClassInfo.Values)protocol);
                                break;    
                            case "TBL.WD_GuildClass.GuildClassGP":
                                GuildClassGP.Add((GuildClassGP.Values)protocol);
                                break;    
                            case "TBL.WD_GuildClass.GuildClassSkill":
                                GuildClassSkill.Add((GuildClassSkill.Values)protocol);
                                break;    
                        }
                    }
                }
                catch (Exception e)
                {
                    // Any failure is printed to the console and rethrown, so the caller still sees
                    // it.
                    System.Console.WriteLine(e.ToString());
                    throw e;
                }
            }

            stream.Close();
        }
        #endregion
    }

    /// <summary>
    /// Holds the GuildClassInfo rows in load order in list and keyed by GuildClassIndex in map,
    /// together with their sheet loader and binary writer.
    /// </summary>
    public class GuildClassInfo
    {
        public static List<Values> list = new List<Values>();
        public static Dictionary<short, Values> map = new Dictionary<short, Values>();

        /// <summary>
        /// Appends to list and sets map by index; a repeated GuildClassIndex leaves both rows in
        /// list while map keeps the later one. ExcelLoad rejects repeats before calling this,
        /// ReadStream does not.
        /// </summary>
        public static void Add(Values item)
        {
            list.Add(item);
            map[item.GuildClassIndex] = item;
        }

        /// <summary>
        /// Reads sheet GuildClassInfo of the workbook at path for language, building one Values per
        /// data row.
        /// </summary>
        public static void ExcelLoad(string path, string language)
        {
            int row = 0;
            int col = 0;
            ExcelImporter excel = new ExcelImporter();
            try
            {
                excel.Open(path);
                string[,] sheet = excel.GetSheet("GuildClassInfo", language);

                GuildClassInfo.list.Clear();
                // Rows 0 to 3 are skipped; data starts at row index 4.
                for (row = 4; row < sheet.GetLength(0); ++row)
                {
                    Values arg = new Values();

                    // An EOF marker in any letter case, or an empty first cell, ends the sheet; a
                    // first cell starting with '#' skips just that row. The empty test comes
                    // first, so indexing [0] never meets an empty string.
                    if (sheet[row, 0].ToUpper() == "EOF" || sheet[row, 0].Length == 0)
                        break;
                    else if (sheet[row, 0][0] == '#')
                        continue;

                    // col numbers the field being converted and is what the error message reports;
                    // from the second field on, the sheet column read is col + 1, and sheet column
                    // 1 is never read.
                    col = 0;
                    // Convert.ToInt16 throws on non-numeric text or on values outside
                    // -32768..32767; the catch below wraps that with the row and column.
                    arg.GuildClassIndex = Convert.ToInt16(sheet[row, 0]);
                    col = 1;
                    arg.Grade_Type = Convert.ToString(sheet[row, 2]);
                    col = 2;
                    arg.GuildClass = Convert.ToInt16(sheet[row, 3]);
                    col = 3;
                    arg.GuildClassName_Index = Convert.ToInt32(sheet[row, 4]);
                    col = 4;
                    // Linear scan for a repeated GuildClassIndex among the rows loaded so far; a
                    // repeat throws, and the catch rewraps it with this row's position.
                    foreach (var item in GuildClassInfo.list)
                    {
                        if (item.GuildClassIndex == arg.GuildClassIndex)
                            throw new Exception("GuildClassInfo.GuildClassIndex:" + item.GuildClassIndex.ToString() + ") Duplicated!!");
                    }
                    GuildClassInfo.Add(arg);
                }
            }
            catch (Exception e)
            {
                // Reports a one-based row and col as a letter counted from 'A': a failure
                // converting GuildClass at row index 7 has col 2 and reads "row:8 col:C".
                throw new Exception(" convert failure : excel(" + "WD_GuildClass" + ").sheet(" + "GuildClassInfo" + ") row:" + (row + 1).ToString() + " col:" + Convert.ToChar(col + 65) + "\n" + e.ToString());
            }
            excel.Dispose();
        }

        public static void ReadString(Dictionary<string, string> map)
        {
        }

        /// <summary>
        /// Writes each row as its own packet, reusing one Packet that is cleared before every row;
        /// the bytes go to stream back to back in list order.
        /// </summary>
        public static void WriteFile(Stream stream)
        {
            Packet packet = new Packet();
            foreach (var v in GuildClassInfo.list)
            {
                packet.clear();
                v.WritePacket(packet);
                // Each packet is marked valid after its contents are written and before its buffer
                // is copied out, and only getPacketSize bytes of that buffer are written.
                packet.setValidPacket(true);
                stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
            }
        }

        /// <summary>
        /// One GuildClassInfo row; as a Protocol it can be written to packets and rebuilt from
        /// them.
        /// </summary>
        [Serializable]
        public class Values : Protocol
        {
            public Int16 GuildClassIndex = 0;
            public string Grade_Type = string.Empty;
            public Int16 GuildClass = 0;
            public Int32 GuildClassName_Index = 0;

            public Values()
            {
            }

            public override Protocol Create()
            {
                return new GuildClassInfo.Values();
            }

            public override string repository_id()
            {
                return "TBL.WD_GuildClass.GuildClassInfo";
            }

            public override void Init()
            {
                GuildClassInfo.Values.Init(this);
            }

            /// <summary>
            /// Resets every field to the same defaults the field initialisers give a new instance.
            /// </summary>
            public static void Init(Values self)
            {

                self.GuildClassIndex = 0;
                self.Grade_Type = string.Empty;
                self.GuildClass = 0;
                self.GuildClassName_Index = 0;
            }

            /// <summary>
            /// Returns null until Factory.Init has registered the factory.
            /// </summary>
            public override ProtocolFactory factoryObject()
            {
                return GuildClassInfo.Values.Factory.Instance();
            }

            /// <summary>
            /// Copies all four fields; the string reference is shared, which is harmless because
            /// strings are immutable.
            /// </summary>
            public void CopyFrom(Values arg)
            {
                GuildClassIndex = arg.GuildClassIndex;
                Grade_Type = arg.Grade_Type;
                GuildClass = arg.GuildClass;
                GuildClassName_Index = arg.GuildClassName_Index;
            }

            /// <summary>
            /// True only when all four fields match; &amp;= evaluates every comparison, and the
            /// string comparison is by value, not by reference.
            /// </summary>
            public bool Compare(Values arg)
            {
                bool check = true;
                check &= GuildClassIndex == arg.GuildClassIndex;
                check &= Grade_Type == arg.Grade_Type;
                check &= GuildClass == arg.GuildClass;
                check &= GuildClassName_Index == arg.GuildClassName_Index;
                return check;
            }

            /// <summary>
            /// The base Protocol part goes first, then the row fields through Write.
            /// </summary>
            public override void WritePacket(Packet packet)
            {
                Protocol.Write(packet, (Protocol)this);

                Write(packet, this);
            }

            /// <summary>
            /// this cannot be passed by ref, so a local copy of the reference is used; Read fills
            /// this object's fields in place.
            /// </summary>
            public override void ReadPacket(Packet packet)
            {
                GuildClassInfo.Values args = this;
                Read(packet, ref args);
            }

            /// <summary>
            /// Field order here must stay in step with Read, or every field after the first
            /// difference is read wrongly.
            /// </summary>
            public static void Write(Packet packet, Values arg)
            {
                Protocol.Write(packet, arg.GuildClassIndex);
                Protocol.Write(packet, arg.Grade_Type);
                Protocol.Write(packet, arg.GuildClass);
                Protocol.Write(packet, arg.GuildClassName_Index);
            }

            public static void Read(Packet packet, ref Values arg)
            {
                Protocol.Read(packet, ref arg.GuildClassIndex);
                Protocol.Read(packet, ref arg.Grade_Type);
                Protocol.Read(packet, ref arg.GuildClass);
                Protocol.Read(packet, ref arg.GuildClassName_Index);
            }


            /// <summary>
            /// Creates empty Values for ProtocolBroker; registered in group WD_GuildClass with id
            /// 0, while GP uses 1 and Skill uses 2.
            /// </summary>
            public class Factory : ProtocolFactory
            {
                public static Factory selfInstance = null;

                public static void Init()
                {
                    // Registration happens once; later calls keep the existing instance.
                    if (selfInstance != null) return;

                    selfInstance = (Factory)ProtocolBroker.registProtocolFactory("WD_GuildClass", 0, new Factory());
                }

                public static Factory Instance()
                {
                    return selfInstance;
                }

                public override string repository_id()
                {
                    return "TBL.WD_GuildClass.GuildClassInfo";
                }

                public override Protocol Create()
                {
                    return new GuildClassInfo.Values();
                }
            }

        }

    }
    /// <summary>
    /// Same structure as GuildClassInfo, for rows with GuildClassIndex, GuildClass, LowerGP and
    /// UpperGP.
    /// </summary>
    public class GuildClassGP
    {
        public static List<Values> list = new List<Values>();
        public static Dictionary<short, Values> map = new Dictionary<short, Values>();

        public static void Add(Values item)
        {
            list.Add(item);
            map[item.GuildClassIndex] = item;
        }

        /// <summary>
        /// Same row rules as GuildClassInfo.ExcelLoad, reading sheet GuildClassGP; sheet columns 0,
        /// 2, 3 and 4 fill the four fields.
        /// </summary>
        public static void ExcelLoad(string path, string language)
        {
            int row = 0;
            int col = 0;
            ExcelImporter excel = new ExcelImporter();
            try
            {
                excel.Open(path);
                string[,] sheet = excel.GetSheet("GuildClassGP", language);

                GuildClassGP.list.Clear();
                for (row = 4; row < sheet.GetLength(0); ++row)
                {
                    Values arg = new Values();

                    if (sheet[row, 0].ToUpper() == "EOF" || sheet[row, 0].Length == 0)
                        break;
                    else if (sheet[row, 0][0] == '#')
                        continue;

                    col = 0;
                    arg.GuildClassIndex = Convert.ToInt16(sheet[row, 0]);
                    col = 1;
                    arg.GuildClass = Convert.ToInt16(sheet[row, 2]);
                    col = 2;
                    // Convert.ToInt32 accepts -2147483648..2147483647; anything else throws and is
                    // reported with col 2 or 3.
                    arg.LowerGP = Convert.ToInt32(sheet[row, 3]);
                    col = 3;
                    arg.UpperGP = Convert.ToInt32(sheet[row, 4]);
                    col = 4;
                    foreach (var item in GuildClassGP.list)
                    {
                        if (item.GuildClassIndex == arg.GuildClassIndex)
                            throw new Exception("GuildClassGP.GuildClassIndex:" + item.GuildClassIndex.ToString() + ") Duplicated!!");
                    }
                    GuildClassGP.Add(arg);
                }
            }
            catch (Exception e)
            {
                // A bad UpperGP at row index 10 is reported as "row:11 col:D", since col is 3 at
                // that point.
                throw new Exception(" convert failure : excel(" + "WD_GuildClass" + ").sheet(" + "GuildClassGP" + ") row:" + (row + 1).ToString() + " col:" + Convert.ToChar(col + 65) + "\n" + e.ToString());
            }
            excel.Dispose();
        }

        public static void ReadString(Dictionary<string, string> map)
        {
        }

        public static void WriteFile(Stream stream)
        {
            Packet packet = new Packet();
            foreach (var v in GuildClassGP.list)
            {
                packet.clear();
                v.WritePacket(packet);
                packet.setValidPacket(true);
                stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
            }
        }

        /// <summary>
        /// One GuildClassGP row, written and read as four fields in declaration order.
        /// </summary>
        [Serializable]
        public class Values : Protocol
        {
            public Int16 GuildClassIndex = 0;
            public Int16 GuildClass = 0;
            public Int32 LowerGP = 0;
            public Int32 UpperGP = 0;

            public Values()
            {
            }

            public override Protocol Create()
            {
                return new GuildClassGP.Values();
            }

            public override string repository_id()
            {
                return "TBL.WD_GuildClass.GuildClassGP";
            }

            public override void Init()
            {
                GuildClassGP.Values.Init(this);
            }

            public static void Init(Values self)
            {

                self.GuildClassIndex = 0;
                self.GuildClass = 0;
                self.LowerGP = 0;
                self.UpperGP = 0;
            }

            public override ProtocolFactory factoryObject()
            {
                return GuildClassGP.Values.Factory.Instance();
            }

            public void CopyFrom(Values arg)
            {
                GuildClassIndex = arg.GuildClassIndex;
                GuildClass = arg.GuildClass;
                LowerGP = arg.LowerGP;
                UpperGP = arg.UpperGP;
            }

            public bool Compare(Values arg)
            {
                bool check = true;
                check &= GuildClassIndex == arg.GuildClassIndex;
                check &= GuildClass == arg.GuildClass;
                check &= LowerGP == arg.LowerGP;
                check &= UpperGP == arg.UpperGP;
                return check;
            }

            public override void WritePacket(Packet packet)
            {
                Protocol.Write(packet, (Protocol)this);

                Write(packet, this);
            }

            public override void ReadPacket(Packet packet)
            {
                GuildClassGP.Values args = this;
                Read(packet, ref args);
            }

            public static void Write(Packet packet, Values arg)
            {
                Protocol.Write(packet, arg.GuildClassIndex);
                Protocol.Write(packet, arg.GuildClass);
                Protocol.Write(packet, arg.LowerGP);
                Protocol.Write(packet, arg.UpperGP);
            }

            public static void Read(Packet packet, ref Values arg)
            {
                Protocol.Read(packet, ref arg.GuildClassIndex);
                Protocol.Read(packet, ref arg.GuildClass);
                Protocol.Read(packet, ref arg.LowerGP);
                Protocol.Read(packet, ref arg.UpperGP);
            }


            public class Factory : ProtocolFactory
            {
                public static Factory selfInstance = null;

                public static void Init()
                {
                    if (selfInstance != null) return;

                    // Registered with id 1 in the WD_GuildClass group.
                    selfInstance = (Factory)ProtocolBroker.registProtocolFactory("WD_GuildClass", 1, new Factory());
                }

                public static Factory Instance()
                {
                    return selfInstance;
                }

                public override string repository_id()
                {
                    return "TBL.WD_GuildClass.GuildClassGP";
                }

                public override Protocol Create()
                {
                    return new GuildClassGP.Values();
                }
            }

        }

    }
    /// <summary>
    /// Same structure again, for rows carrying three skill indexes and a RentalHero_RewardSoul
    /// value.
    /// </summary>
    public class GuildClassSkill
    {
        public static List<Values> list = new List<Values>();
        public static Dictionary<short, Values> map = new Dictionary<short, Values>();

        public static void Add(Values item)
        {
            list.Add(item);
            map[item.GuildClassIndex] = item;
        }

        /// <summary>
        /// Reads sheet GuildClassSkill; columns 3, 4 and 5 fill Skill_Indexs[0..2] and column 6
        /// fills RentalHero_RewardSoul.
        /// </summary>
        public static void ExcelLoad(string path, string language)
        {
            int row = 0;
            int col = 0;
            ExcelImporter excel = new ExcelImporter();
            try
            {
                excel.Open(path);
                string[,] sheet = excel.GetSheet("GuildClassSkill", language);

                GuildClassSkill.list.Clear();
                for (row = 4; row < sheet.GetLength(0); ++row)
                {
                    Values arg = new Values();

                    if (sheet[row, 0].ToUpper() == "EOF" || sheet[row, 0].Length == 0)
                        break;
                    else if (sheet[row, 0][0] == '#')
                        continue;

                    col = 0;
                    arg.GuildClassIndex = Convert.ToInt16(sheet[row, 0]);
                    col = 1;
                    arg.GuildClass = Convert.ToInt16(sheet[row, 2]);
                    col = 2;
                    arg.Skill_Indexs[0] = Convert.ToInt32(sheet[row, 3]);
                    col = 3;
                    arg.Skill_Indexs[1] = Convert.ToInt32(sheet[row, 4]);
                    col = 4;
                    arg.Skill_Indexs[2] = Convert.ToInt32(sheet[row, 5]);
                    col = 5;
                    arg.RentalHero_RewardSoul = Convert.ToInt32(sheet[row, 6]);
                    col = 6;
                    foreach (var item in GuildClassSkill.list)
                    {
                        if (item.GuildClassIndex == arg.GuildClassIndex)
                            throw new Exception("GuildClassSkill.GuildClassIndex:" + item.GuildClassIndex.ToString() + ") Duplicated!!");
                    }
                    GuildClassSkill.Add(arg);
                }
            }
            catch (Exception e)
            {
                // col runs from 0 to 5 here, so errors name columns A to F; a bad
                // RentalHero_RewardSoul at row index 4 reads "row:5 col:F".
                throw new Exception(" convert failure : excel(" + "WD_GuildClass" + ").sheet(" + "GuildClassSkill" + ") row:" + (row + 1).ToString() + " col:" + Convert.ToChar(col + 65) + "\n" + e.ToString());
            }
            excel.Dispose();
        }

        public static void ReadString(Dictionary<string, string> map)
        {
        }

        public static void WriteFile(Stream stream)
        {
            Packet packet = new Packet();
            foreach (var v in GuildClassSkill.list)
            {
                packet.clear();
                v.WritePacket(packet);
                packet.setValidPacket(true);
                stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
            }
        }

        [Serializable]
        public class Values : Protocol
        {
            public Int16 GuildClassIndex = 0;
            public Int16 GuildClass = 0;
            /// <summary>
            /// Holds three entries after construction or Init; ExcelLoad and CopyFrom write into
            /// slots 0 to 2 directly.
            /// </summary>
            public Int32[] Skill_Indexs = new Int32[3];
            public Int32 RentalHero_RewardSoul = 0;

            public Values()
            {
            }

            public override Protocol Create()
            {
                return new GuildClassSkill.Values();
            }

            public override string repository_id()
            {
                return "TBL.WD_GuildClass.GuildClassSkill";
            }

            public override void Init()
            {
                GuildClassSkill.Values.Init(this);
            }

            public static void Init(Values self)
            {

                self.GuildClassIndex = 0;
                self.GuildClass = 0;
                // Allocates a fresh array instead of zeroing the old one, so an array shared with
                // another object is left as it was.
                self.Skill_Indexs = new Int32[3];
                self.RentalHero_RewardSoul = 0;
            }

            public override ProtocolFactory factoryObject()
            {
                return GuildClassSkill.Values.Factory.Instance();
            }

            /// <summary>
            /// Copies the array element by element into this object's own array, so the two objects
            /// never end up sharing it.
            /// </summary>
            public void CopyFrom(Values arg)
            {
                GuildClassIndex = arg.GuildClassIndex;
                GuildClass = arg.GuildClass;
                Skill_Indexs[0] = arg.Skill_Indexs[0];
                Skill_Indexs[1] = arg.Skill_Indexs[1];
                Skill_Indexs[2] = arg.Skill_Indexs[2];
                RentalHero_RewardSoul = arg.RentalHero_RewardSoul;
            }

            public bool Compare(Values arg)
            {
                bool check = true;
                check &= GuildClassIndex == arg.GuildClassIndex;
                check &= GuildClass == arg.GuildClass;
                check &= Skill_Indexs[0] == arg.Skill_Indexs[0];
                check &= Skill_Indexs[1] == arg.Skill_Indexs[1];
                check &= Skill_Indexs[2] == arg.Skill_Indexs[2];
                check &= RentalHero_RewardSoul == arg.RentalHero_RewardSoul;
                return check;
            }

            public override void WritePacket(Packet packet)
            {
                Protocol.Write(packet, (Protocol)this);

                Write(packet, this);
            }

            public override void ReadPacket(Packet packet)
            {
                GuildClassSkill.Values args = this;
                Read(packet, ref args);
            }

            /// <summary>
            /// The array goes out as an Int32 count followed by its elements: {101, 102, 103}
            /// writes 3, 101, 102, 103.
            /// </summary>
            public static void Write(Packet packet, Values arg)
            {
                Protocol.Write(packet, arg.GuildClassIndex);
                Protocol.Write(packet, arg.GuildClass);
                Protocol.Write(packet, arg.Skill_Indexs.Length);
                foreach (var v in arg.Skill_Indexs)
                    Protocol.Write(packet, v);
                Protocol.Write(packet, arg.RentalHero_RewardSoul);
            }

            public static void Read(Packet packet, ref Values arg)
            {
                Protocol.Read(packet, ref arg.GuildClassIndex);
                Protocol.Read(packet, ref arg.GuildClass);
                // The count read decides how many slots of the existing array are filled; a count
                // above its length of 3 would throw IndexOutOfRangeException.
                int capacity_of_Skill_Indexs = 0;
                Protocol.Read(packet, ref capacity_of_Skill_Indexs);
                for (int i = 0; i < capacity_of_Skill_Indexs; ++i)
                    Protocol.Read(packet, ref arg.Skill_Indexs[i]);
                Protocol.Read(packet, ref arg.RentalHero_RewardSoul);
            }


            public class Factory : ProtocolFactory
            {
                public static Factory selfInstance = null;

                public static void Init()
                {
                    if (selfInstance != null) return;

                    // Registered with id 2 in the WD_GuildClass group.
                    selfInstance = (Factory)ProtocolBroker.registProtocolFactory("WD_GuildClass", 2, new Factory());
                }

                public static Factory Instance()
                {
                    return selfInstance;
                }

                public override string repository_id()
                {
                    return "TBL.WD_GuildClass.GuildClassSkill";
                }

                public override Protocol Create()
                {
                    return new GuildClassSkill.Values();
                }
            }

        }

    }
}
