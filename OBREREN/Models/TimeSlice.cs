/*
 * Describes a named time slice with absolute start and end times and their offsets in seconds from
 * a reference time, which SetStartSec and SetEndSec fill in.
 */
using System;

namespace OBREREN.Models
{
    public class TimeSlice
    {
        public int ID = 0;
        public string Name;
        public string TimeSliceType;
        public DateTime StartTime;
        public DateTime EndTime;
        public double StartSec;
        public double EndSec;
        public double TotalSec;
        public override string ToString()
        {
            return ID.ToString() + "\t" + Name + "\t" + StartSec.ToString() + "\t" + EndSec.ToString();
        }
        public void SetStartSec(DateTime oriTime)
        {
            // For example a start 1.5 s after oriTime gives 1.5, and a start before it gives a
            // negative value.
            this.StartSec= (StartTime - oriTime).TotalMilliseconds / 1000.0;
        }
        public void SetEndSec(DateTime oriTime)
        {
            this.EndSec = (EndTime - oriTime).TotalMilliseconds / 1000.0;
        }
    }

   
}
