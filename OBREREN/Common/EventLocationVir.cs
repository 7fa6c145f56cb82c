/*
 * Generates simulated microseismic events inside a region set by the length, width, depth and
 * depthOff fields. A point is drawn along a randomly tilted line, rotated by turnAngle, shifted by
 * the error radius, then pulled toward the line through the origin whose slope is LFFX.
 * EventLocation also draws station numbers and polarities from a StationScheme, while
 * EventLocationBak skips these and takes LayerID from LayerId. Most random values come from
 * generators made by Crr. CalAngle fits a least-squares line through a list of events and returns
 * its angle in degrees.
 */
using System;
using System.Collections.Generic;
using System.Linq;


using OBREREN.Models;
using System.Drawing;
using System.Drawing.Drawing2D;
namespace OBREREN.Common
{
    public class EventLocationVir
    {
        /// <summary>
        /// Only EventLocationBak copies this into LayerID; EventLocation always writes 1.
        /// </summary>
        public int LayerId = 1;
        //设置几何形状的夸张倍数
        public  float length = 500; //项目文件中夸张后的长度
        /// <summary>
        /// A trial point is kept only when the size of its rotated second coordinate is below this
        /// value.
        /// </summary>
        public float width = 50; //项目文件中夸张后的宽度
        public float depth = 1000; //项目文件中夸张后的深度
        /// <summary>
        /// Z is drawn from a band of this height around depth.
        /// </summary>
        public float depthOff = 36; //项目文件中夸张后的深度
        /// <summary>
        /// Degrees; each try adds a whole-degree jitter from -15 to 14 before rotating.
        /// </summary>
        public float baseAngle = 0;
        public int layer = 0;
        /// <summary>
        /// Degrees handed to TranformPointf, which rotates the accepted point about the origin.
        /// </summary>
        public float turnAngle = 0.0f;
        public PointF[] polygon;
        /// <summary>
        /// PointOff reads this value as the slope of a line through the origin.
        /// </summary>
        public float LFFX = 0;//裂缝方向与水平面的夹角
        public int sensitivity = 10;//触发设定值
        public int stationCount = 12;//台站个数


        /// <summary>
        /// 根据设定距离坐标，生成触发事件
        /// </summary>
        /// <param name="calTime"></param>
        /// <param name="sc"></param>
        /// <returns></returns>
        public MmEvent EventLocation(int calTime, StationScheme sc)
        {

            // This generator supplies the error radii, the first coordinate, the sign choices, Z
            // and the millisecond; the other draws use fresh generators from Crr.
            Random ran = Crr();//随机数
            float x = 0;
            float y = 0;
            MmEvent mmEvent = new MmEvent();
            // Both values fall between 0.0 and 9.9 in steps of 0.1; errorH is not used again in
            // this method.
            mmEvent.errorCircularRadius = ran.Next(100) / 10.0f;
            mmEvent.errorH = ran.Next(100) / 10.0f;//误差半径和高差准备

            bool isNotOk = true;
            int tryCount = 0;
            // At most ten tries; if none is accepted, y stays 0 and x keeps the value from the
            // last try.
            while (isNotOk && tryCount < 10)
            {
                float yTry = 0.0f;
                // With length 500, Next(2500) gives 0 to 2499, so the value becomes 0 to 249.9,
                // then -125 to 124.9, then -250 to 249.8 after doubling.
                x = (ran.Next((int)(length) * 5) / 10.0f - length / 4.0f) * 2;
                Random ran1 = Crr();//随机数;
                float jd = ran1.Next(30) - 15;
                PointF tempP0 = new PointF(x, 0);
                // Rotating (x, 0) about the origin gives a second coordinate of -x·sin(angle); see
                // PointRotate.
                PointF tempP = PointRotate(new PointF(0, 0), tempP0, (baseAngle + jd) * Math.PI / 180.0);
                double temp = Math.Abs(x);
                int fh = (int)(x / temp);
                // fh is the sign of x, so yTry is -|x|·sin(baseAngle + jd). With baseAngle 0, x =
                // 200 and jd = 14 that is about -48.4, inside the default width 50, so the try is
                // kept.
                yTry = fh * tempP.Y;
                if (Math.Abs(yTry) < width)
                {
                    y = yTry;
                    isNotOk = false;
                    break;
                }
                tryCount++;
                System.Threading.Thread.Sleep(3);
            }
            PointF p = new PointF(x, y);
            PointF tempP1 = TranformPointf(p, turnAngle);
            x = tempP1.X;
            y = tempP1.Y;


            // Each coordinate moves by the error radius, up or down with equal chance.
            int iHG = ran.Next(2);
            if (iHG == 0)
            {
                x -= mmEvent.errorCircularRadius;
            }
            else
            {
                x += mmEvent.errorCircularRadius;
            }
            iHG = ran.Next(2);
            if (iHG == 0)
            {
                y -= mmEvent.errorCircularRadius;
            }
            else
            {
                y += mmEvent.errorCircularRadius;
            }
            // A vector of length errorCircularRadius, normal to the line of slope LFFX and
            // pointing from the line toward the point.
            PointF offset = PointOff(x, y, mmEvent.errorCircularRadius, LFFX);


            // Subtracting the offset moves the point that distance toward the line; a point closer
            // than that ends on the other side, and a point on the line gets no offset.
            mmEvent.X = x - offset.X;
            mmEvent.Y = y - offset.Y;
            // With depth 1000 and depthOff 36, Z runs from 982.0 to 1017.9.
            mmEvent.Z = depth - depthOff / 2 + ran.Next((int)depthOff * 10) / 10f;
            mmEvent.Second = calTime;
            // Next's upper bound is exclusive, so the value runs from 25 to 974.
            mmEvent.Millisecond = ran.Next(25, 975);//2000HZ，一秒500个点，进行时间校正

            mmEvent.isShowed = 1;//是否在地图上显示
            // Next(2, 4) removes 2 or 3 stations from the count.
            int temp_count = sc.stations.Count - Crr().Next(2, 4);
            // Next throws when temp_count is below 12, so fewer than 14 stations always throws,
            // and 14 throws whenever 3 was removed above.
            int tsn_count = Crr().Next(12, temp_count);
            mmEvent.SN = CreateSn(tsn_count, sc).ToList();//几号台站
            mmEvent.PM = CreatePm(tsn_count).ToList();

            mmEvent.LayerID = 1;//层数
            mmEvent.VF = CreatePower();
            mmEvent.ML = CreateML();
            mmEvent.EventTime = DateTime.Now;
            return mmEvent;
        }

        /// <summary>
        /// 根据设定距离坐标，生成触发事件，不用计算震级，
        /// 噪声地震信号，定位在井中及微地定位一直，用于单分支井震动定位构建地下空间结构模型
        /// </summary>
        /// <param name="calTime"></param>
        /// <returns></returns>
        public MmEvent EventLocationBak(int calTime)
        {

            Random ran = Crr();//随机数
            float x = 0;
            float y = 0;
            MmEvent mmEvent = new MmEvent();
            mmEvent.errorCircularRadius = ran.Next(100) / 10.0f;
            mmEvent.errorH = ran.Next(100) / 10.0f;//误差半径和高差准备

            bool isNotOk = true;
            int tryCount = 0;
            while (isNotOk&& tryCount<10)
            {
                float yTry = 0.0f;
                x = (ran.Next((int)(length) * 5) / 10.0f - length / 4.0f) * 2;
                Random ran1 = Crr();//随机数;
                float jd = ran1.Next(30) - 15;
                PointF tempP0 = new PointF(x, 0);
                PointF tempP = PointRotate(new PointF(0, 0), tempP0, (baseAngle + jd) * Math.PI / 180.0);
                double temp = Math.Abs(x);
                int fh = (int)(x / temp);
                yTry = fh * tempP.Y;
                if (Math.Abs(yTry)<width)
                {
                    y = yTry;
                    isNotOk = false;
                    break;
                }
                tryCount++;
                System.Threading.Thread.Sleep(3);
            }
            PointF p = new PointF(x, y);            
            PointF tempP1 = TranformPointf(p, turnAngle);
            x = tempP1.X;
            y = tempP1.Y;


            int iHG = ran.Next(2);
            if (iHG == 0)
            {
                x -= mmEvent.errorCircularRadius;
            }
            else
            {
                x += mmEvent.errorCircularRadius;
            }
            iHG = ran.Next(2);
            if (iHG == 0)
            {
                y -= mmEvent.errorCircularRadius;
            }
            else
            {
                y += mmEvent.errorCircularRadius;
            }
            PointF offset = PointOff(x, y, mmEvent.errorCircularRadius, LFFX);


            mmEvent.X = x - offset.X;
            mmEvent.Y = y - offset.Y;
            mmEvent.Z = depth - depthOff / 2 + ran.Next((int)depthOff * 10) / 10f;
            mmEvent.Second = calTime;
            mmEvent.Millisecond = ran.Next(25, 975);//2000HZ，一秒500个点，进行时间校正

            mmEvent.isShowed = 1;//是否在地图上显示

            mmEvent.LayerID = LayerId;//层数
            mmEvent.VF = CreatePower();
            mmEvent.ML = CreateML();
            mmEvent.EventTime = DateTime.Now;
            return mmEvent;
        }



        /// <summary>
        /// 根据坐标计算斜率，也即计算裂缝方向
        /// </summary>
        /// <param name="mmList"></param>
        /// <returns></returns>
        public static float CalAngle(List<MmEvent> mmList)
        {
            IEnumerable<double> a = mmList.Select(ap => ap.X);
            IEnumerable<double> b = mmList.Select(ap => ap.Y);

            double xSum = a.Sum();
            double ySum = b.Sum();

            double xySum = 0f;//(∑xiyi)
            double x2Sum = xSum * xSum;//(∑xi)2
            double xa2Sum = 0f;//(∑xi2)

            double[] cX = a.ToArray();
            double[] cY = b.ToArray();
            for (int i = 0; i < cX.Length; i++)
            {
                xySum += cX[i] * cY[i];
                xa2Sum += cX[i] * cX[i];
            }
            // For (0,0), (1,1), (2,2): n = 3, Σx = Σy = 3, Σxy = Σx² = 5, so b1 = (15 − 9) / (15 −
            // 9) = 1 and the result is 45.
            double b1 = (cX.Length * xySum - xSum * ySum) / (cX.Length * xa2Sum - x2Sum);
            double b0 = b.Average() - b1 * a.Average();
            float flFX = (float)(Math.Atan(b1) * 180 / Math.PI);
            return flFX;
        }
        /// <summary>
        /// 计算圆形的外部的水平方向的误差外接圆，在裂缝方向进行误差偏移
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="d"></param>
        /// <param name="angle"></param>
        /// <returns></returns>
        public static PointF PointOff(float x, float y, float d, float angle)
        {
            // The angle parameter is used as a slope: jiaodu is that line's angle in degrees, and
            // radLineA points 90 degrees anticlockwise from it.
            float jiaodu = (float)(Math.Atan(angle) * 180 / Math.PI);
            // The perpendicular points 90 degrees anticlockwise from the line, so it lies within
            // 0..180 degrees; with the side sign it points from the line toward the point.
            float radLineA = (float)((jiaodu + 90) * Math.PI / 180.0);//裂缝方向角度，弧
            PointF point1 = new PointF();
            // Two points on the line through the origin with that slope, at x = 1000 and x =
            // -1000, taken as a segment pointing toward negative x.
            point1.X = 1000;
            point1.Y = angle * point1.X;
            PointF point2 = new PointF();
            point2.X = -1000;
            point2.Y = angle * point2.X;
            PointF point4 = new PointF(x, y);
            int leftOrRight = funReturnRightOrLeft(point1, point2, point4);

            // With slope 0 and point (5, 3): the normal points along +Y, the cross product is
            // -6000, so the sign is 1 and the offset is about (0, d).
            float xOff = leftOrRight * (float)(d * Math.Cos(radLineA));
            float yOff = leftOrRight * (float)(d * Math.Sin(radLineA));

            return new PointF()
            {
                X = xOff,
                Y = yOff
            };

        }
        /// <summary>
        /// 平移坐标，场区坐标改变后的变换，算法需要选取水平井上的任意两点才可以确定斜率
        /// 但后续人工修改注入点小于两点时，整个算法场区位置的修改方式必须改变
        /// 如何修改，修改场区的方位并不能改变场区的位置
        /// 需要修改注入点的位置，而不能修改场区方向
        /// </summary>
        /// <param name="point"></param>
        /// <param name="angle"></param>
        /// <returns></returns>
        public PointF TranformPointf(PointF point, float angle)
        {
            // Matrix.Rotate takes degrees and rotates about the origin; the matrix is disposed
            // once the single point is transformed.
            Matrix matrix = new Matrix();
            matrix.Rotate(angle);
            PointF[] pointfArray = new PointF[] { point };
            matrix.TransformPoints(pointfArray);
            matrix.Dispose();
            return pointfArray[0];
        }


        /// <summary>
        /// 判断M点在有向线段AB的左边还是右边
        /// </summary>
        /// <param name="poiA">点PoiA</param>
        /// <param name="poiB">点PoiB</param>
        /// <param name="poiM">点poiM</param>
        /// <returns>1右边  -1左边  0线上</returns>
        public static int funReturnRightOrLeft(PointF poiA, PointF poiB, PointF poiM)
        {

            int result = 0;
            double cross_product = (poiB.X - poiA.X) * (poiM.Y - poiA.Y) - (poiB.Y - poiA.Y) * (poiM.X - poiA.X);
            if (cross_product > 0)
            { //向量叉乘判断点M在有向线段AB的左侧或右侧
                result = -1;
            }
            else if (cross_product < 0)
            {
                result = 1;
            }
            else
            {
                result = 0;
            }
            return result;
        }




        /// <summary>
        /// 计算功率，需要规范适用范围和量级30微伏~300Mv
        /// </summary>
        /// <returns></returns>
        public float CreatePower()
        {
            Random ran = Crr();
            // Next(9, 1300) yields 9 to 1299, so the result runs from 0.000009 to 0.001299.
            float pDouble = (float)(ran.Next(9, 1300) / Math.Pow(10, 6));
            return pDouble;
        }


        public float CreateML()
        {
            Random ran = Crr();
            // NextDouble is in [0, 1), so the result is negative, from -0.03 down to just above
            // -3.03.
            float b = (float)(-(ran.NextDouble() + 0.01f) * 3);
            return b;
        }
        /// <summary>
        /// 求任一点以某个点为基准顺/逆时针转动任意角度后的坐标(原理为：点的坐标减去中心点坐标加上一个矩阵的线性变化)
        /// </summary>
        /// <param name="center">中心点的位置</param>
        /// <param name="p1">绕center顺时针或者逆时针的点</param>
        /// <param name="angle">顺时针或者逆时针的角度（弧度制）</param>
        /// <returns></returns>
        private PointF PointRotate(PointF center, PointF p1, double angle)
        {
            // With the origin as centre, (x, 0) maps to (x·cos a, −x·sin a), a clockwise turn for
            // a positive angle with Y pointing up.
            float x1 = (float)((p1.X - center.X) * Math.Cos(angle) + (p1.Y - center.Y) * Math.Sin(angle) + center.X);
            float y1 = (float)(-(p1.X - center.X) * Math.Sin(angle) + (p1.Y - center.Y) * Math.Cos(angle) + center.Y);
            PointF p = new PointF(x1, y1);
            return p;
        }
        public static Random Crr()
        {
            // Each generator is seeded from the first four bytes of a new Guid read as an Int32,
            // not from the clock.
            byte[] temp = Guid.NewGuid().ToByteArray();
            int seed = BitConverter.ToInt32(temp, 0);
            Random ran = new Random(seed);
            return ran;
        }

        /// <summary>
        /// Every station Name and StandardChannelName must parse as an integer, or int.Parse
        /// throws. Draws count distinct numbers from 1 to the highest station number, the reference
        /// channel first; if count is larger, fewer come back.
        /// </summary>
        public int[] CreateSn(int count, StationScheme stationScheme)
        {
            int maxSn = 0;
            for (int i = 0; i < stationScheme.stations.Count; i++)
            {
                if (maxSn < int.Parse(stationScheme.stations[i].Name))
                {
                    maxSn = int.Parse(stationScheme.stations[i].Name);
                }
            }
            // Ordering by new Guids shuffles 1..maxSn before taking count of them; with no
            // stations maxSn is 0 and the range is empty.
            List<int> sn = Enumerable.Range(1, maxSn).OrderBy(s => Guid.NewGuid()).Take(count).ToList();
            sn.Sort();
            // The reference channel is moved to the front, or added there in place of the last
            // number drawn when it was not drawn, so no more than count numbers come back.
            sn.Remove(int.Parse(stationScheme.StandardChannelName));
            // With maxSn 5, count 3 and draws {4, 1, 3} sorted to [1, 3, 4]: reference 2 gives [2,
            // 1, 3, 4], trimmed to [2, 1, 3]; reference 3 gives [3, 1, 4].
            sn.Insert(0, int.Parse(stationScheme.StandardChannelName));
            if (sn.Count > count) sn.RemoveAt(sn.Count - 1);
            return sn.ToArray<int>();
        }
        /// <summary>
        /// 同一台站上同向触发，所以极性一致
        /// </summary>
        /// <param name="count"></param>
        /// <returns></returns>
        public int[] CreatePm(int count)
        {
            // count must be at least 1, or setting the first entry throws; the first polarity, for
            // the reference channel, is always 1.
            int[] pm = new int[count];
            pm[0] = 1;
            for (int i = 1; i < count; i++)
            {
                // Next(3) yields 0, 1 or 2, so each later polarity is 1 with chance one in three
                // and -1 otherwise.
                pm[i] = Crr().Next(3) == 1 ? 1 : -1;
            }
            return pm;

        }



    }
}
