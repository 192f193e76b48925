/*
 * Loader drives the two WD_BuildingShop tables together: it registers their factories and empties
 * their collections, loads both sheets from one workbook, and writes both into a single
 * WD_BuildingShop.bytes file. WriteFile builds the file in a temporary location first and copies
 * it over the target only when the target is missing or differs in length or bytes. ReadStream
 * runs Init and then rebuilds both tables from a packet stream, sending each decoded protocol to
 * Base.Add or Need.Add by its repository_id.
 */
using System;
using System.IO;
using System.Collections.Generic;

using ReaL;

namespace TBL.WD_BuildingShop
{
	public class Loader : ReaL.ILoader
	{
        public void Init()
		{
            // Factories must be registered before ReadStream asks the broker to build protocols;
            // clearing both list and map of each table keeps a reload from mixing with earlier
            // rows.
            Base.Values.Factory.Init();
            Need.Values.Factory.Init();
            Base.list.Clear();
            Base.map.Clear();
            Need.list.Clear();
            Need.map.Clear();
		}

        public void ExcelLoad(string path, string language)
		{
            Base.ExcelLoad(path, language);
            Need.ExcelLoad(path, language);
		}

        public void ReadString(Stream stream)
		{
            StreamReader reader = new StreamReader(stream);
            Dictionary<string, string> map = new Dictionary<string, string>();
            string szLine = string.Empty;
            while ((szLine = reader.ReadLine()) != null)
            {
                // Only lines with at least one = are used; the value is everything after the first
                // =, so k=a=b gives key k and value a=b, the key is lowercased, and the two
                // characters \n become a real newline.
                string[] tokens = szLine.Split(new char[] { '=' });
                if (tokens.Length >= 2)
                {
                    if (!map.ContainsKey(tokens[0]))
                    { 
					    map[tokens[0].ToLower()] = szLine.Substring(szLine.IndexOf('=')+1).Replace("\\n", "\n"); 
                    }
                }
            }

            // Both tables receive the same parsed map.
            Base.ReadString(map);
            Need.ReadString(map);
		}
        public void CheckReplaceFile(string tempFileName, string fileName)
        {
            if (System.IO.File.Exists(fileName))
            {
                // 두개의 파일의 내용이 다르면 temp에서 파일을 복사 한다.
                bool is_need_copy = true;
                System.IO.BinaryReader reader1 = new System.IO.BinaryReader(System.IO.File.OpenRead(fileName));
                System.IO.BinaryReader reader2 = new System.IO.BinaryReader(System.IO.File.OpenRead(tempFileName));
                // Different lengths mean the files differ, so the byte loop is skipped and the
                // copy runs.
                if (reader1.BaseStream.Length != reader2.BaseStream.Length)
                {
                    is_need_copy = false;
                }
                // is_need_copy stays true only while both files match byte for byte; the first
                // differing byte clears it and ends the loop.
                while(is_need_copy && reader1.BaseStream.Length > reader1.BaseStream.Position)
                {
                   if(reader1.ReadByte() != reader2.ReadByte())
                   {
                      is_need_copy = false;
                      break;
                   }
                }

                // Both files are closed before the copy so the target can be overwritten.
                reader1.BaseStream.Close();
                reader2.BaseStream.Close();
                if(!is_need_copy)
                {
                    System.IO.File.Copy(tempFileName, fileName, true);
                }
            }
            else
            {
                System.IO.File.Copy(tempFileName, fileName, true);
            }
        }

        public void WriteFile(string path)
		{ 
            // The tables are written to a fresh temporary file so the target is only touched by
            // the copy in CheckReplaceFile.
            string temp_file_path = System.IO.Path.GetTempFileName();
             
            System.IO.FileStream stream = new System.IO.FileStream(temp_file_path, System.IO.FileMode.Create);
            
            // Base records are written before Need records; ReadStream dispatches by
            // repository_id, so reading does not depend on this order.
            Base.WriteFile(stream);
            Need.WriteFile(stream);

            stream.Close();

            // Appending / makes GetDirectoryName return path itself instead of its parent: a path
            // of out yields out/WD_BuildingShop.bytes.
            CheckReplaceFile(temp_file_path,
                System.IO.Path.GetDirectoryName(path + @"/") + @"/" + "WD_BuildingShop.bytes");
		}

        public string GetFileName()
        {
            return "WD_BuildingShop";
        }

        public void ReadStream(Stream stream)
        {
            // Registers the factories and empties both tables before any record is added.
            Init();

            byte[] buffer = new byte[1024];
            ReaL.Packet packet = new ReaL.Packet();
            PacketBuffer packetBuffer = new PacketBuffer();

            packetBuffer.Init();

            // Starts at 1 only so the loop runs; it ends after a Read returns 0 at the end of the
            // stream.
            int bufferSize = 1;

            while (bufferSize > 0)
            {
                try
                {
                    bufferSize = stream.Read(buffer, 0, buffer.GetLength(0));
                    packetBuffer.addBuffer(buffer, bufferSize);

                    // Drains every packet packetBuffer can produce from the bytes added so far
                    // before the next chunk is read.
                    while (packetBuffer.readPacket(ref packet))
                    {
                        ReaL.Protocol protocol = ReaL.ProtocolBroker.createProtocol(packet);

                        // A packet the broker cannot turn into a protocol stops draining for this
                        // chunk.
                        if (null == protocol) break;

                        // Protocols with any other repository_id are ignored.
                        switch (protocol.repository_id())
                        {
                            case "TBL.WD_BuildingShop.Base":
                                Base.Add((Base.Values)protocol);
                                break;
                            case "TBL.WD_BuildingShop.Need":
                                Need.Add((Need.Values)protocol);
                                break;
                        }
                    }
                }
                catch (System.Exception e)
                {
                    // The error is printed to the console and then thrown again to the caller.
                    System.Console.WriteLine(e.ToString());

                    throw e;
                }
            }

            stream.Close();
        }
   }
}
