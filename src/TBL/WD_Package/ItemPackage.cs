/*
 * Holds the WD_Package item-package table, where each record is an int key and five int values,
 * and moves it between Excel rows, the static list and map, and binary packets. ExcelLoad turns
 * sheet rows into Values records and passes each one to Add. WriteFile then writes list in order,
 * one packet per record. Factory.Init must run before factoryObject returns anything but null, and
 * ReadPacket expects the field layout that Write produces.
 */
using System;
using System.IO;
using System.Collections.Generic;
using ReaL;

namespace TBL {
namespace WD_Package {
  public class ItemPackage {
    [Serializable]
    public class Values:Protocol {
      public int ItemPackage_Index;
      /// <summary>
      /// Fixed at five slots: CopyFrom, Compare and ExcelLoad index 0 to 4 directly, and Read fills
      /// the array in place.
      /// </summary>
      public int[] MailBoxs = new int[5];

      public Values() {
        
      }

      public override Protocol Create() {
        return new ItemPackage.Values();
      }

      public override string repository_id() {
        return "TBL.WD_Package.ItemPackage";
      }
    
      public override void Init() {
        Init(this);
      }
    
      /// <summary>
      /// Swaps in a fresh zeroed array instead of clearing the old one, so any other reference to
      /// the old array keeps its values.
      /// </summary>
      public static void Init(ItemPackage.Values self) {
        self.ItemPackage_Index = 0;
        self.MailBoxs = new int[5];
      }
    
      public override ProtocolFactory factoryObject() {
        return WD_Package.ItemPackage.Values.Factory.Instance();
      }
    
      /// <summary>
      /// Copies element by element, so the two records never share an array; arg.MailBoxs needs at
      /// least five elements.
      /// </summary>
      public void CopyFrom(ItemPackage.Values arg) {
        ItemPackage_Index = arg.ItemPackage_Index;
        MailBoxs[0] = arg.MailBoxs[0];
        MailBoxs[1] = arg.MailBoxs[1];
        MailBoxs[2] = arg.MailBoxs[2];
        MailBoxs[3] = arg.MailBoxs[3];
        MailBoxs[4] = arg.MailBoxs[4];
      }

      /// <summary>
      /// Using &amp;= instead of &amp;&amp; compares every field; the result is true only when the
      /// key and all five values match.
      /// </summary>
      public bool Compare(ItemPackage.Values arg) {
        bool bEqual = true;
        bEqual &= (ItemPackage_Index == arg.ItemPackage_Index);
        bEqual &= (MailBoxs[0] == arg.MailBoxs[0]);
        bEqual &= (MailBoxs[1] == arg.MailBoxs[1]);
        bEqual &= (MailBoxs[2] == arg.MailBoxs[2]);
        bEqual &= (MailBoxs[3] == arg.MailBoxs[3]);
        bEqual &= (MailBoxs[4] == arg.MailBoxs[4]);
        return bEqual;
      }

      public override void WritePacket(Packet packet) {
        Protocol.Write(packet, (Protocol)this);
        Write(packet, this);
      }

      public override void ReadPacket(Packet packet) {
        ItemPackage.Values table = this;
        Read(packet, ref table);
      }

      /// <summary>
      /// Layout is the key, then the array length, then each element, so a full record is seven
      /// ints.
      /// </summary>
      public static void Write(Packet packet, ItemPackage.Values arg) {
        Protocol.Write(packet, arg.ItemPackage_Index);
        Protocol.Write(packet, arg.MailBoxs.Length);
        foreach (var cur in arg.MailBoxs) {
          Protocol.Write(packet, cur);
        }
      }

      /// <summary>
      /// The stored count sets how many elements are read, e.g. a count of 5 fills MailBoxs[0] to
      /// [4], while a count above five throws. The ref parameter is never reassigned.
      /// </summary>
      public static void Read(Packet packet, ref ItemPackage.Values arg) {
        Protocol.Read(packet, ref arg.ItemPackage_Index);
        int temp = 0;
        Protocol.Read(packet, ref temp);
        for (int i = 0; i < temp; ++i) {
          Protocol.Read(packet, ref arg.MailBoxs[i]);
        }
      }

      public class Factory : ProtocolFactory {
        public  Factory() {}
        public static ItemPackage.Values.Factory selfInstance = null;

        /// <summary>
        /// Registers once under "WD_Package" with id 0; later calls return early because
        /// selfInstance is already set.
        /// </summary>
        public static void Init() {
          if (selfInstance != null) {
            return ;
          }
          selfInstance = (ItemPackage.Values.Factory)ProtocolBroker.registProtocolFactory("WD_Package", 0, new ItemPackage.Values.Factory());
        }

        public static new ItemPackage.Values.Factory Instance() {
          return selfInstance;
        }

        public override string repository_id() {
          return "TBL.WD_Package.ItemPackage";
        }

        public override Protocol Create() {
          return new ItemPackage.Values();
        }
      }
    }

    public static List<ItemPackage.Values> list = new List<ItemPackage.Values>();
    public static Dictionary<int, ItemPackage.Values> map = new Dictionary<int, ItemPackage.Values>();

    /// <summary>
    /// A repeated key adds a second list entry but replaces the map entry, so map keeps the latest
    /// record; ExcelLoad rejects duplicates before calling this.
    /// </summary>
    public static void Add(ItemPackage.Values item) {
      list.Add(item);
      map[item.ItemPackage_Index] = item;
    }

    public static void ExcelLoad(string path, string language, string languageType) {
      int iRow = 0;
      int iCol = 0;;
      string[,] sheet;
      ExcelImporter ei = new ExcelImporter();
      try {
        ei.Open(path);
        sheet = ei.GetSheet("ItemPackage", language);
        list.Clear();
        
        // Data starts at zero-based row 4. "EOF" in any case, or an empty first cell, ends the
        // table, and a leading '#' skips the row.
        for (iRow = 4; iRow < sheet.GetLength(0); iRow++) {
          ItemPackage.Values item = new ItemPackage.Values();
          if (sheet[iRow, 0].ToUpper() == "EOF" || sheet[iRow, 0].Length == 0) {
            break;
          }
          if (sheet[iRow, 0][0] == '#') {
            continue;
          }
          
          item.ItemPackage_Index = Convert.ToInt32(sheet[iRow, 0]);
          ++iCol;
          // Column 1 is not read; the five values come from columns 2 to 6.
          item.MailBoxs[0] = Convert.ToInt32(sheet[iRow, 2]);
          ++iCol;
          item.MailBoxs[1] = Convert.ToInt32(sheet[iRow, 3]);
          ++iCol;
          item.MailBoxs[2] = Convert.ToInt32(sheet[iRow, 4]);
          ++iCol;
          item.MailBoxs[3] = Convert.ToInt32(sheet[iRow, 5]);
          ++iCol;
          item.MailBoxs[4] = Convert.ToInt32(sheet[iRow, 6]);
          ++iCol;
        
          foreach (var cur in list) {
            if (cur.ItemPackage_Index == item.ItemPackage_Index) {
              throw new Exception("ItemPackage.ItemPackage_Index:" + cur.ItemPackage_Index + ") Duplicated!!");
            }
          }
          Add(item);
        }
      } catch (Exception e) {
        // Reports a one-based row, e.g. iRow 4 as row 5, and a column letter built from iCol, with
        // the inner exception text appended.
        throw new Exception(" convert failure : excel(WD_Package).sheet(ItemPackage) row:" + (iRow + 1) + " col:" + Convert.ToChar(iCol + 'A') + "\n" + e.ToString());
      }
      ei.Dispose();
    }

    public static void ReadString(Dictionary<string, string> map) {
    }

    /// <summary>
    /// One Packet is cleared and reused for each record; its buffer up to getPacketSize is appended
    /// to stream, so records lie back to back in list order.
    /// </summary>
    public static void WriteFile(Stream stream) {
      Packet packet = new Packet();
      
      foreach (var cur in list) {
        packet.clear();
        cur.WritePacket(packet);
        packet.setValidPacket(true);
        
        stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
      }
    }


  } //class ItemPackage
} //namespace WD_Package
} //namespace TBL
