using System.Collections.Generic;
using System.IO;
using NPOI.SS.UserModel;

internal partial class WallDataBridge
{
	/// <summary>
	/// Number of tables in the configuration workbook: board layers, frame, frame 2, profiles,
	/// plates, insulation and resistances, one sheet each in that order.
	/// </summary>
	private const int TableCount = 7;

	/// <summary>
	/// Reads the configuration workbook (.xls or .xlsx): one table per sheet, one list of cell
	/// texts per row, the header row included. A missing sheet gives an empty table, and an empty
	/// or missing path gives seven empty tables.
	/// </summary>
	private void LoadTables(string dataPath)
	{
		tables = new List<List<List<string>>>();
		IWorkbook book = null;
		if (!string.IsNullOrEmpty(dataPath) && File.Exists(dataPath))
		{
			using (FileStream stream = File.OpenRead(dataPath))
			{
				book = WorkbookFactory.Create(stream);
			}
		}
		for (int sheetIndex = 0; sheetIndex < TableCount; sheetIndex++)
		{
			List<List<string>> table = new List<List<string>>();
			if (book != null && sheetIndex < book.NumberOfSheets)
			{
				foreach (IRow row in book.GetSheetAt(sheetIndex))
				{
					List<string> cells = new List<string>();
					for (int column = 0; column < row.LastCellNum; column++)
					{
						cells.Add(CellText(row.GetCell(column)));
					}
					table.Add(cells);
				}
			}
			tables.Add(table);
		}
	}

	/// <summary>
	/// The cell as text: a number in the current culture, as the setters parse it; a formula by
	/// its last value; an empty cell as an empty string.
	/// </summary>
	private static string CellText(ICell cell)
	{
		if (cell == null)
		{
			return string.Empty;
		}
		CellType type = cell.CellType == CellType.Formula ? cell.CachedFormulaResultType : cell.CellType;
		switch (type)
		{
			case CellType.Numeric:
				return cell.NumericCellValue.ToString();
			case CellType.String:
				return cell.StringCellValue;
			case CellType.Boolean:
				return cell.BooleanCellValue.ToString();
			default:
				return string.Empty;
		}
	}
}
