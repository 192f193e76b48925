/*
 * Moves the WD_Emoticon table held on EmoticonBase between an Excel sheet, a packet-encoded .bytes
 * file and EmoticonBase's list and map. ExcelLoad takes only a path and language and passes both
 * through. WriteFile goes through a temporary file that replaces the target only when the bytes
 * differ. ReadStream resets the containers and registers the factory through Init before it adds
 * each decoded EmoticonBase packet.
 */
using System;
using System.IO;
using System.Collections.Generic;
using ReaL;

namespace TBL.WD_Emoticon
{
public class Loader : ILoader
{
	public void	Init()
	{
		InitContainers();
		EmoticonBase.Values.Factory.Init();
	}
	public void	InitContainers()
	{
		EmoticonBase.list.Clear();
		EmoticonBase.map.Clear();
	}
	public void ExcelLoad(string path,string language)
	{
		EmoticonBase.ExcelLoad(path,language);
	}
	public void ReadString(Stream stream)
	{
		 
		StreamReader  reader = new StreamReader(stream);

		Dictionary<string, string> strMap = new Dictionary<string, string>();
		string			line = string.Empty;

	    // The value keeps everything after the first '=', and the key is lowercased before it is
	    // stored. Lines with no '=' are dropped.
	    while ((line = reader.ReadLine()) != null) {	//한줄씩 읽어오기
			string[]	tokens = line.Split('=');
			if (tokens.Length >= 2) {
				if (strMap.ContainsKey(tokens[0]) == false) {
					strMap[tokens[0].ToLower()] = line.Substring(line.IndexOf('=') + 1).Replace("\\n", "\n");
				}
			}
			
	    }
		EmoticonBase.ReadString(strMap);
	}

    /// <summary>
    /// Overwrites fileName only if it is missing, has another length or differs in some byte, so
    /// unchanged output leaves the existing file as it is.
    /// </summary>
    public void	CheckReplaceFile(string tempFileName, string fileName)
    {
        if (File.Exists(fileName))
        {

            bool			isEqual  = true;

            BinaryReader  fileReader = new BinaryReader(File.OpenRead(fileName));
            BinaryReader  tempReader = new BinaryReader(File.OpenRead(tempFileName));
            if (fileReader.BaseStream.Length != tempReader.BaseStream.Length)
            {
                isEqual = false;
            }
            while (isEqual && fileReader.BaseStream.Length > fileReader.BaseStream.Position)
            {
                if (fileReader.ReadByte() != tempReader.ReadByte())
                {
                    isEqual = false;
                    break;
                }
            }
            fileReader.BaseStream.Close();
            tempReader.BaseStream.Close();

            if (isEqual == false)
            {
                File.Copy(tempFileName, fileName, true);
            }
        }
        else
        {
            File.Copy(tempFileName, fileName, true);
        }
    }
	public	void	WriteFile(string	path)
	{
		string	fileName = Path.GetTempFileName();
        FileStream	stream = new FileStream(fileName, FileMode.Create);
		EmoticonBase.WriteFile(stream);
		stream.Close();
		// Appending "/" makes GetDirectoryName return path itself, so the output is path's
		// WD_Emoticon.bytes.
		CheckReplaceFile(fileName, Path.GetDirectoryName(path + "/") + "/"+ GetFileName()+".bytes");
	}
	public	string	GetFileName()
	{
		return "WD_Emoticon";
	}
	public void	ReadStream(Stream stream)
	{
		Init();

		byte[]		buffer	= new byte[1024];

		Packet			packet		= new Packet();
		PacketBuffer	packetBuffer = new PacketBuffer();

		packetBuffer.Init();
		
		// Starts at 1 only to enter the loop; the loop ends once Read returns 0.
		int				length = 1;
		while (length > 0)
		{
			try{
				length = stream.Read(buffer, 0, buffer.GetLength(0));
				packetBuffer.addBuffer(buffer, length);

				while (packetBuffer.readPacket(ref packet) == true)
				{
					Protocol	obj = ProtocolBroker.createProtocol(packet);
					if (obj == null)
						break;

					switch (obj.repository_id())
					{
						// This label must match the repository id of EmoticonBase packets,
						// otherwise they fall to the default case and are dropped.
						case "TBL.WD_Emoticon.EmoticonBase":
							EmoticonBase.Add((EmoticonBase.Values)obj);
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
		// Reached only when the stream ends without error, and it closes the caller's stream.
		stream.Close();
	}
};

}
