namespace OBREREN.FocalMechanism.Model
{
    /// <summary>
    /// 震源机制解批量生成的结果统计数据
    /// </summary>
    public class BatchOutputResult
    {
        /// <summary>
        /// 逆冲类型次数
        /// </summary>
        public int dipSlipCount { get; set; }

        /// <summary>
        /// 走滑类型次数
        /// </summary>
        public int strikeSlipCount { get; set; }

        /// <summary>
        /// 正常类型次数
        /// </summary>
        public int tensileCount { get; set; }

        /// <summary>
        /// 未知类型次数
        /// </summary>
        public int unknownCount { get; set; }
    }
}
