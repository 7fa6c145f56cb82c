/*
 * A line at a whole-degree angle whose signed offset from the origin follows the grid's distance
 * convention; compute clips it to a box for drawing.
 */
using System;

namespace OBREREN.FocalMechanism.Model
{
    /// <summary>
    /// 图上绘制的线对象
    /// </summary>
    public class Line : Graph
    {
        public int angle;
        public double dis;//距离原点的距离，有正负之分
        public double p1x;
        public double p1y;
        public double p2x;
        public double p2y;

        public Line(int a, double d)
        {
            angle = a;
            dis = d;
        }
        /// <summary>
        /// Outside 90°, the line is y = x·tan + dis/cos. Its ends at xmin and xmax are ordered so
        /// p1 is lower. An end past ymax or ymin then moves along the line to that edge, using x =
        /// y/tan − dis/sin; at 45°, with dis 0, x from 0 to 100 and y from 0 to 50, (100,100)
        /// becomes (50,50).
        /// </summary>
        public void compute(double xmax, double xmin, double ymax, double ymin)
        {
            double k, cos, sin;

            if (angle == 90)
            {
                p1x = p2x = -dis;
                p1y = ymin;
                p2y = ymax;
            }
            else
            {
                k = Math.Tan(angle * Math.PI / 180.0);
                cos = Math.Cos(angle * Math.PI / 180.0);
                sin = Math.Sin(angle * Math.PI / 180.0);

                p2x = xmax;
                p2y = p2x * k + dis / cos;

                p1x = xmin;
                p1y = p1x * k + dis / cos;

                if (p1y > p2y)
                {
                    double t = p1x;
                    p1x = p2x;
                    p2x = t;

                    t = p1y;
                    p1y = p2y;
                    p2y = t;
                }
                if (p2y > ymax)
                {
                    p2y = ymax;
                    p2x = p2y / k - dis / sin;
                }
                if (p1y < ymin)
                {
                    p1y = ymin;
                    p1x = p1y / k - dis / sin;
                }
            }
        }
    }
}
