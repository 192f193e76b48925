/*
 * Loads four building tables (BuildingResource, BuildingTechTree, BuildingFunction and
 * BuildingProduce) from named sheets of a spreadsheet into static lists and lookup maps, and
 * writes them out as ReaL packets. Each table has an outer class that holds the loaded rows and a
 * nested Values row type. Values resets, copies, compares and reads or writes its fields in one
 * fixed order. Each table also has a Factory that registers once with ReaL.ProtocolBroker under
 * "WD_Building" with its own id. ExcelLoad fills list and map row by row, and WriteFile then
 * streams each row in list order as its own packet; factoryObject returns null until the matching
 * Factory.Init has run.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace TBL {
namespace WD_Building {

  /// <summary>
  /// One row per building with its prefab type, contents type, prefab name and a byte-sized size,
  /// loaded from the "BuildingResource" sheet.
  /// </summary>
  public class BuildingResource {
    [Serializable]
    public class Values: ReaL.Protocol {
      public int BuildingIndex;
      /// <summary>
      /// String fields start as string.Empty, which is also the value Init restores, so a fresh row
      /// and a reset row look the same.
      /// </summary>
      public string Prefab_Type = string.Empty;
      public string Prefab_ContentsType = string.Empty;
      public string Prefab_Name = string.Empty;
      /// <summary>
      /// Stored as a byte, so ExcelLoad's Convert.ToByte throws an OverflowException for sheet
      /// values below 0 or above 255.
      /// </summary>
      public byte Building_Size;

      public Values() {
      }

      /// <summary>
      /// Lets the protocol layer make a new, empty row of this type from any existing instance.
      /// </summary>
      public override ReaL.Protocol Create() {
        return new BuildingResource.Values();
      }

      /// <summary>
      /// Joins to "TBL.WD_Building.BuildingResource"; Factory.repository_id builds the same string,
      /// so the row and its factory report the same identity.
      /// </summary>
      public override string repository_id() {
        return "TBL." + "WD_Building" + '.' + "BuildingResource";
      }

      /// <summary>
      /// The instance reset calls the static overload, so both entry points share one set of
      /// defaults.
      /// </summary>
      public override void Init() {
        Init(this);
      }

      /// <summary>
      /// Sets every field back to the value a new row has: zero for numbers and string.Empty for
      /// strings.
      /// </summary>
      public static void Init(BuildingResource.Values self) {
        self.BuildingIndex = 0;
        self.Prefab_Type = string.Empty;
        self.Prefab_ContentsType = string.Empty;
        self.Prefab_Name = string.Empty;
        self.Building_Size = 0;
      }

      /// <summary>
      /// Returns whatever Factory.Init stored, which is null before Init has been called.
      /// </summary>
      public override ReaL.ProtocolFactory factoryObject() {
        return BuildingResource.Values.Factory.Instance();
      }

      /// <summary>
      /// Copies field by field onto this row; strings are immutable, so sharing their references
      /// keeps the two rows independent, and a null arg throws.
      /// </summary>
      public void CopyFrom(BuildingResource.Values arg) {
        this.BuildingIndex = arg.BuildingIndex;
        this.Prefab_Type = arg.Prefab_Type;
        this.Prefab_ContentsType = arg.Prefab_ContentsType;
        this.Prefab_Name = arg.Prefab_Name;
        this.Building_Size = arg.Building_Size;
      }

      /// <summary>
      /// Uses &amp;= rather than &amp;&amp; so every field is compared even after a mismatch; the
      /// result is true only when all five fields are equal, and strings are compared by value.
      /// </summary>
      public bool Compare(BuildingResource.Values arg) {
        bool ret = true;
        ret &= this.BuildingIndex == arg.BuildingIndex;
        ret &= this.Prefab_Type == arg.Prefab_Type;
        ret &= this.Prefab_ContentsType == arg.Prefab_ContentsType;
        ret &= this.Prefab_Name == arg.Prefab_Name;
        ret &= this.Building_Size == arg.Building_Size;
        return ret;
      }

      /// <summary>
      /// Passes the whole object to ReaL.Protocol.Write first, then appends the table fields
      /// through the static Write.
      /// </summary>
      public override void WritePacket(ReaL.Packet packet) {
        ReaL.Protocol.Write(packet, this);
        BuildingResource.Values.Write(packet, this);
      }

      /// <summary>
      /// A class cannot pass this by ref, so it is copied into a local; Read then sets the fields
      /// of this same object through that reference.
      /// </summary>
      public override void ReadPacket(ReaL.Packet packet) {
        BuildingResource.Values self = this;
        BuildingResource.Values.Read(packet, ref self);
      }

      /// <summary>
      /// Writes BuildingIndex, the three prefab strings and then Building_Size; Read must take the
      /// fields back in exactly this order and with the same types.
      /// </summary>
      public static void Write(ReaL.Packet packet, BuildingResource.Values arg) {
        ReaL.Protocol.Write(packet, arg.BuildingIndex);
        ReaL.Protocol.Write(packet, arg.Prefab_Type);
        ReaL.Protocol.Write(packet, arg.Prefab_ContentsType);
        ReaL.Protocol.Write(packet, arg.Prefab_Name);
        ReaL.Protocol.Write(packet, arg.Building_Size);
      }

      /// <summary>
      /// Mirrors Write field for field; a change in order or type here would misplace every field
      /// that follows.
      /// </summary>
      public static void Read(ReaL.Packet packet, ref BuildingResource.Values arg) {
        ReaL.Protocol.Read(packet, ref arg.BuildingIndex);
        ReaL.Protocol.Read(packet, ref arg.Prefab_Type);
        ReaL.Protocol.Read(packet, ref arg.Prefab_ContentsType);
        ReaL.Protocol.Read(packet, ref arg.Prefab_Name);
        ReaL.Protocol.Read(packet, ref arg.Building_Size);
      }

      /// <summary>
      /// Factory the broker uses to create BuildingResource rows.
      /// </summary>
      public class Factory: ReaL.ProtocolFactory {
        public Factory() {
        }

        /// <summary>
        /// One shared instance per process; it stays null until Init assigns it.
        /// </summary>
        public static BuildingResource.Values.Factory selfInstance;

        /// <summary>
        /// Only the first call does work: it registers a new factory with ReaL.ProtocolBroker under
        /// "WD_Building" with id 2 and keeps what the broker returns, cast to this type. Later
        /// calls return at once.
        /// </summary>
        public static void Init() {
          if (selfInstance != null) {
            return;
          }

          selfInstance = (BuildingResource.Values.Factory) ReaL.ProtocolBroker.registProtocolFactory("WD_Building", 2, new BuildingResource.Values.Factory());
        }

        public static BuildingResource.Values.Factory Instance() {
          return selfInstance;
        }

        public override string repository_id() {
          return "TBL." + "WD_Building" + '.' + "BuildingResource";
        }

        public override ReaL.Protocol Create() {
          return new BuildingResource.Values();
        }
      }
    }

    public BuildingResource() {
    }

    /// <summary>
    /// Every loaded row in sheet order; WriteFile walks this list.
    /// </summary>
    public static List<BuildingResource.Values> list = new List<BuildingResource.Values>();
    /// <summary>
    /// Lookup by BuildingIndex; Add assigns through the indexer, so a repeated key replaces the
    /// earlier row instead of throwing.
    /// </summary>
    public static Dictionary<int, BuildingResource.Values> map = new Dictionary<int, BuildingResource.Values>();
    /// <summary>
    /// Appends to list and indexes in map; only ExcelLoad checks for a duplicate BuildingIndex
    /// before calling this.
    /// </summary>
    public static void Add(BuildingResource.Values item) {
      list.Add(item);
      map[item.BuildingIndex] = item;
    }

    /// <summary>
    /// Reads the "BuildingResource" sheet for the given language from the workbook at path and
    /// rebuilds list. list is cleared first but map is not, so a row from an earlier load stays
    /// reachable through map unless a new row reuses its BuildingIndex.
    /// </summary>
    public static void ExcelLoad(string path, string language, string languageType) {
      // Declared outside the try so the catch can report where conversion stopped.
      int lineNumber = 0;
      int columnNumber = 0;
      ExcelImporter excelImporter = new ExcelImporter();
      try {
        excelImporter.Open(path);
        string[,] sheetData = excelImporter.GetSheet("BuildingResource", language);
        BuildingResource.list.Clear();
        // Indices 0 to 3 are not read; data starts at index 4, which the error message reports as
        // row 5.
        for (lineNumber = 4; lineNumber < sheetData.GetLength(0); lineNumber ++) {
          BuildingResource.Values item = new BuildingResource.Values();
          // Stops at the first row whose first cell is empty or reads "EOF" in any letter case.
          // Because an empty cell has already ended the loop, the [0] index in the '#' test never
          // runs on an empty string.
          if (sheetData[lineNumber, 0].ToUpper() == "EOF" || sheetData[lineNumber, 0].Length == 0) {
            break;
          } else if (sheetData[lineNumber, 0][0] == '#') {
            continue;
          }
          // BuildingIndex comes from column 0, column 1 is not read, and the other fields come
          // from columns 2 to 5. A non-numeric index makes Convert throw, and the catch turns that
          // into a located error.
          item.BuildingIndex = Convert.ToInt32(sheetData[lineNumber, 0]); columnNumber ++;
          string tempPrefab_Type = Convert.ToString(sheetData[lineNumber, 2]);
          item.Prefab_Type = tempPrefab_Type; columnNumber ++;
          string tempPrefab_ContentsType = Convert.ToString(sheetData[lineNumber, 3]);
          item.Prefab_ContentsType = tempPrefab_ContentsType; columnNumber ++;
          string tempPrefab_Name = Convert.ToString(sheetData[lineNumber, 4]);
          item.Prefab_Name = tempPrefab_Name; columnNumber ++;
          item.Building_Size = Convert.ToByte(sheetData[lineNumber, 5]); columnNumber ++;
          // Scans the rows already added in this call; a repeated BuildingIndex throws and aborts
          // the whole load.
          foreach (BuildingResource.Values rowValue in BuildingResource.list) {
            if (rowValue.BuildingIndex == item.BuildingIndex) {
              throw new Exception("BuildingResource.BuildingIndex:" + rowValue.BuildingIndex.ToString() + ") Duplicated!!");
            }
          }
          Add(item);
        }
      } catch (Exception e) {
        // Wraps any failure, including a duplicate, with the sheet name, the 1-based row
        // (lineNumber + 1) and a column letter made by adding 65 to columnNumber, so 0 gives 'A'
        // and 2 gives 'C'. The inner exception text follows after a newline.
        throw new Exception(" convert failure : excel(WD_Building).sheet(BuildingResource) row:" + (lineNumber + 1).ToString() + " col:" + Convert.ToChar((columnNumber + 65)) + "\n" + e.ToString());
      }
      excelImporter.Dispose();
    }

    public static void ReadString(Dictionary<string, string> map) {
    }

    /// <summary>
    /// Writes the rows in list order to stream as one packet each, reusing a single packet object;
    /// an empty list writes nothing.
    /// </summary>
    public static void WriteFile(Stream stream) {
      ReaL.Packet packet = new ReaL.Packet();
      foreach (BuildingResource.Values item in BuildingResource.list) {
        // Cleared for each row so the bytes written hold only that row.
        packet.clear();
        item.WritePacket(packet);
        // The packet is marked valid before its buffer is read, and only the first getPacketSize
        // bytes of that buffer go to the stream.
        packet.setValidPacket(true);
        stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
      }
    }
  }

  /// <summary>
  /// Per-building prerequisites: up to three pairs of a needed building index and a needed count,
  /// loaded from the "BuildingTechTree" sheet.
  /// </summary>
  public class BuildingTechTree {
    [Serializable]
    public class Values: ReaL.Protocol {
      public int BuildingIndex;
      public int Needbuilding1_Index;
      public int Needbuilding1Count;
      public int Needbuilding2_Index;
      public int Needbuilding2Count;
      public int Needbuilding3_Index;
      public int Needbuilding3Count;

      public Values() {
      }

      public override ReaL.Protocol Create() {
        return new BuildingTechTree.Values();
      }

      /// <summary>
      /// Joins to "TBL.WD_Building.BuildingTechTree", the same string Factory.repository_id
      /// returns.
      /// </summary>
      public override string repository_id() {
        return "TBL." + "WD_Building" + '.' + "BuildingTechTree";
      }

      public override void Init() {
        Init(this);
      }

      public static void Init(BuildingTechTree.Values self) {
        self.BuildingIndex = 0;
        self.Needbuilding1_Index = 0;
        self.Needbuilding1Count = 0;
        self.Needbuilding2_Index = 0;
        self.Needbuilding2Count = 0;
        self.Needbuilding3_Index = 0;
        self.Needbuilding3Count = 0;
      }

      public override ReaL.ProtocolFactory factoryObject() {
        return BuildingTechTree.Values.Factory.Instance();
      }

      public void CopyFrom(BuildingTechTree.Values arg) {
        this.BuildingIndex = arg.BuildingIndex;
        this.Needbuilding1_Index = arg.Needbuilding1_Index;
        this.Needbuilding1Count = arg.Needbuilding1Count;
        this.Needbuilding2_Index = arg.Needbuilding2_Index;
        this.Needbuilding2Count = arg.Needbuilding2Count;
        this.Needbuilding3_Index = arg.Needbuilding3_Index;
        this.Needbuilding3Count = arg.Needbuilding3Count;
      }

      /// <summary>
      /// True only when the index and all three index/count pairs match; &amp;= keeps comparing
      /// after the first difference.
      /// </summary>
      public bool Compare(BuildingTechTree.Values arg) {
        bool ret = true;
        ret &= this.BuildingIndex == arg.BuildingIndex;
        ret &= this.Needbuilding1_Index == arg.Needbuilding1_Index;
        ret &= this.Needbuilding1Count == arg.Needbuilding1Count;
        ret &= this.Needbuilding2_Index == arg.Needbuilding2_Index;
        ret &= this.Needbuilding2Count == arg.Needbuilding2Count;
        ret &= this.Needbuilding3_Index == arg.Needbuilding3_Index;
        ret &= this.Needbuilding3Count == arg.Needbuilding3Count;
        return ret;
      }

      public override void WritePacket(ReaL.Packet packet) {
        ReaL.Protocol.Write(packet, this);
        BuildingTechTree.Values.Write(packet, this);
      }

      /// <summary>
      /// Copies this into a local because Read takes its target by ref; the fields set belong to
      /// this object.
      /// </summary>
      public override void ReadPacket(ReaL.Packet packet) {
        BuildingTechTree.Values self = this;
        BuildingTechTree.Values.Read(packet, ref self);
      }

      /// <summary>
      /// Writes BuildingIndex, then the Index and Count for needs 1, 2 and 3; Read below follows
      /// the same sequence.
      /// </summary>
      public static void Write(ReaL.Packet packet, BuildingTechTree.Values arg) {
        ReaL.Protocol.Write(packet, arg.BuildingIndex);
        ReaL.Protocol.Write(packet, arg.Needbuilding1_Index);
        ReaL.Protocol.Write(packet, arg.Needbuilding1Count);
        ReaL.Protocol.Write(packet, arg.Needbuilding2_Index);
        ReaL.Protocol.Write(packet, arg.Needbuilding2Count);
        ReaL.Protocol.Write(packet, arg.Needbuilding3_Index);
        ReaL.Protocol.Write(packet, arg.Needbuilding3Count);
      }

      public static void Read(ReaL.Packet packet, ref BuildingTechTree.Values arg) {
        ReaL.Protocol.Read(packet, ref arg.BuildingIndex);
        ReaL.Protocol.Read(packet, ref arg.Needbuilding1_Index);
        ReaL.Protocol.Read(packet, ref arg.Needbuilding1Count);
        ReaL.Protocol.Read(packet, ref arg.Needbuilding2_Index);
        ReaL.Protocol.Read(packet, ref arg.Needbuilding2Count);
        ReaL.Protocol.Read(packet, ref arg.Needbuilding3_Index);
        ReaL.Protocol.Read(packet, ref arg.Needbuilding3Count);
      }

      public class Factory: ReaL.ProtocolFactory {
        public Factory() {
        }

        public static BuildingTechTree.Values.Factory selfInstance;

        /// <summary>
        /// Registers under "WD_Building" with id 3, which differs from the ids of the other tables
        /// in this file; repeated calls do nothing.
        /// </summary>
        public static void Init() {
          if (selfInstance != null) {
            return;
          }

          selfInstance = (BuildingTechTree.Values.Factory) ReaL.ProtocolBroker.registProtocolFactory("WD_Building", 3, new BuildingTechTree.Values.Factory());
        }

        public static BuildingTechTree.Values.Factory Instance() {
          return selfInstance;
        }

        public override string repository_id() {
          return "TBL." + "WD_Building" + '.' + "BuildingTechTree";
        }

        public override ReaL.Protocol Create() {
          return new BuildingTechTree.Values();
        }
      }
    }

    public BuildingTechTree() {
    }

    /// <summary>
    /// Shared by all callers; ExcelLoad clears it and Add appends to it.
    /// </summary>
    public static List<BuildingTechTree.Values> list = new List<BuildingTechTree.Values>();
    public static Dictionary<int, BuildingTechTree.Values> map = new Dictionary<int, BuildingTechTree.Values>();
    public static void Add(BuildingTechTree.Values item) {
      list.Add(item);
      map[item.BuildingIndex] = item;
    }

    /// <summary>
    /// Walks the "BuildingTechTree" sheet the same way BuildingResource.ExcelLoad walks its sheet,
    /// starting at row index 4 and stopping at EOF or an empty first cell.
    /// </summary>
    public static void ExcelLoad(string path, string language, string languageType) {
      int lineNumber = 0;
      int columnNumber = 0;
      ExcelImporter excelImporter = new ExcelImporter();
      try {
        excelImporter.Open(path);
        string[,] sheetData = excelImporter.GetSheet("BuildingTechTree", language);
        BuildingTechTree.list.Clear();
        for (lineNumber = 4; lineNumber < sheetData.GetLength(0); lineNumber ++) {
          BuildingTechTree.Values item = new BuildingTechTree.Values();
          if (sheetData[lineNumber, 0].ToUpper() == "EOF" || sheetData[lineNumber, 0].Length == 0) {
            break;
          } else if (sheetData[lineNumber, 0][0] == '#') {
            continue;
          }
          // The index comes from column 0 and the three pairs from columns 2 to 7. Convert.ToInt32
          // turns a null cell into 0 but throws a FormatException for an empty string.
          item.BuildingIndex = Convert.ToInt32(sheetData[lineNumber, 0]); columnNumber ++;
          item.Needbuilding1_Index = Convert.ToInt32(sheetData[lineNumber, 2]); columnNumber ++;
          item.Needbuilding1Count = Convert.ToInt32(sheetData[lineNumber, 3]); columnNumber ++;
          item.Needbuilding2_Index = Convert.ToInt32(sheetData[lineNumber, 4]); columnNumber ++;
          item.Needbuilding2Count = Convert.ToInt32(sheetData[lineNumber, 5]); columnNumber ++;
          item.Needbuilding3_Index = Convert.ToInt32(sheetData[lineNumber, 6]); columnNumber ++;
          item.Needbuilding3Count = Convert.ToInt32(sheetData[lineNumber, 7]); columnNumber ++;
          // Rejects a BuildingIndex already loaded in this call, so after a successful load each
          // index appears once in list.
          foreach (BuildingTechTree.Values rowValue in BuildingTechTree.list) {
            if (rowValue.BuildingIndex == item.BuildingIndex) {
              throw new Exception("BuildingTechTree.BuildingIndex:" + rowValue.BuildingIndex.ToString() + ") Duplicated!!");
            }
          }
          Add(item);
        }
      } catch (Exception e) {
        // The row is reported as lineNumber + 1, so index 10 shows as row 11.
        throw new Exception(" convert failure : excel(WD_Building).sheet(BuildingTechTree) row:" + (lineNumber + 1).ToString() + " col:" + Convert.ToChar((columnNumber + 65)) + "\n" + e.ToString());
      }
      excelImporter.Dispose();
    }

    public static void ReadString(Dictionary<string, string> map) {
    }

    /// <summary>
    /// Streams each row as its own packet in list order.
    /// </summary>
    public static void WriteFile(Stream stream) {
      ReaL.Packet packet = new ReaL.Packet();
      foreach (BuildingTechTree.Values item in BuildingTechTree.list) {
        packet.clear();
        item.WritePacket(packet);
        packet.setValidPacket(true);
        stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
      }
    }
  }

  /// <summary>
  /// Per-building figures, loaded from the "BuildingFunction" sheet: tick intervals and caps for
  /// gold, mana stone and soul, a resident cap, and slot and amount counts for defending soldiers.
  /// </summary>
  public class BuildingFunction {
    [Serializable]
    public class Values: ReaL.Protocol {
      public int BuildingIndex;
      /// <summary>
      /// A float; ExcelLoad parses it with Convert.ToSingle, which follows the current culture's
      /// number format.
      /// </summary>
      public float GoldTickSec;
      public int MaxGold;
      public float ManaStoneTicSec;
      public int MaxManaStone;
      public float SoulTicSec;
      public int MaxSoul;
      /// <summary>
      /// This field and the four after it are bytes, each limited to 0 to 255 by Convert.ToByte in
      /// ExcelLoad.
      /// </summary>
      public byte MaxResident;
      public byte DefenseMySoldierSlot;
      public byte DefenseMySoldierAmount;
      public byte DefenseGuildSoldierSlot;
      public byte DefenseGuildSoldierAmount;

      public Values() {
      }

      public override ReaL.Protocol Create() {
        return new BuildingFunction.Values();
      }

      public override string repository_id() {
        return "TBL." + "WD_Building" + '.' + "BuildingFunction";
      }

      public override void Init() {
        Init(this);
      }

      public static void Init(BuildingFunction.Values self) {
        self.BuildingIndex = 0;
        self.GoldTickSec = 0;
        self.MaxGold = 0;
        self.ManaStoneTicSec = 0;
        self.MaxManaStone = 0;
        self.SoulTicSec = 0;
        self.MaxSoul = 0;
        self.MaxResident = 0;
        self.DefenseMySoldierSlot = 0;
        self.DefenseMySoldierAmount = 0;
        self.DefenseGuildSoldierSlot = 0;
        self.DefenseGuildSoldierAmount = 0;
      }

      public override ReaL.ProtocolFactory factoryObject() {
        return BuildingFunction.Values.Factory.Instance();
      }

      public void CopyFrom(BuildingFunction.Values arg) {
        this.BuildingIndex = arg.BuildingIndex;
        this.GoldTickSec = arg.GoldTickSec;
        this.MaxGold = arg.MaxGold;
        this.ManaStoneTicSec = arg.ManaStoneTicSec;
        this.MaxManaStone = arg.MaxManaStone;
        this.SoulTicSec = arg.SoulTicSec;
        this.MaxSoul = arg.MaxSoul;
        this.MaxResident = arg.MaxResident;
        this.DefenseMySoldierSlot = arg.DefenseMySoldierSlot;
        this.DefenseMySoldierAmount = arg.DefenseMySoldierAmount;
        this.DefenseGuildSoldierSlot = arg.DefenseGuildSoldierSlot;
        this.DefenseGuildSoldierAmount = arg.DefenseGuildSoldierAmount;
      }

      /// <summary>
      /// Floats are compared with exact ==, so values that differ only by rounding compare unequal.
      /// </summary>
      public bool Compare(BuildingFunction.Values arg) {
        bool ret = true;
        ret &= this.BuildingIndex == arg.BuildingIndex;
        ret &= this.GoldTickSec == arg.GoldTickSec;
        ret &= this.MaxGold == arg.MaxGold;
        ret &= this.ManaStoneTicSec == arg.ManaStoneTicSec;
        ret &= this.MaxManaStone == arg.MaxManaStone;
        ret &= this.SoulTicSec == arg.SoulTicSec;
        ret &= this.MaxSoul == arg.MaxSoul;
        ret &= this.MaxResident == arg.MaxResident;
        ret &= this.DefenseMySoldierSlot == arg.DefenseMySoldierSlot;
        ret &= this.DefenseMySoldierAmount == arg.DefenseMySoldierAmount;
        ret &= this.DefenseGuildSoldierSlot == arg.DefenseGuildSoldierSlot;
        ret &= this.DefenseGuildSoldierAmount == arg.DefenseGuildSoldierAmount;
        return ret;
      }

      public override void WritePacket(ReaL.Packet packet) {
        ReaL.Protocol.Write(packet, this);
        BuildingFunction.Values.Write(packet, this);
      }

      public override void ReadPacket(ReaL.Packet packet) {
        BuildingFunction.Values self = this;
        BuildingFunction.Values.Read(packet, ref self);
      }

      /// <summary>
      /// Writes twelve fields in declaration order, mixing int, float and byte writes; Read must
      /// use the same order and the same types to stay aligned.
      /// </summary>
      public static void Write(ReaL.Packet packet, BuildingFunction.Values arg) {
        ReaL.Protocol.Write(packet, arg.BuildingIndex);
        ReaL.Protocol.Write(packet, arg.GoldTickSec);
        ReaL.Protocol.Write(packet, arg.MaxGold);
        ReaL.Protocol.Write(packet, arg.ManaStoneTicSec);
        ReaL.Protocol.Write(packet, arg.MaxManaStone);
        ReaL.Protocol.Write(packet, arg.SoulTicSec);
        ReaL.Protocol.Write(packet, arg.MaxSoul);
        ReaL.Protocol.Write(packet, arg.MaxResident);
        ReaL.Protocol.Write(packet, arg.DefenseMySoldierSlot);
        ReaL.Protocol.Write(packet, arg.DefenseMySoldierAmount);
        ReaL.Protocol.Write(packet, arg.DefenseGuildSoldierSlot);
        ReaL.Protocol.Write(packet, arg.DefenseGuildSoldierAmount);
      }

      public static void Read(ReaL.Packet packet, ref BuildingFunction.Values arg) {
        ReaL.Protocol.Read(packet, ref arg.BuildingIndex);
        ReaL.Protocol.Read(packet, ref arg.GoldTickSec);
        ReaL.Protocol.Read(packet, ref arg.MaxGold);
        ReaL.Protocol.Read(packet, ref arg.ManaStoneTicSec);
        ReaL.Protocol.Read(packet, ref arg.MaxManaStone);
        ReaL.Protocol.Read(packet, ref arg.SoulTicSec);
        ReaL.Protocol.Read(packet, ref arg.MaxSoul);
        ReaL.Protocol.Read(packet, ref arg.MaxResident);
        ReaL.Protocol.Read(packet, ref arg.DefenseMySoldierSlot);
        ReaL.Protocol.Read(packet, ref arg.DefenseMySoldierAmount);
        ReaL.Protocol.Read(packet, ref arg.DefenseGuildSoldierSlot);
        ReaL.Protocol.Read(packet, ref arg.DefenseGuildSoldierAmount);
      }

      public class Factory: ReaL.ProtocolFactory {
        public Factory() {
        }

        public static BuildingFunction.Values.Factory selfInstance;

        /// <summary>
        /// Registers under "WD_Building" with id 4; only the first call registers.
        /// </summary>
        public static void Init() {
          if (selfInstance != null) {
            return;
          }

          selfInstance = (BuildingFunction.Values.Factory) ReaL.ProtocolBroker.registProtocolFactory("WD_Building", 4, new BuildingFunction.Values.Factory());
        }

        public static BuildingFunction.Values.Factory Instance() {
          return selfInstance;
        }

        public override string repository_id() {
          return "TBL." + "WD_Building" + '.' + "BuildingFunction";
        }

        public override ReaL.Protocol Create() {
          return new BuildingFunction.Values();
        }
      }
    }

    public BuildingFunction() {
    }

    public static List<BuildingFunction.Values> list = new List<BuildingFunction.Values>();
    public static Dictionary<int, BuildingFunction.Values> map = new Dictionary<int, BuildingFunction.Values>();
    public static void Add(BuildingFunction.Values item) {
      list.Add(item);
      map[item.BuildingIndex] = item;
    }

    /// <summary>
    /// Walks the "BuildingFunction" sheet like the other loaders, reading the index from column 0
    /// and the other fields from columns 2 to 12.
    /// </summary>
    public static void ExcelLoad(string path, string language, string languageType) {
      int lineNumber = 0;
      int columnNumber = 0;
      ExcelImporter excelImporter = new ExcelImporter();
      try {
        excelImporter.Open(path);
        string[,] sheetData = excelImporter.GetSheet("BuildingFunction", language);
        BuildingFunction.list.Clear();
        for (lineNumber = 4; lineNumber < sheetData.GetLength(0); lineNumber ++) {
          BuildingFunction.Values item = new BuildingFunction.Values();
          if (sheetData[lineNumber, 0].ToUpper() == "EOF" || sheetData[lineNumber, 0].Length == 0) {
            break;
          } else if (sheetData[lineNumber, 0][0] == '#') {
            continue;
          }
          item.BuildingIndex = Convert.ToInt32(sheetData[lineNumber, 0]); columnNumber ++;
          // The three tick fields parse as floats, the three Max fields as ints and the last five
          // as bytes, so a byte cell holding 300 throws an OverflowException that the catch
          // reports.
          item.GoldTickSec = Convert.ToSingle(sheetData[lineNumber, 2]); columnNumber ++;
          item.MaxGold = Convert.ToInt32(sheetData[lineNumber, 3]); columnNumber ++;
          item.ManaStoneTicSec = Convert.ToSingle(sheetData[lineNumber, 4]); columnNumber ++;
          item.MaxManaStone = Convert.ToInt32(sheetData[lineNumber, 5]); columnNumber ++;
          item.SoulTicSec = Convert.ToSingle(sheetData[lineNumber, 6]); columnNumber ++;
          item.MaxSoul = Convert.ToInt32(sheetData[lineNumber, 7]); columnNumber ++;
          item.MaxResident = Convert.ToByte(sheetData[lineNumber, 8]); columnNumber ++;
          item.DefenseMySoldierSlot = Convert.ToByte(sheetData[lineNumber, 9]); columnNumber ++;
          item.DefenseMySoldierAmount = Convert.ToByte(sheetData[lineNumber, 10]); columnNumber ++;
          item.DefenseGuildSoldierSlot = Convert.ToByte(sheetData[lineNumber, 11]); columnNumber ++;
          item.DefenseGuildSoldierAmount = Convert.ToByte(sheetData[lineNumber, 12]); columnNumber ++;
          // A repeated BuildingIndex aborts the load, as in the other tables.
          foreach (BuildingFunction.Values rowValue in BuildingFunction.list) {
            if (rowValue.BuildingIndex == item.BuildingIndex) {
              throw new Exception("BuildingFunction.BuildingIndex:" + rowValue.BuildingIndex.ToString() + ") Duplicated!!");
            }
          }
          Add(item);
        }
      } catch (Exception e) {
        throw new Exception(" convert failure : excel(WD_Building).sheet(BuildingFunction) row:" + (lineNumber + 1).ToString() + " col:" + Convert.ToChar((columnNumber + 65)) + "\n" + e.ToString());
      }
      excelImporter.Dispose();
    }

    public static void ReadString(Dictionary<string, string> map) {
    }

    /// <summary>
    /// Reuses one packet across rows, clearing it before each row is written.
    /// </summary>
    public static void WriteFile(Stream stream) {
      ReaL.Packet packet = new ReaL.Packet();
      foreach (BuildingFunction.Values item in BuildingFunction.list) {
        packet.clear();
        item.WritePacket(packet);
        packet.setValidPacket(true);
        stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
      }
    }
  }

  /// <summary>
  /// Up to four produce item indices per building, loaded from the "BuildingProduce" sheet.
  /// </summary>
  public class BuildingProduce {
    [Serializable]
    public class Values: ReaL.Protocol {
      public int BuildingIndex;
      /// <summary>
      /// Fixed at four elements; ExcelLoad fills them from columns 2 to 5, and Read writes into
      /// this same array.
      /// </summary>
      public int[] ItemProduceIndexs = new int[4];

      public Values() {
      }

      public override ReaL.Protocol Create() {
        return new BuildingProduce.Values();
      }

      public override string repository_id() {
        return "TBL." + "WD_Building" + '.' + "BuildingProduce";
      }

      public override void Init() {
        Init(this);
      }

      /// <summary>
      /// Replaces the array with a new zeroed int[4] rather than clearing the old one, so anyone
      /// holding the old array keeps its values.
      /// </summary>
      public static void Init(BuildingProduce.Values self) {
        self.BuildingIndex = 0;
        self.ItemProduceIndexs = new int[4];
      }

      public override ReaL.ProtocolFactory factoryObject() {
        return BuildingProduce.Values.Factory.Instance();
      }

      /// <summary>
      /// Copies the element values into this row's own array, so the two rows do not share an array
      /// afterwards; both arrays need at least four elements.
      /// </summary>
      public void CopyFrom(BuildingProduce.Values arg) {
        this.BuildingIndex = arg.BuildingIndex;
        this.ItemProduceIndexs[0] = arg.ItemProduceIndexs[0];
        this.ItemProduceIndexs[1] = arg.ItemProduceIndexs[1];
        this.ItemProduceIndexs[2] = arg.ItemProduceIndexs[2];
        this.ItemProduceIndexs[3] = arg.ItemProduceIndexs[3];
      }

      /// <summary>
      /// Compares the four slots by value, not the array references.
      /// </summary>
      public bool Compare(BuildingProduce.Values arg) {
        bool ret = true;
        ret &= this.BuildingIndex == arg.BuildingIndex;
        ret &= this.ItemProduceIndexs[0] == arg.ItemProduceIndexs[0];
        ret &= this.ItemProduceIndexs[1] == arg.ItemProduceIndexs[1];
        ret &= this.ItemProduceIndexs[2] == arg.ItemProduceIndexs[2];
        ret &= this.ItemProduceIndexs[3] == arg.ItemProduceIndexs[3];
        return ret;
      }

      public override void WritePacket(ReaL.Packet packet) {
        ReaL.Protocol.Write(packet, this);
        BuildingProduce.Values.Write(packet, this);
      }

      public override void ReadPacket(ReaL.Packet packet) {
        BuildingProduce.Values self = this;
        BuildingProduce.Values.Read(packet, ref self);
      }

      /// <summary>
      /// Unlike the other tables, the array carries a length prefix: BuildingIndex, then 4, then
      /// the four ints, so a row's fields take six int writes.
      /// </summary>
      public static void Write(ReaL.Packet packet, BuildingProduce.Values arg) {
        ReaL.Protocol.Write(packet, arg.BuildingIndex);
        ReaL.Protocol.Write(packet, arg.ItemProduceIndexs.Length);
        foreach (int item in arg.ItemProduceIndexs) {
          ReaL.Protocol.Write(packet, item);
        }
      }

      /// <summary>
      /// Reads the length that Write stored, then that many ints into the existing array, which is
      /// not resized; with Write's length of 4 this fills slots 0 to 3.
      /// </summary>
      public static void Read(ReaL.Packet packet, ref BuildingProduce.Values arg) {
        ReaL.Protocol.Read(packet, ref arg.BuildingIndex);
        int ItemProduceIndexsLength = 0;
        ReaL.Protocol.Read(packet, ref ItemProduceIndexsLength);
        for (int i = 0; i < ItemProduceIndexsLength; i ++) {
          ReaL.Protocol.Read(packet, ref arg.ItemProduceIndexs[i]);
        }
      }

      public class Factory: ReaL.ProtocolFactory {
        public Factory() {
        }

        public static BuildingProduce.Values.Factory selfInstance;

        /// <summary>
        /// Registers under "WD_Building" with id 5; only the first call registers.
        /// </summary>
        public static void Init() {
          if (selfInstance != null) {
            return;
          }

          selfInstance = (BuildingProduce.Values.Factory) ReaL.ProtocolBroker.registProtocolFactory("WD_Building", 5, new BuildingProduce.Values.Factory());
        }

        public static BuildingProduce.Values.Factory Instance() {
          return selfInstance;
        }

        public override string repository_id() {
          return "TBL." + "WD_Building" + '.' + "BuildingProduce";
        }

        public override ReaL.Protocol Create() {
          return new BuildingProduce.Values();
        }
      }
    }

    public BuildingProduce() {
    }

    public static List<BuildingProduce.Values> list = new List<BuildingProduce.Values>();
    public static Dictionary<int, BuildingProduce.Values> map = new Dictionary<int, BuildingProduce.Values>();
    public static void Add(BuildingProduce.Values item) {
      list.Add(item);
      map[item.BuildingIndex] = item;
    }

    /// <summary>
    /// Walks the "BuildingProduce" sheet the same way as the other loaders.
    /// </summary>
    public static void ExcelLoad(string path, string language, string languageType) {
      int lineNumber = 0;
      int columnNumber = 0;
      ExcelImporter excelImporter = new ExcelImporter();
      try {
        excelImporter.Open(path);
        string[,] sheetData = excelImporter.GetSheet("BuildingProduce", language);
        BuildingProduce.list.Clear();
        for (lineNumber = 4; lineNumber < sheetData.GetLength(0); lineNumber ++) {
          BuildingProduce.Values item = new BuildingProduce.Values();
          if (sheetData[lineNumber, 0].ToUpper() == "EOF" || sheetData[lineNumber, 0].Length == 0) {
            break;
          } else if (sheetData[lineNumber, 0][0] == '#') {
            continue;
          }
          item.BuildingIndex = Convert.ToInt32(sheetData[lineNumber, 0]); columnNumber ++;
          // Slots 0 to 3 come from columns 2 to 5 in order, each converted with Convert.ToInt32.
          item.ItemProduceIndexs[0] = Convert.ToInt32(sheetData[lineNumber, 2]); columnNumber ++;
          item.ItemProduceIndexs[1] = Convert.ToInt32(sheetData[lineNumber, 3]); columnNumber ++;
          item.ItemProduceIndexs[2] = Convert.ToInt32(sheetData[lineNumber, 4]); columnNumber ++;
          item.ItemProduceIndexs[3] = Convert.ToInt32(sheetData[lineNumber, 5]); columnNumber ++;
          foreach (BuildingProduce.Values rowValue in BuildingProduce.list) {
            if (rowValue.BuildingIndex == item.BuildingIndex) {
              throw new Exception("BuildingProduce.BuildingIndex:" + rowValue.BuildingIndex.ToString() + ") Duplicated!!");
            }
          }
          Add(item);
        }
      } catch (Exception e) {
        // For example, after five converted fields columnNumber is 5 and the message shows column
        // 'F'.
        throw new Exception(" convert failure : excel(WD_Building).sheet(BuildingProduce) row:" + (lineNumber + 1).ToString() + " col:" + Convert.ToChar((columnNumber + 65)) + "\n" + e.ToString());
      }
      excelImporter.Dispose();
    }

    public static void ReadString(Dictionary<string, string> map) {
    }

    /// <summary>
    /// Each row becomes one packet, and the array length prefix from Write is part of every packet.
    /// </summary>
    public static void WriteFile(Stream stream) {
      ReaL.Packet packet = new ReaL.Packet();
      foreach (BuildingProduce.Values item in BuildingProduce.list) {
        packet.clear();
        item.WritePacket(packet);
        packet.setValidPacket(true);
        stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
      }
    }
  }

}
}
