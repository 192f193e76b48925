/*
 * Holds four guild-battle tables (GuildStage, Reward, GuildMatchingRange and GPBase), each as an
 * outer class with static storage and a nested Values record. ExcelLoad reads the worksheet of the
 * same name and turns each data row into a Values. It rejects a key already loaded, then stores
 * the row through Add in both the static list, which keeps sheet order, and the static map, keyed
 * by the row's first column. WriteFile serializes the list into a stream as one ReaL.Packet per
 * record, and Values.Read takes fields back from a packet in the same order. Each
 * Values.Factory.Init must run to register with ReaL.ProtocolBroker before Values.factoryObject
 * returns anything but null.
 */
namespace TBL.WD_GuildBattle
{
    /// <summary>
    /// Static holder for the GuildStage table; list and map are static, so every caller in the
    /// process shares the one loaded copy.
    /// </summary>
    public class GuildStage
    {
        /// <summary>
        /// Marks the record for .NET serialization; the ReaL packet path below does not depend on
        /// this attribute and uses Write and Read.
        /// </summary>
        [global::System.Serializable]
        public class Values : ReaL.Protocol
        {
            public Values ()
            {
            }

            /// <summary>
            /// Returns a new, default-filled record of this type, letting a Values instance serve
            /// as a prototype for more of its kind.
            /// </summary>
            public override ReaL.Protocol Create ()
            {
                return new global::TBL.WD_GuildBattle.GuildStage.Values();
            }

            /// <summary>
            /// Returns the same id string as Factory.repository_id, so a record and its factory
            /// report one identity.
            /// </summary>
            public override string repository_id () 
            {
                return "TBL.WD_GuildBattle.GuildStage";
            }

            /// <summary>
            /// Instance form of the reset; it forwards to the static Init so both call styles share
            /// one field list.
            /// </summary>
            public override void Init ()
            {
                Init(this);
            }

            /// <summary>
            /// Puts all 21 fields back to the values their initializers give, zero for numbers and
            /// empty strings for text, so a reused instance matches a freshly built one.
            /// </summary>
            public static void Init(Values self)
            {
                self.Index = 0;
                self.Stage = 0;
                self.Prefab_Name = string.Empty;
                self.Xml_Name = string.Empty;
                self.TriggerXml_Name = string.Empty;
                self.ThemeSkillNameIndex = 0;
                self.ThemeSkillIndex = 0;
                self.StageName = 0;
                self.SubStageName = 0;
                self.StageLevel = 0;
                self.PlayTime = 0;
                self.DestroyPoint = 0;
                self.Drop_Honor = 0;
                self.Drop_Gold = 0;
                self.Drop_Manastone = 0;
                self.Drop_Soul = 0;
                self.AtlasName = string.Empty;
                self.EffectIcon = string.Empty;
                self.StageAtlasName = string.Empty;
                self.StageClearIcon = string.Empty;
                self.StageIcon = string.Empty;
            }

            /// <summary>
            /// Returns the singleton from Factory.Instance, which stays null until Factory.Init has
            /// registered it.
            /// </summary>
            public override ReaL.ProtocolFactory factoryObject() 
            {
                return global::TBL.WD_GuildBattle.GuildStage.Values.Factory.Instance();
            }

            /// <summary>
            /// Key of the table: Add files the record in map under it and ExcelLoad rejects a
            /// second row with the same value; it comes from column 0.
            /// </summary>
            public int Index = (int)0;

            /// <summary>
            /// Filled from sheet column 2 with Convert.ToInt16, so a cell outside -32768..32767,
            /// such as "40000", throws OverflowException during load.
            /// </summary>
            public short Stage = (short)0;

            /// <summary>
            /// String fields start as empty strings rather than null, and ExcelLoad overwrites them
            /// with the cell text.
            /// </summary>
            public string Prefab_Name = string.Empty;

            public string Xml_Name = string.Empty;

            public string TriggerXml_Name = string.Empty;

            public int ThemeSkillNameIndex = (int)0;

            public int ThemeSkillIndex = (int)0;

            public int StageName = (int)0;

            public int SubStageName = (int)0;

            /// <summary>
            /// Like Stage, this is a short, so its cell must fit the 16-bit range.
            /// </summary>
            public short StageLevel = (short)0;

            public int PlayTime = (int)0;

            public int DestroyPoint = (int)0;

            public int Drop_Honor = (int)0;

            public int Drop_Gold = (int)0;

            public int Drop_Manastone = (int)0;

            public int Drop_Soul = (int)0;

            public string AtlasName = string.Empty;

            public string EffectIcon = string.Empty;

            public string StageAtlasName = string.Empty;

            public string StageClearIcon = string.Empty;

            public string StageIcon = string.Empty;

            /// <summary>
            /// Copies every field from arg one by one; string fields end up sharing the same string
            /// objects, which is harmless because .NET strings are immutable.
            /// </summary>
            public void CopyFrom(Values arg)
            {
                Index = arg.Index;
                Stage = arg.Stage;
                Prefab_Name = arg.Prefab_Name;
                Xml_Name = arg.Xml_Name;
                TriggerXml_Name = arg.TriggerXml_Name;
                ThemeSkillNameIndex = arg.ThemeSkillNameIndex;
                ThemeSkillIndex = arg.ThemeSkillIndex;
                StageName = arg.StageName;
                SubStageName = arg.SubStageName;
                StageLevel = arg.StageLevel;
                PlayTime = arg.PlayTime;
                DestroyPoint = arg.DestroyPoint;
                Drop_Honor = arg.Drop_Honor;
                Drop_Gold = arg.Drop_Gold;
                Drop_Manastone = arg.Drop_Manastone;
                Drop_Soul = arg.Drop_Soul;
                AtlasName = arg.AtlasName;
                EffectIcon = arg.EffectIcon;
                StageAtlasName = arg.StageAtlasName;
                StageClearIcon = arg.StageClearIcon;
                StageIcon = arg.StageIcon;
            }

            /// <summary>
            /// Uses &amp;= rather than &amp;&amp; so every field is compared even after a mismatch.
            /// String == compares text, not references, and a record differing only in StageIcon
            /// still returns false. A null arg throws NullReferenceException at the first field
            /// access.
            /// </summary>
            public bool Compare(Values arg)
            {
                var result = true;
                result &= Index == arg.Index;
                result &= Stage == arg.Stage;
                result &= Prefab_Name == arg.Prefab_Name;
                result &= Xml_Name == arg.Xml_Name;
                result &= TriggerXml_Name == arg.TriggerXml_Name;
                result &= ThemeSkillNameIndex == arg.ThemeSkillNameIndex;
                result &= ThemeSkillIndex == arg.ThemeSkillIndex;
                result &= StageName == arg.StageName;
                result &= SubStageName == arg.SubStageName;
                result &= StageLevel == arg.StageLevel;
                result &= PlayTime == arg.PlayTime;
                result &= DestroyPoint == arg.DestroyPoint;
                result &= Drop_Honor == arg.Drop_Honor;
                result &= Drop_Gold == arg.Drop_Gold;
                result &= Drop_Manastone == arg.Drop_Manastone;
                result &= Drop_Soul == arg.Drop_Soul;
                result &= AtlasName == arg.AtlasName;
                result &= EffectIcon == arg.EffectIcon;
                result &= StageAtlasName == arg.StageAtlasName;
                result &= StageClearIcon == arg.StageClearIcon;
                result &= StageIcon == arg.StageIcon;
                return result;
            }

            /// <summary>
            /// Writes the ReaL.Protocol part first and then the fields through the static Write;
            /// the field order there is the wire order.
            /// </summary>
            public override void WritePacket (ReaL.Packet packet)
            {
                ReaL.Protocol.Write (packet, this);
                Write (packet, this);
            }

            /// <summary>
            /// this cannot be passed by ref in a class, so it is copied into a local first; Values
            /// is a reference type, so Read fills this same object.
            /// </summary>
            public override void ReadPacket (ReaL.Packet packet)
            {
                var self = this;
                Read (packet, ref self);
            }

            /// <summary>
            /// Wire order of the 21 fields; Read must take them in exactly this sequence, so a new
            /// field has to be added at the same position in both methods.
            /// </summary>
            public static void Write (ReaL.Packet packet, Values arg)
            {
                ReaL.Protocol.Write (packet, arg.Index);
                ReaL.Protocol.Write (packet, arg.Stage);
                ReaL.Protocol.Write (packet, arg.Prefab_Name);
                ReaL.Protocol.Write (packet, arg.Xml_Name);
                ReaL.Protocol.Write (packet, arg.TriggerXml_Name);
                ReaL.Protocol.Write (packet, arg.ThemeSkillNameIndex);
                ReaL.Protocol.Write (packet, arg.ThemeSkillIndex);
                ReaL.Protocol.Write (packet, arg.StageName);
                ReaL.Protocol.Write (packet, arg.SubStageName);
                ReaL.Protocol.Write (packet, arg.StageLevel);
                ReaL.Protocol.Write (packet, arg.PlayTime);
                ReaL.Protocol.Write (packet, arg.DestroyPoint);
                ReaL.Protocol.Write (packet, arg.Drop_Honor);
                ReaL.Protocol.Write (packet, arg.Drop_Gold);
                ReaL.Protocol.Write (packet, arg.Drop_Manastone);
                ReaL.Protocol.Write (packet, arg.Drop_Soul);
                ReaL.Protocol.Write (packet, arg.AtlasName);
                ReaL.Protocol.Write (packet, arg.EffectIcon);
                ReaL.Protocol.Write (packet, arg.StageAtlasName);
                ReaL.Protocol.Write (packet, arg.StageClearIcon);
                ReaL.Protocol.Write (packet, arg.StageIcon);
            }

            /// <summary>
            /// Reads each field in the order Write emitted them; the ref parameter lets each
            /// ReaL.Protocol.Read overload store straight into the field.
            /// </summary>
            public static void Read (ReaL.Packet packet, ref Values arg)
            {
                ReaL.Protocol.Read (packet, ref arg.Index);
                ReaL.Protocol.Read (packet, ref arg.Stage);
                ReaL.Protocol.Read (packet, ref arg.Prefab_Name);
                ReaL.Protocol.Read (packet, ref arg.Xml_Name);
                ReaL.Protocol.Read (packet, ref arg.TriggerXml_Name);
                ReaL.Protocol.Read (packet, ref arg.ThemeSkillNameIndex);
                ReaL.Protocol.Read (packet, ref arg.ThemeSkillIndex);
                ReaL.Protocol.Read (packet, ref arg.StageName);
                ReaL.Protocol.Read (packet, ref arg.SubStageName);
                ReaL.Protocol.Read (packet, ref arg.StageLevel);
                ReaL.Protocol.Read (packet, ref arg.PlayTime);
                ReaL.Protocol.Read (packet, ref arg.DestroyPoint);
                ReaL.Protocol.Read (packet, ref arg.Drop_Honor);
                ReaL.Protocol.Read (packet, ref arg.Drop_Gold);
                ReaL.Protocol.Read (packet, ref arg.Drop_Manastone);
                ReaL.Protocol.Read (packet, ref arg.Drop_Soul);
                ReaL.Protocol.Read (packet, ref arg.AtlasName);
                ReaL.Protocol.Read (packet, ref arg.EffectIcon);
                ReaL.Protocol.Read (packet, ref arg.StageAtlasName);
                ReaL.Protocol.Read (packet, ref arg.StageClearIcon);
                ReaL.Protocol.Read (packet, ref arg.StageIcon);
            }

            /// <summary>
            /// Per-type singleton factory, registered with ReaL.ProtocolBroker under group
            /// "WD_GuildBattle" and number 1; the other tables here use 2, 3 and 4.
            /// </summary>
            public class Factory : ReaL.ProtocolFactory
            {
                /// <summary>
                /// Holds the registered factory; it stays null until Init runs, and Instance and
                /// factoryObject return this value unchanged.
                /// </summary>
                public static Factory selfInstance = null;

                /// <summary>
                /// Guarded so repeated calls register only once. The broker's return value is cast
                /// to Factory, so any other type returned there would throw InvalidCastException.
                /// </summary>
                public static void Init ()
                {
                    if (selfInstance != null)
                        return;
                
                    selfInstance = 
                        (Factory)ReaL.ProtocolBroker.registProtocolFactory (
                            "WD_GuildBattle", 1, new Factory ());
                }

                /// <summary>
                /// Gives back selfInstance as is, so callers before Init receive null.
                /// </summary>
                public static Factory Instance ()
                {
                    return selfInstance;
                }

                public Factory ()
                {
                }
            
                public override string repository_id () 
                {
                    return "TBL.WD_GuildBattle.GuildStage";
                }

                /// <summary>
                /// Builds a new empty GuildStage record.
                /// </summary>
                public override ReaL.Protocol Create ()
                {
                    return new global::TBL.WD_GuildBattle.GuildStage.Values();
                }
            }
        }

        public GuildStage ()
        {
        }

        /// <summary>
        /// Records in sheet order; WriteFile walks it to serialize, and ExcelLoad scans it for
        /// duplicate keys.
        /// </summary>
        static public global::System.Collections.Generic.List<Values> list = new global::System.Collections.Generic.List<Values> ();

        /// <summary>
        /// Appends to list and indexes by Index. The map indexer assignment replaces an entry with
        /// the same key instead of throwing as Dictionary.Add would.
        /// </summary>
        public static void Add(Values item) 
        {
            list.Add (item);
            map[item.Index] = item;
        }

        /// <summary>
        /// Lookup from Index to record, filled only through Add.
        /// </summary>
        public static global::System.Collections.Generic.Dictionary<int, Values> map = new global::System.Collections.Generic.Dictionary<int, Values> ();

        /// <summary>
        /// Loads the "GuildStage" sheet for the given language from the workbook at path. row and
        /// col are declared outside the try so the catch can report where conversion stopped.
        /// </summary>
        public static void ExcelLoad(string path, string language, string languageType)
        {
            var row = 0;
            var col = 0;
            ExcelImporter excelReader = new ExcelImporter ();
            try
            {
                excelReader.Open(path);
                var currentSheet = excelReader.GetSheet("GuildStage", language);
                // Emptied before the loop so a reload does not append to earlier rows and the
                // duplicate scan sees only rows from this load.
                list.Clear();

            // Rows 0 to 3 are never read as data, so the first record comes from row index 4.
            // GetLength(0) is the row count of the two-dimensional sheet array.
            for (row = 4; row < currentSheet.GetLength(0); ++row)
            {
                var data = new Values();
                // Stops at the first row whose first cell is "EOF" in any letter case or empty.
                // This test runs before the '#' test, so an empty cell is never indexed at [0].
                if (currentSheet[row, 0].ToUpper() == "EOF" || currentSheet[row, 0].Length == 0) break;
                // A first cell starting with '#', for example "#12", skips the row without loading
                // it.
                if (currentSheet[row, 0][0] == '#') continue;
                // Convert.ToInt32 throws FormatException on text such as "abc"; the catch below
                // wraps it. Sheet column 1 is not read, and Stage comes from column 2.
                data.Index = System.Convert.ToInt32(currentSheet[row, 0]); ++col;
data.Stage = System.Convert.ToInt16(currentSheet[row, 2]); ++col;
data.Prefab_Name = System.Convert.ToString(currentSheet[row, 3]); ++col;
data.Xml_Name = System.Convert.ToString(currentSheet[row, 4]); ++col;
data.TriggerXml_Name = System.Convert.ToString(currentSheet[row, 5]); ++col;
data.ThemeSkillNameIndex = System.Convert.ToInt32(currentSheet[row, 6]); ++col;
data.ThemeSkillIndex = System.Convert.ToInt32(currentSheet[row, 7]); ++col;
data.StageName = System.Convert.ToInt32(currentSheet[row, 8]); ++col;
data.SubStageName = System.Convert.ToInt32(currentSheet[row, 9]); ++col;
// Same 16-bit limit as Stage applies to this cell.
data.StageLevel = System.Convert.ToInt16(currentSheet[row, 10]); ++col;
data.PlayTime = System.Convert.ToInt32(currentSheet[row, 11]); ++col;
data.DestroyPoint = System.Convert.ToInt32(currentSheet[row, 12]); ++col;
data.Drop_Honor = System.Convert.ToInt32(currentSheet[row, 13]); ++col;
data.Drop_Gold = System.Convert.ToInt32(currentSheet[row, 14]); ++col;
data.Drop_Manastone = System.Convert.ToInt32(currentSheet[row, 15]); ++col;
data.Drop_Soul = System.Convert.ToInt32(currentSheet[row, 16]); ++col;
// Convert.ToString on a string returns the same text, so the icon and atlas names are taken as
// written in the cell.
data.AtlasName = System.Convert.ToString(currentSheet[row, 17]); ++col;
data.EffectIcon = System.Convert.ToString(currentSheet[row, 18]); ++col;
data.StageAtlasName = System.Convert.ToString(currentSheet[row, 19]); ++col;
data.StageClearIcon = System.Convert.ToString(currentSheet[row, 20]); ++col;
data.StageIcon = System.Convert.ToString(currentSheet[row, 21]); ++col;

                // Linear scan over the rows loaded so far, so n rows cost up to n(n-1)/2
                // comparisons; for example, 100 rows cost at most 4950.
                foreach (var temp in list) 
                {
                    if (temp.Index == data.Index) 
                        throw new System.Exception ("GuildStage.Index:" + temp.Index + ") Duplicated!!");
                }
                // Reached only after the key proved unique in list.
                Add(data);
            }
            }
            catch (System.Exception e)
            {
                // Wraps any failure, including the duplicate error above, with the sheet name, a
                // 1-based row (index 4 reports as row 5) and a column letter from col+65 (0 gives
                // 'A', 3 gives 'D'), with the inner exception text appended.
                throw new System.Exception(" convert failure : excel(" + "WD_GuildBattle" + ").sheet(" + "GuildStage" + ") row:" + (row+1) + " col:" + (char)(col+65) + "\n" + e.ToString());
            }
            // Reached only when the whole sheet loads without an exception.
            excelReader.Dispose();
        }

        public static void ReadString(global::System.Collections.Generic.Dictionary<string, string> map)
        {
            return;
        }

        /// <summary>
        /// Reuses one packet for every record: clear, fill through WritePacket, mark valid, then
        /// write getPacketSize bytes from the buffer. Output order follows list, and an empty list
        /// writes nothing.
        /// </summary>
        public static void WriteFile(global::System.IO.Stream stream)
        {
            var temp = new ReaL.Packet ();
            foreach (var item in list) 
            {
                temp.clear();
                item.WritePacket(temp);
                temp.setValidPacket(true);
                stream.Write(temp.getPacketBuffer(), 0, temp.getPacketSize());
            }
        }
    }

    /// <summary>
    /// Static holder for the Reward table, keyed by Index and loaded from the "Reward" sheet in the
    /// same way as GuildStage.
    /// </summary>
    public class Reward
    {
        [global::System.Serializable]
        public class Values : ReaL.Protocol
        {
            public Values ()
            {
            }

            public override ReaL.Protocol Create ()
            {
                return new global::TBL.WD_GuildBattle.Reward.Values();
            }

            public override string repository_id () 
            {
                return "TBL.WD_GuildBattle.Reward";
            }

            public override void Init ()
            {
                Init(this);
            }

            /// <summary>
            /// Resets the five fields to zero, matching their initializers.
            /// </summary>
            public static void Init(Values self)
            {
                self.Index = 0;
                self.Stage = 0;
                self.MinDestroyRate = 0;
                self.MaxDestroyRate = 0;
                self.BonusRate = 0;
            }

            public override ReaL.ProtocolFactory factoryObject() 
            {
                return global::TBL.WD_GuildBattle.Reward.Values.Factory.Instance();
            }

            /// <summary>
            /// Key used by Add and by the duplicate scan in ExcelLoad; it comes from column 0.
            /// </summary>
            public int Index = (int)0;

            public short Stage = (short)0;

            /// <summary>
            /// Both rate bounds are shorts filled by Convert.ToInt16, so their cells must hold
            /// whole numbers within the 16-bit range.
            /// </summary>
            public short MinDestroyRate = (short)0;

            public short MaxDestroyRate = (short)0;

            /// <summary>
            /// Parsed by Convert.ToSingle, which reads the cell with the current culture, so "1.5"
            /// and "1,5" parse differently under different locales.
            /// </summary>
            public float BonusRate = (float)0;

            public void CopyFrom(Values arg)
            {
                Index = arg.Index;
                Stage = arg.Stage;
                MinDestroyRate = arg.MinDestroyRate;
                MaxDestroyRate = arg.MaxDestroyRate;
                BonusRate = arg.BonusRate;
            }

            public bool Compare(Values arg)
            {
                var result = true;
                result &= Index == arg.Index;
                result &= Stage == arg.Stage;
                result &= MinDestroyRate == arg.MinDestroyRate;
                result &= MaxDestroyRate == arg.MaxDestroyRate;
                // Float equality is exact, so values that differ only in their last bit compare
                // unequal, and a NaN never equals itself.
                result &= BonusRate == arg.BonusRate;
                return result;
            }

            public override void WritePacket (ReaL.Packet packet)
            {
                ReaL.Protocol.Write (packet, this);
                Write (packet, this);
            }

            public override void ReadPacket (ReaL.Packet packet)
            {
                var self = this;
                Read (packet, ref self);
            }

            /// <summary>
            /// Wire order for Reward; Read below must match it field for field.
            /// </summary>
            public static void Write (ReaL.Packet packet, Values arg)
            {
                ReaL.Protocol.Write (packet, arg.Index);
                ReaL.Protocol.Write (packet, arg.Stage);
                ReaL.Protocol.Write (packet, arg.MinDestroyRate);
                ReaL.Protocol.Write (packet, arg.MaxDestroyRate);
                ReaL.Protocol.Write (packet, arg.BonusRate);
            }

            public static void Read (ReaL.Packet packet, ref Values arg)
            {
                ReaL.Protocol.Read (packet, ref arg.Index);
                ReaL.Protocol.Read (packet, ref arg.Stage);
                ReaL.Protocol.Read (packet, ref arg.MinDestroyRate);
                ReaL.Protocol.Read (packet, ref arg.MaxDestroyRate);
                ReaL.Protocol.Read (packet, ref arg.BonusRate);
            }

            /// <summary>
            /// Registers as number 2 in the "WD_GuildBattle" group; Init is guarded the same way as
            /// the GuildStage factory.
            /// </summary>
            public class Factory : ReaL.ProtocolFactory
            {
                public static Factory selfInstance = null;

                public static void Init ()
                {
                    if (selfInstance != null)
                        return;
                
                    selfInstance = 
                        (Factory)ReaL.ProtocolBroker.registProtocolFactory (
                            "WD_GuildBattle", 2, new Factory ());
                }

                public static Factory Instance ()
                {
                    return selfInstance;
                }

                public Factory ()
                {
                }
            
                public override string repository_id () 
                {
                    return "TBL.WD_GuildBattle.Reward";
                }

                public override ReaL.Protocol Create ()
                {
                    return new global::TBL.WD_GuildBattle.Reward.Values();
                }
            }
        }

        public Reward ()
        {
        }

        /// <summary>
        /// Sheet-ordered Reward records, walked by WriteFile and by the duplicate scan.
        /// </summary>
        static public global::System.Collections.Generic.List<Values> list = new global::System.Collections.Generic.List<Values> ();

        /// <summary>
        /// Indexes by Index; a repeated key overwrites the earlier map entry.
        /// </summary>
        public static void Add(Values item) 
        {
            list.Add (item);
            map[item.Index] = item;
        }

        public static global::System.Collections.Generic.Dictionary<int, Values> map = new global::System.Collections.Generic.Dictionary<int, Values> ();

        /// <summary>
        /// Same row rules as GuildStage.ExcelLoad: data starts at index 4, "EOF" or an empty first
        /// cell ends the load, and '#' skips a row.
        /// </summary>
        public static void ExcelLoad(string path, string language, string languageType)
        {
            var row = 0;
            var col = 0;
            ExcelImporter excelReader = new ExcelImporter ();
            try
            {
                excelReader.Open(path);
                var currentSheet = excelReader.GetSheet("Reward", language);
                list.Clear();

            for (row = 4; row < currentSheet.GetLength(0); ++row)
            {
                var data = new Values();
                if (currentSheet[row, 0].ToUpper() == "EOF" || currentSheet[row, 0].Length == 0) break;
                if (currentSheet[row, 0][0] == '#') continue;
                data.Index = System.Convert.ToInt32(currentSheet[row, 0]); ++col;
// Column 1 is skipped here as well; Stage and the rates come from columns 2 to 4 and BonusRate
// from column 5.
data.Stage = System.Convert.ToInt16(currentSheet[row, 2]); ++col;
data.MinDestroyRate = System.Convert.ToInt16(currentSheet[row, 3]); ++col;
data.MaxDestroyRate = System.Convert.ToInt16(currentSheet[row, 4]); ++col;
data.BonusRate = System.Convert.ToSingle(currentSheet[row, 5]); ++col;

                // Rejects an Index already loaded in this pass; the message is then wrapped by the
                // catch below.
                foreach (var temp in list) 
                {
                    if (temp.Index == data.Index) 
                        throw new System.Exception ("Reward.Index:" + temp.Index + ") Duplicated!!");
                }
                Add(data);
            }
            }
            catch (System.Exception e)
            {
                // Reports the sheet "Reward" with a 1-based row and a letter built from col+65.
                throw new System.Exception(" convert failure : excel(" + "WD_GuildBattle" + ").sheet(" + "Reward" + ") row:" + (row+1) + " col:" + (char)(col+65) + "\n" + e.ToString());
            }
            excelReader.Dispose();
        }

        public static void ReadString(global::System.Collections.Generic.Dictionary<string, string> map)
        {
            return;
        }

        /// <summary>
        /// One packet per Reward record, written in list order with the same reuse pattern as
        /// GuildStage.WriteFile.
        /// </summary>
        public static void WriteFile(global::System.IO.Stream stream)
        {
            var temp = new ReaL.Packet ();
            foreach (var item in list) 
            {
                temp.clear();
                item.WritePacket(temp);
                temp.setValidPacket(true);
                stream.Write(temp.getPacketBuffer(), 0, temp.getPacketSize());
            }
        }
    }

    /// <summary>
    /// Static holder for the GuildMatchingRange table, whose key is the short GPGroupNum rather
    /// than an int.
    /// </summary>
    public class GuildMatchingRange
    {
        [global::System.Serializable]
        public class Values : ReaL.Protocol
        {
            public Values ()
            {
            }

            public override ReaL.Protocol Create ()
            {
                return new global::TBL.WD_GuildBattle.GuildMatchingRange.Values();
            }

            public override string repository_id () 
            {
                return "TBL.WD_GuildBattle.GuildMatchingRange";
            }

            public override void Init ()
            {
                Init(this);
            }

            /// <summary>
            /// Clears the group number and both bounds to zero.
            /// </summary>
            public static void Init(Values self)
            {
                self.GPGroupNum = 0;
                self.GPMin = 0;
                self.GPMax = 0;
            }

            public override ReaL.ProtocolFactory factoryObject() 
            {
                return global::TBL.WD_GuildBattle.GuildMatchingRange.Values.Factory.Instance();
            }

            /// <summary>
            /// Key of this table, a short read from column 0; the map is typed Dictionary&lt;short,
            /// Values&gt; to match it.
            /// </summary>
            public short GPGroupNum = (short)0;

            /// <summary>
            /// GPMin and GPMax come from columns 1 and 2, so this sheet reads three adjacent
            /// columns without a gap.
            /// </summary>
            public int GPMin = (int)0;

            public int GPMax = (int)0;

            public void CopyFrom(Values arg)
            {
                GPGroupNum = arg.GPGroupNum;
                GPMin = arg.GPMin;
                GPMax = arg.GPMax;
            }

            /// <summary>
            /// Compares the three fields and needs all to match.
            /// </summary>
            public bool Compare(Values arg)
            {
                var result = true;
                result &= GPGroupNum == arg.GPGroupNum;
                result &= GPMin == arg.GPMin;
                result &= GPMax == arg.GPMax;
                return result;
            }

            public override void WritePacket (ReaL.Packet packet)
            {
                ReaL.Protocol.Write (packet, this);
                Write (packet, this);
            }

            public override void ReadPacket (ReaL.Packet packet)
            {
                var self = this;
                Read (packet, ref self);
            }

            /// <summary>
            /// Wire order: group number, then min, then max.
            /// </summary>
            public static void Write (ReaL.Packet packet, Values arg)
            {
                ReaL.Protocol.Write (packet, arg.GPGroupNum);
                ReaL.Protocol.Write (packet, arg.GPMin);
                ReaL.Protocol.Write (packet, arg.GPMax);
            }

            public static void Read (ReaL.Packet packet, ref Values arg)
            {
                ReaL.Protocol.Read (packet, ref arg.GPGroupNum);
                ReaL.Protocol.Read (packet, ref arg.GPMin);
                ReaL.Protocol.Read (packet, ref arg.GPMax);
            }

            /// <summary>
            /// Registers as number 3 in the "WD_GuildBattle" group.
            /// </summary>
            public class Factory : ReaL.ProtocolFactory
            {
                public static Factory selfInstance = null;

                public static void Init ()
                {
                    if (selfInstance != null)
                        return;
                
                    selfInstance = 
                        (Factory)ReaL.ProtocolBroker.registProtocolFactory (
                            "WD_GuildBattle", 3, new Factory ());
                }

                public static Factory Instance ()
                {
                    return selfInstance;
                }

                public Factory ()
                {
                }
            
                public override string repository_id () 
                {
                    return "TBL.WD_GuildBattle.GuildMatchingRange";
                }

                public override ReaL.Protocol Create ()
                {
                    return new global::TBL.WD_GuildBattle.GuildMatchingRange.Values();
                }
            }
        }

        public GuildMatchingRange ()
        {
        }

        static public global::System.Collections.Generic.List<Values> list = new global::System.Collections.Generic.List<Values> ();

        /// <summary>
        /// Indexes by GPGroupNum; as with the other tables, the indexer overwrites an existing key.
        /// </summary>
        public static void Add(Values item) 
        {
            list.Add (item);
            map[item.GPGroupNum] = item;
        }

        public static global::System.Collections.Generic.Dictionary<short, Values> map = new global::System.Collections.Generic.Dictionary<short, Values> ();

        /// <summary>
        /// Loads the "GuildMatchingRange" sheet with the same start row, EOF and '#' rules as the
        /// other tables.
        /// </summary>
        public static void ExcelLoad(string path, string language, string languageType)
        {
            var row = 0;
            var col = 0;
            ExcelImporter excelReader = new ExcelImporter ();
            try
            {
                excelReader.Open(path);
                var currentSheet = excelReader.GetSheet("GuildMatchingRange", language);
                list.Clear();

            for (row = 4; row < currentSheet.GetLength(0); ++row)
            {
                var data = new Values();
                if (currentSheet[row, 0].ToUpper() == "EOF" || currentSheet[row, 0].Length == 0) break;
                if (currentSheet[row, 0][0] == '#') continue;
                // A group number above 32767 in the sheet throws OverflowException from
                // Convert.ToInt16 and is reported through the catch.
                data.GPGroupNum = System.Convert.ToInt16(currentSheet[row, 0]); ++col;
data.GPMin = System.Convert.ToInt32(currentSheet[row, 1]); ++col;
data.GPMax = System.Convert.ToInt32(currentSheet[row, 2]); ++col;

                // Duplicate check on GPGroupNum over the rows already loaded in this pass.
                foreach (var temp in list) 
                {
                    if (temp.GPGroupNum == data.GPGroupNum) 
                        throw new System.Exception ("GuildMatchingRange.GPGroupNum:" + temp.GPGroupNum + ") Duplicated!!");
                }
                Add(data);
            }
            }
            catch (System.Exception e)
            {
                throw new System.Exception(" convert failure : excel(" + "WD_GuildBattle" + ").sheet(" + "GuildMatchingRange" + ") row:" + (row+1) + " col:" + (char)(col+65) + "\n" + e.ToString());
            }
            excelReader.Dispose();
        }

        public static void ReadString(global::System.Collections.Generic.Dictionary<string, string> map)
        {
            return;
        }

        /// <summary>
        /// Serializes each range record in list order, reusing one packet.
        /// </summary>
        public static void WriteFile(global::System.IO.Stream stream)
        {
            var temp = new ReaL.Packet ();
            foreach (var item in list) 
            {
                temp.clear();
                item.WritePacket(temp);
                temp.setValidPacket(true);
                stream.Write(temp.getPacketBuffer(), 0, temp.getPacketSize());
            }
        }
    }

    /// <summary>
    /// Static holder for the GPBase table, keyed by AutoIndex and loaded from the "GPBase" sheet.
    /// </summary>
    public class GPBase
    {
        [global::System.Serializable]
        public class Values : ReaL.Protocol
        {
            public Values ()
            {
            }

            public override ReaL.Protocol Create ()
            {
                return new global::TBL.WD_GuildBattle.GPBase.Values();
            }

            public override string repository_id () 
            {
                return "TBL.WD_GuildBattle.GPBase";
            }

            public override void Init ()
            {
                Init(this);
            }

            /// <summary>
            /// Sets AutoIndex, both range bounds and the three GP amounts back to zero.
            /// </summary>
            public static void Init(Values self)
            {
                self.AutoIndex = 0;
                self.GPRangeMin = 0;
                self.GPRangeMax = 0;
                self.GPForWinner = 0;
                self.GPForLoser = 0;
                self.GPForDrow = 0;
            }

            public override ReaL.ProtocolFactory factoryObject() 
            {
                return global::TBL.WD_GuildBattle.GPBase.Values.Factory.Instance();
            }

            /// <summary>
            /// Key used by Add and the duplicate scan, read from column 0.
            /// </summary>
            public int AutoIndex = (int)0;

            /// <summary>
            /// GPRangeMin and GPRangeMax hold an int pair read from columns 2 and 3.
            /// </summary>
            public int GPRangeMin = (int)0;

            public int GPRangeMax = (int)0;

            /// <summary>
            /// GPForWinner, GPForLoser and GPForDrow are ints from columns 4 to 6; Convert.ToInt32
            /// accepts a signed value such as "-10".
            /// </summary>
            public int GPForWinner = (int)0;

            public int GPForLoser = (int)0;

            public int GPForDrow = (int)0;

            public void CopyFrom(Values arg)
            {
                AutoIndex = arg.AutoIndex;
                GPRangeMin = arg.GPRangeMin;
                GPRangeMax = arg.GPRangeMax;
                GPForWinner = arg.GPForWinner;
                GPForLoser = arg.GPForLoser;
                GPForDrow = arg.GPForDrow;
            }

            public bool Compare(Values arg)
            {
                var result = true;
                result &= AutoIndex == arg.AutoIndex;
                result &= GPRangeMin == arg.GPRangeMin;
                result &= GPRangeMax == arg.GPRangeMax;
                result &= GPForWinner == arg.GPForWinner;
                result &= GPForLoser == arg.GPForLoser;
                result &= GPForDrow == arg.GPForDrow;
                return result;
            }

            public override void WritePacket (ReaL.Packet packet)
            {
                ReaL.Protocol.Write (packet, this);
                Write (packet, this);
            }

            public override void ReadPacket (ReaL.Packet packet)
            {
                var self = this;
                Read (packet, ref self);
            }

            /// <summary>
            /// Wire order for GPBase: key, the two bounds, then the three amounts.
            /// </summary>
            public static void Write (ReaL.Packet packet, Values arg)
            {
                ReaL.Protocol.Write (packet, arg.AutoIndex);
                ReaL.Protocol.Write (packet, arg.GPRangeMin);
                ReaL.Protocol.Write (packet, arg.GPRangeMax);
                ReaL.Protocol.Write (packet, arg.GPForWinner);
                ReaL.Protocol.Write (packet, arg.GPForLoser);
                ReaL.Protocol.Write (packet, arg.GPForDrow);
            }

            public static void Read (ReaL.Packet packet, ref Values arg)
            {
                ReaL.Protocol.Read (packet, ref arg.AutoIndex);
                ReaL.Protocol.Read (packet, ref arg.GPRangeMin);
                ReaL.Protocol.Read (packet, ref arg.GPRangeMax);
                ReaL.Protocol.Read (packet, ref arg.GPForWinner);
                ReaL.Protocol.Read (packet, ref arg.GPForLoser);
                ReaL.Protocol.Read (packet, ref arg.GPForDrow);
            }

            /// <summary>
            /// Registers as number 4 in the "WD_GuildBattle" group.
            /// </summary>
            public class Factory : ReaL.ProtocolFactory
            {
                public static Factory selfInstance = null;

                public static void Init ()
                {
                    if (selfInstance != null)
                        return;
                
                    selfInstance = 
                        (Factory)ReaL.ProtocolBroker.registProtocolFactory (
                            "WD_GuildBattle", 4, new Factory ());
                }

                public static Factory Instance ()
                {
                    return selfInstance;
                }

                public Factory ()
                {
                }
            
                public override string repository_id () 
                {
                    return "TBL.WD_GuildBattle.GPBase";
                }

                public override ReaL.Protocol Create ()
                {
                    return new global::TBL.WD_GuildBattle.GPBase.Values();
                }
            }
        }

        public GPBase ()
        {
        }

        /// <summary>
        /// Sheet-ordered GPBase records.
        /// </summary>
        static public global::System.Collections.Generic.List<Values> list = new global::System.Collections.Generic.List<Values> ();

        public static void Add(Values item) 
        {
            list.Add (item);
            map[item.AutoIndex] = item;
        }

        public static global::System.Collections.Generic.Dictionary<int, Values> map = new global::System.Collections.Generic.Dictionary<int, Values> ();

        /// <summary>
        /// Same load flow as the other tables: rows from index 4, "EOF" or empty stops, '#' skips,
        /// and a duplicate key aborts the whole load.
        /// </summary>
        public static void ExcelLoad(string path, string language, string languageType)
        {
            var row = 0;
            var col = 0;
            ExcelImporter excelReader = new ExcelImporter ();
            try
            {
                excelReader.Open(path);
                var currentSheet = excelReader.GetSheet("GPBase", language);
                list.Clear();

            for (row = 4; row < currentSheet.GetLength(0); ++row)
            {
                var data = new Values();
                if (currentSheet[row, 0].ToUpper() == "EOF" || currentSheet[row, 0].Length == 0) break;
                if (currentSheet[row, 0][0] == '#') continue;
                data.AutoIndex = System.Convert.ToInt32(currentSheet[row, 0]); ++col;
// Column 1 is not read; the range bounds start at column 2.
data.GPRangeMin = System.Convert.ToInt32(currentSheet[row, 2]); ++col;
data.GPRangeMax = System.Convert.ToInt32(currentSheet[row, 3]); ++col;
data.GPForWinner = System.Convert.ToInt32(currentSheet[row, 4]); ++col;
data.GPForLoser = System.Convert.ToInt32(currentSheet[row, 5]); ++col;
data.GPForDrow = System.Convert.ToInt32(currentSheet[row, 6]); ++col;

                // Scans the rows already loaded for the same AutoIndex before adding this one.
                foreach (var temp in list) 
                {
                    if (temp.AutoIndex == data.AutoIndex) 
                        throw new System.Exception ("GPBase.AutoIndex:" + temp.AutoIndex + ") Duplicated!!");
                }
                Add(data);
            }
            }
            catch (System.Exception e)
            {
                // Adds the sheet name "GPBase", a 1-based row and a column letter to the inner
                // exception text.
                throw new System.Exception(" convert failure : excel(" + "WD_GuildBattle" + ").sheet(" + "GPBase" + ") row:" + (row+1) + " col:" + (char)(col+65) + "\n" + e.ToString());
            }
            excelReader.Dispose();
        }

        public static void ReadString(global::System.Collections.Generic.Dictionary<string, string> map)
        {
            return;
        }

        /// <summary>
        /// Writes the GPBase records one packet at a time in list order.
        /// </summary>
        public static void WriteFile(global::System.IO.Stream stream)
        {
            var temp = new ReaL.Packet ();
            foreach (var item in list) 
            {
                temp.clear();
                item.WritePacket(temp);
                temp.setValidPacket(true);
                stream.Write(temp.getPacketBuffer(), 0, temp.getPacketSize());
            }
        }
    }
}
