/*
 * Moves the WD_DefenceStage table held on Base between an Excel sheet, a packet-encoded .bytes
 * file and Base's static list and map. ExcelLoad delegates to Base. WriteFile serializes the list
 * to a temporary file and replaces the target only if its bytes differ. ReadStream calls Init to
 * clear the containers and register the factory, then adds each decoded Base packet.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ReaL;

namespace TBL.WD_DefenceStage{
  public class Loader : ILoader {
    /// <summary>
    /// The factory registration returns at once after the first call, so calling Init on every load
    /// only empties the containers again.
    /// </summary>
    public void	Init() {
      InitContainers();
      Base.Values.Factory.Init();
    }
    public void	InitContainers() {
      Base.list.Clear();
      Base.map.Clear();
    }
    public void ExcelLoad(string path,string language, string languageType) {
      Base.ExcelLoad(path,language, languageType);
    }
    public void ExcelLoad(string path,string language) {
    }
    /// <summary>
    /// Builds a map whose keys are lowercased and whose values keep everything after the first '=',
    /// so "Name=X=Y" gives key "name" and value "X=Y". Each literal backslash-n in a value becomes
    /// a newline.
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
      Base.ReadString(strMap);
    }

    /// <summary>
    /// The length check runs first, and the byte loop compares only until the first difference.
    /// Matching files are left as they are, and a missing target is always copied.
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
      Base.WriteFile(stream);
      stream.Close();
      // The trailing "/" makes path itself the output directory for WD_DefenceStage.bytes.
      CheckReplaceFile(fileName, Path.GetDirectoryName(path + "/") + "/"+ GetFileName()+".bytes");
    }
    public	string	GetFileName() {
      return "WD_DefenceStage";
    }
    public void	ReadStream(Stream stream) {
      Init();

      byte[]		buffer	= new byte[1024];

      Packet			packet		= new Packet();
      PacketBuffer	packetBuffer = new PacketBuffer();

      packetBuffer.Init();

      int				length = 1;
      while (length > 0) {
        try{
          length = stream.Read(buffer, 0, buffer.GetLength(0));
          packetBuffer.addBuffer(buffer, length);

          // Packets are drained after each 1024-byte chunk; a null protocol stops this drain only,
          // and unknown repository ids are ignored by the switch.
          while (packetBuffer.readPacket(ref packet) == true) {
            Protocol	obj = ProtocolBroker.createProtocol(packet);
            if (obj == null)
              break;

            switch (obj.repository_id()) {
              case "TBL.WD_DefenceStage.Base":
                Base.Add((Base.Values)obj);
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
      // Closes the caller's stream, so it cannot be reused after this call.
      stream.Close();
    }
  }
}
