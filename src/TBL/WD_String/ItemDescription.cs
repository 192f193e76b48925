/*
 * Reads the localized description column of the ItemDescription worksheet into the static list and
 * map, and writes the loaded records out as packets. ExcelLoad fills list in sheet order through
 * Add, which also indexes each record in map by ItemDescriptionIndex. WriteFile then serializes
 * list in that order, one packet per record. Values is the record type and writes its Protocol
 * base before its own fields. The nested Factory registers a creator of Values with
 * ProtocolBroker, and factoryObject stays null until Factory.Init is called.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ReaL;

namespace TBL
{
namespace WD_String
{
public class ItemDescription
{
  public ItemDescription() {}
  public static List<ItemDescription.Values> list = new List<ItemDescription.Values>();
  /// <summary>
  /// Keyed by ItemDescriptionIndex. Add replaces an existing key, but ExcelLoad throws on repeats
  /// first.
  /// </summary>
  public static Dictionary<int, ItemDescription.Values> map = new Dictionary<int, ItemDescription.Values>(); 

  public static void Add(ItemDescription.Values item)
  {
    list.Add(item);
    map[item.ItemDescriptionIndex] = item;
  }
  public static void ExcelLoad(string path, string language, string languageType)
  {
    int iRow =  0;
    int iColumn =  0;
    ExcelImporter importer = new ExcelImporter();

    try{
      importer.Open(path);

      string[,] sheet	= importer.GetSheet("ItemDescription", language);
      list.Clear();

      // Rows before zero-based index 4 (the fifth sheet row) are skipped without being read.
      for(iRow = 4; iRow < sheet.GetLength(0); ++iRow)
      {
        ItemDescription.Values record = new ItemDescription.Values();

        // Loading stops at EOF, matched without regard to case, or at an empty first cell.
        // Anything below is not loaded.
        if ( "EOF" == sheet[iRow,0].ToUpper() || 0 == sheet[iRow,0].Length )
        {
          break;
        }
        
        // A leading '#' in the index cell skips the row.
        if ( '#' == sheet[iRow,0][0] )
        {
          continue;
        }
        // Non-numeric text throws here, and the catch reports it with this row.
        record.ItemDescriptionIndex = Convert.ToInt32((string)sheet[iRow,0]);
        ++iColumn;
        // Column by language: KOR 2, ENG 3, THA 4, PER 5, ARB 6. An unknown languageType keeps
        // Description empty.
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

        // Each new index is compared against every earlier record, so a duplicate stops the load
        // rather than overwriting.
        foreach(ItemDescription.Values d in list)
        {
          if(d.ItemDescriptionIndex == record.ItemDescriptionIndex)
          {
            throw new System.Exception("ItemDescription.ItemDescriptionIndex:" + d.ItemDescriptionIndex.ToString() + ") Duplicated!!");
          }
        }

        Add(record);
      }
    }
    catch(System.Exception e)
    {
      // Rethrows with a one-based row and a column letter from iColumn + 65. For example, iRow 7
      // reports row:8 and iColumn 1 reports col:B.
      throw(new System.Exception(" convert failure : excel(WD_String).sheet(ItemDescription) row:" + (iRow+1).ToString() + " col:" + Convert.ToChar(iColumn + 65) + "\n" + e.ToString()));
    }
    importer.Dispose();
  }



  public static void ReadString(Dictionary<string, string> map)
  {
  }

public static void WriteFile(Stream stream)
{
  // A single Packet is reused. clear resets it so each write carries only one record.
  Packet packet = new Packet();
  foreach(ItemDescription.Values d in list)
  {
    packet.clear();
    d.WritePacket(packet);
    packet.setValidPacket(true);
    // Writes the packet's bytes from offset 0 up to its size, in list order.
    stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
  }
}

[System.Serializable]
public class Values : Protocol
{
  public Values() {}
  public int ItemDescriptionIndex;
  public string Description = string.Empty;
  public override Protocol     Create( ) { return new Values();}
  public override System.String repository_id( ) { return "TBL.WD_String.ItemDescription";}
  public override void         Init()                  { Init(this);                }
  public static  void         Init(Values self)
  {
  self.ItemDescriptionIndex = 0;
  self.Description = string.Empty;
  }
  public override ProtocolFactory factoryObject() { return Factory.Instance();  }

  public void CopyFrom(Values arg)
  {
    // Shares the string reference, which is harmless because strings are immutable.
    ItemDescriptionIndex = arg.ItemDescriptionIndex;
    Description = arg.Description;
  }

  public bool Compare(Values arg)
  {
    bool bResult = true;
    // Both fields are always compared, since &= does not short-circuit. Description is compared by
    // string value.
    bResult &= ItemDescriptionIndex == arg.ItemDescriptionIndex;
    bResult &= Description == arg.Description;
    return bResult;
  }

override public void WritePacket(Packet packet)
{
  // Base Protocol data goes first, followed by the fields in Read's order.
  Write(packet,  (Protocol) this);
  Write(packet, this);
}
override public void ReadPacket (Packet packet)
{
  ItemDescription.Values data = this;
  Read(packet, ref data);
}

public static void Write(Packet packet, Values arg)
{
  Write(packet,  arg.ItemDescriptionIndex);
  Write(packet, arg.Description);
}

/// <summary>
/// Fields must be read in the order Write emits them: index, then Description.
/// </summary>
public static void Read(Packet packet, ref Values arg)
{
  Read(packet, ref arg.ItemDescriptionIndex);
  Read(packet, ref arg.Description);
}
public class Factory : ProtocolFactory
{
  /// <summary>
  /// Null until Init registers the factory.
  /// </summary>
  public static  Factory                selfInstance = null;
  public static  void                   Init()
  {
    // Later calls leave the first registration in place.
    if (selfInstance != null) return;

    // Uses group WD_String with number 9. Each table shown here passes a different number.
    selfInstance = (Factory)ProtocolBroker.registProtocolFactory("WD_String", 9, new Factory());
  }
  public static  Factory                Instance()
  {
    return selfInstance;
  }
  public override string                repository_id() { return "TBL.WD_String.ItemDescription";}
  public override Protocol              Create() { return new Values();}
}
}
}
}
}
