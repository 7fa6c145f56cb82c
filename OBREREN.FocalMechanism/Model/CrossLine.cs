/*
 * A cross in a frame turned by angle: y is the offset of the line along angle, and x the position
 * along it where the perpendicular crosses.
 */
namespace OBREREN.FocalMechanism.Model
{
    public class CrossLine : Graph
    {
        public double x { get; set; }
        public double y { get; set; }
        public int angle { get; set; }
        public double verDiff { get; set; }//平行线间距
        public double horDiff { get; set; }//垂线间距
        public Line[] Lines { get; set; }

        public CrossLine(double x, double y, int angle)
        {
            this.x = x;
            this.y = y;
            this.angle = angle;

            Lines = new Line[2];
            Lines[0] = new Line(angle, y); //平行线
            // The perpendicular gets -x because the grid's angle+90 offsets are the negated
            // positions along angle.
            Lines[1] = new Line(angle + 90, -x);  //垂线
        }
    }
}
