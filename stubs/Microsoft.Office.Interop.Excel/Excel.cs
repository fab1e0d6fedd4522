// Stand-in for the Excel interop: no Excel runs; the workbooks are opened and saved as .xls or
// .xlsx files with NPOI. Rows and columns count from 1, as in Excel.
using System.Collections.Generic;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

namespace Microsoft.Office.Interop.Excel
{
    public class Application
    {
        public Application()
        {
            Workbooks = new Workbooks();
        }

        public Workbooks Workbooks { get; private set; }

        /// <summary>Closes the open workbooks without saving them.</summary>
        public void Quit()
        {
            foreach (var workbook in Workbooks.Opened.ToArray())
            {
                workbook.Close(false, null, null);
            }
        }
    }

    public class Workbooks
    {
        internal readonly List<Workbook> Opened = new List<Workbook>();

        /// <summary>Reads the workbook file (.xls or .xlsx).</summary>
        public Workbook Open(string Filename)
        {
            IWorkbook book;
            using (var stream = File.OpenRead(Filename))
            {
                book = WorkbookFactory.Create(stream);
            }
            var workbook = new Workbook(book, Filename, this);
            Opened.Add(workbook);
            return workbook;
        }
    }

    public interface _Workbook
    {
        void Close(object SaveChanges, object Filename, object RouteWorkbook);
    }

    public class Workbook : _Workbook
    {
        private readonly Workbooks owner;
        internal readonly IWorkbook Book;
        internal string FullName;

        internal Workbook(IWorkbook book, string fullName, Workbooks owner)
        {
            Book = book;
            FullName = fullName;
            this.owner = owner;
            Worksheets = new Sheets(this);
        }

        public Sheets Worksheets { get; private set; }

        /// <summary>The document's author (summary information of .xls, core properties of .xlsx).</summary>
        public string Author
        {
            get { return Hssf != null ? Hssf.SummaryInformation?.Author : Xssf.GetProperties().CoreProperties.Creator; }
            set
            {
                if (Hssf != null) { Summary().Author = value; } else { Xssf.GetProperties().CoreProperties.Creator = value; }
            }
        }

        public string Subject
        {
            get { return Hssf != null ? Hssf.SummaryInformation?.Subject : Xssf.GetProperties().CoreProperties.Subject; }
            set
            {
                if (Hssf != null) { Summary().Subject = value; } else { Xssf.GetProperties().CoreProperties.Subject = value; }
            }
        }

        private HSSFWorkbook Hssf
        {
            get { return Book as HSSFWorkbook; }
        }

        private XSSFWorkbook Xssf
        {
            get { return (XSSFWorkbook)Book; }
        }

        private NPOI.HPSF.SummaryInformation Summary()
        {
            if (Hssf.SummaryInformation == null)
            {
                Hssf.CreateInformationProperties();
            }
            return Hssf.SummaryInformation;
        }

        /// <summary>Saves the workbook first when SaveChanges is true (under Filename where one is given).</summary>
        public void Close(object SaveChanges, object Filename, object RouteWorkbook)
        {
            // A SaveChanges that is not a bool, such as Type.Missing, closes without saving in
            // this stub, where Excel instead asks the user.
            if (SaveChanges is bool && (bool)SaveChanges)
            {
                Save(Filename as string ?? FullName);
            }
            Book.Close();
            owner.Opened.Remove(this);
        }

        internal void Save(string file)
        {
            using (var stream = File.Create(file))
            {
                Book.Write(stream, false);
            }
            FullName = file;
        }
    }

    public class Sheets
    {
        private readonly Workbook workbook;

        internal Sheets(Workbook workbook)
        {
            this.workbook = workbook;
        }

        /// <summary>The sheet by its number (from 1) or its name.</summary>
        public object this[object Index]
        {
            get
            {
                // An unknown sheet name gives a Worksheet over a null sheet here, so the failure
                // comes only at the first cell access, where Excel throws at the lookup.
                var sheet = Index is string ? workbook.Book.GetSheet((string)Index) : workbook.Book.GetSheetAt((int)Index - 1);
                return new Worksheet(workbook, sheet);
            }
        }
    }

    public class Worksheet
    {
        private readonly Workbook workbook;

        internal Worksheet(Workbook workbook, ISheet sheet)
        {
            this.workbook = workbook;
            Cells = new Range(sheet, 1, 1);
        }

        public Range Cells { get; private set; }

        /// <summary>Saves the sheet's workbook in its own format under Filename; the other arguments are Excel's options.</summary>
        public void SaveAs(string Filename, object FileFormat, object Password, object WriteResPassword, object ReadOnlyRecommended, object CreateBackup, object AddToMru, object TextCodepage, object TextVisualLayout, object Local)
        {
            workbook.Save(Filename);
        }
    }

    public class Range
    {
        private readonly ISheet sheet;
        private readonly int row;
        private readonly int column;

        internal Range(ISheet sheet, int row, int column)
        {
            this.sheet = sheet;
            this.row = row;
            this.column = column;
        }

        /// <summary>The cell at RowIndex, ColumnIndex counted from this range's first cell.</summary>
        public object this[object RowIndex, object ColumnIndex]
        {
            get { return new Range(sheet, row + (int)RowIndex - 1, column + (int)ColumnIndex - 1); }
        }

        /// <summary>The cell's value: a number (double) or a text; null for an empty cell.</summary>
        public object Value2
        {
            get
            {
                var cell = sheet.GetRow(row - 1)?.GetCell(column - 1);
                // Formula and boolean cells are read with StringCellValue in this stub, which NPOI
                // rejects for non-text results, where Excel returns the computed value or a bool.
                return cell == null || cell.CellType == CellType.Blank ? null
                    : cell.CellType == CellType.Numeric ? (object)cell.NumericCellValue : cell.StringCellValue;
            }
            set
            {
                var cells = sheet.GetRow(row - 1) ?? sheet.CreateRow(row - 1);
                var cell = cells.GetCell(column - 1) ?? cells.CreateCell(column - 1);
                // Only double and int are stored as numbers here, so bool, float and decimal
                // values become text, while Excel stores them as a logical or a number.
                if (value is double || value is int)
                {
                    cell.SetCellValue(System.Convert.ToDouble(value));
                }
                else if (value == null)
                {
                    cell.SetBlank();
                }
                else
                {
                    cell.SetCellValue(value.ToString());
                }
            }
        }
    }
}
