/*
 * Runs the same load, write and read cycle as the WD_BGM loader for twelve balance tables that
 * share one WD_Balance.bytes file. Init, InitContainers, ExcelLoad, ReadString and WriteFile each
 * visit the tables in one fixed sequence, and WriteFile appends their packets in that sequence to
 * a single temp file before the compare-and-replace step. ReadStream dispatches each decoded
 * packet by its repository id, so the table a record lands in depends on that id and not on where
 * it sits in the file. Adding a table means adding it to every one of these methods and to the
 * ReadStream switch.
 */
using System;
using System.IO;
using System.Collections.Generic;
				using ReaL;

namespace TBL.WD_Balance
{
	public class Loader : ILoader
	{
		public Loader() {}

		public void Init()
		{
			// Containers are cleared before factories are registered; each Factory.Init returns
			// early once registered, so repeated Init calls only clear data.
			InitContainers();
			BattleResultCalc.Values.Factory.Init();
			DestroyCalc.Values.Factory.Init();
			CashValueCalc.Values.Factory.Init();
			HeroEtcCalc.Values.Factory.Init();
			EtcCalc.Values.Factory.Init();
			HeroLevelUpCalc.Values.Factory.Init();
			HeroGradeUpCalc.Values.Factory.Init();
			PVPAttackCalc.Values.Factory.Init();
			PVPDefenseCalc.Values.Factory.Init();
			ShieldAttack.Values.Factory.Init();
			Shield.Values.Factory.Init();
			Plunder.Values.Factory.Init();
		}
		public void InitContainers()
		{
			BattleResultCalc.list.Clear();BattleResultCalc.map.Clear();
			DestroyCalc.list.Clear();DestroyCalc.map.Clear();
			CashValueCalc.list.Clear();CashValueCalc.map.Clear();
			HeroEtcCalc.list.Clear();HeroEtcCalc.map.Clear();
			EtcCalc.list.Clear();EtcCalc.map.Clear();
			HeroLevelUpCalc.list.Clear();HeroLevelUpCalc.map.Clear();
			HeroGradeUpCalc.list.Clear();HeroGradeUpCalc.map.Clear();
			PVPAttackCalc.list.Clear();PVPAttackCalc.map.Clear();
			PVPDefenseCalc.list.Clear();PVPDefenseCalc.map.Clear();
			ShieldAttack.list.Clear();ShieldAttack.map.Clear();
			Shield.list.Clear();Shield.map.Clear();
			Plunder.list.Clear();Plunder.map.Clear();
		}
		public void ExcelLoad(string path, string language, string languageType)
		{
			// Every table receives the same workbook path and language in turn; an exception from
			// one table is not caught here and stops the tables after it.
			BattleResultCalc.ExcelLoad(path, language, languageType);
			DestroyCalc.ExcelLoad(path, language, languageType);
			CashValueCalc.ExcelLoad(path, language, languageType);
			HeroEtcCalc.ExcelLoad(path, language, languageType);
			EtcCalc.ExcelLoad(path, language, languageType);
			HeroLevelUpCalc.ExcelLoad(path, language, languageType);
			HeroGradeUpCalc.ExcelLoad(path, language, languageType);
			PVPAttackCalc.ExcelLoad(path, language, languageType);
			PVPDefenseCalc.ExcelLoad(path, language, languageType);
			ShieldAttack.ExcelLoad(path, language, languageType);
			Shield.ExcelLoad(path, language, languageType);
			Plunder.ExcelLoad(path, language, languageType);
		}
		public void ExcelLoad(string path, string language)
		{
		}
		public void ReadString(Stream stream)
		{
			StreamReader streamReader = new StreamReader(stream);
			Dictionary<string, string> map = new Dictionary<string, string>();
			string str = string.Empty;
			while ((str = streamReader.ReadLine()) != null)
			{
				string[] args = str.Split('=');
				if (args.Length >= 2)
				{
					if (map.ContainsKey(args[0]) == false)
						map[args[0].ToLower()] = str.Substring(str.IndexOf('=') + 1).Replace("\\n", "\n");
				}
			}
			// The one parsed map is handed to every table in the same sequence.
			BattleResultCalc.ReadString(map);
			DestroyCalc.ReadString(map);
			CashValueCalc.ReadString(map);
			HeroEtcCalc.ReadString(map);
			EtcCalc.ReadString(map);
			HeroLevelUpCalc.ReadString(map);
			HeroGradeUpCalc.ReadString(map);
			PVPAttackCalc.ReadString(map);
			PVPDefenseCalc.ReadString(map);
			ShieldAttack.ReadString(map);
			Shield.ReadString(map);
			Plunder.ReadString(map);
		}

		public void CheckReplaceFile(string tempFileName, string fileName)
		{
			if (File.Exists(fileName))
			{
				bool isEqual = true;
				BinaryReader fileBinaryReader = new BinaryReader(File.OpenRead(fileName));
				BinaryReader tempFileBinaryReader = new BinaryReader(File.OpenRead(tempFileName));
				// Unequal lengths already decide the result; the loop below then runs only for
				// equal-length files and stops at the first differing byte.
				if (fileBinaryReader.BaseStream.Length != tempFileBinaryReader.BaseStream.Length)
				{
					isEqual = false;
				}
				while (isEqual && fileBinaryReader.BaseStream.Length > fileBinaryReader.BaseStream.Position)
				{
					if (fileBinaryReader.ReadByte() != tempFileBinaryReader.ReadByte())
					{
						isEqual = false;
						break;
					}
				}
				fileBinaryReader.BaseStream.Close();
				tempFileBinaryReader.BaseStream.Close();
	            // The target is rewritten only when the bytes differ, so an unchanged build leaves
	            // the file as it was.
	            if (!isEqual) File.Copy(tempFileName, fileName, true);
			}
			else
			{            
	            File.Copy(tempFileName, fileName, true);
			}
		}
		public void WriteFile(string path)
		{
			string tempFileName = System.IO.Path.GetTempFileName();
			FileStream fs	= new FileStream(tempFileName, System.IO.FileMode.Create);
			// This call order fixes the order of records in the output file; each table writes all
			// its rows before the next table starts.
			BattleResultCalc.WriteFile(fs);
			DestroyCalc.WriteFile(fs);
			CashValueCalc.WriteFile(fs);
			HeroEtcCalc.WriteFile(fs);
			EtcCalc.WriteFile(fs);
			HeroLevelUpCalc.WriteFile(fs);
			HeroGradeUpCalc.WriteFile(fs);
			PVPAttackCalc.WriteFile(fs);
			PVPDefenseCalc.WriteFile(fs);
			ShieldAttack.WriteFile(fs);
			Shield.WriteFile(fs);
			Plunder.WriteFile(fs);
			fs.Close();

	        // Appending "/" makes GetDirectoryName return path itself, so "out" and "out/" both
	        // lead to out/WD_Balance.bytes.
	        CheckReplaceFile(tempFileName, System.IO.Path.GetDirectoryName(path+"/")+"/"+GetFileName()+".bytes");
		}
		public string GetFileName()
		{
			return "WD_Balance";
		}

		public void ReadStream( Stream stream )
		{
			// Init clears all twelve tables first, so ReadStream replaces loaded data rather than
			// adding to it.
			Init();

			byte[] buffer	= new byte[1024];
			Packet packet			= new Packet();
			PacketBuffer packetBuffer	= new PacketBuffer();
			packetBuffer.Init();
			
			int length	= 1;
			while(length > 0)
			{
				try
				{
					// Reads up to 1024 bytes per pass; a return of 0 at end of stream ends the
					// outer loop after the buffer is drained once more.
					length	= stream.Read( buffer, 0, buffer.GetLength(0) );
					packetBuffer.addBuffer( buffer, length );
					
					while( packetBuffer.readPacket( ref packet ) == true )
					{
						Protocol protocol	= ReaL.ProtocolBroker.createProtocol( packet );
						// A null protocol ends the draining of this chunk only; the outer loop
						// keeps reading.
						if( protocol == null ) break;
						
						// Case labels must match the strings each Values.repository_id returns; a
						// packet whose id matches no case is dropped.
						switch( protocol.repository_id() )
						{
						case "TBL.WD_Balance.BattleResultCalc":			BattleResultCalc.Add((BattleResultCalc.Values)protocol);	break;
						case "TBL.WD_Balance.DestroyCalc":			DestroyCalc.Add((DestroyCalc.Values)protocol);	break;
						case "TBL.WD_Balance.CashValueCalc":			CashValueCalc.Add((CashValueCalc.Values)protocol);	break;
						case "TBL.WD_Balance.HeroEtcCalc":			HeroEtcCalc.Add((HeroEtcCalc.Values)protocol);	break;
						case "TBL.WD_Balance.EtcCalc":			EtcCalc.Add((EtcCalc.Values)protocol);	break;
						case "TBL.WD_Balance.HeroLevelUpCalc":			HeroLevelUpCalc.Add((HeroLevelUpCalc.Values)protocol);	break;
						case "TBL.WD_Balance.HeroGradeUpCalc":			HeroGradeUpCalc.Add((HeroGradeUpCalc.Values)protocol);	break;
						case "TBL.WD_Balance.PVPAttackCalc":			PVPAttackCalc.Add((PVPAttackCalc.Values)protocol);	break;
						case "TBL.WD_Balance.PVPDefenseCalc":			PVPDefenseCalc.Add((PVPDefenseCalc.Values)protocol);	break;
						case "TBL.WD_Balance.ShieldAttack":			ShieldAttack.Add((ShieldAttack.Values)protocol);	break;
						case "TBL.WD_Balance.Shield":			Shield.Add((Shield.Values)protocol);	break;
						case "TBL.WD_Balance.Plunder":			Plunder.Add((Plunder.Values)protocol);	break;
						}
					}
				}
				catch (Exception ex)
				{
					// The exception is written to the console and then passed on to the caller.
					Console.WriteLine(ex.ToString());
					throw ex;
				}
			}
			
			stream.Close();
		}
	}
}
