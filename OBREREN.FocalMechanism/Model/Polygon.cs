/*
 * Builds a convex outline of stations one point at a time, as two chains sorted by X over the same
 * X range: the upper chain keeps the top of the hull and the lower chain the bottom. addPoint
 * places a station in each chain with getPoint and prunes them with the smooth methods. contains
 * tests a point against both chains, and Factory.getPoints joins them into a ring.
 */
using System.Collections.Generic;

namespace OBREREN.FocalMechanism.Model
{
    public class Polygon : Graph
    {

        public Polygon()
        {
            upperBound = new List<FMStation>();
            lowerBound = new List<FMStation>();
        }

        /// <summary>
        /// 多边形上边界，点按X升序
        /// </summary>
        public List<FMStation> upperBound { get; set; }
        /// <summary>
        /// 多边形下边界，点按X升序
        /// </summary>
        public List<FMStation> lowerBound { get; set; }
        /// <summary>
        /// 菲涅尔多边形绘制时候，添加此线
        /// </summary>
        public Line axis { get; set; }

        /// <summary>
        /// 往多边形添加测站点
        /// </summary>
        /// <param name="p"></param>
        public void addPoint(FMStation p)
        {
            if (p == null)
                return;

            #region 多边形上边界
            // The chain ends are always extended, and an equal X keeps the higher point. An
            // interior point is inserted only if it lies on or above its neighbours' chord, which
            // keeps X strictly increasing.
            int idx = getPoint(upperBound, p);
            //要添加的p点，在上边界的最右边
            if (idx == upperBound.Count)
            {
                upperBound.Add(p);
                smoothUpperBound(upperBound, upperBound.Count - 1);
            }
            //要添加的p点，在上边界的最左边
            else if (idx == -1)
            {
                upperBound.Insert(0, p);
                smoothUpperBound(upperBound, 0);
            }
            //要添加的p点X值找到了相同值的点
            else if (p.X == upperBound[idx].X)
            {
                //相同X值，y值更大
                if (p.Y > upperBound[idx].Y)
                {
                    upperBound[idx] = p;
                    smoothUpperBound(upperBound, idx);
                }
            }
            //要添加的p点
            else
            {
                //待插入点在线段上边，执行添加
                if (isAbove(upperBound[idx - 1], upperBound[idx], p))
                {
                    // Example: for the chain (0,0),(2,1),(4,0) and p at (1,3), the chord gives 0.5
                    // at x 1, so p goes in at index 1. Smoothing then drops (2,1), which lies
                    // below the chord from (1,3) to (4,0).
                    upperBound.Insert(idx, p);
                    smoothUpperBound(upperBound, idx);
                }
            }
            #endregion

            #region 多边形下边界
            // The lower chain repeats these steps with the comparisons reversed, so a point can
            // enter one chain, both or neither.
            idx = getPoint(lowerBound, p);
            //要添加的p点，在下边界的最右边
            if (idx == lowerBound.Count)
            {
                lowerBound.Add(p);
                smoothLowerBound(lowerBound, lowerBound.Count - 1);
            }
            //要添加的p点，在下边界的最左边
            else if (idx == -1)
            {
                lowerBound.Insert(0, p);
                smoothLowerBound(lowerBound, 0);
            }
            //要添加的p点X值找到了相同值的点
            else if (p.X == lowerBound[idx].X)
            {
                //相同X值，y值更小
                if (p.Y < lowerBound[idx].Y)
                {
                    lowerBound[idx] = p;
                    smoothLowerBound(lowerBound, idx);
                }
            }
            //要添加的p点
            else
            {
                //待插入点在线段下边，执行添加
                if (isBelow(lowerBound[idx - 1], lowerBound[idx], p))
                {
                    lowerBound.Insert(idx, p);
                    smoothLowerBound(lowerBound, idx);
                }
            }
            #endregion
        }

        /// <summary>
        /// 判断此点是否在多边形存在的区域之内
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        public bool contains(FMStation p)
        {
            if (p == null)
                return false;

            // A point with X outside the chain's range is outside; a point at a vertex's X is
            // compared with that vertex alone.
            int idx = getPoint(upperBound, p);
            //点超出左边界右边界
            if (idx == upperBound.Count || idx == -1)
            {
                return false;
            }
            else
            {
                //相同X值
                if (p.X == upperBound[idx].X)
                {
                    if (p.Y > upperBound[idx].Y)
                    {
                        return false;
                    }
                }
                else
                {
                    // A point on the edge counts as inside, as one on a vertex does.
                    if (!isBelow(upperBound[idx - 1], upperBound[idx], p))
                    {
                        return false;
                    }
                }

                idx = getPoint(lowerBound, p);
                //点超出左边界右边界
                if (idx == lowerBound.Count || idx == -1)
                {
                    return false;
                }
                else
                {
                    //相同X值
                    if (p.X == lowerBound[idx].X)
                    {
                        if (p.Y < lowerBound[idx].Y)
                        {
                            return false;
                        }
                    }
                    else
                    {
                        if (!isAbove(lowerBound[idx - 1], lowerBound[idx], p))
                        {
                            return false;
                        }
                    }
                }

                return true;
            }
        }

        /// <summary>
        /// 用于添加点时的插入位置判断
        /// </summary>
        /// <param name="l"></param>
        /// <param name="p"></param>
        /// <returns></returns>
        private int getPoint(List<FMStation> l, FMStation p)
        {
            // The loop stops at the first vertex with X at or past p.X, so index 0 here means
            // equal X, and any interior index has a vertex strictly to its left.
            if (l.Count == 0 || p.X < l[0].X)
                return -1;

            for (int i = 0; i < l.Count; i++)
            {
                if (p.X <= l[i].X)
                    return i;
            }

            return l.Count;
        }

        /// <summary>
        /// 添加节点到多边形，出现的点1）出现在大左端；2）出现在大右端；3）出现在边界中部
        /// </summary>
        /// <param name="l"></param>
        /// <param name="i"></param>
        private void smoothUpperBound(List<FMStation> l, int i)
        {
            // Going forward, while two vertices follow i, the next one is dropped if it is on or
            // below the chord from i to the one after. Going backward, the vertex before i is
            // tested the same way, and i is decremented to keep pointing at the new point.
            while (l.Count - i > 2 && isBelow(l[i], l[i + 2], l[i + 1]))
            {
                l.RemoveAt(i + 1);
            }
            while (i > 1 && isBelow(l[i - 2], l[i], l[i - 1]))
            {
                l.RemoveAt(i - 1);
                i--;
            }
        }

        /// <summary>
        /// Mirror of smoothUpperBound: vertices on or above the chord are dropped so the lower
        /// chain bends downward.
        /// </summary>
        private void smoothLowerBound(List<FMStation> l, int i)
        {
            while (l.Count - i > 2 && isAbove(l[i], l[i + 2], l[i + 1]))
            {
                l.RemoveAt(i + 1);
            }
            while (i > 1 && isAbove(l[i - 2], l[i], l[i - 1]))
            {
                l.RemoveAt(i - 1);
                i--;
            }
        }

        /// <summary>
        /// 判断点是否在线段ab的上方：target > line
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <param name="target"></param>
        /// <returns></returns>
        private bool isAbove(FMStation a, FMStation b, FMStation target)
        {
            // Evaluates the chord through a and b at target.X, and equality counts as above.
            // Chains built by addPoint have strictly increasing X, so their chords are never
            // vertical.
            double linevalue = (b.Y - a.Y) / (b.X - a.X) * (target.X - a.X) + a.Y;
            return target.Y >= linevalue;
        }
        /// <summary>
        /// 判断点是否在线段ab的下方：target &lt; line
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <param name="target"></param>
        /// <returns></returns>
        private bool isBelow(FMStation a, FMStation b, FMStation target)
        {
            // Equality counts as below here too, so isAbove and isBelow both hold for a point on
            // the chord.
            double linevalue = (b.Y - a.Y) / (b.X - a.X) * (target.X - a.X) + a.Y;
            return target.Y <= linevalue;
        }
    }
}
