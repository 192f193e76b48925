/*
 * Reads NPC names in one language from the NPCName worksheet into the static list and map, and
 * writes them to a stream as packets. ExcelLoad adds rows in sheet order through Add, which keeps
 * list and map in step. WriteFile later serializes list in that order, one packet per record.
 * Values is the record type and is serialized through its Protocol base. The nested Factory
 * registers with ProtocolBroker, and factoryObject yields null until Factory.Init is called.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ReaL;

namespace TBL
{
namespace WD_String
{
public class NPCName
{
  public NPCName() {}
  public static List<NPCName.Values> list = new List<NPCName.Values>();
  /// <summary>
  /// Keyed by NPCNameIndex. ExcelLoad throws on duplicates, so Add does not overwrite an entry
  /// during a load.
  /// </summary>
  public static Dictionary<int, NPCName.Values> map = new Dictionary<int, NPCName.Values>(); 

  public static void Add(NPCName.Values item)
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

      string[,] sheet	= importer.GetSheet("NPCName", language);
      list.Clear();

      // Data begins at zero-based row 4, the fifth sheet row.
      for(iRow = 4; iRow < sheet.GetLength(0); ++iRow)
      {
        NPCName.Values record = new NPCName.Values();

        // EOF in any case, or an empty index cell, ends reading.
        if ( "EOF" == sheet[iRow,0].ToUpper() || 0 == sheet[iRow,0].Length )
        {
          break;
        }
        
        // A '#' prefix on the index cell skips that row.
        if ( '#' == sheet[iRow,0][0] )
        {
          continue;
        }
        // Throws for non-numeric text, and the catch reports the row.
        record.NPCNameIndex = Convert.ToInt32((string)sheet[iRow,0]);
        ++iColumn;
        // The language picks the column: KOR 2, ENG 3, THA 4, PER 5, ARB 6. Otherwise Name stays
        // empty.
        if(languageType=="KOR")
        {
          record.Name = Convert.ToString((string)sheet[iRow,2]);
          ++iColumn;
        }
        else if(languageType=="ENG")
        {
          record.Name = Convert.ToString((string)sheet[iRow,3]);
          ++iColumn;
        }
        else if(languageType=="THA")
        {
          record.Name = Convert.ToString((string)sheet[iRow,4]);
          ++iColumn;
        }
        else if(languageType=="PER")
        {
          record.Name = Convert.ToString((string)sheet[iRow,5]);
          ++iColumn;
        }
        else if(languageType=="ARB")
        {
          record.Name = Convert.ToString((string)sheet[iRow,6]);
          ++iColumn;
        }

        // Every earlier record is checked, so a repeated NPCNameIndex aborts the load.
        foreach(NPCName.Values d in list)
        {
          if(d.NPCNameIndex == record.NPCNameIndex)
          {
            throw new System.Exception("NPCName.NPCNameIndex:" + d.NPCNameIndex.ToString() + ") Duplicated!!");
          }
        }

        Add(record);
      }
    }
    catch(System.Exception e)
    {
      // Adds a one-based row and a column letter computed as iColumn + 65. For example, iRow 4
      // with iColumn 0 reports row:5 col:A.
      throw(new System.Exception(" convert failure : excel(WD_String).sheet(NPCName) row:" + (iRow+1).ToString() + " col:" + Convert.ToChar(iColumn + 65) + "\n" + e.ToString()));
    }
    importer.Dispose();
  }



  public static void ReadString(Dictionary<string, string> map)
  {
  }

public static void WriteFile(Stream stream)
{
  // One reusable Packet. clear ensures each write holds only the current record.
  Packet packet = new Packet();
  foreach(NPCName.Values d in list)
  {
    packet.clear();
    d.WritePacket(packet);
    packet.setValidPacket(true);
    // Bytes from offset 0 to the packet size, written in list order.
    stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
  }
}

[System.Serializable]
public class Values : Protocol
{
  public Values() {}
  public int NPCNameIndex;
  public string Name = string.Empty;
  public override Protocol     Create( ) { return new Values();}
  public override System.String repository_id( ) { return "TBL.WD_String.NPCName";}
  public override void         Init()                  { Init(this);                }
  public static  void         Init(Values self)
  {
  self.NPCNameIndex = 0;
  self.Name = string.Empty;
  }
  public override ProtocolFactory factoryObject() { return Factory.Instance();  }

  public void CopyFrom(Values arg)
  {
    // Copies the reference to the immutable Name string.
    NPCNameIndex = arg.NPCNameIndex;
    Name = arg.Name;
  }

  public bool Compare(Values arg)
  {
    bool bResult = true;
    // Both comparisons always run. The result is true only when index and Name are equal by value.
    bResult &= NPCNameIndex == arg.NPCNameIndex;
    bResult &= Name == arg.Name;
    return bResult;
  }

override public void WritePacket(Packet packet)
{
  // The Protocol base part precedes the fields, which follow Read's order.
  Write(packet,  (Protocol) this);
  Write(packet, this);
}
override public void ReadPacket (Packet packet)
{
  NPCName.Values data = this;
  Read(packet, ref data);
}

public static void Write(Packet packet, Values arg)
{
  Write(packet,  arg.NPCNameIndex);
  Write(packet, arg.Name);
}

/// <summary>
/// Order must match Write: index, then Name.
/// </summary>
public static void Read(Packet packet, ref Values arg)
{
  Read(packet, ref arg.NPCNameIndex);
  Read(packet, ref arg.Name);
}
public class Factory : ProtocolFactory
{
  /// <summary>
  /// Remains null until Init runs.
  /// </summary>
  public static  Factory                selfInstance = null;
  public static  void                   Init()
  {
    // Only the first call registers.
    if (selfInstance != null) return;

    // Registers in WD_String with number 11. The other tables shown pass different numbers.
    selfInstance = (Factory)ProtocolBroker.registProtocolFactory("WD_String", 11, new Factory());
  }
  public static  Factory                Instance()
  {
    return selfInstance;
  }
  public override string                repository_id() { return "TBL.WD_String.NPCName";}
  public override Protocol              Create() { return new Values();}
}
}
}
}
}
