// The offline table export: every table loader (ReaL.ILoader) imports its workbook, the folder
// <workbook root>/<file name> with one UTF-8 CSV per sheet (TBL.ExcelImporter), and writes
// <file name>.bytes, the file TableManager._LoadTable reads from <persistent data>/Table.
using System;
using System.IO;
using System.Reflection;
using ReaL;

namespace Start
{
    public static class TableExport
    {
        // The tables TableManager reads under a region suffix, e.g. WD_String_ENG
        // (TableManager.CheckMakeStringFile); their text column is chosen by the region.
        static readonly string[] RegionTables = { "WD_String", "WD_ErrorMessage", "WD_LoginString" };

        /// <summary>
        /// Exports each loader whose workbook folder exists under workbookRoot into outputDir and
        /// returns the names of the files written. A sheet that is missing or does not convert
        /// stops the export with the loader's own message.
        /// </summary>
        public static string[] Export(string workbookRoot, string outputDir)
        {
            Directory.CreateDirectory(outputDir);
            System.Collections.Generic.List<string> written = new System.Collections.Generic.List<string>();
            foreach (Type type in typeof(ILoader).Assembly.GetTypes())
            {
                if (!typeof(ILoader).IsAssignableFrom(type) || type.IsInterface || type.IsAbstract)
                    continue;
                ILoader loader = (ILoader)Activator.CreateInstance(type);
                string name = loader.GetFileName();
                string workbook = Path.Combine(workbookRoot, name);
                if (!Directory.Exists(workbook))
                    continue;

                if (Array.IndexOf(RegionTables, name) < 0)
                {
                    Load(loader, workbook, eRegionCode.ENG.ToString());
                    loader.WriteFile(outputDir);
                    written.Add(name + ".bytes");
                    continue;
                }
                string plain = Path.Combine(outputDir, name + ".bytes");
                for (eRegionCode region = eRegionCode.KOR; region < eRegionCode.MAX; region++)
                {
                    Load(loader, workbook, region.ToString());
                    loader.WriteFile(outputDir);
                    File.Copy(plain, Path.Combine(outputDir, name + "_" + region + ".bytes"), true);
                    written.Add(name + "_" + region + ".bytes");
                }
                File.Delete(plain);
            }
            return written.ToArray();
        }

        // Init registers the factories that WriteFile's frames name. Most loaders import in the
        // three-argument ExcelLoad (and keep the interface's two-argument one empty).
        static void Load(ILoader loader, string workbook, string language)
        {
            loader.Init();
            MethodInfo excelLoad = loader.GetType().GetMethod("ExcelLoad", new[] { typeof(string), typeof(string), typeof(string) });
            if (excelLoad != null)
                excelLoad.Invoke(loader, BindingFlags.DoNotWrapExceptions, null, new object[] { workbook, language, language }, null);
            else
                loader.ExcelLoad(workbook, language);
        }
    }
}
