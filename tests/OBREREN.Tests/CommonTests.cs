/*
 * xUnit facts that pin down the arithmetic of the common helpers. They cover simulated event
 * placement, fracture direction and point geometry, RGB/HSV/HSL and hex colour conversion, number
 * checks and per-minute event counts. They also cover the layer table and event file readers, the
 * magnitude formulas, join-name splitting, property copying and time slices. Each fact builds its
 * input in memory, or in files under a fresh folder, and checks exact values or tight ranges. A
 * change to a helper's rounding or field order therefore fails here.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using OBREREN.Common;
using OBREREN.Models;
using OBREREN.Services;
using Xunit;

namespace OBREREN.Tests
{
    public class CommonTests
    {
        [Fact]
        public void SimulatedEventStaysInsideItsZone()
        {
            var scheme = new StationScheme { StandardChannelName = "5" };
            for (int i = 1; i <= 16; i++) scheme.stations.Add(new Station { ID = i, Name = i.ToString() });
            var location = new EventLocationVir();

            // The event must fall within ±270 in X, ±70 in Y and 982 to 1018 in Z, and keep 42 as
            // its Second. It must list the standard channel 5 first with polarity 1 and trigger 12
            // or 13 of the 16 stations, with one polarity per station.
            MmEvent simulated = location.EventLocation(42, scheme);
            Assert.InRange(simulated.X, -270, 270);
            Assert.InRange(simulated.Y, -70, 70);
            Assert.InRange(simulated.Z, 982, 1018);
            Assert.Equal(42, simulated.Second);
            Assert.Equal(5, simulated.SN[0]);
            Assert.Equal(1, simulated.PM[0]);
            Assert.InRange(simulated.PM.Count, 12, 13);
            Assert.Equal(simulated.PM.Count, simulated.SN.Count);
            // EventLocationBak must keep only the given second and trigger no station.
            Assert.Equal(3, location.EventLocationBak(3).Second);
            Assert.Empty(location.EventLocationBak(3).SN);
        }

        [Fact]
        public void FractureDirectionFitsEventsAlongALine()
        {
            var events = Enumerable.Range(0, 5).Select(i => new MmEvent { X = i * 10, Y = i * 10 * Math.Tan(Math.PI / 6) }).ToList();
            // Points on y = x·tan 30° must fit a 30-degree direction to three decimals.
            Assert.Equal(30, EventLocationVir.CalAngle(events), 3);

            // -1 means the point lies left of the directed segment from the first point to the
            // second, and 1 means right: (0, 1) is above a segment running along +X.
            Assert.Equal(-1, EventLocationVir.funReturnRightOrLeft(new PointF(0, 0), new PointF(1, 0), new PointF(0, 1)));
            Assert.Equal(1, EventLocationVir.funReturnRightOrLeft(new PointF(0, 0), new PointF(1, 0), new PointF(0, -1)));
            // Both offsets have length 2: (0, 2) for the first call, and (-1.414, 1.414) for the
            // second, since 2/√2 ≈ 1.414.
            PointF offset = EventLocationVir.PointOff(0, 5, 2, 0);
            Assert.Equal(0, offset.X, 3);
            Assert.Equal(2, offset.Y, 3);
            // On a rising line the offset still points from the line toward the point.
            offset = EventLocationVir.PointOff(0, 5, 2, 1);
            Assert.Equal(new[] { -1.414, 1.414 }, new[] { offset.X, offset.Y }.Select(v => Math.Round(v, 3)));
            // Turning (10, 0) by 90 must give (0, 10), so a positive angle turns counterclockwise.
            PointF turned = new EventLocationVir().TranformPointf(new PointF(10, 0), 90);
            Assert.Equal(0, turned.X, 3);
            Assert.Equal(10, turned.Y, 3);
        }

        [Fact]
        public void ColoursConvertBothWays()
        {
            ColorHSV hsv = ColorHelper.RgbToHsv(new ColorRGB(51, 153, 204));
            // For (51, 153, 204): max 204 gives V 204, and delta 153 gives S = 153/204·255 ≈ 191.
            // Blue is largest, so H = 240 + 60·(51−153)/153 = 200.
            Assert.Equal(new ColorHSV(200, 191, 204), hsv);
            Assert.Equal(new ColorRGB(51, 153, 204), ColorHelper.HsvToRgb(hsv));
            Assert.Equal(new ColorRGB(255, 0, 0), ColorHelper.HsvToRgb(ColorHelper.RgbToHsv(new ColorRGB(255, 0, 0))));

            ColorHSL hsl = ColorHelper.RgbToHsl(new ColorRGB(51, 153, 204));
            // L = (204+51)/2 = 127.5, kept as 127, and S = 153/255·255 = 153. Because of that lost
            // half step, the way back is allowed to land one below.
            Assert.Equal(new ColorHSL(200, 153, 127), hsl);
            ColorRGB back = ColorHelper.HslToRgb(hsl);
            Assert.InRange(back.R, 50, 51);
            Assert.InRange(back.G, 152, 153);
            Assert.InRange(back.B, 203, 204);
            // Grey has S 0, so no rounding enters and the round trip is exact.
            Assert.Equal(new ColorRGB(127, 127, 127), ColorHelper.HslToRgb(ColorHelper.RgbToHsl(new ColorRGB(127, 127, 127))));

            Assert.Equal(Color.FromArgb(51, 153, 204), CommonFunc.ColorHx16toRGB("#3399CC"));
            // A hex string too short for three channels gives black rather than throwing.
            Assert.Equal(Color.FromArgb(0, 0, 0), CommonFunc.ColorHx16toRGB("#3"));
            // The final true makes the comparison ignore case, so either letter case passes.
            Assert.Equal("#3399CC", CommonFunc.ColorRGBtoHx16(51, 153, 204), true);
        }

        [Fact]
        public void IsNumberAcceptsPlainNumbersOnly()
        {
            // A number is an optional minus, then digits with at most one point that has digits
            // after it; a bare or trailing point, an exponent or an empty string fails.
            foreach (string yes in new[] { "12", "-1.5", ".5", "0" })
                Assert.True(CommonFunc.IsNumber(yes), yes);
            foreach (string no in new[] { "5.", "-", "1.2.3", "1-2-3", "1e5", "a1", "" })
                Assert.False(CommonFunc.IsNumber(no), no);
        }

        [Fact]
        public void PointAngleTurnsClockwiseFromPlusY()
        {
            var origin = new PointF(0, 0);
            var ends = new[] { (0, 1), (1, 1), (1, 0), (1, -1), (0, -1), (-1, -1), (-1, 0), (-1, 1) };
            for (int i = 0; i < ends.Length; i++)
                Assert.Equal(i * Math.PI / 4, CommonFunc.PointFToAngle(origin, new PointF(ends[i].Item1, ends[i].Item2)), 6);
            Assert.Equal(5, CommonFunc.PointLegth(origin, new PointF(3, 4)));
            // NumberDigit counts the digits before the point, and 0 gives 0.
            Assert.Equal(3, CommonFunc.NumberDigit(123.4f));
            Assert.Equal(0, CommonFunc.NumberDigit(0));
        }

        [Fact]
        public void StatEventsCountsEachEventInOneBucket()
        {
            var events = new[] { 0, 30, 59, 60, 61, 120 }.Select(s => new MmEvent { Second = s }).ToList();
            // Buckets are whole minutes of Second: 0, 30 and 59 fall in the first, 60 and 61 in
            // the second, and 120 in the third.
            Assert.Equal(new List<int> { 3, 2, 1 }, CommonFunc.StatEventsAmount(events));
            // The list ends at the last event's minute, so 0, 30, 59 and 60 give two buckets.
            Assert.Equal(new List<int> { 3, 1 }, CommonFunc.StatEventsAmount(events.Take(4).ToList()));
        }

        [Fact]
        public void LayerTableAndEventFileHelpers()
        {
            string folder = TestFiles.NewFolder();
            var project = new ProjectFile();
            project.wells.Add(new Well());
            var layer = new Layer { LayerID = 3 };
            layer.LayerBottom.MD = 2500;
            layer.LayerBottom.X = 900;
            layer.LayerMiddle.Z = 1880;
            project.wells[0].layers.Add(layer);
            string table = Path.Combine(folder, "layers.txt");
            CommonFunc.OutputLayerAllInfo(project, table, 0);
            string[] lines = File.ReadAllLines(table);
            Assert.StartsWith("ID\t分段底界\t", lines[0]);
            // Each coordinate is written as MD, X, Y, Z in the order bottom, top, middle. That
            // puts bottom MD 2500 and X 900 in fields 2 and 3, and middle Z 1880 in field 13.
            Assert.Equal("3\t2500\t900\t0\t0\t0\t0\t0\t0\t0\t0\t0\t1880", lines[1]);

            string pin = Path.Combine(folder, "e.pin");
            File.WriteAllLines(pin, new[] { "10\t20\t-30\t12.5\t1\t2\t1.5\t2.5\t0\t-1.5\t5:1", "11\t21\t-31\t3\t1\t2\t1\t2\t0\t-1" });
            MmEvent read = CommonFunc.ReadEventData(pin, 1, 2)[1];
            // The text after the point is expected as a whole number of milliseconds, so 12.5
            // gives 12 and 5; field 11, "5:1", fills Phases as station:polarity.
            Assert.Equal(new[] { 1, 2, 12, 5 }, new[] { read.LayerID, read.MoniID, read.Second, read.Millisecond });
            Assert.Equal(-1.5f, read.ML);
            Assert.Equal(1, read.Phases["5"]);
            // Without layer and task arguments, fields 5 and 6 supply LayerID 1 and MoniID 2, and
            // fields 7, 8 and 10 supply the two errors and ML.
            read = CommonFunc.ReadEventData(pin)[0];
            Assert.Equal(new[] { 1, 2, 12, 5 }, new[] { read.LayerID, read.MoniID, read.Second, read.Millisecond });
            Assert.Equal(new[] { 1.5f, 2.5f, -1.5f }, new[] { read.HoriError, read.VertError, read.ML });
            string pos = Path.Combine(folder, "e.pos");
            File.WriteAllLines(pos, new[] { "X\tY\tZ\tT", "10\t20\t-30\t12.345" });
            // The header line is skipped, and T 12.345 splits into 12 seconds and 345
            // milliseconds.
            Assert.Equal(new[] { 12, 345 }, CommonFunc.ReadPosEventData(pos, 1, 2).Select(e => new[] { e.Second, e.Millisecond }).Single());

            Assert.Equal(7.48f, CommonFunc.GetZhenJi(62400), 3);
            // The copies of these formulas in CommonFunc and EventFileService must give the same
            // values.
            Assert.Equal(new EventFileService().GetZhenJi(6240), CommonFunc.GetZhenJi(6240), 3);
            Assert.Equal(Math.Log10(14.4), CommonFunc.GetNl(2), 3);
            Assert.Equal(CommonFunc.GetNl(2), new EventFileService().GetNl(2), 3);
        }

        [Fact]
        public void JoinNamesSplitOnSlashes()
        {
            // Parts are upper-cased and joined with underscores, and an empty last part after a
            // trailing slash is dropped.
            Assert.Equal("A_B_C", CoordBase.ConvertJoinNameToTableName("a/b/c"));
            Assert.Equal("A_B", CoordBase.ConvertJoinNameToTableName("a/b/"));
            // The last slash-separated part is returned, or the whole string when there is no
            // slash.
            Assert.Equal("c", CoordBase.ConvertJoinNameToMinLayerName("a/b/c"));
            Assert.Equal("abc", CoordBase.ConvertJoinNameToMinLayerName("abc"));
        }

        [Fact]
        public void TransExpCopiesSameNamedProperties()
        {
            var model = new VelModel { VmID = 2, TopDepth = 10, BottomDepth = 20, Velocity = 3000 };
            VelModel copy = TransExpV2<VelModel, VelModel>.Trans(model);
            // Trans returns a new object with each same-named property value copied.
            Assert.NotSame(model, copy);
            Assert.Equal(new[] { 2f, 10, 20, 3000 }, new[] { copy.VmID, copy.TopDepth, copy.BottomDepth, copy.Velocity });
            // A type pair that cannot be mapped fails during the generic class's static
            // initialization, which reaches the caller as TypeInitializationException on first
            // use.
            Assert.Throws<TypeInitializationException>(() => TransExpV2<WellPath, VelModel>.Trans(new WellPath()));
        }

        [Fact]
        public void TimeSliceCountsSecondsFromAnOrigin()
        {
            var origin = new DateTime(2024, 3, 15, 10, 0, 0);
            var slice = new TimeSlice { ID = 3, Name = "A", StartTime = origin.AddSeconds(-1.5), EndTime = origin.AddSeconds(12.5) };
            // Both ends become seconds from the origin, −1.5 and 12.5, which ToString writes after
            // the ID and name, separated by tabs.
            slice.SetStartSec(origin);
            slice.SetEndSec(origin);
            Assert.Equal("3\tA\t-1.5\t12.5", slice.ToString());
        }
    }
}
