// Stand-in for GemBox.Spreadsheet: workbook, sheets, cells, column style and width, handed on to
// ClosedXML. SetLicense takes the key and unlocks nothing.
using System;
using ClosedXML.Excel;

namespace GemBox.Spreadsheet
{
    public enum HorizontalAlignmentStyle { General, Left, Center, Right }

    public enum LengthUnit { Pixel, Point, ZeroCharacterWidth }

    public static class SpreadsheetInfo
    {
        /// <summary>Takes the licence key as the code gives it; nothing here depends on it.</summary>
        public static void SetLicense(string serialKey) { }
    }

    public class ExcelFile
    {
        internal readonly XLWorkbook Book = new XLWorkbook();

        public ExcelFile() { Worksheets = new ExcelWorksheetCollection(this); }

        public ExcelWorksheetCollection Worksheets { get; private set; }

        /// <summary>
        /// The workbook is always written through ClosedXML, so only the Excel formats ClosedXML
        /// writes can be saved; GemBox.Spreadsheet also saves formats such as XLS, CSV and PDF.
        /// </summary>
        public void Save(string path) { Book.SaveAs(path); }
    }

    public class ExcelWorksheetCollection
    {
        readonly ExcelFile file;
        internal ExcelWorksheetCollection(ExcelFile file) { this.file = file; }

        public ExcelWorksheet Add(string name) { return new ExcelWorksheet(file.Book.Worksheets.Add(name)); }
    }

    public class ExcelWorksheet
    {
        internal ExcelWorksheet(IXLWorksheet sheet)
        {
            Cells = new CellRange(sheet);
            Columns = new ExcelColumnCollection(sheet);
        }

        public CellRange Cells { get; private set; }
        public ExcelColumnCollection Columns { get; private set; }
    }

    /// <summary>Zero-based [row, column] access to the cells of a sheet.</summary>
    public class CellRange
    {
        readonly IXLWorksheet sheet;
        internal CellRange(IXLWorksheet sheet) { this.sheet = sheet; }

        public ExcelCell this[int row, int column] { get { return new ExcelCell(sheet.Cell(row + 1, column + 1)); } }
    }

    public class ExcelCell
    {
        readonly IXLCell cell;
        internal ExcelCell(IXLCell cell) { this.cell = cell; Style = new CellStyle(cell.Style); }

        public CellStyle Style { get; private set; }

        public object Value
        {
            // Every value that is not blank comes back as its string form, so numbers and dates
            // read back as text; GemBox.Spreadsheet returns them as typed values.
            get { return cell.Value.IsBlank ? null : cell.Value.ToString(); }
            set
            {
                if (value is Enum) value = value.ToString();
                cell.Value = XLCellValue.FromObject(value);
            }
        }
    }

    public class ExcelColumnCollection
    {
        readonly IXLWorksheet sheet;
        internal ExcelColumnCollection(IXLWorksheet sheet) { this.sheet = sheet; }

        public ExcelColumn this[int column] { get { return new ExcelColumn(sheet.Column(column + 1)); } }
    }

    public class ExcelColumn
    {
        readonly IXLColumn column;
        internal ExcelColumn(IXLColumn column) { this.column = column; Style = new CellStyle(column.Style); }

        public CellStyle Style { get; private set; }

        /// <summary>Sets the width; pixels are turned into character widths of the default font (7 px each plus 5 px padding).</summary>
        public void SetWidth(double width, LengthUnit unit)
        {
            switch (unit)
            {
                case LengthUnit.Pixel: column.Width = Math.Max(0, (width - 5) / 7); break;
                case LengthUnit.Point: column.Width = Math.Max(0, (width * 96 / 72 - 5) / 7); break;
                default: column.Width = width; break;
            }
        }

        /// <summary>Fits the width to the contents, scaled by the factor.</summary>
        public void AutoFit(double scaling)
        {
            column.AdjustToContents();
            column.Width *= scaling;
        }
    }

    public class CellStyle
    {
        readonly IXLStyle style;
        internal CellStyle(IXLStyle style) { this.style = style; }

        public string NumberFormat
        {
            get { return style.NumberFormat.Format; }
            set { style.NumberFormat.Format = value; }
        }

        public bool WrapText
        {
            get { return style.Alignment.WrapText; }
            set { style.Alignment.WrapText = value; }
        }

        public HorizontalAlignmentStyle HorizontalAlignment
        {
            get { return (HorizontalAlignmentStyle)Enum.Parse(typeof(HorizontalAlignmentStyle), style.Alignment.Horizontal.ToString()); }
            set { style.Alignment.Horizontal = (XLAlignmentHorizontalValues)Enum.Parse(typeof(XLAlignmentHorizontalValues), value.ToString()); }
        }
    }
}
