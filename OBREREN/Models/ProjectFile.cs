using System.Collections.Generic;
using System.Collections.ObjectModel;
using OBREREN.Common;

namespace OBREREN.Models
{
    /// <summary>
    /// 工程：工程信息、监测基站、工区范围、井和台站方案
    /// </summary>
    public class ProjectFile
    {
        public int ID;
        /// <summary>
        /// 客户ID
        /// </summary>
        public int CutomerID;
        public string ProjectName;
        /// <summary>
        /// 地理位置
        /// </summary>
        public string GeoPos;
        /// <summary>
        /// 构造位置
        /// </summary>
        public string StruLoc;
        public MonitorType MoniType;
        /// <summary>
        /// 监测基站坐标
        /// </summary>
        public double BaseX, BaseY, BaseZ;
        /// <summary>
        /// 监测基站经度、纬度、海拔
        /// </summary>
        public double BaseLon, BaseLat, BaseAlt;
        public CoordSystem CoordSystem;
        /// <summary>
        /// 工区范围
        /// </summary>
        public WorkArea WorkArea = new WorkArea();

        public ObservableCollection<Well> wells = new ObservableCollection<Well>();

        /// <summary>
        /// 台站方案
        /// </summary>
        public List<StationScheme> stationSchemes = new List<StationScheme>();
    }

    /// <summary>
    /// 工区范围：东、南、西、北边界与顶、底深度
    /// </summary>
    public class WorkArea
    {
        public float PosE, PosS, PosW, PosN, PosTop, PosBottom;
    }

    /// <summary>
    /// 邻井
    /// </summary>
    public class AdjacentWell
    {
    }
}
