/*
 * Holds the stations and a table of each station's signed offset from 180 lines through the
 * origin, one per whole degree, which the factories read. initZeroCenter turns the raw bounds into
 * integer plot bounds. computeDistance fills the table and needs StationCount to be no larger than
 * StationList's size.
 */
using System;
using System.Collections.Generic;

namespace OBREREN.FocalMechanism.Model
{
    public class FmGrid
    {
        public List<FMStation> StationList { get; set; }
        public int StationCount { get; set; }
        public double xmin { get; set; }
        public double xmax { get; set; }
        public double ymin { get; set; }
        public double ymax { get; set; }
        public int Xmin { get; set; }
        public int Xmax { get; set; }
        public int Ymin { get; set; }
        public int Ymax { get; set; }
        public int GridLength { get; set; }
        public int LineCount { get; set; }
        public double[,] distance { get; set; }

        public void initZeroCenter()
        {
            //初始化Grid上下左右边界
            double length = Math.Max(xmax, -xmin);
            length = Math.Max(length, ymax);
            length = Math.Max(length, -ymin);

            //默认网格长度为10
            GridLength = 10;

            //根据网格边界，计算出一个合适的网格长度
            while (length / GridLength > 5)
            {
                GridLength *= 2;
                if (length / GridLength > 10)
                    GridLength *= 5;
            }

            //横坐标上存在的网格线数量
            LineCount = (int)length / GridLength + 1;

            //展示图的坐标轴边界
            Ymax = Xmax = GridLength * LineCount;
            Ymin = Xmin = 0;
        }

        public void computeDistance()
        {
            //180度，共存在180条方向线。
            //每条方向线上，有各个测站到此线的距离值，
            //0度为x轴，90度为y轴。共180条方向线
            distance = new double[180, StationCount];

            //初始化0度线与90度线，测站与此线的距离
            for (int id = 0; id < StationCount; id++)
            {
                if (StationList[id] != null)
                {
                    distance[0, id] = StationList[id].Y;
                    distance[90, id] = -StationList[id].X;
                }
            }

            //1-89度，91-179度，遍历各个角度的方向线
            for (int angle = 1; angle < 180; angle++)
            {
                if (angle == 90)
                    continue;

                double k = Math.PI * angle / 180;
                double tan = Math.Tan(k);
                double cos = Math.Cos(k);
                //遍历各个测站
                for (int id = 0; id < StationCount; id++)
                {
                    if (StationList[id] == null)
                        continue;
                    //算出此线与Y轴的截距(y = x * tan + b)
                    double b = StationList[id].Y - StationList[id].X * tan;
                    //算出测站垂直此线的距离
                    distance[angle, id] = b * cos;
                }
            }
        }
    }
}
