/*
 * Classifies an event map into a focal-mechanism type and direction. It first drops station names
 * the grid does not know, then tries LineFactory, CrossLineFactory and PolygonFactory in that
 * order and keeps the first non-null result. When nothing fits, it reports an unknown type with
 * direction 0. The batch methods run this over an inclusive index range of maps. They write one
 * line or row per recognised type to a text file or an Excel workbook, tally every type in a
 * BatchOutputResult, and raise OnShowProgress after each map.
 */
using OBREREN.Common;
using OBREREN.FocalMechanism.Model;
using OBREREN.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;

namespace OBREREN.FocalMechanism.Core
{
    public class ProcessCore
    {
        /// <summary>
        /// This grid is handed to each factory, and a new factory is created for every map, so no
        /// factory state is shared between maps.
        /// </summary>
        public FmGrid grid { get; set; }
        public delegate void dshowProgress(int current ,int total);
        public event dshowProgress OnShowProgress;
        public ProcessCore(FmGrid g)//给核心赋值台站网数据
        {
            this.grid = g;
        }
        /// <summary>
        /// Changes the map it is given: unknown station names are removed from both lists in place,
        /// and map.T is set here or by a factory.
        /// </summary>
        public ComputationResult ComputeResult(FMMap map) //台站文件数据
        {
            for (int i = 0; i < map.posStation.Count; i++)
            {
                int index = grid.StationList.ToList().FindIndex(fi => fi.Name == map.posStation[i]);
                if (index == -1)
                {

                    map.posStation.RemoveAt(i);
                    // Steps back so the element that shifted into the freed slot is checked.
                    // Example: in [A, X, B] with X unknown, B moves to index 1 and i returns to 1.
                    i--;

                }
            }
            for (int i = 0; i < map.negStation.Count; i++)
            {
                int index = grid.StationList.ToList().FindIndex(fi => fi.Name == map.negStation[i]);
                if (index == -1)
                {
                    map.negStation.RemoveAt(i);
                    i--;
                }
            }


            // A fit needs both polarities; if either list is empty after filtering, the event is
            // reported as unknown with direction 0.
            if (!(map.posStation.Count == 0 || map.negStation.Count == 0))//正负极台站不等于零
            {
                // Each factory returns null when its shape does not fit, which is what lets
                // control fall through to the next one.
                LineFactory lineFactory = new LineFactory(grid);
                ComputationResult result = lineFactory.generateResult(map);
                if (result != null)
                {
                    return result;
                }
                CrossLineFactory crossLineFactory = new CrossLineFactory(grid);
                ComputationResult crossResult = crossLineFactory.generateResult(map);
                if (crossResult != null)
                {
                    return crossResult;
                }
                PolygonFactory polygonFactory = new PolygonFactory(grid);
                ComputationResult polygonResult = polygonFactory.generateResult(map);
                if (polygonResult != null)
                {
                    return polygonResult;
                }
            }
            var r = new ComputationResult();//创建对象
                                            
            r.Direction = 0;
            r.FocalType = FocalMechanismType.unknown;
            map.T = FocalMechanismType.unknown;
            return r;
            
        }
        //导出到txt
        public BatchOutputResult BatchOutputForTxt(string path, string prefix, int start, int end, List<FMMap> maps)
        {
            BatchOutputResult result = new BatchOutputResult();
            StreamWriter sw;
            string type = "";

                 //打开同名文件，如果有则清除文件内容
            sw = new StreamWriter(path + "\\" + prefix + "震源机制数据.txt", false, System.Text.Encoding.Default);
            

            sw.WriteLine("序号" + "\t" + "裂缝性质" + "\t" + "裂缝走向");
            for (int i = start; i <= end; ++i)
            {
                var r = maps[i];
                if (i == 28)
                {
                    Console.WriteLine(1);
                }
                var comp = ComputeResult(r);
                // Unrecognised types are only counted and write no line; progress is reported for
                // every event.
                type = CountType(comp, result);
                if (type != null)
                    sw.WriteLine((i+1)  + "\t" + type + "\t" + (int)comp.FocalType + "\t" + comp.Direction); //输出数据
                // Progress is relative to the range: start 10 and end 19 report 1/10 up to 10/10.
                if (OnShowProgress != null) OnShowProgress(i - start + 1, end - start + 1);//显示进度
            }
            sw.Close();
            sw.Dispose();
            return result;
        }
        //导出到excel
        public BatchOutputResult BatchOutputForExcel(string path, string prefix, int start, int end, List<FMMap> maps)
        {
            BatchOutputResult result = new BatchOutputResult();
            DataTable dt = new DataTable();
            dt.Columns.Add("序号", typeof(int));
            dt.Columns.Add("裂缝性质", typeof(string));
            dt.Columns.Add("类型编号", typeof(int));
            dt.Columns.Add("裂缝走向", typeof(double));
            for (int i = start; i <= end; ++i)
            {
                var comp = ComputeResult(maps[i]);
                // As in the text output, an unrecognised type is counted and writes no row.
                string type = CountType(comp, result);
                if (type != null)
                    dt.Rows.Add(i + 1, type, (int)comp.FocalType, comp.Direction); //输出数据
                if (OnShowProgress != null) OnShowProgress(i - start + 1, end - start + 1);//显示进度
            }
            ExcelHelper.DataTableToExcel(dt, path + "\\" + prefix + "震源机制数据.xlsx", "震源机制数据", true);
            return result;
        }

        /// <summary>
        /// 按类型计数，返回类型名称；无法识别的类型只计数，返回null
        /// </summary>
        private static string CountType(ComputationResult comp, BatchOutputResult result)
        {
            // Each call increments exactly one counter, so the four counts add up to the number of
            // maps processed.
            switch (comp.FocalType)
            {
                case FocalMechanismType.dipSlip:
                    result.dipSlipCount += 1;
                    return "倾滑";
                case FocalMechanismType.strikeSlip:
                    result.strikeSlipCount += 1;
                    return "走滑";
                case FocalMechanismType.tensile:
                    result.tensileCount += 1;
                    return "张性";
                default:
                    result.unknownCount += 1;
                    return null;
            }
        }
    }
}
