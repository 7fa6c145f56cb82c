using System;
using System.Data;
using System.IO;
using OBREREN.Common;

namespace OBREREN.Tests
{
    /// <summary>
    /// Test input: a fresh folder, and workbooks written one sheet per call through ExcelHelper.
    /// </summary>
    internal static class TestFiles
    {
        internal static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// Writes one sheet: tab-separated column names, then tab-separated rows; numeric text is stored as numbers.
        /// </summary>
        internal static void Sheet(string file, string name, string header, params string[] rows)
        {
            var table = new DataTable();
            foreach (string column in header.Split('\t')) table.Columns.Add(column);
            foreach (string row in rows) table.Rows.Add(row.Split('\t'));
            ExcelHelper.DataTableToExcel(table, file, name, true, true);
        }

        /// <summary>
        /// A project workbook with two wells; W1's trajectory runs in straight segments through
        /// MD 0/1000/2000/3000/4000/5000, its layer 1 has one perforation, layer 2 two, and layer 3,
        /// in the last segment, one.
        /// </summary>
        internal static string ProjectWorkbook(string folder)
        {
            string file = Path.Combine(folder, "project.xlsx");
            Sheet(file, "工程信息", "ID\t客户ID\t工程名称\t地理位置\t构造位置\t监测类型\tX\tY\tZ\t经度\t纬度\t海拔\t坐标系\t东\t南\t西\t北\t顶\t底",
                "1\t7\t测试工程\t四川\t川南\t压裂\t1000\t2000\t300\t104.1\t30.6\t500\t北京54\t500\t-500\t-500\t500\t0\t3000");
            Sheet(file, "井信息", "ID\t井名\t井型\t井别\t方位\t目标",
                "1\tW1\t水平井\t生产井\t90\t层", "2\tW2\t斜井\t勘探井\t45\t射孔段");
            Sheet(file, "台站方案_1", "ID\t名称\tX\tY\tZ\t经度\t纬度",
                "1\t1\t-100\t-100\t0\t104.1\t30.6", "2\t2\t100\t-100\t0\t104.2\t30.6", "3\t3\t0\t100\t0\t104.1\t30.6789");
            foreach (string well in new[] { "W1", "W2" })
            {
                Sheet(file, well + "_井斜数据", "ID\tMD\t井斜\t方位\tZ\t水平位移\tY\tX\t闭合距\t狗腿度",
                    "1\t0\t0\t0\t0\t0\t0\t0\t0\t0", "2\t1000\t10\t60\t1000\t111.8\t50\t100\t111.8\t1",
                    "3\t2000\t60\t60\t1800\t559\t250\t500\t559\t2", "4\t3000\t90\t63\t2000\t1453.4\t650\t1300\t1453.4\t1",
                    "5\t4000\t90\t63\t2000\t2571.5\t1150\t2300\t2571.5\t0", "6\t5000\t90\t63\t2000\t3689.5\t1650\t3300\t3689.5\t0");
                Sheet(file, well + "_层位信息", "层号\t底界\t顶界\t长度\t桥塞\t管柱\t射孔号\t射孔顶\t射孔底\t射孔长\t射孔时间",
                    "1\t2500\t2300\t200\t2550\t2250\t1\t2350\t2400\t50\t0",
                    "2\t3500\t3100\t400\t3550\t3050\t1\t3150\t3200\t50\t2024-03-15 10:00",
                    "\t\t\t\t\t\t2\t3400\t3450\t50\t", "3\t4600\t4200\t400\t4650\t4150\t1\t4300\t4350\t50\t0");
                Sheet(file, well + "_监测信息", "层号\t射孔号\t任务号\t开始\t结束",
                    "1\t1\t1\t202403151000\t202403151200", "2\t1\t2\t202403161000\t202403161330");
                Sheet(file, well + "_速度模型", "序号\t顶深\t底深\t速度", well + "\t\t\t", "1\t0\t1500\t2500", "2\t1500\t4000\t3500");
            }
            return file;
        }
    }
}
