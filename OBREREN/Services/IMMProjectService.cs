/*
 * Declares the project-data service contract. Getters cover the project file, layer, monitoring
 * task, velocity model, well paths, adjacent wells, perforations, stations and frac curves, mostly
 * as a parameterless overload next to one that takes a file path. Writers take a file plus a
 * ProjectFile, Well or MonitoringTask and return nothing.
 */
using System.Collections.Generic;
using System.Data;
using OBREREN.Models;

namespace OBREREN.Services
{
    public interface IMMProjectService
    {

        /// <summary>
        /// Takes a well index besides the file path.
        /// </summary>
        ProjectFile GetProjectFile(string file, int wellIndex);
        ProjectFile GetProjectFile();
        Layer GetLayer();
        Layer GetLayer(string file);
        /// <summary>
        /// 写JSON文件，增加地层信息
        /// </summary>
        void AddLayers(string file, ProjectFile proFile, Well well);
        MonitoringTask GetMonitor();
        MonitoringTask GetMonitor(string file);
        /// <summary>
        /// 写JSON文件，增加任务信息
        /// </summary>
        void AddMonitors(string file, ProjectFile proFile, Well well);

        WellVelocityModel GetWellVelocityModel();
        /// <summary>
        /// Unlike its sibling getters, the file overload also takes a Well.
        /// </summary>
        WellVelocityModel GetWellVelocityModel(string file, Well well);
        /// <summary>
        /// 写JSON文件，增加井的速度模型
        /// </summary>
        void AddWellVelocityModel(string file, ProjectFile proFile);

        List<WellPath> GetWellPaths();
        List<WellPath> GetWellPaths(string file);
        /// <summary>
        /// 写JSON文件，增加监测井的井身结构
        /// </summary>
        void AddWellPaths(string file, ProjectFile proFile);
        List<AdjacentWell> GetAdjacentWells();
        List<AdjacentWell> GetAdjacentWells(string file);

        /// <summary>
        /// 写JSON文件，添加邻井
        /// </summary>
        void AddAdjacentWells(string file, ProjectFile proFile, Well well);
        List<Perforation> GetPerforations();
        /// <summary>
        /// A third overload reads perforations from a DataTable instead of a file.
        /// </summary>
        List<Perforation> GetPerforations(DataTable dataTable);
        List<Perforation> GetPerforations(string file);

        List<Station> GetStations();
        List<Station> GetStations(string file);

        /// <summary>
        /// Stations and frac curves are written with a MonitoringTask, not a ProjectFile.
        /// </summary>
        void AddStations(string file, MonitoringTask Monitor);

        List<FracCurve> GetFracCurves();

        /// <summary>
        /// 获取压裂曲线数据
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        List<FracCurve> GetFracCurves(string file);

        /// <summary>
        /// 把压裂曲线写入JSON文件
        /// </summary>
        /// <param name="file"></param>
        /// <param name="Monitor"></param>
        void AddFracCurves(string file, MonitoringTask Monitor);
    }
}
