/*
 * Gathers stateless helpers: digit counting, a numeric-string check, plane angles and distances
 * between points, hex color parsing and formatting, a tab-separated export of layer depths,
 * per-interval event counts, two logarithmic formulas, and readers that turn tab- or
 * space-separated text lines into MmEvent lists. StatEventsAmount takes the last item of its list
 * as the latest event. That holds for the list from the three-argument ReadEventData, which sorts
 * by time, while the other readers keep file order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using OBREREN.Models;

namespace OBREREN.Common
{
    public static class CommonFunc
    {
        /// <summary>
        /// Counts the decimal digits of the integer part after rounding up. For example 123.2
        /// rounds to 124 and gives 3, and 0.5 rounds to 1 and gives 1. Anything above -1 and up to
        /// 0 rounds to 0 and gives 0. The sign is not counted, so -25 gives 2.
        /// </summary>
        public static int NumberDigit(float num)
        {
            int digit = 0;

            int remaining = (int)Math.Ceiling(num);
            if (remaining == 0)
            {
                return digit;
            }
            else
            {
                while (remaining != 0)
                {
                    remaining = remaining / 10;
                    digit++;
                }
            }
            return digit;
        }
        /// <summary>
        /// Writes a header row, then one tab-separated row per layer of the chosen well: layer ID,
        /// then MD, X, Y and Z of the bottom, top and middle points in that order. An existing file
        /// is overwritten, and wellIndex must be a valid index into projectFile.wells.
        /// </summary>
        public static void  OutputLayerAllInfo(ProjectFile projectFile,string fileName,int wellIndex)
        {
            Well well = projectFile.wells[wellIndex];
            StreamWriter sw = new StreamWriter(fileName);
            sw.WriteLine("ID\t分段底界\t分段底界X\t分段底界Y\t分段底界Z\t分段顶界\t分段顶界X\t分段顶界Y\t分段顶界Z\t段中\t段中X\t段中Y\t段中Z\t");
            foreach (Layer layer in well.layers)
            {
                string line = string.Format("{0}\t{1}\t{2}\t{3}\t{4}\t",
                    layer.LayerID,
                    layer.LayerBottom.MD,layer.LayerBottom.X, layer.LayerBottom.Y, layer.LayerBottom.Z);
                line += string.Format("{0}\t{1}\t{2}\t{3}\t",
                    layer.LayerTop.MD,layer.LayerTop.X, layer.LayerTop.Y, layer.LayerTop.Z);
                line += string.Format("{0}\t{1}\t{2}\t{3}", 
                    layer.LayerMiddle.MD,layer.LayerMiddle.X,layer.LayerMiddle.Y,layer.LayerMiddle.Z);

                sw.WriteLine(line);
            }
            sw.Close();
            sw.Dispose();
        }
        /// <summary>
        /// Splits time into statSec-second buckets starting at second 0 and counts the events in
        /// each one. The list must not be empty, and statSec must not be zero. Only the last item
        /// sets the bucket count, so it must be the latest event.
        /// </summary>
        public static List<int> StatEventsAmount(List<MmEvent> events, int statSec = 60)
        {
            List<int> listEvents = new List<int>();

            // For example, a last event at second 125 with statSec 60 gives 2 full buckets, and one
            // more holds the last event, so 3; a last event at second 60 gives 2.
            int totalTime = events[events.Count - 1].Second / statSec;
            // 防止完全记录的分钟被去掉了
            if (events[events.Count - 1].Second % statSec >= 0)
            {
                totalTime++;
            }
            for (int i = 1; i < totalTime + 1; i++)
            {
                // A bucket holds its start second and not its end, so an event on a boundary, such
                // as second 60, is counted in the later bucket.
                int thisTimeEventsCount = events.FindAll(es => es.Second >= (i - 1) * statSec && es.Second < i * statSec).Count;
                // Each bucket scans the whole list, so the work grows with the bucket count times
                // the event count.
                listEvents.Add(thisTimeEventsCount);
            }
            return listEvents;
        }
        //判断输入是否为数字
        public static bool IsNumber(string strNumber)
        {

            // Rejects any character other than digits, the dot and the minus sign. A null string
            // throws from this first IsMatch.
            Regex notNumberRegex = new Regex("[^0-9.-]");

            // Rejects two or more dots anywhere, as in 1.2.3.
            Regex twoDotRegex = new Regex(@"[0-9]*[.][0-9]*[.][0-9]*");

            // Rejects two or more minus signs anywhere, as in 1-2-3.
            Regex twoMinusRegex = new Regex(@"[0-9]*[-][0-9]*[-][0-9]*");

            // Allows one leading minus or dot, as in -.5, .5 or -5.5, and must end in a digit, so
            // 5. and a lone minus fail. A single digit such as 5 passes through the integer
            // pattern.
            string realNumberString = @"^([-]|[.]|[-.]|[0-9])[0-9]*[.]*[0-9]+$";

            string intNumberString = @"^[-]?[0-9]+$";

            Regex numberRegex = new Regex("(" + realNumberString + ")|(" + intNumberString + ")");
            return !notNumberRegex.IsMatch(strNumber)

            && !twoDotRegex.IsMatch(strNumber)

            && !twoMinusRegex.IsMatch(strNumber)

            && numberRegex.IsMatch(strNumber);
        }
        /// <summary>
        /// 获得两个点的角度（弧度制），以startP.X,startP.Y(Yo,Xo)为顶点，例如  y>0,x<0(30度) -> pi/3 ,pi/2(90度)->pi,180(180度)->3.14/2,y<0的情况5/6pi,270(270度)->pi*2,360(360度)->pi*2
        /// </summary>
        /// <param name="startP"></param>
        /// <param name="endP"></param>
        /// <returns></returns>
        public static double PointFToAngle(PointF startP, PointF endP)
        {
            // Returns the direction from startP to endP in radians, from 0 up to below 2π,
            // measured from the +Y direction turning toward +X. Pointing toward +Y gives 0, +X
            // gives π/2, -Y gives π and -X gives 3π/2. Identical points give 0.
            double result = 0;
            if (startP.X == endP.X)
            {
                if (startP.Y > endP.Y)
                {
                    result = Math.PI;
                }
                else
                {
                    result = 0;
                }
            }
            else if (startP.Y == endP.Y)
            {
                if (startP.X == endP.X)
                {
                    result = 0;
                }
                else
                {
                    if (startP.X > endP.X)
                    {
                        result = Math.PI / 2 * 3;
                    }
                    else
                    {
                        result = Math.PI / 2;
                    }
                }

            }
            else
            {
                // Atan only covers -π/2 to π/2, so the branches below add π or 2π to move the
                // result into its quadrant. For example an offset of (1, -1) gives -π/4 + π =
                // 3π/4.
                result = Math.Atan((endP.X - startP.X) / (endP.Y - startP.Y));
                // With both offsets positive, the Atan value already lies between 0 and π/2.
                if (endP.X > startP.X && endP.Y > startP.Y)//90+，右下
                {
                }
                else if (endP.X > startP.X && endP.Y < startP.Y)//0 - 90右上
                {
                    result = result + Math.PI;
                }
                else if (endP.X < startP.X && endP.Y < startP.Y)
                {
                    result = result + Math.PI;
                }
                else if (endP.X < startP.X && endP.Y > startP.Y)//270 - 360
                {
                    result = result + Math.PI * 2;
                }
            }

            return result;
        }
        /// <summary>
        /// 得到两点间的距离
        /// </summary>
        /// <param name="pa"></param>
        /// <param name="pb"></param>
        /// <returns></returns>
        public static double PointLegth(PointF pa, PointF pb)
        {
            return Math.Sqrt(Math.Pow(pa.X - pb.X, 2) + Math.Pow(pa.Y - pb.Y, 2));
        }
        /// <summary>
        /// 16进制转RGB颜色
        /// </summary>
        /// <param name="strHxColor">16进制颜色代码，开头带#</param>
        /// <returns></returns>
        public static Color ColorHx16toRGB(string strHxColor)
        {
            // Reads the characters after the first one as three two-digit hex pairs, so #FF8000
            // gives (255, 128, 0). The first character is skipped unchecked, characters past the
            // seventh are ignored, and alpha is always 255.
            try
            {

                // An empty string gives black here. A null, short or non-hex string also ends in
                // black through the catch.
                if (strHxColor.Length == 0)
                {
                    return Color.FromArgb(0, 0, 0);
                }
                return Color.FromArgb(
                    Int32.Parse(strHxColor.Substring(1, 2), System.Globalization.NumberStyles.AllowHexSpecifier),
                    Int32.Parse(strHxColor.Substring(3, 2), System.Globalization.NumberStyles.AllowHexSpecifier),
                    Int32.Parse(strHxColor.Substring(5, 2), System.Globalization.NumberStyles.AllowHexSpecifier));
            }
            catch
            {
                return Color.FromArgb(0, 0, 0);
            }
        }
        /// <summary>
        /// RGB转换为十六进制
        /// </summary>
        /// <param name="R"></param>
        /// <param name="G"></param>
        /// <param name="B"></param>
        /// <returns></returns>
        public static string ColorRGBtoHx16(int R, int G, int B)
        {
            // Color.FromArgb throws for any channel outside 0 to 255. The result is not a named
            // color, so ToHtml formats it as #RRGGBB, such as #FF8000 for (255, 128, 0).
            return ColorTranslator.ToHtml(Color.FromArgb(R, G, B));
        }
        public static void ReadProFile(string fn)
        {
            StreamReader sr = new StreamReader(fn);
            sr.Dispose();
            sr.Close();
        }
        /// <summary>
        /// 读取文件中所有事件
        /// </summary>
        /// <param name="fn"></param>
        /// <returns></returns>
        public static List<MmEvent> ReadEventData(string fn, int Layer, int Moni)
        {
            // Each line needs at least ten fields in this order: X, Y, Z, time as
            // seconds.fraction, layer ID, monitor ID, horizontal error, vertical error, a ninth
            // field that is not read, and ML. Any further fields are name:count pairs stored in
            // Phases.
            List<MmEvent> ListDatas = new List<MmEvent>();
            StreamReader sr = new StreamReader(fn);
            while (sr.Peek() > -1)
            {
                // Tabs at both ends are trimmed and empty fields are dropped, so runs of tabs
                // count as one separator and a blank field shifts every later index.
                string[] datas = sr.ReadLine().Trim(new char[] { '\t' }).Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
                MmEvent data = new MmEvent();
                data.X = float.Parse(datas[0]);
                data.Y = float.Parse(datas[1]);
                data.Z = float.Parse(datas[2]);
                string times = datas[3];
                string Second = "";
                string Millisecond = "";
                // The digits after the dot are parsed as a whole number, so 12.5 gives Millisecond
                // 5 and 12.500 gives 500. A time with no dot gets Millisecond 0.
                if (times.Contains('.'))
                {
                    Second = times.Substring(0, times.IndexOf('.'));
                    Millisecond = times.Substring(times.IndexOf('.') + 1,
                                times.Length - times.IndexOf('.') - 1);
                }
                else
                {
                    Second = times;
                    Millisecond = "0";
                }
                data.Second = int.Parse(Second);
                data.Millisecond = int.Parse(Millisecond);
                data.LayerID = int.Parse(datas[4]);
                data.MoniID = int.Parse(datas[5]);
                data.HoriError = float.Parse(datas[6]);
                data.VertError = float.Parse(datas[7]);
                data.ML = float.Parse(datas[9]);
                int PhaseCount = datas.Length - 10;
                data.Phases = new Dictionary<string, int>();
                for (int i = 0; i < PhaseCount; i++)
                {
                    string[] s = datas[10 + i].Split(':');
                    // A phase name repeated within one line makes Dictionary.Add throw.
                    data.Phases.Add(s[0], int.Parse(s[1]));
                }
                ListDatas.Add(data);
            }
            // The events come back in time order, by Second and then Millisecond.
            ListDatas = ListDatas.OrderBy(e => e.Second).ThenBy(e => e.Millisecond).ToList();
            sr.Dispose();
            sr.Close();
            return ListDatas;
        }

        public static List<MmEvent> ReadAllEventData(string fn)
        {
            List<MmEvent> ListDatas = new List<MmEvent>();
            return ListDatas;
        }

        /// <summary>
        /// 读取文件中所有事件
        /// </summary>
        /// <param name="fn"></param>
        /// <returns></returns>
        public static List<MmEvent> ReadEventData(string fn)
        {
            // Parses the same line layout as the three-argument overload but keeps file order,
            // with no sorting.
            List<MmEvent> ListDatas = new List<MmEvent>();
            StreamReader sr = new StreamReader(fn);
            while (sr.Peek() > -1)
            {
                string[] datas = sr.ReadLine().Trim(new char[] { '\t' }).Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
                MmEvent data = new MmEvent();
                data.X = float.Parse(datas[0]);
                data.Y = float.Parse(datas[1]);
                data.Z = float.Parse(datas[2]);
                string times = datas[3];
                string Second = "";
                string Millisecond = "";
                if (times.Contains('.'))
                {
                    Second = times.Substring(0, times.IndexOf('.'));
                    Millisecond = times.Substring(times.IndexOf('.') + 1,
                                times.Length - times.IndexOf('.') - 1);
                }
                else
                {
                    Second = times;
                    Millisecond = "0";
                }
                data.Second = int.Parse(Second);
                data.Millisecond = int.Parse(Millisecond);
                data.LayerID = int.Parse(datas[4]);
                data.MoniID = int.Parse(datas[5]);
                data.HoriError = float.Parse(datas[6]);
                data.VertError = float.Parse(datas[7]);
                data.ML = float.Parse(datas[9]);
                int PhaseCount = datas.Length - 10;
                for (int i = 0; i < PhaseCount; i++)
                {
                    string[] s = datas[10 + i].Split(':');
                    data.Phases.Add(s[0], int.Parse(s[1]));
                }
                ListDatas.Add(data);
            }
            sr.Dispose();
            sr.Close();
            return ListDatas;
        }
        /// <summary>
        /// 读取文件中所有事件
        /// </summary>
        /// <param name="fn"></param>
        /// <returns></returns>
        public static List<MmEvent> ReadPosEventData(string fn, int moni, int layer)
        {
            // Reads only X, Y, Z and the time from each tab-separated line, and the other event
            // fields keep their defaults.
            List<MmEvent> ListDatas = new List<MmEvent>();
            StreamReader sr = new StreamReader(fn);
            // The first line is read and dropped as a header.
            sr.ReadLine();
            while (sr.Peek() > -1)
            {
                // Empty fields are kept here, so two tabs in a row shift every later column.
                string[] datas = sr.ReadLine().Trim(new char[] { '\t' }).Split(new char[] { '\t' });
                MmEvent data = new MmEvent();
                data.X = float.Parse(datas[0]);
                data.Y = float.Parse(datas[1]);
                data.Z = float.Parse(datas[2]);
                string times = datas[3];
                string Second = "";
                string Millisecond = "";
                if (times.Contains('.'))
                {
                    Second = times.Substring(0, times.IndexOf('.'));
                    Millisecond = times.Substring(times.IndexOf('.') + 1,
                                times.Length - times.IndexOf('.') - 1);
                }
                else
                {
                    Second = times;
                    Millisecond = "0";
                }
                data.Second = int.Parse(Second);
                data.Millisecond = int.Parse(Millisecond);
                ListDatas.Add(data);
            }
            sr.Dispose();
            sr.Close();
            return ListDatas;
        }


        /// <summary>
        /// 读取文件中所有事件
        /// </summary>
        /// <param name="fn"></param>
        /// <returns></returns>
        public static List<MmEvent> ReadPosEventDataFromIndex(string fn, int moni, int layer)
        {
            List<MmEvent> ListDatas = new List<MmEvent>();
            StreamReader sr = new StreamReader(fn);
            while (sr.Peek() > -1)
            {
                string[] datas = sr.ReadLine().Trim(new char[] { ' ' }).Split(new char[] { ' ' });
                MmEvent data = new MmEvent();
                data.X = float.Parse(datas[1]) * 1000;
                data.Y = float.Parse(datas[2]) * 1000;
                data.Z = float.Parse(datas[3]) * 1000;
                ListDatas.Add(data);
            }
            sr.Dispose();
            sr.Close();
            return ListDatas;
        }
        /// <summary>
        /// 输出当前的事件信息到文件
        /// </summary>
        /// <param name="fn"></param>
        /// <param name="outMe"></param>
        public static void OutputEventData(string fn, List<MmEvent> outMe)
        {
            // An empty list returns without creating or touching the file.
            if (outMe.Count > 0)
            {
                StreamWriter sw = new StreamWriter(fn, false, Encoding.Default);

                foreach (MmEvent event1 in outMe)
                {
                    string strout = GetPMStr(event1);
                }
                sw.Close();
            }
        }
        /// <summary>
        /// 给出事件的输出字符串
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        static string GetPMStr(MmEvent p)
        {
            string buf = "\t";

            return buf;
        }
        /// <summary>
        /// Gardner公式及其应用
        /// </summary>
        /// <param name="vf"></param>
        /// <returns></returns>
        public static float GetZhenJi(float vf)
        {
            // Returns log10(vf / 62400) plus a fixed offset of 1.66 · log10(1000) + 2.5, about
            // 7.48, so vf = 62400 gives about 7.48. vf = 0 gives negative infinity, and a negative
            // vf gives NaN.
            double log = Math.Log10(1000);
            double A = 1.66f * log + 2.5;
            double log2 = Math.Log10(vf / 62400);
            double log3 = log2 + A;
            return (float)log3;
        }
        /// <summary>
        /// 声速公式及应用
        /// </summary>
        /// <param name="zj"></param>
        /// <returns></returns>
        public static float GetNl(float zj)
        {
            // For example zj = 2 gives log10(14.4), about 1.158. A zj at or below -7.6 gives
            // negative infinity or NaN.
            return (float)Math.Log10(11.4f + 1.5f * zj);
        }

    }
}
