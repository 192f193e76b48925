/*
 * Holds the minigame data tables in static lists and index maps. It fills them either from
 * spreadsheet sheets or from a packed byte stream, and writes them back out as packets. Each table
 * class pairs a serializable record (Values) with three things: a factory registered with
 * ReaL.ProtocolBroker under the "WD_Minigame" group and a per-table number, a static list and a
 * static map. On the build path, ExcelLoad fills the containers, WriteFile serializes each table
 * in turn into a temporary file, and CheckReplaceFile copies that file over WD_Minigame.bytes only
 * when its bytes differ. On the load path, ReadStream first calls Init, then turns the stream into
 * packets, has the broker create each record and routes it to its table by repository_id.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace TBL.WD_Minigame
{
    //! MIniGamePoint
    public class MIniGamePoint
    {
        //! Values
        [System.Serializable]
        public class Values : ReaL.Protocol
        {
            /// <summary>
            /// Index is the row key: ExcelLoad reads it from column 0, rejects a second row with
            /// the same value, and Add files the record under it in map.
            /// </summary>
            public int	Index;
            /// <summary>
            /// Defaults to the empty string, so a fresh record starts with no null here, and Init
            /// resets it to the same value.
            /// </summary>
            public string	Type = string.Empty;
            public int	Value;

            //! create protocol object
            public override ReaL.Protocol Create() { return new Values();}

            //! return id of protocol
            public override string repository_id() { return "TBL.WD_Minigame.MIniGamePoint";}

            //! Init
            public override void Init() {MIniGamePoint.Values.Init(this);}

            //! init
            public static void Init(Values self)
            {
                // Resets every field to zero or empty; the instance Init override routes here, so
                // both paths give the same state.
                self.Index = 0;
                self.Type = string.Empty;
                self.Value = 0;
            }

            //! factoryObject
            public override ReaL.ProtocolFactory factoryObject() { return MIniGamePoint.Values.Factory.Instance();}

            //! copy member from target object
            public void CopyFrom(Values arg)
            {
                // Type is shared by reference, which cannot leak changes because strings are
                // immutable; after CopyFrom, Compare(arg) returns true.
                Index = arg.Index;
                Type = arg.Type;
                Value = arg.Value;
            }

            //! compare member from target object
            public bool Compare(Values arg)
            {
                // The non-short-circuit &= compares every field even after a mismatch, and string
                // == compares text, so two distinct strings with equal text count as equal.
                bool exit_value = true;
                exit_value &= Index == arg.Index;
                exit_value &= Type == arg.Type;
                exit_value &= Value == arg.Value;
                return exit_value;
            }

            //! WritePacket
            public override void WritePacket(ReaL.Packet packet)
            {
                // The protocol's base data goes into the packet first, then the fields through
                // Write, so one call yields a complete record that WriteFile can emit.
                ReaL.Protocol.Write(packet, (ReaL.Protocol)this);
                Write(packet, this);
            }

            //! ReadPacket
            public override void ReadPacket(ReaL.Packet packet)
            {
                // In a class, this cannot be passed by ref, so a local copy of the reference is
                // used; because Values is a class, Read still fills this same object.
                Values self = this;
                Read(packet, ref self);
            }

            //! Write
            public static void Write(ReaL.Packet packet, Values arg)
            {
                // This field order is the wire format. Read must take Index, Type and Value in the
                // same order, and adding or moving a field on only one side shifts every later
                // value.
                ReaL.Protocol.Write(packet, arg.Index);
                ReaL.Protocol.Write(packet, arg.Type);
                ReaL.Protocol.Write(packet, arg.Value);
            }

            //! Read
            public static void Read(ReaL.Packet packet, ref Values arg)
            {
                // Fills the object that arg refers to, in the order Write emitted the fields.
                ReaL.Protocol.Read(packet, ref arg.Index);
                ReaL.Protocol.Read(packet, ref arg.Type);
                ReaL.Protocol.Read(packet, ref arg.Value);
            }

            //! Factory
            public class Factory : ReaL.ProtocolFactory
            {
                /// <summary>
                /// Stays null until Init registers the factory, so Instance and factoryObject
                /// return null before Loader.Init has run.
                /// </summary>
                public static Values.Factory selfInstance = null;
                public static void Init()
                {
                    // Repeated calls return at once, so Loader.Init can run many times without
                    // registering again.
                    if (selfInstance != null) return;
                    // Registers under group "WD_Minigame" with number 0; the other two tables in
                    // this file use 1 and 2. The broker's return value is cast back and kept as
                    // the singleton.
                    selfInstance = (Values.Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_Minigame", 0, new Values.Factory());
                }

                public static Values.Factory Instance() { return selfInstance;}

                /// <summary>
                /// Same string as Values.repository_id.
                /// </summary>
                public override string repository_id() { return "TBL.WD_Minigame.MIniGamePoint";}

                public override ReaL.Protocol Create() { return new Values();}
            }
        }

        /// <summary>
        /// Both containers are static and shared by every caller: list keeps rows in load order,
        /// and map gives lookup by Index.
        /// </summary>
        public static List<Values> list = new List<Values>();
        public static Dictionary<int,Values> map = new Dictionary<int,Values>();

        //! Add
        public static void Add(Values item)
        {
            list.Add(item);
            // The indexer overwrites: a second record with an existing Index stays in list
            // twice-over but only the later one is in map. ExcelLoad throws before that can
            // happen; ReadStream does no such check.
            map[item.Index] = item;
        }

        //! Excel Import Load
        public static void ExcelLoad(string path,string language, string languageType)
        {
            // Declared outside the try so the catch can report where conversion stopped.
            int i=0;
            int j=0;
            ExcelImporter excel = new ExcelImporter();
            try
            {
                excel.Open(path);
                string[,] sheet = excel.GetSheet("MIniGamePoint", language);

                // Only list is cleared here, so the duplicate check below sees only rows from this
                // sheet.
                list.Clear();
                // Rows 0 to 3 are skipped, so data begins at the fifth spreadsheet row.
                for (i=4;i<sheet.GetLength(0);++i)
                {
                    var row = new Values();
                    // The first cell decides the row: "EOF" in any letter case, or an empty cell,
                    // ends the table, so no row below it is read.
                    if (sheet[i,0].ToUpper() == "EOF" || sheet[i,0].Length == 0) break;
                    // A leading '#' marks a comment row, which is skipped while loading goes on.
                    if (sheet[i,0][0] == '#') continue;
                    // Column 1 is never read; Index, Type and Value come from columns 0, 2 and 3.
                    // Convert.ToInt32 throws on text that is not an integer, such as "12a" or "",
                    // and the catch below handles it.
                    row.Index	= Convert.ToInt32(sheet[i,0]);j++;
                    row.Type	= Convert.ToString(sheet[i,2]);j++;
                    row.Value 	= Convert.ToInt32( sheet[i,3]);j++;
                    //! Check duplicated
                    foreach (var u in list)
                    {
                        // A linear scan over the rows already loaded, so a sheet of n rows costs
                        // about n*n/2 comparisons. The throw is caught below and rewrapped with
                        // the row number.
                        if (u.Index==row.Index) throw new Exception("MIniGamePoint.Index:" + u.Index + ") Duplicated!!");
                    }
                    //! Add
                    Add(row);
                }
            }
            catch (Exception ex)
            {
                // i+1 turns the zero-based index into the spreadsheet's row number, so a failure
                // at i = 4 reports row 5. The inner exception's text is appended so its cause is
                // kept.
                throw new Exception(" convert failure : excel(WD_Minigame).sheet(MIniGamePoint) row:" + (i+1) + " col:" + Convert.ToChar(j+65)+ "\n"+ex.ToString());
            }
            // Reached only when the try block completes without throwing.
            excel.Dispose();
        }


        //! Read String Tables
        public static void ReadString(Dictionary<string,string> map)
        {
        }

        //! WriteFile
        public static void WriteFile(Stream stream)
        {
            // One packet is reused for every record, and clear empties it before each write.
            var packet = new ReaL.Packet();
            foreach(var u in list)
            {
                packet.clear();
                u.WritePacket(packet);
                // The packet is marked valid before its buffer is copied out. Only getPacketSize
                // bytes go to the stream, so records sit back to back in list order with nothing
                // between them.
                packet.setValidPacket(true);
                stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
            }
        }
    }

    //! MiniGameManager
    public class MiniGameManager
    {
        //! Values
        [System.Serializable]
        public class Values : ReaL.Protocol
        {
            /// <summary>
            /// Index is the key for the duplicate check and for map, as in MIniGamePoint.
            /// </summary>
            public int	Index;
            public string	Type = string.Empty;
            public int	Gauge;
            public int	FreeTime;
            public int	PlayTime;
            public int	Items;
            public int	Items2;
            public int	Items3;
            public int	Items4;
            public int	Items5;
            public int	Items6;

            //! create protocol object
            public override ReaL.Protocol Create() { return new Values();}

            //! return id of protocol
            public override string repository_id() { return "TBL.WD_Minigame.MiniGameManager";}

            //! Init
            public override void Init() {MiniGameManager.Values.Init(this);}

            //! init
            public static void Init(Values self)
            {
                self.Index = 0;
                self.Type = string.Empty;
                self.Gauge = 0;
                self.FreeTime = 0;
                self.PlayTime = 0;
                self.Items = 0;
                self.Items2 = 0;
                self.Items3 = 0;
                self.Items4 = 0;
                self.Items5 = 0;
                self.Items6 = 0;
            }

            //! factoryObject
            public override ReaL.ProtocolFactory factoryObject() { return MiniGameManager.Values.Factory.Instance();}

            //! copy member from target object
            public void CopyFrom(Values arg)
            {
                Index = arg.Index;
                Type = arg.Type;
                Gauge = arg.Gauge;
                FreeTime = arg.FreeTime;
                PlayTime = arg.PlayTime;
                Items = arg.Items;
                Items2 = arg.Items2;
                Items3 = arg.Items3;
                Items4 = arg.Items4;
                Items5 = arg.Items5;
                Items6 = arg.Items6;
            }

            //! compare member from target object
            public bool Compare(Values arg)
            {
                // Compares all eleven fields without short-circuiting; Type is compared by text.
                bool exit_value = true;
                exit_value &= Index == arg.Index;
                exit_value &= Type == arg.Type;
                exit_value &= Gauge == arg.Gauge;
                exit_value &= FreeTime == arg.FreeTime;
                exit_value &= PlayTime == arg.PlayTime;
                exit_value &= Items == arg.Items;
                exit_value &= Items2 == arg.Items2;
                exit_value &= Items3 == arg.Items3;
                exit_value &= Items4 == arg.Items4;
                exit_value &= Items5 == arg.Items5;
                exit_value &= Items6 == arg.Items6;
                return exit_value;
            }

            //! WritePacket
            public override void WritePacket(ReaL.Packet packet)
            {
                // Base protocol data first, then the eleven fields through Write.
                ReaL.Protocol.Write(packet, (ReaL.Protocol)this);
                Write(packet, this);
            }

            //! ReadPacket
            public override void ReadPacket(ReaL.Packet packet)
            {
                // A local copy of this is needed to pass it by ref; the same object is filled.
                Values self = this;
                Read(packet, ref self);
            }

            //! Write
            public static void Write(ReaL.Packet packet, Values arg)
            {
                // The wire order of the eleven fields; Read below must stay in this exact
                // sequence.
                ReaL.Protocol.Write(packet, arg.Index);
                ReaL.Protocol.Write(packet, arg.Type);
                ReaL.Protocol.Write(packet, arg.Gauge);
                ReaL.Protocol.Write(packet, arg.FreeTime);
                ReaL.Protocol.Write(packet, arg.PlayTime);
                ReaL.Protocol.Write(packet, arg.Items);
                ReaL.Protocol.Write(packet, arg.Items2);
                ReaL.Protocol.Write(packet, arg.Items3);
                ReaL.Protocol.Write(packet, arg.Items4);
                ReaL.Protocol.Write(packet, arg.Items5);
                ReaL.Protocol.Write(packet, arg.Items6);
            }

            //! Read
            public static void Read(ReaL.Packet packet, ref Values arg)
            {
                // Mirrors Write field for field; a mismatch would misread everything after it.
                ReaL.Protocol.Read(packet, ref arg.Index);
                ReaL.Protocol.Read(packet, ref arg.Type);
                ReaL.Protocol.Read(packet, ref arg.Gauge);
                ReaL.Protocol.Read(packet, ref arg.FreeTime);
                ReaL.Protocol.Read(packet, ref arg.PlayTime);
                ReaL.Protocol.Read(packet, ref arg.Items);
                ReaL.Protocol.Read(packet, ref arg.Items2);
                ReaL.Protocol.Read(packet, ref arg.Items3);
                ReaL.Protocol.Read(packet, ref arg.Items4);
                ReaL.Protocol.Read(packet, ref arg.Items5);
                ReaL.Protocol.Read(packet, ref arg.Items6);
            }

            //! Factory
            public class Factory : ReaL.ProtocolFactory
            {
                public static Values.Factory selfInstance = null;
                public static void Init()
                {
                    if (selfInstance != null) return;
                    // Same idempotent registration as MIniGamePoint, with number 1 in the
                    // "WD_Minigame" group.
                    selfInstance = (Values.Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_Minigame", 1, new Values.Factory());
                }

                public static Values.Factory Instance() { return selfInstance;}

                public override string repository_id() { return "TBL.WD_Minigame.MiniGameManager";}

                public override ReaL.Protocol Create() { return new Values();}
            }
        }

        public static List<Values> list = new List<Values>();
        public static Dictionary<int,Values> map = new Dictionary<int,Values>();

        //! Add
        public static void Add(Values item)
        {
            list.Add(item);
            // Overwrites any map entry with the same Index while list keeps both.
            map[item.Index] = item;
        }

        //! Excel Import Load
        public static void ExcelLoad(string path,string language, string languageType)
        {
            int i=0;
            int j=0;
            ExcelImporter excel = new ExcelImporter();
            try
            {
                excel.Open(path);
                string[,] sheet = excel.GetSheet("MiniGameManager", language);

                // Clears only list, so the duplicate scan covers only this sheet's rows.
                list.Clear();
                // Skips rows 0 to 3, as in the other tables.
                for (i=4;i<sheet.GetLength(0);++i)
                {
                    var row = new Values();
                    if (sheet[i,0].ToUpper() == "EOF" || sheet[i,0].Length == 0) break;
                    if (sheet[i,0][0] == '#') continue;
                    // Columns 2 to 11 fill Type through Items6 in order, and column 1 is skipped.
                    // Each ToInt32 throws on non-integer text, including an empty cell in a
                    // non-key column.
                    row.Index	= Convert.ToInt32(sheet[i,0]);j++;
                    row.Type	= Convert.ToString(sheet[i,2]);j++;
                    row.Gauge 	= Convert.ToInt32( sheet[i,3]);j++;
                    row.FreeTime 	= Convert.ToInt32( sheet[i,4]);j++;
                    row.PlayTime 	= Convert.ToInt32( sheet[i,5]);j++;
                    row.Items 	= Convert.ToInt32( sheet[i,6]);j++;
                    row.Items2 	= Convert.ToInt32( sheet[i,7]);j++;
                    row.Items3 	= Convert.ToInt32( sheet[i,8]);j++;
                    row.Items4 	= Convert.ToInt32( sheet[i,9]);j++;
                    row.Items5 	= Convert.ToInt32( sheet[i,10]);j++;
                    row.Items6 	= Convert.ToInt32( sheet[i,11]);j++;
                    //! Check duplicated
                    foreach (var u in list)
                    {
                        // Linear scan; the throw is turned into the row-tagged error below.
                        if (u.Index==row.Index) throw new Exception("MiniGameManager.Index:" + u.Index + ") Duplicated!!");
                    }
                    //! Add
                    Add(row);
                }
            }
            catch (Exception ex)
            {
                // Reports the one-based spreadsheet row: i = 9 gives row 10.
                throw new Exception(" convert failure : excel(WD_Minigame).sheet(MiniGameManager) row:" + (i+1) + " col:" + Convert.ToChar(j+65)+ "\n"+ex.ToString());
            }
            excel.Dispose();
        }


        //! Read String Tables
        public static void ReadString(Dictionary<string,string> map)
        {
        }

        //! WriteFile
        public static void WriteFile(Stream stream)
        {
            var packet = new ReaL.Packet();
            foreach(var u in list)
            {
                // The packet is cleared so no bytes from the previous record remain.
                packet.clear();
                u.WritePacket(packet);
                packet.setValidPacket(true);
                stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
            }
        }
    }

    //! MiniGameReward
    public class MiniGameReward
    {
        //! Values
        [System.Serializable]
        public class Values : ReaL.Protocol
        {
            public int	Index;
            public int	RandomBox;
            public int	Gold_ItemIndex;
            /// <summary>
            /// The three Drop_ fields for gold, mana and soul are float, but Drop_Crystal is int,
            /// so the sheet's column 10 must hold a whole number.
            /// </summary>
            public float	Drop_Gold;
            public int	Mana_ItemIndex;
            public float	Drop_Mana;
            public int	Soul_ItemIndex;
            public float	Drop_Soul;
            public int	Crystal_ItemIndex;
            public int	Drop_Crystal;
            public int	Item_ItemIndex;
            public int	Stone_ItemIndex;
            public int	Gem_ItemIndex;

            //! create protocol object
            public override ReaL.Protocol Create() { return new Values();}

            //! return id of protocol
            public override string repository_id() { return "TBL.WD_Minigame.MiniGameReward";}

            //! Init
            public override void Init() {MiniGameReward.Values.Init(this);}

            //! init
            public static void Init(Values self)
            {
                // Floats reset to 0f and ints to 0, so a fresh or reinitialized record holds no
                // drops.
                self.Index = 0;
                self.RandomBox = 0;
                self.Gold_ItemIndex = 0;
                self.Drop_Gold = 0f;
                self.Mana_ItemIndex = 0;
                self.Drop_Mana = 0f;
                self.Soul_ItemIndex = 0;
                self.Drop_Soul = 0f;
                self.Crystal_ItemIndex = 0;
                self.Drop_Crystal = 0;
                self.Item_ItemIndex = 0;
                self.Stone_ItemIndex = 0;
                self.Gem_ItemIndex = 0;
            }

            //! factoryObject
            public override ReaL.ProtocolFactory factoryObject() { return MiniGameReward.Values.Factory.Instance();}

            //! copy member from target object
            public void CopyFrom(Values arg)
            {
                Index = arg.Index;
                RandomBox = arg.RandomBox;
                Gold_ItemIndex = arg.Gold_ItemIndex;
                Drop_Gold = arg.Drop_Gold;
                Mana_ItemIndex = arg.Mana_ItemIndex;
                Drop_Mana = arg.Drop_Mana;
                Soul_ItemIndex = arg.Soul_ItemIndex;
                Drop_Soul = arg.Drop_Soul;
                Crystal_ItemIndex = arg.Crystal_ItemIndex;
                Drop_Crystal = arg.Drop_Crystal;
                Item_ItemIndex = arg.Item_ItemIndex;
                Stone_ItemIndex = arg.Stone_ItemIndex;
                Gem_ItemIndex = arg.Gem_ItemIndex;
            }

            //! compare member from target object
            public bool Compare(Values arg)
            {
                bool exit_value = true;
                exit_value &= Index == arg.Index;
                exit_value &= RandomBox == arg.RandomBox;
                exit_value &= Gold_ItemIndex == arg.Gold_ItemIndex;
                // Float fields use exact ==, so values that differ only in their last bit compare
                // as different.
                exit_value &= Drop_Gold == arg.Drop_Gold;
                exit_value &= Mana_ItemIndex == arg.Mana_ItemIndex;
                exit_value &= Drop_Mana == arg.Drop_Mana;
                exit_value &= Soul_ItemIndex == arg.Soul_ItemIndex;
                exit_value &= Drop_Soul == arg.Drop_Soul;
                exit_value &= Crystal_ItemIndex == arg.Crystal_ItemIndex;
                exit_value &= Drop_Crystal == arg.Drop_Crystal;
                exit_value &= Item_ItemIndex == arg.Item_ItemIndex;
                exit_value &= Stone_ItemIndex == arg.Stone_ItemIndex;
                exit_value &= Gem_ItemIndex == arg.Gem_ItemIndex;
                return exit_value;
            }

            //! WritePacket
            public override void WritePacket(ReaL.Packet packet)
            {
                // Base protocol data first, then the thirteen fields through Write.
                ReaL.Protocol.Write(packet, (ReaL.Protocol)this);
                Write(packet, this);
            }

            //! ReadPacket
            public override void ReadPacket(ReaL.Packet packet)
            {
                Values self = this;
                Read(packet, ref self);
            }

            //! Write
            public static void Write(ReaL.Packet packet, Values arg)
            {
                ReaL.Protocol.Write(packet, arg.Index);
                ReaL.Protocol.Write(packet, arg.RandomBox);
                ReaL.Protocol.Write(packet, arg.Gold_ItemIndex);
                // Each field uses the Protocol.Write overload for its own type, so Read must use a
                // variable of the same type at the same position.
                ReaL.Protocol.Write(packet, arg.Drop_Gold);
                ReaL.Protocol.Write(packet, arg.Mana_ItemIndex);
                ReaL.Protocol.Write(packet, arg.Drop_Mana);
                ReaL.Protocol.Write(packet, arg.Soul_ItemIndex);
                ReaL.Protocol.Write(packet, arg.Drop_Soul);
                ReaL.Protocol.Write(packet, arg.Crystal_ItemIndex);
                ReaL.Protocol.Write(packet, arg.Drop_Crystal);
                ReaL.Protocol.Write(packet, arg.Item_ItemIndex);
                ReaL.Protocol.Write(packet, arg.Stone_ItemIndex);
                ReaL.Protocol.Write(packet, arg.Gem_ItemIndex);
            }

            //! Read
            public static void Read(ReaL.Packet packet, ref Values arg)
            {
                // Reads the thirteen fields in the same order and types as Write.
                ReaL.Protocol.Read(packet, ref arg.Index);
                ReaL.Protocol.Read(packet, ref arg.RandomBox);
                ReaL.Protocol.Read(packet, ref arg.Gold_ItemIndex);
                ReaL.Protocol.Read(packet, ref arg.Drop_Gold);
                ReaL.Protocol.Read(packet, ref arg.Mana_ItemIndex);
                ReaL.Protocol.Read(packet, ref arg.Drop_Mana);
                ReaL.Protocol.Read(packet, ref arg.Soul_ItemIndex);
                ReaL.Protocol.Read(packet, ref arg.Drop_Soul);
                ReaL.Protocol.Read(packet, ref arg.Crystal_ItemIndex);
                ReaL.Protocol.Read(packet, ref arg.Drop_Crystal);
                ReaL.Protocol.Read(packet, ref arg.Item_ItemIndex);
                ReaL.Protocol.Read(packet, ref arg.Stone_ItemIndex);
                ReaL.Protocol.Read(packet, ref arg.Gem_ItemIndex);
            }

            //! Factory
            public class Factory : ReaL.ProtocolFactory
            {
                public static Values.Factory selfInstance = null;
                public static void Init()
                {
                    if (selfInstance != null) return;
                    // Registers with number 2 in the "WD_Minigame" group; later calls return
                    // early.
                    selfInstance = (Values.Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_Minigame", 2, new Values.Factory());
                }

                public static Values.Factory Instance() { return selfInstance;}

                public override string repository_id() { return "TBL.WD_Minigame.MiniGameReward";}

                public override ReaL.Protocol Create() { return new Values();}
            }
        }

        public static List<Values> list = new List<Values>();
        public static Dictionary<int,Values> map = new Dictionary<int,Values>();

        //! Add
        public static void Add(Values item)
        {
            list.Add(item);
            // Same overwrite rule as the other tables: the last record added for an Index wins in
            // map.
            map[item.Index] = item;
        }

        //! Excel Import Load
        public static void ExcelLoad(string path,string language, string languageType)
        {
            int i=0;
            int j=0;
            ExcelImporter excel = new ExcelImporter();
            try
            {
                excel.Open(path);
                string[,] sheet = excel.GetSheet("MiniGameReward", language);

                list.Clear();
                // Data begins at the fifth spreadsheet row, as in the other sheets.
                for (i=4;i<sheet.GetLength(0);++i)
                {
                    var row = new Values();
                    if (sheet[i,0].ToUpper() == "EOF" || sheet[i,0].Length == 0) break;
                    if (sheet[i,0][0] == '#') continue;
                    // Index comes from column 0; column 1 is skipped, and columns 2 to 13 fill the
                    // remaining twelve fields in order.
                    row.Index	= Convert.ToInt32(sheet[i,0]);j++;
                    row.RandomBox 	= Convert.ToInt32( sheet[i,2]);j++;
                    row.Gold_ItemIndex	= Convert.ToInt32(sheet[i,3]);j++;
                    // Convert.ToSingle uses the current culture, so "0.5" parses as one half only
                    // where the decimal separator is a period.
                    row.Drop_Gold 	= Convert.ToSingle(sheet[i,4]);j++;
                    row.Mana_ItemIndex	= Convert.ToInt32(sheet[i,5]);j++;
                    row.Drop_Mana 	= Convert.ToSingle(sheet[i,6]);j++;
                    row.Soul_ItemIndex	= Convert.ToInt32(sheet[i,7]);j++;
                    row.Drop_Soul 	= Convert.ToSingle(sheet[i,8]);j++;
                    row.Crystal_ItemIndex	= Convert.ToInt32(sheet[i,9]);j++;
                    // ToInt32 on a string rejects fractions, so "1.5" here throws FormatException
                    // and is reported with its row.
                    row.Drop_Crystal 	= Convert.ToInt32( sheet[i,10]);j++;
                    row.Item_ItemIndex	= Convert.ToInt32(sheet[i,11]);j++;
                    row.Stone_ItemIndex	= Convert.ToInt32(sheet[i,12]);j++;
                    row.Gem_ItemIndex	= Convert.ToInt32(sheet[i,13]);j++;
                    //! Check duplicated
                    foreach (var u in list)
                    {
                        // Duplicate Index values stop the load for this sheet.
                        if (u.Index==row.Index) throw new Exception("MiniGameReward.Index:" + u.Index + ") Duplicated!!");
                    }
                    //! Add
                    Add(row);
                }
            }
            catch (Exception ex)
            {
                // Wraps any failure with the sheet name and one-based row number.
                throw new Exception(" convert failure : excel(WD_Minigame).sheet(MiniGameReward) row:" + (i+1) + " col:" + Convert.ToChar(j+65)+ "\n"+ex.ToString());
            }
            excel.Dispose();
        }


        //! Read String Tables
        public static void ReadString(Dictionary<string,string> map)
        {
        }

        //! WriteFile
        public static void WriteFile(Stream stream)
        {
            var packet = new ReaL.Packet();
            foreach(var u in list)
            {
                // Each record goes into a freshly cleared packet before its bytes are appended to
                // the stream.
                packet.clear();
                u.WritePacket(packet);
                packet.setValidPacket(true);
                stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
            }
        }
    }

    /// <summary>
    /// Implements ReaL.ILoader for the minigame group, tying the per-table static methods into
    /// init, build and load passes.
    /// </summary>
    public class Loader : ReaL.ILoader
    {
        public Loader(){}

        static Dictionary<string, int> dicVersionInfo = new Dictionary<string, int>();

        //! Init
        public void Init()
        {
            // Containers are cleared before the factories register, so calling Init again drops
            // every loaded row; each Factory.Init skips registration when its factory already
            // exists.
            InitContainers();

            MIniGamePoint.Values.Factory.Init();
            MiniGameManager.Values.Factory.Init();
            MiniGameReward.Values.Factory.Init();
            MiniGameMineLevel.Values.Factory.Init();
            MiniGameMine.Values.Factory.Init();
            MiniGameThief.Values.Factory.Init();
            MiniGameThiefManager.Values.Factory.Init();
        }

        //! Init Containers - translate contrainers to loader side
        public void InitContainers()
        {
            // Clears both list and map of each table, while the tables' own ExcelLoad clears only
            // list.
            MIniGamePoint.list.Clear();
            MIniGamePoint.map.Clear();
            MiniGameManager.list.Clear();
            MiniGameManager.map.Clear();
            MiniGameReward.list.Clear();
            MiniGameReward.map.Clear();
            MiniGameMineLevel.list.Clear();
            MiniGameMineLevel.map.Clear();
            MiniGameMine.list.Clear();
            MiniGameMine.map.Clear();
            MiniGameThief.list.Clear();
            MiniGameThief.map.Clear();
            MiniGameThiefManager.list.Clear();
            MiniGameThiefManager.map.Clear();
        }

        //! Excel Load
        public void ExcelLoad(string path, string language, string languageType)
        {
            // Tables load one after another from the same workbook path; an exception from one
            // stops the rest, and the tables loaded before it keep their rows.
            MIniGamePoint.ExcelLoad(path, language, languageType);
            MiniGameManager.ExcelLoad(path, language, languageType);
            MiniGameReward.ExcelLoad(path, language, languageType);
            MiniGameMineLevel.ExcelLoad(path, language, languageType);
            MiniGameMine.ExcelLoad(path, language, languageType);
            MiniGameThief.ExcelLoad(path, language, languageType);
            MiniGameThiefManager.ExcelLoad(path, language, languageType);
        }

        //! Excel Load
        public void ExcelLoad(string path, string language)
        {
        }

        //! Read String Tables
        public void ReadString(Stream stream)
        {
            // Builds a key=value string map from the stream, line by line, and hands it to each
            // table.
            StreamReader file = new StreamReader(stream);
            Dictionary<string,string> map = new Dictionary<string,string>();
            string              str  = string.Empty;
            while( ( str = file.ReadLine() ) != null )
            {
                // A line with no '=' splits into one column and is skipped by the check below.
                string [] cols = str.Split('=');
                if (cols.Length >= 2 && !map.ContainsKey(cols[0]))
                {
                    // The key is lowercased, and the value is everything after the first '=', so
                    // "Title=A=B" stores "A=B" under "title". The two-character sequence
                    // backslash-n in the value becomes a real newline.
                    map[Convert.ToString(cols[0]).ToLower()]	= str.Substring(str.IndexOf('=')+1).Replace("\\n","\n");
                }
            }
            // Every table receives the same map.
            MIniGamePoint.ReadString(map);
            MiniGameManager.ReadString(map);
            MiniGameReward.ReadString(map);
            MiniGameMineLevel.ReadString(map);
            MiniGameMine.ReadString(map);
            MiniGameThief.ReadString(map);
            MiniGameThiefManager.ReadString(map);
        }

        /// <summary>
        /// Copies tempFileName over fileName only when the target is missing or its bytes differ,
        /// so a rebuild with identical output leaves the target untouched.
        /// </summary>
        public void CheckReplaceFile( string tempFileName, string fileName )
        {
            if( File.Exists( fileName ) )
            {
                bool copy = true;
                var reader1 = new BinaryReader(File.OpenRead(fileName));
                var reader2 = new BinaryReader(File.OpenRead(tempFileName));
                // Different lengths settle the case at once and skip the byte loop.
                if (reader1.BaseStream.Length != reader2.BaseStream.Length) copy = false;
                // With equal lengths, reader2 can be read in step with reader1 without running
                // past its end. The loop stops at the first differing byte.
                while (copy && reader1.BaseStream.Length > reader1.BaseStream.Position)
                {
                    if (reader1.ReadByte() != reader2.ReadByte())
                    {
                        copy = false;
                        break;
                    }
                }
                reader1.BaseStream.Close();
                reader2.BaseStream.Close();

                // Overwrite is true, so an existing target is replaced.
                if (copy == false) File.Copy(tempFileName, fileName, true);
            }
            else
            {
                File.Copy(tempFileName, fileName, true);
            }
        }

        //! Write File
        public void WriteFile(string path)
        {
            // GetTempFileName creates an empty temporary file, and FileMode.Create truncates and
            // opens it for writing.
            string tempFileName = Path.GetTempFileName();
            var stream = new FileStream(tempFileName, FileMode.Create);

            // Tables are written in this fixed order. ReadStream routes records by repository_id,
            // but CheckReplaceFile compares raw bytes, so a change of order alone counts as
            // changed content.
            MIniGamePoint.WriteFile(stream);
            MiniGameManager.WriteFile(stream);
            MiniGameReward.WriteFile(stream);
            MiniGameMineLevel.WriteFile(stream);
            MiniGameMine.WriteFile(stream);
            MiniGameThief.WriteFile(stream);
            MiniGameThiefManager.WriteFile(stream);

            // Closed before CheckReplaceFile opens the temporary file for reading.
            stream.Close();
            // Appending "/" makes GetDirectoryName return the path itself, so path is treated as a
            // directory: for "out/data" the target is WD_Minigame.bytes inside out/data.
            CheckReplaceFile( tempFileName, Path.GetDirectoryName(path + "/") + "/" + GetFileName() + ".bytes" );
        }

        /// <summary>
        /// Base name of the output file built in WriteFile.
        /// </summary>
        public string GetFileName() { return "WD_Minigame";}

        //! Read Stream
        public void ReadStream(Stream stream)
        {
            // Init clears every table first, so the stream replaces any rows already loaded
            // instead of adding to them.
            Init();
            // Reads at most 1024 bytes at a time. Each chunk is appended to pb, and readPacket is
            // called until it returns false, so packets come from pb rather than from a single
            // chunk.
            byte[]        	buffer = new byte[1024];
            var packet = new ReaL.Packet();
            var pb = new ReaL.PacketBuffer();
            pb.Init();
            // packet 으로 변환
            var br = 1;
            while (br > 0)
            {
                try
                {
                    br = stream.Read(buffer, 0, buffer.GetLength(0));
                    pb.addBuffer(buffer, br);
                    while(pb.readPacket(ref packet))
                    {
                        // The broker builds the record object from the packet.
                        ReaL.Protocol obj = ReaL.ProtocolBroker.createProtocol(packet);
                        
                        // A null result ends decoding for the current chunk, and the outer loop
                        // goes on reading.
                        if (obj == null)
                        {
                            break;
                        }
                        
                        // Routes by the record's repository_id. A record whose id matches no case
                        // is dropped, and Add here does no duplicate check.
                        switch(obj.repository_id())
                        {
                        case "TBL.WD_Minigame.MIniGamePoint":
                            MIniGamePoint.Add((MIniGamePoint.Values)obj);
                            break;
                        case "TBL.WD_Minigame.MiniGameManager":
                            MiniGameManager.Add((MiniGameManager.Values)obj);
                            break;
                        case "TBL.WD_Minigame.MiniGameReward":
                            MiniGameReward.Add((MiniGameReward.Values)obj);
                            break;
                        case "TBL.WD_Minigame.MiniGameMineLevel":
                            MiniGameMineLevel.Add((MiniGameMineLevel.Values)obj);
                            break;
                        case "TBL.WD_Minigame.MiniGameMine":
                            MiniGameMine.Add((MiniGameMine.Values)obj);
                            break;
                        case "TBL.WD_Minigame.MiniGameThief":
                            MiniGameThief.Add((MiniGameThief.Values)obj);
                            break;
                        case "TBL.WD_Minigame.MiniGameThiefManager":
                            MiniGameThiefManager.Add((MiniGameThiefManager.Values)obj);
                            break;
                        }
                    }
                }
                catch (Exception err)
                {
                    // The error is written to the console, then rethrown, which ends ReadStream.
                    Console.WriteLine(err.ToString());
                    throw err;
                }
            }
            // Closed here once the end of the stream is reached.
            stream.Close();
        }
    }
}
