/*
 * Data holders for one monitoring task: its layer, perforation and monitoring numbers, its time
 * span, its microseismic events and one set of fracturing curves read from a table. MoniCurve
 * records the table's time column and first data row, and each FracCurve records its data column,
 * name, unit, line width, Y maximum and values. FracCurveConfig holds the same table settings with
 * one array per setting. No member has logic; every list starts empty and moniCurve starts null.
 */
using System;
using System.Collections.Generic;

namespace OBREREN.Models
{
    /// <summary>
    /// 监测任务：某层位某射孔段的一次监测及其事件
    /// </summary>
    public class MonitoringTask
    {
        public int LayerID;
        public int PerID;
        public int MoniID;
        public DateTime StartTime;
        public DateTime EndTime;
        /// <summary>
        /// 微地震事件
        /// </summary>
        public List<MmEvent> MmEventList = new List<MmEvent>();
        /// <summary>
        /// 压裂曲线
        /// </summary>
        public MoniCurve moniCurve;
    }

    /// <summary>
    /// 一个监测任务的压裂曲线
    /// </summary>
    public class MoniCurve
    {
        public int MoniId;
        public DateTime StartTime;
        public DateTime EndTime;
        /// <summary>
        /// 时间所在列
        /// </summary>
        public int TimeCol;
        /// <summary>
        /// 数据起始行
        /// </summary>
        public int StartRowIndex;
        /// <summary>
        /// Callers append to these lists; nothing here keeps LstCurve, LstCurveTime and each
        /// curve's values in step.
        /// </summary>
        public List<FracCurve> LstCurve = new List<FracCurve>();
        /// <summary>
        /// 每行数据的时刻
        /// </summary>
        public List<DateTime> LstCurveTime = new List<DateTime>();
    }

    /// <summary>
    /// 一条压裂曲线（如压力、排量）
    /// </summary>
    public class FracCurve
    {
        public int CurveIndex;
        public string CurveName;
        public float CurveWidth;
        public string CurveUnit;
        /// <summary>
        /// 数据所在列
        /// </summary>
        public int ColInTable;
        public float CurveMaxY;
        public List<float> Curve = new List<float>();
    }

    /// <summary>
    /// 压裂曲线表的配置：时间列、数据起始行，以及每条曲线的名称、线宽、单位、列和Y轴最大值
    /// </summary>
    public class FracCurveConfig
    {
        public int CurveTimeCol;
        public int CurveDataFstRow;
        public string[] CurveNameArr;
        public float[] CurveWidthArr;
        public string[] CurveUnit;
        public int[] CurveCols;
        public float[] CurveMaxY;
    }
}
