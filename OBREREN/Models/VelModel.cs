/*
 * Holds one layer of a velocity model: an ID, the top and bottom depths of the layer, and its
 * velocity. Each value sits behind a property over a private field.
 */
namespace OBREREN.Models
{
    /// <summary>
    /// 速度模型
    /// </summary>
    public class VelModel
    {
        /// <summary>
        /// The properties store values as given, and nothing keeps TopDepth above BottomDepth or
        /// Velocity positive.
        /// </summary>
        private int _vmID;
        /// <summary>
        /// 速度模型ID
        /// </summary>
        public int VmID
        {
            get { return _vmID; }
            set { _vmID = value; }
        }

        private float _topDepth;
        /// <summary>
        /// 分层顶界深度
        /// </summary>
        public float TopDepth
        {
            get { return _topDepth; }
            set { _topDepth = value; }
        }

        private float _bottomDepth;
        /// <summary>
        /// 分层底界深度
        /// </summary>
        public float BottomDepth
        {
            get { return _bottomDepth; }
            set { _bottomDepth = value; }
        }

        private float _velocity;
        /// <summary>
        /// 波速值
        /// </summary>
        public float Velocity
        {
            get { return _velocity; }
            set { _velocity = value; }
        }
        
    }
}
