/*
 * Declares an empty Types class and nine enums: monitoring type, view, target layer, well kind and
 * purpose, object kind in a monitored well, adjacent well kind, coordinate system and velocity
 * unit.
 */
namespace OBREREN.Common
{
    public class Types
    {
    }

    public enum MonitorType
    {
        /// <summary>
        /// Each enum gives explicit values counting up from 0, so the stored numbers stay fixed if
        /// members are reordered.
        /// </summary>
        压裂 = 0, 注水=1, 静态=2, 爆破=3
    }
    public enum ObView
    {
        Top = 0, Length = 1, Width = 2
    }
    public enum TargetLayer
    {
        层 = 0, 射孔段 = 1
    }
    /// <summary>
    /// 监测井的类型（垂直井，倾斜井，水平井）
    /// </summary>
    public enum WellType
    {
        垂直井 = 0, 斜井 = 1, 水平井 = 2
    }
    /// <summary>
    /// 井筒类型：（煤层气井，勘探井，生产井，辅助井）
    /// </summary>
    public enum WellDistinction
    {
        煤层气井 = 0, 勘探井 = 1, 生产井 = 2, 辅助井 = 3
    }
    /// <summary>
    /// 监测井中对象的类型（观察井，台站，射孔位置，附近井1，附近井2）
    /// </summary>
    public enum ObjectWellType
    {
        Observation = 0, Staion = 1, Perforation = 2, Adjacent1 = 3, Adjacent2 = 4
    }

    public enum AdjWellType
    {
        油井 = 0, 水井 = 1, 连通井 = 2, 其他1 = 3, 其他2 = 4
    }

    public enum CoordSystem
    {
        北京54=0, 西安80=1
    }
    public enum VelocityUnit
    {
        米每秒 = 0, 米每毫秒 = 1, 英寸每微秒 = 2
    }

}
