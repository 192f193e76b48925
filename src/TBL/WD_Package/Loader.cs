/*
 * Runs the WD_Package table through the loader steps. ExcelLoad forwards to ItemPackage, WriteFile
 * turns ItemPackage.list into WD_Package.bytes in the given directory, and ReadStream rebuilds
 * ItemPackage.list and map from such bytes. ReadStream calls Init first, which clears both
 * containers and registers the factory that ProtocolBroker uses to create ItemPackage records.
 */
using System;
using System.IO;
using System.Collections.Generic;
using ReaL;

namespace TBL {
namespace WD_Package {
  public class Loader : ILoader {
    private static Dictionary<string, int> enumMap;

    public Loader() {
    }

    /**
      * Init each table
      */
    public void Init() {
      // Clearing here makes each ReadStream replace the table rather than append to it.
      InitContainers();
      ItemPackage.Values.Factory.Init();
    }

    /**
      * Init container
      * <p>
      * container: The structure for protocol object
      */
    public void InitContainers() {
      ItemPackage.list.Clear();
      ItemPackage.map.Clear();
    }

    /**
      * Read data from excel
      *
      * @param path excel file path
      * @param language data language(If Test~Then Test)
      * @param languageType data language type
      */
    public void ExcelLoad(string path, string language, string languageType) {
      ItemPackage.ExcelLoad(path, language, languageType);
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
      // Lines without '=' are skipped. The key is lowercased, and the value is everything after
      // the first '=', with each backslash-n pair turned into a newline; e.g. Title=a=b gives key
      // title and value a=b.
      while ((buffer = sr.ReadLine()) != null) {
        string[] strTemp = buffer.Split(new char[] {'='});
        if (strTemp.Length >= 2 && !map.ContainsKey(strTemp[0])) {
          map[strTemp[0].ToLower()] = buffer.Substring(buffer.IndexOf('=') + 1).Replace("\\n", "\n");
        }
      }
      ItemPackage.ReadString(map);
    }

    public void CheckReplaceFile(string tempFileName, string fileName) {

      // Copies only when fileName is missing or its bytes differ from the temp file. Unequal
      // lengths skip the byte loop, and equal content leaves the existing file untouched.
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
      ItemPackage.WriteFile(stream);
      stream.Close();

      // Appending "/" makes GetDirectoryName return path itself, so the output lands inside path
      // as WD_Package.bytes.
      CheckReplaceFile(tempFile, Path.GetDirectoryName(path + "/") + "/" + GetFileName() + ".bytes");
    }

    public string GetFileName() {
      return "WD_Package";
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

      // Reads in 1024-byte chunks. size starts at 1 only to enter the loop, which ends after Read
      // returns 0 and that empty chunk has been passed to addBuffer.
      byte[] packetTemp = new byte[1024];
      Packet packet = new Packet();
      PacketBuffer pb = new PacketBuffer();
      pb.Init();

      int size = 1;
      while (size > 0) {
        try {
          size = stream.Read(packetTemp, 0, packetTemp.GetLength(0));
          pb.addBuffer(packetTemp, size);

          while (pb.readPacket(ref packet)) {
            Protocol protocol = ProtocolBroker.createProtocol(packet);
            // A null protocol ends packet reading for this chunk; packets with any other
            // repository id fall through the switch and are dropped.
            if (protocol == null) {
              break;
            }
            switch (protocol.repository_id()) {
              case "TBL.WD_Package.ItemPackage":
                ItemPackage.Add((ItemPackage.Values)protocol);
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
