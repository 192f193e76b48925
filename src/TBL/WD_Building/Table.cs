/*
 * Loads two building tables from an Excel workbook into static in-memory lists and maps, and
 * writes them out as a run of ReaL packets. Each table has a nested Values row type with matching
 * Write/Read methods that fix the field order on the wire, plus a Factory registered with
 * ReaL.ProtocolBroker. ExcelLoad fills the table's list and map through Add. WriteFile serializes
 * that list, so load must come first. Factory.Init must run before factoryObject returns a
 * non-null factory.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

namespace TBL.WD_Building
{
  #region BuildingBase
  /// <summary>
  /// Table of base building rows, keyed by BaseBuildingIndex, held in static collections shared by
  /// every caller.
  /// </summary>
  public class BuildingBase
  {
    /// <summary>
    /// One sheet row. The field order in Write and Read, not the declaration order here, defines
    /// the packet layout.
    /// </summary>
    [System.Serializable]
    public class Values : ReaL.Protocol
    {
      /// <summary>
      /// Row key: Add indexes map by it, and ExcelLoad throws if two loaded rows share it.
      /// </summary>
      public int    BaseBuildingIndex = 0;
      /// <summary>
      /// This byte flag and the next three come from sheet columns 20–23 via Convert.ToByte, so a
      /// cell above 255 fails the load.
      /// </summary>
      public byte   IsMove = 0;
      public byte   IsHittable = 0;
      public byte   IsDelete = 0;
      public byte   IsCurUse = 0;
      public float  RangeSize = 0;
      public byte   CrystalEnegyType = 0;
      public float  CrystalEnegyAmount = 0;
      public short  OrderNum = 0;
      public string BuildingShopCategory = string.Empty;    // 건물 상점 Category
      public string BuildingCategory = string.Empty;    // 건물 Category
      public string BuildingType = string.Empty;    // 건물 Type
      /// <summary>
      /// Always created with 15 entries, filled from sheet columns 5 through 19. CopyFrom and
      /// Compare touch exactly indices 0–14, so a new length means editing them too.
      /// </summary>
      public short[]  CH_BuildCounts = new short[15];
      public Values()
      {
      }
      /// <summary>
      /// Returns a new row with default values, the same as the nested Factory.Create.
      /// </summary>
      public override ReaL.Protocol Create()
      {
        return new Values();
      }
      /// <summary>
      /// Must stay equal to Factory.repository_id, which returns the same string.
      /// </summary>
      public override string repository_id()
      {
        return "TBL.WD_Building.BuildingBase";
      }
      public override void Init()
      {
        Init(this);
      }
      /// <summary>
      /// Resets every field. CH_BuildCounts is replaced by a new zeroed array rather than cleared,
      /// so anyone holding the old array still sees its old values.
      /// </summary>
      public static void Init(Values self)
      {
        self.BaseBuildingIndex = 0;
        self.BuildingShopCategory = string.Empty;
        self.BuildingCategory = string.Empty;
        self.BuildingType = string.Empty;    // 건물 Type
        self.CH_BuildCounts = new short[15];
        self.IsMove = 0;
        self.IsHittable = 0;
        self.IsDelete = 0;
        self.IsCurUse = 0;
        self.RangeSize = 0;
        self.CrystalEnegyType = 0;
        self.CrystalEnegyAmount = 0;
        self.OrderNum = 0;
      }
      /// <summary>
      /// Returns the broker-registered factory, which is null until Factory.Init has run.
      /// </summary>
      public override ReaL.ProtocolFactory factoryObject()
      {
        return Values.Factory.Instance();
      }
      /// <summary>
      /// Copies the counts element by element into this row's own array, so the two rows never
      /// share one. arg must be non-null and have at least 15 counts.
      /// </summary>
      public void CopyFrom(Values arg)
      {
        BaseBuildingIndex = arg.BaseBuildingIndex;
        BuildingShopCategory = arg.BuildingShopCategory;
        BuildingCategory = arg.BuildingCategory;
        BuildingType = arg.BuildingType;
        CH_BuildCounts[0] = arg.CH_BuildCounts[0];
        CH_BuildCounts[1] = arg.CH_BuildCounts[1];
        CH_BuildCounts[2] = arg.CH_BuildCounts[2];
        CH_BuildCounts[3] = arg.CH_BuildCounts[3];
        CH_BuildCounts[4] = arg.CH_BuildCounts[4];
        CH_BuildCounts[5] = arg.CH_BuildCounts[5];
        CH_BuildCounts[6] = arg.CH_BuildCounts[6];
        CH_BuildCounts[7] = arg.CH_BuildCounts[7];
        CH_BuildCounts[8] = arg.CH_BuildCounts[8];
        CH_BuildCounts[9] = arg.CH_BuildCounts[9];
        CH_BuildCounts[10] = arg.CH_BuildCounts[10];
        CH_BuildCounts[11] = arg.CH_BuildCounts[11];
        CH_BuildCounts[12] = arg.CH_BuildCounts[12];
        CH_BuildCounts[13] = arg.CH_BuildCounts[13];
        CH_BuildCounts[14] = arg.CH_BuildCounts[14];
        IsMove = arg.IsMove;
        IsHittable = arg.IsHittable;
        IsDelete = arg.IsDelete;
        IsCurUse = arg.IsCurUse;
        RangeSize = arg.RangeSize;
        CrystalEnegyType = arg.CrystalEnegyType;
        CrystalEnegyAmount = arg.CrystalEnegyAmount;
        OrderNum = arg.OrderNum;
      }
      /// <summary>
      /// ANDs every field comparison without short-circuiting, so all fields are always evaluated.
      /// Strings compare by value, and floats compare exactly: RangeSize 1.5 against 1.5000001f
      /// gives false.
      /// </summary>
      public bool Compare(Values arg)
      {
        bool bResult = true;
        bResult &= (BaseBuildingIndex == arg.BaseBuildingIndex);
        bResult &= (BuildingShopCategory == arg.BuildingShopCategory);
        bResult &= (BuildingCategory == arg.BuildingCategory);
        bResult &= (BuildingType == arg.BuildingType);
        bResult &= (CH_BuildCounts[0] == arg.CH_BuildCounts[0]);
        bResult &= (CH_BuildCounts[1] == arg.CH_BuildCounts[1]);
        bResult &= (CH_BuildCounts[2] == arg.CH_BuildCounts[2]);
        bResult &= (CH_BuildCounts[3] == arg.CH_BuildCounts[3]);
        bResult &= (CH_BuildCounts[4] == arg.CH_BuildCounts[4]);
        bResult &= (CH_BuildCounts[5] == arg.CH_BuildCounts[5]);
        bResult &= (CH_BuildCounts[6] == arg.CH_BuildCounts[6]);
        bResult &= (CH_BuildCounts[7] == arg.CH_BuildCounts[7]);
        bResult &= (CH_BuildCounts[8] == arg.CH_BuildCounts[8]);
        bResult &= (CH_BuildCounts[9] == arg.CH_BuildCounts[9]);
        bResult &= (CH_BuildCounts[10] == arg.CH_BuildCounts[10]);
        bResult &= (CH_BuildCounts[11] == arg.CH_BuildCounts[11]);
        bResult &= (CH_BuildCounts[12] == arg.CH_BuildCounts[12]);
        bResult &= (CH_BuildCounts[13] == arg.CH_BuildCounts[13]);
        bResult &= (CH_BuildCounts[14] == arg.CH_BuildCounts[14]);
        bResult &= (IsMove == arg.IsMove);
        bResult &= (IsHittable == arg.IsHittable);
        bResult &= (IsDelete == arg.IsDelete);
        bResult &= (IsCurUse == arg.IsCurUse);
        bResult &= (RangeSize == arg.RangeSize);
        bResult &= (CrystalEnegyType == arg.CrystalEnegyType);
        bResult &= (CrystalEnegyAmount == arg.CrystalEnegyAmount);
        bResult &= (OrderNum == arg.OrderNum);
        return bResult;
      }
      /// <summary>
      /// Writes the base protocol part first, then the row fields through the static Write.
      /// </summary>
      public override void WritePacket(ReaL.Packet packet)
      {
        ReaL.Protocol.Write(packet, (ReaL.Protocol)this);
        Write(packet, this);
      }
      /// <summary>
      /// Reads only the row fields, in Write's order, into this instance. The local copy exists
      /// because Read takes its target by ref.
      /// </summary>
      public override void ReadPacket(ReaL.Packet packet)
      {
        Values self = this;
        Read(packet, ref self);
      }
      /// <summary>
      /// The order of these calls is the wire format. Any change, insertion or type change must be
      /// mirrored line for line in Read.
      /// </summary>
      public static void Write(ReaL.Packet packet, Values arg)
      {
        ReaL.Protocol.Write(packet, arg.BaseBuildingIndex);
        ReaL.Protocol.Write(packet, arg.BuildingShopCategory);
        ReaL.Protocol.Write(packet, arg.BuildingCategory);
        ReaL.Protocol.Write(packet, arg.BuildingType);

        // Writes the count as an int prefix ahead of the elements: with 15 entries, an int 15 and
        // then fifteen shorts.
        ReaL.Protocol.Write(packet, arg.CH_BuildCounts.Length);
        foreach( var it in arg.CH_BuildCounts )
          ReaL.Protocol.Write(packet, it);
        ReaL.Protocol.Write(packet, arg.IsMove);
        ReaL.Protocol.Write(packet, arg.IsHittable);
        ReaL.Protocol.Write(packet, arg.IsDelete);
        ReaL.Protocol.Write(packet, arg.IsCurUse);
        ReaL.Protocol.Write(packet, arg.RangeSize);
        ReaL.Protocol.Write(packet, arg.CrystalEnegyType);
        ReaL.Protocol.Write(packet, arg.CrystalEnegyAmount);
        ReaL.Protocol.Write(packet, arg.OrderNum);
      }
      /// <summary>
      /// Mirrors Write field by field. Reading out of order would shift every later field onto the
      /// wrong bytes.
      /// </summary>
      public static void Read(ReaL.Packet packet, ref Values arg)
      {
        ReaL.Protocol.Read(packet, ref arg.BaseBuildingIndex);
        ReaL.Protocol.Read(packet, ref arg.BuildingShopCategory);
        ReaL.Protocol.Read(packet, ref arg.BuildingCategory);
        ReaL.Protocol.Read(packet, ref arg.BuildingType);

        // The loop count comes from the packet's prefix, and the values land in the row's existing
        // array rather than a newly sized one.
        int ch_buildcounts_length = 0;
        ReaL.Protocol.Read(packet, ref ch_buildcounts_length);
        for(int i = 0; i < ch_buildcounts_length; ++i)
          ReaL.Protocol.Read(packet, ref arg.CH_BuildCounts[i]);

        ReaL.Protocol.Read(packet, ref arg.IsMove);
        ReaL.Protocol.Read(packet, ref arg.IsHittable);
        ReaL.Protocol.Read(packet, ref arg.IsDelete);
        ReaL.Protocol.Read(packet, ref arg.IsCurUse);
        ReaL.Protocol.Read(packet, ref arg.RangeSize);
        ReaL.Protocol.Read(packet, ref arg.CrystalEnegyType);
        ReaL.Protocol.Read(packet, ref arg.CrystalEnegyAmount);
        ReaL.Protocol.Read(packet, ref arg.OrderNum);
      }
      /// <summary>
      /// Registered with the broker under group "WD_Building" and id 0. BuildingInfo uses id 1 in
      /// the same group, so the pair must stay distinct.
      /// </summary>
      public class Factory : ReaL.ProtocolFactory
      {
        public static Factory selfInstance = null;
        /// <summary>
        /// Idempotent: once selfInstance is set, later calls return without registering again. It
        /// stores whatever the broker returns, cast to Factory.
        /// </summary>
        public static void Init()
        {
          if (selfInstance != null)
            return;

          selfInstance = (Factory)(ReaL.ProtocolBroker.registProtocolFactory("WD_Building", 0, new Factory()));
        }
        /// <summary>
        /// Returns null if Init has not been called yet.
        /// </summary>
        public static Factory Instance()
        {
          return selfInstance;
        }
        public override string repository_id()
        {
          return "TBL.WD_Building.BuildingBase";
        }
        public override ReaL.Protocol Create()
        {
          return new Values();
        }
      }
    }
    /// <summary>
    /// list keeps rows in sheet order, including for WriteFile, and map gives lookup by
    /// BaseBuildingIndex. Both are static and filled only through Add.
    /// </summary>
    public static List<Values> list = new List<Values>();
    public static Dictionary<int, Values> map = new Dictionary<int, Values>();
    /// <summary>
    /// Appends to list and indexes into map. The map assignment silently replaces an existing entry
    /// with the same key while list keeps both, so duplicates are caught only by ExcelLoad's check.
    /// </summary>
    public static void Add(Values item)
    {
      list.Add( item );
      map[item.BaseBuildingIndex] = item;
    }
    #region Factory Method
    /// <summary>
    /// Opens the workbook, takes the "BuildingBase" sheet for the given language, clears list, and
    /// parses rows until a stop marker. Any conversion or duplicate error is rethrown with the row
    /// and column attached.
    /// </summary>
    public static void ExcelLoad(string path, string language, string languageType)
    {
      // Declared outside the try so the catch block can report where parsing stopped.
      int		r = 0;
      int		c = 0;
      ExcelImporter impoter = new ExcelImporter();
      try
      {
        impoter.Open(path);
        string[,] sheet = impoter.GetSheet("BuildingBase", language);
        // Clearing first makes a reload replace the previous rows in list instead of appending to
        // them.
        list.Clear();
        
        // Data starts at index 4, the fifth sheet row. The error text reports r+1, so r=4 shows as
        // row 5.
        for(r = 4; r < sheet.GetLength( 0 ); ++r)
        {
          Values item = new Values();
          // A first cell of "EOF" (matched case-insensitively through ToUpper) or an empty first
          // cell ends the table. Rows after it are ignored even if filled.
          if (sheet[r, 0].ToUpper() == "EOF" || sheet[r, 0].Length == 0 )
            break;

          // Rows whose key cell starts with '#' are skipped as comments, e.g. "#1001".
          if( sheet[r, 0][0] == (int)('#') )
            continue;
          
          // Column 1 is never read. Fields come from column 0 and columns 2–27. Non-numeric text
          // throws here, and the catch below wraps it.
          item.BaseBuildingIndex = System.Convert.ToInt32(sheet[r, 0]); ++c;
          item.BuildingShopCategory = System.Convert.ToString(sheet[r, 2]); ++c;
          item.BuildingCategory = System.Convert.ToString(sheet[r, 3]); ++c;
          item.BuildingType = System.Convert.ToString(sheet[r, 4]); ++c;
          item.CH_BuildCounts[0] = System.Convert.ToInt16(sheet[r, 5]); ++c;
          item.CH_BuildCounts[1] = System.Convert.ToInt16(sheet[r, 6]); ++c;
          item.CH_BuildCounts[2] = System.Convert.ToInt16(sheet[r, 7]); ++c;
          item.CH_BuildCounts[3] = System.Convert.ToInt16(sheet[r, 8]); ++c;
          item.CH_BuildCounts[4] = System.Convert.ToInt16(sheet[r, 9]); ++c;
          item.CH_BuildCounts[5] = System.Convert.ToInt16(sheet[r, 10]); ++c;
          item.CH_BuildCounts[6] = System.Convert.ToInt16(sheet[r, 11]); ++c;
          item.CH_BuildCounts[7] = System.Convert.ToInt16(sheet[r, 12]); ++c;
          item.CH_BuildCounts[8] = System.Convert.ToInt16(sheet[r, 13]); ++c;
          item.CH_BuildCounts[9] = System.Convert.ToInt16(sheet[r, 14]); ++c;
          item.CH_BuildCounts[10] = System.Convert.ToInt16(sheet[r, 15]); ++c;
          item.CH_BuildCounts[11] = System.Convert.ToInt16(sheet[r, 16]); ++c;
          item.CH_BuildCounts[12] = System.Convert.ToInt16(sheet[r, 17]); ++c;
          item.CH_BuildCounts[13] = System.Convert.ToInt16(sheet[r, 18]); ++c;
          item.CH_BuildCounts[14] = System.Convert.ToInt16(sheet[r, 19]); ++c;
          item.IsMove = System.Convert.ToByte(sheet[r, 20]); ++c;
          item.IsHittable = System.Convert.ToByte(sheet[r, 21]); ++c;
          item.IsDelete = System.Convert.ToByte(sheet[r, 22]); ++c;
          item.IsCurUse = System.Convert.ToByte(sheet[r, 23]); ++c;
          // Convert.ToSingle(string) parses with the current culture, so the decimal separator in
          // the cell must match it.
          item.RangeSize = System.Convert.ToSingle(sheet[r, 24]); ++c;
          item.CrystalEnegyType = System.Convert.ToByte(sheet[r, 25]); ++c;
          item.CrystalEnegyAmount = System.Convert.ToSingle(sheet[r, 26]); ++c;
          item.OrderNum = System.Convert.ToInt16(sheet[r, 27]); ++c;

          // Scans every row added so far, which is quadratic in the row count. The throw is caught
          // below and rewrapped with the row number.
          foreach (var it in list)
          {
            if (it.BaseBuildingIndex == item.BaseBuildingIndex)
              throw new System.Exception("BuildingBase.BaseBuildingIndex:" + it.BaseBuildingIndex + ") Duplicated!!");
          }
          Add (item);
        }
      }
      catch(System.Exception __unknown)
      {
        // The column letter is Convert.ToChar(c+65), with c the count of conversions done so far,
        // so c of 0 gives 'A' and c of 3 gives 'D'. The original exception text is appended after
        // a newline.
        throw new System.Exception(" convert failure : excel(WD_Building).sheet(BuildingBase) row:"+(r+1)+" col:"+System.Convert.ToChar(c+65)+"\n"+__unknown.ToString() );
      }
      // Reached only when the loop finishes without an exception.
      impoter.Dispose();
    }
    public static void ReadString(Dictionary<string, string> map)
    {
    }
    #endregion
    /// <summary>
    /// Writes one packet per row, in list order, back to back. One packet object is reused for
    /// every row.
    /// </summary>
    public static void WriteFile(Stream stream)
    {
      ReaL.Packet packet = new ReaL.Packet();
      foreach (var it in list)
      {
        // Clearing keeps the previous row's bytes out of this row's record.
        packet.clear();
        it.WritePacket(packet);
        // Marks the packet valid before its buffer is taken. Only getPacketSize bytes of the
        // buffer go to the stream.
        packet.setValidPacket(true);
        stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
      }
    }
  }
  #endregion
  #region BuildingInfo
  /// <summary>
  /// Table of per-level building rows, keyed by BuildingIndex, with the same load, index and write
  /// flow as BuildingBase.
  /// </summary>
  public class BuildingInfo
  {
    /// <summary>
    /// One BuildingInfo sheet row. Every field is an int, so Write and Read use the same int
    /// encoding throughout.
    /// </summary>
    [System.Serializable]
    public class Values : ReaL.Protocol
    {
      /// <summary>
      /// Row key: Add indexes map by it, and ExcelLoad rejects a repeated value.
      /// </summary>
      public int    BuildingIndex = 0;
      /// <summary>
      /// This field and the next two are read from columns 2–4 as plain ints. Nothing in this code
      /// checks them against other rows.
      /// </summary>
      public int    BaseBuilding_Index = 0;
      public int    PrevBuilding_Index = 0;
      public int    NextBuilding_Index = 0;
      public int    BuildingLevel = 0;
      public int    ProduceGold = 0;
      public int    BuildingDestroyGold = 0;
      public int    BuildingDestroyManaStone = 0;
      public int    CompleteSec = 0;
      public int    CompleteExp = 0;
      public int    Elimination_Gold = 0;
      public int    Elimination_ManaStone = 0;
      public int    EliminationSec = 0;    //해당 건물 철거하는데 걸리는 시간
      public int    RegenSec = 0;
      public int    Return_Gold = 0;
      public int    Return_ManaStone = 0;
      public int    Return_Cash = 0;
      public int    Return_Soul = 0;
      public int    BuildingName_Index = 0;    // 건설할 건물의 이름 텍스트 index
      public int    BuildingDescriptioin_Index = 0;    // 건설할 건물의 설명 텍스트 index
      public int    BuildingDescription03_Index = 0;    // 건설할 건물의 설명 텍스트 index
      public int    BuildingDescription02_Index = 0;    // 건설할 건물의 설명 텍스트 index
      /// <summary>
      /// Last field in the wire order, read from sheet column 23.
      /// </summary>
      public int    UnLockIndex = 0;
      public Values()
      {
      }
      public override ReaL.Protocol Create()
      {
        return new Values();
      }
      public override string repository_id()
      {
        return "TBL.WD_Building.BuildingInfo";
      }
      public override void Init()
      {
        Init(this);
      }
      /// <summary>
      /// Resets all 23 fields to zero. With no arrays or strings, nothing is reallocated.
      /// </summary>
      public static void Init(Values self)
      {
        self.BuildingIndex = 0;
        self.BaseBuilding_Index = 0;
        self.PrevBuilding_Index = 0;
        self.NextBuilding_Index = 0;
        self.BuildingLevel = 0;
        self.ProduceGold = 0;
        self.BuildingDestroyGold = 0;
        self.BuildingDestroyManaStone = 0;
        self.CompleteSec = 0;
        self.CompleteExp = 0;
        self.Elimination_Gold = 0;
        self.Elimination_ManaStone = 0;
        self.EliminationSec = 0;
        self.RegenSec = 0;
        self.Return_Gold = 0;
        self.Return_ManaStone = 0;
        self.Return_Cash = 0;
        self.Return_Soul = 0;
        self.BuildingName_Index = 0;
        self.BuildingDescriptioin_Index = 0;
        self.BuildingDescription03_Index = 0;
        self.BuildingDescription02_Index = 0;
        self.UnLockIndex = 0;
      }
      public override ReaL.ProtocolFactory factoryObject()
      {
        return Values.Factory.Instance();
      }
      /// <summary>
      /// Every field is an int, so this is a full value copy with no shared references.
      /// </summary>
      public void CopyFrom(Values arg)
      {
        BuildingIndex = arg.BuildingIndex;
        BaseBuilding_Index = arg.BaseBuilding_Index;
        PrevBuilding_Index = arg.PrevBuilding_Index;
        NextBuilding_Index = arg.NextBuilding_Index;
        BuildingLevel = arg.BuildingLevel;
        ProduceGold = arg.ProduceGold;
        BuildingDestroyGold = arg.BuildingDestroyGold;
        BuildingDestroyManaStone = arg.BuildingDestroyManaStone;
        CompleteSec = arg.CompleteSec;
        CompleteExp = arg.CompleteExp;
        Elimination_Gold = arg.Elimination_Gold;
        Elimination_ManaStone = arg.Elimination_ManaStone;
        EliminationSec = arg.EliminationSec;
        RegenSec = arg.RegenSec;
        Return_Gold = arg.Return_Gold;
        Return_ManaStone = arg.Return_ManaStone;
        Return_Cash = arg.Return_Cash;
        Return_Soul = arg.Return_Soul;
        BuildingName_Index = arg.BuildingName_Index;
        BuildingDescriptioin_Index = arg.BuildingDescriptioin_Index;
        BuildingDescription03_Index = arg.BuildingDescription03_Index;
        BuildingDescription02_Index = arg.BuildingDescription02_Index;
        UnLockIndex = arg.UnLockIndex;
      }
      /// <summary>
      /// Ints compare exactly, and every field is evaluated even after a mismatch.
      /// </summary>
      public bool Compare(Values arg)
      {
        bool bResult = true;
        bResult &= (BuildingIndex == arg.BuildingIndex);
        bResult &= (BaseBuilding_Index == arg.BaseBuilding_Index);
        bResult &= (PrevBuilding_Index == arg.PrevBuilding_Index);
        bResult &= (NextBuilding_Index == arg.NextBuilding_Index);
        bResult &= (BuildingLevel == arg.BuildingLevel);
        bResult &= (ProduceGold == arg.ProduceGold);
        bResult &= (BuildingDestroyGold == arg.BuildingDestroyGold);
        bResult &= (BuildingDestroyManaStone == arg.BuildingDestroyManaStone);
        bResult &= (CompleteSec == arg.CompleteSec);
        bResult &= (CompleteExp == arg.CompleteExp);
        bResult &= (Elimination_Gold == arg.Elimination_Gold);
        bResult &= (Elimination_ManaStone == arg.Elimination_ManaStone);
        bResult &= (EliminationSec == arg.EliminationSec);
        bResult &= (RegenSec == arg.RegenSec);
        bResult &= (Return_Gold == arg.Return_Gold);
        bResult &= (Return_ManaStone == arg.Return_ManaStone);
        bResult &= (Return_Cash == arg.Return_Cash);
        bResult &= (Return_Soul == arg.Return_Soul);
        bResult &= (BuildingName_Index == arg.BuildingName_Index);
        bResult &= (BuildingDescriptioin_Index == arg.BuildingDescriptioin_Index);
        bResult &= (BuildingDescription03_Index == arg.BuildingDescription03_Index);
        bResult &= (BuildingDescription02_Index == arg.BuildingDescription02_Index);
        bResult &= (UnLockIndex == arg.UnLockIndex);
        return bResult;
      }
      /// <summary>
      /// Base protocol part first, then the 23 int fields via the static Write.
      /// </summary>
      public override void WritePacket(ReaL.Packet packet)
      {
        ReaL.Protocol.Write(packet, (ReaL.Protocol)this);
        Write(packet, this);
      }
      /// <summary>
      /// Reads only the fields, through Read, into this instance.
      /// </summary>
      public override void ReadPacket(ReaL.Packet packet)
      {
        Values self = this;
        Read(packet, ref self);
      }
      /// <summary>
      /// The sequence here is the packet layout, and Read must list the same fields in the same
      /// order.
      /// </summary>
      public static void Write(ReaL.Packet packet, Values arg)
      {
        ReaL.Protocol.Write(packet, arg.BuildingIndex);
        ReaL.Protocol.Write(packet, arg.BaseBuilding_Index);
        ReaL.Protocol.Write(packet, arg.PrevBuilding_Index);
        ReaL.Protocol.Write(packet, arg.NextBuilding_Index);
        ReaL.Protocol.Write(packet, arg.BuildingLevel);
        ReaL.Protocol.Write(packet, arg.ProduceGold);
        ReaL.Protocol.Write(packet, arg.BuildingDestroyGold);
        ReaL.Protocol.Write(packet, arg.BuildingDestroyManaStone);
        ReaL.Protocol.Write(packet, arg.CompleteSec);
        ReaL.Protocol.Write(packet, arg.CompleteExp);
        ReaL.Protocol.Write(packet, arg.Elimination_Gold);
        ReaL.Protocol.Write(packet, arg.Elimination_ManaStone);
        ReaL.Protocol.Write(packet, arg.EliminationSec);
        ReaL.Protocol.Write(packet, arg.RegenSec);
        ReaL.Protocol.Write(packet, arg.Return_Gold);
        ReaL.Protocol.Write(packet, arg.Return_ManaStone);
        ReaL.Protocol.Write(packet, arg.Return_Cash);
        ReaL.Protocol.Write(packet, arg.Return_Soul);
        ReaL.Protocol.Write(packet, arg.BuildingName_Index);
        ReaL.Protocol.Write(packet, arg.BuildingDescriptioin_Index);
        ReaL.Protocol.Write(packet, arg.BuildingDescription03_Index);
        ReaL.Protocol.Write(packet, arg.BuildingDescription02_Index);
        ReaL.Protocol.Write(packet, arg.UnLockIndex);
      }
      /// <summary>
      /// Mirror of Write. Swapping two lines would quietly exchange their values, because all
      /// fields have the same type.
      /// </summary>
      public static void Read(ReaL.Packet packet, ref Values arg)
      {
        ReaL.Protocol.Read(packet, ref arg.BuildingIndex);
        ReaL.Protocol.Read(packet, ref arg.BaseBuilding_Index);
        ReaL.Protocol.Read(packet, ref arg.PrevBuilding_Index);
        ReaL.Protocol.Read(packet, ref arg.NextBuilding_Index);
        ReaL.Protocol.Read(packet, ref arg.BuildingLevel);
        ReaL.Protocol.Read(packet, ref arg.ProduceGold);
        ReaL.Protocol.Read(packet, ref arg.BuildingDestroyGold);
        ReaL.Protocol.Read(packet, ref arg.BuildingDestroyManaStone);
        ReaL.Protocol.Read(packet, ref arg.CompleteSec);
        ReaL.Protocol.Read(packet, ref arg.CompleteExp);
        ReaL.Protocol.Read(packet, ref arg.Elimination_Gold);
        ReaL.Protocol.Read(packet, ref arg.Elimination_ManaStone);
        ReaL.Protocol.Read(packet, ref arg.EliminationSec);
        ReaL.Protocol.Read(packet, ref arg.RegenSec);
        ReaL.Protocol.Read(packet, ref arg.Return_Gold);
        ReaL.Protocol.Read(packet, ref arg.Return_ManaStone);
        ReaL.Protocol.Read(packet, ref arg.Return_Cash);
        ReaL.Protocol.Read(packet, ref arg.Return_Soul);
        ReaL.Protocol.Read(packet, ref arg.BuildingName_Index);
        ReaL.Protocol.Read(packet, ref arg.BuildingDescriptioin_Index);
        ReaL.Protocol.Read(packet, ref arg.BuildingDescription03_Index);
        ReaL.Protocol.Read(packet, ref arg.BuildingDescription02_Index);
        ReaL.Protocol.Read(packet, ref arg.UnLockIndex);
      }
      /// <summary>
      /// Registered under "WD_Building" with id 1, next to BuildingBase's id 0.
      /// </summary>
      public class Factory : ReaL.ProtocolFactory
      {
        public static Factory selfInstance = null;
        /// <summary>
        /// Returns early after the first successful registration.
        /// </summary>
        public static void Init()
        {
          if (selfInstance != null)
            return;

          selfInstance = (Factory)(ReaL.ProtocolBroker.registProtocolFactory("WD_Building", 1, new Factory()));
        }
        /// <summary>
        /// Null until Init has run.
        /// </summary>
        public static Factory Instance()
        {
          return selfInstance;
        }
        public override string repository_id()
        {
          return "TBL.WD_Building.BuildingInfo";
        }
        public override ReaL.Protocol Create()
        {
          return new Values();
        }
      }
    }
    /// <summary>
    /// Static row storage: list in sheet order for WriteFile, map for lookup by BuildingIndex.
    /// </summary>
    public static List<Values> list = new List<Values>();
    public static Dictionary<int, Values> map = new Dictionary<int, Values>();
    /// <summary>
    /// A repeated key overwrites the map entry but adds a second list entry. ExcelLoad's check
    /// prevents that during loading.
    /// </summary>
    public static void Add(Values item)
    {
      list.Add( item );
      map[item.BuildingIndex] = item;
    }
    #region Factory Method
    /// <summary>
    /// Same parse loop as BuildingBase.ExcelLoad, but on the "BuildingInfo" sheet with every cell
    /// converted by Convert.ToInt32.
    /// </summary>
    public static void ExcelLoad(string path, string language, string languageType)
    {
      int		r = 0;
      int		c = 0;
      ExcelImporter impoter = new ExcelImporter();
      try
      {
        impoter.Open(path);
        string[,] sheet = impoter.GetSheet("BuildingInfo", language);
        // Reloading replaces list's contents instead of appending.
        list.Clear();
        
        // Starts at the fifth sheet row, and error messages report r+1.
        for(r = 4; r < sheet.GetLength( 0 ); ++r)
        {
          Values item = new Values();
          // "EOF" in any letter case, or an empty key cell, ends parsing.
          if (sheet[r, 0].ToUpper() == "EOF" || sheet[r, 0].Length == 0 )
            break;

          // Key cells beginning with '#' mark rows to skip.
          if( sheet[r, 0][0] == (int)('#') )
            continue;
          
          // Column 1 is skipped here as well. Fields come from column 0 and columns 2–23. A
          // non-integer cell such as "1.5" throws and is wrapped below.
          item.BuildingIndex = System.Convert.ToInt32(sheet[r, 0]); ++c;
          item.BaseBuilding_Index = System.Convert.ToInt32(sheet[r, 2]); ++c;
          item.PrevBuilding_Index = System.Convert.ToInt32(sheet[r, 3]); ++c;
          item.NextBuilding_Index = System.Convert.ToInt32(sheet[r, 4]); ++c;
          item.BuildingLevel = System.Convert.ToInt32(sheet[r, 5]); ++c;
          item.ProduceGold = System.Convert.ToInt32(sheet[r, 6]); ++c;
          item.BuildingDestroyGold = System.Convert.ToInt32(sheet[r, 7]); ++c;
          item.BuildingDestroyManaStone = System.Convert.ToInt32(sheet[r, 8]); ++c;
          item.CompleteSec = System.Convert.ToInt32(sheet[r, 9]); ++c;
          item.CompleteExp = System.Convert.ToInt32(sheet[r, 10]); ++c;
          item.Elimination_Gold = System.Convert.ToInt32(sheet[r, 11]); ++c;
          item.Elimination_ManaStone = System.Convert.ToInt32(sheet[r, 12]); ++c;
          item.EliminationSec = System.Convert.ToInt32(sheet[r, 13]); ++c;
          item.RegenSec = System.Convert.ToInt32(sheet[r, 14]); ++c;
          item.Return_Gold = System.Convert.ToInt32(sheet[r, 15]); ++c;
          item.Return_ManaStone = System.Convert.ToInt32(sheet[r, 16]); ++c;
          item.Return_Cash = System.Convert.ToInt32(sheet[r, 17]); ++c;
          item.Return_Soul = System.Convert.ToInt32(sheet[r, 18]); ++c;
          item.BuildingName_Index = System.Convert.ToInt32(sheet[r, 19]); ++c;
          item.BuildingDescriptioin_Index = System.Convert.ToInt32(sheet[r, 20]); ++c;
          item.BuildingDescription03_Index = System.Convert.ToInt32(sheet[r, 21]); ++c;
          item.BuildingDescription02_Index = System.Convert.ToInt32(sheet[r, 22]); ++c;
          item.UnLockIndex = System.Convert.ToInt32(sheet[r, 23]); ++c;

          // Linear check against already loaded rows. The exception is caught and rewrapped with
          // the row number.
          foreach (var it in list)
          {
            if (it.BuildingIndex == item.BuildingIndex)
              throw new System.Exception("BuildingInfo.BuildingIndex:" + it.BuildingIndex + ") Duplicated!!");
          }
          Add (item);
        }
      }
      catch(System.Exception __unknown)
      {
        // Builds the column letter as Convert.ToChar(c+65) from the running conversion count, and
        // appends the inner exception text.
        throw new System.Exception(" convert failure : excel(WD_Building).sheet(BuildingInfo) row:"+(r+1)+" col:"+System.Convert.ToChar(c+65)+"\n"+__unknown.ToString() );
      }
      impoter.Dispose();
    }
    public static void ReadString(Dictionary<string, string> map)
    {
    }
    #endregion
    /// <summary>
    /// Serializes list in order, one packet record per row, onto the stream.
    /// </summary>
    public static void WriteFile(Stream stream)
    {
      ReaL.Packet packet = new ReaL.Packet();
      foreach (var it in list)
      {
        // Resets the shared packet before each row is written.
        packet.clear();
        it.WritePacket(packet);
        // The packet is flagged valid first, and then exactly getPacketSize bytes of its buffer
        // are written.
        packet.setValidPacket(true);
        stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
      }
    }
  }
  #endregion
}
