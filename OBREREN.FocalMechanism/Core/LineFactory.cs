/*
 * Looks for one straight line that puts the map's two station groups on opposite sides.
 * computeLine scans all 180 directions of the distance table, recording for each separable
 * direction the line midway across the gap, and the widest gap overall. With one station in either
 * group it takes the widest-gap direction; otherwise GetMulPoints takes the middle of the run of
 * separable directions. generateResult reports the perpendicular of that line as a dip-slip result
 * and writes the type into the map.
 */
using OBREREN.FocalMechanism.Model;
using OBREREN.Models;
using System;
using System.Linq;

namespace OBREREN.FocalMechanism.Core
{
    public class LineFactory : Factory
    {
        public LineFactory(FmGrid g) : base(g)
        {
            firstAngle = -1;
            lastAngle = -1;
            distanceArray = new double?[180];
            angle = -1;
        }

        public int firstAngle { get; set; }
        public int lastAngle { get; set; }
        /// <summary>
        /// distanceArray[i] is the separating line's offset for direction i, or null where the
        /// groups overlap. firstAngle, lastAngle, angle and maxDis are scratch state that
        /// computeLine resets for each map.
        /// </summary>
        public double?[] distanceArray { get; set; }
        public int angle { get; set; }
        public double maxDis { get; set; }

        public ComputationResult generateResult(FMMap map)
        {
            ComputationResult result = null;

            Line line = computeLine(map);

            if (line != null)
            {
                result = new ComputationResult();
                result.graph = line;
                // Example: a line at 30° gives Direction 120, and one at 120° gives 30.
                result.Direction = line.angle < 90 ? line.angle + 90 : line.angle - 90;
                result.FocalType = FocalMechanismType.dipSlip;
                map.T = FocalMechanismType.dipSlip;
            }

            return result;
        }

        /// <summary>
        /// 计算纯粹线型的震源机制解，线方向、线坐标、线两端坐标
        /// </summary>
        /// <param name="map"></param>
        /// <returns></returns>
        private Line computeLine(FMMap map)
        {
            #region 两种特殊情况：任意空值，返回null
            // With either group empty, no separation exists, and both the map and the factory
            // state stay untouched.
            if (map.posStation.Count == 0 || map.negStation.Count == 0)
            {
                return null;
            }
            #endregion
            else
            {
                // Each map starts from the constructor's values, so a reused factory keeps nothing
                // of an earlier map.
                firstAngle = -1;
                lastAngle = -1;
                distanceArray = new double?[180];
                angle = -1;
                maxDis = 0;
                #region 根据两型测站分类情况，对180度方向线逐条处理，压哨正断
                //线方向：0-179度，共180个方向。
                //某方向上两型测站无法被一条线分开时，此方向的值保持为null。
                for (int i = 0; i < 180; i++)
                {
                    double posMax = Int32.MinValue;
                    double posMin = Int32.MaxValue;

                    for (int j = 0; j < map.posStation.Count; j++)
                    {
                        int idx = grid.StationList.ToList().FindIndex(fi => fi.Name == map.posStation[j]);
                        if (idx == -1) continue;
                        posMax = Math.Max(posMax, grid.distance[i, idx]);
                        posMin = Math.Min(posMin, grid.distance[i, idx]);
                    }

                    double negMax = Int32.MinValue;
                    double negMin = Int32.MaxValue;

                    for (int j = 0; j < map.negStation.Count; j++)
                    {
                        int idx = grid.StationList.ToList().FindIndex(fi => fi.Name == map.negStation[j]);
                        if (idx == -1) continue;
                        negMax = Math.Max(negMax, grid.distance[i, idx]);
                        negMin = Math.Min(negMin, grid.distance[i, idx]);
                    }

                    // posMax <= negMin means every first-group offset is at or below every
                    // second-group offset on this direction. The line sits mid-gap, so posMax 2
                    // and negMin 6 give 4. Only a strictly wider gap moves angle, so a zero gap
                    // never does.
                    if (posMax <= negMin)
                    {
                        if (negMin - posMax > maxDis)
                        {
                            maxDis = negMin - posMax;
                            angle = i;
                        }
                        distanceArray[i] = (negMin - posMax) / 2 + posMax;
                    }
                    // Both tests hold only when all offsets are equal, and then both store the
                    // same value.
                    if (posMin >= negMax)
                    {
                        if (posMin - negMax > maxDis)
                        {
                            maxDis = posMin - negMax;
                            angle = i;
                        }
                        distanceArray[i] = (posMin - negMax) / 2 + negMax;
                    }
                }
                #endregion
                #region 根据正断旋转角度及测站旋转角度计算得到每个角度上符合认定范围的线方向与最远距离点值
                // With one station in a group, the widest-gap direction is used. angle stays -1
                // when no gap was wider than 0, giving null.
                if (map.posStation.Count == 1 || map.negStation.Count == 1)
                {
                    if (angle == -1 || !distanceArray[angle].HasValue)
                        return null;

                    return new Line(angle, distanceArray[angle].Value);
                }
                else
                {
                    return GetMulPoints();
                }
                #endregion
            }
        }

        /// <summary>
        /// 获取多点情况下的线方向
        /// </summary>
        /// <returns></returns>
        public Line GetMulPoints()
        {
            // Scanning directions 1 to 178 records where runs of filled directions begin and end;
            // with several runs, the last start and the last end seen are kept. A run starting at
            // 0 or ending at 179 is caught only by the checks after the loop.
            for (int i = 1; i < 179; i++)
            {
                if (distanceArray[i].HasValue && !distanceArray[i - 1].HasValue)
                    firstAngle = i;
                if (distanceArray[i].HasValue && !distanceArray[i + 1].HasValue)
                    lastAngle = i;
            }

            if (firstAngle < 0 && lastAngle < 0)
                return null;

            if (distanceArray[0].HasValue && !distanceArray[179].HasValue)
                firstAngle = 0;
            if (distanceArray[179].HasValue && !distanceArray[0].HasValue)
                lastAngle = 179;

            // A run crossing 179 into 0 ends below its start, so 180 is added. A run from 170 to
            // 179 and 0 to 10 gives first 170, last 190 and middle 180, folded to 0; a run from 30
            // to 60 gives 45.
            if (firstAngle > lastAngle)
            {
                lastAngle += 180;
            }

            int ret = (firstAngle + lastAngle) / 2;
            if (ret >= 180)
                ret -= 180;

            if (!distanceArray[ret].HasValue)
                return null;

            return new Line(ret, distanceArray[ret].Value);

        }
    }
}
