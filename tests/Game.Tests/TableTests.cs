using System;
using System.IO;
using System.Runtime.CompilerServices;
using TBL.WD_Soldier;
using Xunit;

namespace Game.Tests
{
    // The offline table path: a workbook folder of CSV sheets is imported by the loader's
    // ExcelLoad, written by WriteFile as WD_Soldier.bytes (a run of frames), and read back by
    // ReadStream, the call TableManager._LoadTable makes on that file.
    public class TableTests : IDisposable
    {
        readonly string mTemp = Path.Combine(Path.GetTempPath(), "TableTests_" + Guid.NewGuid().ToString("N"));

        public TableTests()
        {
            Directory.CreateDirectory(mTemp);
        }

        public void Dispose()
        {
            Directory.Delete(mTemp, true);
        }

        static string Workbook([CallerFilePath] string szSource = "")
        {
            return Path.Combine(Path.GetDirectoryName(szSource), "TableData", "WD_Soldier");
        }

        // A copy of the test workbook with one line of one sheet replaced.
        string WorkbookWith(string szSheet, int nLine, string szText)
        {
            string szCopy = Path.Combine(mTemp, "WD_Soldier");
            Directory.CreateDirectory(szCopy);
            foreach (string szFile in Directory.GetFiles(Workbook()))
                File.Copy(szFile, Path.Combine(szCopy, Path.GetFileName(szFile)));
            string szPath = Path.Combine(szCopy, szSheet + ".csv");
            string[] kLines = File.ReadAllLines(szPath);
            kLines[nLine] = szText;
            File.WriteAllLines(szPath, kLines);
            return szCopy;
        }

        [Fact]
        public void ExportedSoldierTablesReadBackWithTheSheetValues()
        {
            Loader kLoader = new Loader();
            kLoader.Init();
            kLoader.ExcelLoad(Workbook(), "ENG", "ENG");
            kLoader.WriteFile(mTemp);

            kLoader.InitContainers();
            Assert.Empty(SoldierStat.list);
            new Loader().ReadStream(File.OpenRead(Path.Combine(mTemp, "WD_Soldier.bytes")));

            // The '#' row and the row after EOF are not data; the order of the sheet is kept.
            Assert.Equal(new[] { 101, 102, 201 }, SoldierBase.list.ConvertAll(v => v.SoldierAutoIndex).ToArray());
            Assert.Equal((short)3, SoldierBase.map[102].SoldierLevelUp_NeedBarrackLevel);
            Assert.Equal(1.75f, SoldierBase.map[102].CrystalEnegyAmount);
            Assert.Equal(2, SoldierBase.map[201].SoldierIndex);
            Assert.Equal("archer_01", SoldierResource.map[201].SpriteName1);

            SoldierProduction.Values kProduction = SoldierProduction.map[102];
            Assert.Equal((short)3, kProduction.BuildingLevel);
            Assert.Equal(27.5f, kProduction.CompleteSec);
            Assert.Equal(180, kProduction.ProduceGold);
            Assert.Equal(20, kProduction.ProduceManaStone);

            SoldierStat.Values kStat = SoldierStat.map[201];
            Assert.Equal(260, kStat.HitPoint);
            Assert.Equal(28f, kStat.AtkPoint);
            Assert.Equal(18f, kStat.AIRange);
            Assert.Equal(1.2f, kStat.APRate_Soldier);
            Assert.Equal(0.25f, kStat.RangeDmg_Reduce);

            Assert.Equal(100401, SoldierSkill.map[201].PassiveSkill_1);
            Assert.Equal(100402, SoldierSkill.map[201].PassiveSkill_2);
            Assert.Equal(1500, SoldierLevelGrowth.map[102].LevelUp_Gold);
            Assert.Equal(3600f, SoldierLevelGrowth.map[102].LevelUp_Time);
            Assert.Equal(3, SoldierLevelGrowth.list.Count);
        }

        [Fact]
        public void DuplicateKeyRowFailsTheImport()
        {
            // Line 6 is the second data row (row 6 of the sheet); it repeats key 101.
            string szWorkbook = WorkbookWith("SoldierStat", 5, "101,1,Knight,2,480,40.5,14,1.2,2.5,6,1,1.1,0.9,0");

            Exception e = Assert.Throws<Exception>(() => new Loader().ExcelLoad(szWorkbook, "ENG", "ENG"));
            Assert.StartsWith(" convert failure : excel(WD_Soldier).sheet(SoldierStat) row:6 ", e.Message);
            Assert.Contains("SoldierStat.SoldierAutoIndex:101) Duplicated!!", e.Message);
        }

        [Fact]
        public void MalformedNumberFailsTheImport()
        {
            // CompleteSec of the first data row is not a number.
            string szWorkbook = WorkbookWith("SoldierProduction", 4, "101,1,Knight,1,1,1,thirty,150,0");

            Exception e = Assert.Throws<Exception>(() => new Loader().ExcelLoad(szWorkbook, "ENG", "ENG"));
            Assert.StartsWith(" convert failure : excel(WD_Soldier).sheet(SoldierProduction) row:5 ", e.Message);
            Assert.Contains("FormatException", e.Message);
        }
    }
}
