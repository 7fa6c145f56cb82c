namespace OBREREN.Models
{
    /// <summary>
    /// 台站
    /// </summary>
    public class Station
    {
        public int ID;
        public string Name;
        public float X, Y, Z;
        /// <summary>
        /// 经度、纬度
        /// </summary>
        public float Lon, Lat;
    }
}
