/*
 * Holds a measured depth along the well path and X, Y, Z coordinates. Two static helpers read
 * slash-separated layer-combination names: one turns a name into an upper-case table name, the
 * other returns its last segment.
 */
using System;
namespace OBREREN.Common
{
    public class CoordBase
    {
        /// <summary>
        /// 测深（沿井轨迹的深度）
        /// </summary>
        public float MD;
        /// <summary>
        /// 三维坐标
        /// </summary>
        public double X, Y, Z;

        /// <summary>
        /// 转换JoinName为数据库表名：“/”换成“_”
        /// </summary>
        /// <param name="str">地层组合名</param>
        /// <returns></returns>
        public static string ConvertJoinNameToTableName(string str)
        {
            string[] arr = str.Split('/');
            string joinName = "";
            foreach (string s in arr)
            {
                joinName += s + "_";
            }
            // For "a/b" the loop builds "a_b_", upper-casing gives "A_B_" and the trim gives
            // "A_B"; TrimEnd also drops any underscores the name itself ended with.
            return joinName.ToUpper().TrimEnd('_');
        }

        /// <summary>
        /// 根据层组名查询层名：取最后一级层名
        /// </summary>
        /// <param name="JoinName"></param>
        /// <returns></returns>
        public static string ConvertJoinNameToMinLayerName(string JoinName)
        {
            string[] arr = JoinName.Split('/');
            // A name with no slash comes back whole.
            return arr[arr.Length - 1];
        }
    }
}
