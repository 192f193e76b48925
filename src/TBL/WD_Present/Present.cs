/*
 * Holds the WD_Present present table, where each record is a short key, an int item index and a
 * short item count, and moves it between an Excel sheet, the static list and map, and binary
 * packets. ExcelLoad parses rows into Values records and passes each one to Add, and WriteFile
 * writes list in order, one packet per record. Read expects exactly the field order that Write
 * emits. Factory.Init must run before factoryObject returns anything but null.
 */
using System;
using System.IO;
using System.Collections.Generic;
using ReaL;

namespace TBL {
namespace WD_Present {
  public class Present {
    [Serializable]
    public class Values:Protocol {
      /// <summary>
      /// Key for map; being a short, the sheet value must fit in -32768 to 32767, or
      /// Convert.ToInt16 throws.
      /// </summary>
      public short PresentAutoIndex;
      public int Present_ItemIndex;
      public short Present_ItemCount;

      public Values() {
        
      }

      public override Protocol Create() {
        return new Present.Values();
      }

      public override string repository_id() {
        return "TBL.WD_Present.Present";
      }
    
      public override void Init() {
        Init(this);
      }
    
      public static void Init(Present.Values self) {
        self.PresentAutoIndex = 0;
        self.Present_ItemIndex = 0;
        self.Present_ItemCount = 0;
      }
    
      public override ProtocolFactory factoryObject() {
        return TBL.WD_Present.Present.Values.Factory.Instance();
      }
    
      public void CopyFrom(Present.Values arg) {
        PresentAutoIndex = arg.PresentAutoIndex;
        Present_ItemIndex = arg.Present_ItemIndex;
        Present_ItemCount = arg.Present_ItemCount;
      }

      /// <summary>
      /// Using &amp;= checks all three fields; the result is true only when all of them match.
      /// </summary>
      public bool Compare(Present.Values arg) {
        bool bEqual = true;
        bEqual &= (PresentAutoIndex == arg.PresentAutoIndex);
        bEqual &= (Present_ItemIndex == arg.Present_ItemIndex);
        bEqual &= (Present_ItemCount == arg.Present_ItemCount);
        return bEqual;
      }

      public override void WritePacket(Packet packet) {
        Protocol.Write(packet, (Protocol)this);
        Write(packet, this);
      }

      public override void ReadPacket(Packet packet) {
        Present.Values table = this;
        Read(packet, ref table);
      }

      /// <summary>
      /// Layout is short, int, short, in that order; Read must follow it exactly.
      /// </summary>
      public static void Write(Packet packet, Present.Values arg) {
        Protocol.Write(packet, arg.PresentAutoIndex);
        Protocol.Write(packet, arg.Present_ItemIndex);
        Protocol.Write(packet, arg.Present_ItemCount);
      }

      public static void Read(Packet packet, ref Present.Values arg) {
        Protocol.Read(packet, ref arg.PresentAutoIndex);
        Protocol.Read(packet, ref arg.Present_ItemIndex);
        Protocol.Read(packet, ref arg.Present_ItemCount);
      }

      public class Factory : ProtocolFactory {
        public  Factory() {}
        public static Present.Values.Factory selfInstance = null;

        public static void Init() {
          if (selfInstance != null) {
            return ;
          }
          // Registers once under "WD_Present" with id 0; later calls return early.
          selfInstance = (Present.Values.Factory)ProtocolBroker.registProtocolFactory("WD_Present", 0, new Present.Values.Factory());
        }

        public static new Present.Values.Factory Instance() {
          return selfInstance;
        }

        public override string repository_id() {
          return "TBL.WD_Present.Present";
        }

        public override Protocol Create() {
          return new Present.Values();
        }
      }
    }

    public static List<Present.Values> list = new List<Present.Values>();
    /// <summary>
    /// Keyed by PresentAutoIndex; list holds the same objects in load order.
    /// </summary>
    public static Dictionary<short, Present.Values> map = new Dictionary<short, Present.Values>();

    /// <summary>
    /// A repeated key appends to list but replaces the map entry.
    /// </summary>
    public static void Add(Present.Values item) {
      list.Add(item);
      map[item.PresentAutoIndex] = item;
    }

    public static void ExcelLoad(string path, string language) {
      int iRow = 0;
      int iCol = 0;;
      string[,] sheet;
      ExcelImporter ei = new ExcelImporter();
      try {
        ei.Open(path);
        sheet = ei.GetSheet("Present", language);
        list.Clear();
        
        // Data starts at zero-based row 3, one row earlier than in the Hall and ItemPackage
        // sheets. Only "EOF" or an empty first cell ends the loop, and there is no '#' skip, so a
        // non-numeric first cell makes Convert throw.
        for (iRow = 3; iRow < sheet.GetLength(0); iRow++) {
          Present.Values item = new Present.Values();
          if (sheet[iRow, 0].ToUpper() == "EOF" || sheet[iRow, 0].Length == 0) {
            break;
          }
          
          item.PresentAutoIndex = Convert.ToInt16(sheet[iRow, 0]);
          ++iCol;
          // Column 1 is not read; the item index and count come from columns 2 and 3.
          item.Present_ItemIndex = Convert.ToInt32(sheet[iRow, 2]);
          ++iCol;
          item.Present_ItemCount = Convert.ToInt16(sheet[iRow, 3]);
          ++iCol;
        
          // A key already in list throws here, so Excel loads never reach Add with a duplicate.
          foreach (var cur in list) {
            if (cur.PresentAutoIndex == item.PresentAutoIndex) {
              throw new Exception("Present.PresentAutoIndex:" + cur.PresentAutoIndex + ") Duplicated!!");
            }
          }
          Add(item);
        }
      } catch (Exception e) {
        // The row is one-based, e.g. iRow 3 is reported as row 4, and the column letter is built
        // from iCol.
        throw new Exception(" convert failure : excel(WD_Present).sheet(Present) row:" + (iRow + 1) + " col:" + Convert.ToChar(iCol + 'A') + "\n" + e.ToString());
      }
      ei.Dispose();
    }

    public static void ReadString(Dictionary<string, string> map) {
    }

    /// <summary>
    /// One Packet is cleared and reused for each record; its bytes up to getPacketSize are appended
    /// in list order.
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


  } //class Present
} //namespace WD_Present
} //namespace TBL
