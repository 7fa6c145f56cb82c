using System;
using System.Collections.Generic;

namespace OBREREN.Models
{
    /// <summary>
    /// 微地震事件
    /// </summary>
    public class MmEvent
    {
        public double X, Y, Z;
        /// <summary>
        /// 发震时刻：EventTime起算的秒和毫秒
        /// </summary>
        public int Second, Millisecond;
        public DateTime EventTime;
        public int LayerID, MoniID;
        public float HoriError, VertError, RMS, Cnt;
        /// <summary>
        /// 震级、能量、功率
        /// </summary>
        public float ML, Energy, VF;
        /// <summary>
        /// 主频、应力降
        /// </summary>
        public float MainFrequency, StressDrop;
        /// <summary>
        /// 定位台站数、震级台站数
        /// </summary>
        public int LocSta, MLSta;
        public float errorCircularRadius, errorH;
        /// <summary>
        /// 是否在地图上显示
        /// </summary>
        public int isShowed;
        /// <summary>
        /// 台站名:极性
        /// </summary>
        public Dictionary<string, int> Phases = new Dictionary<string, int>();
        /// <summary>
        /// 触发台站号与其极性，按序一一对应
        /// </summary>
        public List<int> SN = new List<int>();
        public List<int> PM = new List<int>();

        /// <summary>
        /// 发震时刻文本：EventTime加上Second秒、Millisecond毫秒，如"2024-03-15T14:30:12.345"
        /// </summary>
        public string EventTimeStr => EventTime.AddSeconds(Second).AddMilliseconds(Millisecond).ToString("yyyy-MM-ddTHH:mm:ss.fff");
    }
}
