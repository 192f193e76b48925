/*
 * Holds the shop error-message table and converts it between the "WD_ProtocolShop" sheet and
 * packets. ExcelLoad reads each row into a Values object, picking the Message column from
 * languageType, and adds it through Add into the static list and the short-keyed map. WriteFile
 * writes the list one packet per record. Because Values has a field named Protocol, the base type
 * is written as ReaL.Protocol throughout.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ReaL;
using UnityEngine;
using Object = UnityEngine.Object;

namespace TBL.WD_ErrorMessage
{
    public class WD_ProtocolShop
    {
        /// <summary>
        /// Rows in load order, shared by every caller; WriteFile follows this order.
        /// </summary>
        public static List<Values> list = new List<Values>();
        /// <summary>
        /// Keyed by AutoIndex, a short. Add overwrites a repeated key.
        /// </summary>
        public static Dictionary<short, Values> map = new Dictionary<short, Values>();

        public static void Add(Values item)
        {
            list.Add(item);
            map[item.AutoIndex] = item;
        }

        /// <summary>
        /// language chooses the sheet version through GetSheet, and languageType chooses which
        /// column supplies Message.
        /// </summary>
        public static void ExcelLoad(string path, string language, string languageType)
        {
            int row = 0;
            int col = 0;

            ExcelImporter reader = new ExcelImporter();
            try
            {
                reader.Open(path);

                var array = reader.GetSheet("WD_ProtocolShop", language);
                // Both containers are emptied, so the map holds only this load's rows and the
                // duplicate scan sees only them.
                list.Clear();
                map.Clear();
                // Row 4 is the first data row; rows 0 to 3 are skipped.
                for (row = 4; row < array.GetLength(0); row++)
                {
                    var item = new Values();
                    // "EOF" in any case, or an empty first cell, ends the sheet.
                    if ((array[row, 0].ToUpper() == "EOF") || (array[row, 0].Length == 0))
                    {
                        break;
                    }
                    else if (array[row, 0][0] == '#')
                    {
                        // A '#' at the start of the first cell skips the row.
                        continue;
                    }

                    // All three numeric fields are shorts, so a cell outside -32768 to 32767, or a
                    // non-number, throws and is reported by the catch.
                    item.AutoIndex = Convert.ToInt16(array[row, 0]);
                    ++col;
                    item.AlertLevel = Convert.ToInt16(array[row, 1]);
                    ++col;
                    item.UseCheck = Convert.ToInt16(array[row, 2]);
                    ++col;
                    item.Protocol = Convert.ToString(array[row, 3]);
                    ++col;
                    // Message columns: KOR 4, ENG 5, THA 6, PER 7, ARB 8. Any other languageType
                    // leaves Message as an empty string, and col is then one lower.
                    if (languageType == "KOR")
                    {
                        item.Message = Convert.ToString(array[row, 4]);
                        ++col;
                    }
                    else if (languageType == "ENG")
                    {
                        item.Message = Convert.ToString(array[row, 5]);
                        ++col;
                    }
                    else if (languageType == "THA")
                    {
                        item.Message = Convert.ToString(array[row, 6]);
                        ++col;
                    }
                    else if (languageType == "PER")
                    {
                        item.Message = Convert.ToString(array[row, 7]);
                        ++col;
                    }
                    else if (languageType == "ARB")
                    {
                        item.Message = Convert.ToString(array[row, 8]);
                        ++col;
                    }

                    // Scans the rows already added. A repeated AutoIndex throws, and the catch
                    // wraps that error with its position.
                    foreach (var temp in list)
                    {
                        if (temp.AutoIndex == item.AutoIndex)
                        {
                            throw new Exception("WD_ProtocolShop.AutoIndex:" + temp.AutoIndex + ") Duplicated!!");
                        }
                    }
                    Add(item);
                }
            }
            catch (Exception e)
            {
                // Reports the sheet, the one-based row and col converted to a letter (0 is 'A', 4
                // is 'E'), then the inner exception.
                throw new Exception(" convert failure : excel(WD_ErrorMessage).sheet(WD_ProtocolShop)" +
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
        /// Writes one packet per row into the caller's stream without closing it, so other tables
        /// can be appended after this one.
        /// </summary>
        public static void WriteFile(Stream stream)
        {
            Packet packet = new Packet();

            foreach (WD_ProtocolShop.Values temp in list)
            {
                packet.clear();
                temp.WritePacket(packet);
                packet.setValidPacket(true);
                stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
            }
        }

        /// <summary>
        /// One table row. Write and Read cover the five fields in the same order, and the packet
        /// layout depends on that order.
        /// </summary>
        [Serializable]
        public class Values : Protocol
        {
            public short AutoIndex = 0;
            public short AlertLevel = 0;
            public short UseCheck = 0;
            /// <summary>
            /// Inside this class, Protocol names this string field, which is why the base type is
            /// written as ReaL.Protocol.
            /// </summary>
            public string Protocol = string.Empty;
            public string Message = string.Empty;



            public Values()
                : base()
            {
            }



            /// <summary>
            /// Return type is qualified as ReaL.Protocol, because the bare name would resolve to
            /// the string field.
            /// </summary>
            public override ReaL.Protocol Create()
            {
                return new WD_ProtocolShop.Values();
            }

            public override string repository_id()
            {
                return "TBL.WD_ErrorMessage.WD_ProtocolShop";
            }

            public override void Init()
            {
                Init(this);
            }

            /// <summary>
            /// Zeros the numbers and empties both strings, matching the field initializers.
            /// </summary>
            public static void Init(WD_ProtocolShop.Values self)
            {
                self.AutoIndex = 0;
                self.AlertLevel = 0;
                self.UseCheck = 0;
                self.Protocol = string.Empty;
                self.Message = string.Empty;
            }

            /// <summary>
            /// Returns null until Factory.Init has been called.
            /// </summary>
            public override ProtocolFactory factoryObject()
            {
                return WD_ProtocolShop.Values.Factory.Instance();
            }

            public void CopyFrom(WD_ProtocolShop.Values arg)
            {
                this.AutoIndex = arg.AutoIndex;
                this.AlertLevel = arg.AlertLevel;
                this.UseCheck = arg.UseCheck;
                this.Protocol = arg.Protocol;
                this.Message = arg.Message;
            }

            /// <summary>
            /// Compares all five fields with no short-circuit. Strings compare by value, and a null
            /// arg throws.
            /// </summary>
            public bool Compare(WD_ProtocolShop.Values arg)
            {
                bool equals = true;
                equals &= (AutoIndex == arg.AutoIndex);
                equals &= (AlertLevel == arg.AlertLevel);
                equals &= (UseCheck == arg.UseCheck);
                equals &= (Protocol == arg.Protocol);
                equals &= (Message == arg.Message);

                return equals;
            }

            /// <summary>
            /// The base protocol data precedes the row fields.
            /// </summary>
            public override void WritePacket(Packet packet)
            {
                ReaL.Protocol.Write(packet, this);
                Write(packet, this);
            }

            public override void ReadPacket(Packet packet)
            {
                // Copies the reference into a local so it can be passed by ref; Read fills this
                // object's fields.
                WD_ProtocolShop.Values v = this;
                Read(packet, ref v);
            }

            public static void Write(Packet packet, WD_ProtocolShop.Values arg)
            {
                ReaL.Protocol.Write(packet, arg.AutoIndex);
                ReaL.Protocol.Write(packet, arg.AlertLevel);
                ReaL.Protocol.Write(packet, arg.UseCheck);
                ReaL.Protocol.Write(packet, arg.Protocol);
                ReaL.Protocol.Write(packet, arg.Message);
            }

            /// <summary>
            /// Mirrors Write exactly: short, short, short, string, string.
            /// </summary>
            public static void Read(Packet packet, ref WD_ProtocolShop.Values arg)
            {
                ReaL.Protocol.Read(packet, ref arg.AutoIndex);
                ReaL.Protocol.Read(packet, ref arg.AlertLevel);
                ReaL.Protocol.Read(packet, ref arg.UseCheck);
                ReaL.Protocol.Read(packet, ref arg.Protocol);
                ReaL.Protocol.Read(packet, ref arg.Message);
            }



            public class Factory : ProtocolFactory
            {
                /// <summary>
                /// Filled by Init and null before that.
                /// </summary>
                public static WD_ProtocolShop.Values.Factory selfInstance = null;

                public static void Init()
                {
                    if (selfInstance != null)
                        return;
                    // Registers once under "WD_ErrorMessage" with 0; later Init calls return early
                    // because selfInstance is already set.
                    selfInstance = (WD_ProtocolShop.Values.Factory)ProtocolBroker.registProtocolFactory("WD_ErrorMessage", 0, new WD_ProtocolShop.Values.Factory());
                }

                public static WD_ProtocolShop.Values.Factory Instance()
                {
                    return selfInstance;
                }

                public override string repository_id()
                {
                    return "TBL.WD_ErrorMessage.WD_ProtocolShop";
                }

                public override ReaL.Protocol Create()
                {
                    return new Values();
                }
            }
        }
    }
}
