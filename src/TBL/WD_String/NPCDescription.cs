/*
 * Fills the static list and map with NPC descriptions in one chosen language from the
 * NPCDescription worksheet, and writes them to a stream as packets. ExcelLoad walks the sheet rows
 * in order and hands each record to Add, which stores it in both list and map. WriteFile
 * serializes list in that order. Values is the record type and is serialized through its Protocol
 * base. Its Factory registers with ProtocolBroker, and factoryObject returns null until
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
public class NPCDescription
{
  public NPCDescription() {}
  public static List<NPCDescription.Values> list = new List<NPCDescription.Values>();
  /// <summary>
  /// Indexed by NPCDescriptionIndex. Add would overwrite a repeat, but ExcelLoad rejects duplicates
  /// beforehand.
  /// </summary>
  public static Dictionary<int, NPCDescription.Values> map = new Dictionary<int, NPCDescription.Values>(); 

  public static void Add(NPCDescription.Values item)
  {
    list.Add(item);
    map[item.NPCDescriptionIndex] = item;
  }
  public static void ExcelLoad(string path, string language, string languageType)
  {
    int iRow =  0;
    int iColumn =  0;
    ExcelImporter importer = new ExcelImporter();

    try{
      importer.Open(path);

      string[,] sheet	= importer.GetSheet("NPCDescription", language);
      list.Clear();

      // Zero-based row 4, the fifth row of the sheet, is the first data row.
      for(iRow = 4; iRow < sheet.GetLength(0); ++iRow)
      {
        NPCDescription.Values record = new NPCDescription.Values();

        // EOF in any case, or an empty first cell, ends the loop. Rows after it are not loaded.
        if ( "EOF" == sheet[iRow,0].ToUpper() || 0 == sheet[iRow,0].Length )
        {
          break;
        }
        
        // Rows starting with '#' are skipped.
        if ( '#' == sheet[iRow,0][0] )
        {
          continue;
        }
        // Convert.ToInt32 throws on non-numeric text, and the catch turns that into a row-level
        // error.
        record.NPCDescriptionIndex = Convert.ToInt32((string)sheet[iRow,0]);
        ++iColumn;
        // KOR reads column 2, ENG 3, THA 4, PER 5, ARB 6. Any other languageType leaves
        // Description as an empty string.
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

        // Linear search over loaded records. A repeated index raises an exception and aborts the
        // load.
        foreach(NPCDescription.Values d in list)
        {
          if(d.NPCDescriptionIndex == record.NPCDescriptionIndex)
          {
            throw new System.Exception("NPCDescription.NPCDescriptionIndex:" + d.NPCDescriptionIndex.ToString() + ") Duplicated!!");
          }
        }

        Add(record);
      }
    }
    catch(System.Exception e)
    {
      // Reports a one-based row, iRow + 1, and a column letter from iColumn + 65. For example,
      // iRow 10 gives row:11 and iColumn 2 gives col:C.
      throw(new System.Exception(" convert failure : excel(WD_String).sheet(NPCDescription) row:" + (iRow+1).ToString() + " col:" + Convert.ToChar(iColumn + 65) + "\n" + e.ToString()));
    }
    importer.Dispose();
  }



  public static void ReadString(Dictionary<string, string> map)
  {
  }

public static void WriteFile(Stream stream)
{
  // The same Packet is cleared and refilled for each record.
  Packet packet = new Packet();
  foreach(NPCDescription.Values d in list)
  {
    packet.clear();
    d.WritePacket(packet);
    packet.setValidPacket(true);
    // Records reach the stream consecutively, in the order they sit in list.
    stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
  }
}

[System.Serializable]
public class Values : Protocol
{
  public Values() {}
  public int NPCDescriptionIndex;
  public string Description = string.Empty;
  public override Protocol     Create( ) { return new Values();}
  public override System.String repository_id( ) { return "TBL.WD_String.NPCDescription";}
  public override void         Init()                  { Init(this);                }
  public static  void         Init(Values self)
  {
  self.NPCDescriptionIndex = 0;
  self.Description = string.Empty;
  }
  public override ProtocolFactory factoryObject() { return Factory.Instance();  }

  public void CopyFrom(Values arg)
  {
    // The string reference is copied. Being immutable, the text cannot be changed through either
    // object.
    NPCDescriptionIndex = arg.NPCDescriptionIndex;
    Description = arg.Description;
  }

  public bool Compare(Values arg)
  {
    bool bResult = true;
    // &= evaluates both checks. It is true only if index and Description match, with Description
    // compared by string value.
    bResult &= NPCDescriptionIndex == arg.NPCDescriptionIndex;
    bResult &= Description == arg.Description;
    return bResult;
  }

override public void WritePacket(Packet packet)
{
  // Protocol base data is written first, then the fields in the order Read expects.
  Write(packet,  (Protocol) this);
  Write(packet, this);
}
override public void ReadPacket (Packet packet)
{
  NPCDescription.Values data = this;
  Read(packet, ref data);
}

public static void Write(Packet packet, Values arg)
{
  Write(packet,  arg.NPCDescriptionIndex);
  Write(packet, arg.Description);
}

/// <summary>
/// Must mirror Write: index first, then Description.
/// </summary>
public static void Read(Packet packet, ref Values arg)
{
  Read(packet, ref arg.NPCDescriptionIndex);
  Read(packet, ref arg.Description);
}
public class Factory : ProtocolFactory
{
  /// <summary>
  /// null before Init, which makes factoryObject return null.
  /// </summary>
  public static  Factory                selfInstance = null;
  public static  void                   Init()
  {
    // Only the first call registers.
    if (selfInstance != null) return;

    // Registers in WD_String with number 12. Sibling tables here use other numbers.
    selfInstance = (Factory)ProtocolBroker.registProtocolFactory("WD_String", 12, new Factory());
  }
  public static  Factory                Instance()
  {
    return selfInstance;
  }
  public override string                repository_id() { return "TBL.WD_String.NPCDescription";}
  public override Protocol              Create() { return new Values();}
}
}
}
}
}
