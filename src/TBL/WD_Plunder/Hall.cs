/*
 * Holds the WD_Plunder hall table, where each record is a short key, a short level and six float
 * amounts, and moves it between an Excel sheet, the shared static list and map, and binary
 * packets. ExcelLoad parses sheet rows into Values records and passes each one to Add. WriteFile
 * emits list in order, one packet per record, and Read restores the fields in the same order that
 * Write emits them. Factory.Init must run before factoryObject returns anything but null.
 */
using System;
using System.IO;
using System.Collections.Generic;
using ReaL;

namespace TBL {
namespace WD_Plunder {
  public class Hall {
    [Serializable]
    public class Values:Protocol {
      /// <summary>
      /// Key for map; being a short, the Excel value must fit in -32768 to 32767, or
      /// Convert.ToInt16 throws and the load fails.
      /// </summary>
      public short AutoIndex;
      public short Hall_Level;
      public float Storage_Gold;
      public float Storage_Mana;
      public float Storage_Soul;
      public float Gold_Mine;
      public float Mana_Mine;
      public float Soul_Statue;

      public Values() {
        
      }

      public override Protocol Create() {
        return new Hall.Values();
      }

      public override string repository_id() {
        return "TBL.WD_Plunder.Hall";
      }
    
      public override void Init() {
        Init(this);
      }
    
      public static void Init(Hall.Values self) {
        self.AutoIndex = 0;
        self.Hall_Level = 0;
        self.Storage_Gold = 0.0f;
        self.Storage_Mana = 0.0f;
        self.Storage_Soul = 0.0f;
        self.Gold_Mine = 0.0f;
        self.Mana_Mine = 0.0f;
        self.Soul_Statue = 0.0f;
      }
    
      public override ProtocolFactory factoryObject() {
        return TBL.WD_Plunder.Hall.Values.Factory.Instance();
      }
    
      public void CopyFrom(Hall.Values arg) {
        AutoIndex = arg.AutoIndex;
        Hall_Level = arg.Hall_Level;
        Storage_Gold = arg.Storage_Gold;
        Storage_Mana = arg.Storage_Mana;
        Storage_Soul = arg.Storage_Soul;
        Gold_Mine = arg.Gold_Mine;
        Mana_Mine = arg.Mana_Mine;
        Soul_Statue = arg.Soul_Statue;
      }

      /// <summary>
      /// Float fields use exact ==, so values that differ only by rounding compare unequal; &amp;=
      /// makes every field get checked.
      /// </summary>
      public bool Compare(Hall.Values arg) {
        bool bEqual = true;
        bEqual &= (AutoIndex == arg.AutoIndex);
        bEqual &= (Hall_Level == arg.Hall_Level);
        bEqual &= (Storage_Gold == arg.Storage_Gold);
        bEqual &= (Storage_Mana == arg.Storage_Mana);
        bEqual &= (Storage_Soul == arg.Storage_Soul);
        bEqual &= (Gold_Mine == arg.Gold_Mine);
        bEqual &= (Mana_Mine == arg.Mana_Mine);
        bEqual &= (Soul_Statue == arg.Soul_Statue);
        return bEqual;
      }

      public override void WritePacket(Packet packet) {
        Protocol.Write(packet, (Protocol)this);
        Write(packet, this);
      }

      public override void ReadPacket(Packet packet) {
        Hall.Values table = this;
        Read(packet, ref table);
      }

      public static void Write(Packet packet, Hall.Values arg) {
        Protocol.Write(packet, arg.AutoIndex);
        Protocol.Write(packet, arg.Hall_Level);
        Protocol.Write(packet, arg.Storage_Gold);
        Protocol.Write(packet, arg.Storage_Mana);
        Protocol.Write(packet, arg.Storage_Soul);
        Protocol.Write(packet, arg.Gold_Mine);
        Protocol.Write(packet, arg.Mana_Mine);
        Protocol.Write(packet, arg.Soul_Statue);
      }

      /// <summary>
      /// Must match Write field for field: two shorts, then six floats; reordering either side
      /// shifts every later value.
      /// </summary>
      public static void Read(Packet packet, ref Hall.Values arg) {
        Protocol.Read(packet, ref arg.AutoIndex);
        Protocol.Read(packet, ref arg.Hall_Level);
        Protocol.Read(packet, ref arg.Storage_Gold);
        Protocol.Read(packet, ref arg.Storage_Mana);
        Protocol.Read(packet, ref arg.Storage_Soul);
        Protocol.Read(packet, ref arg.Gold_Mine);
        Protocol.Read(packet, ref arg.Mana_Mine);
        Protocol.Read(packet, ref arg.Soul_Statue);
      }

      public class Factory : ProtocolFactory {
        public  Factory() {}
        public static Hall.Values.Factory selfInstance = null;

        /// <summary>
        /// Registers once under "WD_Plunder" with id 0; repeat calls return early.
        /// </summary>
        public static void Init() {
          if (selfInstance != null) {
            return ;
          }
          selfInstance = (Hall.Values.Factory)ProtocolBroker.registProtocolFactory("WD_Plunder", 0, new Hall.Values.Factory());
        }

        public static new Hall.Values.Factory Instance() {
          return selfInstance;
        }

        public override string repository_id() {
          return "TBL.WD_Plunder.Hall";
        }

        public override Protocol Create() {
          return new Hall.Values();
        }
      }
    }

    public static List<Hall.Values> list = new List<Hall.Values>();
    /// <summary>
    /// Keyed by AutoIndex; list holds the same objects in load order for WriteFile.
    /// </summary>
    public static Dictionary<short, Hall.Values> map = new Dictionary<short, Hall.Values>();

    /// <summary>
    /// A repeated AutoIndex appends to list but overwrites the map entry.
    /// </summary>
    public static void Add(Hall.Values item) {
      list.Add(item);
      map[item.AutoIndex] = item;
    }

    public static void ExcelLoad(string path, string language, string languageType) {
      int iRow = 0;
      int iCol = 0;;
      string[,] sheet;
      ExcelImporter ei = new ExcelImporter();
      try {
        ei.Open(path);
        sheet = ei.GetSheet("Hall", language);
        list.Clear();
        
        // Rows are read from zero-based 4 on. "EOF" in any case, or an empty first cell, ends
        // reading, and a leading '#' skips the row.
        for (iRow = 4; iRow < sheet.GetLength(0); iRow++) {
          Hall.Values item = new Hall.Values();
          if (sheet[iRow, 0].ToUpper() == "EOF" || sheet[iRow, 0].Length == 0) {
            break;
          }
          if (sheet[iRow, 0][0] == '#') {
            continue;
          }
          
          // Columns 0 to 7 map to the fields in declaration order. Convert.ToSingle parses with
          // the current culture, so whether "1.5" or "1,5" is accepted depends on the locale.
          item.AutoIndex = Convert.ToInt16(sheet[iRow, 0]);
          ++iCol;
          item.Hall_Level = Convert.ToInt16(sheet[iRow, 1]);
          ++iCol;
          item.Storage_Gold = Convert.ToSingle(sheet[iRow, 2]);
          ++iCol;
          item.Storage_Mana = Convert.ToSingle(sheet[iRow, 3]);
          ++iCol;
          item.Storage_Soul = Convert.ToSingle(sheet[iRow, 4]);
          ++iCol;
          item.Gold_Mine = Convert.ToSingle(sheet[iRow, 5]);
          ++iCol;
          item.Mana_Mine = Convert.ToSingle(sheet[iRow, 6]);
          ++iCol;
          item.Soul_Statue = Convert.ToSingle(sheet[iRow, 7]);
          ++iCol;
        
          // Duplicate keys are rejected here before Add, which keeps list and map one-to-one for
          // Excel loads.
          foreach (var cur in list) {
            if (cur.AutoIndex == item.AutoIndex) {
              throw new Exception("Hall.AutoIndex:" + cur.AutoIndex + ") Duplicated!!");
            }
          }
          Add(item);
        }
      } catch (Exception e) {
        // The row is one-based, e.g. iRow 4 is reported as row 5; the column letter is built from
        // iCol.
        throw new Exception(" convert failure : excel(WD_Plunder).sheet(Hall) row:" + (iRow + 1) + " col:" + Convert.ToChar(iCol + 'A') + "\n" + e.ToString());
      }
      ei.Dispose();
    }

    public static void ReadString(Dictionary<string, string> map) {
    }

    /// <summary>
    /// One Packet is cleared and reused for each record; its bytes up to getPacketSize are
    /// appended, so records sit back to back in list order.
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


  } //class Hall
} //namespace WD_Plunder
} //namespace TBL
