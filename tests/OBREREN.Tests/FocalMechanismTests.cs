/*
 * Tests the focal mechanism code on a grid of nine stations. ProcessCore sorts a map of positive
 * and negative stations into dip slip, strike slip, tensile or unknown. Its batch methods write a
 * range of maps to a text file or a workbook, and Factory, Polygon and Line turn grid coordinates
 * into drawing points. Each grid here has initZeroCenter and then computeDistance called on it
 * before it is used.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using OBREREN.Common;
using OBREREN.FocalMechanism.Core;
using OBREREN.FocalMechanism.Model;
using OBREREN.Models;
using Xunit;

namespace OBREREN.Tests
{
    public class FocalMechanismTests
    {
        /// <summary>
        /// Nine stations on a 3 x 3 square of side 200 around the origin, named "1".."9" row by row from the south.
        /// </summary>
        internal static FmGrid Grid()
        {
            var stations = new List<FMStation>();
            for (int i = 0; i < 9; i++)
                stations.Add(new FMStation(i + 1, (i + 1).ToString(), (i % 3 - 1) * 100, (i / 3 - 1) * 100));
            var grid = new FmGrid { StationList = stations, StationCount = 9, xmin = -100, xmax = 100, ymin = -100, ymax = 100 };
            grid.initZeroCenter();
            grid.computeDistance();
            return grid;
        }

        internal static FMMap Map(string pos, string neg)
        {
            var map = new FMMap();
            map.posStation.AddRange(pos.Split(','));
            map.negStation.AddRange(neg.Split(','));
            return map;
        }

        [Fact]
        public void OneLineSplitGivesDipSlip()
        {
            ComputationResult result = new ProcessCore(Grid()).ComputeResult(Map("1,2,3", "7,8,9"));
            Assert.Equal(FocalMechanismType.dipSlip, result.FocalType);
            Assert.Equal(90, result.Direction);
            Assert.Equal(0, ((Line)result.graph).angle);
        }

        [Fact]
        public void GridSizesItselfToTheStationSpread()
        {
            FmGrid grid = Grid();
            // The nine-station grid gets cells of 20 and 6 lines spanning 0 to 120; the wide case,
            // spanning 400 by 60, gets cells of 100, 4 lines and Ymax 400.
            Assert.Equal(new[] { 20, 6, 120, 0 }, new[] { grid.GridLength, grid.LineCount, grid.Xmax, grid.Xmin });
            var wide = new FmGrid { StationList = new List<FMStation> { new FMStation(1, "1", 100, 50) }, StationCount = 1, xmin = -300, xmax = 100, ymin = -10, ymax = 50 };
            wide.initZeroCenter();
            wide.computeDistance();
            Assert.Equal(new[] { 100, 4, 400 }, new[] { wide.GridLength, wide.LineCount, wide.Ymax });
            // distance[a, i] is y·cos(a) − x·sin(a), with a in degrees; for the station at (100,
            // 50), a = 120 gives −25 − 86.603 = −111.603.
            Assert.Equal(50, wide.distance[0, 0], 6);
            Assert.Equal(-100, wide.distance[90, 0], 6);
            Assert.Equal(-35.355, wide.distance[45, 0], 3);
            Assert.Equal(-111.603, wide.distance[120, 0], 3);
        }

        [Fact]
        public void OtherPolarityPatternsGiveTheirTypes()
        {
            var core = new ProcessCore(Grid());
            ComputationResult cross = core.ComputeResult(Map("1,9", "3,7"));
            Assert.Equal(FocalMechanismType.strikeSlip, cross.FocalType);
            Assert.IsType<CrossLine>(cross.graph);

            FMMap ring = Map("5", "1,2,3,4,6,7,8,9");
            ComputationResult tensile = core.ComputeResult(ring);
            Assert.Equal(FocalMechanismType.tensile, tensile.FocalType);
            // ComputeResult also records the type on the map itself, in T.
            Assert.Equal(FocalMechanismType.tensile, ring.T);
            ComputationResult band = core.ComputeResult(Map("1,5,9", "3,6,2,7,4,8"));
            Assert.Equal(FocalMechanismType.tensile, band.FocalType);
            // Positives along the diagonal from station 1 to 9, with negatives on both sides, give
            // a tensile band with direction 45.
            Assert.Equal(45, band.Direction);

            FMMap unknown = Map("1,x", "y");
            ComputationResult none = core.ComputeResult(unknown);
            Assert.Equal(FocalMechanismType.unknown, none.FocalType);
            Assert.Equal(0, none.Direction);
            // ComputeResult removes names that are not on the grid from the map it is given; left
            // with no negative station, this map is unknown.
            Assert.Equal(new[] { "1" }, unknown.posStation);
            Assert.Empty(unknown.negStation);
            Assert.Equal(FocalMechanismType.unknown, core.ComputeResult(Map("a,b", "c")).FocalType);

            // A reused factory answers a second map as a new one does.
            var reused = new CrossLineFactory(Grid());
            reused.generateResult(Map("1,9", "3,7"));
            // The second call on reused must give the same direction as a fresh factory, so the
            // first map must not affect it.
            Assert.Equal(new CrossLineFactory(Grid()).generateResult(Map("2,8", "4,6")).Direction, reused.generateResult(Map("2,8", "4,6")).Direction);
            Assert.Null(new PolygonFactory(Grid()).generateResult(Map("x", "1,2")));
        }

        private static List<FMMap> Maps() => new List<FMMap> { Map("1,2,3", "7,8,9"), Map("1,9", "3,7"), Map("5", "1,2,3,4,6,7,8,9"), Map("1", "q"), Map("4,5,6", "1,2,3") };

        [Fact]
        public void BatchWritesTextRowsCountsAndProgress()
        {
            string folder = TestFiles.NewFolder();
            var core = new ProcessCore(Grid());
            var progress = new List<int>();
            core.OnShowProgress += (current, total) => progress.Add(current * 10 + total);

            // The arguments 0 and 3 select maps 0 to 3, four in all; the handler stores current ×
            // 10 + total, so 14 to 44 means calls 1 to 4 of 4.
            BatchOutputResult result = core.BatchOutputForTxt(folder, "a", 0, 3, Maps());
            Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { result.dipSlipCount, result.strikeSlipCount, result.tensileCount, result.unknownCount });
            Assert.Equal(new[] { 14, 24, 34, 44 }, progress);
            string[] lines = File.ReadAllLines(Path.Combine(folder, "a震源机制数据.txt"));
            // Each row holds the map's position plus one, the type name, a type code and the
            // direction; the unknown map is counted but gets no row.
            Assert.Equal(new[] { "序号\t裂缝性质\t裂缝走向", "1\t倾滑\t1\t90" }, lines.Take(2));
            Assert.Equal(4, lines.Length);
            Assert.StartsWith("3\t张性\t2\t", lines[3]);
        }

        [Fact]
        public void BatchWritesAWorkbook()
        {
            string folder = TestFiles.NewFolder();
            var core = new ProcessCore(Grid());
            int calls = 0;
            core.OnShowProgress += (current, total) => calls++;

            BatchOutputResult result = core.BatchOutputForExcel(folder, "b", 1, 4, Maps());
            Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { result.dipSlipCount, result.strikeSlipCount, result.tensileCount, result.unknownCount });
            Assert.Equal(4, calls);
            var table = ExcelHelper.ExcelToDataTable(Path.Combine(folder, "b震源机制数据.xlsx"), true)[0];
            Assert.Equal(new[] { "序号", "裂缝性质", "类型编号", "裂缝走向" }, table.Columns.Cast<System.Data.DataColumn>().Select(c => c.ColumnName));
            Assert.Equal(3, table.Rows.Count);
            // Starting at map 1, the first row is numbered 2, and all its cells come back as text.
            Assert.Equal(new object[] { "2", "走滑", "0" }, table.Rows[0].ItemArray.Take(3));
            Assert.Equal("张性", table.Rows[1]["裂缝性质"]);
        }

        [Fact]
        public void DrawingCoordinatesMapTheGrid()
        {
            FmGrid grid = Grid();
            var factory = new Factory(grid);
            // getX maps 0 to 120 onto 50 to 950, a scale of 7.5, so 60 lands on 500; getY runs the
            // other way.
            Assert.Equal(new[] { 50, 950, 500 }, new[] { factory.getX(grid.Xmin), factory.getX(grid.Xmax), factory.getX(60) });
            Assert.Equal(new[] { 950, 50 }, new[] { factory.getY(grid.Ymin), factory.getY(grid.Ymax) });

            var polygon = new Polygon();
            foreach (var p in new[] { (0, 0), (10, 0), (10, 10), (0, 10), (5, 5), (5, 12) })
                polygon.addPoint(new FMStation(0, "", p.Item1, p.Item2));
            // The upper bound keeps the top points from left to right; the inner point (5, 5) is
            // not on it.
            Assert.Equal(new[] { 0.0, 5, 10 }, polygon.upperBound.Select(p => p.X));
            Assert.True(polygon.contains(new FMStation(0, "", 5, 11)));
            Assert.False(polygon.contains(new FMStation(0, "", 5, 13)));
            Assert.False(polygon.contains(new FMStation(0, "", 11, 5)));
            Assert.False(polygon.contains(new FMStation(0, "", 5, -1)));
            Point[] outline = factory.getPoints(polygon);
            // The outline runs along the upper bound and then back along the bottom; (5, 12) maps
            // to x = 87.5, kept as 87, and to y = 950 − 90 = 860.
            Assert.Equal(new[] { new Point(50, 875), new Point(87, 860), new Point(125, 875), new Point(125, 950), new Point(50, 950) }, outline);
            polygon.addPoint(new FMStation(0, "", 2, 20));
            // The line from (2, 20) to (10, 10) passes 16.25 at x = 5, so (5, 12) falls below it
            // and drops out.
            Assert.Equal(new[] { 0.0, 2, 10 }, polygon.upperBound.Select(p => p.X));

            var vertical = new Line(90, 30);
            vertical.compute(100, -100, 100, -100);
            // A line holds the points where y·cos(a) − x·sin(a) equals its offset, so angle 90
            // with offset 30 gives x = −30; the third and fourth arguments set the y limits of its
            // ends.
            Assert.Equal(new[] { -30.0, -100, -30, 100 }, new[] { vertical.p1x, vertical.p1y, vertical.p2x, vertical.p2y });
            var sloped = new Line(45, 10);
            sloped.compute(100, -100, 50, -50);
            // For angle 45 and offset 10, the end at y = −50 has x = −50 − 10 × √2 = −64.142.
            Assert.Equal(new[] { -64.142, -50, 35.858, 50 }, new[] { sloped.p1x, sloped.p1y, sloped.p2x, sloped.p2y }.Select(v => System.Math.Round(v, 3)));
        }
    }
}
