/*
 * Holds the emoticon table in memory and moves it between a spreadsheet sheet and a packet stream.
 * ExcelLoad reads rows of the "EmoticonBase" sheet into Values objects and passes each through
 * Add, which keeps the static list and the index-keyed map in step. WriteFile then serializes the
 * list as one packet per record. Values carries one row, writes and reads its fields by position,
 * and reaches its nested Factory, whose single instance exists only after Factory.Init has
 * registered it with ProtocolBroker. Because the list and map are static, every caller shares one
 * table.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ReaL;
using UnityEngine;
using Object = UnityEngine.Object;

namespace TBL.WD_Emoticon
{
    public class EmoticonBase
    {
        /// <summary>
        /// Records in load order; WriteFile emits them in this same order.
        /// </summary>
        public static List<Values> list = new List<Values>();
        /// <summary>
        /// Lookup by EmoticonIndex. The indexer overwrites an existing key, so a repeated index
        /// leaves one entry here but two in list.
        /// </summary>
        public static Dictionary<int, Values> map = new Dictionary<int, Values>();

        /// <summary>
        /// Every record loaded by ExcelLoad goes through here, which keeps list and map filled
        /// together.
        /// </summary>
        public static void Add(Values item)
        {
            list.Add(item);
            map[item.EmoticonIndex] = item;
        }

        public static void ExcelLoad(string path, string language)
        {
            // row and col are declared outside the try so the catch can report where conversion
            // stopped.
            int row = 0;
            // col counts the fields converted so far. The catch turns it into a letter by adding
            // 65, so 0 gives 'A' and 3 gives 'D'.
            int col = 0;

            ExcelImporter reader = new ExcelImporter();
            try
            {
                reader.Open(path);

                var array = reader.GetSheet("EmoticonBase", language);
                // Emptying the list means the duplicate check below sees only rows from this load.
                list.Clear();
                // Rows 0 to 3 are never read as data, because the loop starts at row 4.
                for (row = 4; row < array.GetLength(0); row++)
                {
                    var item = new Values();
                    // A first cell of "EOF" in any letter case, or an empty first cell, ends the
                    // table, and later rows are ignored.
                    if ((array[row, 0].ToUpper() == "EOF") || (array[row, 0].Length == 0))
                    {
                        break;
                    }
                    else if (array[row, 0][0] == '#')
                    {
                        // A first cell starting with '#' marks a row to skip without ending the
                        // table.
                        continue;
                    }

                    // Column 1 is never read: the index comes from column 0 and the other fields
                    // from columns 2 to 9. A non-numeric cell makes Convert throw, and the catch
                    // below rewraps that exception.
                    item.EmoticonIndex = Convert.ToInt32(array[row, 0]);
                    ++col;
                    // IsPremium and PageNum are shorts, so a cell value outside -32768 to 32767
                    // throws an overflow.
                    item.IsPremium = Convert.ToInt16(array[row, 2]);
                    ++col;
                    item.Type = Convert.ToString(array[row, 3]);
                    ++col;
                    item.PageNum = Convert.ToInt16(array[row, 4]);
                    ++col;
                    item.AtlasName = Convert.ToString(array[row, 5]);
                    ++col;
                    item.SpriteName = Convert.ToString(array[row, 6]);
                    ++col;
                    item.TextIndex = Convert.ToString(array[row, 7]);
                    ++col;
                    item.PrefabName = Convert.ToString(array[row, 8]);
                    ++col;
                    item.SoundName = Convert.ToString(array[row, 9]);
                    ++col;

                    // Linear scan of the rows loaded so far. A repeated EmoticonIndex aborts the
                    // whole load through the catch.
                    foreach (var temp in list)
                    {
                        if (temp.EmoticonIndex == item.EmoticonIndex)
                        {
                            throw new Exception("EmoticonBase.EmoticonIndex:" + temp.EmoticonIndex + ") Duplicated!!");
                        }
                    }
                    Add(item);
                }
            }
            catch (Exception e)
            {
                // Rewraps any failure with the sheet name, a one-based row (array row 4 reports as
                // row 5) and the col letter, and keeps the inner exception text after a newline.
                throw new Exception(" convert failure : excel(WD_Emoticon).sheet(EmoticonBase)" +
                    " row:" + (row + 1) +
                    " col:" + Convert.ToChar(col + 65) +
                    "\n" + e.ToString());
            }

            // Releases the importer after the sheet has been read.
            reader.Dispose();
        }

        public static void ReadString(Dictionary<string, string> map)
        {
        }

        /// <summary>
        /// Writes each record as its own packet. The stream is not closed here.
        /// </summary>
        public static void WriteFile(Stream stream)
        {
            Packet packet = new Packet();

            foreach (EmoticonBase.Values temp in list)
            {
                // The same Packet is reused, so it is cleared before each record to drop the
                // previous record's bytes.
                packet.clear();
                temp.WritePacket(packet);
                // The packet is marked valid before its bytes are copied out, and only
                // getPacketSize bytes of the buffer go to the stream.
                packet.setValidPacket(true);
                stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
            }
        }

        /// <summary>
        /// One table row. The field declaration order is mirrored by Write, Read, Init, CopyFrom
        /// and Compare. Write and Read must agree field for field, because the packet layout is
        /// positional.
        /// </summary>
        [Serializable]
        public class Values : Protocol
        {
            public int EmoticonIndex = 0;
            public short IsPremium = 0;
            public string Type = string.Empty;
            public short PageNum = 0;
            public string AtlasName = string.Empty;
            public string SpriteName = string.Empty;
            public string TextIndex = string.Empty;
            public string PrefabName = string.Empty;
            public string SoundName = string.Empty;



            public Values()
                : base()
            {
            }



            public override Protocol Create()
            {
                return new EmoticonBase.Values();
            }

            /// <summary>
            /// Same string as Factory.repository_id below; the two must stay identical.
            /// </summary>
            public override string repository_id()
            {
                return "TBL.WD_Emoticon.EmoticonBase";
            }

            public override void Init()
            {
                Init(this);
            }

            /// <summary>
            /// Resets every field to the same defaults as the field initializers.
            /// </summary>
            public static void Init(EmoticonBase.Values self)
            {
                self.EmoticonIndex = 0;
                self.IsPremium = 0;
                self.Type = string.Empty;
                self.PageNum = 0;
                self.AtlasName = string.Empty;
                self.SpriteName = string.Empty;
                self.TextIndex = string.Empty;
                self.PrefabName = string.Empty;
                self.SoundName = string.Empty;
            }

            /// <summary>
            /// Returns null until Factory.Init has run, since selfInstance starts null.
            /// </summary>
            public override ProtocolFactory factoryObject()
            {
                return EmoticonBase.Values.Factory.Instance();
            }

            public void CopyFrom(EmoticonBase.Values arg)
            {
                this.EmoticonIndex = arg.EmoticonIndex;
                this.IsPremium = arg.IsPremium;
                this.Type = arg.Type;
                this.PageNum = arg.PageNum;
                this.AtlasName = arg.AtlasName;
                this.SpriteName = arg.SpriteName;
                this.TextIndex = arg.TextIndex;
                this.PrefabName = arg.PrefabName;
                this.SoundName = arg.SoundName;
            }

            /// <summary>
            /// Uses &amp; rather than &amp;&amp;, so every field is compared. Strings compare by
            /// value, and a null arg throws.
            /// </summary>
            public bool Compare(EmoticonBase.Values arg)
            {
                bool equals = true;
                equals &= (EmoticonIndex == arg.EmoticonIndex);
                equals &= (IsPremium == arg.IsPremium);
                equals &= (Type == arg.Type);
                equals &= (PageNum == arg.PageNum);
                equals &= (AtlasName == arg.AtlasName);
                equals &= (SpriteName == arg.SpriteName);
                equals &= (TextIndex == arg.TextIndex);
                equals &= (PrefabName == arg.PrefabName);
                equals &= (SoundName == arg.SoundName);

                return equals;
            }

            public override void WritePacket(Packet packet)
            {
                // Writes the base protocol part first, then the fields. ReadPacket reads only the
                // fields.
                Protocol.Write(packet, this);
                Write(packet, this);
            }

            public override void ReadPacket(Packet packet)
            {
                // this cannot be passed by ref, so a local copy of the reference is passed; Read
                // fills this object's fields through it.
                EmoticonBase.Values v = this;
                Read(packet, ref v);
            }

            public static void Write(Packet packet, EmoticonBase.Values arg)
            {
                Protocol.Write(packet, arg.EmoticonIndex);
                Protocol.Write(packet, arg.IsPremium);
                Protocol.Write(packet, arg.Type);
                Protocol.Write(packet, arg.PageNum);
                Protocol.Write(packet, arg.AtlasName);
                Protocol.Write(packet, arg.SpriteName);
                Protocol.Write(packet, arg.TextIndex);
                Protocol.Write(packet, arg.PrefabName);
                Protocol.Write(packet, arg.SoundName);
            }

            /// <summary>
            /// Reads in exactly Write's order and types. Reordering one side shifts every later
            /// field.
            /// </summary>
            public static void Read(Packet packet, ref EmoticonBase.Values arg)
            {
                Protocol.Read(packet, ref arg.EmoticonIndex);
                Protocol.Read(packet, ref arg.IsPremium);
                Protocol.Read(packet, ref arg.Type);
                Protocol.Read(packet, ref arg.PageNum);
                Protocol.Read(packet, ref arg.AtlasName);
                Protocol.Read(packet, ref arg.SpriteName);
                Protocol.Read(packet, ref arg.TextIndex);
                Protocol.Read(packet, ref arg.PrefabName);
                Protocol.Read(packet, ref arg.SoundName);
            }



            public class Factory : ProtocolFactory
            {
                /// <summary>
                /// Set once by Init and null before that.
                /// </summary>
                public static EmoticonBase.Values.Factory selfInstance = null;

                public static void Init()
                {
                    // Repeated Init calls return early, so the factory is registered only once.
                    if (selfInstance != null)
                        return;
                    // Registers under the group name "WD_Emoticon" with 0, and keeps the factory
                    // that registProtocolFactory returns, cast back to this type.
                    selfInstance = (EmoticonBase.Values.Factory)ProtocolBroker.registProtocolFactory("WD_Emoticon", 0, new EmoticonBase.Values.Factory());
                }

                public static EmoticonBase.Values.Factory Instance()
                {
                    return selfInstance;
                }

                public override string repository_id()
                {
                    return "TBL.WD_Emoticon.EmoticonBase";
                }

                /// <summary>
                /// Returns a fresh Values with default fields.
                /// </summary>
                public override Protocol Create()
                {
                    return new Values();
                }
            }
        }
    }
}
