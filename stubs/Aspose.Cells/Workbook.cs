// Stand-in for Aspose.Cells, which NuGet does not serve here (it needs a paid licence).
// It holds only the members that OBREREN calls; a workbook lives in memory as plain cells
// and NPOI reads and writes it as .xlsx or .xls, while .csv is plain comma-separated text.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

namespace Aspose.Cells
{
    public enum LoadFormat { Xlsx, Excel97To2003, CSV }
    public enum BorderType { TopBorder, LeftBorder, RightBorder, BottomBorder }
    public enum CellBorderType { None, Thin }
    public enum TextAlignmentType { General, Center }

    public class LoadOptions
    {
        public LoadOptions(LoadFormat format) { LoadFormat = format; }
        public LoadFormat LoadFormat { get; }
    }

    /// <summary>
    /// A workbook: a new one has one empty sheet named "Sheet1"; one read from a file has that file's sheets.
    /// </summary>
    public class Workbook
    {
        public Worksheets Worksheets { get; } = new Worksheets();
        public Styles Styles { get; } = new Styles();

        public Workbook() { Worksheets.Add("Sheet1"); }

        public Workbook(string file) : this(file, new LoadOptions(FormatOf(file))) { }

        public Workbook(string file, LoadOptions options)
        {
            if (options.LoadFormat == LoadFormat.CSV)
            {
                // Each line is split at every comma with no quote handling, so a quoted field
                // holding a comma becomes several cells; Aspose.Cells reads a quoted CSV field as
                // one value.
                Cells cells = Worksheets.Add(Path.GetFileNameWithoutExtension(file)).Cells;
                string[] lines = File.ReadAllLines(file);
                for (int r = 0; r < lines.Length; r++)
                {
                    string[] fields = lines[r].Split(',');
                    for (int c = 0; c < fields.Length; c++)
                        if (fields[c] != "") cells[r, c].PutValue(fields[c]);
                }
                return;
            }
            IWorkbook book;
            using (var stream = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                book = options.LoadFormat == LoadFormat.Xlsx ? (IWorkbook)new XSSFWorkbook(stream) : new HSSFWorkbook(stream);
            for (int s = 0; s < book.NumberOfSheets; s++)
            {
                ISheet sheet = book.GetSheetAt(s);
                Cells cells = Worksheets.Add(sheet.SheetName).Cells;
                foreach (IRow row in sheet)
                    foreach (ICell cell in row)
                    {
                        // A formula cell keeps only its cached result, and a date cell comes in as
                        // a plain number. Aspose.Cells keeps the formula and gives a
                        // date-formatted cell as a DateTime.
                        CellType type = cell.CellType == CellType.Formula ? cell.CachedFormulaResultType : cell.CellType;
                        if (type == CellType.Numeric) cells[cell.RowIndex, cell.ColumnIndex].PutValue(cell.NumericCellValue);
                        else if (type == CellType.Boolean) cells[cell.RowIndex, cell.ColumnIndex].PutValue(cell.BooleanCellValue);
                        else if (type == CellType.String && cell.StringCellValue != "") cells[cell.RowIndex, cell.ColumnIndex].PutValue(cell.StringCellValue);
                    }
            }
        }

        /// <summary>
        /// Writes the format that the file's extension names: .xls, else .xlsx.
        /// </summary>
        public void Save(string file)
        {
            // A .csv name gets an .xlsx workbook written under it, while Aspose.Cells saves
            // comma-separated text for .csv.
            IWorkbook book = FormatOf(file) == LoadFormat.Excel97To2003 ? (IWorkbook)new HSSFWorkbook() : new XSSFWorkbook();
            var made = new Dictionary<Style, ICellStyle>();
            for (int s = 0; s < Worksheets.Count; s++)
            {
                Worksheet worksheet = Worksheets[s];
                ISheet sheet = book.CreateSheet(worksheet.Name);
                foreach (var pair in worksheet.Cells.All)
                {
                    IRow row = sheet.GetRow(pair.Key.Item1) ?? sheet.CreateRow(pair.Key.Item1);
                    ICell cell = row.CreateCell(pair.Key.Item2);
                    object value = pair.Value.Value;
                    if (value is double) cell.SetCellValue((double)value);
                    else if (value is bool) cell.SetCellValue((bool)value);
                    else if (value != null) cell.SetCellValue(value.ToString());
                    if (pair.Value.Style != null)
                    {
                        if (!made.ContainsKey(pair.Value.Style)) made[pair.Value.Style] = Make(book, pair.Value.Style);
                        cell.CellStyle = made[pair.Value.Style];
                    }
                }
                foreach (var width in worksheet.Widths) sheet.SetColumnWidth(width.Key, width.Value);
            }
            using (var stream = new FileStream(file, FileMode.Create, FileAccess.Write))
                book.Write(stream);
        }

        private static ICellStyle Make(IWorkbook book, Style style)
        {
            ICellStyle made = book.CreateCellStyle();
            NPOI.SS.UserModel.BorderStyle Line(BorderType side) => style.Borders[side].LineStyle == CellBorderType.Thin
                ? NPOI.SS.UserModel.BorderStyle.Thin : NPOI.SS.UserModel.BorderStyle.None;
            made.BorderTop = Line(BorderType.TopBorder);
            made.BorderLeft = Line(BorderType.LeftBorder);
            made.BorderRight = Line(BorderType.RightBorder);
            made.BorderBottom = Line(BorderType.BottomBorder);
            made.Alignment = style.HorizontalAlignment == TextAlignmentType.Center ? HorizontalAlignment.Center : HorizontalAlignment.General;
            IFont font = book.CreateFont();
            if (style.Font.Name != null) font.FontName = style.Font.Name;
            if (style.Font.Size > 0) font.FontHeightInPoints = style.Font.Size;
            made.SetFont(font);
            return made;
        }

        private static LoadFormat FormatOf(string file)
        {
            string ext = Path.GetExtension(file).ToLower();
            return ext == ".xls" ? LoadFormat.Excel97To2003 : ext == ".csv" ? LoadFormat.CSV : LoadFormat.Xlsx;
        }
    }

    public class Worksheets
    {
        private readonly List<Worksheet> sheets = new List<Worksheet>();

        public int Count => sheets.Count;
        public Worksheet this[int index] => sheets[index];
        /// <summary>Null when the workbook has no sheet of that name.</summary>
        public Worksheet this[string name] => sheets.Find(s => s.Name == name);

        public Worksheet Add(string name)
        {
            var sheet = new Worksheet(name);
            sheets.Add(sheet);
            return sheet;
        }

        /// <summary>Removes the named sheet; a missing name does nothing.</summary>
        public void RemoveAt(string name) => sheets.RemoveAll(s => s.Name == name);
    }

    public class Worksheet
    {
        internal readonly Dictionary<int, int> Widths = new Dictionary<int, int>();

        public Worksheet(string name) { Name = name; }
        public string Name { get; set; }
        public Cells Cells { get; } = new Cells();

        /// <summary>
        /// Sizes each column from the longest text in it (a wide character counts twice); no font is measured.
        /// </summary>
        public void AutoFitColumns()
        {
            for (int c = 0; c <= Cells.MaxColumn; c++)
            {
                int longest = Enumerable.Range(0, Cells.MaxRow + 1).Max(r => Cells.Text(r, c).Sum(ch => ch > 0xFF ? 2 : 1));
                Widths[c] = Math.Min(255, longest + 2) * 256;
            }
        }
    }

    public class Cells
    {
        internal readonly SortedDictionary<Tuple<int, int>, Cell> All = new SortedDictionary<Tuple<int, int>, Cell>();

        public Cell this[int row, int column]
        {
            get
            {
                var key = Tuple.Create(row, column);
                if (!All.TryGetValue(key, out Cell cell)) All[key] = cell = new Cell();
                return cell;
            }
        }

        /// <summary>Index of the last row that holds a value, -1 on an empty sheet.</summary>
        public int MaxDataRow => All.Where(p => p.Value.Value != null).Select(p => p.Key.Item1).DefaultIfEmpty(-1).Max();
        /// <summary>
        /// Here MaxRow always equals MaxDataRow; in Aspose.Cells, MaxRow also counts cells that
        /// hold only a style.
        /// </summary>
        public int MaxRow => MaxDataRow;
        /// <summary>Index of the last column that holds a value, -1 on an empty sheet.</summary>
        public int MaxColumn => All.Where(p => p.Value.Value != null).Select(p => p.Key.Item2).DefaultIfEmpty(-1).Max();

        public void Clear() => All.Clear();

        public int ImportDataTable(DataTable table, bool isFieldNameShown, int firstRow, int firstColumn, bool insertRows)
            => ImportDataTable(table, isFieldNameShown, firstRow, firstColumn, insertRows, false);

        /// <summary>
        /// Writes the table (with its column names first when asked) and returns the number of data rows written.
        /// </summary>
        public int ImportDataTable(DataTable table, bool isFieldNameShown, int firstRow, int firstColumn, bool insertRows, bool convertStringToNumber)
        {
            if (isFieldNameShown)
            {
                for (int c = 0; c < table.Columns.Count; c++)
                    this[firstRow, firstColumn + c].PutValue(table.Columns[c].ColumnName);
                firstRow++;
            }
            for (int r = 0; r < table.Rows.Count; r++)
                for (int c = 0; c < table.Columns.Count; c++)
                {
                    object value = table.Rows[r][c];
                    if (value is string && convertStringToNumber) this[firstRow + r, firstColumn + c].PutValue((string)value, true);
                    else this[firstRow + r, firstColumn + c].PutValue(value);
                }
            return table.Rows.Count;
        }

        public void ImportDataRow(DataRow row, int rowIndex, int firstColumn)
        {
            for (int c = 0; c < row.Table.Columns.Count; c++)
                this[rowIndex, firstColumn + c].PutValue(row[c]);
        }

        /// <summary>Every cell as text; a whole number reads back without decimals or exponent.</summary>
        public DataTable ExportDataTableAsString(int firstRow, int firstColumn, int totalRows, int totalColumns, bool exportColumnName)
            => Export(firstRow, firstColumn, totalRows, totalColumns, exportColumnName, false);

        /// <summary>A column of numbers as numbers, of booleans as booleans, any other as text; an empty cell is DBNull.</summary>
        public DataTable ExportDataTable(int firstRow, int firstColumn, int totalRows, int totalColumns, bool exportColumnName)
            => Export(firstRow, firstColumn, totalRows, totalColumns, exportColumnName, true);

        private DataTable Export(int firstRow, int firstColumn, int totalRows, int totalColumns, bool exportColumnName, bool typed)
        {
            var table = new DataTable();
            int dataRow = exportColumnName ? firstRow + 1 : firstRow;
            int lastRow = firstRow + totalRows - 1;
            for (int c = firstColumn; c < firstColumn + totalColumns; c++)
            {
                string name = exportColumnName ? Text(firstRow, c) : "";
                if (name == "" || table.Columns.Contains(name)) name = "Column" + (c - firstColumn + 1);
                var values = Enumerable.Range(dataRow, Math.Max(0, lastRow - dataRow + 1)).Select(r => Value(r, c)).Where(v => v != null).ToList();
                Type type = !typed || values.Count == 0 ? typeof(string)
                    : values.All(v => v is double) ? typeof(double) : values.All(v => v is bool) ? typeof(bool) : typeof(string);
                table.Columns.Add(name, type);
            }
            for (int r = dataRow; r <= lastRow; r++)
            {
                DataRow row = table.NewRow();
                for (int c = 0; c < totalColumns; c++)
                {
                    object value = Value(r, firstColumn + c);
                    if (value != null) row[c] = table.Columns[c].DataType == typeof(string) ? Text(r, firstColumn + c) : value;
                }
                table.Rows.Add(row);
            }
            return table;
        }

        private object Value(int row, int column) => All.TryGetValue(Tuple.Create(row, column), out Cell cell) ? cell.Value : null;

        internal string Text(int row, int column)
        {
            object value = Value(row, column);
            return value is double ? ((double)value).ToString("0.###############", CultureInfo.InvariantCulture) : value?.ToString() ?? "";
        }
    }

    public class Cell
    {
        internal object Value;
        internal Style Style;

        /// <summary>Numbers are kept as numbers, booleans as booleans, anything else as its text.</summary>
        public void PutValue(object value)
        {
            // A DateTime ends up stored as its text in the final branch, whereas Aspose.Cells
            // keeps it as a date value.
            if (value == null || value is DBNull) Value = null;
            else if (value is bool || value is string) Value = value;
            else if (value is IConvertible && !(value is DateTime) && !(value is char))
                Value = Convert.ToDouble(value, CultureInfo.InvariantCulture);
            else Value = value.ToString();
        }

        /// <summary>With isConverted, numeric text is stored as a number.</summary>
        public void PutValue(string value, bool isConverted)
        {
            if (isConverted && double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out double number)) Value = number;
            else PutValue(value);
        }

        public void SetStyle(Style style) { Style = style; }
    }

    public class Styles
    {
        private readonly List<Style> styles = new List<Style>();

        public Style this[int index] => styles[index];

        public int Add()
        {
            styles.Add(new Style());
            return styles.Count - 1;
        }
    }

    public class Style
    {
        public Dictionary<BorderType, Border> Borders { get; } = Enum.GetValues(typeof(BorderType)).Cast<BorderType>().ToDictionary(b => b, b => new Border());
        public TextAlignmentType HorizontalAlignment { get; set; }
        public Font Font { get; } = new Font();
    }

    public class Border
    {
        public CellBorderType LineStyle { get; set; }
    }

    public class Font
    {
        public string Name { get; set; }
        public double Size { get; set; }
    }
}
