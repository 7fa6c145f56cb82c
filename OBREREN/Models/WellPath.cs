/*
 * Holds one entry of a well path. To the CoordBase members it adds a path number, deviation angle,
 * azimuth, closure, dogleg and horizontal displacement, plus a flag for drawing. Each property
 * only reads and writes its private field, with no checks or derived values. Closure and HoriDis
 * are stored separately, and nothing recomputes one from the other.
 */
using OBREREN.Common;

namespace OBREREN.Models
{
    /// <summary>
    /// 井路径
    /// </summary>
    public class WellPath : CoordBase
    {                                    
        /// <summary>
        /// isShow starts false, unlike Well.IsShow, which starts true.
        /// </summary>
        private bool isShow;
        /// <summary>
        /// 主要用于是否绘制在监测剖面
        /// </summary>
        public bool IsShow
        {
            get { return isShow; }
            set { isShow = value; }
        }
       

        private int _wellPathID;
        /// <summary>
        /// 井路径编号
        /// </summary>
        public int WellPathID
        {
            get { return _wellPathID; }
            set { _wellPathID = value; }
        }

        private float _deviationAngle;
        /// <summary>
        /// 井斜
        /// </summary>
        public float DeviationAngle
        {
            get { return _deviationAngle; }
            set { _deviationAngle = value; }
        }

        private float _azimuth;
        /// <summary>
        /// 方位角
        /// </summary>
        public float Azimuth
        {
            get { return _azimuth; }
            set { _azimuth = value; }
        }

        private float _closure;
        /// <summary>
        /// 水平位移（相对主井口的XY坐标的平面距离）
        /// </summary>
        public float Closure
        {
            get { return _closure; }
            set { _closure = value; }
        }

        private float _dogLeg;
        /// <summary>
        /// 狗腿度
        /// </summary>
        public float DogLeg
        {
            get { return _dogLeg; }
            set { _dogLeg = value; }
        }

        private float _horiDis;
        /// <summary>
        /// 水平位移
        /// </summary>
        public float HoriDis
        {
            get { return _horiDis; }
            set { _horiDis = value; }
        }
        
    }
}
