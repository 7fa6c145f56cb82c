/*
 * Tests how EventFileService reads event files into a project's monitoring tasks and writes them
 * out again. Each test writes its input into a fresh temporary folder and loads it with
 * AddMmEvents for well index 0. It then checks which task of the two-task project from Project
 * received the events, and how each field was parsed. The last test writes one task's events as a
 * pin file, a workbook and an index file, and reads the pin file back to check the round trip.
 */
using System;
using System.Collections.Generic;
using System.IO;
using OBREREN.Common;
using OBREREN.Models;
using OBREREN.Services;
using Xunit;

namespace OBREREN.Tests
{
    public class EventFileServiceTests
    {
        /// <summary>
        /// xUnit creates a new instance of the class for every test, so each test gets its own
        /// empty folder.
        /// </summary>
        private readonly string folder = TestFiles.NewFolder();
        private readonly EventFileService service = new EventFileService();

        /// <summary>
        /// One well with two tasks: layer 1 task 1, and layer 1 task 2.
        /// </summary>
        private static ProjectFile Project()
        {
            // Tests find tasks by list position: monitoringTasks[0] is layer 1 task 1 and
            // monitoringTasks[1] is layer 1 task 2.
            var project = new ProjectFile();
            project.wells.Add(new Well());
            project.wells[0].monitoringTasks.Add(new MonitoringTask { LayerID = 1, MoniID = 1 });
            project.wells[0].monitoringTasks.Add(new MonitoringTask { LayerID = 1, MoniID = 2 });
            return project;
        }

        private string Write(string name, params string[] lines)
        {
            string file = Path.Combine(folder, name);
            File.WriteAllLines(file, lines);
            return file;
        }

        [Fact]
        public void PosFileGoesToTheNamedTaskOrTaskOne()
        {
            ProjectFile project = Project();
            string[] lines = { "X\tY\tZ\tT", "10.123\t20\t-30\t12.345", "11\t21\t-31\t13" };
            service.AddMmEvents(Write("x_1_2.pos", lines), project, 0);
            // short.pos has no layer and task in its name, so its single data row goes to task 1,
            // while x_1_2.pos sends both of its rows to layer 1 task 2.
            service.AddMmEvents(Write("short.pos", lines[0], lines[1]), project, 0);

            List<MmEvent> named = project.wells[0].monitoringTasks[1].MmEventList;
            Assert.Equal(2, named.Count);
            // The header row yields no event; 10.123 is kept as 10.12, and the time 12.345 splits
            // into Second 12 and Millisecond 345.
            Assert.Equal(10.12, named[0].X);
            Assert.Equal(new[] { 12, 345 }, new[] { named[0].Second, named[0].Millisecond });
            Assert.Equal(0, named[1].Millisecond);
            Assert.Single(project.wells[0].monitoringTasks[0].MmEventList);
        }

        [Fact]
        public void PinWithLeadingFieldAndTimeFifth()
        {
            ProjectFile project = Project();
            // The time sits fifth, RMS ninth, and station:polarity pairs come last; the second
            // line stops before any pair.
            service.AddMmEvents(Write("old.pin", "2\t10.5\t20.5\t-30\t12.345\t5\t1.5\t2.5\t0.3\t3:1\t4:-1", "2\t11\t21\t-31\t14.5\t6\t1\t2\t0.2"), project, 0);

            // The leading field is the task id.
            List<MmEvent> events = project.wells[0].monitoringTasks[1].MmEventList;
            Assert.Equal(2, events.Count);
            Assert.Equal(new[] { 10.5, 20.5, -30 }, new[] { events[0].X, events[0].Y, events[0].Z });
            Assert.Equal(0.3f, events[0].RMS);
            Assert.Equal(new Dictionary<string, int> { { "3", 1 }, { "4", -1 } }, events[0].Phases);
            Assert.Empty(events[1].Phases);
        }

        [Fact]
        public void PinWithLayerAndTaskIdsGoesToThatTask()
        {
            ProjectFile project = Project();
            service.AddMmEvents(Write("new.pin", "10\t20\t-30\t12.5\t1\t2\t1.5\t2.5\t0\t7\t5:1\t6:-1"), project, 0);

            MmEvent read = Assert.Single(project.wells[0].monitoringTasks[1].MmEventList);
            // The digits after the point are taken as written, so 12.5 yields Millisecond 5, not
            // 500.
            Assert.Equal(new[] { 12, 5 }, new[] { read.Second, read.Millisecond });
            Assert.Equal(7f, read.Cnt);
            Assert.Equal(-1, read.Phases["6"]);
            Assert.Empty(project.wells[0].monitoringTasks[0].MmEventList);
        }

        [Fact]
        public void PinNamedAllGoesToTaskOne()
        {
            ProjectFile project = Project();
            // The name ending in _all sends every line to task 1, even though the first line names
            // task 2; the blank line yields no event.
            service.AddMmEvents(Write("events_all.pin", "10\t20\t-30\t12.5\t1\t2\t1.5\t2.5\t0\t7\t5:1", "", "11\t21\t-31\t13\t1\t1\t1\t2\t0\t8"), project, 0);

            List<MmEvent> events = project.wells[0].monitoringTasks[0].MmEventList;
            Assert.Equal(2, events.Count);
            Assert.Equal(1, events[0].Phases["5"]);
            Assert.Equal(8f, events[1].Cnt);
        }

        [Fact]
        public void IndexLinesAreReadInKilometres()
        {
            // The index reader returns its events rather than adding them to a project, and
            // multiplies each value by 1000, so 1.5 becomes 1500.
            List<MmEvent> events = service.ReadPosEventDataFromIndex(Write("a.txt", "t 1.5 -2.25 3"), 0, 0);
            Assert.Equal(new[] { 1500.0, -2250.0, 3000.0 }, new[] { events[0].X, events[0].Y, events[0].Z });
        }

        [Fact]
        public void WrittenEventsReadBack()
        {
            var task = new MonitoringTask { LayerID = 1, MoniID = 2 };
            var first = new MmEvent { X = 10.04, Y = 20, Z = -30, Second = 12, Millisecond = 50, HoriError = 1.5f, VertError = 2.5f, RMS = 0.25f, Cnt = 7,
                ML = -1.234f, Energy = 3, MainFrequency = 120.5f, StressDrop = 0.75f, EventTime = new DateTime(2024, 3, 15, 10, 0, 0), LocSta = 9, MLSta = 4 };
            first.SN.AddRange(new[] { 5, 7 });
            first.PM.AddRange(new[] { 1, -1 });
            task.MmEventList.Add(first);
            task.MmEventList.Add(new MmEvent { X = 1, Y = 2, Z = 3, Second = 70 });

            string pin = Path.Combine(folder, "out.pin");
            service.OutputEventData(pin, task);
            // X 10.04 is written as 10, Second 12 with Millisecond 50 as 12.50, and SN and PM are
            // paired in step as 5:1 and 7:-1.
            Assert.Equal("10\t20\t-30\t12.50\t1\t2\t1.5\t2.5\t0.25\t7\t5:1\t7:-1", File.ReadAllLines(pin)[0]);
            ProjectFile project = Project();
            service.AddMmEvents(pin, project, 0);
            List<MmEvent> back = project.wells[0].monitoringTasks[1].MmEventList;
            Assert.Equal(2, back.Count);
            Assert.Equal(new Dictionary<string, int> { { "5", 1 }, { "7", -1 } }, back[0].Phases);

            string xlsx = Path.Combine(folder, "out.xlsx");
            EventFileService.TelvodorData2Excel(xlsx, task.MmEventList);
            var row = ExcelHelper.ExcelToDataTable(xlsx, true)[0].Rows[0];
            // The time cell adds Second and Millisecond to EventTime, and ML -1.234 comes back as
            // the text -1.23.
            Assert.Equal("2024-03-15T10:00:12.050", row["发震时刻"]);
            Assert.Equal(new[] { "10.04", "20", "-30", "-1.23", "3", "120.5", "0.75" }, new[] { row["E"], row["N"], row["Z"], row["震级"], row["能量"], row["主频"], row["应力降"] });

            string index = Path.Combine(folder, "out.index");
            EventFileService.TelvodorData2Index(index, "index", task.MmEventList);
            // The index line holds the time, Y before X, Z, the ML value, RMS, LocSta, and MLSta
            // followed by B.
            Assert.Equal("2024-03-15T10:00:12.050 20 10.04 -30 ML -1.23 0.25 9 4B", File.ReadAllLines(index)[0]);
        }
    }
}
