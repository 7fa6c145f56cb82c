/*
 * Sorts an event into the tensile type by finding a separating shape and axis from per-angle
 * station distances in the grid. When one polarity has a single station, onePointCircle scans all
 * 180 angles for the widest gap around that station's distance. Otherwise computePolygon builds a
 * polygon from one polarity and accepts it if no station of the other polarity is contained. It
 * then picks the axis angle where those stations' distances deviate least from the averages that
 * initAve fills in posAve and negAve. Because the axis methods read those arrays, initAve has to
 * run first, and computePolygon calls it first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OBREREN.FocalMechanism.Model;
using OBREREN.Models;

namespace OBREREN.FocalMechanism.Core
{
    public class PolygonFactory : Factory
    {
        /// <summary>
        /// Holds one slot per angle (0 to 179): the mean grid distance of the positive stations
        /// (posAve) or negative stations (negAve) at that angle. The values are only meaningful for
        /// the map last passed to initAve.
        /// </summary>
        public double[] posAve { get; set; }
        public double[] negAve { get; set; }
        public PolygonFactory(FmGrid g):base(g)
        {
            posAve = new double[180];
            negAve = new double[180];
        }

        /// <summary>
        /// Fills posAve/negAve anew for each map. Average over stations not in the grid are
        /// skipped; if none remain the division is 0/0 and the slot becomes NaN.
        /// </summary>
        public void initAve(FMMap map)
        {
            // Reallocating zeroes the arrays, which the loops below need because they accumulate
            // with +=, so sums from an earlier map do not carry over.
            posAve = new double[180];
            negAve = new double[180];
            for (int i = 0; i < 180; i++)
            {
                int posCount = 0;
                for (int j = 0; j < map.posStation.Count; j++)
                {
                    int index = grid.StationList.ToList().FindIndex(fi => fi.Name == map.posStation[j]);
                    if (index == -1) continue;
                    posAve[i] += grid.distance[i, index];
                    ++posCount;
                }
                posAve[i] /= posCount;
                int negCount = 0;
                for (int j = 0; j < map.negStation.Count; j++)
                {
                    int index = grid.StationList.ToList().FindIndex(fi => fi.Name == map.negStation[j]);
                    if (index == -1) continue;
                    negAve[i] += grid.distance[i, index];
                    ++negCount;
                }
                negAve[i] /= negCount;
            }
        }
        /// <summary>
        /// The single-station branches are checked before the polygon path. If both lists hold
        /// exactly one station, the positive one becomes the point. A null return means no shape
        /// separated the polarities, so the caller can try something else.
        /// </summary>
        public ComputationResult generateResult(FMMap map)
        {

            ComputationResult result = null;

            Polygon poly = null;
            if (map.posStation.Count == 1)
            {
                poly = onePointCircle(map,map.posStation[0], map.negStation);
            }
            else if (map.negStation.Count == 1)
            {
                poly = onePointCircle(map, map.negStation[0], map.posStation);
            }
            else poly = computePolygon(map);
            if (poly !=null)
            {
                result = new ComputationResult();
                result.graph = poly;
                // Folds the axis angle into 0 to 179: an angle of 190 is reported as 10.
                result.Direction = poly.axis.angle<180? poly.axis.angle: poly.axis.angle-180;
                result.FocalType = FocalMechanismType.tensile;
                map.T = FocalMechanismType.tensile;
            }
            return result;
        }

        /// <summary>
        /// Returns a polygon made of the lone station only, with an axis at the angle where the
        /// other stations leave the widest empty band around that station's distance.
        /// </summary>
        private Polygon onePointCircle(FMMap map,string point, List<string> stations)
        {
            double val = 0;
            int theta = -1;
            int index = grid.StationList.ToList().FindIndex(fi => fi.Name == point);
            for (int i = 0; i < 180; ++i)
            {
                // If no station lies beyond the point, nearestBeyond stays at Int32.MaxValue and
                // the gap becomes very large. With an empty station list, the gap is about 4.29e9
                // at every angle, so angle 0 is chosen.
                double nearestBeyond = Int32.MaxValue;
                double farthestWithin = Int32.MinValue;

                if (index == -1) break ;
                for (int j = 0; j < stations.Count; j++)
                {
                    int stationIndex = grid.StationList.ToList().FindIndex(fi => fi.Name == stations[j]);
                    if (stationIndex == -1) continue;
                    // A station at exactly the point's distance counts as within. Example: point
                    // at 5 and stations at 3, 8, 9 give farthestWithin 3, nearestBeyond 8, and a
                    // gap of 5.
                    if (grid.distance[i, stationIndex] > grid.distance[i, index])
                    {
                        nearestBeyond = Math.Min(nearestBeyond, grid.distance[i, stationIndex]);
                    }
                    else
                    {
                        farthestWithin = Math.Max(farthestWithin, grid.distance[i, stationIndex]);
                    }
                }
                // Strictly greater keeps the first angle on ties; if no gap exceeds zero, or the
                // point is not in the grid, theta stays -1 and no polygon is made.
                if (nearestBeyond - farthestWithin > val)
                {
                    theta = i;
                    val = nearestBeyond - farthestWithin;
                }
            }
            if (theta == -1) return null;
            Polygon poly = new Polygon();
            poly.addPoint(grid.StationList[index]);
            // The axis uses the chosen angle and the lone station's own distance at that angle.
            poly.axis = new Line(theta, grid.distance[theta, index]);
            return poly;
            
        }
        /// <summary>
        /// Tries the positive stations as the polygon first and the negative stations second. A
        /// polygon is accepted only if no station of the opposite polarity is reported as contained
        /// in it. If both attempts fail, it returns null, and generateResult then yields null.
        /// Stations missing from the grid are ignored on both sides.
        /// </summary>
        private Polygon computePolygon(FMMap map)
        {
            initAve(map);
            bool isExtend=true;
            Polygon graph1 = new Polygon();
            for (int i = 0; i < map.posStation.Count; i++)
            {
                int index = grid.StationList.ToList().FindIndex(fi => fi.Name == map.posStation[i]);
                if (index == -1) continue;
                graph1.addPoint(grid.StationList[index]);
            }
            for (int i = 0; i < map.negStation.Count; i++)
            {
                int index = grid.StationList.ToList().FindIndex(fi => fi.Name == map.negStation[i]);
                if (index == -1) continue;
                if (graph1.contains(grid.StationList[index]))
                {
                    isExtend = false;
                    break;
                }
            }
            if (isExtend)
            {
                graph1.axis = computePosAxis(map);
                return graph1;
            }
            isExtend = true;
            Polygon graph2 = new Polygon();
            for(int i = 0; i<map.negStation.Count;i++ )
            {
                int index = grid.StationList.ToList().FindIndex(fi => fi.Name == map.negStation[i]);
                if (index == -1) continue;
                graph2.addPoint(grid.StationList[index]);
            }
            for (int i = 0; i < map.posStation.Count; i++)
            {
                int index = grid.StationList.ToList().FindIndex(fi => fi.Name == map.posStation[i]);
                if (index == -1) continue;
                if (graph2.contains(grid.StationList[index]))
                {
                    isExtend = false;
                    break;
                }
            }
            if (isExtend)
            {
                graph2.axis = computeNegAxis(map);
                return graph2;
            }
            return null;

        }
        /// <summary>
        /// Scores each angle by the sum of absolute differences between each positive station's
        /// distance and posAve at that angle. The lowest score wins, and strict less-than keeps the
        /// first angle on ties. Example: an average of 4 with distances 3 and 5 scores 2. A NaN
        /// average makes the score NaN, which never compares lower, so if every angle is NaN the
        /// axis stays (0, 0).
        /// </summary>
        private Line computePosAxis( FMMap map) //计算极轴
        {
            int theta=0;
            double val=0;
            double minVal = Int32.MaxValue;
            for (int i = 0; i < 180; i++)
            {
                double similarity = 0;
                for(int j = 0;j<map.posStation.Count;j++)
                {
                    int index = grid.StationList.ToList().FindIndex(fi => fi.Name == map.posStation[j]);
                    if (index == -1) continue;
                    similarity += Math.Abs(posAve[i] - grid.distance[i, index]);
                }
                if (similarity < minVal)
                {
                    minVal = similarity;
                    theta = i;
                    val = posAve[i];
                }
            }
            return new Line(theta, val);
        }
        /// <summary>
        /// Mirrors computePosAxis, using the negative stations and negAve.
        /// </summary>
        private Line computeNegAxis(FMMap map)
        {
            int theta=0;
            double val=0;
            double minVal = Int32.MaxValue;
            for (int i = 0; i < 180; i++)
            {
                double similarity = 0;
                for (int j = 0; j < map.negStation.Count; j++)
                {
                    int index = grid.StationList.ToList().FindIndex(fi => fi.Name == map.negStation[j]);
                    if (index == -1) continue;
                    similarity += Math.Abs(negAve[i] -grid.distance[i,index]);
                }
                if (similarity < minVal)
                {
                    minVal = similarity;
                    theta = i;
                    val = negAve[i];
                }
            }
            return new Line(theta,val);
        }
    }
}
