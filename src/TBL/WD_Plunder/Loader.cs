/*
 * Runs the WD_Plunder hall table through the loader steps. ExcelLoad forwards to Hall, WriteFile
 * turns Hall.list into WD_Plunder.bytes in the given directory, and ReadStream rebuilds Hall.list
 * and map from such bytes. Because ReadStream starts with Init, every read first empties both
 * containers and makes sure the Hall factory is registered with ProtocolBroker.
 */
using System;
using System.IO;
using System.Collections.Generic;
using ReaL;

namespace TBL {
namespace WD_Plunder {
  public class Loader : ILoader {
    private static Dictionary<string, int> enumMap;

    public Loader() {
    }

    /**
      * Init each table
      */
    public void Init() {
      // Containers are emptied before the factory step, so a reread does not add to earlier
      // records.
      InitContainers();
      Hall.Values.Factory.Init();
    }

    /**
      * Init container
      * <p>
      * container: The structure for protocol object
      */
    public void InitContainers() {
      Hall.list.Clear();
      Hall.map.Clear();
    }

    /**
      * Read data from excel
      *
      * @param path excel file path
      * @param language data language(If Test~Then Test)
      * @param languageType data language type
      */
    public void ExcelLoad(string path, string language, string languageType) {
      Hall.ExcelLoad(path, language, languageType);
    }

    public void ExcelLoad(string path, string language) {
    }

    /**
      * Read data from text stream
      *
      * @param stream text data stream
      */
    public void ReadString(Stream stream) {
      StreamReader sr = new StreamReader(stream);

      Dictionary<string, string> map = new Dictionary<string, string>();
      string buffer = string.Empty;
      // Only lines containing '=' are kept; the key is lowercased, and the value is the text after
      // the first '=', so a line a=b=c maps key a to b=c, with backslash-n pairs turned into
      // newlines.
      while ((buffer = sr.ReadLine()) != null) {
        string[] strTemp = buffer.Split(new char[] {'='});
        if (strTemp.Length >= 2 && !map.ContainsKey(strTemp[0])) {
          map[strTemp[0].ToLower()] = buffer.Substring(buffer.IndexOf('=') + 1).Replace("\\n", "\n");
        }
      }
      Hall.ReadString(map);
    }

    public void CheckReplaceFile(string tempFileName, string fileName) {

      // The target is rewritten only when it is absent or its content differs from the temp file;
      // equal content leaves the existing file as it is.
      if (File.Exists(fileName)) {
        bool bEqual = true;
        BinaryReader br = new BinaryReader(File.OpenRead(fileName));
        BinaryReader tr = new BinaryReader(File.OpenRead(tempFileName));

        if (br.BaseStream.Length != tr.BaseStream.Length) {
          bEqual = false;
        }

        while (bEqual && (br.BaseStream.Length > br.BaseStream.Position)) {
          if (br.ReadByte() != tr.ReadByte()) {
            bEqual = false;
            break;
          }
        }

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
      Hall.WriteFile(stream);
      stream.Close();

      // The temp stream is closed above before the comparison. Appending "/" lets GetDirectoryName
      // return path itself, so the result is WD_Plunder.bytes inside path.
      CheckReplaceFile(tempFile, Path.GetDirectoryName(path + "/") + "/" + GetFileName() + ".bytes");
    }

    public string GetFileName() {
      return "WD_Plunder";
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

      // The starting size of 1 only enters the loop; a Read returning 0 ends it after that empty
      // chunk has been added.
      int size = 1;
      while (size > 0) {
        try {
          size = stream.Read(packetTemp, 0, packetTemp.GetLength(0));
          pb.addBuffer(packetTemp, size);

          while (pb.readPacket(ref packet)) {
            Protocol protocol = ProtocolBroker.createProtocol(packet);
            // A null protocol stops packet reading for this chunk; any repository id other than
            // Hall's is ignored.
            if (protocol == null) {
              break;
            }
            switch (protocol.repository_id()) {
              case "TBL.WD_Plunder.Hall":
                Hall.Add((Hall.Values)protocol);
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
