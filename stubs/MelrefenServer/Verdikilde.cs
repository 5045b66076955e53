// Stand-in for the Melrefen server: the field values that filters and sorting read from a stored object.
using System;
using System.Collections.Generic;
using SelviVio;

namespace MelrefenServer
{
    /// <summary>
    /// Objektets egen GetValue, og for felt objektet ikke svarer på, oppslagene i Feltoppslag i tur og orden.
    /// </summary>
    public class Verdikilde : IValueSource
    {
        /// <summary>
        /// Ekstra feltoppslag: gir verdien av feltet for objektet, eller null.
        /// </summary>
        public static readonly List<Func<IValueSource, FeltId, object>> Feltoppslag = new List<Func<IValueSource, FeltId, object>>();

        private readonly IValueSource _kilde;

        public Verdikilde(IValueSource kilde)
        {
            _kilde = kilde;
        }

        public object GetValue(FeltId feltid)
        {
            object verdi = _kilde.GetValue(feltid);
            for (int i = 0; verdi == null && i < Feltoppslag.Count; i++)
                verdi = Feltoppslag[i](_kilde, feltid);
            return verdi;
        }
    }
}
