/*
 * Drives the nine skill tables as one group. Init clears every table's list and map and registers
 * each table's packet factory, and ExcelLoad fills the tables from the spreadsheet in a fixed
 * order. WriteFile packs all tables into one temporary file and copies it to WD_Skill.bytes only
 * when its bytes differ from the existing file. ReadStream reverses this: it resets everything,
 * reads the stream in chunks, turns each packet into a row through the broker and passes it by
 * repository_id to the matching table's Add. ReadString parses key=value lines into a map for
 * every table.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace TBL.WD_Skill
{
    public class Loader : ReaL.ILoader
    {
        static Dictionary<string, int> hashTable;
        /// <summary>
        /// Clears first, then registers factories; since each Factory.Init returns early once set,
        /// repeated calls only reset the tables.
        /// </summary>
        public void Init()
        {
            InitContainers();
            SkillBase.Values.Factory.Init();
            SkillNeed.Values.Factory.Init();
            SkillRange.Values.Factory.Init();
            SkillDamage.Values.Factory.Init();
            SkillDefence.Values.Factory.Init();
            SkillOwnerBuff.Values.Factory.Init();
            SkillTargetBuff.Values.Factory.Init();
            SkillUp.Values.Factory.Init();
            SkillConditionalActivation.Values.Factory.Init();
        }
        /// <summary>
        /// Clears both list and map of each table, so rows and keys from an earlier load cannot
        /// remain.
        /// </summary>
        public void InitContainers()
        {
            SkillBase.list.Clear();
            SkillBase.map.Clear();
            SkillNeed.list.Clear();
            SkillNeed.map.Clear();
            SkillRange.list.Clear();
            SkillRange.map.Clear();
            SkillDamage.list.Clear();
            SkillDamage.map.Clear();
            SkillDefence.list.Clear();
            SkillDefence.map.Clear();
            SkillOwnerBuff.list.Clear();
            SkillOwnerBuff.map.Clear();
            SkillTargetBuff.list.Clear();
            SkillTargetBuff.map.Clear();
            SkillUp.list.Clear();
            SkillUp.map.Clear();
            SkillConditionalActivation.list.Clear();
            SkillConditionalActivation.map.Clear();
        }
    
        /// <summary>
        /// Tables load one after another from the same workbook; an exception from one stops the
        /// rest, leaving the later tables as they were.
        /// </summary>
        public void ExcelLoad(string path, string language, string languageType)
        {
            SkillBase.ExcelLoad(path,language,languageType);
			SkillNeed.ExcelLoad(path,language,languageType);
			SkillRange.ExcelLoad(path,language,languageType);
			SkillDamage.ExcelLoad(path,language,languageType);
			SkillDefence.ExcelLoad(path,language,languageType);
			SkillOwnerBuff.ExcelLoad(path,language,languageType);
			SkillTargetBuff.ExcelLoad(path,language,languageType);
			SkillUp.ExcelLoad(path,language,languageType);
			SkillConditionalActivation.ExcelLoad(path,language,languageType);
        }
		public void ExcelLoad(string path, string language)
		{
        }

        public void ReadString(System.IO.Stream stream)
        {
            System.IO.StreamReader reader = new System.IO.StreamReader ( stream );
            Dictionary<string, string> map = new Dictionary<string, string>();
            string lineString = string.Empty;
            while (( lineString = reader.ReadLine() ) != null )
            {
                // Split only decides whether the line holds an '='; the value is cut from the
                // whole line, so it may itself contain '='.
                string[] valuesString = lineString.Split('=');
                if ( valuesString.Length >= 2 )
                {
                    if ( map.ContainsKey( valuesString[0] ) == false )
                        map[valuesString[0].ToLower()] = lineString.Substring(lineString.IndexOf('=') + 1).Replace ("\\n", "\n");
                }
            }
            
            SkillBase.ReadString( map );
            SkillNeed.ReadString( map );
            SkillRange.ReadString( map );
            SkillDamage.ReadString( map );
            SkillDefence.ReadString( map );
            SkillOwnerBuff.ReadString( map );
            SkillTargetBuff.ReadString( map );
            SkillUp.ReadString( map );
            SkillConditionalActivation.ReadString( map );
        }
        /// <summary>
        /// Leaves an existing file as it is when its content equals the temporary file; otherwise,
        /// or when it is missing, the temporary file is copied over it.
        /// </summary>
        public void CheckReplaceFile( string tempFileName, string fileName )
        {
            if ( System.IO.File.Exists( fileName ) == true )
            {
                bool isSame = true;               
                System.IO.BinaryReader readerFile = new System.IO.BinaryReader( System.IO.File.OpenRead(fileName) );
                System.IO.BinaryReader readerTemp = new System.IO.BinaryReader( System.IO.File.OpenRead(tempFileName) );
                // Different lengths already mean different content, and the byte loop below is
                // skipped.
                if ( readerFile.BaseStream.Length != readerTemp.BaseStream.Length )
                    isSame = false;
                // Both files have the same length here, so reading them byte by byte to the end of
                // the target keeps them in step.
                while ( isSame == true && readerFile.BaseStream.Length > readerFile.BaseStream.Position)
                {
                    if ( readerFile.ReadByte() != readerTemp.ReadByte() )
                    {
                        isSame = false;
                        break;
                    }
                }
                // Both files are closed before File.Copy, so the copy can open the target for
                // writing.
                readerFile.BaseStream.Close();
                readerTemp.BaseStream.Close();
                if ( isSame == false )
                    System.IO.File.Copy( tempFileName, fileName, true );
            }
            else
            {
                System.IO.File.Copy( tempFileName, fileName, true );
            }            
        }
        public void WriteFile(string path)
        {

            // The output goes to a temporary file first so CheckReplaceFile can compare the whole
            // result with the existing file.
            string tempFileName = System.IO.Path.GetTempFileName();
            System.IO.FileStream stream = new System.IO.FileStream ( tempFileName, System.IO.FileMode.Create );
			// This fixes the table order in the file; ReadStream dispatches by repository_id, so
			// reading does not depend on it.
			SkillBase.WriteFile(stream);
			SkillNeed.WriteFile(stream);
			SkillRange.WriteFile(stream);
			SkillDamage.WriteFile(stream);
			SkillDefence.WriteFile(stream);
			SkillOwnerBuff.WriteFile(stream);
			SkillTargetBuff.WriteFile(stream);
			SkillUp.WriteFile(stream);
			SkillConditionalActivation.WriteFile(stream);
            stream.Close();
            // Appending "/" makes GetDirectoryName return the path itself: "out/data" becomes
            // "out/data/", yields "out/data" with the platform separator, and the target is
            // WD_Skill.bytes inside it.
            CheckReplaceFile( tempFileName, System.IO.Path.GetDirectoryName( path + "/" ) + "/" + GetFileName() + ".bytes" );
        }
        /// <summary>
        /// Base name of the output file, to which WriteFile adds ".bytes".
        /// </summary>
        public string GetFileName()
        {
			{
				return "WD_Skill";
			}
        }
        
        public void ReadStream(System.IO.Stream stream)
        {
            // Resets the tables and registers the factories before any packet is decoded.
            Init();
            byte[] buffer = new byte[1024];
            ReaL.Packet packet = new ReaL.Packet();
            ReaL.PacketBuffer packetBuffer = new ReaL.PacketBuffer();
            packetBuffer.Init();
            // Starts at 1 only so the loop runs; it ends after the read that returns 0 at the end
            // of the stream.
            int nSize = 1;
            while( nSize > 0 )
            {
                try
                {
                    nSize = stream.Read(buffer, 0, buffer.GetLength(0));
                    // readPacket is called until it returns false, so every packet it can form
                    // from the bytes added so far is handled before the next read.
                    packetBuffer.addBuffer(buffer, nSize);
                    while( packetBuffer.readPacket(ref packet) )
                    {
                        ReaL.Protocol protocol = ReaL.ProtocolBroker.createProtocol(packet);
                        // A packet the broker cannot turn into a protocol ends the inner loop;
                        // reading continues with the next chunk.
                        if (protocol == null)
                            break;
                        // The switch uses repository_id; ids not listed fall to default and are
                        // dropped.
                        switch( protocol.repository_id() )
                        {
                            case "TBL.WD_Skill.SkillBase":
                                SkillBase.Add ( (SkillBase.Values) protocol );
                                break;
                            case "TBL.WD_Skill.SkillNeed":
                                SkillNeed.Add ( (SkillNeed.Values) protocol );
                                break;
                            case "TBL.WD_Skill.SkillRange":
                                SkillRange.Add ( (SkillRange.Values) protocol );
                                break;
                            case "TBL.WD_Skill.SkillDamage":
                                SkillDamage.Add ( (SkillDamage.Values) protocol );
                                break;
                            case "TBL.WD_Skill.SkillDefence":
                                SkillDefence.Add ( (SkillDefence.Values) protocol );
                                break;
                            case "TBL.WD_Skill.SkillOwnerBuff":
                                SkillOwnerBuff.Add ( (SkillOwnerBuff.Values) protocol );
                                break;
                            case "TBL.WD_Skill.SkillTargetBuff":
                                SkillTargetBuff.Add ( (SkillTargetBuff.Values) protocol );
                                break;
                            case "TBL.WD_Skill.SkillUp":
                                SkillUp.Add ( (SkillUp.Values) protocol );
                                break;
                            case "TBL.WD_Skill.SkillConditionalActivation":
                                SkillConditionalActivation.Add ( (SkillConditionalActivation.Values) protocol );
                                break;
                            default:
                                break;
                        }
                    }
                }
                catch (System.Exception e)
                {
                    // The failure is printed to the console and then thrown again to the caller.
                    System.Console.WriteLine(e.ToString());
                    throw e;
                }
            }
            // Reached after the read that returned 0.
            stream.Close();
        }              
    }
}
