using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace TBL
{
	/// <summary>
	/// Opens a table workbook kept as plain text: the workbook is a folder named like the table
	/// file (e.g. WD_Soldier), and each sheet is a UTF-8 CSV file named like the sheet
	/// (SoldierBase.csv). Cells come back as strings indexed [row, column] in the sheet layout the
	/// ExcelLoad methods read: header rows first (data starts at row 4, in a few tables at row 3),
	/// '#' in column A marks a comment row, and "EOF" or an empty column A ends the data. Text
	/// tables keep one column per language and ExcelLoad picks it by languageType, so GetSheet
	/// reads the same file for every language.
	/// </summary>
	public class ExcelImporter
	{
		string workbookPath;

		public ExcelImporter(){}

		public void Open(string path)
		{
			if( !Directory.Exists(path) )
				throw new DirectoryNotFoundException("workbook not found: " + path);

			workbookPath = path;
		}

		/// <summary>
		/// Reads the whole sheet. Short rows are padded with empty strings, so every cell is
		/// non-null and rows may be tested with ToUpper/Length as ExcelLoad does.
		/// </summary>
		public string[,] GetSheet(string sheetName, string language)
		{
			if( workbookPath == null )
				throw new InvalidOperationException("workbook is not open");

			string file = Path.Combine(workbookPath, sheetName + ".csv");
			if( !File.Exists(file) )
				throw new FileNotFoundException("sheet not found: " + file, file);

			return ReaL.ExcelUtility.CsvSheet.Parse(File.ReadAllText(file, Encoding.UTF8));
		}

		public void Dispose()
		{
			workbookPath = null;
		}
	}
}

namespace ReaL.ExcelUtility
{
	/// <summary>
	/// Splits CSV text (RFC 4180: comma separated, fields in double quotes may hold commas, line
	/// breaks and doubled quotes) into a rectangular grid of cells.
	/// </summary>
	public static class CsvSheet
	{
		public static string[,] Parse(string text)
		{
			List<List<string>> rows = new List<List<string>>();
			List<string> row = new List<string>();
			StringBuilder cell = new StringBuilder();
			bool quoted = false;
			int i = 0;

			if( text.Length > 0 && text[0] == '\uFEFF' )
				i = 1;

			for( ; i < text.Length; ++i )
			{
				char c = text[i];
				if( quoted )
				{
					if( c != '"' )
						cell.Append(c);
					else if( i + 1 < text.Length && text[i + 1] == '"' )
					{
						cell.Append('"');
						++i;
					}
					else
						quoted = false;
				}
				else if( c == '"' )
					quoted = true;
				else if( c == ',' )
				{
					row.Add(cell.ToString());
					cell.Length = 0;
				}
				else if( c == '\r' || c == '\n' )
				{
					if( c == '\r' && i + 1 < text.Length && text[i + 1] == '\n' )
						++i;
					row.Add(cell.ToString());
					cell.Length = 0;
					rows.Add(row);
					row = new List<string>();
				}
				else
					cell.Append(c);
			}

			// The last line needs no line break.
			if( cell.Length > 0 || row.Count > 0 )
			{
				row.Add(cell.ToString());
				rows.Add(row);
			}

			int columns = 0;
			foreach( List<string> r in rows )
				columns = Math.Max(columns, r.Count);

			string[,] sheet = new string[rows.Count, columns];
			for( int r = 0; r < rows.Count; ++r )
				for( int col = 0; col < columns; ++col )
					sheet[r, col] = col < rows[r].Count ? rows[r][col] : string.Empty;

			return sheet;
		}
	}
}
