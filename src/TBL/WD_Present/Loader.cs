using System;
using System.IO;
using System.Collections.Generic;
using ReaL;

namespace TBL {
namespace WD_Present {
  /// <summary>
  /// Loads the WD_Present binary table into Present.list and Present.map, and builds it from the
  /// "Present" sheet.
  /// </summary>
  public class Loader : ILoader {
    private static Dictionary<string, int> enumMap;

    public Loader() {
    }

    /**
      * Init each table
      */
    public void Init() {
      // Registers the factory and clears Present.list and Present.map, so ReadStream starts
      // from an empty table.
      Present.Values.Factory.Init();
      Present.list.Clear();
      Present.map.Clear();
    }

    /**
      * Read data from excel
      *
      * @param path excel file path
      * @param language data language(If Test~Then Test)
      */
    public void ExcelLoad(string path, string language) {
      // Takes no languageType argument, unlike the other loaders.
      Present.ExcelLoad(path, language);
    }

    /**
      * Read data from text stream
      *
      * @param stream text data stream
      */
    public void ReadString(Stream stream) {
      // key=value lines. The value keeps any later '=' characters, and "\n" escapes become
      // newlines.
      StreamReader sr = new StreamReader(stream);

      Dictionary<string, string> map = new Dictionary<string, string>();
      string buffer = string.Empty;
      while ((buffer = sr.ReadLine()) != null) {
        string[] strTemp = buffer.Split(new char[] {'='});
        if (strTemp.Length >= 2 && !map.ContainsKey(strTemp[0])) {
          map[strTemp[0].ToLower()] = buffer.Substring(buffer.IndexOf('=') + 1).Replace("\\n", "\n");
        }
      }
      // Present.ReadString is empty, so this data is discarded.
      Present.ReadString(map);
    }

    /// <summary>
    /// Copies the temp file only when fileName is missing or differs byte for byte, so unchanged
    /// output does not touch the target.
    /// </summary>
    public void CheckReplaceFile(string tempFileName, string fileName) {

      if (File.Exists(fileName)) {
        bool bEqual = true;
        BinaryReader br = new BinaryReader(File.OpenRead(fileName));
        BinaryReader tr = new BinaryReader(File.OpenRead(tempFileName));

        // Different lengths mean a change, so the byte loop is skipped.
        if (br.BaseStream.Length != tr.BaseStream.Length) {
          bEqual = false;
        }

        while (bEqual && (br.BaseStream.Length > br.BaseStream.Position)) {
          if (br.ReadByte() != tr.ReadByte()) {
            bEqual = false;
            break;
          }
        }

        // Closed before the copy so that fileName can be overwritten.
        br.BaseStream.Close();
        tr.BaseStream.Close();

        if (!bEqual) {
          File.Copy(tempFileName, fileName, true);
        }
      }
      else {
        File.Copy(tempFileName, fileName, true);
      }
    }

    /**
      * Write data to binary file(.bytes)
      *
      * @param path data path
      */
    public void WriteFile(string path) {
      String tempFile = Path.GetTempFileName();
      FileStream stream = new FileStream(tempFile, FileMode.Create);
      Present.WriteFile(stream);
      stream.Close();

      // Output goes to path/WD_Present.bytes, whether or not path ends in a separator.
      CheckReplaceFile(tempFile, Path.GetDirectoryName(path + "/") + "/" + GetFileName() + ".bytes");
    }

    public string GetFileName() {
      return "WD_Present";
    }

    /**
      * Read data from .bytes
      * <p>
      * Create each protocol after read binary data
      *
      * @param stream Data stream
      */
    public void ReadStream(Stream stream) {
      Init();

      byte[] packetTemp = new byte[1024];
      Packet packet = new Packet();
      PacketBuffer pb = new PacketBuffer();
      pb.Init();

      int size = 1;
      while (size > 0) {
        try {
          // A zero-byte read signals end of stream and ends the loop.
          size = stream.Read(packetTemp, 0, packetTemp.GetLength(0));
          pb.addBuffer(packetTemp, size);

          // A chunk may carry several packets or a fragment. Leftovers stay in pb.
          while (pb.readPacket(ref packet)) {
            Protocol protocol = ProtocolBroker.createProtocol(packet);
            // Stops on data with no registered factory, and resumes after the next chunk.
            if (protocol == null) {
              break;
            }
            switch (protocol.repository_id()) {
              case "TBL.WD_Present.Present":
                Present.Add((Present.Values)protocol);
                break;
                    }
          }
        }
        catch (Exception e) {
          Console.WriteLine(e.ToString());
          throw e;
        }
      }

      stream.Close();
    }
  }
}
}
