/*
 * Finds a cross of two perpendicular lines that splits the stations into four quadrants, with the
 * map's two station groups on alternate quadrants. For each angle from 0 to 89, computeCross
 * projects every station it finds onto that angle's direction and tries cuts midway between
 * neighbouring projections through getCross. It keeps the cut with the widest margin in cross,
 * then picks the middle of the longest cyclic run of angles that got a cross. generateResult wraps
 * that cross as a strike-slip result and also writes the type into the map. The grid's distance
 * table must be filled before any call.
 */
using OBREREN.FocalMechanism.Model;
using OBREREN.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace OBREREN.FocalMechanism.Core
{
    public class CrossLineFactory : Factory
    {
        /// <summary>
        /// Holds one best cross per angle from 0 to 89, or null where no cut separated the groups.
        /// </summary>
        public CrossLine[] cross { get; set; }

        public CrossLineFactory(FmGrid g) : base(g)
        {
            cross = new CrossLine[90];
        }

        public ComputationResult generateResult(FMMap map)
        {
            ComputationResult result = null;

            CrossLine line = computeCross(map);

            if (line != null)
            {
                result = new ComputationResult();
                result.graph = line;
                result.Direction = line.Lines[0].angle;
                result.FocalType = FocalMechanismType.strikeSlip;
                // The map passed in is changed only when a cross is found; on null its type stays
                // as it was.
                map.T = FocalMechanismType.strikeSlip;
            }

            return result;
        }

        /// <summary>
        /// 计算最佳震源机制交叉线
        /// </summary>
        /// <param name="map"></param>
        /// <returns></returns>
        private CrossLine computeCross(FMMap map)
        {
            // Slots start empty for each map, so a reused factory keeps none of an earlier one.
            cross = new CrossLine[90];
            // Only angles 0 to 89 are scanned because a cross at a and one at a+90 are the same
            // pair of lines; the +90 row of the distance table supplies the second axis.
            for (int angle = 0; angle < 90; angle++)
            {
                //测站在垂线方向上距离原点的距离
                List<double> distance = new List<double>();

                #region 添加第一型测站到distance
                for (int i = 0; i < map.posStation.Count; i++)
                {
                    int idx = grid.StationList.ToList().FindIndex(fi => fi.Name == map.posStation[i]);
                    if (idx == -1)
                        continue;
                    // Negating the angle+90 row gives X·cos(angle) + Y·sin(angle), the station's
                    // position along the angle's direction. A name missing from the grid is
                    // skipped, and a repeated name adds its value twice.
                    distance.Add(-grid.distance[angle + 90, idx]);
                }
                #endregion

                #region 添加第二型测站到distance
                for (int i = 0; i < map.negStation.Count; i++)
                {
                    int idx = grid.StationList.ToList().FindIndex(fi => fi.Name == map.negStation[i]);
                    if (idx == -1)
                        continue;
                    distance.Add(-grid.distance[angle + 90, idx]);
                }
                #endregion

                //根据距离，排序，从小到大排序
                distance.Sort();

                CrossLine result = null;
                //遍历distance数组，向每个处在前后两点之间的中点，进行压哨
                for (int i = 0; i < distance.Count - 1; i++)
                {
                    // Each midpoint between sorted neighbours is a candidate cut. Example at angle
                    // 0, with the first group at (-1,-1) and (1,1) and the second at (-1,1) and
                    // (1,-1): projections -1,-1,1,1 give cuts at -1, 0 and 1. The cut at 0 gets
                    // horDiff 2 and verDiff 2. The cut at -1 scores min 0, and the cut at 1 leaves
                    // the far side empty and fails.
                    result = getCross((distance[i] + distance[i + 1]) / 2, angle, map);

                    if (result != null)
                    {
                        result.horDiff = distance[i + 1] - distance[i];

                        //更新最佳压哨的结果
                        if ((cross[angle] == null) ||
                          (Math.Min(result.horDiff, result.verDiff) >
                          Math.Min(cross[angle].horDiff, cross[angle].verDiff)))
                        {
                            // A cut replaces the kept one only when its smaller margin is strictly
                            // larger, so on ties the leftmost cut stays.
                            cross[angle] = result;
                        }
                    }
                }
            }

            int begin = -1;
            int longest = -1;
            int val = 0;
            // Angles 1 to 179, taken modulo 90, walk the slots twice, so a run wrapping from 89 to
            // 0 is seen whole. A run counts only if its start was seen in this scan, and a later
            // run must be strictly longer to win. If no run closes, val stays 0.
            for (int angle = 1; angle < 180; angle++)
            {
                if (cross[angle % 90] != null && cross[(angle - 1) % 90] == null)
                {
                    begin = angle;
                }

                if (cross[angle % 90] == null && cross[(angle - 1) % 90] != null)
                {
                    if (begin != -1)
                    {
                        int runLength = angle - 1 - begin;
                        if (runLength > longest)
                        {
                            val = begin + runLength / 2;
                            longest = runLength;
                        }
                        begin = -1;
                    }
                }
            }

            // A wrapped run's middle can pass 89: a run from 85 to 89 and then 0 to 9 gives begin
            // 85, runLength 14 and val 92, folded here to slot 2.
            if (val >= 90)
                val -= 90;
            if (cross[val] == null)
                return null;
            return cross[val];
        }

        /// <summary>
        /// 压哨输出
        /// </summary>
        /// <returns></returns>
        private CrossLine getCross(double x, int angle, FMMap map)
        {
            // x is the cut position along the angle's direction. Each station goes to the near
            // side (projection ≤ x, the bt bounds) or the far side (the mt bounds), and min and
            // max offsets from the angle's line are kept per group and side.
            if (angle >= 90)
                return null;

            double xf1_bt_max = Int32.MinValue;
            double xf1_mt_max = Int32.MinValue;
            double xf1_bt_min = Int32.MaxValue;
            double xf1_mt_min = Int32.MaxValue;
            double xf2_bt_max = Int32.MinValue;
            double xf2_mt_max = Int32.MinValue;
            double xf2_bt_min = Int32.MaxValue;
            double xf2_mt_min = Int32.MaxValue;

            #region 计算第一型测站多边形边界
            for (int i = 0; i < map.posStation.Count; i++)
            {
                int idx = grid.StationList.ToList().FindIndex(fi => fi.Name == map.posStation[i]);
                if (idx == -1)
                    continue;

                double xf1_ct = -grid.distance[angle + 90, idx];
                double xf1_t = grid.distance[angle, idx];

                if (xf1_ct <= x)
                {
                    xf1_bt_max = Math.Max(xf1_bt_max, xf1_t);
                    xf1_bt_min = Math.Min(xf1_bt_min, xf1_t);
                }
                else
                {
                    xf1_mt_max = Math.Max(xf1_mt_max, xf1_t);
                    xf1_mt_min = Math.Min(xf1_mt_min, xf1_t);
                }
            }
            #endregion

            #region 计算第二型测站多边形边界
            for (int i = 0; i < map.negStation.Count; i++)
            {
                int idx = grid.StationList.ToList().FindIndex(fi => fi.Name == map.negStation[i]);
                if (idx == -1)
                    continue;

                double xf2_ct = -grid.distance[angle + 90, idx];
                double xf2_t = grid.distance[angle, idx];

                if (xf2_ct <= x)
                {
                    xf2_bt_max = Math.Max(xf2_bt_max, xf2_t);
                    xf2_bt_min = Math.Min(xf2_bt_min, xf2_t);
                }
                else
                {
                    xf2_mt_max = Math.Max(xf2_mt_max, xf2_t);
                    xf2_mt_min = Math.Min(xf2_mt_min, xf2_t);
                }
            }
            #endregion



            // The Int32 sentinels leave max < min on any side that got no station of a group, so
            // each group needs stations on both sides of the cut.
            if (xf1_bt_max < xf1_bt_min ||
                xf2_bt_max < xf2_bt_min ||
                xf1_mt_max < xf1_mt_min ||
                xf2_mt_max < xf2_mt_min)
            {
                return null;
            }


            //两个多边形分别在上下
            else if (xf1_bt_max <= xf1_mt_min && xf1_bt_max <= xf2_bt_min &&
              xf2_mt_max <= xf1_mt_min && xf2_mt_max <= xf2_bt_min)
            {
                // Here the first group's near side and the second group's far side lie at or below
                // the other two sets, so a line along the angle fits between them. y_max is the
                // top of the lower sets and y_min the bottom of the upper ones. In the example
                // with the cut at 0, these are -1 and 1, so the line lies at 0 and verDiff is 2.
                double y_min = Math.Min(xf1_mt_min, xf2_bt_min);
                double y_max = Math.Max(xf1_bt_max, xf2_mt_max);
                CrossLine result = new CrossLine(x, (y_min + y_max) / 2, angle);
                result.verDiff = y_min - y_max;
                return result;
            }


            else if (xf2_bt_max <= xf2_mt_min && xf2_bt_max <= xf1_bt_min &&
              xf1_mt_max <= xf2_mt_min && xf1_mt_max <= xf1_bt_min)
            {
                // This is the mirror case, where the first group's far side and the second group's
                // near side lie below.
                double y_min = Math.Min(xf2_mt_min, xf1_bt_min);
                double y_max = Math.Max(xf2_bt_max, xf1_mt_max);
                CrossLine result = new CrossLine(x, (y_min + y_max) / 2, angle);
                result.verDiff = y_min - y_max;
                return result;
            }

            else
                return null;
        }
    }
}
