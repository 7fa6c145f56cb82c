/*
 * Tests how ExcelProjectService builds a ProjectFile from workbooks written by TestFiles.
 * ReadProjectFromExcel loads a whole project workbook into service.projectFile. GetProjectFile and
 * the Add methods each load one part from its own sheet into a project supplied by the test. The
 * frac curve test loads a project first, because the curve readers store their results in that
 * project's monitoring tasks.
 */
using System;
using System.IO;
using OBREREN.Common;
using OBREREN.Models;
using OBREREN.Services;
using Xunit;

namespace OBREREN.Tests
{
    public class ExcelProjectServiceTests
    {
        [Fact]
        public void ProjectWorkbookLoadsWithInterpolatedLayers()
        {
            var service = new ExcelProjectService();
            service.ReadProjectFromExcel(TestFiles.ProjectWorkbook(TestFiles.NewFolder()), 0);
            ProjectFile project = service.projectFile;

            Assert.Equal("测试工程", project.ProjectName);
            Assert.Equal(MonitorType.压裂, project.MoniType);
            Assert.Equal(CoordSystem.北京54, project.CoordSystem);
            Assert.Equal(3000, project.WorkArea.PosBottom);
            Assert.Equal(new[] { "W1", "W2" }, new[] { project.wells[0].WellInfo.WellName, project.wells[1].WellInfo.WellName });
            Assert.Equal(WellType.斜井, project.wells[1].WellInfo.WellType);
            Assert.Equal(3, project.stationSchemes[0].stations.Count);
            Assert.Equal(100, project.stationSchemes[0].stations[1].X);

            Well well = project.wells[0];
            // The twelve-digit value 202403161330 is read as year, month, day, hour and minute.
            Assert.Equal(new DateTime(2024, 3, 16, 13, 30, 0), well.monitoringTasks[1].EndTime);
            Assert.Equal("W1", well.VelModel.UseWellName);
            Assert.Equal(3500, well.VelModel.VmList[1].Velocity);

            Layer one = well.layers[0], two = well.layers[1];
            // Layer points are interpolated by MD along the trajectory. Bottom MD 2500 lies
            // halfway between MD 2000 at (500, 250, 1800) and MD 3000 at (1300, 650, 2000), which
            // gives (900, 450, 1900). The middle, MD 2400, lies 0.4 of the way, which gives (820,
            // 410, 1880).
            Assert.Equal(new[] { 900.0, 450.0, 1900.0 }, new[] { one.LayerBottom.X, one.LayerBottom.Y, one.LayerBottom.Z });
            Assert.Equal(new[] { 820.0, 410.0, 1880.0 }, new[] { one.LayerMiddle.X, one.LayerMiddle.Y, one.LayerMiddle.Z });
            // Top MD 2350 lies 0.35 of the way along that segment, so Z = 1800 + 0.35 × 200 =
            // 1870.
            Assert.Equal(1870.0, one.perforations[0].PerTop.Z);
            // The segment runs 800 in X and 400 in Y, and atan(400 / 800) is 26.57 degrees.
            Assert.Equal(26.57, one.LayerAngle, 2);

            // The row with an empty layer number adds a second perforation to layer 2 instead of
            // starting a new layer.
            Assert.Equal(2, two.perforations.Count);
            Assert.Equal(new DateTime(2024, 3, 15, 10, 0, 0), two.perforations[0].PerTime);
            // MD 3450 lies 0.45 of the way from (1300, 650) at MD 3000 to (2300, 1150) at MD 4000,
            // which gives (1750, 875).
            Assert.Equal(new[] { 1750.0, 875.0 }, new[] { two.perforations[1].PerBottom.X, two.perforations[1].PerBottom.Y });
            // This segment has the same 2:1 slope, yet the angle comes out as 26.57 − 180 =
            // −153.43.
            Assert.Equal(-153.43, two.LayerAngle, 2);
            // Middle MD 4400 falls in the last segment, where Z stays at 2000.
            Assert.Equal(new[] { 2700.0, 1350.0, 2000.0 }, new[] { well.layers[2].LayerMiddle.X, well.layers[2].LayerMiddle.Y, well.layers[2].LayerMiddle.Z });
            Assert.Equal(26.57, well.layers[2].LayerAngle, 2);
        }

        [Fact]
        public void PartsLoadFromTheirOwnSheets()
        {
            string folder = TestFiles.NewFolder();
            string file = Path.Combine(folder, "parts.xlsx");
            TestFiles.Sheet(file, "工程信息", "ID\t客户ID\t工程名称\t地理位置\t构造位置\t监测类型\tX\tY\tZ\t经度\t纬度\t海拔\t坐标系\t东\t南\t西\t北\t顶\t底",
                "3\t7\t工程\t四川\t川南\t注水\t1000\t2000\t300\t104.1\t30.6\t500\t西安80\t500\t-400\t-500\t600\t0\t3000");
            TestFiles.Sheet(file, "井斜数据", "ID\tMD\t井斜\t方位\tZ\t水平位移\tY\tX\t闭合距\t狗腿度",
                "1\t0\t0\t0\t0\t0\t0\t0\t0\t0", "2\t1000.04\t10\t60\t1000\t111.8\t50\t100\t111.8\t1");
            TestFiles.Sheet(file, "速度模型", "井\t序号\t顶深\t底深\t速度", "W9\t\t\t\t", "\t1\t0\t1500\t2500");
            TestFiles.Sheet(file, "监测信息", "层号\t射孔号\t任务号\t开始\t结束", "1\t1\t4\t202403151000\t202403151200");
            TestFiles.Sheet(file, "层位信息", "层号\t底界\t顶界\t长度\t桥塞\t管柱\t射孔号\t射孔顶\t射孔底\t射孔长\t射孔时间",
                "1\t2500\t2300\t200\t2550\t2250\t1\t2350\t2400\t50\t0", "\t\t\t\t\t\t2\t2420\t2450\t30\t0",
                "2\t2700\t2600\t100\t2750\t2550\t\t\t\t\t");

            var service = new ExcelProjectService();
            ProjectFile project = service.GetProjectFile(file);
            Assert.Equal(new[] { 3, 7 }, new[] { project.ID, project.CutomerID });
            Assert.Equal(MonitorType.注水, project.MoniType);
            Assert.Equal(CoordSystem.西安80, project.CoordSystem);
            Assert.Equal(-400, project.WorkArea.PosS);

            // The Add methods write into the well at the index they are given, so a well has to
            // exist before they are called.
            project.wells.Add(new Well());
            service.AddWellPaths(file, project, 0);
            service.AddWellVelocityModel(file, project, 0);
            service.AddMonitors(file, project, 0, 1, 4);
            service.AddLayers(file, project, 0);
            Well well = project.wells[0];
            // The MD of 1000.04 in the sheet is stored as 1000.
            Assert.Equal(1000.0f, well.WellInfo.wellPaths[1].MD);
            Assert.Equal("W9", well.VelModel.UseWellName);
            Assert.Equal(1, well.VelModel.VmList[0].VmID);
            Assert.Equal(new DateTime(2024, 3, 15, 12, 0, 0), well.monitoringTasks[0].EndTime);
            // The second layer has no perforation, which ends the sheet.
            Assert.Single(well.layers);
            Assert.Equal(2, well.layers[0].perforations.Count);
            // The middle MD is the mean of top 2300 and bottom 2500.
            Assert.Equal(2400, well.layers[0].LayerMiddle.MD);

            string workbook = TestFiles.ProjectWorkbook(folder);
            var stations = service.ReadStations(ExcelHelper.ExcelToDataTable(workbook, "台站方案_1", true));
            Assert.Equal(new[] { "1", "2", "3" }, stations.ConvertAll(s => s.Name));
            Assert.Equal(30.6789f, stations[2].Lat);
            service.AddStations(workbook, well, "台站方案_1");
            Assert.Equal(30.6789f, well.stations[2].Lat);
        }

        [Fact]
        public void FracCurvesFillTheTasks()
        {
            string folder = TestFiles.NewFolder();
            var service = new ExcelProjectService();
            service.ReadProjectFromExcel(TestFiles.ProjectWorkbook(folder), 0);
            string file = Path.Combine(folder, "curves.xlsx");
            // The sheet named 2 goes to the task with MoniID 2. Its date row supplies the day, and
            // because the times cross midnight, the curve ends on the 16th.
            TestFiles.Sheet(file, "2", "标记\t时间\t压力\t排量",
                "日期\t2024-03-15\t\t", "\t时间\t压力\t排量",
                "1\t23:58:00\t50\t3.5", "\t23:59:00\t0.5\t4", "\t备注\t9\t9", "\t00:01:00\t60\t4.2", "结束\t00:02:00\t40\t2",
                "\t\t\t", "\t00:05:00\t70\t5");
            var config = new FracCurveConfig
            {
                CurveTimeCol = 1, CurveDataFstRow = 2, CurveNameArr = new[] { "压力", "排量" }, CurveWidthArr = new[] { 1f, 2f },
                CurveUnit = new[] { "MPa", "m3/min" }, CurveCols = new[] { 2, 3 }, CurveMaxY = new[] { 100f, 10f }
            };

            service.ReadHYFraCurveFromExcel(file, config, 0);
            MoniCurve curve = service.projectFile.wells[0].monitoringTasks[1].moniCurve;
            // The remark row is skipped, the 0.5 reading comes out as 0, and the 00:05 row after
            // the blank line is not read.
            Assert.Equal(new[] { 50f, 0f, 60f, 40f }, curve.LstCurve[0].Curve);
            Assert.Equal("m3/min", curve.LstCurve[1].CurveUnit);
            Assert.Equal(new DateTime(2024, 3, 15, 23, 58, 0), curve.StartTime);
            Assert.Equal(new DateTime(2024, 3, 16, 0, 2, 0), curve.EndTime);
            Assert.Null(service.projectFile.wells[0].monitoringTasks[0].moniCurve);

            // This call stores the config on task 1 and uses that task's own start time, 10:00 on
            // the 15th; CurveCols gives the second curve column 3.
            service.ReadFraCurveFromExcel(file, config, service.projectFile, 0, 1, 1);
            MoniCurve settings = service.projectFile.wells[0].monitoringTasks[0].moniCurve;
            Assert.Equal(new DateTime(2024, 3, 15, 10, 0, 0), settings.StartTime);
            Assert.Equal(3, settings.LstCurve[1].ColInTable);
        }
    }
}
