using System.Collections.Generic;

namespace OBREREN.Models
{
    /// <summary>
    /// Groups one well's info, velocity model, reservoir layers, monitoring tasks, stations and
    /// fracture nodes. Every list starts empty, not null.
    /// </summary>
    public class Well
    {
        /// <summary>
        /// 主要用于是否绘制在监测剖面
        /// </summary>
        public bool IsShow = true;

        /// <summary>
        /// 井信息
        /// </summary>
        public WellInfo WellInfo = new WellInfo();
        
        /// <summary>
        /// 井的速度模型（使用那口井的速度模型由Model的umWellName字段定义）
        /// </summary>
        public WellVelocityModel VelModel = new WellVelocityModel();

        /// <summary>
        /// 储层分段
        /// </summary>
        public List<Layer> layers = new List<Layer>();

        /// <summary>
        /// 监测任务
        /// </summary>
        public List<MonitoringTask> monitoringTasks = new List<MonitoringTask>();

        /// <summary>
        /// 台站
        /// </summary>
        public List<Station> stations = new List<Station>();

        /// <summary>
        /// 裂缝节点
        /// </summary>
        public List<FracCurve> fracCurves = new List<FracCurve>();
    }
}
