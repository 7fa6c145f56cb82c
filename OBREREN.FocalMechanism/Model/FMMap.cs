/*
 * Input for one solution: the names of the two station groups, which factories look up in the
 * grid, and a type that starts unknown and is set by whichever factory succeeds.
 */
using OBREREN.Models;
using System.Collections.Generic;

namespace OBREREN.FocalMechanism.Model
{
    public class FMMap
    {
        public FMMap()
        {
            posStation = new List<string>();
            negStation = new List<string>();
            T = FocalMechanismType.unknown;
        }

        public List<string> posStation { get; set; }
        public List<string> negStation { get; set; }
        public double? X { get; set; }
        public double? Y { get; set; }
        public double? R { get; set; }
        public FocalMechanismType T { get; set; }
    }
}
