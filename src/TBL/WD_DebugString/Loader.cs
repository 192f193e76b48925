/*
 * Moves the WD_Deb debug-string table between an Excel sheet, a packet-encoded .bytes file and the
 * static list and map on WD_Deb. ExcelLoad fills the containers from the sheet. WriteFile
 * serializes them to a temporary file and copies it over the target only when the bytes differ.
 * ReadStream first calls Init, which clears the containers and registers the packet factory, and
 * then decodes packets back into them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ReaL;

namespace TBL.WD_DebugString{
  public class Loader : ILoader {
    /// <summary>
    /// Clearing comes first so a reload starts from empty containers; the factory registration
    /// after it returns at once if it already happened.
    /// </summary>
    public void	Init() {
      InitContainers();
      WD_Deb.Values.Factory.Init();
    }
    public void	InitContainers() {
      WD_Deb.list.Clear();
      WD_Deb.map.Clear();
    }
    public void ExcelLoad(string path,string language, string languageType) {
      WD_Deb.ExcelLoad(path,language, languageType);
    }
    public void ExcelLoad(string path,string language) {
    }
    /// <summary>
    /// Builds a map from key=value lines: the key is lowercased and the value is everything after
    /// the first '=', with each literal backslash-n turned into a newline, so "Title=A=B" yields
    /// key "title" and value "A=B". Lines with no '=' are dropped.
    /// </summary>
    public void ReadString(Stream stream) {

      StreamReader  reader = new StreamReader(stream);

      Dictionary<string, string> strMap = new Dictionary<string, string>();
      string			line = string.Empty;

      while ((line = reader.ReadLine()) != null) {     //한줄씩 읽어오기
        string[]	tokens = line.Split('=');
        if (tokens.Length >= 2) {
          if (strMap.ContainsKey(tokens[0]) == false) {
            strMap[tokens[0].ToLower()] = line.Substring(line.IndexOf('=') + 1).Replace("\\n", "\n");
          }
        }

      }
      WD_Deb.ReadString(strMap);
    }

    /// <summary>
    /// A missing target is copied outright; otherwise a length mismatch or the first differing byte
    /// triggers the overwrite, and identical content leaves the target untouched.
    /// </summary>
    public void	CheckReplaceFile(string tempFileName, string fileName) {
      if (File.Exists(fileName)) {

        bool			isEqual  = true;

        BinaryReader  fileReader = new BinaryReader(File.OpenRead(fileName));
        BinaryReader  tempReader = new BinaryReader(File.OpenRead(tempFileName));
        if (fileReader.BaseStream.Length != tempReader.BaseStream.Length) {
          isEqual = false;
        }
        while (isEqual && fileReader.BaseStream.Length > fileReader.BaseStream.Position) {
          if (fileReader.ReadByte() != tempReader.ReadByte()) {
            isEqual = false;
            break;
          }
        }
        fileReader.BaseStream.Close();
        tempReader.BaseStream.Close();

        if (isEqual == false) {
          File.Copy(tempFileName, fileName, true);
        }
      }
      else {
        File.Copy(tempFileName, fileName, true);
      }
    }
    public	void	WriteFile(string	path) {
      string	fileName = Path.GetTempFileName();
      FileStream	stream = new FileStream(fileName, FileMode.Create);
      WD_Deb.WriteFile(stream);
      stream.Close();
      // Appending "/" makes GetDirectoryName return path itself, so the table is written inside
      // path as WD_DebugString.bytes.
      CheckReplaceFile(fileName, Path.GetDirectoryName(path + "/") + "/"+ GetFileName()+".bytes");
    }
    public	string	GetFileName() {
      return "WD_DebugString";
    }
    public void	ReadStream(Stream stream) {
      Init();

      byte[]		buffer	= new byte[1024];

      Packet			packet		= new Packet();
      PacketBuffer	packetBuffer = new PacketBuffer();

      packetBuffer.Init();

      // Set to 1 only to enter the loop; a Read result of 0 ends it after that empty chunk has
      // been passed to the buffer.
      int				length = 1;
      while (length > 0) {
        try{
          length = stream.Read(buffer, 0, buffer.GetLength(0));
          packetBuffer.addBuffer(buffer, length);

          // Drains every packet the buffer can yield from the bytes so far; a null protocol stops
          // draining for this chunk only, and reading goes on with the next chunk.
          while (packetBuffer.readPacket(ref packet) == true) {
            Protocol	obj = ProtocolBroker.createProtocol(packet);
            if (obj == null)
              break;

            // The case string must match WD_Deb.Values.repository_id; packets of any other type
            // are skipped.
            switch (obj.repository_id()) {
              case "TBL.WD_DebugString.WD_Deb":
                WD_Deb.Add((WD_Deb.Values)obj);
                break;
              default:
                break;
            }
          }
        }
        catch(Exception e){
          System.Console.WriteLine(e.ToString());
          throw e;
        }
      }
      stream.Close();
    }
  }
}
