using System.Collections.Generic;
using System.Linq;
using OBREREN.FocalMechanism.Core;
using OBREREN.FocalMechanism.Model;
using OBREREN.Models;
using Xunit;

namespace OBREREN.Tests
{
    public class FocalMechanismTests
    {
        /// <summary>
        /// Nine stations on a 3 x 3 square of side 200 around the origin, named "1".."9" row by row from the south.
        /// </summary>
        internal static FmGrid Grid()
        {
            var stations = new List<FMStation>();
            for (int i = 0; i < 9; i++)
                stations.Add(new FMStation(i + 1, (i + 1).ToString(), (i % 3 - 1) * 100, (i / 3 - 1) * 100));
            var grid = new FmGrid { StationList = stations, StationCount = 9, xmin = -100, xmax = 100, ymin = -100, ymax = 100 };
            grid.initZeroCenter();
            grid.computeDistance();
            return grid;
        }

        internal static FMMap Map(string pos, string neg)
        {
            var map = new FMMap();
            map.posStation.AddRange(pos.Split(','));
            map.negStation.AddRange(neg.Split(','));
            return map;
        }

        [Fact]
        public void OneLineSplitGivesDipSlip()
        {
            ComputationResult result = new ProcessCore(Grid()).ComputeResult(Map("1,2,3", "7,8,9"));
            Assert.Equal(FocalMechanismType.DipSlip, result.FocalType);
            Assert.Equal(90, result.Direction);
            Assert.Equal(0, ((Line)result.graph).angle);
        }
    }
}
