/*
 * Plain record of a plotted mechanism: position X and Y, radius R and type T, filled by the
 * constructor.
 */
using OBREREN.Models;

namespace OBREREN.FocalMechanism.Model
{
    public class PlotMapItem
    {
        public double X { get; set; }
        public double Y { get; set; }
        public double R { get; set; }
        public FocalMechanismType T { get; set; }

        public PlotMapItem(double Xnum, double Ynum, double Radius, FocalMechanismType Type)
        {
            this.X = Xnum;
            this.Y = Ynum;
            this.R = Radius;
            this.T = Type;
        }
    }
}
