/*
 * Holds a named station scheme, its standard channel name and ID, and its station list.
 */
using System.Collections.Generic;

namespace OBREREN.Models
{
    public class StationScheme
    {
        public int ID;
        public string Name;
        public string StandardChannelName;
        public int StandardChannelID = 0;

        public List<Station> stations = new List<Station>();
    }
   
}
