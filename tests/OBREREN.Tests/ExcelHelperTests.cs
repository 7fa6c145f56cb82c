/*
 * Checks, for both .xlsx and .xls, that ExcelHelper writes a DataTable to a workbook, adds further
 * sheets and single rows, and reads the sheets back, either all at once or one sheet by name.
 */
using System.Data;
using System.IO;
using OBREREN.Common;
using Xunit;

namespace OBREREN.Tests
{
    public class ExcelHelperTests
    {
        [Theory]
        [InlineData(".xlsx")]
        [InlineData(".xls")]
        public void TableWrittenAndAppendedReadsBack(string extension)
        {
            string file = Path.Combine(TestFiles.NewFolder(), "table" + extension);
            var table = new DataTable();
            table.Columns.Add("ID", typeof(int));
            table.Columns.Add("Name", typeof(string));
            table.Columns.Add("Depth", typeof(double));
            table.Rows.Add(1, "A", 2000.5);
            // When all sheets are read back, this twelve-digit double comes out as the text
            // 202403151430; reading a single sheet types the Depth column as double.
            table.Rows.Add(2, "B", 202403151430);

            Assert.Equal(2, ExcelHelper.DataTableToExcel(table, file, "Sheet1", true));
            Assert.Equal(2, ExcelHelper.DataTableToExcel(table, file, "first", true));
            Assert.Equal(2, ExcelHelper.DataTableToExcel(table, file, "second", true, true));
            DataRow extra = table.NewRow();
            extra.ItemArray = new object[] { 3, "C", 7.25 };
            // AddOneRowToExcel adds its row after the two rows already in first, leaving that
            // sheet with three.
            ExcelHelper.AddOneRowToExcel(extra, file, "first");

            // An existing sheet with the default name keeps its data.
            var all = ExcelHelper.ExcelToDataTable(file, true);
            Assert.Equal(new[] { "Sheet1", "first", "second" }, all.ConvertAll(t => t.TableName));
            Assert.Equal(2, all[0].Rows.Count);
            Assert.Equal(3, all[1].Rows.Count);
            Assert.Equal("202403151430", all[1].Rows[1]["Depth"]);
            Assert.Equal("C", all[1].Rows[2]["Name"]);
            Assert.Equal(2, all[2].Rows.Count);

            DataTable one = ExcelHelper.ExcelToDataTable(file, "first", true);
            Assert.Equal(typeof(double), one.Columns["Depth"].DataType);
            Assert.Equal(7.25, one.Rows[2]["Depth"]);
            // A sheet name that is not in the workbook gives an empty table, not an exception.
            Assert.Empty(ExcelHelper.ExcelToDataTable(file, "none", true).Rows);
        }
    }
}
