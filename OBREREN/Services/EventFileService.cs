/*
 * Loads event records from text files into the event lists of a well's monitoring tasks, and
 * writes event lists out as tab-separated text, an Excel sheet or space-separated lines.
 * AddMmEvents picks the reader by file extension. For .pos files the name carries the ids. A .pin
 * file either goes whole into the first task or is read by ReadEventDataFromNewPin, which finds
 * the target task from the file's first line. The .pos and .pin readers all split a time field at
 * its first '.' into whole Second and Millisecond integers. The class holds no fields, so calls
 * share only the ProjectFile passed in, and each read replaces a task's MmEventList rather than
 * adding to it.
 */
using Aspose.Cells;
using OBREREN.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;

namespace OBREREN.Services
{
    public class EventFileService
    {
        /// <summary>
        /// Reads one event file into the task lists of proj.wells[wellIndex]. The extension is
        /// compared case-sensitively, so ".POS" falls to the default branch and nothing is read.
        /// </summary>
        public void AddMmEvents(string file, ProjectFile proj, int wellIndex)
        {
            string exten = Path.GetExtension(file);
            switch (exten)
            {
                case ".pos":
                    {
                        var fnArr = Path.GetFileNameWithoutExtension(file).Split('_');
                        // A name such as "run_3_7.pos" splits into ["run","3","7"], giving 3 from
                        // the second part and 7 as the task id. A name with two or fewer parts,
                        // such as "run_3.pos", goes to the else branch.
                        if (fnArr.Length > 2)
                        {
                            if (!int.TryParse(fnArr[1], out int li))
                                return;
                            if (!int.TryParse(fnArr[2], out int mi))
                                return;
                            var layer = proj.wells[wellIndex].layers.Find(mil => mil.LayerID == li);
                            // A file whose task the well does not have is ignored, like a name that
                            // does not parse.
                            var moni = proj.wells[wellIndex].monitoringTasks.Find(mt => mt.MoniID == mi);
                            if (moni == null)
                                return;
                            // Assigning a new list drops any events the task held before.
                            moni.MmEventList = ReadPosEventData(file,li, mi);
                        }
                        else
                        {
                            // With no underscore-separated ids, the events go to the first task; a
                            // well with no tasks throws ArgumentOutOfRangeException here.
                            var moni = proj.wells[wellIndex].monitoringTasks[0];
                            moni.MmEventList = ReadPosEventData(file,0, 0);
                        }
                    }
                    break;
                case ".pin":
                    // The test is a case-sensitive search for "all" in the file name; directory
                    // names are not searched.
                    if (Path.GetFileName(file).Contains("all"))//任务一涵盖所有事件一次性读取
                    {
                        // The returned list replaces the first task's events. The per-line task
                        // ids in the file do not route events to other tasks.
                        proj.wells[wellIndex].monitoringTasks[0].MmEventList = ReadAllEventData(file, proj);
                    }
                    else
                    {
                        ReadEventDataFromNewPin(file, proj, wellIndex);
                       
                    }
                    break;
                // Nothing is read for .index files or for any other extension.
                case ".index":
                    break;
                default:
                    break;
            }
        }


        /// <summary>
        /// Replaces the event list of one task, chosen from the first line only, with every line of
        /// the file. Malformed numbers or missing fields throw, and the task may then be left
        /// holding a partly filled list.
        /// </summary>
        public void ReadEventDataFromNewPin(string fn, ProjectFile projectFile, int wellIndex)
        {
            StreamReader reader = new StreamReader(fn);
            string pinDataStr = reader.ReadToEnd();
            reader.Dispose();
            reader.Close();
            // Splitting on '\n' leaves a '\r' at the end of each line of a CRLF file; it ends up
            // on the last field, which the numeric parsers accept as trailing white space. Blank
            // lines are dropped, and Trim('\t') strips tabs only from the very start and end of
            // the whole text.
            string[] pinArr = pinDataStr.Trim('\t').Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
            if (pinArr.Length == 0)
                return;
            // Empty fields from doubled tabs are removed, so positions count only non-empty
            // fields. The test below needs at least five, or firstLine[4] throws.
            string[] firstLine = pinArr[0].Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (firstLine.Length == 0)
                return;
            // When the fifth field contains '.', it is read as a time, so each line starts with
            // one leading field, the task id, before X, Y, Z. Otherwise X, Y, Z come first and
            // the fifth and sixth fields of the first line hold the layer and task ids.
            if (firstLine[4].Contains("."))//开头是时间
            {
                // The task id comes from the first line's first field; ids on later lines are not
                // checked, so all lines land in this one task.
                int mi = int.Parse(firstLine[0]);
                // This layout holds no layer id, so the task is found by its MoniID alone; with no
                // such task, moni is null and the next line throws.
                var moni = projectFile.wells[wellIndex].monitoringTasks.Find(mil => mil.MoniID == mi);
                moni.MmEventList = new List<MmEvent>();
                // Field layout for this form: 0 task id, 1–3 X Y Z, 4 time, 5 Cnt, 6 HoriError, 7
                // VertError, 8 RMS, and 9 onward phase pairs written as name:integer.
                for (int i = 0; i < pinArr.Length; i++)
                {
                    var temp = pinArr[i].Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
                    MmEvent mme = new MmEvent();
                    mme.X = float.Parse(temp[1]);
                    mme.Y = float.Parse(temp[2]);
                    mme.Z = float.Parse(temp[3]);
                    var timeStr = temp[4];
                    string heStr = "";
                    string decStr = "";
                    if (timeStr.Contains("."))
                    {
                        heStr = timeStr.Substring(0, timeStr.IndexOf('.'));
                        decStr = timeStr.Substring(timeStr.IndexOf('.') + 1, timeStr.Length - timeStr.IndexOf('.') - 1);
                    }
                    else
                    {
                        heStr = timeStr;
                        decStr = "0";
                    }
                    // The time "12.345" gives Second 12 and Millisecond 345, but "12.5" gives
                    // Millisecond 5 and "12.05" also gives 5, because the digits after '.' are
                    // read as a plain integer.
                    mme.Second = int.Parse(heStr);
                    mme.Millisecond = int.Parse(decStr);
                    mme.Cnt = float.Parse(temp[5]);
                    mme.HoriError = float.Parse(temp[6]);

                    mme.VertError = float.Parse(temp[7]);
                    mme.RMS = float.Parse(temp[8]);
                   
                    mme.Phases = new Dictionary<string, int>();
                    //PM=199:xx SN=80:xx
                    int more = temp.Length - 9;
                    if (more > 0)
                    {
                        for (int k = 0; k < more; k++)
                        {
                            var phaseArr = temp[9 + k].Split(':');
                            // Dictionary.Add throws on a phase name repeated within one line. A
                            // pair with no ':' throws IndexOutOfRangeException at phaseArr[1].
                            mme.Phases.Add(phaseArr[0], int.Parse(phaseArr[1]));
                        }
                    }
                    moni.MmEventList.Add(mme);
                }
                // Console output only. Coordinates are joined with no separator, so X 1.5, Y 2, Z
                // 3 prints as "1.523".
                Console.WriteLine($"文件为：OldPin文件,共{moni.MmEventList.Count}个事件");
                for (int i = 0; i < moni.MmEventList.Count; i++)
                {
                    Console.WriteLine($"{moni.MmEventList[i].X}{moni.MmEventList[i].Y}{moni.MmEventList[i].Z}");
                }
            }
            else
            {
                // Here the first line's fields 4 and 5 hold the layer and task ids, and the task
                // must match both. With no match, moni is null and the next line throws.
                int li = int.Parse(firstLine[4]);
                int mi = int.Parse(firstLine[5]);
                var moni = projectFile.wells[wellIndex].monitoringTasks.Find(mil => mil.MoniID == mi && mil.LayerID == li);
                moni.MmEventList = new List<MmEvent>();
                // Field layout for this form: 0–2 X Y Z, 3 time, 4–5 layer and task ids, 6
                // HoriError, 7 VertError, 9 Cnt, and 10 onward phase pairs. Field 8 is not read,
                // and RMS is not set.
                for (int i = 0; i < pinArr.Length; i++)
                {
                    var temp = pinArr[i].Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
                    MmEvent mme = new MmEvent();
                    mme.X = float.Parse(temp[0]);
                    mme.Y = float.Parse(temp[1]);
                    mme.Z = float.Parse(temp[2]);
                    var timeStr = temp[3];
                    string heStr = "";
                    string decStr = "";
                    if (timeStr.Contains("."))
                    {
                        heStr = timeStr.Substring(0, timeStr.IndexOf('.'));
                        decStr = timeStr.Substring(timeStr.IndexOf('.') + 1, timeStr.Length - timeStr.IndexOf('.') - 1);
                    }
                    else
                    {
                        heStr = timeStr;
                        decStr = "0";
                    }
                    mme.Second = int.Parse(heStr);
                    mme.Millisecond = int.Parse(decStr);
                    mme.HoriError = float.Parse(temp[6]);
                    mme.VertError = float.Parse(temp[7]);
                    mme.Cnt = float.Parse(temp[9]);

                    mme.Phases = new Dictionary<string, int>();
                    int more = temp.Length - 10;
                    if (more > 0)
                    {
                        for (int k = 0; k < more; k++)
                        {
                            var phaseArr = temp[10 + k].Split(':');
                            mme.Phases.Add(phaseArr[0], int.Parse(phaseArr[1]));
                        }
                    }
                    moni.MmEventList.Add(mme);
                }
                Console.WriteLine($"文件为：NewPin文件,共{moni.MmEventList.Count}个事件");
                for (int i = 0; i < moni.MmEventList.Count; i++)
                {
                    Console.WriteLine($"{moni.MmEventList[i].X}{moni.MmEventList[i].Y}{moni.MmEventList[i].Z}");
                }
            }
        }

        public void ReadEventDataFromOldPin(string fn, ProjectFile projectFile)
        {
        }

        /// <summary>
        /// 读最终清理出来的pin文件，就是台湾参与者清理后留下的所有定位到的事件
        /// </summary>
        /// <param name="fn"></param>
        /// <param name="proj"></param>
        /// <returns></returns>
        public List<MmEvent> ReadAllEventData(string fn, ProjectFile proj)
        {
            // Reads the same field layout as the second .pin form and returns the events without
            // assigning them to any task.
            List<MmEvent> mmEvents = new List<MmEvent>();
            StreamReader reader = new StreamReader(fn);
            while (reader.Peek() > -1)
            {
                string line = reader.ReadLine();
                // Only fully empty lines are skipped; a line holding just spaces reaches
                // float.Parse and throws.
                if (line == "") continue;
                string[] lineArr = line.Trim('\t').Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);

                MmEvent mme = new MmEvent();
                mme.X = float.Parse(lineArr[0]);
                mme.Y = float.Parse(lineArr[1]);
                mme.Z = float.Parse(lineArr[2]);
                var timeStr = lineArr[3];
                var secondStr = "";
                var millisecondStr = "";

                if (timeStr.Contains("."))
                {
                    secondStr = timeStr.Substring(0, timeStr.IndexOf('.'));
                    millisecondStr = timeStr.Substring(timeStr.IndexOf('.') + 1, timeStr.Length - timeStr.IndexOf('.') - 1);
                }
                else
                {
                    secondStr = timeStr;
                    millisecondStr = "0";
                }
                mme.Millisecond = int.Parse(millisecondStr);
                mme.Second = int.Parse(secondStr);
                // Fields 4 and 5 must parse as integers or the whole read throws, even though the
                // event does not keep them.
                int li = int.Parse(lineArr[4]);
                int mi = int.Parse(lineArr[5]);

                mme.HoriError = float.Parse(lineArr[6]);
                mme.VertError = float.Parse(lineArr[7]);
                mme.Cnt = float.Parse(lineArr[9]);

                // When a line has ten fields or fewer, more is zero or negative and no phases are
                // added.
                int more = lineArr.Length - 10;
                for (int i = 0; i < more; i++)
                {
                    var phaseArr = lineArr[10 + i].Split(':');

                    mme.Phases.Add(phaseArr[0], int.Parse(phaseArr[1]));
                }
                mmEvents.Add(mme);
            }
            reader.Dispose();
            reader.Close();

            return mmEvents;
        }

        /// <summary>
        /// 读pos文件 指定井和层位的库里面写出的事件位置文件
        /// 也可以读围岩速度等文件
        /// </summary>
        /// <param name="fn"></param>
        /// <returns></returns>
        public static List<MmEvent> ReadPosEventData(string fn, int moni, int layer)
        {
            // Returns events holding only X, Y, Z and the time. The file's first line is discarded
            // as a header before the loop.
            List<MmEvent> mmEvents = new List<MmEvent>();
            StreamReader reader = new StreamReader(fn);
            reader.ReadLine();
            while (reader.Peek() > -1)
            {
                string line = reader.ReadLine();
                // Split keeps empty entries, so a doubled tab shifts every later field. An empty
                // line throws at double.Parse.
                string[] lineArr = line.Trim('\t').Split('\t');

                // Coordinates are rounded to two decimals on read, so 123.456 is stored as 123.46.
                MmEvent mme = new MmEvent
                {
                    X = Math.Round(double.Parse(lineArr[0]), 2),
                    Y = Math.Round(double.Parse(lineArr[1]), 2),
                    Z = Math.Round(double.Parse(lineArr[2]), 2)


                };
                var timeStr = lineArr[3];

                var secondStr = "";
                var millisecondStr = "";
                if (timeStr.Contains("."))
                {
                    secondStr = timeStr.Substring(0, timeStr.IndexOf('.'));
                    millisecondStr = timeStr.Substring(timeStr.IndexOf('.') + 1, timeStr.Length - timeStr.IndexOf('.') - 1);
                }
                else
                {
                    secondStr = timeStr;
                    millisecondStr = "0";
                }
                mme.Millisecond = int.Parse(millisecondStr);
                mme.Second = int.Parse(secondStr);
                mmEvents.Add(mme);
            }
            reader.Dispose();
            reader.Close();
            return mmEvents;
        }

        public List<MmEvent> ReadPosEventDataFromIndex(string fn, int moni, int layer)
        {
            // Reads space-separated lines and sets only coordinates. Field 0 is skipped, and
            // fields 1–3 are multiplied by 1000, so "0.123" becomes 123.
            List<MmEvent> mmEvents = new List<MmEvent>();
            StreamReader reader = new StreamReader(fn);
            while (reader.Peek() > -1)
            {
                string line = reader.ReadLine();
                // Split keeps empty entries, so two spaces in a row shift the fields and parsing
                // then fails or reads the wrong column.
                string[] lineArr = line.Trim(' ').Split(' ');

                MmEvent mme = new MmEvent { X = float.Parse(lineArr[1]) * 1000, Y = float.Parse(lineArr[2]) * 1000, Z = float.Parse(lineArr[3]) * 1000 };
                mmEvents.Add(mme);
            }
            reader.Dispose();
            reader.Close();
            return mmEvents;
        }

        /// <summary>
        /// 将当前定位事件数据输出到指定文件
        /// </summary>
        /// <param name="fn"></param>
        /// <param name="moni"></param>
        public void OutputEventData(string fn, MonitoringTask moni)
        {
            // With an empty list the method returns before opening the file, so an existing file
            // keeps its old contents.
            if (moni.MmEventList.Count == 0)
                return;
            // false means the file is overwritten, not appended to. Encoding.Default is the
            // platform's default text encoding.
            StreamWriter sw = new StreamWriter(fn, false, Encoding.Default);
            foreach (MmEvent me in moni.MmEventList)
            {
                string nStr = GetPMStr(me);
                // Each line holds X, Y, Z at one decimal, the time as Second "." Millisecond, the
                // layer and task ids, the two errors, RMS, Cnt, and then the phase pairs. Millisecond
                // is written without zero padding, so 12 s 50 ms becomes "12.50".
                sw.WriteLine(Math.Round(me.X, 1).ToString() + "\t" + Math.Round(me.Y, 1).ToString() + "\t" + Math.Round(me.Z, 1).ToString()
                        + "\t" + me.Second.ToString() + "." + me.Millisecond.ToString()
                        + "\t" + moni.LayerID.ToString() + "\t" + moni.MoniID.ToString()
                        + "\t" + me.HoriError.ToString() + "\t" + me.VertError.ToString() + "\t" + me.RMS.ToString() + "\t" + me.Cnt.ToString() + nStr);
            }
            // Closing the writer flushes the buffered lines to disk. If an exception occurs in the
            // loop, the close is never reached.
            sw.Close();
        }
        /// <summary>
        /// Builds the tail of an output line as "\tSN0:PM0\tSN1:PM1", with one leading tab and none
        /// after the last pair. An event with an empty PM list yields just "\t", so the line ends
        /// in a tab. SN is indexed by PM's count, so it needs at least as many entries.
        /// </summary>
        private string GetPMStr(MmEvent p)
        {
            string ret = "\t";
            for (int i = 0; i < p.PM.Count; i++)
            {
                if (p.PM.Count - 1 == i)
                {
                    ret += p.SN[i].ToString() + ":" + p.PM[i].ToString();
                }
                else
                {
                    ret += p.SN[i].ToString() + ":" + p.PM[i].ToString() + "\t";
                }
            }
            return ret;
        }

        /// <summary>
        /// 计算震级，但是这个公式有问题，他自己说只是针对特定地区弱震级
        /// </summary>
        /// <param name="vf"></param>
        /// <returns></returns>
        public float GetZhenJi(float vf)
        {
            // a is 3, so b is 1.66 × 3 + 2.5 = 7.48, and the result is log10(vf / 62400) + 7.48.
            // For example, vf = 62400 gives 7.48 and vf = 624000 gives 8.48. A vf of zero gives
            // negative infinity, and a negative vf gives NaN.
            double a = Math.Log10(1000);
            double b = 1.66f * a + 2.5;
            double c = Math.Log10(vf / 62400f);
            double d = c + b;
            return (float)d;
        }
        /// <summary>
        /// 为老版服务的方法
        /// </summary>
        /// <param name="zj"></param>
        /// <returns></returns>
        public float GetNl(float zj)
        {
            // Returns log10(11.4 + 1.5 × zj). For example, zj = 2 gives log10(14.4) ≈ 1.158. At zj
            // = −7.6 or below, the argument is zero or negative and the result is infinity or NaN.
            return (float)Math.Log10(11.4f + 1.5f * zj);
        }

        /// <summary>
        /// 通用的导出Yuwu的微地震事件数据到Excel
        /// </summary>
        /// <param name="fn"></param>
        /// <param name="mmEvents"></param>
        public static void TelvodorData2Excel(string fn, List<MmEvent> mmEvents)
        {
            // The columns are added in a fixed order, and that order becomes the header row and
            // column order of the sheet.
            DataTable dt = new DataTable();
            dt.Columns.Add(new DataColumn("序号", typeof(int)));
            dt.Columns.Add(new DataColumn("发震时刻", typeof(string)));
            dt.Columns.Add(new DataColumn("E", typeof(double)));
            dt.Columns.Add(new DataColumn("N", typeof(double)));
            dt.Columns.Add(new DataColumn("Z", typeof(double)));
            dt.Columns.Add(new DataColumn("震级", typeof(double)));
            dt.Columns.Add(new DataColumn("能量", typeof(double)));
            dt.Columns.Add(new DataColumn("主频", typeof(double)));
            dt.Columns.Add(new DataColumn("应力降", typeof(double)));
            int order = 1;
            foreach (var me in mmEvents)
            {
                DataRow dr = dt.NewRow();
                // Row numbers start at 1 and follow the order of mmEvents.
                dr["序号"] = order++;
                dr["发震时刻"] = me.EventTimeStr;
                dr["E"] = Math.Round(me.X, 2);
                dr["N"] = Math.Round(me.Y, 2);
                dr["Z"] = Math.Round(me.Z, 2);
                dr["震级"] = Math.Round(me.ML, 2);
                dr["能量"] = Math.Round(me.Energy, 2);
                dr["主频"] = Math.Round(me.MainFrequency, 2);
                dr["应力降"] = Math.Round(me.StressDrop, 2);
                dt.Rows.Add(dr);
            }
            // This method returns nothing, so the true or false from the export is not passed on
            // to the caller.
            ExportExcelWithAspose(dt, fn);
        }
        /// <summary>
        /// Writes the column names into sheet row 0 and each DataTable row i into sheet row i + 1,
        /// all with one bordered, centred style. It returns false for a null table or for any
        /// exception during building or saving.
        /// </summary>
        public static bool ExportExcelWithAspose(DataTable data, string filepath)
        {
            try
            {
                if (data == null)
                {
                    return false;
                }

                Workbook workbook = new Workbook();//工作簿 
                Worksheet sheet = workbook.Worksheets[0];//工作表 
                Cells cells = sheet.Cells;//单元格 

                //为标题设置样式     
                Style styleTitle = workbook.Styles[workbook.Styles.Add()];//新增样式 
                styleTitle.Borders[BorderType.TopBorder].LineStyle = CellBorderType.Thin;//上细线 
                styleTitle.Borders[BorderType.LeftBorder].LineStyle = CellBorderType.Thin;//左细线 
                styleTitle.Borders[BorderType.RightBorder].LineStyle = CellBorderType.Thin;//右细线 
                styleTitle.Borders[BorderType.BottomBorder].LineStyle = CellBorderType.Thin;//下细线 
                styleTitle.HorizontalAlignment = TextAlignmentType.Center;//文字居中 
                styleTitle.Font.Name = "宋体";//文字字体 
                styleTitle.Font.Size = 11;//文字大小 

                //数列字段数量和行数 
                int Colnum = data.Columns.Count;
                int Rownum = data.Rows.Count;

                //生成行1 显示列头 
                for (int i = 0; i < Colnum; i++)
                {
                    cells[0, i].PutValue(data.Columns[i].ColumnName);
                    cells[0, i].SetStyle(styleTitle);
                }

                //生成数据行 
                for (int i = 0; i < Rownum; i++)
                {
                    for (int k = 0; k < Colnum; k++)
                    {
                        // Every value is turned into text first; passing true asks Aspose.Cells to
                        // convert that text back into a number or date where it can, so the
                        // numeric columns are not stored as plain strings.
                        cells[1 + i, k].PutValue(data.Rows[i][k].ToString(), true);
                        cells[1 + i, k].SetStyle(styleTitle);
                    }
                }
                sheet.AutoFitColumns();//自适应宽  
                //保存Excel 
                workbook.Save(filepath);
                GC.Collect();
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
        public static void TelvodorData2Index(string fn, string type, List<MmEvent> mmEvents)
        {
            // StreamWriter with only a path overwrites any existing file.
            using (StreamWriter sw = new StreamWriter(fn))
            {
                foreach (var mme in mmEvents)
                {
                    // Each line is space-separated: time text, then Y before X, then Z, the
                    // literal "ML" with the ML value, RMS, LocSta, and MLSta followed by "B".
                    // Values are rounded to two decimals.
                    string line = mme.EventTimeStr;
                    line += " " + Math.Round(mme.Y, 2).ToString();
                    line += " " + Math.Round(mme.X, 2).ToString();
                    line += " " + Math.Round(mme.Z, 2).ToString();
                    line += " ML " + Math.Round(mme.ML, 2).ToString();
                    line += " " + Math.Round(mme.RMS, 2).ToString();
                    line += " " + mme.LocSta.ToString();
                    line += " " + mme.MLSta.ToString() + "B";
                    sw.WriteLine(line);
                }
            }
        }


    }

}
