/*
 * Runs the main path end to end from the command line. It reads a project workbook, prints its
 * wells and layer midpoints, and imports an event file into the project. It writes the first
 * task's events as .pin, .xlsx and .index files. Then it builds a focal-mechanism grid from the
 * first station scheme, solves each event from its station polarities, and prints the count of
 * each fault type.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using OBREREN.FocalMechanism.Core;
using OBREREN.FocalMechanism.Model;
using OBREREN.Models;
using OBREREN.Services;

namespace OBREREN.Example
{
    /// <summary>
    /// Loads a project workbook, imports an event file into it, writes the first task's events,
    /// and finds the focal mechanism of every event: Example &lt;project.xlsx&gt; &lt;events&gt; &lt;output folder&gt;
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            // Exactly three arguments are needed; anything else prints the usage and exits with
            // code 1 before any file is touched.
            if (args.Length != 3)
            {
                Console.WriteLine("usage: Example <project.xlsx> <event file> <output folder>");
                return 1;
            }
            string output = args[2];
            // An existing folder is left as it is, so a rerun writes into the same place.
            Directory.CreateDirectory(output);

            var projectService = new ExcelProjectService();
            projectService.ReadProjectFromExcel(args[0], 0);
            // The workbook is read into the service's projectFile, which the rest of Main uses as
            // the project.
            ProjectFile project = projectService.projectFile;
            Console.WriteLine($"工程 {project.ProjectName}: {project.wells.Count} 口井, {project.stationSchemes.Count} 个台站方案");
            foreach (Well well in project.wells)
            {
                Console.WriteLine($"井 {well.WellInfo.WellName}");
                foreach (Layer layer in well.layers)
                    Console.WriteLine($"  层 {layer.LayerID}: 段中 X={layer.LayerMiddle.X} Y={layer.LayerMiddle.Y} Z={layer.LayerMiddle.Z} 方向={layer.LayerAngle:0.00}");
            }

            var eventService = new EventFileService();
            // The import fills the same project object, so the loop below reads the first well's
            // tasks as they stand after it.
            eventService.AddMmEvents(args[1], project, 0);
            foreach (MonitoringTask task in project.wells[0].monitoringTasks)
                Console.WriteLine($"任务 {task.MoniID} (层 {task.LayerID}): {task.MmEventList.Count} 个事件");

            // Only the first well's first task is written; an empty well or task list throws
            // ArgumentOutOfRangeException here.
            MonitoringTask first = project.wells[0].monitoringTasks[0];
            // An event's Second and Millisecond count from its task's start.
            first.MmEventList.ForEach(e => e.EventTime = first.StartTime);
            // EventTime must be set before these writes; with a task start of 14:30:00, Second 12
            // and Millisecond 345, EventTimeStr reads 14:30:12.345.
            eventService.OutputEventData(Path.Combine(output, "events.pin"), first);
            EventFileService.TelvodorData2Excel(Path.Combine(output, "events.xlsx"), first.MmEventList);
            EventFileService.TelvodorData2Index(Path.Combine(output, "events.index"), "index", first.MmEventList);

            // Only the first station scheme is used. Its stations' X/Y extent sets the grid
            // bounds, and Min/Max throw InvalidOperationException when it has no stations.
            List<Station> stations = project.stationSchemes[0].stations;
            var grid = new FmGrid
            {
                StationList = stations.Select(s => new FMStation(s.ID, s.Name, s.X, s.Y)).ToList(),
                StationCount = stations.Count,
                xmin = stations.Min(s => s.X),
                xmax = stations.Max(s => s.X),
                ymin = stations.Min(s => s.Y),
                ymax = stations.Max(s => s.Y)
            };
            // Both calls run after the stations and bounds are filled in, and before ProcessCore
            // is built from the grid.
            grid.initZeroCenter();
            grid.computeDistance();
            var maps = first.MmEventList.Select(e =>
            {
                var map = new FMMap();
                // Polarity 1 marks a positive station and -1 a negative one; any other value
                // leaves the station out of both lists.
                map.posStation.AddRange(e.Phases.Where(p => p.Value == 1).Select(p => p.Key));
                map.negStation.AddRange(e.Phases.Where(p => p.Value == -1).Select(p => p.Key));
                return map;
            }).ToList();
            var core = new ProcessCore(grid);
            // The range 0 to maps.Count - 1 covers every event of the first task in list order.
            // The Excel pass repeats it with the same prefix, and only the text pass's counts are
            // printed.
            BatchOutputResult result = core.BatchOutputForTxt(output, "example_", 0, maps.Count - 1, maps);
            core.BatchOutputForExcel(output, "example_", 0, maps.Count - 1, maps);
            Console.WriteLine($"震源机制: 倾滑 {result.dipSlipCount}, 走滑 {result.strikeSlipCount}, 张性 {result.tensileCount}, 无法识别 {result.unknownCount}");
            Console.WriteLine($"输出目录: {Path.GetFullPath(output)}");
            return 0;
        }
    }
}
