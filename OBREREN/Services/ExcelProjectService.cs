/*
 * Builds an in-memory project model from Excel workbooks. ExcelHelper turns each sheet into a
 * DataTable, and its rows are parsed cell by cell, by column position, into project, well,
 * station, trajectory, layer, perforation, monitoring-task, velocity-model and fracturing-curve
 * objects. ReadProjectFromExcel is the main path: it fills the shared projectFile field from the
 * project sheet and creates the wells. It then loads each well's own sheets, found by well name
 * plus a suffix, and finally interpolates 3-D points for layers and perforations along that well's
 * trajectory. ReadHYFraCurveFromExcel works on the same field, so a project must be loaded first;
 * the file-based overloads instead take a ProjectFile and a well index and read fixed sheet names.
 * Cells go straight into int, float, double, Enum or DateTime parsing, so a blank or malformed
 * cell in a parsed column throws.
 */
using OBREREN.Common;
using OBREREN.Models;

using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;

namespace OBREREN.Services
{
    /// <summary>
    /// excel工程文件管理服务
    /// </summary>
    public class ExcelProjectService
    {
        /// <summary>
        /// Shared model that ReadProjectFromExcel fills and that GetProjectFile(DataTable),
        /// AddWells and ReadHYFraCurveFromExcel read or write. It stays null until
        /// ReadProjectFromExcel runs, and each run replaces it with a new instance.
        /// </summary>
        public ProjectFile projectFile = null;
        /// <summary>
        /// Loads a whole workbook into projectFile. The order matters: the project sheet and the
        /// well sheet come first, because the per-well loop walks projectFile.wells and builds
        /// sheet names from each WellName. FindLayerXY runs last for each well because it needs
        /// both that well's trajectory and its layers. List.Find returns null for a missing sheet,
        /// and each loader then reads rows from that null table, so every named sheet must exist
        /// for every well.
        /// </summary>
        public void ReadProjectFromExcel(string file,int wellIndex)
        {

            // A fresh model on every call, so nothing from an earlier load carries into this one.
            projectFile = new ProjectFile();
            //将excel中多视图数据读取到datatable集合对象中
            List<DataTable> dataTables = ExcelHelper.ExcelToDataTable(file, true);

            //读取工程信息数据集合
            GetProjectFile(dataTables.Find(dt => dt.TableName == "工程信息"));
            //添加工程中井的信息
            AddWells(dataTables.Find(dt => dt.TableName == "井信息"));
            //添加工程中台站方案
            List<DataTable> stationDataTables = dataTables.FindAll(dt => dt.TableName.Contains("台站方案"));
            // Each sheet whose name contains the station-scheme marker becomes one scheme. The
            // second underscore-separated part of the name is both its numeric ID and its Name;
            // for example, 台站方案_3 gives ID 3 and Name "3". A name with no underscore throws on
            // strArr[1], and a non-numeric part throws in int.Parse.
            foreach (var stationDataTable in stationDataTables)
            {
                string[] strArr = stationDataTable.TableName.Split('_');
                StationScheme stationScheme = new StationScheme();
                stationScheme.StandardChannelName = "17";
                stationScheme.ID = int.Parse(strArr[1]);
                stationScheme.Name = strArr[1];
                // The scheme's stations come from ReadStations on the same sheet, in row order.
                stationScheme.stations = ReadStations(stationDataTable);
                projectFile.stationSchemes.Add(stationScheme);
            }

            //筛选每口井的监测信息
            //按照不同的datatable对应井信息的赋值方式
            for (int i = 0; i < projectFile.wells.Count; i++)
            {
                // The well name is the key to all of its sheets: a well named W1 reads W1_井斜数据,
                // W1_层位信息, W1_监测信息, W1_速度模型 and W1_邻井信息. The index i is also passed to
                // FindLayerXY, which looks the well up again by that index, so the trajectory and
                // layers must be loaded before that call.
                Well well = projectFile.wells[i];
                //添加井的井斜数据
                AddWellPaths(dataTables.Find(dt => dt.TableName == well.WellInfo.WellName + "_井斜数据"), well);

                //添加井的层位信息
                AddLayers(dataTables.Find(dt => dt.TableName == well.WellInfo.WellName + "_层位信息"), well);

                //添加井的监测方案信息
                AddMonitors(dataTables.Find(dt => dt.TableName == well.WellInfo.WellName + "_监测信息"), well);

                //添加井的速度模型
                AddWellVelocityModel(dataTables.Find(dt => dt.TableName == well.WellInfo.WellName + "_速度模型"), well);

                //添加邻近井的信息
                AddAdjacentWells(dataTables.Find(dt => dt.TableName == well.WellInfo.WellName + "_邻井信息"), well);

                //求层位坐标和射孔坐标
                FindLayerXY(projectFile, i);


            }
        }

        /// <summary>
        /// 加载工程表信息
        /// </summary>
        /// <param name="dataTable"></param>
        public void GetProjectFile(DataTable dataTable)
        {
            //因为一般工程文件中只存储了一个工程，所以选择第一行数据源
            DataRow dataRow = dataTable.Rows[0];
            //工程id
            projectFile.ID = int.Parse(dataRow[0].ToString());
            //客户id
            projectFile.CutomerID = int.Parse(dataRow[1].ToString());
            //工程名称
            projectFile.ProjectName = dataRow[2].ToString();
            //地理位置
            projectFile.GeoPos = dataRow[3].ToString();
            //构造位置
            projectFile.StruLoc = dataRow[4].ToString();
            //监测类型
            projectFile.MoniType = (MonitorType)Enum.Parse(typeof(MonitorType), dataRow[5].ToString());
            ////监测基站坐标
            projectFile.BaseX = double.Parse(dataRow[6].ToString());
            // Columns are read by fixed position, not by header text, so the project sheet must
            // keep exactly this column order from column 0 to column 18.
            projectFile.BaseY = double.Parse(dataRow[7].ToString());
            projectFile.BaseZ = double.Parse(dataRow[8].ToString());
            //监测基站坐标系统  
            ////经度
            projectFile.BaseLon = double.Parse(dataRow[9].ToString());
            ////纬度
            projectFile.BaseLat = double.Parse(dataRow[10].ToString());
            ////海拔
            projectFile.BaseAlt = double.Parse(dataRow[11].ToString());
            // Enum.Parse accepts a member name or a numeric value as text and, in this overload,
            // is case-sensitive, so the cell must match a CoordSystem member exactly or it throws.
            projectFile.CoordSystem = (CoordSystem)Enum.Parse(typeof(CoordSystem), dataRow[12].ToString());
            // Work-area bounds fill columns 13 to 18 in the order E, S, W, N, top, bottom. They
            // are parsed as float, while the base-station values above are parsed as double.
            projectFile.WorkArea.PosE = float.Parse(dataRow[13].ToString());
            projectFile.WorkArea.PosS = float.Parse(dataRow[14].ToString());
            projectFile.WorkArea.PosW = float.Parse(dataRow[15].ToString());
            projectFile.WorkArea.PosN = float.Parse(dataRow[16].ToString());
            projectFile.WorkArea.PosTop = float.Parse(dataRow[17].ToString());
            projectFile.WorkArea.PosBottom = float.Parse(dataRow[18].ToString());
        }

        /// <summary>
        /// 加载井信息
        /// </summary>
        /// <param name="dataTable"></param>
        public void AddWells(DataTable dataTable)
        {
            // The collection is replaced, not appended to, so wells from any earlier call are
            // dropped. Row order fixes each well's index in projectFile.wells, and that is the
            // wellIndex the other methods use.
            projectFile.wells = new System.Collections.ObjectModel.ObservableCollection<Well>();
            for (int j = 0; j < dataTable.Rows.Count; j++)
            {
                DataRow dataRow = dataTable.Rows[j];
                Well well = new Well();
                well.WellInfo = new WellInfo();
                well.WellInfo.ID = int.Parse(dataRow[0].ToString());
                well.WellInfo.WellName = dataRow[1].ToString();
                // Columns 2, 3 and 5 go through Enum.Parse, so their text must name a member, or
                // give a numeric value, of WellType, WellDistinction and TargetLayer respectively.
                // Column 4 is a plain double.
                well.WellInfo.WellType = (WellType)Enum.Parse(typeof(WellType), dataRow[2].ToString());
                well.WellInfo.WellDistinction = (WellDistinction)Enum.Parse(typeof(WellDistinction), dataRow[3].ToString());
                well.WellInfo.WellDirection = double.Parse(dataRow[4].ToString());
                well.WellInfo.TargetLayer = (TargetLayer)Enum.Parse(typeof(TargetLayer), dataRow[5].ToString());
                projectFile.wells.Add(well);
            }
        }

        /// <summary>
        /// 加载邻井信息
        /// </summary>
        /// <param name="dataTable"></param>
        /// <param name="well"></param>
        public void AddAdjacentWells(DataTable dataTable, Well well)
        {
        }

        /// <summary>
        /// 加载井轨迹
        /// </summary>
        /// <param name="dataTable"></param>
        /// <param name="well"></param>
        public void AddWellPaths(DataTable dataTable, Well well)
        {
            // The list is replaced and rows are kept in sheet order. FindLayerXY later takes the
            // first station whose MD exceeds a target, so rows need ascending MD for the two
            // neighbouring stations to bracket that target.
            well.WellInfo.wellPaths = new List<WellPath>();
            for (int j = 0; j < dataTable.Rows.Count; j++)
            {
                DataRow dataRow = dataTable.Rows[j];
                WellPath wellPath = new WellPath();
                wellPath.WellPathID = int.Parse(dataRow[0].ToString());
                // Each value is parsed as float and rounded to one decimal; for example, 1234.56
                // becomes 1234.6. Column 6 fills Y and column 7 fills X.
                wellPath.MD = (float)Math.Round(float.Parse(dataRow[1].ToString()), 1);
                wellPath.DeviationAngle = (float)Math.Round(float.Parse(dataRow[2].ToString()), 1);
                wellPath.Azimuth = (float)Math.Round(float.Parse(dataRow[3].ToString()), 1);
                wellPath.Z = (float)Math.Round(float.Parse(dataRow[4].ToString()), 1);
                wellPath.HoriDis = (float)Math.Round(float.Parse(dataRow[5].ToString()), 1);
                wellPath.Y = (float)Math.Round(float.Parse(dataRow[6].ToString()), 1);
                wellPath.X = (float)Math.Round(float.Parse(dataRow[7].ToString()), 1);
                wellPath.Closure = (float)Math.Round(float.Parse(dataRow[8].ToString()), 1);
                wellPath.DogLeg = (float)Math.Round(float.Parse(dataRow[9].ToString()), 1);
                well.WellInfo.wellPaths.Add(wellPath);
            }
        }

        /// <summary>
        /// 加载层位信息
        /// </summary>
        /// <returns></returns>
        public void AddLayers(DataTable dataTable, Well well)
        {
            // Reads a block layout. A layer's first row holds the layer fields in columns 0 to 5
            // and that layer's first perforation in columns 6 to 10, and the rows that follow hold
            // more perforations of the same layer. Example: PerIDs 1, 2, 1 in rows 0, 1, 2 give
            // one layer starting at row 0 with perforations 1 and 2, and a new layer starting at
            // row 2.
            well.layers = new List<Layer>();

            // i always points at the first row of the layer being read, and it advances by the
            // number of rows that layer consumed.
            int i = 0;
            while (i < dataTable.Rows.Count)
            {
                // A blank column 0 where a layer is expected ends the whole read, even if rows
                // remain below it.
                if (dataTable.Rows[i][0].ToString() != "")//一个层位
                {
                    DataRow dataRow = dataTable.Rows[i];

                    Layer layer = new Layer();
                    layer.perforations = new List<Perforation>();
                    layer.LayerID = int.Parse(dataRow[0].ToString());
                    // The name is the same column-0 text that gives the ID.
                    layer.LayerName = dataRow[0].ToString();
                    layer.LayerBottom.MD = float.Parse(dataRow[1].ToString());
                    layer.LayerTop.MD = float.Parse(dataRow[2].ToString());
                    layer.LayerLength = float.Parse(dataRow[3].ToString());
                    layer.BridgePos.MD = float.Parse(dataRow[4].ToString());
                    layer.PipePos.MD = float.Parse(dataRow[5].ToString());
                    // The middle MD is the mean of bottom and top MD; for example, 2000 and 1980
                    // give 1990. FindLayerXY interpolates a point for it in the same way as for
                    // the top and bottom.
                    layer.LayerMiddle.MD = (layer.LayerBottom.MD + layer.LayerTop.MD) / 2;
                    int perOffset = 0;
                    // If a layer's first row has no perforation ID, the read ends at once, and
                    // this layer is not added because the return comes before the Add.
                    if (dataTable.Rows[perOffset + i][6].ToString() == "")
                    {
                        //该井的层位到底了
                        i = dataTable.Rows.Count;
                        return;
                    }
                    Perforation perforation;
                    do
                    {
                        DataRow perDataRow = dataTable.Rows[perOffset + i];
                        //添加层位的射孔段
                        perforation = new Perforation();
                        perforation.PerID = int.Parse(perDataRow[6].ToString());
                        perforation.PerTop.MD = (float)Math.Round(float.Parse(perDataRow[7].ToString()), 1);
                        perforation.PerBottom.MD = (float)Math.Round(float.Parse(perDataRow[8].ToString()), 1);
                        perforation.PerLength = (float)Math.Round(float.Parse(perDataRow[9].ToString()), 1);
                        // A perforation time of "0" or blank gets a fixed default date. Any other
                        // text goes through DateTime.Parse and throws if it is not a date.
                        if (perDataRow[10].ToString() == "0" || perDataRow[10].ToString() == "")
                        {
                            perforation.PerTime = new DateTime(2000, 1, 1);
                        }
                        else
                        {
                            perforation.PerTime = DateTime.Parse(perDataRow[10].ToString());
                        }
                        layer.perforations.Add(perforation);
                        // perOffset counts the rows consumed for this layer, its first row
                        // included.
                        perOffset++;
                        // At the end of the table the perforations read so far are kept and the
                        // layer is still added. The outer while then ends because i reaches the
                        // row count.
                        if (perOffset + i >= dataTable.Rows.Count)
                        {
                            break;
                        }
                        else if (dataTable.Rows[perOffset + i][6].ToString() == "")
                        {
                            // A blank perforation ID under a perforation closes this layer, and
                            // setting i to the row count stops the outer loop once this layer has
                            // been added.
                            i = dataTable.Rows.Count;
                            break;
                        }

                    } while (int.Parse(dataTable.Rows[perOffset + i][6].ToString()) > perforation.PerID);
                    // The do-while above goes on only while the next row's PerID is larger than
                    // the one just read. A drop or repeat in PerID is what starts the next layer;
                    // column 0 is not checked there, so a row with a new layer ID but a larger
                    // PerID is still read as a perforation of this layer. i then skips every row
                    // consumed.
                    i = i + perOffset;
                    well.layers.Add(layer);
                }
                else
                {
                    //该井的层位结束了
                    return;
                }
            }
        }

        /// <summary>
        /// 加载井的速度模型
        /// </summary>
        /// <param name="dataTable"></param>
        /// <param name="well"></param>
        public void AddWellVelocityModel(DataTable dataTable, Well well)
        {
            // The model is replaced on every call, so earlier entries for this well are discarded.
            // A table with no rows throws on Rows[0].
            well.VelModel = new WellVelocityModel();
            // The first row's first cell names the well whose model is used.
            well.VelModel.UseWellName = dataTable.Rows[0][0].ToString();
            //速度模型表头是从第二行开始出现数据
            well.VelModel.VmList = new List<VelModel>();
            // Data rows start at 1. Columns 0 to 3 give ID, top depth, bottom depth and velocity,
            // and the last three are rounded to one decimal.
            for (int j = 1; j < dataTable.Rows.Count; j++)
            {
                DataRow dataRow = dataTable.Rows[j];
                VelModel velModel = new VelModel();
                velModel.VmID = int.Parse(dataRow[0].ToString());
                velModel.TopDepth = (float)Math.Round(float.Parse(dataRow[1].ToString()), 1);
                velModel.BottomDepth = (float)Math.Round(float.Parse(dataRow[2].ToString()), 1);
                velModel.Velocity = (float)Math.Round(float.Parse(dataRow[3].ToString()), 1);
                well.VelModel.VmList.Add(velModel);
            }
        }

        /// <summary>
        /// 加载每个层位射孔段的监测任务信息
        /// </summary>
        /// <param name="dataTable"></param>
        /// <param name="well"></param>
        public void AddMonitors(DataTable dataTable, Well well)
        {
            // The task list is replaced, not merged. Columns 0 to 2 give layer ID, perforation ID
            // and monitoring ID; ReadHYFraCurveFromExcel and ReadFraCurveFromExcel later find a
            // task by that monitoring ID.
            well.monitoringTasks = new List<MonitoringTask>();
            for (int j = 0; j < dataTable.Rows.Count; j++)
            {
                DataRow dataRow = dataTable.Rows[j];
                MonitoringTask monitoringTask = new MonitoringTask();
                monitoringTask.LayerID = int.Parse(dataRow[0].ToString());
                monitoringTask.PerID = int.Parse(dataRow[1].ToString());
                monitoringTask.MoniID = int.Parse(dataRow[2].ToString());
                // Times are fixed-width digit strings read by position: characters 0-3 are the
                // year, 4-5 the month, 6-7 the day, 8-9 the hour and 10-11 the minute, and seconds
                // are set to 0. A string shorter than twelve characters throws from Substring, a
                // non-digit field throws from int.Parse, and an impossible month or day throws
                // from the DateTime constructor. Characters after the twelfth are ignored.
                string MoniSTime = dataRow[3].ToString();
                int year = int.Parse(MoniSTime.Substring(0, 4));
                int month = int.Parse(MoniSTime.Substring(4, 2));
                int day = int.Parse(MoniSTime.Substring(6, 2));
                int hour = int.Parse(MoniSTime.Substring(8, 2));
                int minute = int.Parse(MoniSTime.Substring(10, 2));
                monitoringTask.StartTime = new DateTime(year, month, day, hour, minute, 0);

                // The end time comes from column 4 in the same layout and reuses the same locals.
                MoniSTime = dataRow[4].ToString();
                year = int.Parse(MoniSTime.Substring(0, 4));
                month = int.Parse(MoniSTime.Substring(4, 2));
                day = int.Parse(MoniSTime.Substring(6, 2));
                hour = int.Parse(MoniSTime.Substring(8, 2));
                minute = int.Parse(MoniSTime.Substring(10, 2));
                monitoringTask.EndTime = new DateTime(year, month, day, hour, minute, 0);
                well.monitoringTasks.Add(monitoringTask);
            }

        }

        /// <summary>
        /// 加载台站信息
        /// </summary>
        /// <param name="dataTable"></param>
        /// <returns></returns>
        public List<Station> ReadStations(DataTable dataTable)
        {
            // Returns a new list on each call. Columns 0 to 6 give ID, name, X, Y, Z, Lon and Lat.
            List<Station> stations = new List<Station>();
            for (int j = 0; j < dataTable.Rows.Count; j++)
            {
                DataRow dataRow = dataTable.Rows[j];
                Station station = new Station();
                station.ID = int.Parse(dataRow[0].ToString());
                station.Name = dataRow[1].ToString();
                // X/Y/Z are rounded to one decimal; Lon and Lat keep their decimals.
                station.X = (float)Math.Round(float.Parse(dataRow[2].ToString()), 1);
                station.Y = (float)Math.Round(float.Parse(dataRow[3].ToString()), 1);
                station.Z = (float)Math.Round(float.Parse(dataRow[4].ToString()), 1);
                station.Lon = float.Parse(dataRow[5].ToString());
                station.Lat = float.Parse(dataRow[6].ToString());
                stations.Add(station);
            }
            return stations;
        }

        /// <summary>
        /// 读取excel层位压裂数据集合
        /// </summary>
        /// <param name="file"></param>
        /// <param name="fracCurveConfig"></param>
        public void ReadHYFraCurveFromExcel(string file, FracCurveConfig fracCurveConfig, int wellIndex)
        {
            // Every sheet in the workbook is taken as one monitoring curve, with no filter on
            // sheet names, so any extra sheet must follow the same layout or parsing throws.
            List<DataTable> dataTables = ExcelHelper.ExcelToDataTable(file, true);
            for (int tableIndex = 0; tableIndex < dataTables.Count; tableIndex++)
            {
                // Cell (0,1) of each sheet gives the date on which the time-of-day cells below are
                // placed. It is parsed with DateTime.Parse and throws if it is not a date.
                string dateTime = dataTables[tableIndex].Rows[0][1].ToString();
                DateTime curveDate = DateTime.Parse(dateTime);

                //取出层号作为曲线的Id
                MoniCurve moniCurve = new MoniCurve();
                // The sheet name must be an integer. It becomes MoniId and is matched against the
                // well's task list at the end.
                moniCurve.MoniId = int.Parse(dataTables[tableIndex].TableName);
                moniCurve.LstCurve = new List<FracCurve>();
                moniCurve.TimeCol = fracCurveConfig.CurveTimeCol;
                moniCurve.StartRowIndex = fracCurveConfig.CurveDataFstRow;

                //录入曲线信息的配置
                for (int curveNameIndex = 0; curveNameIndex < fracCurveConfig.CurveNameArr.Length; curveNameIndex++)
                {
                    // One FracCurve is made per configured name. The width, unit, column and max-Y
                    // arrays are read at the same position, so each must be at least as long as
                    // CurveNameArr.
                    FracCurve fracCurve = new FracCurve();
                    fracCurve.CurveIndex = curveNameIndex;
                    fracCurve.CurveName = fracCurveConfig.CurveNameArr[curveNameIndex];
                    fracCurve.CurveWidth = fracCurveConfig.CurveWidthArr[curveNameIndex];
                    fracCurve.CurveUnit = fracCurveConfig.CurveUnit[curveNameIndex];
                    fracCurve.ColInTable = fracCurveConfig.CurveCols[curveNameIndex];
                    fracCurve.CurveMaxY = fracCurveConfig.CurveMaxY[curveNameIndex];
                    moniCurve.LstCurve.Add(fracCurve);
                }

                // Data rows start at the configured first row and stop at the first blank time
                // cell, even if rows remain after it.
                for (int j = fracCurveConfig.CurveDataFstRow; j < dataTables[tableIndex].Rows.Count; j++)
                {
                    string timeSpace = dataTables[tableIndex].Rows[j][moniCurve.TimeCol].ToString();
                    if (timeSpace == "")
                    {
                        break;
                    }
                    // A row whose time cell does not start with a digit, as judged by
                    // CommonFunc.IsNumber on the first character, is skipped without stopping the
                    // loop.
                    if (CommonFunc.IsNumber(timeSpace.Substring(0, 1)))
                    {
                        DateTime time = DateTime.Parse(timeSpace);
                        // Only the hour, minute and second of the cell are kept, and they are
                        // placed on the current curve date.
                        DateTime nTime = new DateTime(curveDate.Year, curveDate.Month, curveDate.Day, time.Hour, time.Minute, time.Second);
                        // Handles rollover past midnight: a time earlier than the last recorded
                        // one moves to the next day. Example: 23:59 then 00:01 gives the next
                        // date, from the second row on.
                        if (moniCurve.LstCurveTime.Count > 0)
                        {
                            if (nTime.Ticks < moniCurve.LstCurveTime[moniCurve.LstCurveTime.Count - 1].Ticks)
                            {
                                curveDate = curveDate.AddDays(1);
                                nTime = new DateTime(curveDate.Year, curveDate.Month, curveDate.Day, time.Hour, time.Minute, time.Second);
                            }

                        }
                        moniCurve.LstCurveTime.Add(nTime);
                        string moniSTime = dataTables[tableIndex].Rows[j][0].ToString();
                        // Column 0 marks special rows. Text containing "1" sets the start time,
                        // and text containing 结束 sets the end time. A later marked row overwrites
                        // an earlier one.
                        if (moniSTime.Contains("1"))
                        {
                            moniCurve.StartTime = nTime;
                        }
                        else if (moniSTime.Contains("结束"))
                        {
                            moniCurve.EndTime = nTime;
                        }
                        //开始录入曲线
                        for (int curveIndex = 0; curveIndex < moniCurve.LstCurve.Count; curveIndex++)
                        {
                            // Each curve reads its own configured column from the same row. Every
                            // accepted row therefore adds exactly one value per curve, which keeps
                            // each Curve list aligned by index with LstCurveTime.
                            float yVal = float.Parse(dataTables[tableIndex].Rows[j][moniCurve.LstCurve[curveIndex].ColInTable].ToString());
                            // Values below 1, negatives included, are stored as 0; for example,
                            // 0.8 becomes 0 while 1.0 is kept.
                            if (yVal < 1)
                            {
                                yVal = 0;
                            }
                            moniCurve.LstCurve[curveIndex].Curve.Add(yVal);
                        }
                    }

                }
                // Reads projectFile, so a project must already be loaded. If no task has this
                // MoniId, Find returns null and this line throws; a matching task has its earlier
                // curve replaced.
                projectFile.wells[wellIndex].monitoringTasks.Find(mt => mt.MoniID == moniCurve.MoniId).moniCurve = moniCurve;
            }
        }

        /// <summary>
        /// Builds the curve settings for each sheet, and the sheet name must be an integer. It
        /// replaces the task's moniCurve with the sheet's settings each time. A moniId with no matching
        /// task makes monitoringTask null and throws.
        /// </summary>
        public void ReadFraCurveFromExcel(string file, FracCurveConfig fracCurveConfig, ProjectFile proj, int wellIndex, int layerId, int moniId)
        {
            // Builds only curve settings and times from each sheet; no data rows are read from the
            // sheets here.
            List<DataTable> dataTables = ExcelHelper.ExcelToDataTable(file, true);
            Layer layer = proj.wells[wellIndex].layers.Find(wl => wl.LayerID == layerId);
            for (int tableIndex = 0; tableIndex < dataTables.Count; tableIndex++)
            {
                //取出层号作为曲线的Id
                MoniCurve moniCurve = new MoniCurve();
                moniCurve.MoniId = int.Parse(dataTables[tableIndex].TableName);
                // The task is picked by the moniId argument, not by the sheet's own MoniId, so
                // every sheet writes to the same task and the curve from the last sheet is the one
                // left on it.
                MonitoringTask monitoringTask = proj.wells[wellIndex].monitoringTasks.Find(mt => mt.MoniID == moniId);
                monitoringTask.moniCurve = moniCurve;
                // Start and end are rebuilt from their parts down to seconds, so any fraction of a
                // second in the task's times is dropped.
                moniCurve.StartTime= new DateTime(monitoringTask.StartTime.Year, monitoringTask.StartTime.Month, monitoringTask.StartTime.Day,
                    monitoringTask.StartTime.Hour, monitoringTask.StartTime.Minute, monitoringTask.StartTime.Second);
                moniCurve.EndTime = new DateTime(monitoringTask.EndTime.Year, monitoringTask.EndTime.Month, monitoringTask.EndTime.Day,
                    monitoringTask.EndTime.Hour, monitoringTask.EndTime.Minute, monitoringTask.EndTime.Second);
                moniCurve.LstCurve = new List<FracCurve>();
                moniCurve.TimeCol = fracCurveConfig.CurveTimeCol;
                moniCurve.StartRowIndex = fracCurveConfig.CurveDataFstRow;
                //录入曲线信息的配置
                for (int curveNameIndex = 0; curveNameIndex < fracCurveConfig.CurveNameArr.Length; curveNameIndex++)
                {
                    FracCurve fracCurve = new FracCurve();
                    fracCurve.CurveIndex = curveNameIndex;
                    fracCurve.CurveName = fracCurveConfig.CurveNameArr[curveNameIndex];
                    fracCurve.CurveWidth = fracCurveConfig.CurveWidthArr[curveNameIndex];
                    fracCurve.CurveUnit = fracCurveConfig.CurveUnit[curveNameIndex];
                    fracCurve.ColInTable = fracCurveConfig.CurveCols[curveNameIndex];
                    fracCurve.CurveMaxY = fracCurveConfig.CurveMaxY[curveNameIndex];
                    moniCurve.LstCurve.Add(fracCurve);
                }
            }
        }

        /// <summary>
        /// 求出并填充该井的计算好的所有的层位三维坐标
        /// </summary>
        public void FindLayerXY(ProjectFile proFile, int wellIndex)
        {
            // Works one layer at a time. It interpolates the bottom, top and middle points, then
            // each perforation's bottom and top, and then derives LayerAngle. The
            // multi-perforation angle reads the perforation points, so those blocks must run
            // before it.
            for (int i = 0; i < proFile.wells[wellIndex].layers.Count; i++)
            {
                //计算层位三维坐标
                Layer lyr = proFile.wells[wellIndex].layers[i];
                // FindIndex returns the first station whose MD exceeds the target, so when
                // wellPaths is sorted by MD the stations at index1-1 and index1 bracket it.
                int index1 = proFile.wells[wellIndex].WellInfo.wellPaths.FindIndex(lwp => lwp.MD > proFile.wells[wellIndex].layers[i].LayerBottom.MD);
                // -1 means no station lies deeper than the target and 0 that the target lies above
                // the first station; in both cases the coordinates stay unset.
                if (index1 > 0)//-1表示没有找到,0表示在第一个测点之上
                {
                    //线性插值
                    double fraction1 = (proFile.wells[wellIndex].layers[i].LayerBottom.MD - proFile.wells[wellIndex].WellInfo.wellPaths[index1 - 1].MD) / (proFile.wells[wellIndex].WellInfo.wellPaths[index1].MD - proFile.wells[wellIndex].WellInfo.wellPaths[index1 - 1].MD);
                    // Straight-line interpolation between the two stations. With stations at MD
                    // 1000 and 1100, a target of 1050 gives a fraction of 0.5, and X values of 10
                    // and 30 give 10 + (30 - 10) * 0.5 = 20. With sorted MD the fraction lies in
                    // [0, 1), and each coordinate is rounded to one decimal.
                    proFile.wells[wellIndex].layers[i].LayerBottom.X = Math.Round((proFile.wells[wellIndex].WellInfo.wellPaths[index1].X - proFile.wells[wellIndex].WellInfo.wellPaths[index1 - 1].X) * fraction1 + proFile.wells[wellIndex].WellInfo.wellPaths[index1 - 1].X, 1);
                    proFile.wells[wellIndex].layers[i].LayerBottom.Y = Math.Round((proFile.wells[wellIndex].WellInfo.wellPaths[index1].Y - proFile.wells[wellIndex].WellInfo.wellPaths[index1 - 1].Y) * fraction1 + proFile.wells[wellIndex].WellInfo.wellPaths[index1 - 1].Y, 1);
                    proFile.wells[wellIndex].layers[i].LayerBottom.Z = Math.Round((proFile.wells[wellIndex].WellInfo.wellPaths[index1].Z - proFile.wells[wellIndex].WellInfo.wellPaths[index1 - 1].Z) * fraction1 + proFile.wells[wellIndex].WellInfo.wellPaths[index1 - 1].Z, 1);
                }

                // Same interpolation for the layer top MD, with the same bounds as for the bottom.
                int index2 = proFile.wells[wellIndex].WellInfo.wellPaths.FindIndex(lwp => lwp.MD > proFile.wells[wellIndex].layers[i].LayerTop.MD);
                if (index2 > 0)//-1表示没有找到,0表示在第一个测点之上
                {
                    double fraction2 = (proFile.wells[wellIndex].layers[i].LayerTop.MD - proFile.wells[wellIndex].WellInfo.wellPaths[index2 - 1].MD) / (proFile.wells[wellIndex].WellInfo.wellPaths[index2].MD - proFile.wells[wellIndex].WellInfo.wellPaths[index2 - 1].MD);
                    proFile.wells[wellIndex].layers[i].LayerTop.X = Math.Round((proFile.wells[wellIndex].WellInfo.wellPaths[index2].X - proFile.wells[wellIndex].WellInfo.wellPaths[index2 - 1].X) * fraction2 + proFile.wells[wellIndex].WellInfo.wellPaths[index2 - 1].X, 1);
                    proFile.wells[wellIndex].layers[i].LayerTop.Y = Math.Round((proFile.wells[wellIndex].WellInfo.wellPaths[index2].Y - proFile.wells[wellIndex].WellInfo.wellPaths[index2 - 1].Y) * fraction2 + proFile.wells[wellIndex].WellInfo.wellPaths[index2 - 1].Y, 1);
                    proFile.wells[wellIndex].layers[i].LayerTop.Z = Math.Round((proFile.wells[wellIndex].WellInfo.wellPaths[index2].Z - proFile.wells[wellIndex].WellInfo.wellPaths[index2 - 1].Z) * fraction2 + proFile.wells[wellIndex].WellInfo.wellPaths[index2 - 1].Z, 1);
                }
                // The middle point, at the mean MD set in AddLayers, is placed the same way.
                int index3 = proFile.wells[wellIndex].WellInfo.wellPaths.FindIndex(lwp => lwp.MD > proFile.wells[wellIndex].layers[i].LayerMiddle.MD);
                if (index3 > 0)//-1表示没有找到,0表示在第一个测点之上
                {
                    double fraction3 = (proFile.wells[wellIndex].layers[i].LayerMiddle.MD - proFile.wells[wellIndex].WellInfo.wellPaths[index3 - 1].MD) / (proFile.wells[wellIndex].WellInfo.wellPaths[index3].MD - proFile.wells[wellIndex].WellInfo.wellPaths[index3 - 1].MD);
                    proFile.wells[wellIndex].layers[i].LayerMiddle.X = Math.Round((proFile.wells[wellIndex].WellInfo.wellPaths[index3].X - proFile.wells[wellIndex].WellInfo.wellPaths[index3 - 1].X) * fraction3 + proFile.wells[wellIndex].WellInfo.wellPaths[index3 - 1].X, 1);
                    proFile.wells[wellIndex].layers[i].LayerMiddle.Y = Math.Round((proFile.wells[wellIndex].WellInfo.wellPaths[index3].Y - proFile.wells[wellIndex].WellInfo.wellPaths[index3 - 1].Y) * fraction3 + proFile.wells[wellIndex].WellInfo.wellPaths[index3 - 1].Y, 1);
                    proFile.wells[wellIndex].layers[i].LayerMiddle.Z = Math.Round((proFile.wells[wellIndex].WellInfo.wellPaths[index3].Z - proFile.wells[wellIndex].WellInfo.wellPaths[index3 - 1].Z) * fraction3 + proFile.wells[wellIndex].WellInfo.wellPaths[index3 - 1].Z, 1);
                }

                // Each perforation gets the same treatment, bottom first and then top. Their
                // bottom X/Y are what the multi-perforation angle below reads.
                for (int j = 0; j < proFile.wells[wellIndex].layers[i].perforations.Count; j++)
                {
                    int index4 = proFile.wells[wellIndex].WellInfo.wellPaths.FindIndex(
                        lwp => lwp.MD > proFile.wells[wellIndex].layers[i].perforations[j].PerBottom.MD);
                    if (index4 > 0)//-1表示没有找到,0表示在第一个测点之上                   
                    {

                        double fraction4 = (proFile.wells[wellIndex].layers[i].perforations[j].PerBottom.MD -
                            proFile.wells[wellIndex].WellInfo.wellPaths[index4 - 1].MD) /
                            (proFile.wells[wellIndex].WellInfo.wellPaths[index4].MD - proFile.wells[wellIndex].WellInfo.wellPaths[index4 - 1].MD);
                        proFile.wells[wellIndex].layers[i].perforations[j].PerBottom.X =
                            Math.Round((proFile.wells[wellIndex].WellInfo.wellPaths[index4].X - proFile.wells[wellIndex].WellInfo.wellPaths[index4 - 1].X) * fraction4
                            + proFile.wells[wellIndex].WellInfo.wellPaths[index4 - 1].X, 1);
                        proFile.wells[wellIndex].layers[i].perforations[j].PerBottom.Y =
                            Math.Round((proFile.wells[wellIndex].WellInfo.wellPaths[index4].Y - proFile.wells[wellIndex].WellInfo.wellPaths[index4 - 1].Y) * fraction4
                            + proFile.wells[wellIndex].WellInfo.wellPaths[index4 - 1].Y, 1);
                        proFile.wells[wellIndex].layers[i].perforations[j].PerBottom.Z =
                             Math.Round((proFile.wells[wellIndex].WellInfo.wellPaths[index4].Z - proFile.wells[wellIndex].WellInfo.wellPaths[index4 - 1].Z) * fraction4
                             + proFile.wells[wellIndex].WellInfo.wellPaths[index4 - 1].Z, 1);
                    }
                    int index5 = proFile.wells[wellIndex].WellInfo.wellPaths.FindIndex(
                        lwp => lwp.MD > proFile.wells[wellIndex].layers[i].perforations[j].PerTop.MD);
                    if (index5 > 0)//-1表示没有找到,0表示在第一个测点之上
                    {
                        double fraction5 = (proFile.wells[wellIndex].layers[i].perforations[j].PerTop.MD -
                            proFile.wells[wellIndex].WellInfo.wellPaths[index5 - 1].MD) /
                            (proFile.wells[wellIndex].WellInfo.wellPaths[index5].MD - proFile.wells[wellIndex].WellInfo.wellPaths[index5 - 1].MD);
                        proFile.wells[wellIndex].layers[i].perforations[j].PerTop.X =
                            Math.Round((proFile.wells[wellIndex].WellInfo.wellPaths[index5].X - proFile.wells[wellIndex].WellInfo.wellPaths[index5 - 1].X) * fraction5
                            + proFile.wells[wellIndex].WellInfo.wellPaths[index5 - 1].X, 1);
                        proFile.wells[wellIndex].layers[i].perforations[j].PerTop.Y =
                            Math.Round((proFile.wells[wellIndex].WellInfo.wellPaths[index5].Y - proFile.wells[wellIndex].WellInfo.wellPaths[index5 - 1].Y) * fraction5
                            + proFile.wells[wellIndex].WellInfo.wellPaths[index5 - 1].Y, 1);
                        proFile.wells[wellIndex].layers[i].perforations[j].PerTop.Z =
                             Math.Round((proFile.wells[wellIndex].WellInfo.wellPaths[index5].Z - proFile.wells[wellIndex].WellInfo.wellPaths[index5 - 1].Z) * fraction5
                             + proFile.wells[wellIndex].WellInfo.wellPaths[index5 - 1].Z, 1);
                    }
                }

                // Layer direction from one perforation: the interpolated bottom point is taken
                // against the station below it, in the segment from the previous station, index-1.
                // With no such segment, as for the other blocks, the direction stays unset.
                if (lyr.perforations.Count == 1)
                {
                    int index = proFile.wells[wellIndex].WellInfo.wellPaths.FindIndex(
                            lwp => lwp.MD > proFile.wells[wellIndex].layers[i].perforations[0].PerBottom.MD);
                    if (index < 1) continue;
                    PointF point1;
                    PointF point2;
                    // Here the fraction is measured from station index-1 toward station index,
                    // the same straight line the other blocks use.
                    double fraction = (proFile.wells[wellIndex].layers[i].perforations[0].PerBottom.MD -
                                    proFile.wells[wellIndex].WellInfo.wellPaths[index - 1].MD) /
                                    (proFile.wells[wellIndex].WellInfo.wellPaths[index].MD - proFile.wells[wellIndex].WellInfo.wellPaths[index - 1].MD);
                    double xPos = Math.Round((proFile.wells[wellIndex].WellInfo.wellPaths[index].X - proFile.wells[wellIndex].WellInfo.wellPaths[index - 1].X) * fraction
                                    + proFile.wells[wellIndex].WellInfo.wellPaths[index - 1].X, 1);
                    double yPos = Math.Round((proFile.wells[wellIndex].WellInfo.wellPaths[index].Y - proFile.wells[wellIndex].WellInfo.wellPaths[index - 1].Y) * fraction
                                    + proFile.wells[wellIndex].WellInfo.wellPaths[index - 1].Y, 1);
                    // point1 is the interpolated perforation bottom and point2 is the next station
                    // down, so the angle follows the trajectory's horizontal heading over that
                    // stretch.
                    point1 = new PointF((float)xPos, (float)yPos);
                    point2 = new PointF((float)proFile.wells[wellIndex].WellInfo.wellPaths[index].X
                        , (float)proFile.wells[wellIndex].WellInfo.wellPaths[index].Y);
                    // Atan2(dy, dx) in degrees lies between -180 and 180, measured from +X toward
                    // +Y. For example, dx = 10 and dy = 10 give 45, and dx = -10 and dy = 0 give
                    // 180.
                    proFile.wells[wellIndex].layers[i].LayerAngle = (float)
                        (Math.Atan2(point2.Y - point1.Y, point2.X - point1.X) * 180 / Math.PI);

                }
                else if (lyr.perforations.Count > 1)
                {
                    PointF point1;
                    PointF point2;
                    // point1 is the last perforation's bottom and point2 is the first one's, both
                    // from the blocks above, so the angle points from the last perforation in list
                    // order toward the first. A perforation bottom that lay outside the trajectory
                    // did not get its X/Y set above.
                    double xPos = proFile.wells[wellIndex].layers[i].perforations[proFile.wells[wellIndex].layers[i].perforations.Count - 1].PerBottom.X;
                    double yPos = proFile.wells[wellIndex].layers[i].perforations[proFile.wells[wellIndex].layers[i].perforations.Count - 1].PerBottom.Y;
                    point1 = new PointF((float)xPos, (float)yPos);
                    double xPos1 = proFile.wells[wellIndex].layers[i].perforations[0].PerBottom.X;
                    double yPos1 = proFile.wells[wellIndex].layers[i].perforations[0].PerBottom.Y;
                    point2 = new PointF((float)xPos1, (float)yPos1);
                    proFile.wells[wellIndex].layers[i].LayerAngle = (float)
                        (Math.Atan2(point2.Y - point1.Y, point2.X - point1.X) * 180 / Math.PI);
                }

            }
        }

        /// <summary>
        /// 加载工程表信息
        /// </summary>
        /// <param name="file"></param>
        public ProjectFile GetProjectFile(string file)
        {
            //因为一般工程文件中只存储了一个工程，所以选择第一行数据源
            DataTable dataTable = ExcelHelper.ExcelToDataTable(file, "工程信息", true);
            // Reads only the 工程信息 sheet and returns a new ProjectFile; the projectFile field is
            // left untouched. A sheet with no rows throws here.
            DataRow dataRow = dataTable.Rows[0];
            ProjectFile proFile = new ProjectFile();
            // The sheet's columns are those that GetProjectFile(DataTable) reads.
            proFile.ID = int.Parse(dataRow[0].ToString());
            proFile.CutomerID = int.Parse(dataRow[1].ToString());
            proFile.ProjectName = dataRow[2].ToString();
            proFile.GeoPos = dataRow[3].ToString();
            proFile.StruLoc = dataRow[4].ToString();
            proFile.MoniType = (MonitorType)Enum.Parse(typeof(MonitorType), dataRow[5].ToString());//监测类型
            //监测基站坐标
            proFile.BaseX = double.Parse(dataRow[6].ToString());
            proFile.BaseY = double.Parse(dataRow[7].ToString());
            proFile.BaseZ = double.Parse(dataRow[8].ToString());
            //监测基站坐标系统  
            proFile.BaseLon = double.Parse(dataRow[9].ToString());
            proFile.BaseLat = double.Parse(dataRow[10].ToString());
            proFile.BaseAlt = double.Parse(dataRow[11].ToString());
            proFile.CoordSystem = (CoordSystem)Enum.Parse(typeof(CoordSystem), dataRow[12].ToString());
            //工区范围区域
            proFile.WorkArea.PosE = float.Parse(dataRow[13].ToString());
            proFile.WorkArea.PosS = float.Parse(dataRow[14].ToString());
            proFile.WorkArea.PosW = float.Parse(dataRow[15].ToString());
            proFile.WorkArea.PosN = float.Parse(dataRow[16].ToString());
            proFile.WorkArea.PosTop = float.Parse(dataRow[17].ToString());
            proFile.WorkArea.PosBottom = float.Parse(dataRow[18].ToString());

            // Nothing beyond the project row is read here; wells and their data come from the
            // other file-based loaders.
            return proFile;
        }

        /// <summary>
        /// Adds each station of the sheet to the well's stations.
        /// </summary>
        public void AddStations(string file, Well well,string tableName)
        {
            // Reads the sheet named by tableName with the same seven-column layout as
            // ReadStations.
            DataTable dataTable = ExcelHelper.ExcelToDataTable(file, tableName, true);
            for (int j = 0; j < dataTable.Rows.Count; j++)
            {
                DataRow dataRow = dataTable.Rows[j];
                Station station = new Station();
                station.ID = int.Parse(dataRow[0].ToString());
                station.Name = dataRow[1].ToString();
                station.X = (float)Math.Round(float.Parse(dataRow[2].ToString()),1);
                station.Y = (float)Math.Round(float.Parse(dataRow[3].ToString()), 1);
                station.Z = (float)Math.Round(float.Parse(dataRow[4].ToString()), 1);
                station.Lon= float.Parse(dataRow[5].ToString());
                station.Lat= float.Parse(dataRow[6].ToString());
                // Stations are appended, so well.stations must already exist, and reading the same
                // sheet twice adds each station twice.
                well.stations.Add(station);
            }

        }

        /// <summary>
        /// 加载速度模型
        /// </summary>
        /// <param name="file"></param>
        public void AddWellVelocityModel(string file, ProjectFile proFile, int wellIndex)
        {
            // Reads the fixed sheet 速度模型, not a per-well one, and replaces the model of the well
            // at wellIndex. Row 0, cell 0 again names the well whose model is used.
            DataTable dataTable = ExcelHelper.ExcelToDataTable(file, "速度模型", true);
            proFile.wells[wellIndex].VelModel = new WellVelocityModel();
            proFile.wells[wellIndex].VelModel.UseWellName = dataTable.Rows[0][0].ToString();
            proFile.wells[wellIndex].VelModel.VmList = new List<VelModel>();
            for (int j = 1; j < dataTable.Rows.Count; j++)
            {
                DataRow dataRow = dataTable.Rows[j];
                VelModel velModel = new VelModel();
                // In this sheet the ID, top, bottom and velocity sit in columns 1 to 4, one column
                // to the right of the layout read by the DataTable overload.
                velModel.VmID = int.Parse(dataRow[1].ToString());
                velModel.TopDepth = (float)Math.Round(float.Parse(dataRow[2].ToString()), 1);
                velModel.BottomDepth = (float)Math.Round(float.Parse(dataRow[3].ToString()), 1);
                velModel.Velocity = (float)Math.Round(float.Parse(dataRow[4].ToString()), 1);
                proFile.wells[wellIndex].VelModel.VmList.Add(velModel);
            }
        }

        /// <summary>
        /// 加载井轨迹
        /// </summary>
        /// <returns></returns>
        public void AddWellPaths(string file, ProjectFile proFile, int wellIndex)
        {
            // Same columns and rounding as the DataTable overload, but from the fixed sheet 井斜数据.
            // The trajectory of the well at wellIndex is replaced, and the rows need ascending MD
            // for FindLayerXY.
            DataTable dataTable = ExcelHelper.ExcelToDataTable(file, "井斜数据", true);
            proFile.wells[wellIndex].WellInfo.wellPaths = new List<WellPath>();
            for (int j = 0; j < dataTable.Rows.Count; j++)
            {
                DataRow dataRow = dataTable.Rows[j];
                WellPath wellPath = new WellPath();
                wellPath.WellPathID = int.Parse(dataRow[0].ToString());
                wellPath.MD = (float)Math.Round(float.Parse(dataRow[1].ToString()), 1);
                wellPath.DeviationAngle = (float)Math.Round(float.Parse(dataRow[2].ToString()),1);
                wellPath.Azimuth = (float)Math.Round(float.Parse(dataRow[3].ToString()), 1);
                wellPath.Z = (float)Math.Round(float.Parse(dataRow[4].ToString()), 1);
                wellPath.HoriDis = (float)Math.Round(float.Parse(dataRow[5].ToString()),1);
                wellPath.Y = (float)Math.Round(float.Parse(dataRow[6].ToString()), 1);
                wellPath.X = (float)Math.Round(float.Parse(dataRow[7].ToString()), 1);
                wellPath.Closure = (float)Math.Round(float.Parse(dataRow[8].ToString()),1);
                wellPath.DogLeg = (float)Math.Round(float.Parse(dataRow[9].ToString()), 1);
                proFile.wells[wellIndex].WellInfo.wellPaths.Add(wellPath);
            }
        }

        /// <summary>
        /// 加载邻井信息
        /// </summary>
        /// <returns></returns>
        public void AddAdjacentWells(string file, ProjectFile proFile)
        {
        }

        /// <summary>
        /// 加载监测信息
        /// </summary>
        /// <returns></returns>
        public void AddMonitors(string file, ProjectFile proFile, int wellIndex, int layerId, int moniId)
        {
            // Same row layout and twelve-character time format as the DataTable overload, from the
            // fixed sheet 监测信息. The task list of the well at wellIndex is replaced.
            DataTable dataTable = ExcelHelper.ExcelToDataTable(file, "监测信息", true);
            Well well = proFile.wells[wellIndex];
            well.monitoringTasks = new List<MonitoringTask>();
            for (int j = 0; j < dataTable.Rows.Count; j++)
            {
                DataRow dataRow = dataTable.Rows[j];
                MonitoringTask monitoringTask = new MonitoringTask();
                monitoringTask.LayerID = int.Parse(dataRow[0].ToString());
                monitoringTask.PerID = int.Parse(dataRow[1].ToString());
                monitoringTask.MoniID = int.Parse(dataRow[2].ToString());
                string MoniSTime = dataRow[3].ToString();
                int year = int.Parse(MoniSTime.Substring(0, 4));
                int month = int.Parse(MoniSTime.Substring(4, 2));
                int day = int.Parse(MoniSTime.Substring(6, 2));
                int hour = int.Parse(MoniSTime.Substring(8, 2));
                int minute = int.Parse(MoniSTime.Substring(10, 2));
                monitoringTask.StartTime = new DateTime(year, month, day, hour, minute, 0);

                MoniSTime = dataRow[4].ToString();
                year = int.Parse(MoniSTime.Substring(0, 4));
                month = int.Parse(MoniSTime.Substring(4, 2));
                day = int.Parse(MoniSTime.Substring(6, 2));
                hour = int.Parse(MoniSTime.Substring(8, 2));
                minute = int.Parse(MoniSTime.Substring(10, 2));
                monitoringTask.EndTime = new DateTime(year, month, day, hour, minute, 0);
                well.monitoringTasks.Add(monitoringTask);
            }

        }

        /// <summary>
        /// 加载层位结构信息
        /// </summary>
        /// <returns></returns>
        public void AddLayers(string file, ProjectFile proFile, int wellIndex)
        {
            // Same block layout and end rules as the DataTable overload, from the fixed sheet
            // 层位信息, except that LayerName is not set and each perforation and layer is written to
            // the console.
            DataTable dataTable = ExcelHelper.ExcelToDataTable(file, "层位信息", true);
            proFile.wells[wellIndex].layers = new List<Layer>();

            int i = 0;
            while (i < dataTable.Rows.Count)
            {
                if (dataTable.Rows[i][0].ToString() != "")//一个层位
                {
                    DataRow dataRow = dataTable.Rows[i];

                    Layer layer = new Layer();
                    layer.perforations = new List<Perforation>();
                    layer.LayerID = int.Parse(dataRow[0].ToString());
                    layer.LayerBottom.MD = float.Parse(dataRow[1].ToString());
                    layer.LayerTop.MD = float.Parse(dataRow[2].ToString());
                    layer.LayerLength = float.Parse(dataRow[3].ToString());
                    layer.BridgePos.MD = float.Parse(dataRow[4].ToString());
                    layer.PipePos.MD = float.Parse(dataRow[5].ToString());
                    layer.LayerMiddle.MD = (layer.LayerBottom.MD + layer.LayerTop.MD) / 2;
                    int perOffset = 0;
                    if (dataTable.Rows[perOffset + i][6].ToString() == "")
                    {
                        //这个代表该井的层位到底了
                        i = dataTable.Rows.Count;
                        return;
                    }
                    Perforation perforation;
                    do
                    {
                        DataRow perDataRow = dataTable.Rows[perOffset + i];
                        //添加层位的射孔段
                        perforation = new Perforation();
                        perforation.PerID = int.Parse(perDataRow[6].ToString());
                        perforation.PerTop.MD = (float)Math.Round(float.Parse(perDataRow[7].ToString()), 1);
                        perforation.PerBottom.MD = (float)Math.Round(float.Parse(perDataRow[8].ToString()), 1);
                        perforation.PerLength = (float)Math.Round(float.Parse(perDataRow[9].ToString()), 1);
                        if (perDataRow[10].ToString() == "0"|| perDataRow[10].ToString() == "")
                        {
                            perforation.PerTime = new DateTime(2000, 1, 1);
                        }
                        else
                        {
                            perforation.PerTime = DateTime.Parse(perDataRow[10].ToString());
                        }
                        // The console lines only trace progress, so removing them leaves the
                        // loaded data unchanged.
                        Console.WriteLine(string.Format("perid:{0}\tperTop:{1}", perforation.PerID, perforation.PerTop));                   
                        layer.perforations.Add(perforation);
                        perOffset++;
                        if (perOffset + i >= dataTable.Rows.Count)
                        {
                            break;
                        }
                        else if (dataTable.Rows[perOffset + i][6].ToString() == "")
                        {
                            i = dataTable.Rows.Count;
                            break;
                        }

                    } while (int.Parse(dataTable.Rows[perOffset + i][6].ToString()) > perforation.PerID);
                    i = i + perOffset;
                    Console.WriteLine(string.Format("Layerid:{0}\tLayerTop:{1}", layer.LayerID, layer.LayerTop));
                    proFile.wells[wellIndex].layers.Add(layer);
                }
                else
                {
                    //代表该井的层位结束了
                    return;
                }
            }
        }

        public void ReadZYJZDataFromExcel(DataTable dt)
        {
            // Only the first row is fetched, and a table with no rows throws here.
            DataRow dataRow = dt.Rows[0];
        }
    }
}
