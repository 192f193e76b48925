/*
 * Loads one language's text column from the EnvObjName worksheet into the static list and map, and
 * writes the loaded records to a stream as packets. ExcelLoad reads rows in sheet order and passes
 * each record to Add, which appends it to list and indexes it in map. WriteFile then serializes
 * list in that same order. Values is the record type and is serialized through its Protocol base.
 * Its nested Factory registers with ProtocolBroker, and factoryObject returns null until
 * Factory.Init has run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ReaL;

namespace TBL
{
namespace WD_String
{
public class EnvObjName
{
  public EnvObjName() {}
  public static List<EnvObjName.Values> list = new List<EnvObjName.Values>();
  /// <summary>
  /// Keyed by the record's index. Add overwrites a repeated key, but ExcelLoad rejects repeats
  /// before they reach Add.
  /// </summary>
  public static Dictionary<int, EnvObjName.Values> map = new Dictionary<int, EnvObjName.Values>(); 

  public static void Add(EnvObjName.Values item)
  {
    list.Add(item);
    map[item.NPCNameIndex] = item;
  }
  public static void ExcelLoad(string path, string language, string languageType)
  {
    int iRow =  0;
    int iColumn =  0;
    ExcelImporter importer = new ExcelImporter();

    try{
      importer.Open(path);

      string[,] sheet	= importer.GetSheet("EnvObjName", language);
      list.Clear();

      // Data starts at zero-based row 4, the fifth sheet row. The rows above it are never read.
      for(iRow = 4; iRow < sheet.GetLength(0); ++iRow)
      {
        EnvObjName.Values record = new EnvObjName.Values();

        // The load ends at a first cell of EOF in any letter case, or at an empty first cell.
        // Later rows are ignored.
        if ( "EOF" == sheet[iRow,0].ToUpper() || 0 == sheet[iRow,0].Length )
        {
          break;
        }
        
        // Rows whose index cell starts with '#' are skipped.
        if ( '#' == sheet[iRow,0][0] )
        {
          continue;
        }
        // A non-numeric index makes Convert.ToInt32 throw, and the catch below reports that row.
        record.NPCNameIndex = Convert.ToInt32((string)sheet[iRow,0]);
        ++iColumn;
        // languageType picks one text column: KOR uses column 2, ENG 3, THA 4, PER 5 and ARB 6.
        // Any other value leaves the text empty.
        if(languageType=="KOR")
        {
          record.EnvObjName = Convert.ToString((string)sheet[iRow,2]);
          ++iColumn;
        }
        else if(languageType=="ENG")
        {
          record.EnvObjName = Convert.ToString((string)sheet[iRow,3]);
          ++iColumn;
        }
        else if(languageType=="THA")
        {
          record.EnvObjName = Convert.ToString((string)sheet[iRow,4]);
          ++iColumn;
        }
        else if(languageType=="PER")
        {
          record.EnvObjName = Convert.ToString((string)sheet[iRow,5]);
          ++iColumn;
        }
        else if(languageType=="ARB")
        {
          record.EnvObjName = Convert.ToString((string)sheet[iRow,6]);
          ++iColumn;
        }

        // Linear scan of the records already loaded. A repeated index aborts the whole load
        // instead of replacing the earlier row.
        foreach(EnvObjName.Values d in list)
        {
          if(d.NPCNameIndex == record.NPCNameIndex)
          {
            throw new System.Exception("EnvObjName.NPCNameIndex:" + d.NPCNameIndex.ToString() + ") Duplicated!!");
          }
        }

        Add(record);
      }
    }
    catch(System.Exception e)
    {
      // Wraps any failure with a one-based row number and a column letter from iColumn + 65. For
      // example, iRow 4 gives row:5 and iColumn 0 gives col:A.
      throw(new System.Exception(" convert failure : excel(WD_String).sheet(EnvObjName) row:" + (iRow+1).ToString() + " col:" + Convert.ToChar(iColumn + 65) + "\n" + e.ToString()));
    }
    importer.Dispose();
  }



  public static void ReadString(Dictionary<string, string> map)
  {
  }

public static void WriteFile(Stream stream)
{
  // One Packet is reused, and clear empties it before each record so every write holds exactly one
  // record.
  Packet packet = new Packet();
  foreach(EnvObjName.Values d in list)
  {
    packet.clear();
    d.WritePacket(packet);
    packet.setValidPacket(true);
    // Records are written back to back in list order.
    stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
  }
}

[System.Serializable]
public class Values : Protocol
{
  public Values() {}
  public int NPCNameIndex;
  public string EnvObjName = string.Empty;
  public override Protocol     Create( ) { return new Values();}
  public override System.String repository_id( ) { return "TBL.WD_String.EnvObjName";}
  public override void         Init()                  { Init(this);                }
  public static  void         Init(Values self)
  {
  self.NPCNameIndex = 0;
  self.EnvObjName = string.Empty;
  }
  public override ProtocolFactory factoryObject() { return Factory.Instance();  }

  public void CopyFrom(Values arg)
  {
    // Copies the string reference. Strings are immutable, so neither copy can change the other's
    // text.
    NPCNameIndex = arg.NPCNameIndex;
    EnvObjName = arg.EnvObjName;
  }

  public bool Compare(Values arg)
  {
    bool bResult = true;
    // &= evaluates both comparisons. The result is true only when index and text both match, and
    // the strings are compared by value.
    bResult &= NPCNameIndex == arg.NPCNameIndex;
    bResult &= EnvObjName == arg.EnvObjName;
    return bResult;
  }

override public void WritePacket(Packet packet)
{
  // The Protocol base part is written first, then the fields in the order Read expects.
  Write(packet,  (Protocol) this);
  Write(packet, this);
}
override public void ReadPacket (Packet packet)
{
  EnvObjName.Values data = this;
  Read(packet, ref data);
}

public static void Write(Packet packet, Values arg)
{
  Write(packet,  arg.NPCNameIndex);
  Write(packet, arg.EnvObjName);
}

/// <summary>
/// Fields must be read in the order Write puts them: index, then text.
/// </summary>
public static void Read(Packet packet, ref Values arg)
{
  Read(packet, ref arg.NPCNameIndex);
  Read(packet, ref arg.EnvObjName);
}
public class Factory : ProtocolFactory
{
  /// <summary>
  /// Stays null until Init runs, so factoryObject returns null before then.
  /// </summary>
  public static  Factory                selfInstance = null;
  public static  void                   Init()
  {
    // Repeated calls keep the first registration.
    if (selfInstance != null) return;

    // Registers under WD_String with number 10. The other tables here pass different numbers.
    selfInstance = (Factory)ProtocolBroker.registProtocolFactory("WD_String", 10, new Factory());
  }
  public static  Factory                Instance()
  {
    return selfInstance;
  }
  public override string                repository_id() { return "TBL.WD_String.EnvObjName";}
  public override Protocol              Create() { return new Values();}
}
}
}
}
}
