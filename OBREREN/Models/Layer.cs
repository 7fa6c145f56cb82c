using System;
using System.Collections.Generic;
using OBREREN.Common;

namespace OBREREN.Models
{
    /// <summary>
    /// 储层分段；各位置的MD读自层位表，X/Y/Z由井轨迹插值
    /// </summary>
    public class Layer
    {
        public int LayerID;
        public string LayerName;
        /// <summary>
        /// 分段底界
        /// </summary>
        public LayerCoord LayerBottom = new LayerCoord();
        /// <summary>
        /// 分段顶界
        /// </summary>
        public LayerCoord LayerTop = new LayerCoord();
        /// <summary>
        /// 段中
        /// </summary>
        public LayerCoord LayerMiddle = new LayerCoord();
        /// <summary>
        /// 桥塞位置
        /// </summary>
        public LayerCoord BridgePos = new LayerCoord();
        /// <summary>
        /// 管柱位置
        /// </summary>
        public LayerCoord PipePos = new LayerCoord();
        public float LayerLength;
        /// <summary>
        /// 层位方向（度）
        /// </summary>
        public float LayerAngle;
        /// <summary>
        /// 射孔段
        /// </summary>
        public List<Perforation> perforations = new List<Perforation>();
    }

    /// <summary>
    /// 射孔段
    /// </summary>
    public class Perforation
    {
        public int PerID;
        public LayerCoord PerTop = new LayerCoord();
        public LayerCoord PerBottom = new LayerCoord();
        public float PerLength;
        /// <summary>
        /// 射孔时间
        /// </summary>
        public DateTime PerTime;
    }
}
