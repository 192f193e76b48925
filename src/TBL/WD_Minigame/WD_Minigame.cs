/*
 * Four spreadsheet tables follow one pattern: each outer class keeps a static list of rows in load
 * order and a static map keyed by the row index, ExcelLoad fills both from a sheet of the same
 * name, and WriteFile writes every row to a stream as its own packet. Each nested Values class
 * holds one row, copies and compares it field by field, and writes and reads its fields through
 * ReaL.Protocol in a fixed order that both directions must keep in step. Each nested Factory
 * registers itself once with ReaL.ProtocolBroker under the group "WD_Minigame" and its own number,
 * from 3 to 6. Values.factoryObject returns that registered instance, so Factory.Init has to run
 * before factoryObject can return anything but null.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace TBL.WD_Minigame
{
    /// <summary>
    /// Table for the MiniGameMineLevel sheet, with four int fields per row.
    /// </summary>
    public class MiniGameMineLevel
    {
        /// <summary>
        /// Rows in the order Add received them; WriteFile emits them in this order.
        /// </summary>
        static public List<MiniGameMineLevel.Values> list = new List<MiniGameMineLevel.Values>();
        /// <summary>
        /// Lookup by Index. If Add is called twice with the same Index, the later row replaces the
        /// earlier one here while the list keeps both.
        /// </summary>
        static public Dictionary<int, MiniGameMineLevel.Values> map = new Dictionary<int, MiniGameMineLevel.Values>();

        /// <summary>
        /// Appends to the list and indexes the row in the map; it does no duplicate check of its
        /// own, which ExcelLoad does before calling it.
        /// </summary>
        static public void Add(MiniGameMineLevel.Values item)
        {
            list.Add(item);
            map[item.Index] = item;
        }

        /// <summary>
        /// Reads the sheet for the given language into list and map; languageType is not read. Any
        /// exception inside, including the duplicate-Index one, is caught and rethrown with the
        /// sheet name, row and column in its message.
        /// </summary>
        static public void ExcelLoad(string path, string language, string languageType)
        {
            // Declared outside the try so the catch block can still report the row being read.
            int i = 0;
            // Counts conversions that succeeded; the catch turns it into a column letter.
            int j = 0;

            ExcelImporter ie = new ExcelImporter();
            try
            {
                ie.Open(path);

                string[,] cur = ie.GetSheet("MiniGameMineLevel", language);
                // Clearing first means the duplicate scan below only sees rows from this load.
                list.Clear();
                // Rows 0 to 3 are never read as data, so the first data row is index 4, reported
                // as row 5 in error messages.
                for (i = 4; i < cur.GetLength(0); ++i)
                {
                    MiniGameMineLevel.Values data = new MiniGameMineLevel.Values();

                    // Ends the table at an "EOF" marker in any letter case or at an empty first
                    // cell. This test must come before the '#' test, which reads the first
                    // character and would throw on an empty string.
                    if (cur[i, 0].ToUpper() == "EOF" || cur[i, 0].Length == 0)
                        break;
                    // Rows whose first cell starts with '#' are skipped without being converted.
                    if (cur[i, 0][0] == '#')
                        continue;

                    // Column 0 holds the Index and column 1 is not read. Convert.ToInt32 throws on
                    // text that is not a whole number, and the catch below reports the row.
                    data.Index = Convert.ToInt32(cur[i, 0]);
                    // Advanced only after a conversion succeeds, so a throwing conversion leaves j
                    // unchanged at the count before it.
                    ++j;
                    data.UserLevelMin = Convert.ToInt32(cur[i, 2]);
                    ++j;
                    data.UserLevelmax = Convert.ToInt32(cur[i, 3]);
                    ++j;
                    data.StorageLevel = Convert.ToInt32(cur[i, 4]);
                    ++j;
                    // Linear scan of the rows already loaded, so a repeated Index fails the load
                    // instead of being added.
                    foreach (MiniGameMineLevel.Values e in MiniGameMineLevel.list)
                    {
                        if (e.Index == data.Index)
                            throw new System.Exception("MiniGameMineLevel.Index:" + e.Index.ToString() + ") Duplicated!!");
                    }
                    Add(data);
                }
            }
            catch (System.Exception e)
            {
                // Row is reported one-based as i + 1. Adding 65 maps j to a letter, so j = 0 gives
                // 'A' and j = 2 gives 'C'. The inner exception text follows on a new line.
                throw new System.Exception(" convert failure : excel(WD_Minigame).sheet(MiniGameMineLevel) row:" + (i + 1).ToString() + " col:" + Convert.ToChar(j + 65).ToString() + "\n" + e.ToString());
            }
            ie.Dispose();
        }
        /// <summary>
        /// Empty body, so the string map passed in changes nothing for this table.
        /// </summary>
        static public void ReadString(Dictionary<string, string> map)
        {
        }
        /// <summary>
        /// Reuses one Packet for every row: it is cleared, filled, marked valid, then its buffer is
        /// written from offset 0 for getPacketSize() bytes. An empty list writes nothing to the
        /// stream.
        /// </summary>
        static public void WriteFile(Stream stream)
        {
            ReaL.Packet packet = new ReaL.Packet();

            foreach (MiniGameMineLevel.Values item in list)
            {
                // Reset on each pass because the same Packet object serves every row.
                packet.clear();
                item.WritePacket(packet);
                packet.setValidPacket(true);
                stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
            }
        }

        /// <summary>
        /// One row of the table, serializable as a ReaL.Protocol.
        /// </summary>
        [System.SerializableAttribute()]
        public class Values : ReaL.Protocol
        {
            public Values() { }
            public override ReaL.Protocol Create() { return new MiniGameMineLevel.Values(); }
            /// <summary>
            /// Identifies this row type. A reader that switches on repository_id must use this
            /// exact string.
            /// </summary>
            public override string repository_id() { return "TBL.WD_Minigame.MiniGameMineLevel"; }
            public override void Init() { Init(this); }
            /// <summary>
            /// Resets every field to zero.
            /// </summary>
            static public void Init(MiniGameMineLevel.Values self)
            {

                self.Index = (int)0;
                self.UserLevelMin = (int)0;
                self.UserLevelmax = (int)0;
                self.StorageLevel = (int)0;
            }
            /// <summary>
            /// Returns Factory.selfInstance, which stays null until Factory.Init has run.
            /// </summary>
            public override ReaL.ProtocolFactory factoryObject() { return MiniGameMineLevel.Values.Factory.Instance(); }

            public int Index;
            public int UserLevelMin;
            public int UserLevelmax;
            public int StorageLevel;
            /// <summary>
            /// Copies all four fields from arg; arg must not be null.
            /// </summary>
            public void CopyFrom(MiniGameMineLevel.Values arg)
            {
                this.Index = arg.Index;
                this.UserLevelMin = arg.UserLevelMin;
                this.UserLevelmax = arg.UserLevelmax;
                this.StorageLevel = arg.StorageLevel;
            }
            /// <summary>
            /// Uses &amp;= so every field is compared; the result is true only when all four are
            /// equal.
            /// </summary>
            public bool Compare(MiniGameMineLevel.Values arg) {
                bool result = true;
                result &= (this.Index == arg.Index);
                result &= (this.UserLevelMin == arg.UserLevelMin);
                result &= (this.UserLevelmax == arg.UserLevelmax);
                result &= (this.StorageLevel == arg.StorageLevel);
                return result;
            }
            /// <summary>
            /// Writes the base Protocol part first, then this row's fields through Write.
            /// </summary>
            public override void WritePacket(ReaL.Packet packet) { ReaL.Protocol.Write(packet, (ReaL.Protocol)this); Write(packet, this); }
            /// <summary>
            /// A ref argument needs a variable, so this is copied into obj. Because obj refers to
            /// this same object, the fields Read fills land on this instance.
            /// </summary>
            public override void ReadPacket(ReaL.Packet packet) { MiniGameMineLevel.Values obj = this; Read(packet, ref obj); }
            /// <summary>
            /// Field order here is the wire format; Read must consume the same four ints in the
            /// same order.
            /// </summary>
            public static void Write(ReaL.Packet packet, MiniGameMineLevel.Values arg) {
            ReaL.Protocol.Write(packet, arg.Index);
            ReaL.Protocol.Write(packet, arg.UserLevelMin);
            ReaL.Protocol.Write(packet, arg.UserLevelmax);
            ReaL.Protocol.Write(packet, arg.StorageLevel);
            }
            /// <summary>
            /// Reads the four ints in the order Write emitted them.
            /// </summary>
            public static void Read(ReaL.Packet packet, ref MiniGameMineLevel.Values arg) {
                ReaL.Protocol.Read(packet, ref arg.Index);
            ReaL.Protocol.Read(packet, ref arg.UserLevelMin);
            ReaL.Protocol.Read(packet, ref arg.UserLevelmax);
            ReaL.Protocol.Read(packet, ref arg.StorageLevel);
            }
            /// <summary>
            /// Creates Values instances for the broker under the same repository id.
            /// </summary>
            public class Factory : ReaL.ProtocolFactory
            {
                public Factory() { }
                /// <summary>
                /// Null until Init registers a factory.
                /// </summary>
                static public MiniGameMineLevel.Values.Factory selfInstance = null;
                static public void Init()
                {
                    // Makes repeated calls harmless: only the first one registers.
                    if (selfInstance != null) return;
                    // Registers under group "WD_Minigame" with number 3 and keeps the broker's
                    // return value, cast back to this Factory type.
                    selfInstance = (MiniGameMineLevel.Values.Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_Minigame", 3, new MiniGameMineLevel.Values.Factory());
                }
                static public MiniGameMineLevel.Values.Factory Instance() { return selfInstance; }
                public override string repository_id() { return "TBL.WD_Minigame.MiniGameMineLevel"; }
                public override ReaL.Protocol Create() { return new MiniGameMineLevel.Values(); }
            }
        }
    }

    /// <summary>
    /// Table for the MiniGameMine sheet: an Index, a Type text and five reward ints per row.
    /// </summary>
    public class MiniGameMine
    {
        static public List<MiniGameMine.Values> list = new List<MiniGameMine.Values>();
        /// <summary>
        /// Keyed by Index; a repeated key overwrites, as in the other tables.
        /// </summary>
        static public Dictionary<int, MiniGameMine.Values> map = new Dictionary<int, MiniGameMine.Values>();

        static public void Add(MiniGameMine.Values item)
        {
            list.Add(item);
            map[item.Index] = item;
        }

        /// <summary>
        /// Same load flow as MiniGameMineLevel.ExcelLoad, reading the MiniGameMine sheet.
        /// </summary>
        static public void ExcelLoad(string path, string language, string languageType)
        {
            int i = 0;
            int j = 0;

            ExcelImporter ie = new ExcelImporter();
            try
            {
                ie.Open(path);

                string[,] cur = ie.GetSheet("MiniGameMine", language);
                list.Clear();
                // Rows 0 to 3 are not read as data.
                for (i = 4; i < cur.GetLength(0); ++i)
                {
                    MiniGameMine.Values data = new MiniGameMine.Values();

                    // The empty-cell test has to come before the first-character read below.
                    if (cur[i, 0].ToUpper() == "EOF" || cur[i, 0].Length == 0)
                        break;
                    if (cur[i, 0][0] == '#')
                        continue;

                    // Column 0 is the Index and column 1 is skipped.
                    data.Index = Convert.ToInt32(cur[i, 0]);
                    ++j;
                    // Type is taken as the cell text as it stands.
                    data.Type = Convert.ToString(cur[i, 2]);
                    ++j;
                    // Rewards[0] to Rewards[4] come from columns 3 to 7, filling the five-element
                    // array the field initializer allocated.
                    data.Rewards[0] = Convert.ToInt32(cur[i, 3]);
                    ++j;
                    data.Rewards[1] = Convert.ToInt32(cur[i, 4]);
                    ++j;
                    data.Rewards[2] = Convert.ToInt32(cur[i, 5]);
                    ++j;
                    data.Rewards[3] = Convert.ToInt32(cur[i, 6]);
                    ++j;
                    data.Rewards[4] = Convert.ToInt32(cur[i, 7]);
                    ++j;
                    // Rejects a repeated Index within this load.
                    foreach (MiniGameMine.Values e in MiniGameMine.list)
                    {
                        if (e.Index == data.Index)
                            throw new System.Exception("MiniGameMine.Index:" + e.Index.ToString() + ") Duplicated!!");
                    }
                    Add(data);
                }
            }
            catch (System.Exception e)
            {
                // Row is one-based and j + 65 gives a column letter, 'A' for 0.
                throw new System.Exception(" convert failure : excel(WD_Minigame).sheet(MiniGameMine) row:" + (i + 1).ToString() + " col:" + Convert.ToChar(j + 65).ToString() + "\n" + e.ToString());
            }
            ie.Dispose();
        }
        static public void ReadString(Dictionary<string, string> map)
        {
        }
        /// <summary>
        /// One packet per row, written in list order.
        /// </summary>
        static public void WriteFile(Stream stream)
        {
            ReaL.Packet packet = new ReaL.Packet();

            foreach (MiniGameMine.Values item in list)
            {
                packet.clear();
                item.WritePacket(packet);
                packet.setValidPacket(true);
                stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
            }
        }

        /// <summary>
        /// One row of the table; Rewards is an array, so the wire format carries a length prefix.
        /// </summary>
        [System.SerializableAttribute()]
        public class Values : ReaL.Protocol
        {
            public Values() { }
            public override ReaL.Protocol Create() { return new MiniGameMine.Values(); }
            public override string repository_id() { return "TBL.WD_Minigame.MiniGameMine"; }
            public override void Init() { Init(this); }
            /// <summary>
            /// Resets the scalars and replaces Rewards with a fresh five-element array of zeros.
            /// </summary>
            static public void Init(MiniGameMine.Values self)
            {

                self.Index = (int)0;
                self.Type = string.Empty;
                self.Rewards = new int[5];
            }
            /// <summary>
            /// Null until Factory.Init has run.
            /// </summary>
            public override ReaL.ProtocolFactory factoryObject() { return MiniGameMine.Values.Factory.Instance(); }

            public int Index;
            public string Type = string.Empty;
            /// <summary>
            /// Five slots, matching the five reward columns ExcelLoad reads.
            /// </summary>
            public int[] Rewards = new int[5];
            /// <summary>
            /// Copies the rewards element by element into this row's own array, so the two rows
            /// never share an array. Both arrays need at least five elements.
            /// </summary>
            public void CopyFrom(MiniGameMine.Values arg)
            {
                this.Index = arg.Index;
                this.Type = arg.Type;
                this.Rewards[0] = arg.Rewards[0];
                this.Rewards[1] = arg.Rewards[1];
                this.Rewards[2] = arg.Rewards[2];
                this.Rewards[3] = arg.Rewards[3];
                this.Rewards[4] = arg.Rewards[4];
            }
            /// <summary>
            /// Type is compared by string value; the five rewards are compared one by one.
            /// </summary>
            public bool Compare(MiniGameMine.Values arg) {
                bool result = true;
                result &= (this.Index == arg.Index);
                result &= (this.Type == arg.Type);
                result &= (this.Rewards[0] == arg.Rewards[0]);
                result &= (this.Rewards[1] == arg.Rewards[1]);
                result &= (this.Rewards[2] == arg.Rewards[2]);
                result &= (this.Rewards[3] == arg.Rewards[3]);
                result &= (this.Rewards[4] == arg.Rewards[4]);
                return result;
            }
            /// <summary>
            /// Base Protocol part first, then the row fields.
            /// </summary>
            public override void WritePacket(ReaL.Packet packet) { ReaL.Protocol.Write(packet, (ReaL.Protocol)this); Write(packet, this); }
            /// <summary>
            /// The ref needs a variable; obj points at this, so Read fills this instance.
            /// </summary>
            public override void ReadPacket(ReaL.Packet packet) { MiniGameMine.Values obj = this; Read(packet, ref obj); }
            /// <summary>
            /// Order: Index, Type, the Rewards length, then each reward. Read relies on the same
            /// order.
            /// </summary>
            public static void Write(ReaL.Packet packet, MiniGameMine.Values arg) {
            ReaL.Protocol.Write(packet, arg.Index);
            ReaL.Protocol.Write(packet, arg.Type);
            // Length prefix lets Read know how many reward ints follow.
            ReaL.Protocol.Write(packet, arg.Rewards.Length);
            foreach (var item in arg.Rewards)
            {
                ReaL.Protocol.Write(packet, item);
            }
            }
            /// <summary>
            /// Mirrors Write: Index, Type, the count, then that many rewards.
            /// </summary>
            public static void Read(ReaL.Packet packet, ref MiniGameMine.Values arg) {
                ReaL.Protocol.Read(packet, ref arg.Index);
            ReaL.Protocol.Read(packet, ref arg.Type);
            int Rewards_Count = 0;
            ReaL.Protocol.Read(packet, ref Rewards_Count);
            // Fills the existing Rewards array in place, so the count read must not exceed its
            // length, five as allocated. A larger count throws IndexOutOfRangeException.
            for (int Rewards_Index = 0; Rewards_Index < Rewards_Count; ++Rewards_Index)
            {
                ReaL.Protocol.Read(packet, ref arg.Rewards[Rewards_Index]);
            }
            }
            public class Factory : ReaL.ProtocolFactory
            {
                public Factory() { }
                static public MiniGameMine.Values.Factory selfInstance = null;
                /// <summary>
                /// Registers once; later calls return early.
                /// </summary>
                static public void Init()
                {
                    if (selfInstance != null) return;
                    // Group "WD_Minigame", number 4.
                    selfInstance = (MiniGameMine.Values.Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_Minigame", 4, new MiniGameMine.Values.Factory());
                }
                static public MiniGameMine.Values.Factory Instance() { return selfInstance; }
                public override string repository_id() { return "TBL.WD_Minigame.MiniGameMine"; }
                public override ReaL.Protocol Create() { return new MiniGameMine.Values(); }
            }
        }
    }

    /// <summary>
    /// Table for the MiniGameThief sheet, mixing int, float, byte and text fields.
    /// </summary>
    public class MiniGameThief
    {
        static public List<MiniGameThief.Values> list = new List<MiniGameThief.Values>();
        static public Dictionary<int, MiniGameThief.Values> map = new Dictionary<int, MiniGameThief.Values>();

        static public void Add(MiniGameThief.Values item)
        {
            list.Add(item);
            map[item.Index] = item;
        }

        /// <summary>
        /// Same load flow as the other tables, reading the MiniGameThief sheet.
        /// </summary>
        static public void ExcelLoad(string path, string language, string languageType)
        {
            int i = 0;
            int j = 0;

            ExcelImporter ie = new ExcelImporter();
            try
            {
                ie.Open(path);

                string[,] cur = ie.GetSheet("MiniGameThief", language);
                list.Clear();
                // Rows 0 to 3 are not read as data.
                for (i = 4; i < cur.GetLength(0); ++i)
                {
                    MiniGameThief.Values data = new MiniGameThief.Values();

                    // The empty-cell test has to come before the '#' test, which reads the first
                    // character.
                    if (cur[i, 0].ToUpper() == "EOF" || cur[i, 0].Length == 0)
                        break;
                    if (cur[i, 0][0] == '#')
                        continue;

                    data.Index = Convert.ToInt32(cur[i, 0]);
                    ++j;
                    // Column 1 is skipped; Point and LostTime come from columns 2 and 3.
                    data.Point = Convert.ToInt32(cur[i, 2]);
                    ++j;
                    data.LostTime = Convert.ToInt32(cur[i, 3]);
                    ++j;
                    // Convert.ToSingle parses using the current culture's number format, so the
                    // decimal separator in the sheet has to match it.
                    data.StandTime = Convert.ToSingle(cur[i, 4]);
                    ++j;
                    // Convert.ToByte accepts 0 to 255 and throws OverflowException outside that
                    // range, which the catch reports with this row.
                    data.AngryUse = Convert.ToByte(cur[i, 5]);
                    ++j;
                    data.Delay = Convert.ToSingle(cur[i, 6]);
                    ++j;
                    // Column 7 text is kept as it stands.
                    data.UnitType = Convert.ToString(cur[i, 7]);
                    ++j;
                    // A repeated Index fails the whole load.
                    foreach (MiniGameThief.Values e in MiniGameThief.list)
                    {
                        if (e.Index == data.Index)
                            throw new System.Exception("MiniGameThief.Index:" + e.Index.ToString() + ") Duplicated!!");
                    }
                    Add(data);
                }
            }
            catch (System.Exception e)
            {
                // One-based row, and j + 65 gives the column letter.
                throw new System.Exception(" convert failure : excel(WD_Minigame).sheet(MiniGameThief) row:" + (i + 1).ToString() + " col:" + Convert.ToChar(j + 65).ToString() + "\n" + e.ToString());
            }
            ie.Dispose();
        }
        static public void ReadString(Dictionary<string, string> map)
        {
        }
        /// <summary>
        /// One packet per row, written in list order.
        /// </summary>
        static public void WriteFile(Stream stream)
        {
            ReaL.Packet packet = new ReaL.Packet();

            foreach (MiniGameThief.Values item in list)
            {
                packet.clear();
                item.WritePacket(packet);
                packet.setValidPacket(true);
                stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
            }
        }

        /// <summary>
        /// One row of the thief table.
        /// </summary>
        [System.SerializableAttribute()]
        public class Values : ReaL.Protocol
        {
            public Values() { }
            public override ReaL.Protocol Create() { return new MiniGameThief.Values(); }
            public override string repository_id() { return "TBL.WD_Minigame.MiniGameThief"; }
            public override void Init() { Init(this); }
            /// <summary>
            /// Resets the numbers to zero and UnitType to an empty string.
            /// </summary>
            static public void Init(MiniGameThief.Values self)
            {

                self.Index = (int)0;
                self.Point = (int)0;
                self.LostTime = (int)0;
                self.StandTime = (float)0;
                self.AngryUse = (byte)0;
                self.Delay = (float)0;
                self.UnitType = string.Empty;
            }
            /// <summary>
            /// Null until Factory.Init has run.
            /// </summary>
            public override ReaL.ProtocolFactory factoryObject() { return MiniGameThief.Values.Factory.Instance(); }

            public int Index;
            public int Point;
            public int LostTime;
            public float StandTime;
            public byte AngryUse;
            public float Delay;
            public string UnitType = string.Empty;
            public void CopyFrom(MiniGameThief.Values arg)
            {
                this.Index = arg.Index;
                this.Point = arg.Point;
                this.LostTime = arg.LostTime;
                this.StandTime = arg.StandTime;
                this.AngryUse = arg.AngryUse;
                this.Delay = arg.Delay;
                this.UnitType = arg.UnitType;
            }
            /// <summary>
            /// The two float fields use exact equality, so values differing only by rounding
            /// compare unequal.
            /// </summary>
            public bool Compare(MiniGameThief.Values arg) {
                bool result = true;
                result &= (this.Index == arg.Index);
                result &= (this.Point == arg.Point);
                result &= (this.LostTime == arg.LostTime);
                result &= (this.StandTime == arg.StandTime);
                result &= (this.AngryUse == arg.AngryUse);
                result &= (this.Delay == arg.Delay);
                result &= (this.UnitType == arg.UnitType);
                return result;
            }
            /// <summary>
            /// Base Protocol part, then the seven fields.
            /// </summary>
            public override void WritePacket(ReaL.Packet packet) { ReaL.Protocol.Write(packet, (ReaL.Protocol)this); Write(packet, this); }
            /// <summary>
            /// obj refers to this, so Read fills this instance.
            /// </summary>
            public override void ReadPacket(ReaL.Packet packet) { MiniGameThief.Values obj = this; Read(packet, ref obj); }
            /// <summary>
            /// Seven fields in declaration order; Read must match this order and these types (int,
            /// int, float, byte, float, text).
            /// </summary>
            public static void Write(ReaL.Packet packet, MiniGameThief.Values arg) {
            ReaL.Protocol.Write(packet, arg.Index);
            ReaL.Protocol.Write(packet, arg.Point);
            ReaL.Protocol.Write(packet, arg.LostTime);
            ReaL.Protocol.Write(packet, arg.StandTime);
            ReaL.Protocol.Write(packet, arg.AngryUse);
            ReaL.Protocol.Write(packet, arg.Delay);
            ReaL.Protocol.Write(packet, arg.UnitType);
            }
            /// <summary>
            /// Reads back in the order and types Write used.
            /// </summary>
            public static void Read(ReaL.Packet packet, ref MiniGameThief.Values arg) {
                ReaL.Protocol.Read(packet, ref arg.Index);
            ReaL.Protocol.Read(packet, ref arg.Point);
            ReaL.Protocol.Read(packet, ref arg.LostTime);
            ReaL.Protocol.Read(packet, ref arg.StandTime);
            ReaL.Protocol.Read(packet, ref arg.AngryUse);
            ReaL.Protocol.Read(packet, ref arg.Delay);
            ReaL.Protocol.Read(packet, ref arg.UnitType);
            }
            public class Factory : ReaL.ProtocolFactory
            {
                public Factory() { }
                static public MiniGameThief.Values.Factory selfInstance = null;
                /// <summary>
                /// Registers once; later calls return early.
                /// </summary>
                static public void Init()
                {
                    if (selfInstance != null) return;
                    // Group "WD_Minigame", number 5.
                    selfInstance = (MiniGameThief.Values.Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_Minigame", 5, new MiniGameThief.Values.Factory());
                }
                static public MiniGameThief.Values.Factory Instance() { return selfInstance; }
                public override string repository_id() { return "TBL.WD_Minigame.MiniGameThief"; }
                public override ReaL.Protocol Create() { return new MiniGameThief.Values(); }
            }
        }
    }

    /// <summary>
    /// Table for the MiniGameThiefManager sheet: a key, a time value and five monster/count pairs.
    /// Its key field is lower-case index.
    /// </summary>
    public class MiniGameThiefManager
    {
        static public List<MiniGameThiefManager.Values> list = new List<MiniGameThiefManager.Values>();
        static public Dictionary<int, MiniGameThiefManager.Values> map = new Dictionary<int, MiniGameThiefManager.Values>();

        /// <summary>
        /// Keys the map on the lower-case index field.
        /// </summary>
        static public void Add(MiniGameThiefManager.Values item)
        {
            list.Add(item);
            map[item.index] = item;
        }

        /// <summary>
        /// Same load flow as the other tables. Unlike them, this sheet's column 1 is read.
        /// </summary>
        static public void ExcelLoad(string path, string language, string languageType)
        {
            int i = 0;
            int j = 0;

            ExcelImporter ie = new ExcelImporter();
            try
            {
                ie.Open(path);

                string[,] cur = ie.GetSheet("MiniGameThiefManager", language);
                list.Clear();
                // Rows 0 to 3 are not read as data.
                for (i = 4; i < cur.GetLength(0); ++i)
                {
                    MiniGameThiefManager.Values data = new MiniGameThiefManager.Values();

                    // The empty-cell test has to come before the '#' test, which reads the first
                    // character.
                    if (cur[i, 0].ToUpper() == "EOF" || cur[i, 0].Length == 0)
                        break;
                    if (cur[i, 0][0] == '#')
                        continue;

                    data.index = Convert.ToInt32(cur[i, 0]);
                    ++j;
                    // Column 1 holds time here, where the other sheets skip that column.
                    data.time = Convert.ToInt32(cur[i, 1]);
                    ++j;
                    // Columns 2 to 11 hold five pairs, monster_n then Count_n.
                    data.monster_1 = Convert.ToInt32(cur[i, 2]);
                    ++j;
                    data.Count_1 = Convert.ToInt32(cur[i, 3]);
                    ++j;
                    data.monster_2 = Convert.ToInt32(cur[i, 4]);
                    ++j;
                    data.Count_2 = Convert.ToInt32(cur[i, 5]);
                    ++j;
                    data.monster_3 = Convert.ToInt32(cur[i, 6]);
                    ++j;
                    data.Count_3 = Convert.ToInt32(cur[i, 7]);
                    ++j;
                    data.monster_4 = Convert.ToInt32(cur[i, 8]);
                    ++j;
                    data.Count_4 = Convert.ToInt32(cur[i, 9]);
                    ++j;
                    data.monster_5 = Convert.ToInt32(cur[i, 10]);
                    ++j;
                    data.Count_5 = Convert.ToInt32(cur[i, 11]);
                    ++j;
                    // A repeated index fails the whole load.
                    foreach (MiniGameThiefManager.Values e in MiniGameThiefManager.list)
                    {
                        if (e.index == data.index)
                            throw new System.Exception("MiniGameThiefManager.index:" + e.index.ToString() + ") Duplicated!!");
                    }
                    Add(data);
                }
            }
            catch (System.Exception e)
            {
                // One-based row, and j + 65 gives the column letter.
                throw new System.Exception(" convert failure : excel(WD_Minigame).sheet(MiniGameThiefManager) row:" + (i + 1).ToString() + " col:" + Convert.ToChar(j + 65).ToString() + "\n" + e.ToString());
            }
            ie.Dispose();
        }
        static public void ReadString(Dictionary<string, string> map)
        {
        }
        /// <summary>
        /// One packet per row, written in list order.
        /// </summary>
        static public void WriteFile(Stream stream)
        {
            ReaL.Packet packet = new ReaL.Packet();

            foreach (MiniGameThiefManager.Values item in list)
            {
                packet.clear();
                item.WritePacket(packet);
                packet.setValidPacket(true);
                stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
            }
        }

        /// <summary>
        /// One row of the manager table: twelve ints.
        /// </summary>
        [System.SerializableAttribute()]
        public class Values : ReaL.Protocol
        {
            public Values() { }
            public override ReaL.Protocol Create() { return new MiniGameThiefManager.Values(); }
            public override string repository_id() { return "TBL.WD_Minigame.MiniGameThiefManager"; }
            public override void Init() { Init(this); }
            /// <summary>
            /// Resets all twelve ints to zero.
            /// </summary>
            static public void Init(MiniGameThiefManager.Values self)
            {
                self.index = (int)0;
                self.time = (int)0;
                self.monster_1 = (int)0;
                self.Count_1 = (int)0;
                self.monster_2 = (int)0;
                self.Count_2 = (int)0;
                self.monster_3 = (int)0;
                self.Count_3 = (int)0;
                self.monster_4 = (int)0;
                self.Count_4 = (int)0;
                self.monster_5 = (int)0;
                self.Count_5 = (int)0;
            }
            /// <summary>
            /// Null until Factory.Init has run.
            /// </summary>
            public override ReaL.ProtocolFactory factoryObject() { return MiniGameThiefManager.Values.Factory.Instance(); }
            
            public int index;
            public int time;
            public int monster_1;
            public int Count_1;
            public int monster_2;
            public int Count_2;
            public int monster_3;
            public int Count_3;
            public int monster_4;
            public int Count_4;
            public int monster_5;
            public int Count_5;
            public void CopyFrom(MiniGameThiefManager.Values arg)
            {
                this.index = arg.index;
                this.time = arg.time;
                this.monster_1 = arg.monster_1;
                this.Count_1 = arg.Count_1;
                this.monster_2 = arg.monster_2;
                this.Count_2 = arg.Count_2;
                this.monster_3 = arg.monster_3;
                this.Count_3 = arg.Count_3;
                this.monster_4 = arg.monster_4;
                this.Count_4 = arg.Count_4;
                this.monster_5 = arg.monster_5;
                this.Count_5 = arg.Count_5;
            }
            /// <summary>
            /// All twelve fields are evaluated; the result is true only if every pair matches.
            /// </summary>
            public bool Compare(MiniGameThiefManager.Values arg) {
                bool result = true;
                result &= (this.index == arg.index);
                result &= (this.time == arg.time);
                result &= (this.monster_1 == arg.monster_1);
                result &= (this.Count_1 == arg.Count_1);
                result &= (this.monster_2 == arg.monster_2);
                result &= (this.Count_2 == arg.Count_2);
                result &= (this.monster_3 == arg.monster_3);
                result &= (this.Count_3 == arg.Count_3);
                result &= (this.monster_4 == arg.monster_4);
                result &= (this.Count_4 == arg.Count_4);
                result &= (this.monster_5 == arg.monster_5);
                result &= (this.Count_5 == arg.Count_5);
                return result;
            }
            /// <summary>
            /// Base Protocol part, then the twelve ints.
            /// </summary>
            public override void WritePacket(ReaL.Packet packet) { ReaL.Protocol.Write(packet, (ReaL.Protocol)this); Write(packet, this); }
            /// <summary>
            /// obj refers to this, so Read fills this instance.
            /// </summary>
            public override void ReadPacket(ReaL.Packet packet) { MiniGameThiefManager.Values obj = this; Read(packet, ref obj); }
            /// <summary>
            /// Order: index, time, then each monster_n followed by its Count_n. Read must keep this
            /// order.
            /// </summary>
            public static void Write(ReaL.Packet packet, MiniGameThiefManager.Values arg) {
            ReaL.Protocol.Write(packet, arg.index);
            ReaL.Protocol.Write(packet, arg.time);
            ReaL.Protocol.Write(packet, arg.monster_1);
            ReaL.Protocol.Write(packet, arg.Count_1);
            ReaL.Protocol.Write(packet, arg.monster_2);
            ReaL.Protocol.Write(packet, arg.Count_2);
            ReaL.Protocol.Write(packet, arg.monster_3);
            ReaL.Protocol.Write(packet, arg.Count_3);
            ReaL.Protocol.Write(packet, arg.monster_4);
            ReaL.Protocol.Write(packet, arg.Count_4);
            ReaL.Protocol.Write(packet, arg.monster_5);
            ReaL.Protocol.Write(packet, arg.Count_5);
            }
            /// <summary>
            /// Reads the twelve ints back in Write's order.
            /// </summary>
            public static void Read(ReaL.Packet packet, ref MiniGameThiefManager.Values arg) {
                ReaL.Protocol.Read(packet, ref arg.index);
            ReaL.Protocol.Read(packet, ref arg.time);
            ReaL.Protocol.Read(packet, ref arg.monster_1);
            ReaL.Protocol.Read(packet, ref arg.Count_1);
            ReaL.Protocol.Read(packet, ref arg.monster_2);
            ReaL.Protocol.Read(packet, ref arg.Count_2);
            ReaL.Protocol.Read(packet, ref arg.monster_3);
            ReaL.Protocol.Read(packet, ref arg.Count_3);
            ReaL.Protocol.Read(packet, ref arg.monster_4);
            ReaL.Protocol.Read(packet, ref arg.Count_4);
            ReaL.Protocol.Read(packet, ref arg.monster_5);
            ReaL.Protocol.Read(packet, ref arg.Count_5);
            }
            public class Factory : ReaL.ProtocolFactory
            {
                public Factory() { }
                static public MiniGameThiefManager.Values.Factory selfInstance = null;
                // <summary> Initialize protocol factory </summary>
                static public void Init()
                {
                    // Later calls return early, so the factory is registered only once.
                    if (selfInstance != null) return;
                    // Group "WD_Minigame", number 6.
                    selfInstance = (MiniGameThiefManager.Values.Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_Minigame", 6, new MiniGameThiefManager.Values.Factory());
                }
                static public MiniGameThiefManager.Values.Factory Instance() { return selfInstance; }
                public override string repository_id() { return "TBL.WD_Minigame.MiniGameThiefManager"; }
                public override ReaL.Protocol Create() { return new MiniGameThiefManager.Values(); }
            }
        }
    }
}
