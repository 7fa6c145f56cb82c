/*
 * Wraps Aspose.Cells to write a DataTable to a named sheet, append one DataRow to a sheet, and
 * read every sheet or one sheet back into DataTables. The writers load the workbook at fileName if
 * it exists, or start a new one, and save back to the same path. The writers and the single-sheet
 * reader catch exceptions and print the message to the console, but the all-sheets reader lets
 * them propagate.
 */
using System;
using System.Data;
using System.IO;
using Aspose.Cells;
using System.Collections.Generic;
namespace OBREREN.Common
{
    /// <summary>
    /// 基于《Aspose.Cells》的Excel帮助类
    /// </summary>
    public class ExcelHelper
    {
        /// <summary>
        /// DataTable导出到Excel文件,若文件存在则新建表sheetName的方式导出到已有文件中。
        /// </summary>
        /// <param name="data">数据表</param>
        /// <param name="fileName">文件名</param>
        /// <param name="sheetName">页名</param>
        /// <param name="isColumnNameWritten">导出的时候是否要表头</param>
        /// <param name="convertStringToNumber">数字、日期被内部转化为了字符串，从Excel（xls，xlsx）重新提取出来的时候，
        /// 可以选择是否将所有数字、日期类型都转化为字符串类型</param>
        /// <returns>导出数据行数</returns>
        public static int DataTableToExcel(DataTable data, string fileName, string sheetName, bool isColumnNameWritten, bool convertStringToNumber)
        {
            // Stays -1 when sheetName is null, because no sheet is chosen, or when an exception is
            // caught.
            int count = -1;
            try
            {
                //清除excel中的数据、批注和格式
                Workbook book;
                // Loading an existing file keeps its other sheets when it is saved again.
                if (File.Exists(fileName)) book = new Workbook(fileName);
                else book = new Workbook();

                Worksheet sheet = null;
                if (sheetName != null)
                {
                    // A new workbook's default sheet and any old sheet with this name are removed,
                    // so the data lands on a newly added sheet; an existing file keeps its other sheets.
                    if (!File.Exists(fileName)) book.Worksheets.RemoveAt("Sheet1");
                    book.Worksheets.RemoveAt(sheetName);
                    sheet = book.Worksheets.Add(sheetName);
                }
                if (sheet != null)
                {
                    sheet.Cells.Clear();
                    //导入数据，并允许将字符串转换为数字导入
                    count = sheet.Cells.ImportDataTable(data, isColumnNameWritten, 0, 0, false, convertStringToNumber);
                    // Saving replaces the file at fileName with the whole workbook.
                    book.Save(fileName);
                }
            }
            catch (Exception er)
            {
                Console.WriteLine(er.Message);
            }
            return count;
        }

        /// <summary>
        /// Same steps as the overload above, but imports without the string-to-number option.
        /// </summary>
        public static int DataTableToExcel(DataTable data, string fileName, string sheetName, bool isColumnNameWritten)
        {
            int count = -1;
            try
            {
                //清除excel中的数据、批注和格式
                Workbook book;
                if (File.Exists(fileName)) book = new Workbook(fileName);
                else book = new Workbook();

                Worksheet sheet = null;
                if (sheetName != null)
                {
                    if (!File.Exists(fileName)) book.Worksheets.RemoveAt("Sheet1");
                    book.Worksheets.RemoveAt(sheetName);
                    sheet = book.Worksheets.Add(sheetName);
                }
                if (sheet != null)
                {
                    sheet.Cells.Clear();
                    //导入数据
                    count = sheet.Cells.ImportDataTable(data, isColumnNameWritten, 0, 0, false);
                    book.Save(fileName);
                }
            }
            catch (Exception er)
            {
                Console.WriteLine(er.Message);
            }
            return count;
        }
        /// <summary>
        /// 在表格末尾追加写入一行数据
        /// </summary>
        /// <param name="dataRow">数据行</param>
        /// <param name="fileName">文件名</param>

        /// <param name="sheetName">页名</param>
        public static void AddOneRowToExcel(DataRow dataRow, string fileName, string sheetName)
        {
            try
            {
                Workbook book;
                //如果没有文件就新建，否则使用旧文件
                if (File.Exists(fileName)) book = new Workbook(fileName);
                else book = new Workbook();
                Worksheet sheet = null;

                //未指定页名则使用第一页
                if (sheetName == null)
                {
                    sheet = book.Worksheets[0];
                }
                else
                {
                    // A null sheet from the indexer, as for a name with no sheet, skips the write.
                    sheet = book.Worksheets[sheetName];
                }
                if (sheet != null)
                {
                    //实现记录，新数据自动排列一行插入
                    //导入数据
                    sheet.Cells.ImportDataRow(dataRow, sheet.Cells.MaxDataRow + 1, 0);
                    book.Save(fileName);
                }
            }
            catch (Exception er)
            {
                Console.WriteLine(er.Message);
            }

        }
        /// <summary>
        /// 导入Excel文件所有表格到DataTable
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="isFirstRowColumnName"></param>
        /// <returns></returns>
        public static List<DataTable> ExcelToDataTable(string fileName, bool isFirstRowColumnName)
        {
            DataTable dataTable = new DataTable();
            List<DataTable> dataTableList = new List<DataTable>();
            Workbook workbook = null;
            FileInfo fileInfo = new FileInfo(fileName);
            // The file extension chooses the load format: .xlsx, .xls or .csv; any other extension
            // leaves workbook null and returns an empty list.
            if (fileInfo.Extension.ToLower().Equals(".xlsx"))
            {
                workbook = new Workbook(fileName, new LoadOptions(LoadFormat.Xlsx));
            }
            else if (fileInfo.Extension.ToLower().Equals(".xls"))
            {
                workbook = new Workbook(fileName, new LoadOptions(LoadFormat.Excel97To2003));
            }
            else if (fileInfo.Extension.ToLower().Equals(".csv"))
            {
                workbook = new Workbook(fileName, new LoadOptions(LoadFormat.CSV));
            }
            if (workbook != null)
            {
                Worksheet worksheet = null;
                if (workbook.Worksheets.Count > 0)
                {
                    for (int i = 0; i < workbook.Worksheets.Count; i++)
                    {
                        worksheet = workbook.Worksheets[i];
                        // Each sheet is read from its first cell to its last used row and column,
                        // with every value as a string, and the table takes the sheet's name.
                        dataTable = worksheet.Cells.ExportDataTableAsString(0, 0, worksheet.Cells.MaxRow + 1, worksheet.Cells.MaxColumn + 1, isFirstRowColumnName);
                        dataTable.TableName = worksheet.Name;
                        dataTableList.Add(dataTable);
                    }
                    return dataTableList;
                }
            }
            else
            {
                return dataTableList;
            }
            return dataTableList;

        }
        /// <summary>
        /// 导入Excel文件指定表格到DataTable
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="isFirstRowColumnName"></param>
        /// <param name="sheetName"></param>
        /// <returns></returns>
        public static DataTable ExcelToDataTable(string fileName, string sheetName, bool isFirstRowColumnName)
        {
            DataTable dataTable = new DataTable();


            try
            {
                Workbook workbook = null;
                FileInfo fileInfo = new FileInfo(fileName);
                // Only .xlsx and .xls are loaded here; .csv and other extensions return an empty
                // DataTable.
                if (fileInfo.Extension.ToLower().Equals(".xlsx"))
                {
                    workbook = new Workbook(fileName, new LoadOptions(LoadFormat.Xlsx));
                }
                else if (fileInfo.Extension.ToLower().Equals(".xls"))
                {
                    workbook = new Workbook(fileName, new LoadOptions(LoadFormat.Excel97To2003));
                }
                if (workbook != null)
                {
                    Worksheet worksheet = null;
                    if (sheetName != null)
                    {
                        // A null sheetName selects the first sheet instead.
                        worksheet = workbook.Worksheets[sheetName];
                    }
                    else
                    {
                        worksheet = workbook.Worksheets[0];
                    }
                    if (worksheet != null)
                    {
                        // Unlike the all-sheets reader, this export keeps cell types rather than
                        // converting values to strings.
                        dataTable = worksheet.Cells.ExportDataTable(0, 0, worksheet.Cells.MaxRow + 1, worksheet.Cells.MaxColumn + 1, isFirstRowColumnName);
                        return dataTable;
                    }
                }
                else
                {
                    return dataTable;
                }
            }
            catch (Exception er)
            {
                Console.WriteLine(er.Message);
            }
            return dataTable;

        }


    }
}
