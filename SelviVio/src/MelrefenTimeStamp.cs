/*
 * Pairs a moment in time with the user who made it, storing an empty string in place of a null
 * user so that readers and ToString never meet null.
 */
using System;

namespace SelviVio
{
    [Serializable]
    public class MelrefenTimeStamp
    {
        public readonly DateTime Time;
        public readonly string User;

        public MelrefenTimeStamp(DateTime Time, string User)
        {
            this.Time = Time;
            if (User != null)
            {
                this.User = User;
            }
            else
            {
                this.User = string.Empty;
            }
        }

        public override string ToString()
        {
            // Parts are not zero-padded, so hour 9 and minute 5 print as "9:5".
            return string.Format("{0}/{1}-{2} {3}:{4} - {5}", Time.Day, Time.Month, Time.Year, Time.Hour, Time.Minute, User);
        }
    }

}
