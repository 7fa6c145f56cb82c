/*
 * Base for the solution factories: it holds the station grid and converts model coordinates to
 * drawing pixels. The grid's integer bounds Xmin..Xmax and Ymin..Ymax map onto 50 to 950, with the
 * y axis flipped.
 */
using OBREREN.FocalMechanism.Model;
using NLog;
using System;
using System.Drawing;

namespace OBREREN.FocalMechanism.Core
{
    public class Factory
    {
        public FmGrid grid { get; set; }

        public Factory(FmGrid g)
        {
            this.grid = g;
        }

        /// <summary>
        /// 根据菲涅尔多边形，算出图中需要绘制的点坐标
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        public Point[] getPoints(Polygon p)
        {
            // Points run along the upper chain in stored order, then back along the lower chain in
            // reverse, giving one closed outline.
            int idx = p.upperBound.Count + p.lowerBound.Count;
            Point[] pot = new Point[idx];
            idx = 0;

            for (int i = 0; i < p.upperBound.Count; i++)
            {
                pot[idx++] = new Point(getX(p.upperBound[i].X), getY(p.upperBound[i].Y));
            }

            for (int i = p.lowerBound.Count - 1; i >= 0; i--)
            {
                pot[idx++] = new Point(getX(p.lowerBound[i].X), getY(p.lowerBound[i].Y));
            }

            return pot;
        }

        /// <summary>
        /// Angles are in degrees.
        /// </summary>
        public static double sin(int angle)
        {
            return Math.Sin(angle * Math.PI / 180);
        }

        public static double cos(int angle)
        {
            return Math.Cos(angle * Math.PI / 180);
        }

        public static double tan(int angle)
        {
            return Math.Tan(angle * Math.PI / 180);
        }

        public int getX(double x)
        {
            // Example with Xmin 0 and Xmax 80: x 40 gives 40/80·900 + 50 = 500. getY sends Ymin to
            // 950 and Ymax to 50.
            double val = (x - grid.Xmin) / (grid.Xmax - grid.Xmin) * 900 + 50;
            return (int)val;
        }

        public int getY(double y)
        {
            double val = 950 - (y - grid.Ymin) / (grid.Ymax - grid.Ymin) * 900;
            return (int)val;
        }

        protected static Logger logger = LogManager.GetCurrentClassLogger();
    }
}
