/*
 * Loads quest descriptions in one language from the QuestDescription worksheet into the static
 * list and map, and writes them to a stream as packets. ExcelLoad turns each data row into a
 * Values record and passes it to Add, which appends to list and indexes by QuestDescriptionIndex
 * in map. WriteFile serializes list in sheet order. Values carries a Protocol base that is written
 * ahead of its fields. Its Factory registers with ProtocolBroker, and factoryObject returns null
 * until Factory.Init has run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ReaL;

namespace TBL
{
namespace WD_String
{
public class QuestDescription
{
  public QuestDescription() {}
  public static List<QuestDescription.Values> list = new List<QuestDescription.Values>();
  /// <summary>
  /// Indexed by QuestDescriptionIndex. Add replaces a repeated key, though ExcelLoad throws on
  /// duplicates first.
  /// </summary>
  public static Dictionary<int, QuestDescription.Values> map = new Dictionary<int, QuestDescription.Values>(); 

  public static void Add(QuestDescription.Values item)
  {
    list.Add(item);
    map[item.QuestDescriptionIndex] = item;
  }
  public static void ExcelLoad(string path, string language, string languageType)
  {
    int iRow =  0;
    int iColumn =  0;
    ExcelImporter importer = new ExcelImporter();

    try{
      importer.Open(path);

      string[,] sheet	= importer.GetSheet("QuestDescription", language);
      list.Clear();

      // The first data row is zero-based row 4, the fifth row of the sheet. Earlier rows are
      // ignored.
      for(iRow = 4; iRow < sheet.GetLength(0); ++iRow)
      {
        QuestDescription.Values record = new QuestDescription.Values();

        // Stops at an EOF cell, matched case-insensitively through ToUpper, or at an empty first
        // cell. Rows below are not loaded.
        if ( "EOF" == sheet[iRow,0].ToUpper() || 0 == sheet[iRow,0].Length )
        {
          break;
        }
        
        // Rows marked with a leading '#' are skipped.
        if ( '#' == sheet[iRow,0][0] )
        {
          continue;
        }
        // A non-numeric index throws, and the catch attaches this row's number.
        record.QuestDescriptionIndex = Convert.ToInt32((string)sheet[iRow,0]);
        ++iColumn;
        // Column per language: KOR 2, ENG 3, THA 4, PER 5, ARB 6. An unrecognized languageType
        // keeps Description empty.
        if(languageType=="KOR")
        {
          record.Description = Convert.ToString((string)sheet[iRow,2]);
          ++iColumn;
        }
        else if(languageType=="ENG")
        {
          record.Description = Convert.ToString((string)sheet[iRow,3]);
          ++iColumn;
        }
        else if(languageType=="THA")
        {
          record.Description = Convert.ToString((string)sheet[iRow,4]);
          ++iColumn;
        }
        else if(languageType=="PER")
        {
          record.Description = Convert.ToString((string)sheet[iRow,5]);
          ++iColumn;
        }
        else if(languageType=="ARB")
        {
          record.Description = Convert.ToString((string)sheet[iRow,6]);
          ++iColumn;
        }

        // Compares against every record already added. A duplicate index fails the whole load
        // instead of replacing the earlier one.
        foreach(QuestDescription.Values d in list)
        {
          if(d.QuestDescriptionIndex == record.QuestDescriptionIndex)
          {
            throw new System.Exception("QuestDescription.QuestDescriptionIndex:" + d.QuestDescriptionIndex.ToString() + ") Duplicated!!");
          }
        }

        Add(record);
      }
    }
    catch(System.Exception e)
    {
      // Wraps the error with row iRow + 1 and a column letter from iColumn + 65. For example, iRow
      // 5 shows row:6 and iColumn 0 shows col:A.
      throw(new System.Exception(" convert failure : excel(WD_String).sheet(QuestDescription) row:" + (iRow+1).ToString() + " col:" + Convert.ToChar(iColumn + 65) + "\n" + e.ToString()));
    }
    importer.Dispose();
  }



  public static void ReadString(Dictionary<string, string> map)
  {
  }

public static void WriteFile(Stream stream)
{
  // A single Packet is reused. clear resets it so every write carries one record.
  Packet packet = new Packet();
  foreach(QuestDescription.Values d in list)
  {
    packet.clear();
    d.WritePacket(packet);
    packet.setValidPacket(true);
    // Writes the bytes from offset 0 to the packet size, preserving list order.
    stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
  }
}

[System.Serializable]
public class Values : Protocol
{
  public Values() {}
  public int QuestDescriptionIndex;
  public string Description = string.Empty;
  public override Protocol     Create( ) { return new Values();}
  public override System.String repository_id( ) { return "TBL.WD_String.QuestDescription";}
  public override void         Init()                  { Init(this);                }
  public static  void         Init(Values self)
  {
  self.QuestDescriptionIndex = 0;
  self.Description = string.Empty;
  }
  public override ProtocolFactory factoryObject() { return Factory.Instance();  }

  public void CopyFrom(Values arg)
  {
    // The reference to the immutable Description string is shared.
    QuestDescriptionIndex = arg.QuestDescriptionIndex;
    Description = arg.Description;
  }

  public bool Compare(Values arg)
  {
    bool bResult = true;
    // Both checks run because &= does not short-circuit. Description equality compares string
    // values.
    bResult &= QuestDescriptionIndex == arg.QuestDescriptionIndex;
    bResult &= Description == arg.Description;
    return bResult;
  }

override public void WritePacket(Packet packet)
{
  // Protocol base data is written first, then the fields in the order Read uses.
  Write(packet,  (Protocol) this);
  Write(packet, this);
}
override public void ReadPacket (Packet packet)
{
  QuestDescription.Values data = this;
  Read(packet, ref data);
}

public static void Write(Packet packet, Values arg)
{
  Write(packet,  arg.QuestDescriptionIndex);
  Write(packet, arg.Description);
}

/// <summary>
/// Reads in the same order Write emits: index, then Description.
/// </summary>
public static void Read(Packet packet, ref Values arg)
{
  Read(packet, ref arg.QuestDescriptionIndex);
  Read(packet, ref arg.Description);
}
public class Factory : ProtocolFactory
{
  /// <summary>
  /// Null until Init, so factoryObject returns null before registration.
  /// </summary>
  public static  Factory                selfInstance = null;
  public static  void                   Init()
  {
    // Repeat calls keep the first registration.
    if (selfInstance != null) return;

    // Registers in WD_String with number 14. Sibling tables here use different numbers.
    selfInstance = (Factory)ProtocolBroker.registProtocolFactory("WD_String", 14, new Factory());
  }
  public static  Factory                Instance()
  {
    return selfInstance;
  }
  public override string                repository_id() { return "TBL.WD_String.QuestDescription";}
  public override Protocol              Create() { return new Values();}
}
}
}
}
}
