/*
 * Read options for the driving log settings. By default the bands are read and the login is not;
 * the second constructor sets both flags directly.
 */
using System;

namespace SelviVio
{
    [Serializable]
    public class KjørebokConfigReadParams : ExtraReadParams
    {
        public bool LesLogin { get; set; }

        public bool LesIntervaller { get; set; }

        public KjørebokConfigReadParams()
        {
            LesLogin = false;
            LesIntervaller = true;
        }

        public KjørebokConfigReadParams(bool LesLogin, bool LesIntervaller)
        {
            this.LesLogin = LesLogin;
            this.LesIntervaller = LesIntervaller;
        }
    }
}
