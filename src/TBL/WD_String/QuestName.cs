/*
 * Reads quest name text in one language from the QuestName worksheet into the static list and map,
 * and writes the records to a stream as packets. ExcelLoad processes rows in sheet order and sends
 * each record to Add, which appends it to list and stores it in map under QuestNameIndex.
 * WriteFile serializes list in that order. Values is the record type and is serialized through its
 * Protocol base. The nested Factory registers with ProtocolBroker, and factoryObject returns null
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
public class QuestName
{
  public QuestName() {}
  public static List<QuestName.Values> list = new List<QuestName.Values>();
  /// <summary>
  /// Keyed by QuestNameIndex. Duplicates are rejected by ExcelLoad before Add could overwrite one.
  /// </summary>
  public static Dictionary<int, QuestName.Values> map = new Dictionary<int, QuestName.Values>(); 

  public static void Add(QuestName.Values item)
  {
    list.Add(item);
    map[item.QuestNameIndex] = item;
  }
  public static void ExcelLoad(string path, string language, string languageType)
  {
    int iRow =  0;
    int iColumn =  0;
    ExcelImporter importer = new ExcelImporter();

    try{
      importer.Open(path);

      string[,] sheet	= importer.GetSheet("QuestName", language);
      list.Clear();

      // Reading starts at zero-based row 4, the fifth sheet row.
      for(iRow = 4; iRow < sheet.GetLength(0); ++iRow)
      {
        QuestName.Values record = new QuestName.Values();

        // An EOF cell in any case, or an empty first cell, ends the load. Later rows are skipped.
        if ( "EOF" == sheet[iRow,0].ToUpper() || 0 == sheet[iRow,0].Length )
        {
          break;
        }
        
        // Index cells beginning with '#' cause the row to be skipped.
        if ( '#' == sheet[iRow,0][0] )
        {
          continue;
        }
        // Throws for a non-numeric index, and the catch reports the row.
        record.QuestNameIndex = Convert.ToInt32((string)sheet[iRow,0]);
        ++iColumn;
        // KOR takes column 2, ENG 3, THA 4, PER 5, ARB 6. Any other languageType leaves Message
        // empty.
        if(languageType=="KOR")
        {
          record.Message = Convert.ToString((string)sheet[iRow,2]);
          ++iColumn;
        }
        else if(languageType=="ENG")
        {
          record.Message = Convert.ToString((string)sheet[iRow,3]);
          ++iColumn;
        }
        else if(languageType=="THA")
        {
          record.Message = Convert.ToString((string)sheet[iRow,4]);
          ++iColumn;
        }
        else if(languageType=="PER")
        {
          record.Message = Convert.ToString((string)sheet[iRow,5]);
          ++iColumn;
        }
        else if(languageType=="ARB")
        {
          record.Message = Convert.ToString((string)sheet[iRow,6]);
          ++iColumn;
        }

        // Linear check over earlier records. A repeated QuestNameIndex stops the load with an
        // exception.
        foreach(QuestName.Values d in list)
        {
          if(d.QuestNameIndex == record.QuestNameIndex)
          {
            throw new System.Exception("QuestName.QuestNameIndex:" + d.QuestNameIndex.ToString() + ") Duplicated!!");
          }
        }

        Add(record);
      }
    }
    catch(System.Exception e)
    {
      // Reports the one-based row iRow + 1 and the column letter iColumn + 65. For example, iRow 6
      // with iColumn 1 gives row:7 col:B.
      throw(new System.Exception(" convert failure : excel(WD_String).sheet(QuestName) row:" + (iRow+1).ToString() + " col:" + Convert.ToChar(iColumn + 65) + "\n" + e.ToString()));
    }
    importer.Dispose();
  }



  public static void ReadString(Dictionary<string, string> map)
  {
  }

public static void WriteFile(Stream stream)
{
  // One Packet is cleared and refilled for each record.
  Packet packet = new Packet();
  foreach(QuestName.Values d in list)
  {
    packet.clear();
    d.WritePacket(packet);
    packet.setValidPacket(true);
    // Each record's bytes, offset 0 to packet size, go out in list order.
    stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
  }
}

[System.Serializable]
public class Values : Protocol
{
  public Values() {}
  public int QuestNameIndex;
  public string Message = string.Empty;
  public override Protocol     Create( ) { return new Values();}
  public override System.String repository_id( ) { return "TBL.WD_String.QuestName";}
  public override void         Init()                  { Init(this);                }
  public static  void         Init(Values self)
  {
  self.QuestNameIndex = 0;
  self.Message = string.Empty;
  }
  public override ProtocolFactory factoryObject() { return Factory.Instance();  }

  public void CopyFrom(Values arg)
  {
    // Copies the reference to the immutable Message string.
    QuestNameIndex = arg.QuestNameIndex;
    Message = arg.Message;
  }

  public bool Compare(Values arg)
  {
    bool bResult = true;
    // &= evaluates both comparisons, so the result is true only when index and Message match by
    // value.
    bResult &= QuestNameIndex == arg.QuestNameIndex;
    bResult &= Message == arg.Message;
    return bResult;
  }

override public void WritePacket(Packet packet)
{
  // The Protocol base part is written before the fields, which follow Read's order.
  Write(packet,  (Protocol) this);
  Write(packet, this);
}
override public void ReadPacket (Packet packet)
{
  QuestName.Values data = this;
  Read(packet, ref data);
}

public static void Write(Packet packet, Values arg)
{
  Write(packet,  arg.QuestNameIndex);
  Write(packet, arg.Message);
}

/// <summary>
/// Must read in Write's order: index, then Message.
/// </summary>
public static void Read(Packet packet, ref Values arg)
{
  Read(packet, ref arg.QuestNameIndex);
  Read(packet, ref arg.Message);
}
public class Factory : ProtocolFactory
{
  /// <summary>
  /// Stays null until Init registers the factory.
  /// </summary>
  public static  Factory                selfInstance = null;
  public static  void                   Init()
  {
    // Only the first call registers.
    if (selfInstance != null) return;

    // Registers in WD_String with number 13. The other tables shown use different numbers.
    selfInstance = (Factory)ProtocolBroker.registProtocolFactory("WD_String", 13, new Factory());
  }
  public static  Factory                Instance()
  {
    return selfInstance;
  }
  public override string                repository_id() { return "TBL.WD_String.QuestName";}
  public override Protocol              Create() { return new Values();}
}
}
}
}
}
