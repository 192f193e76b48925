/*
 * Holds the environment-object table in memory and converts it between the "EnvObj_Base"
 * spreadsheet sheet and a packet stream. ExcelLoad parses each data row into a Values object and
 * stores it through Add into the shared static list and map, rejecting repeated EnvObjIndex
 * values. WriteFile serializes the list one packet per record, and Values writes and reads its ten
 * fields in one fixed order. The nested Factory must be registered through Factory.Init before
 * factoryObject returns anything other than null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ReaL;
using UnityEngine;
using Object = UnityEngine.Object;

namespace TBL.WD_EnvObject
{
    public class EnvObj_Base
    {
        /// <summary>
        /// Shared table rows in load order, which is also the order WriteFile writes them.
        /// </summary>
        public static List<Values> list = new List<Values>();
        /// <summary>
        /// Index from EnvObjIndex to row. Add overwrites on a repeated key instead of throwing.
        /// </summary>
        public static Dictionary<int, Values> map = new Dictionary<int, Values>();

        /// <summary>
        /// Keeps list and map together. Both the spreadsheet path and a stream loader fill the
        /// table through here.
        /// </summary>
        public static void Add(Values item)
        {
            list.Add(item);
            map[item.EnvObjIndex] = item;
        }

        public static void ExcelLoad(string path, string language, string languageType)
        {
            // Kept outside the try so the catch can name the failing row.
            int row = 0;
            // Incremented once per converted field. The catch adds 65 to turn it into a column
            // letter, so 4 reports as 'E'.
            int col = 0;

            ExcelImporter reader = new ExcelImporter();
            try
            {
                reader.Open(path);

                var array = reader.GetSheet("EnvObj_Base", language);
                // Clearing the list keeps the duplicate scan limited to this load's rows.
                list.Clear();
                // Data starts at array row 4, so rows 0 to 3 are never parsed.
                for (row = 4; row < array.GetLength(0); row++)
                {
                    var item = new Values();
                    // "EOF" in any case, or an empty first cell, stops reading the sheet.
                    if ((array[row, 0].ToUpper() == "EOF") || (array[row, 0].Length == 0))
                    {
                        break;
                    }
                    else if (array[row, 0][0] == '#')
                    {
                        // Rows whose first cell begins with '#' are skipped, and the loop
                        // continues.
                        continue;
                    }

                    // Column 1 is not read: the index comes from column 0 and the remaining fields
                    // from columns 2 to 10.
                    item.EnvObjIndex = Convert.ToInt32(array[row, 0]);
                    ++col;
                    item.Name_Index = Convert.ToInt32(array[row, 2]);
                    ++col;
                    // Convert.ToSingle parses with the current culture's number format, so the
                    // decimal separator in the sheet must match that culture.
                    item.APRate_Hero = Convert.ToSingle(array[row, 3]);
                    ++col;
                    item.APRate_Soldier = Convert.ToSingle(array[row, 4]);
                    ++col;
                    item.APRate_Building = Convert.ToSingle(array[row, 5]);
                    ++col;
                    // HitPoint is an int, so a fractional cell such as "12.5" throws rather than
                    // rounding.
                    item.HitPoint = Convert.ToInt32(array[row, 6]);
                    ++col;
                    item.AtkPoint = Convert.ToSingle(array[row, 7]);
                    ++col;
                    item.DefPint = Convert.ToSingle(array[row, 8]);
                    ++col;
                    // Prefab_Name is taken as text without checks, and an empty cell gives an
                    // empty string.
                    item.Prefab_Name = Convert.ToString(array[row, 9]);
                    ++col;
                    item.Skill_Index = Convert.ToInt32(array[row, 10]);
                    ++col;

                    // Compares against every row already added, so the load is quadratic in row
                    // count. A match throws, and the catch turns it into a located error.
                    foreach (var temp in list)
                    {
                        if (temp.EnvObjIndex == item.EnvObjIndex)
                        {
                            throw new Exception("EnvObj_Base.EnvObjIndex:" + temp.EnvObjIndex + ") Duplicated!!");
                        }
                    }
                    Add(item);
                }
            }
            catch (Exception e)
            {
                // Wraps the failure with the sheet name, the one-based row (row + 1) and the col
                // letter, followed by the inner exception text.
                throw new Exception(" convert failure : excel(WD_EnvObject).sheet(EnvObj_Base)" +
                    " row:" + (row + 1) +
                    " col:" + Convert.ToChar(col + 65) +
                    "\n" + e.ToString());
            }

            // Releases the importer once the sheet has been read.
            reader.Dispose();
        }

        public static void ReadString(Dictionary<string, string> map)
        {
        }

        /// <summary>
        /// Emits one packet per record into the caller's stream, which stays open.
        /// </summary>
        public static void WriteFile(Stream stream)
        {
            Packet packet = new Packet();

            foreach (EnvObj_Base.Values temp in list)
            {
                // Clears the reused packet so no bytes from the previous record remain.
                packet.clear();
                temp.WritePacket(packet);
                // The packet is flagged valid before its buffer is copied out; getPacketSize
                // limits how many bytes are written.
                packet.setValidPacket(true);
                stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
            }
        }

        /// <summary>
        /// One row of the table. Write and Read handle fields in the declared order, and any field
        /// added here must be added to both at the same position, as well as to Init, CopyFrom and
        /// Compare.
        /// </summary>
        [Serializable]
        public class Values : Protocol
        {
            public int EnvObjIndex = 0;
            public int Name_Index = 0;
            public float APRate_Hero = 0f;
            public float APRate_Soldier = 0f;
            public float APRate_Building = 0f;
            public int HitPoint = 0;
            public float AtkPoint = 0f;
            public float DefPint = 0f;
            public string Prefab_Name = string.Empty;
            public int Skill_Index = 0;



            public Values()
                : base()
            {
            }



            public override Protocol Create()
            {
                return new EnvObj_Base.Values();
            }

            public override string repository_id()
            {
                return "TBL.WD_EnvObject.EnvObj_Base";
            }

            public override void Init()
            {
                Init(this);
            }

            /// <summary>
            /// Restores the same defaults the field initializers give: zeros and an empty
            /// Prefab_Name.
            /// </summary>
            public static void Init(EnvObj_Base.Values self)
            {
                self.EnvObjIndex = 0;
                self.Name_Index = 0;
                self.APRate_Hero = 0f;
                self.APRate_Soldier = 0f;
                self.APRate_Building = 0f;
                self.HitPoint = 0;
                self.AtkPoint = 0f;
                self.DefPint = 0f;
                self.Prefab_Name = string.Empty;
                self.Skill_Index = 0;
            }

            /// <summary>
            /// Null until Factory.Init has registered the factory.
            /// </summary>
            public override ProtocolFactory factoryObject()
            {
                return EnvObj_Base.Values.Factory.Instance();
            }

            public void CopyFrom(EnvObj_Base.Values arg)
            {
                this.EnvObjIndex = arg.EnvObjIndex;
                this.Name_Index = arg.Name_Index;
                this.APRate_Hero = arg.APRate_Hero;
                this.APRate_Soldier = arg.APRate_Soldier;
                this.APRate_Building = arg.APRate_Building;
                this.HitPoint = arg.HitPoint;
                this.AtkPoint = arg.AtkPoint;
                this.DefPint = arg.DefPint;
                this.Prefab_Name = arg.Prefab_Name;
                this.Skill_Index = arg.Skill_Index;
            }

            /// <summary>
            /// Every field is checked because &amp; does not short-circuit. The float fields use
            /// exact equality, so 0.1f and a value computed to 0.1 may differ.
            /// </summary>
            public bool Compare(EnvObj_Base.Values arg)
            {
                bool equals = true;
                equals &= (EnvObjIndex == arg.EnvObjIndex);
                equals &= (Name_Index == arg.Name_Index);
                equals &= (APRate_Hero == arg.APRate_Hero);
                equals &= (APRate_Soldier == arg.APRate_Soldier);
                equals &= (APRate_Building == arg.APRate_Building);
                equals &= (HitPoint == arg.HitPoint);
                equals &= (AtkPoint == arg.AtkPoint);
                equals &= (DefPint == arg.DefPint);
                equals &= (Prefab_Name == arg.Prefab_Name);
                equals &= (Skill_Index == arg.Skill_Index);

                return equals;
            }

            /// <summary>
            /// Base protocol data goes first, then this row's fields.
            /// </summary>
            public override void WritePacket(Packet packet)
            {
                Protocol.Write(packet, this);
                Write(packet, this);
            }

            public override void ReadPacket(Packet packet)
            {
                // A ref to this is not allowed in a class, so the reference is copied into v; Read
                // then writes into this same object.
                EnvObj_Base.Values v = this;
                Read(packet, ref v);
            }

            public static void Write(Packet packet, EnvObj_Base.Values arg)
            {
                Protocol.Write(packet, arg.EnvObjIndex);
                Protocol.Write(packet, arg.Name_Index);
                Protocol.Write(packet, arg.APRate_Hero);
                Protocol.Write(packet, arg.APRate_Soldier);
                Protocol.Write(packet, arg.APRate_Building);
                Protocol.Write(packet, arg.HitPoint);
                Protocol.Write(packet, arg.AtkPoint);
                Protocol.Write(packet, arg.DefPint);
                Protocol.Write(packet, arg.Prefab_Name);
                Protocol.Write(packet, arg.Skill_Index);
            }

            /// <summary>
            /// Must read in the same order and with the same types as Write, or every later field
            /// lands in the wrong member.
            /// </summary>
            public static void Read(Packet packet, ref EnvObj_Base.Values arg)
            {
                Protocol.Read(packet, ref arg.EnvObjIndex);
                Protocol.Read(packet, ref arg.Name_Index);
                Protocol.Read(packet, ref arg.APRate_Hero);
                Protocol.Read(packet, ref arg.APRate_Soldier);
                Protocol.Read(packet, ref arg.APRate_Building);
                Protocol.Read(packet, ref arg.HitPoint);
                Protocol.Read(packet, ref arg.AtkPoint);
                Protocol.Read(packet, ref arg.DefPint);
                Protocol.Read(packet, ref arg.Prefab_Name);
                Protocol.Read(packet, ref arg.Skill_Index);
            }



            public class Factory : ProtocolFactory
            {
                /// <summary>
                /// Cached factory returned by Instance; null until Init runs.
                /// </summary>
                public static EnvObj_Base.Values.Factory selfInstance = null;

                public static void Init()
                {
                    // Returns early after the first call, so the factory is registered only once.
                    if (selfInstance != null)
                        return;
                    // Registers with ProtocolBroker under "WD_EnvObject" and 0, and stores the
                    // returned factory.
                    selfInstance = (EnvObj_Base.Values.Factory)ProtocolBroker.registProtocolFactory("WD_EnvObject", 0, new EnvObj_Base.Values.Factory());
                }

                public static EnvObj_Base.Values.Factory Instance()
                {
                    return selfInstance;
                }

                public override string repository_id()
                {
                    return "TBL.WD_EnvObject.EnvObj_Base";
                }

                /// <summary>
                /// Returns a new Values with default fields.
                /// </summary>
                public override Protocol Create()
                {
                    return new Values();
                }
            }
        }
    }
}
