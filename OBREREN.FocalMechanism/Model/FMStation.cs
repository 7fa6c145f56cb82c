/*
 * A station with an id, a name that factories match against map entries, and plane coordinates
 * that polygons use as vertices.
 */
namespace OBREREN.FocalMechanism.Model
{
    public class FMStation
    {

        public FMStation(int i, string name, double x, double y)
        {
            this.ID = i;
            this.Name = name;
            this.X = x;
            this.Y = y;
        }
        public int ID { get; set; }
        public string Name { get; set; }
        public double X { get; set; }
        public double Y { get; set; }
    }
}
