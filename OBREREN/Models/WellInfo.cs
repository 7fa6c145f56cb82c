using System.Collections.Generic;
using OBREREN.Common;

namespace OBREREN.Models
{
    /// <summary>
    /// 井信息
    /// </summary>
    public class WellInfo
    {
        /// <summary>
        /// Plain data holder; only WellDirection, WellDistinction and WellType sit behind
        /// properties, and those properties add no checks.
        /// </summary>
        public int ID;

        /// <summary>
        /// 井名
        /// </summary>
        public string WellName;

        /// <summary>
        /// 是否为主井
        /// </summary>
        public bool MainWell;

        /// <summary>
        /// 储层信息
        /// </summary>
        public TargetLayer TargetLayer;

        /// <summary>
        /// Stored as given, with no wrap into 0 to 360.
        /// </summary>
        private double _wellDirection;
        /// <summary> 
        /// 井的方位角（压裂设计方位角）
        /// </summary> 
        public double WellDirection { get => _wellDirection; set => _wellDirection = value; }

        private WellDistinction _wellDistinction;
        /// <summary>
        /// 水平/垂直井
        /// </summary>
        public WellDistinction WellDistinction { get => _wellDistinction; set => _wellDistinction = value; }

        private WellType _wellType;
        /// <summary>
        /// 观测井类型
        /// </summary>
        public WellType WellType { get => _wellType; set => _wellType = value; }

        /// <summary>
        /// 井路径
        /// </summary>
        public List<WellPath> wellPaths = new List<WellPath>();
    }

}
